/*
 * A named string search value that also carries the name of the comparison operator to apply.
 */
using System;


namespace NorreRex.Objects
{
    [Serializable]
    public class DBSearchParameter : NameValueParameter<String>
    {
        private string mOperator;

        public DBSearchParameter()
        {
            // blank constructor so confirm the use of object initializer syntax works
        }

        /// <summary>
        /// The name and value go to the base parameter; only the operator name is stored here.
        /// </summary>
        public DBSearchParameter(string name, string value, string operatorName) : base(name, value)
        {
            mOperator = operatorName;
        }

        public string Operator
        {
            get { return mOperator; }
            set { mOperator = value; }
        }

        
    }
}
