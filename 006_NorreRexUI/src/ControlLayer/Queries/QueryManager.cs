using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using NorreRex.LocalStorage.Query;
using NorreRex.Helpers;

namespace NorreRex.UI.ControlLayer.Queries
{
	/// <summary>
	/// This class loads results lists, objects and extras for those objects in a non blocking
	/// way, page by page, so users only have to wait for the page they are on.
	/// </summary>
    public class QueryManager : IDisposable
    {
        #region Delegates and Events
        public delegate void LoadingRowsDelegate();
        public delegate void ObjectRowLoadDelegate(AbstractQueryRunner _runner, QueryResult _qrResult, int _nIndex);
        public delegate void ObjectRowLoadExtrasDelegate(AbstractQueryRunner _runner, QueryResult _qrResult, int _nIndex, Guid _nDatasetGuid, object _ctrlThreadOwner);
        public delegate void CurrentPageIndexChangedDelegate(int _nOldIndex, int _nNewIndex);
		public event CurrentPageIndexChangedDelegate OnCurrentPageIndexChange;
        #endregion

        #region Members
        /// <summary>
        /// Starts true, so no extras thread counts as running until BeginObjectExtrasLoadingThread
        /// clears it.
        /// </summary>
        private bool m_bAbortThread = true;
        private AbstractQueryRunner m_qrQueryRunner;
        private int m_nPageSize = 25;
        private List<QueryResult> m_lQueryResults;
        private int m_nCurrentPageIndex;
        private object m_ctrlThreadOwner;
        private ObjectRowLoadExtrasDelegate m_delObjLoadExtras;
        private ObjectRowLoadDelegate m_delObjRowLoad;
        private bool m_bOnlyThreadedLoad;
        private LoadingRowsDelegate m_delDoneLoadingRows;
        private LoadingRowsDelegate m_delStartingLoadingRows;
        private Thread m_thrdLoadObjects;
        private bool disposed = false;
        #endregion

        #region Properties
        /// <summary>
        /// The query used for this manager.
        /// </summary>
        public AbstractQueryRunner Runner
        {
            get
            {
                return m_qrQueryRunner;
            }
        }

        /// <summary>
        /// Reads/Sets the size of a page in terms of items per page.  When setting the Page size
        /// one needs to call a manipulation method to update the current page such as pressing
        /// the next page button or calling Refresh.
        /// </summary>
        public int PageSize
        {
            get
            {
                return m_nPageSize;
            }

            set
            {
                m_nPageSize = value;
            }
        }

        /// <summary>
        /// The result list in its entirety containing every item found.
        /// </summary>
        public List<QueryResult> ResultList
        {
            get
            {
                return m_lQueryResults;
            }
        }

        /// <summary>
        /// The 0 index based current page.
        /// </summary>
        public int CurrentPageIndex
        {
            get
            {
                return m_nCurrentPageIndex;
            }
        }

        /// <summary>
        /// Returns true if Previous can be called.
        /// </summary>
        public bool CanGoBack
        {
            get
            {
                if (m_lQueryResults == null)
                {
                    return false;
                }

                return m_nCurrentPageIndex > 0;
            }
        }

        /// <summary>
        /// Returns true if the Next can be called.
        /// </summary>
        public bool CanGoForward
        {
            get
            {
                if (m_lQueryResults == null)
                {
                    return false;
                }

                // MaxTotalRows caps paging: with page 1, size 25 and a cap of 50, (1+1)*25 >= 50
                // blocks Next.
                if ((m_nCurrentPageIndex + 1) * m_nPageSize >= m_qrQueryRunner.MaxTotalRows)
                {
                    return false;
                }

                // Forward needs either loaded rows past this page or more results from the runner;
                // 60 rows on page 1 gives 2 < 2.4.
                return ((double)m_nCurrentPageIndex + 1d) < ((double)m_lQueryResults.Count / (double)m_nPageSize) || (m_qrQueryRunner.AdditionalResults == true);
            }
        }

        /// <summary>
        /// Gets the last index of the objects that got loaded in the current thread run.
        /// </summary>
        public int ObjectLoadIndex
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the last index of the object extras that got loaded in the current thread run.
        /// </summary>
        public int ObjectExtrasLoadIndex
        {
            get;
            private set;
        }

        /// <summary>
        /// The current dataset identity, passed on to the extras load delegate.
        /// </summary>
        public Guid CurrentDatasetGuid
        {
            get;
            private set;
        }
        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_ctrlThreadOwner">Control association.</param>
        /// <param name="_delObjLoaded">Row load delegate per control to act on in the thread.</param>
        /// <param name="_delObjLoadExtras">Extras load delegate per operation.</param>
        /// <param name="_delStartingLoadingRows">Called when load starts.</param>
        /// <param name="_deldoneLoadingRows">Called when its done.</param>
        /// <param name="_qrQueryRunner">Query to run.</param>
        /// <param name="_lCachedQueryResults">Pass a previously loaded results list here if you are not
        /// querying anything new and don't want to wait so long.</param>
        public QueryManager(object _ctrlThreadOwner, ObjectRowLoadDelegate _delObjLoaded, ObjectRowLoadExtrasDelegate _delObjLoadExtras, LoadingRowsDelegate _delStartingLoadingRows, LoadingRowsDelegate _deldoneLoadingRows, AbstractQueryRunner _qrQueryRunner, List<QueryResult> _lCachedQueryResults)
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

        /// <summary>
        /// Start the query manager process.
        /// </summary>
        /// <param name="_bOnlyThreadedLoad">Pass true to avoid a non-threaded load of the results, used
        /// if its important that the task get done quickly no matter whether its blocked by the thread
        /// or not.</param>
        /// <returns>Returns false if there was an error.</returns>
        public bool Start(bool _bOnlyThreadedLoad)
        {
            // Stored before Start so LoadObjectRows sees it.
            m_bOnlyThreadedLoad = _bOnlyThreadedLoad;
            return Start();
        }

        /// <summary>
        /// Start the query manager process starting the results at a different page index.
        /// </summary>
        /// <param name="_pageNum">The page index.</param>
        /// <returns>Returns false if there is an error.</returns>
        public bool Start(int _pageNum)
        {
            // A negative page falls back to a plain start; any other page always returns true.
            if (_pageNum < 0)
            {
                return Start();
            }

            Stop();
            m_nCurrentPageIndex = _pageNum;
            Refresh();
            return true;
        }

        /// <summary>
        /// Start the query manager process.
        /// </summary>
        /// <returns>Returns false if there is an error.</returns>
        public bool Start()
        {
            Stop();
            // Short-circuits, so rows are loaded only if the results list loaded.
            return LoadResultsList() && BeginLoadingResultObjects();
        }

        /// <summary>
        /// Stops the query manager process.
        /// </summary>
        public void Stop()
        {
            // Cleared before the thread is joined, so extras calls after this point get
            // Guid.Empty.
            CurrentDatasetGuid = Guid.Empty;
            if (m_thrdLoadObjects != null)
            {
                try
                {
                    // The worker checks this flag before each item, so Join waits for any extras
                    // call already running to finish.
                    m_bAbortThread = true;
                    m_thrdLoadObjects.Join();
                    m_thrdLoadObjects = null;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Testes a query without changing the lists or states.
        /// </summary>
        /// <returns>Returns the rowcont.</returns>
        public int Test()
        {
            // Stops the extras thread but leaves the results list and page index as they are.
            if (m_thrdLoadObjects != null)
                Stop();
            return m_qrQueryRunner.TestRun();

        }

        /// <summary>
        /// Refreshes the current page.
        /// </summary>
        public void Refresh()
        {
            // Captured before Stop and the reload, which reset the list and load indexes.
            int cPage = m_nCurrentPageIndex;

            Stop();

            // Null forces LoadResultsList to run the query again instead of reusing the cached
            // list.
            m_lQueryResults = null;
            ObjectLoadIndex = 0;
            ObjectExtrasLoadIndex = 0;

            LoadResultsList();
            // Stays on the same page if the new results reach it, otherwise steps back one; with
            // 60 rows, size 25 and page 3, it goes to page 2.
            if (m_lQueryResults.Count >= cPage * m_nPageSize)
            {
                GoToPage(cPage);
            }
            else if (m_lQueryResults.Count >= (cPage - 1) * m_nPageSize)
            {
                GoToPage(cPage - 1);
            }
            else
            {
                BeginLoadingResultObjects();
            }
        }

        /// <summary>
        /// Goes to the next page.  Moves on to the result query and expands it.
        /// </summary>
        public void Next()
        {
            if (CanGoForward)
            {
                GoToPage(m_nCurrentPageIndex + 1);
            }
        }

        /// <summary>
        /// GOes to the previous page.
        /// </summary>
        public void Previous()
        {
            if (CanGoBack)
            {
                GoToPage(m_nCurrentPageIndex - 1);
            }
        }

        /// <summary>
        /// Goes to the specified page index.
        /// </summary>
        /// <param name="_nPageIndex">The page index.</param>
        public void GoToPage(int _nPageIndex)
        {
            // The worker reads m_nCurrentPageIndex, so it must stop before the index changes.
            Stop();

            int nOldPage = m_nCurrentPageIndex;
            m_nCurrentPageIndex = _nPageIndex;

            ExpandResultSet(m_nCurrentPageIndex);
            if (m_lQueryResults.Count < m_nCurrentPageIndex * m_nPageSize)
            {
                // Thrown when the runner runs out of results before the requested page starts.
                throw new Exception("Couldn't expand result set any further.");
            }

            LoadObjectRows();
            BeginObjectExtrasLoadingThread();
            if (OnCurrentPageIndexChange != null)
            {
                // Raised after rows are loaded and the extras thread has started.
                OnCurrentPageIndexChange(nOldPage, m_nCurrentPageIndex);
            }
        }

        /// <summary>
        /// Expands the result set to the specified page index amount.
        /// </summary>
        /// <param name="_nMaxPageIndex">The amunt of pages to expand to.</param>
        public void ExpandResultSet(int _nMaxPageIndex)
        {
            // Fetches follow-up batches until rows cover pages 0.._nMaxPageIndex, the cap is
            // reached, or the runner reports no more results.
            while (m_lQueryResults.Count < m_qrQueryRunner.MaxTotalRows)
            {
                if (m_lQueryResults.Count >= (_nMaxPageIndex + 1) * m_nPageSize || m_qrQueryRunner.AdditionalResults == false)
                {
                    return;
                }

                // Last() needs a non-empty list. The new runner replaces the current one, so
                // Runner changes as pages expand.
                AbstractQueryRunner qrNext = m_qrQueryRunner.NextResults(m_qrQueryRunner, m_lQueryResults.Last());
                if (qrNext == null)
                {
                    return;
                }
                m_lQueryResults.AddRange(qrNext.Run());
                m_qrQueryRunner = qrNext;
            }
        }

        /// <summary>
        /// Starts the thread that loads the object extras.
        /// </summary>
        private void BeginObjectExtrasLoadingThread()
        {
            // Without an extras delegate there is no thread and no start or done callback.
            if (m_delObjLoadExtras == null)
            {
                return;
            }

            // Cleared before the thread starts so its first check doesn't abort.
            m_bAbortThread = false;
            m_thrdLoadObjects = new Thread(LoadObjectExtras_proc);
            m_thrdLoadObjects.Name = "Item Image Loader Thread";
            // Raised before Start so the start callback is queued or run ahead of the thread's
            // done callback.
            StartingLoadingRows();
            m_thrdLoadObjects.Start();
        }

        /// <summary>
        /// The load the results list
        /// </summary>
        /// <returns>Returns false if there was an error.</returns>
        private bool LoadResultsList()
        {
            ObjectLoadIndex = 0;
            ObjectExtrasLoadIndex = 0;

            // A cached non-empty list is kept; an empty one counts as absent and the query runs
            // again.
            if (m_lQueryResults == null || m_lQueryResults.Count == 0)
            {
                try
                {
                    m_lQueryResults = m_qrQueryRunner.Run();
                }
                catch (Exception E)
                {
                    TraceFileHelper.Exception(E);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Begins the loading of the current page.
        /// </summary>
        /// <returns>Returns false if there was an error.</returns>
        private bool BeginLoadingResultObjects()
        {
            LoadObjectRows();
            BeginObjectExtrasLoadingThread();
            return true;
        }

        private void LoadObjectRows()
        {
            if (m_bOnlyThreadedLoad == true)
            {
                return;
            }

            if (m_lQueryResults == null)
            {
                return;
            }

            // Rows of the current page only: page 2 with size 25 covers 50..74, clipped to the
            // list length.
            for (int i = m_nCurrentPageIndex * m_nPageSize; i < (m_nCurrentPageIndex + 1) * m_nPageSize && i < m_lQueryResults.Count; i++)
            {
                QueryResult qrResult = m_lQueryResults[i];
                // Runs on the caller's thread and passes the absolute index, unlike the extras
                // call.
                m_delObjRowLoad(Runner, qrResult, i);
                ObjectLoadIndex = i;
            }
        }

        /// <summary>
        /// Replaces only the owner and the start and done callbacks; the row and extras delegates
        /// are unchanged.
        /// </summary>
        public void ResetLoadEventDelegates(object _ctrlThreadOwner, LoadingRowsDelegate _delStartingLoadingRows, LoadingRowsDelegate _deldoneLoadingRows)
        {
            m_ctrlThreadOwner = _ctrlThreadOwner;
            m_delStartingLoadingRows = _delStartingLoadingRows;
            m_delDoneLoadingRows = _deldoneLoadingRows;
        }

        /// <summary>
        /// Runs in the thread.  Loads the extras for the objects.
        /// </summary>
        private void LoadObjectExtras_proc()
        {
            // Re-checks the delegate on each pass, so a nulled delegate ends the loop.
            for (int i = m_nCurrentPageIndex * m_nPageSize; m_delObjLoadExtras != null && i < (m_nCurrentPageIndex + 1) * m_nPageSize && i < m_lQueryResults.Count; i++)
            {
                if (m_bAbortThread)
                {
                    // The done callback is raised both on abort and on normal completion.
                    DoneLoadingRows();
                    return;
                }
                QueryResult qrResult = m_lQueryResults[i];
                try
                {
                    // The index passed here is page-relative (0..PageSize-1). A failure on one
                    // item is logged and the loop continues.
                    m_delObjLoadExtras(Runner, qrResult, i - m_nCurrentPageIndex * m_nPageSize, CurrentDatasetGuid, m_ctrlThreadOwner);
                }
                catch (Exception e)
                {
                    TraceFileHelper.Exception(e);
                }
                ObjectExtrasLoadIndex = i;
            }
            DoneLoadingRows();
        }

        /// <summary>
        /// Gets a set of page result objects.
        /// </summary>
        /// <param name="_nStartIndex">The first page index to start at.</param>
        /// <param name="_nPageCount">The number of pages worth of objects to return.</param>
        /// <returns>Returns the results.</returns>
        public List<QueryResult> GetPageSet(int _nStartIndex, int _nPageCount)
        {
            // _nStartIndex is used as a row index into ResultList.
            if (m_lQueryResults.Count <= _nStartIndex)
            {
                return new List<QueryResult>();
            }

            if (m_lQueryResults.Count >= (_nStartIndex + m_nPageSize * _nPageCount))
            {
                // A full run of m_nPageSize * _nPageCount rows, or fewer at the end: with 60 rows,
                // start 50 and one page of 25, it returns 10.
                return m_lQueryResults.GetRange(_nStartIndex, m_nPageSize * _nPageCount);
            }

            return m_lQueryResults.GetRange(_nStartIndex, m_lQueryResults.Count - _nStartIndex);
        }

        /// <summary>
        /// Disposes of the class and its resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool _disposing)
        {
            if (!this.disposed)
            {
                if (_disposing)
                {
                    // Joins the worker before the delegates it uses are cleared.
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

        /// <summary>
        /// Begins the loading rows process.
        /// </summary>
        private void StartingLoadingRows()
        {
            try
            {
                if (m_ctrlThreadOwner != null && m_delStartingLoadingRows != null)
                {
                    // A non-Control owner throws InvalidCastException here, which is caught and
                    // logged.
                    if (((Control)m_ctrlThreadOwner).InvokeRequired)
                    {
                        ((Control)m_ctrlThreadOwner).BeginInvoke(m_delStartingLoadingRows);
                    }
                    else
                    {
                        m_delStartingLoadingRows();
                    }
                }
            }
            catch (Exception E)
            {
                TraceFileHelper.Exception(E);
            }
        }

        /// <summary>
        /// Finishes the loading rows process.
        /// </summary>
        private void DoneLoadingRows()
        {
            try
            {
                if (m_ctrlThreadOwner != null && m_delDoneLoadingRows != null)
                {
                    // Usually reached from the worker thread, so it is posted to the owner's
                    // thread without waiting.
                    if (((Control)m_ctrlThreadOwner).InvokeRequired)
                    {
                        ((Control)m_ctrlThreadOwner).BeginInvoke(m_delDoneLoadingRows);
                    }
                    else
                    {
                        m_delDoneLoadingRows();
                    }
                }
            }
            catch (Exception E)
            {
                TraceFileHelper.Exception(E);
            }
        }
    }
}
