using System;

namespace NorreRex.Helpers
{
    public static class StringHelper
    {
        /// <summary>
        /// Contains with a comparison rule, which the framework's string.Contains lacks.
        /// </summary>
        public static bool Contains(this string _source, string _value, StringComparison _comparison)
        {
            return _source.IndexOf(_value, _comparison) >= 0;
        }
    }
}
