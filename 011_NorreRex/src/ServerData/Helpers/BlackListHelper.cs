/*
 * Works out which of a client's objects must be left out because they or an ancestor are inactive,
 * and collects the media blobs beneath a record by walking its descendants. The blacklist pass
 * loads every object named by the default request filters and queues it. It then dequeues objects
 * one by one, deciding each only once its parent is decided and requeueing it otherwise, so the
 * valid and invalid GUID lists are shared state that grows as the hierarchy resolves. The child
 * walk is mutually recursive: ProcessChildObjects fetches one child type under a parent, and
 * GetChildObjects records media and recurses by type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorreRex.Database;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.LocalStorage.Helpers;
using NorreRex.ServerData.Factories;
using NorreRex.Objects.Constants;
using NorreRex.ServerData.Managers;
using System.Collections;
using NorreRex.ServerData.Objects;
using NorreRex.Database.Configuration;
using NorreRex.Objects;

namespace NorreRex.ServerData.Helpers
{
    public class BlackListHelper
    {
        /// <summary>
        /// Returns the GUIDs of inactive objects and of objects under an inactive ancestor. For
        /// example, client C starts valid and the queue holds B (parent A) then A (parent C). B's
        /// parent is undecided, so B is requeued. A is active with a valid parent, so A becomes
        /// valid, and when B comes round again it becomes valid too. Had A been inactive, A and
        /// then B would be blacklisted.
        /// </summary>
        public static List<Guid> GetOrphenedAndInactiveBlackList(DatabaseConfig _databaseConfig, Guid _clientGuid)
        {
            List<RequestFilter> requestFilters = CachingHelper.GetDefaultCopyNoInstanceFilters();

            Queue<IBiomeObject> queue = new Queue<IBiomeObject>();
            // Seeding with the client GUID gives top-level objects, whose parent is the client, a
            // decided parent to resolve against.
            List<Guid> validHeirarchyGuidsList = new List<Guid>() { _clientGuid };
            List<Guid> invalidHeirarchyGuidsList = new List<Guid>();

            ServerObjectManager som = new ServerObjectManager(_databaseConfig, true);

            foreach (RequestFilter requestFilter in requestFilters)
            {
                List<ServerObject> serverObjects = som.GetServerObjects(requestFilter.ObjectTypeID, _clientGuid, requestFilter.LastRowVersion, -1);

                foreach (ServerObject serverObject in serverObjects)
                {
                    queue.Enqueue((IBiomeObject)ServerObjectManager.GetObject(serverObject));
                }
            }

            while (queue.Count > 0)
            {
                IBiomeObject biomeObject = queue.Dequeue();
                // Client objects are dequeued and dropped, because the client is already seeded as
                // valid.
                if (biomeObject is NorreRex.Objects.Client)
                {
                }
                else if (biomeObject is IHasParent)
                {
                    IHasParent hasParentObj = biomeObject as IHasParent;
                    // if it's inactive (or one of its parents was inactive), put it in the blacklist and move on
                    if ((hasParentObj is IActive && !((IActive)hasParentObj).Active) || 
                        (hasParentObj.ParentObjectGuid.HasValue && invalidHeirarchyGuidsList.Contains(hasParentObj.ParentObjectGuid.Value)))
                    {
                        invalidHeirarchyGuidsList.Add(biomeObject.Guid);
                    }
                    // if it's parent is valid, then the object is valid, let's put it in the validHeirarchyGuidsList and move on
                    else if (hasParentObj.ParentObjectGuid.HasValue && validHeirarchyGuidsList.Contains(hasParentObj.ParentObjectGuid.Value))
                    {
                        validHeirarchyGuidsList.Add(biomeObject.Guid);
                    }
                    // if the parent is not in either list, then we need to queue it and come back to it when the parent is done
                    else
                    {
                        // A ListValue whose parent is undecided can still be settled through its
                        // list type. An invalid list type blacklists it, and a valid list type
                        // validates it only when it has no parent GUID at all.
                        if (biomeObject is ListValue)
                        {
                            ListValue listValue = biomeObject as ListValue;
                            if (listValue.ListTypeGuid.HasValue)
                            {
                                if (invalidHeirarchyGuidsList.Contains(listValue.ListTypeGuid.Value))
                                {
                                    invalidHeirarchyGuidsList.Add(biomeObject.Guid);
                                    continue;
                                }
                                else if (validHeirarchyGuidsList.Contains(listValue.ListTypeGuid.Value) && !listValue.ParentObjectGuid.HasValue)
                                {
                                    validHeirarchyGuidsList.Add(biomeObject.Guid);
                                    continue;
                                }
                            }
                        }

                        // Requeued at the back so that objects ahead of it, possibly its parent,
                        // get decided first; this also covers IHasParent objects that have no
                        // parent GUID.
                        queue.Enqueue(biomeObject);    
                    }
                }
                else
                {

                    if (biomeObject is ListTypeGroup)
                    {
                        ListTypeGroup ltg = biomeObject as ListTypeGroup;
                        // A group is invalid if it is inactive or under an invalid parent group.
                        // It is valid when its parent group is valid or absent (null or empty
                        // GUID), and otherwise it waits in the queue.
                        if (!ltg.Active || invalidHeirarchyGuidsList.Contains(ltg.ParentGroupGuid))
                        {
                            invalidHeirarchyGuidsList.Add(biomeObject.Guid);
                            continue;
                        }
                        else if(validHeirarchyGuidsList.Contains(ltg.ParentGroupGuid) || GuidHelper.IsNullOrEmpty(ltg.ParentGroupGuid))
                        {
                            validHeirarchyGuidsList.Add(biomeObject.Guid);
                            continue;
                        }
                        else
                        {
                            queue.Enqueue(biomeObject);
                        }
                    }

                    // Reached by a ListTypeGroup that was just requeued and by every type other
                    // than ListTypeGroup; those other types are dropped without entering either
                    // list.
                    TraceFileHelper.Verbose("");
                }
            }

            return invalidHeirarchyGuidsList;
        }

        /// <summary>
        /// Set up for recursion...
        /// </summary>
        /// <param name="_objectTypeID"></param>
        /// <param name="_keysetGuid"></param>
        /// <param name="_parentGuid"></param>
        public static void ProcessChildObjects(BiomeObjectTypeID _objectTypeID, Guid _keysetGuid, Guid _parentGuid, ServerObjectManager _som, List<Guid> _childGuids, List<Guid> _childMedia)
        {
            // Fetches every object of _objectTypeID in the keyset under _parentGuid and hands each
            // to GetChildObjects, which calls back here for the next level. Recursion ends at
            // types with no child types listed.
            List<ServerObject> serverObjects = _som.GetServerObjects(_objectTypeID, _keysetGuid, _parentGuid);

            foreach (ServerObject serverObject in serverObjects)
            {
                GetChildObjects(_keysetGuid, serverObject, _som, _childGuids, _childMedia);
            }
        }

        public static void GetChildObjects(Guid _keysetGuid, ServerObject _so, ServerObjectManager _som, List<Guid> _childGuids, List<Guid> _childMedia)
        {
            // Media is gathered for the object itself before its children, so the media list ends
            // up in depth-first pre-order.
            AppendMediaGuids(_so, _childMedia);

            BiomeObjectTypeID objectTypeID = _so.ObjectType;
            // Child types per parent: ItemType and DocumentTypeGroup each fan out to three types,
            // InspectionType to two, Item to Inspection and Item, Inspection to Form, and Party to
            // Party and SystemUser. FormType, Form and SystemUser are leaves, and types with no
            // case are not descended.
            switch (objectTypeID)
            {
                case BiomeObjectTypeID.ItemType:
                    ProcessChildObjects(BiomeObjectTypeID.DocumentTypeGroup, _keysetGuid, _so.Guid, _som, _childGuids, _childMedia);
                    // ItemType, Item and Party recurse into their own type, so nested records of
                    // those kinds are followed to any depth.
                    ProcessChildObjects(BiomeObjectTypeID.ItemType, _keysetGuid, _so.Guid, _som, _childGuids, _childMedia);
                    ProcessChildObjects(BiomeObjectTypeID.InspectionType, _keysetGuid, _so.Guid, _som, _childGuids, _childMedia);
                    break;

                case BiomeObjectTypeID.InspectionType:
                    ProcessChildObjects(BiomeObjectTypeID.DocumentTypeGroup, _keysetGuid, _so.Guid, _som, _childGuids, _childMedia);
                    ProcessChildObjects(BiomeObjectTypeID.FormType, _keysetGuid, _so.Guid, _som, _childGuids, _childMedia);
                    break;

                case BiomeObjectTypeID.FormType:
                    break;

                case BiomeObjectTypeID.Item:
                    ProcessChildObjects(BiomeObjectTypeID.Inspection, _keysetGuid, _so.Guid, _som, _childGuids, _childMedia);
                    ProcessChildObjects(BiomeObjectTypeID.Item, _keysetGuid, _so.Guid, _som, _childGuids, _childMedia);
                    break;

                case BiomeObjectTypeID.Inspection:
                    ProcessChildObjects(BiomeObjectTypeID.Form, _keysetGuid, _so.Guid, _som, _childGuids, _childMedia);
                    break;

                case BiomeObjectTypeID.Form:
                    break;
                
                case BiomeObjectTypeID.DocumentTypeGroup:
                    ProcessChildObjects(BiomeObjectTypeID.ItemType, _keysetGuid, _so.Guid, _som, _childGuids, _childMedia);
                    ProcessChildObjects(BiomeObjectTypeID.InspectionType, _keysetGuid, _so.Guid, _som, _childGuids, _childMedia);
                    ProcessChildObjects(BiomeObjectTypeID.FormType, _keysetGuid, _so.Guid, _som, _childGuids, _childMedia);
                    break;

                case BiomeObjectTypeID.Party:
                    ProcessChildObjects(BiomeObjectTypeID.Party, _keysetGuid, _so.Guid, _som, _childGuids, _childMedia);
                    ProcessChildObjects(BiomeObjectTypeID.SystemUser, _keysetGuid, _so.Guid, _som, _childGuids, _childMedia);
                    break;

                case BiomeObjectTypeID.SystemUser:
                    break;
            }
        }

        private static void AppendMediaGuids(ServerObject _serverObject, List<Guid> _childMedia)
        {
            if (_serverObject != null)
            {
                // The record's own ObjectType chooses the class, so types the factory does not map
                // produce null and contribute no media.
                AbstractObject obj = AbstractObjectFactory.GetAbstractObject(_serverObject.ObjectType, _serverObject);

                if (obj != null)
                {
                    if(obj is IAttachableObject)
                    {
                        IAttachableObject attachableObject = (IAttachableObject)obj;
                        // Every blob pointer's file GUID is appended without a duplicate check, so
                        // a blob referenced twice appears twice.
                        foreach(BlobPointer bp in attachableObject.BlobPointers.Values)
                        {
                            _childMedia.Add(bp.FileBlobGuid);
                        }
                    }
                }
            }
        }
    }
}
