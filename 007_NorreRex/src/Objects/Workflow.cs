using System;
using System.Xml.Serialization;
using NorreRex.Enums;
using NorreRex.Interfaces;
using NorreRex.Objects.Constants;

namespace NorreRex.Objects
{
    /// <summary>
    /// One run of a workflow type on the server: a document whose questions are the steps. It
    /// carries the object that started it (the primer), the step it is at and the state of the
    /// run and of the step, and where it sits in the tree of runs.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://vendor.example/")]
    public class Workflow : AbstractDocument
    {
        public Workflow()
            : base()
        {
        }

        public Workflow(WorkflowType _workflowType)
            : base(_workflowType)
        {
        }

        public IQueueSerializable WorkflowPrimerObject { get; set; }
        public string Description { get; set; }
        public WorkflowProcess Process { get; set; }
        public string CurrentStepName { get; set; }
        public Status CurrentQuestionStatus { get; set; }
        public DateTime StatusSetDate { get; set; }
        public DateTime StatusExpirationDateTime { get; set; }
        public DateTime StepStatusSetDate { get; set; }
        public DateTime StepStatusExpirationDateTime { get; set; }
        public int ErrorRetries { get; set; }
        public string ExternalIdentifier { get; set; }
        public Guid? OrderIdentifier { get; set; }
        public string HierarchicalOrderIdentifier { get; set; }
        public int ChildCount { get; set; }
        public Guid SessionGuid { get; set; }

        /// <summary>
        /// Not queued: tells the store whether to write the serialized workflow again.
        /// </summary>
        [XmlIgnore]
        public bool UpdateBytes { get; set; }

        /// <summary>
        /// Not queued: set when the status changed during this pass.
        /// </summary>
        [XmlIgnore]
        public bool UpdatedStatus { get; set; }

        /// <summary>
        /// "TypeName: step (Status)" for the stored description.
        /// </summary>
        public string GenerateDescription()
        {
            return string.Format("{0}: {1} ({2})", TypeName, CurrentStepName, Status);
        }

        /// <summary>
        /// A log entry prefixed with the workflow it is about, stamped with its client; callers
        /// may fill in more values before writing it.
        /// </summary>
        public NorreRex.Helpers.TraceFileHelper.SystemLog GetLog(string _format, params object[] _args)
        {
            string message = _args == null || _args.Length == 0 ? _format : string.Format(_format, _args);
            return new NorreRex.Helpers.TraceFileHelper.SystemLog
            {
                Message = string.Format("Workflow {0} ({1}) step {2} [{3}]: {4}", Guid, TypeName, CurrentStepName, HierarchicalOrderIdentifier, message),
                ClientGuid = RootPartyGuid
            };
        }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = base.GetQueuedObject();
            queuedObject.SetTypeName(GetType());
            queuedObject.Add("WorkflowPrimerObject", WorkflowPrimerObject);
            queuedObject.Add("Description", Description);
            queuedObject.Add("Process", Process);
            queuedObject.Add("CurrentStepName", CurrentStepName);
            queuedObject.Add("CurrentQuestionStatus", CurrentQuestionStatus);
            queuedObject.Add("StatusSetDate", StatusSetDate);
            queuedObject.Add("StatusExpirationDateTime", StatusExpirationDateTime);
            queuedObject.Add("StepStatusSetDate", StepStatusSetDate);
            queuedObject.Add("StepStatusExpirationDateTime", StepStatusExpirationDateTime);
            queuedObject.Add("ErrorRetries", ErrorRetries);
            queuedObject.Add("ExternalIdentifier", ExternalIdentifier);
            queuedObject.Add("OrderIdentifier", OrderIdentifier);
            queuedObject.Add("HierarchicalOrderIdentifier", HierarchicalOrderIdentifier);
            queuedObject.Add("ChildCount", ChildCount);
            queuedObject.Add("SessionGuid", SessionGuid);
            return queuedObject;
        }

        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            WorkflowPrimerObject = _queuedObject.GetObject<IQueueSerializable>("WorkflowPrimerObject");
            Description = _queuedObject.GetString("Description");
            Process = _queuedObject.GetEnum<WorkflowProcess>("Process");
            CurrentStepName = _queuedObject.GetString("CurrentStepName");
            CurrentQuestionStatus = _queuedObject.GetEnum<Status>("CurrentQuestionStatus");
            StatusSetDate = _queuedObject.GetDate("StatusSetDate");
            StatusExpirationDateTime = _queuedObject.GetDate("StatusExpirationDateTime");
            StepStatusSetDate = _queuedObject.GetDate("StepStatusSetDate");
            StepStatusExpirationDateTime = _queuedObject.GetDate("StepStatusExpirationDateTime");
            ErrorRetries = _queuedObject.GetInt("ErrorRetries");
            ExternalIdentifier = _queuedObject.GetString("ExternalIdentifier");
            OrderIdentifier = _queuedObject.GetNullableGuid("OrderIdentifier");
            HierarchicalOrderIdentifier = _queuedObject.GetString("HierarchicalOrderIdentifier");
            ChildCount = _queuedObject.GetInt("ChildCount");
            SessionGuid = _queuedObject.GetGuid("SessionGuid");
        }
    }
}
