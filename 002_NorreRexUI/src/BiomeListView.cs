/*
 * Defines the data the list adapters bind. BiomeDataRow is a row of named cells that can form a
 * tree through ChildRows and ParentRow. BiomeListMedia is one pending image request that ties a
 * blob guid to the view that should show it and to the row it came from. Both dispose what they
 * reference, so whoever holds them owns that cleanup.
 */
using System;
using System.Collections.Generic;

using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Content;
using Android.Views;

using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.Enums;
using NorreRex.Controllers;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.Application;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.ControlLayer.Skinning;

namespace
	NorreRex.UI.ControlLayer.BiomeListViews
{
	public class BiomeDataRow : IDisposable
	{
		// Fields, Members and Properties
		private bool m_isDisposed = false;

       public Dictionary<string, object> Cells{get;set;}
        public List<int> Number { get; set; }
        public List<BiomeDataRow> ChildRows { get; set; }
        public BiomeDataRow ParentRow { get; set; }

       public void AddChild(BiomeDataRow _row)
       {
           _row.ParentRow = this;
           ChildRows.Add(_row);
       }

       /// <summary>
       /// Returns null for a missing name, and also after Dispose, when Cells has been set to null.
       /// </summary>
       public object this[string _name]
       {
           get
           {
               if (Cells != null && Cells.ContainsKey(_name))
               {
                   return Cells[_name];
               }
               return null;
           }
       }

        public BiomeDataRow()
       {
           Cells = new Dictionary<string, object>();
            Number = new List<int>();
           ChildRows = new List<BiomeDataRow>();
           ParentRow = null;
       }

       public void Dispose()
       {
           if (!m_isDisposed)
           {
               m_isDisposed = true;

               // Disposable cell values are disposed, except BlobPointer instances. Child rows are
               // disposed recursively, so disposing a top-level row releases its whole subtree.
               foreach (object o in Cells.Values)
               {
                   // Take care to not dispose of certain objects.
                   if (o is IDisposable && !(o is BlobPointer))
                   {
                       ((IDisposable)o).Dispose();
                   }
               }

               Cells.Clear();
               Cells = null;

               foreach (BiomeDataRow bdr in ChildRows)
               {
                   bdr.Dispose();
               }

               ChildRows.Clear();
               ChildRows = null;
               ParentRow = null;

           }
       }

   
	}
	public class BiomeListMedia : IDisposable
	{
		private bool m_bDisposed = false;

		// OBJECT Fields,Properties and Members

		//Guid to blob
		public Guid FileBlobGuid {get;set;}			//Guid to blob

		//View to apply media file to
		public View View { get; set; }		

		public ImageStoreFileType Type	{get;set;}
		public IDisposable InMemoryMedia	{get;set;}

		public BiomeDataRow DataRow	{get;set;}

		public BiomeListMedia()
		{

		}
		public BiomeListMedia(Guid _fileBlobGuid, View _view, ImageStoreFileType _fileType, BiomeDataRow _row)
		{
			Setup(_fileBlobGuid, _view, _fileType, _row);
		}

		/// <summary>
		/// Also writes the guid into the view; the adapters compare this stamped guid with the
		/// request's guid to tell whether a recycled view still shows this row. Nothing is set when
		/// the view is null, and a view that is not an ISimpleImageView throws on the cast.
		/// </summary>
		public void Setup(Guid _fileBlobGuid, View _view, ImageStoreFileType _fileType, BiomeDataRow _row)
		{
			if (_view != null)
			{	
				FileBlobGuid = _fileBlobGuid;
				View = _view;
				((ISimpleImageView)View).FileBlobGuid = FileBlobGuid;
				Type = _fileType;
				DataRow = _row;
			}
		}

		// IDisposable Members
		/////////////////////////////////////////////////////////////////
		public void Dispose()
		{
			// Disposes the drawable, the target view and the data row, so a request must not be
			// disposed while its view or row is still in use.
			if (!m_bDisposed)
			{
				m_bDisposed = true;
				if (InMemoryMedia != null)
				{
					try
					{
						InMemoryMedia.Dispose();
						InMemoryMedia = null;
					}
					catch (Exception ex)
					{
						TraceFileHelper.Exception(ex);
					}
				}
				if (View != null)
				{
					View.Dispose();
				}
				if (DataRow != null)
				{
					DataRow.Dispose();
				}
			}

		}

	}
}
