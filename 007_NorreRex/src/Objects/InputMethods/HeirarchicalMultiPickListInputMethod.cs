/*
 * Describes a hierarchical multi-pick list answer, adding ResumeList and StoppingColumnGuid to the
 * multi-pick list base. ResumeList goes through the designer's specific properties and queue
 * serialization. StoppingColumnGuid goes only through queue serialization.
 */
using System;
using System.Collections.Generic;

namespace NorreRex.Objects.InputMethods
{
    /// <summary>
    /// A multi pick list walked down a hierarchy of list columns, the multi sibling of
    /// HeirarchicalSinglePickListInputMethod.
    /// </summary>
    [Serializable]
    public class HeirarchicalMultiPickListInputMethod : MultiPickListInputMethod
    {
        /// <summary>
        /// This backing field exists because SetSpecificProperty needs it by ref.
        /// </summary>
        private bool m_resumeList;

        public override string AnswerType
        {
            get { return "Multi-Pick List"; }
        }

        public override string AnswerSubType
        {
            get { return "Hierarchical List"; }
        }

        /// <summary>
        /// StoppingColumnGuid is not part of the specific properties, only of the queued object.
        /// </summary>
        public Guid? StoppingColumnGuid { get; set; }
        public Boolean ResumeList
        {
            get { return this.m_resumeList; }
            set { this.m_resumeList = value; }
        }

        public override SerializableDictionary<string, string> GetSpecificProperties()
        {
            SerializableDictionary<string, string> properties = base.GetSpecificProperties();
            // The specific property key "Resume List" has a space and holds "True" or "False"; the
            // queue key "ResumeList" has no space.
            properties.Add("Resume List", this.ResumeList.ToString());
            return properties;
        }

        public override void SetSpecificProperties(IDictionary<string, string> _specificPropeties)
        {
            base.SetSpecificProperties(_specificPropeties);
            this.SetSpecificProperty(ref this.m_resumeList, "Resume List", _specificPropeties);
        }

        public override AbstractInputMethod Copy()
        {
            return new HeirarchicalMultiPickListInputMethod();
        }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            qo.SetTypeName(this.GetType());
            qo.Add("StoppingColumnGuid", this.StoppingColumnGuid);
            qo.Add("ResumeList", this.ResumeList);
            return qo;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            // The keys read here must match the ones GetQueuedObject writes.
            this.StoppingColumnGuid = queuedObject.GetNullableGuid("StoppingColumnGuid");
            this.ResumeList = queuedObject.GetBool("ResumeList");
        }
    }
}
