using System;
using System.Linq;
using System.Xml.Serialization;

namespace NorreRex.Objects.InputMethods
{
    /// <summary>
    /// Long answer with optional bounds and alarms. Null means the value is unset.
    /// </summary>
    [Serializable]
    public class LongInputMethod : AbstractNumericInputMethod
    {
        #region Constructors

        public LongInputMethod()
        {
        }

        public LongInputMethod(LongInputMethod source)
        {
            // The copy gets an empty Guid and is then given the source's alarms and bounds.
            Guid = Guid.Empty;

            HighAlarm = source.HighAlarm;
            LowAlarm = source.LowAlarm;
            MaximumValue = source.MaximumValue;
            MinimumValue = source.MinimumValue;
        }

        #endregion

        #region Overridden

        public override BiomeType DataType
        {
            // The data type is reported as long.
            get { return new BiomeType(typeof(long)); }
        }

        #endregion

        /// <summary>
        /// High Alarm / Caution
        /// </summary>
        public long? HighAlarm { get; set; }

        /// <summary>
        /// Low Alarm / Caution
        /// </summary>
        public long? LowAlarm { get; set; }

        /// <summary>
        /// Minimum value that this integer should have
        /// </summary>
        public long? MinimumValue { get; set; }

        /// <summary>
        /// Maximum value that this integer should have
        /// </summary>
        public long? MaximumValue { get; set; }

        /// <summary>
        /// Answer Sub Type
        /// </summary>
        public override string AnswerSubType
        {
            get { return "Long";}
        }

        /// <summary>
        /// A shortened version of this input method's name
        /// </summary>
        public override string ShortAnswerType
        {
            get { return "Long"; }
        }

        /// <summary>
        /// Copy this instance of <see cref="AbstractInputMethod"/>
        /// </summary>
        /// <returns>Copy of this input method</returns>
        public override AbstractInputMethod Copy()
        {
            return new LongInputMethod(this);
        }

        /// <summary>
        /// Gets a queued object representation of this input method
        /// </summary>
        /// <returns>Queued Object</returns>
        public override QueuedObject GetQueuedObject()
        {
            var queuedObject = base.GetQueuedObject();

            // Set the type
            queuedObject.SetTypeName(GetType());

            // Null values are queued as they are. The load reads them back with GetNullableLong,
            // so nulls survive the round trip.
            queuedObject.Add("HighAlarm", HighAlarm);
            queuedObject.Add("LowAlarm", LowAlarm);
            queuedObject.Add("MinimumValue", MinimumValue);
            queuedObject.Add("MaximumValue", MaximumValue);

            // Return
            return queuedObject;
        }

        /// <summary>
        /// Loads this input method from a queued object
        /// </summary>
        /// <param name="queuedObject">Queued Object</param>
        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            // Call the base implementation
            base.LoadFromQueuedObject(queuedObject);

            // A missing key or a null entry restores as null rather than zero.
            HighAlarm = queuedObject.GetNullableLong("HighAlarm");
            LowAlarm = queuedObject.GetNullableLong("LowAlarm");
            MinimumValue = queuedObject.GetNullableLong("MinimumValue");
            MaximumValue = queuedObject.GetNullableLong("MaximumValue");
        }
    }
}
