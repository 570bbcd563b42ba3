/*
 * Declares the BuildIncrementalCache workflow step, which has no settings beyond those of
 * AbstractWorkflowStep. Copying keeps only the timeout, and queueing adds only the type name.
 */
using System;
using NorreRex.Enums;

namespace NorreRex.Objects.InputMethods.Workflow
{
    [Serializable]
    public class IncrementalCacheWorkflowStep : AbstractWorkflowStep
    {
        public IncrementalCacheWorkflowStep()
        { }

        public IncrementalCacheWorkflowStep(IncrementalCacheWorkflowStep source) : base()
        {
            // The copy gets Guid.Empty rather than the source's Guid.
            this.Guid = System.Guid.Empty;
            this.TimeoutDuration = source.TimeoutDuration;
        }

        public override WorkflowProcess WorkflowProcess => WorkflowProcess.BuildIncrementalCache;
        /// <summary>
        /// Reports Int32 as its data type, as do the other workflow steps shown.
        /// </summary>
        public override BiomeType DataType { get { return new BiomeType(typeof(Int32)); } }
        public override string ShortAnswerType => "IncrementalWF";

        public override AbstractInputMethod Copy()
        {
            return new IncrementalCacheWorkflowStep(this);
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
