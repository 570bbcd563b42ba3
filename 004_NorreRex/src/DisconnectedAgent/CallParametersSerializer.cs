using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NorreRex.Factories;

namespace NorreRex.DisconnectedAgent
{
    /// <summary>
    /// Writes a request's call parameters as JSON and reads them back with their own types, so
    /// the positional casts of WebServiceFactory.Invoke and of the callbacks hold after the queue.
    /// Each parameter is an object holding its type name and its value.
    /// </summary>
    public static class CallParametersSerializer
    {
        public static string Serialize(object[] _parameters)
        {
            JArray array = new JArray();
            if (_parameters != null)
            {
                foreach (object parameter in _parameters)
                {
                    JObject item = new JObject();
                    if (parameter != null)
                    {
                        item["Type"] = parameter.GetType().FullName;
                        item["Value"] = JToken.FromObject(parameter);
                    }
                    array.Add(item);
                }
            }
            return array.ToString(Formatting.None);
        }

        public static object[] Deserialize(string _json)
        {
            if (string.IsNullOrEmpty(_json))
            {
                return new object[0];
            }

            // Strings stay strings: dates are read back only where the stored type is DateTime.
            JArray array;
            using (JsonTextReader reader = new JsonTextReader(new StringReader(_json)) { DateParseHandling = DateParseHandling.None })
            {
                array = JArray.Load(reader);
            }
            object[] parameters = new object[array.Count];
            for (int i = 0; i < array.Count; i++)
            {
                JToken typeName = array[i]["Type"];
                if (typeName == null)
                {
                    continue;
                }
                Type type = TypeFactory.GetType((string)typeName);
                if (type == null)
                {
                    throw new TypeLoadException("Unknown call parameter type " + (string)typeName);
                }
                parameters[i] = array[i]["Value"].ToObject(type);
            }
            return parameters;
        }
    }
}
