/*
 * Runs one client-side core per validation name. A static registry maps each name to a controller,
 * and the first name registered becomes the default that the parameterless GetInstance returns.
 * Start loads the cached settings, client and user, opens the blob store, and starts connection
 * watching, positioning and the caching timer. A later connected event that ends in a successful
 * server login builds and starts the two queue controllers and the caching controller. Timer
 * callbacks check Running and the controllers' state before each Tick, and most also check login
 * and connection state. Managers and database objects are built lazily from the validation info,
 * and Stop followed by Dispose tears them down in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using NorreRex.Controllers.Configuration;
using NorreRex.Controllers.EventArguments;
using NorreRex.DisconnectedAgent;
using NorreRex.DisconnectedAgent.EventArguments;
using NorreRex.Endpoints;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Local.Enums;
using NorreRex.Local.Factories;
using NorreRex.Local.Objects;
using NorreRex.LocalStorage.LocalStorage;
using NorreRex.LocalStorage.Managers;
using NorreRex.Managers;
using NorreRex.Managers.EventArguments;
using NorreRex.Objects;
using NorreRex.RestAgents;
using NorreRex.Enums;
using NorreRex.Interfaces;

using BlobPointer = NorreRex.Objects.BlobPointer;
using PersistEventArgs = NorreRex.DisconnectedAgent.EventArguments.PersistEventArgs;
using System.Collections;
using NorreRex.Configuration;
using NorreRex.Database.Configuration;
using NorreRex.Application;

namespace NorreRex.Controllers
{
    public class MobileCoreController : IController, IDisposable
    {
        #region Event Handlers

        /// <summary>
        /// Signatures for the public events below. Each raiser checks the event for null first, and
        /// most raisers catch and trace subscriber exceptions so that a failing handler does not
        /// break the core operation that raised it.
        /// </summary>
        public delegate void BreadcrumbDroppedHandler(object _sender, BreadcrumbDroppedEventArgs _e);
        public delegate void CachingInfoMessageHandler(object _sender, CachingInfoEventArgs _e);
        public delegate void ConnectionStatusHandler(object _sender, ConnectionStatusEventArgs _e);
        public delegate void CoreInfoMessageHandler(object _sender, CoreInfoEventArgs _e);
        public delegate void StartCompleteHandler(object _sender, StartCompleteEventArgs _e);
        public delegate void StopCompleteHandler(object _sender, StopCompleteEventArgs _e);
        public delegate void UserMustChangePasswordHandler(object _sender, EventArgs _e);
        public delegate void UsersPasswordHasChangedHandler(object _sender, EventArgs _e);

        #endregion

        #region Member Variables

        /// <summary>
        /// Four timers drive the periodic ticks of the caching controller, the persistence queue,
        /// the image queue and positioning. StartTimers or StartPositioningTimer creates each one
        /// under its matching lock, and the stop methods unhook, disable, dispose and null it under
        /// that same lock.
        /// </summary>
        private BiomeTimer m_NormelorCachingControllerTimer = null;
        private BiomeTimer m_PersistanceQueueControllerTimer = null;
        private BiomeTimer m_ImageRequestQueueControllerTimer = null;
        private BiomeTimer m_PositioningControllerTimer = null;

        /// <summary>
        /// Name of the first controller ever registered, which the parameterless GetInstance looks
        /// up. ResetInstance never clears it, so a controller rebuilt under the same name becomes
        /// the new default.
        /// </summary>
        private static string m_FirstControllerName; 
        /// <summary>
        /// Process-wide registry keyed by ValidationInfoWithStatus.Name. GetInstance adds entries
        /// and ResetInstance removes them, and every static accessor reads from it.
        /// </summary>
        private static readonly Dictionary<string, MobileCoreController> m_MobileCoreControllers = new Dictionary<string, MobileCoreController>();
        
        /// <summary>
        /// Holds the credentials, paths, database type and URL for this instance. Many properties
        /// and the lazy database objects read from it, so the constructor assigns it before
        /// anything that builds those objects.
        /// </summary>
        private readonly ValidationInfoWithStatus m_ValidationInfo;
        private readonly ConfigurationFile m_ConfigFile;

        private MemoryCachedObjects m_MemoryCachedObjects;
        private AppCommAgent m_appCommAgent;
        private ConnectionController m_Connection;
        private SyncStatusController m_syncStatus;

        /// <summary>
        /// InternalStartup sets this and nothing clears it, so Start runs the startup sequence at
        /// most once per instance. Restarting a core needs ResetInstance, which builds a fresh
        /// controller.
        /// </summary>
        private bool m_InternalStartupRunOnce = false;
        private string m_blobStorePath;

        private bool m_InitialConnection = false;

        /// <summary>
        /// The last recorded server login result. The connection handler logs in again only while
        /// this is NotAttempted or SuccessUsingCache, or when a validation check has been
        /// requested.
        /// </summary>
        private LoginResult m_ServerLoginResult;
        /// <summary>
        /// A one-shot request that InvokeValidationCheck sets. The connection handler clears it
        /// just before its next login attempt, so one request allows exactly one extra login.
        /// </summary>
        private bool m_bPerformValidationCheck;
        private DataCacheManager m_DataCacheManager;
        private LoginManager m_loginManager;
        private NorreRex.Database.AbstractConnectionManager m_connectionManager;
        private PartyManager m_PartyManager;
        private BlobManager m_BlobManager;
        private SettingManager m_SettingManager;
        private NorreRex.Database.AbstractLocalDatabaseCache m_LocalDatabaseCache;
        private CacheManager m_CacheManager;

        /// <summary>
        /// Each timer has its own lock object, so starting or stopping one timer never waits on
        /// another timer's lock.
        /// </summary>
        private readonly object m_NormelorCachingControllerTimerLock = new object();
        private readonly object m_PersistanceQueueControllerTimerLock = new object();
        private readonly object m_ImageRequestQueueControllerTimerLock = new object();
        private readonly object m_PositioningControllerTimerLock = new object();
        private ListManager m_ListManager;
        private DocTypeManager m_docTypeManager = null;
        private DocInstanceManager m_docInstanceManager = null;
        private SpecializedObjectManager m_specializedObjectManager = null;

        #endregion

        #region Events

        public event ConnectionStatusHandler ConnectionStatusChanged;
        public event BreadcrumbDroppedHandler BreadcrumbDropped;
        public event StartCompleteHandler StartComplete;
        public event StopCompleteHandler StopComplete;
        /// <summary>
        /// PublishCoreInfo raises this event with the static registry m_MobileCoreControllers as
        /// the sender, not this instance, so handlers cannot use the sender to identify the
        /// controller.
        /// </summary>
        public event CoreInfoMessageHandler CoreInfoMessage;
        public event UserMustChangePasswordHandler UserMustChangePassword;
        public event UsersPasswordHasChangedHandler UsersPasswordHasChanged;
        public event CachingInfoMessageHandler CachingInfoMessage;

        /// <summary>
        /// OnSuspendCore and OnResumeCore raise these events. UserInactive also raises ResumeCore
        /// after it restarts the timers on a running core.
        /// </summary>
        public event EventHandler SuspendCore;
        public event EventHandler ResumeCore;

        public BlobPointer PhotoPlaceholder { get; set; }

        public BlobPointer SignaturePlaceholder { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// This class represents an instance of the Mobile Core.
        /// 
        /// This class is currently a singleton.
        /// </summary>
        /// <param name="_validationInfo"></param>
        internal MobileCoreController(ValidationInfoWithStatus _validationInfo)
        {
            // Ensure Database Views are created.
            NorreRex.LocalStorage.DAOs.DataObjectDAO.ForceViewCheck();
            LocalTypeFactory.Initalize();

            m_Connection = new ConnectionController();
            // This must be assigned before the persistence queue manager is created just below.
            // That call reads DisconnectedAgent, which builds the queue controllers, and
            // DataCacheManager, which builds the cache database from the validation info's path,
            // type and password.
            m_ValidationInfo = _validationInfo;
            m_ConfigFile = ConfigurationManager.GetConfiguration();

            m_syncStatus = new SyncStatusController();

            // Creating the instance here fixing timing issues on startup.
            PersistanceQueueManager.CreateInstance(_validationInfo.Credentials.DBPassword, DisconnectedAgent, DataCacheManager.CacheInstanceId);
            // Starts at NotAttempted, so the first connected event that passes the URL and name
            // checks attempts a server login.
            m_ServerLoginResult = LoginResult.NotAttempted;
            Endpoints = EndpointCatalog.GetEndpointCatalog();
            DeviceID = DeviceHelper.GetDeviceID();
            // dictionary to store the paths of loaded skins
            LoadedSkins = new Dictionary<string, string>();
            
            m_MemoryCachedObjects = new MemoryCachedObjects(this);

            // Attached before the status refresh below, so that if the refresh raises
            // ConnectionStateChanged, the login handler already receives it.
            m_Connection.ConnectionStateChanged += ConnectionControllerConnectionStateChanged;

            UpdateConnectionStatus(true, true); // Synchronous check.

            // These are static events, so the handlers fire for objects and blobs persisted
            // anywhere in the process, not only those persisted through this controller.
            AbstractDesktopManager.ObjectPersisted += AbstractDesktopManager_ObjectPersisted;

            BiomeDisconnectedAgentCallback.PersistBlob += NormelorDisconnectedAgentCallback_CompleteDBBlobPersistVirtual;   
        }

        #endregion

        #region Properties

        #region Local Managers

        /// <summary>
        /// Built on first read with this controller and kept for the life of the instance. Every
        /// manager property in this region uses the same create-on-first-read pattern, and Dispose
        /// releases the ones it handles only if they were created.
        /// </summary>
        public SpecializedObjectManager SpecializedObjectManager
        {
            get
            {
                if (m_specializedObjectManager == null)
                {
                    m_specializedObjectManager = new SpecializedObjectManager(this);
                }
                return m_specializedObjectManager;
            }
        }

        public PartyManager PartyManager
        {
            get
            {
                if (m_PartyManager == null)
                {
                    m_PartyManager = new PartyManager(this);
                }
                return m_PartyManager;
            }

        }

        public DocTypeManager DocTypeManager
        {
            get
            {
                if (m_docTypeManager == null)
                {
                    m_docTypeManager = new DocTypeManager(this);
                }
                return m_docTypeManager;
            }

        }

        public DocInstanceManager DocInstanceManager
        {
            get
            {
                if (m_docInstanceManager == null)
                {
                    m_docInstanceManager = new DocInstanceManager(this);
                }
                return m_docInstanceManager;
            }

        }

        public ListManager ListManager
        {
            get
            {
                if (m_ListManager == null)
                {
                    m_ListManager = new ListManager(this);
                }
                return m_ListManager;
            }

        }

        private ServerIndexManager m_serverIndexManager = null;
        public ServerIndexManager ServerIndexManager
        {
            get
            {
                if (m_serverIndexManager == null)
                {
                    m_serverIndexManager = new ServerIndexManager(this);
                }
                return m_serverIndexManager;
            }

        }

        public CacheManager CacheManager
        {
            get
            {
                if (m_CacheManager == null)
                {
                    m_CacheManager = new CacheManager(this);
                }

                return m_CacheManager;
            }
        }

        public SettingManager SettingManager
        {
            get
            {
                if (m_SettingManager == null)
                {
                    m_SettingManager = new SettingManager(this);
                }

                return m_SettingManager;
            }
        }

        public BlobManager BlobManager
        {
            get
            {
                if (m_BlobManager == null)
                {
                    m_BlobManager = new BlobManager(this);
                }
                
                return m_BlobManager;
            }
        }

        /// <summary>
        /// Maps a skin name to its extracted .fat path. GetSkinLocation adds an entry only after
        /// both skin files are written, so a failed extraction is tried again on the next call.
        /// </summary>
        private Dictionary<string, string> LoadedSkins { get; set; }

        #endregion

        #region Core Properties

        public bool IsDisposed { get; private set; }
        public ConnectionController Connection
        {
            get { return m_Connection; }
        }

        public SyncStatusController SyncStatus
        {
            get { return m_syncStatus; }
        }

        public MemoryCachedObjects MemoryCachedObjects
        {
            get { return m_MemoryCachedObjects; }
        }

        /// <summary>
        /// Reading this builds both queue controllers when the persistence controller is missing,
        /// then returns that controller's agent cast with as. It returns null when creation failed,
        /// when the agent is not a BiomeDisconnectedAgent, or on an exception, which is traced.
        /// After StopQueueing the next read builds new controllers.
        /// </summary>
        public BiomeDisconnectedAgent DisconnectedAgent
        {
            get
            {
                try
                {

                    if (PersistanceQueueController == null)
                    {
                        InitializeQueueControllers();
                    }

                    if (PersistanceQueueController != null)
                    {
                        return PersistanceQueueController.DisconnectedAgent as BiomeDisconnectedAgent;
                    }
                }
                catch (Exception exception)
                {
                    TraceFileHelper.Exception(exception);
                }

                return null;
            }
        }


        /// <summary>
        /// Returns null with a warning until OpenBlobStore has resolved m_blobStorePath. After
        /// that, each read asks BinaryStore for the store at that path.
        /// </summary>
        public BinaryStore BlobBinaryStore
        {
            get
            {
                try
                {
                    if (!String.IsNullOrEmpty(m_blobStorePath))
                    {
                        return BinaryStore.GetInstance(m_blobStorePath);
                    }
                    else
                    {
                        TraceFileHelper.Warning("Blob Store Name Not found");
                        return null;
                    }

                }
                catch (Exception exception)
                {
                    TraceFileHelper.Exception(exception);
                }

                return null;
            }
        }

        /// <summary>
        /// The setter stores the value and sets InitialConnection to true on each queue controller
        /// that exists. That is the same flag the two Force…RunOnNextTick methods set.
        /// </summary>
        public bool InitialConnection
        {
            get { return m_InitialConnection; }
            set 
            { 
                m_InitialConnection = value;
                if( PersistanceQueueController != null )
                {
                    PersistanceQueueController.InitialConnection = true;
                }

                if( ImageQueueController != null )
                {
                    ImageQueueController.InitialConnection = true;
                }
            }
        }

        /// <summary>
        /// Only sets the flag. The tick itself still waits for the image timer callback and its
        /// login and connection checks.
        /// </summary>
        public void ForceImageQueueControllerToRunOnNextTick()
        {
            if( ImageQueueController != null )
            {
                ImageQueueController.InitialConnection = true;
            }
        }

        public void ForcePersitanceControllerToRunOnNextTick()
        {
            if( PersistanceQueueController != null )
            {
                PersistanceQueueController.InitialConnection = true; 
            }
        }

        internal ValidationInfoWithStatus ValidationInfo
        {
            get { return m_ValidationInfo; }
        }

        /// <summary>
        /// Joins the company, user, department, version and OS lines with CRLF. It returns an empty
        /// string when no validation info exists.
        /// </summary>
        public string CurrentInfo
        {
            get
            {
                if (m_ValidationInfo == null)
                {
                    return string.Empty;
                }

                return string.Format("Company: {0}\r\nCurrent User: {1}\r\nCurrent Party: {2}\r\nApp Version: {3}\r\nOS: {4}", m_ValidationInfo.Credentials.ClientName, m_ValidationInfo.Credentials.DisplayName, m_ValidationInfo.DepartmentName, m_ValidationInfo.VersionNumber, m_ValidationInfo.OSVersion);
            }
        }

        /// <summary>
        /// Decided only by the runtime type of the credentials object. It is false when there is no
        /// validation info.
        /// </summary>
        public bool IsCognitoLogin
        {
            get
            {
                if (m_ValidationInfo == null)
                {
                    return false;
                }

                return m_ValidationInfo.Credentials is CognitoValidationCredentials;
            }
        }

        /// <summary>
        /// On first use, fetches the whole keyset-to-password map through AppCommAgent and caches
        /// it on the credentials; that getter may build the agent and log in. A keyset GUID that is
        /// missing from the map makes the dictionary indexer throw KeyNotFoundException, and
        /// nothing here catches it.
        /// </summary>
        internal string GetLibraryPassword(Guid _keysetGuid)
        {
            if (m_ValidationInfo.Credentials.LibraryPasswords == null)
            {
                AppCommAgent.GetCachePassword(out Dictionary<Guid, string> passwords);
                m_ValidationInfo.Credentials.LibraryPasswords = passwords;
            }


            return m_ValidationInfo.Credentials.LibraryPasswords[_keysetGuid];
        }

        public EndpointCatalog Endpoints { get; private set; }

        public Guid ApplicationGuid
        {
            get
            {
                if (m_ValidationInfo != null)
                {
                    var _ = m_ValidationInfo.AppGuid;
                    return m_ValidationInfo.AppGuid;
                }

                return Guid.Empty;
            }
        }

        /// <summary>
        /// Created once through DBFactory on first read. Dispose releases it and sets the field to
        /// null.
        /// </summary>
        public NorreRex.Database.AbstractLocalDatabaseCache LocalDatabaseCache
        {
            get
            {
                if( m_LocalDatabaseCache == null )
                {
                     m_LocalDatabaseCache = NorreRex.Database.DBFactory.GetLocalDatabaseCacheInstance();
                }

                return m_LocalDatabaseCache;
            }
        }

        /// <summary>
        /// Built from LocalDatabaseCache, so the first read also creates the local database cache
        /// if it does not exist yet.
        /// </summary>
        public NorreRex.Database.AbstractConnectionManager ConnectionManager
        {
            get
            {
                if (m_connectionManager == null)
                {
                    m_connectionManager = NorreRex.Database.DBFactory.GetConnectionManager(LocalDatabaseCache);
                }

                return m_connectionManager;

            }
        }

        /// <summary>
        /// The cache file is built in DatabaseLocation from the stem bCache plus the extension
        /// DBFactory returns for DBType; for example, a location of /data and an extension of .db
        /// give /data/bCache.db. Demo mode is copied and the cache instance id is loaded before the
        /// manager is returned, because the constructor reads CacheInstanceId right away.
        /// </summary>
        public DataCacheManager DataCacheManager
        {
            get
            {
                if (m_DataCacheManager == null)
                {
                    string dbExt = NorreRex.Database.DBFactory.GetDataLayerExtension( DBType );
                    string dbPath = System.IO.Path.Combine(DatabaseLocation, "bCache" + dbExt);
                    DatabaseConfig config = new DatabaseConfig("bCache", dbPath, (int)DBType, "", "", DBPassword, "", false);

                    m_DataCacheManager = new DataCacheManager(LocalDatabaseCache, config, ConnectionManager); 
                    m_DataCacheManager.DemoMode = m_ValidationInfo.Demo;
                    m_DataCacheManager.LoadCacheInstanceId();
                }

                return m_DataCacheManager;
            }

            // Replaces the held manager. Dispose disposes whichever manager is held when it runs.
            set { m_DataCacheManager = value; }
        }

        public LoginManager LoginManager
        {
            get
            {
                if (m_loginManager == null)
                {
                    m_loginManager = new LoginManager();
                }
                return m_loginManager;
            }
        }


        public bool IsUserActive { get; private set; }

        public string DatabaseLocation
        {
            get { return m_ValidationInfo.DBPath; }
        }

        /// <summary>
        /// Start sets this to true before startup. It goes back to false if InternalStartup throws
        /// or when Stop begins, and every timer callback checks it before ticking.
        /// </summary>
        public bool Running { get; private set; }

        public DateTime NextExecuteTime { get; private set; }

        /// <summary>
        /// Set by Stop. Only Start clears it, and Start does nothing after the first startup, so
        /// once a stop has begun later Stop calls skip the teardown.
        /// </summary>
        public bool Stopping { get; private set; }

        internal QueueController ImageQueueController { get; private set; }

        internal QueueController PersistanceQueueController { get; private set; }

        /// <summary>
        /// StartCaching creates it after a successful login and StopCaching sets it to null.
        /// StartTimers and StopTimers resume or pause it when it exists.
        /// </summary>
        public BiomeCachingController BiomeCachingController { get; private set; }

        /// <summary>
        /// Set to true in this class after a successful login. The caching and both queue timer
        /// callbacks skip their tick while it is false.
        /// </summary>
        public bool IsLoggedInToServer { get; set; } 

        public string CompanyName
        {
            get
            {
                return m_ValidationInfo.Credentials.ClientName;
            }
        }

        public string UserName
        {
            get
            {
                return m_ValidationInfo.Credentials.DisplayName;
            }
        }

        internal string UserPassword
        {
            get
            {
                return m_ValidationInfo.Credentials.DatabaseUnlockKey;
            }
        }

        internal string DBPassword
        {
            get
            {
                return m_ValidationInfo.Credentials.DBPassword;
            }
        }

        internal DataLayerTypes DBType
        {
            get
            {
                return m_ValidationInfo.DBType;
            }
        }

        internal string DeviceID { get; private set; }

        public bool PasswordChanged
        {
            get { return m_ValidationInfo.PasswordChanged; }
        }

        /// <summary>
        /// Reports false without building an agent when none exists. Reading AppCommAgent instead
        /// would build one and log in.
        /// </summary>
        public bool SessionLost
        {
            get
            {
                if( m_appCommAgent == null)
                {
                    return false;
                }

                return m_appCommAgent.SessionLost;
            }
        }

        /// <summary>
        /// Built on first read from the validation info and logged in at once; the login result is
        /// discarded here. RefreshAppCommAgent clears the field so that the next read builds a new
        /// agent and logs it in.
        /// </summary>
        public AppCommAgent AppCommAgent
        {
            get
            {
                if (m_appCommAgent == null)
                {
                    m_appCommAgent = new AppCommAgent(m_ValidationInfo);
                    m_appCommAgent.Login();
                }

                return m_appCommAgent;
            }
        }

        /// <summary>
        /// basically abandon all calls made until this point.
        /// </summary>
        /// <returns></returns>
        public AppCommAgent GetAppCommAgent()
        {
            // Returns a copy of the shared agent. If no shared agent exists yet, one is built and
            // logged in first.
            return AppCommAgent.Copy();
        }


        public void RefreshAppCommAgent()
        {
            m_appCommAgent = null;
        }


        /// <summary>
        /// Reading AppCommAgent builds the agent when it is missing, so the not-connected message
        /// appears only if the getter returns null. Any exception from building, logging in or
        /// testing is traced and turned into the fixed internal-exception message.
        /// </summary>
        public string TestServerConnection()
        {
            try
            {
                if (AppCommAgent != null)
                {
                    return ServerTestHelper.TestServerConnection(m_appCommAgent);
                }
                return "App not currently connected"; 
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
                return "Internal Exception occurred during attempt to establish connection.";
            }
        }

        /// <summary>
        /// Reads and writes go straight to the persistence queue controller. That controller is
        /// null before the queue controllers are initialised and after StopQueueing, so this
        /// property needs it to exist.
        /// </summary>
        public int PersistanceMaxItemsPerDispatch
        {
            get { return PersistanceQueueController.MaxRequestPerDispatchCycle; }
            set { PersistanceQueueController.MaxRequestPerDispatchCycle = value; }
        }

        public MobileCoreControllerSettings Settings
        {
            get { return m_ConfigFile.MobileCoreControllerSettings; }
        }

        public LoginResult ServerLoginResult
        {
            get { return m_ServerLoginResult; }
            internal set { m_ServerLoginResult = value; }
        }
        
        #endregion

        #endregion

        #region Event Handlers and Such

        /// <summary>
        /// Builds a one-line summary of the current client and user. For example, client C1, name
        /// N1 and username u1 give "Client: C1 | Name: N1 | Username: u1". Each part is left out
        /// when its value is empty, and a separator follows only the client and name parts.
        /// </summary>
        private string Instance_AddToSubjectLine()
        {
            var subject = new StringBuilder();

            if (MemoryCachedObjects != null)
            {
                if (!string.IsNullOrEmpty(MemoryCachedObjects.CurrentClientName))
                {
                    subject.Append("Client: ");
                    subject.Append(MemoryCachedObjects.CurrentClientName);
                    subject.Append(" | ");
                }

                if (MemoryCachedObjects.CurrentSystemUser != null)
                {
                    if (!string.IsNullOrEmpty(MemoryCachedObjects.CurrentSystemUser.Name))
                    {
                        subject.Append("Name: ");
                        subject.Append(MemoryCachedObjects.CurrentSystemUser.Name);
                        subject.Append(" | ");
                    }

                    if (!string.IsNullOrEmpty(MemoryCachedObjects.CurrentSystemUser.Username))
                    {
                        subject.Append("Username: ");
                        subject.Append(MemoryCachedObjects.CurrentSystemUser.Username);
                    }
                }
            }

            return subject.ToString();
        }


        /// <summary>
        /// When a persisted object implements IActive and is now inactive, its entry is deleted
        /// from the data cache. The delete runs inside the persisting transaction when the event
        /// carries one, and on its own otherwise.
        /// </summary>
        private void AbstractDesktopManager_ObjectPersisted(object _sender, ObjectPersistedEventArgs _e)
        {
            if (_e.AbstractObject is IActive && !((IActive)_e.AbstractObject).Active)
            {
                if (_e.Transaction != null)
                {
                    DataCacheManager.Delete(_e.Transaction, _e.AbstractObject.Guid, true);
                }
                else
                {
                    DataCacheManager.Delete(_e.AbstractObject.Guid, true);
                }
            }
        }

        /// <summary>
        /// Holds this controller's monitor for the whole handler; OpenBlobStore and
        /// InitializeQueueControllers take the same lock. Monitor is re-entrant, so calling
        /// InitializeQueueControllers from inside this handler does not block its own thread. A
        /// login is attempted only when the event reports connected, a URL is set, the connection
        /// still reads connected and both client and display names exist; every skipped branch just
        /// writes a trace.
        /// </summary>
        private void ConnectionControllerConnectionStateChanged(object _sender, ConnectionStateChangedEventArgs _e)
        {
            try
            {
                System.Threading.Monitor.Enter(this);

                TraceFileHelper.Verbose(string.Format("Connection Status Changed (Connected - {0})", _e.IsConnected));
                if (_e.IsConnected)
                {
                    if (!string.IsNullOrEmpty(m_ValidationInfo.URL))
                    {
                        if (m_Connection.isConnected)
                        {
                            if (m_ValidationInfo.Credentials.ClientName != null && m_ValidationInfo.Credentials.DisplayName != null)
                            {
                                // A stored result of Failure blocks this branch. The flag set by
                                // InvokeValidationCheck is the only way past it.
                                if (m_ServerLoginResult == LoginResult.NotAttempted || m_ServerLoginResult == LoginResult.SuccessUsingCache || m_bPerformValidationCheck )
                                {
                                    try
                                    {
                                        // The flag is cleared before the login attempt, so an
                                        // exception during the login does not leave it set for the
                                        // next event.
                                        m_bPerformValidationCheck = false;
                                        TraceFileHelper.Verbose("Attempting Login");
                                        LoginResult loginResult = AppCommAgent.Login();
                                        // On success the result is stored, the
                                        // must-change-password flag is checked, and both queue
                                        // controllers are built if missing and then started.
                                        // Caching starts last. StartCaching returns early when a
                                        // caching controller already exists, so a later successful
                                        // login does not create a second one.
                                        if (loginResult == LoginResult.Success)
                                        {
                                            m_ServerLoginResult = loginResult;
                                            IsLoggedInToServer = true;
                                            CheckForPasswordChange();
                                            InitialConnection = true;
                                            InitializeQueueControllers();
                                            StartQueueing();
                                            StartCaching();
                                        }
                                        else if (loginResult == LoginResult.FailedDueToException || loginResult == LoginResult.NoConnection)
                                        {
                                            // The stored result is left as it was, so after
                                            // ResetConnectedState the next connected event meets
                                            // the login condition again and retries.
                                            TraceFileHelper.Verbose("Server login failed due to no connection or exception. Going to retry...");
                                            m_Connection.ResetConnectedState();
                                        }
                                        else if (loginResult == LoginResult.Failure)
                                        {
                                            // This path also leaves m_ServerLoginResult unchanged,
                                            // so the next connected event attempts another login.
                                            // It marks PasswordChanged and raises
                                            // UsersPasswordHasChanged.
                                            SystemUserPasswordChangedOnServer(this, new EventArgs());
                                        }
                                        else
                                        {
                                            // Any other result is stored as Failure, which stops
                                            // further logins until InvokeValidationCheck requests
                                            // one. IsLoggedInToServer is not touched here.
                                            TraceFileHelper.Info("Server login failed due to {0}", loginResult);
                                            m_ServerLoginResult = LoginResult.Failure;
                                        }
                                    }
                                    catch (WebServiceAgents.Exceptions.InvalidSessionException isexc)
                                    {
                                        // An invalid session is handled the same way as a failed
                                        // login: the password-changed path runs, and then the
                                        // exception is traced.
                                        SystemUserPasswordChangedOnServer(this, new EventArgs());
                                        TraceFileHelper.Exception(isexc);
                                    }
                                    catch (Exception exception)
                                    {
                                        TraceFileHelper.Exception(exception);
                                    }
                                }
                                else
                                {
                                    TraceFileHelper.Verbose(string.Format("Login Result not equal NotAttempted or SuccessUsingCache ({0})", m_ServerLoginResult));
                                }
                            }
                            else
                            {
                                TraceFileHelper.Verbose(string.Format("CompanyName or UserName is null (Company - {0}, User - {1})", CompanyName, UserName));
                            }
                        }
                        else
                        {
                            TraceFileHelper.Verbose("DateTimeRequest failed");
                        }
                    }
                }
                else
                {
                    TraceFileHelper.Verbose("No Connection");
                }
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Marks the validation info so that PasswordChanged reads true, then raises
        /// UsersPasswordHasChanged. SetUserAndPassword clears the mark once new credentials are
        /// set.
        /// </summary>
        protected void SystemUserPasswordChangedOnServer(object _sender, EventArgs _e)
        {
            try
            {
                TraceFileHelper.Warning("Users password has changed on the server");
                m_ValidationInfo.PasswordChanged = true;
                if (UsersPasswordHasChanged != null)
                {
                    UsersPasswordHasChanged(_sender, _e);
                }
            }
            catch (Exception excp)
            {
                TraceFileHelper.Exception(excp);
            }
        }

        /// <summary>
        /// CheckForPasswordChange raises this when the cached system user carries the
        /// must-change-password flag.
        /// </summary>
        protected void SystemUserMustChangePassword(object _sender, EventArgs _e)
        {
            try
            {
                TraceFileHelper.Info("User must change their password");
                if (UserMustChangePassword != null)
                {
                    UserMustChangePassword(_sender, _e);
                }
            }
            catch (Exception excp)
            {
                TraceFileHelper.Exception(excp);
            }
        }

        /// <summary>
        /// Re-raises position controller breadcrumbs to this controller's subscribers, with this
        /// controller as the sender.
        /// </summary>
        private void BreadcrumbControllerBreadcrumbDropped(object _sender, BreadcrumbDroppedEventArgs _e)
        {
            try
            {
                if (BreadcrumbDropped != null)
                {
                    BreadcrumbDropped(this, _e);
                }
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
            }
        }

        /// <summary>
        /// Unlike most raisers in this class, this one does not catch subscriber exceptions, so
        /// they reach the caller. OnResumeCore behaves the same way.
        /// </summary>
        public void OnSuspendCore()
        {
            if (SuspendCore != null)
            {
                SuspendCore(this, new EventArgs());
            }
        }

        public void OnResumeCore()
        {
            if (ResumeCore != null)
            {
                ResumeCore(this, new EventArgs());
            }
        }

        /// <summary>
        /// Returns the path of the extracted .fat file for a skin, or null when it cannot be
        /// produced. The default path is DatabaseLocation, a separator, the skin name and .fat; for
        /// example, /db and Blue give /db/Blue.fat. A cached entry is returned at once. Otherwise
        /// both skin blobs are written out of the blob store next to each other.
        /// </summary>
        public string GetSkinLocation(string _skinName)
        {
            // get path of the fat file.
            string path = $"{DatabaseLocation}{Path.DirectorySeparatorChar}{_skinName}{".fat"}";
            if (LoadedSkins.ContainsKey(_skinName))
            {
                path = LoadedSkins[_skinName];
            }
            else
            {
                // Blob pointers come from the lightweight client record. Each pointer whose
                // description contains the skin name is a candidate.
                Client client = PartyManager.GetClientLite();

                // get the blob pointers for the skin.
                BlobPointer fatBlob = null, datBlob = null;

                foreach (var item in client.BlobPointers.Values)
                {
                    if (!String.IsNullOrEmpty(item.Description) && item.Description.Contains(_skinName))
                    {
                        // A description containing .fat marks the .fat blob, and any other
                        // matching description marks the data blob. When several pointers match,
                        // the last one seen for each kind wins.
                        if (item.Description.Contains(".fat"))
                        {
                            fatBlob = item;
                        }
                        else
                        {
                            datBlob = item;
                        }

                    }
                }

                TraceFileHelper.Debug("BlobPointer 1 {0} BlobPointer 2 {1}", fatBlob, datBlob);
                // pull blobs from cache
                if (fatBlob != null && datBlob != null)
                {
                    // The .fat file is written first. The data file path swaps .fat for .data, so
                    // /db/Blue.fat gives /db/Blue.data. If either write fails, null is returned
                    // and nothing is cached.
                    if (LoadBlobPointer(fatBlob, path))
                    {
                        string _datlocation = path.Replace(".fat", ".data");
                        if (!LoadBlobPointer(datBlob, _datlocation))
                        {
                            TraceFileHelper.Warning("Unable to get Data File for the set skin");
                            return null;
                        }
                    }

                    else
                    {
                        TraceFileHelper.Warning("Unable to get the fat file for set skin");
                        return null;
                    }

                    // Cached only after both files are on disk, so later calls skip extraction and
                    // return this path.
                    LoadedSkins.Add(_skinName, path);
                }

                else
                {
                    // The default path is not returned when either blob is missing. Null tells the
                    // caller that no skin is available.
                    path = null;
                }

            }

            return path;
        }

        /// <summary>
        /// Asks BlobManager to load the original blob as a file path, then copies that file to the
        /// target location. It returns false without touching the target when the load fails, and
        /// copy errors propagate to the caller.
        /// </summary>
        public bool LoadBlobPointer(BlobPointer _pointer, string _fileLocation)
        {
            if (BlobManager.LoadBlob(_pointer, ImageStoreFileType.Original, MediaReferenceType.Path))
            {
                // The old file is deleted first because FileMode.OpenOrCreate does not truncate.
                // Without the delete, a shorter blob written over a longer file would leave old
                // trailing bytes.
                if (File.Exists(_fileLocation))
                {
                    File.Delete(_fileLocation);
                }

                using (FileStream outStream = new FileStream(_fileLocation, FileMode.OpenOrCreate))
                {
                    using (FileStream inStream = new FileStream(_pointer.OriginalMediaReference.FileLocation, FileMode.Open))
                    {
                        inStream.CopyTo(outStream);
                    }
                }

                return true;
            }
      
            else
            {
                return false;
            }
        }



        /// <summary>
        /// Returns null, not an empty list, when the persistence controller does not exist, which
        /// is the case before login and after Stop. GetImageQueue behaves the same way for the
        /// image controller.
        /// </summary>
        public List<Request> GetOutboundQueue()
        {
            if (PersistanceQueueController != null)
            {
                return PersistanceQueueController.GetAllRequests();
            }
            return null;
        }
        public List<Request> GetImageQueue()
        {
            if (ImageQueueController != null)
            {
                return ImageQueueController.GetAllRequests();
            }
            return null;
        }

        #endregion

        /// <summary>
        /// Raises the must-change-password event only when a current system user is loaded and
        /// flagged. A null user or an exception does nothing beyond tracing.
        /// </summary>
        public void CheckForPasswordChange()
        {
            try
            {
                SystemUser su = MemoryCachedObjects.CurrentSystemUser;
                if (su != null && su.MustChangePassword)
                {
                    SystemUserMustChangePassword(this, new EventArgs());
                }
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
            }
        }

        /// <summary>
        /// Subtracts the pending state-change count from the undispatched count and clamps at zero.
        /// For example, 10 undispatched and 4 pending give 6, while 2 and 5 give 0. It returns 0
        /// when there is no image controller or the call throws.
        /// </summary>
        internal int GetImageQueueCount()
        {
            try
            {
                if (ImageQueueController != null)
                {
                    int queueCount = ImageQueueController.GetUndispatchedRequestQueueCount();
                    if (ImageQueueController != null)
                    {
                        // we have 2 request per blob so minus count.
                        queueCount -= ImageQueueController.PendingStateChangeCount;
                    }

                    return (queueCount < 0) ? 0 : queueCount;
                }
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
            }
            return 0;
        }

        /// <summary>
        /// Returns 0 both when the persistence controller is missing and when the call throws. A
        /// zero therefore cannot tell an empty queue from an unavailable one, and the same holds
        /// for the two counters below.
        /// </summary>
        internal int GetRequestQueueCount()
        {
            try
            {
                if (PersistanceQueueController != null)
                {
                    return PersistanceQueueController.GetUndispatchedRequestQueueCount();  
                }
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
            }
            return 0;
        }

        internal int GetFailedRequestQueueCount()
        {
            try
            {
                if (PersistanceQueueController != null)
                {
                    return PersistanceQueueController.GetFailedRequestCount();
                }
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
            }
            return 0;
        }

        internal int GetTotalRequestQueueCount()
        {
            try
            {
                if (PersistanceQueueController != null)
                {
                    return PersistanceQueueController.GetTotalRequestQueueCount();
                }
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
            }
            return 0;
        }

        /// <summary>
        /// Runs the one-time startup steps and always raises StartComplete afterwards, with an
        /// error flag. A failure sets Running back to false, and any exception from a StartComplete
        /// subscriber is traced, not rethrown.
        /// </summary>
        private void InternalStartup()
        {
            bool startUpError = false;
            try
            {
                m_Connection.StartWatching();
            
                // hook this up..
                Filter.GetCurrentUser += () =>
                {
                    return MemoryCachedObjects.CurrentSystemUser;
                };

                // The run-once flag is set before the remaining steps, so if any of them throws,
                // Start will not run this sequence again on this instance. Only a failure in
                // StartWatching or in hooking the filter leaves the flag unset.
                m_InternalStartupRunOnce = true;
                ClearTempFolder();
                OpenBlobStore();
                m_Connection.SetInitialURL(m_ValidationInfo.URL);
                StartPositioning();
                // Passing false starts only the caching timer here. The queue timers start when
                // StartTimers is called with true, which UserInactive does.
                StartTimers(false);
                DeviceHelper.LogSystemInfo();

                StartupMode();

                m_syncStatus.Start();

                TraceFileHelper.Verbose("Mobile Core Controller - Completed Starting");
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
                startUpError = true;
                Running = false;
            }

            try
            {
                if (StartComplete != null)
                {
                    StartComplete(this, new StartCompleteEventArgs(startUpError));
                }
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
            }
        }

        /// <summary>
        /// Loads settings, then the client, then the current user; the user load takes the client
        /// loaded just before it. Progress goes out through CoreInfoMessage. An exception stops the
        /// remaining loads but is only traced, so Start goes on with whatever was loaded.
        /// </summary>
        private void LoadCachedObjects()
        {
            try
            {
                BiomePowerManager.KeepDeviceAwake();
                BiomePowerManager.KeepDeviceAwake();
                PublishCoreInfo(CoreInfo.LoadingCachedSettings);
                MemoryCachedObjects.LoadSettingsObjects();
                TraceFileHelper.Verbose("Loaded Cached Settings");


                BiomePowerManager.KeepDeviceAwake();
                PublishCoreInfo(CoreInfo.LoadingCachedClient);
                Client client = MemoryCachedObjects.LoadClient();
                TraceFileHelper.Verbose("Loaded Cached Client");

                BiomePowerManager.KeepDeviceAwake();
                PublishCoreInfo(CoreInfo.LoadingSystemUser);
                MemoryCachedObjects.LoadCurrentUser(m_ValidationInfo, client);
                TraceFileHelper.Verbose("Loaded Cached System User");
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
            }
        }

        /// <summary>
        /// Returns early when a caching controller already exists. Otherwise it builds one with the
        /// configured server check interval, forwards its info messages, and starts it. The thread
        /// priority setting is cast and written to the trace.
        /// </summary>
        private void StartCaching()
        {
            if (BiomeCachingController == null)
            {
                TraceFileHelper.Info("Starting Caching");
                int serverCheckInterval = Settings.CachingSettings.ServerCheckInterval;
                BiomeCachingController = new BiomeCachingController(this, serverCheckInterval);
                BiomeCachingController.CachingInfoMessage += NormelorCachingControllerCachingInfoMessage;
                TraceFileHelper.Verbose("Event Handlers Rigged in Mobile Core Controller");

                System.Threading.ThreadPriority priority = (System.Threading.ThreadPriority)Settings.CachingSettings.ThreadPriority;
                TraceFileHelper.Verbose(string.Format("Thread priority for Caching is set to {0}", priority));

                BiomeCachingController.Start();
                TraceFileHelper.Verbose("Caching Started ");
            }
        }

        private void NormelorCachingControllerCachingInfoMessage(object _sender, CachingInfoEventArgs _e)
        {
            try
            {
                if (CachingInfoMessage != null)
                {
                    CachingInfoMessage(_sender, _e);
                }
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
            }
        }

        /// <summary>
        /// Unhooks the message forwarder before disposing and then nulls the controller, so the
        /// next successful login's StartCaching builds a fresh controller.
        /// </summary>
        private void StopCaching()
        {
            try
            {
                TraceFileHelper.Info("Stopping Caching");
                PublishCoreInfo(CoreInfo.StoppingCaching);
                if (BiomeCachingController != null)
                {
                    BiomeCachingController.CachingInfoMessage -= NormelorCachingControllerCachingInfoMessage;
                    BiomeCachingController.Dispose();
                    BiomeCachingController = null;
                    TraceFileHelper.Info("Caching Stopped");
                }
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
            }
        }

        /// <summary>
        /// Resolves the image store path once, creating the folder if it is missing, and reuses
        /// that path on later calls. It initialises BinaryStore on the file system at that path
        /// every time, and it holds this controller's monitor throughout.
        /// </summary>
        private void OpenBlobStore()
        {
            try
            {
                System.Threading.Monitor.Enter(this);
                TraceFileHelper.Verbose("Image Store - Started Opening");

                if (m_blobStorePath == null)
                {
                    TraceFileHelper.Verbose("Building Folders/FolderNames");
                    m_blobStorePath = FileSystem.GetImageStorePath();

                    FileSystem.BuildFolderIfMissing(m_blobStorePath);
                }

                TraceFileHelper.Verbose("Initializing store at {0}", m_blobStorePath);
                BinaryStore.Initialize(StorageMedium.FileSystem, m_blobStorePath, 0);

                TraceFileHelper.Verbose("Image Store - Completed Opening");
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        private static void CloseImageStore()
        {
            try
            {
                TraceFileHelper.Verbose("Image Store - Started Closing");
                BinaryStore.ClearStores();

                TraceFileHelper.Verbose("Image Store - Completed Closing");
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
            }
        }

        /// <summary>
        /// Runs only on a fresh instance that is not running. Cached settings, the client and the
        /// user are loaded before InternalStartup starts connection watching, so a login during
        /// startup finds the current user that CheckForPasswordChange reads. Settings and document
        /// type GUIDs are checked after startup, and then the persistence queue manager starts.
        /// </summary>
        public void Start()
        {
            try
            {
                TraceFileHelper.Verbose("Mobile Core Controller Start");
                if (!Running && !m_InternalStartupRunOnce)
                {
                    FileSystem.SetPartyPath(m_ValidationInfo.DBPath);

                    Running = true;
                    Stopping = false;
                    
                    LoadCachedObjects();
                    InternalStartup();
                    MemoryCachedObjects.VerifySettingsExist();
                    MemoryCachedObjects.LoadDocTypeGuids();
                    PersistanceQueueManager.Instance.Start();
                }
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
            }
        }

        /// <summary>
        /// Clears the temp folder and recreates it. The clearing is skipped entirely while an
        /// incremental save exists, so the folder's contents survive.
        /// </summary>
        public static void ClearTempFolder()
        {
            try
            {
                if (!FileSystem.IncrementalSaveExist())
                {
                    string path = FileSystem.GetTempPath();
                    FileSystem.ClearFolder(path);
                    Directory.CreateDirectory(path);
                }
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
            }
        }

        /// <summary>
        /// Returns the existing incremental save only when it belongs to the current client and was
        /// last modified by the current user. A save from another client is deleted. A save from
        /// another user of the same client is kept on disk but null is returned.
        /// </summary>
        public string GetIncrementalSavePath()
        {
            string existingIncrementalSave = FileSystem.GetExistingIncrementalSave();

            if (existingIncrementalSave != null)
            {
                Guid clientGuid = FileSystem.GetClientGuidFromIncrementalSavePath(existingIncrementalSave);

                if (clientGuid == MemoryCachedObjects.CurrentClientGuid)
                {
                    // The save is decrypted into a stream and deserialized only to read the GUID
                    // of the user who last modified it. The stream is disposed before the path is
                    // returned.
                    using (Stream tempMemoryStream = MediaEncryptionHelper.Decrypt(existingIncrementalSave))
                    {
                        QueuedObject qo = QueuedObject.DeserializeFromBytes(StreamHelper.ReadToEnd(tempMemoryStream), true);

                        Guid lastModifiedBySystemUserGuid = qo.GetGuid("LastModifiedBySystemUserGuid");

                        if (lastModifiedBySystemUserGuid != MemoryCachedObjects.CurrentSystemUser.Guid)
                        {
                            return null;
                        }
                    }
                    return existingIncrementalSave;
                }
                else
                {
                    File.Delete(existingIncrementalSave);
                }
            }

            return null;
        }

        /// <summary>
        /// Starts only when breadcrumbing is enabled in the settings and at least one position
        /// provider is registered. PositionController is used through static members, so the
        /// breadcrumb subscription is process-wide state that StopPositioning removes.
        /// </summary>
        private void StartPositioning()
        {
            try
            {
                if (Settings.BreadcrumbingSettings.Active && PositionController.PositionProviders != null && PositionController.PositionProviders.Count > 0)
                {
                    TraceFileHelper.Info("Starting Positioning");
                    PositionController.BreadcrumbDropped += BreadcrumbControllerBreadcrumbDropped;
                    PositionController.StartCrumbing();
                    StartPositioningTimer();
                }
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
            }
        }

        /// <summary>
        /// Starts each queue controller that exists, persistence first, passing this controller in.
        /// An exception is traced, and it skips the image queue if it happened on the persistence
        /// queue.
        /// </summary>
        private void StartQueueing()
        {
            try
            {
                if (PersistanceQueueController != null)
                {
                    PersistanceQueueController.Start(this);
                    TraceFileHelper.Info("Persistance Queue Started");
                }

                if (ImageQueueController != null)
                {
                    ImageQueueController.Start(this);
                    TraceFileHelper.Info("Image Request Queue Started");
                }
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
            }
        }

        /// <summary>
        /// Builds the missing persistence controller, created with false, and the missing image
        /// controller, created with true, under this controller's monitor. Because both are created
        /// only when null, repeated calls are harmless.
        /// </summary>
        private void InitializeQueueControllers()
        {
            try
            {
                System.Threading.Monitor.Enter(this);
                if (PersistanceQueueController == null)
                {
                    PersistanceQueueController = new QueueController(this, false);
                }

                if (ImageQueueController == null)
                {
                    ImageQueueController = new QueueController(this, true);
                }
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Returns null when the position controller throws, and traces the exception. Any null
        /// that PositionController itself returns passes through unchanged.
        /// </summary>
        public Position GetPosition()
        {
            try
            {
                return PositionController.GetPosition();
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
            }
            return null;
        }
      
        /// <summary>
        /// The position and its dilution-of-precision values are traced only when a position came
        /// back. Null is returned both for no fix and on an exception.
        /// </summary>
        public Position GetPosition(int _timeout)
        {
            try
            {
                Position newPosition = PositionController.GetPosition(_timeout);
                if (newPosition != null)
                {
                    TraceFileHelper.Verbose(string.Format("Position Retrieved - Lat - {0}, Lon - {1}, HDOP - {2}, VDOP - {3}, PDOP - {4}", newPosition.Latitude, newPosition.Longitude, newPosition.HorizontalDilutionOfPrecision, newPosition.VerticalDilutionOfPrecision, newPosition.PositionDilutionOfPrecision));
                }
                return newPosition;
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
            }

            return null;
        }

        /// <summary>
        /// Running is cleared first, so timer callbacks stop starting new ticks. The connection
        /// handler is detached, so no login can restart queues or caching during teardown. Timers
        /// stop before the queues are disposed, so a tick does not start on a disposed controller.
        /// Each step has its own try so one failure does not skip the rest, and _error records only
        /// exceptions outside those blocks.
        /// </summary>
        public void Stop()
        {
            bool _error = false;
            try
            {
                if (Running && !Stopping)
                {
                    Running = false;
                    Stopping = true;
                    m_Connection.StopWatching();
                    m_Connection.ConnectionStateChanged -= ConnectionControllerConnectionStateChanged;
                    m_syncStatus.Stop();
                    RoamingDefaultManager.Reset(); 
                    try
                    {
                        StopTimers();
                    }
                    catch (Exception exception)
                    {
                        TraceFileHelper.Exception(exception);
                    }

                    try
                    {
                        StopCaching();
                    }
                    catch (Exception exception)
                    {
                        TraceFileHelper.Exception(exception);
                    }

                    try
                    {
                        StopPositioning();
                    }
                    catch (Exception exception)
                    {
                        TraceFileHelper.Exception(exception);
                    }

                    try
                    {
                        StopQueueing();
                    }
                    catch (Exception exception)
                    {
                        TraceFileHelper.Exception(exception);
                    }

                    try
                    {
                        CloseImageStore();
                    }
                    catch (Exception exception)
                    {
                        TraceFileHelper.Exception(exception);
                    }

                    try
                    {
                        ClearTempFolder();
                    }
                    catch (Exception exception)
                    {
                        TraceFileHelper.Exception(exception);
                    }
                    ShutdownMode();
                    PersistanceQueueManager.Instance.Stop();
                }
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
                _error = true;
            }

            // Raised on every call, even when the guard skipped the teardown. It sits outside any
            // try, so a throwing subscriber reaches the caller, including Dispose.
            if (StopComplete != null)
            {
                StopComplete(this, new StopCompleteEventArgs(_error));
            }
        }

        /// <summary>
        /// Disposes and nulls both queue controllers. A later read of DisconnectedAgent would build
        /// new ones.
        /// </summary>
        private void StopQueueing()
        {
            try
            {
                TraceFileHelper.Info("Stopping Queueing");
                PublishCoreInfo(CoreInfo.StoppingQueueing);

                if (PersistanceQueueController != null)
                {
                    PersistanceQueueController.Dispose();
                    PersistanceQueueController = null;
                }

                if (ImageQueueController != null)
                {
                    ImageQueueController.Dispose();
                    ImageQueueController = null;
                }
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
            }
        }

        /// <summary>
        /// Acts only while the position controller reports Running. The timer is stopped before
        /// crumbing stops, so no positioning tick runs against a stopped controller.
        /// </summary>
        private void StopPositioning()
        {
            try
            {
                if (PositionController.Running)
                {
                    TraceFileHelper.Info("Stopping Breadcrumbing.");
                    StopPositioningTimer();
                    PublishCoreInfo(CoreInfo.StoppingBreadcrumbing);
                    PositionController.StopCrumbing();
                    PositionController.BreadcrumbDropped -= BreadcrumbControllerBreadcrumbDropped;
                }
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
            }
        }

        /// <summary>
        /// Requires the persistence controller to exist, meaning it is called after a successful
        /// login and before Stop.
        /// </summary>
        public void ResetQueueErrors()
        {
            PersistanceQueueController.ResetAllFailedMessages();
        }

       /// <summary>
       /// Stamps the device id, the current UTC time and the current user's GUID as last-modified.
       /// It also stamps them as created when asked to. UtcNow is read separately for each stamp,
       /// so the two times can differ slightly. A current system user must be loaded.
       /// </summary>
       public void SetModifiedMetaData(ITrackedObject _tracked, bool _overrideCreated = false)
        {
            _tracked.LastModifiedByDeviceId = DeviceID;
            _tracked.LastModifiedDateTime = DateTime.UtcNow;
            _tracked.LastModifiedBySystemUserGuid = MemoryCachedObjects.CurrentSystemUser.Guid;

            if (_overrideCreated)
            {
                _tracked.CreatedByDeviceId = DeviceID;
                _tracked.CreatedDateTime = DateTime.UtcNow;
                _tracked.CreatedBySystemUserGuid = MemoryCachedObjects.CurrentSystemUser.Guid;
            }
        }

        /// <summary>
        /// Stop runs first, so timers, queues and caching are down before the database objects and
        /// managers they use are disposed. Each disposal checks the backing field, so objects that
        /// were never created are not built just to be disposed. A second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if( !IsDisposed )
            {
                Stop();

                IsDisposed = true;

                if (m_connectionManager != null)
                {
                    m_connectionManager.Dispose();
                    m_connectionManager = null;
                }


                if (m_CacheManager != null)
                {
                    m_CacheManager.Dispose();
                    m_CacheManager = null;
                }

                if (m_Connection != null)
                {
                    m_Connection.Dispose();
                    m_Connection = null;
                }

                if (m_BlobManager != null)
                {
                    m_BlobManager.Dispose();
                    m_BlobManager = null;
                }

                if (m_docInstanceManager != null)
                {
                    m_docInstanceManager.Dispose();
                    m_docInstanceManager = null;
                }

                if (m_docTypeManager != null)
                {
                    m_docTypeManager.Dispose();
                    m_docTypeManager = null;
                }

                if (m_LocalDatabaseCache != null)
                {
                    m_LocalDatabaseCache.Dispose();
                    m_LocalDatabaseCache = null;
                }

                if (m_MemoryCachedObjects != null)
                {
                    m_MemoryCachedObjects.Dispose();
                    m_MemoryCachedObjects = null;
                }

                if (m_PartyManager != null)
                {
                    PartyManager.Dispose();
                    m_PartyManager = null;
                }

                if (m_SettingManager != null)
                {
                    m_SettingManager.Dispose();
                    m_SettingManager = null;
                }

                if (m_DataCacheManager != null)
                {
                    m_DataCacheManager.Dispose();
                    m_DataCacheManager = null;
                }

                if (m_loginManager != null)
                {
                    m_loginManager.Dispose();
                    m_loginManager = null;
                }

                Endpoints = null;
            }
        }

        public void UserActive()
        {
        }

        /// <summary>
        /// The forced call always resumes a running core. The unforced call that follows then finds
        /// IsUserActive already false and does nothing.
        /// </summary>
        public void UserInactive()
        {
           UserInactive(true);
           UserInactive(false);
        }

        /// <summary>
        /// Acts when the user was marked active or when forced. On a running core it lets the
        /// position controller know, starts all timers including the queue timers, and raises
        /// ResumeCore.
        /// </summary>
        public void UserInactive(bool _bForce)
        {
           if (IsUserActive | _bForce)
            {
                IsUserActive = false;
                if (Running)
                {
                    TraceFileHelper.Info("Resuming core operations");

                    PositionController.UserInactive();
                    StartTimers(true);

                    OnResumeCore();
                }
            }
        }

        /// <summary>
        /// Connects only when an agent already exists, and it never builds one. It returns the
        /// connection's state after the attempt, or false on no agent or an exception.
        /// </summary>
        public bool TestConnection()
        {
            try
            {
                if (m_appCommAgent != null)
                {
                    m_Connection.Connect(m_ValidationInfo.URL);
                    return m_Connection.isConnected;
                }
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
            }

            return false;
        }

        public void StartupMode()
        {
        }

        public void ShutdownMode()
        {
        }

        /// <summary>
        /// Built with 1000, where the other three timers use 2000, and set to auto-reset. The field
        /// is written under its lock so that it does not race with StopPositioningTimer.
        /// </summary>
        public void StartPositioningTimer()
        {
            try
            {
                System.Threading.Monitor.Enter(m_PositioningControllerTimerLock);

                m_PositioningControllerTimer = new BiomeTimer(1000) { AutoReset = true };
                m_PositioningControllerTimer.Elapsed += PositioningControllerTimerElapsed;
                m_PositioningControllerTimer.Start();
            }
            finally
            {
                System.Threading.Monitor.Exit(m_PositioningControllerTimerLock);
            }
        }

        /// <summary>
        /// Unhooks the handler before disabling and disposing the timer, then nulls the field, so
        /// the next start creates a new timer.
        /// </summary>
        public void StopPositioningTimer()
        {
            try
            {
                System.Threading.Monitor.Enter(m_PositioningControllerTimerLock);
                
                if (m_PositioningControllerTimer != null)
                {
                    m_PositioningControllerTimer.Elapsed -= PositioningControllerTimerElapsed;
                    m_PositioningControllerTimer.Enabled = false;
                    m_PositioningControllerTimer.Dispose();
                    m_PositioningControllerTimer = null;
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(m_PositioningControllerTimerLock);
            }
        }

        /// <summary>
        /// Resumes a paused caching controller and always starts the caching timer. The persistence
        /// and image timers start only when asked, and that also hands the current disconnected
        /// agent to the persistence queue manager first.
        /// </summary>
        public void StartTimers(bool _startQueuingTimers)
        {
            if (BiomeCachingController != null)
            {
                BiomeCachingController.Resume();
            }

            try
            {
                System.Threading.Monitor.Enter(m_NormelorCachingControllerTimerLock);
                m_NormelorCachingControllerTimer = new BiomeTimer(2000) { AutoReset = true };
                m_NormelorCachingControllerTimer.Elapsed += NormelorCachingControllerTimerElapsed;
                m_NormelorCachingControllerTimer.Start();
            }
            finally
            {
                System.Threading.Monitor.Exit(m_NormelorCachingControllerTimerLock);
            }

            if (_startQueuingTimers)
            {
                try
                {
                    // Reading DisconnectedAgent here builds the queue controllers if they are
                    // missing, so the manager gets an agent even before the first login.
                    PersistanceQueueManager.Instance.Agent = DisconnectedAgent;
                    System.Threading.Monitor.Enter(m_PersistanceQueueControllerTimerLock);
                    m_PersistanceQueueControllerTimer = new BiomeTimer(2000) { AutoReset = true };
                    m_PersistanceQueueControllerTimer.Elapsed += PersistanceQueueControllerTimerElapsed;
                    m_PersistanceQueueControllerTimer.Start();
                }
                finally
                {
                    System.Threading.Monitor.Exit(m_PersistanceQueueControllerTimerLock);
                }

                try
                {
                    System.Threading.Monitor.Enter(m_ImageRequestQueueControllerTimerLock);
                    m_ImageRequestQueueControllerTimer = new BiomeTimer(2000) { AutoReset = true };
                    m_ImageRequestQueueControllerTimer.Elapsed += ImageRequestQueueControllerTimerElapsed;
                    m_ImageRequestQueueControllerTimer.Start();
                }
                finally
                {
                    System.Threading.Monitor.Exit(m_ImageRequestQueueControllerTimerLock);
                }
            }
        }

        /// <summary>
        /// Pauses the caching controller rather than disposing it, then stops and clears all three
        /// periodic timers, each under its own lock. The positioning timer is left alone;
        /// StopPositioning stops it.
        /// </summary>
        public void StopTimers()
        {

            if (BiomeCachingController != null)
            {
                BiomeCachingController.Pause();
            }

            try
            {
                System.Threading.Monitor.Enter(m_NormelorCachingControllerTimerLock);
                if (m_NormelorCachingControllerTimer != null)
                {
                    m_NormelorCachingControllerTimer.Elapsed -= NormelorCachingControllerTimerElapsed;
                    m_NormelorCachingControllerTimer.Enabled = false;
                    m_NormelorCachingControllerTimer.Dispose();
                    m_NormelorCachingControllerTimer = null;
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(m_NormelorCachingControllerTimerLock);
            }

            try
            {
                System.Threading.Monitor.Enter(m_PersistanceQueueControllerTimerLock);
                if (m_PersistanceQueueControllerTimer != null)
                {
                    m_PersistanceQueueControllerTimer.Elapsed -= PersistanceQueueControllerTimerElapsed;
                    m_PersistanceQueueControllerTimer.Enabled = false;
                    m_PersistanceQueueControllerTimer.Dispose();
                    m_PersistanceQueueControllerTimer = null;
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(m_PersistanceQueueControllerTimerLock);
            }

            try
            {
                System.Threading.Monitor.Enter(m_ImageRequestQueueControllerTimerLock);
                if (m_ImageRequestQueueControllerTimer != null)
                {
                    m_ImageRequestQueueControllerTimer.Elapsed -= ImageRequestQueueControllerTimerElapsed;
                    m_ImageRequestQueueControllerTimer.Enabled = false;
                    m_ImageRequestQueueControllerTimer.Dispose();
                    m_ImageRequestQueueControllerTimer = null;
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(m_ImageRequestQueueControllerTimerLock);
            }
        }

        private void NormelorDisconnectedAgentCallback_CompleteDBBlobPersistVirtual(object sender, NorreRex.DisconnectedAgent.EventArguments.PersistEventArgs e)
        {
            // we need to remove the local copy of the blob from the App's blob store.
            try
            {
                // Runs only for a request whose call parameters exist and hold at least two
                // entries.
                if (e != null && e.Request != null && e.Request.CallParameters != null && e.Request.CallParameters.Length >= 2)
                {
                    Guid refId = (Guid)e.Request.CallParameters[1];
                    ImageStoreFileType imageStoreType = (ImageStoreFileType)e.Request.CallParameters[3];

                    // Prunes the local copy using the reference id and image store type read from
                    // the request's positional call parameters. A parameter of another type makes
                    // the cast throw, which is traced and skips the prune.
                    BlobManager.PruneFileAfterUpload(refId, imageStoreType); 
                }
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
            }
        }


        /// <summary>
        /// Ticks only on a running core with a running, idle and ready image controller, a server
        /// login and a live connection. The timer is paused during Tick so ticks never overlap. It
        /// restarts in finally only if StopTimers has not cleared it meanwhile.
        /// </summary>
        private void ImageRequestQueueControllerTimerElapsed(object _sender)
        {
            if (Running
                && ImageQueueController != null
                && ImageQueueController.Running
                && !ImageQueueController.Processing
                && ImageQueueController.IsReadyForCheck()
                && IsLoggedInToServer && m_Connection.isConnected)
            {
                try
                {
                    m_ImageRequestQueueControllerTimer.Stop();
                    m_ImageRequestQueueControllerTimer.Enabled = false;
                    ImageQueueController.Tick(m_Connection.isConnected);
                }
                catch (Exception exception)
                {
                    TraceFileHelper.Exception(exception);
                }
                finally
                {
                    if (m_ImageRequestQueueControllerTimer != null)
                    {
                        m_ImageRequestQueueControllerTimer.Enabled = true;
                        m_ImageRequestQueueControllerTimer.Start();
                    }
                }
            }
        }

        /// <summary>
        /// For MEValidationCredentials the user name is also taken from the system user. For every
        /// credential type the password is updated and PasswordChanged cleared, which undoes the
        /// mark that SystemUserPasswordChangedOnServer sets.
        /// </summary>
        internal void SetUserAndPassword(SystemUser _su, string _password )
        {
            if( m_ValidationInfo.Credentials is MEValidationCredentials )
            {
                ((MEValidationCredentials)m_ValidationInfo.Credentials).UserName = _su.Username;
            }

            m_ValidationInfo.Credentials.UpdatePassword(_password);
            m_ValidationInfo.PasswordChanged = false;
        }

        /// <summary>
        /// The lock is static, so at most one persistence tick runs at a time across all
        /// controllers in the process. A callback that finds the lock taken returns at once instead
        /// of waiting.
        /// </summary>
        static readonly Object m_persistanceQueueControllerTimerElapsedLock = new Object();
        private void PersistanceQueueControllerTimerElapsed(object _sender)
        {
            /* User TryLock on this call to prevent deadlocking with objects
             * that lock and use Bindings.
             */
            if (Running && System.Threading.Monitor.TryEnter(m_persistanceQueueControllerTimerElapsedLock))
            {
                try
                {
                    if (PersistanceQueueController != null
                    && PersistanceQueueController.Running
                    && !PersistanceQueueController.Processing
                    && PersistanceQueueController.IsReadyForCheck()
                    && IsLoggedInToServer && m_Connection.isConnected)
                    {
                        try
                        {
                            m_PersistanceQueueControllerTimer.Stop();
                            m_PersistanceQueueControllerTimer.Enabled = false;
                            PersistanceQueueController.Tick(m_Connection.isConnected);
                        }
                        catch (Exception exception)
                        {
                            TraceFileHelper.Exception(exception);
                        }
                        finally
                        {
                            m_PersistanceQueueControllerTimer.Enabled = true;
                            m_PersistanceQueueControllerTimer.Start();
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(m_persistanceQueueControllerTimerElapsedLock);
                }

            }
            
        }

        /// <summary>
        /// Ticks only after local time DateTime.Now passes the caching controller's
        /// NextExecuteTime, and only while it is running, idle, logged in and connected. The timer
        /// is paused for the length of the tick.
        /// </summary>
        private void NormelorCachingControllerTimerElapsed(object _sender)
        {
            if (Running 
                && BiomeCachingController != null 
                && BiomeCachingController.Running 
                && !BiomeCachingController.Processing 
                && DateTime.Now > BiomeCachingController.NextExecuteTime
                && IsLoggedInToServer && m_Connection.isConnected)
            {
                try
                {
                    m_NormelorCachingControllerTimer.Stop();
                    m_NormelorCachingControllerTimer.Enabled = false;
                    BiomeCachingController.Tick(m_Connection.isConnected);
                }
                catch (Exception exception)
                {
                    TraceFileHelper.Exception(exception);
                }
                finally
                {
                    m_NormelorCachingControllerTimer.Enabled = true;
                    m_NormelorCachingControllerTimer.Start();
                }
            }
        }

        public void CacheOnNextTick()
        {
            // no need to check for error state at this point because the app itself checks the state before
            // calling this method.
            if (ValidationInfo.CachingStatus == null)
            {
                // Makes sure a CachingStatus object exists on the validation info before the sync
                // runs that this method triggers.
                ValidationInfo.CachingStatus = new CachingStatus();
            }

            // Asks the persistence queue manager to sync at once. This step does not depend on any
            // controller existing, while each step below is skipped when its controller is null.
            PersistanceQueueManager.Instance.SyncNow();

            if (BiomeCachingController != null)
            {
                BiomeCachingController.CacheOnNextTick();
            }

            if (ImageQueueController != null)
            {
                // Retry the DLQ because the user has manually request a cache.
                // Force the image queue to restart.
                ImageQueueController.RetryDLQ = true;
                ForceImageQueueControllerToRunOnNextTick();
            }

            if (PersistanceQueueController != null)
            {
                // Retry the DLQ because the user has manually request a cache.
                // Force the persistance queue to restart.
                PersistanceQueueController.RetryDLQ = true;
                ForcePersitanceControllerToRunOnNextTick();
            }
        }

        /// <summary>
        /// Calls Tick only when no cached objects exist or the current client is geospatial, so a
        /// non-geospatial client drops no breadcrumbs. Failures are traced at verbose level, and
        /// the timer restarts regardless.
        /// </summary>
        private void PositioningControllerTimerElapsed(object _sender)
        {
            if (Running && PositionController.Running && !PositionController.Processing )
            {
                try
                {
                    m_PositioningControllerTimer.Stop();
                    m_PositioningControllerTimer.Enabled = false;

                    if (MemoryCachedObjects == null || MemoryCachedObjects.IsClientGeospatial)
                    {
                        PositionController.Tick();
                    }
                }
                catch (Exception)
                {
                    TraceFileHelper.Verbose("Drop Crumb - Failed");
                }
                finally
                {
                    m_PositioningControllerTimer.Enabled = true;
                    m_PositioningControllerTimer.Start();
                }
            }
        }

        /// <summary>
        /// Subscriber exceptions are caught and traced, so progress reporting can never abort the
        /// startup or shutdown step that called it.
        /// </summary>
        internal void PublishCoreInfo(CoreInfo _coreInfo)
        {
            try
            {
                if (CoreInfoMessage != null)
                {
                    CoreInfoMessage(m_MobileCoreControllers, new CoreInfoEventArgs(_coreInfo));
                }
            }
            catch (Exception excp)
            {
                TraceFileHelper.Exception(excp);
            }
        }

        internal void UpdateConnectionStatus(bool _synchronous)
        {
            UpdateConnectionStatus(_synchronous, false);
        }


        /// <summary>
        /// Refreshes the connection status for the configured URL, passing the quick flag through.
        /// A resulting state change reaches ConnectionControllerConnectionStateChanged.
        /// </summary>
        internal void UpdateConnectionStatus(bool _synchronous, bool _quick)
        {
            TraceFileHelper.Verbose("Updating Connection Status");
            m_Connection.RefreshStatus(m_ValidationInfo.URL, _quick);
        }

        /// <summary>
        /// Acts when forced or when the sync status shows a bad-credentials login failure. It flags
        /// a one-shot validation login and runs a quick status refresh so the connection handler
        /// can retry even after a stored Failure. It returns whether a check was requested.
        /// </summary>
        public bool InvokeValidationCheck(bool _bForce = false)
        {
            if( _bForce || ( SyncStatus != null && SyncStatus.CachingState == CachingState.FailedToLoginBadCredentials ) )
            {
                TraceFileHelper.Verbose("Performing Validation Check");
                m_bPerformValidationCheck = true;
                m_Connection.RefreshStatus(m_ValidationInfo.URL, true);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds and registers a controller only for a name not yet in the registry. For a
        /// registered name it returns null rather than the existing controller, which
        /// GetInstance(string) returns instead. Construction exceptions are traced and return null
        /// without registering anything.
        /// </summary>
        public static MobileCoreController GetInstance(ValidationInfoWithStatus _validationInfo)
        {
            try
            {
                TraceFileHelper.Info("Getting MCC FOR CLIENT {0} {1}", _validationInfo.Name, m_FirstControllerName);

                if (!m_MobileCoreControllers.ContainsKey(_validationInfo.Name))
                {
                    TraceFileHelper.Info("Getting MCC FOR CLIENT {0} {1}", _validationInfo.Name, m_FirstControllerName);
                    if (String.IsNullOrEmpty(m_FirstControllerName))
                    {
                        TraceFileHelper.Info("Adding first controllerName {0}", _validationInfo.Name);
                        m_FirstControllerName = _validationInfo.Name;
                    }
                    TraceFileHelper.Verbose("Building Mobile Core Controller - Started");

                    MobileCoreController _tempInstance = new MobileCoreController(_validationInfo);

                    m_MobileCoreControllers.Add(_validationInfo.Name, _tempInstance);
                    TraceFileHelper.Verbose("Building Mobile Core Controller - Completed");

                    return _tempInstance;
                }
                
                return null;
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
            }

            return null;
        }

        public static MobileCoreController ResetInstance(MobileCoreController _mcc)
        {
            if (_mcc != null)
            {

                // The validation info is copied before the old controller is stopped and disposed,
                // and the copy is what the new controller is built from.
                ValidationInfoWithStatus vInfo = _mcc.ValidationInfo.Copy();
                if (m_MobileCoreControllers.ContainsKey(vInfo.Name))
                {
                    // The name is removed before GetInstance runs, which is what lets GetInstance
                    // build a new controller instead of returning null. The Stop call inside
                    // Dispose finds Running false and skips the teardown. The new controller is
                    // started before it is returned.
                    m_MobileCoreControllers.Remove(vInfo.Name);
                    _mcc.Stop();
                    _mcc.Dispose();
                    MobileCoreController newMcc = MobileCoreController.GetInstance(vInfo);
                    newMcc.Start();
                    return newMcc;
                }
            }
            return null;
        }

        /// <summary>
        /// Looks up the controller by name and resets it. It returns null when the name is not
        /// registered.
        /// </summary>
        public static MobileCoreController ResetInstance(string _name)
        {
            if (m_MobileCoreControllers.ContainsKey(_name))
            {
                return ResetInstance(m_MobileCoreControllers[_name]);
            }

            return null;
        }
       
        /// <summary>
        /// Returns the controller registered under the first name ever recorded, or null when that
        /// name is not currently in the registry.
        /// </summary>
        public static MobileCoreController GetInstance()
        {
            try
            {
                if ( !string.IsNullOrEmpty(m_FirstControllerName )  && m_MobileCoreControllers.ContainsKey(m_FirstControllerName))
                {
                    return m_MobileCoreControllers[m_FirstControllerName];
                }
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
            }

            return null;
        }

        /// <summary>
        /// Returns null for a null, empty or unregistered name instead of throwing.
        /// </summary>
        public static MobileCoreController GetInstance(string _name)
        {
            try
            {
                if (!String.IsNullOrEmpty(_name) && m_MobileCoreControllers.ContainsKey(_name))
                {
                    return m_MobileCoreControllers[_name];
                }
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
            }

            return null;
        }

        /// <summary>
        /// Passes the SQL text to the data cache manager and returns its DataSet. It reads the
        /// field directly, so DataCacheManager must already have been built.
        /// </summary>
        public DataSet RunUnsafeSQLCache(string _sql)
        {
            return m_DataCacheManager.RunUnsafeSQL(_sql);
        }

        /// <summary>
        /// Needs the persistence queue controller to exist. RunUnsafeSQLDownloadQueue needs the
        /// image controller in the same way.
        /// </summary>
        public DataSet RunUnsafeSQLUploadQueue(string _sql)
        {
            return PersistanceQueueController.RunUnsafeSQL(_sql);
        }

        public DataSet RunUnsafeSQLDownloadQueue(string _sql)
        {
            return ImageQueueController.RunUnsafeSQL(_sql);
        }

        /// <summary>
        /// Reads LoginManager through its property, so a manager is created if none exists.
        /// </summary>
        public DataSet RunUnsafeSQLLogin(string _sql)
        {
            return LoginManager.RunUnsafeSQL(_sql);
        }
    }
}
