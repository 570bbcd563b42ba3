/*
 * Declares the BuildCache workflow step, which adds an integer CacheType and a FullCache flag.
 * Both are carried by the copy constructor and are written to and read from the queued form after
 * the AbstractWorkflowStep fields.
 */
using System;
using NorreRex.Enums;

namespace NorreRex.Objects.InputMethods.Workflow
{
    [Serializable]
    public class CacheBuildWorkflowStep : AbstractWorkflowStep
    {
        public CacheBuildWorkflowStep()
        {
        }

        public CacheBuildWorkflowStep(CacheBuildWorkflowStep source)
        {
            // No base initializer is written, so the parameterless base constructor runs; the copy
            // then gets Guid.Empty instead of the source's Guid.
            this.Guid = System.Guid.Empty;
            this.TimeoutDuration = source.TimeoutDuration;
            this.CacheType = source.CacheType;
            this.FullCache = source.FullCache;
        }

        public override WorkflowProcess WorkflowProcess => WorkflowProcess.BuildCache;
        public int CacheType { get; set; }
        public bool FullCache { get; set; }

        public override BiomeType DataType { get { return new BiomeType(typeof(Int32)); } }
        public override string ShortAnswerType => "CacheBuildWF";

        public override AbstractInputMethod Copy()
        {
            return new CacheBuildWorkflowStep(this);
        }

        public override QueuedObject GetQueuedObject()
        {
            var queuedObject = base.GetQueuedObject();
            queuedObject.SetTypeName(this.GetType());
            // Written after the base fields; the load below reads them in the same order.
            queuedObject.Add("CacheType", this.CacheType);
            queuedObject.Add("FullCache", this.FullCache);
            return queuedObject;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            // Unlike Suspend in the base, these two keys are read without a ContainsKey check.
            this.CacheType = queuedObject.GetInt("CacheType");
            this.FullCache = queuedObject.GetBool("FullCache");
        }
    }
}
