/*
 * Declares the workflow step for the BlobPersist process. It adds no settings of its own, so only
 * the timeout is copied and the queued form gains just the type name.
 */
using System;
using NorreRex.Enums;

namespace NorreRex.Objects.InputMethods.Workflow
{
    [Serializable]
    public class BlobPersistanceWorkflowStep : AbstractWorkflowStep
    {
        public BlobPersistanceWorkflowStep()
        { }

        public BlobPersistanceWorkflowStep(BlobPersistanceWorkflowStep source) : base()
        {
            // The copy starts from the parameterless base constructor and gets Guid.Empty rather
            // than the source's Guid.
            this.Guid = System.Guid.Empty;
            this.TimeoutDuration = source.TimeoutDuration;
        }

        public override WorkflowProcess WorkflowProcess => WorkflowProcess.BlobPersist;
        /// <summary>
        /// Each read of this property builds a new BiomeType describing Int32.
        /// </summary>
        public override BiomeType DataType { get { return new BiomeType(typeof(Int32)); } }
        public override string ShortAnswerType => "PersistBlobWF";

        public override AbstractInputMethod Copy()
        {
            return new BlobPersistanceWorkflowStep(this);
        }

        public override QueuedObject GetQueuedObject()
        {
            var queuedObject = base.GetQueuedObject();
            queuedObject.SetTypeName(this.GetType());
            return queuedObject;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
        }
    }
}
