/*
 * Wraps one ServerObjectDAO, built from a DatabaseConfig, to read and write domain objects stored
 * as ServerObject records grouped by keyset. Read methods pass their arguments to the matching DAO
 * call. The few that take -1 as a row limit page through results by row version until a short page
 * comes back. Persist overloads convert a domain object with ServerObjectFactory and hand the
 * ServerObject to the DAO; Item, Inspection and Form first go through a check that can force the
 * document inactive when its type record is inactive. Static helpers go the other way, decoding
 * ServerObject.Data into a QueuedObject and then a typed AbstractObject. Rollback resets many
 * object types to cached row versions inside one transaction, and Dispose must come last because
 * it clears the DAO that nearly every instance member uses.
 */
using System;
using System.Collections.Generic;
using System.Data;

using NorreRex.ServerData.Interfaces;
using NorreRex.ServerData.DAOs;
using NorreRex.ServerData.Objects;
using NorreRex.ServerData.Factories;
using NorreRex.ServerData.Helpers;
using NorreRex.Objects;
using NorreRex.Helpers;

using NorreRex.Objects.Constants;
using NorreRex.Database.Configuration;

namespace NorreRex.ServerData.Managers
{
    /// <summary>
    /// Instance members need the DAO created in the constructor; the static members work only on
    /// ServerObject values passed in, so they can be called without an instance.
    /// </summary>
    public class ServerObjectManager : IDisposable
    {

        /// <summary>
        /// Set once in the constructor and set to null by Dispose. Every instance member goes
        /// through it, except DBConfig, SkipSyncronizeDocWithDocType, LockObject and the
        /// transaction begin, commit and rollback wrappers.
        /// </summary>
        private ServerObjectDAO m_ServerObjectDAO = null;
        /// <summary>
        /// The same config is handed to the DAO in the constructor; this copy is kept only so
        /// callers can read it back through DBConfig.
        /// </summary>
        private readonly DatabaseConfig m_DatabaseConfig = null;

        public DatabaseConfig DBConfig
        {
            get { return m_DatabaseConfig; }
        }




        /// <summary>
        /// Static, so every ServerObjectManager in the process shares this one lock instance
        /// through LockObject.
        /// </summary>
        private static object m_lockObject = new object();
        private object LockObject
        {
            get { return m_lockObject; }
        }

        /// <summary>
        /// Passes the SQL text to the DAO exactly as given and returns the DAO's DataSet; this
        /// manager adds nothing to the statement.
        /// </summary>
        public DataSet RunUnsafeSQL(string _sql)
        {
            return m_ServerObjectDAO.RunUnsafeSQL(_sql);
        }

        /// <summary>
        /// Defaults to false, so the doc-type check runs on every Item, Inspection and Form
        /// persist. When set to true, the document's Active flag is stored as the caller left it.
        /// </summary>
        public bool SkipSyncronizeDocWithDocType { get; set; }

        /// <summary>
        /// Can only turn an active document inactive, never the reverse, and an already inactive
        /// document skips the database lookup. It changes the caller's object before the factory
        /// builds the record, so the caller also sees Active false afterwards. Example: an Item
        /// with Active true whose ItemType record has Active false is logged, set to false and
        /// stored as inactive.
        /// </summary>
        private void SyncronizeDocWithDocType(Guid _keyset, AbstractDocument _doc)
        {
            if (!SkipSyncronizeDocWithDocType)
            {
                if (_doc.Active && !this.IsDocTypeActive(_keyset, _doc))
                {
                    TraceFileHelper.Info("Forcing doc ({0}) to inactive during persist due to inactive doc type ({1}).", _doc.Guid, _doc.TypeGuid);
                    _doc.Active = false;
                }
            }
        }

        /// <summary>
        /// Chooses which type record to look up from the document's runtime type: Item maps to
        /// ItemType, Inspection to InspectionType, and any other document to FormType. A type
        /// record that is not found (null) counts as active, so a document whose type cannot be
        /// found is never deactivated by this check.
        /// </summary>
        private bool IsDocTypeActive(Guid _keyset, AbstractDocument _doc)
        {
            ServerObject serverObject = null;
            if (_doc is Item)
                serverObject = m_ServerObjectDAO.Get(BiomeObjectTypeID.ItemType, _keyset, _doc.TypeGuid);
            else if (_doc is Inspection)
                serverObject = m_ServerObjectDAO.Get(BiomeObjectTypeID.InspectionType, _keyset, _doc.TypeGuid);
            else
                serverObject = m_ServerObjectDAO.Get(BiomeObjectTypeID.FormType, _keyset, _doc.TypeGuid);

            if (serverObject != null)
                return serverObject.Active;
            else
                return true;
        }

        #region C'tor

        /// <summary>
        /// _useSharedLibraryData is not kept here; it only goes into the DAO constructor.
        /// </summary>
        public ServerObjectManager(DatabaseConfig _databaseConfig, bool _useSharedLibraryData = true)
        {
            m_DatabaseConfig = _databaseConfig;
            m_ServerObjectDAO = new ServerObjectDAO(_databaseConfig, _useSharedLibraryData);
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// This and the following single-call lookups forward their arguments to the DAO overload
        /// with the same shape and return its result unchanged.
        /// </summary>
        public ServerObject GetServerObject(BiomeObjectTypeID _objectType, Guid _keySetGuid, Guid _objectGuid)
        {
            return m_ServerObjectDAO.Get(_objectType, _keySetGuid, _objectGuid);
        }

        public ServerObject GetServerObject(BiomeObjectTypeID _objectType, Guid _keySetGuid, string _internalIdentifier)
        {
            return m_ServerObjectDAO.Get(_objectType, _keySetGuid, _internalIdentifier);
        }

        public List<ServerObject> GetServerObjects(BiomeObjectTypeID _objectType, Guid _keySetGuid, string _internalIdentifier, DateTime _startDate, DateTime _endDate)
        {
            return m_ServerObjectDAO.GetList(_objectType, _keySetGuid, _internalIdentifier, _startDate, _endDate);
        }

        public List<ServerObject> GetServerObjectsCreated(BiomeObjectTypeID _objectType, Guid _keySetGuid, string _internalIdentifier, DateTime _startDate, DateTime _endDate)
        {
            return m_ServerObjectDAO.GetListCreated(_objectType, _keySetGuid, _internalIdentifier, _startDate, _endDate);
        }

        public ServerObject GetServerObject(BiomeObjectTypeID _objectType, Guid _keySetGuid, Guid _objectGuid, ulong _rowVersion)
        {
            return m_ServerObjectDAO.Get(_objectType, _keySetGuid, _objectGuid, _rowVersion);
        }

        public List<ServerObject> GetServerObjects(BiomeObjectTypeID _objectType, Guid _keyset, BiomeObjectTypeID _parentObjectType, string _internalIdentifier)
        {
            return m_ServerObjectDAO.GetList(_objectType, _keyset, _parentObjectType, _internalIdentifier);
        }

        public ServerObject GetServerObject(BiomeObjectTypeID _objectType, Guid _keySetGuid, Guid _parentGuid, string _internalIdentifier)
        {
            return m_ServerObjectDAO.Get(_objectType, _keySetGuid, _parentGuid, _internalIdentifier);
        }

        public ServerObject GetServerObject(BiomeObjectTypeID _objectType, Guid _keySetGuid, Guid _parentGuid, Guid _grandParentGuid, string _internalIdentifier)
        {
            return m_ServerObjectDAO.Get(_objectType, _keySetGuid, _parentGuid, _grandParentGuid, _internalIdentifier);
        }

        /// <summary>
        /// "Last" means the highest list index, not the highest RowVer, so the result depends on
        /// the order in which the DAO returned the list. Null or empty input gives null. Example: a
        /// list of three records returns the one at index 2.
        /// </summary>
        public static ServerObject GetLast(List<ServerObject> _serverObjects)
        {
            if (_serverObjects != null && _serverObjects.Count > 0)
            {
                return _serverObjects[_serverObjects.Count - 1];
            }
            return null;
        }

        /// <summary>
        /// The offset (long) and length (int) go to the DAO unchanged; this method does no range
        /// checking of its own.
        /// </summary>
        public byte[] GetSomeData(BiomeObjectTypeID _objectType, Guid _keySetGuid, Guid _instanceGuid, long _startByte, int _length)
        {
            return m_ServerObjectDAO.GetSomeData(_objectType, _keySetGuid, _instanceGuid, _startByte, _length);
        }


        public List<ServerObject> GetServerObjects(BiomeObjectTypeID _objectType, Guid _keySetGuid)
        {
            return m_ServerObjectDAO.GetList(_objectType, _keySetGuid);
        }

        public List<ServerObject> GetAllClients()
        {
            return m_ServerObjectDAO.GetList(BiomeObjectTypeID.Client);
        }

        /// <summary>
        /// The keyset guid is passed as both the keyset and the object guid, so a client record is
        /// looked up under its own keyset guid.
        /// </summary>
        public ServerObject GetClient(Guid _keysetGuid)
        {
            return m_ServerObjectDAO.Get(BiomeObjectTypeID.Client, _keysetGuid, _keysetGuid);
        }

        public List<ServerObject> GetAllSettingTypes()
        {
            return m_ServerObjectDAO.GetList(BiomeObjectTypeID.SettingType);
        }

        public List<ServerObject> GetAllBiomeSystems()
        {
            return m_ServerObjectDAO.GetList(BiomeObjectTypeID.BiomeSystem);
        }

        /// <summary>
        /// Passes 0 as the DAO's row-limit argument and leaves its meaning to the DAO.
        /// </summary>
        public List<ServerObject> GetServerObjects(BiomeObjectTypeID _objectType, Guid _keySetGuid, ulong _rowVer)
        {
            return m_ServerObjectDAO.GetList(_objectType, _keySetGuid, _rowVer, 0);
        }

        /// <summary>
        /// Same as the overload above, but not limited to one keyset.
        /// </summary>
        public List<ServerObject> GetServerObjects(BiomeObjectTypeID _objectType, ulong _rowVer)
        {
            return m_ServerObjectDAO.GetList(_objectType, _rowVer, 0);
        }

        /// <summary>
        /// A _maxRows of -1 means "fetch everything" in pages of 1000. In that case justOnePage is
        /// true and the loop repeats while a page returns at least 1000 rows. Any other _maxRows
        /// gives exactly one DAO call with that limit. Each page's last RowVer becomes the start of
        /// the next call, so the row order from the DAO decides what comes next. Example: 2,350
        /// matching rows give pages of 1000, 1000 and 350, then stop. With exactly 2000 rows, a
        /// third call returns 0 rows and the loop ends with the cursor unchanged.
        /// </summary>
        public List<ServerObject> GetServerObjects(BiomeObjectTypeID _objectType, Guid _keySetGuid, ulong _rowVer, int _maxRows, DateTime _maxServerDateTime)
        {
            List<ServerObject> objectList = new List<ServerObject>();
            bool justOnePage = false;
            int currCount = 0;
            if (_maxRows == -1)
            {
                justOnePage = true;
                _maxRows = 1000;
            }
            do
            {
                List<ServerObject> tmp = m_ServerObjectDAO.GetList(_objectType, _keySetGuid, _rowVer, _maxRows, _maxServerDateTime);
                // currCount is checked by the loop condition, so it must hold this page's size and
                // not the running total.
                currCount = tmp.Count;
                objectList.AddRange(tmp);
                // Guarding on a non-empty page keeps the cursor from indexing into an empty list.
                if (currCount > 0)
                    _rowVer = tmp[currCount - 1].RowVer;
            }
            while (justOnePage && currCount >= 1000);
            return objectList;
        }

        /// <summary>
        /// Same paging as the overload above, without the server date-time cap on each call.
        /// </summary>
        public List<ServerObject> GetServerObjects(BiomeObjectTypeID _objectType, Guid _keySetGuid, ulong _rowVer, int _maxRows)
        {
            List<ServerObject> objectList = new List<ServerObject>();
            bool justOnePage = false;
            int currCount;
            if (_maxRows == -1)
            {
                justOnePage = true;
                _maxRows = 1000;
            }
            do
            {
                List<ServerObject> tmp = m_ServerObjectDAO.GetList(_objectType, _keySetGuid, _rowVer, _maxRows);
                currCount = tmp.Count;
                objectList.AddRange(tmp);

                if (currCount > 0)
                    _rowVer = tmp[currCount - 1].RowVer;
            }
            while (justOnePage && currCount >= 1000);
            return objectList;
        }

        /// <summary>
        /// Same paging again, with _allowedInternalIds passed to every page query so that each page
        /// is filtered in the DAO.
        /// </summary>
        public List<ServerObject> GetServerObjects(BiomeObjectTypeID _objectType, Guid _keySetGuid, ulong _rowVer, int _maxRows, List<string> _allowedInternalIds)
        {
            List<ServerObject> objectList = new List<ServerObject>();
            bool justOnePage = false;
            int currCount;
            if (_maxRows == -1)
            {
                justOnePage = true;
                _maxRows = 1000;
            }
            do
            {
                List<ServerObject> tmp = m_ServerObjectDAO.GetList(_objectType, _keySetGuid, _rowVer, _maxRows, _allowedInternalIds);
                currCount = tmp.Count;
                objectList.AddRange(tmp);

                if (currCount > 0)
                    _rowVer = tmp[currCount - 1].RowVer;
            }
            while (justOnePage && currCount >= 1000);
            return objectList;
        }

        /// <summary>
        /// Form, Inspection and Item use the DAO's GetBuildCacheList, and every other type uses the
        /// plain GetList. The -1 paging follows the other overloads. A null page adds nothing and
        /// leaves both currCount and the cursor as they were.
        /// </summary>
        public List<ServerObject> GetBuildCacheServerObjects(BiomeObjectTypeID _objectType, Guid _keySetGuid, ulong _rowVer, int _maxRows)
        {
            List<ServerObject> objectList = new List<ServerObject>();
            bool justOnePage = false;
            int currCount = 0;
            if (_maxRows == -1)
            {
                justOnePage = true;
                _maxRows = 1000;
            }
            do
            {
                List<ServerObject> tmp = null;
                if (_objectType == BiomeObjectTypeID.Form || _objectType == BiomeObjectTypeID.Inspection || _objectType == BiomeObjectTypeID.Item)
                {
                    tmp = m_ServerObjectDAO.GetBuildCacheList(_objectType, _keySetGuid, _rowVer, _maxRows);
                }
                else
                {
                    tmp = m_ServerObjectDAO.GetList(_objectType, _keySetGuid, _rowVer, _maxRows);
                }

                if (tmp != null)
                {
                    currCount = tmp.Count;
                    objectList.AddRange(tmp);
                    if (currCount > 0)
                        _rowVer = tmp[currCount - 1].RowVer;
                }
            }
            while (justOnePage && currCount >= 1000);
            return objectList;
        }

        public List<ServerObject> GetServerObjects(BiomeObjectTypeID _objectType, string _internalIdentifier)
        {
            return m_ServerObjectDAO.GetList(_objectType, _internalIdentifier);
        }

        /// <summary>
        /// Returns every stored version of one instance as the DAO lists them; GetLast on the
        /// result picks the final entry in that order.
        /// </summary>
        public List<ServerObject> GetAllServerObjectVersions(BiomeObjectTypeID _objectType, Guid _keyset, Guid _instanceGuid)
        {
            return m_ServerObjectDAO.GetListOfVersions(_objectType, _keyset, _instanceGuid);
        }

        /// <summary>
        /// Same query with the DAO's extra flag set to true to ask for archived versions.
        /// </summary>
        public List<ServerObject> GetAllArchivedServerObjectVersions(BiomeObjectTypeID _objectType, Guid _keyset, Guid _instanceGuid)
        {
            return m_ServerObjectDAO.GetListOfVersions(_objectType, _keyset, _instanceGuid, true);
        }

        public List<ServerObject> GetServerObjects(BiomeObjectTypeID _objectType, Guid _keyset, Guid _parentGuid, string _internalIdentifier)
        {
            return m_ServerObjectDAO.GetList(_objectType, _keyset, _parentGuid, _internalIdentifier);
        }

        public List<ServerObject> GetClientsInVeritical(Guid guid)
        {
            return m_ServerObjectDAO.GetClientsInVeritical(guid);
        }

        /// <summary>
        /// Passes 0 as the last DAO argument, as the row-limit overloads above do.
        /// </summary>
        public List<ServerObject> GetServerObjectsGrandParent(BiomeObjectTypeID _objectType, Guid _keyset, Guid _grandParentGuid)
        {
            return m_ServerObjectDAO.GetListForGrandParent(_objectType, _keyset, _grandParentGuid, 0);
        }
        public List<ServerObject> GetServerObjectsGrandParent(BiomeObjectTypeID _objectType, Guid _keyset, Guid _grandParentGuid, string _internalIdentifier)
        {
            return m_ServerObjectDAO.GetListGrandParent(_objectType, _keyset, _grandParentGuid, _internalIdentifier);
        }
        public List<ServerObject> GetServerObjectsGrandParent(BiomeObjectTypeID _objectType, Guid _keyset, Guid _parentGuid, Guid _grandParentGuid)
        {
            return m_ServerObjectDAO.GetList(_objectType, _keyset, _parentGuid, _grandParentGuid);
        }
        public List<ServerObject> GetServerObjects(BiomeObjectTypeID _objectType, Guid _keyset, string _internalIdentifier)
        {
            return m_ServerObjectDAO.GetList(_objectType, _keyset, _internalIdentifier);
        }
        
        public List<ServerObject> GetActiveServerObjects(BiomeObjectTypeID _objectType, Guid _keyset, string _internalIdentifier)
        {
            return m_ServerObjectDAO.GetActiveList(_objectType, _keyset, _internalIdentifier);
        }
        /// <summary>
        /// Calls the same DAO overload as the three-argument version above.
        /// </summary>
        public List<ServerObject> GetActiveServerObjects(BiomeObjectTypeID _objectType, Guid _keyset, string _internalIdentifier, ulong _rowVersion, int _maxRows)
        {
            return m_ServerObjectDAO.GetActiveList(_objectType, _keyset, _internalIdentifier);
        }
        /// <summary>
        /// _maxRows goes to the DAO unchanged along with the whole guid list.
        /// </summary>
        public List<ServerObject> GetServerObjects(BiomeObjectTypeID _objectType, Guid _keyset, List<Guid> _guids, int _maxRows)
        {
            return m_ServerObjectDAO.GetListByGuidBatch(_objectType, _keyset, _guids, _maxRows);
        }

        public List<ServerObject> GetServerObjects(BiomeObjectTypeID _objectType, Guid _keyset, string _internalIdentifier, ulong _rowVersion, int _maxRows)
        {
            return m_ServerObjectDAO.GetList(_objectType, _keyset, _internalIdentifier, _rowVersion, _maxRows);
        }

        /// <summary>
        /// The 0 passed after _rowVersion sits in the position the other overloads use for the row
        /// limit; paging and sorting values go through unchanged.
        /// </summary>
        public List<ServerObject> GetServerObjectsPaged(BiomeObjectTypeID _objectType, Guid _keyset, string _internalIdentifier, ulong _rowVersion
            , int _pageIndex, int _pageSize, string _sortField, string _sortOrder)
        {
            return m_ServerObjectDAO.GetListPaged(_objectType, _keyset, _internalIdentifier, _rowVersion, 0, _pageIndex, _pageSize, _sortField, _sortOrder);
        }

        public List<ServerObject> GetServerObjects(BiomeObjectTypeID _objectType, Guid _keyset, Guid _parentGuid)
        {
            return m_ServerObjectDAO.GetList(_objectType, _keyset, _parentGuid);
        }

        public List<ServerObject> GetListNoData(BiomeObjectTypeID _objectType, Guid _keySetGuid, Guid _parentGuid, ulong _rowVer, int _maxRows)
        {
            return m_ServerObjectDAO.GetListNoData(_objectType, _keySetGuid, _parentGuid, _rowVer, _maxRows);
        }

        /// <summary>
        /// Nullable result comes straight from the DAO; callers must handle null.
        /// </summary>
        public ulong? GetLatestRowVer(BiomeObjectTypeID _objectType, Guid _keysetGuid, Guid _systemGuid)
        {
            return m_ServerObjectDAO.GetLatestRowVer(_objectType, _keysetGuid, _systemGuid);
        }
        public bool DoesGreaterRowVerExist(BiomeObjectTypeID _objectType, Guid _keysetGuid, Guid _systemGuid, ulong _rowVer)
        {
            return m_ServerObjectDAO.DoesGreaterRowVerExist(_objectType, _keysetGuid, _systemGuid, _rowVer);
        }

        public List<ServerObject> GetServerObjects(BiomeObjectTypeID _objectType, Guid _keyset, Guid _parentGuid, DateTime _startDateTime, DateTime _endDateTime)
        {
            return m_ServerObjectDAO.GetList(_objectType, _keyset, _parentGuid, _startDateTime, _endDateTime);
        }
        public List<ServerObject> GetServerObjects(BiomeObjectTypeID _objectType, Guid _keyset, BiomeObjectTypeID _parentObjectType)
        {
            return m_ServerObjectDAO.GetList(_objectType, _keyset, _parentObjectType);
        }

        public List<ServerObject> GetServerObjects(BiomeObjectTypeID _objectType, Guid _keyset, BiomeObjectTypeID _parentObjectType, ulong _rowver, int _maxRows)
        {
            return m_ServerObjectDAO.GetList(_objectType, _keyset, _parentObjectType, _rowver, _maxRows);
        }

        public List<ServerObject> GetActiveServerObjectsForUser(BiomeObjectTypeID _objectType, Guid _keyset, Guid _userGuid, int _maxRows)
        {
            return m_ServerObjectDAO.GetActiveListForUser(_objectType, _keyset, _userGuid, _maxRows);
        }

        public Dictionary<Guid, KeysetMaxResult> GetKeysetMaxServerDateTime()
        {
            return m_ServerObjectDAO.GetKeysetMaxServerDateTime();
        }

        #endregion

        #region Persist Object Methods

        /// <summary>
        /// Each Persist overload below builds a ServerObject with the ServerObjectFactory overload
        /// for its type under the given keyset. It then calls the DAO with false as the last
        /// argument, either with or without a transaction.
        /// </summary>
        public void Persist(Guid _keyset, BiomeSystem _system)
        {
            ServerObject serverObject = ServerObjectFactory.GetServerObject(_keyset, _system);
            m_ServerObjectDAO.Persist(serverObject, false);
        }

        public void Persist(Guid _keyset, BiomeApplication _application)
        {
            ServerObject serverObject = ServerObjectFactory.GetServerObject(_keyset, _application);
            m_ServerObjectDAO.Persist(serverObject, false);
        }

        /// <summary>
        /// The owner guid and owner type id go into the factory along with the setting, so the
        /// record is built for that specific owner.
        /// </summary>
        public void Persist(Guid _keyset, Guid _settingOwnerGuid, BiomeObjectTypeID _settingOwnerTypeID, Setting _setting)
        {
            ServerObject serverObject = ServerObjectFactory.GetServerObject(_keyset, _settingOwnerTypeID, _settingOwnerGuid, _setting);
            m_ServerObjectDAO.Persist(serverObject, false);
        }

        public void Persist(Guid _keyset, ObjectType _objectType)
        {
            ServerObject serverObject = ServerObjectFactory.GetServerObject(_keyset, _objectType);
            m_ServerObjectDAO.Persist(serverObject, false);
        }

        public void Persist(Guid _keyset, SettingType _settingType)
        {
            ServerObject serverObject = ServerObjectFactory.GetServerObject(_keyset, _settingType);
            m_ServerObjectDAO.Persist(serverObject, false);
        }

        /// <summary>
        /// A null transaction is passed through to the DAO's transaction overload; this method does
        /// not switch to the overload without one.
        /// </summary>
        public void Persist(Guid _keyset, ListTypeGroup _listTypeGroup, IDbTransaction _trans = null)
        {
            ServerObject serverObject = ServerObjectFactory.GetServerObject(_keyset, _listTypeGroup);
            m_ServerObjectDAO.Persist(serverObject, _trans, false);
        }

        public void Persist(Guid _keyset, ListType _listType)
        {
            ServerObject serverObject = ServerObjectFactory.GetServerObject(_keyset, _listType);
            m_ServerObjectDAO.Persist(serverObject, false);
        }

        public void Persist(Guid _keyset, ListValue _listValue, IDbTransaction _transaction = null)
        {
            ServerObject serverObject = ServerObjectFactory.GetServerObject(_keyset, _listValue);
            m_ServerObjectDAO.Persist(serverObject, _transaction, false);
        }

        public void Persist(Guid _keyset, SystemUser _systemUser, IDbTransaction _transaction = null)
        {
            ServerObject serverObject = ServerObjectFactory.GetServerObject(_keyset, _systemUser);
            m_ServerObjectDAO.Persist(serverObject, _transaction, false);
        }

        public void Persist(Guid _keyset, SystemUserPassword _systemUserPassword)
        {
            ServerObject serverObject = ServerObjectFactory.GetServerObject(_keyset, _systemUserPassword);
            m_ServerObjectDAO.Persist(serverObject, false);
        }

        public void Persist(Guid _keyset, SystemUserPosition _systemUserPosition)
        {
            ServerObject serverObject = ServerObjectFactory.GetServerObject(_keyset, _systemUserPosition);
            m_ServerObjectDAO.Persist(serverObject, false);
        }

        public void Persist(Guid _keyset, Party _party)
        {
            ServerObject serverObject = ServerObjectFactory.GetServerObject(_keyset, _party);
            m_ServerObjectDAO.Persist(serverObject, false);
        }

        public void Persist(Guid _keyset, PartyPassword _partyPassword)
        {
            ServerObject serverObject = ServerObjectFactory.GetServerObject(_keyset, _partyPassword);
            m_ServerObjectDAO.Persist(serverObject, false);
        }

        public void Persist(Guid _keyset, Client _client, IDbTransaction _trans = null)
        {
            ServerObject serverObject = ServerObjectFactory.GetServerObject(_keyset, _client);
            m_ServerObjectDAO.Persist(serverObject, _trans, false);
        }

        public void Persist(Guid _keyset, ItemType _itemType)
        {
            ServerObject serverObject = ServerObjectFactory.GetServerObject(_keyset, _itemType);
            m_ServerObjectDAO.Persist(serverObject, false);
        }

        public void Persist(Guid _keyset, WorkflowType _workflowType)
        {
            ServerObject serverObject = ServerObjectFactory.GetServerObject(_keyset, _workflowType);
            m_ServerObjectDAO.Persist(serverObject, false);
        }

        public void Persist(Guid _keyset, ReportRenderRequest _request)
        {
            ServerObject serverObject = ServerObjectFactory.GetServerObject(_keyset, _request);
            m_ServerObjectDAO.Persist(serverObject, false);
        }

        public void Persist(Guid _keyset, InspectionType _inspectionType)
        {
            ServerObject serverObject = ServerObjectFactory.GetServerObject(_keyset, _inspectionType);
            m_ServerObjectDAO.Persist(serverObject, false);
        }

        public void Persist(Guid _keyset, DocumentTypeGroup _documentGroup)
        {
            ServerObject serverObject = ServerObjectFactory.GetServerObject(_keyset, _documentGroup);
            m_ServerObjectDAO.Persist(serverObject, false);
        }

        public void Persist(Guid _keyset, FormType _formType)
        {
            ServerObject serverObject = ServerObjectFactory.GetServerObject(_keyset, _formType);
            m_ServerObjectDAO.Persist(serverObject, false);
        }

        /// <summary>
        /// Private, so it is reached only through PersistAbstractObject's InstantiationGroup
        /// branch.
        /// </summary>
        private void Persist(Guid _keyset, InstantiationGroup _instantiationGroup)
        {
            ServerObject serverObject = ServerObjectFactory.GetServerObject(_keyset, _instantiationGroup);
            m_ServerObjectDAO.Persist(serverObject, false);
        }

        /// <summary>
        /// Private, so it is reached only through PersistAbstractObject's InstantiationMap branch.
        /// </summary>
        private void Persist(Guid _keyset, InstantiationMap _instantiationMap)
        {
            ServerObject serverObject = ServerObjectFactory.GetServerObject(_keyset, _instantiationMap);
            m_ServerObjectDAO.Persist(serverObject, false);
        }

        /// <summary>
        /// The sync must run before the factory call so that a forced Active false ends up in the
        /// stored record.
        /// </summary>
        public void Persist(Guid _keyset, Item _item)
        {
            SyncronizeDocWithDocType(_keyset, _item);
            ServerObject serverObject = ServerObjectFactory.GetServerObject(_keyset, _item);
            m_ServerObjectDAO.Persist(serverObject, false);
        }

        public void PersistAbstractObject(Guid _keyset, AbstractObject _abstractObject)
        {
            // Forwards a null transaction, which only the ListValue branch passes on.
            PersistAbstractObject(_keyset, _abstractObject, null);
        }

        /// <summary>
        /// The first matching type test wins. Only ListValue receives _transaction; Client,
        /// ListTypeGroup and SystemUser are persisted without it even though their overloads accept
        /// one. An object of none of the 19 listed types, for example BiomeSystem or SettingType,
        /// is not persisted and no error is raised.
        /// </summary>
        public void PersistAbstractObject(Guid _keyset, AbstractObject _abstractObject, IDbTransaction _transaction)
        {
            if (_abstractObject is Item)
            {
                this.Persist(_keyset, _abstractObject as Item);
            }
            else if (_abstractObject is Inspection)
            {
                this.Persist(_keyset, _abstractObject as Inspection);
            }
            else if (_abstractObject is Form)
            {
                this.Persist(_keyset, _abstractObject as Form);
            }
            else if (_abstractObject is SystemUserPosition)
            {
                this.Persist(_keyset, _abstractObject as SystemUserPosition);
            }
            else if (_abstractObject is Client)
            {
                this.Persist(_keyset, _abstractObject as Client);
            }
            else if (_abstractObject is ItemType)
            {
                this.Persist(_keyset, _abstractObject as ItemType);
            }
            else if (_abstractObject is InspectionType)
            {
                this.Persist(_keyset, _abstractObject as InspectionType);
            }
            else if (_abstractObject is DocumentTypeGroup)
            {
                this.Persist(_keyset, _abstractObject as DocumentTypeGroup);
            }
            else if (_abstractObject is FormType)
            {
                this.Persist(_keyset, _abstractObject as FormType);
            }
            else if (_abstractObject is ListTypeGroup)
            {
                this.Persist(_keyset, _abstractObject as ListTypeGroup);
            }
            else if (_abstractObject is ListType)
            {
                this.Persist(_keyset, _abstractObject as ListType);
            }
            else if (_abstractObject is Party)
            {
                this.Persist(_keyset, _abstractObject as Party);
            }
            else if (_abstractObject is SystemUser)
            {
                this.Persist(_keyset, _abstractObject as SystemUser);
            }
            else if (_abstractObject is SystemUserPassword)
            {
                this.Persist(_keyset, _abstractObject as SystemUserPassword);
            }
            else if (_abstractObject is ListValue)
            {
                this.Persist(_keyset, _abstractObject as ListValue, _transaction);
            }
            else if (_abstractObject is InstantiationMap)
            {
                this.Persist(_keyset, _abstractObject as InstantiationMap);
            }
            else if (_abstractObject is InstantiationGroup)
            {
                this.Persist(_keyset, _abstractObject as InstantiationGroup);
            }
            else if (_abstractObject is WorkflowType)
            {
                this.Persist(_keyset, _abstractObject as WorkflowType);
            }
            else if (_abstractObject is ReportRenderRequest)
            {
                this.Persist(_keyset, _abstractObject as ReportRenderRequest);
            }
        }

        /// <summary>
        /// Same order as the Item overload: the doc-type sync comes first, then the record is built
        /// from the possibly changed object.
        /// </summary>
        public void Persist(Guid _keyset, Inspection _inspection)
        {
            SyncronizeDocWithDocType(_keyset, _inspection);
            ServerObject serverObject = ServerObjectFactory.GetServerObject(_keyset, _inspection);
            m_ServerObjectDAO.Persist(serverObject, false);
        }

        /// <summary>
        /// Persists a pair of guid and string under the keyset, using the factory overload for
        /// KeyValuePair.
        /// </summary>
        public void Persist(Guid _keyset, KeyValuePair<Guid, String> _systemInfo)
        {
            ServerObject serverObject = ServerObjectFactory.GetServerObject(_keyset, _systemInfo);
            m_ServerObjectDAO.Persist(serverObject, false);
        }

        /// <summary>
        /// Same order as the Item overload: the doc-type sync comes first, then the record is
        /// built.
        /// </summary>
        public void Persist(Guid _keyset, Form _form)
        {
            SyncronizeDocWithDocType(_keyset, _form);
            ServerObject serverObject = ServerObjectFactory.GetServerObject(_keyset, _form);
            m_ServerObjectDAO.Persist(serverObject, false);
        }

        /// <summary>
        /// Takes an already built record, so no doc-type sync runs here even for document records.
        /// </summary>
        public void Persist(ServerObject _serverObject)
        {
            m_ServerObjectDAO.Persist(_serverObject, false);
        }

        public void Persist(ServerObject _serverObject, IDbTransaction _trans)
        {
            m_ServerObjectDAO.Persist(_serverObject, _trans, false);
        }

        /// <summary>
        /// _timeout goes to the DAO overload that takes it; its unit is the DAO's.
        /// </summary>
        public void Persist(ServerObject _serverObject, int _timeout)
        {
            m_ServerObjectDAO.Persist(_serverObject, _timeout, false);
        }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Null input gives null. Each record is decoded on its own; a record that throws is logged
        /// and skipped, so one bad record does not stop the rest. When a Guid appears again, the
        /// new object is passed to Add only if its RowVersion is greater than the stored one.
        /// Example: records for Guid G with RowVersion 5 then 7 lead to 7 being added after 5; in
        /// the order 7 then 5, the 5 is skipped.
        /// </summary>
        public static BiomeDictionary<T> GetDictionary<T>(List<ServerObject> _serverObjects) where T : AbstractObject
        {
            if (_serverObjects != null)
            {
                BiomeDictionary<T> resultDict = new BiomeDictionary<T>();
                foreach (ServerObject serverObject in _serverObjects)
                {
                    try
                    {

                        T tmpObject = GetObjectFromServerObject<T>(serverObject);
                        if (resultDict.ContainsKey(tmpObject.Guid))
                        {
                            T existing = resultDict[tmpObject.Guid];
                            if (tmpObject.RowVersion > existing.RowVersion)
                            {
                                resultDict.Add(tmpObject);
                            }
                        }
                        else
                        {
                            resultDict.Add(tmpObject);
                        }
                    }
                    catch (Exception ex)
                    {
                        TraceFileHelper.Exception(ex);
                    }
                }
                return resultDict;
            }
            return null;
        }

        /// <summary>
        /// Unlike GetDictionary, there is no try/catch, so one record that fails to decode throws
        /// out of the whole call. Duplicates and the input order are kept, and null input gives
        /// null.
        /// </summary>
        public static List<T> GetList<T>(List<ServerObject> _serverObjects) where T : AbstractObject
        {
            if (_serverObjects != null)
            {
                List<T> resultList = new List<T>();
                foreach (ServerObject serverObject in _serverObjects)
                {
                    T tmpObject = GetObjectFromServerObject<T>(serverObject);
                    resultList.Add(tmpObject);
                }
                return resultList;
            }
            return null;
        }

        /// <summary>
        /// After decoding, RowVersion and Active are overwritten from the record's own columns, so
        /// the stored row's values win over whatever was serialized. A Client also gets LibraryGuid
        /// from GrandparentGuid, or Guid.Empty when that is null. Expects a non-null record;
        /// GetObject&lt;T&gt; does that check.
        /// </summary>
        public static T GetObjectFromServerObject<T>(ServerObject _serverObject) where T : AbstractObject
        {
            T resultObject = default(T);
            QueuedObject queuedObject = ServerObjectManager.GetQueuedObjectFromServerObject(_serverObject);
            resultObject = QueuedObject.GetObject<T>(queuedObject);
            resultObject.RowVersion = _serverObject.RowVer;
            resultObject.Active = _serverObject.Active;
            if (resultObject is Client)
                (resultObject as Client).LibraryGuid = _serverObject.GrandparentGuid.GetValueOrDefault(Guid.Empty);
            return resultObject;
        }

        /// <summary>
        /// BinarySerialized data is decompressed and then deserialized; every other storage format
        /// is read with QueuedObject.DeserializeFromBytes with the true flag.
        /// </summary>
        public static QueuedObject GetQueuedObjectFromServerObject(ServerObject _serverObject)
        {
            QueuedObject queuedObject = null;

            if (_serverObject.StorageFormat == Enums.DataStorageFormat.BinarySerialized)
            {
                queuedObject = BinarySerializationHelper.DecompressAndDeserializeObject<QueuedObject>(_serverObject.Data);
            }
            else
            {
                queuedObject = QueuedObject.DeserializeFromBytes(_serverObject.Data, true);
            }
            return queuedObject;
        }

        /// <summary>
        /// A null record gives default(T), which is null here because T is constrained to
        /// AbstractObject.
        /// </summary>
        public static T GetObject<T>(ServerObject _serverObject) where T : AbstractObject
        {
            if (_serverObject != null)
            {
                T resultObject = GetObjectFromServerObject<T>(_serverObject);
                return resultObject;
            }
            return default(T);
        }

        /// <summary>
        /// Picks the concrete type from the record's ObjectType. BlobPointer records decode as
        /// DBBlob, and any type without a case returns null.
        /// </summary>
        public static AbstractObject GetObject(ServerObject _serverObject)
        {
            switch (_serverObject.ObjectType)
            {
                case BiomeObjectTypeID.BiomeApplication:
                    return ServerObjectManager.GetObject<BiomeApplication>(_serverObject);
                case BiomeObjectTypeID.BiomeSystem:
                    return ServerObjectManager.GetObject<BiomeSystem>(_serverObject);
                case BiomeObjectTypeID.Client:
                    return ServerObjectManager.GetObject<Client>(_serverObject);
                case BiomeObjectTypeID.Form:
                    return ServerObjectManager.GetObject<Form>(_serverObject);
                case BiomeObjectTypeID.FormType:
                    return ServerObjectManager.GetObject<FormType>(_serverObject);
                case BiomeObjectTypeID.DocumentTypeGroup:
                    return ServerObjectManager.GetObject<DocumentTypeGroup>(_serverObject);
                case BiomeObjectTypeID.Inspection:
                    return ServerObjectManager.GetObject<Inspection>(_serverObject);
                case BiomeObjectTypeID.Item:
                    return ServerObjectManager.GetObject<Item>(_serverObject);
                case BiomeObjectTypeID.ItemType:
                    return ServerObjectManager.GetObject<ItemType>(_serverObject);
                case BiomeObjectTypeID.InspectionType:
                    return ServerObjectManager.GetObject<InspectionType>(_serverObject);
                case BiomeObjectTypeID.ListType:
                    return ServerObjectManager.GetObject<ListType>(_serverObject);
                case BiomeObjectTypeID.ListTypeGroup:
                    return ServerObjectManager.GetObject<ListTypeGroup>(_serverObject);
                case BiomeObjectTypeID.ListValue:
                    return ServerObjectManager.GetObject<ListValue>(_serverObject);
                case BiomeObjectTypeID.ObjectType:
                    return ServerObjectManager.GetObject<ObjectType>(_serverObject);
                case BiomeObjectTypeID.Party:
                    return ServerObjectManager.GetObject<Party>(_serverObject);
                case BiomeObjectTypeID.SettingType:
                    return ServerObjectManager.GetObject<SettingType>(_serverObject);
                case BiomeObjectTypeID.SystemUser:
                    return ServerObjectManager.GetObject<SystemUser>(_serverObject);
                case BiomeObjectTypeID.SystemUserPosition:
                    return ServerObjectManager.GetObject<SystemUserPosition>(_serverObject);
                case BiomeObjectTypeID.BlobPointer:
                    return ServerObjectManager.GetObject<DBBlob>(_serverObject);
                case BiomeObjectTypeID.InstantiationMap:
                    return ServerObjectManager.GetObject<InstantiationMap>(_serverObject);
                case BiomeObjectTypeID.InstantiationGroup:
                    return ServerObjectManager.GetObject<InstantiationGroup>(_serverObject);
                case BiomeObjectTypeID.WorkflowType:
                    return ServerObjectManager.GetObject<WorkflowType>(_serverObject);
                case BiomeObjectTypeID.ReportRenderRequest:
                    return ServerObjectManager.GetObject<ReportRenderRequest>(_serverObject);
            }
            return null;
        }

        /// <summary>
        /// Decodes only the list's last entry by index; a null or empty list gives null through
        /// GetLast and GetObject&lt;T&gt;.
        /// </summary>
        public static T GetObject<T>(List<ServerObject> _serverObjects) where T : AbstractObject
        {
            ServerObject lastServerObject = ServerObjectManager.GetLast(_serverObjects);
            return ServerObjectManager.GetObject<T>(lastServerObject);
        }

        #endregion

        public List<Guid> GetLineage(IDbTransaction _trans, Guid _keysetGuid, Guid _docGuid)
        {
            // Runs inside the caller's transaction, which may be null if the DAO allows it.
            return m_ServerObjectDAO.GetDocLineage(_trans, _keysetGuid, _docGuid);
        }

        /// <summary>
        /// Takes the time from the DAO instead of the local clock, so callers can compare it with
        /// values stored on the server.
        /// </summary>
        public DateTime GetDBDateTime()
        {
            return m_ServerObjectDAO.GetDate();
        }

        /// <summary>
        /// Opens one connection from the Item data layer and runs every per-type rollback in a
        /// single transaction. If any step throws, the whole set is rolled back and the exception
        /// rethrown. The finally block disposes the transaction, then releases and disposes the
        /// connection, on success and on failure alike.
        /// </summary>
        public void Rollback(Guid _keysetGuid, CacheInfo _rowVersions)
        {
            IDbTransaction trans = null;
            IDbConnection conn = null;
            try
            {
                conn = GetDOConnection(BiomeObjectTypeID.Item);
                TraceFileHelper.Info("Creating transaction.");
                trans = BeginDOTransaction(conn);
                Rollback(trans, _keysetGuid, _rowVersions);
                TraceFileHelper.Info("Committing transaction.");
                CommitDOTransaction(trans);
            }
            catch (Exception ex)
            {
                // trans is still null if getting the connection or beginning the transaction
                // failed, and then there is nothing to roll back.
                if (trans != null)
                {
                    TraceFileHelper.Info("Rolling back transaction.");
                    RollbackDOTransaction(trans);
                }
                throw ex;
            }
            finally
            {
                if (trans != null)
                {
                    trans.Dispose();
                    trans = null;
                }
                if (conn != null)
                {
                    // Release goes through the same data layer the connection came from, before
                    // Dispose.
                    ReleaseDOConnection(conn, BiomeObjectTypeID.Item);
                    conn.Dispose();
                    conn = null;
                }
            }
        }

        /// <summary>
        /// Resets type and user records one object type at a time to the matching cached version in
        /// _rowVersions, all in the caller's transaction and in this fixed order. DocumentTypeGroup
        /// uses FormTypeGroupLastVersion. Item, Inspection and Form records have no step here.
        /// </summary>
        public void Rollback(IDbTransaction _transaction, Guid _keysetGuid, CacheInfo _rowVersions)
        {
            TraceFileHelper.Info("Rolling back ItemTypes...");
            this.Rollback(_transaction, _keysetGuid, BiomeObjectTypeID.ItemType, _rowVersions.ItemTypeLastVersion);
            TraceFileHelper.Info("Rolling back InspectionTypes...");
            this.Rollback(_transaction, _keysetGuid, BiomeObjectTypeID.InspectionType, _rowVersions.InspectionTypeLastVersion);
            TraceFileHelper.Info("Rolling back FormTypes...");
            this.Rollback(_transaction, _keysetGuid, BiomeObjectTypeID.FormType, _rowVersions.FormTypeLastVersion);
            TraceFileHelper.Info("Rolling back DocTypeGroups...");
            this.Rollback(_transaction, _keysetGuid, BiomeObjectTypeID.DocumentTypeGroup, _rowVersions.FormTypeGroupLastVersion);
            TraceFileHelper.Info("Rolling back SystemUsers...");
            this.Rollback(_transaction, _keysetGuid, BiomeObjectTypeID.SystemUser, _rowVersions.SystemUsersLastVersion);
            TraceFileHelper.Info("Rolling back Parties...");
            this.Rollback(_transaction, _keysetGuid, BiomeObjectTypeID.Party, _rowVersions.PartyLastVersion);
            TraceFileHelper.Info("Rolling back Client...");
            this.Rollback(_transaction, _keysetGuid, BiomeObjectTypeID.Client, _rowVersions.ClientLastVersion);
            TraceFileHelper.Info("Rolling back ListValues...");
            this.Rollback(_transaction, _keysetGuid, BiomeObjectTypeID.ListValue, _rowVersions.ListValueLastVersion);
            TraceFileHelper.Info("Rolling back ListTypeGroups...");
            this.Rollback(_transaction, _keysetGuid, BiomeObjectTypeID.ListTypeGroup, _rowVersions.ListTypeGroupLastVersion);
            TraceFileHelper.Info("Rolling back ListTypes...");
            this.Rollback(_transaction, _keysetGuid, BiomeObjectTypeID.ListType, _rowVersions.ListTypeLastVersion);
            TraceFileHelper.Info("Rolling back WorkflowTypes...");
            this.Rollback(_transaction, _keysetGuid, BiomeObjectTypeID.WorkflowType, _rowVersions.WorkflowTypeLastVersion);
            TraceFileHelper.Info("Rolling back ReportRenderRequests...");
            this.Rollback(_transaction, _keysetGuid, BiomeObjectTypeID.ReportRenderRequest, _rowVersions.ReportRenderRequestVersion);

        }

        /// <summary>
        /// Private per-type step; all the work is done by the DAO's Rollback with the given
        /// version.
        /// </summary>
        private void Rollback(IDbTransaction _transaction, Guid _keysetGuid, BiomeObjectTypeID _typeId, ulong _version)
        {
            m_ServerObjectDAO.Rollback(_transaction, _keysetGuid, _typeId, _version);
        }

        /// <summary>
        /// A second call finds the field already null and does nothing. Any other instance member
        /// called afterwards has no DAO to use.
        /// </summary>
        public void Dispose()
        {
            if (m_ServerObjectDAO != null)
            {
                m_ServerObjectDAO.Dispose();
                m_ServerObjectDAO = null;
            }
        }

        #region Wrappers

        #region IDataObjectDataLayer Methods

        /// <summary>
        /// The data layer is chosen by object type. The caller owns the connection and should hand
        /// it back with ReleaseDOConnection and the same type id, as Rollback does.
        /// </summary>
        public IDbConnection GetDOConnection(BiomeObjectTypeID _biomeObjectTypeId)
        {
            return m_ServerObjectDAO.GetDataLayer(_biomeObjectTypeId).GetConnection();
        }

        /// <summary>
        /// Thin wrapper over IDbConnection.BeginTransaction; it needs no DAO.
        /// </summary>
        public IDbTransaction BeginDOTransaction(IDbConnection _connection)
        {
            return _connection.BeginTransaction();
        }
        /// <summary>
        /// Commits the caller's transaction directly.
        /// </summary>
        public void CommitDOTransaction(IDbTransaction _transaction)
        {
            _transaction.Commit();
        }
        /// <summary>
        /// Rolls back the caller's transaction directly.
        /// </summary>
        public void RollbackDOTransaction(IDbTransaction _transaction)
        {
            _transaction.Rollback();
        }
        /// <summary>
        /// Only closes the connection through its data layer; disposing it is left to the caller,
        /// as Rollback does afterwards.
        /// </summary>
        public void ReleaseDOConnection(IDbConnection _connection, BiomeObjectTypeID _biomeObjectTypeId)
        {
            m_ServerObjectDAO.GetDataLayer(_biomeObjectTypeId).CloseConnectionIfOpen(_connection);
        }

        #endregion

        /// <summary>
        /// Forwards to the DAO's DeactivateChildrenOfInstance for the given instance.
        /// </summary>
        public void DeactivateChildrenOfInstace(BiomeObjectTypeID _objectType, Guid _keysetGuid, Guid _objectGuid)
        {
            m_ServerObjectDAO.DeactivateChildrenOfInstance(_objectType, _keysetGuid, _objectGuid);
        }

        /// <summary>
        /// Forwards to the DAO's ArchiveDeactivated inside the caller's transaction, for one object
        /// type and keyset.
        /// </summary>
        public void ArchiveAndRemoveDeactivated(IDbTransaction _transaction, BiomeObjectTypeID _id, Guid _keysetGuid)
        {
            m_ServerObjectDAO.ArchiveDeactivated(_transaction, _id, _keysetGuid);
        }

        /// <summary>
        /// Count of inactive records of one type in a keyset, as the DAO reports it.
        /// </summary>
        public int GetInactiveCount(BiomeObjectTypeID _id, Guid _keysetGuid)
        {
            return m_ServerObjectDAO.GetInactiveCount(_id, _keysetGuid);
        }
        #endregion
    }
}
