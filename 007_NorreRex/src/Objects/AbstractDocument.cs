/*
 * Holds the state shared by all document kinds and copies it to and from a QueuedObject. The
 * constructors chain so that every path first creates empty Questions and ChildDocuments, then
 * takes type identity from a document type or a bare type guid, and then, for a child, takes the
 * parent's guid and parties. GetQueuedObject and LoadFromQueuedObject each call the base class
 * first and then write or read one key per field under matching names, so the two must change
 * together. Fields marked XmlIgnore hold runtime or stored-record state; of these, only
 * SpatialObject goes into the queued form.
 */
using System;
using System.Xml.Serialization;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects.Constants;

namespace NorreRex.Objects
{
    /// <summary>
    /// Base of Item, Inspection and Form: a document of one document type, holding the answered
    /// questions, where and when it was started and ended, its version and its party.
    /// </summary>
    [Serializable]
    public abstract class AbstractDocument : AbstractAttachableObject, IDocument
    {
        /// <summary>
        /// Every constructor chains here, so Questions and ChildDocuments are never null on a new
        /// document.
        /// </summary>
        protected AbstractDocument()
            : base()
        {
            Questions = new BiomeDictionary<Question>();
            ChildDocuments = new BiomeDictionary<IDocument>();
        }

        /// <summary>
        /// Copies the type's guid, name and BonIdentifier at creation; later changes to the type
        /// are not reflected here.
        /// </summary>
        protected AbstractDocument(AbstractDocumentType _docType)
            : this()
        {
            TypeGuid = _docType.Guid;
            TypeName = _docType.Name;
            BonIdentifier = _docType.BonIdentifier;
        }

        /// <summary>
        /// The order is this(), then the copy from the type, then SetParent.
        /// </summary>
        protected AbstractDocument(IDocument _parent, AbstractDocumentType _docType)
            : this(_docType)
        {
            SetParent(_parent);
        }

        /// <summary>
        /// Only the type guid is known here, so TypeName and BonIdentifier stay null.
        /// </summary>
        protected AbstractDocument(IDocument _parent, Guid _docTypeGuid)
            : this()
        {
            TypeGuid = _docTypeGuid;
            SetParent(_parent);
        }

        /// <summary>
        /// A child document hangs under its parent and belongs to the parent's party.
        /// </summary>
        private void SetParent(IDocument _parent)
        {
            // A null parent leaves ParentObjectGuid null and both party guids empty.
            if (_parent != null)
            {
                ParentObjectGuid = _parent.Guid;
                PartyGuid = _parent.PartyGuid;
                RootPartyGuid = _parent.RootPartyGuid;
            }
        }

        public Guid TypeGuid { get; set; }
        public string TypeName { get; set; }
        public string BonIdentifier { get; set; }
        public Status Status { get; set; }
        public Guid? ParentObjectGuid { get; set; }
        public Guid PartyGuid { get; set; }
        public Guid RootPartyGuid { get; set; }
        /// <summary>The system user who saved the document.</summary>
        public Guid SystemUserGuid { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        public Position StartPosition { get; set; }
        public Position EndPosition { get; set; }
        public int VersionNumber { get; set; }
        public DateTime VersionStartTime { get; set; }
        public DateTime VersionEndTime { get; set; }
        public Position VersionStartPosition { get; set; }
        public Position VersionEndPosition { get; set; }
        public Guid? SourceDocumentGuid { get; set; }
        [XmlIgnore]
        public ISpatialObject SpatialObject { get; set; }
        public BiomeDictionary<Question> Questions { get; set; }
        public BiomeDictionary<IDocument> ChildDocuments { get; set; }

        /// <summary>
        /// Every question, with the child questions of triggers, parents before children.
        /// </summary>
        [XmlIgnore]
        public BiomeDictionary<Question> AllQuestions
        {
            // Computed by QuestionHelper on each read rather than stored, and XmlIgnore keeps it
            // out of XML output.
            get { return QuestionHelper.GetAllQuestions(this); }
        }

        /// <summary>
        /// These three are runtime state: excluded from XML and not written by GetQueuedObject.
        /// </summary>
        [XmlIgnore]
        public bool IsPartialyLoaded { get; set; }
        [XmlIgnore]
        public Guid? CurrentQuestionTypeGuid { get; set; }
        [XmlIgnore]
        public Guid? CurrentCulDeSacQuestionTypeGuid { get; set; }

        // The aggregate fields live on the stored record (DataObject), not in the queued form.
        [XmlIgnore]
        public int AggregateCount { get; set; }
        [XmlIgnore]
        public Status AggregateStatus { get; set; }
        [XmlIgnore]
        public string AggregateCreatedByDeviceId { get; set; }
        [XmlIgnore]
        public Guid? AggregateCreatedBySystemUserGuid { get; set; }
        [XmlIgnore]
        public DateTime? AggregateCreatedDateTime { get; set; }
        [XmlIgnore]
        public string AggregateLastModifiedByDeviceId { get; set; }
        [XmlIgnore]
        public Guid? AggregateLastModifiedBySystemUserGuid { get; set; }
        [XmlIgnore]
        public DateTime? AggregateLastModifiedDateTime { get; set; }

        /// <summary>
        /// Lets the questions be found by their question type.
        /// </summary>
        public void IndexQuestionsByQuestionType()
        {
            // Acts on the dictionary that Questions holds at the moment of the call;
            // LoadFromQueuedObject assigns a different dictionary object.
            Questions.SetAlternativeKeyIndex("QuestionTypeGuid", true);
        }

        public override QueuedObject GetQueuedObject()
        {
            // The base class's fields go in first; this class then adds its own keys to the same
            // object.
            QueuedObject queuedObject = base.GetQueuedObject();
            queuedObject.Add("TypeGuid", TypeGuid);
            queuedObject.Add("TypeName", TypeName);
            queuedObject.Add("BonIdentifier", BonIdentifier);
            queuedObject.Add("Status", Status);
            queuedObject.Add("ParentObjectGuid", ParentObjectGuid);
            queuedObject.Add("PartyGuid", PartyGuid);
            queuedObject.Add("RootPartyGuid", RootPartyGuid);
            queuedObject.Add("SystemUserGuid", SystemUserGuid);
            queuedObject.Add("StartDateTime", StartDateTime);
            queuedObject.Add("EndDateTime", EndDateTime);
            queuedObject.Add("StartPosition", StartPosition);
            queuedObject.Add("EndPosition", EndPosition);
            queuedObject.Add("VersionNumber", VersionNumber);
            queuedObject.Add("VersionStartTime", VersionStartTime);
            queuedObject.Add("VersionEndTime", VersionEndTime);
            queuedObject.Add("VersionStartPosition", VersionStartPosition);
            queuedObject.Add("VersionEndPosition", VersionEndPosition);
            queuedObject.Add("SourceDocumentGuid", SourceDocumentGuid);
            // SpatialObject is XmlIgnore but still carried in the queued form.
            queuedObject.Add("SpatialObject", SpatialObject);
            // Collections are written with AddDictionary and read back with GetDictionary, not
            // with the single-value Add and Get calls.
            queuedObject.AddDictionary("Questions", Questions);
            queuedObject.AddDictionary("ChildDocuments", ChildDocuments);
            return queuedObject;
        }

        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            // Reads the same key names that GetQueuedObject writes; a key renamed on one side only
            // breaks the round trip.
            base.LoadFromQueuedObject(_queuedObject);
            TypeGuid = _queuedObject.GetGuid("TypeGuid");
            TypeName = _queuedObject.GetString("TypeName");
            BonIdentifier = _queuedObject.GetString("BonIdentifier");
            // Status is read back as the Status enum through GetEnum.
            Status = _queuedObject.GetEnum<Status>("Status");
            ParentObjectGuid = _queuedObject.GetNullableGuid("ParentObjectGuid");
            PartyGuid = _queuedObject.GetGuid("PartyGuid");
            RootPartyGuid = _queuedObject.GetGuid("RootPartyGuid");
            SystemUserGuid = _queuedObject.GetGuid("SystemUserGuid");
            StartDateTime = _queuedObject.GetDate("StartDateTime");
            EndDateTime = _queuedObject.GetDate("EndDateTime");
            StartPosition = _queuedObject.GetObject<Position>("StartPosition");
            EndPosition = _queuedObject.GetObject<Position>("EndPosition");
            VersionNumber = _queuedObject.GetInt("VersionNumber");
            VersionStartTime = _queuedObject.GetDate("VersionStartTime");
            VersionEndTime = _queuedObject.GetDate("VersionEndTime");
            VersionStartPosition = _queuedObject.GetObject<Position>("VersionStartPosition");
            VersionEndPosition = _queuedObject.GetObject<Position>("VersionEndPosition");
            SourceDocumentGuid = _queuedObject.GetNullableGuid("SourceDocumentGuid");
            SpatialObject = _queuedObject.GetSpatialObject("SpatialObject");
            // Questions and ChildDocuments are replaced with new dictionaries rather than filled.
            Questions = _queuedObject.GetDictionary<Question>("Questions");
            ChildDocuments = _queuedObject.GetDictionary<IDocument>("ChildDocuments");
        }
    }
}
