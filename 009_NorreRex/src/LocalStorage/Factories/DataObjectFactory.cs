/*
 * Converts domain objects into DataObject records for local storage: each typed GetDataObject
 * overload calls InternalGetDataObject for the shared payload and metadata, then adds per-type
 * object descriptors, lookup keys, relationships or coordinates. InternalGetDataObject builds the
 * payload with a queued-object snapshot, which types implementing IHeavyQueuedSerializable may
 * split into a normal and a heavy part stored in separate byte arrays. The overload taking a
 * BiomeObjectTypeID routes a loosely typed object to the matching typed overload. QueryResult and
 * the three-argument Item, Inspection and Form overloads resolve descriptors first and then share
 * one builder per document kind.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using NorreRex.Enums;
using NorreRex.Exceptions;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Objects.Constants;

#endregion

namespace NorreRex.LocalStorage.Factories
{

    /// <summary>
    /// Stateless set of builders; the only shared state it touches is what the trace watches and
    /// the passed-in objects hold, so callers may use any overload in any order.
    /// </summary>
    public static class DataObjectFactory
    {

        #region private methods

        /// <summary>
        /// Builds the base DataObject that every public overload starts from. It snapshots the
        /// object, optionally splits off a heavy part, serializes each part to its own byte array
        /// and copies identity, versioning and optional naming, identifier and tracking fields. The
        /// returned object has no descriptors, keys or relationships added; callers add those
        /// afterwards.
        /// </summary>
        private static DataObject InternalGetDataObject(AbstractObject _abstractObject,
                                                        Guid? _parentGuid)
        {
            // Each Debug start/stop pair times one phase under a label, so the labels only need to
            // match within their own pair.
            string traceFileSection = "DataObjectFactory GetQueuedObject";
            TraceFileHelper.DebugStartWatch(traceFileSection);
            // The queued object is the in-memory form that is later serialized; it is also kept on
            // the result as InternalQueuedObject.
            QueuedObject queuedObject = _abstractObject.GetQueuedObject();
            TraceFileHelper.DebugStopWatch(traceFileSection);
            QueuedObject heavyQueuedObject = null;

            // Only heavy-serializable objects are split; for all others heavyQueuedObject stays
            // null and DataExtended ends up null.
            if(_abstractObject is IHeavyQueuedSerializable)
            {
                // A partially loaded object is refused before splitting, so the stored heavy part
                // reflects a fully loaded object.
                if(((IHeavyQueuedSerializable)_abstractObject).IsPartialyLoaded)
                {
                    throw new Exception("Attempting to serialize a partially loaded IHeavyQueuedSerializable.");
                }

                string traceFileSection2 = "DataObjectFactory Separate";
                TraceFileHelper.DebugStartWatch(traceFileSection2);
                ((IHeavyQueuedSerializable)_abstractObject).Separate(ref queuedObject, ref heavyQueuedObject);
                TraceFileHelper.DebugStopWatch(traceFileSection2);
            }

            byte[] data = null;
            // Data stays null when there is no light part to serialize.
            if(queuedObject != null)
            {
                string traceFileSection2 = "DataObjectFactory Serialize";
                TraceFileHelper.DebugStartWatch(traceFileSection2);
                // The light part is serialized before the heavy entries are merged back in, so
                // Data holds only the light entries.
                data = queuedObject.SerializeToBytes(true);
                TraceFileHelper.DebugStopWatch(traceFileSection2);
            }

            byte[] dataExtended = null;
            // For a split object: the heavy part is serialized alone into DataExtended, then its
            // entries are copied back into queuedObject.
            if(heavyQueuedObject != null)
            {
                string traceFileSection2 = "DataObjectFactory Heavy Serialize";
                TraceFileHelper.DebugStartWatch(traceFileSection2);
                dataExtended = heavyQueuedObject.SerializeToBytes(true);

                // After this merge InternalQueuedObject carries the full set of entries, while the
                // stored byte arrays stay split. Example: if Separate leaves keys A,B light and C
                // heavy, Data holds A,B, DataExtended holds C, and InternalQueuedObject holds
                // A,B,C.
                foreach(KeyValuePair<string, object> pair in heavyQueuedObject)
                {
                    queuedObject.Add(pair.Key, pair.Value);
                }

                TraceFileHelper.DebugStopWatch(traceFileSection2);
            }

            // Guid and InternalObjectGuid both start as the object's Guid; an overload may later
            // change Guid (as the Client one does) while InternalObjectGuid keeps the original.
            // DateTimeStamp is taken in UTC at build time.
            DataObject dataObject = new DataObject()
            {
                Guid = _abstractObject.Guid,
                ParentGuid = _parentGuid,
                Data = data,
                DataExtended = dataExtended,
                DataObjectType = _abstractObject.GetType(),
                DateTimeStamp = DateTime.UtcNow,
                InternalObjectGuid = _abstractObject.Guid,
                IncrementalPerist = _abstractObject.IncrementalPerist,
                LastCacheIdentifier = _abstractObject.LastCacheIdentifier,
                RowVersion = _abstractObject.RowVersion,
                InternalQueuedObject = queuedObject
            };

            // Name and Description are copied only for named objects; other objects leave them at
            // the DataObject defaults.
            if(_abstractObject is INamedObject)
            {
                INamedObject namedObject = (INamedObject)_abstractObject;
                dataObject.Name = namedObject.Name;
                dataObject.Description = namedObject.Description;
            }

            // Documents are excluded here even when they carry a BonIdentifier, so for an
            // IDocument the field is left unset.
            if(_abstractObject is IBonIdentified && !(_abstractObject is IDocument))
            {
                dataObject.BonIdentifier = ((IBonIdentified)_abstractObject).BonIdentifier;
            }

            // Audit fields (who and which device created or last modified the object, and when)
            // are copied only from tracked objects.
            if(_abstractObject is AbstractTrackedObject)
            {
                AbstractTrackedObject trackedObject = (AbstractTrackedObject)_abstractObject;
                dataObject.CreatedBySystemUserGuid = trackedObject.CreatedBySystemUserGuid;
                dataObject.CreatedDateTime = trackedObject.CreatedDateTime;
                dataObject.LastModifiedBySystemUserGuid = trackedObject.LastModifiedBySystemUserGuid;
                dataObject.LastModifiedDateTime = trackedObject.LastModifiedDateTime;
                dataObject.CreatedByDeviceId = trackedObject.CreatedByDeviceId;
                dataObject.LastModifiedByDeviceId = trackedObject.LastModifiedByDeviceId;
            }

            return dataObject;
        }

        #endregion

        /// <summary>
        /// Stores the client under the fixed GuidConstants.CachedClient key instead of its own
        /// Guid, so a later save replaces the earlier cached client rather than adding another.
        /// </summary>
        public static DataObject GetDataObject(Client _client,
                                               Guid? _parentGuid)
        {
            DataObject dataObject = InternalGetDataObject(_client, _parentGuid);
            // The override happens after InternalGetDataObject, so InternalObjectGuid still holds
            // the client's real Guid.
            dataObject.Guid = GuidConstants.CachedClient;

            // Descriptors are applied after the Guid override; the same build-then-apply order is
            // used by every type overload below.
            ObjectDescriptors od = ObjectDescriptorsHelper.GetObjectDescriptors(_client);
            dataObject.ApplyObjectDescriptors(od);

            return dataObject;
        }

        /// <summary>
        /// ItemType and the simple overloads that follow share one pattern: base object, then the
        /// descriptors computed from the object itself, with no keys or relationships.
        /// </summary>
        public static DataObject GetDataObject(ItemType _itemType,
                                               Guid? _parentGuid)
        {
            DataObject dataObject = InternalGetDataObject(_itemType, _parentGuid);

            ObjectDescriptors od = ObjectDescriptorsHelper.GetObjectDescriptors(_itemType);
            dataObject.ApplyObjectDescriptors(od);

            return dataObject;
        }

        public static DataObject GetDataObject(WorkflowType _workflowType,
                                               Guid? _parentGuid)
        {
            DataObject dataObject = InternalGetDataObject(_workflowType, _parentGuid);

            ObjectDescriptors od = ObjectDescriptorsHelper.GetObjectDescriptors(_workflowType);
            dataObject.ApplyObjectDescriptors(od);

            return dataObject;
        }

        public static DataObject GetDataObject(ReportRenderRequest _renderRequest,
                                               Guid? _parentGuid)
        {
            DataObject dataObject = InternalGetDataObject(_renderRequest,
                                                          _parentGuid);

            ObjectDescriptors od = ObjectDescriptorsHelper.GetObjectDescriptors(_renderRequest);
            dataObject.ApplyObjectDescriptors(od);

            return dataObject;
        }

        public static DataObject GetDataObject(ReportingMediaRequest _mediaRequest,
                                               Guid? _parentGuid)
        {
            DataObject dataObject = InternalGetDataObject(_mediaRequest,
                                                          _parentGuid);

            ObjectDescriptors od = ObjectDescriptorsHelper.GetObjectDescriptors(_mediaRequest);
            dataObject.ApplyObjectDescriptors(od);

            return dataObject;
        }

        public static DataObject GetDataObject(LastCacheVer _lastCacheVer,
                                               Guid? _parentGuid)
        {
            DataObject dataObject = InternalGetDataObject(_lastCacheVer, _parentGuid);

            ObjectDescriptors od = ObjectDescriptorsHelper.GetObjectDescriptors(_lastCacheVer);
            dataObject.ApplyObjectDescriptors(od);

            return dataObject;
        }

        public static DataObject GetDataObject(DocumentTypeGroup _formTypeGroup,
                                               Guid? _parentGuid)
        {
            DataObject dataObject = InternalGetDataObject(_formTypeGroup, _parentGuid);

            ObjectDescriptors od = ObjectDescriptorsHelper.GetObjectDescriptors(_formTypeGroup);
            dataObject.ApplyObjectDescriptors(od);

            return dataObject;
        }

        public static DataObject GetDataObject(InspectionType _inspectionType,
                                               Guid? _parentGuid)
        {
            DataObject dataObject = InternalGetDataObject(_inspectionType, _parentGuid);

            ObjectDescriptors od = ObjectDescriptorsHelper.GetObjectDescriptors(_inspectionType);
            dataObject.ApplyObjectDescriptors(od);

            return dataObject;
        }

        public static DataObject GetDataObject(FormType _formType,
                                               Guid? _parentGuid)
        {
            DataObject dataObject = InternalGetDataObject(_formType, _parentGuid);

            ObjectDescriptors od = ObjectDescriptorsHelper.GetObjectDescriptors(_formType);
            dataObject.ApplyObjectDescriptors(od);

            return dataObject;
        }

        /// <summary>
        /// Party records get a Name key, a ChildOfParent flag key and, when a parent is set, a
        /// parent/child relationship.
        /// </summary>
        public static DataObject GetDataObject(Party _party,
                                               Guid? _parentGuid)
        {
            DataObject dataObject = InternalGetDataObject(_party, _parentGuid);

            ObjectDescriptors od = ObjectDescriptorsHelper.GetObjectDescriptors(_party);
            dataObject.ApplyObjectDescriptors(od);

            // Keys are tied to the record through DataObjectGuid and each carries one string Value
            // under a DataKeyType label.
            DataKey name = new DataKey
            {
                DataKeyType = "Name",
                DataObjectGuid = dataObject.Guid,
                Value = _party.Name
            };
            dataObject.Keys.Add(name);

            // The flag is stored as the text "True" or "False", so lookups must compare against
            // those exact strings.
            DataKey childOfParent = new DataKey
            {
                DataKeyType = "ChildOfParent",
                DataObjectGuid = dataObject.Guid
            };

            // Example: a party whose ParentPartyGuid equals its RootPartyGuid gets "True"; a party
            // whose parent is some other party gets "False".
            if(_party.ParentPartyGuid == _party.RootPartyGuid)
            {
                childOfParent.Value = "True";
            }
            else
            {
                childOfParent.Value = "False";
            }

            dataObject.Keys.Add(childOfParent);

            // The relationship is added only when IsNullOrEmpty returns false for ParentPartyGuid;
            // the party is always the child side.
            if(!_party.ParentPartyGuid.IsNullOrEmpty())
            {
                DataRelationship relationship = new DataRelationship { ChildDataObjectGuid = _party.Guid };

                // The inner HasValue-style check guards .Value, so ParentDataObjectGuid is
                // assigned only from a non-null parent.
                if(_party.ParentPartyGuid != null)
                {
                    relationship.ParentDataObjectGuid = _party.ParentPartyGuid.Value;
                }

                dataObject.Relationships.Add(relationship);
            }

            return dataObject;
        }

        /// <summary>
        /// System users get FirstName, LastName and Username keys filled from GivenName, FamilyName
        /// and Username, plus a link to their party when one is set.
        /// </summary>
        public static DataObject GetDataObject(SystemUser _systemUser,
                                               Guid? _parentGuid)
        {
            DataObject dataObject = InternalGetDataObject(_systemUser, _parentGuid);

            ObjectDescriptors od = ObjectDescriptorsHelper.GetObjectDescriptors(_systemUser);
            dataObject.ApplyObjectDescriptors(od);

            // Each name part is its own key, so first name and last name can be looked up
            // independently.
            DataKey firstName = new DataKey
            {
                DataKeyType = "FirstName",
                DataObjectGuid = dataObject.Guid,
                Value = _systemUser.GivenName
            };
            dataObject.Keys.Add(firstName);

            DataKey lastName = new DataKey
            {
                DataKeyType = "LastName",
                DataObjectGuid = dataObject.Guid,
                Value = _systemUser.FamilyName
            };
            dataObject.Keys.Add(lastName);

            DataKey userName = new DataKey
            {
                DataKeyType = "Username",
                DataObjectGuid = dataObject.Guid,
                Value = _systemUser.Username
            };
            dataObject.Keys.Add(userName);

            // Guid.Empty means no party; otherwise the party becomes the parent and the user the
            // child in the relationship.
            if(!_systemUser.PartyGuid.Equals(System.Guid.Empty))
            {
                DataRelationship relationship = new DataRelationship
                {
                    ParentDataObjectGuid = _systemUser.PartyGuid,
                    ChildDataObjectGuid = _systemUser.Guid
                };
                dataObject.Relationships.Add(relationship);
            }

            return dataObject;
        }

        /// <summary>
        /// List types and list type groups add only a Name key on top of the base object and
        /// descriptors.
        /// </summary>
        public static DataObject GetDataObject(ListType _listType,
                                               Guid? _parentGuid)
        {
            DataObject dataObject = InternalGetDataObject(_listType, _parentGuid);

            ObjectDescriptors od = ObjectDescriptorsHelper.GetObjectDescriptors(_listType);
            dataObject.ApplyObjectDescriptors(od);

            DataKey name = new DataKey
            {
                DataKeyType = "Name",
                DataObjectGuid = dataObject.Guid,
                Value = _listType.Name
            };
            dataObject.Keys.Add(name);

            return dataObject;
        }

        public static DataObject GetDataObject(ListTypeGroup _listTypeGroup,
                                               Guid? _parentGuid)
        {
            DataObject dataObject = InternalGetDataObject(_listTypeGroup, _parentGuid);

            ObjectDescriptors od = ObjectDescriptorsHelper.GetObjectDescriptors(_listTypeGroup);
            dataObject.ApplyObjectDescriptors(od);

            DataKey name = new DataKey
            {
                DataKeyType = "Name",
                DataObjectGuid = dataObject.Guid,
                Value = _listTypeGroup.Name
            };
            dataObject.Keys.Add(name);

            return dataObject;
        }

        /// <summary>
        /// The document-type overload computes descriptors from the document type together with the
        /// item, then delegates to the shared ObjectDescriptors builder.
        /// </summary>
        public static DataObject GetDataObject(Item _item,
                                               Guid? _parentGuid,
                                               AbstractDocumentType _docType)
        {
            ObjectDescriptors od = ObjectDescriptorsHelper.GetObjectDescriptors(_docType,
                                                                                _item);

            return GetDataObject(_item, _parentGuid, od);
        }

        /// <summary>
        /// The query-result overload takes descriptors from the QueryResult instead, so the same
        /// item can be stored with whichever descriptor source the caller has.
        /// </summary>
        public static DataObject GetDataObject(Item _item,
                                               Guid? _parentGuid,
                                               QueryResult _queryResult)
        {
            ObjectDescriptors od = ObjectDescriptorsHelper.GetObjectDescriptors(_queryResult);

            return GetDataObject(_item, _parentGuid, od);
        }

        /// <summary>
        /// Shared Item builder: adds type and status, descriptors, an ItemTypeGuid key, coordinates
        /// with a map tile ID when the spatial object is a position, and a parent relationship when
        /// a parent is set.
        /// </summary>
        public static DataObject GetDataObject(Item _item,
                                               Guid? _parentGuid,
                                               ObjectDescriptors _od)
        {
            string traceFileSection = "DataObjectFactory GetDataObject";
            TraceFileHelper.DebugStartWatch(traceFileSection);
            DataObject dataObject = InternalGetDataObject(_item, _parentGuid);
            TraceFileHelper.DebugStopWatch(traceFileSection);

            // Type Guid, type name and status are copied onto the record so they are stored
            // alongside the serialized payload.
            dataObject.InternalObjectTypeGuid = _item.TypeGuid;
            dataObject.InternalObjectTypeName = _item.TypeName;
            dataObject.Status = _item.Status;
            dataObject.ApplyObjectDescriptors(_od);

            // The item type Guid is also stored as a key, as its string form, to allow lookup of
            // items by type.
            DataKey keyItemType = new DataKey
            {
                DataKeyType = "ItemTypeGuid",
                DataObjectGuid = dataObject.Guid,
                Value = _item.TypeGuid.ToString()
            };
            dataObject.Keys.Add(keyItemType);

            // A spatial object that is neither an ItemPosition nor a Position leaves Latitude,
            // Longitude and TileID unset.
            ISpatialObject spatialObject = _item.SpatialObject;

            // ItemPosition is tested first, so an object matching both type tests goes through
            // this branch.
            if(spatialObject is ItemPosition)
            {
                ItemPosition position = (ItemPosition)_item.SpatialObject;

                // The cast to Position is used for the null test; coordinates and tile are copied
                // only when it is non-null.
                if((Position)position != null)
                {
                    dataObject.Latitude = position.Latitude;
                    dataObject.Longitude = position.Longitude;
                    // TileID is computed by GeoHelper.LatLongToQuadKey from the same latitude and
                    // longitude at resolution Z16, so records with equal coordinates get equal
                    // tile IDs.
                    string tileID = GeoHelper.LatLongToQuadKey(position.Latitude, position.Longitude, Resolution.Z16);
                    dataObject.TileID = tileID;
                }
            }
            else if(spatialObject is Position)
            {
                // Plain Position path; it fills the same three fields as the ItemPosition path.
                Position position = (Position)_item.SpatialObject;

                if(position != null)
                {
                    dataObject.Latitude = position.Latitude;
                    dataObject.Longitude = position.Longitude;
                    string tileID = GeoHelper.LatLongToQuadKey(position.Latitude, position.Longitude, Resolution.Z16);
                    dataObject.TileID = tileID;
                }
            }

            // As for parties, the item is the child and its ParentObjectGuid the parent; no
            // relationship is added when IsNullOrEmpty returns true.
            if(!_item.ParentObjectGuid.IsNullOrEmpty())
            {
                DataRelationship relationship = new DataRelationship { ChildDataObjectGuid = _item.Guid };

                if(_item.ParentObjectGuid.HasValue)
                {
                    relationship.ParentDataObjectGuid = _item.ParentObjectGuid.Value;
                }

                dataObject.Relationships.Add(relationship);
            }

            return dataObject;
        }

        /// <summary>
        /// Inspection counterpart of the Item overloads: descriptors come from the document type
        /// plus the inspection, then the shared Inspection builder runs.
        /// </summary>
        public static DataObject GetDataObject(Inspection _inspection,
                                               Guid? _parentGuid,
                                               AbstractDocumentType _docType)
        {
            ObjectDescriptors od = ObjectDescriptorsHelper.GetObjectDescriptors(_docType, _inspection);

            return GetDataObject(_inspection, _parentGuid, od);
        }

        public static DataObject GetDataObject(Inspection _inspection,
                                               Guid? _parentGuid,
                                               QueryResult _queryResult)
        {
            ObjectDescriptors od = ObjectDescriptorsHelper.GetObjectDescriptors(_queryResult);

            return GetDataObject(_inspection, _parentGuid, od);
        }

        /// <summary>
        /// Shared Inspection builder: type, status and descriptors, coordinates from the end
        /// position, and ItemGuid and SystemUserGuid keys.
        /// </summary>
        public static DataObject GetDataObject(Inspection _inspection,
                                               Guid? _parentGuid,
                                               ObjectDescriptors _od)
        {
            DataObject dataObject = InternalGetDataObject(_inspection, _parentGuid);

            dataObject.InternalObjectTypeGuid = _inspection.TypeGuid;
            dataObject.InternalObjectTypeName = _inspection.TypeName;
            dataObject.Status = _inspection.Status;
            dataObject.ApplyObjectDescriptors(_od);

            // Only the end position is used for coordinates, and unlike items no TileID is
            // computed here.
            Position position = _inspection.EndPosition;
            if(position != null)
            {
                dataObject.Latitude = position.Latitude;
                dataObject.Longitude = position.Longitude;
            }

            // Both keys below store ParentObjectGuid.ToString(); for a null ParentObjectGuid that
            // is an empty string rather than a Guid.
            DataKey keyItem = new DataKey
            {
                DataKeyType = "ItemGuid",
                DataObjectGuid = dataObject.Guid,
                Value = _inspection.ParentObjectGuid.ToString()
            };
            dataObject.Keys.Add(keyItem);

            DataKey keySystemUser = new DataKey
            {
                DataKeyType = "SystemUserGuid",
                DataObjectGuid = dataObject.Guid,
                Value = _inspection.ParentObjectGuid.ToString()
            };
            dataObject.Keys.Add(keySystemUser);

            return dataObject;
        }

        /// <summary>
        /// Dispatches on the runtime type of the result's InternalDocument to the Item, Inspection
        /// or Form builder, passing the result itself as the descriptor source.
        /// </summary>
        public static DataObject GetDataObject(QueryResult _result,
                                               Guid? _parentGuid)
        {
            DataObject dataObject = null;

            // Order of the type tests decides the builder; a document that is none of the three
            // leaves dataObject null.
            if (_result.InternalDocument is Item)
            {
                dataObject = GetDataObject((Item) _result.InternalDocument,
                                           _parentGuid,
                                           _result);
            }
            else if (_result.InternalDocument is Inspection)
            {
                dataObject = GetDataObject((Inspection) _result.InternalDocument,
                                           _parentGuid,
                                           _result);
            }
            else if (_result.InternalDocument is Form)
            {
                dataObject = GetDataObject((Form) _result.InternalDocument,
                                           _parentGuid,
                                           _result);
            }

            // IncrementalPerist from the result overwrites the value the builder copied from the
            // document; a null dataObject is returned as is.
            if (dataObject != null)
            {
                dataObject.IncrementalPerist = _result.IncrementalPerist;
            }

            return dataObject;
        }

        /// <summary>
        /// Form counterpart of the Item and Inspection overloads, using the document type plus the
        /// form for descriptors.
        /// </summary>
        public static DataObject GetDataObject(Form _form,
                                               Guid? _parentGuid,
                                               AbstractDocumentType _docType)
        {
            ObjectDescriptors od = ObjectDescriptorsHelper.GetObjectDescriptors(_docType, _form);

            return GetDataObject(_form, _parentGuid, od);
        }

        public static DataObject GetDataObject(Form _form,
                                               Guid? _parentGuid,
                                               QueryResult _queryResult)
        {
            ObjectDescriptors od = ObjectDescriptorsHelper.GetObjectDescriptors(_queryResult);

            return GetDataObject(_form, _parentGuid, od);
        }

        /// <summary>
        /// Shared Form builder: type, status, descriptors and an InspectionGuid key holding the
        /// form's parent Guid as text.
        /// </summary>
        public static DataObject GetDataObject(Form _form,
                                               Guid? _parentGuid,
                                               ObjectDescriptors _od)
        {
            DataObject dataObject = InternalGetDataObject(_form, _parentGuid);

            dataObject.InternalObjectTypeGuid = _form.TypeGuid;
            dataObject.InternalObjectTypeName = _form.TypeName;
            dataObject.Status = _form.Status;
            dataObject.ApplyObjectDescriptors(_od);

            // DataObjectGuid uses _form.Guid, which equals dataObject.Guid because the Form
            // overloads make no Guid override.
            DataKey keyInspection = new DataKey
            {
                DataKeyType = "InspectionGuid",
                DataObjectGuid = _form.Guid,
                Value = _form.ParentObjectGuid.ToString()
            };
            dataObject.Keys.Add(keyInspection);

            return dataObject;
        }

        /// <summary>
        /// Application, system, object type, user position, setting and setting type overloads all
        /// follow the plain build-then-apply-descriptors pattern.
        /// </summary>
        public static DataObject GetDataObject(BiomeApplication _application,
                                               Guid? _parentGuid)
        {
            DataObject dataObject = InternalGetDataObject(_application, _parentGuid);

            ObjectDescriptors od = ObjectDescriptorsHelper.GetObjectDescriptors(_application);
            dataObject.ApplyObjectDescriptors(od);

            return dataObject;
        }

        public static DataObject GetDataObject(BiomeSystem _biomeSystem,
                                               Guid? _parentGuid)
        {
            DataObject dataObject = InternalGetDataObject(_biomeSystem, _parentGuid);

            ObjectDescriptors od = ObjectDescriptorsHelper.GetObjectDescriptors(_biomeSystem);
            dataObject.ApplyObjectDescriptors(od);

            return dataObject;
        }

        public static DataObject GetDataObject(ObjectType _objectType,
                                               Guid? _parentGuid)
        {
            DataObject dataObject = InternalGetDataObject(_objectType, _parentGuid);

            ObjectDescriptors od = ObjectDescriptorsHelper.GetObjectDescriptors(_objectType);
            dataObject.ApplyObjectDescriptors(od);

            return dataObject;
        }

        public static DataObject GetDataObject(SystemUserPosition _systemUserPosition,
                                               Guid? _parentGuid)
        {
            DataObject dataObject = InternalGetDataObject(_systemUserPosition, _parentGuid);

            ObjectDescriptors od = ObjectDescriptorsHelper.GetObjectDescriptors(_systemUserPosition);
            dataObject.ApplyObjectDescriptors(od);

            return dataObject;
        }

        public static DataObject GetDataObject(Setting _setting,
                                               Guid? _parentGuid)
        {
            DataObject dataObject = InternalGetDataObject(_setting, _parentGuid);

            ObjectDescriptors od = ObjectDescriptorsHelper.GetObjectDescriptors(_setting);
            dataObject.ApplyObjectDescriptors(od);

            return dataObject;
        }

        public static DataObject GetDataObject(SettingType _settingType,
                                               Guid? _parentGuid)
        {
            DataObject dataObject = InternalGetDataObject(_settingType, _parentGuid);

            ObjectDescriptors od = ObjectDescriptorsHelper.GetObjectDescriptors(_settingType);
            dataObject.ApplyObjectDescriptors(od);

            return dataObject;
        }

        /// <summary>
        /// VersionValidation records get only the base object: no descriptors, keys or
        /// relationships are applied.
        /// </summary>
        public static DataObject GetDataObject(VersionValidation _settingType,
                                               Guid? _parentGuid)
        {
            DataObject dataObject = InternalGetDataObject(_settingType, _parentGuid);

            return dataObject;
        }

        /// <summary>
        /// Routes a loosely typed object to a typed overload by its BiomeObjectTypeID; _typeObject
        /// is used only for Form, Inspection and Item, which need a document type for their
        /// descriptors.
        /// </summary>
        public static DataObject GetDataObject(BiomeObjectTypeID _objectTypeID,
                                               IBiomeObject _abstractObject,
                                               Guid? _parentGuid,
                                               AbstractObject _typeObject)
        {

            // Each `as` cast only chooses the overload at compile time; an object whose runtime
            // type differs from the ID's type is passed on as null.
            switch(_objectTypeID)
            {
                case BiomeObjectTypeID.BiomeApplication:
                    return GetDataObject(_abstractObject as BiomeApplication, _parentGuid);
                case BiomeObjectTypeID.BiomeSystem:
                    return GetDataObject(_abstractObject as BiomeSystem, _parentGuid);
                case BiomeObjectTypeID.Client:
                    return GetDataObject(_abstractObject as Client, _parentGuid);
                case BiomeObjectTypeID.Form:
                    return GetDataObject(_abstractObject as Form, 
                                         _parentGuid, 
                                         _typeObject as AbstractDocumentType);
                case BiomeObjectTypeID.FormType:
                    return GetDataObject(_abstractObject as FormType, _parentGuid);
                case BiomeObjectTypeID.InspectionType:
                    return GetDataObject(_abstractObject as InspectionType, _parentGuid);
                case BiomeObjectTypeID.Inspection:
                    return GetDataObject(_abstractObject as Inspection, 
                                         _parentGuid, 
                                         _typeObject as AbstractDocumentType);
                case BiomeObjectTypeID.Item:
                    return GetDataObject(_abstractObject as Item,
                                         _parentGuid,
                                         _typeObject as AbstractDocumentType);
                case BiomeObjectTypeID.ItemType:
                    return GetDataObject(_abstractObject as ItemType, _parentGuid);
                case BiomeObjectTypeID.WorkflowType:
                    return GetDataObject(_abstractObject as WorkflowType, _parentGuid);
                case BiomeObjectTypeID.ReportRenderRequest:
                    return GetDataObject(_abstractObject as ReportRenderRequest, _parentGuid);
                case BiomeObjectTypeID.ReportingMediaRequest:
                    return GetDataObject(_abstractObject as ReportingMediaRequest, _parentGuid);
                case BiomeObjectTypeID.ListType:
                    return GetDataObject(_abstractObject as ListType, _parentGuid);
                case BiomeObjectTypeID.ListTypeGroup:
                    return GetDataObject(_abstractObject as ListTypeGroup, _parentGuid);
                case BiomeObjectTypeID.ObjectType:
                    return GetDataObject(_abstractObject as ObjectType, _parentGuid);
                case BiomeObjectTypeID.Party:
                    return GetDataObject(_abstractObject as Party, _parentGuid);
                case BiomeObjectTypeID.SettingType:
                    return GetDataObject(_abstractObject as SettingType, _parentGuid);
                case BiomeObjectTypeID.SystemUser:
                    return GetDataObject(_abstractObject as SystemUser, _parentGuid);
                case BiomeObjectTypeID.SystemUserPosition:
                    return GetDataObject(_abstractObject as SystemUserPosition, _parentGuid);
                case BiomeObjectTypeID.DocumentTypeGroup:
                    return GetDataObject(_abstractObject as DocumentTypeGroup, _parentGuid);
                // Fonts and images have no typed overload here and get only the base object
                // without descriptors.
                case BiomeObjectTypeID.BiomeFont:
                    return InternalGetDataObject(_abstractObject as AbstractObject, _parentGuid);
                case BiomeObjectTypeID.BiomeImage:
                    return InternalGetDataObject(_abstractObject as AbstractObject, _parentGuid);
                // This case calls InternalGetDataObject directly, which gives the same result as
                // the typed VersionValidation overload.
                case BiomeObjectTypeID.VersionValidation:
                    return InternalGetDataObject(_abstractObject as VersionValidation, _parentGuid);
                case BiomeObjectTypeID.LastCacheVer:
                    return GetDataObject(_abstractObject as LastCacheVer, _parentGuid);
                case BiomeObjectTypeID.QueryResult:
                    return GetDataObject(_abstractObject as QueryResult, _parentGuid);
            }
            // IDs without a case, Setting among them, return null.
            return null;
        }
    }
}
