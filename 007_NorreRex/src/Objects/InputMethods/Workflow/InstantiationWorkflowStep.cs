/*
 * Declares the Instantiate workflow step, whose one setting is an InstantiationMap. The map is
 * created in the parameterless constructor, passed on by the copy constructor, and written to and
 * read from the queued form after the base fields.
 */
using System;
using NorreRex.Enums;

namespace NorreRex.Objects.InputMethods.Workflow
{
    [Serializable]
    public class InstantiationWorkflowStep : AbstractWorkflowStep
    {
        public InstantiationWorkflowStep()
        {
            // Created up front so that a new step has a map before any is loaded.
            InstantiationMap = new InstantiationMap();
        }

        public InstantiationWorkflowStep(InstantiationWorkflowStep source) : base()
        {
            // The copy gets Guid.Empty rather than the source's Guid.
            this.Guid = System.Guid.Empty;
            this.TimeoutDuration = source.TimeoutDuration;
            this.InstantiationMap = source.InstantiationMap;
        }
        public override WorkflowProcess WorkflowProcess => WorkflowProcess.Instantiate;
        public InstantiationMap InstantiationMap { get; set; }
        public override BiomeType DataType { get { return new BiomeType(typeof(Int32)); } }
        public override string ShortAnswerType => "InstanWF";

        public override AbstractInputMethod Copy()
        {
            return new InstantiationWorkflowStep(this);
        }

        public override QueuedObject GetQueuedObject()
        {
            var queuedObject = base.GetQueuedObject();
            queuedObject.SetTypeName(this.GetType());
            queuedObject.Add("InstantiationMap", this.InstantiationMap);
            return queuedObject;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            // Replaces the constructor's map with the one read from the queued form.
            this.InstantiationMap = queuedObject.GetObject<InstantiationMap>("InstantiationMap");
        }
    }
}
