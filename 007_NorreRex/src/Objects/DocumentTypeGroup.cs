/*
 * Models one node in a tree of document types. Each group holds child groups and child document
 * types, records its parent by Guid and type, and carries a sequence number and a string-to-string
 * identifier map. GetQueuedObject writes only the group's own fields, and GetDeepQueuedObject adds
 * both child dictionaries on top. LoadFromQueuedObject restores the children only when those keys
 * are present. The copy constructor builds a duplicate with a cleared identity, while Copy goes
 * through QueuedObjectHelper.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using NorreRex.Interfaces;
using NorreRex.Objects.Constants;
using NorreRex.Enums;
using NorreRex.Helpers;

namespace NorreRex.Objects
{
    [Serializable()]
    [XmlRoot(Namespace = "http://vendor.example/")]
    public class DocumentTypeGroup : AbstractNamedObject, IDocumentTypeGroup, IKeyedIdentifier
    {
        public Dictionary<string, string> Identifiers { get; set; }

        private int m_sequenceNumber = 0;

        public int SequenceNumber
        {
            get { return m_sequenceNumber; }
            set { m_sequenceNumber = value; }
        } 

        public DocumentTypeGroup()
        {
        }

        /// <summary>
        /// Copies the content but sets Guid and ParentObjectGuid to Guid.Empty, so the copy is a
        /// new, unparented group. Identifiers, ParentObjectTypeID and ChildObjectFlag are not
        /// copied and keep their defaults. Reading the source's child dictionaries goes through the
        /// lazy getters, so a source with no children yields empty dictionaries rather than null.
        /// </summary>
        public DocumentTypeGroup(DocumentTypeGroup source)
        {
            Active = source.Active;
            Description = source.Description;
            Guid = System.Guid.Empty;
            ParentObjectGuid = Guid.Empty;
            Name = source.Name;
            SequenceNumber = source.SequenceNumber;
            BlobPointers = new BlobPointerDictionary(source.BlobPointers);
            ChildDocumentGroups = new BiomeDictionary<IDocumentTypeGroup>(source.ChildDocumentGroups);
            ChildDocumentTypes = new BiomeDictionary<IDocumentType>(source.ChildDocumentTypes);
        }

        /// <summary>
        /// Unlike the copy constructor, this method does not clear Guid itself.
        /// </summary>
        public DocumentTypeGroup Copy()
        {
            return QueuedObjectHelper.CopyObject<DocumentTypeGroup>(this);
        }

        #region Overloaded Methods

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject _queuedObject = base.GetQueuedObject();
            _queuedObject.SetTypeName(this.GetType());
            _queuedObject.Add("ParentObjectGuid", ParentObjectGuid);
            _queuedObject.Add("ParentObjectTypeID", ParentObjectTypeID);
            _queuedObject.Add("ChildObjectFlag", ChildObjectFlag);
            _queuedObject.Add("SequenceNumber", SequenceNumber);
            _queuedObject.AddDictionary<string, string>("Identifiers", this.Identifiers);
            return _queuedObject;
        }

        /// <summary>
        /// Reads the backing fields directly rather than the lazy getters, so a group whose
        /// children were never accessed or loaded passes null here. The same third argument, true,
        /// is used for both dictionaries.
        /// </summary>
        public QueuedObject GetDeepQueuedObject()
        {
            QueuedObject _queuedObject = GetQueuedObject();
            _queuedObject.AddDictionary("ChildDocumentGroups", m_childDocumentGroups, true);
            _queuedObject.AddDictionary("ChildDocumentTypes", m_childDocumentTypes, true);
            return _queuedObject;
        }

        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            ParentObjectTypeID = _queuedObject.GetNullableEnum<BiomeObjectTypeID>("ParentObjectTypeID");
            ParentObjectGuid = _queuedObject.GetGuid("ParentObjectGuid");
            ChildObjectFlag = _queuedObject.GetEnum<BiomeObjectTypeFlags>("ChildObjectFlag");

            // Loading the shallow form, which has no child keys, leaves any existing child
            // dictionaries in place instead of clearing them.
            if (_queuedObject.ContainsKey("ChildDocumentGroups"))
            {
                m_childDocumentGroups = _queuedObject.GetDictionary<IDocumentTypeGroup>("ChildDocumentGroups");
            }

            if (_queuedObject.ContainsKey("ChildDocumentTypes"))
            {
                m_childDocumentTypes = _queuedObject.GetDictionary<IDocumentType>("ChildDocumentTypes");
            }

            SequenceNumber = _queuedObject.GetInt("SequenceNumber");
            Identifiers = _queuedObject.GetDictionary<string, string>("Identifiers");
        }


        #endregion

        #region Declarations

        /// <summary>
        /// Null until it is set or loaded. The copy constructor sets it to Guid.Empty, not null.
        /// </summary>
        private Nullable<Guid> m_parentObjectGuid = null;

        public Nullable<Guid> ParentObjectGuid
        {
            get { return m_parentObjectGuid; }
            set { m_parentObjectGuid = value; }
        }

        public Nullable<BiomeObjectTypeID> ParentObjectTypeID { get; set; }
        
        BiomeDictionary<IDocumentTypeGroup> m_childDocumentGroups = null;
        /// <summary>
        /// The getter creates the dictionary on first read, so it never returns null. If the setter
        /// is given null, the next read replaces it with an empty dictionary.
        /// </summary>
        public BiomeDictionary<IDocumentTypeGroup> ChildDocumentGroups
        {
            get {
                if (m_childDocumentGroups == null)
                {
                    m_childDocumentGroups = new BiomeDictionary<IDocumentTypeGroup>();
                }
                return m_childDocumentGroups;
            }
            set { m_childDocumentGroups = value; }
        }

        BiomeDictionary<IDocumentType> m_childDocumentTypes = null;
        public BiomeDictionary<IDocumentType> ChildDocumentTypes
        {
            get
            {
                if (m_childDocumentTypes == null)
                {
                    m_childDocumentTypes = new BiomeDictionary<IDocumentType>();
                }
                return m_childDocumentTypes;
            }
            set { m_childDocumentTypes = value; }
        }

        private BiomeObjectTypeFlags m_childObjectFlag;

        public BiomeObjectTypeFlags ChildObjectFlag
        {
            get { return m_childObjectFlag; }
            set { m_childObjectFlag = value; }
        }

        #endregion

        #region IBiomeObject Members

        /// <summary>
        /// The explicit IBiomeObject.Guid forwards to the class's own Guid property, so both views
        /// read and write one value.
        /// </summary>
        Guid IBiomeObject.Guid
        {
            get
            {
                return Guid;
            }
            set
            {
                Guid = value;
            }
        }

        #endregion

    }
}
