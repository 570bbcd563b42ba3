/*
 * Abstract base for pick-list answers whose value is a String. It holds optional unit-of-measure
 * Guids, a data-entry flag, a static list of values and depletion settings. Depletion is exposed
 * as "Deplete List" and "Depletion ID" string pairs, and the depletion settings and unit Guids are
 * queued under their property names.
 */
using System;
using System.Collections.Generic;
using NorreRex.Helpers;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public abstract class AbstractPickListInputMethod : AbstractInputMethod
    {
        public Guid? UnitOfMeasureListTypeGuid { get; set; }
        public Guid? UnitOfMeasureAnswerGuid { get; set; }
        /// <summary>
        /// DataEntryAllowed and StaticListValues are not written by either the specific-properties
        /// or the queue methods in this class.
        /// </summary>
        public bool DataEntryAllowed { get; set; }
        
        /// <summary>
        /// The backing field lets SetSpecificProperty update it by ref, which a property would not
        /// allow.
        /// </summary>
        private bool m_depleting;
        public bool Depleting
        {
            get { return m_depleting; }
            set
            {
                m_depleting = value;
            }
        }

        public override bool DesignerSupportRoamingDefault { get { return true; } }

        private string m_depletionId;
        public string DepletionID
        {
            get
            {
                return m_depletionId;
            }
            set
            {
                m_depletionId = value;
            }
        }

        public BiomeDictionary<ListValue> StaticListValues { get; set; }

        public override SerializableDictionary<string, string> GetSpecificProperties()
        {
            SerializableDictionary<string, string> props = base.GetSpecificProperties();
            // bool.ToString yields "True" or "False", and a null DepletionID is added as a null
            // value.
            props.Add("Deplete List", this.Depleting.ToString());
            props.Add("Depletion ID", this.DepletionID);
            return props;
        }

        public override void SetSpecificProperties(IDictionary<string, string> _specificPropeties)
        {
            base.SetSpecificProperties(_specificPropeties);
            // Either key may also arrive in lower case, such as "deplete list", and in that case
            // it overrides the mixed-case entry.
            SetSpecificProperty<bool>(ref m_depleting, "Deplete List", _specificPropeties);
            SetSpecificProperty<string>(ref m_depletionId, "Depletion ID", _specificPropeties);
        }

        public override BiomeType DataType
        {
            get { return new BiomeType(typeof(String)); }
        }

        public override QueuedObject GetQueuedObject()
        {
            var qo = base.GetQueuedObject();
            qo.Add("UnitOfMeasureListTypeGuid", UnitOfMeasureListTypeGuid);
            qo.Add("UnitOfMeasureAnswerGuid", UnitOfMeasureAnswerGuid);
            qo.Add("Depleting", Depleting);
            qo.Add("DepletionID", DepletionID);
            return qo;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            UnitOfMeasureListTypeGuid = queuedObject.GetNullableGuid("UnitOfMeasureListTypeGuid");
            UnitOfMeasureAnswerGuid = queuedObject.GetNullableGuid("UnitOfMeasureAnswerGuid");
            // GetBool and GetString are called here without default arguments, unlike the optional
            // keys in the photo loader.
            Depleting = queuedObject.GetBool("Depleting");
            DepletionID = queuedObject.GetString("DepletionID");
        }
    }
}
