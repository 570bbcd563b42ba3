using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Android.App;

using NorreRex.Helpers;
using NorreRex.LocalStorage.Query;

namespace NorreRex.UI.ControlLayer.Queries
{
    /// <summary>
    /// Pages through a query result list: rows of the current page load synchronously through one
    /// delegate, then extras load on a background thread through another, with start and done
    /// callbacks marshalled to the UI thread.
    /// </summary>
    public class QueryManager : IDisposable
    {
        #region delegates and events

        public delegate void ObjectRowLoadDelegate(AbstractQueryRunner _runner, QueryResult _qrResult, int _nIndex);
        /// <summary>
        /// The index passed here is relative to the page, 0 to PageSize - 1, unlike the row
        /// delegate which gets the absolute index into ResultList.
        /// </summary>
        public delegate void ObjectRowLoadExtrasDelegate(AbstractQueryRunner _runner, QueryResult _qrResult, int _nIndex, Guid _nDatasetGuid, object _ctrlThreadOwner);

        public delegate void LoadingRowsDelegate();

        public delegate void CurrentPageIndexChangedDelegate(int _nOldIndex, int _nNewIndex);
        public event CurrentPageIndexChangedDelegate OnCurrentPageIndexChange;

        #endregion

        #region ivars

        List<QueryResult> m_lQueryResults;
        
        object m_ctrlThreadOwner;

        ObjectRowLoadExtrasDelegate m_delObjLoadExtras;
        ObjectRowLoadDelegate m_delObjRowLoad;
        LoadingRowsDelegate m_delDoneLoadingRows;
        LoadingRowsDelegate m_delStartingLoadingRows;
        Thread m_thrdLoadObjects;

        /// <summary>
        /// Starts true so no loader thread exists or runs until BeginObjectExtrasLoadingThread
        /// clears it.
        /// </summary>
        bool m_bAbortThread = true;
        bool disposed;
        AbstractQueryRunner m_qrQueryRunner;

        int m_nCurrentPageIndex;

        /// <summary>
        /// Page index times this size gives the first row of a page, so with 25 page 2 covers rows
        /// 50 to 74.
        /// </summary>
        int m_nPageSize = 25;

        bool m_bOnlyThreadedLoad;

        #endregion

        #region accesors
        
        // the result object that does the fetching for each page, must be able to get next if the result set is less then the max total rows
        public AbstractQueryRunner Runner
        {
            get { return this.m_qrQueryRunner; }
        }

        // how many rows of result objects should be loaded and displayed in each page
        // defaults to 25
        public int PageSize
        {
            get { return m_nPageSize; }
            set { m_nPageSize = value; }
        }

        // the complete result list, may be empty if thread hasn't started yet
        // or something is wrong
        public List<QueryResult> ResultList
        {
            get { return m_lQueryResults; }
        }

        // is the index of the zero-based page index
        public int CurrentPageIndex
        {
            get { return m_nCurrentPageIndex; }
        }

        // can we go back??  - based on 0 being the first page, where CurrentPageIndex should greater then zero
        public bool CanGoBack
        {
            get
            {
                // result set could be null, since is lazy loaded, so just say we can't go back
                if (m_lQueryResults == null)
                    return false;

                return m_nCurrentPageIndex > 0;
            }
        }

        // can we go forward??
        public bool CanGoForward
        {
            get
            {
                // result set could be null, since is lazy loaded, so just say we can't go forward
                if (m_lQueryResults == null)
                    return false;

                // if the next page would start at or beyond the total max rows we can't go forward
                if ((m_nCurrentPageIndex + 1) * m_nPageSize >= this.m_qrQueryRunner.MaxTotalRows)
                    return false;

                // if current page index is equal or great than the result set of the next page and I should not check for extended result sets
                // so is false
                if ((m_nCurrentPageIndex + 1) >= ((double)m_lQueryResults.Count / m_nPageSize) && this.m_qrQueryRunner.AdditionalResults == false)
                    return false;

                return true;
            }
        }

        // used while loading rows to help process where we are to avoid conflicts and to avoid waiting for all to complete before using
        // it allows people to access objects we have complete even if the entire array hasn't loaded
        public int ObjectLoadIndex
        {
            get;
            private set;
        }

        // used while loading extras to help process where we are to avoid conflicts and to avoid waiting for all to complete before using
        // it allows people to access objects we have complete even if the entire array hasn't loaded
        public int ObjectExtrasLoadIndex
        {
            get;
            private set;
        }

        // used to find out the current dataset worked on - discard if it changes so we safeguard againstfunny reused objects by older threads
        public Guid CurrentDatasetGuid
        {
            get;
            private set;
        } = Guid.Empty;

        #endregion

        #region public methods

        /// <summary>
        /// A non-empty cached list is kept and the runner is not rerun for it; only a null or empty
        /// list makes LoadResultsList run the query.
        /// </summary>
        public QueryManager(object _ctrlThreadOwner, ObjectRowLoadDelegate _delObjLoaded, ObjectRowLoadExtrasDelegate _delObjLoadExtras, LoadingRowsDelegate _delStartingLoadingRows, LoadingRowsDelegate _deldoneLoadingRows,
                            AbstractQueryRunner _qrQueryRunner, List<QueryResult> _lCachedQueryResults)
        {
            ObjectLoadIndex = 0;
            ObjectExtrasLoadIndex = 0;

            m_delDoneLoadingRows = _deldoneLoadingRows;
            m_delStartingLoadingRows = _delStartingLoadingRows;
            m_ctrlThreadOwner = _ctrlThreadOwner;
            m_delObjLoadExtras = _delObjLoadExtras;
            m_delObjRowLoad = _delObjLoaded;
            m_lQueryResults = _lCachedQueryResults;

            m_qrQueryRunner = _qrQueryRunner;
        }

        // _bOnlyThreadedLoad don't load the rows synchronously, just run the image thread (used when images have already been loaded to the database)
        public bool Start(bool _bOnlyThreadedLoad)
        {
            this.m_bOnlyThreadedLoad = _bOnlyThreadedLoad;

            return Start();
        }

        // can go to any page, old pages will be trimmed - return success
        public bool Start(int _pageNum)
        {
            // A negative page falls back to the plain start, which keeps whatever page index was
            // current.
            if (_pageNum < 0)
                return Start();

            Stop();

            this.m_nCurrentPageIndex = _pageNum;

            Refresh(); // this will load the first set of results, but will start at the _pageNum offset like we need

            return true;
        }

        // start fetching results into result set and load final rows that will be displayed automatically - return success
        public bool Start()
        {
            Stop();

            return LoadResultsList() == true && BeginLoadingResultObjects() == true;
        }

        // if the query is running, stop it
        public void Stop()
        {
            // Cleared before the thread is joined so extras still in flight carry an empty dataset
            // id and can be told apart from the next load.
            CurrentDatasetGuid = Guid.Empty;

            if (m_thrdLoadObjects != null)
            {
                try
                {
                    // tell the thread to stop
                    m_bAbortThread = true;
                    // wait for it to join the main thread - it should exist right away if it's allowed to
                    m_thrdLoadObjects.Join();
                    // tell the thread to become null and clean itself up
                    m_thrdLoadObjects = null;
                }
                catch
                {
                    // we don't care
                }
            }
        }

        public int Test()
        {
            if (m_thrdLoadObjects != null)
                Stop();

            return m_qrQueryRunner.TestRun();
        }

        // stop query, clear old result items, rerun query, go back to current page - restart query
        public void Refresh()
        {
            // Saved before Stop and the reload, because the page index is what the restore below
            // goes back to.
            int lastIndex = m_nCurrentPageIndex;

            Stop();

            m_lQueryResults = null; // should be garbage collected and new results set gotten

            ObjectLoadIndex = 0;
            ObjectExtrasLoadIndex = 0;

            // If the runner throws, the list stays null and the Count checks below will throw too.
            LoadResultsList();

            // try to go back to the page we were on if we would not have to rerun the query to expand the result list

            if (m_lQueryResults.Count >= lastIndex * m_nPageSize)
                GoToPage(lastIndex);
            else if (m_lQueryResults.Count >= ((lastIndex - 1) * m_nPageSize))
                GoToPage(lastIndex - 1);
            else
                this.BeginLoadingResultObjects();
        }

        // if we can, go to the next page of result objects
        public void Next()
        {
            if (CanGoForward == false)
                return;

            GoToPage(m_nCurrentPageIndex + 1);
        }

        // if we can, go to the previous page of result objects
        public void Previous()
        {
            if (CanGoBack == false)
                return;

            GoToPage(m_nCurrentPageIndex - 1);
        }

        // go to and get all rows for this page index - may mean you need to expand the result set if this is beyond the loaded result set
        public void GoToPage(int _nPageIndex)
        {
            // The loader thread reads the page index and the list, so it must be stopped before
            // either changes.
            Stop();
            
            int nOldPageIndex = m_nCurrentPageIndex;
            m_nCurrentPageIndex = _nPageIndex;

            ExpandResultSet(m_nCurrentPageIndex);

            // Expansion can stop early when the runner has no more results, leaving the list too
            // short to hold the start of the requested page.
            if (m_lQueryResults.Count < m_nCurrentPageIndex * m_nPageSize)
                throw new Exception("Couldn't expand result set any further.");
            
            LoadObjectRows();
            BeginObjectExtrasLoadingThread();

            if (this.OnCurrentPageIndexChange != null)
                this.OnCurrentPageIndexChange(nOldPageIndex, this.m_nCurrentPageIndex);
        }

        // try to expand the result set as much as you need for max rows / or page size * (_nMaxPageIndex + 1)
        public void ExpandResultSet(int _nMaxPageIndex)
        {
            // Grows the list one block at a time until it reaches MaxTotalRows, enough rows for
            // pages up to the given index, or the runner reports no further results.
            while (m_lQueryResults.Count < m_qrQueryRunner.MaxTotalRows && m_lQueryResults.Count < ((_nMaxPageIndex + 1) * m_nPageSize) && m_qrQueryRunner.AdditionalResults == true)
            {
                // the runner builds the query for the next block of rows from the last result row
                AbstractQueryRunner runnerNext = m_qrQueryRunner.NextResults(m_qrQueryRunner, m_lQueryResults.Last());

                if (runnerNext != null)
                {
                    m_lQueryResults.AddRange(runnerNext.Run());
                    // The runner is replaced so that MaxTotalRows and AdditionalResults are read
                    // from the newest block on the next pass.
                    m_qrQueryRunner = runnerNext;
                }
                else
                    break; // if result returns none stop trying to expand the result set
            }
        }

        #endregion

        #region private

        void BeginObjectExtrasLoadingThread()
        {
            // With no extras delegate no thread is made and the start and done callbacks are never
            // raised.
            if (m_delObjLoadExtras == null)
                return;

            m_bAbortThread = false; // started thread with true because we don't want it aborting just because it's being created
            m_thrdLoadObjects = new Thread(new ThreadStart(this.LoadObjectExtras_proc));
            m_thrdLoadObjects.Name = "Item Image Loader Thread";
            // The start callback runs before the thread starts, so it always comes before the
            // matching done callback.
            StartingLoadingRows();
            m_thrdLoadObjects.Start();
        }

        // gets initial results - returns success
        bool LoadResultsList()
        {
            // reset the load index
            ObjectLoadIndex = 0;
            ObjectExtrasLoadIndex = 0;

            // Only a missing or empty list triggers a query, which lets cached results skip the
            // first run.
            if (m_lQueryResults == null || m_lQueryResults.Count == 0)
                try
                {
                    m_lQueryResults = m_qrQueryRunner.Run();
                }
                catch (Exception _e)
                {
                    TraceFileHelper.Exception(_e);

                    return false;
                }

            return true;
        }

        // synchronously loads the rows first (if allowed), then asyncronously loads the extras
        bool BeginLoadingResultObjects()
        {
            LoadObjectRows();
            
            BeginObjectExtrasLoadingThread();

            return true;
        }

        // synchronous loads rows from this page
        void LoadObjectRows()
        {
            // In threaded-only mode no row callbacks fire and ObjectLoadIndex stays at 0.
            if (m_bOnlyThreadedLoad == false && m_lQueryResults != null)
                for (int index = (m_nCurrentPageIndex) * m_nPageSize; index < (m_nCurrentPageIndex + 1) * m_nPageSize && index < m_lQueryResults.Count; ++index)
                {
                    QueryResult qrO = m_lQueryResults[index];

                    m_delObjRowLoad(Runner, qrO, index);
                    // Set after the delegate returns, so it holds the last absolute index that was
                    // fully handed out.
                    ObjectLoadIndex = index; // keeps track of current object number so we don't try to use ones they don't know about!!!
                }
        }

        public void ResetLoadEventDelegates(object _ctrlThreadOwner, LoadingRowsDelegate _delStartingLoadingRows, LoadingRowsDelegate _deldoneLoadingRows)
        {
            m_ctrlThreadOwner = _ctrlThreadOwner;
            m_delStartingLoadingRows = _delStartingLoadingRows;
            m_delDoneLoadingRows = _deldoneLoadingRows;
        }
        void LoadObjectExtras_proc()
        {
            // The page bounds are read again on each pass, so the page index must not change while
            // this thread runs; GoToPage and Refresh stop it first.
            for (int index = (m_nCurrentPageIndex) * m_nPageSize;
                 m_delObjLoadExtras != null && index < (m_nCurrentPageIndex + 1) * m_nPageSize && index < m_lQueryResults.Count;
                 ++index)
            {
                // The abort flag is checked once per row, so a stop takes effect between rows and
                // still raises the done callback.
                if (m_bAbortThread == true)
                {
                    DoneLoadingRows();
                    return;
                }

                QueryResult qrO = m_lQueryResults[index];
               
                try
                {
                    // also need to setup the dataset we are currently checking to avoid allowing and locking other queries
                    m_delObjLoadExtras(Runner, qrO, index - (m_nCurrentPageIndex) * m_nPageSize, CurrentDatasetGuid, m_ctrlThreadOwner);
                }
                catch (Exception _e)
                {
                    // don't stop, just eat a cookie if you don't recognize what went wrong
                    TraceFileHelper.Exception(_e);
                }

                ObjectExtrasLoadIndex = index;
            }

            DoneLoadingRows();
        }

        #endregion

        #region accessor

        /// <summary>
        /// Returns up to PageSize times _nPageCount rows from _nStartIndex, fewer at the end of the
        /// list, and an empty list when the start is past the end.
        /// </summary>
        public List<QueryResult> GetPageSet(int _nStartIndex, int _nPageCount)
        {
            // you don't have enought rows yet, or more so that the end will be beyond the result set
            if (m_lQueryResults.Count <= _nStartIndex)
                return new List<QueryResult>();
            // full page set
            if (m_lQueryResults.Count >= _nStartIndex + (m_nPageSize * _nPageCount))
                return m_lQueryResults.GetRange(_nStartIndex, m_nPageSize * _nPageCount);

            // you have some, but not all of the item rows you wanted
            return m_lQueryResults.GetRange(_nStartIndex, (m_lQueryResults.Count - _nStartIndex));
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        void Dispose(bool _disposing)
        {
            if (disposed == false)
            {
                if (_disposing == true)
                {
                    // Stop runs first so the loader thread has finished before the delegates and
                    // list it uses are set to null.
                    Stop();

                    m_ctrlThreadOwner = null;
                    m_delDoneLoadingRows = null;
                    m_delObjLoadExtras = null;
                    m_delObjRowLoad = null;
                    m_lQueryResults = null;
                    m_thrdLoadObjects = null;
                    m_nCurrentPageIndex = 0;
                }
                disposed = true;
            }
        }

        #endregion

        void StartingLoadingRows()
        {
            try
            {
                if (m_ctrlThreadOwner != null)
                    if (m_delStartingLoadingRows != null)
                        if (Android.OS.Looper.MyLooper() != Android.OS.Looper.MainLooper)
                            ((Activity)m_ctrlThreadOwner).RunOnUiThread(() => m_delStartingLoadingRows());
                        else
                            m_delStartingLoadingRows();
            }
            catch (Exception _e)
            {
                TraceFileHelper.Exception(_e);
            }
        }

        void DoneLoadingRows()
        {
            try
            {
                if (m_ctrlThreadOwner != null)
                    if (m_delDoneLoadingRows != null)
                        if (Android.OS.Looper.MyLooper() != Android.OS.Looper.MainLooper)
                            ((Activity)m_ctrlThreadOwner).RunOnUiThread(() => m_delDoneLoadingRows());
                        else
                            m_delDoneLoadingRows();
            }
            catch (Exception _e)
            {
                TraceFileHelper.Exception(_e);
            }
        }
    }
}
