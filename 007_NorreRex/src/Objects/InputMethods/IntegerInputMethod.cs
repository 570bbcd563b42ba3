using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace NorreRex.Objects.InputMethods
{
    /// <summary>
    /// Integer answer with optional bounds. A null minimum or maximum means no bound on that side.
    /// </summary>
    [Serializable]
    public class IntegerInputMethod : AbstractNumericInputMethod
    {
        private int? m_minimumValue = null;
        private int? m_maximumValue = null;

        #region Constructors

        public IntegerInputMethod()
        {
        }

        /// <summary>
        /// The copy constructor gives the copy an empty Guid, so the copy does not share an
        /// identity with its source.
        /// </summary>
        public IntegerInputMethod(IntegerInputMethod source)
        {
            Guid = Guid.Empty;

            #region Deprecated fields

#pragma warning disable 612, 618
            HighAlarm = source.HighAlarm;
            LowAlarm = source.LowAlarm;

#pragma warning restore 612, 618

            #endregion

            // ReSharper disable once DoNotCallOverridableMethodsInConstructor
            MaximumValue = source.MaximumValue;
            // The maximum is assigned before the minimum. The setters only store the value, so the
            // order has no effect here.
            MinimumValue = source.MinimumValue;
        }

        #endregion

        #region Overridden

        public override BiomeType DataType
        {
            get { return new BiomeType(typeof(int)); }
        }

        #endregion

        /// <summary>
        /// High Alarm / Caution
        /// </summary>
        /// <remarks>Deprecated in 4.3.4</remarks>
        [Obsolete("This is being deprecated as it has been moved to the Transformation Map"), XmlIgnore]
        public int? HighAlarm { get; set; }
        /// <summary>
        /// Low Alarm / Caution
        /// </summary>
        /// <remarks>Deprecated in 4.3.4</remarks>
        [Obsolete("This is being deprecated as it has been moved to the Transformation Map"), XmlIgnore]
        public int? LowAlarm { get; set; }

        /// <summary>
        /// Minimum value that this integer should have
        /// </summary>
        public int? MinimumValue
        {
            get { return m_minimumValue; }
            set { m_minimumValue = value; }
        }

        /// <summary>
        /// Maximum value that this integer should have
        /// </summary>
        public int? MaximumValue
        {
            get { return m_maximumValue; }
            set { m_maximumValue = value; }
        }

        /// <summary>
        /// Answer Sub Type
        /// </summary>
        public override string AnswerSubType
        {
            get { return "Integer"; }
        }

        /// <summary>
        /// A shortened version of this input method's name
        /// </summary>
        public override string ShortAnswerType
        {
            get { return "Int"; }
        }

        #region Overrides of AbstractInputMethod

        public override SerializableDictionary<string, string> GetSpecificProperties()
        {
            var specificProperties = base.GetSpecificProperties();
            // A null bound becomes an empty string through Nullable ToString, so an unset bound
            // appears blank in the property editor.
            specificProperties.Add("Minimum", MinimumValue.ToString());
            specificProperties.Add("Maximum", MaximumValue.ToString());

            return specificProperties;
        }

        public override void SetSpecificProperties(IDictionary<string, string> _specificPropeties)
        {
            base.SetSpecificProperties(_specificPropeties);

            // The editor writes straight into the backing fields by reference, so the property
            // setters are skipped.
            SetSpecificProperty(ref m_minimumValue, "Minimum", _specificPropeties);
            SetSpecificProperty(ref m_maximumValue, "Maximum", _specificPropeties);
        }

        /// <summary>
        /// Copy this instance of <see cref="AbstractInputMethod"/>
        /// </summary>
        /// <returns>Copy of this input method</returns>
        public override AbstractInputMethod Copy()
        {
            return new IntegerInputMethod(this);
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

            // The alarms are XmlIgnore yet still go into the queued object, so the queued transfer
            // keeps them even though XML does not.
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

            // Every value is read as a nullable int, so a missing or null entry restores as no
            // value rather than zero.
            HighAlarm = queuedObject.GetNullableInt("HighAlarm");
            LowAlarm = queuedObject.GetNullableInt("LowAlarm");
            MinimumValue = queuedObject.GetNullableInt("MinimumValue");
            MaximumValue = queuedObject.GetNullableInt("MaximumValue");
        }

        #endregion
    }
}
