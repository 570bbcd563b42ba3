/*
 * Workflow step for the Persist process that adds no settings beyond the base step's; it reports
 * an int data type and the short answer type "PersistWF".
 */
using System;

namespace NorreRex.Objects.InputMethods.Workflow
{
    [Serializable]
    public class PersistanceWorkflowStep : AbstractWorkflowStep
    {
        #region Constructor
        public PersistanceWorkflowStep()
        {
        }

        /// <summary>
        /// Copy constructor: the Guid is reset to Empty rather than taken from the source, and only
        /// TimeoutDuration is copied.
        /// </summary>
        public PersistanceWorkflowStep(PersistanceWorkflowStep source)
        {
            Guid = Guid.Empty;
            TimeoutDuration = source.TimeoutDuration;
        }
        #endregion // Constructor

        #region Properties
        public override Enums.WorkflowProcess WorkflowProcess => Enums.WorkflowProcess.Persist;

        public override BiomeType DataType => new BiomeType(typeof(int));

        public override string ShortAnswerType => "PersistWF";
        #endregion // Properties

        #region Interface Implementations
        public override AbstractInputMethod Copy()
        {
            return new PersistanceWorkflowStep(this);
        }

        /// <summary>
        /// Stamps the runtime type name onto the base queued object; no fields of its own are
        /// added, so loading only defers to the base.
        /// </summary>
        public override QueuedObject GetQueuedObject()
        {
            var qo = base.GetQueuedObject();
            qo.SetTypeName(GetType());
            return qo;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
        }
        #endregion
    }
}
