/*
 * Holds one organisation's place in the party tree (an optional parent and a root), its role, its
 * own settings, identifier pairs, user queries, item assignments and feature flags, and moves all
 * of them to and from a QueuedObject. GetQueuedObject and LoadFromQueuedObject must use the same
 * key strings: a value written under one key but read under another loads silently as its type's
 * default. The base class writes and reads its own keys first in both directions. The collections
 * are not null after construction or after loading, because the record getters return empty
 * collections for missing keys.
 */
using System;
using System.Collections.Generic;
using NorreRex.Enums;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// An organisation in the party tree (system, client, department …; base of Client): its
    /// place in the tree, its own settings, queries and item assignments.
    /// </summary>
    [Serializable]
    public class Party : AbstractNamedObject, IDirectSettings, IItemInstanceAssignable, IKeyedIdentifier, IBonIdentified, ISequenceObject
    {
        public Party()
            : base()
        {
            // Every collection starts empty so a new party can be filled and queued at once;
            // LoadFromQueuedObject replaces these instances rather than adding to them.
            DirectSettings = new BiomeDictionary<Setting>();
            Identifiers = new Dictionary<string, string>();
            UserQueries = new BiomeDictionary<Query>();
            ItemInstanceAssignments = new BiomeDictionary<ItemInstanceAssignment>();
            SupportedDataLayers = new List<DataLayerTypes>();
        }

        /// <summary>
        /// Null when the party has no parent stored; LoadFromQueuedObject also yields null when the
        /// key is missing from the record.
        /// </summary>
        public Guid? ParentPartyGuid { get; set; }
        public Guid RootPartyGuid { get; set; }
        /// <summary>
        /// Written as the enum's underlying number (QueuedObject.Add normalizes enums) and read
        /// back through GetEnum, which gives default(PartyRole) for a missing key.
        /// </summary>
        public PartyRole PartyRole { get; set; }
        public BiomeDictionary<Setting> DirectSettings { get; set; }
        public Dictionary<string, string> Identifiers { get; set; }
        public BiomeDictionary<Query> UserQueries { get; set; }
        public BiomeDictionary<ItemInstanceAssignment> ItemInstanceAssignments { get; set; }
        public int SequenceNumber { get; set; }
        public string BonIdentifier { get; set; }
        public bool DisableA2E { get; set; }
        public bool IsGeospatialEnabled { get; set; }
        public bool IsWorkflowUIEnabled { get; set; }
        public Guid PostalAddressGuid { get; set; }
        public Guid PhysicalAddressGuid { get; set; }
        public List<DataLayerTypes> SupportedDataLayers { get; set; }

        /// <summary>
        /// Set when the devices must fetch this party's data again; not queued.
        /// </summary>
        public bool ForceRecache { get; set; }

        /// <summary>
        /// ForceRecache is not written here, so a party rebuilt from its record through
        /// QueuedObject.GetObject starts with it false.
        /// </summary>
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = base.GetQueuedObject();
            // GetType() is the runtime type, so a Client saved through this method is named Client
            // in the record and is rebuilt as a Client.
            queuedObject.SetTypeName(GetType());
            queuedObject.Add("ParentPartyGuid", ParentPartyGuid);
            queuedObject.Add("RootPartyGuid", RootPartyGuid);
            queuedObject.Add("PartyRole", PartyRole);
            // Only the dictionary's values go into the record, as a list of records; on load
            // GetDictionary adds each rebuilt item back and skips nulls.
            queuedObject.AddDictionary("DirectSettings", DirectSettings);
            // The explicit type arguments pick the pair overload: each entry becomes a record with
            // Key and Value, and a null dictionary is stored as null and loads as an empty one.
            queuedObject.AddDictionary<string, string>("Identifiers", Identifiers);
            queuedObject.AddDictionary("UserQueries", UserQueries);
            queuedObject.AddDictionary("ItemInstanceAssignments", ItemInstanceAssignments);
            queuedObject.Add("SequenceNumber", SequenceNumber);
            queuedObject.Add("BonIdentifier", BonIdentifier);
            queuedObject.Add("DisableA2E", DisableA2E);
            queuedObject.Add("IsGeospatialEnabled", IsGeospatialEnabled);
            queuedObject.Add("IsWorkflowUIEnabled", IsWorkflowUIEnabled);
            queuedObject.Add("PostalAddressGuid", PostalAddressGuid);
            queuedObject.Add("PhysicalAddressGuid", PhysicalAddressGuid);
            // The enum items are normalized to numbers, so this is stored as a plain value array
            // (empty array for an empty list); GetList converts each number back to
            // DataLayerTypes.
            queuedObject.AddList("SupportedDataLayers", SupportedDataLayers);
            return queuedObject;
        }

        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            ParentPartyGuid = _queuedObject.GetNullableGuid("ParentPartyGuid");
            RootPartyGuid = _queuedObject.GetGuid("RootPartyGuid");
            PartyRole = _queuedObject.GetEnum<PartyRole>("PartyRole");
            DirectSettings = _queuedObject.GetDictionary<Setting>("DirectSettings");
            Identifiers = _queuedObject.GetDictionary<string, string>("Identifiers");
            UserQueries = _queuedObject.GetDictionary<Query>("UserQueries");
            ItemInstanceAssignments = _queuedObject.GetDictionary<ItemInstanceAssignment>("ItemInstanceAssignments");
            SequenceNumber = _queuedObject.GetInt("SequenceNumber");
            BonIdentifier = _queuedObject.GetString("BonIdentifier");
            DisableA2E = _queuedObject.GetBool("DisableA2E");
            // A record without this key loads the party as geospatially enabled, unlike the other
            // flags here, which load as false when missing.
            IsGeospatialEnabled = _queuedObject.GetBool("IsGeospatialEnabled", true);
            IsWorkflowUIEnabled = _queuedObject.GetBool("IsWorkflowUIEnabled");
            PostalAddressGuid = _queuedObject.GetGuid("PostalAddressGuid");
            PhysicalAddressGuid = _queuedObject.GetGuid("PhysicalAddressGuid");
            SupportedDataLayers = _queuedObject.GetList<DataLayerTypes>("SupportedDataLayers");
        }
    }
}
