/*
 * Adds a math expression to the time-only input method, reporting its answer type as Math and its
 * expected result as DateTime. Expression and PropertyUsage travel through the specific-property
 * dictionary and the QueuedObject form, on top of what TimeInputMethod writes, which already
 * includes the TimeEntryFormat. When loading data with no stored PropertyUsage, it rebuilds one
 * from a legacy identifier-to-Guid map.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NorreRex.Enums;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public class TimeMathInputMethod : TimeInputMethod, Interfaces.IExpression
    {
        public TimeMathInputMethod()
        {
            PropertyUsage = new PropertyUsage();
            // Set in the constructor so that data loaded without a TimeEntryFormat key keeps the
            // twelve-hour, no-seconds format.
            TimeEntryFormat = TimeEntryFormat.TwelveHour_NoSeconds;
        }
        private string m_expression;

        public override string AnswerType { get { return "Math"; } }
        public override string AnswerSubType
        {
            // Same subtype as the base; only AnswerType changes to Math, while ShortAnswerType
            // stays the inherited "Time".
            get { return "Time only"; }
        }

        public override SerializableDictionary<string, string> GetSpecificProperties()
        {
            SerializableDictionary<string, string> specificProperties = base.GetSpecificProperties();
            specificProperties.Add("Expression", Expression);
            return specificProperties;
        }

        public override void SetSpecificProperties(IDictionary<string, string> _specificPropeties)
        {
            base.SetSpecificProperties(_specificPropeties);
            // Passes the backing field by ref, so the value is written without going through the
            // Expression setter.
            SetSpecificProperty(ref m_expression, "Expression", _specificPropeties);
        }

        public TimeMathInputMethod(TimeMathInputMethod source)
            : base(source)
        {
            this.Expression = source.Expression;
            this.PropertyUsage = source.PropertyUsage;
            TimeEntryFormat = TimeEntryFormat.TwelveHour_NoSeconds;
        }

        #region IExpression Members

        public string Expression
        {
            get
            {
                return m_expression;
            }
            set
            {
                m_expression = value;
            }
        }

        public PropertyUsage PropertyUsage { get; set; }

        #endregion

        #region IExpresssionLinkable Members

        public Type ExpectedDataType
        {
            // Reports DateTime here, where the text math variant reports string.
            get { return typeof(DateTime); }
        }

        public List<Type> OptionalExpectedTypes { get; set; }

        #endregion


        public override AbstractInputMethod Copy()
        {
            return new TimeMathInputMethod(this);
        }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject inputMethodQueueObject = base.GetQueuedObject();
            // The base already set the type name from GetType, which returns the runtime type, so
            // this call writes the same name again.
            inputMethodQueueObject.SetTypeName(this.GetType());
            inputMethodQueueObject.Add("Expression", Expression);
            inputMethodQueueObject.Add("PropertyUsage", this.PropertyUsage);
            return inputMethodQueueObject;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            this.Expression = queuedObject.GetString("Expression");

            // When present, the stored PropertyUsage replaces the constructor's instance and the
            // legacy path below is skipped.
            if (queuedObject.ContainsKey("PropertyUsage"))
            {
                this.PropertyUsage = queuedObject.GetObject<PropertyUsage>("PropertyUsage");
                return;
            }

            //Backwards compatibility
            SerializableDictionary<string, Guid> ParameterIdentifierToGuid = new SerializableDictionary<string, Guid>(queuedObject.GetDictionary<string, Guid>("ParameterIdentifierToGuid"));
            foreach (var item in ParameterIdentifierToGuid)
            {
                this.PropertyUsage.Add(item.Value, "@Q" + item.Key);

            }
        }
    }
}
