/*
 * Describes a question as defined in a template: its data type, default and possible answers,
 * triggers, reporting names, BON identifier, and display and search flags. Collection properties
 * are created lazily so callers never see null, and the constructor gives each new instance a
 * random BonIdentifier. GetQueuedObject and LoadFromQueuedObject move the fields through a
 * QueuedObject. On load, BonIdentifier comes from the first available source: a stored
 * BonIdentifier, a non-Guid PermanentIdentifier or a cleaned ReportingName.
 */
using System;
using NorreRex.Interfaces;
using System.Collections.Generic;
using NorreRex.Enums;
using NorreRex.Helpers;
using System.Linq;

namespace NorreRex.Objects
{
    /// <summary>
    /// Class used to store an object type from the template.
    /// -- Used to define valid of editable properties of objects.
    /// -- Used to define a general data type.
    /// </summary>
    [Serializable]
    public class QuestionType : AbstractNamedObject, IQuestionType
    {
        /// <summary>
        /// Holds the same property name that Question's ChildQuestions getter uses as its
        /// alternative Guid index.
        /// </summary>
        public const string ALTERNATIVE_INDEX = "QuestionTypeGuid";

        /// <summary>
        /// Backing field for Identifiers, created empty on the first read if it is null.
        /// </summary>
        private Dictionary<String, String> m_identifiers;

        public Dictionary<String, String> Identifiers
        {
            get
            {
                if (m_identifiers == null)
                {
                    m_identifiers = new Dictionary<string, string>();
                }
                return m_identifiers;
            }
            set
            {
                m_identifiers = value;
            }
        }
        /// <summary>
        /// GetQueuedObject does not write this, so it does not travel through a QueuedObject.
        /// </summary>
        public bool IsRootQuestionType { get; set; }
        /// <summary>
        /// This is only to help with sorting metadata and will NOT be set locally at any time!!!!
        /// </summary>
        public Guid? CalculatedParentQuestionType { get; set; }
        public bool Required { get; set; }
        public BiomeDataType BiomeDataType { get; set; }

        private int m_SequenceNumber;

        public int SequenceNumber
        {
            get { return m_SequenceNumber; }
            set { m_SequenceNumber = value; }
        }

        /// <summary>
        /// Default and possible answers follow the same lazy pattern, so a null assigned by a
        /// setter or a load becomes an empty dictionary on the next read.
        /// </summary>
        private BiomeDictionary<Answer> m_defaultAnswers;

        public BiomeDictionary<Answer> DefaultAnswers
        {
            get
            {
                if (m_defaultAnswers == null)
                {
                    m_defaultAnswers = new BiomeDictionary<Answer>();
                }
                return m_defaultAnswers;
            }
            set { m_defaultAnswers = value; }
        }

        private BiomeDictionary<Answer> m_possibleAnswers;

        public BiomeDictionary<Answer> PossibleAnswers
        {
            get
            {
                if (m_possibleAnswers == null)
                {
                    m_possibleAnswers = new BiomeDictionary<Answer>();
                }
                return m_possibleAnswers;
            }
            set { m_possibleAnswers = value; }
        }
        public Nullable<Guid> ListTypeGuid { get; set; }
        /// <summary>
        /// The obsolete bypass and note properties are still written and read during serialization,
        /// so their keys keep round-tripping.
        /// </summary>
        [Obsolete]
        public Boolean BypassReasonRequired { get; set; }
        [Obsolete]
        public Boolean BypassAllowed { get; set; }
        public Boolean SkipInNextEntryMode { get; set; }
        [Obsolete]
        public Nullable<Guid> BypassReasonListGuid { get; set; }
        [Obsolete]
        public String AnswerDependentNote { get; set; }
        [Obsolete]
        public String CodeViolation { get; set; }
        /// <summary>
        /// An alias with no storage of its own. It reads and writes CodeViolation, so its value is
        /// serialized only under the "CodeViolation" key.
        /// </summary>
        public String ReportingInformation { get { return CodeViolation; } set { CodeViolation = value; } }
        public Nullable<Guid> UnitOfMeasureListTypeGuid { get; set; }
        public String HelpText { get; set; }
        public String Note { get; set; }
        /// <summary>
        /// If the Question Type should be indexed in the full text index then set to true
        /// </summary>
        public Boolean Searchable { get; set; }
        /// <summary>
        /// If the Question Type is returned in the grid when using a get metadata then the Query.ShowMetaData should be set to QueryMetaData.Indivdual.
        /// For the entire grid use QueryMetaData.All.  Questions will be arranged by the owning question guid.
        /// Default for All Question Types is true.
        /// </summary>
        public Boolean Queryable { get; set; }
        /// <summary>
        /// Search and and query behavior: if try a question will not need the instance data:  (Always false for Full Text Search index)
        /// </summary>
        public Boolean ServerIndexed { get; set; }
        /// <summary>
        /// If a QuestionType is to be reportable then set this flag to true
        /// </summary>
        public Boolean IsQuestionTypeReportable { get; set; }
        /// <summary>
        /// The reporting name of the question type in the form:
        /// qt_<BonIdentifier>
        /// This is what gets written to the database as the column name for reporting purposes.
        /// </summary>
        public string ReportingName { get; set; }

        public string SafeReportingName { get; set; }

        public string BonIdentifier { get; set; }

        public Guid? ParentObjectGuid { get; set; }

        public BonExpression BonDefaultExpression { get; set; }

        /// <summary>
        /// Sets Queryable to true and SkipInNextEntryMode to false and creates empty collections.
        /// BonIdentifier gets a fresh random Guid string, which stays unless loading finds a
        /// replacement.
        /// </summary>
        public QuestionType()
        {
            Queryable = true;
            SkipInNextEntryMode = false;
            DefaultAnswers = new BiomeDictionary<Answer>();
            PossibleAnswers = new BiomeDictionary<Answer>();
            Triggers = new BiomeDictionary<BiomeTrigger>();
            BonIdentifier = System.Guid.NewGuid().ToString();
        }
        #region Serialization
        /// <summary>
        /// Writes each persisted field under its own key, including the obsolete ones;
        /// IsRootQuestionType and CalculatedParentQuestionType are not written.
        /// </summary>
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = base.GetQueuedObject();
            queuedObject.SetTypeName(GetType());
            queuedObject.AddDictionary<String, String>("Identifiers", Identifiers);
            queuedObject.Add("Required", Required);
            queuedObject.Add("BiomeDataType", BiomeDataType);
            queuedObject.Add("SequenceNumber", SequenceNumber);
            queuedObject.AddDictionary<Answer>("DefaultAnswers", DefaultAnswers);
            queuedObject.AddDictionary<Answer>("PossibleAnswers", PossibleAnswers);
            queuedObject.Add("ListTypeGuid", ListTypeGuid);
            queuedObject.Add("BypassReasonRequired", BypassReasonRequired);
            queuedObject.Add("BypassAllowed", BypassAllowed);
            queuedObject.Add("BypassReasonListGuid", BypassReasonListGuid);
            queuedObject.Add("AnswerDependentNote", AnswerDependentNote);
            queuedObject.Add("CodeViolation", CodeViolation);
            queuedObject.Add("UnitOfMeasureListTypeGuid", UnitOfMeasureListTypeGuid);
            queuedObject.Add("HelpText", HelpText);
            queuedObject.Add("Note", Note);
            queuedObject.Add("Searchable", Searchable);
            queuedObject.AddDictionary<BiomeTrigger>("Triggers", Triggers);
            queuedObject.Add("SkipInNextEntryMode", SkipInNextEntryMode);
            queuedObject.Add("ParentObjectGuid", ParentObjectGuid);
            queuedObject.Add("Queryable", Queryable);
            queuedObject.Add("ServerIndexed", ServerIndexed);
            queuedObject.Add("ReportingName", ReportingName);
            queuedObject.Add("SafeReportingName", SafeReportingName);
            queuedObject.Add("IsQuestionTypeReportable", IsQuestionTypeReportable);
            queuedObject.Add("BonIdentifier", BonIdentifier);
            queuedObject.Add("BonDefaultExpression", BonDefaultExpression);
            return queuedObject;
        }
        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            Identifiers = queuedObject.GetDictionary<String, String>("Identifiers");
            Required = queuedObject.GetBool("Required");
            this.BiomeDataType = queuedObject.GetObject<BiomeDataType>("BiomeDataType");
            SequenceNumber = queuedObject.GetInt("SequenceNumber");
            DefaultAnswers = queuedObject.GetDictionary<Answer>("DefaultAnswers");
            PossibleAnswers = queuedObject.GetDictionary<Answer>("PossibleAnswers");
            ListTypeGuid = queuedObject.GetNullableGuid("ListTypeGuid");
            BypassReasonRequired = queuedObject.GetBool("BypassReasonRequired");
            BypassAllowed = queuedObject.GetBool("BypassAllowed");
            BypassReasonListGuid = queuedObject.GetNullableGuid("BypassReasonListGuid");
            AnswerDependentNote = queuedObject.GetString("AnswerDependentNote");
            CodeViolation = queuedObject.GetString("CodeViolation");
            UnitOfMeasureListTypeGuid = queuedObject.GetNullableGuid("UnitOfMeasureListTypeGuid");
            HelpText = queuedObject.GetString("HelpText");
            Note = queuedObject.GetString("Note");
            Searchable = queuedObject.GetBool("Searchable");
            Triggers = queuedObject.GetDictionary<BiomeTrigger>("Triggers");
            SkipInNextEntryMode = queuedObject.GetBool("SkipInNextEntryMode");
            ParentObjectGuid = queuedObject.GetNullableGuid("ParentObjectGuid");
            // Queryable is read with true as the fallback, the same value the constructor sets,
            // while ServerIndexed falls back to false.
            Queryable = queuedObject.GetBool("Queryable", true);
            ServerIndexed = queuedObject.GetBool("ServerIndexed", false);
            // ReportingName must be loaded before the BonIdentifier fallback below, which reads
            // it.
            ReportingName = queuedObject.GetString("ReportingName");
            SafeReportingName = queuedObject.GetString("SafeReportingName");
            IsQuestionTypeReportable = queuedObject.GetBool("IsQuestionTypeReportable");
            // Chooses BonIdentifier by priority. A stored BonIdentifier wins; otherwise a
            // PermanentIdentifier is used only when it is not a valid Guid string; otherwise a
            // non-empty ReportingName is cleaned by BONHelper. If none applies, the constructor's
            // random Guid string remains. For example, a payload with no BonIdentifier, a
            // PermanentIdentifier holding Guid text and ReportingName "qt_Depth" takes the third
            // branch.
            if (queuedObject.ContainsKey("BonIdentifier"))
            {
                BonIdentifier = queuedObject.GetString("BonIdentifier");
            }
            else if (queuedObject.ContainsKey("PermanentIdentifier") && !GuidHelper.IsValidGuidString(queuedObject.GetString("PermanentIdentifier")))
            {
                BonIdentifier = queuedObject.GetString("PermanentIdentifier");
            }
            else if (!string.IsNullOrEmpty(ReportingName))
            {
                BonIdentifier = BONHelper.GetCleanIdentifierString(ReportingName);
            }
            if (queuedObject.ContainsKey("BonDefaultExpression"))
            {
                // The explicit cast throws InvalidCastException if the stored object is not a
                // BonExpression; a missing key leaves the current value.
                BonDefaultExpression = (BonExpression)queuedObject.GetObject("BonDefaultExpression");
            }

        }
        #endregion

        #region Triggers
        /// <summary>
        /// Private variable to store triggers.
        /// </summary>
        private BiomeDictionary<BiomeTrigger> m_triggers;
        /// <summary>
        /// Created empty on the first read whenever the field is null, so callers always get a
        /// usable dictionary.
        /// </summary>
        public BiomeDictionary<BiomeTrigger> Triggers
        {
            get
            {
                if (m_triggers == null)
                {
                    m_triggers = new BiomeDictionary<BiomeTrigger>();
                }
                return m_triggers;
            }
            set
            {
                m_triggers = value;
            }
        }

        #endregion Triggers

        #region IBiomeObject Members

        /// <summary>
        /// Explicit IBiomeObject implementation that forwards to the inherited Guid property, so
        /// reads and writes through the interface and through the class share one value.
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
