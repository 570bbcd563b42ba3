using System;
using System.Xml.Serialization;
using NorreRex.Interfaces;
using NorreRex.Helpers;
namespace NorreRex.Objects
{
    /// <summary>
    /// Collects QuestionType objects into named groups, within a container. Can be used in either Forms or Questionnaires. This provides the simplest method for grouping questions in a questionnaire and has merit in simple questionnaires.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://schemas.example/")]
    public class QuestionTypeGroup : AbstractNamedObject, IQuestionTypeContainer, IBiomeObject, IHasParent, ISequenceObject
    {
        BiomeDictionary<QuestionTypeGroup> m_questionTypeGroups;
        BiomeDictionary<QuestionType> mQuestions;
        public QuestionTypeGroup()
        {
            // The QuestionTypes getter would also create this lazily. Creating it here makes it
            // exist from construction.
            QuestionTypes = new BiomeDictionary<QuestionType>();
        }
        /// <summary>
        /// Returns a dictionary containing all of the question types in the group as well as any nested groups.
        /// </summary>
        /// <value>All question types.</value>
        public BiomeDictionary<QuestionType> AllQuestionTypes
        {
            get
            {
                return QuestionHelper.GetAllQuestionTypes(this, null);
            }
        }
        /// <summary>
        /// Used to track the order in which questions are rendered within a questionnaire, form, group, or on a canvas.
        /// </summary>
        /// <value>The sequence number.</value>
        public int SequenceNumber { get; set; }
        /// <summary>
        /// QuestionTypeGroups (groups of groups).
        /// </summary>
        /// <value>The question type groups.</value>
        public BiomeDictionary<QuestionTypeGroup> QuestionTypeGroups
        {
            get
            {
                // Created on first read, so this getter never returns null, even after null was
                // assigned.
                if (null == m_questionTypeGroups)
                {
                    m_questionTypeGroups = new BiomeDictionary<QuestionTypeGroup>();
                }
                return m_questionTypeGroups;
            }
            set { m_questionTypeGroups = value; }
        }
        /// <summary>
        /// Gets or sets the question types.
        /// </summary>
        /// <value>The question types.</value>
        public BiomeDictionary<QuestionType> QuestionTypes
        {
            get
            {
                if (null == mQuestions)
                {
                    mQuestions = new BiomeDictionary<QuestionType>();
                }
                return mQuestions;
            }
            set
            {
                mQuestions = value;
            }
        }
        public Guid? ParentObjectGuid { get; set; }
        public override QueuedObject GetQueuedObject()
        {
            var ret = base.GetQueuedObject();
            // Uses the runtime type rather than this class, so a subclass is recorded under its
            // own type name.
            ret.SetTypeName(GetType());
            ret.Add("SequenceNumber", SequenceNumber);
            ret.AddDictionary<QuestionType>("QuestionTypes", QuestionTypes);
            ret.Add("ParentObjectGuid", ParentObjectGuid);
            return ret;
        }
        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            // The base class loads the inherited named-object fields before this class adds its
            // own.
            base.LoadFromQueuedObject(queuedObject);
            // The sequence number, questions and parent link are read back under the same keys
            // GetQueuedObject writes, so a key renamed on one side must also be renamed on the
            // other.
            SequenceNumber = queuedObject.GetInt("SequenceNumber");
            // Replaces the whole question dictionary instead of merging into it. If this is null,
            // the getter supplies an empty one.
            QuestionTypes = queuedObject.GetDictionary<QuestionType>("QuestionTypes");
            // A null parent GUID is kept as null, meaning the group has no parent.
            ParentObjectGuid = queuedObject.GetNullableGuid("ParentObjectGuid");
        }
        /// <summary>
        /// Explicit interface member that reads and writes the inherited Guid.
        /// </summary>
        Guid IBiomeObject.Guid
        {
            get { return Guid; }
            set { Guid = value; }
        }
    }
}
