/*
 * Abstract base for date/time answers that holds optional minimum and maximum bounds and two
 * obsolete alarm values. The bounds travel two ways: as "Minimum" and "Maximum" strings through
 * the specific-properties dictionary, and, together with the alarms, through the queued object.
 * The copy constructor copies the bounds and alarms from another instance and resets Guid to
 * empty.
 */
using System;
using System.Collections.Generic;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public abstract class AbstractDateTimeInputMethod : AbstractInputMethod
    {
        protected AbstractDateTimeInputMethod()
        {
        }

        protected AbstractDateTimeInputMethod(AbstractDateTimeInputMethod source)
        {
            Guid = Guid.Empty;
            HighAlarm = source.HighAlarm;
            LowAlarm = source.LowAlarm;
            MaximumValue = source.MaximumValue;
            MinimumValue = source.MinimumValue;
        }

        public override bool DesignerSupportRoamingDefault { get { return true; } }
        public override BiomeType DataType { get { return new BiomeType(typeof(DateTime)); } }
   
        [Obsolete]
        public DateTime? HighAlarm { get; set; }
        [Obsolete]
        public DateTime? LowAlarm { get; set; }

        /// <summary>
        /// The backing field lets SetSpecificProperty assign it by ref, because C# properties
        /// cannot be passed by ref.
        /// </summary>
        private DateTime? m_minimumValue;
        public DateTime? MinimumValue
        {
            get { return m_minimumValue; }
            set { m_minimumValue = value; }
        }

        private DateTime? m_maximumValue;
        public DateTime? MaximumValue
        {
            get { return m_maximumValue; }
            set { m_maximumValue = value; }
        }

        public override SerializableDictionary<string, string> GetSpecificProperties()
        {
            var dic = base.GetSpecificProperties();
            // A null bound is added as an empty string, because Nullable<T>.ToString returns ""
            // when there is no value.
            dic.Add("Minimum", MinimumValue.ToString());
            dic.Add("Maximum", MaximumValue.ToString());
            return dic;
        }
        public override void SetSpecificProperties(IDictionary<string, string> _specificPropeties)
        {
            base.SetSpecificProperties(_specificPropeties);
            // A key missing from the dictionary leaves the current bound unchanged, since
            // SetSpecificProperty only assigns keys it finds.
            SetSpecificProperty<DateTime?>(ref m_minimumValue, "Minimum", _specificPropeties);
            SetSpecificProperty<DateTime?>(ref m_maximumValue, "Maximum", _specificPropeties);
        }

        public override QueuedObject GetQueuedObject()
        {
            var qo = base.GetQueuedObject();
            qo.Add("HighAlarm", HighAlarm);
            qo.Add("LowAlarm", LowAlarm);
            qo.Add("MinimumValue", MinimumValue);
            qo.Add("MaximumValue", MaximumValue);

            return qo;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            // The obsolete alarms are still queued and restored alongside the bounds, using the
            // same keys as GetQueuedObject.
            HighAlarm = queuedObject.GetNullableDate("HighAlarm");
            LowAlarm = queuedObject.GetNullableDate("LowAlarm");
            MinimumValue = queuedObject.GetNullableDate("MinimumValue");
            MaximumValue = queuedObject.GetNullableDate("MaximumValue");
        }
    }
}
