/*
 * Drives one local request queue, either the upload queue of state-change requests or the image
 * download queue, and sends its pending requests to the server. The constructor picks the queue
 * file and table from the image flag, migrates the older image cache file when needed, builds a
 * RequestQueueDAO over the chosen file and a WebServiceRequestDispatcher over the controller's
 * endpoints, and subscribes to the agent callback events. Each Dispatch call reads up to
 * MaxRequestCount pending rows, sends them while the controller reports a connection, writes the
 * new dispatch state back through the DAO and raises RequestDispatched. Agent close and fail
 * callbacks also write state through the same DAO.
 */
namespace NorreRex.DisconnectedAgent
{
    using System.Linq;
    using NorreRex.Communication.DisconnectedAgent.EventArguments;
    using NorreRex.Controllers;
    using NorreRex.Database;
    using NorreRex.Database.Configuration;
    using NorreRex.DAOs;
    using NorreRex.DisconnectedAgent.EventArguments;
    using NorreRex.DisconnectedAgent.WebServices;
    using NorreRex.Enums;
    using NorreRex.Helpers;
    using NorreRex.RestAgents;
    using System;
    using System.Collections.Generic;
    using NorreRex.LocalStorage.DisconnectedAgent;
    using System.Threading;
    using System.IO;
    using NorreRex.WebServiceAgents.Exceptions;
    using System.Threading.Tasks;

    public sealed class RequestManager : IDisposable
    {
        #region Member Properties
        /// <summary>
        /// Gets the number of state change requests in the queue.
        /// </summary>
        public int PendingStateChangeCount
        {
            get
            {
                // Returns zero instead of throwing once Dispose has set the DAO to null.
                return m_RequestQueueDAO == null ? 0 : m_RequestQueueDAO.PendingStateChangeCount;
            }
        }

        /// <summary>
        /// Gets or sets the maximum request count per pass.
        /// </summary>
        public int MaxRequestCount
        {
            // Passed by Dispatch as the row limit to the DAO's GetRequests; it is zero until a
            // caller sets it.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the number of simultaneous threads that can call Dispatch on a blob request
        /// </summary>
        public int ParallelThreads
        {
            // Used as MaxDegreeOfParallelism for the image pass's parallel loop; the constructor
            // fills it from the image queue settings only for image instances. ParallelOptions
            // rejects zero and treats -1 as no limit.
            get;
            set;
        }

        /// <summary>
        /// Defines a sleep period between dispatches to provide a "major" brake to ensure the connection cannot be overloaded
        /// </summary>
        public int IntraEventSleepPeriod
        {
            get;
            set;
        }

        /// <summary>
        /// Is this a controller that sends Blobs instead of state change messages?
        /// </summary>
        public bool IsImageInstance
        {
            // Set once by the constructor; it chooses the queue file, table, callback source, log
            // wording and the dispatch strategy in DispatchRequests.
            get;
            private set;
        }

        /// <summary>
        /// Set by Dispose and checked before each individual dispatch, so a running pass, including
        /// its parallel workers, stops sending once the manager is torn down.
        /// </summary>
        public bool IsDisposed
        {
            get;
            private set;
        }

        /// <summary>
        /// Both taken from the controller in the constructor and disposed by Dispose, so this
        /// manager ends their lifetime for the controller as well.
        /// </summary>
        private NorreRex.Database.AbstractLocalDatabaseCache m_LocalDatabaseCache;
        private NorreRex.Database.AbstractConnectionManager m_ConnectionManager;
        /// <summary>
        /// Created by the constructor over the chosen queue file and table; every count, query and
        /// state change goes through it, and Dispose sets it to null.
        /// </summary>
        private NorreRex.DAOs.RequestQueueDAO m_RequestQueueDAO;
        /// <summary>
        /// Always created as a WebServiceRequestDispatcher, which the cast in
        /// UpdateWebRequestDataAgents relies on.
        /// </summary>
        private IRequestDispatcher mRequestDispatcher;
        /// <summary>
        /// Supplies connection status, login state, the AppCommAgent and validation info that are
        /// read on every dispatch; cleared by Dispose.
        /// </summary>
        private NorreRex.Controllers.MobileCoreController m_MCC;
        #endregion

        /// <summary>
        /// Hands the SQL text straight to the queue DAO and returns its DataSet; no checks are made
        /// here, and it needs the DAO, so it must not be called after Dispose.
        /// </summary>
        public System.Data.DataSet RunUnsafeSQL(string _sql)
        {
            return m_RequestQueueDAO.RunUnsafeSQL(_sql);
        }
        #region CTOR
        /// <summary>
        /// Creates a new instance of type RequestManager
        /// </summary>
		/// <param name="_mcc">The controller that supplies the database, settings, endpoints and AppCommAgent</param>
		/// <param name="_isImageInstance">Dictates whether the controller operates using the Image or the Persist queues</param>
        public RequestManager(MobileCoreController _mcc, bool _isImageInstance)
        {
            this.m_MCC = _mcc;
            this.IsImageInstance = _isImageInstance;

            this.m_LocalDatabaseCache = m_MCC.LocalDatabaseCache;
            this.m_ConnectionManager = m_MCC.ConnectionManager;

            // File extension for the database type, appended to every queue file name below.
            var DBExtension = DBFactory.GetDataLayerExtension(m_LocalDatabaseCache.DBType);

            DatabaseConfig _dbConfig = null;
            
            string tableName = null;

            // Image instances use table ImageRequest in the bDownloadQueue file; otherwise the
            // table is Request in the bUploadQueue file.
            if (_isImageInstance)
            {
                ParallelThreads = _mcc.Settings.ImageRequestQueueSettings.ParallelThreads;
                tableName = "ImageRequest";
                
                // Static events on the blob callback type; the handlers still filter by table name
                // before writing any state.
                BlobRequestDisconnectedAgentCallback.CloseRequest += AgentCallback_CloseRequest;
                BlobRequestDisconnectedAgentCallback.FailRequest += AgentCallback_FailRequest;
                string newFileName = "bDownloadQueue";
                string oldFileName = "bCache";

                _dbConfig = DBFactory.GetDBConfig(m_MCC.DatabaseLocation, newFileName + DBExtension, m_MCC.DBPassword, m_LocalDatabaseCache.DBType);

                DatabaseConfig _oldDbConfig = DBFactory.GetDBConfig(m_MCC.DatabaseLocation, oldFileName + DBExtension, m_MCC.DBPassword, m_LocalDatabaseCache.DBType);

                string cacheQueueFile = Path.Combine(m_MCC.DatabaseLocation, newFileName +DBExtension);

                // Migration runs only when the new file is absent, so it happens once; a failed
                // copy deletes the file so the next construction tries again.
                if(!File.Exists(cacheQueueFile))
                {
                    CopyFromCacheToDownloadQueue(_oldDbConfig, _dbConfig, tableName, cacheQueueFile);
                }    
            }
            else
            {
                BiomeDisconnectedAgentCallback.CloseRequest += AgentCallback_CloseRequest;
                BiomeDisconnectedAgentCallback.FailRequest += AgentCallback_FailRequest;

                _dbConfig = DBFactory.GetDBConfig(m_MCC.DatabaseLocation, "bUploadQueue" + DBExtension, m_MCC.DBPassword, m_LocalDatabaseCache.DBType);
                tableName = "Request";
            }

            m_RequestQueueDAO = new RequestQueueDAO(m_ConnectionManager, _dbConfig, tableName);
            // The dispatcher captures the controller's AppCommAgent as it is now;
            // UpdateWebRequestDataAgents replaces it later.
            mRequestDispatcher = new WebServiceRequestDispatcher(m_MCC.Endpoints, m_MCC.AppCommAgent);

        }
        /// <summary>
        /// Copies the old image queue rows into the new queue file inside one transaction, keeping
        /// only rows the download settings ask for.
        /// </summary>
        private void CopyFromCacheToDownloadQueue(DatabaseConfig _source, DatabaseConfig _destination, string _tableName, string _queuePath)
        {
            TraceFileHelper.Info("Starting copy of upload queue to permanent queue.");
    
            var _cacheQueueDAO = new RequestQueueDAO(m_ConnectionManager, _source, _tableName);
            // All rows are read from the old file before the destination connection and
            // transaction are opened.
            var _rows = _cacheQueueDAO.GetAllRequests();
            var _queueDAO = new RequestQueueDAO(m_ConnectionManager, _destination, _tableName);
            System.Data.IDbConnection _connection = null;
            System.Data.IDbTransaction _transaction = null;

            try
            {
                _connection = _queueDAO.GetDataLayer().GetConnection();

                _transaction = _queueDAO.BeginTransaction(_connection);

                foreach (var _row in _rows)
                {
                    // A row is kept when all media is to be downloaded or its fourth call
                    // parameter is true; if that element is not a boolean the cast throws, which
                    // lands in the catch below and aborts the whole copy.
                    if(DownloadHelper.DownloadAllMedia || (bool)_row.CallParameters[3])
                    {
                        if (DownloadHelper.DownloadOriginalMedia)
                        {
                            // When original media is wanted, the third call parameter is reset to
                            // Undefined before the copied row is stored.
                            _row.CallParameters[2] = ImageStoreFileType.Undefined;
                        }
                        // Each row is persisted inside the shared transaction, so nothing reaches
                        // the new queue unless every row succeeds and the commit runs.
                        _queueDAO.Persist(_transaction, _row);
                    }
                }

                _queueDAO.CommitTransaction(_transaction);

                TraceFileHelper.Info("Finished copy of upload queue to permanent queue.");
            }
            catch 
            {
                // The transaction is still null if getting the connection or beginning the
                // transaction failed, so there may be nothing to roll back.
                if (_transaction != null)
                {
                    _queueDAO.RollbackTransaction(_transaction);
                }

                TraceFileHelper.Exception("Unable to move download queue requests from cache to permanent queue.");

                // Deleting the half-built file makes the File.Exists check in the constructor run
                // the migration again next time; the exception is then rethrown, so construction
                // fails.
                File.Delete(_queuePath);
                
                throw;
            }
            finally
            {
                // Runs after the commit or rollback, so disposal never ends a live transaction
                // early.
                if(_transaction != null)
                {
                    _transaction.Dispose();
                }

                if (_connection != null)
                {
                    _queueDAO.GetDataLayer().CloseConnectionIfOpen(_connection);
                }
            }
        }
       /// <summary>
        /// Updates the Web Service Request Dispatcher with the given AppCommAgent
        /// </summary>
        /// <param name="_appCommAgent">The AppCommAgent used to perform HTTP requests</param>
        public void UpdateWebRequestDataAgents(AppCommAgent _appCommAgent)
        {
            // Null after Dispose; the cast holds because the constructor only ever creates a
            // WebServiceRequestDispatcher.
            if (mRequestDispatcher != null)
                ((WebServiceRequestDispatcher)mRequestDispatcher).AppCommAgent = _appCommAgent;
        }

        /// <summary>
        /// Callback method for the BiomeDisconnectedAgent that governs the fail request handling for this controller
        /// </summary>
        /// <param name="sender">The sender that should always be the BiomeDisconnectedAgent</param>
        /// <param name="e">The request event args to handle</param>
        void AgentCallback_FailRequest(object sender, RequestEventArgs e)
        {
            Request failedRequest = e.Request;
            
            // Stores the failed request's own DispatchState. A request with an empty table name is
            // taken as an upload request, so only the non-image manager writes it; otherwise the
            // table name must match this DAO's table ignoring case, e.g. "REQUEST" matches Request
            // but not ImageRequest.
            if (failedRequest != null && m_RequestQueueDAO != null)
            {
                if (failedRequest.TableName == "" && !IsImageInstance)
                {
                    m_RequestQueueDAO.SetDispatchState(failedRequest, failedRequest.DispatchState);
                }
                
                // An empty table name never equals Request or ImageRequest, so a request handled
                // above is not written a second time here.
                if (failedRequest.TableName.ToLower() == m_RequestQueueDAO.TableName.ToLower())
                {
                    m_RequestQueueDAO.SetDispatchState(failedRequest, failedRequest.DispatchState);
                }
            }
        }

        /// <summary>
        /// Callback method for the BiomeDisconnectedAgent that governs the CloseRequest events thrown by the controllers
        ///    when they wake threads
        /// </summary>
        /// <param name="sender">The sender that should always be the BiomeDisconnectedAgent</param>
        /// <param name="e">The request event args to handle</param>
        void AgentCallback_CloseRequest(object sender, RequestEventArgs e)
        {
            Request requestToClose = e.Request;

            // Same filtering as the fail handler: empty table names go to the upload manager only,
            // otherwise the table must match ignoring case; the request's current DispatchState is
            // what gets stored.
            if (requestToClose != null && m_RequestQueueDAO != null)
            {
                if (requestToClose.TableName == "" && !IsImageInstance)
                {
                    m_RequestQueueDAO.SetDispatchState(requestToClose, requestToClose.DispatchState);
                }

                if (requestToClose.TableName.ToLower() == m_RequestQueueDAO.TableName.ToLower())
                {
                    m_RequestQueueDAO.SetDispatchState(requestToClose, requestToClose.DispatchState);
                }

            }

        }

        /// <summary>
        /// Thin pass-throughs to the DAO's counts and lookups; each needs the DAO, so none may be
        /// called after Dispose.
        /// </summary>
        public int getFailedRequestCount()
        {
            return m_RequestQueueDAO.GetFailedRequestCount();
        }
        public int getUndispatchedRequestCount()
        {
            return m_RequestQueueDAO.GetUndispatchedRequestCount();
        }
        public int GetTotalRequestCount()
        {
            return m_RequestQueueDAO.GetTotalRequestCount();
        }

        public bool isObjectRequestedButUndispatched(Guid objectGuid)
        {
            return m_RequestQueueDAO.IsObjectRequestedButUndispatched(objectGuid);
        }

        #region Events
        /// <summary>
        /// requestDispatched event.
        /// </summary>
        public event EventHandler<RequestDispatchedEventArgs> RequestDispatched;

        #endregion
        #endregion

        #region Properties
        /// <summary>
        /// Exposes the DAO inside the assembly; null after Dispose.
        /// </summary>
        internal RequestQueueDAO RequestQueue
        {
            get { return m_RequestQueueDAO; }
        }

        internal IRequestDispatcher RequestDispatcher
        {
            get { return mRequestDispatcher; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// One pass: sends at most MaxRequestCount pending requests and returns when they are
        /// processed or the connection drops. Exceptions are logged, never thrown.
        /// </summary>
        public void Dispatch()
        {
            DispatchPendingRequests(MaxRequestCount);
        }

        private void DispatchPendingRequests(int maxCount)
        {
            try
            {
                // Without an AppCommAgent the pass only logs a warning and leaves the queue
                // untouched.
                if (m_MCC.AppCommAgent != null)
                {
                    List<Request> requests = getPendingRequests(maxCount);

                    if (requests != null && requests.Count > 0)
                    {
                        var _controller = "QueueController";

                        if (IsImageInstance)
                        {
                            _controller = "ImageController";
                        }

                        TraceFileHelper.Verbose(string.Format("Found {0} requests for {1}", requests.Count, _controller));

                        DispatchRequests(requests);
                    }
                }
                else
                {
                    TraceFileHelper.Warning("Web services object null;");
                }

            }
            catch (Exception e)
            {
                // Any failure while reading or dispatching is logged and swallowed here, so the
                // caller never sees it.
                TraceFileHelper.Exception("Dispatch failed.");

                TraceFileHelper.Exception(e);
            }
        }

        /// <summary>
        /// Probes a fixed address through WebHelper and discards any exception, so a failed probe
        /// never stops the pass.
        /// </summary>
        static void tryConnection()
        {
            try
            {
                TraceFileHelper.Verbose("Trying to establish a connection");

                WebHelper.tryConnection("http://www.connectivity-check.example");
            }
            catch (System.Exception) { }
        }

        private void DispatchRequests(List<Request> requests)
        {
            // When disconnected the method still probes once and falls through; the per-request
            // checks below then end each loop at once unless the connection has since come back.
            if (m_MCC != null && m_MCC.Connection != null && m_MCC.Connection.isConnected)
            {
                if (IsImageInstance)
                {
                    TraceFileHelper.Verbose(String.Format("Dispatching {0} requests on Image Queue", requests.Count));
                }
                else
                {
                    TraceFileHelper.Verbose(String.Format("Dispatching {0} requests on Persist Queue", requests.Count));
                }
            }
            else
            {
                TraceFileHelper.Verbose("No connection available for dispatching requests.");
                tryConnection();
            }

            // Milliseconds to wait after a failed upload before retrying it, read from config on
            // every pass, default 5000.
            int retryDelay = Config.GetIntegerValue("UploadRetryDelay", 5000);

            // Image pass: PersistBlob requests are sent one by one first, then all other requests
            // run in parallel.
            if (IsImageInstance)
            {
                var query = from r in requests
                            where r.MethodName == "PersistBlob"
                            select r;

                foreach(Request r in query)
                {
                    // Rechecked per request, so a dropped connection ends the sequential part and
                    // leaves the remaining requests queued.
                    if (m_MCC == null || m_MCC.Connection == null || !m_MCC.Connection.isConnected)
                        break;
                    try
                    {
                        // A request is skipped when the controller or this manager is disposed or
                        // no validation URL is known; its state is not changed, so it stays
                        // pending for a later pass.
                        if (!m_MCC.IsDisposed && m_MCC.ValidationInfo.URL != null && !this.IsDisposed)
                        {
                            bool dispatchSucceeded = DispatchRequestInternal(r);

                            if (!IsImageInstance && !dispatchSucceeded)
                            {
                                Thread.Sleep(retryDelay);
                            }
                        }
                    }
                    catch (Exception requestException)
                    {
                        TraceFileHelper.Exception(requestException);
                    }
                }

               var blobQuery = from r in requests
                               where r.MethodName != "PersistBlob"
                               select r;

               // At most ParallelThreads requests run at once, so DispatchRequestInternal, the DAO
               // and the RequestDispatched event are reached from several threads at the same
               // time.
               Parallel.ForEach(blobQuery, new ParallelOptions() { MaxDegreeOfParallelism = ParallelThreads }, request =>
               {
                    if (m_MCC != null && m_MCC.Connection != null && m_MCC.Connection.isConnected)
                    {
                        try
                        {
                             if (!m_MCC.IsDisposed && m_MCC.ValidationInfo.URL != null && !this.IsDisposed)
                             {
                                 bool dispatchSucceeded = DispatchRequestInternal(request);

                                 if (!IsImageInstance && !dispatchSucceeded)
                                 {
                                     Thread.Sleep(retryDelay);
                                 }
                             }
                        }
                        catch (Exception requestException)
                        {
                            TraceFileHelper.Exception(requestException);
                        }
                    }
                    else
                    {
                        // Returning from the lambda skips only this request; the loop still visits
                        // every remaining item, each making the same connection check.
                        return;
                    }
                });
            }
            else
            {
                // Upload pass: requests are sent strictly in queue order.
                for (int i = 0; i < requests.Count; i++)
                {
                    if (m_MCC == null || m_MCC.Connection == null || !m_MCC.Connection.isConnected)
                        break;
                        try
                        {
                            if (!m_MCC.IsDisposed && m_MCC.ValidationInfo.URL != null && !this.IsDisposed)
                            {
                                bool dispatchSucceeded = DispatchRequestInternal(requests[i]);

                                if (!IsImageInstance && !dispatchSucceeded)
                                {
                                    // A failed upload steps the index back so the same request is
                                    // retried after the delay, and later requests wait behind it.
                                    // E.g. with three requests where the second keeps failing, i
                                    // stays at 1 until that request succeeds or the connection
                                    // check breaks the loop.
                                    i--;

                                    Thread.Sleep(retryDelay);
                                }
                            }
                        }
                        catch (Exception requestException)
                        {
                            TraceFileHelper.Exception(requestException);
                        }
                }
            }
        }

        /// <summary>
        /// Sends one request and records the outcome. Returns false only when the dispatch Failed,
        /// which drives the upload retry; an expired request, or any other result, returns true.
        /// </summary>
        private bool DispatchRequestInternal(Request request)
        {
            /* This code executes the request. */
            DispatchResult dispatchResult = DispatchResult.Expired;

            /* First, we want to make sure this request hasn't expired. */
            if (!request.Behavior.Expiration.HasValue || request.Behavior.Expiration >= DateTime.UtcNow)
            {
                try
                {
                    if (IsImageInstance)
                    {
                        TraceFileHelper.Verbose(String.Format("Image Request Dispatched - ({0})", request.Guid));
                    }
                    else
                    {
                        TraceFileHelper.Verbose(String.Format("Request Dispatched - ({0})", request.Guid));
                    }
                    /* Then, we dispatch the request. */
                    try
                    {
                        // Image requests get an AppCommAgent from the controller for each call;
                        // upload requests pass null as the agent.
                        if (IsImageInstance)
                        {
                            AppCommAgent appCommAgent = m_MCC.GetAppCommAgent();

                            dispatchResult = RequestDispatcher.Dispatch(request, null, appCommAgent);

                            appCommAgent = null;
                        }
                        else
                        {
                            dispatchResult = RequestDispatcher.Dispatch(request, null, null);
                        }
                    }
                    catch (ExpiredSessionException)
                    {
                        /* If we time out, relogin and try one more time. */
                        if (LoginHelper.login(m_MCC.AppCommAgent) == LoginResult.Success)
                        {
                            TraceFileHelper.Info("Succeeded relogging in after session expiration.");
                            TraceFileHelper.Info("Retrying request.");

                            // The retry happens once and passes null as the agent even for image
                            // requests; a second ExpiredSessionException or any other error
                            // reaches the outer catch and marks the request Failed.
                            dispatchResult = RequestDispatcher.Dispatch(request, null, null);
                        }
                        else
                        {
                            // Only the first failed relogin flips the controller to NoConnection
                            // and asks for a validation check, so repeated failures do not trigger
                            // it again.
                            if (m_MCC.ServerLoginResult != LoginResult.NoConnection)
                            {
                                m_MCC.IsLoggedInToServer = false;
                                m_MCC.ServerLoginResult = LoginResult.NoConnection;
                                m_MCC.InvokeValidationCheck(true);
                            }

                            // dispatchResult still holds its initial Expired value here, so the
                            // method returns true and the request's state is left unchanged for a
                            // later pass.
                            TraceFileHelper.Warning("Failed to relogin after session expiration.");
                        }
                    }
                }
                catch (Exception dispatchException)
                {
                    /* Catch all exceptions raised from the dispatch to force it to be considered failed. */
                    TraceFileHelper.Exception(dispatchException);

                    // Any exception counts as Failed, which the upload loop turns into a delayed
                    // retry.
                    dispatchResult = DispatchResult.Failed;
                }
                if (dispatchResult == DispatchResult.Failed)
                {
                    TraceFileHelper.Info("Request Failed - ObjectGuid {0} - MethodName {1}", request.ObjectGuid, request.MethodName);
                    
                    return false;
                }
            }

            // Only a successful dispatch updates the queue or raises RequestDispatched; Expired
            // and other results fall through to return true with no change.
            if (dispatchResult == DispatchResult.Succeeded)
            {
                /* Finally, if we don't have a return callback, we want to finish the request, or else we want to queue it for callback. */
                if (request.Behavior.ReturnCallback == null)
                {
                    // State is advanced only from Undispatched: no return callback gives
                    // Dispatched, a return callback gives Complete. A request already in another
                    // state keeps it, but the event still fires.
                    if (request.DispatchState == "Undispatched")
                    {
                        m_RequestQueueDAO.SetDispatchState(request, "Dispatched");
                    }
                }
                else
                {
                    if (request.DispatchState == "Undispatched")
                    {
                        m_RequestQueueDAO.SetDispatchState(request, "Complete");
                    }
                }

                RequestWasDispatched(request, dispatchResult);  
            }

            return true;
        }

        /// <summary>
        /// Pass-throughs to the DAO for a lookup by guid and for pending lists; the parameterless
        /// overload leaves any limit to the DAO.
        /// </summary>
        public Request getRequest(Guid guid)
        {
            return m_RequestQueueDAO.Get(guid);
        }

        public List<Request> getPendingRequests(int maxCount)
        {
            return m_RequestQueueDAO.GetRequests(maxCount);
        }

        public List<Request> getPendingRequests()
        {
            return m_RequestQueueDAO.GetRequests();
        }

        /// <summary>
        /// Fires the requestDidDispatch event.
        /// </summary>
        /// <remarks>
        /// All requests have the requestDidDispatch event fired once they are dispatched.
        /// </remarks>
        /// <param name="request">The request that was dispatched.</param>
        /// <param name="result">The result of the dispatch.</param>
        internal void RequestWasDispatched(Request request, DispatchResult result)
        {
            // Handlers run synchronously on the dispatching thread, which during the image pass's
            // parallel loop can be several worker threads at once.
            if (RequestDispatched != null)
            {
                RequestDispatched.Invoke(this, new RequestDispatchedEventArgs(request, result));
            }
        }

        /// <summary>
        /// Resets the dispatch state of all requests in the queue back to Undispatched
        /// </summary>
        public void ResetDispatchState()
        {
            m_RequestQueueDAO.ResetDispatchedDispatchState();
        }

        #endregion

        #region Testing Methods
        internal List<Request> getAllRequests()
        {
            // Used as the full row list, the same call the migration uses to read the old file.
            return m_RequestQueueDAO.GetAllRequests();
        }
        #endregion

        #region IDisposable Pattern

        public void Dispose()
        {
            // A second call does nothing. IsDisposed is set first so dispatch checks already
            // running see it; the connection manager and database cache taken from the controller
            // are disposed here along with the DAO.
            if (!IsDisposed)
            {
                IsDisposed = true;
                if (m_ConnectionManager != null)
                {
                    m_ConnectionManager.Dispose();
                    m_ConnectionManager = null;
                }

                if (m_LocalDatabaseCache != null)
                {
                    m_LocalDatabaseCache.Dispose();
                    m_LocalDatabaseCache = null;
                }

                if (m_RequestQueueDAO != null)
                {
                    m_RequestQueueDAO.Dispose();
                    m_RequestQueueDAO = null;
                }

                mRequestDispatcher = null;

                // Loops already running see m_MCC as null at their next connection check and stop.
                m_MCC = null;
            }
        }

        #endregion
    }
}
