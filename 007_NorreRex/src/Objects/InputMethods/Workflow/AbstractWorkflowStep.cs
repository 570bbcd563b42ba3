/*
 * Forms the base of workflow steps, which reuse the input-method machinery. Each subclass names
 * its WorkflowProcess, and the answer subtype is derived from that value. The timeout, the
 * reference step Guids and the suspend flag are written to the queued form after the base data.
 * LoadFromQueuedObject reads them back in the same order.
 */
using System;
using System.Collections.Generic;
using NorreRex.Enums;

namespace NorreRex.Objects.InputMethods.Workflow
{
    [Serializable]
    public abstract class AbstractWorkflowStep : AbstractInputMethod
    {
        public int TimeoutDuration { get; set; }
        public List<Guid> ReferenceSteps { get; set; }
        public bool Suspend { get; set; }

        public abstract WorkflowProcess WorkflowProcess {get;}
        public override bool DesignerSupportRoamingDefault => false;

        public AbstractWorkflowStep()
        {
        }

        public AbstractWorkflowStep(AbstractWorkflowStep _source)
        {
            this.TimeoutDuration = _source.TimeoutDuration;
        }
        #region AbstractInputMethod implementation
        /// <summary>
        /// The AnswerType
        /// </summary>
        public override string AnswerType { get { return "Workflow"; } }

        /// <summary>
        /// The AnswerSubType
        /// </summary>
        public override string AnswerSubType
        {
            // Enum.GetName returns the member's name, so WorkflowProcess.Email gives "Email"; a
            // value with no named member gives null.
            get { return Enum.GetName(typeof(WorkflowProcess), this.WorkflowProcess); }
        }
        #endregion

        public override QueuedObject GetQueuedObject()
        {
            var queuedObject = base.GetQueuedObject();
            queuedObject.Add("TimeoutDuration", this.TimeoutDuration);
            // AddList pairs with the GetList<Guid> call used on load.
            queuedObject.AddList("ReferenceSteps", this.ReferenceSteps);
            queuedObject.Add("Suspend", this.Suspend);

            return queuedObject;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            this.TimeoutDuration = queuedObject.GetInt("TimeoutDuration");
            this.ReferenceSteps = queuedObject.GetList<Guid>("ReferenceSteps");

            // Suspend is optional on load; when the key is absent, it keeps its current value,
            // which is false on a fresh object.
            if (queuedObject.ContainsKey("Suspend"))
            {
                this.Suspend = queuedObject.GetBool("Suspend");
            }
        }
    }
}
