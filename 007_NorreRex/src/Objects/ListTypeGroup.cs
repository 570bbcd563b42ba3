/*
 * Named group of list types that can nest further groups and holds a parent link, a sort position,
 * a party id and user-assigned identifiers. The ListTypes and ListTypeGroups collections are built
 * lazily, marked non-serialized and ignored by XML, and GetQueuedObject leaves them out, so only
 * the group's own scalar and identifier data travels through a QueuedObject. Loading accepts older
 * payloads: parent and identifier keys are read only when present, with a fallback from
 * PermanentIdentifier to BonIdentifier.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using NorreRex.Enums;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    [Serializable]
    [XmlRoot(Namespace = "http://melvedex.com/")]
    public class ListTypeGroup : AbstractNamedObject, ISequenceObject, IHasParent, IBonIdentified, IKeyedIdentifier
    {
        /// <summary>
        /// Not kept by binary serialization; the ListTypes getter recreates an empty dictionary
        /// whenever this is null.
        /// </summary>
        [NonSerialized]
        private BiomeDictionary<ListType> m_ListTypes;

        [NonSerialized]
        private BiomeDictionary<ListTypeGroup> m_ListTypeGroups;

        /// <summary>
        /// Define the order this item is listed.
        /// </summary>
        public int SequenceNumber{ get; set; }

		/// <summary>
		/// Stores the ID of the party in the same persistence as ListType.
		/// This is needed to evaluate the typeUsedBy.
		/// </summary>
		public Guid PartyGuid { get; set; }


        /// <summary>
		/// Defines if this list is a department or topic used for FW sorting. <b>Use "GroupType" not TypeUsedBy</b>
		/// </summary>
		public ListTypeGroupType GroupType { get; set; }

        /// <summary>
        /// Initializes a new instance of the ListTypeGroup class.
        /// </summary> 
        public ListTypeGroup()
        {
            // Every new group gets a fresh GUID string as its BonIdentifier, and
            // LoadFromQueuedObject keeps it when the payload has no usable identifier.
            this.ListTypes = new BiomeDictionary<ListType>();
			this.BonIdentifier = Guid.NewGuid().ToString();
            this.Identifiers = new Dictionary<string,string>();
        }

        [XmlIgnore]
        public BiomeDictionary<ListType> ListTypes
        {
            get
            {
                // Creating the dictionary lazily means callers never see null, even after the
                // setter was given null.
                if (m_ListTypes == null)
                {
                    m_ListTypes = new BiomeDictionary<ListType>();
                }
                return m_ListTypes;
            }
            set { m_ListTypes = value; }
        }

        [XmlIgnore]
        public BiomeDictionary<ListTypeGroup> ListTypeGroups
        {
            get
            {
                if (m_ListTypeGroups == null)
                {
                    m_ListTypeGroups = new BiomeDictionary<ListTypeGroup>();
                }
                return m_ListTypeGroups;
            }
            set { m_ListTypeGroups = value; }
        }

		#region IHasParent Members

        /// <summary>
        /// Maps onto ParentObjectGuid: a missing parent reads as Guid.Empty, and writing Guid.Empty
        /// stores a non-null value rather than clearing the parent.
        /// </summary>
        [System.Obsolete]
        public Guid ParentGroupGuid 
        { 
            get 
            {
                if (!this.ParentObjectGuid.HasValue)
                {
                    return Guid.Empty;
                }
                return this.ParentObjectGuid.Value;
            } 
            set
            {
                this.ParentObjectGuid = value;
            }
        }

		public Guid? ParentObjectGuid { get; set; }

	
		#endregion
		
		#region Identifier Information
		
		public String BonIdentifier { get; set; }
	
		/// <summary>
		/// Identifiers that the user has associated with the object.
		/// </summary>
		public Dictionary<String, String> Identifiers { get; set; }

		
		#endregion

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject returnObject = base.GetQueuedObject();
            returnObject.SetTypeName(GetType());

            returnObject.Add("SequenceNumber", SequenceNumber);
            returnObject.Add("PartyGuid", PartyGuid);
            // Written as Guid.Empty when there is no parent, alongside the nullable
            // ParentObjectGuid.
            returnObject.Add("ParentGroupGuid", this.ParentGroupGuid);
            returnObject.Add("ParentObjectGuid", ParentObjectGuid);
            returnObject.Add("GroupType", GroupType);


            returnObject.Add("BonIdentifier", BonIdentifier);
            returnObject.AddDictionary("Identifiers", Identifiers);
            return returnObject; 
        }

        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            this.SequenceNumber = _queuedObject.GetInt("SequenceNumber");
            this.PartyGuid = _queuedObject.GetGuid("PartyGuid");
            // Applied first, so a non-null ParentObjectGuid below overrides it, while a stored
            // null does not clear it. Example: a group saved with no parent has ParentGroupGuid
            // Guid.Empty and ParentObjectGuid null, so it loads with ParentObjectGuid equal to
            // Guid.Empty.
            if (_queuedObject.ContainsKey("ParentGroupGuid"))
                this.ParentGroupGuid = _queuedObject.GetGuid("ParentGroupGuid");

            if (_queuedObject.ContainsKey("ParentObjectGuid"))
            {
                Guid? parentObjectGuid = _queuedObject.GetNullableGuid("ParentObjectGuid");
                if (parentObjectGuid.HasValue)
                {
                    this.ParentObjectGuid = parentObjectGuid;
                }
            }


            this.GroupType = _queuedObject.GetEnum<ListTypeGroupType>("GroupType");
            // BonIdentifier wins when present; otherwise PermanentIdentifier is used only if it is
            // not a valid GUID string, and when both fail the current value stays.
            if (_queuedObject.ContainsKey("BonIdentifier"))
            {
                this.BonIdentifier = _queuedObject.GetString("BonIdentifier");
            } else if (_queuedObject.ContainsKey("PermanentIdentifier") && !Helpers.GuidHelper.IsValidGuidString(_queuedObject.GetString("PermanentIdentifier")))
            {
                //some of the lists have PermanentIdentifier as their values-- not the GUIDs
                BonIdentifier = _queuedObject.GetString("PermanentIdentifier");
            }
            this.Identifiers = _queuedObject.GetDictionary<String, String>("Identifiers");
        }
    }
}
