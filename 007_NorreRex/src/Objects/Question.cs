/*
 * Represents one answered question inside a document: its answers, nested child questions,
 * positions, entry time and links to its question type and parent. ChildQuestions is kept non-null
 * and is given QuestionTypeGuid as its alternative index on every access. GetQueuedObject and
 * LoadFromQueuedObject carry all fields through a QueuedObject.
 */
using System;
using NorreRex.Interfaces;
using System.Reflection;
using NorreRex.Enums;
using NorreRex.Handlers;
using NorreRex.Helpers;

namespace NorreRex.Objects
{
    [Serializable]
    public class Question : AbstractAttachableObject, IBonIdentified
    {
        /// <summary>
        /// Backing field for ChildQuestions. The setter or a load can replace it, which is why the
        /// getter re-checks it on every read.
        /// </summary>
        private BiomeDictionary<Question> m_ChildQuestions;
        /// <summary>
        /// Only this constructor sets EnteredDateTime to NamedDateValues.MinDate; the Guid-based
        /// constructors leave it at default(DateTime).
        /// </summary>
        public Question()
        {
            ChildQuestions = new BiomeDictionary<Question>();
            EnteredDateTime = NamedDateValues.MinDate;
            Answers = new BiomeDictionary<Answer>();
            Guid = Guid.NewGuid();
        }

        /// <summary>
        /// Creates a question for the given type with a fresh Guid and empty answer and child
        /// collections.
        /// </summary>
        public Question(Guid _questionTypeGuid)
        {
            Answers = new BiomeDictionary<Answer>();
            Guid = Guid.NewGuid();
            QuestionTypeGuid = _questionTypeGuid;
            ChildQuestions = new BiomeDictionary<Question>();
        }

        public Question(QuestionType _questionType)
            : this(_questionType.Guid)
        {
        }

        // This one is used to crete questions for sift defaults.
        public Question(Guid _questionTypeGuid, Answer _answer)
            : this(_questionTypeGuid)
        {
            Answers.Add(_answer);
        }

        /// <summary>
        /// Replaces the empty dictionary created by the chained constructor with the supplied one.
        /// </summary>
        public Question(Guid _questionTypeGuid, BiomeDictionary<Answer> _answers)
            : this(_questionTypeGuid)
        {
            Answers = _answers;
        }

        /// <summary>
        /// This should only be used for what is replied rules, to decide if a question should
        /// Be replied.
        /// </summary>
        /// <param name="_q1">The first question to compare.</param>
        /// <param name="_q2">The second question to compare.</param>
        /// <returns>True if the answers are equal.</returns>
        public static bool AnswerValuesEqual(Question _q1, Question _q2)
        {
            // Comparison is delegated entirely to QuestionHelper.QuestionAnswerValuesEqual; the
            // instance overload passes this as the first question.
            return QuestionHelper.QuestionAnswerValuesEqual(_q1, _q2);
        }
        public bool AnswerValuesEqual(Question _question)
        {
            return AnswerValuesEqual(this, _question);
        }
        public Guid? ParentQuestionGuid { get; set; }
        public Guid ParentDocumentGuid { get; set; }
        public DateTime EnteredDateTime { get; set; }
        public Position LastModifiedPosition { get; set; }
        public Position CreatedPosition { get; set; }
        public Guid QuestionTypeGuid { get; set; }
        public String QuestionNumber { get; set; }
        public Guid VersionGuid { get; set; }
        /// <summary>
        /// Generally N/A but may disambiguate other, Coded, Driven, baed upon an adjacent enm
        /// </summary>
        public AnswerSource AnswerSource { get; set; }
        public BiomeDictionary<Answer> Answers { get; set; }
        public BiomeDictionary<Question> ChildQuestions
        {
            get
            {
                if (m_ChildQuestions == null)
                {
                    m_ChildQuestions = new BiomeDictionary<Question>();
                }
                // The index is set whenever it is missing, including after a setter or a load
                // replaced the dictionary, so the dictionary always carries QuestionTypeGuid as
                // its alternative Guid index property.
                if (m_ChildQuestions.AlternativeGuidIndexProperty == null)
                {
                    PropertyInfo alternativeGuidIndexProperty = typeof(Question).GetProperty("QuestionTypeGuid");
                    m_ChildQuestions.AlternativeGuidIndexProperty = alternativeGuidIndexProperty;
                }
                return m_ChildQuestions;
            }
            set
            {
                m_ChildQuestions = value;
            }
        }
        public String BonIdentifier { get; set; }
        #region Serialization
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = base.GetQueuedObject();
            queuedObject.SetTypeName(GetType());

            queuedObject.Add("ParentQuestionGuid", ParentQuestionGuid);
            queuedObject.Add("ParentDocumentGuid", ParentDocumentGuid);

            queuedObject.Add("EnteredDateTime", EnteredDateTime);
            queuedObject.Add("QuestionTypeGuid", QuestionTypeGuid);
            queuedObject.Add("QuestionNumber", QuestionNumber);
            queuedObject.Add("VersionGuid", VersionGuid);
            queuedObject.Add("AnswerSource", AnswerSource);
            // LastModifiedPosition is stored under the key "Position", and LoadFromQueuedObject
            // reads that same key, so both must change together.
            queuedObject.Add("Position", LastModifiedPosition);
            queuedObject.Add("CreatedPosition", CreatedPosition);
            queuedObject.AddDictionary<Answer>("Answers", Answers);
            queuedObject.AddDictionary<Question>("ChildQuestions", ChildQuestions);
            queuedObject.Add("BonIdentifier",BonIdentifier);

            return queuedObject;
        }
        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            // Every key except BonIdentifier is read without a presence check; when BonIdentifier
            // is missing, the property keeps its current value.
            ParentQuestionGuid = _queuedObject.GetNullableGuid("ParentQuestionGuid");
            ParentDocumentGuid = _queuedObject.GetGuid("ParentDocumentGuid");
            EnteredDateTime = _queuedObject.GetDate("EnteredDateTime");
            QuestionTypeGuid = _queuedObject.GetGuid("QuestionTypeGuid");
            QuestionNumber = _queuedObject.GetString("QuestionNumber");
            VersionGuid = _queuedObject.GetGuid("VersionGuid");
            AnswerSource = _queuedObject.GetEnum<AnswerSource>("AnswerSource");
            LastModifiedPosition = _queuedObject.GetObject<Position>("Position");
            CreatedPosition = _queuedObject.GetObject<Position>("CreatedPosition");
            Answers = _queuedObject.GetDictionary<Answer>("Answers");
            // The getter re-applies the QuestionTypeGuid index to the loaded dictionary on its
            // next access.
            ChildQuestions = _queuedObject.GetDictionary<Question>("ChildQuestions");
            if (_queuedObject.ContainsKey("BonIdentifier"))
            {
                BonIdentifier = _queuedObject.GetString("BonIdentifier");
            }

        }

        #endregion

    }



}
