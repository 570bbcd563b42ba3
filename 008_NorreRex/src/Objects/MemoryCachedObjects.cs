/*
 * Holds the session-wide cached state: the current user, party and client flags, setting types,
 * document type identifiers, the lazily indexed client and five recently-viewed queues. The Load
 * methods fill this state from the party, setting and doc type managers. Handlers attached to two
 * static events then keep it current as objects are committed or persisted. All such objects go
 * through HandleAbstractObject, which refreshes the cached user, party, A2E flags and doc type
 * map, and drops the indexed client so it reloads. Call LoadClient before LoadCurrentUser, because
 * the latter compares against CurrentClientGuid. The user must be loaded before any event arrives,
 * since the handlers read CurrentSystemUser.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using NorreRex.Controllers;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Managers;
using NorreRex.Managers.EventArguments;
using NorreRex.Objects.EventArguments;
using NorreRex.Workers;

namespace NorreRex.Objects
{

    public class MemoryCachedObjects : IDisposable
    {
        /// <summary>
        /// Each queue starts empty, is replaced by LoadRecentLists and is saved by
        /// CacheRecentLists; the matching getters below recreate an empty queue if a field is null.
        /// </summary>
        private BiomeQueue<RecentlyViewedObject> m_RecentItems = new BiomeQueue<RecentlyViewedObject>();
        private BiomeQueue<RecentlyViewedObject> m_RecentIncompleteItems = new BiomeQueue<RecentlyViewedObject>();
        private BiomeQueue<RecentlyViewedObject> m_RecentInspections = new BiomeQueue<RecentlyViewedObject>();
        private BiomeQueue<RecentlyViewedObject> m_RecentIncompleteInspections = new BiomeQueue<RecentlyViewedObject>();
        private BiomeQueue<RecentlyViewedObject> m_RecentListValues = new BiomeQueue<RecentlyViewedObject>();

        /// <summary>
        /// These client flags are copied from the lite client in LoadClient.
        /// </summary>
        public bool IsWorkflowUIEnabled { get; private set; }
        public bool IsClientGeospatial { get; private set; }
        public bool CloudReportingEnabled { get; private set; }
        public bool ServerIndexingEnabled { get; private set; }

        /// <summary>
        /// Maps document type guids to their BonIdentifier. It stays null until LoadDocTypeGuids
        /// runs, and while it is null HandleAbstractObject skips every doc type update.
        /// </summary>
        public Dictionary<Guid, string> DocTypeGuids { get; private set; }

        /// <summary>
        /// Serializes the lazy load in CurrentIndexedClient with the reset in HandleAbstractObject,
        /// so a reset cannot be lost while a load is in progress.
        /// </summary>
        private readonly Object m_lockObject = new object();

        private MobileCoreController m_MobileCoreController;

        private BiomeSystem m_NormelorSystem;
        private BiomeDictionary<BiomeApplication> m_Applications;
        private BiomeDictionary<ObjectType> m_ObjectTypes;
        private bool m_bAccountPortalLimited;
        /// <summary>
        /// The getter reads CurrentSystemUser, so LoadCurrentUser must have run first. A SaaS
        /// manager account always reads false, whatever value the client supplied through
        /// LoadClient.
        /// </summary>
        public bool AccountPortalLimited
        {
            get
            {
                if (CurrentSystemUser.SaasManagerAccount)
                {
                  return false;
                }
                return m_bAccountPortalLimited;
            }

            private set
            {
                m_bAccountPortalLimited = value;
            }
        }

        public bool EnforceA2E
        {
            // True only when both conditions hold; for example, ClientA2EEnforced true with
            // PartyA2EDisabled true yields false.
            get
            { return ClientA2EEnforced && !PartyA2EDisabled; }
        }

        /// <summary>
        /// Set from the client in LoadClient and from any Client object seen by
        /// HandleAbstractObject; the party flag comes from LoadCurrentUser or from the current
        /// user's own party.
        /// </summary>
        public bool ClientA2EEnforced { get; private set; }
        public bool PartyA2EDisabled { get; private set; }

        public QuestionType CurrentQuestionType;
        private BiomeDictionary<SettingType> m_SettingTypes;
        /// <summary>
        /// Both setting type lookups are filled in one call by LoadSettingsObjects through out
        /// parameters.
        /// </summary>
        private Dictionary<String, SettingType> m_SettingTypesByName;

        public BiomeSystem System { get { return m_NormelorSystem; } }
        public BiomeDictionary<BiomeApplication> Applications { get { return m_Applications; } }
        public BiomeDictionary<ObjectType> ObjectTypes { get { return m_ObjectTypes; } }

        public BiomeDictionary<SettingType> SettingTypes
        {
            get
            {
                return m_SettingTypes;
            }
            set
            {
                m_SettingTypes = value;
            }
        }
        public Dictionary<String, SettingType> SettingTypesByName
        {
            get
            {
                return m_SettingTypesByName;
            }
            set
            {
                m_SettingTypesByName = value;
            }
        }

        private Client m_curIndexedClient;

        /// <summary>
        /// The current client with its type tree indexed, loaded on first use and dropped again
        /// when a document type group is saved or deleted.
        /// </summary>
        public Client CurrentIndexedClient
        {
            get
            {
                // The lock covers both the null check and the load, so concurrent readers trigger
                // at most one GetClientIndexed call per reset. If that call returns null, the next
                // read tries again.
                lock (m_lockObject)
                {
                    if (m_curIndexedClient == null)
                        m_curIndexedClient = m_MobileCoreController.PartyManager.GetClientIndexed();
                    return m_curIndexedClient;
                }
            }
        }

        /// <summary>
        /// needed because the client guid is sent in every call, but in certain cases (LDAP),
        /// we may not have open an indexed client, manipulate data, and then close the indexed client.
        /// This is for all the cases where there is no open client which may be related to either
        /// data conversion or during authentication.
        /// </summary>
        public string CurrentClientName { get; internal set; }

        public string CurrentPartyName { get; internal set; }
        /// <summary>
        /// Set by LoadClient; LoadCurrentUser compares the department guid against it.
        /// </summary>
        public Guid CurrentClientGuid { get; internal set; }

        public Guid CurrentLibraryGuid { get; internal set; }

        public SystemUser CurrentSystemUser { get; internal set; }

        public Party CurrentParty { get; internal set; }

        public BiomeDictionary<Setting> CurrentEffectiveUserSettings { get; internal set; }

        /// <summary>
        /// Both events are static, so this instance receives every object committed by any caching
        /// worker or persisted through any manager.
        /// </summary>
        internal MemoryCachedObjects(MobileCoreController _mcc)
        {
            m_MobileCoreController = _mcc;
            AbstractCachingWorker.AbstractObjectCommited += AbstractCachingWorkerOnAbstractObjectCommited;
            AbstractDesktopManager.ObjectPersisted += AbstractDesktopManagerObjectPersisted;
        }

        /// <summary>
        /// The getter never returns null, even after Dispose has nulled the field.
        /// </summary>
        public BiomeQueue<RecentlyViewedObject> RecentItems
        {
            get
            {
                if (m_RecentItems == null) { m_RecentItems = new BiomeQueue<RecentlyViewedObject>(); }
                return m_RecentItems;
            }
        }
        public BiomeQueue<RecentlyViewedObject> RecentListValues
        {
            get
            {
                if (m_RecentListValues == null) { m_RecentListValues = new BiomeQueue<RecentlyViewedObject>(); }
                return m_RecentListValues;
            }
        }
        public BiomeQueue<RecentlyViewedObject> RecentInspections
        {
            get
            {
                if (m_RecentInspections == null) { m_RecentInspections = new BiomeQueue<RecentlyViewedObject>(); }
                return m_RecentInspections;
            }
        }
        public BiomeQueue<RecentlyViewedObject> RecentIncompleteInspections
        {
            get
            {
                if (m_RecentIncompleteInspections == null) { m_RecentIncompleteInspections = new BiomeQueue<RecentlyViewedObject>(); }
                return m_RecentIncompleteInspections;
            }
        }
        public BiomeQueue<RecentlyViewedObject> RecentIncompleteItems
        {
            get
            {
                if (m_RecentIncompleteItems == null) { m_RecentIncompleteItems = new BiomeQueue<RecentlyViewedObject>(); }
                return m_RecentIncompleteItems;
            }
        }

        /// <summary>
        /// Commits and persists share one path, so the cached state reacts to both in the same way.
        /// </summary>
        private void AbstractCachingWorkerOnAbstractObjectCommited(object sender, AbstractObjectProcessedEventArgs _e)
        {
            AbstractObject ao = _e.AbstractObject;
            HandleAbstractObject(ao);
        }

        private void AbstractCachingWorkerAbstractObjectProcessed(object _sender, AbstractObjectProcessedEventArgs _e)
        {
            AbstractObject ao = _e.AbstractObject;
            HandleAbstractObject(ao);
        }
        private void AbstractDesktopManagerObjectPersisted(object _sender, ObjectPersistedEventArgs _e)
        {
            HandleAbstractObject(_e.AbstractObject);
        }
        /// <summary>
        /// Dispatches on runtime type. SystemUser and Inspection return early, but the remaining
        /// checks are independent, so one object can take several branches, such as a party that is
        /// also a client. The SystemUser and Party branches dereference CurrentSystemUser.
        /// </summary>
        private void HandleAbstractObject(IBiomeObject _ao)
        {
            if (_ao is SystemUser)
            {
                SystemUser su = (SystemUser)_ao;
                HandleSystemUser(su);
                // Compares against CurrentSystemUser after HandleSystemUser may have replaced it
                // with this same object, then recomputes the effective settings for that user.
                if (su.Guid == CurrentSystemUser.Guid) //If this is the current user, see if we need to update cached lists
                {
                    this.CurrentEffectiveUserSettings = m_MobileCoreController.SettingManager.GetEffectiveSettings(CurrentSystemUser);
                }
                return;
            }
            if (_ao is Inspection)
            {
                Inspection inspecs = _ao as Inspection;
                HandleInspections(inspecs);
                return;
            }
            if (_ao is Party)
            {
                HandleParty(_ao as Party);
                // Effective settings are recomputed for every persisted party, not only the
                // current user's party.
                this.CurrentEffectiveUserSettings = m_MobileCoreController.SettingManager.GetEffectiveSettings(CurrentSystemUser);

                // Only the current user's own party changes PartyA2EDisabled; other parties leave
                // it untouched.
                if (_ao.Guid == ((Person)CurrentSystemUser).PartyGuid)
                {
                    PartyA2EDisabled = ((Party)_ao).DisableA2E;
                }
            }
            if (_ao is Client)
            {
                Client client = _ao as Client;
                // No guid check is made here, so any client object passing through overwrites the
                // enforcement flag.
                ClientA2EEnforced = client.EnforceA2E;
            }
            // remove deleted doc types
            if (_ao is DeletedObject && DocTypeGuids != null && DocTypeGuids.ContainsKey(_ao.Guid))
            {
                  DocTypeGuids.Remove(_ao.Guid);
            }
            // add new doc types
            if (_ao is IDocumentType && DocTypeGuids != null && !DocTypeGuids.ContainsKey(_ao.Guid))
            {
                // An entry that already exists keeps its original identifier, so a changed
                // BonIdentifier on an existing guid is not picked up here.
                DocTypeGuids.Add(_ao.Guid, ((IDocumentType)_ao).BonIdentifier);
            }

            // rebuild the client type tree if we added a doctypegroup or if we just deleted one.
            if (_ao is IDocumentTypeGroup || (_ao is DeletedObject && BiomeTypeHelper.IsTypeData(((DeletedObject)_ao).ObjectTypeID)))
            {
                // Nulling the field under the lock makes the next CurrentIndexedClient read fetch
                // a freshly indexed client.
                lock (m_lockObject)
                {
                    m_curIndexedClient = null;
                }
            }
        }

        private void HandleInspections(Inspection _inspection)
        {
            // An inspection seen with any status other than Complete is dropped from the recent
            // incomplete inspections queue.
            if (_inspection.Status != NorreRex.Objects.Constants.Status.Complete)
            {
                RemoveRecentObject(_inspection.Guid, this.RecentIncompleteInspections);
            }
        }


        /// <summary>
        /// Scans the queue's list linearly and removes only the first entry whose
        /// InternalObjectGuid matches. No match leaves the queue unchanged. Any exception is
        /// written to the trace file and not rethrown.
        /// </summary>
        public void RemoveRecentObject(Guid _nObjectGuid, BiomeQueue<RecentlyViewedObject> _qObjects)
        {
            try
            {
                RecentlyViewedObject rvoToRemove = null;
                foreach (RecentlyViewedObject rvo in _qObjects.GetList())
                {
                    if (rvo.InternalObjectGuid == _nObjectGuid)
                    {
                        rvoToRemove = rvo;
                        break;
                    }
                }
                if (rvoToRemove != null) { _qObjects.Remove(rvoToRemove); };
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
        }

        private void HandleSystemUser(SystemUser _systemUser)
        {
            // The cached user is replaced only by a newer copy of the same user, matched by guid.
            if (CurrentSystemUser.Guid == _systemUser.Guid)
            {
                CurrentSystemUser = _systemUser;
            }
        }

        private void HandleParty(Party _party)
        {
            // The cached party is replaced only when the incoming party is the current user's
            // party.
            if (CurrentSystemUser.PartyGuid == _party.Guid)
            {
                CurrentParty = _party;
            }
        }


        /// <summary>
        /// Prefers the user carried in the login credentials and persists it locally. Otherwise it
        /// loads the user by CurrentUserGuid taken from the controller's ValidationInfo, not from
        /// the parameter. It throws when neither source yields a user.
        /// </summary>
        internal void LoadCurrentUser(ValidationInfo _validationInfo, Client _client)
        {
            if (_validationInfo.Credentials.ConnectedLoginSystemUser != null)
            {
                TraceFileHelper.Verbose("Just logged in as {0}", _validationInfo.Credentials.ConnectedLoginSystemUser.FullNameFirstLast);
                this.CurrentSystemUser = _validationInfo.Credentials.ConnectedLoginSystemUser;
                this.m_MobileCoreController.PartyManager.PersistLocal(this.CurrentSystemUser);
            }
            else
            {
                this.CurrentSystemUser = this.m_MobileCoreController.PartyManager.GetSystemUser(this.m_MobileCoreController.ValidationInfo.Credentials.CurrentUserGuid);
            }
            if (CurrentSystemUser == null)
            {
                throw new Exception("Failed to load system user.");
            }
            this.CurrentEffectiveUserSettings = this.m_MobileCoreController.SettingManager.GetEffectiveSettings(this.CurrentSystemUser);
            // Both settings dictionaries get SettingTypeGuid as their alternative index property,
            // so settings can also be found by setting type.
            PropertyInfo MyPropInfo = typeof(Setting).GetProperty("SettingTypeGuid");
            this.CurrentSystemUser.DirectSettings.AlternativeGuidIndexProperty = MyPropInfo;
            PropertyInfo MyPropInfo2 = typeof(Setting).GetProperty("SettingTypeGuid");
            this.CurrentEffectiveUserSettings.AlternativeGuidIndexProperty = MyPropInfo2;

            Party party = null;
            // When the department is the client itself, the passed client is reused without a
            // lookup; this relies on LoadClient having already set CurrentClientGuid.
            if (_validationInfo.Credentials.DepartmentGuid == CurrentClientGuid)
            {
                party = _client;
            }
            else
            {
                party = this.m_MobileCoreController.PartyManager.GetParty(_validationInfo.Credentials.DepartmentGuid);
            }

            if (party != null)
            {
                this.PartyA2EDisabled = party.DisableA2E;
                this.CurrentPartyName = party.Name;
                this.CurrentParty = party;
            }
            else
            {

                // With no party found, A2E is treated as not disabled, and CurrentParty and
                // CurrentPartyName keep whatever they held before.
                this.PartyA2EDisabled = false;
            }
        }

        /// <summary>
        /// Loads applications, object types, the system object and both setting type dictionaries,
        /// in that order, from the setting manager.
        /// </summary>
        internal void LoadSettingsObjects()
        {
            this.m_Applications = this.m_MobileCoreController.SettingManager.GetApplications();
            TraceFileHelper.Verbose("Loaded Applications");
            this.m_ObjectTypes = this.m_MobileCoreController.SettingManager.GetObjectTypes();
            TraceFileHelper.Verbose("Loaded Object Types");
            this.m_NormelorSystem = this.m_MobileCoreController.SettingManager.GetSystem();
            TraceFileHelper.Verbose("Loaded System");
            this.m_MobileCoreController.SettingManager.GetSettingTypeDictionaries(out m_SettingTypesByName, out m_SettingTypes);
        }

        internal void VerifySettingsExist()
        {
            // Goes to the server only when no effective settings are cached. An empty or null
            // server result leaves the current value alone and raises no change notification.
            if (this.CurrentEffectiveUserSettings == null || this.CurrentEffectiveUserSettings.Count == 0)
            {
                BiomeDictionary<Setting> settings = MobileCoreController.GetInstance().SettingManager.GetEffectiveSettingsFromServer();

                if (settings != null && settings.Count > 0)
                {
                    this.CurrentEffectiveUserSettings = settings;
                    this.m_MobileCoreController.SettingManager.OnEffectiveSettingsChanged(CurrentSystemUser.Guid);
                }
            }
        }

        /// <summary>
        /// Returns null and changes no state when no lite client is available. Otherwise it copies
        /// the client's guid, name and feature flags into this cache.
        /// </summary>
        internal Client LoadClient()
        {
            Client client = this.m_MobileCoreController.PartyManager.GetClientLite();

            if (client == null)
            {
                return null;
            }
            this.CurrentClientGuid = client.Guid;
            this.CurrentClientName = client.Name;
            this.IsClientGeospatial = ((Party)client).IsGeospatialEnabled;
            this.CloudReportingEnabled = client.CloudReporting;
            this.ServerIndexingEnabled = client.ServerIndexing;
            this.AccountPortalLimited = client.AccountPortalLimited;
            this.IsWorkflowUIEnabled = ((Party)client).IsWorkflowUIEnabled;
            this.ClientA2EEnforced = client.EnforceA2E;
            this.CurrentLibraryGuid = client.LibraryGuid;

            return client;
        }

        /// <summary>
        /// Each queue read from storage replaces the in-memory one, and a null result becomes an
        /// empty queue, so every field is non-null afterwards.
        /// </summary>
        public void LoadRecentLists()
        {
            BiomeQueue<RecentlyViewedObject> recentItems = m_MobileCoreController.SettingManager.GetRecentItems();
            if (recentItems != null) { m_RecentItems = recentItems; } else { m_RecentItems = new BiomeQueue<RecentlyViewedObject>(); };
            BiomeQueue<RecentlyViewedObject> recentIncompleteItems = m_MobileCoreController.SettingManager.GetRecentIncompleteItems();
            if (recentIncompleteItems != null) { m_RecentIncompleteItems = recentIncompleteItems; } else { m_RecentIncompleteItems = new BiomeQueue<RecentlyViewedObject>(); };
            BiomeQueue<RecentlyViewedObject> recentInspections = m_MobileCoreController.SettingManager.GetRecentInspections();
            if (recentInspections != null) { m_RecentInspections = recentInspections; } else { m_RecentInspections = new BiomeQueue<RecentlyViewedObject>(); };
            BiomeQueue<RecentlyViewedObject> recentIncompleteInspections = m_MobileCoreController.SettingManager.GetRecentIncompleteInspections();
            if (recentIncompleteInspections != null) { m_RecentIncompleteInspections = recentIncompleteInspections; } else { m_RecentIncompleteInspections = new BiomeQueue<RecentlyViewedObject>(); };
            BiomeQueue<RecentlyViewedObject> recentListValues = m_MobileCoreController.SettingManager.GetRecentListValues();
            if (recentListValues != null) { m_RecentListValues = recentListValues; } else { m_RecentListValues = new BiomeQueue<RecentlyViewedObject>(); };
        }
        /// <summary>
        /// Saves through the getters rather than the fields, so a null queue is stored as an empty
        /// one.
        /// </summary>
        public void CacheRecentLists()
        {
            m_MobileCoreController.SettingManager.CacheRecentInspections(RecentInspections);
            m_MobileCoreController.SettingManager.CacheRecentItems(RecentItems);
            m_MobileCoreController.SettingManager.CacheRecentIncompleteItems(RecentIncompleteItems);
            m_MobileCoreController.SettingManager.CacheRecentIncompleteInspections(RecentIncompleteInspections);
            m_MobileCoreController.SettingManager.CacheRecentListValues(RecentListValues);
        }

        /// <summary>
        /// Builds a new map rather than clearing the old one, so entries added earlier by events
        /// are discarded and rebuilt from the three doc type group kinds.
        /// </summary>
        public void LoadDocTypeGuids()
        {
            DocTypeGuids = new Dictionary<Guid, string>();
            HandleDocTypes(m_MobileCoreController.DocTypeManager.GetDocTypeGroupsUltraLite<ItemType>());
            HandleDocTypes(m_MobileCoreController.DocTypeManager.GetDocTypeGroupsUltraLite<InspectionType>());
            HandleDocTypes(m_MobileCoreController.DocTypeManager.GetDocTypeGroupsUltraLite<FormType>());
        }

        /// <summary>
        /// Requires DocTypeGuids to exist. A guid that is already present keeps its first
        /// identifier, so duplicates across item, inspection and form groups are skipped.
        /// </summary>
        public void HandleDocTypes(BiomeDictionary<DataObject> _docTypes)
        {
            foreach (KeyValuePair<Guid, DataObject> docTypeGroup in _docTypes)
            {
               if (!DocTypeGuids.ContainsKey(docTypeGroup.Key))
                {
                    DocTypeGuids.Add(docTypeGroup.Key, docTypeGroup.Value.BonIdentifier);
                }
            }

        }


        /// <summary>
        /// Empties and nulls the cached collections and drops the controller reference. After this,
        /// the recent-list getters hand out new empty queues, while System, Applications and
        /// ObjectTypes return null.
        /// </summary>
        public void Dispose()
        {
            this.m_NormelorSystem = null;
            this.m_Applications.Clear();
            this.m_Applications = null;
            this.m_ObjectTypes.Clear();
            this.m_ObjectTypes = null;
            this.m_RecentIncompleteInspections.Clear();
            this.m_RecentIncompleteInspections = null;
            this.m_RecentInspections.Clear();
            this.m_RecentInspections = null;
            this.m_RecentIncompleteItems.Clear();
            this.m_RecentIncompleteItems = null;
            this.m_RecentItems.Clear();
            this.m_RecentItems = null;
            this.m_RecentListValues.Clear();
            this.m_RecentListValues = null;
            this.m_MobileCoreController = null;
        }
    }
}
