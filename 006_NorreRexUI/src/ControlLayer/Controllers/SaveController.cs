/*
 * Collects edited objects in a set keyed by Guid and later persists them in one pass. AddToSave
 * skips library objects, stamps tracking fields on the passed object, and queues the savable
 * ancestor that GetSavableObject finds by walking parent Guids through the client's question type
 * containers, question types and triggers. RemoveReference clears a document's toggle question
 * type that points at a removed question type, then re-queues the document. Save persists blob
 * pointers first, then clients, groups and system users, and empties the set when done. Re-adding
 * an object with the same Guid replaces the earlier entry.
 */
using System;

using NorreRex.Controllers;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.UI.PresentationLayer;
using NorreRex.Interfaces;

namespace NorreRex.UI.ControlLayer.Controllers
{
    public class SaveController
    {
        /// <summary>
        /// Client view used by GetSavableObject to resolve parent Guids into containers, question
        /// types and triggers.
        /// </summary>
        private plBaseClientUI m_plClient;

        /// <summary>
        /// Pending objects keyed by Guid, so an object queued several times is persisted once.
        /// </summary>
        private BiomeDictionary<IBiomeObject> m_itemsToBeSaved;

        public SaveController(plBaseClientUI _plClient)
        {
            m_plClient = _plClient;
            m_itemsToBeSaved = new BiomeDictionary<IBiomeObject>();
        }

        public void ClearItems()
        {
            m_itemsToBeSaved.Clear();
        }

        public bool HasItemToBeSaved
        {
            get
            {
                if (m_itemsToBeSaved != null && m_itemsToBeSaved.Count > 0)
                {
                    return true;
                }

                return false;
            }
        }

        public void AddToSave(IBiomeObject _biomeObject)
        {
            if (_biomeObject != null)
            {
                // Don't save objects that are part of the library
                AbstractObject ao = _biomeObject as AbstractObject;
                if (ao != null)
                {
                    if (ao.FromLibrary)
                    {
                        return;
                    }
                }

                // Tracking fields are stamped on the object passed in, using the cached current
                // user, before it is mapped to its savable ancestor.
                HandleTrackedObject(_biomeObject, MobileCoreController.GetInstance().MemoryCachedObjects);
                IBiomeObject biomeObject = GetSavableObject(_biomeObject);
                if (biomeObject != null)
                {
                    // The indexer overwrites any entry with the same Guid instead of throwing on
                    // duplicates.
                    m_itemsToBeSaved[biomeObject.Guid] = biomeObject;
                }
            }
        }

        // Remove the reference, so that it does not get saved after get deleted
        public void RemoveReference(IBiomeObject _childObject)
        {
            // Only question types are handled; for any other object this method does nothing.
            if (_childObject is QuestionType)
            {
                IBiomeObject savableObject = GetSavableObject(_childObject);
                if (savableObject is IDocumentType)
                {
                    IDocumentType doc = savableObject as IDocumentType;
                    // The document is re-queued only when its toggle points at this exact question
                    // type, so the cleared reference is saved.
                    if (doc.ToggleQuestionType == _childObject.Guid)
                    {
                        doc.ToggleQuestionType = null;
                        AddToSave(doc);
                    }
                }
            }
        }

        /// <summary>
        /// Recurses upward until it reaches a root type. For example, a question whose parent Guid
        /// is found in AllQuestionTypes recurses on that question type, then on that one's parent,
        /// until a document type is returned. The result is null when the object is neither a root
        /// type nor IHasParent, or when its parent Guid is null.
        /// </summary>
        public IBiomeObject GetSavableObject(IBiomeObject _biomeObject)
        {
            // If the object passed in needs to be saved, then return it
            if (_biomeObject is IDocumentType || _biomeObject is Client || _biomeObject is IDocumentTypeGroup || _biomeObject is BlobPointer)
            {
                return _biomeObject;
            }
            else if (_biomeObject is IHasParent)
            {
                IHasParent hasParent = _biomeObject as IHasParent;
                IQuestionTypeContainer questionTypeContainer = null;

                if (hasParent.ParentObjectGuid != null)
                {
                    questionTypeContainer = m_plClient.FindQuestionTypeContainer((Guid)hasParent.ParentObjectGuid);
                    if (questionTypeContainer == null)
                    {
                        if (m_plClient.AllQuestionTypes.ContainsKey((Guid)hasParent.ParentObjectGuid))
                        {
                            return (GetSavableObject(m_plClient.AllQuestionTypes[(Guid)hasParent.ParentObjectGuid]));
                        }
                        else if (m_plClient.AllTriggers.ContainsKey((Guid)hasParent.ParentObjectGuid))
                        {
                            return (GetSavableObject(m_plClient.AllTriggers[(Guid)hasParent.ParentObjectGuid]));
                        }
                    }
                    // If no container, question type or trigger matches, this recurses with null,
                    // which fails every type test and returns null.
                    return (GetSavableObject(questionTypeContainer));
                }
            }

            return null;
        }

        public void Save(PartyManager _pm, DocTypeManager _docManager, BlobManager _bm, MemoryCachedObjects _memoryObjects)
        {
            // Blob pointers are persisted in a first pass, before any other kind of object.
            foreach (IBiomeObject biomeObject in m_itemsToBeSaved.Values)
            {
                if (biomeObject is BlobPointer)
                {
                    if (biomeObject is ITrackedObject)
                    {
                        HandleTrackedObject(biomeObject, _memoryObjects);
                    }
                    
                    BlobPointer bp = (BlobPointer)biomeObject;
                    _bm.Persist(bp, null, null);
                }
            }

            foreach (IBiomeObject biomeObject in m_itemsToBeSaved.Values)
            {
                // Blob pointers were already stamped in the first pass, so they are skipped here
                // to avoid stamping them twice.
                if (biomeObject is ITrackedObject && !(biomeObject is BlobPointer)) //If the blob was saved above, the dates have already been set
                {
                    HandleTrackedObject(biomeObject, _memoryObjects);
                }

                if (biomeObject is Client)
                {
                    _pm.Persist(biomeObject as Client);
                }
                else if (biomeObject is IDocumentTypeGroup)
                {
                    _docManager.Persist<IDocumentTypeGroup>(biomeObject as IDocumentTypeGroup);
                }
                else if (biomeObject is SystemUser)
                {
                    _pm.Persist(biomeObject as SystemUser);
                }
                else if (biomeObject is BlobPointer)
                {
                    //noop.  These should already have been saved.
                }
                else
                {
                    // Throwing here leaves the set uncleared, because the Clear call below is
                    // never reached.
                    throw new Exception("Need to persist here.");
                }
            }

            // The set is emptied only after every entry has been persisted without an exception.
            m_itemsToBeSaved.Clear();
        }

        /// <summary>
        /// The created fields are set only while CreatedDateTime is still MinValue, meaning unset,
        /// and the modified fields are updated on every call. Both use the same timestamp, so on
        /// first stamping the created and modified times are equal.
        /// </summary>
        private void HandleTrackedObject(IBiomeObject biomeObject, MemoryCachedObjects _memoryObjects)
        {
            ITrackedObject td = biomeObject as ITrackedObject;
            DateTime cdt = DateTime.UtcNow;

            if (td.CreatedDateTime == DateTime.MinValue)
            {
                td.CreatedDateTime = cdt;
                td.CreatedBySystemUserGuid = _memoryObjects.CurrentSystemUser.Guid;
                td.CreatedByDeviceId = NorreRex.Helpers.DeviceHelper.GetDeviceID();
            }

            td.LastModifiedBySystemUserGuid = _memoryObjects.CurrentSystemUser.Guid;
            td.LastModifiedDateTime = cdt;
            td.LastModifiedByDeviceId = NorreRex.Helpers.DeviceHelper.GetDeviceID();
        }
    }
}
