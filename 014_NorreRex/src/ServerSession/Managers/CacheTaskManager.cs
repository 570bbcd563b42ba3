/*
 * Schedules and manages cache tasks, the periodic jobs run per keyset and recipient. Frequency
 * properties return minutes from configuration, with built-in defaults. Most data methods forward
 * to a task DAO. CacheTypeToOperation maps cache types to operation names for forced rebuilds.
 * SetupRecipientTasks creates or refreshes a recipient's task set. It loads existing tasks keyed
 * by operation and builds new ones through CreateTask, which reuses an existing task's Guid for
 * the same operation. Every recipient gets incremental and PBC tasks. Client recipients also get
 * tasks chosen by client identifiers and by the app-store and library flags.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.ServerCacheBuilder.DAOs;
using NorreRex.ServerData.Managers;
using System.Data;
using NorreRex.ServerData.Objects;
using NorreRex.ServerSession.Objects.Constants;

#endregion

namespace NorreRex.ServerSession.Managers
{
    public class CacheTaskManager : AbstractManager
    {
        #region private properties

        private AbstractConnectionManager m_connectionManager;
        protected CacheTaskDAO m_taskDAO;
        protected ServerObjectManager m_som;

        /// <summary>
        /// Each frequency property reads its configuration key on every access and falls back to
        /// the stated number of minutes; here a missing key gives 3.
        /// </summary>
        public int IncrementalFrequency
        {
            get { return Config.GetIntegerValue("IncrementalFrequencyMinutes", 3); }
        }

        public int CloudReportingFrequency
        {
            get { return Config.GetIntegerValue("CloudReportingFrequencyMinutes", 1); }
        }
        public int ElasticIndexingFrequency {
            get { return Config.GetIntegerValue("ElasticIndexingFrequencyMinutes", 1); }
        }
        public int DebrisTrackerDistanceFrequency
        {
            get { return Config.GetIntegerValue("DebrisTrackerDistanceFrequencyMinutes", 5); }
        }
        public int IronTrackerFrequency {
            get { return Config.GetIntegerValue("IronTrackerFrequencyMinutes", 5); }
        }
        public int InvoiceUpdateFrequency {
            get { return Config.GetIntegerValue("InvoiceUpdateFrequencyMinutes", 5); }
        }
        public int ReferenceCleanerFrequency {
            get { return Config.GetIntegerValue("ReferenceCleanerFrequencyMinutes", 60); }
        }
        /// <summary>
        /// 1440 minutes is one day, the default for policy sync, index management and PBC.
        /// </summary>
        public int PolicySyncFrequency
        {
            get { return Config.GetIntegerValue("PolicySyncFrequencyMinutes", 1440); }
        }
        public int LibraryIndexingFrequency
        {
            get { return Config.GetIntegerValue("LibraryIndexingFrequencyMinutes", 1); }
        }
        public int ClientIndexingFrequency
        {
            get { return Config.GetIntegerValue("ClientIndexingFrequencyMinutes", 1); }
        }
        public int IndexManagementFrequency
        {
            get { return Config.GetIntegerValue("IndexManagementFrequencyMinutes", 1440); }
        }

        public int PBCFrequency
        {
            get { return Config.GetIntegerValue("PBCFrequencyMinutes", 1440); }
        }

        public int APAccountSyncFrequency {
            get { return Config.GetIntegerValue("APAccountSyncFrequencyMinutes", 1); }
        }
        public int APUsageSyncFrequency
        {
            get { return Config.GetIntegerValue("APUsageSyncFrequencyMinutes", 10); }
        }
        public int APAccountVertSyncFrequency
        {
            get { return Config.GetIntegerValue("APAccountVertSyncFrequencyMinutes", 1); }
        }
        #endregion

        public CacheTaskManager(DatabaseConfig _dbConfig) : base(_dbConfig)
        {
            m_connectionManager = DBFactory.GetConnectionManager((DataLayerTypes)_dbConfig.DBType);
            m_taskDAO = new CacheTaskDAO(m_connectionManager, DBConfig);
            // The server object manager is used only by SetupRecipientTasks, to load the client
            // whose identifiers decide the optional tasks.
            m_som = new ServerObjectManager(DBConfig, true);
        }

        public void DeleteCacheTasks(IDbTransaction _trans, Guid _recipientGuid)
        {
            m_taskDAO.DeleteByRecipient(_trans, _recipientGuid);
        }

        public List<CacheTask> GetTasksByRecipientGuid(IDbTransaction _trans, Guid _keysetGuid, Guid _recipientGuid)
        {
            return m_taskDAO.GetByRecipientGuid(_trans, _keysetGuid, _recipientGuid);
        }

        public List<CacheTask> GetTasksByClientGuid(IDbTransaction _trans, Guid _clientGuid)
        {
            return m_taskDAO.GetByCliendGuid(_trans, _clientGuid);
        }

        public int GetTaskCountByRecipient(Guid _keysetGuid, Guid _recipientGuid)
        {
            return m_taskDAO.GetCountByRecipientGuid(_keysetGuid, _recipientGuid);
        }

        public int GetTaskCountByOperation(string _operation)
        {
            return m_taskDAO.GetCountByOperation(_operation);
        }

        public void Persist(IDbTransaction _trans, CacheTask _task)
        {
            m_taskDAO.Persist(_trans, _task);
        }

        public Dictionary<string, object> GetAggregateStatus(Guid _clientGuid)
        {
            return m_taskDAO.GetAggregateStatus(_clientGuid);
        }

        public List<CacheTask> FixStuckTasks(string _operation)
        {
            return m_taskDAO.FixStuckTasks(_operation);
        }

        public CacheTask GetWork(string _operation)
        {
            // Queued and Ready are passed as the two statuses the DAO query uses when picking the
            // next task for the operation.
            return m_taskDAO.GetWork(_operation, Status.Queued, Status.Ready);
        }

        public void SetTasksActiveByKeyset(bool _bActive, Guid _keysetGuid)
        {
            // The DAO receives a null transaction, so the change is not part of any caller
            // transaction.
            m_taskDAO.SetActiveByKeyset(null,_bActive, _keysetGuid);
        }

        public void RegenTasks(Guid? _clientGuid, Guid? _recipientGuid, string _operation)
        {
            // The nullable Guids are passed through as given, nulls included; their meaning is
            // decided by the DAO.
            m_taskDAO.RegenTasks(_clientGuid, _recipientGuid, _operation);
        }

        public void ResetStatus(IDbTransaction _trans, Guid _taskGuid)
        {
            m_taskDAO.ResetStatus(_trans, _taskGuid);
        }

        public void ForceRebuildByClient(IDbTransaction _trans,Guid _clientGuid)
        {
            m_taskDAO.ForceRebuildByClient(_trans, _clientGuid);
        }
        public void ForceRebuildByClientAndOperation(IDbTransaction _trans, Guid _clientGuid, string _operation)
        {
            m_taskDAO.ForceRebuildByClientAndOperation(_trans, _clientGuid, _operation);
        }
        public void ForceRebuildByClientAndCacheType(IDbTransaction _trans, Guid _clientGuid, CacheType _cacheType)
        {
            // An unmapped cache type becomes a null operation, which is passed on to the DAO
            // unchanged.
            m_taskDAO.ForceRebuildByClientAndOperation(_trans, _clientGuid, CacheTypeToOperation(_cacheType));
        }
        /// <summary>
        /// Maps each handled CacheType to the operation string stored on tasks. Names do not always
        /// match: CacheType.APClientSync maps to "APAccountSync", and CacheType.IronTracking to
        /// "IronTracker". Types without a case return null.
        /// </summary>
        public string CacheTypeToOperation(CacheType _cacheType)
        {
            switch(_cacheType)
            {
                case CacheType.PreBuilt :
                    return CacheConstants.PBC_OPERATION;
                case CacheType.Incremental :
                    return CacheConstants.INC_OPERATION;
                case CacheType.CloudReporting:
                    return CacheConstants.CLOUD_REPORTING_OPERATION;
                case CacheType.ElasticIndexing:
                    return CacheConstants.ELASTIC_INDEXING_OPERATION;
                case CacheType.DebrisTrackerDistance :
                    return CacheConstants.DT_DISTANCE_SYNC_OPERATION;
                case CacheType.PolicySync :
                    return CacheConstants.POLICY_SYNC_OPERATION;
                case CacheType.IndexManagement :
                    return CacheConstants.INDEX_MANAGEMENT_OPERATION;
                case CacheType.LibraryIndexing :
                    return CacheConstants.LIBRARY_INDEXING_OPERATION;
                case CacheType.ClientIndexing :
                    return CacheConstants.CLIENT_INDEXING_OPERATION;
                case CacheType.APClientSync :
                    return CacheConstants.AP_ACCOUNT_SYNC_OPERATION;
                case CacheType.APAccountVertSync :
                    return CacheConstants.AP_ACCOUNT_VERT_SYNC_OPERATION;
                case CacheType.APUsageSync :
                    return CacheConstants.AP_USAGE_SYNC_OPERATION;
                case CacheType.IronTracking :
                    return CacheConstants.IRON_TRACKER_OPERATION;
                case CacheType.InvoiceUpdate:
                    return CacheConstants.INVOICE_OPERATION;
                case CacheType.ReferenceCleaner :
                    return CacheConstants.REF_CLEANER_OPERATION;
                default :
                    return null;
            }
        }
        public static bool IsRecipientLibrary(ServerObject _recipient)
        {
            // A recipient is a library only when it is a Facility whose parent Guid is set and
            // equals the library indicator; any other object type gives false.
            if (_recipient.ObjectType == BiomeObjectTypeID.Facility && !GuidHelper.IsNullOrEmpty(_recipient.ParentGuid))
            {
                return _recipient.ParentGuid == GuidConstants.LIBRARY_ENT_INDICATOR;
            }
            return false;
        }
        public static bool IsRecipientAppStore(ServerObject _recipient)
        {
            // Same test as IsRecipientLibrary, but compared against the app-store indicator.
            if (_recipient.ObjectType == BiomeObjectTypeID.Facility && !GuidHelper.IsNullOrEmpty(_recipient.ParentGuid))
            {
                return _recipient.ParentGuid == GuidConstants.APP_STORE_ENT_INDICATOR;
            }
            return false;
        }
        
        public static bool IsRecipientAppStore(Party _party) {
            // Only a Client party can qualify; other Party types, or a client with an empty parent
            // Guid, give false.
            if (_party is Client && !GuidHelper.IsNullOrEmpty(((Client)_party).ParentObjectGuid)) {
                if (((Client)_party).ParentObjectGuid == NorreRex.Enums.GuidConstants.APP_STORE_ENT_INDICATOR)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsDebrisTracker(Client _client)
        {
            // ContainsKey is checked first, so a client without the identifier gives false instead
            // of indexing a missing key; the value must match exactly.
            return _client.Identifiers.ContainsKey("DistanceCalculation") &&
                   _client.Identifiers["DistanceCalculation"] == "Tickets";
        }

        public static bool IsPolicyClient(Client _client)
        {
            return _client.Identifiers.ContainsKey("PolicyImport") &&
                   _client.Identifiers["PolicyImport"] == "PELVATRO";
        }
        public static bool IsIronTracker(Client _client) {
            return _client.Identifiers.ContainsKey("IronTracker") &&
                   _client.Identifiers["IronTracker"] == "Pinnacle";
        }
        public static bool IsInvoiceUpdate(Client _client) {
            return _client.Identifiers.ContainsKey("InvoiceUpdate") &&
                    _client.Identifiers["InvoiceUpdate"] == "Galvofen";
        }

        /// <summary>
        /// The keyset Guid is passed as the client Guid, and the app-store and library flags are
        /// derived from the recipient object.
        /// </summary>
        public void SetupRecipientTasks(Guid _keyset, ServerObject _recipient)
        {
            SetupRecipientTasks(_keyset, _recipient.Guid, IsRecipientAppStore(_recipient), IsRecipientLibrary(_recipient));
        }
        /// <summary>
        /// Builds one task without saving it. If the dictionary already holds a task for
        /// _operation, that task's Guid is reused; otherwise a new Guid is made. The parameter
        /// named IncrementalFrequency is the frequency for whatever operation is passed, and hides
        /// the property of that name.
        /// </summary>
        private CacheTask CreateTask(Dictionary<string, CacheTask> tasks, bool _delayTask, DateTime _nonDelayedTime, Guid _keysetGuid, 
            Guid _partyGuid, int IncrementalFrequency, string _operation, CacheRecipientType type)
        {
            // Computed even when no delay is wanted. With the default 5 seconds and a call at
            // 10:00:00 UTC, a delayed task gets 10:00:05 as scheduled, start and completion time;
            // an undelayed task gets _nonDelayedTime with null start and completion.
            DateTime? currentTestStart = DateTime.UtcNow.AddSeconds(Config.GetIntegerValue("TaskDelaySeconds", 5));
            var myTask = new CacheTask
            {
                Guid = tasks.ContainsKey(_operation) ? tasks[_operation].Guid : Guid.NewGuid(),
                RecipientGuid = _partyGuid,
                KeysetGuid = _keysetGuid,
                Status = Status.Queued,
                ScheduledTime = _delayTask ? currentTestStart.Value : _nonDelayedTime,
                CompletionTime = _delayTask ? currentTestStart : default(DateTime?),
                StartTime = _delayTask ? currentTestStart : default(DateTime?),
                Frequency = IncrementalFrequency,
                Operation = _operation,
                RecipientType = type
            };
            return myTask;    
        }
        /// <summary>
        /// Tasks for operations this run no longer qualifies for are neither created nor removed.
        /// Each task is persisted on its own with a null transaction, so a failure partway leaves
        /// the earlier tasks saved.
        /// </summary>
        public void SetupRecipientTasks(Guid _clientGuid, Guid _partyGuid, bool _bIsAppstore, bool _bIsLibrary, bool _delayTask = false)
        {
            Client client = ServerObjectManager.GetObject<Client>(m_som.GetClient(_clientGuid));
            // Grouping by operation and taking the first task keeps ToDictionary from throwing
            // when the database holds several tasks for one operation.
            Dictionary<string, CacheTask> tasks = GetTasksByRecipientGuid(null, _clientGuid, _partyGuid).GroupBy(g => g.Operation).ToDictionary(s => s.Key, s => s.First());
            CacheRecipientType type = CacheRecipientType.Account;
            // The recipient is treated as the client itself when both Guids are equal; otherwise
            // it is an account, and only the incremental and PBC tasks are set up.
            if (_clientGuid == _partyGuid) { type = CacheRecipientType.Client; }

            var incrementalTask = CreateTask(tasks, _delayTask, DateTime.UtcNow, _clientGuid, _partyGuid, IncrementalFrequency, CacheConstants.INC_OPERATION, type);
            Persist(null, incrementalTask);

            // The undelayed PBC start is local midnight today converted to UTC, plus PBCStartHour
            // (default 11). On a server at UTC+2, midnight local is 22:00 UTC the day before, so
            // the task is scheduled for 09:00 UTC today.
            CacheTask pbcTask = CreateTask(tasks, _delayTask, DateTime.Today.ToUniversalTime().AddHours(Config.GetIntegerValue("PBCStartHour", 11)), _clientGuid, _partyGuid, PBCFrequency, CacheConstants.PBC_OPERATION, type);
            Persist(null, pbcTask);
            // Cloud reporting, elastic indexing and reference cleaner tasks are set up for every
            // client recipient.
            if (type == CacheRecipientType.Client) {
                CacheTask cloudReportingTask = CreateTask(tasks, _delayTask, DateTime.UtcNow, _clientGuid, _partyGuid, CloudReportingFrequency, CacheConstants.CLOUD_REPORTING_OPERATION, type);
                Persist(null, cloudReportingTask);
                CacheTask elasticIndexingTask = CreateTask(tasks, _delayTask, DateTime.UtcNow, _clientGuid, _partyGuid, ElasticIndexingFrequency, CacheConstants.ELASTIC_INDEXING_OPERATION, type);
                Persist(null, elasticIndexingTask);
                CacheTask referenceCleanerTask = CreateTask(tasks, _delayTask, DateTime.UtcNow, _clientGuid, _partyGuid, ReferenceCleanerFrequency, CacheConstants.REF_CLEANER_OPERATION, type);
                Persist(null, referenceCleanerTask);
                //special client related task, currently only used for identified clients
                if (IsDebrisTracker(client))
                {
                    CacheTask dtDistanceTask = CreateTask(tasks, _delayTask, DateTime.UtcNow, _clientGuid, _partyGuid, DebrisTrackerDistanceFrequency, CacheConstants.DT_DISTANCE_SYNC_OPERATION, type);
                    Persist(null, dtDistanceTask);
                }
                // Iron tracker, invoice update and policy sync tasks each depend on a client
                // identifier holding one exact value, checked by the helpers above.
                if (IsIronTracker(client)) {
                    CacheTask ironTrackerTask = CreateTask(tasks, _delayTask, DateTime.UtcNow, _clientGuid, _partyGuid, IronTrackerFrequency, CacheConstants.IRON_TRACKER_OPERATION, type);
                    Persist(null, ironTrackerTask);
                }
                if (IsInvoiceUpdate(client)) {
                    CacheTask invoiceUpdateTask = CreateTask(tasks, _delayTask, DateTime.UtcNow, _clientGuid, _partyGuid, InvoiceUpdateFrequency, CacheConstants.INVOICE_OPERATION, type);
                    Persist(null, invoiceUpdateTask);
                }
                if (IsPolicyClient(client))
                {
                    CacheTask policySyncTask = CreateTask(tasks, _delayTask, DateTime.UtcNow, _clientGuid, _partyGuid, PolicySyncFrequency, CacheConstants.POLICY_SYNC_OPERATION, type);
                    Persist(null, policySyncTask);
                }
                // The library and app-store flags come from the caller, not from the client loaded
                // above.
                if (_bIsLibrary)
                {
                    CacheTask libraryIndexTask = CreateTask(tasks, _delayTask, DateTime.UtcNow, _clientGuid, _partyGuid, LibraryIndexingFrequency, CacheConstants.LIBRARY_INDEXING_OPERATION, type);
                    Persist(null, libraryIndexTask);
                }
                if (_bIsAppstore)
                {
                    // An app-store client gets three tasks: client indexing, account vert sync and
                    // usage sync.
                    CacheTask clientIndexTask = CreateTask(tasks, _delayTask, DateTime.UtcNow, _clientGuid, _partyGuid, ClientIndexingFrequency, CacheConstants.CLIENT_INDEXING_OPERATION, type);
                    Persist(null, clientIndexTask);
                    CacheTask apAccountVertSyncTask = CreateTask(tasks, _delayTask, DateTime.UtcNow, _clientGuid, _partyGuid, APAccountVertSyncFrequency, CacheConstants.AP_ACCOUNT_VERT_SYNC_OPERATION, type);
                    Persist(null, apAccountVertSyncTask);
                    CacheTask apUsageSyncTask = CreateTask(tasks, _delayTask, DateTime.UtcNow, _clientGuid, _partyGuid, APUsageSyncFrequency, CacheConstants.AP_USAGE_SYNC_OPERATION, type);
                    Persist(null, apUsageSyncTask);
                }
            }
        }
    }
}
