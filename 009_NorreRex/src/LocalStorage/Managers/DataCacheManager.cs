/*
 * Manages the local cache's storage by owning five DAOs and a separate query data layer, then
 * routing persist, read, count, index and delete calls to them. Objects enter through the Persist
 * overloads. List values become list-value rows, and other AbstractObjects become DataObject rows
 * with keys and relationships. Document types also get their per-type user-properties table
 * validated. Deletes clear relationships, keys, identifiers and type-specific data, and can
 * descend through children. Every transaction comes from DataObjectDAO and is handed to all the
 * other DAOs; overloads without a transaction open and commit their own. Persist stamps
 * AbstractObjects with the id that LoadCacheInstanceId sets, so LoadCacheInstanceId is meant to
 * run first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Enums;
using NorreRex.Exceptions;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.LocalStorage.DAOs;
using NorreRex.LocalStorage.DataCache;
using NorreRex.LocalStorage.Factories;
using NorreRex.LocalStorage.Helpers;
using NorreRex.Objects;
using NorreRex.Objects.Constants;

namespace NorreRex.LocalStorage.Managers
{

    /// <summary>
    /// Internal manager responsible for all operations performed against the local, mobile cache.  This class
    /// isn't really for use by 3MC or the application.  Instead, use the manager classes that perform higher-level
    /// activities against this class.
    /// </summary>
    public class DataCacheManager : IDisposable
    {
        private IDbConnection m_Connection;
        /// <summary>
        /// Signature of the handler that Delete calls when it removes a BlobPointer row; the
        /// handler receives the pointer read back in that same transaction.
        /// </summary>
        public delegate void DeleteMediaDelegate(BlobPointer _ptr);
        /// <summary>
        /// Raised only from Delete(IDbTransaction, Guid, bool), and only when at least one handler
        /// is attached.
        /// </summary>
        public event DeleteMediaDelegate DeleteMedia;
        readonly AbstractLocalDatabaseCache m_LocalDatabaseCache;
        /// <summary>
        /// Handed to every DAO and to DBFactory in the constructor, so all of them draw connections
        /// from the same manager.
        /// </summary>
        readonly AbstractConnectionManager m_ConnectionManager;
        /// <summary>
        /// Static, so one lock is shared by every DataCacheManager in the process; only the
        /// non-transactional Delete takes it.
        /// </summary>
        private static object m_lockObject = new object();
        private DatabaseConfig m_dbConfig;

        /// <summary>
        /// Data layer shared by every UserPropertiesQueryDAO this class builds. It is separate from
        /// the layers the five DAOs use, and Dispose releases it.
        /// </summary>
        private AbstractDataLayer m_queryDAODataLayer = null;

        /// <summary>
        /// Stays Guid.Empty until LoadCacheInstanceId runs; Persist copies it into
        /// LastCacheIdentifier on non-incremental AbstractObjects.
        /// </summary>
        private Guid m_cacheInstanceId;
        /// <summary>
        /// I just loaded this Cache to disk, and I need to check that the CacheInstanceID on any objects I read from the server match this guid.
        /// </summary>
        public void LoadCacheInstanceId()
        {            
            Guid _instanceId = Guid.Empty;
            // Reads the version record stored under the DATABASE_VERSION guid and deserializes it
            // to VersionValidation to get the stored instance id.
            var _loadedVersion = GetDataObject(GuidConstants.DATABASE_VERSION, DataObjectGetType.Normal).GetObject<VersionValidation>();
            _instanceId = _loadedVersion.CacheInstanceId;


            // An empty id is replaced once and written back, so every later load reads the same id
            // instead of generating a new one.
            if (_instanceId == Guid.Empty)
            {  // This only happens on upgrade
                _instanceId = Guid.NewGuid();
                _loadedVersion.CacheInstanceId = _instanceId;
                // Assigned before Persist runs, so if the version record goes through the
                // AbstractObject path, its LastCacheIdentifier is stamped with the new id and not
                // an empty one.
                m_cacheInstanceId = _instanceId;
                // No transaction is passed, so this goes through Persist(DataObject, bool), which
                // opens, commits and closes its own connection.
                Persist(BiomeObjectTypeID.Version, _loadedVersion, null, null);
            }
            else
            {
                m_cacheInstanceId = _instanceId;
            }
        }
        public Guid CacheInstanceId { get { return m_cacheInstanceId; } }

        private object LockObject
        {
            get
            {
                return m_lockObject;
            }
        }

        /// <summary>
        /// TRUE for demo mode, which means that the data cache disables certain saves.  Not that if we ever fix this, this code will
        /// need to be revisted to pull in all Reporting Processor objects that arrive.
        /// </summary>
        public Boolean DemoMode { get; set; }

        /// <summary>
        /// Exposes the query data layer, not the DataObjectDAO layer used for transactions.
        /// </summary>
        public AbstractDataLayer DataLayer
        {
            get
            {
                return m_queryDAODataLayer;
            }
        }

        /// <summary>
        /// This class is not thread-safe because the connection isn't thread safe. 2 Options, create a factory that 
        /// adds a new data cache manager for each thread.  Or just use this class only on one thread.
        /// </summary>
        public DataCacheManager(AbstractLocalDatabaseCache _localDatabaseCache, DatabaseConfig _dbConfig, AbstractConnectionManager _connMan)
        {
            // Any of the five DAOs or the query layer can be used once the constructor returns;
            // none of them is created lazily.
            m_dbConfig = _dbConfig;
            m_LocalDatabaseCache = _localDatabaseCache;
            m_ConnectionManager = _connMan;
            // All five DAOs share the connection manager and config; the last constructor flag is
            // true only for DocIDDAO.
            DataObjectDAO = new DataObjectDAO(m_ConnectionManager, m_dbConfig,false);
            DataKeyDAO = new DataKeyDAO(m_ConnectionManager, m_dbConfig, false);
            DataRelationshipDAO = new DataRelationshipDAO(m_ConnectionManager, m_dbConfig, false);
            ListValueDAO = new ListValueDAO(m_ConnectionManager, m_dbConfig, false);
            DocIDDAO = new DocumentIdentifierDAO(m_ConnectionManager, m_dbConfig, true);

           // One data layer is created here for all user-properties query DAOs, instead of each
           // one opening its own.
           m_queryDAODataLayer = DBFactory.GetDataLayer(m_ConnectionManager, m_dbConfig, "");

           // InsertOnly is set on all five DAOs after construction, not through their
           // constructors.
           DataObjectDAO.InsertOnly = true;
           DataKeyDAO.InsertOnly = true;
           DataRelationshipDAO.InsertOnly = true;
           ListValueDAO.InsertOnly = true;
           DocIDDAO.InsertOnly = true;
        }

        /// <summary>
        /// Does updates on the sql server statistics statement. This can slow things down during a sync. Putting it here
        /// so it doesn't get done with each signature pull from block 1.
        /// </summary>
        public void UpdateStatistics()
        {
            TraceFileHelper.Info("Updating Statistics - Beginning");
            // Each DAO refreshes its own statistics in turn. If one throws, the DAOs after it are
            // skipped and the "Complete" trace line is not written.
            DataRelationshipDAO.UpdateStatistics();
            DataKeyDAO.UpdateStatistics();
            ListValueDAO.UpdateStatistics();
            DocIDDAO.UpdateStatistics();
            DataObjectDAO.UpdateStatistics();
            TraceFileHelper.Info("Updating Statistics - Complete");
        }

        public DataObjectDAO DataObjectDAO { get; private set; }
        public DataKeyDAO DataKeyDAO { get; private set; }
        public DataRelationshipDAO DataRelationshipDAO { get; private set; }
        public ListValueDAO ListValueDAO { get; private set; }
        public DocumentIdentifierDAO DocIDDAO { get; private set; }

        /// <summary>
        /// Runs without a transaction, so the ID lookup and the writes in the full overload each
        /// run on their own.
        /// </summary>
        public void Index(AbstractDocument _doc, AbstractDocumentType _docType)
        {
            Index(null, _doc, _docType);
        }

        /// <summary>
        /// This function should be called after a docType sync on pull here on device and on server push.
        /// This should also be called after a ListValueAdd, within a ListType.
        /// </summary>
        public void CreateIndexes()
        {
            TraceFileHelper.Info("Create Indexes - Beginning");
            // Builds the indexes for the relationship, key, list-value and data-object tables, in
            // that order.
            DataRelationshipDAO.CreateIndexes();
            DataKeyDAO.CreateIndexes();
            ListValueDAO.CreateIndexes();
            DataObjectDAO.CreateIndexes();
            TraceFileHelper.Info("Create Indexes - Complete");
        }

        public void IndexType(IDbTransaction _transaction, AbstractDocumentType _docType)
        {
            // A null doc type is ignored. Otherwise only the type's table is checked, and no
            // document rows are written.
            if (_docType != null)
            {                
                // May return a cached DAO for this doc type guid rather than building one,
                // depending on m_UPQDs and CacheUPQDsInMemory.
                var _userQueryDAO = GetQueryDAO(_transaction,_docType);
                _userQueryDAO.ValidateTable(_transaction);
            }
        }

        /// <summary>
        /// We have just validated a document, or we need to re-index all docs due to a Doc Type Change.</summary>
        /// <param name="_transaction">Transacation</param>
        /// <param name="_doc">null to just build this doc type TABLE</param>
        /// <param name="_docType">Doc type to check</param>
        public void Index(IDbTransaction _transaction, AbstractDocument _doc, AbstractDocumentType _docType)
        {
           // With a null document nothing at all is done, not even a table check; use IndexType
           // for that.
           if (_doc != null)
            {
                int _id;

                var _userQueryDAO =  GetQueryDAO(_transaction,_docType);

                if (_transaction != null)
                {
                    // Looks up the integer id of the document's DataObject row. The row must
                    // already exist, so Index is called after the document itself has been
                    // persisted.
                    _id = DataObjectDAO.GetID(_transaction, _doc.Guid);
                }
                else
                {
                    _id = DataObjectDAO.GetID(_doc.Guid);
                }
                // The user-properties row is stored against that integer id, which ties it to the
                // DataObject row.
                _userQueryDAO.Persist(_transaction, _doc, _id);
                // Existing identifiers are removed before the new set is written, so identifiers
                // from an earlier version of the document do not remain.
                DocIDDAO.DeleteKeys(_transaction, _doc.Guid);
                var _docIdentifiers = CachingHelper.GetDocIdentifiers(_doc, _docType);
                DocIDDAO.Persist(_transaction, _doc.Guid, _docIdentifiers);
            }
        }

        public void DeindexDocType(IDbTransaction _transaction, DataObject _docType)
        {
            // An empty or null guid skips all work, because the table and the identifiers are both
            // found through this guid.
            if (!GuidHelper.IsNullOrEmpty(_docType.Guid))
            {
                AbstractDocumentType _type = null;
                // Only the concrete subtype and the guid are needed to reach the query DAO. Any
                // DataObjectType other than ItemType or InspectionType is treated as a FormType.
                if (_docType.DataObjectType == typeof(ItemType))
                {
                    _type = new ItemType();
                }
                else if (_docType.DataObjectType == typeof(InspectionType))
                {
                    _type = new InspectionType();
                }
                else
                {
                    _type = new FormType();
                }

                _type.Guid = _docType.Guid;
                // Truncation empties the type's user-properties table. Then the document
                // identifiers recorded under this doc type guid are deleted in the same
                // transaction.
                GetQueryDAO(_transaction,_type).TruncateTable(_transaction);
                DocIDDAO.DeleteByDocumentTypeGuid(_transaction, _docType.Guid);
            }
        }

        /// <summary>
        /// Per-instance cache of query DAOs keyed by document-type guid; GetQueryDAO,
        /// SetQueryDAOCache and LoadQueryDAOs all read or replace it.
        /// </summary>
        private Dictionary<Guid, UserPropertiesQueryDAO> m_UPQDs = new Dictionary<Guid, UserPropertiesQueryDAO>();

        public void SetQueryDAOCache(Dictionary<Guid,UserPropertiesQueryDAO> _daos)
        {
            // Takes the caller's dictionary by reference, so later additions through GetQueryDAO
            // also appear in it. Null is accepted and is replaced with a new dictionary the next
            // time a DAO is cached.
            m_UPQDs = _daos;
        }

        public UserPropertiesQueryDAO GetQueryDAO(IDbTransaction _transaction, AbstractDocumentType _docType)
        {
            // A cache hit returns the stored DAO, even though it may have been built under a
            // different transaction.
            if (m_UPQDs != null && m_UPQDs.ContainsKey(_docType.Guid)) 
            {
                TraceFileHelper.Debug("==CacheFound==");
                return m_UPQDs[_docType.Guid];
            }

            TraceFileHelper.Debug("==NewDao==");


            // On a miss a new DAO is built, bound to the given transaction and the shared query
            // data layer.
            var _userQueryDAO = new UserPropertiesQueryDAO(m_queryDAODataLayer, _docType, _transaction);
            // The DAO is stored only when CacheUPQDsInMemory is set; otherwise every call builds a
            // fresh one. Add cannot collide here because the key was just found to be absent.
            if (CacheUPQDsInMemory)
            {
                TraceFileHelper.Debug("==AddedToCache==");
                if (m_UPQDs == null)
                {
                    m_UPQDs = new Dictionary<Guid, UserPropertiesQueryDAO>();
                }

                m_UPQDs.Add(_docType.Guid, _userQueryDAO);
            }

            return _userQueryDAO;
        }

        /// <summary>
        /// Use the dataobject DAO for all transaction stuff.
        /// </summary>
        /// <returns></returns>
        public IDbConnection GetDOConnection()
        {
            // These five helpers all go through DataObjectDAO. For one unit of work, call
            // GetDOConnection and BeginDOTransaction, pass that transaction to the Persist, Index
            // or Delete overloads, then commit or roll back and call ReleaseDOConnection.
            return DataObjectDAO.GetDataLayer().GetConnection();
        }

        public void ReleaseDOConnection(IDbConnection _connection)
        {
            DataObjectDAO.GetDataLayer().CloseConnectionIfOpen(_connection);
        }

        public IDbTransaction BeginDOTransaction(IDbConnection _connection)
        {
            return DataObjectDAO.BeginTransaction(_connection);
        }

        public void CommitDOTransaction(IDbTransaction _transaction)
        {
            DataObjectDAO.CommitTransaction(_transaction);
        }

        public void RollbackDOTransaction(IDbTransaction _transaction)
        {
            DataObjectDAO.RollbackTransaction(_transaction);
        }

        /// <summary>
        /// The Persist overloads without a transaction or without _localOnly all forward to the
        /// full overload, with a null transaction and _localOnly false where missing.
        /// </summary>
        public bool Persist(BiomeObjectTypeID _objectTypeID, IQueueSerializable _serializableObject, Guid? _parentGuid = null, AbstractObject _typeObject = null)
        {
            return Persist(null, _objectTypeID, _serializableObject, _parentGuid, _typeObject);
        }
        public bool Persist(BiomeObjectTypeID _objectTypeID, IQueueSerializable _serializableObject, Guid? _parentGuid, AbstractObject _typeObject, bool _localOnly)
        {
            return Persist(null, _objectTypeID, _serializableObject, _parentGuid, _typeObject, _localOnly);
        }
        public bool Persist(IDbTransaction _transaction, BiomeObjectTypeID _objectTypeID, IQueueSerializable _serializableObject, 
                            Guid? _parentGuid, AbstractObject _typeObject = null)
        {
            return Persist(_transaction, _objectTypeID, _serializableObject, _parentGuid, _typeObject,false);
        }

        public bool Persist(IDbTransaction _transaction, BiomeObjectTypeID _objectTypeID, IQueueSerializable _serializableObject, Guid? _parentGuid, AbstractObject _typeObject, bool _localOnly)
        {
            bool _bRetval = false;

            // Partially loaded heavy objects are rejected before anything is written, so an
            // incomplete object cannot overwrite a complete stored one.
            if ((_serializableObject is IHeavyQueuedSerializable) && ((IHeavyQueuedSerializable)_serializableObject).IsPartialyLoaded)
            {
                throw new Exception("Attempting to persist partially loaded IHeavyQueuedSerializable.");
            }

            Guid? _myParentGuid = _parentGuid;

            // An explicit parent guid wins. For example, if null is passed for an IHasParent whose
            // ParentObjectGuid is P, the object is stored under P.
            if (GuidHelper.IsNullOrEmpty(_myParentGuid) && _serializableObject is IHasParent)
            {
                _myParentGuid = ((IHasParent)_serializableObject).ParentObjectGuid;
            }


            // .....Handle List Values.....
            if (_serializableObject is ListValue)
            {
                // List values go to the list-value table instead of the DataObject table; the
                // parent guid and type object are not used on this path.
                _bRetval = PersistListValue(_transaction, (ListValue)_serializableObject);
            }
            // .....Handle Biome Objects.....
            else if (_serializableObject is AbstractObject)
            {
                // Objects flagged IncrementalPerist keep their existing LastCacheIdentifier; all
                // others are stamped with this cache's instance id.
                if (!((AbstractObject)_serializableObject).IncrementalPerist)
                {
                    ((AbstractObject)_serializableObject).LastCacheIdentifier = m_cacheInstanceId;
                }
                NorreRex.Helpers.TraceFileHelper.DebugStartWatch("DataCacheManger Get Data Object");
                // The factory turns the object into a DataObject row carrying its keys and
                // relationships, under the resolved parent guid.
                var _dataObject = DataObjectFactory.GetDataObject(_objectTypeID, (AbstractObject)_serializableObject, _myParentGuid, _typeObject);
                NorreRex.Helpers.TraceFileHelper.DebugStopWatch("DataCacheManger Get Data Object");
                // Every save through this path flags the row "N" in UpdatedInReporting, whatever
                // value the row had before.
                _dataObject.UpdatedInReporting = "N";

                NorreRex.Helpers.TraceFileHelper.DebugStartWatch("DataCacheManger Persist");
                if (_transaction != null)
                {
                    // With a transaction the rows join the caller's unit of work. Without one,
                    // Persist(DataObject, bool) commits them on its own before the table check
                    // below.
                    _bRetval = Persist(_transaction, _dataObject, _localOnly);
                }
                else
                {
                    _bRetval = Persist(_dataObject, _localOnly);
                }
                NorreRex.Helpers.TraceFileHelper.DebugStopWatch("DataCacheManger Persist");

                // If this is a document type, let's build a user properties table for this object
                if (_bRetval && (_objectTypeID == BiomeObjectTypeID.ItemType
                                || _objectTypeID == BiomeObjectTypeID.InspectionType
                                || _objectTypeID == BiomeObjectTypeID.FormType))
                {
                    var _docType = (AbstractDocumentType)_serializableObject;
                    // Cached question types are cleared before the table check runs against this
                    // type.
                    _docType.ClearCachedQuestionTypes();
                    // A new DAO is built here instead of calling GetQueryDAO, so a DAO cached for
                    // this guid is neither used nor replaced.
                    var _queryDAO = new UserPropertiesQueryDAO( m_queryDAODataLayer, _docType, _transaction);
                    _queryDAO.ValidateTable(_transaction);
                }
            }

            // Objects that are neither a ListValue nor an AbstractObject store nothing, and the
            // result is false.
            return _bRetval;
        }


        public bool PersistListValue(IDbTransaction _transaction, ListValue _value)
        {
            // List values are always stamped with SERVER_LCI, not with this cache's instance id.
            _value.LastCacheIdentifier = GuidConstants.SERVER_LCI;
            // Success means the DAO reported at least one affected row.
            var _retval = ListValueDAO.Persist(_transaction, _value) > 0 ;
            
            return _retval;
        }

        public AbstractLocalDatabaseCache LocalDatabaseCache
        {
            get
            {
                return m_LocalDatabaseCache;
            }
        }

        /// <summary>
        /// Persist the dataObject, which includes its children.  This version commits changes at the end of the 
        /// operation.
        /// </summary>
        /// <param name="_dataObject"></param>
        public bool Persist(DataObject _dataObject)
        {
            return Persist(_dataObject,false);
        }
        /// <summary>
        /// Opens its own connection and transaction from DataObjectDAO and commits at the end. An
        /// exception skips the commit, propagates after the finally block, and leaves the result
        /// unset.
        /// </summary>
        public bool Persist(DataObject _dataObject, bool _localOnly)
        {
            IDbConnection _connection = null;
            IDbTransaction _transaction = null;

            bool _bRetval = false;

            try
            {
                TraceFileHelper.Info("Persisting Object {0} data size {1}", _dataObject.DataObjectType, _dataObject.Data.Length);
                _connection = DataObjectDAO.GetDataLayer().GetConnection();
                _transaction = DataObjectDAO.BeginTransaction(_connection);
                Persist(_transaction, _dataObject, _localOnly);
                DataObjectDAO.CommitTransaction(_transaction);
                _bRetval = true;
            }
            finally
            {
                // Runs on both success and failure: the transaction is disposed first, then the
                // connection is closed if it is still open.
                if (_transaction != null)
                {
                    _transaction.Dispose();
                }

                if (_connection != null)
                {
                    DataObjectDAO.GetDataLayer().CloseConnectionIfOpen(_connection);
                }                                
            }

            return _bRetval;
        }
         public bool Persist(IDbTransaction _transaction, DataObject _dataObject)
        {
            return Persist(_transaction, _dataObject,false);
        }

         public bool Persist(IDbTransaction _transaction, DataObject _dataObject,bool _localOnly)
        {
            // Every DataObject row written here is stamped SERVER_LCI. This is separate from the
            // LastCacheIdentifier set on the AbstractObject before conversion.
            _dataObject.LastCacheIdentifier = GuidConstants.SERVER_LCI;
            // If no row is written, the method returns false and the keys and relationships are
            // not stored.
            if (DataObjectDAO.Persist(_transaction, _dataObject) == 0)
            {
                return false;
            }

            foreach (var _key in _dataObject.Keys)
            {
                // Each key is pointed at its owning object's guid before saving. Keys whose Value
                // is null are skipped entirely.
                _key.DataObjectGuid = _dataObject.Guid;
                if (_key.Value != null)
                    DataKeyDAO.Persist(_transaction, _key);
            }

            foreach (var _relationship in _dataObject.Relationships)
            {
                // Relationships are saved as the factory built them, with no guid rewritten.
                DataRelationshipDAO.Persist(_transaction, _relationship);
            }

            return true;
        }

         /// <summary>
         /// Outside demo mode every object counts as savable. In demo mode only
         /// ReportRenderRequest, ReportingMediaRequest, ReportingQueueItem and IpAssociection do;
         /// for example, an Item returns false.
         /// </summary>
         private bool IsDemoSavable(DataObject _dataObject)
         {
             if (!DemoMode)
             {
                 return true;
             }

            BiomeObjectTypeID _objectTypeID = BiomeTypeHelper.GetBiomeObjectTypeID(_dataObject.DataObjectType);
            if (_objectTypeID == BiomeObjectTypeID.ReportRenderRequest ||
                _objectTypeID == BiomeObjectTypeID.ReportingMediaRequest ||
                _objectTypeID == BiomeObjectTypeID.ReportingQueueItem  ||
                _objectTypeID == BiomeObjectTypeID.IpAssociection)
            {
                return true;
            }           

            return false;
         }

         /// <summary>
         /// Returns true for exactly eighteen types, from Item through ReportingMediaRequest. The
         /// checks compare exact Type equality, so subclasses of these types return false.
         /// </summary>
         private bool ShouldBePersistedToServer(DataObject _dataObject)
         {
            if (_dataObject.DataObjectType == typeof(Item))
            {
                return true;
            }

            if (_dataObject.DataObjectType == typeof(Inspection))
            {
                return true;
            }

            if (_dataObject.DataObjectType == typeof(Form))
            {
                return true;
            }
             
            if (_dataObject.DataObjectType == typeof(DocumentTypeGroup))
            {
                return true;
            }

            if (_dataObject.DataObjectType == typeof(ItemType))
            {
                return true;
            }

            if (_dataObject.DataObjectType == typeof(InspectionType))
            {
                return true;
            }

            if (_dataObject.DataObjectType == typeof(FormType))
            {
                return true;
            }

            if (_dataObject.DataObjectType == typeof(InstantiationGroup))
            {
                return true;
            }

            if (_dataObject.DataObjectType == typeof(InstantiationMap))
            {
                return true;
            }

            if (_dataObject.DataObjectType == typeof(ListType))
            {
                return true;
            }

            if (_dataObject.DataObjectType == typeof(ListValue))
            {
                return true;
            }

            if (_dataObject.DataObjectType == typeof(ListTypeGroup))
            {
                return true;
            }

            if (_dataObject.DataObjectType == typeof(Client))
            {
                return true;
            }

            if (_dataObject.DataObjectType == typeof(Party))
            {
                return true;
            }

            if (_dataObject.DataObjectType == typeof(SystemUser))
            {
                return true;
            }

            if (_dataObject.DataObjectType == typeof(WorkflowType))
            {
                return true;
            }

            if (_dataObject.DataObjectType == typeof(ReportRenderRequest))
            {
                return true;
            }

            if (_dataObject.DataObjectType == typeof(ReportingMediaRequest))
            {
                return true;
            }

             return false;
         }

        public DataObject GetDataObject(Guid _dataObjectGuid, DataObjectGetType _getType)
        {
            return GetDataObject(null, _dataObjectGuid, _getType);
        }

        public DataObject GetDataObject(IDbTransaction _transaction, Guid _dataObjectGuid, DataObjectGetType _getType)
        {
            // The transaction may be null, in which case the DAO runs the read outside any
            // transaction.
            return DataObjectDAO.Get(_transaction, _dataObjectGuid, _getType);
        }

        public QueryResult GetDataObjectQueryResult(Guid _dataObjectGuid)
        {
            // Always reads at UltraLite depth; the caller cannot choose another.
            return DataObjectDAO.GetQueryResult(_dataObjectGuid, DataObjectGetType.UltraLite);
        }

        public int GetMaxDataObjectId()
        {
            // A caller can record this value and later pass it to GetDataObjectGuidsGreaterThanId
            // to get the guids of rows added since.
            return DataObjectDAO.GetMaxDataObjectId();
        }

        public List<Guid> GetDataObjectGuidsGreaterThanId(int _dataObjectId)
        {
            return DataObjectDAO.GetDataObjectGuidsGreaterThanId(_dataObjectId);
        }

       

        public List<Guid> GetDataObjectGuidsNotUpdatedInReportingByObjectType(Type _objectType)
        {
            return DataObjectDAO.GetDataObjectGuidsNotUpdatedInReportingByObjectType(_objectType);
        }
        /// <summary>
        /// Do not use this function!, Do not use GetQueryDAO
        /// </summary>
        /// <param name="_items"></param>
        public void LoadQueryDAOs(BiomeDictionary<AbstractObject> _items)
        {
            // Builds a new cache and validates every table outside any transaction before swapping
            // it in. If a cast fails or Add hits a duplicate guid, the exception leaves the old
            // cache in place.
            Dictionary<Guid, UserPropertiesQueryDAO> _cache = new Dictionary<Guid, UserPropertiesQueryDAO>();

            foreach (var _o in _items)
            {
                // Each value must be an AbstractDocumentType; any other object throws
                // InvalidCastException.
                AbstractDocumentType _docType = (AbstractDocumentType) _o.Value;
                var _daoObj = new UserPropertiesQueryDAO(m_queryDAODataLayer, _docType);
                _daoObj.ValidateTable(null);
                _cache.Add(_docType.Guid, _daoObj);
            }

            // Replaces the whole cache, whatever CacheUPQDsInMemory is set to.
            m_UPQDs = _cache;
        }

        public U GetDataObject<U>(Guid _dataObjectGuid, DataObjectGetType _getType)
        {
            return GetDataObject<U>(null, _dataObjectGuid, _getType);
        }

        public U GetDataObject<U>(IDbTransaction _transaction, Guid _dataObjectGuid, DataObjectGetType _getType)
        {
            return DataObjectDAO.Get<U>(_transaction, _dataObjectGuid, _getType);
        }
        public QueryResult GetQueryResult(Guid _objectguid)
        {
            return DataObjectDAO.GetQueryResult(_objectguid, DataObjectGetType.UltraLite);
        }
        public List<U> GetDataObjects<U>(DataObjectGetType _getType)
        {
            // The rows are selected by typeof(U), and each row is then deserialized to U.
            var _dataObjects = DataObjectDAO.GetDataObjects(typeof(U), _getType);
            var _retval = new List<U>();

            foreach (var _dataObject in _dataObjects)
            {
                // Null rows are skipped, so the list can be shorter than the number of rows the
                // DAO returned.
                if (_dataObject != null)
                {
                    _retval.Add(_dataObject.GetObject<U>());
                }
            }

            return _retval;
        }

        public int GetDataObjectCount<U>(Guid _parentGuid)
        {
            return DataObjectDAO.GetCountByParentAndType(_parentGuid, typeof(U));
        }

        public int GetDataObjectCount(Guid _parentGuid)
        {
            return DataObjectDAO.GetCountByParent(_parentGuid);
        }

        /// <summary>
        /// Counts the document types (item, inspection and form types) stored under the parent.
        /// </summary>
        public int GetChildCountByDocumentType(Guid _parentGuid)
        {
            // Sums three separate counts. For example, 2 item types, 1 inspection type and 0 form
            // types under the parent give 3.
            return GetDataObjectCount<ItemType>(_parentGuid) + GetDataObjectCount<InspectionType>(_parentGuid) + GetDataObjectCount<FormType>(_parentGuid);
        }

        public int GetDataObjectCountByTypeGuid(Guid _typeGuid)
        {
            return DataObjectDAO.GetCountByTypeGuid(_typeGuid);
        }

        public int GetDataObjectCount(Guid _parentGuid, Guid _typeGuid)
        {
            return DataObjectDAO.GetCountByParentAndTypeGuid(_parentGuid, _typeGuid);
        }

        public List<DataObject> GetDataObjects(Type _objectType, DataObjectGetType _getType)
        {
            return DataObjectDAO.GetDataObjects(_objectType, _getType);
        }

        public List<DataObject> GetDataObjectsByParent(Type _objectType, Guid _parentGuid, DataObjectGetType _getType)
        {
            return DataObjectDAO.GetDataObjects(_objectType, _parentGuid, _getType);
        }

        public List<DataObject> GetDataObjectsByParent(Guid _parentGuid, DataObjectGetType _getType)
        {
            return DataObjectDAO.GetDataObjects(_parentGuid, _getType);
        }

        public double? GetDescriptorSum(Guid _parentGuid, Guid _typeGuid, int _descriptorNumber)
        {
            return DataObjectDAO.GetDescriptorSum(_parentGuid, _typeGuid, _descriptorNumber);
        }

        public List<DataObject> GetDataObjects(List<Guid> _guids, DataObjectGetType _getType)
        {
            return DataObjectDAO.GetDataObjects(_guids, _getType);
        }

        public List<DataObject> GetDataObjectsByName(List<Type> _objectTypes, string _name, DataObjectGetType _getType, int _maxRows)
        {
            // _maxRows is passed on unchanged, so any row limit is applied by the DAO.
            return DataObjectDAO.GetDataObjectsByName(_objectTypes, _name, _getType, _maxRows);
        }

        public List<DataObject> GetDataObjectsByBonIdentifier(List<Type> _objectTypes, string _id, DataObjectGetType _getType, int _maxRows)
        {
            return DataObjectDAO.GetDataObjectsByBonIdentifier(_objectTypes, _id, _getType, _maxRows);
        }

        /// <summary>
        /// Call this function when you need to persist changes to a given DataKey but you don't want to use
        /// a full blown Persist call to do so.
        /// </summary>
        /// <param name="_dataKey"></param>
        public void Persist(DataKey _dataKey)
        {
            // Writes outside any transaction, and only the key; the owning DataObject and its
            // other keys are not touched.
            DataKeyDAO.Persist(_dataKey);
        }

        public void Delete(Guid _guid, Boolean _bRecursive)
        {
            // The static lock serializes non-transactional deletes across every instance, but not
            // transactional deletes or persists.
            lock (LockObject)
            {
                IDbConnection _connection = null;
                IDbTransaction _transaction = null;

                try
                {
                    _connection = DataObjectDAO.GetDataLayer().GetConnection();
                    _transaction = DataObjectDAO.BeginTransaction(_connection);

                    try
                    {
                        // The whole recursive delete runs in this one transaction, so it either
                        // commits as a whole or rolls back as a whole.
                        Delete(_transaction, _guid, _bRecursive);
                        DataObjectDAO.CommitTransaction(_transaction);
                    }
                    catch (Exception)
                    {
                        // Any failure rolls back everything this call deleted. The exception is
                        // not rethrown, so the caller gets no sign that the delete did not happen.
                        DataObjectDAO.RollbackTransaction(_transaction);
                    }
                }
                finally
                {
                    if (_transaction != null)
                    {
                        _transaction.Dispose();
                    }

                    if (_connection != null)
                    {
                        DataObjectDAO.GetDataLayer().CloseConnectionIfOpen(_connection);
                    }
                }
            }
        }

        /// <summary>
        /// Off by default; while it is off, GetQueryDAO builds a new DAO on every call that misses
        /// the cache.
        /// </summary>
        public bool CacheUPQDsInMemory { get; set; }
        

        public void Delete(IDbTransaction _transaction, Guid _guid, Boolean _bRecursive)
        {
            // Child relationship rows, data keys and document identifiers are removed first, and
            // they are removed whether or not a DataObject row exists for the guid.
            DataRelationshipDAO.DeleteChildren(_transaction, _guid);
            DataKeyDAO.DeleteKeys(_transaction, _guid);
            DocIDDAO.DeleteKeys(_transaction, _guid);
            // The object is read before its row is deleted, because its type decides which cleanup
            // runs below.
            DataObject _dataObject = GetDataObject(_transaction, _guid, DataObjectGetType.UltraLite);

            if (_dataObject != null)
            {
                try
                {
                    // A failure here is only logged, so the type-specific cleanup and the
                    // list-value delete still run.
                    DataObjectDAO.Delete(_transaction, _guid);
                }
                catch (Exception _ex)
                {
                    TraceFileHelper.Exception(_ex);
                }
                // Deleting a document type also empties its user-properties table and removes its
                // document identifiers through DeindexDocType.
                if (_dataObject.DataObjectType == typeof(ItemType) || _dataObject.DataObjectType == typeof(InspectionType) || _dataObject.DataObjectType == typeof(FormType))
                {
                    DeindexDocType(_transaction, _dataObject);
                }
                else if (_dataObject.DataObjectType == typeof(ListType))
                {
                    // Deleting a list type also deletes the list values stored under it.
                    ListValueDAO.DeleteByListTypeGuid(_transaction, _guid);
                }
                else if ((_dataObject.DataObjectType == typeof(BlobPointer)) && (DeleteMedia != null))
                {
                    // Handlers receive the pointer re-read at Normal depth within the same
                    // transaction.
                    DeleteMedia.Invoke(GetDataObject<BlobPointer>(_transaction, _guid, DataObjectGetType.Normal));
                }
            }			
			
            // This runs even when no DataObject row was found, so a guid that names a list value
            // is removed here as well.
            ListValueDAO.Delete(_transaction, _guid);
            if (_bRecursive)
            {
                DeleteChildren(_transaction, _guid);
            }
        }

        public void DeleteChildren(IDbTransaction _transaction, Guid _parentGuid)
        {
            // We can't use the data relationship DAO here because it will only return immediate children of this object
            // The data object DAO, however, will return everything under this node including value lists
            List<Guid> _dataObjectGuids = DataObjectDAO.GetDataObjectGuids(_transaction, _parentGuid);            
            // Each guid found is deleted with recursion on, so its own descendants are searched
            // and deleted too.
            foreach (var _guid in _dataObjectGuids)
            {                
                Delete(_transaction, _guid,true);
            }

            // List values under the parent are looked up separately from the DataObject rows and
            // deleted the same way.
            List<Guid> _listValueGuids = ListValueDAO.GetListValueGuidsByParent(_transaction, _parentGuid);
            foreach (var _guid in _listValueGuids)
            {
                Delete(_transaction, _guid,true);
            }
        }

        public DataKey GetDataKey(Guid _dataKeyGuid)
        {
            return DataKeyDAO.Get(_dataKeyGuid);
        }

        public List<DataKey> GetDataKeys(Guid _dataObjectGuid)
        {
            return DataKeyDAO.GetDataKeys(_dataObjectGuid);
        }

        public void Persist(DataRelationship _dataRelationship)
        {
            DataRelationshipDAO.Persist(_dataRelationship);
        }

        public List<Guid> GetChildPointers(Guid _parentDataObjectGuid)
        {
            List<Guid> _retval = new List<Guid>();
            // Reads only the direct relationship rows, so only immediate children are returned, in
            // the DAO's order; unlike GetChildGuids, this does not query DataObjectDAO.
            List<DataRelationship> _children = DataRelationshipDAO.GetChildren(_parentDataObjectGuid);

            foreach (var _child in _children)
            {
                _retval.Add(_child.ChildDataObjectGuid);
            }

            return _retval;
        }

        public List<Guid> GetChildGuids(Guid _parentGuid)
        {
            return DataObjectDAO.GetChildGuids(_parentGuid);
        }

        public List<Guid> GetParentPointers(Guid _childDataObjectGuid)
        {
            List<Guid> _retval = new List<Guid>();
            DataRelationship _parent;

            // Walks upward one relationship at a time until no parent is found. For example, for C
            // under B under A, the result is [B, A], nearest parent first.
            while ((_parent = DataRelationshipDAO.GetParent(_childDataObjectGuid)) != null)
            {
                _retval.Add(_parent.ParentDataObjectGuid);
                _childDataObjectGuid = _parent.ParentDataObjectGuid;
            }

            return _retval;
        }

        public bool AreAllDocChildrenComplete(Guid _docGuid)
        {

            // Passes the check straight to DataObjectDAO with no further logic here.
            return DataObjectDAO.GetAllDocChildrenAreComplete(_docGuid);
        }


        public void Dispose()
        {
            // Releases the query data layer and the five DAOs, in that order, skipping any that is
            // null.
            if (m_queryDAODataLayer != null)
            {                
                m_queryDAODataLayer.Dispose();
            }
            if (DataObjectDAO != null)
            {
                DataObjectDAO.Dispose();
            }

            if (DataKeyDAO != null)
            {
                DataKeyDAO.Dispose();
            }

            if (DataRelationshipDAO != null)
            {
                DataRelationshipDAO.Dispose();
            }

            if (ListValueDAO != null)
            {
                ListValueDAO.Dispose();
            }

            if (DocIDDAO != null)
            {
                DocIDDAO.Dispose();
            }
        }

        /// <summary>
        /// Calls DataObjectDAO's UpdateInReporting
        /// </summary>
        /// <param name="_dataObject"></param>
        public void UpdateInReporting(DataObject _dataObject)
        {
            // Runs with a null transaction, outside any unit of work the caller may have open.
            DataObjectDAO.UpdateInReporting(null, _dataObject);
        }

        public DataSet RunUnsafeSQL(String _sql)
        {
            // Passes the SQL text unchanged to DataObjectDAO and returns the DataSet it produces.
            return DataObjectDAO.RunUnsafeSQL(_sql);
        }

        /// <summary>
        /// This method is used to return a list of guids that represent a type of object within the specified
        /// distance of the specified position.
        /// This dose a "square search" instead of a "Round Search" so it could return things outside the radius
        /// </summary>
        /// <param name="_postition"></param>
        /// <param name="_distance"></param>
        /// <param name="_internalObjectGuids"></param>
        /// <returns></returns>
        public List<QueryResult> GetDataObjectsInSquare<T>(Position _postition, Distance _distance, String[] _internalObjectGuids, DataObjectGetType _getType) where T : AbstractObject
        {
            bool _overLimit;
            // A null or empty guid array returns null, not an empty list, so callers need a null
            // check.
            if (_internalObjectGuids == null || _internalObjectGuids.Length == 0)
            {
                return null;
            }
            // The DAO's over-limit flag is discarded, and the literal 0 is passed for the argument
            // after the guid array.
            return DataObjectDAO.GetDataObjectsInSquare<T>(_postition, _distance, _internalObjectGuids, 0, out _overLimit, _getType);
        }
    }
}
