/*
 * Shows the child documents of one parent document in a list pane, using either locally stored
 * children or results from a server-side index. SwapIn stores the child type, the parent GUID and
 * the parent document type. Loading runs as background work and fills either m_queryResults or
 * m_dataObjects. DoneLoading then fills m_listView with row views chosen by the child type.
 * Subclasses supply only GetDocTypeEnum, which picks the skin colours for the rows and the type
 * passed on when a clicked row navigates to details.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Graphics;

using NorreRex;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.BiomeListViews.Dialogs;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;
using NorreRex.UI.InterfaceLayer.SlidingPane;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.Interfaces;
using NorreRex.UI.PresentationLayer;
using NorreRex.UI.PresentationLayer.Queries;

using DalviTor.PresentationLayer;

namespace DalviTor.InterfaceLayer.Panes
{
	public abstract class pnDocChildrenBase : PaneBase
	{
		#region Fields
		/// <summary>
		/// Created in Initialize, filled in DoneLoading, and read by the row click handler to find
		/// the clicked row's data.
		/// </summary>
		protected BiomeListView                              m_listView;
		private Guid                                         m_parentGuid;
		private Type                                         m_docTypeToGet;
		private IDocumentType                                m_parentDocType;
		private IEnumerable <DataObject>                     m_dataObjects;
		/// <summary>
		/// Server index results, narrowed to children of m_parentGuid of type m_docTypeToGet; they
		/// are displayed only when no local children were loaded.
		/// </summary>
		private List<QueryResult>							 m_queryResults;
		/// <summary>
		/// Set true whenever the last Loading warranted a server search, even when offline;
		/// DoneLoading uses it to tell the user that local children are shown instead.
		/// </summary>
		private bool										 m_wantedServerResults;
		#endregion

		#region Constructor
		public pnDocChildrenBase(IntPtr _ptr, Android.Runtime.JniHandleOwnership _handle) : base(_ptr, _handle)
		{
		}

		public pnDocChildrenBase(Activity _activity, Context _context) : base(_activity, _context)
		{
		}

		public pnDocChildrenBase(Activity _activity, Context _context, IAttributeSet attrs) : base(_activity, _context, attrs)
		{
		}
		#endregion

		#region Dispose pattern
		/// <summary>
		/// Base disposal runs first; the list view is then detached from the pane and disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if(m_listView != null)
			{
				base.RemoveView(m_listView);
				m_listView.Dispose();
			}
		}
		#endregion

		#region PageBase callbacks
		/// <summary>
		/// Builds a list view that fills the whole pane and hooks row clicks; DoneLoading and the
		/// click handler both rely on m_listView existing.
		/// </summary>
		protected override void Initialize()
		{
			m_listView                      = new BiomeListView(Context, (Activity)PageController.Instance.CurrentPage);
			AddView(m_listView, LayoutParams.MatchParent, LayoutParams.MatchParent);
			m_listView.OnRowClick          += m_listView_OnRowClick;
		}

		/// <param name="_param">Param 0 is the child document type, Param 1 is the parent GUID, Param 2 is the parent doc type</param>
		public override void SwapIn(object _param)
		{
			// Expects an object array with [0] the child Type, [1] the parent Guid and [2] the
			// parent IDocumentType; a null or empty array leaves the previous values in place.
			object[] paramArray = _param as object[];

			if(paramArray != null && paramArray.Length > 0)
			{
				m_docTypeToGet   = (Type)paramArray[0];
				m_parentGuid     = (Guid)paramArray[1];
				m_parentDocType  = (IDocumentType)paramArray[2];
			}

			base.SwapIn(_param);
		}

		protected override void Loading(object sender, DoWorkEventArgs e)
		{
			// Reset on every load so the toast in DoneLoading reflects only this load.
			m_wantedServerResults = false;

			// Any exception from the server query is caught and ignored, so loading continues to
			// the local check below.
			try
			{
				// A server search needs all three: the parent type is server indexed, server
				// indexing is enabled in the cached settings, and the user setting for
				// auto-connected child searches is on.
				if (m_parentDocType.ServerIndexed &&
					MobileCoreController.GetInstance().MemoryCachedObjects.ServerIndexingEnabled &&
					plSettings.AutoConnectedSearchForChildren)
				{
					m_wantedServerResults = true; //if we got any results, we need to inform the user.
					if (MobileCoreController.GetInstance().Connection.isConnected)
					{
						var qr = plQueryRunnerCreator.GenerateParentServerIndexQueryRunner(m_parentGuid);

						// The filter-sort runner is called through its Run(true) overload; any
						// other runner uses plain Run().
						m_queryResults = (qr is NorreRex.Query.FilterSortServerIndexQueryRunner)
							? ((NorreRex.Query.FilterSortServerIndexQueryRunner)qr).Run(true)
							: qr.Run();
						if (m_queryResults != null && m_queryResults.Any() && !GuidHelper.IsNullOrEmpty(m_parentGuid))
						{
							// A result is kept only if its ParentGuid equals m_parentGuid and its
							// DataObjectType's Type is m_docTypeToGet; with an empty parent GUID
							// no narrowing is done.
							m_queryResults.RemoveAll(result => !result.ParentGuid.HasValue || result.ParentGuid.Value != m_parentGuid || result.DataObjectType == null || result.DataObjectType.Type != m_docTypeToGet);
						}
					}
				}

			}
			catch (Exception)
			{
			}

			// Local documents are read unless the server returned results whose first entry is
			// remote; for example, an empty list, or a first result with RemoteResult false, both
			// lead to loading local children.
			if (m_queryResults == null || m_queryResults.Count == 0 || !m_queryResults[0].RemoteResult)
			{
				BiomeDictionary<DataObject> documents = MobileCoreController.GetInstance().DocInstanceManager.GetDocumentsUltraLite(m_docTypeToGet, m_parentGuid, true);
				TraceFileHelper.Verbose("Loading Panel with {0} documents", documents.Count);
				// The sort order of the children comes from the parent document type.
				m_dataObjects                         = DocumentTypeHelper.SortChildren(m_parentDocType, documents);
			}

			base.Loading(sender, e);
		}

		protected override void DoneLoading(object sender, RunWorkerCompletedEventArgs e)
		{
			// Local children take precedence; server results are displayed only when no local
			// children were loaded.
			if(m_dataObjects != null && m_dataObjects.Any())
			{
				// A server search was warranted but local children are being shown, so a skinned
				// toast tells the user these are local results.
				if(m_wantedServerResults)
				{
					//We found server accessible children here, but we have local children so we need to inform the user.
					string toast_string = SkinManager.Instance.LoadComponentValue("Common\\Lists\\Text\\txt_LocalResults").ToString();
					Toast.MakeText(Context, toast_string, ToastLength.Long).Show();
				}
				// The row view type follows the child Type from SwapIn: Item uses asset rows,
				// Inspection uses inspection rows, and Form uses form rows; any other type adds no
				// rows.
				if(m_docTypeToGet == typeof(Item))
				{
					plDRDocument.PopulateDataObjects<brvAssetInstance>(m_listView, m_dataObjects, GetBRVTextColors(), null, true, true);
				}
				if(m_docTypeToGet == typeof(Inspection))
				{
					plDRDocument.PopulateDataObjects<brvInspectionInstance>(m_listView, m_dataObjects, GetBRVTextColors(), null, true, true);
				}
				if(m_docTypeToGet == typeof(Form))
				{
					plDRDocument.PopulateDataObjects<brvFormInstance>(m_listView, m_dataObjects, GetBRVTextColors(), null, true, true);
				}
			}
			else if(m_queryResults != null && m_queryResults.Any())
			{
				// The same type-to-row mapping applies here, but the rows come from the server
				// query results.
				if(m_docTypeToGet == typeof(Item))
				{
					plDRDocument.PopulateQueryResults<brvAssetInstance>(m_listView, m_queryResults, GetBRVTextColors(), string.Empty);
				}
				if(m_docTypeToGet == typeof(Inspection))
				{
					plDRDocument.PopulateQueryResults<brvInspectionInstance>(m_listView, m_queryResults, GetBRVTextColors(), string.Empty);
				}
				if(m_docTypeToGet == typeof(Form))
				{
					plDRDocument.PopulateQueryResults<brvFormInstance>(m_listView, m_queryResults, GetBRVTextColors(), string.Empty);
				}
			}

			base.DoneLoading(sender, e);
		}
		#endregion

		private void m_listView_OnRowClick(Android.Views.View _clickedView, int _rowPos)
		{
			//If the action dialog is active, already popped up, we want to stop this click event.
			//We're already pulling up details, and we don't want to try to do two things.
			if(BiomeDocumentActionDialog.IsActive == false)
			{
				// The row cells supply the document type GUID, the document GUID and a nullable
				// parent GUID; navigation also passes this pane's DocTypeEnum.
				BiomeDataRow clickRow    = m_listView.BiomeAdapter.GetDataRow(_rowPos);
				Guid         docTypeGuid = (Guid)clickRow.Cells["COL_DOCUMENT_TYPE_GUID"];
				Guid         docGuid     = (Guid)clickRow.Cells["COL_DOCUMENT_GUID"];
			
				plNavigation.NavToDetails((Guid?)clickRow.Cells["COL_DOCUMENT_PARENT_GUID"], docGuid, docTypeGuid, GetDocTypeEnum(), false);
			}
		}

		// Rather than having a model that uses an abstract module, this inheritance model
		// might be more efficient. We just need a way to get the colors from the Skin manager
		// that are tailored to each doc type.
		#region Public methods
		public abstract DocTypeEnum GetDocTypeEnum();
		#endregion

		#region Protected methods
		/// <summary>
		/// Returns eight text colours, indices 0 to 7 holding color_Text1 to color_Text8 from the
		/// skin path for this pane's doc type. Asset, Inspection and Form each have their own path,
		/// and any other value leaves all eight entries at the default Color.
		/// </summary>
		protected virtual Color[] GetBRVTextColors()
		{
			Color[] result = new Color[8];
			DocTypeEnum docTypeEnum = GetDocTypeEnum();

			switch (docTypeEnum)
			{
				case DocTypeEnum.Asset:
					{
						string m_skinComponentsPath = @"PageBase\TwoButtonPage\FourButtonPage\FourButtonListPage\pDocListBase\pDocListAsset\Colors\" + @"Default\";
						result.SetValue(GetSkinColorFromString(m_skinComponentsPath + "color_Text1"), 0);
						result.SetValue(GetSkinColorFromString(m_skinComponentsPath + "color_Text2"), 1);
						result.SetValue(GetSkinColorFromString(m_skinComponentsPath + "color_Text3"), 2);
						result.SetValue(GetSkinColorFromString(m_skinComponentsPath + "color_Text4"), 3);
						result.SetValue(GetSkinColorFromString(m_skinComponentsPath + "color_Text5"), 4);
						result.SetValue(GetSkinColorFromString(m_skinComponentsPath + "color_Text6"), 5);
						result.SetValue(GetSkinColorFromString(m_skinComponentsPath + "color_Text7"), 6);
						result.SetValue(GetSkinColorFromString(m_skinComponentsPath + "color_Text8"), 7);
					}
					break;
				case DocTypeEnum.Inspection:
					{
						string m_skinComponentsPath = @"PageBase\TwoButtonPage\FourButtonPage\FourButtonListPage\pDocListBase\pDocListInspection\Colors\" + @"Default\";
						result.SetValue(GetSkinColorFromString(m_skinComponentsPath + "color_Text1"), 0);
						result.SetValue(GetSkinColorFromString(m_skinComponentsPath + "color_Text2"), 1);
						result.SetValue(GetSkinColorFromString(m_skinComponentsPath + "color_Text3"), 2);
						result.SetValue(GetSkinColorFromString(m_skinComponentsPath + "color_Text4"), 3);
						result.SetValue(GetSkinColorFromString(m_skinComponentsPath + "color_Text5"), 4);
						result.SetValue(GetSkinColorFromString(m_skinComponentsPath + "color_Text6"), 5);
						result.SetValue(GetSkinColorFromString(m_skinComponentsPath + "color_Text7"), 6);
						result.SetValue(GetSkinColorFromString(m_skinComponentsPath + "color_Text8"), 7);
					}
					break;
				case DocTypeEnum.Form:
					{
						string m_skinComponentsPath = @"PageBase\TwoButtonPage\FourButtonPage\FourButtonListPage\pDocListBase\pDocListForm\Colors\" + @"Default\";
						result.SetValue(GetSkinColorFromString(m_skinComponentsPath + "color_Text1"), 0);
						result.SetValue(GetSkinColorFromString(m_skinComponentsPath + "color_Text2"), 1);
						result.SetValue(GetSkinColorFromString(m_skinComponentsPath + "color_Text3"), 2);
						result.SetValue(GetSkinColorFromString(m_skinComponentsPath + "color_Text4"), 3);
						result.SetValue(GetSkinColorFromString(m_skinComponentsPath + "color_Text5"), 4);
						result.SetValue(GetSkinColorFromString(m_skinComponentsPath + "color_Text6"), 5);
						result.SetValue(GetSkinColorFromString(m_skinComponentsPath + "color_Text7"), 6);
						result.SetValue(GetSkinColorFromString(m_skinComponentsPath + "color_Text8"), 7);
					}
					break;
				default:
					break;
			}

			return result;
		}

		/// <summary>
		/// This is an unboxing cast, so the skin value must be a boxed Color or the cast throws
		/// InvalidCastException.
		/// </summary>
		protected Color GetSkinColorFromString(string _colorPath)
		{
			return (Color)SkinManager.Instance.LoadComponentValue(_colorPath);
		}

		#endregion

		#region PaneBase callbacks

		/// <summary>
		/// Nothing is released on swap out; the loaded data and the list view remain until the next
		/// load or disposal.
		/// </summary>
		public override void SwapOut()
		{
		}

		#endregion
	}
}
