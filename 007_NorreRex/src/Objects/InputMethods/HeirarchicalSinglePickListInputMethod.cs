/*
 * Single-pick-list input method for hierarchical lists. It adds an optional stopping column Guid
 * and a ResumeList flag to SinglePickListInputMethod. Only ResumeList is exposed as a specific
 * property, under "Resume List". Both values are written to the queued object after the base
 * entries and type name, and read back with GetNullableGuid and GetBool.
 */
using System;
using System.Collections.Generic;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public class HeirarchicalSinglePickListInputMethod : SinglePickListInputMethod
    {
        /// <summary>
        /// Explicit backing field so SetSpecificProperties can pass it by ref.
        /// </summary>
        private bool m_resumeList;

        public override string AnswerType
        {
            get
            {
                return "Single Pick List";
            }
        }

        public override string AnswerSubType
        {
            get
            {
                return "Hierarchical List";
            }
        }

        /// <summary>
        /// Null when no stopping column is set; GetNullableGuid on load keeps that null.
        /// </summary>
        public Guid? StoppingColumnGuid { get; set; }
        public Boolean ResumeList
        {
            get
            {
                return this.m_resumeList;
            }
            set
            {
                this.m_resumeList = value;
            }
        }
        public override SerializableDictionary<string, string> GetSpecificProperties()
        {
            SerializableDictionary<string, string> properties = base.GetSpecificProperties();
            // The flag is stored as "True" or "False" via bool.ToString().
            properties.Add("Resume List", this.ResumeList.ToString());
            return properties;
        }

        /// <summary>
        /// The base runs first; then m_resumeList is filled from the "Resume List" entry.
        /// </summary>
        public override void SetSpecificProperties(IDictionary<string, string> _specificPropeties)
        {
            base.SetSpecificProperties(_specificPropeties);
            this.SetSpecificProperty(ref this.m_resumeList, "Resume List", _specificPropeties);
        }

        public override AbstractInputMethod Copy()
        {
            return new SinglePickListInputMethod();
        }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            qo.SetTypeName(base.GetType());
            qo.Add("StoppingColumnGuid", this.StoppingColumnGuid);
            qo.Add("ResumeList", this.ResumeList);
            return qo;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            this.StoppingColumnGuid = queuedObject.GetNullableGuid("StoppingColumnGuid");
            this.ResumeList = queuedObject.GetBool("ResumeList");
        }
    }
}
