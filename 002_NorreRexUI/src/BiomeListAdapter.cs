/*
 * Binds a flat list of BiomeDataRow objects to a BiomeListView, building one row view of type T
 * per position. GetView repopulates a recycled view or builds a new one. It then queues the row's
 * media, so the base class's background worker can load the images and apply them later on the UI
 * thread.
 */
using System.Collections.Generic;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using Android.Views;
using System;
using Android.Database;
using Android.Graphics;
using NorreRex.Helpers;
using Android.Views.Animations;
using Android.Locations;
using Android.Runtime;
using Java.Lang;
using NorreRex.Application;
using NorreRex.Controllers;
using Android.App;
using Android.Content;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.Interfaces;
using NorreRex.Managers;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.Enums;
using NorreRex.UI.InterfaceLayer;
using Android.Graphics.Drawables;

namespace
	NorreRex.UI.ControlLayer.BiomeListViews.Adapters
{
	public class BiomeListAdapter<T> : BiomeListAdapterBase where T : BiomeRowView
	{

        /// <summary>
        /// Used by the Android runtime to wrap an existing Java peer; no rows are set.
        /// </summary>
        public BiomeListAdapter(IntPtr _ptr, JniHandleOwnership _handle)
            : base(_ptr, _handle)
		{
			
		}

		/// <summary>
		/// Defaults to owning the rows, so disposing the adapter also disposes them.
		/// </summary>
		public BiomeListAdapter(List<BiomeDataRow> _bdr) : this(_bdr, true)
		{

		}

        public BiomeListAdapter(List<BiomeDataRow> _bdr, bool _disposeDataRows)
            : base()
		{
            m_disposeDataRows = _disposeDataRows;
        
            DisableImageThreading = false;
            m_rows = _bdr;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			T v;

            if (convertView != null)
            {
                v = convertView as T;

                // Images from the row this view showed before are unloaded before the view is
                // bound to the new position.
                v.UnloadImages();
            }
			else
			{
                v = GetStandardView(position) as T;
			}
			v.Tag = position;
            v.Populate(m_rows[position]);

            v.DataRow = m_rows[position];
   
            // Queues the view's media requests for this row; they are only loaded if Attach
            // started the worker.
            EnqueueMedia(m_qAddMedia, v, v.DataRow);

			return v;
		}

        private void view_OnRightButtonClick(View _clickedView, int _rowPos)
		{
			m_attachment.FireRightButtonClick(_clickedView, _rowPos);
		}
	
		private bool view_OnLongRowClick(View _clickedView, int _rowPos)
		{
			return m_attachment.FireLongRowClicked(_clickedView, _rowPos);
		}
	
		private void view_OnRowClick(View _clickedView, int _rowPos)
		{
			m_attachment.FireRowClicked(_clickedView, _rowPos);
		}		

        public override Android.Views.View GetStandardView(int position)
		{
            T v = (T)Activator.CreateInstance(typeof(T), m_attachment.Context);
			// Each handler is wired only when the attached list view allows that kind of click, so
			// a disallowed click never reaches the list.
			if (m_attachment.AllowClick)
			{
				v.OnClick += new ClickedDelegate(view_OnRowClick);
			}
			if (m_attachment.AllowLongClick)
			{
				v.OnLongClick += new LongClickedDelegate(view_OnLongRowClick);
			}
			if (m_attachment.AllowRightButtonClick)
			{
				v.OnRightButtonClick += new RightButtonClickedDelegate(view_OnRightButtonClick);
			}
			return v;
		}

		
		public override Java.Lang.Object GetItem(int position)
		{
            return position;
		}

        public override long GetItemId(int position)
		{
			return position;
		}

        public override Android.Views.View GetExpandedView(int _position)
        {
            T v = (T)Activator.CreateInstance(typeof(T), m_attachment.Context, true);
            v.Populate(m_rows[_position]);
            
            v.DataRow = m_rows[_position];
            return v;
        }
	}
}
