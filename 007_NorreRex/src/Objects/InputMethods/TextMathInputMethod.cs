/*
 * Represents a math input method whose expression yields text. It round-trips its data through two
 * channels: a string dictionary of specific properties and a QueuedObject. Each channel first
 * takes what the base class writes or reads, then adds the "Expression" entry, and the queued form
 * also carries the PropertyUsage. When loading data with no stored PropertyUsage, it rebuilds one
 * from a legacy identifier-to-Guid map.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public class TextMathInputMethod : TextInputMethod, Interfaces.IExpression
    {
        public TextMathInputMethod()
        {
            // Created here so that the legacy branch of LoadFromQueuedObject has an instance to
            // add entries to.
            PropertyUsage = new PropertyUsage();
        }
        /// <summary>
        /// Backing field kept separate so SetSpecificProperties can pass it by ref to
        /// SetSpecificProperty.
        /// </summary>
        private string m_expression;

        public override string AnswerType { get { return "Math"; } }
        public override string AnswerSubType
        {
            get { return "Text"; }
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
            // Writes straight into the field through ref, so the Expression setter is not run.
            SetSpecificProperty(ref m_expression, "Expression", _specificPropeties);
        }

        public TextMathInputMethod(TextMathInputMethod source)
            : base(source)
        {
            this.Expression = source.Expression;
            this.PropertyUsage = source.PropertyUsage;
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

        public NorreRex.Objects.PropertyUsage PropertyUsage { get; set; }

        #endregion

        #region IExpresssionLinkable Members

        public Type ExpectedDataType
        {
            // Tells the expression side that this method's result is a string, where the time
            // variant reports DateTime.
            get { return typeof(string); }
        }

        public List<Type> OptionalExpectedTypes { get; set; }

        #endregion


        public override AbstractInputMethod Copy()
        {
            return new TextMathInputMethod(this);
        }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject inputMethodQueueObject = base.GetQueuedObject();
            inputMethodQueueObject.SetTypeName(this.GetType());
            inputMethodQueueObject.Add("Expression", Expression);
            inputMethodQueueObject.Add("PropertyUsage", this.PropertyUsage);
            return inputMethodQueueObject;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            this.Expression = queuedObject.GetString("Expression");

            // Newer data stores PropertyUsage directly; when it is found, it replaces the instance
            // made by the constructor and the legacy map below is skipped.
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
