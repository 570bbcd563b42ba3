/*
 * Holds a document type's definition and turns it into a QueuedObject record of named entries and
 * back. GetQueuedObject writes the persisted properties under fixed keys, and GetDeepQueuedObject
 * adds the child collections. LoadFromQueuedObject reads them back and treats a record without the
 * question-type key as light. Separate takes an already built record and moves the two
 * question-type entries into a second record. Merge later loads that second record into a light
 * object. Two non-serialized caches of derived question-type lists are reset wherever the question
 * types are replaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects.Constants;

namespace NorreRex.Objects
{
    /// <summary>
    /// Base of ItemType, InspectionType, FormType and WorkflowType: the definition of a document,
    /// its question types (directly and in groups), its child types and groups, and how it is
    /// shown, located and reported. The question types are the heavy part: Separate moves them
    /// into the heavy record and Merge brings them back.
    /// </summary>
    [Serializable]
    public abstract class AbstractDocumentType : AbstractNamedObject, IDocumentType
    {
        /// <summary>
        /// LoadFromQueuedObject, LoadQuestionTypes, Separate and Merge all look these keys up, so
        /// renaming one changes which records count as light and which heavy records can be merged.
        /// </summary>
        private const string QUESTIONTYPES = "QuestionTypes";
        private const string QUESTIONTYPEGROUPS = "QuestionTypeGroups";

        /// <summary>
        /// The caches are NonSerialized, so a deserialized object starts with them null and
        /// rebuilds them on first read; they go stale if the question types are edited in place
        /// without ClearCachedQuestionTypes.
        /// </summary>
        [NonSerialized]
        private BiomeDictionary<QuestionType> m_allQuestionTypesCached;
        [NonSerialized]
        private List<QuestionType> m_allSortedQuestionTypesCached;
        /// <summary>
        /// Backing fields for the child collections, filled lazily by their getters;
        /// GetDeepQueuedObject reads the fields directly, so no empty dictionaries are created just
        /// for writing.
        /// </summary>
        private BiomeDictionary<IDocumentTypeGroup> m_childDocumentGroups;
        private BiomeDictionary<IDocumentType> m_childDocumentTypes;

        protected AbstractDocumentType()
            : base()
        {
            // Every container starts empty so a new type can be filled without null checks; a load
            // replaces them with what the record holds.
            QuestionTypes = new BiomeDictionary<QuestionType>();
            QuestionTypeGroups = new BiomeDictionary<QuestionTypeGroup>();
            Identifiers = new Dictionary<string, string>();
            DocumentFlows = new List<DocumentFlow>();
            PushPinBlobPointers = new BlobPointerDictionary();
            DicButtonsCustom = new Dictionary<string, ButtonCustom>();
        }

        /// <summary>
        /// Copies the definition as a new, unsaved type (empty Guid, no parent), like
        /// DocumentTypeGroup's copy constructor; the copy gets its own containers.
        /// </summary>
        protected AbstractDocumentType(AbstractDocumentType _source)
            : this()
        {
            // The copy is made by writing the source to a shallow record and loading it back, so
            // it reads in its own containers; child groups and types are not in that record and
            // are not copied.
            QueuedObject queuedObject = _source.GetQueuedObject();
            LoadFromQueuedObject(queuedObject);
            // Set after the load so they overwrite whatever the load took from the source record.
            Guid = Guid.Empty;
            ParentObjectGuid = null;
        }

        #region Properties
        public BiomeDictionary<QuestionType> QuestionTypes { get; set; }
        public BiomeDictionary<QuestionTypeGroup> QuestionTypeGroups { get; set; }
        public Dictionary<string, string> Identifiers { get; set; }
        public string BonIdentifier { get; set; }
        public string ReportingName { get; set; }
        public Guid? ParentObjectGuid { get; set; }
        public BiomeObjectTypeID? ParentObjectTypeID { get; set; }
        public BiomeObjectTypeFlags ChildObjectFlag { get; set; }
        public int SequenceNumber { get; set; }
        public GeospatialTypes GeospatialType { get; set; }
        public bool IsColocated { get; set; }
        public MobilityTypes MobilityType { get; set; }
        public bool HidePositionUI { get; set; }
        public bool ServerIndexed { get; set; }
        public bool AllowReferencePrimaryImage { get; set; }
        public string ChildSortExpression { get; set; }
        public bool IsPublic { get; set; }
        public Guid? ToggleQuestionType { get; set; }
        public List<DocumentFlow> DocumentFlows { get; set; }
        public BlobPointerDictionary PushPinBlobPointers { get; set; }
        public Dictionary<string, ButtonCustom> DicButtonsCustom { get; set; }

        /// <summary>
        /// Not written to the queued record either; it is worked out again from the record on every
        /// load.
        /// </summary>
        [XmlIgnore]
        public bool IsPartialyLoaded { get; set; }

        /// <summary>
        /// The getter never returns null: after a null set, or a load from a record without
        /// children, the next read creates an empty dictionary.
        /// </summary>
        public BiomeDictionary<IDocumentTypeGroup> ChildDocumentGroups
        {
            get
            {
                if (m_childDocumentGroups == null)
                    m_childDocumentGroups = new BiomeDictionary<IDocumentTypeGroup>();
                return m_childDocumentGroups;
            }
            set { m_childDocumentGroups = value; }
        }

        public BiomeDictionary<IDocumentType> ChildDocumentTypes
        {
            get
            {
                if (m_childDocumentTypes == null)
                    m_childDocumentTypes = new BiomeDictionary<IDocumentType>();
                return m_childDocumentTypes;
            }
            set { m_childDocumentTypes = value; }
        }

        /// <summary>
        /// Every active question type, in groups and under triggers included.
        /// </summary>
        [XmlIgnore]
        public BiomeDictionary<QuestionType> AllQuestionTypes
        {
            // Recomputed through QuestionHelper on every read; code that reads it repeatedly
            // should use AllQuestionTypesCached.
            get { return QuestionHelper.GetAllQuestionTypes(this); }
        }

        /// <summary>
        /// AllQuestionTypes worked out once, until ClearCachedQuestionTypes.
        /// </summary>
        [XmlIgnore]
        public BiomeDictionary<QuestionType> AllQuestionTypesCached
        {
            get
            {
                // The first result is kept as is, so later edits to QuestionTypes or
                // QuestionTypeGroups are not seen until the cache is cleared.
                if (m_allQuestionTypesCached == null)
                    m_allQuestionTypesCached = AllQuestionTypes;
                return m_allQuestionTypesCached;
            }
        }

        /// <summary>
        /// The question types in question-number order, worked out once, until
        /// ClearCachedQuestionTypes.
        /// </summary>
        [XmlIgnore]
        public List<QuestionType> AllSortedQuestionTypesCached
        {
            get
            {
                if (m_allSortedQuestionTypesCached == null)
                    m_allSortedQuestionTypesCached = QuestionHelper.GetAllQuestionTypesOrderedByQuestionNumber(this);
                return m_allSortedQuestionTypesCached;
            }
        }

        /// <summary>
        /// Needed after any change to the question types; LoadFromQueuedObject and Merge call it
        /// themselves.
        /// </summary>
        public void ClearCachedQuestionTypes()
        {
            m_allQuestionTypesCached = null;
            m_allSortedQuestionTypesCached = null;
        }
        #endregion

        #region IQueueSerializable Members
        /// <summary>
        /// Adds this type's entries to the record the base class builds; each key here is read back
        /// under the same name in LoadFromQueuedObject, so a rename must be made in both. The
        /// question types are included, which Separate can later move out.
        /// </summary>
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = base.GetQueuedObject();
            queuedObject.AddDictionary(QUESTIONTYPES, QuestionTypes);
            queuedObject.AddDictionary(QUESTIONTYPEGROUPS, QuestionTypeGroups);
            queuedObject.AddDictionary<string, string>("Identifiers", Identifiers);
            queuedObject.Add("BonIdentifier", BonIdentifier);
            queuedObject.Add("ReportingName", ReportingName);
            queuedObject.Add("ParentObjectGuid", ParentObjectGuid);
            queuedObject.Add("ParentObjectTypeID", ParentObjectTypeID);
            queuedObject.Add("ChildObjectFlag", ChildObjectFlag);
            queuedObject.Add("SequenceNumber", SequenceNumber);
            queuedObject.Add("GeospatialType", GeospatialType);
            queuedObject.Add("IsColocated", IsColocated);
            queuedObject.Add("MobilityType", MobilityType);
            queuedObject.Add("HidePositionUI", HidePositionUI);
            queuedObject.Add("ServerIndexed", ServerIndexed);
            queuedObject.Add("AllowReferencePrimaryImage", AllowReferencePrimaryImage);
            queuedObject.Add("ChildSortExpression", ChildSortExpression);
            queuedObject.Add("IsPublic", IsPublic);
            queuedObject.Add("ToggleQuestionType", ToggleQuestionType);
            queuedObject.AddList("DocumentFlows", DocumentFlows);
            queuedObject.AddDictionary("PushPinBlobPointers", PushPinBlobPointers);
            queuedObject.AddDictionary<string, ButtonCustom>("DicButtonsCustom", DicButtonsCustom);
            return queuedObject;
        }

        /// <summary>
        /// The shallow form plus the child groups and types, each in its own deep form.
        /// </summary>
        public QueuedObject GetDeepQueuedObject()
        {
            QueuedObject queuedObject = GetQueuedObject();
            // The child collections go in only here, so a record from GetQueuedObject never
            // carries children and loading it leaves the current children in place.
            queuedObject.AddDictionary("ChildDocumentGroups", m_childDocumentGroups, true);
            queuedObject.AddDictionary("ChildDocumentTypes", m_childDocumentTypes, true);
            return queuedObject;
        }

        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            // Cleared before the question types are replaced so no list worked out from the
            // previous definition survives the load.
            ClearCachedQuestionTypes();
            // A record without its question types is the light part of a separated type.
            IsPartialyLoaded = !_queuedObject.ContainsKey(QUESTIONTYPES);
            // On a light record QuestionTypes and QuestionTypeGroups keep their current values,
            // empty right after construction, until Merge supplies the heavy record.
            if (!IsPartialyLoaded)
            {
                LoadQuestionTypes(_queuedObject);
            }
            Identifiers = _queuedObject.GetDictionary<string, string>("Identifiers");
            BonIdentifier = _queuedObject.GetString("BonIdentifier");
            ReportingName = _queuedObject.GetString("ReportingName");
            ParentObjectGuid = _queuedObject.GetNullableGuid("ParentObjectGuid");
            ParentObjectTypeID = _queuedObject.GetNullableEnum<BiomeObjectTypeID>("ParentObjectTypeID");
            ChildObjectFlag = _queuedObject.GetEnum<BiomeObjectTypeFlags>("ChildObjectFlag");
            SequenceNumber = _queuedObject.GetInt("SequenceNumber");
            GeospatialType = _queuedObject.GetEnum<GeospatialTypes>("GeospatialType");
            IsColocated = _queuedObject.GetBool("IsColocated");
            MobilityType = _queuedObject.GetEnum<MobilityTypes>("MobilityType");
            HidePositionUI = _queuedObject.GetBool("HidePositionUI");
            ServerIndexed = _queuedObject.GetBool("ServerIndexed");
            AllowReferencePrimaryImage = _queuedObject.GetBool("AllowReferencePrimaryImage");
            ChildSortExpression = _queuedObject.GetString("ChildSortExpression");
            IsPublic = _queuedObject.GetBool("IsPublic");
            ToggleQuestionType = _queuedObject.GetNullableGuid("ToggleQuestionType");
            DocumentFlows = _queuedObject.GetList<DocumentFlow>("DocumentFlows");
            PushPinBlobPointers = _queuedObject.GetBlobPointerDictionary("PushPinBlobPointers");
            DicButtonsCustom = _queuedObject.GetDictionary<string, ButtonCustom>("DicButtonsCustom");
            // Children are read only when the record has them, as one from GetDeepQueuedObject
            // does; otherwise the existing child collections are kept.
            if (_queuedObject.ContainsKey("ChildDocumentGroups"))
            {
                m_childDocumentGroups = _queuedObject.GetDictionary<IDocumentTypeGroup>("ChildDocumentGroups");
            }
            if (_queuedObject.ContainsKey("ChildDocumentTypes"))
            {
                m_childDocumentTypes = _queuedObject.GetDictionary<IDocumentType>("ChildDocumentTypes");
            }
        }

        private void LoadQuestionTypes(QueuedObject _queuedObject)
        {
            // Only the QUESTIONTYPES key decides whether a record is complete, yet both keys are
            // read here together.
            QuestionTypes = _queuedObject.GetDictionary<QuestionType>(QUESTIONTYPES);
            QuestionTypeGroups = _queuedObject.GetDictionary<QuestionTypeGroup>(QUESTIONTYPEGROUPS);
        }
        #endregion

        #region IHeavyQueuedSerializable Members
        /// <summary>
        /// Works on an already built record, not on this object. On return _queuedObject lacks the
        /// two question-type keys and _heavyQObject holds them. _heavyQObject is always replaced,
        /// and separating a record that is already light yields an empty heavy record.
        /// </summary>
        public void Separate(ref QueuedObject _queuedObject, ref QueuedObject _heavyQObject)
        {
            _heavyQObject = new QueuedObject();
            foreach (string key in new[] { QUESTIONTYPES, QUESTIONTYPEGROUPS })
            {
                if (_queuedObject.ContainsKey(key))
                {
                    _heavyQObject.Add(key, _queuedObject[key]);
                    _queuedObject.Remove(key);
                }
            }
        }

        public void Merge(QueuedObject _heavyQObject)
        {
            // A null or light heavy record is ignored and IsPartialyLoaded stays true. The
            // question types are loaded before the caches are cleared, so the next cache read sees
            // the merged definition.
            if (_heavyQObject != null && _heavyQObject.ContainsKey(QUESTIONTYPES))
            {
                LoadQuestionTypes(_heavyQObject);
                ClearCachedQuestionTypes();
                IsPartialyLoaded = false;
            }
        }
        #endregion
    }
}
