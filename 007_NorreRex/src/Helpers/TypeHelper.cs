/*
 * Converts loosely typed values, such as text or boxed numbers, into a requested .NET type.
 * ConvertToType(object, Type) does the main work. It returns early for matching, null and empty
 * cases, then branches on numeric types, Tristate, enums and a few other targets, using the
 * Tristate converters and IsNumericType along the way. It falls back to the caller's default when
 * the result is null or a step throws. The string overload resolves a type name to a Type and
 * passes it on; GetPortableTypeName and GetSecondsFromEpoch stand alone.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using NorreRex.Enums;
using NorreRex.Objects;

namespace NorreRex.Helpers
{
    public static class TypeHelper
    {
        /// <summary>
        /// Type.FullName of a closed generic type embeds the assembly-qualified names of its type
        /// arguments. For these three types a fixed name without that assembly detail is returned
        /// instead; all other types use FullName.
        /// </summary>
        public static string GetPortableTypeName(this Type _objectType)
        {
            if (_objectType == typeof(List<Answer>)) return "System.Collections.Generic.List`1[[NorreRex.Objects.Answer]]";
            if (_objectType == typeof(List<BlobPointer>)) return "System.Collections.Generic.List`1[[NorreRex.Objects.BlobPointer]]";
            if (_objectType == typeof(BiomeQueue<RecentlyViewedObject>)) return "NorreRex.Objects.BiomeQueue`1[[NorreRex.Objects.RecentlyViewedObject]]";
            return _objectType.FullName;
        }

        /// <summary>
        /// Returns only True or False, never null or NA, even though the return type is nullable.
        /// </summary>
        public static Tristate? ConvertBoolToTristate(bool _value)
        {
            if (_value)
            {
                return Tristate.True;
            }
            else
            {
                return Tristate.False;
            }
        }

        /// <summary>
        /// Both False and NA map to false.
        /// </summary>
        public static bool ConvertTristateToBool(Tristate _value)
        {
            if (_value == Tristate.True)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Null or empty text gives null, and so does whitespace-only text, because the
        /// IsNullOrWhiteSpace block is skipped. Matching ignores case. For example, Yes gives True,
        /// N/A gives NA, and unknown text such as maybe throws FormatException.
        /// </summary>
        public static Tristate? ConvertStringToTristate(string _value)
        {
            if (String.IsNullOrEmpty(_value))
            {
                return null;
            }
            
            Tristate? convertedValue = null;
            if (String.IsNullOrWhiteSpace(_value) == false)
            {
                switch (_value.ToLower())
                {
                    case "yes":
                    case "y":
                    case "true":
                    case "t":
                    case "viewed":
                        convertedValue = Tristate.True;
                        break;
                    case "false":
                    case "f":
                    case "no":
                    case "n":
                    case "not viewed":
                        convertedValue = Tristate.False;
                        break;
                    case "na":
                    case "n/a":
                    case "n\\a":
                    case "n-a":
                    case "n a":
                    case "notapplicable":
                    case "not applicable":
                    case "not-applicable":
                        convertedValue = Tristate.NA;
                        break;
                    default:
                        break;
                }
                //if it's still null, throw an error.
                if (convertedValue == null)
                {
                    throw new FormatException(String.Format("Couldn't parse {0} to a Tristate.", _value));
                }
            }
            return convertedValue;
        }

        /// <summary>
        /// ToUniversalTime treats Unspecified as local and leaves Utc unchanged. The int cast drops
        /// fractional seconds, so 1970-01-01 00:01:30.9 UTC gives 90.
        /// </summary>
        public static int GetSecondsFromEpoch(DateTime _date)
        {
            return (int)(_date.ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds;
        }

        /// <summary>
        /// Tries the name under each prefix, ignoring case, and converts with the first type found;
        /// for example, Int32 resolves to System.Int32. Both NorreRex prefixes search the same
        /// assembly. If no type is found, _default is returned and _value is not converted.
        /// </summary>
        public static Object ConvertToType(Object _value, String _typeName, Object _default = null)
        {
            Dictionary<string, Assembly> searchSpace = new Dictionary<string, Assembly>();
            searchSpace.Add("System.", typeof(String).Assembly);
            searchSpace.Add("NorreRex.Objects.", typeof(Item).Assembly);
            searchSpace.Add("NorreRex.Enums.", typeof(Item).Assembly);

            foreach (KeyValuePair<string, Assembly> kvp in searchSpace)
            {
                Type resolvedType = kvp.Value.GetType(kvp.Key + _typeName, false, true);
                if (resolvedType != null)
                {
                    return TypeHelper.ConvertToType(_value, resolvedType, _default);
                }
            }

            return _default;
        }

        //DYNGEN24402 More thorough type checking here. Also, full support for tristate and enum mapping conversion.
        public static Object ConvertToType(Object _value, Type _typeof, Object _default = null)
        {
            // A null or object target means no conversion is wanted, so the value comes back as
            // is, even when it is null.
            if (_typeof == null || _typeof == typeof(object))
            {
                return _value;
            }

            if (_value != null && _value.GetType() == _typeof)
            {
                return _value;
            }

            //DYNGEN75998 Added testing of nullable versions of entity (class) types. (added IsSubClassOf)
            //DYNGEN-76053 BUG - Nullable test failed when asking for very first case.
            if ((_value != null && _value.GetType() == Nullable.GetUnderlyingType(_typeof)))
            {
                // A boxed int? reports int, so 5 requested as int? is returned here unchanged.
                return _value;
            }

            // A null value for a nullable target gives _default, which is null unless the caller
            // passes one.
            if (_value == null && Nullable.GetUnderlyingType(_typeof) != null)
            {
                return _default;
            }

            // Null, or a value whose ToString is empty, gives _default when a default is supplied
            // or the target derives from AbstractObject. Otherwise conversion continues so the
            // branches below can handle it.
            if ((_value == null
                || String.IsNullOrEmpty(_value.ToString()))
                && (_default != null || _typeof.IsSubclassOf(typeof(AbstractObject))))
            {
                return _default;
            }

            // Reached only when the previous test did not apply; DBNull also yields _default.
            if (_value == System.DBNull.Value)
            {
                return _default;
            }

            try
            {
                // Numeric targets, nullable or not, use the matching Convert method. Convert
                // throws on text such as abc or on values out of range, for example 300 to byte,
                // and the catch turns that into _default.
                if (IsNumericType(_typeof))
                {
                    if (_value is String && String.IsNullOrEmpty((String)_value))
                    {
                        return _default;
                    }
                    else if (_typeof == typeof(int) || _typeof == typeof(int?))
                    {
                        _value = Convert.ToInt32(_value);
                    }
                    else if (_typeof == typeof(long) || _typeof == typeof(long?))
                    {
                        _value = Convert.ToInt64(_value);
                    }
                    else if (_typeof == typeof(uint) || _typeof == typeof(uint?))
                    {
                        _value = Convert.ToUInt32(_value);
                    }
                    else if (_typeof == typeof(ulong) || _typeof == typeof(ulong?))
                    {
                        _value = Convert.ToUInt64(_value);
                    }
                    else if (_typeof == typeof(short) || _typeof == typeof(short?))
                    {
                        _value = Convert.ToInt16(_value);
                    }
                    else if (_typeof == typeof(ushort) || _typeof == typeof(ushort?))
                    {
                        _value = Convert.ToUInt16(_value);
                    }
                    else if (_typeof == typeof(double) || _typeof == typeof(double?))
                    {
                        _value = Convert.ToDouble(_value);
                    }
                    else if (_typeof == typeof(float) || _typeof == typeof(float?))
                    {
                        // Float goes through decimal, so the text 1.5 becomes 1.5m and then 1.5f.
                        _value = (float)Convert.ToDecimal(_value);
                    }
                    else if (_typeof == typeof(decimal) || _typeof == typeof(decimal?))
                    {
                        _value = Convert.ToDecimal(_value);
                    }
                    else if (_typeof == typeof(byte) || _typeof == typeof(byte?))
                    {
                        _value = Convert.ToByte(_value);
                    }
                    else if (_typeof == typeof(sbyte) || _typeof == typeof(sbyte?))
                    {
                        _value = Convert.ToSByte(_value);
                    }
                }
                else if (_typeof == typeof(Tristate) || _typeof == typeof(Tristate?))
                {
                    // Text goes through ConvertStringToTristate, whose FormatException ends in the
                    // catch and yields _default. A number is cast to Tristate by its integer
                    // value. Anything else becomes null and then _default.
                    if (_value is String)
                    {
                        _value = ConvertStringToTristate(_value as String);
                    }
                    else if (_value is Boolean)
                    {
                        _value = ConvertBoolToTristate((Boolean)_value);
                    }
                    else if (_value != null && IsNumericType(_value))
                    {
                        _value = (Tristate)ConvertToType(_value, typeof(int));
                    }
                    else
                    {
                        _value = null;
                    }
                }

                //DYNGEN24402 added a test for enum mapping here.
                else if (TypeHelper.IsEnum(_typeof, ref _typeof))
                {
                    // IsEnum has already swapped a nullable enum target for its enum type through
                    // the ref argument. Text is parsed by name or number, ignoring case; a number
                    // goes through int to Enum.ToObject; anything else becomes null.
                    if (_value is String)
                    {
                        _value = Enum.Parse(_typeof, _value.ToString(), true);
                    }
                    else if (_value != null && IsNumericType(_value))
                    {
                        _value = Enum.ToObject(_typeof, (int)ConvertToType(_value, typeof(int)));
                    }
                    else
                    {
                        _value = null;
                    }
                }

                else
                {
                    // Only text is parsed for DateTime targets; other values go on to the checks
                    // below unchanged.
                    if (_value is String)
                    {

                        if (_typeof == typeof(DateTime) || _typeof == typeof(Nullable<DateTime>))
                        {

                            if (String.IsNullOrEmpty(_value.ToString()))
                            {
                                _value = null;
                            }
                            else if (DateTime.TryParseExact(_value.ToString(), "O", System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.RoundtripKind, out DateTime _dtValue))
                            {
                                // Round-trip text for year 1, such as 0001-01-01T00:00:00.0000000,
                                // counts as no date, so it becomes null and then _default.
                                if (_dtValue.Year == 1)
                                {
                                    _value = null;
                                }
                                else
                                {
                                    _value = _dtValue;
                                }
                            }
                            else
                            {
                                // Text not in round-trip format falls back to Convert.ToDateTime,
                                // which uses the current culture and throws on text it cannot
                                // read, leading to _default.
                                _value = Convert.ToDateTime((String)_value);
                            }
                        }
                    }

                    // Boolean.TryParse accepts only true or false, ignoring case and surrounding
                    // whitespace; other text becomes null.
                    if (_typeof == typeof(Boolean) || _typeof == typeof(Boolean?))
                    {
                        if (_value is String && Boolean.TryParse(_value.ToString(), out bool _result))
                        {
                            _value = _result;
                        }
                        //DYNGEN24402 Added test for tristate type here.
                        else if (_value is Tristate)
                        {
                            _value = ConvertTristateToBool((Tristate)_value);
                        }
                        //DYNGEN-51540 Will properly evaluate Decimal, Double and other scripted "numeric" types here as well, in order to properly treat "0.0" doubles as false. Potentially related to many numeric constant, but unknown operator error messages.
                        else if (_value != null && IsNumericType(_value))
                        {
                            // Numbers are rounded to int first, so 0.0 and 0.4 give false while
                            // 2.7 gives true. A value outside the int range fails the inner
                            // conversion; unboxing the resulting null then throws, and the outer
                            // catch returns _default.
                            if ((int)ConvertToType(_value, typeof(int)) == 0)
                            {
                                _value = false;
                            }
                            else
                            {
                                _value = true;
                            }
                        }
                        else
                        {
                            _value = null;
                        }
                    }
                    else if (_typeof == typeof(Guid) || _typeof == typeof(Guid?))
                    {
                        // Only text that Guid.TryParse accepts is converted; anything else becomes
                        // null and then _default.
                        if (_value is String && Guid.TryParse(_value.ToString(), out Guid _nGuid))
                        {
                            _value = _nGuid;
                        }
                        else
                        {
                            _value = null;
                        }
                    }
                    else if ((_typeof == typeof(String))
                        && (_value != null))
                    {
                        // Non-string values become text through Convert.ToString. Targets that
                        // match no branch leave _value as it was.
                        _value = Convert.ToString(_value);
                    }
                }


                // Any branch that produced null, such as Guid text that does not parse, resolves
                // here to the caller's default.
                if (_value == null)
                {
                    _value = _default;
                }
            }
            catch (Exception e)
            {

                // Every exception from the conversions, including FormatException and
                // OverflowException, yields _default.
                _value = _default;
            }

            return _value;
        }

        /// <summary>
        /// Eleven CLR numeric types. Bool, char, enums and Tristate are not in the set, so they are
        /// not treated as numeric here.
        /// </summary>
        private static readonly HashSet<Type> NUMERIC_TYPES = new HashSet<Type> {
		typeof(int), typeof(double), typeof(decimal),
		typeof(long), typeof(short), typeof(sbyte),
		typeof(byte), typeof(ulong), typeof(ushort),
		typeof(uint), typeof(float)
	};

        /// <summary>
        /// A boxed nullable reports its underlying type, so a boxed int? counts as numeric. The
        /// argument must not be null, since GetType is called on it.
        /// </summary>
        public static bool IsNumericType(this object o)
        {
            return IsNumericType(o.GetType());
        }

        /// <summary>
        /// Nullable.GetUnderlyingType returns null for a non-nullable type, and the set holds no
        /// null, so such types fail the second test.
        /// </summary>
        public static bool IsNumericType(Type _type)
        {
            return NUMERIC_TYPES.Contains(_type) || NUMERIC_TYPES.Contains(Nullable.GetUnderlyingType(_type));
        }

        /// <summary>
        /// _finalType is written only for a nullable enum, which yields its underlying enum type.
        /// For a plain enum it is left as passed, so callers pass the same type, as ConvertToType
        /// does with ref _typeof.
        /// </summary>
        public static bool IsEnum(Type _type, ref Type _finalType)
        {
            if (_type.IsEnum)
            {
                return true;
            }
            else
            {
                _type = Nullable.GetUnderlyingType(_type);
                if (_type != null && _type.IsEnum)
                {
                    _finalType = _type;
                    return true;
                }
            }
            return false;
        }
    }
}
