/*
 * Keeps the local data cache in step with the server by running at most one
 * IncrementalCachingWorker at a time on its own background thread. An outside caller drives it
 * through Tick; while Running, each Tick raises ServerPollStarted, and CacheData either creates a
 * worker and thread or, if a worker still exists, pushes NextExecuteTime forward by 60 seconds.
 * The worker calls back through events: GetDocType resolves document types through a one-entry
 * cache, and NewCacheVer and WorkComplete advance and persist the last cache version. WorkComplete
 * also disposes the worker so a later Tick can start a new one. Static events from other caching
 * components feed processed objects here for indexing, deletion and image queuing, and blob
 * download callbacks move or re-encrypt files into the binary store.
 */
using System;
using System.Data;
using System.IO;
using System.Threading;
using NorreRex.Controllers.EventArguments;
using NorreRex.DisconnectedAgent.EventArguments;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Local.Enums;
using NorreRex.Local.Objects;
using NorreRex.LocalStorage;
using NorreRex.LocalStorage.DAOs;
using NorreRex.LocalStorage.DisconnectedAgent;
using NorreRex.LocalStorage.Helpers;
using NorreRex.LocalStorage.Query;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.Objects.EventArguments;
using NorreRex.RestAgents;
using NorreRex.Workers;

namespace NorreRex.Controllers
{
    public class BiomeCachingController : IController, IDisposable
    {
        public event ServerPollStartedHandler ServerPollStarted;
        public event ServerPollCompleteHandler ServerPollComplete;
        public event CachingInfoMessageHandler CachingInfoMessage;

        #region Private Fields

        /// <summary>
        /// Highest cache version known locally. It is loaded once in the constructor, handed to
        /// each new worker, and replaced only when the worker reports a strictly higher version.
        /// </summary>
        private LastCacheVer m_cacheVer;
        private Thread m_CachingThread;
        /// <summary>
        /// A non-null worker means a poll is in progress or paused; Processing, CacheData and the
        /// worker callbacks all test this field.
        /// </summary>
        private IncrementalCachingWorker m_CachingWorker;
        private ImageRequestHelper m_ImageRequestHelper;
        private readonly MobileCoreController m_MCC;
        /// <summary>
        /// One-entry cache for InternalGetDocType, holding the last document type that was looked
        /// up.
        /// </summary>
        private AbstractDocumentType m_lastDocType;

        #endregion

        #region Constructor

        /// <summary>
        /// The cache version must be loaded before any worker can be created. The subscriptions to
        /// static events keep this instance referenced until Dispose removes them.
        /// </summary>
        public BiomeCachingController(MobileCoreController _mcc, int _serverCheckInterval)
        {
            m_MCC = _mcc;
            NextExecuteTime = DateTime.Now;
            ServerCheckInterval = _serverCheckInterval;
        
            m_cacheVer = GetLastCacheVer();

            // The `as` cast yields null when the image queue's agent is not a
            // BlobRequestDisconnectedAgent.
            m_ImageRequestHelper = new ImageRequestHelper
                (m_MCC.ImageQueueController.DisconnectedAgent as BlobRequestDisconnectedAgent);

            InitializeEvents();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Reports 0 until a cache version object exists; after construction GetLastCacheVer has
        /// always supplied one.
        /// </summary>
        public ulong LastCacheVer
        {
            get
            {
                if (m_cacheVer == null)
                    return 0;

                return m_cacheVer.CacheVersion;
            }
        }

        public int ServerCheckInterval { get; set; }

        public bool Running { get; private set; }

        public bool Stopping { get; private set; }

        /// <summary>
        /// This stays true while the worker is paused, and it becomes false only after
        /// DisposeWorker clears the field.
        /// </summary>
        public bool Processing
        {
            get
            {
                if (m_CachingWorker != null)
                    return true;

                return false;
            }
        }

        #endregion

        #region Public Methods

        public void QueueImages(AbstractDocument _document)
        {
            m_ImageRequestHelper.Process(_document, m_MCC.MemoryCachedObjects.CurrentParty);
        }

        /// <summary>
        /// No worker is started here; the method only sets the flags so that the next Tick will run
        /// CacheData.
        /// </summary>
        public void Start()
        {
            FireEvent(CachingInfo.StartRequested);

            Running = true;
            Stopping = false;
            NextExecuteTime = DateTime.Now;

            FireEvent(CachingInfo.Started);
        }

        #endregion

        #region Private Caching Methods

        /// <summary>
        /// Reads from storage only while m_cacheVer is null. Missing data, empty data or a
        /// deserialization failure each give a fresh LastCacheVer, so the result is never null.
        /// </summary>
        private LastCacheVer GetLastCacheVer()
        {
            if(m_cacheVer == null)
            {
                DataObject dataObject = m_MCC.DataCacheManager.GetDataObject(GuidConstants.LastCacheVer, DataObjectGetType.CurrentVersion);

                if (dataObject != null && dataObject.Data.Length > 0)
                {
                    try
                    {
                        m_cacheVer = QueuedObject.GetObject<LastCacheVer>(QueuedObject.DeserializeFromBytes(dataObject.Data, true));
                    }
                    catch (Exception)
                    {
                        TraceFileHelper.Warning("Unable to get last cache info.");
                        m_cacheVer = new LastCacheVer();
                    }
                }
                else
                {
                    m_cacheVer = new LastCacheVer();
                }
            }

            return m_cacheVer;
        }

        private void SaveLastCacheVer()
        {
            CachingHelper.SaveLastCacheVer(m_cacheVer,m_MCC.DataCacheManager);
        }

        /// <summary>
        /// Set for the duration of a Tick; a Tick that finds it set returns at once rather than
        /// waiting on m_LockObject.
        /// </summary>
        bool InTick = false;


        public void Tick(bool _goodConnection)
        {
            if (InTick == false)
            {
                try
                {
                    Monitor.Enter(m_LockObject);
                    InTick = true;

                    // Once the core controller is gone, this controller tears itself down; the
                    // finally block still clears InTick and releases the lock.
                    if (m_MCC.IsDisposed)
                    {
                        Dispose();
                        return;
                    }

                    if (Running)
                    {
                        // Raised on every running Tick, including the Ticks where CacheData only
                        // postpones because a worker is still busy.
                        if (ServerPollStarted != null)
                            ServerPollStarted(this, new EventArgs());
                        CacheData();
                    } 
                }
                catch (Exception ee)
                {
                    TraceFileHelper.Exception(ee);
                }
                finally
                {
                    InTick = false;
                    Monitor.Exit(m_LockObject);
                }
            }
        }
        

        /// <summary>
        /// These events are static, so the same handler receives processed objects from every
        /// caching worker, query runner and cache manager.
        /// </summary>
        private void InitializeEvents()
        {
            AbstractCachingWorker.AbstractObjectProcessed += CachingWorkerAbstractObjectProcessed;
            AbstractQueryRunner.AbstractObjectProcessed += CachingWorkerAbstractObjectProcessed;
            BlobRequestDisconnectedAgentCallback.GetBlob += BlobRequestDisconnectedAgentCallbackGetBlob;
            CacheManager.AbstractObjectProcessed += CachingWorkerAbstractObjectProcessed;
        }

        private void DisposeEvents()
        {
            AbstractCachingWorker.AbstractObjectProcessed -= CachingWorkerAbstractObjectProcessed;
            AbstractQueryRunner.AbstractObjectProcessed -= CachingWorkerAbstractObjectProcessed;
            BlobRequestDisconnectedAgentCallback.GetBlob -= BlobRequestDisconnectedAgentCallbackGetBlob;
            CacheManager.AbstractObjectProcessed -= CachingWorkerAbstractObjectProcessed;
        }

        /// <summary>
        /// The worker is built with the current m_cacheVer so it continues from the last saved
        /// version. Its three events are unhooked again in DisposeWorker.
        /// </summary>
        private void CreateWorker()
        {
            if (m_CachingWorker == null)
            {
                m_CachingWorker = new IncrementalCachingWorker
                    (m_MCC.ValidationInfo, m_MCC.DataCacheManager, m_cacheVer);

                m_CachingWorker.GetDocType += CachingWorkerGetDocType;
                m_CachingWorker.WorkComplete += CachingWorkerWorkComplete;
                m_CachingWorker.NewCacheVer += NewCacheVer;
            }
        }

        /// <summary>
        /// Joins the thread first, then checks the worker again, because the field can be cleared
        /// in the meantime, for example by CachingWorkerWorkComplete calling this same method.
        /// </summary>
        private void DisposeWorker()
        {
            if (m_CachingWorker != null)
            {
                DisposeWorkerThread();

                if (m_CachingWorker != null)
                {
                    m_CachingWorker.Stop();

                    m_CachingWorker.GetDocType -= CachingWorkerGetDocType;
                    m_CachingWorker.WorkComplete -= CachingWorkerWorkComplete;
                    m_CachingWorker.NewCacheVer -= NewCacheVer;

                    m_CachingWorker.Dispose();
                    m_CachingWorker = null;
                }
            }
        }

        private void CreateWorkerThread()
        {
            // Requires CreateWorker to have run first, since the thread's entry point is the
            // worker's Start method.
            m_CachingThread = new Thread(m_CachingWorker.Start);
            m_CachingThread.Start();
        }

        private void DisposeWorkerThread()
        {
            if (m_CachingThread != null)
            {
                // Waits at most one second. The reference is dropped whether or not the thread has
                // finished.
                m_CachingThread.Join(1000);
                m_CachingThread = null;
            }
        }

        /// <summary>
        /// Runs under a lock on this instance, which is separate from the m_LockObject lock taken
        /// by Tick. The delay is added to the previous NextExecuteTime rather than to the current
        /// time: for example 10:00:00 with ServerCheckInterval 300 becomes 10:05:00, while a busy
        /// worker moves it to 10:01:00.
        /// </summary>
        private void CacheData()
        {
            try
            {
                Monitor.Enter(this);

                if (m_CachingWorker == null)
                {
                    NextExecuteTime = NextExecuteTime.AddSeconds(ServerCheckInterval);

                    CreateWorker();
                    CreateWorkerThread();
                }
                else
                {
                    NextExecuteTime = NextExecuteTime.AddSeconds(60);
                }
            }
            catch (Exception ee)
            {
                // On failure the worker is torn down so that a later Tick can create a fresh one.
                TraceFileHelper.Exception("Failure to Cache data.  Exception follows.");
                TraceFileHelper.Exception(ee);

                if (m_CachingWorker != null)
                {
                    DisposeWorker();

                    Thread.Sleep(1000);

                    m_CachingWorker = null;

                    if (m_CachingThread != null)
                    {
                        try
                        {
                            m_CachingThread.Abort();
                        }
                        catch
                        {
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        private AbstractDocumentType CachingWorkerGetDocType(IDbTransaction _transaction, Guid _docTypeGuid)
        {
            return InternalGetDocType(_transaction, _docTypeGuid);
        }

        /// <summary>
        /// Serializes Tick calls across threads.
        /// </summary>
        private readonly object m_LockObject = new object();

        /// <summary>
        /// Handles every processed object raised by the static events. An active document is
        /// indexed when its type resolves; active objects also get their images queued, and each
        /// one raises RecordCached. An inactive object is deleted from the cache inside the
        /// caller's transaction.
        /// </summary>
        private void CachingWorkerAbstractObjectProcessed(object _sender, AbstractObjectProcessedEventArgs _e)
        {
            if (_e.AbstractObject.Active)
            {
                    if (_e.AbstractObject is AbstractDocument)
                    {
                        AbstractDocument document = (AbstractDocument)_e.AbstractObject;

                        AbstractDocumentType docType
                            = InternalGetDocType(_e.Transaction, document.TypeGuid);

                        if (docType != null)
                        {
                            m_MCC.DataCacheManager.Index(_e.Transaction, document, docType);
                        }
                    }

                    if (m_ImageRequestHelper != null)
                    {
                        // A ReportRenderRequest last modified by a different system user gets no
                        // blob processing.
                        if (_e.AbstractObject is ReportRenderRequest &&
                            ((ReportRenderRequest)_e.AbstractObject).LastModifiedBySystemUserGuid != m_MCC.MemoryCachedObjects.CurrentSystemUser.Guid)
                        {
                            TraceFileHelper.Verbose("Skipping blob processing on another user's ReportRenderRequest.");
                        }
                        else
                        {
                            // Documents are processed with the current party; any other object is
                            // passed with a null party.
                            if (_e.AbstractObject as AbstractDocument != null)
                            {
                                m_ImageRequestHelper.Process((AbstractDocument) _e.AbstractObject,
                                    m_MCC.MemoryCachedObjects.CurrentParty);
                            }
                            else
                            {
                                m_ImageRequestHelper.Process(_e.AbstractObject, null);
                            }
                        }
                    }

                if (CachingInfoMessage != null)
                    CachingInfoMessage(this,
                        new NorreRex.Controllers.EventArguments.CachingInfoEventArgs(CachingInfo.RecordCached));
            }
            else
            {
                m_MCC.DataCacheManager.Delete(_e.Transaction, _e.AbstractObject.Guid, true);
            }
        }

        /// <summary>
        /// Accepts only a strictly higher version and saves it right away, so progress made mid-run
        /// survives even if the worker never completes. Reports that arrive after the worker has
        /// been disposed are ignored.
        /// </summary>
        private void NewCacheVer(object _sender, EventArgs _e, LastCacheVer _cacheVer)
        {
            if (m_CachingWorker != null)
            {
                if (_cacheVer != null)
                {
                    if (m_cacheVer.CacheVersion < _cacheVer.CacheVersion)
                    {
                        m_cacheVer = _cacheVer;
                        SaveLastCacheVer();
                    }
                }
            }
        }

        /// <summary>
        /// When the version advanced (for example from a saved 100 to a reported 120),
        /// CacheOnNextTick sets NextExecuteTime to now, since more data may be waiting. If the
        /// version did not advance, the schedule is left alone. The worker is disposed either way,
        /// and ServerPollComplete is raised even when no worker existed.
        /// </summary>
        private void CachingWorkerWorkComplete(object _sender, EventArgs _e, LastCacheVer _cacheVer)
        {
            if (m_CachingWorker != null)
            {
                if (_cacheVer != null)
                {
                    if (m_cacheVer.CacheVersion < _cacheVer.CacheVersion)
                    {
                        CacheOnNextTick();

                        m_cacheVer = _cacheVer;
                        SaveLastCacheVer();
                    }
                }

                DisposeWorker();
            }

            if(ServerPollComplete != null)
                ServerPollComplete(this,new EventArgs());
        }

        #endregion

        #region Disconnected Agent Stuff

        /// <summary>
        /// Takes a downloaded blob file and places it in the blob binary store. The failure flag is
        /// cleared only when a download file path was found. Any exception sets the flag.
        /// </summary>
        public void BlobRequestDisconnectedAgentCallbackGetBlob(object _sender, GetBlobEventArgs _e)
        {
            try
            {
                string downloadFilePath = DownloadHelper.GetFilePath(_e.UniqueGuid.ToString());

                if (String.IsNullOrEmpty(downloadFilePath) == false)
                {
                    string binaryFilePath = BinaryStoreHelper.GetFilePath(MobileCoreController.GetInstance().BlobBinaryStore, _e.BlobGuid, _e.FileType);
                    // if the new file exists, delete it first
                    if (File.Exists(binaryFilePath))
                    {
                        File.Delete(binaryFilePath);
                    }
                    FileSystem.BuildFolderIfMissing(binaryFilePath);

                    // An empty keyset, or the current client's own keyset, means the file can be
                    // moved unchanged. Any other keyset requires decryption and re-encryption into
                    // the destination file.
                    if (_e.KeysetGuid != Guid.Empty && _e.KeysetGuid != m_MCC.MemoryCachedObjects.CurrentClientGuid)
                    {
                        // We need to decrypt it and re-encrypt
                        using (var sourceStream = new FileStream(downloadFilePath, FileMode.Open))
                        using (var destStream = new FileStream(binaryFilePath, FileMode.Create))
                        {
                            MediaEncryptionHelper.DecryptFromLibraryAndReencrypt(sourceStream, destStream, _e.KeysetGuid);
                        }
                    }
                    else
                    {
                        File.Move(downloadFilePath, binaryFilePath);
                    }

                    // Removes any existing thumbnail for this blob, so a thumbnail of a previous
                    // file is not kept alongside the new one.
                    string binaryFileThumbPath = BinaryStoreHelper.GetThumbFilePath(MobileCoreController.GetInstance().BlobBinaryStore, _e.BlobGuid, _e.FileType);
                    // if the new file exists, delete it first
                    if (File.Exists(binaryFileThumbPath))
                    {
                        File.Delete(binaryFileThumbPath);
                    }

                    _e.DisconnectedGetBlobFailure = false;
                }

                // Blobs tagged "CacheDataBlob" are also handed to the cache manager's report data
                // pulldown; a false result marks the request as failed even when the file was
                // placed.
                if (_e.Request.Behavior.Tag == "CacheDataBlob")
                {
                    CachingStatus s = new CachingStatus();
                    s.CachingState = CachingState.Started;
                    s.WorkStarted = DateTime.Now;

                    if (MobileCoreController.GetInstance().CacheManager.HandleReportDataPulldown(_e.BlobGuid, s) == false)
                    {
                        _e.DisconnectedGetBlobFailure = true;
                    }
                }
            }
            catch(Exception ee)
            {
                TraceFileHelper.Exception(ee);
                _e.DisconnectedGetBlobFailure = true;
            }
        }

        /// <summary>
        /// Clearing Running keeps later Ticks from starting a worker. Exceptions are logged and not
        /// rethrown.
        /// </summary>
        public void Stop()
        {
            try
            {
                FireEvent(CachingInfo.StopRequested);

                Running = false;
                Stopping = true;

                DisposeWorker();

                FireEvent(CachingInfo.Stopped);
            }
            catch (Exception ee)
            {
                TraceFileHelper.Exception(ee);
            }
        }

        /// <summary>
        /// Unlike Stop, Pause keeps the worker alive, so Processing stays true and a later Resume
        /// can continue it.
        /// </summary>
        public void Pause()
        {
            try
            {
                Running = false;

                if (m_CachingWorker != null)
                    m_CachingWorker.Pause();
            }
            catch (Exception ee)
            {
                TraceFileHelper.Exception(ee);
            }
        }

        /// <summary>
        /// Resumes only a worker that reports itself paused, and it fires Started even when there
        /// is no worker.
        /// </summary>
        public void Resume()
        {
            try
            {
                Running = true;
                Stopping = false;

                if (m_CachingWorker != null)
                    if (m_CachingWorker.IsPaused)
                        m_CachingWorker.Resume();

                FireEvent(CachingInfo.Started);
            }
            catch (Exception ee)
            {
                TraceFileHelper.Exception(ee);
            }
        }


        #endregion

        #region Private Caching Methods

        /// <summary>
        /// Yields null when reading the core controller's agent throws.
        /// </summary>
        private AppCommAgent AppCommAgent
        {
            get
            {
                try
                {
                    return m_MCC.AppCommAgent;
                }
                catch (Exception ee)
                {
                    TraceFileHelper.Exception(ee);
                }
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Handlers receive a null sender, and any exception thrown by a handler is logged here
        /// instead of reaching the caller.
        /// </summary>
        internal void FireEvent(CachingInfo _cachingInfo)
        {
            try
            {
                if (CachingInfoMessage != null)
                {
                    CachingInfoEventArgs e = new CachingInfoEventArgs(_cachingInfo);
                    CachingInfoMessage(null, e);
                }
            }
            catch (Exception ee)
            {
                TraceFileHelper.Exception(ee);
            }
        }

        public delegate void ServerPollStartedHandler(object _sender, EventArgs _e);

        public delegate void ServerPollCompleteHandler(object _sender, EventArgs _e);

        public delegate void CachingInfoMessageHandler(object _sender, CachingInfoEventArgs _e);
        
        /// <summary>
        /// Only written by this class; Tick does not read it.
        /// </summary>
        public DateTime NextExecuteTime { get; private set; }

        public void CacheOnNextTick()
        {
            NextExecuteTime = DateTime.Now;
        }

        /// <summary>
        /// A miss replaces the cached entry, including with null when the lookup fails or returns
        /// something other than an AbstractDocumentType. A null entry never matches, so the next
        /// call for the same guid queries again.
        /// </summary>
        private AbstractDocumentType InternalGetDocType(IDbTransaction _transaction, Guid _docTypeGuid)
        {
            if ((m_lastDocType != null) && (m_lastDocType.Guid == _docTypeGuid))
                return m_lastDocType;
            
            m_lastDocType = m_MCC.DocTypeManager.GetDocTypeGroup(_transaction, _docTypeGuid, true) as AbstractDocumentType;
            
            return m_lastDocType;
        }

        #region IDisposable

        /// <summary>
        /// Stop runs before the events are unhooked, so the worker is disposed first. The image
        /// helper is then dropped, which makes CachingWorkerAbstractObjectProcessed skip image
        /// queuing.
        /// </summary>
        public void Dispose()
        {
            Stop();
            DisposeEvents();
            m_ImageRequestHelper = null;
        }

        #endregion
    }
}
