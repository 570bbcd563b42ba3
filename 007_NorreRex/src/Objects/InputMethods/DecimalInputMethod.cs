/*
 * Numeric input method for decimal answers, stored as Double, with an optional minimum, an
 * optional maximum and a count of decimal places. The same settings pass through two channels.
 * GetSpecificProperties and SetSpecificProperties use the string keys "Minimum", "Maximum" and
 * "Decimal Places". The queued object uses the property names and also carries the obsolete
 * HighAlarm and LowAlarm values. Copy goes through the copy constructor.
 */
using System;
using System.Collections.Generic;
using NorreRex.Enums;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public class DecimalInputMethod : AbstractNumericInputMethod
    {
        public DecimalInputMethod()
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor, clears Guid so the copy gets no identifier from
        /// the source, then copies the five numeric settings.
        /// </summary>
        public DecimalInputMethod(DecimalInputMethod _source)
            : this()
        {
            this.Guid = System.Guid.Empty;
            this.HighAlarm = _source.HighAlarm;
            this.LowAlarm = _source.LowAlarm;
            this.MaximumValue = _source.MaximumValue;
            this.MinimumValue = _source.MinimumValue;
            this.NumberOfDecimalPlaces = _source.NumberOfDecimalPlaces;
        }

        public override BiomeType DataType
        {
            get
            {
                return new BiomeType(typeof(Double));
            }
        }

        /// <summary>
        /// Explicit backing fields exist so SetSpecificProperties can pass them by ref, which an
        /// auto-property does not allow.
        /// </summary>
        private Int32 m_numberOfDecimalPlaces;
        public Int32 NumberOfDecimalPlaces
        {
            get { return this.m_numberOfDecimalPlaces; }
            set { this.m_numberOfDecimalPlaces = value; }
        }

        /// <summary>
        /// Although marked obsolete, HighAlarm and LowAlarm are still copied, written to the queued
        /// object and read back, so removing them changes the stored format.
        /// </summary>
        [Obsolete]
        public Double? HighAlarm { get; set; }
        [Obsolete]
        public Double? LowAlarm { get; set; }

        private Double? m_minimumValue;
        public Double? MinimumValue
        {
            get { return this.m_minimumValue; }
            set { this.m_minimumValue = value; }
        }

        private Double? m_maximumValue;
        public Double? MaximumValue
        {
            get { return this.m_maximumValue; }
            set { this.m_maximumValue = value; }
        }

        public override String AnswerSubType
        {
            get { return "Decimal"; }
        }

        public override String ShortAnswerType
        {
            get { return "Decimal"; }
        }

        /// <summary>
        /// A null Double? formats as an empty string. For example, MinimumValue null and
        /// MaximumValue 10 give "Minimum" → "" and "Maximum" → "10". The text follows the current
        /// culture's number format.
        /// </summary>
        public override SerializableDictionary<String, String> GetSpecificProperties()
        {
            SerializableDictionary<String, String> properties = base.GetSpecificProperties();
            properties.Add("Minimum", this.MinimumValue.ToString());
            properties.Add("Maximum", this.MaximumValue.ToString());
            properties.Add("Decimal Places", this.NumberOfDecimalPlaces.ToString());
            return properties;
        }

        /// <summary>
        /// Runs the base first, then fills the three backing fields from the entries named
        /// "Minimum", "Maximum" and "Decimal Places".
        /// </summary>
        public override void SetSpecificProperties(System.Collections.Generic.IDictionary<string, string> _specificPropeties)
        {
            base.SetSpecificProperties(_specificPropeties);
            this.SetSpecificProperty(ref this.m_minimumValue, "Minimum", _specificPropeties);
            this.SetSpecificProperty(ref this.m_maximumValue, "Maximum", _specificPropeties);
            this.SetSpecificProperty(ref this.m_numberOfDecimalPlaces, "Decimal Places", _specificPropeties);
        }

        #region Methods

        public override AbstractInputMethod Copy()
        {
            return new DecimalInputMethod(this);
        }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            qo.SetTypeName(this.GetType());
            qo.Add("NumberOfDecimalPlaces", this.NumberOfDecimalPlaces);
            qo.Add("HighAlarm", this.HighAlarm);
            qo.Add("LowAlarm", this.LowAlarm);
            qo.Add("MinimumValue", this.MinimumValue);
            qo.Add("MaximumValue", this.MaximumValue);
            return qo;
        }

        /// <summary>
        /// The keys here are the property names, not the display names used by
        /// SetSpecificProperties. The four Double? values are read with GetNullableDouble, so
        /// absence is kept as null.
        /// </summary>
        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            this.NumberOfDecimalPlaces = _queuedObject.GetInt("NumberOfDecimalPlaces");
            this.HighAlarm = _queuedObject.GetNullableDouble("HighAlarm");
            this.LowAlarm = _queuedObject.GetNullableDouble("LowAlarm");
            this.MinimumValue = _queuedObject.GetNullableDouble("MinimumValue");
            this.MaximumValue = _queuedObject.GetNullableDouble("MaximumValue");
        }
        #endregion Methods
    }
}
