/*
 * Reads and writes parties, the client, system users, user settings, saved queries, password
 * changes and report render requests through the local DataCacheManager. Many methods enter one
 * static lock before touching the cache. Monitor is reentrant, so a locked method can call another
 * locked one on the same thread, as when Persist(Party) hands a Client to Persist(Client), which
 * then calls Cache(Client). Party and client persists follow one order: stamp modified metadata
 * through MobileCoreController, persist blob pointers, store the object under its parent, then
 * raise OnObjectPersisted. The current user and party come from MobileCoreController's in-memory
 * objects or credentials, while the client is read from the fixed CachedClient key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using NorreRex.Objects;
using System.Data;
using NorreRex.Controllers;
using System.Threading;
using NorreRex.Helpers;
using NorreRex.LocalStorage.Helpers;
using NorreRex.Objects.Constants;
using NorreRex.Interfaces;
using NorreRex.Enums;
using NorreRex.LocalStorage.DAOs;
using NorreRex.LocalStorage.Managers;
using NorreRex.Security;

namespace NorreRex.Managers
{
    public class PartyManager : AbstractDesktopManager
    {
        /// <summary>
        /// Static, so one lock is shared by every PartyManager instance. Each method that takes it
        /// calls Monitor.Enter inside try and Monitor.Exit in finally, so the lock is released even
        /// when a cache call throws.
        /// </summary>
        private static readonly object m_LockObject = new object();
        #region Constructor

        /// <summary>
        /// Takes the controller and passes it straight to the base constructor; this class holds no
        /// state of its own beyond the shared static lock.
        /// </summary>
        internal PartyManager(MobileCoreController _mcc)
            : base(_mcc)
        {
        }

        #endregion

        /// <summary>
        /// Returns null when the party is null or has no parent Guid, whether that Guid is null or
        /// Guid.Empty. Otherwise it resolves the parent through GetParty, so a parent Guid equal to
        /// the current client Guid yields the cached client.
        /// </summary>
        public Party GetParentParty(Party _party)
        {
            Party parentParty = null;

            if (_party != null
                && _party.ParentPartyGuid != null
                && _party.ParentPartyGuid != Guid.Empty)
            {
                parentParty = GetParty((Guid)_party.ParentPartyGuid);
            }

            return (parentParty);
        }

        /// <summary>
        /// Returns the party the user itself belongs to, not that party's parent. Returns null for
        /// a null user or when both of the user's Guids are empty.
        /// </summary>
        public Party GetParentParty(SystemUser _systemUser)
        {
            if (_systemUser != null)
            {
                Party parentParty = null;
                // Takes PartyGuid when it is set and falls back to RootPartyGuid. The extra
                // comparison with RootPartyGuid never changes the outcome, because equal Guids
                // give the same value either way. Example: an empty PartyGuid with RootPartyGuid R
                // gives R, and a PartyGuid P gives P.
                Guid parentPartyGuid = _systemUser.PartyGuid != Guid.Empty && _systemUser.PartyGuid != _systemUser.RootPartyGuid ? _systemUser.PartyGuid : _systemUser.RootPartyGuid;

                if (parentPartyGuid != Guid.Empty)
                {
                    parentParty = GetParty(parentPartyGuid);
                }
                return (parentParty);
            }
            return null;
        }

        /// <summary>
        /// Builds the chain upward, nearest first: the user's own party, then the party named by
        /// its ParentPartyGuid, and so on. The walk stops when a party has no parent or the parent
        /// cannot be loaded. Example: a user in P, whose parent C has no parent, gives [P, C]. A
        /// null user gives an empty dictionary.
        /// </summary>
        public BiomeDictionary<Party> GetPartyLineage(SystemUser _systemUser)
        {
            BiomeDictionary<Party> lineage = new BiomeDictionary<Party>();

            Party parentParty = GetParentParty(_systemUser);

            while (parentParty != null)
            {
                lineage.Add(parentParty);
                // Switches to the Party overload, which follows ParentPartyGuid from here on
                // instead of the user's Guids.
                parentParty = GetParentParty(parentParty);
            }
            return (lineage);
        }

        /// <summary>
        /// Returns parties and clients in one dictionary. Parties are loaded first and each Client
        /// is then added to the same instance, so callers see both kinds mixed. A null client
        /// result leaves only the parties.
        /// </summary>
        public BiomeDictionary<Party> GetAllParties()
        {
            try
            {
                Monitor.Enter(m_LockObject);
                BiomeDictionary<Party> availableParties = DataCacheManager.DataObjectDAO.GetDataObjects<Party>(DataObjectGetType.Normal);
                TraceFileHelper.Verbose("Loaded all parties");

                BiomeDictionary<Client> availableClients = DataCacheManager.DataObjectDAO.GetDataObjects<Client>(DataObjectGetType.Normal);

                if (availableClients != null)
                {
                    foreach (Client parentClient in availableClients.Values)
                    {
                        availableParties.Add(parentClient);
                    }
                }
                TraceFileHelper.Verbose("Loaded and merged client");
                return (availableParties);
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        /// Walks the relationship table for the given parent and keeps only children whose stored
        /// DataObjectType is exactly Party. Because the check is equality on Type, objects recorded
        /// under any other type, a subclass such as Client included, are excluded. Children that
        /// fail to load or to convert are skipped, so the list can be shorter than the relationship
        /// count; it is empty when there are no children.
        /// </summary>
        public List<Party> GetChildParties(Guid _parentPartyGuid)
        {
            try
            {
                Monitor.Enter(m_LockObject);

                var children = DataCacheManager.DataRelationshipDAO.GetChildren(_parentPartyGuid);

                List<Party> parties = new List<Party>();

                foreach (var child in children)
                {
                    // Passes null as the first argument and the child's Guid as the second, so the
                    // lookup is made by Guid alone.
                    var childDataObject = DataCacheManager.DataObjectDAO.Get(null, child.ChildDataObjectGuid);

                    if (childDataObject != null && childDataObject.DataObjectType == typeof(Party))
                    {
                        var party = childDataObject.GetObject<Party>();

                        if (party != null)
                        {
                            parties.Add(party);
                        }
                    }
                }
                return parties;
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        /// Takes no lock, unlike GetAllParties, and writes its trace line before the load runs.
        /// </summary>
        public BiomeDictionary<SystemUser> GetAllSystemUsers()
        {
            TraceFileHelper.Verbose("Loaded all System Users");
            return DataCacheManager.DataObjectDAO.GetDataObjects<SystemUser>(DataObjectGetType.Normal);
        }

        /// <summary>
        /// Returns the DAO's query-result projection of system users instead of full SystemUser
        /// objects.
        /// </summary>
        public List<QueryResult> GetAllSystemUsersAsQueryResults()
        {
            return DataCacheManager.DataObjectDAO.GetQueryResultsSystemUser();
        }

        /// <summary>
        /// Direct cache lookup by Guid. The query methods below call it with the credentials'
        /// current user Guid and use the result without a null check.
        /// </summary>
        public SystemUser GetSystemUser(Guid _systemUserGuid)
        {
            return DataCacheManager.DataObjectDAO.Get<SystemUser>(_systemUserGuid, DataObjectGetType.Normal);
        }

        /// <summary>
        /// Same walk as GetChildParties, but keeps children whose stored type is exactly
        /// SystemUser, and runs without taking the lock.
        /// </summary>
        public List<SystemUser> GetSystemUsers(Guid _parentPartyGuid)
        {
            var children = DataCacheManager.DataRelationshipDAO.GetChildren(_parentPartyGuid);

            List<SystemUser> systemUsers = new List<SystemUser>();

            foreach (var child in children)
            {
                var childDataObject = DataCacheManager.DataObjectDAO.Get(null, child.ChildDataObjectGuid);

                if (childDataObject != null && childDataObject.DataObjectType == typeof(SystemUser))
                {
                    var systemUser = childDataObject.GetObject<SystemUser>();

                    if (systemUser != null)
                    {
                        systemUsers.Add(systemUser);
                    }
                }
            }
            return systemUsers;
        }

        /// <summary>
        /// Checks the in-memory current client Guid first. For that Guid the client comes from
        /// GetClientLite, which reads the fixed CachedClient key, instead of from a Party lookup by
        /// the Guid itself. Any other Guid is read as a Party from the cache.
        /// </summary>
        public Party GetParty(Guid _partyGuid)
        {
            if (MobileCoreController.MemoryCachedObjects.CurrentClientGuid == _partyGuid)
            {
                return GetClientLite();
            }

            return (DataCacheManager.GetDataObject<Party>(_partyGuid, DataObjectGetType.Normal));
        }

        public List<SystemUser> GetPartySystemUsers(Guid _partyGuid)
        {
            // Unlike GetSystemUsers(Guid), this reads children by parent directly and makes no
            // type check; every entry whose GetObject<SystemUser> yields null is dropped by the
            // Where filter.
            return (DataCacheManager.GetDataObjectsByParent(_partyGuid, DataObjectGetType.Normal).Select(x => x.GetObject<SystemUser>()).Where(x => x != null).ToList());
        }

        #region Client

        /// <summary>
        /// Reads the client stored under the fixed CachedClient Guid without taking the lock and
        /// returns only its name, or null when no client is cached.
        /// </summary>
        public string GetClientName()
        {
            Client retVal = DataCacheManager.GetDataObject<Client>(GuidConstants.CachedClient, DataObjectGetType.Normal);

            if (retVal != null)
            {
                return retVal.Name;
            }
            return null;
        }

        /// <summary>
        /// Defaults to loading full workflow types, questions included.
        /// </summary>
        public Client GetClientIndexedForWorkflow()
        {
            return GetClientIndexedForWorkflow(true);
        }

        /// <summary>
        /// Indexes the cached client against workflow types only, full or lite by the flag, and
        /// passes false as the second IndexClient argument. When no client is cached it returns
        /// null without touching DocTypeManager. Each call reads the client again and indexes it
        /// again.
        /// </summary>
        public Client GetClientIndexedForWorkflow(bool _bLoadQuestions)
        {
            try
            {
                Monitor.Enter(m_LockObject);

                TraceFileHelper.Verbose("getClient - Started");

                Client retVal = DataCacheManager.GetDataObject<Client>(GuidConstants.CachedClient, DataObjectGetType.Normal);

                if (retVal != null)
                {
                    DocTypeManager dm = MobileCoreController.DocTypeManager;

                    BiomeDictionary<IDocumentType> docTypeWorkflows;

                    if (_bLoadQuestions is true)
                    {
                        docTypeWorkflows = dm.GetDocTypes<WorkflowType>();
                    }
                    else
                    {
                        docTypeWorkflows = dm.GetDocTypesLite<WorkflowType>();
                    }
                    TraceFileHelper.Verbose("Loaded all WorkflowTypes");

                    // Setup the association
                    retVal.IndexClient(docTypeWorkflows, false);
                }
                TraceFileHelper.Verbose("getClient - Complete");
                return (retVal);
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        /// Full load of every document-type set, with false passed for orphans.
        /// </summary>
        public Client GetClientIndexed()
        {
            return GetClientIndexed(true, false);
        }

        /// <summary>
        /// Loads four document-type sets from DocTypeManager: item types, inspection types, form
        /// types and document-type groups. Each set is loaded in full when _bLoadQuestions is true
        /// and lite otherwise, and the cached client is then indexed against all four. _addOrphans
        /// is passed straight to IndexClient. With no cached client nothing is loaded and null is
        /// returned.
        /// </summary>
        public Client GetClientIndexed(bool _bLoadQuestions, bool _addOrphans)
        {
            try
            {
                Monitor.Enter(m_LockObject);

                TraceFileHelper.Verbose("getClient - Started");

                Client retVal = DataCacheManager.GetDataObject<Client>(GuidConstants.CachedClient, DataObjectGetType.Normal);

                if (retVal != null)
                {
                    DocTypeManager dm = MobileCoreController.DocTypeManager;

                    BiomeDictionary<IDocumentType> docTypeItemTypes;

                    if (_bLoadQuestions is true)
                    {
                        docTypeItemTypes = dm.GetDocTypes<ItemType>();
                    }
                    else
                    {
                        docTypeItemTypes = dm.GetDocTypesLite<ItemType>();
                    }
                    TraceFileHelper.Verbose("Loaded all ItemTypes");

                    BiomeDictionary<IDocumentType> docTypeInspectionTypes;

                    if (_bLoadQuestions is true)
                    {
                        docTypeInspectionTypes = dm.GetDocTypes<InspectionType>();
                    }
                    else
                    {
                        docTypeInspectionTypes = dm.GetDocTypesLite<InspectionType>();
                    }
                    TraceFileHelper.Verbose("Loaded all FormTypeGroups");

                    BiomeDictionary<IDocumentType> docTypeFormTypes;

                    if (_bLoadQuestions is true)
                    {
                        docTypeFormTypes = dm.GetDocTypes<FormType>();
                    }
                    else
                    {
                        docTypeFormTypes = dm.GetDocTypesLite<FormType>();
                    }
                    TraceFileHelper.Verbose("Loaded all FormTypes");

                    BiomeDictionary<IDocumentTypeGroup> liDocumentTypeGroupResults;

                    if (_bLoadQuestions is true)
                    {
                        liDocumentTypeGroupResults = dm.GetDocTypeGroups<DocumentTypeGroup>();
                    }
                    else
                    {
                        liDocumentTypeGroupResults = dm.GetDocTypeGroupsLite<DocumentTypeGroup>();
                    }
                    TraceFileHelper.Verbose("Loaded all DocumentGroups");

                    // Setup the association
                    retVal.IndexClient(docTypeItemTypes, docTypeInspectionTypes, docTypeFormTypes, liDocumentTypeGroupResults, _addOrphans);
                }
                TraceFileHelper.Verbose("getClient - Complete");
                return (retVal);
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        /// Reads the client under CachedClient inside the lock, with no document-type indexing. The
        /// trace records Fail or Complete depending on whether the client was found, and null is
        /// returned on a miss.
        /// </summary>
        public Client GetClientLite()
        {
            try
            {
                Monitor.Enter(m_LockObject);
                TraceFileHelper.Verbose("getClientLite - Started");

                Client retVal = DataCacheManager.GetDataObject<Client>(GuidConstants.CachedClient, DataObjectGetType.Normal);

                if (retVal == null)
                {
                    TraceFileHelper.Verbose("GetClientLite - Fail");
                }
                else
                {
                    TraceFileHelper.Verbose("GetClientLite - Complete");
                }
                return (retVal);
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }
        #endregion

        /// <summary>
        /// Collects blobs with a report MIME type from two sources: the cached client first, then
        /// the party of the in-memory current system user. Either source is skipped when it, or its
        /// BlobPointers, is null.
        /// </summary>
        public BiomeDictionary<BlobPointer> GetUserReportBlobs()
        {
            BiomeDictionary<BlobPointer> retVal = new BiomeDictionary<BlobPointer>();

            Client client = GetClientLite();
            if (client != null && client.BlobPointers != null)
            {
                foreach (BlobPointer blob in client.BlobPointers.Values)
                {
                    // We want to know if the blob is a report type?
                    if (MIMETypeHelper.IsReportMIMEType(blob.MIMEType) == true)
                    {
                        retVal.Add(blob);
                    }
                }
            }

            // Requires a current system user, because its PartyGuid is read without a null check.
            // The lookup goes through GetParty, so a PartyGuid equal to the current client Guid
            // resolves to the cached client.
            Party party = GetParty(MobileCoreController.GetInstance().MemoryCachedObjects.CurrentSystemUser.PartyGuid);

            if (party != null && party.BlobPointers != null)
            {
                foreach (BlobPointer blob in party.BlobPointers.Values)
                {
                    // We want to know if the blob is a report type?
                    if (MIMETypeHelper.IsReportMIMEType(blob.MIMEType) == true)
                    {
                        retVal.Add(blob);
                    }
                }
            }
            return (retVal);
        }

        #region Client Persist

        /// <summary>
        /// Persist the client.
        /// </summary>
        /// <param name="_client">The client to persist</param>
        public void Persist(Client _client)
        {
            try
            {
                Monitor.Enter(m_LockObject);
                // Metadata is stamped before the blobs and the cache write, so the stored copy
                // carries the new modified fields.
                MobileCoreController.SetModifiedMetaData(_client);

                // Requires a non-null BlobPointers dictionary. Each blob is persisted, with the
                // client passed alongside, before the client itself is cached.
                foreach (BlobPointer blobPointer in _client.BlobPointers.Values)
                {
                    TraceFileHelper.Debug("===========Client Blobs: {0}", blobPointer.Guid);
                    MobileCoreController.BlobManager.Persist(blobPointer, _client, null);
                }
                // Cache(Client) enters the lock again; Monitor is reentrant, so the thread already
                // holding it proceeds without blocking.
                Cache(_client);
                // Listeners are notified only after the cache write returns, so a write that
                // throws skips the notification.
                OnObjectPersisted(_client);
                TraceFileHelper.Verbose("Client Persisted.");
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        /// Persist the party.
        /// </summary>
        /// <param name="_party">the party (assumed to be already existed). [may be passed as client.]</param>
        public void Persist(Party _party)
        {
            try
            {
                Monitor.Enter(m_LockObject);

                // Clients are diverted to Persist(Client), so they are cached through
                // LocalCachingHelper rather than as a plain Party record. After the return the
                // finally block still releases this method's hold on the lock.
                if (_party is Client client)
                {
                    Persist(client);
                    return;
                }

                MobileCoreController.SetModifiedMetaData(_party);

                foreach (BlobPointer blobPointer in _party.BlobPointers.Values)
                {
                    TraceFileHelper.Debug("===========Party {1} Blobs: {0}", blobPointer.Guid, _party.Name);
                    MobileCoreController.BlobManager.Persist(blobPointer, _party, null);
                }
                // Stored under ParentPartyGuid, which is nullable and is passed as it stands for a
                // party without a parent.
                Cache(_party);
                OnObjectPersisted(_party);
                TraceFileHelper.Verbose("Party Persisted.");
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        /// Removes every query named exactly "Unnamed Query" from the logged-in user's saved
        /// queries, stamping and announcing each removal, then persists the user once. The loop
        /// searches again after each removal and stops when FirstOrDefault finds none, so three
        /// such queries make three passes. The user from GetSystemUser is used without a null
        /// check, so it must exist in the cache.
        /// </summary>
        public void DeleteUnnamedQueries()
        {
            try
            {
                Monitor.Enter(m_LockObject);
                MobileCoreController mcc = MobileCoreController.GetInstance();
                Guid systemUserGuid = mcc.ValidationInfo.Credentials.CurrentUserGuid;
                SystemUser currentUser = GetSystemUser(systemUserGuid);

                Objects.Query query;
                while ((query = currentUser.UserQueries.Values.FirstOrDefault(q => q.Name == "Unnamed Query")) is not null)
                {
                    if (query.Name.Equals("Unnamed Query"))
                    {
                        mcc.SetModifiedMetaData(query);
                        currentUser.UserQueries.Remove(query.Guid);
                        OnObjectPersisted(query);
                        TraceFileHelper.Verbose(string.Format("Removed Unnamed Query {0}.", query.Guid));
                    }
                }
                // Persist(SystemUser) re-enters the lock held here, stamps the user and caches it,
                // so all the removals reach storage in a single write.
                Persist(currentUser);
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        /// Persist(Party) calls this after stamping metadata and persisting blobs; this method does
        /// neither, and only stores the record under its optional parent Guid.
        /// </summary>
        internal void Cache(Party _party)
        {
            try
            {
                Monitor.Enter(m_LockObject);
                DataCacheManager.Persist(BiomeObjectTypeID.Party, _party, _party.ParentPartyGuid);
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        /// Clients are stored through LocalCachingHelper rather than a direct
        /// DataCacheManager.Persist call with a type id.
        /// </summary>
        internal void Cache(Client _client)
        {
            try
            {
                Monitor.Enter(m_LockObject);
                LocalCachingHelper.Persist(DataCacheManager, _client);
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        /// Document-type groups take the same LocalCachingHelper path as the client.
        /// </summary>
        internal void Cache(IDocumentTypeGroup _documentTypeGroup)
        {
            try
            {
                Monitor.Enter(m_LockObject);
                LocalCachingHelper.Persist(DataCacheManager, _documentTypeGroup);
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }


        /// <summary>
        /// Persist the system user.
        /// </summary>
        /// <param name="_systemUser">The system user.</param>
        public void Persist(SystemUser _systemUser)
        {
            try
            {
                Monitor.Enter(m_LockObject);
                MobileCoreController.SetModifiedMetaData(_systemUser);

                Cache(_systemUser);
                OnObjectPersisted(_systemUser);
                TraceFileHelper.Verbose("System User Persisted.");
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        /// Differs from Persist(SystemUser) in two ways: it skips SetModifiedMetaData, so the
        /// user's existing modified fields are written as they are, and it passes two extra
        /// arguments to DataCacheManager.Persist.
        /// </summary>
        public void PersistLocal(SystemUser _systemUser)
        {
            try
            {
                Monitor.Enter(m_LockObject);
                DataCacheManager.Persist(BiomeObjectTypeID.SystemUser, _systemUser, _systemUser.PartyGuid, null, true);
                OnObjectPersisted(_systemUser);
                TraceFileHelper.Verbose("System User Persisted.");
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        /// Public, unlike the other Cache overloads. Writes the user under its PartyGuid without
        /// stamping metadata or raising OnObjectPersisted.
        /// </summary>
        public void Cache(SystemUser _systemUser)
        {
            try
            {
                Monitor.Enter(m_LockObject);
                DataCacheManager.Persist(BiomeObjectTypeID.SystemUser, _systemUser, _systemUser.PartyGuid);
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        /// Persist the cached user setting.
        /// </summary>
        /// <param name="_cachedUserSettings">The cached user setting.</param>
        public void Persist(CachedUserSettings _cachedUserSettings)
        {
            try
            {
                Monitor.Enter(m_LockObject);
                Cache(_cachedUserSettings);
                TraceFileHelper.Verbose("Cached User Setting persisted.");
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        /// Settings are written under the single GuidConstants.CachedUserSettings key, the same key
        /// that GetCachedUserSettings reads back.
        /// </summary>
        internal void Cache(CachedUserSettings _cachedUserSettings)
        {
            try
            {
                Monitor.Enter(m_LockObject);
                CachingHelper.Cache(DataCacheManager, _cachedUserSettings, GuidConstants.CachedUserSettings);
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        public CachedUserSettings GetCachedUserSettings()
        {
            try
            {
                Monitor.Enter(m_LockObject);
                TraceFileHelper.Verbose("Getting Cached User Settings - Beginning");
                // Returns whatever the cache holds under the fixed settings key, or null when
                // nothing is stored.
                CachedUserSettings retVal = DataCacheManager.GetDataObject<CachedUserSettings>(GuidConstants.CachedUserSettings, DataObjectGetType.Normal);
                TraceFileHelper.Verbose("Getting Cached User Settings - Complete");
                return (retVal);
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }


        /// <summary>
        /// Checks for a cached client by asking the DAO for the row id stored under CachedClient,
        /// without loading the client itself.
        /// </summary>
        public bool IsClientModelAvailable
        {
            get
            {
                try
                {
                    Monitor.Enter(m_LockObject);
                        int id = DataCacheManager.DataObjectDAO.GetID(GuidConstants.CachedClient);

                        // An id of 0 is taken to mean no client row exists; any other id counts as
                        // present.
                        if (id == 0)
                        {
                            return false;
                        }

                    return (true);
                }
                finally
                {
                    Monitor.Exit(m_LockObject);
                }
            }
        }

        #endregion

        #region Password

        /// <summary>
        /// Changes the logged-in user's own password. With no current system user it throws instead
        /// of queueing. The Guid overload enters the lock again on the same thread.
        /// </summary>
        public void EnqueuePasswordChange(string _newPassword)
        {
            try
            {
                Monitor.Enter(m_LockObject);
                var systemUser = MobileCoreController.MemoryCachedObjects.CurrentSystemUser;
                if (systemUser is not null)
                {
                    EnqueuePasswordChange(systemUser.Guid, _newPassword);
                }
                else
                {
                    throw new Exception("MobileCoreController not instantiated or logged in.");
                }
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        #endregion


        #region -- QUERIES --

        /// <summary>
        /// Persist the system user password to cache and queue
        /// </summary>
        /// <param name="_systemUserGuid">The system user</param>
        /// <param name="_newPassword"></param>
        public void EnqueuePasswordChange(Guid _systemUserGuid, string _newPassword)
        {
            try
            {
                Monitor.Enter(m_LockObject);
                if (MobileCoreController.ValidationInfo.Demo == false)
                {
                    SystemUserPassword systemUserPassword = new SystemUserPassword();
                    systemUserPassword.Active = true;
                    systemUserPassword.CreatedByDeviceId = DeviceHelper.GetDeviceID();
                    systemUserPassword.CreatedBySystemUserGuid = MobileCoreController.MemoryCachedObjects.CurrentSystemUser.Guid;
                    systemUserPassword.CreatedDateTime = DateTime.UtcNow;
                    systemUserPassword.LastModifiedByDeviceId = DeviceHelper.GetDeviceID();
                    systemUserPassword.LastModifiedBySystemUserGuid = MobileCoreController.MemoryCachedObjects.CurrentSystemUser.Guid;
                    // Copies the creation time instead of calling UtcNow a second time, so the
                    // created and modified timestamps match exactly.
                    systemUserPassword.LastModifiedDateTime = systemUserPassword.CreatedDateTime;
                    systemUserPassword.SystemUserGuid = _systemUserGuid;
                    // The record carries the SHA1Hash result of the new password, not the password
                    // string itself.
                    systemUserPassword.Password = SHA1Hash.GetSHA1Hash(_newPassword);

                    PersistanceQueueManager.Instance.PersistToArchive(systemUserPassword.GetQueuedObject());
                }
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }
        #endregion

        #region SavedSearches

        /// <summary>
        /// Saves a query to the logged-in user and, when the current party is the client, to the
        /// client as well. Order matters: first the entry under the query's own Guid is removed,
        /// then any query whose ParentQueryGuid points at it, then every query with the same name.
        /// Only an active query is added back, so saving an inactive one deletes it. Example: with
        /// A named Open and B whose parent is G, saving an active G named Open removes B and A and
        /// leaves G.
        /// </summary>
        public void Persist(NorreRex.Objects.Query _query)
        {
            try
            {
                Monitor.Enter(m_LockObject);
                var mccInstance = MobileCoreController.GetInstance();
                mccInstance.SetModifiedMetaData(_query, false);
                Guid currentUserGuid = mccInstance.ValidationInfo.Credentials.CurrentUserGuid;
                SystemUser userSystemUser = GetSystemUser(currentUserGuid);

                //We had an existing duplicate that does not have a parent (2.1.17 bug), remove that so new one is created with duplicate info
                if (userSystemUser.UserQueries.ContainsKey(_query.Guid))
                {
                    userSystemUser.UserQueries.Remove(_query.Guid);
                }
                //Look for existing user query to related to one being persisted
                var relatedUserQuery = userSystemUser.UserQueries.Values.SingleOrDefault(q => (q.ParentQueryGuid is not null && q.ParentQueryGuid.Value == _query.Guid) || q.Guid == _query.Guid);
                if (relatedUserQuery is not null)
                {
                    //It exists already, so remove so its appended at the end
                    userSystemUser.UserQueries.Remove(relatedUserQuery.Guid);
                }

                // Name-based removal over the remaining queries, so a query replaces any
                // same-named one even when their Guids differ.
                RemoveDuplicate(userSystemUser.UserQueries, _query);

                //Only add if active filter is active
                if (_query.Active is true)
                {
                    userSystemUser.UserQueries.Add(_query);
                }
                // The user is written before the client copy is touched, so if the client step
                // throws, the user side is already stored.
                Persist(userSystemUser);

                Party parentParty = mccInstance.MemoryCachedObjects.CurrentParty;
                // Client-level copies are kept only when the current party is the client. The cast
                // below then requires CurrentParty to be an actual Client instance.
                if (parentParty.Guid == mccInstance.MemoryCachedObjects.CurrentClientGuid)
                {
                    RemoveDuplicate(parentParty.UserQueries, _query);

                    //Only add if active filter is active
                    if (_query.Active is true)
                    {
                        parentParty.UserQueries.Add(_query);
                    }
                    Persist((Client)parentParty);
                }
                // Listeners are notified once, after both the user write and the client write.
                OnObjectPersisted(_query);
                TraceFileHelper.Verbose("User Query persisted.");
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        /// SavedSearch to a party but, not to a systemUser
        /// </summary>
        /// <param name="_query">The Query to be Saved</param>
        public void PersistQuery(NorreRex.Objects.Query _query)
        {
            try
            {
                Monitor.Enter(m_LockObject);
                MobileCoreController mccInstance = MobileCoreController.GetInstance();
                mccInstance.SetModifiedMetaData(_query, false);
                Party parentParty = mccInstance.MemoryCachedObjects.CurrentParty;
                if (parentParty.Guid == mccInstance.MemoryCachedObjects.CurrentClientGuid)
                {
                    RemoveDuplicate(parentParty.UserQueries, _query);

                    //Only add if active filter is active
                    if (_query.Active is true)
                    {
                        parentParty.UserQueries.Add(_query);
                    }
                    Persist((Client)parentParty);
                }
                OnObjectPersisted(_query);
                TraceFileHelper.Verbose("User Query persisted.");
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        /// Remove queries with same name and different guid
        /// </summary>
        /// <param name="_queries"></param>
        /// <param name="_query"></param>
        public void RemoveDuplicate(BiomeDictionary<NorreRex.Objects.Query> _queries, NorreRex.Objects.Query _query)
        {
            // Removes every entry whose Name equals the query's Name, whatever its Guid, an entry
            // under the query's own Guid included. The matches are copied to a list first, so the
            // dictionary is not changed while it is being enumerated. The == comparison is ordinal
            // and case-sensitive, so names that differ only in case both stay.
            foreach (var item in _queries.Values.Where(q => q.Name == _query.Name).ToList())
            {
                _queries.Remove(item);
            }
        }


        #region Queries

        /// <summary>
        /// Cache the indicated query.
        /// </summary>
        /// <param name="_query">The query.</param>
        internal void Cache(NorreRex.Objects.Query _query)
        {
            try
            {
                Monitor.Enter(m_LockObject);
                // Stores a standalone query through CachingHelper with no fixed key, unlike the
                // settings overload.
                CachingHelper.Cache(DataCacheManager, _query);
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        /// Looks up the query by Guid in the credentials' user's saved queries and returns null on
        /// a miss. That user must be in the cache, because it is used without a null check.
        /// </summary>
        public NorreRex.Objects.Query GetQuery(Guid _queryGuid)
        {
            Guid currentUserGuid = MobileCoreController.GetInstance().ValidationInfo.Credentials.CurrentUserGuid;
            SystemUser userSystemUser = GetSystemUser(currentUserGuid);

            if (userSystemUser.UserQueries.ContainsKey(_queryGuid))
            {
                return userSystemUser.UserQueries[_queryGuid];
            }
            return null;
        }
        public BiomeDictionary<NorreRex.Objects.Query> GetQueries()
        {
            Guid currentUserGuid = MobileCoreController.GetInstance().ValidationInfo.Credentials.CurrentUserGuid;
            SystemUser userSystemUser = GetSystemUser(currentUserGuid);
            // Returns the UserQueries of the user object loaded by this call. Changes made to it
            // are stored only when a Persist overload writes the user.
            return userSystemUser.UserQueries;
        }

        /// <summary>
        /// Cache
        /// </summary>
        /// <param name="_recentList"></param>
        /// <param name="_recentValues"></param>
        public void Cache<T>(string _recentList, BiomeQueue<T> _recentValues)
        {
        }
        #endregion

        #endregion

        #region -- RenderRequests --

        public void Persist(ReportRenderRequest _request)
        {
            // Takes no lock. IncompleteRequest is passed as the second SetModifiedMetaData
            // argument, and the request is stored under its ParentObjectGuid.
            MobileCoreController.SetModifiedMetaData(_request, _request.IncompleteRequest);

            // Persist the render request to local storage.
            DataCacheManager.Persist(BiomeObjectTypeID.ReportRenderRequest,_request, _request.ParentObjectGuid);
        }

        /// <summary>
        /// Keeps render requests that are active and were created by the current system user, and,
        /// when a filter is given, whose ReportName matches it. In demo mode only requests created
        /// on this device are kept. The filter is a regular expression matched anywhere in the
        /// name, so "Daily" matches "Weekly Daily Summary", and an invalid pattern throws when the
        /// Regex is built.
        /// </summary>
        public List<ReportRenderRequest> GetUserRenderRequests(string _filterString = null)
        {
            var objects = MobileCoreController.DataCacheManager.GetDataObjects(typeof(ReportRenderRequest), DataObjectGetType.Normal);

            // Retrieve the current user.
            SystemUser currentUser = MobileCoreController.MemoryCachedObjects.CurrentSystemUser;

            List<ReportRenderRequest> retVal = new List<ReportRenderRequest>();
            string deviceId = DeviceHelper.GetDeviceID();

            Regex compiledRegExFilter = null;
            if (_filterString != null)
            {
                compiledRegExFilter = new Regex(_filterString);
            }

            // Keep the active requests created by the current user.
            foreach (ReportRenderRequest rrr in objects.Select(x => x.GetObject<ReportRenderRequest>()))
            {
                // Null results from GetObject are skipped first. A current system user is
                // required, because its Guid is compared here without a null check.
                if (rrr != null && rrr.Active && rrr.CreatedBySystemUserGuid == currentUser.Guid)
                {
                    if (compiledRegExFilter is null || compiledRegExFilter.IsMatch(rrr.ReportName))
                    {
                        // Outside demo mode the device check is skipped, so the same user's
                        // requests from every device are returned.
                        if (MobileCoreController.DataCacheManager.DemoMode == false || rrr.CreatedByDeviceId == deviceId)
                        {
                            retVal.Add(rrr);
                        }
                    }
                }
            }
            return retVal;
        }
        #endregion


        /// <summary>
        /// Finds system users by bon identifier, searching only the SystemUser type and passing
        /// _maxRows to the data layer as the row cap. Each row's object is added to the result
        /// without a null check.
        /// </summary>
        public BiomeDictionary<SystemUser> GetSystemUsers(string _bonId, int _maxRows)
        {
            try
            {
                Monitor.Enter(m_LockObject);

                BiomeDictionary<SystemUser> liSystemUsers = new BiomeDictionary<SystemUser>();

                LocalStorage.Managers.DataCacheManager dcm = DataCacheManager;

                var liTypes = new List<Type> { typeof(SystemUser) };

                foreach (DataObject dataObject in dcm.GetDataObjectsByBonIdentifier(liTypes, _bonId, DataObjectGetType.Normal, _maxRows))
                {
                    SystemUser systemUser = dataObject.GetObject<SystemUser>();
                    liSystemUsers.Add(systemUser);
                }
                return (liSystemUsers);
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        /// Indexes the given client against item types, full or lite by the flag, and against all
        /// document-type groups, which are always loaded in full. Inspection and form types are
        /// passed as null. Unlike GetClientIndexed, it reads DataCacheManager directly, indexes the
        /// caller's client instance and takes no lock.
        /// </summary>
        public void IndexClientWithAssets(Client _client, bool _loadQuestions)
        {
            LocalStorage.Managers.DataCacheManager dcm = MobileCoreController.DataCacheManager;

            List<ItemType> liItemTypes = null;
            List<DocumentTypeGroup> liDocumentGroups = null;

            if (_loadQuestions is true)
            {
                liItemTypes = dcm.GetDataObjects<ItemType>(DataObjectGetType.Normal);
            }
            else
            {
                // The lite value comes from the local-storage enum and is cast to
                // DataObjectGetType for this call.
                liItemTypes = dcm.GetDataObjects<ItemType>((DataObjectGetType)LocalStorage.Constants.LocalObjectGetType.Lite);
            }

            liDocumentGroups = dcm.GetDataObjects<DocumentTypeGroup>(DataObjectGetType.Normal);
            
            BiomeDictionary<IDocumentType> created = new BiomeDictionary<IDocumentType>();            
            BiomeDictionary<IDocumentTypeGroup> liDictionaryDocGroups = new BiomeDictionary<IDocumentTypeGroup>();

            foreach (ItemType item in liItemTypes)
            {
                created.Add(item);
            }

            foreach (DocumentTypeGroup dtype in liDocumentGroups)
            {
                liDictionaryDocGroups.Add(dtype);
            }
            _client.IndexClient(created, null, null, liDictionaryDocGroups, false);
        }

        /// <summary>
        /// Loads inspection types, full or lite by the flag, and copies them into a dictionary
        /// typed by the IDocumentType interface, the form IndexClient takes.
        /// </summary>
        private BiomeDictionary<IDocumentType> GetDicInspectionTypes(bool _loadQuestions, LocalStorage.Managers.DataCacheManager dcm)
        {
            List<InspectionType> liInspectionTypes = null;

            if (_loadQuestions is true)
            {
                liInspectionTypes = dcm.GetDataObjects<InspectionType>(DataObjectGetType.Normal);
            }
            else
            {
                liInspectionTypes = dcm.GetDataObjects<InspectionType>((DataObjectGetType)LocalStorage.Constants.LocalObjectGetType.Lite);
            }
            BiomeDictionary<IDocumentType> INS = new BiomeDictionary<IDocumentType>();

            foreach (InspectionType item in liInspectionTypes)
            {
                INS.Add(item);
            }

            return INS;
        }

        /// <summary>
        /// Same conversion as the inspection helper, applied to form types.
        /// </summary>
        private BiomeDictionary<IDocumentType> GetDicFormTypes(bool _loadQuestions, LocalStorage.Managers.DataCacheManager dcm)
        {
            List<FormType> liFormTypes = null;

            if (_loadQuestions is true)
            {
                liFormTypes = dcm.GetDataObjects<FormType>(DataObjectGetType.Normal);
            }
            else
            {
                liFormTypes = dcm.GetDataObjects<FormType>((DataObjectGetType)LocalStorage.Constants.LocalObjectGetType.Lite);
            }
            BiomeDictionary<IDocumentType> ifrm = new BiomeDictionary<IDocumentType>();


            foreach (FormType item in liFormTypes)
            {
                ifrm.Add(item);
            }
            return ifrm;
        }

        /// <summary>
        /// Same conversion again, applied to item types.
        /// </summary>
        private BiomeDictionary<IDocumentType> GetDicItemTypes(bool _loadQuestions, LocalStorage.Managers.DataCacheManager dcm)
        {
            List<ItemType> liItemTypes = null;

            if (_loadQuestions is true)
            {
                liItemTypes = dcm.GetDataObjects<ItemType>(DataObjectGetType.Normal);
            }
            else
            {
                liItemTypes = dcm.GetDataObjects<ItemType>((DataObjectGetType)LocalStorage.Constants.LocalObjectGetType.Lite);
            }
            BiomeDictionary<IDocumentType> iitm = new BiomeDictionary<IDocumentType>();

            foreach (ItemType item in liItemTypes)
            {
                iitm.Add(item);
            }
            return iitm;
        }

        /// <summary>
        /// Document-type groups are loaded in full only; there is no lite branch.
        /// </summary>
        private BiomeDictionary<IDocumentTypeGroup> GetDicDocGroups(LocalStorage.Managers.DataCacheManager dcm)
        {
            List<DocumentTypeGroup> liDocumentGroups = dcm.GetDataObjects<DocumentTypeGroup>(DataObjectGetType.Normal);
            BiomeDictionary<IDocumentTypeGroup> idg = new BiomeDictionary<IDocumentTypeGroup>();
            foreach (DocumentTypeGroup dtype in liDocumentGroups)
            {
                idg.Add(dtype);
            }
            return idg;
        }

        /// <summary>
        /// Does the same as IndexClientWithAssets but also supplies inspection and form types, each
        /// built by the helpers above with the same flag. Groups are still loaded in full, and
        /// false is passed as the last IndexClient argument.
        /// </summary>
        public void IndexClientWithAllDocumentTypes(Client _client, bool _loadQuestions)
        {
            LocalStorage.Managers.DataCacheManager dcm = MobileCoreController.DataCacheManager;

            BiomeDictionary<IDocumentType> liDictionaryItemTypes = GetDicItemTypes(_loadQuestions, dcm);

            BiomeDictionary<IDocumentType> liDictionaryInspectionTypes = GetDicInspectionTypes(_loadQuestions, dcm);

            BiomeDictionary<IDocumentType> liDictionaryFormTypes = GetDicFormTypes(_loadQuestions, dcm);

            BiomeDictionary<IDocumentTypeGroup> liDictionaryDocGroups = GetDicDocGroups(dcm);

            _client.IndexClient(liDictionaryItemTypes, liDictionaryInspectionTypes, liDictionaryFormTypes, liDictionaryDocGroups, false);
        }
    }
}
