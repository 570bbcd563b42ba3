/*
 * Date-time input method whose value comes from an expression; it implements IExpression with
 * DateTime as the expected type. The expression is exposed both as a specific property and as a
 * queued-object entry. PropertyUsage records which referenced items the expression uses. On load,
 * PropertyUsage comes from its own entry when that entry exists, and otherwise is rebuilt from a
 * ParameterIdentifierToGuid dictionary.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NorreRex.Enums;
using NorreRex.Interfaces;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public class DateTimeMathInputMethod : DateTimeInputMethod, IExpression
    {
        /// <summary>
        /// PropertyUsage is created here so that the fallback branch in LoadFromQueuedObject has an
        /// object to add entries to. The two formats are fixed to MM_DD_YY and
        /// TwelveHour_NoSeconds.
        /// </summary>
        public DateTimeMathInputMethod()
        {
            this.PropertyUsage = new PropertyUsage();
            this.DateEntryFormat = DateEntryFormat.MM_DD_YY;
            this.TimeEntryFormat = TimeEntryFormat.TwelveHour_NoSeconds;
        }

        #region Properties
        public override String AnswerType
        {
            get { return "Math"; }
        }

        public override String AnswerSubType
        {
            get { return "Date and Time"; }
        }

        #endregion Properties

        public override SerializableDictionary<String, String> GetSpecificProperties()
        {
            SerializableDictionary<String, String> properties = base.GetSpecificProperties();
            properties.Add("Expression", this.Expression);
            return properties;
        }

        /// <summary>
        /// The backing field is passed by ref because C# cannot pass a property by ref. This is why
        /// Expression is backed by m_expression and not by an auto-property.
        /// </summary>
        public override void SetSpecificProperties(System.Collections.Generic.IDictionary<string, string> _specificPropeties)
        {
            base.SetSpecificProperties(_specificPropeties);
            this.SetSpecificProperty(ref this.m_expression, "Expression", _specificPropeties);
        }

        #region Methods

        public override AbstractInputMethod Copy()
        {
            return new DateTimeMathInputMethod(this);
        }

        /// <summary>
        /// Copies the expression and the PropertyUsage reference from the source, then sets the two
        /// formats to the same fixed values the parameterless constructor uses.
        /// </summary>
        public DateTimeMathInputMethod(DateTimeMathInputMethod source)
            : base(source)
        {
            this.Expression = source.Expression;
            this.PropertyUsage = source.PropertyUsage;
            this.DateEntryFormat = DateEntryFormat.MM_DD_YY;
            this.TimeEntryFormat = TimeEntryFormat.TwelveHour_NoSeconds;
        }

        private String m_expression;
        public String Expression
        {
            get { return this.m_expression; }
            set { this.m_expression = value; }
        }

        public PropertyUsage PropertyUsage { get; set; }

        public Type ExpectedDataType
        {
            get { return typeof(DateTime); }
        }

        public System.Collections.Generic.List<Type> OptionalExpectedTypes { get; set; }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            qo.SetTypeName(this.GetType());
            qo.Add("Expression", this.Expression);
            qo.Add("PropertyUsage", this.PropertyUsage);
            return qo;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            this.Expression = queuedObject.GetString("Expression");
            if (queuedObject.ContainsKey("PropertyUsage"))
            {
                this.PropertyUsage = queuedObject.GetObject<PropertyUsage>("PropertyUsage");
            }
            else
            {
                // Each entry maps an identifier to a Guid and is added as that Guid with "@Q"
                // prefixed to the identifier. For example, the pair ("5", g) becomes
                // PropertyUsage.Add(g, "@Q5"). Entries are added to the existing PropertyUsage,
                // not to a fresh one.
                foreach (KeyValuePair<String, Guid> variable in new SerializableDictionary<String, Guid>(queuedObject.GetDictionary<String, Guid>("ParameterIdentifierToGuid")))
                {
                    this.PropertyUsage.Add(variable.Value, "@Q" + variable.Key);
                }
            }
        }
        #endregion Methods
    }
}
