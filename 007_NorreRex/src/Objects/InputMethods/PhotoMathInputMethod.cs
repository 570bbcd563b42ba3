/*
 * Defines a math input method whose answer type is BlobPointer: it holds an expression string plus
 * a PropertyUsage that maps object Guids to parameter names used in that expression. Copy builds a
 * new instance through the copy constructor. GetQueuedObject and LoadFromQueuedObject save and
 * restore Expression and PropertyUsage after the base class has handled its own fields. On load,
 * records without a PropertyUsage entry fall back to an older ParameterIdentifierToGuid
 * dictionary.
 */
using System;
using System.Collections.Generic;
using NorreRex.Interfaces;

namespace NorreRex.Objects.InputMethods
{
    /// <summary>
    /// Photo Math Input Method
    /// </summary>
    [Serializable]
    public class PhotoMathInputMethod : AbstractInputMethod, IExpression
    {
        private string m_expression = null;

        #region Constructors

        /// <summary>
        /// PropertyUsage is created here so that the fallback branch in LoadFromQueuedObject has a
        /// collection to add entries to.
        /// </summary>
        public PhotoMathInputMethod()
        {
            PropertyUsage = new PropertyUsage();
        }

        public PhotoMathInputMethod(PhotoMathInputMethod source)
        {
            // The copy starts with an empty Guid rather than the source's Guid. Only Expression
            // and PropertyUsage are then taken from the source.
            Guid = Guid.Empty;
            Expression = source.Expression;
            PropertyUsage = source.PropertyUsage;
        }

        #endregion
        #region Overrides of AbstractInputMethod

        public override string AnswerType
        {
            get { return "Math"; }
        }

        /// <summary>
        /// Answer Sub Type
        /// </summary>
        public override string AnswerSubType
        {
            get { return "Photo"; }
        }

        /// <summary>
        /// A shortened version of this input method's name
        /// </summary>
        public override string ShortAnswerType
        {
            get { return "Photo"; }
        }

        #endregion

        #region IExpression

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
            // This matches the BiomeType returned by DataType, so the expression must evaluate to
            // a BlobPointer.
            get { return typeof(BlobPointer); }
        }

        /// <summary>
        /// Optional expected types
        /// </summary>
        public List<Type> OptionalExpectedTypes { get; set; }

        #endregion



        public override SerializableDictionary<string, string> GetSpecificProperties()
        {
            return base.GetSpecificProperties();
        }

        public override void SetSpecificProperties(IDictionary<string, string> _specificPropeties)
        {
            base.SetSpecificProperties(_specificPropeties);

            // Only the "Expression" key is read here, and it is written through the backing field.
            SetSpecificProperty(ref m_expression, "Expression", _specificPropeties);
        }

        public override AbstractInputMethod  Copy()
        {
            return new PhotoMathInputMethod(this);
        }

        public override BiomeType DataType
        {
            get
            {
                return new BiomeType(typeof(BlobPointer));
            }
        }

        public override bool DesignerSupportRoamingDefault => false;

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

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            // Call the base implementation
            base.LoadFromQueuedObject(queuedObject);
            Expression = queuedObject.GetString("Expression");

            // Records that store PropertyUsage are read directly. Other records are rebuilt from
            // the ParameterIdentifierToGuid dictionary.
            if (queuedObject.ContainsKey("PropertyUsage"))
            {
                PropertyUsage = queuedObject.GetObject<PropertyUsage>("PropertyUsage");
            }
            else
            {
                var parametersIdentifierToGuid = new SerializableDictionary<string, Guid>(queuedObject.GetDictionary<string, Guid>("ParameterIdentifierToGuid"));

                foreach (var value in parametersIdentifierToGuid)
                {
                    // Each identifier key gets an "@Q" prefix and is stored under its Guid. For
                    // example, an entry "3" → G adds G with the name "@Q3".
                    PropertyUsage.Add(value.Value, "@Q" + value.Key);
                }
            }
        }
    }
}
