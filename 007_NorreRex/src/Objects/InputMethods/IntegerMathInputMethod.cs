using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using NorreRex.Interfaces;

namespace NorreRex.Objects.InputMethods
{
    /// <summary>
    /// Integer Math Input Method
    /// </summary>
    [Serializable]
    public class IntegerMathInputMethod : IntegerInputMethod, IExpression
    {
        /// <summary>
        /// Math answer whose result is an integer. It inherits the integer bounds and adds an
        /// expression together with the map of properties that the expression uses.
        /// </summary>
        private string m_expression = null;

        #region Constructors

        /// <summary>
        /// Starts with an empty PropertyUsage, so the legacy load path can call Add on it without a
        /// null check.
        /// </summary>
        public IntegerMathInputMethod()
        {
            PropertyUsage = new PropertyUsage();
        }

        #endregion

        #region Overrides of AbstractInputMethod

        public override SerializableDictionary<string, string> GetSpecificProperties()
        {
            var specificProperties = base.GetSpecificProperties();
            // A null expression is added here as a null value.
            specificProperties.Add("Expression", Expression);

            return specificProperties;
        }

        public override void SetSpecificProperties(IDictionary<string, string> _specificPropeties)
        {
            base.SetSpecificProperties(_specificPropeties);

            SetSpecificProperty(ref m_expression, "Expression", _specificPropeties);
        }

        public IntegerMathInputMethod(IntegerMathInputMethod source) : base(source)
        {
            Expression = source.Expression;
            // The copy shares the same PropertyUsage instance as its source, so a change made
            // through one is seen by both.
            PropertyUsage = source.PropertyUsage;
        }

        /// <summary>
        /// Answer Type
        /// </summary>
        public override string AnswerType
        {
            get { return "Math"; }
        }

        #endregion
        #region IExpressionable

        /// <summary>
        /// The expression
        /// </summary>
        public string Expression
        {
            get { return m_expression; }
            set { m_expression = value; }
        }

        /// <summary>
        /// Local parameter to object identifier
        /// </summary>
        public PropertyUsage PropertyUsage { get; set; }

        /// <summary>
        /// The expected data type in the expression
        /// </summary>
        public Type ExpectedDataType
        {
            get { return typeof(int); }
        }

        /// <summary>
        /// Optional expected types
        /// </summary>
        public List<Type> OptionalExpectedTypes { get; set; }

        #endregion

        #region Overrided


        /// <summary>
        /// Copy this instance of <see cref="AbstractInputMethod"/>
        /// </summary>
        /// <returns>Copy of this input method</returns>
        public override AbstractInputMethod Copy()
        {
            return new IntegerMathInputMethod(this);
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

            queuedObject.Add("Expression", Expression);
            queuedObject.Add("PropertyUsage", PropertyUsage);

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
            Expression = queuedObject.GetString("Expression");

            // Newer queued data stores PropertyUsage directly. Older data only has the
            // ParameterIdentifierToGuid map, and that map is converted below.
            if (queuedObject.ContainsKey("PropertyUsage"))
            {
                PropertyUsage = queuedObject.GetObject<PropertyUsage>("PropertyUsage");
            }
            else
            {
                // Each legacy identifier key gets an "@Q" prefix. For example, key "3" with Guid g
                // becomes the usage entry (g, "@Q3").
                var parametersIdentifierToGuid = new SerializableDictionary<string, Guid>(queuedObject.GetDictionary<string, Guid>("ParameterIdentifierToGuid"));

                foreach (var value in parametersIdentifierToGuid)
                {
                    // This adds to whatever PropertyUsage already holds. On a freshly constructed
                    // instance that is empty.
                    PropertyUsage.Add(value.Value, "@Q" + value.Key);
                }
            }
        }

        #endregion
    }
}
