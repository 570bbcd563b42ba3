/*
 * Reads and writes document types and their groups (item, inspection and form types and document
 * type groups) through DataCacheManager, returning them in BiomeDictionary collections. Most
 * methods take one static lock, so calls are serialized across every instance; Monitor is
 * reentrant, so Persist can call Cache while already holding it. Reads come in Full, Light and
 * UltraLight forms that differ in the DataObjectGetType passed down, and the UltraLight ones hand
 * back raw DataObjects instead of converted objects. Mixed-type lookups test DataObjectType
 * against a fixed set of classes, and FindAllDocTypes walks nested groups recursively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using NorreRex.Controllers;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Helpers;
using System.ComponentModel;
using NorreRex.LocalStorage.DAOs;
using NorreRex.LocalStorage.Managers;
using System.Data;

namespace NorreRex.Managers
{
    public class DocTypeManager : AbstractDesktopManager
    {
        /// <summary>
        /// Looked up by Guid. Nothing in this class adds entries; only GetDocTypeGroup reads it,
        /// and only when its caller asks for it.
        /// </summary>
        public BiomeDictionary<IDocumentTypeGroup> TempCache { get; private set; }
        #region Constructor
        /// <summary>
        /// Static, so every DocTypeManager instance shares this one lock even though each has its
        /// own TempCache.
        /// </summary>
        private static readonly object m_LockObject = new object();

        //this is an internal constructor and can only be called from within this assembly
        internal DocTypeManager(MobileCoreController _mcc)
            : base(_mcc)
        {
            // Starts empty for each instance, so a temp-cache lookup misses until entries are
            // added from outside this class.
            TempCache = new BiomeDictionary<IDocumentTypeGroup>();
        }

        #endregion
        #region Manager Methods

        #region Persist
        /// <summary>
        /// Persists a document type or group to the local storage, owned by its parent, then raises
        /// the persisted event.
        /// </summary>
        public void Persist<T>(T _docTypeGroup) where T : IDocumentTypeGroup
        {
            // Cache takes this same lock again, which works because Monitor is reentrant on the
            // same thread. The persisted event is also raised while the lock is held, so handlers
            // that call this manager from another thread will wait until Persist returns.
            lock (m_LockObject)
            {
                // Stored before the event is raised, so listeners that read storage in response
                // find the new object.
                Cache(_docTypeGroup);
                OnObjectPersisted(_docTypeGroup);
            }
        }
        #endregion

        #region GetDocTypeGroups
        /// <summary>
        ///     Gets docTypeGroups from the local storage
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="_parentGuid"></param>
        /// <returns></returns>
        public BiomeDictionary<IDocumentTypeGroup> GetDocTypeGroups<T>(Guid _parentGuid)
            where T : IDocumentTypeGroup
        {
            // Monitor.Enter/Exit in try/finally makes sure the lock is released even if storage
            // access or conversion throws. Every locked method below follows the same pattern.
            try
            {
                Monitor.Enter(m_LockObject);

                var list = new BiomeDictionary<IDocumentTypeGroup>();
                // Filters by both the type T and the parent, at Full detail. With no matches the
                // loop does nothing and an empty dictionary is returned.
                var dtgList =
                    DataCacheManager.GetDataObjectsByParent(typeof(T),
                        _parentGuid, DataObjectGetType.Full);

                foreach (DataObject dataObject in dtgList)
                {
                    // Each stored record is turned back into a T before being added under the
                    // common IDocumentTypeGroup interface.
                    var docType = dataObject.GetObject<T>();
                    list.Add(docType);
                }
                return list;
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        ///     Gets docTypeGroups from the local storage
        /// </summary>
        /// <param name="_parentGuid"></param>
        /// <returns></returns>
        public BiomeDictionary<IDocumentTypeGroup> GetDocTypeGroups(Guid _parentGuid)
        {
            // Shortcut for the overload below with Full detail.
            return GetDocTypeGroups(_parentGuid, DataObjectGetType.Full);
        }

        /// <summary>
        ///     Gets docTypeGroups from the local storage
        /// </summary>
        /// <param name="_parentGuid"></param>
        /// <param name="_getType"></param>
        /// <returns></returns>
        public BiomeDictionary<IDocumentTypeGroup> GetDocTypeGroups(Guid _parentGuid, DataObjectGetType _getType)
        {
            try
            {
                Monitor.Enter(m_LockObject);

                var list = new BiomeDictionary<IDocumentTypeGroup>();
                // Not filtered by type: every child of the parent comes back, and the checks below
                // decide which ones are kept.
                var dataObjects = DataCacheManager.GetDataObjectsByParent(_parentGuid, _getType);

                foreach (DataObject dataObject in dataObjects)
                {
                    IDocumentTypeGroup docType = null;

                    // Only exact matches on these four types are converted. A child of any other
                    // type leaves docType null and is skipped at the null check. For example, a
                    // parent with one FormType and one child of another type gives a one-entry
                    // dictionary.
                    if (dataObject.DataObjectType == typeof(DocumentTypeGroup))
                    {
                        docType = dataObject.GetObject<DocumentTypeGroup>();
                    }
                    else if (dataObject.DataObjectType == typeof(ItemType))
                    {
                        docType = dataObject.GetObject<ItemType>();
                    }
                    else if (dataObject.DataObjectType == typeof(InspectionType))
                    {
                        docType = dataObject.GetObject<InspectionType>();
                    }
                    else if(dataObject.DataObjectType == typeof(FormType))
                    {
                        docType = dataObject.GetObject<FormType>();
                    }

                    if(docType != null)
                    {
                        list.Add(docType);
                    }
                   
                }
                return list;
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        ///     Gets docTypeGroups from the local storage
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public BiomeDictionary<IDocumentTypeGroup> GetDocTypeGroups<T>()
            where T : IDocumentTypeGroup
        {
            try
            {
                Monitor.Enter(m_LockObject);

                var list = new BiomeDictionary<IDocumentTypeGroup>();
                // No parent filter, so this returns every stored object of type T.
                var dtgList =
                    DataCacheManager.GetDataObjects(typeof(T),
                        DataObjectGetType.Full);

                foreach (DataObject dataObject in dtgList)
                {
                    var docType = dataObject.GetObject<T>();
                    list.Add(docType);
                }
                return list;
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        #endregion

        #region GetDocTypes

        /// <summary>
        ///     Gets docTypes from the local storage
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="_parentGuid"></param>
        /// <returns></returns>
        public BiomeDictionary<IDocumentType> GetDocTypes<T>(Guid _parentGuid)
            where T : IDocumentType
        {
            try
            {
                Monitor.Enter(m_LockObject);

                var list = new BiomeDictionary<IDocumentType>();
                // Same pattern as GetDocTypeGroups<T>(Guid), but the results are collected under
                // IDocumentType.
                var dtList =
                    DataCacheManager.GetDataObjectsByParent(typeof(T),
                        _parentGuid, DataObjectGetType.Full);

                foreach (DataObject dataObject in dtList)
                {
                    var docType = dataObject.GetObject<T>();
                    list.Add(docType);
                }
                return list;
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        /// Searches by the given identifier, with a row limit passed to storage.
        /// </summary>
        public BiomeDictionary<IDocumentType> GetDocTypes<T>(string _bonId, int _maxRows)
            where T: IDocumentType
        {
            try
            {
                Monitor.Enter(m_LockObject);

                var list = new BiomeDictionary<IDocumentType>();
                // The search always covers these three fixed types, whatever T is. Each match is
                // then read as T in the loop.
                var dtList =
                    DataCacheManager.GetDataObjectsByBonIdentifier(
                        new List<Type>{ typeof(ItemType), typeof(InspectionType), typeof(FormType) },
                         _bonId, DataObjectGetType.Full, _maxRows);

                foreach (DataObject dataObject in dtList)
                {
                    var docType = dataObject.GetObject<T>();
                    list.Add(docType);
                }
                return list;
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        /// T has no constraint here, so the conversion to IDocumentType is a run-time cast that
        /// throws InvalidCastException if T does not implement it.
        /// </summary>
        public IDocumentType GetDocumentType<T>(Guid _documentTypeGuid)
        {
            try
            {
                Monitor.Enter(m_LockObject);

                return (IDocumentType)DataCacheManager.GetDataObject(_documentTypeGuid, DataObjectGetType.Full).GetObject<T>();
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        ///     Gets docTypes from the local storage
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public BiomeDictionary<IDocumentType> GetDocTypes<T>()
            where T : IDocumentType
        {
            try
            {
                Monitor.Enter(m_LockObject);

                var list = new BiomeDictionary<IDocumentType>();
                // Every stored object of type T at Full detail, regardless of parent.
                var dtList =
                    DataCacheManager.GetDataObjects(typeof(T),
                        DataObjectGetType.Full);

                foreach (DataObject dataObject in dtList)
                {
                    var docType = dataObject.GetObject<T>();
                    list.Add(docType);
                }
                return list;
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }
        #endregion

        #region GetDocTypeGroup
        /// <summary>
        ///     Gets a docTypeGroup from the local storage
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="_guid"></param>
        /// <returns></returns>
        public T GetDocTypeGroup<T>(Guid _guid)
            where T : IDocumentTypeGroup
        {
            try
            {
                Monitor.Enter(m_LockObject);
                // The generic storage call returns a T directly, with no type dispatch.
                return DataCacheManager.GetDataObject<T>(_guid, DataObjectGetType.Full);
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        public IDocumentTypeGroup GetDocTypeGroup(Guid _guid, bool _lookInTempCache = false)
        {
            // Passes a null transaction and leaves the temp-cache option unchanged.
            return GetDocTypeGroup(null, _guid, _lookInTempCache);
        }

        /// <summary>
        ///     Gets a docTypeGroup from the temp cache or the local storage
        /// </summary>
        /// <param name="_transaction"></param>
        /// <param name="_guid"></param>
        /// <param name="_lookInTempCache"></param>
        /// <returns></returns>
        public IDocumentTypeGroup GetDocTypeGroup(IDbTransaction _transaction, Guid _guid, bool _lookInTempCache = false)
        {
            try
            {
                Monitor.Enter(m_LockObject);
                // Only when asked: a hit returns the cached instance as it stands, without
                // checking storage.
                if (_lookInTempCache)
                {
                    if (TempCache.ContainsKey(_guid))
                    {
                        return TempCache[_guid];
                    }
                }

                // The read goes through the caller's transaction (null means none), so it can see
                // uncommitted writes made in that transaction.
                DataObject dataObject = DataCacheManager.GetDataObject(_transaction, _guid, DataObjectGetType.Full);

                if (dataObject != null)
                {
                    // Matches use exact type equality and the four types are distinct, so the
                    // order of these checks does not change the result.
                    if (dataObject.DataObjectType == typeof(ItemType))
                    {
                        return dataObject.GetObject<ItemType>();
                    }
                    else if (dataObject.DataObjectType == typeof(FormType))
                    {
                        return dataObject.GetObject<FormType>();
                    }
                    else if (dataObject.DataObjectType == typeof(InspectionType))
                    {
                        return dataObject.GetObject<InspectionType>();
                    }
                    else if (dataObject.DataObjectType == typeof(DocumentTypeGroup))
                    {
                        return dataObject.GetObject<DocumentTypeGroup>();
                    }
                }
                // Reached when nothing is stored under the Guid or the stored type is not one of
                // the four above.
                return null;
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }
        #endregion

        #region GetDocTypeGroupsLite
        /// <summary>
        ///     Gets docTypeGroups from the local storage
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="_parentGuid"></param>
        /// <returns></returns>
        public BiomeDictionary<IDocumentTypeGroup> GetDocTypeGroupsLite<T>(Guid _parentGuid)
            where T : IDocumentTypeGroup
        {
            try
            {
                Monitor.Enter(m_LockObject);

                var list = new BiomeDictionary<IDocumentTypeGroup>();
                // Same as the Full version except for the Light detail level passed to storage.
                var dataList =
                    DataCacheManager.GetDataObjectsByParent(typeof(T),
                        _parentGuid, DataObjectGetType.Light);

                foreach (DataObject dataObject in dataList)
                {
                    var docType = dataObject.GetObject<T>();
                    list.Add(docType);
                }
                return list;
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        ///     Gets docTypeGroups from the local storage
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public BiomeDictionary<IDocumentTypeGroup> GetDocTypeGroupsLite<T>()
            where T : IDocumentTypeGroup
        {
            try
            {
                Monitor.Enter(m_LockObject);

                var list = new BiomeDictionary<IDocumentTypeGroup>();
                // Every stored object of type T at Light detail, regardless of parent.
                var dataList =
                    DataCacheManager.GetDataObjects(typeof(T),
                        DataObjectGetType.Light);

                foreach (DataObject dataObject in dataList)
                {
                    var docType = dataObject.GetObject<T>();
                    list.Add(docType);
                }
                return list;
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }
        #endregion

        #region GetDocTypesLite
        /// <summary>
        ///     Gets docTypes from the local storage
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="_parentGuid"></param>
        /// <returns></returns>
        public BiomeDictionary<IDocumentType> GetDocTypesLite<T>(Guid _parentGuid)
            where T : IDocumentType
        {
            try
            {
                Monitor.Enter(m_LockObject);

                var list = new BiomeDictionary<IDocumentType>();
                // Light-detail counterpart of GetDocTypes<T>(Guid).
                var dataList =
                    DataCacheManager.GetDataObjectsByParent(typeof(T),
                        _parentGuid, DataObjectGetType.Light);

                foreach (DataObject dataObject in dataList)
                {
                    var docType = dataObject.GetObject<T>();
                    list.Add(docType);
                }
                return list;
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        ///     Gets docTypes from the local storage
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public BiomeDictionary<IDocumentType> GetDocTypesLite<T>()
            where T : IDocumentType
        {
            try
            {
                Monitor.Enter(m_LockObject);

                var list = new BiomeDictionary<IDocumentType>();
                // Light-detail counterpart of GetDocTypes<T>().
                var dtList =
                    DataCacheManager.GetDataObjects(typeof(T),
                        DataObjectGetType.Light);

                foreach (DataObject dataObject in dtList)
                {
                    var docType = dataObject.GetObject<T>();
                    list.Add(docType);
                }
                return list;
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }
        #endregion

        #region lite methods

        public T GetDocTypeGroupLite<T>(Guid _guid)
            where T : IDocumentTypeGroup
        {
            try
            {
                Monitor.Enter(m_LockObject);
                // Light-detail counterpart of GetDocTypeGroup<T>(Guid).
                return DataCacheManager.GetDataObject<T>(_guid, DataObjectGetType.Light);
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        public IDocumentTypeGroup GetDocTypeGroupLite(Guid _guid)
        {
            try
            {
                Monitor.Enter(m_LockObject);

                // Same four-type dispatch as GetDocTypeGroup, but at Light detail, with no
                // transaction and no temp-cache check. It returns null for a missing object or any
                // other type.
                var dataObject = DataCacheManager.GetDataObject(_guid, DataObjectGetType.Light);

                if (dataObject != null)
                {
                    if (dataObject.DataObjectType == typeof(ItemType))
                    {
                        return dataObject.GetObject<ItemType>();
                    }
                    else if (dataObject.DataObjectType == typeof(FormType))
                    {
                        return dataObject.GetObject<FormType>();
                    }
                    else if (dataObject.DataObjectType == typeof(InspectionType))
                    {
                        return dataObject.GetObject<InspectionType>();
                    }
                    else if (dataObject.DataObjectType == typeof(DocumentTypeGroup))
                    {
                        return dataObject.GetObject<DocumentTypeGroup>();
                    }
                }
                return null;
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        /// Walks up the parent chain until it reaches a document type, reading each step at
        /// UltraLight detail without taking the lock. For example, a FormType F holding group G1,
        /// which holds group G2: starting from G2 it recurses to G1, then to F, and returns F's
        /// InternalObjectGuid.
        /// </summary>
        public Guid? FindParentDocTypeGuid(Guid? _parentGuid)
        {
            // Stays null. Each successful branch returns directly, so null means an empty or null
            // Guid, a missing object, or a type that is neither a group nor one of the three
            // document types.
            Guid? _result = null;

            DataObject docType = null;

            if (!GuidHelper.IsNullOrEmpty(_parentGuid))
            {
                docType = DataCacheManager.GetDataObject(_parentGuid.Value, DataObjectGetType.UltraLight);

                if (docType != null)
                {
                    if (docType.DataObjectType == typeof(DocumentTypeGroup))
                    {
                        return FindParentDocTypeGuid(docType.ParentGuid);
                    } 
                    else if (docType.DataObjectType == typeof(ItemType) ||
                        docType.DataObjectType == typeof(InspectionType) ||
                        docType.DataObjectType == typeof(FormType))
                    {
                        return docType.InternalObjectGuid;
                    }
                }
            }

            return _result;
        }

        /// <summary>
        /// This method finds all of the docTypes that are in a list with the selected doc guid
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="_parentGuid"></param>
        /// <returns></returns>
        public BiomeDictionary<DataObject> FindAllDocTypesUltraLite<T>(Guid _parentGuid)
            where T : IDocumentType
        {
            // UltraLight shortcut for FindAllDocTypes<T>.
            return FindAllDocTypes<T>(_parentGuid, DataObjectGetType.UltraLight);
        }

        /// <summary>
        /// This method finds all of the docTypes that are in a list with the selected doc guid
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="_parentGuid"></param>
        /// <param name="_loadType"></param>
        /// <returns></returns>
        public BiomeDictionary<DataObject> FindAllDocTypes<T>(Guid _parentGuid, DataObjectGetType _loadType)
            where T : IDocumentType
        {
            // Lists the child groups first, so the recursion below can descend into them after the
            // direct children of type T are added.
            var groups = GetDocTypeGroupsUltraLite<DocumentTypeGroup>(_parentGuid);
            var listOfDocs = new BiomeDictionary<DataObject>();

            // Direct children of type T under this parent, at the requested detail level.
            listOfDocs.AddRange(DataCacheManager.GetDataObjectsByParent(typeof(T), _parentGuid, _loadType));

            foreach (var group in groups.Values)
            {
                // Inactive groups are skipped along with their whole subtree. For example, a
                // parent with item type I1, active group G holding I2, and inactive group H
                // holding I3 yields I1 and I2.
                if (group.Active)
                {
                    // Depth-first recursion. No lock is held across levels; each storage call
                    // locks on its own, so the tree can change between calls.
                    listOfDocs.AddRange(FindAllDocTypes<T>(group.Guid, _loadType));
                }
            }

            return listOfDocs;
        }

        /// <summary>
        ///     This method finds all of the docTypes that are in a list with the selected doc guid
        /// </summary>
        /// <param name="_parentGuid"></param>
        /// <param name="_loadType"></param>
        /// <returns></returns>
        public BiomeDictionary<DataObject> FindAllDocTypes(Guid _parentGuid, DataObjectGetType _loadType)
        {
            // Three separate walks of the same group tree, one for each document type, merged into
            // one dictionary.
            var airlist = FindAllDocTypes<ItemType>(_parentGuid, _loadType);
            airlist.AddRange(FindAllDocTypes<InspectionType>(_parentGuid, _loadType));
            airlist.AddRange(FindAllDocTypes<FormType>(_parentGuid, _loadType));

            return airlist;
        }

        /// <summary>
        /// This method finds all of the docTypes that are in a list with the selected doc guid
        /// </summary>
        /// <param name="_parentGuid"></param>
        /// <returns></returns>
        public BiomeDictionary<DataObject> FindAllDocTypesUltraLite(Guid _parentGuid)
        {
            // UltraLight shortcut that covers all three document types.
            return FindAllDocTypes(_parentGuid, DataObjectGetType.UltraLight);
        }

        #region GetDocTypeGroupsUltraLite

        public DataObject GetDocTypeGroupUltraLite(Guid _guid)
        {
            try
            {
                Monitor.Enter(m_LockObject);
                // Returns the raw DataObject at UltraLight detail with no type conversion,
                // whatever type is stored.
                return DataCacheManager.GetDataObject(_guid, DataObjectGetType.UltraLight);
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        ///     Gets docTypes from the local storage
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public BiomeDictionary<DataObject> GetDocTypesUltraLite<T>()
            where T : IDocumentType
        {
            // This call compiles only because IDocumentType inherits IDocumentTypeGroup, so the
            // group lookup also works for document types.
            return GetDocTypeGroupsUltraLite<T>();
        }

        /// <summary>
        ///     Gets docTypeGroups from the local storage
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public BiomeDictionary<DataObject> GetDocTypeGroupsUltraLite<T>()
            where T : IDocumentTypeGroup
        {
            try
            {
                Monitor.Enter(m_LockObject);

                // Records are added as DataObjects without conversion, which keeps UltraLight
                // results cheap.
                var dictionary = new BiomeDictionary<DataObject>();
                var dataObjects =
                    DataCacheManager.GetDataObjects(typeof(T),
                        DataObjectGetType.UltraLight);

                foreach (var dataObject in dataObjects)
                {
                    dictionary.Add(dataObject);
                }
                return dictionary;
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }
        #endregion

        #region GetDocTypesUltraLite

        /// <summary>
        ///     Gets docTypes from the local storage
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="_parentGuid"></param>
        /// <returns></returns>
        public BiomeDictionary<DataObject> GetDocTypesUltraLite<T>(Guid _parentGuid)
            where T : IDocumentType
        {
            // Reuses the group lookup for document types, as in the parameterless overload above.
            return GetDocTypeGroupsUltraLite<T>(_parentGuid);
        }

        /// <summary>
        ///     Gets docTypeGroups from the local storage
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="_parentGuid"></param>
        /// <returns></returns>
        public BiomeDictionary<DataObject> GetDocTypeGroupsUltraLite<T>(Guid _parentGuid)
            where T : IDocumentTypeGroup
        {
            try
            {
                Monitor.Enter(m_LockObject);

                var tempList = new BiomeDictionary<DataObject>();
                // Filtered by both type T and parent at UltraLight detail. No match gives an empty
                // dictionary.
                var dataObjects =
                    DataCacheManager.GetDataObjectsByParent(typeof(T),
                        _parentGuid, DataObjectGetType.UltraLight);

                foreach (var dataObject in dataObjects)
                {
                    tempList.Add(dataObject);
                }
                return tempList;
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }
        #endregion

        /// <summary>
        /// Counts go straight to storage without the lock. This and GetChildCount make the same
        /// call and differ only in the constraint on T.
        /// </summary>
        public int GetCount<T>(Guid _parentGuid) where T : IDocumentTypeGroup
        {
            return DataCacheManager.GetDataObjectCount<T>(_parentGuid);
        }

        public int GetChildCount<T>(Guid _parentGuid) where T : IDocumentType
        {
            return DataCacheManager.GetDataObjectCount<T>(_parentGuid);
        }

        public int GetChildCountByDocumentType(Guid _parentGuid)
        {
            // Delegates entirely to DataCacheManager.
            return DataCacheManager.GetChildCountByDocumentType(_parentGuid);
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Maps the object's run-time class to a storage type ID and persists it under its parent,
        /// so the by-parent lookups above can find it later.
        /// </summary>
        internal void Cache<T>(T _docTypeGroup)
            where T : IDocumentTypeGroup
        {
            try
            {
                Monitor.Enter(m_LockObject);
                NorreRex.Objects.Constants.BiomeObjectTypeID objTypeId;

                // Uses the run-time class, not T, so a FormType passed as IDocumentTypeGroup still
                // gets the FormType ID. A null argument throws here, and the finally block still
                // releases the lock.
                Type type = _docTypeGroup.GetType();
                // Exact type equality: a subclass of any listed type falls through to
                // DOCUMENT_TYPE.
                if (type == typeof(ItemType))
                {
                    objTypeId = NorreRex.Objects.Constants.BiomeObjectTypeID.ItemType;
                }
                else if (type == typeof(InspectionType))
                {
                    objTypeId = NorreRex.Objects.Constants.BiomeObjectTypeID.InspectionType;
                }
                else if (type == typeof(FormType))
                {
                    objTypeId = NorreRex.Objects.Constants.BiomeObjectTypeID.FormType;
                }
                else if (type == typeof(DocumentTypeGroup))
                {
                    objTypeId = NorreRex.Objects.Constants.BiomeObjectTypeID.DocumentTypeGroup;
                }
                else if (type == typeof(WorkflowType))
                {
                    objTypeId = NorreRex.Objects.Constants.BiomeObjectTypeID.WorkflowType;
                }
                else
                {
                    objTypeId = NorreRex.Objects.Constants.BiomeObjectTypeID.DOCUMENT_TYPE;
                }

                // ParentObjectGuid becomes the parent key that GetDataObjectsByParent filters on.
                DataCacheManager.Persist(objTypeId, _docTypeGroup, _docTypeGroup.ParentObjectGuid, null);
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        } 
        #endregion
        #endregion
    }
}
