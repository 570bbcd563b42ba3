using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web.Script.Serialization;

namespace NorreRex.Converters
{
    /// <summary>
    /// Writes a DateTime as {"DateTime": "&lt;ISO 8601 round-trip text&gt;"} and reads it back
    /// with its kind, instead of the serializer's "\/Date(ms)\/" form, which drops the kind.
    /// </summary>
    public class DateTimeConverter : JavaScriptConverter
    {
        private const string KEY = "DateTime";

        public override IEnumerable<Type> SupportedTypes
        {
            get { return new[] { typeof(DateTime), typeof(DateTime?) }; }
        }

        public override IDictionary<string, object> Serialize(object _obj, JavaScriptSerializer _serializer)
        {
            var result = new Dictionary<string, object>();
            if (_obj is DateTime)
                result[KEY] = ((DateTime)_obj).ToString("o", CultureInfo.InvariantCulture);
            return result;
        }

        public override object Deserialize(IDictionary<string, object> _dictionary, Type _type, JavaScriptSerializer _serializer)
        {
            object value;
            if (_dictionary == null || !_dictionary.TryGetValue(KEY, out value) || value == null)
                return _type == typeof(DateTime) ? (object)default(DateTime) : null;
            return DateTime.Parse(value.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }
    }
}
