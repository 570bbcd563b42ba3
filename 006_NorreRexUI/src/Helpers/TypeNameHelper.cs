/*
 * Converts in both directions between a fixed set of CLR types and short type labels, returning
 * null for anything outside that set.
 */
using System;

namespace NorreRex.UI.Helpers
{
    class TypeNameHelper
    {
        public static string TypeToString(Type _type)
        {
            if (_type == typeof(bool))
                return "Boolean";
            if (_type == typeof(NorreRex.Enums.Tristate))
                return "Tristate";
            if (_type == typeof(string))
                return "String";
            // A double is labelled "Decimal", and StringToType maps "Decimal" back to double, not
            // to System.Decimal.
            if (_type == typeof(double))
                return "Decimal";
            if (_type == typeof(int))
                return "Integer";
            if (_type == typeof(long))
                return "64Integer";
            if (_type == typeof(NorreRex.Objects.QueuedObject))
                return "Complex";
            return null;
        }

        public static Type StringToType(string _string)
        {
            // Upper-casing makes the lookup case-insensitive, so "integer" and "Integer" both give
            // int. The argument must not be null, because ToUpper is called on it.
            string s = _string.ToUpper();
            if (s == "BOOLEAN")
                return typeof(bool);
            if (s == "TRISTATE")
                return typeof(NorreRex.Enums.Tristate);
            if (s == "STRING")
                return typeof(string);
            if (s == "DECIMAL")
                return typeof(double);
            if (s == "64INTEGER")
                return typeof(long);
            if (s == "INTEGER")
                return typeof(int);
            return null;
        }
    }
}
