/*
 * Drives one caching run for a subclass and reports its progress and outcome. Start marks the
 * worker running, publishes a Started status and calls the subclass's DoWork on the same thread.
 * DoWork uses Login and DownloadData. DownloadData gets a response from the subclass through
 * GetDownloadResponse, records the HTTP status and the cache version the server names, and then
 * moves the received file into place. Every status change goes through SetStatus, which also hands
 * the status to ValidationInfo. The ending helpers stamp a final state and raise WorkComplete,
 * except when WorkCompleted finds the worker stopped.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using NorreRex.Controllers;
using NorreRex.Database;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Local.Enums;
using NorreRex.Local.Objects;
using NorreRex.LocalStorage.Managers;
using NorreRex.Objects;
using NorreRex.Objects.EventArguments;
using NorreRex.RestAgents;
using NorreRex.Security;
using NorreRex.Workers.EventArguments;

namespace NorreRex.Workers
{
    public abstract class AbstractCachingWorker
    {
        #region Definitions

        public delegate void AbstractObjectPreprocessedHandler(object sender, AbstractObjectProcessedEventArgs e);

        public delegate void AbstractObjectProcessedHandler(object sender, AbstractObjectProcessedEventArgs e);

        public delegate void NewCacheVerHandler(object sender, EventArgs e, LastCacheVer _cachVer);

        public delegate void StatusUpdateHandler(object sender, EventArgs e);

        public delegate void WorkCompleteHandler(object sender, EventArgs e, LastCacheVer _cachVer);

        public delegate void WorkStartedHandler(object sender, EventArgs e);

        /// <summary>
        /// 512000 bytes is 500 KiB, and the same constant sizes m_cacheBuffer below; 61440 on the
        /// next line is 60 KiB.
        /// </summary>
        protected const int CACHE_MAX_REQUEST_SIZE = 512000;
        protected const int INC_MAX_REQUEST_SIZE   = 61440;

        #endregion

        #region Events

        public event StatusUpdateHandler StatusUpdate;

        public event WorkStartedHandler WorkStarted;

        public event WorkCompleteHandler WorkComplete;

        public event NewCacheVerHandler NewCacheVer;

        /// <summary>
        /// This event and the next two are static, unlike the events above, so handlers attached
        /// here hear objects from every worker instance; the sender argument tells the workers
        /// apart.
        /// </summary>
        public static event AbstractObjectPreprocessedHandler AbstractObjectPreprocessed;

        public static event AbstractObjectProcessedHandler AbstractObjectProcessed;

        public static event AbstractObjectProcessedHandler AbstractObjectCommited;

        /// <summary>
        /// Carries empty EventArgs; listeners read the sizes from the status that SetStatus hands
        /// to ValidationInfo.
        /// </summary>
        public event EventHandler CacheProgressing;

        #endregion

        #region Constructor

        protected AbstractCachingWorker(ValidationInfoWithStatus _validationInfo)
        {
            this.CachingStatus = new CachingStatus();
            ValidationInfo = _validationInfo;
        }

        #endregion

        #region Instance Variables

        /// <summary>
        /// The version the local cache is known to hold; null reads as 0 through LastCacheVer. Only
        /// WorkCompleted and UpdateWorkingToCacheVer replace it, and they take it from
        /// m_workingCacheVer.
        /// </summary>
        protected LastCacheVer m_lastCacheVer;

        /// <summary>
        /// The version named by the latest download response, or 0 until one is parsed; it is
        /// promoted into m_lastCacheVer only when greater than 0.
        /// </summary>
        protected ulong m_workingCacheVer;

        /// <summary>
        /// This event is static and created signaled, so waits pass until Pause resets it; because
        /// every instance shares it, pausing one worker blocks each worker that waits on it.
        /// </summary>
        protected static ManualResetEvent m_mrePause = new ManualResetEvent(true);

        protected byte[] m_cacheBuffer = new byte[CACHE_MAX_REQUEST_SIZE];

        /// <summary>
        /// Destination of the data download; the subclass's SetPath fills it in before
        /// DownloadData() is called.
        /// </summary>
        protected string m_DataFile;

        /// <summary>
        /// Each subclass constructor sets this, and it is passed along in the subclass's download
        /// requests.
        /// </summary>
        protected DataLayerTypes m_dataLayerType;

        /// <summary>
        /// Login creates this from ValidationInfo when a subclass has not already set one.
        /// </summary>
        protected AppCommAgent AppCommAgent { get; set; }

        protected CachingStatus CachingStatus { get; private set; }

        protected ValidationInfoWithStatus ValidationInfo { get; private set; }

        public ulong LastCacheVer
        {
            get
            {
                return m_lastCacheVer == null ? 0 : m_lastCacheVer.CacheVersion;
            }
        }

        /// <summary>
        /// Start sets this and only Stop clears it; the ending helpers leave it set, so Start runs
        /// again only after Stop.
        /// </summary>
        public bool IsRunning { get; private set; }

        public bool IsPaused { get; private set; }

        public bool IsLoggedIn { get; private set; }

        /// <summary>
        /// Set on a NonBiomeUser login result or on an Unauthorized incremental response;
        /// FailedToLogin reads it to choose the more specific failure state.
        /// </summary>
        public bool BadLoginCredentials { get; protected set; }

        /// <summary>
        /// Holds the status of the latest DownloadData call: OK on success, or the server's code
        /// when a WebException carries a response. Subclasses branch on it after a download returns
        /// false.
        /// </summary>
        protected HttpStatusCode m_lastStatusCode;

        protected string m_lastStatusString;

        #endregion

        #region methods

        public void Start()
        {
            try
            {
                // Start is ignored while the worker is already running or paused.
                if (!IsRunning && !IsPaused)
                {
                    // IsRunning is set before WorkStarted, so its handlers already see the worker
                    // as running.
                    IsRunning = true;

                    if (WorkStarted != null)
                    {
                        WorkStarted(this, new EventArgs());
                    }

                    // ResetStatus gives a blank status only when ValidationInfo exists; the next
                    // lines then stamp Started and the start time.
                    ResetStatus();
                    CachingStatus.CachingState = CachingState.Started;
                    CachingStatus.WorkStarted = DateTime.Now;
                    SetStatus(CachingStatus);

                    // DoWork runs on the caller's thread, so Start returns only when DoWork does;
                    // an exception escaping it becomes a Failed status and a WorkComplete event.
                    DoWork();
                }
            }
            catch (Exception ex)
            {
                Failed();
            }

        }

        /// <summary>
        /// Starts from a blank status so that values from an earlier run don't carry over; without
        /// ValidationInfo nothing is reset.
        /// </summary>
        protected void ResetStatus()
        {
            if (ValidationInfo != null)
            {
                CachingStatus = new CachingStatus();
                SetStatus(CachingStatus);
            }
        }

        /// <summary>
        /// Replaces CachingStatus with a new object built from status and gives that same object to
        /// ValidationInfo. Callers therefore change the CachingStatus fields first and call this
        /// afterwards to publish them.
        /// </summary>
        protected void SetStatus(CachingStatus status)
        {
            CachingStatus newStatus = new CachingStatus(status);
            CachingStatus = newStatus;

            if (ValidationInfo != null)
            {
                ValidationInfo.CachingStatus = CachingStatus;
            }
        }

        protected void WorkCompleted()
        {
            WorkCompleted(CachingState.Complete);
        }

        /// <summary>
        /// Normal ending of a run. While still running it promotes the working version, stamps
        /// _newState and raises WorkComplete; once Stop has cleared IsRunning it records Stopped
        /// instead and raises no event.
        /// </summary>
        protected void WorkCompleted(CachingState _newState)
        {
            if (IsRunning)
            {
                // A working version of 0 means no response named one, so the previous last version
                // is kept.
                if (m_workingCacheVer > 0)
                {
                    m_lastCacheVer = new LastCacheVer() { CacheVersion = m_workingCacheVer };
                }

                CachingStatus.CachingState = _newState;
                CachingStatus.WorkCompleted = DateTime.Now;
                SetStatus(CachingStatus);

                if (WorkComplete != null)
                {
                    WorkComplete(this, new EventArgs(), m_lastCacheVer);
                }
            }
            else
            {
                CachingStatus.CachingState = CachingState.Stopped;
                CachingStatus.WorkCompleted = DateTime.Now;
                SetStatus(CachingStatus);
            }
        }

        /// <summary>
        /// Like the other failure helpers below, this stamps its state and time and raises
        /// WorkComplete with the unchanged last version, whether or not the worker is still
        /// running.
        /// </summary>
        protected void FailedToRequest()
        {
            CachingStatus.CachingState = CachingState.FailedToRequest;
            CachingStatus.WorkCompleted = DateTime.Now;
            SetStatus(CachingStatus);

            if (WorkComplete != null)
            {
                WorkComplete(this, new EventArgs(), m_lastCacheVer);
            }
        }

        /// <summary>
        /// Called between incremental passes. It promotes the working version when one was parsed,
        /// and it raises NewCacheVer even when there was nothing to promote.
        /// </summary>
        protected void UpdateWorkingToCacheVer()
        {
            if (m_workingCacheVer > 0)
            {
                m_lastCacheVer = new LastCacheVer() { CacheVersion = m_workingCacheVer };
            }

            if (NewCacheVer != null)
            {
                NewCacheVer(this, new EventArgs(), m_lastCacheVer);
            }
        }

        protected void FailedCacheTooOld()
        {
            CachingStatus.CachingState = CachingState.FailedCacheTooOld;
            CachingStatus.WorkCompleted = DateTime.Now;
            SetStatus(CachingStatus);

            if (WorkComplete != null)
            {
                WorkComplete(this, new EventArgs(), m_lastCacheVer);
            }

        }

        /// <summary>
        /// Ends with Complete but, unlike WorkCompleted, keeps the last version and raises
        /// WorkComplete regardless of IsRunning.
        /// </summary>
        protected void CompleteNoWorkToDo()
        {
            CachingStatus.CachingState = CachingState.Complete;
            CachingStatus.WorkCompleted = DateTime.Now;
            SetStatus(CachingStatus);

            if (WorkComplete != null)
            {
                WorkComplete(this, new EventArgs(), m_lastCacheVer);
            }
        }

        protected void FailedToLogin()
        {
            if (BadLoginCredentials)
                CachingStatus.CachingState = CachingState.FailedToLoginBadCredentials;
            else
                CachingStatus.CachingState = CachingState.FailedToLogin;

            CachingStatus.WorkCompleted = DateTime.Now;
            SetStatus(CachingStatus);

            if (WorkComplete != null)
            {
                WorkComplete(this, new EventArgs(), m_lastCacheVer);
            }

        }

        protected void Failed()
        {
            CachingStatus.CachingState = CachingState.Failed;
            CachingStatus.WorkCompleted = DateTime.Now;
            SetStatus(CachingStatus);

            if (WorkComplete != null)
            {
                WorkComplete(this, new EventArgs(), m_lastCacheVer);
            }
        }

        /// <summary>
        /// Only a running worker can pause. Resetting the shared event makes the next WaitOne in
        /// any worker block until Resume sets the event again.
        /// </summary>
        public void Pause()
        {
            if (IsRunning)
            {
                IsPaused = true;
                m_mrePause.Reset();
            }

        }

        public void Resume()
        {
            if (IsRunning && IsPaused)
            {
                IsPaused = false;
                m_mrePause.Set();
            }
        }

        /// <summary>
        /// Only clears the flag; IsPaused and the pause event stay as they are, and running loops
        /// stop at their next IsRunning check.
        /// </summary>
        public void Stop()
        {
            if (IsRunning)
            {
                IsRunning = false;
            }
        }

        protected void Login()
        {
            // Login does nothing when the worker is not running.
            if (IsRunning)
            {
                CachingStatus.CachingState = CachingState.WaitingOnRequest;
                SetStatus(CachingStatus);

                if (AppCommAgent == null)
                    AppCommAgent = new AppCommAgent(ValidationInfo);

                LoginResult status = LoginResult.NoConnection;
                bool loginFailed = false;
                int c = 0;
                // Repeats until logged in or given up. Success ends the loop; NoConnection,
                // Failure and NonBiomeUser give up at once; any other result leaves both flags
                // false and calls Login again with no delay.
                do
                {
                    try
                    {
                        loginFailed = false;
                        status = AppCommAgent.Login();

                        if (status == LoginResult.Success)
                        {
                            IsLoggedIn = true;
                            BadLoginCredentials = false;
                        }
                        else if (status == LoginResult.NoConnection
                            || status == LoginResult.Failure
                            || status == LoginResult.NonBiomeUser)
                        {
                            IsLoggedIn = false;
                            loginFailed = true;
                            if (status == LoginResult.Failure)
                            {
                                TraceFileHelper.Warning("Failed to login through caching worker. Result: {0}", status);
                            }
                            else if (status == LoginResult.NonBiomeUser)
                            {
                                TraceFileHelper.Info("AbstractCachingWorker discovered bad login credentials. Password change likely incoming.");
                                BadLoginCredentials = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Each exception costs a 5 s sleep. The seventh exception raises c to 7,
                        // which is past 6, so the loop ends after about 35 s of sleeping in all.
                        c++;
                        Thread.Sleep(5000);
                        if (c > 6)
                            loginFailed = true;
                    }
                    
                } while (!IsLoggedIn && !loginFailed);
            }

        }

        /// <summary>
        /// In ProcessFile this is raised before commit, so handlers can work through the still-open
        /// transaction.
        /// </summary>
        public void ObjectProcessed(IDbTransaction _transaction, AbstractObject _abstractObject)
        {
            if (AbstractObjectProcessed != null)
            {
                AbstractObjectProcessed(this, new AbstractObjectProcessedEventArgs(_transaction, _abstractObject));
            }
        }

        /// <summary>
        /// Raised after commit, so no transaction is passed.
        /// </summary>
        protected void ObjectCommited(AbstractObject _abstractObject)
        {
            if (AbstractObjectCommited != null)
            {
                AbstractObjectCommited(this, new AbstractObjectProcessedEventArgs(null, _abstractObject));
            }
        }

        /// <summary>
        /// Downloads to m_DataFile as a data request rather than an index request.
        /// </summary>
        protected bool DownloadData()
        {
            return DownloadData(m_DataFile, false);
        }

        protected bool DownloadData(string _filePath, bool _bIndexDownload)
        {
            // Reset first, so a caller never reads the status of an earlier download.
            m_lastStatusCode = HttpStatusCode.OK;
            m_lastStatusString = null;

            try
            {
                CachingStatus.DataSize = 0;
                CachingStatus.DataPosition = 0;
                CachingStatus.CachingState = CachingState.WaitingOnRequest;
                SetStatus(CachingStatus);

                BiomeFileDownload progressCallback = new BiomeFileDownload();
                progressCallback.ReportDownloadStatus += HandleDownloadProgress;

                // GetDownloadResponse is the subclass hook. A WebException from it is handled
                // below, and any other exception goes to the caller.
                RequestState responseState = GetDownloadResponse(_bIndexDownload, progressCallback);
                m_lastStatusCode = responseState.response.StatusCode;
                m_lastStatusString = responseState.response.StatusDescription;

                // GetResponseHeader returns an empty string when the header is absent, which
                // selects the query-string fallback.
                string cachever = responseState.response.GetResponseHeader("x-melvedex-cachever");
                if (cachever != String.Empty)
                {
                    // UInt64.Parse throws on a non-numeric value, and only WebException is caught
                    // here, so that exception reaches the caller.
                    m_workingCacheVer = UInt64.Parse(cachever);
                }
                else
                {
                    //Not found. Fallback to legacy query parameter.
                    cachever = ParseQuery(responseState?.response?.ResponseUri?.Query);
                    if (!string.IsNullOrEmpty(cachever))
                    {
                        m_workingCacheVer = UInt64.Parse(cachever);
                    }
                }


                // Only the log label depends on the subclass.
                String type = (this is FullCachingWorker) ? "PreBuilt" : "Incremental";
                TraceFileHelper.Info(String.Format("Successfully downloaded {0} cache version {1}, file {2} ", type, m_workingCacheVer, _filePath));
                // The file is moved into place before the response is closed.
                HandleDownloadedData(responseState, _filePath, _bIndexDownload);
                responseState.response.Close();
                responseState.response.Dispose();
                //get data should return true value
                return true;
            }
            catch (WebException ex)
            {
                // A WebException without a response is rethrown. One with a response keeps its
                // code and description for the caller and returns false.
                if (ex.Response != null)
                {
                    m_lastStatusCode = ((HttpWebResponse)ex.Response).StatusCode;
                    m_lastStatusString = ((HttpWebResponse)ex.Response).StatusDescription;

                    // For an incremental worker a 404 is the usual answer when nothing newer
                    // exists, so it is logged at verbose level rather than as an exception.
                    if (this is IncrementalCachingWorker && m_lastStatusCode == HttpStatusCode.NotFound)
                    {
                        TraceFileHelper.Verbose("IncrementalCachingWorker found no new incremental data available from the server.");
                        return false;
                    }
                    else
                    {
                        TraceFileHelper.Exception(ex);
                        return false;
                    }
                }
                else
                    throw;
            }
        }

        private string ParseQuery(string _query)
        {

            if (string.IsNullOrEmpty(_query))
            {
                return string.Empty;
            }

            // Substring(1) drops the leading '?'. Pieces without exactly one '=' are skipped, keys
            // are lower-cased and values are kept as they are; for example "?a=1&B=2&c" gives a→1
            // and b→2. A repeated key makes ToDictionary throw.
            var queryParams = _query.Substring(1)
                .Split('&')
                .Select(part => part.Split('='))
                .Where(part => part.Length == 2)
                .ToDictionary(sp => sp[0].ToLower(), sp => sp[1]);

            if (queryParams.ContainsKey("x-melvedex-cachever"))
            {
                return queryParams["x-melvedex-cachever"];
            }

            return string.Empty;
        }

        /// <summary>
        /// Fires when download has made progress to pass along to main worker.
        /// </summary>
        /// <param name="_current"></param>
        /// <param name="_total"></param>
        private void HandleDownloadProgress(long _current, long _total)
        {
            // The first progress report switches the state to DownloadingData.
            CachingStatus.CachingState = CachingState.DownloadingData;
            CachingStatus.DataSize = _total;
            CachingStatus.DataPosition = _current;
            SetStatus(CachingStatus);

            //Invoke CacheProgressing event
            if (CacheProgressing != null)
            {
                CacheProgressing.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// This method handles the complexities of what to do with the response body 
        /// after a request is successfully completed.
        /// </summary>
        /// <param name="_downloadState">The requestState-obj that is being returned by GetResponse()</param>
        /// <param name="_destinationFileLocation">The location where file resides after finished download</param>
        /// <param name="_bIndexDownload">Is it an index download request</param>
        protected void HandleDownloadedData(RequestState _downloadState, string _destinationFileLocation, bool _bIndexDownload)
        {
            // Creates the destination folder if needed. File.Move fails if a file already exists
            // at the destination, and both subclasses pass new GUID-named paths.
            FileSystem.BuildFolderIfMissing(_destinationFileLocation);
            File.Move(_downloadState.DownloadFileInfo.FullName, _destinationFileLocation);

            // Reports position equal to size, so listeners see a finished download even if the
            // last progress report fell short of the total.
            HandleDownloadProgress(CachingStatus.DataSize, CachingStatus.DataSize);
        }

        #endregion

        #region Abstract Methods

        /// <summary>
        /// Start calls this on the caller's thread, with IsRunning already true.
        /// </summary>
        public abstract void DoWork();
        /// <summary>
        /// DownloadData reads the downloaded file and the HTTP status from the returned state;
        /// _bIndex is true only for index requests.
        /// </summary>
        protected abstract RequestState GetDownloadResponse(bool _bIndex, BiomeFileDownload _downloadProgress);

        #endregion
    }
}
