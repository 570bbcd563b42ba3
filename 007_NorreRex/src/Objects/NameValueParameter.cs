/*
 * Generic, serializable name/value pair whose string form is just its name.
 */
using System;

namespace NorreRex.Objects
{
    [Serializable]
    public class NameValueParameter<T>
    {
        public NameValueParameter() { }

        public NameValueParameter(string name, T value)
        {
            this.Name = name;
            this.Value = value;
        }

        public String Name { get; set; }

        public T Value { get; set; }

        /// <summary>
        /// Returns only Name, so the Value never appears in the text, and a null Name gives null.
        /// </summary>
        public override String ToString()
        {
            return this.Name;
        }
    }
}
