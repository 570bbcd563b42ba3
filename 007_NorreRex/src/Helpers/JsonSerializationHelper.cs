/*
 * Serializes and deserializes objects with JavaScriptSerializer; both methods set it up the same
 * way, so DateTime values pass through DateTimeConverter in both directions.
 */
using NorreRex.Converters;
using System.Web.Script.Serialization;

namespace NorreRex.Helpers
{
    public class JsonSerializationHelper
    {
        public static string Serialize(object _obj)
        {
            JavaScriptSerializer jss = new JavaScriptSerializer();
            // Raises the length limit to its maximum so large JSON strings are not rejected by the
            // serializer.
            jss.MaxJsonLength = int.MaxValue;
            jss.RegisterConverters(new[] {
                new DateTimeConverter()
            });

            return jss.Serialize(_obj);
        }

        public static T Deserialize<T>(string _json)
        {
            JavaScriptSerializer jss = new JavaScriptSerializer();
            jss.MaxJsonLength = int.MaxValue;
            jss.RegisterConverters(new[] {
                new DateTimeConverter()
            });

            return jss.Deserialize<T>(_json);
        }
    }
}
