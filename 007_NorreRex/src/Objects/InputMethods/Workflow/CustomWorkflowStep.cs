/*
 * Declares the Custom workflow step, which holds two strings, Assembly and Class, and carries them
 * through copies and the queued form alongside the base timeout. Nothing here interprets the two
 * strings; they are stored and copied as given.
 */
using System;
using System.Text;
using NorreRex.Enums;

namespace NorreRex.Objects.InputMethods.Workflow
{
    [Serializable]
    public class CustomWorkflowStep : AbstractWorkflowStep
    {
        public CustomWorkflowStep()
        { }

        public CustomWorkflowStep(CustomWorkflowStep source) : base()
        {
            // The copy gets Guid.Empty rather than the source's Guid, and only the timeout is
            // taken from the base fields.
            this.Guid = System.Guid.Empty;
            this.TimeoutDuration = source.TimeoutDuration;
            this.Assembly = source.Assembly;
            this.Class = source.Class;
        }
        public override WorkflowProcess WorkflowProcess => WorkflowProcess.Custom;

        public string Assembly { get; set; }
        public string Class { get; set; }

        public override BiomeType DataType { get { return new BiomeType(typeof(Int32)); } }
        public override string ShortAnswerType => "CustomWF";

        public override AbstractInputMethod Copy()
        {
            return new CustomWorkflowStep(this);
        }

        public override QueuedObject GetQueuedObject()
        {
            var queuedObject = base.GetQueuedObject();
            queuedObject.SetTypeName(this.GetType());
            queuedObject.Add("Assembly", this.Assembly);
            queuedObject.Add("Class", this.Class);
            return queuedObject;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            // Read with no ContainsKey check, in the same order they were added.
            this.Assembly = queuedObject.GetString("Assembly");
            this.Class = queuedObject.GetString("Class");
        }
    }
}
