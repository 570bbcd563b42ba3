/*
 * Defines a list type: a set of named columns with a sequence number, an optional parent, an
 * owning party, an optional unit-of-measure list and two kinds of identifiers. GetQueuedObject
 * adds these fields to the base queued form. LoadFromQueuedObject reads them back and tolerates
 * older data. Such data may store its identifier under "PermanentIdentifier" or may lack the
 * Identifiers map.
 */
using System;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;

using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects.Constants;

namespace NorreRex.Objects
{
    [Serializable]
    [XmlRoot(Namespace = "http://vendor.example/")]
    public class ListType : AbstractNamedObject, ISequenceObject, IHasParent, IBonIdentified, IKeyedIdentifier
    {
        /// <summary>
        /// Generic constructor for ListType object.
        /// 
        /// This should only be used for deserialization purposes.
        /// </summary>
        public ListType() 
            : base()
        {
            // Columns and Identifiers start empty rather than null, so a new ListType can be
            // filled without null checks.
            this.Columns = new BiomeDictionary<ListTypeColumn>();
            // Each new instance gets a fresh random GUID string as BonIdentifier. Loading keeps
            // this generated value when the queued data has neither "BonIdentifier" nor a usable
            // "PermanentIdentifier".
            BonIdentifier = Guid.NewGuid().ToString();
            Identifiers = new Dictionary<string, string>();
        }

#region IListType Framework Interface Members
        /// <summary>
        /// Columns of this ListType.
        /// </summary>
        public BiomeDictionary<ListTypeColumn> Columns { get; set; }

        [Obsolete]
        public BiomeDataType BiomeDataType { get; set; }

        #endregion IListType Framework Interface Members

        #region IHasParent Interface
        public Nullable<System.Guid> ParentObjectGuid { get; set; }
        #endregion IHasParent Interface

        #region ISequenceObject Members
        public int SequenceNumber { get; set; }
        #endregion ISequenceObject Members

        /// <summary>
        /// Party that owns this data.
        /// </summary>
        public Guid PartyGuid { get; set; }
        /// <summary>
        /// Nullable because a list type need not have a unit-of-measure list; it is read back with
        /// GetNullableGuid.
        /// </summary>
        public Guid? UnitOfMeasureListGuid { get; set; }
        public string BonIdentifier { get; set; }
        public Dictionary<string, string> Identifiers { get; set; }


        #region IQueueSerializable Members
        /// <summary>
        /// Returns the queued object version of this ListType class.
        /// </summary>
        /// <returns>QueuedObject -- Queued version of ListType object.</returns>
        public override QueuedObject GetQueuedObject()
        {
            // Get the base class return object.
            QueuedObject _queuedObject = base.GetQueuedObject();
            _queuedObject.SetTypeName(this.GetType());
            _queuedObject.Add("PartyGuid", PartyGuid);
            // BiomeDataType is marked obsolete but is still written and read, so queued data keeps
            // carrying it.
            _queuedObject.Add("BiomeDataType", BiomeDataType);
            _queuedObject.Add("ParentObjectGuid", this.ParentObjectGuid);
            _queuedObject.Add("SequenceNumber", this.SequenceNumber);
            // Columns and Identifiers go through dictionary helpers, and the load side reads them
            // back with the matching GetDictionary overloads.
            _queuedObject.AddDictionary<ListTypeColumn>("Columns", Columns);
            _queuedObject.Add("UnitOfMeasureListGuid", UnitOfMeasureListGuid);
            _queuedObject.Add("BonIdentifier", BonIdentifier);
            _queuedObject.AddDictionary<string, string>("Identifiers", Identifiers);

            return _queuedObject;
        }

        /// <summary>
        /// Populates this ListType class based on its queued version.
        /// </summary>
        /// <param name="queuedObject">QueuedObject -- Queued version of ListType object.</param>
        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            PartyGuid = queuedObject.GetGuid("PartyGuid");
            BiomeDataType = queuedObject.GetObject<BiomeDataType>("BiomeDataType");
            // ParentObjectGuid is written as a nullable Guid but read here with GetGuid.
            ParentObjectGuid = queuedObject.GetGuid("ParentObjectGuid");
            SequenceNumber = queuedObject.GetInt("SequenceNumber");
            Columns = queuedObject.GetDictionary<ListTypeColumn>("Columns");
            UnitOfMeasureListGuid = queuedObject.GetNullableGuid("UnitOfMeasureListGuid");

            // DEPRECATED {
            if (queuedObject.ContainsKey("BonIdentifier"))
            {
                // A stored BonIdentifier always takes precedence over the older
                // PermanentIdentifier key.
                BonIdentifier = queuedObject.GetString("BonIdentifier");
            }
            else if (queuedObject.ContainsKey("PermanentIdentifier") && !GuidHelper.IsValidGuidString(queuedObject.GetString("PermanentIdentifier")))
            {
                // PermanentIdentifier is taken only when its text is not a valid GUID string. A
                // GUID-form value is skipped, and the generated BonIdentifier from the constructor
                // stays.
                BonIdentifier = queuedObject.GetString("PermanentIdentifier");
            }
            // } DEPRECATED

            if (queuedObject.ContainsKey("Identifiers"))
            {
                Identifiers = queuedObject.GetDictionary<string, string>("Identifiers");
            }
            else
            {
                // Older data without an Identifiers key gets an empty dictionary, so Identifiers
                // is not left null after loading.
                Identifiers = new Dictionary<string, string>();
            }
        }
        #endregion
    }
}
