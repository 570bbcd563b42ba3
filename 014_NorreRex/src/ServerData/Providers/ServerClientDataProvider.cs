/*
 * Answers a client's data requests on the server for one keyset. It reads stored records through
 * ServerObjectManager, converts them into typed objects such as users, parties, list types and
 * values, documents, document types and settings, and reads file data through BlobManager. The
 * keyset guid given at construction scopes every query; it is also returned as the client guid and
 * treated as the guid of the client's own party. An optional current user guid drives the chain
 * from logged-in user to that user's party and on to the party's name and guid. Document and
 * document type lookups try several kinds in a fixed order, and the two type lookups are virtual
 * so a subclass can intercept them.
 */
namespace NorreRex.ServerData.Providers
{
    using System;
    using NorreRex.Enums;
    using NorreRex.Helpers;
    using NorreRex.Interfaces;
    using NorreRex.Objects;
    using NorreRex.Objects.Constants;
    using NorreRex.ServerData.Managers;
    using NorreRex.ServerData.Objects;
    using NorreRex.ServerMedia.Managers;

    public class ServerClientDataProvider : IClientDataProvider
    {
        /// <summary>
        /// Protected so subclasses can key their own data by the keyset.
        /// </summary>
        protected Guid m_keysetGuid;
        private readonly ServerObjectManager m_serverObjectManager;
        private readonly BlobManager m_blobManager;
        /// <summary>
        /// Guid.Empty means no current user, which makes the current user and party lookups return
        /// null.
        /// </summary>
        protected Guid m_currentSystemUserGuid;

        /// <summary>
        /// Chains to the full constructor with Guid.Empty, so a provider built this way has no
        /// current user.
        /// </summary>
        public ServerClientDataProvider(Guid _keysetGuid, ServerObjectManager _serverObjectManager, BlobManager _blobManager) : this(_keysetGuid, _serverObjectManager, _blobManager, Guid.Empty)
        {
        }

        public ServerClientDataProvider(Guid _keysetGuid, ServerObjectManager _serverObjectManager, BlobManager _blobManager, Guid _currentSystemUser)
        {
            m_keysetGuid = _keysetGuid;
            m_serverObjectManager = _serverObjectManager;
            m_blobManager = _blobManager;
            m_currentSystemUserGuid = _currentSystemUser;
        }

        #region IClientDataProvider Implementation

        public SystemUser GetCurrentLoggedInUser()
        {
            SystemUser systemUser = null;
            // Skips the server query entirely when no user guid was given.
            if (m_currentSystemUserGuid != Guid.Empty)
            {
                var serverObject = m_serverObjectManager.GetServerObject(BiomeObjectTypeID.SystemUser, m_keysetGuid, m_currentSystemUserGuid);
                if (serverObject != null)
                    systemUser = ServerObjectManager.GetObjectFromServerObject<SystemUser>(serverObject);
            }

            return systemUser;
        }

        public Guid GetCurrentLoggedInUserGuid()
        {
            return m_currentSystemUserGuid;
        }

        public Party GetCurrentParty()
        {
            Party party = null;
            SystemUser systemUser = GetCurrentLoggedInUser();

            // A null at any step (no user guid, user not found, party not found) ends in a null
            // party.
            if (systemUser != null)
            {
                var serverObject = m_serverObjectManager.GetServerObject(BiomeObjectTypeID.Party, m_keysetGuid, systemUser.PartyGuid);
                if (serverObject != null)
                    party = ServerObjectManager.GetObjectFromServerObject<Party>(serverObject);
            }

            return party;
        }

        public string GetCurrentPartyName()
        {
            Party party = GetCurrentParty();
            return party?.Name;
        }

        public Guid GetCurrentPartyGuid()
        {
            Party party = GetCurrentParty();
            // Guid.Empty stands for no current party.
            return party?.Guid ?? Guid.Empty;
        }

        public BiomeDictionary<SystemUser> GetAllSystemUsers()
        {
            var systemUsers = m_serverObjectManager.GetServerObjects(BiomeObjectTypeID.SystemUser, m_keysetGuid);

            var dictionary = new BiomeDictionary<SystemUser>();
            foreach (var systemUser in systemUsers)
            {
                dictionary.Add(ServerObjectManager.GetObjectFromServerObject<SystemUser>(systemUser));
            }

            return dictionary;
        }

        public ListType GetListType(Guid _listTypeGuid)
        {
            ListType listType = null;
            var serverObject = m_serverObjectManager.GetServerObject(BiomeObjectTypeID.ListType, m_keysetGuid, _listTypeGuid);
            if (serverObject != null)
                listType = ServerObjectManager.GetObjectFromServerObject<ListType>(serverObject);

            return listType;
        }

        public BiomeDictionary<ListType> GetListTypesByBonId(string _id)
        {
            var dictionary = new BiomeDictionary<ListType>();
            // The id "UserList" is handled apart from stored list types: ListHelper builds that
            // list type from the keyset, and the result holds just that one entry.
            if (_id == "UserList")
            {
                ListType listtype = NorreRex.Helpers.ListHelper.GetUserListType(m_keysetGuid);
                dictionary.Add(listtype);
            }
            else
            {
                // For any other id, the id is the filter passed to GetActiveServerObjects for list
                // types.
                var serverObjects = m_serverObjectManager.GetActiveServerObjects(BiomeObjectTypeID.ListType, m_keysetGuid, _id);
                if (serverObjects != null)
                {
                    foreach (var serverObject in serverObjects)
                    {
                        dictionary.Add(ServerObjectManager.GetObject<ListType>(serverObject));
                    }
                }
            }
            return dictionary;
        }

        public BiomeDictionary<ListValue> GetListValuesByBonId(Guid _listTypeGuid, string _bonid)
        {
            // List values are looked up through their grandparent, the list type, with the BON id
            // narrowing the match; GetAllListValues makes the same call without an id.
            var serverObjects = m_serverObjectManager.GetServerObjectsGrandParent(BiomeObjectTypeID.ListValue, m_keysetGuid, _listTypeGuid, _bonid);
            var dictionary = new BiomeDictionary<ListValue>();
            foreach (var serverObject in serverObjects)
            {
                dictionary.Add(ServerObjectManager.GetObjectFromServerObject<ListValue>(serverObject));
            }

            return dictionary;
        }

        public BiomeDictionary<ListValue> GetAllListValues(Guid _listTypeGuid)
        {
            var serverObjects = m_serverObjectManager.GetServerObjectsGrandParent(BiomeObjectTypeID.ListValue, m_keysetGuid, _listTypeGuid);
            var dictionary = new BiomeDictionary<ListValue>();
            foreach (var serverObject in serverObjects)
            {
                dictionary.Add(ServerObjectManager.GetObjectFromServerObject<ListValue>(serverObject));
            }

            return dictionary;
        }

        public BiomeDictionary<ListValue> GetListValuesByValue(Guid _listTypeGuid, string _listValue)
        {
            var dictionary = new BiomeDictionary<ListValue>();
            foreach (ListValue listValue in GetAllListValues(_listTypeGuid).Values)
            {
                // Loads every value of the list type and filters in memory, comparing each value's
                // string form ignoring case. For the input "yes", values "Yes" and "YES" both
                // match; values that are null are skipped.
                if (listValue.Value != null && string.Equals(listValue.Value.ToString(), _listValue, StringComparison.OrdinalIgnoreCase))
                    dictionary.Add(listValue);
            }

            return dictionary;
        }

        public ListValue GetListValue(Guid _listValueGuid)
        {
            var serverObject = m_serverObjectManager.GetServerObject(BiomeObjectTypeID.ListValue, m_keysetGuid, _listValueGuid);
            if (serverObject != null)
                return ServerObjectManager.GetObjectFromServerObject<ListValue>(serverObject);

            return null;
        }

        public IDocument GetDocument(Guid _documentGuid)
        {
            IDocument document = null;
            // Tries item, then form, then inspection for the same guid; the first kind found wins,
            // and null means none matched.
            var serverObject = m_serverObjectManager.GetServerObject(BiomeObjectTypeID.Item, m_keysetGuid, _documentGuid);
            if (serverObject != null)
                document = ServerObjectManager.GetObjectFromServerObject<Item>(serverObject);
            else
            {
                serverObject = m_serverObjectManager.GetServerObject(BiomeObjectTypeID.Form, m_keysetGuid, _documentGuid);
                if (serverObject != null)
                    document = ServerObjectManager.GetObjectFromServerObject<Form>(serverObject);
                else
                {
                    serverObject = m_serverObjectManager.GetServerObject(BiomeObjectTypeID.Inspection, m_keysetGuid, _documentGuid);
                    if (serverObject != null)
                        document = ServerObjectManager.GetObjectFromServerObject<Inspection>(serverObject);
                }
            }

            return document;
        }

        public virtual IDocumentType GetDocumentType(Guid _documentTypeGuid)
        {
            IDocumentType documentType = null;
            // Type kinds are tried as item type, then form type, then inspection type;
            // GetDocumentTypesByBonId tries inspection before form.
            ServerObject serverObject = m_serverObjectManager.GetServerObject(BiomeObjectTypeID.ItemType, m_keysetGuid, _documentTypeGuid);
            if (serverObject != null)
                documentType = ServerObjectManager.GetObjectFromServerObject<ItemType>(serverObject);
            else
            {
                serverObject = m_serverObjectManager.GetServerObject(BiomeObjectTypeID.FormType, m_keysetGuid, _documentTypeGuid);
                if (serverObject != null)
                    documentType = ServerObjectManager.GetObjectFromServerObject<FormType>(serverObject);
                else
                {
                    serverObject = m_serverObjectManager.GetServerObject(BiomeObjectTypeID.InspectionType, m_keysetGuid, _documentTypeGuid);
                    if (serverObject != null)
                        documentType = ServerObjectManager.GetObjectFromServerObject<InspectionType>(serverObject);
                }
            }

            return documentType;
        }

        public BiomeDictionary<SettingType> GetSettingTypes()
        {
            var serverObjects = m_serverObjectManager.GetServerObjects(BiomeObjectTypeID.SettingType, m_keysetGuid);
            return ServerObjectManager.GetDictionary<SettingType>(serverObjects);
        }

        public BiomeDictionary<Setting> GetEffectiveSettings(SystemUser _systemUser)
        {
            // Reads the party lineage of the user, then hands the user's direct settings and that
            // lineage to the user's own GetEffectiveSettings.
            var partyManager = new PartyManager(m_serverObjectManager.DBConfig);
            BiomeDictionary<Party> party = partyManager.GetPartyLineage(_systemUser);
            return _systemUser.GetEffectiveSettings(_systemUser.DirectSettings, party);
        }

        public SystemUser GetSystemUser(Guid _systemUserGuid)
        {
            return ServerObjectManager.GetObject<SystemUser>(m_serverObjectManager.GetServerObject(BiomeObjectTypeID.SystemUser, m_keysetGuid, _systemUserGuid));
        }

        public BiomeDictionary<SystemUser> GetSystemUsers(string _systemUsername)
        {
            var systemUsers = new BiomeDictionary<SystemUser>();

            var serverObjects = m_serverObjectManager.GetActiveServerObjects(BiomeObjectTypeID.SystemUser, m_keysetGuid, _systemUsername);
            if (serverObjects != null)
            {
                foreach (var serverObject in serverObjects)
                {
                    // The cast goes through object, so a returned object that is not a SystemUser
                    // throws InvalidCastException.
                    systemUsers.Add((SystemUser)(object)ServerObjectManager.GetObject(serverObject));
                }
            }

            return systemUsers;
        }

        public Party GetParty(Guid _partyGuid)
        {
            // A party guid equal to the keyset guid names the client itself, stored under the
            // Client type. Returning it as Party compiles because Client derives from Party.
            if (_partyGuid == m_keysetGuid)
                return ServerObjectManager.GetObject<NorreRex.Objects.Client>(m_serverObjectManager.GetServerObject(BiomeObjectTypeID.Client, m_keysetGuid, _partyGuid));

            return ServerObjectManager.GetObject<Party>(m_serverObjectManager.GetServerObject(BiomeObjectTypeID.Party, m_keysetGuid, _partyGuid));
        }

        public byte[] BlobPointerToBytes(NorreRex.Objects.BlobPointer _pointer, ImageStoreFileType _fileType)
        {
            // Reads the blob by the pointer's FileBlobGuid within this keyset, in the format given
            // by the file type.
            return m_blobManager.GetBlobData(m_keysetGuid, _pointer.FileBlobGuid, _fileType);
        }

        /// <summary>
        /// True when the blob's data of that type is held on the server.
        /// </summary>
        public bool LoadBlob(NorreRex.Objects.BlobPointer _blobPointer, ImageStoreFileType _blobType, MediaReferenceType _refType)
        {
            try
            {
                // The bytes are read only to test that they exist and are then discarded.
                return BlobPointerToBytes(_blobPointer, _blobType) != null;
            }
            catch (Exception ex)
            {
                // Any exception is traced and reported as false, so a read failure looks the same
                // as a missing blob.
                TraceFileHelper.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// The sum of one object descriptor (1 to 8) over the parent's child documents of the
        /// type; null when no child has a numeric value there.
        /// </summary>
        public double? GetChildDescriptorSum(Guid _parentGuid, Guid _typeGuid, int _descriptorNumber)
        {
            // The type must resolve to an AbstractDocumentType because descriptors are computed
            // from it; otherwise the result is null.
            AbstractDocumentType documentType = GetDocumentType(_typeGuid) as AbstractDocumentType;
            // Looks up the ObjectDescriptorN property by reflection, so a number with no matching
            // property returns null before any children are read.
            var property = typeof(ObjectDescriptors).GetProperty("ObjectDescriptor" + _descriptorNumber);
            if (documentType == null || property == null)
                return null;

            // Starts as null rather than 0, so a result of no numeric value stays distinct from a
            // real sum of zero.
            double? sum = null;
            foreach (BiomeObjectTypeID typeId in new[] { BiomeObjectTypeID.Item, BiomeObjectTypeID.Inspection, BiomeObjectTypeID.Form })
            {
                // Child documents of each of the three kinds under the parent are read in turn.
                foreach (var serverObject in m_serverObjectManager.GetServerObjects(typeId, m_keysetGuid, _parentGuid))
                {
                    AbstractDocument child = ServerObjectManager.GetObject(serverObject) as AbstractDocument;
                    // Skips children of other types and children that are not active.
                    if (child == null || child.TypeGuid != _typeGuid || !child.Active)
                        continue;

                    ObjectDescriptors descriptors = ObjectDescriptorsHelper.GetObjectDescriptors(documentType, child);
                    double value;
                    // Descriptor values are read as strings; a null, empty or non-numeric value
                    // fails TryParse and is left out. For example, values "2", "abc" and "4" give
                    // 6.
                    if (descriptors != null && double.TryParse(property.GetValue(descriptors, null) as string, out value))
                        sum = (sum ?? 0) + value;
                }
            }

            return sum;
        }

        public virtual BiomeDictionary<IDocumentType> GetDocumentTypesByBonId(string _id)
        {
            var documentTypes = new BiomeDictionary<IDocumentType>();

            // Tries item types, then inspection types, then form types, stopping at the first kind
            // with any active match, so types of different kinds sharing an id are never combined.
            var serverObjects = m_serverObjectManager.GetActiveServerObjects(BiomeObjectTypeID.ItemType, m_keysetGuid, _id);
            if (serverObjects == null || serverObjects.Count == 0)
                serverObjects = m_serverObjectManager.GetActiveServerObjects(BiomeObjectTypeID.InspectionType, m_keysetGuid, _id);
            if (serverObjects == null || serverObjects.Count == 0)
                serverObjects = m_serverObjectManager.GetActiveServerObjects(BiomeObjectTypeID.FormType, m_keysetGuid, _id);

            if (serverObjects != null)
            {
                foreach (var serverObject in serverObjects)
                {
                    documentTypes.Add((IDocumentType)(object)ServerObjectManager.GetObject(serverObject));
                }
            }

            return documentTypes;
        }

        public object GetObject(BiomeObjectTypeID _typeId, Guid _objectGuid)
        {
            // Returns the server object as fetched, with no conversion to a typed object.
            return m_serverObjectManager.GetServerObject(_typeId, m_keysetGuid, _objectGuid);
        }

        public ListTypeGroup GetListTypeGroup(Guid _guid)
        {
            // The as cast yields null when the returned object is not a ListTypeGroup.
            return GetObject(BiomeObjectTypeID.ListTypeGroup, _guid) as ListTypeGroup;
        }

        public Guid GetClientGuid()
        {
            // The keyset guid doubles as the client guid.
            return m_keysetGuid;
        }

        public DataObject GetDataObjectUltraLite(Guid _Guid)
        {
            var doc = GetDocument(_Guid);
            // Null when the guid matches no document or the document is not an AbstractDocument.
            return DocToDataObject(doc as AbstractDocument);
        }

        private DataObject DocToDataObject(AbstractDocument _doc)
        {
            if (_doc == null)
                return null;

            // Copies only audit, type, position, status, parent and aggregate fields, leaving
            // every other member of the new DataObject at its default.
            DataObject nDO = new DataObject();

            //do base object properties
            nDO.LastModifiedBySystemUserGuid = _doc.LastModifiedBySystemUserGuid;
            nDO.LastModifiedDateTime = _doc.LastModifiedDateTime;
            nDO.CreatedBySystemUserGuid = _doc.CreatedBySystemUserGuid;
            nDO.CreatedDateTime = _doc.CreatedDateTime;
            //do data object
            nDO.InternalObjectTypeName = _doc.TypeName;
            nDO.InternalObjectTypeGuid = _doc.TypeGuid;
            nDO.InternalObjectGuid = _doc.Guid;
            // Latitude and longitude are set only when the spatial object is a Position.
            Position pos = _doc.SpatialObject as Position;
            if (pos != null)
            {
                nDO.Latitude = pos.Latitude;
                nDO.Longitude = pos.Longitude;
            }
            // The timestamp is taken from the last-modified time.
            nDO.DateTimeStamp = _doc.LastModifiedDateTime;
            nDO.DataObjectType = _doc.GetType();
            nDO.Status = _doc.Status;
            nDO.ParentGuid = _doc.ParentObjectGuid;//this must be set after status so that we know for sure if it's a version or not.
            nDO.AggregateStatus = _doc.AggregateStatus;
            nDO.AggregateCreatedByDeviceId = _doc.AggregateCreatedByDeviceId;
            nDO.AggregateCreatedBySystemUserGuid = _doc.AggregateCreatedBySystemUserGuid;
            nDO.AggregateCreatedDateTime = _doc.AggregateCreatedDateTime;
            nDO.AggregateLastModifiedByDeviceId = _doc.AggregateLastModifiedByDeviceId;
            nDO.AggregateLastModifiedBySystemUserGuid = _doc.AggregateLastModifiedBySystemUserGuid;
            nDO.AggregateLastModifiedDateTime = _doc.AggregateLastModifiedDateTime;

            return nDO;
        }

        public string GetSysInfoString(Guid _settingConstant, string _defaultValue = null)
        {
            // Reads the system record and looks the setting up under that system's guid, passing
            // the default through.
            var sysMan = new SystemManager(m_serverObjectManager.DBConfig);
            var sys = sysMan.GetSystem();
            return sysMan.GetSysInfoString(sys.Guid, _settingConstant, _defaultValue);
        }

        #endregion IClientDataProvider Implementation
    }
}
