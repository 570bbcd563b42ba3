using System;
using System.Xml.Serialization;
using NorreRex.Controllers;
using NorreRex.Helpers;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// Provides the skeleton for an action executed on questions.
    /// </summary>
    [Serializable]
    public class QuestionAction : AbstractAction, IQuestionTypeContainer
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public QuestionAction()
            : base()
        {
            // Both collections start empty rather than null.
            SupportsDoAction = false;
            QuestionTypes = new BiomeDictionary<QuestionType>();
            QuestionTypeGroups = new BiomeDictionary<QuestionTypeGroup>();
        }

        /// <summary>
        /// Question type groups related to the action.
        /// </summary>
        public BiomeDictionary<QuestionTypeGroup> QuestionTypeGroups { get; set; }

        /// <summary>
        /// All question types (not in a question type group.) related to the action.
        /// </summary>
        public BiomeDictionary<QuestionType> QuestionTypes { get; set; }

        /// <summary>
        /// All question types including those in a question type group) related to the action.
        /// </summary>
        public BiomeDictionary<QuestionType> AllQuestionTypes
        {
            get
            {
                // Only QuestionTypes is passed and the groups argument is null, so types that sit
                // only in QuestionTypeGroups are left out.
                return QuestionHelper.GetAllQuestionTypes(this.QuestionTypes, null);                
            }
        }

        /// <summary>
        /// Returns a QueuedObject representation of this instance.
        /// </summary>
        /// <returns></returns>
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            qo.SetTypeName(this.GetType());
            // QuestionTypeGroups is not queued, so after a reload it keeps the empty dictionary
            // made by the constructor.
            qo.AddDictionary<QuestionType>("QuestionTypes", QuestionTypes);
            return qo;
        }

        /// <summary>
        /// Populates this instance with data contained in a QueuedObject
        /// </summary>
        /// <param name="_queuedObject"></param>
        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            this.QuestionTypes = _queuedObject.GetDictionary<QuestionType>("QuestionTypes");
        }
    }
}
