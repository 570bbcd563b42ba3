/*
 * Decimal input method whose value comes from an expression; it implements IExpression with Double
 * as the expected type. It inherits all the decimal settings and adds Expression and
 * PropertyUsage. These travel through the specific-properties dictionary and the queued object in
 * the same way as in DateTimeMathInputMethod. On load it falls back to building PropertyUsage from
 * the ParameterIdentifierToGuid dictionary when no PropertyUsage entry is present.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NorreRex.Interfaces;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public class DecimalMathInputMethod : DecimalInputMethod, IExpression
    {
        public DecimalMathInputMethod()
        {
            // Creating PropertyUsage here lets the fallback load path add to it without a null
            // check.
            this.PropertyUsage = new PropertyUsage();
        }

        #region Properties
        public override String AnswerType
        {
            get { return "Math"; }
        }

        #endregion Properties

        public override SerializableDictionary<String, String> GetSpecificProperties()
        {
            SerializableDictionary<String, String> properties = base.GetSpecificProperties();
            properties.Add("Expression", this.Expression);
            return properties;
        }

        public override void SetSpecificProperties(System.Collections.Generic.IDictionary<string, string> _specificPropeties)
        {
            base.SetSpecificProperties(_specificPropeties);
            // m_expression is passed by ref because a property cannot be; the base call handles
            // the decimal settings first.
            this.SetSpecificProperty(ref this.m_expression, "Expression", _specificPropeties);
        }

        #region Methods

        public override AbstractInputMethod Copy()
        {
            return new DecimalMathInputMethod(this);
        }

        /// <summary>
        /// base(source) copies the decimal settings and clears Guid. This constructor then copies
        /// the expression and the PropertyUsage reference.
        /// </summary>
        public DecimalMathInputMethod(DecimalMathInputMethod source)
            : base(source)
        {
            this.Expression = source.Expression;
            this.PropertyUsage = source.PropertyUsage;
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
            get { return typeof(Double); }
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
                // Each identifier is prefixed with "@Q" and keyed by its Guid. For example, ("Q",
                // g) becomes PropertyUsage.Add(g, "@QQ").
                foreach (KeyValuePair<String, Guid> variable in new SerializableDictionary<String, Guid>(queuedObject.GetDictionary<String, Guid>("ParameterIdentifierToGuid")))
                {
                    this.PropertyUsage.Add(variable.Value, "@Q" + variable.Key);
                }
            }
        }
        #endregion Methods
    }
}
