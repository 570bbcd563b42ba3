using System;
using System.Collections.Generic;

using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Net;
using Android.Graphics;

using NorreRex;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.UI.Constants;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Queries;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.Helpers;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.Pages;
using NorreRex.UI.PresentationLayer;
using NorreRex.UI.InterfaceLayer.SlippyMap;

namespace meAndroidPagedGui.PresentationLayer
{
	/// <summary>
	/// Abstract Base class for an list (BiomeListView) or map (SlippyMap) query.  This will perform binary searching
	/// and allow paging forward and backwards for both list and/or the map
	/// </summary>
	public abstract class plBaseQuery : PresentationLayerBase, IDisposable
	{
		#region constants
		/// <summary>
		/// Number of pages in one result set. NextSet multiplies it by the query manager's page
		/// size.
		/// </summary>
		public const int PAGE_SET_SIZE = 10;
		#endregion
		#region UI members
		/// <summary>
		/// Native UI listview
		/// </summary>
		protected BiomeListView m_blvList;
		/// <summary>
		/// slippy map
		/// </summary>
		protected SlippyMap m_smMap;
		/// <summary>
		/// Cache of pushpin bitmaps.  The pushpin colors are based off the document type, so we will cache a bitmap for later
		/// </summary>
		protected static Dictionary<IComparable, Bitmap> m_dicTypePushpinCache;
		/// <summary>
		/// This is the manager that will be performing the query tests
		/// </summary>
		protected QueryManager m_qmQueryManager;
		/// <summary>
		/// Cache of doc type Guid to whether that type has a toggle question type. It is filled
		/// lazily by IsToggleable and never cleared.
		/// </summary>
		protected Dictionary<Guid, bool> m_dicToggleableDocTypes = new Dictionary<Guid, bool>();
		#endregion
		#region construction
		/// <summary>
		/// Constructor, creates the pushpin bitmap cache
		/// </summary>
		protected plBaseQuery()
		{
			// The cache is static, so constructing any instance replaces the dictionary that all
			// instances share.
			m_dicTypePushpinCache = new Dictionary<IComparable, Bitmap>();
		}
		#endregion
		#region properties
		/// <summary>
		/// Important for saved queries.  The results are not deleted, but don't display the "first" page - usually where the users last plays are
		/// </summary>
		public int CurrentPageIndex
		{
			get
			{
				// -1 means no query manager is attached yet, so there is no page.
				if (m_qmQueryManager == null)
					return -1;
				else
					return m_qmQueryManager.CurrentPageIndex;
			}
		}
		/// <summary>
		/// List view of results
		/// </summary>
		public BiomeListView BiomeListView
		{
			get
			{
				return m_blvList;
			}
		}
		/// <summary>
		/// This is what is displayed on a query page
		/// The ListView to HEADERS of the user must be able to sort!
		/// Each row must ALSO have the Guid!!!
		/// Also, this is so that after you do the search, we stop and when you come back, we try and remember 
		/// the users searched rows so they are visible as the first page.
		/// </summary>
		public List<QueryResult> ResultsList
		{
			get
			{
				// We don't have associated
				if (m_qmQueryManager == null)
					return null;
				else
					return m_qmQueryManager.ResultList;
			}
		}
		#endregion
		#region methods
		/// <summary>
		/// Return true if the given doc type has toggle questions in it.
		/// </summary>
		/// <param name="_docTypeGuid">			Guid of the doc type to check.</param>
		/// <returns>True if doc type has toggle children</returns>
		protected bool IsToggleable(Guid _docTypeGuid)
		{
			// Look up the doc type group only once per Guid. Later calls read the cached answer.
			if( !m_dicToggleableDocTypes.ContainsKey(_docTypeGuid))
			{
                IDocumentTypeGroup group = MobileCoreController.GetInstance().DocTypeManager.GetDocTypeGroupLite(_docTypeGuid);

                // Only an IDocumentType carries a toggle question type. Any other group kind,
                // including a null result, is cached as not toggleable.
                if (group is IDocumentType)
                {
                    m_dicToggleableDocTypes[_docTypeGuid] = !GuidHelper.IsNullOrEmpty((group as IDocumentType).ToggleQuestionType);
                }
                else
                {
                    m_dicToggleableDocTypes[_docTypeGuid] = false;
                }
			}

			return m_dicToggleableDocTypes[_docTypeGuid];
		}
		/// <summary>
		/// Computes a readable distance for us.  We compute the distance in the appropriate units in the
		/// Skin.xml file.
		/// </summary>
		/// <returns>Nice distance string.</returns>
		/// <param name='_dstDistance'>
		/// _dst distance.
		/// </param>
		public static String GenerateDistanceString( Distance _dstDistance )
		{

            // Units not matched below fall through and return an empty string.
            string strDistance = "";
            // get the units as a string for the distance
            if (_dstDistance.Units == DistanceUnits.StatuteMiles)
            {
                // Each branch rounds to one decimal place, e.g. 2.46 miles becomes "2.5" plus the
                // plural unit name.
                strDistance = Math.Round(_dstDistance.ToStatuteMiles(),1).ToString() + " " + GuiUtility.UnitToPluralString(_dstDistance.Units);
            }
            else if (_dstDistance.Units == DistanceUnits.NauticalMiles)
            {
                strDistance = Math.Round(_dstDistance.ToNauticalMiles(),1).ToString() + " " + GuiUtility.UnitToPluralString(_dstDistance.Units);
            }
            else if (_dstDistance.Units == DistanceUnits.Meters)
            {
                strDistance = Math.Round(_dstDistance.ToMeters(),1).ToString() + " " + GuiUtility.UnitToPluralString(_dstDistance.Units);
            }
            else if (_dstDistance.Units == DistanceUnits.Feet)
            {
                strDistance = Math.Round(_dstDistance.ToFeet(),1).ToString() + " " + GuiUtility.UnitToPluralString(_dstDistance.Units);
            }
            else if (_dstDistance.Units == DistanceUnits.Kilometers)
            {
                strDistance = Math.Round(_dstDistance.ToKilometers(),1).ToString() + " " + GuiUtility.UnitToPluralString(_dstDistance.Units);
            }

            return strDistance;
		}
		#endregion
		#region controls
		/// <summary>
		/// Go to the next page in the search results, if we are at the end, then it will query for more results.  We leave it up
		/// to the QueryManager update the page state and refresh
		/// </summary>
		public void NextPage()
		{
			// get page index
			ResetControls();
			// move on
			m_qmQueryManager.Next();
			// Recompute the back-navigation header after the manager has moved, so CanGoBack
			// reflects the new page.
			SetPrevAndNextButtons();
		}
		/// <summary>
		/// Go to the previous page in the search results.  We leave it up to the QueryManager update the page state
		/// and refresh.
		/// </summary>
		public void PreviousPage()
		{
			// get page index
			ResetControls();
			// move on
			m_qmQueryManager.Previous();
			SetPrevAndNextButtons();
		}
		/// <summary>
		/// Go forward to a page - done for saved queries
		/// </summary>
		/// <param name="_nPageIndex"></param>
		public void GotoPage(int _nPageIndex)
		{
			ResetControls();
			// The range of _nPageIndex is left to the query manager.
			m_qmQueryManager.GoToPage(_nPageIndex);
			SetPrevAndNextButtons();
		}
		/// <summary>
		/// Move to the next set of results (ie load more results without loading the first set of saved queries)
		/// </summary>
		public void NextSet() 
		{ 
			if (m_qmQueryManager != null)
			{
				// Worked example with PageSize 20: 1 + 10*20 + 10*20 = 401. 401/20 is 20 in
				// integer division, minus 1 gives 19 passed to ExpandResultSet.
				int nResultCount = 1 + PAGE_SET_SIZE * m_qmQueryManager.PageSize + PAGE_SET_SIZE * m_qmQueryManager.PageSize;
				m_qmQueryManager.ExpandResultSet(nResultCount / m_qmQueryManager.PageSize - 1);
			}
		}
		/// <summary>
		/// Move to the previous set of results (ie refresh)
		/// </summary>
		public void PreviousSet() 
		{ 
			if (m_qmQueryManager != null) { }
		}
		/// <summary>
		/// Stops the query and clears the list rows or the map markers
		/// </summary>
		/// <returns>Always -1</returns>
		protected int ResetControls()
		{
			// Always returns -1.
			int nCurrentPageIndex = -1;
			// Stop the running query before clearing rows, so results are not added to rows being
			// disposed.
			m_qmQueryManager.Stop();
			// become visible again...
			if (m_blvList != null)
			{
				if (m_blvList.BiomeAdapter != null)
				{
					// Each row is disposed before the list is cleared.
					List<BiomeDataRow> lstRows = m_blvList.BiomeAdapter.DataRows;
					foreach (BiomeDataRow row in lstRows)
					{
						row.Dispose();
					}
					lstRows.Clear();
					// The empty-list message is shown while the next page loads.
					m_blvList.AddEmptyListMessage(null);
				}
			}
			else
			{
				// With no list, this instance is treated as a map query, so m_smMap must be set.
				m_smMap.ClearMarkers();
				m_smMap.TopMostMarker = null;
			}
			return nCurrentPageIndex;
		}
		/// <summary>
		/// Start the current query. With a given page state, we see if we want to start from where we were, and what row was selected
		/// </summary>
		/// <param name="_state"></param>
		/// <returns></returns>
		protected bool RunQuery(PageState _state)
		{
			// Start the query.  If we are expecting to have to go backwards, it is up to us to determine where to start
			// Typically, this is the case when we are plays or daily log list 
			int nStartPageIndex = -1;
			int nSelectedRowIndex = -1;
			Guid nSelectedRowGuid = Guid.Empty;

			// Saved page and row positions are read only when navigating backward. Forward
			// navigation always starts fresh.
			if (PageController.Instance.Direction == PageControllerDirection.Backward)
			{
				// Coming back, do we want to goto someplace in the middle ????  This is the top row of the first visible page of the back page
				if (_state.PageParameters.ContainsKey("QUERY_RUNNER_SAVED_QUERY_PAGE_INDEX"))
				{
					// The cast requires the stored value to be a boxed int. Any other type throws
					// InvalidCastException.
					nStartPageIndex = (int)_state.PageParameters["QUERY_RUNNER_SAVED_QUERY_PAGE_INDEX"];
				}
				// when we go backwards, the selected row's GUID is in the page state - remember this for later...
				if (_state.PageParameters.ContainsKey("QUERY_RUNNER_SAVED_QUERY_ROW_GUID"))
				{
					nSelectedRowGuid = (Guid)_state.PageParameters["QUERY_RUNNER_SAVED_QUERY_ROW_GUID"];
				}
				// ... also, the index of the row, just to increment it if we can
				if (_state.PageParameters.ContainsKey("QUERY_RUNNER_SAVED_QUERY_ROW_INDEX"))
				{
					nSelectedRowIndex = (int)_state.PageParameters["QUERY_RUNNER_SAVED_QUERY_ROW_INDEX"];
				}
			}

			// Start the query at this index.  If < 0, then it will answer with nothing, last page of query pre-loaded
			bool bStart = false;
			// A negative index means nothing was saved, so the manager picks its default start
			// page.
			if (nStartPageIndex >= 0)
				bStart = m_qmQueryManager.Start(nStartPageIndex);
			else
				bStart = m_qmQueryManager.Start();

			// Buttons and the selected row are updated only when the query actually started.
			if (bStart)
			{
				SetPrevAndNextButtons();
				RememberSelectedRow(nSelectedRowIndex, nSelectedRowGuid, _state);
			}
			return bStart;
		}
		/// <summary>
		/// When we go back to this page, save off the guid of the row that was previously selected.  When we refresh, we set the 
		/// cache of this row as the query start point
		/// </summary>
		/// <param name="_state"></param>
		public void RememberSelectedRow(int _rowIndex, Guid _rowGuid, PageState _state)
		{
		}
		/// <summary>
		/// Callback for after the query is done - called from main thread to ensure controls are updated properly
		/// </summary>
		/// <param name="_selectedIndex"></param>
		/// <param name="_state"></param>


		private delegate void SelectionDelegate(int _selectedIndex, int _origIndex, PageState _state);
		
		/// <summary>
		/// Reads the list's scroll position inside a try. Any exception here is swallowed.
		/// </summary>
		private void SetSelection(int _selectedIndex, int _origIndex, PageState _state)
		{
			// Always set to the top - as we save where the user "was" with the PageState saved in page parameters.  This works well for the back button too.
			// Set point where we were...
			try
			{
				int currentPosition = m_blvList.FirstVisiblePosition;
				View currentView = m_blvList.GetChildAt(0);

				int top = 0;
				if (currentView != null)
					top = currentView.Top;
			}
			catch { } // maybe it didn't work.  Ignore it...
		}
		/// <summary>
		/// Our setting of the view buttons based off of the loaded page index
		/// </summary>
		protected void SetPrevAndNextButtons()
		{
			// Map-only queries have no list, so there is nothing to add.
			if (m_blvList == null)
				return;
			// "PREV"
			if (m_blvList.HeaderViewsCount == 0 && m_qmQueryManager.CanGoBack)
			{
				View header = new View(m_blvList.Context);
				m_blvList.AddHeaderView(header);
			}
		}

		/// <summary>
		/// Get the index to insert items into the query - this is used for queries.  When we go to the next page, we should NOT reload the whole list,
		/// just query and then add to what is there.
		/// If the user needs the starting point to be from another page (saved queries), then we do have to search up and add them, but only once.
		/// </summary>
		/// <returns></returns>
		protected int GetInsertIndex()
		{
			// New rows are appended after the rows already in the adapter rather than reloading
			// the list.
			return m_blvList.BiomeAdapter.Count;
		}
		/// <summary>
		/// Refresh - reload the first page of the query (this handles savedqueries and plays)
		/// Call from derived class that implements IPage (see History page as an example)
		/// </summary>
		public void Refresh()
		{
			if (m_qmQueryManager != null)
				m_qmQueryManager.Refresh();
		}
		#endregion
		#region persistence
		private bool disposed = false;
		#endregion
		#region IDisposable Members
		/// <summary>
		/// Implement IDisposable.
		/// Do not make this method virtual.
		/// A derived class should not be able to override this method.
		/// </summary>
		public void Dispose()
		{
			// Does not call GC.SuppressFinalize, and the class declares no finalizer.
			Dispose(true);
		}
		/// <summary>
		/// Dispose the derrived classes native UI 
		/// </summary>
		/// <param name="_disposing">true if calling from dispose and use other objects that have their own dispose method</param>
		protected void Dispose(bool _disposing)
		{
			// The idiom adopted by the .NET Framework is to
			// call Dispose(true) from the parameterless
			// IDisposable.Dispose method and to call
			// Dispose(false) from the destructor. // called from finalization queue, does not refer to other managed objects
			// We are boolean guarded clases, so do not use this pattern with us.  However, keep it as a reminter of how
			// to implement IDisposable
			if (!this.disposed)
			{
				// If disposing equals true, dispose all managed
				// and unmanaged resources.
				if (_disposing)
				{
					// Dispose managed resources.
					if( m_qmQueryManager != null )
						m_qmQueryManager.Dispose();
					// The list and query manager are disposed but their fields are not nulled.
					// Only the map and cache fields are reset.
					if (m_blvList != null)
						m_blvList.Dispose();
					if (m_smMap != null)
					{
						// The map is stopped before it is disposed.
						m_smMap.Stop();
						m_smMap.Dispose();
						m_smMap = null;
					}
					// The pushpin cache is static, so disposing one instance disposes the bitmaps
					// and nulls the cache for every instance.
					if( m_dicTypePushpinCache != null )
					{
						foreach( Bitmap bitmap in m_dicTypePushpinCache.Values )
							if( bitmap != null )
								bitmap.Dispose();
						m_dicTypePushpinCache = null;
					}
				}
			}
			// Note disposing has been done.
			disposed = true;

		}
		#endregion
	}
}
