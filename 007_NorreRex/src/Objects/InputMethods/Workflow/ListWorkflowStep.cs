/*
 * Declares the List workflow step, which names a destination document type Guid, a list of
 * destination question type Guids, a DestinationType and an InstantiationMap. These values travel
 * through the copy constructor and the queued form. Unlike the other steps shown, loading reads
 * this class's keys before calling the base loader. DestType is optional on load, while the other
 * keys are read unconditionally.
 */
using System;
using System.Collections.Generic;
using NorreRex.Enums;

namespace NorreRex.Objects.InputMethods.Workflow
{
    [Serializable]
    public class ListWorkflowStep : AbstractWorkflowStep
    {
        #region Public Members

        public List<Guid> DestinationQuestionTypeGuids { get; set; }
        public Guid DestinationDocTypeGuid { get; set; }
        public DestinationType DestType { get; set; }
        public InstantiationMap InstantiationMap { get; set; }

        #endregion

        #region ctor
        public ListWorkflowStep()
        {
            // Created so that a new step has a map before one is loaded.
            InstantiationMap = new InstantiationMap();
        }

        public ListWorkflowStep(ListWorkflowStep source)
            : base()
        {
            // The copy starts from the parameterless base constructor and gets Guid.Empty instead
            // of the source's Guid.
            this.Guid = System.Guid.Empty;

            this.TimeoutDuration = source.TimeoutDuration;
            this.DestinationDocTypeGuid = source.DestinationDocTypeGuid;
            this.DestinationQuestionTypeGuids = source.DestinationQuestionTypeGuids;
            this.DestType = source.DestType;
            this.InstantiationMap = source.InstantiationMap;
        }
        #endregion

        public override WorkflowProcess WorkflowProcess => WorkflowProcess.List;
        public override BiomeType DataType { get { return new BiomeType(typeof(Int32)); } }
        public override string ShortAnswerType => "ListWF";

        public override AbstractInputMethod Copy()
        {
            return new ListWorkflowStep(this);
        }

        public override QueuedObject GetQueuedObject()
        {
            var queuedObject = base.GetQueuedObject();
            queuedObject.SetTypeName(this.GetType());
            // AddList for the Guid list pairs with GetList<Guid> on load.
            queuedObject.AddList("DestinationQuestionTypeGuids", this.DestinationQuestionTypeGuids);
            queuedObject.Add("DestinationDocTypeGuid", this.DestinationDocTypeGuid);
            queuedObject.Add("DestType", this.DestType);
            queuedObject.Add("InstantiationMap", this.InstantiationMap);
            return queuedObject;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            // These reads come before the base call, so the base fields are filled last. The keys
            // read here are separate from those AbstractWorkflowStep reads.
            this.DestinationQuestionTypeGuids = queuedObject.GetList<Guid>("DestinationQuestionTypeGuids");
            this.DestinationDocTypeGuid = queuedObject.GetGuid("DestinationDocTypeGuid");
            // Older data may lack DestType; it then keeps its prior value, which is the enum's
            // zero value on a fresh step.
            if (queuedObject.ContainsKey("DestType"))
                this.DestType = queuedObject.GetEnum<DestinationType>("DestType");
            this.InstantiationMap = queuedObject.GetObject<InstantiationMap>("InstantiationMap");

            // The base loader runs last here, after this class's own keys.
            base.LoadFromQueuedObject(queuedObject);
        }
    }
}
