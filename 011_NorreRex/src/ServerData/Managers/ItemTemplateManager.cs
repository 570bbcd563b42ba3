/*
 * Exposes typed read and write calls for item types, form types, inspection types and document
 * type groups on top of a single ServerObjectManager that the constructor builds. Reads first
 * fetch raw ServerObject records by object type ID and client Guid, narrowed by a Guid, a name or
 * a row-version value. The static ServerObjectManager.GetObject<T> or GetDictionary<T> then turns
 * those records into typed results. Persist calls hand the typed object straight to the manager.
 * The only shared state is that manager instance, so no call order is needed beyond construction.
 */
using System;
using System.Collections.Generic;
using NorreRex.Database.Configuration;
using NorreRex.ServerData.Objects;
using NorreRex.Objects.Constants;
using NorreRex.Objects;

namespace NorreRex.ServerData.Managers
{
    /// <summary>
    /// Typed facade over ServerObjectManager for item types, form types, inspection types and
    /// document type groups. Every call is scoped by the client Guid, and each method picks the
    /// BiomeObjectTypeID, so callers never pass it.
    /// </summary>
    public class ItemTemplateManager : AbstractManager
    {
        /// <summary>
        /// The one manager behind every method, assigned once in the constructor and never
        /// replaced, so all calls share its configuration.
        /// </summary>
        private readonly ServerObjectManager m_SOM;

        public ItemTemplateManager(DatabaseConfig _databaseConfig)
            : base(_databaseConfig)
        {
            // Built from the same DatabaseConfig handed to the base class, so this wrapper and
            // AbstractManager point at the same database settings; the true flag is passed through
            // unchanged.
            m_SOM = new ServerObjectManager(_databaseConfig, true);
        }

        /// <summary>
        /// Passes the object as is, without supplying a BiomeObjectTypeID, so ServerObjectManager
        /// decides how the ItemType is stored.
        /// </summary>
        public void Persist(Guid _clientGuid, ItemType _itemType)
        {
            m_SOM.Persist(_clientGuid, _itemType);
        }

        public void Persist(Guid _clientGuid, DocumentTypeGroup _documentTypeGroup)
        {
            m_SOM.Persist(_clientGuid, _documentTypeGroup);
        }

        public ItemType GetItemType(Guid _clientGuid, Guid _itemTypeGuid)
        {
            ServerObject serverObject = m_SOM.GetServerObject(BiomeObjectTypeID.ItemType, _clientGuid, _itemTypeGuid);
            // Conversion is done by the static helper, not by the m_SOM instance, so only the
            // fetch depends on this object's configuration.
            return ServerObjectManager.GetObject<ItemType>(serverObject);
        }

        public ItemType GetItemType(Guid _clientGuid, string _itemTypeName)
        {
            // Same lookup as the Guid overload but keyed by name; matching is left entirely to
            // ServerObjectManager.
            ServerObject serverObject = m_SOM.GetServerObject(BiomeObjectTypeID.ItemType, _clientGuid, _itemTypeName);
            return ServerObjectManager.GetObject<ItemType>(serverObject);
        }

        public BiomeDictionary<ItemType> GetItemTypes(Guid _clientGuid)
        {
            List<ServerObject> serverObjects = m_SOM.GetServerObjects(BiomeObjectTypeID.ItemType, _clientGuid);
            return ServerObjectManager.GetDictionary<ItemType>(serverObjects);
        }

        /// <summary>
        /// The row-version value goes unchanged as the third argument to GetServerObjects; this
        /// class applies no filtering of its own.
        /// </summary>
        public BiomeDictionary<ItemType> GetItemTypes(Guid _clientGuid, UInt64 _lastRowVer)
        {
            List<ServerObject> serverObjects = m_SOM.GetServerObjects(BiomeObjectTypeID.ItemType, _clientGuid, _lastRowVer);
            return ServerObjectManager.GetDictionary<ItemType>(serverObjects);
        }

        public BiomeDictionary<FormType> GetFormTypes(Guid _clientGuid)
        {
            List<ServerObject> serverObjects = m_SOM.GetServerObjects(BiomeObjectTypeID.FormType, _clientGuid);
            return ServerObjectManager.GetDictionary<FormType>(serverObjects);
        }

        public BiomeDictionary<FormType> GetFormTypes(Guid _clientGuid, UInt64 _rowVer)
        {
            // The fully qualified name resolves to the same BiomeObjectTypeID that the using
            // directive already brings in, so this call behaves like the shorter form elsewhere.
            List<ServerObject> results = m_SOM.GetServerObjects(NorreRex.Objects.Constants.BiomeObjectTypeID.FormType, _clientGuid, _rowVer);
            return ServerObjectManager.GetDictionary<FormType>(results);
        }

        public BiomeDictionary<InspectionType> GetInspectionTypes(Guid _clientGuid)
        {
            List<ServerObject> serverObjects = m_SOM.GetServerObjects(BiomeObjectTypeID.InspectionType, _clientGuid);
            return ServerObjectManager.GetDictionary<InspectionType>(serverObjects);
        }

        public BiomeDictionary<InspectionType> GetInspectionTypes(Guid _clientGuid, UInt64 _lastRowVer)
        {
            List<ServerObject> serverObjects = m_SOM.GetServerObjects(BiomeObjectTypeID.InspectionType, _clientGuid, _lastRowVer);
            return ServerObjectManager.GetDictionary<InspectionType>(serverObjects);
        }

        public BiomeDictionary<DocumentTypeGroup> GetDocumentTypeGroups(Guid _clientGuid)
        {
            List<ServerObject> serverObjects = m_SOM.GetServerObjects(BiomeObjectTypeID.DocumentTypeGroup, _clientGuid);
            return ServerObjectManager.GetDictionary<DocumentTypeGroup>(serverObjects);
        }

        public BiomeDictionary<DocumentTypeGroup> GetDocumentTypeGroups(Guid _clientGuid, UInt64 _lastRowVer)
        {
            List<ServerObject> serverObjects = m_SOM.GetServerObjects(NorreRex.Objects.Constants.BiomeObjectTypeID.DocumentTypeGroup, _clientGuid, _lastRowVer);
            return ServerObjectManager.GetDictionary<DocumentTypeGroup>(serverObjects);
        }

        /// <summary>
        /// Fetches the full ItemType records but skips GetDictionary conversion, returning only
        /// their Guids in the order they first appear.
        /// </summary>
        public List<Guid> GetItemTypeGuids(Guid _clientGuid)
        {
            List<ServerObject> serverObjects = m_SOM.GetServerObjects(BiomeObjectTypeID.ItemType, _clientGuid);

            List<Guid> guids = new List<Guid>();

            foreach (var serverObject in serverObjects)
            {
                // List.Contains scans linearly, so repeated Guids collapse to one entry: records
                // with Guids A, B, A give [A, B]. This costs time quadratic in the record count,
                // and an empty result gives an empty list.
                if(!guids.Contains(serverObject.Guid))
                {
                    guids.Add(serverObject.Guid);
                }
            }

            return guids;
        }

        /// <summary>
        /// Same Guid-collecting pattern as GetItemTypeGuids, scoped to InspectionType records.
        /// </summary>
        public List<Guid> GetInspectionTypeGuids(Guid _clientGuid)
        {
            List<ServerObject> serverObjects = m_SOM.GetServerObjects(BiomeObjectTypeID.InspectionType, _clientGuid);

            List<Guid> guids = new List<Guid>();

            foreach (var serverObject in serverObjects)
            {
                if(!guids.Contains(serverObject.Guid))
                {
                    guids.Add(serverObject.Guid);
                }
            }

            return guids;
        }

        public List<Guid> GetDocumentGroupGuids(Guid _clientGuid)
        {
            // Despite the shorter method name, this reads DocumentTypeGroup records, the same type
            // that GetDocumentTypeGroups returns.
            List<ServerObject> serverObjects = m_SOM.GetServerObjects(BiomeObjectTypeID.DocumentTypeGroup, _clientGuid);

            List<Guid> guids = new List<Guid>();

            foreach (var serverObject in serverObjects)
            {
                if(!guids.Contains(serverObject.Guid))
                {
                    guids.Add(serverObject.Guid);
                }
            }

            return guids;
        }

        /// <summary>
        /// Same Guid-collecting pattern, scoped to FormType records.
        /// </summary>
        public List<Guid> GetFormTypeGuids(Guid _clientGuid)
        {
            List<ServerObject> serverObjects = m_SOM.GetServerObjects(BiomeObjectTypeID.FormType, _clientGuid);

            List<Guid> guids = new List<Guid>();

            foreach (var serverObject in serverObjects)
            {
                if (!guids.Contains(serverObject.Guid))
                {
                    guids.Add(serverObject.Guid);
                }
            }

            return guids;
        }

        /// <summary>
        /// Like the other Persist overloads, this only forwards to m_SOM; overload resolution on
        /// the argument's static type chooses among them.
        /// </summary>
        public void Persist(Guid _clientGuid, FormType _formType)
        {
            m_SOM.Persist(_clientGuid, _formType);
        }

        public void Persist(Guid _clientGuid, InspectionType _inspectionType)
        {
            m_SOM.Persist(_clientGuid, _inspectionType);
        }

        public FormType GetFormType(Guid _clientGuid, Guid _formTypeGuid)
        {
            ServerObject serverObject = m_SOM.GetServerObject(BiomeObjectTypeID.FormType, _clientGuid, _formTypeGuid);
            return ServerObjectManager.GetObject<FormType>(serverObject);
        }

        /// <summary>
        /// Name-based counterpart of the FormType Guid lookup; DocumentTypeGroup has no name
        /// overload here, only the Guid one.
        /// </summary>
        public FormType GetFormType(Guid _clientGuid, string _formTypeName)
        {
            ServerObject serverObject = m_SOM.GetServerObject(BiomeObjectTypeID.FormType, _clientGuid, _formTypeName);
            return ServerObjectManager.GetObject<FormType>(serverObject);
        }

        public DocumentTypeGroup GetDocumentTypeGroup(Guid _clientGuid, Guid _documentGroup)
        {
            ServerObject serverObject = m_SOM.GetServerObject(BiomeObjectTypeID.DocumentTypeGroup, _clientGuid, _documentGroup);
            return ServerObjectManager.GetObject<DocumentTypeGroup>(serverObject);
        }

        /// <summary>
        /// Object type ID, client Guid and inspection type Guid are passed in the same order as
        /// every other single-object lookup in this class.
        /// </summary>
        public InspectionType GetInspectionType(Guid _clientGuid, Guid _inspectionTypeGuid)
        {
            ServerObject serverObject = m_SOM.GetServerObject(BiomeObjectTypeID.InspectionType, _clientGuid, _inspectionTypeGuid);
            return ServerObjectManager.GetObject<InspectionType>(serverObject);
        }

        public InspectionType GetInspectionType(Guid _clientGuid, string _inspectionTypeName)
        {
            ServerObject serverObject = m_SOM.GetServerObject(BiomeObjectTypeID.InspectionType, _clientGuid, _inspectionTypeName);
            return ServerObjectManager.GetObject<InspectionType>(serverObject);
        }
    }
}
