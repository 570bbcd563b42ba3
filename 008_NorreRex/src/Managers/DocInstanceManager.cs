/*
 * Loads, copies and saves documents of the Item, Inspection and Form kinds through the data cache
 * manager, and writes encrypted document snapshots to files. Most getters take the shared static
 * lock, ask the DAO or cache manager for records at a chosen detail level, and either unwrap them
 * into typed documents, dropping null results, or hand back the records themselves. Saving goes
 * through Persist, which holds a wake lock and the same lock, strips the fake location question,
 * persists blobs, then calls Cache to store and index the DataObject before raising
 * OnObjectPersisted. Copy clones a document and optionally its whole subtree, sharing one guid map
 * across every clone, and saves each clone with Persist. File snapshots are coordinated through a
 * controller-wide save lock that a background worker may release.
 */
using Android.Content;
using Android.OS;
using NorreRex.Application;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.LocalStorage.DAOs;
using NorreRex.LocalStorage.Factories;
using NorreRex.Objects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;

namespace NorreRex.Managers
{
    public class DocInstanceManager : AbstractDesktopManager
    {
        #region "Member Variables"

        /// <summary>
        /// Static, so every DocInstanceManager instance serializes on the same monitor. Monitor
        /// locks are re-entrant, which lets locked methods such as Persist call Cache, and
        /// GetDocumentByChildAndType call GetDocument&lt;T&gt;, without deadlocking.
        /// </summary>
        private static readonly object m_LockObject = new object();

        /// <summary>
        /// Created lazily on the first rapid save in PersistToFile and then reused; its IsBusy flag
        /// decides whether a rapid save starts or is skipped.
        /// </summary>
        private BiomeBackgroundWorker m_incrementalSaveWorker = null;

        /// <summary>
        /// Documents keyed by guid that GetDocument(Guid, bool) returns in preference to the cache
        /// when asked to; this class only reads it, and the private setter keeps the dictionary
        /// instance fixed after construction.
        /// </summary>
        public BiomeDictionary<AbstractDocument> TempCache { get; private set; }

        #endregion

        #region "Constructor(s)"

        internal DocInstanceManager(MobileCoreController _mcc) : base(_mcc)
        {
            // Starts with an empty TempCache; the background worker is not created until the first
            // rapid save.
            TempCache = new BiomeDictionary<AbstractDocument>();
        }

        #endregion

        #region Document Getters
        /// <summary>
        /// Retrieves item object by child guid and type guid.  Initial use case is collections in pole item
        /// </summary>
        /// <param name="_childGuid"></param>
        /// <param name="_typeGuid"></param>
        /// <returns></returns>
        public IDocument GetDocumentByChildAndType(Guid _childGuid, Guid _typeGuid)
        {
            lock(m_LockObject)
            {
                IDocument item = null;
                Guid currentGuid = _childGuid;
                DataObject foundParent = null;
                // Walks up the parent chain, starting with the child itself, until a record of the
                // requested type is found or the chain ends. Example: child C whose parent P has
                // type _typeGuid; the first pass loads C and moves to P, the second pass matches
                // P.
                do
                {
                    DataObject itemDO = DataCacheManager.GetDataObject(currentGuid, DataObjectGetType.SkeletonWithData);
                    if(itemDO != null && itemDO.InternalObjectTypeGuid == _typeGuid)
                    {
                        foundParent = itemDO;
                        // In a do-while, continue jumps to the loop condition, which is now false
                        // because foundParent is set, so this leaves the loop.
                        continue;
                    }
                    else if(itemDO == null || GuidHelper.IsNullOrEmpty(itemDO.ParentGuid))
                    {
                        // Stops when the guid has no cached record or the record has no parent
                        // guid; foundParent stays null and the method returns null.
                        break;
                    }
                    currentGuid = itemDO.ParentGuid.Value;
                } while(foundParent == null);

                // Only the match is loaded in full: the record's DataObjectType picks the concrete
                // class, and any type other than Item or Inspection is loaded as a Form.
                if(foundParent != null)
                {
                    //Get actual instance
                    if (foundParent.DataObjectType == typeof(Item))
                    {
                        item = GetDocument<Item>(foundParent.Guid);
                    }
                    else if (foundParent.DataObjectType == typeof(Inspection))
                    {
                        item = GetDocument<Inspection>(foundParent.Guid);
                    }
                    else
                    {
                        item = GetDocument<Form>(foundParent.Guid);
                    }
                }
                return item;
            }
        }

        /// <summary>
        /// Retrieves doc upper estimate
        /// </summary>
        /// <param name="_typeGuid"></param>
        /// <returns></returns>
        public Int32 GetDocumentCountByTypeGuid(Guid _typeGuid)
        {
            lock(m_LockObject)
            {
                // Counted straight from the DAO under the shared lock, without loading any
                // document.
                return DataCacheManager.DataObjectDAO.GetCountByTypeGuid(_typeGuid);
            }
        }

        /// <summary>
        /// Retrieves child doc upper estimate
        /// </summary>
        /// <param name="_parentGuid"></param>
        /// <returns></returns>
        public Int32 GetChildDocumentCount(Guid _parentGuid)
        {
            lock(m_LockObject)
            {
                // Counts children of any type under the parent.
                return DataCacheManager.DataObjectDAO.GetCountByParent(_parentGuid);
            }
        }

        /// <summary>
        /// Retrieves child doc upper estimate
        /// </summary>
        /// <param name="_parentGuid"></param>
        /// <returns></returns>
        public Int32 GetChildDocumentCount(Guid _parentGuid, Guid _internalObjectTypeGuid)
        {
            lock(m_LockObject)
            {
                // Narrows the parent count to children of one internal object type.
                return DataCacheManager.DataObjectDAO.GetCountByParentAndTypeGuid(_parentGuid, _internalObjectTypeGuid);
            }
        }


        /// <summary>
        /// Takes the key reqType (Inspection, Item, Form, etc) and goes and finds docs which match the 
        /// subReqType qualification.
        /// Specifically this is being used for situations where BEI inspections are being asked for, but we have full Inspection docs in cache
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="_parentGuid"></param>
        /// <param name="_internalObjectTypeGuid"></param>
        /// <returns></returns>
        public BiomeDictionary<IDocument> GetDocuments<T>(Guid _parentGuid, Guid _internalObjectTypeGuid) where T : IDocument
        {
            lock(m_LockObject)
            {
                // Abstract detail level; each record is unwrapped as T, and records that yield
                // null are dropped, so the result can be smaller than the DAO list.
                List<DataObject> dos = DataCacheManager.DataObjectDAO.GetDataObjects(typeof(T), _parentGuid, _internalObjectTypeGuid, DataObjectGetType.Abstract);
                BiomeDictionary<IDocument> returnDocs = new BiomeDictionary<IDocument>();
                foreach(DataObject d in dos)
                {
                    T doc = d.GetObject<T>();
                    if(doc != null)
                    {
                        returnDocs.Add(doc);
                    }
                }


                return returnDocs;
            }
        }

        /// <summary>
        /// Takes the key reqType (Inspection, Item, Form, etc) and goes and finds docs which match the 
        /// subReqType qualification.
        /// Specifically this is being used for situations where BEI inspections are being asked for, but we have full Inspection docs in cache
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="_internalObjectTypeGuid"></param>
        /// <returns></returns>
        public BiomeDictionary<IDocument> GetRootDocuments<T>(Guid _internalObjectTypeGuid) where T : IDocument
        {
            lock(m_LockObject)
            {
                // Same unwrapping as GetDocuments<T>(Guid, Guid), but the DAO call selects root
                // records of type T and the given type guid instead of children of a parent.
                List<DataObject> dos = DataCacheManager.DataObjectDAO.GetRootDataObjects(typeof(T), _internalObjectTypeGuid, DataObjectGetType.Abstract);
                BiomeDictionary<IDocument> returnDocs = new BiomeDictionary<IDocument>();
                foreach(DataObject d in dos)
                {
                    T doc = d.GetObject<T>();
                    if(doc != null)
                    {
                        returnDocs.Add(doc);
                    }
                }


                return returnDocs;
            }
        }

        public BiomeDictionary<IDocument> GetDocumentsByTypeGuid<T>(Guid _internalObjectTypeGuid) where T : IDocument
        {
            lock(m_LockObject)
            {
                // Filters by type guid alone, with no parent, and unwraps the same way at Abstract
                // level.
                List<DataObject> dos = DataCacheManager.DataObjectDAO.GetDataObjectsByTypeGuid(typeof(T), _internalObjectTypeGuid, DataObjectGetType.Abstract);
                BiomeDictionary<IDocument> returnDocs = new BiomeDictionary<IDocument>();
                foreach(DataObject d in dos)
                {
                    T doc = d.GetObject<T>();
                    if(doc != null)
                    {
                        returnDocs.Add(doc);
                    }
                }

                return returnDocs;
            }
        }

        public BiomeDictionary<DataObject> GetDocumentsUltraLiteByTypeGuid<T>(Guid _internalObjectTypeGuid) where T : IDocument
        {
            lock(m_LockObject)
            {
                // Returns the SkeletonWithData records themselves without unwrapping them into
                // documents, so no null filtering happens.
                List<DataObject> dos = DataCacheManager.DataObjectDAO.GetDataObjectsByTypeGuid(typeof(T), _internalObjectTypeGuid, DataObjectGetType.SkeletonWithData);
                BiomeDictionary<DataObject> returnDocs = new BiomeDictionary<DataObject>();
                foreach(DataObject d in dos)
                {
                    returnDocs.Add(d);
                }
                return returnDocs;
            }
        }

		public BiomeDictionary<IDocument> GetDocuments<T>(Guid _parentGuid) where T : IDocument
		{
			lock(m_LockObject)
			{
				// Children of the parent of type T at Abstract level, with any internal object
				// type.
				List<DataObject> dos = DataCacheManager.DataObjectDAO.GetDataObjects(typeof(T), _parentGuid, DataObjectGetType.Abstract);
				BiomeDictionary<IDocument> returnDocs = new BiomeDictionary<IDocument>();
				foreach(DataObject d in dos)
				{
					T doc = d.GetObject<T>();
					if(doc != null)
					{
						returnDocs.Add(doc);
					}
				}
				return returnDocs;
			}
		}

        public BiomeDictionary<IDocument> GetDocuments<T>() where T : IDocument
        {
            lock(m_LockObject)
            {
                // Every stored record of type T at Abstract level, regardless of parent or type
                // guid.
                List<DataObject> dos = DataCacheManager.DataObjectDAO.GetDataObjects(typeof(T), DataObjectGetType.Abstract);
                BiomeDictionary<IDocument> returnDocs = new BiomeDictionary<IDocument>();
                foreach(DataObject d in dos)
                {
                    T doc = d.GetObject<T>();
                    if(doc != null)
                    {
                        returnDocs.Add(doc);
                    }
                }
                return returnDocs;
            }
        }

        public IDocument GetDocumentFromFile(string _path)
        {
            // Reads back files in the encrypted format PersistToFile writes: decrypts, reads the
            // whole stream and deserializes it as an AbstractDocument. It takes no lock and does
            // not consult the cache or TempCache.
            using(Stream stream = MediaEncryptionHelper.Decrypt(_path))
            {
                return QueuedObject.DeserializeAndGetObject<AbstractDocument>(StreamHelper.ReadToEnd(stream), true);
            }
        }
        public T GetDocument<T>(Guid _docGuid, bool _getAggregate = false) where T : IDocument
        {
            lock(m_LockObject)
            {
                // Aggregate detail level when requested, otherwise Abstract; the cache manager
                // returns T directly.
                if (_getAggregate)
                    return DataCacheManager.GetDataObject<T>(_docGuid, DataObjectGetType.Aggregate);
                else
                    return DataCacheManager.GetDataObject<T>(_docGuid, DataObjectGetType.Abstract);
            }
        }

        public List<T> GetChildDocuments<T>(Guid _parentGuid, DataObjectGetType _type)
        {
            lock(m_LockObject)
            {
                // Child guids come from the cache manager, and each child is loaded as T at the
                // caller's detail level in the order the guids are returned; no filtering by type
                // or for null is done.
                List<Guid> childCodeGuids = DataCacheManager.GetChildGuids(_parentGuid);
                List<T> childCodes = new List<T>();
                foreach(Guid childGuid in childCodeGuids)
                {
                    childCodes.Add(DataCacheManager.GetDataObject<T>(childGuid, _type));
                }

                return childCodes;
            }
        }

        /// <summary>
        /// This new method allows a doc to be preferentially fetched from the TempCache.  This is required in new doc workflows where
        /// we are still editing the doc, but we need to save off the incremental to ensure we undo while editing.  
        /// Ultimately we need to either promote the Controller/Instance to being a singleton, or getting a desperate reference to the TempCache
        /// </summary>
        /// <param name="_docGuid"></param>
        /// <param name="_lookInTempCache"></param>
        /// <returns></returns>
        public AbstractDocument GetDocument(Guid _docGuid, bool _lookInTempCache = false)
        {
            lock(m_LockObject)
            {
                // TempCache is used only when the caller opts in and the key is present; otherwise
                // the document comes from the cache at Abstract level.
                if (_lookInTempCache && TempCache.ContainsKey(_docGuid))
                {
                    return TempCache[_docGuid];
                }
                DataObject dataObj = MobileCoreController.GetInstance().DataCacheManager.GetDataObject(_docGuid, DataObjectGetType.Abstract);
                AbstractDocument doc = null;
                // Same concrete-type dispatch as GetDocumentByChildAndType: records that are
                // neither Item nor Inspection become Forms.
                if (dataObj.DataObjectType == typeof(Item))
                {
                    doc = dataObj.GetObject<Item>();
                }
                else if (dataObj.DataObjectType == typeof(Inspection))
                {
                    doc = dataObj.GetObject<Inspection>();
                }
                else
                {
                    doc = dataObj.GetObject<Form>();
                }
                return doc;
            }
        }

        #region Document Getters Lite
        public BiomeDictionary<IDocument> GetDocumentsLite<T>(Guid _parentGuid, bool _bAggregate = false) where T : IDocument
        {
            lock(m_LockObject)
            {
                // Lite by default; with _bAggregate the LiteAggregateAndData level is requested
                // instead.
                DataObjectGetType getType = DataObjectGetType.Lite;
                if (_bAggregate)
                    getType = DataObjectGetType.LiteAggregateAndData;
                List<DataObject> dos = DataCacheManager.DataObjectDAO.GetDataObjects(typeof(T), _parentGuid, getType);
                BiomeDictionary<IDocument> returnDocs = new BiomeDictionary<IDocument>();
                foreach(DataObject d in dos)
                {
                    T doc = d.GetObject<T>();
                    if(doc != null)
                    {
                        returnDocs.Add(doc);
                    }
                }
                return returnDocs;
            }
        }

        public BiomeDictionary<IDocument> GetDocumentsLite<T>() where T : IDocument
        {
            lock(m_LockObject)
            {
                // Every stored record of type T at Lite level, regardless of parent.
                List<DataObject> dos = DataCacheManager.DataObjectDAO.GetDataObjects(typeof(T), DataObjectGetType.Lite);
                BiomeDictionary<IDocument> returnDocs = new BiomeDictionary<IDocument>();
                foreach(DataObject d in dos)
                {
                    T doc = d.GetObject<T>();
                    if(doc != null)
                    {
                        returnDocs.Add(doc);
                    }
                }
                return returnDocs;
            }
        }


        public T GetDocumentLite<T>(Guid _docGuid) where T : IDocument
        {
            lock(m_LockObject)
            {
                // Single-document Lite load; the object comes straight from the cache manager.
                return DataCacheManager.GetDataObject<T>(_docGuid, DataObjectGetType.Lite);
            }
        }
        #endregion Document Getters Lite

        #region UltraLite Doc Getters
        /// <summary>
        /// Recursively collects every descendant and overwrites each record's SequenceNumber with
        /// its depth: 0 for direct children, 1 for grandchildren, and so on. Direct children come
        /// first in the list, followed by each child's whole subtree in turn. It takes no lock of
        /// its own.
        /// </summary>
        public List<DataObject> GetAllChildrenUltraLite(Guid _docGuid, int _level = 0)
        {
            List<DataObject> children = MobileCoreController.DataCacheManager.GetDataObjectsByParent(_docGuid, DataObjectGetType.SkeletonWithData);
            List<DataObject> secondLevelChildren = new List<DataObject>();
            foreach (var iChild in children)
            {
                // This changes the records returned by the cache manager; Copy relies on the value
                // to order its work.
                iChild.SequenceNumber = _level;
                secondLevelChildren.AddRange(GetAllChildrenUltraLite(iChild.InternalObjectGuid, _level + 1));
            }

            children.AddRange(secondLevelChildren);
            return children;
        }

        public List<QueryResult> GetDocumentsUltraLite<T>(Position _position, Distance _distance, string[] _itemTypeGuids) where T : AbstractDocument
        {
            lock(m_LockObject)
            {
                // A missing or empty type filter returns null, not an empty list, so callers must
                // check for null.
                if (_itemTypeGuids == null || _itemTypeGuids.Length == 0)
                {
                    return null;
                }
                // Otherwise the search covers the square around the position for the given
                // distance, at SkeletonWithData level.
                return DataCacheManager.GetDataObjectsInSquare<T>(_position, _distance, _itemTypeGuids, DataObjectGetType.SkeletonWithData);
            }
        }

        public BiomeDictionary<DataObject> GetDocumentsUltraLite<T>(Guid _parentGuid, bool _bAggregate = false) where T : IDocument
        {
            // Forwards to the Type overload, which takes the lock.
            return GetDocumentsUltraLite(typeof(T), _parentGuid, _bAggregate);
        }

        public BiomeDictionary<DataObject> GetDocumentsUltraLite(Type _t, Guid _parentGuid, bool _bAggregate = false) 
        {
            lock(m_LockObject)
            {
                // SkeletonWithData by default, or SkeletonWithDataAndAggregate when _bAggregate is
                // set; the records are returned as they are.
                DataObjectGetType getType = DataObjectGetType.SkeletonWithData;
                if (_bAggregate)
                    getType = DataObjectGetType.SkeletonWithDataAndAggregate;
                List<DataObject> dos = DataCacheManager.DataObjectDAO.GetDataObjects(_t, _parentGuid, getType);
                BiomeDictionary<DataObject> returnDocs = new BiomeDictionary<DataObject>();
                foreach(DataObject d in dos)
                {
                    returnDocs.Add(d);
                }
                return returnDocs;
            }
        }

        public BiomeDictionary<DataObject> GetDocumentsUltraLite(Guid _parentGuid, bool _bAggregate = false)
        {
            lock(m_LockObject)
            {
                DataObjectGetType getType = DataObjectGetType.SkeletonWithData;
                if (_bAggregate)
                    getType = DataObjectGetType.SkeletonWithDataAndAggregate;
                // Unlike the Type overload, asks the cache manager for children of any type.
                List<DataObject> dos = DataCacheManager.GetDataObjectsByParent(_parentGuid, getType);
                BiomeDictionary<DataObject> returnDocs = new BiomeDictionary<DataObject>();
                foreach(DataObject d in dos)
                {
                    returnDocs.Add(d);
                }
                return returnDocs;
            }
        }

        public DataObject GetDocumentUltraLite(Guid _docGuid)
        {
            lock(m_LockObject)
            {
                return DataCacheManager.GetDataObject(_docGuid, DataObjectGetType.SkeletonWithData);
            }
        }
        #endregion UltraLite Doc Getters


        public void Copy(Guid _docGuid, bool _copyAllChildren, AbstractDocumentType _docType = null)
        {
            // Temporary solution to ensure all parents are copied before children
            // Will optimize once copy design parameters are finalized
            Dictionary<Guid, Guid> guidMap = new Dictionary<Guid, Guid>();
            // The root is copied first with the caller's type, or with the type read from its data
            // when null. The same guidMap goes to every child copy, so guids gathered while
            // copying earlier objects are there when later copies rewrite their guids.
            Copy(_docGuid, _docType, guidMap);
            if (_copyAllChildren)
            {
                var children = GetAllChildrenUltraLite(_docGuid);
                // Ordering by depth puts every parent before its children: for a root with child A
                // and grandchild B, A (depth 0) is copied before B (depth 1). Within one depth,
                // sorting by type guid groups children of the same type together.
                var orderedChildren = children.OrderBy(x => x.SequenceNumber.Value).ThenBy(x => x.InternalObjectTypeGuid.Value);
                AbstractDocumentType docType = null;
                foreach (var iChild in orderedChildren)
                {
                    // The doc type is looked up again only when the type guid changes, so a run of
                    // same-type children shares one lookup.
                    if (docType == null || docType.Guid != iChild.InternalObjectTypeGuid.Value)
                    {
                        docType = (AbstractDocumentType)MobileCoreController.DocTypeManager.GetDocTypeGroup(iChild.InternalObjectTypeGuid.Value, false);
                    }

                    Copy(iChild.InternalObjectGuid, docType, guidMap);
                }
            }
        }

        private void Copy(Guid _docGuid, AbstractDocumentType _docType, Dictionary<Guid, Guid> _guidMap)
        {
            SystemUser systemUser = MobileCoreController.MemoryCachedObjects.CurrentSystemUser;
            AbstractDocument newDoc = null;
            //I wonder if we need to pull from the disk by default here
            DataObject dataObj = MobileCoreController.DataCacheManager.GetDataObject(_docGuid, DataObjectGetType.Abstract);
            if (dataObj == null || dataObj.Data == null)
            {
                // A missing record, or one with no serialized data, stops the copy; when copying a
                // subtree, the exception leaves the remaining children uncopied.
                throw new Exception("Failed to doc instance " + _docGuid);
            }
            QueuedObject qo = QueuedObject.DeserializeFromBytes(dataObj.Data, true);
            // Without a caller-supplied type, the TypeGuid stored in the serialized document picks
            // the type group.
            if (_docType == null)
            {
                Guid typeGuid = (Guid)qo["TypeGuid"];
                _docType = (AbstractDocumentType)MobileCoreController.DocTypeManager.GetDocTypeGroup(typeGuid, false);
            }

            // Also reached when the type group lookup returns null.
            if(_docType == null)
            {
                throw new Exception("Failed to load doc type for instance " + _docGuid);
            }

            // When the record keeps questions in a separate extended blob, those questions replace
            // the Questions entry so the clone carries the full question set.
            if(dataObj.DataExtended != null)
            {
                QueuedObject qoExtended = QueuedObject.DeserializeFromBytes(dataObj.DataExtended, true);
                qo["Questions"] = qoExtended["Questions"];
            }

            // Two passes over the serialized document with the shared map: the first runs
            // CollectGuidsOperation, the second runs
            // ReplaceGuidsOperationIgnorePartyGuidAndBonIDOperation to rewrite guids from the map.
            // Because the map lives across calls, a child copy sees the entries added while its
            // parent was copied.
            QueuedObjectHelper.Traverse(qo, QueuedObjectHelper.CollectGuidsOperation, _guidMap);
            QueuedObjectHelper.Traverse(qo, QueuedObjectHelper.ReplaceGuidsOperationIgnorePartyGuidAndBonIDOperation, _guidMap);

            // Here the concrete class follows the doc type, not the stored DataObjectType as in
            // the getters.
            if (_docType is ItemType)
            {
                newDoc = QueuedObject.GetObject<Item>(qo);
            }
            else if (_docType is InspectionType)
            {
                newDoc = QueuedObject.GetObject<Inspection>(qo);
            }
            else
            {
                newDoc = QueuedObject.GetObject<Form>(qo);
            }

            // Stamps the clone as new: created now by the current user on this device, RowVersion
            // reset to 0, and SourceDocumentGuid pointing at the original.
            newDoc.CreatedDateTime = DateTime.UtcNow;
            newDoc.CreatedBySystemUserGuid = systemUser.Guid;
            newDoc.CreatedByDeviceId = DeviceHelper.GetDeviceID();
            newDoc.RowVersion = 0;
            newDoc.SourceDocumentGuid = _docGuid;

            // Blobs are copied before saving so the clone's answers point at new blobs instead of
            // the source's; Persist then stores the clone and its blobs.
            DeepCopyQABlobs(newDoc.Questions);
            Persist(newDoc, _docType);
        }

        /// <summary>
        /// Handles the actually incremental save to disk.
        /// </summary>
        /// <param name="_doc">Document to be persisted to disk.</param>
        /// <param name="_path">The full path of where the document will be saved.</param>
        /// <param name="_bRapidIncrementalSave"></param>
        public void PersistToFile(IDocument _doc, string _path, bool _bRapidIncrementalSave)
        {
            //Lets check if we just want to do the rapid incremental save.
            //We will skip this if there is a current one occuring.
            if (!_bRapidIncrementalSave)
            {
                // A full save waits until no other snapshot holds the controller-wide save lock,
                // then serializes and writes on the calling thread.
                AbstractDocumentController.IncrementalSaveLock.Wait();

                try
                {
                    //We want a full save.  So do it synchronoud.
                    using (MemoryStream ms = new MemoryStream(_doc.GetQueuedObject().SerializeToBytes(true)))
                    {
                        MediaEncryptionHelper.EncryptAndSave(ms, _path);
                    }
                }
                finally // Don'twant deadlock if there is an exception in the serialization
                {
                    AbstractDocumentController.IncrementalSaveLock.Release();
                }
            }
            else
            {
                //We want a rapid increment save.  Kick it off to a BackgroundThread.
                //Getting to the end.  Instantiate the BackgroundWorker (if it doesn't exist)
                if (m_incrementalSaveWorker == null)
                {
                    // Created once and reused; the handler is attached only at creation, so it
                    // runs once per RunWorkerAsync call.
                    m_incrementalSaveWorker = new BiomeBackgroundWorker();
                    m_incrementalSaveWorker.DoWork += IncrementalSaveWorker_DoWork;
                }

                //If not already doing work, start.
                if (!m_incrementalSaveWorker.IsBusy)
                {
                    // The lock taken here is released by IncrementalSaveWorker_DoWork in its
                    // finally block, on the worker thread, after the write ends. A full save
                    // started meanwhile waits for the background write.
                    AbstractDocumentController.IncrementalSaveLock.Wait();

                    try
                    {
                        //Copy the doc for public consumption.  This is to avoid null refs that
                        //might occur while trying to execute the serilzation.
                        QueuedObject docQueuedObject = _doc.GetQueuedObject();

                        // The worker gets a two-element array, the queued object at index 0 and
                        // the target path at index 1, which DoWork unpacks by position.
                        object[] parameters = new object[] { docQueuedObject, _path };

                        m_incrementalSaveWorker.RunWorkerAsync(parameters);
                    }
                    catch
                    {
                        // If starting the worker fails, DoWork never runs to release the lock, so
                        // it is released here before rethrowing.
                        AbstractDocumentController.IncrementalSaveLock.Release();
                        throw;
                    }
                   
                }
                else
                {
                    //Skip this save.  An existing one is in progress.
                    TraceFileHelper.Info("Skipping incremental document save.");
                }
            }


        }

        /// <summary>
        /// Is called from the incremental save method.
        /// Handles the actually incremental save to disk.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void IncrementalSaveWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Unpacks the array built in PersistToFile; the order must match.
                QueuedObject docQueuedObject = ((object[])e.Argument)[0] as QueuedObject;
                string docPath = (string)((object[])e.Argument)[1];

                using (MemoryStream ms = new MemoryStream(docQueuedObject.SerializeToBytes(true)))
                {
                    MediaEncryptionHelper.EncryptAndSave(ms, docPath);
                }
            }
            finally //We don't want to deadlock in the event of an exception in Serialization.
            {
                // Releases the lock that PersistToFile acquired on the caller's thread.
                AbstractDocumentController.IncrementalSaveLock.Release();
            }
        }

        public void Persist<T, U>(T _doc, U _docType) where T : AbstractDocument where U : AbstractDocumentType
        {
            // No transaction, so Cache persists and indexes without one.
            Persist(null, _doc, _docType);
        }

		public void Persist<T, U>(IDbTransaction _dataTrans, T _doc, U _docType) where T : AbstractDocument where U : AbstractDocumentType
		{

			// Take critical lock to avoid 
			// "Warning   500 'NoneType' object has no attribute 'idle_count'" exceptions from Dirty Agent
			// and possible lock contentions which leads to ANRs
			PowerManager pm = (PowerManager)FileSystem.ApplicationContext.GetSystemService(Context.PowerService);
			// A full wake lock is held across the whole save and is released and disposed in the
			// outer finally, even when the save throws.
			PowerManager.WakeLock wl = pm.NewWakeLock(WakeLockFlags.Full, "some tag");
			try
			{
				wl.Acquire();
				lock(m_LockObject)
				{
					Question toggleQuestion = null;
					// A null document does nothing beyond taking and releasing the wake lock and
					// the shared lock.
					if (_doc != null)
					{
						// A partially loaded document is rejected before any field is changed.
						if (_doc.IsPartialyLoaded)
						{
							throw new Exception("Attempting to save a partially (i.e. Lite) loaded document.");
						}

						try
						{

							SystemUser currentSystemUser = MobileCoreController.MemoryCachedObjects.CurrentSystemUser;
							Guid loggedInClientGuid = MobileCoreController.MemoryCachedObjects.CurrentClientGuid;

							if (currentSystemUser != null)
							{
								// Done before the field updates so the fake location question is
								// already out of the question set when blobs are persisted and the
								// record is built; the removed question is kept for the finally
								// block.
								toggleQuestion = UpdateAssetPosAndRemoveFakeQuestion(_doc, _docType);

								// Ownership is overwritten with the logged-in user and client on
								// every save; PartyGuid and RootPartyGuid both get the client
								// guid.
								_doc.SystemUserGuid = currentSystemUser.Guid;
								_doc.TypeName = _docType.Name;
								_doc.PartyGuid = loggedInClientGuid;
								_doc.RootPartyGuid = loggedInClientGuid;

								// Blobs are attached before Cache and OnObjectPersisted, so the
								// stored document and any handlers see blobs already tied to it.
								if (Agent != null)
								{
									//Associate the Blobs with the doc
									foreach (BlobPointer bp in _doc.BlobPointers.Values)
									{
										TraceFileHelper.Debug("===========Doc Blobs: {0}", bp.Guid);
										MobileCoreController.GetInstance().BlobManager.Persist(bp, _doc);
									}
									//Associate the QA Blobs with the doc
									PersistQABlobs(_doc.Questions, _doc);
									Cache(_dataTrans, _doc, _docType);
									OnObjectPersisted(_doc, _dataTrans);
								}
								else
								{
									throw new Exception("Disconnected Agent not instantiated.");
								}

							}
							else
							{
								throw new Exception("MobileCoreController not instantiated or logged into.");
							}

						}
						catch (System.Exception _ex)
						{
							// Logs and rethrows, so the caller still gets the original exception
							// and the finally below still restores the question.
							TraceFileHelper.Exception(_ex);
							throw;
						}
						finally
						{
							//Add back in. 
							if (toggleQuestion != null)
							{
								// Puts the fake location question back into the in-memory document
								// whether the save succeeded or not, so only the stored copy lacks
								// it.
								_doc.Questions.Add(toggleQuestion);
							}
						}
					}
				}
			}
			finally
			{
				wl.Release();
				wl.Dispose();
				wl = null;
			}
		}

        protected static Position GetGeoPosition()
        {
            // A stale fix timestamp is moved forward: when the position's UTC time is before
            // midnight UTC today, it becomes now. Example: a fix stamped 23:50 yesterday and read
            // at 00:10 gets 00:10 today; a fix from 08:00 today keeps its time. The change is made
            // on the object GetPosition returned.
            Position geoPosition = MobileCoreController.GetInstance().GetPosition();
            if (geoPosition != null)
            {
                if (geoPosition.UTCDateTime < DateTime.UtcNow.Date)
                {
                    geoPosition.UTCDateTime = DateTime.UtcNow;
                }
            }
            return geoPosition;
        }

        public Question UpdateAssetPosAndRemoveFakeQuestion(IDocument _doc, IDocumentType _docType)
        {
            // Non-geospatial types skip everything and return null, so Persist has nothing to
            // re-add.
            if (_docType.GeospatialType != GeospatialTypes.NotGeospatial)
            {
				Position toggleAnswer = null;
                Question toggleQuestion = null;
                toggleQuestion = _doc.Questions.GetByAlternativeKey(GuidConstants.DOC_FAKE_LOC_QUESTION_TYPE);
                // The first answer of the fake location question, cast to Position, becomes the
                // spatial object when it differs from the current one under Position's !=
                // operator. A question with no answers leaves the spatial object unchanged but is
                // still removed below.
                if (toggleQuestion != null && toggleQuestion.Answers.Count > 0)
                {
                    toggleAnswer = (Position)toggleQuestion.Answers.First().Value.Value;
                    Position p = _doc.SpatialObject as Position;
                    if (toggleAnswer != p)
                    {
                        _doc.SpatialObject = toggleAnswer;
                    }
                }
                // Returns the result of RemoveFakeGeoQuestion, which Persist adds back to the
                // questions after saving when it is not null.
                return QuestionHelper.RemoveFakeGeoQuestion(_doc.Questions);
            }
            return null;
        }

        public void Toggle(Guid _docGuid)
        {
            // Treats the guid as an Item loaded at Abstract level; the type group comes from the
            // item's TypeGuid.
            Item item = GetDocument<Item>(_docGuid);
            AbstractDocumentType docType = (AbstractDocumentType)MobileCoreController.DocTypeManager.GetDocTypeGroup(item.TypeGuid, false);
            Toggle(item, docType);
        }

        public void Toggle(AbstractDocument _doc, AbstractDocumentType _docType)
        {
            // The controller is given the document and its type, toggled, and then the same
            // document is saved with Persist, which runs the fake-question and blob steps.
            DocumentController dc = new DocumentController();
            dc.Update(_doc, _docType);
            dc.ToggleDoc();
            Persist(_doc, _docType);
        }

        protected void DeepCopyQABlobs(BiomeDictionary<Question> _dicQuestions)
        {
            // Walks the whole question tree recursively, child questions at any depth included,
            // and swaps each BlobPointer answer for the pointer CopyBlob returns.
            foreach (Question question in _dicQuestions.Values)
            {
                foreach (Answer answer in question.Answers.Values)
                {
                    if (answer.Value != null && answer.Value is BlobPointer)
                    {
                        TraceFileHelper.Info("============Copying Blob");
                        BlobPointer bp = answer.Value as BlobPointer;
                        answer.Value = MobileCoreController.GetInstance().BlobManager.CopyBlob(bp);
                    }
                }
                DeepCopyQABlobs(question.ChildQuestions);
            }
        }

        protected void PersistQABlobs(BiomeDictionary<Question> _dicQuestions, AbstractDocument _doc)
        {
            // Mirrors DeepCopyQABlobs: each BlobPointer answer in the question tree is persisted
            // against both the document and the question holding it.
            foreach (Question question in _dicQuestions.Values)
            {
                foreach(Answer answer in question.Answers.Values)
                {
                    if (answer.Value != null && answer.Value is BlobPointer)
                    {
                        TraceFileHelper.Info("============Persisting Blob");
                        BlobPointer bp = answer.Value as BlobPointer;
                        MobileCoreController.GetInstance().BlobManager.Persist(bp, _doc, question);
                    }
                }
                PersistQABlobs(question.ChildQuestions, _doc);
            }
        }

        internal void Cache(IDbTransaction _trans, IDocument _doc, IDocumentType _docType)
        {
            lock(m_LockObject)
            {
                DataObject dataObjectStorage = null;
                // Builds the storage record for the concrete document class, with the document's
                // ParentObjectGuid as parent; anything not an Item or Inspection goes through the
                // Form overload.
                if (_doc is Item)
                {
                    dataObjectStorage = DataObjectFactory.GetDataObject((Item)_doc, _doc.ParentObjectGuid, (AbstractDocumentType)_docType);
                }
                else if (_doc is Inspection)
                {
                    dataObjectStorage = DataObjectFactory.GetDataObject((Inspection)_doc, _doc.ParentObjectGuid, (AbstractDocumentType)_docType);
                }
                else
                {
                    dataObjectStorage = DataObjectFactory.GetDataObject((Form)_doc, _doc.ParentObjectGuid, (AbstractDocumentType)_docType);
                }

                // With a transaction, both the write and the index use the overloads that take it;
                // without one, the plain overloads are used. In both branches indexing happens
                // only when the type is an AbstractDocumentType.
                if (_trans == null)
                {
                    DataCacheManager.Persist(dataObjectStorage);
                    if (_docType is AbstractDocumentType)
                    {
                        DataCacheManager.Index((AbstractDocument)_doc, (AbstractDocumentType)_docType);
                    }
                }
                else
                {
                    DataCacheManager.Persist(_trans, dataObjectStorage);
                    if (_docType is AbstractDocumentType)
                    {
                        DataCacheManager.Index(_trans, (AbstractDocument)_doc, (AbstractDocumentType)_docType);
                    }
                }
            }
        }
        #endregion
    }
}
