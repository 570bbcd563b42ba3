/*
 * Workflow step for the ReportRender process with no settings beyond the base step's; it reports
 * an int data type and the short answer type "ReportRenderWF".
 */
using System;

namespace NorreRex.Objects.InputMethods.Workflow
{
    [Serializable]
    public class ReportRenderWorkflowStep : AbstractWorkflowStep
    {
        #region Constructor
        public ReportRenderWorkflowStep()
        {
        }

        /// <summary>
        /// Copying leaves the Guid as Empty instead of reusing the source's, and carries over
        /// TimeoutDuration alone.
        /// </summary>
        public ReportRenderWorkflowStep(ReportRenderWorkflowStep source)
        {
            Guid = Guid.Empty;
            TimeoutDuration = source.TimeoutDuration;
        }
        #endregion // Constructor

        #region Properties
        public override Enums.WorkflowProcess WorkflowProcess => Enums.WorkflowProcess.ReportRender;

        public override BiomeType DataType => new BiomeType(typeof(int));

        public override string ShortAnswerType => "ReportRenderWF";
        #endregion // Properties

        #region Interface Implementations
        public override AbstractInputMethod Copy()
        {
            return new ReportRenderWorkflowStep(this);
        }

        /// <summary>
        /// Adds only the runtime type name to the base queued object, which is why
        /// LoadFromQueuedObject has nothing of its own to read.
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
