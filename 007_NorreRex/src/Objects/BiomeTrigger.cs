using System;
using System.Collections;
using System.Collections.Generic;
using NorreRex.Interfaces;
using NorreRex.Interfaces.Actions;
using NorreRex.Handlers;
using NorreRex.Enums;
using System.Xml.Serialization;

namespace NorreRex.Objects
{
    /// <summary>
    /// Fires if a document is in a specific state - i.e. it has been completed and saved on device
    /// When a trigger fires, they execute their actions
    /// </summary>
    [Serializable]
    public class BiomeTrigger : AbstractNamedObject, ISequenceObject, IHasParent
    {
        #region Constructor
        public BiomeTrigger(): base()
        {
            // BonConditions starts as null, so a new trigger uses simple conditions.
            this.Conditions = new ConditionCollection();
        }
        #endregion


        #region Properties

        /// <summary>
        /// a condition collection or bon conditions.
        /// </summary>
        public ConditionCollection Conditions { get; set; }
        /// <summary>
        /// Setting this to any non-null value switches the trigger to Bon conditions and ignores
        /// Conditions.
        /// </summary>
        public BonConditionCollection BonConditions { get; set; }
        //If BonCondition has been set the simple condition comaprer will not be used


        /// <summary>
        /// a collection of actions to take if the trigger fires
        /// </summary>
        private List<IAction> m_actions = null;
        public List<IAction> Actions
        {
            get
            {
                // Created on first access, so Actions never returns null even after null is
                // assigned.
                if (m_actions == null)
                {
                    m_actions = new List<IAction>();
                }
                return m_actions;
            }
            set
            {
                m_actions = value;
            }
        }

        /// <summary>
        /// Two types of conditions, Simple Conditions and Bon Conditions.  Simple Conditions are quicker
        /// so favor them.  But they are not expressible enough to tell all conditions.  Bon Conditions
        /// are slower, but allow conditions like "All Questions must have a value" and "Customer exists"
        /// </summary>
        public Boolean IsSimpleCondition
        {
            get
            {
                return this.BonConditions == null;
            }
        }
        #endregion

        #region Business methods.

        /// <summary>
        /// Evaluates all conditions to see if they are all true.  If they are all true, then
        /// the trigger fires.  If they aren't then nothing happens.  Its basically an And condition
        /// if it was a comparer condition
        /// </summary>
        /// <returns>True if we should execute the Actions.  False if we should exit</returns>
        public Boolean AreConditionsSatisfied(
            IList _values, IDocument _document, IDocumentType _docType, BONHandler _bonHandler)
        {
            Boolean conditionsDone = false;
            if (IsSimpleCondition)
            {
                // If there are no question values we are probably triggering directly off of some
                // document state.  Not a good practice, but we want to support it, so send null
                if (_values.Count == 0)
                {
                    // An empty value list is passed on as null to mark a check on document state
                    // alone.
                    conditionsDone = this.Conditions.IsConditionSatisfied((IList)null, _document);
                }
                else
                {
                    conditionsDone = this.Conditions.IsConditionSatisfied(_values, _document);
                }
            }
            else if (this.BonConditions != null)
            {
                // The keys "Primer" and "DocType" are the names the Bon conditions use to find the
                // document and its type.
                Dictionary<string, IBiomeObject> dict = new Dictionary<string, IBiomeObject>()
                {
                    {"Primer", _document},
                    {"DocType", _docType}
                };
                //And Now to trigger the processing
                conditionsDone = this.BonConditions.IsConditionSatisfied(_bonHandler, dict);
            }
            // Stays false when neither branch runs.
            return conditionsDone;
        }

        #endregion Business methods

        #region IUtilitySerializable Members

        /// <summary>
        /// Returns the current object's values as a dictionary of name/value pairs
        /// </summary>
        /// <returns>the object in the form of name/value pairs</returns>
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = base.GetQueuedObject();
            queuedObject.SetTypeName(this.GetType());

            // A null BonConditions is written as it is, so after loading the trigger is still a
            // simple one.
            queuedObject.Add("Conditions", Conditions);
            queuedObject.Add("BonConditions", BonConditions);
            queuedObject.AddList<IAction>("Actions", Actions);
            queuedObject.Add("SequenceNumber", this.SequenceNumber);
            queuedObject.Add("ParentObjectGuid", this.ParentObjectGuid);
            return queuedObject;
        }

        /// <summary>
        /// Takes the given dictionary of name/value pairs and sets all the objects properties
        /// </summary>
        /// <param name="_queuedObject"></param>
        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);

            this.Conditions = _queuedObject.GetObject<ConditionCollection>("Conditions");
            this.BonConditions = _queuedObject.GetObject<BonConditionCollection>("BonConditions");
            this.Actions = _queuedObject.GetList<IAction>("Actions");
            this.SequenceNumber = _queuedObject.GetInt("SequenceNumber");
            this.ParentObjectGuid = _queuedObject.GetNullableGuid("ParentObjectGuid");
        }
        #endregion

        #region ISequenceObject Members

        public int SequenceNumber { get; set; }

        #endregion


        #region IHasParent Members

        public Guid? ParentObjectGuid { get; set; }


        #endregion

        #region Methods

        public string ToConditionString(BiomeDictionary<QuestionType> _allQuestionTypes)
        {
            if (this.IsSimpleCondition)
            {
                return Conditions.ToConditionString(_allQuestionTypes);
            }
            else
            {
                // Reached only when BonConditions is non-null.
                return BonConditions.ToConditionString();
            }
        }

        #endregion



    }
}
