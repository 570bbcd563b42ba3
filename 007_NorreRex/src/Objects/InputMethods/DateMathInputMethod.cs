/*
 * Describes a date answer computed from an expression, and it is also the IExpression that carries
 * that expression. The expression text moves through three paths: the designer's specific
 * properties, the copy constructor used by Copy, and queue serialization, which also carries
 * PropertyUsage. ExpectedDataType tells whoever evaluates the expression to expect a DateTime.
 */
using System;
using System.Collections.Generic;
using NorreRex.Enums;

namespace NorreRex.Objects.InputMethods
{
    /// <summary>
    /// A date worked out from an expression over other answers ("Math", "Date only"), the date
    /// sibling of TimeMathInputMethod.
    /// </summary>
    [Serializable]
    public class DateMathInputMethod : DateInputMethod, Interfaces.IExpression
    {
        public DateMathInputMethod()
        {
            // PropertyUsage starts non-null; OptionalExpectedTypes is not set here and stays null.
            PropertyUsage = new PropertyUsage();
        }
        /// <summary>
        /// This backing field exists because SetSpecificProperty takes it by ref, and a property
        /// cannot be passed by ref.
        /// </summary>
        private string m_expression;

        public override string AnswerType { get { return "Math"; } }
        public override string AnswerSubType
        {
            get { return "Date only"; }
        }

        public override SerializableDictionary<string, string> GetSpecificProperties()
        {
            SerializableDictionary<string, string> specificProperties = base.GetSpecificProperties();
            // The expression is added under "Expression" next to the base class's entries, the
            // same key SetSpecificProperties reads.
            specificProperties.Add("Expression", Expression);
            return specificProperties;
        }

        public override void SetSpecificProperties(IDictionary<string, string> _specificPropeties)
        {
            base.SetSpecificProperties(_specificPropeties);
            SetSpecificProperty(ref m_expression, "Expression", _specificPropeties);
        }

        /// <summary>
        /// Copies the base state first, then the expression and PropertyUsage.
        /// </summary>
        public DateMathInputMethod(DateMathInputMethod source)
            : base(source)
        {
            this.Expression = source.Expression;
            this.PropertyUsage = source.PropertyUsage;
        }

        #region IExpression Members

        public string Expression
        {
            get { return m_expression; }
            set { m_expression = value; }
        }

        public PropertyUsage PropertyUsage { get; set; }

        /// <summary>
        /// The evaluator is told the expression must produce a DateTime.
        /// </summary>
        public Type ExpectedDataType
        {
            get { return typeof(DateTime); }
        }

        public List<Type> OptionalExpectedTypes { get; set; }

        #endregion

        public override AbstractInputMethod Copy()
        {
            return new DateMathInputMethod(this);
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
            // A queued object without PropertyUsage keeps the instance made by the constructor
            // rather than setting null.
            if (queuedObject.ContainsKey("PropertyUsage"))
            {
                this.PropertyUsage = queuedObject.GetObject<PropertyUsage>("PropertyUsage");
            }
        }
    }
}
