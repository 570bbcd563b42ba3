/*
 * Turns incoming queue payloads into workflow rows, decides which configured workflow types apply
 * to them, and steps each typed row through its ordered question types until it is archived. A
 * primer row is built by GenerateEvaluateForWorkflow or the child variants and persisted with the
 * Director process and no workflow type passed in. ProcessWorkflow later routes such a row to
 * EvaluatePrimer, which either evaluates every active workflow type of the client and archives the
 * primer, or retags the primer as one of the built-in auto types. Typed rows go through
 * EvaluateWorkflow, which archives finished rows, retries stalled or on-hold rows once their
 * status expires, or hands them to DirectWorkflow to advance one step. Client records, their
 * server objects and per-client document types are kept in instance dictionaries that are reused
 * across calls.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.Objects.InputMethods.Workflow;
using NorreRex.ServerData.Controllers;
using NorreRex.ServerData.DAOs;
using NorreRex.ServerData.Managers;
using NorreRex.ServerData.Objects;
using NorreRex.ServerData.Providers;
using NorreRex.ServerMedia.Managers;
#endregion Usings

namespace NorreRex.ServerSession.Managers
{
	/// <summary>
	/// Creates, evaluates and directs workflows
	/// </summary>
	public class WorkflowManager : AbstractManager
	{
		#region Private Members

		/// <summary>
		/// Every persist, work fetch, status update and archive of a workflow row in this class
		/// goes through this DAO.
		/// </summary>
		private WorkflowDAO                  m_workflowDAO;
		private AbstractConnectionManager    m_connectionManager;
		private ServerObjectManager          m_serverObjectManager;
		private BlobManager                  m_blobManager;

		// Performance Caches
		private BiomeDictionary<Client>    m_cachedClients;
		/// <summary>
		/// Keyed by client guid and written together with m_cachedClients in GetCachedClient.
		/// GetParentGuidForWorkflow reads only this cache, so it sees a grandparent only after that
		/// client has been fetched at least once.
		/// </summary>
		private BiomeDictionary<ServerObject> m_cachedClientServerObjects;
		/// <summary>
		/// Document types per root party guid. The cache is handed to
		/// CachedServerClientDataProvider for condition evaluation, and VerifyBONCache drops a
		/// client's whole entry when a changed document type passes through.
		/// </summary>
		private Dictionary<Guid, BiomeDictionary<IDocumentType>> m_clientBONCache;
		
		#endregion Private Members

		#region Public Members

		/// <summary>
		/// Both lifespans are in minutes and are added to the current UTC time in UpdateStatus to
		/// give the workflow and step expiration times.
		/// </summary>
		public readonly TimeSpan WORKFLOW_STATUS_LIFESPAN;
		public readonly TimeSpan WORKFLOW_STEP_STATUS_LIFESPAN;

		/// <summary>
		/// EvaluateWorkflow compares with "greater than", so with the default 25 a stalled row at
		/// ErrorRetries 25 is still retried (the count becomes 26), and the next stalled check at
		/// 26 marks it dead.
		/// </summary>
		private readonly int MAX_RETRIES;

		/// <summary>
		/// When true, EvaluatePrimer archives primers whose message object is a SystemUserPosition
		/// without evaluating any workflow type.
		/// </summary>
		public bool DiscardUnwantedObjects { get; set; }

		#endregion Public Members

		#region Constructor

		/// <summary>
		/// Accepts DB config properties
		/// </summary>
		/// <param name="_dbConfig"></param>
		/// <param name="_insertOnly"></param>
		public WorkflowManager(DatabaseConfig _dbConfig, bool _insertOnly = false) : base(_dbConfig)
		{
			// TimeSpan(hours, minutes, seconds), so the configured value is read as minutes; the
			// default 5 gives 00:05:00.
			WORKFLOW_STATUS_LIFESPAN = new TimeSpan(0, Config.GetIntegerValue("WorkflowStatusLifeSpan", 5), 0);
			WORKFLOW_STEP_STATUS_LIFESPAN = new TimeSpan(0, Config.GetIntegerValue("WorkflowStepStatusLifeSpan", 5), 0);

			DiscardUnwantedObjects = Config.GetBoolean("DiscardUnwantedObjects");

			MAX_RETRIES = Config.GetIntegerValue("MaxWorkflowRetries", 25);

			// The connection manager has to be created first because the DAO is constructed with
			// it.
			m_connectionManager   = DBFactory.GetConnectionManager((DataLayerTypes)_dbConfig.DBType);
			m_workflowDAO         = new WorkflowDAO(m_connectionManager, _dbConfig);
			m_workflowDAO.InsertOnly = _insertOnly;
			m_serverObjectManager = new ServerObjectManager(_dbConfig, true);
			m_blobManager         = new BlobManager(_dbConfig);

			m_cachedClients = new BiomeDictionary<Client>();
			m_cachedClientServerObjects = new BiomeDictionary<ServerObject>();
			m_clientBONCache = new Dictionary<Guid, BiomeDictionary<IDocumentType>>();
		}

        #endregion Constructor

        #region Workflow CRUD

        /// <summary>
        /// Builds a root primer from explicit keyset, user, party, session and device values and
        /// stores it at once. An empty user guid falls back to the server user and an empty device
        /// id to the server device id inside CreateNewWorkflow.
        /// </summary>
        public void GenerateEvaluateForWorkflow(Guid _keysetGuid, Guid _userGuid, Guid _partyGuid, Guid _sessionGuid, string _deviceId, IQueueSerializable _payload)
        {
            Workflow primerWF = CreateNewWorkflow(null, _payload, _keysetGuid, _userGuid, _partyGuid, null, _sessionGuid, _deviceId);
            Persist(primerWF);
        }

        /// <summary>
        /// Creates and stores a child primer that inherits blank identity fields from the parent.
        /// The parent's ChildCount is incremented only in memory and is not persisted here, so the
        /// caller must store the parent for later children to get distinct hierarchical numbers.
        /// </summary>
        public void GenerateChildEvaluateForWorkflow(ref Workflow _parent, IQueueSerializable _payload, Guid? _overrideOrderId = null)
        {
            Persist(BuildChildWorkflowPrimer(ref _parent, _payload, _overrideOrderId));
        }

        /// <summary>
        /// Returns the child primer unsaved; it gets no workflow type, and the payload becomes its
        /// primer object.
        /// </summary>
        public Workflow BuildChildWorkflowPrimer(ref Workflow _parent, IQueueSerializable _payload, Guid? _overrideOrderId = null)
        {
            var primerWF = CreateNewWorkflow(_parent, null, _payload, _overrideOrderId);
            TraceFileHelper.Info("Creating Workflow for object {0}", primerWF.ExternalIdentifier);
            return primerWF;
        }

        /// <summary>
        /// Clears the step pointer so that the next DirectWorkflow call picks the first question
        /// again. NoResponseRecorded in both statuses is one of the combinations
        /// IsWorkflowReadyForIncrement accepts for a typed row. Nothing is persisted here.
        /// </summary>
        public void ResetWorkflow(Workflow _workflow)
        {
            _workflow.CurrentQuestionTypeGuid = null;
            _workflow.Status                  = Status.NoResponseRecorded;
            _workflow.CurrentQuestionStatus   = Status.NoResponseRecorded;
            _workflow.CurrentStepName         = null;
        }

        #endregion Workflow CRUD

        #region Objects Methods

        /// <summary>
        /// Fills derived and inherited fields. Precedence is: values already on the workflow, then
        /// the parent's values, then the MessagePayload primer's values, because each step writes
        /// only into fields still blank. The primer is assigned first because the identifier
        /// setters below read it; a null primer keeps whatever primer object the workflow already
        /// has.
        /// </summary>
        private void PopulateWorkflow(Workflow _workflow, Workflow _workflowParent, IQueueSerializable _primer, Guid? _overrideOrderId = null)
        {
            _workflow.LastModifiedDateTime = DateTime.UtcNow;

            if (_primer != null)
                _workflow.WorkflowPrimerObject = _primer;

            // Specify workflow-specific external identifier
            SetExternalIdentifier(_workflow);

            // A non-empty override wins. Otherwise SetOrderIdentifier runs, and it only writes
            // when the current order identifier is still empty.
            if (!GuidHelper.IsNullOrEmpty(_overrideOrderId))
            {
                _workflow.OrderIdentifier = _overrideOrderId;
            }
            else
            {
                SetOrderIdentifier(_workflow);
            }

            // An existing hierarchical id is never replaced. A root with ID 42 gets "/42/"; a
            // child of a parent with "/42/" and ChildCount 2 gets "/42/3/", and the parent's count
            // becomes 3.
            if (string.IsNullOrEmpty(_workflow.HierarchicalOrderIdentifier))
            {
                if (_workflowParent != null)
                {
                    SetNextChildHierarchicalId(_workflow, _workflowParent);
                }
                else
                {
                    _workflow.HierarchicalOrderIdentifier = $"/{_workflow.ID}/";
                }
            }

            // Have parent settings override the primer
            if (_workflowParent != null)
            {
                // Each inherited field is copied only when the child's own value is Guid.Empty or
                // an empty string.
                if (_workflow.SessionGuid == Guid.Empty)
                {
                    _workflow.SessionGuid = _workflowParent.SessionGuid;
                }

                if (_workflow.RootPartyGuid == Guid.Empty)
                {
                    _workflow.RootPartyGuid = _workflowParent.RootPartyGuid;
                }

                if (_workflow.PartyGuid == Guid.Empty)
                {
                    _workflow.PartyGuid = _workflowParent.PartyGuid;
                }

                if (String.IsNullOrEmpty(_workflow.CreatedByDeviceId))
                {
                    _workflow.CreatedByDeviceId = _workflowParent.CreatedByDeviceId;
                }

                if (String.IsNullOrEmpty(_workflow.LastModifiedByDeviceId))
                {
                    _workflow.LastModifiedByDeviceId = _workflowParent.LastModifiedByDeviceId;
                }

                if (_workflow.CreatedBySystemUserGuid == Guid.Empty)
                {
                    _workflow.CreatedBySystemUserGuid = _workflowParent.CreatedBySystemUserGuid;
                }

                if (_workflow.LastModifiedBySystemUserGuid == Guid.Empty)
                {
                    _workflow.LastModifiedBySystemUserGuid = _workflowParent.LastModifiedBySystemUserGuid;
                }

                if (_workflow.ParentObjectGuid == Guid.Empty)
                {
                    _workflow.ParentObjectGuid = _workflowParent.Guid;
                }
            }

            // These values aren't set in the workflow context, so fill them in from the primer if they're available/needed
            if (_workflow.WorkflowPrimerObject is MessagePayload)
            {
                // The MessagePayload fallback maps ClientGuid to the root party, and
                // SystemUserGuid and DeviceID to both the created-by and last-modified fields.
                if (_workflow.RootPartyGuid == Guid.Empty)
                {
                    _workflow.RootPartyGuid = ((MessagePayload)_workflow.WorkflowPrimerObject).ClientGuid;
                }

                if (_workflow.PartyGuid == Guid.Empty)
                {
                    _workflow.PartyGuid = ((MessagePayload)_workflow.WorkflowPrimerObject).PartyGuid;
                }

                if (_workflow.CreatedBySystemUserGuid == Guid.Empty)
                {
                    _workflow.CreatedBySystemUserGuid = ((MessagePayload)_workflow.WorkflowPrimerObject).SystemUserGuid;
                }

                if (_workflow.LastModifiedBySystemUserGuid == Guid.Empty)
                {
                    _workflow.LastModifiedBySystemUserGuid = ((MessagePayload)_workflow.WorkflowPrimerObject).SystemUserGuid;
                }

                if (_workflow.SessionGuid == Guid.Empty)
                {
                    _workflow.SessionGuid = ((MessagePayload)_workflow.WorkflowPrimerObject).SessionGuid;
                }

                if (String.IsNullOrEmpty(_workflow.CreatedByDeviceId))
                {
                    _workflow.CreatedByDeviceId = ((MessagePayload)_workflow.WorkflowPrimerObject).DeviceID;
                }

                if (String.IsNullOrEmpty(_workflow.LastModifiedByDeviceId))
                {
                    _workflow.LastModifiedByDeviceId = ((MessagePayload)_workflow.WorkflowPrimerObject).DeviceID;
                }
            }
        }

        /// <summary>
        /// Derives a readable identifier from the unwrapped primer: the file path for an
        /// ArchiveFilePointer, the object guid for ArchivedObjectData, the blob guid for a
        /// ReportingMediaRequest with a pointer, the guid for any other AbstractObject, and
        /// otherwise ToString. A null primer writes null over any existing value, and a binary
        /// primer that cannot be deserialized makes UnwrapPrimerObject throw.
        /// </summary>
        private void SetExternalIdentifier(Workflow _workflow)
        {
            string result = null;

            var obj = UnwrapPrimerObject(_workflow.WorkflowPrimerObject);

            if (obj != null)
            {
                if (obj is ArchiveFilePointer)
                {
                    result = ((ArchiveFilePointer)obj).FatFilePath;
                }
                else if (obj is ArchivedObjectData)
                {
                    result = ((ArchivedObjectData)obj).Guid.ToString();
                }
                else if (obj is ReportingMediaRequest && ((ReportingMediaRequest)obj).BlobPointer != null)
                {
                    result = ((ReportingMediaRequest)obj).BlobPointer.FileBlobGuid.ToString();
                }
                else if (obj is AbstractObject)
                {
                    result = ((AbstractObject)obj).Guid.ToString();
                }
                else
                {
                    result = obj.ToString();
                }
            }

            _workflow.ExternalIdentifier = result;
        }

        /// <summary>
        /// The counter is incremented before it is used, so the first child of a parent is numbered
        /// 1.
        /// </summary>
        private void SetNextChildHierarchicalId(Workflow _child, Workflow _parent)
        {
            _parent.ChildCount++;
            _child.HierarchicalOrderIdentifier = $"{_parent.HierarchicalOrderIdentifier}{_parent.ChildCount}/";
        }

        /// <summary>
        /// Runs only while the order identifier is empty. The ForceRandomOrderId setting forces a
        /// new guid; otherwise a DBBlob uses its own Guid, and any other AbstractObject uses its
        /// LastCacheIdentifier. Any other primer leaves the identifier null. The DBBlob check comes
        /// before the AbstractObject check, so it takes precedence.
        /// </summary>
        private void SetOrderIdentifier(Workflow _workflow)
        {
            if (GuidHelper.IsNullOrEmpty(_workflow.OrderIdentifier))
            {
                Guid? orderId = null;

                var obj = UnwrapPrimerObject(_workflow.WorkflowPrimerObject);

                if (Config.GetBoolean("ForceRandomOrderId"))
                {
                    orderId = Guid.NewGuid();
                }
                else if (obj != null)
                {
                    if (obj is DBBlob)
                    {
                        orderId = ((DBBlob)obj).Guid;
                    }
                    else if (obj is AbstractObject)
                    {
                        orderId = ((AbstractObject)obj).LastCacheIdentifier;
                    }
                }

                _workflow.OrderIdentifier = orderId;
            }
        }

        /// <summary>
        /// A fresh LastCacheIdentifier also changes the value SetOrderIdentifier later takes as the
        /// order id for AbstractObject primers.
        /// </summary>
        public static void MarkAsServerModified(AbstractObject _object)
        {
            // Generate a new version cache id to make sure we pull from the database, not the cache
            _object.LastCacheIdentifier = Guid.NewGuid();
        }

        #endregion Objects Methods

        /// <summary>
        /// Writes a verbose log entry, which is enriched with session, device, IP and version from
        /// a MessagePayload primer, and then stores the row. The payload identifier or object guid
        /// is logged only when the workflow has no external identifier of its own.
        /// </summary>
        public void Persist(Workflow _workflow)
        {
            var l = _workflow.GetLog("Persisting workflow {0} {1}", _workflow.CurrentStepName, _workflow.Guid);

            if (_workflow.WorkflowPrimerObject is MessagePayload)
            {
                MessagePayload sync = _workflow.WorkflowPrimerObject as MessagePayload;

                l.SessionGuid   = sync.SessionGuid;
                l.DeviceID      = sync.DeviceID;
                l.IPAddress     = sync.IPAddress;
                l.VersionNumber = sync.VersionNumber;

                if (string.IsNullOrEmpty(_workflow.ExternalIdentifier))
                    l.ObjectIdentifier = sync.PayloadIdentifier;
            }
            else if (_workflow.WorkflowPrimerObject is AbstractObject && string.IsNullOrEmpty(_workflow.ExternalIdentifier))
            {
                l.ObjectIdentifier = ((AbstractObject)_workflow.WorkflowPrimerObject).Guid.ToString();
            }

            TraceFileHelper.Verbose(l);

            m_workflowDAO.Persist(_workflow);
        }

        public List<Guid> GetDirectorWork()
        {
            return m_workflowDAO.GetDirectorWork(null);
        }

        /// <summary>
        /// Returns null if no work was found
        /// </summary>
        /// <param name="_keysetGuid"></param>
        /// <param name="_process"></param>
        /// <param name="_currentStatus"></param>
        /// <param name="_nextStatus"></param>
        /// <returns></returns>
        public Workflow GetWork(Guid? _keysetGuid, WorkflowProcess _process, Status _currentStatus, Status _nextStatus)
        {
            // A non-null result is logged with both the requested current status and the next
            // status.
            var result = m_workflowDAO.GetWork(null, _keysetGuid, _process, _currentStatus, _nextStatus);
            if (result != null)
            {
                TraceFileHelper.Debug("Found work for process {0}, keyset {1}, status {2}. Status changed to {3} for WorkflowGuid {4}.", _process, _keysetGuid, _currentStatus, _nextStatus, result.Guid);
            }

            return result;
        }

        /// <summary>
        /// Expirations are the current time plus the configured lifespans; with the default of 5
        /// minutes, a status set at 10:00 UTC expires at 10:05 UTC. EvaluateWorkflow later compares
        /// StatusExpirationDateTime with the current time to decide on retries. UtcNow is read
        /// separately for each argument, so the values can differ by a few ticks.
        /// </summary>
        public void UpdateStatus(Guid _workflowGuid, Guid _userGuid, WorkflowProcess _process, Status _workflowStatus, Status _curStepStatus)
        {
            TraceFileHelper.Info("Updating workflow {0} status to {1} and step status {2}.", _workflowGuid, _workflowStatus, _curStepStatus);
            m_workflowDAO.UpdateStatus(null, _workflowGuid, _userGuid, _process,
                                       _workflowStatus, DateTime.UtcNow,
                                       DateTime.UtcNow + WORKFLOW_STATUS_LIFESPAN, _curStepStatus,
                                       DateTime.UtcNow, DateTime.UtcNow + WORKFLOW_STEP_STATUS_LIFESPAN);
        }


        #region BON stuff

        public Workflow GetWorkflow(Guid _guid)
        {
            return m_workflowDAO.Get(_guid);
        }

        /// <summary>
        /// Looks up the WorkflowType server object by keyset and type guid. DirectWorkflow and
        /// GetWorkflowProcessByStep both check the result for null and for Active.
        /// </summary>
        public WorkflowType GetWorkflowType(Guid _keysetGuid, Guid _typeGuid)
        {
            return ServerObjectManager.GetObject<WorkflowType>(m_serverObjectManager.GetServerObject((BiomeObjectTypeID.WorkflowType), _keysetGuid, _typeGuid));
        }

        /// <summary>
        /// Returns every workflow type stored under the given parent type, inactive ones included;
        /// CreateChildWorkflows filters on Active.
        /// </summary>
        public BiomeDictionary<WorkflowType> GetChildWorkflowTypes(Guid _keysetGuid, Guid _parentTypeGuid)
        {
            var result = new BiomeDictionary<WorkflowType>();

            foreach (var row in m_serverObjectManager.GetServerObjects(BiomeObjectTypeID.WorkflowType, _keysetGuid, _parentTypeGuid))
            {
                result.Add(ServerObjectManager.GetObject<WorkflowType>(row));
            }

            return result;
        }

        /// <summary>
        /// An unknown client logs a warning and counts as not using a custom workflow, which sends
        /// its primer down the default auto path in EvaluatePrimer.
        /// </summary>
        private bool IsClientUsingCustomWorkflow(Guid _clientGuid)
        {
            var client = GetCachedClient(_clientGuid);
            if (client != null)
            {
                return client.CustomWorkflow;
            }

            TraceFileHelper.Warning("Client {0} not found. Cannot determine custom workflow flag.", _clientGuid);
            return false;               
        }

        /// <summary>
        /// Same lookup as above, for the blob flag; IsAutoPersist treats an unknown client as not
        /// using blob custom workflows, so its blob and report objects become auto types.
        /// </summary>
        private bool IsClientUsingBlobCustomWorkflow(Guid _clientGuid)
        {
            var client = GetCachedClient(_clientGuid);
            if (client != null)
            {
                return client.BlobsCustomWorkflow;
            }

            TraceFileHelper.Warning("Client {0} not found. Cannot determine blob custom workflow flag.", _clientGuid);
            return false;               
        }

        /// <summary>
        /// Defaults to the client guid itself and switches to the cached client server object's
        /// grandparent when one is set. A null or empty grandparent keeps the client guid. In
        /// EvaluatePrimer, IsClientUsingCustomWorkflow runs first and fills the cache this method
        /// reads.
        /// </summary>
        private Guid GetParentGuidForWorkflow(Guid _clientGuid)
        {
            var result = _clientGuid;

            if (m_cachedClientServerObjects.ContainsKey(_clientGuid))
            {
                var so = m_cachedClientServerObjects[_clientGuid];
                if (so != null && so.GrandparentGuid != null && so.GrandparentGuid != Guid.Empty)
                {
                    result = (Guid) so.GrandparentGuid;
                }
            }

            return result;
        }

        /// <summary>
        /// The server object manager is queried on every call; when a client is already cached, its
        /// RowVersion is passed along with the query. A non-null result replaces both cache
        /// entries. A null result returns the previously cached client, or null if none was cached.
        /// </summary>
        private Client GetCachedClient(Guid _clientGuid)
        {
            Client result           = null;
            ServerObject clientSO   = null;

            if (m_cachedClients.ContainsKey(_clientGuid))
            {
                result = m_cachedClients[_clientGuid];
            }

            if (result == null)
            {
                // Pull the client
                clientSO = m_serverObjectManager.GetServerObject(BiomeObjectTypeID.Client, _clientGuid, _clientGuid);
            }
            else
            {
                clientSO = m_serverObjectManager.GetServerObject(BiomeObjectTypeID.Client, _clientGuid, _clientGuid, result.RowVersion);
            }

            if (clientSO != null)
            {
                result = ServerObjectManager.GetObject<Client>(clientSO);

                m_cachedClients[_clientGuid] = result;
                m_cachedClientServerObjects[_clientGuid] = clientSO;
            }

            return result;
        }

        #endregion BON stuff


        /// <summary>
        /// Archives primers that are unusable or already done, and archives discarded object types
        /// when that option is on. It then either spawns typed workflows from the client's custom
        /// workflow types or turns the primer itself into a built-in auto workflow.
        /// </summary>
        public void EvaluatePrimer(Workflow _primerWorkflow, bool _updateBytes = false)
        {
            // Stale document types are dropped before any condition is evaluated, so the
            // evaluations below reload them.
            VerifyBONCache(_primerWorkflow);

            // Rows with no root party, rows that are recorded or cancelled, and in-process rows
            // whose current step is already recorded are archived without evaluation.
            if (_primerWorkflow.RootPartyGuid         == Guid.Empty                   ||
                _primerWorkflow.Status                == Status.ResponseRecorded      ||
                _primerWorkflow.Status                == Status.OperatorCancelled     ||
                (_primerWorkflow.Status               == Status.InProcess &&
                 _primerWorkflow.CurrentQuestionStatus == Status.ResponseRecorded))
            {
                ArchiveWorkflow(_primerWorkflow.Guid);
                return;
            }

            if (DiscardUnwantedObjects && IsDiscardedObject(_primerWorkflow.WorkflowPrimerObject))
            {
                ArchiveWorkflow(_primerWorkflow.Guid);
                return;
            }

            // See whether or not the party is using a custom workflow
            if (IsClientUsingCustomWorkflow(_primerWorkflow.RootPartyGuid) && !IsAutoPersist(_primerWorkflow.WorkflowPrimerObject, _primerWorkflow.RootPartyGuid))
            {
                // Custom path: workflow types are read under the client and its parent (the
                // grandparent if cached). Every active type whose conditions hold spawns its own
                // typed workflow, so one primer can yield several workflows or none. The primer is
                // archived afterwards in every case.
                var parentGuid = GetParentGuidForWorkflow(_primerWorkflow.RootPartyGuid);
                var wfTypeSOs = m_serverObjectManager.GetServerObjects(BiomeObjectTypeID.WorkflowType, _primerWorkflow.RootPartyGuid, parentGuid);
                foreach (var serverObject in wfTypeSOs)
                {
                    if (serverObject.Active)
                    {
                        var wfType = ServerObjectManager.GetObjectFromServerObject<WorkflowType>(serverObject);

                        EvaluateWorkflowType(_primerWorkflow, wfType);
                    }
                }

                ArchiveWorkflow(_primerWorkflow.Guid);
            }
            else
            {
                // Default path: the primer row itself becomes the auto workflow and is persisted
                // in place instead of being archived. UpdateBytes is set only here;
                // EvaluateWorkflow resets it to false on later passes.
                ProcessDefaultPrimerWorkflow(_primerWorkflow);

                _primerWorkflow.UpdateBytes = _updateBytes;

                Persist(_primerWorkflow);
            }
        }

        /// <summary>
        /// Runs only if the client already has a cache entry. The workflow Description must equal
        /// the full type name of ItemType, FormType, InspectionType or WorkflowType, and the
        /// unwrapped primer must implement IDocumentType; then the client's whole entry is removed.
        /// </summary>
        private void VerifyBONCache(Workflow _wf)
        {
            // Clear off the cached document types of this client when the primer is a changed document type
            if (_wf != null && _wf.WorkflowPrimerObject != null && m_clientBONCache.ContainsKey(_wf.RootPartyGuid))
            {
                if (_wf.Description == typeof(ItemType).ToString() ||
                    _wf.Description == typeof(FormType).ToString() ||
                    _wf.Description == typeof(InspectionType).ToString() ||
                    _wf.Description == typeof(WorkflowType).ToString())
                {
                    var objects = UnwrapPrimerObject(_wf.WorkflowPrimerObject);

                    if (objects is IDocumentType)
                    {
                        m_clientBONCache.Remove(_wf.RootPartyGuid);
                    }
                }
            }
        }

        /// <summary>
        /// Unwraps one IMessagePayload level through GetMessageObject without decoding binary
        /// primers. It is true only for a SystemUserPosition.
        /// </summary>
        public bool IsDiscardedObject(IQueueSerializable _obj)
        {
            var messageObject = (object)_obj;

            if (messageObject is IMessagePayload)
            {
                messageObject = ((IMessagePayload)_obj).GetMessageObject();
            }

            return (messageObject is SystemUserPosition);
        }

        public bool IsDiscardedObject(BiomeObjectTypeID _objectTypeId)
        {
            return (_objectTypeId == BiomeObjectTypeID.SystemUserPosition);
        }

        /// <summary>
        /// WorkflowType, Client and ArchiveFilePointer objects always count as auto-persist. Blob,
        /// chunk, media and render requests count only when the client does not use blob custom
        /// workflows. Everything else, including an undecoded binary primer, returns false.
        /// </summary>
        private bool IsAutoPersist(IQueueSerializable _obj, Guid _clientGuid)
        {
            var messageObject = (object)_obj;

            if (messageObject is IMessagePayload)
            {
                messageObject = ((IMessagePayload)_obj).GetMessageObject();
            }

            if (messageObject is WorkflowType || messageObject is Client || messageObject is ArchiveFilePointer)
            {
                return true;
            }

            if (messageObject is DBBlob || messageObject is BlobChunk || messageObject is ReportingMediaRequest || messageObject is ReportRenderRequest)
            {
                if (!IsClientUsingBlobCustomWorkflow(_clientGuid))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true only when the type is active and its conditions hold. An exception thrown
        /// during condition evaluation is logged and treated as not satisfied. The message object
        /// is exposed to the conditions under the key "Primer"; if it is not an IBiomeObject, the
        /// value is null.
        /// </summary>
        public bool EvaluateWorkflowType(Workflow _parentWorkflow, WorkflowType _workflowType)
        {
            if (_workflowType.Active)
            {
                // if the primer is a Message Payload, evaluate against the message object instead
                object primer = _parentWorkflow.WorkflowPrimerObject;

                if (primer is IMessagePayload)
                {
                    primer = ((IMessagePayload)primer).GetMessageObject();
                }

                // A new provider is built for each call, but it shares m_clientBONCache, so
                // document types loaded for this client are reused by later evaluations.
                var conditionEvaluatorProvider = new CachedServerClientDataProvider(m_clientBONCache, _parentWorkflow.RootPartyGuid, m_serverObjectManager, m_blobManager);
                bool wfTypeSatisfied = false;

                try
                {
                    //If the condition is satisfied, we will direct the workflow
                    var auxiliaries = new Dictionary<string, IBiomeObject>()
                    {
                        {"Primer", primer as IBiomeObject}
                    };

                    wfTypeSatisfied = _workflowType.Conditions.IsConditionSatisfied(conditionEvaluatorProvider, auxiliaries);
                }
                catch (Exception e)
                {
                    TraceFileHelper.Exception("Failed to evaluate condition {0}", _workflowType.Conditions.ToConditionString());
                    TraceFileHelper.Exception(e);
                }

                if (wfTypeSatisfied)
                {
                    // The child inherits the parent's primer, and CreateNewWorkflow gives it the
                    // parent's hierarchical id plus the next child number.
                    var wf = CreateNewWorkflow(_parentWorkflow, _workflowType, _parentWorkflow.WorkflowPrimerObject);

                    // For an untyped parent (a primer), the child reuses the parent's id instead.
                    // A primer with "/42/" yields a typed row with "/42/" rather than "/42/1/",
                    // although the primer's ChildCount has still been incremented.
                    if (_parentWorkflow.TypeGuid == Guid.Empty)
                    {
                        wf.HierarchicalOrderIdentifier = _parentWorkflow.HierarchicalOrderIdentifier;
                    }

                    TraceFileHelper.Verbose(wf.GetLog("Workflow generated due to positive evaluation of WorkflowType {0} conditions", _workflowType.Guid));

                    // No persist happens here; the DirectWorkflow call is what stores or archives
                    // the new row.
                    DirectWorkflow(wf);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Advances a ready row by one question type. Built-in auto types and missing or inactive
        /// types are archived. A row that is not ready is re-marked as Error under the process of
        /// its current step and stored.
        /// </summary>
        public void DirectWorkflow(Workflow _workflow)
        {
            if (IsWorkflowReadyForIncrement(_workflow))
            {
                VerifyBONCache(_workflow);

                if (_workflow.TypeGuid == GuidConstants.WF_AUTO_PERSIST_BLOB_GUID || _workflow.TypeGuid == GuidConstants.WF_AUTO_PERSIST_GUID) // Special Case
                {
                    TraceFileHelper.Verbose("Work {0} {1} COMPLETE", _workflow.CurrentStepName, _workflow.Guid);
                    ArchiveWorkflow(_workflow.Guid);
                    return;
                }

                var wfType = GetWorkflowType(_workflow.RootPartyGuid, _workflow.TypeGuid);

                if (wfType != null && wfType.Active)
                {
                    //Do we need to move to the next step?
                    Guid? currQuestionTypeGuid = _workflow.CurrentQuestionTypeGuid;

                    // Steps are ordered by question number. With questions [A, B, C], no current
                    // question gives A, a current question of B gives C, and a current question of
                    // C, or one not in the list, gives null, so the row completes.
                    var questionTypes = QuestionHelper.GetAllQuestionTypesOrderedByQuestionNumber(wfType);

                    QuestionType nextQuestionType = null;

                    for (int i = 0; i < questionTypes.Count; i++)
                    {
                        if (GuidHelper.IsNullOrEmpty(currQuestionTypeGuid))
                        {
                            // Pick the first question (minimum order number, maximum priority)
                            nextQuestionType = questionTypes[i];
                            break;
                        }

                        if (currQuestionTypeGuid == questionTypes[i].Guid)
                        {
                            int next = i + 1;
                            if (next >= questionTypes.Count)
                            {
                                break;
                            }

                            nextQuestionType = questionTypes[next];

                            break;
                        }
                    }

                    //No next step, mark workflow complete
                    if (_workflow.CurrentQuestionStatus == Status.ResponseRecorded || _workflow.CurrentQuestionStatus == Status.NoResponseRecorded)
                    {
                        // Completion only updates the row in memory, then spawns any configured
                        // child types with this row as their parent, then archives the row; the
                        // completed statuses themselves are never persisted.
                        if (nextQuestionType == null)
                        {
                            TraceFileHelper.Verbose("Work {0} {1} COMPLETE", _workflow.CurrentStepName, _workflow.Guid);

                            _workflow.Status                = Status.ResponseRecorded;
                            _workflow.CurrentQuestionStatus = Status.ResponseRecorded;
                            _workflow.CurrentStepName       = null;
                            _workflow.CurrentQuestionTypeGuid = null;

                            // Create child workflows if configured
                            CreateChildWorkflows(_workflow, wfType);

                            ArchiveWorkflow(_workflow.Guid);
                        }
                        else // Move to the next step
                        {
                            // Moving to the next step stores the row under the process named by
                            // that step's input method, with the step marked as not yet answered.
                            TraceFileHelper.Verbose("Work {0} incremented to {1}, {2}", _workflow.Guid, nextQuestionType.Name, nextQuestionType.Guid);

                            _workflow.Status                  = Status.InProcess;
                            _workflow.CurrentQuestionStatus   = Status.NoResponseRecorded;
                            _workflow.CurrentStepName         = nextQuestionType.Name;
                            _workflow.CurrentQuestionTypeGuid = nextQuestionType.Guid;
                            _workflow.Process                 = GetWorkflowProcess(nextQuestionType, _workflow.WorkflowPrimerObject);

                            Persist(_workflow);
                        }
                    }
                }
                else
                {
                    TraceFileHelper.Warning("WorkflowType {0} {1} not found. Archiving {2}", _workflow.CurrentStepName, _workflow.TypeGuid, _workflow.Guid);
                    ArchiveWorkflow(_workflow.Guid);
                }
            }
            else
            {
                TraceFileHelper.Exception("Worker {0} failed to direct this row {1} {2}, Status {3}, StepStatus {4}. Row may be in an invalid state. Setting proper worker and marking as errored...",
                                          _workflow.Process,
                                          _workflow.CurrentStepName,
                                          _workflow.Guid,
                                          _workflow.Status,
                                          _workflow.CurrentQuestionStatus);

                // The process is recomputed from the current step, falling back to Director. Error
                // rows come back through EvaluateWorkflow's final branch and arrive here again,
                // because Error never satisfies IsWorkflowReadyForIncrement.
                _workflow.Process                 = GetWorkflowProcessByStep(_workflow);
                _workflow.Status                  = Status.Error;
                _workflow.CurrentQuestionStatus   = Status.Error;
                Persist(_workflow);
            }
        }

        /// <summary>
        /// A row counts as a primer when it is in the Director process and has no workflow type;
        /// every other row goes to EvaluateWorkflow.
        /// </summary>
        public void ProcessWorkflow(Workflow _workflow, bool _updateBytes = false)
        {
            // First row (the primer), and it has no WorkflowType, evaluate.
            if (_workflow.Process == WorkflowProcess.Director && _workflow.TypeGuid == Guid.Empty)
            {
                EvaluatePrimer(_workflow, _updateBytes);
            }
            else
            {
                EvaluateWorkflow(_workflow);
            }
        }

        /// <summary>
        /// Branches on Status: finished rows are archived, StartedProcess rows are retried or
        /// marked dead, OnHold rows are released after they expire, and all other statuses go to
        /// DirectWorkflow.
        /// </summary>
        public void EvaluateWorkflow(Workflow _workflow)
        {
            //Only a primer row can request CE handle it
            _workflow.UpdateBytes = false;

            if (_workflow.Status == Status.ResponseRecorded || _workflow.Status == Status.OperatorCancelled)
            {
                ArchiveWorkflow(_workflow.Guid);
            }
            else if (_workflow.Status == Status.StartedProcess) //We found something that has possibly died - retry
            {
                // Make sure we haven't exceeded our limit of the # of retries a given workflow
                // is allowed to go through
                if (_workflow.ErrorRetries > MAX_RETRIES)
                {
                    // A dead row gets its retry count reset to 0, both statuses set to Error, and
                    // its process set from its current step.
                    TraceFileHelper.Verbose(_workflow.GetLog("Marking workflow as Dead"));

                    _workflow.ErrorRetries = 0;
                    _workflow.Status = Status.Error;
                    _workflow.CurrentQuestionStatus = Status.Error;
                    _workflow.Process = GetWorkflowProcessByStep(_workflow);
                    Persist(_workflow);

                    return;
                }

                // Before expiry nothing is changed or stored. After expiry, InProcess with
                // NoResponseRecorded hands the row back to its step's process rather than to
                // DirectWorkflow, since that pair is not accepted as ready for increment.
                if (_workflow.StatusExpirationDateTime < DateTime.UtcNow)
                {
                    _workflow.Status = Status.InProcess;
                    _workflow.CurrentQuestionStatus = Status.NoResponseRecorded;
                    _workflow.Process               = GetWorkflowProcessByStep(_workflow);
                    _workflow.ErrorRetries++;

                    TraceFileHelper.Verbose("Retrying Errored work {0} {1}", _workflow.CurrentStepName, _workflow.Guid);

                    Persist(_workflow);
                }
            }
            //On hold rows are retried once their status has expired
            else if (_workflow.Status == Status.OnHold)
            {
                // Resetting both statuses to NoResponseRecorded makes the row ready for increment
                // again; the process is left unchanged.
                if (_workflow.StatusExpirationDateTime < DateTime.UtcNow)
                {
                    _workflow.Status = Status.NoResponseRecorded;
                    _workflow.CurrentQuestionStatus = Status.NoResponseRecorded;

                    TraceFileHelper.Verbose("Retrying OnHold work {0} {1}", _workflow.CurrentStepName, _workflow.Guid);

                    Persist(_workflow);
                }
            }
            else
            {
                DirectWorkflow(_workflow);
            }
        }

        /// <summary>
        /// Only typed rows can advance. Two pairs are accepted: InProcess with a recorded step, and
        /// NoResponseRecorded with a step that is either recorded or not yet answered.
        /// </summary>
        private bool IsWorkflowReadyForIncrement(Workflow _workflow)
        {
            if (_workflow.TypeGuid != Guid.Empty)
            {
                if (_workflow.Status == Status.InProcess && _workflow.CurrentQuestionStatus == Status.ResponseRecorded)
                {
                    return true;
                }
                else
                {
                    if (_workflow.Status == Status.NoResponseRecorded)
                    {
                        if (_workflow.CurrentQuestionStatus == Status.ResponseRecorded || _workflow.CurrentQuestionStatus == Status.NoResponseRecorded)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The four built-in auto types map to fixed processes. Any other typed row takes the
        /// process of its current question, if the type is active and contains that question. All
        /// remaining cases fall back to Director.
        /// </summary>
        private WorkflowProcess GetWorkflowProcessByStep(Workflow _workflow)
        {
            if (_workflow.TypeGuid == GuidConstants.WF_AUTO_PERSIST_BLOB_GUID)
            {
                return WorkflowProcess.AssemblyWorker;
            }

            if (_workflow.TypeGuid == GuidConstants.WF_AUTO_PERSIST_GUID)
            {
                return WorkflowProcess.Persist;
            }

            if (_workflow.TypeGuid == GuidConstants.WF_AUTO_REQUEST_REPORT_BLOB_GUID)
            {
                return WorkflowProcess.ReportAssemblyWorker;
            }

            if (_workflow.TypeGuid == GuidConstants.WF_AUTO_REPORT_RENDER_GUID)
            {
                return WorkflowProcess.ReportRender;
            }

            if (_workflow.TypeGuid != Guid.Empty && _workflow.CurrentQuestionTypeGuid != Guid.Empty)
            {
                var rowBon = GetWorkflowType(_workflow.RootPartyGuid, _workflow.TypeGuid);
                if (rowBon != null && rowBon.Active)
                {
                    var curQuestionTypes = rowBon.AllQuestionTypes;
                    if (curQuestionTypes.ContainsKey(_workflow.CurrentQuestionTypeGuid))
                    {
                        return GetWorkflowProcess(curQuestionTypes[_workflow.CurrentQuestionTypeGuid], _workflow.WorkflowPrimerObject);
                    }
                }
            }

            return WorkflowProcess.Director;
        }

        /// <summary>
        /// The process comes from the question's data type input method; the cast throws
        /// InvalidCastException if that input method is not an AbstractWorkflowStep.
        /// </summary>
        private WorkflowProcess GetWorkflowProcess(QuestionType _questionType, object _primer)
        {
            return ((AbstractWorkflowStep)_questionType.BiomeDataType.InputMethod).WorkflowProcess;
        }

        private void ArchiveWorkflow(Guid _workflowGuid)
        {
            m_workflowDAO.ArchiveWork(null, _workflowGuid);
        }

        /// <summary>
        /// Only active child types are evaluated, each one against the completed parent and its
        /// primer. The Where query is lazy, so Any, Count and foreach each enumerate it again.
        /// </summary>
        private void CreateChildWorkflows(Workflow _parentWorkflow, WorkflowType _parentWorkflowType)
        {
            var childWorkflowTypes = GetChildWorkflowTypes(_parentWorkflow.RootPartyGuid, _parentWorkflowType.Guid).Where(s => s.Value.Active);

            if (childWorkflowTypes.Any())
            {
                TraceFileHelper.Verbose("Evaluating {0} child WorkflowType rows.", childWorkflowTypes.Count());
            }

            foreach (var wfType in childWorkflowTypes)
            {
                EvaluateWorkflowType(_parentWorkflow, wfType.Value);
            }
        }

        /// <summary>
        /// PopulateWorkflow has to run before SetInitialWorkflowStatus, because the latter reads
        /// the RootPartyGuid and LastModifiedBySystemUserGuid that population may fill in.
        /// </summary>
        public Workflow CreateNewWorkflow(Workflow _workflowParent, WorkflowType _workflowType, IQueueSerializable _primer, Guid? _overrideOrderId = null)
        {
            Workflow wf = null;

            if (_workflowType != null)
                wf = new Workflow(_workflowType);
            else
                wf = new Workflow();

            PopulateWorkflow(wf, _workflowParent, _primer, _overrideOrderId);
            SetInitialWorkflowStatus(wf, _workflowType);
            return wf;
        }

        /// <summary>
        /// The explicit identity values are set before population, so PopulateWorkflow's
        /// fill-if-blank rules keep them. With no parent, only a MessagePayload primer can fill the
        /// remaining blanks.
        /// </summary>
        public Workflow CreateNewWorkflow(WorkflowType _workflowType, IQueueSerializable _primer, Guid _keysetGuid, Guid _userGuid, Guid _partyGuid, Guid? _parentGuid, Guid _sessionGuid, string _deviceId, Guid? _overrideOrderId = null)
        {
            Workflow wf = null;

            if (_workflowType != null)
            {
                wf = new Workflow(_workflowType);
            }
            else
            {
                wf = new Workflow();
            }

            wf.ParentObjectGuid = _parentGuid;
            wf.RootPartyGuid = _keysetGuid;
            wf.PartyGuid = _partyGuid;

            if (_userGuid == Guid.Empty)
            {
                _userGuid = GuidConstants.SERVER_USER_ID;
            }

            wf.CreatedBySystemUserGuid = _userGuid;
            wf.LastModifiedBySystemUserGuid = _userGuid;

            wf.SessionGuid = _sessionGuid;

            if (string.IsNullOrEmpty(_deviceId))
            {
                _deviceId = GuidConstants.SERVER_DEVICE_ID.ToString();
            }

            wf.CreatedByDeviceId = _deviceId;
            wf.LastModifiedByDeviceId = _deviceId;

            PopulateWorkflow(wf, null, _primer, _overrideOrderId);
            SetInitialWorkflowStatus(wf, _workflowType);

            return wf;
        }

        /// <summary>
        /// Stamps the creation and modification times, resets both statuses to NoResponseRecorded,
        /// and sets the Director process. When a type is given, a document controller with
        /// SkipDocStatus set then applies the type to the workflow; the controller is built even
        /// when no type is given.
        /// </summary>
        public void SetInitialWorkflowStatus(Workflow _workflow, WorkflowType _workflowType)
        {
            var dc = new ServerDocumentController(_workflow.RootPartyGuid, _workflow.LastModifiedBySystemUserGuid, new ServerClientDataProvider(_workflow.RootPartyGuid, m_serverObjectManager, m_blobManager));

            _workflow.CreatedDateTime       = DateTime.UtcNow;
            _workflow.LastModifiedDateTime  = DateTime.UtcNow;

            _workflow.Status                = Status.NoResponseRecorded;
            _workflow.CurrentQuestionStatus = Status.NoResponseRecorded;
            _workflow.Process               = WorkflowProcess.Director;

            dc.SkipDocStatus = true;
            if (_workflowType != null)
            {
                dc.Update(_workflow, _workflowType);
            }
        }

        /// <summary>
        /// Maps the unwrapped primer to a built-in auto type and its process: blobs and chunks,
        /// media requests and render requests each get their own type, and everything else becomes
        /// a plain persist. The call to PopulateWorkflow with a null primer keeps the existing
        /// primer object, recomputes the external identifier, and leaves an existing order or
        /// hierarchical id in place.
        /// </summary>
        public void ProcessDefaultPrimerWorkflow(Workflow _workflow)
        {
            _workflow.LastModifiedDateTime = DateTime.UtcNow;

            _workflow.Status = Status.InProcess;
            _workflow.CurrentQuestionStatus = Status.NoResponseRecorded;

            var obj = UnwrapPrimerObject(_workflow.WorkflowPrimerObject);

            // special exceptions
            if (obj is DBBlob || obj is BlobChunk)
            {
                _workflow.Process   = WorkflowProcess.AssemblyWorker;
                _workflow.TypeGuid  = GuidConstants.WF_AUTO_PERSIST_BLOB_GUID;
            }
            else if (obj is ReportingMediaRequest)
            {
                _workflow.Process   = WorkflowProcess.ReportAssemblyWorker;
                _workflow.TypeGuid  = GuidConstants.WF_AUTO_REQUEST_REPORT_BLOB_GUID;
            }
            else if (obj is ReportRenderRequest)
            {
                _workflow.Process   = WorkflowProcess.ReportRender;
                _workflow.TypeGuid  = GuidConstants.WF_AUTO_REPORT_RENDER_GUID;
            }
            else
            {
                _workflow.TypeGuid  = GuidConstants.WF_AUTO_PERSIST_GUID;
                _workflow.Process   = WorkflowProcess.Persist;
            }

            PopulateWorkflow(_workflow, null, null);
        }

        /// <summary>
        /// A binary primer is decoded first and a MessagePayload unwrapped second, so a binary
        /// payload that holds a MessagePayload is unwrapped through both levels. Only one
        /// MessagePayload level is removed, and a null primer returns null.
        /// </summary>
        public static object UnwrapPrimerObject(object _primer)
        {
            if (_primer is BinaryQueuedObject)
            {
                var queuedObject = QueuedObject.DeserializeFromBytes(((BinaryQueuedObject)_primer).Data, true);

                if (queuedObject != null)
                {
                    _primer = QueuedObject.GetObject(queuedObject);
                }
                else
                {
                    // A binary primer that does not deserialize throws instead of returning the
                    // raw bytes, and this propagates through SetExternalIdentifier,
                    // SetOrderIdentifier and ProcessDefaultPrimerWorkflow.
                    throw new Exception("Object not deserializable.");
                }
            }

            if (_primer is MessagePayload)
                _primer = ((MessagePayload)_primer).MessageObject;

            return _primer;
        }
    }
}
