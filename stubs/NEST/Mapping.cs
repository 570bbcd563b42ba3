// Stand-in for NEST 2.x's AutoMap: builds a type's Elasticsearch mapping and its document JSON from the attributes and property types.
namespace Nest
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Newtonsoft.Json.Serialization;

    internal static class TypeMapper
    {
        /// <summary>NEST names a type by its attribute, else by its lower-cased class name.</summary>
        internal static string TypeName(Type _type)
        {
            var attr = _type.GetCustomAttribute<ElasticsearchTypeAttribute>(false);
            return attr != null && !string.IsNullOrEmpty(attr.Name) ? attr.Name : _type.Name.ToLowerInvariant();
        }

        internal static string FieldName(string _propertyName)
        {
            return _propertyName.Length == 0 ? _propertyName : char.ToLowerInvariant(_propertyName[0]) + _propertyName.Substring(1);
        }

        /// <summary>The id comes from the attribute's IdProperty, else from a property named Id.</summary>
        internal static string GetId(object _document)
        {
            Type type = _document.GetType();
            var attr = type.GetCustomAttribute<ElasticsearchTypeAttribute>(false);
            string idName = attr != null && !string.IsNullOrEmpty(attr.IdProperty) ? attr.IdProperty : "Id";
            PropertyInfo prop = type.GetProperty(idName);
            object id = prop == null ? null : prop.GetValue(_document, null);
            return id == null ? null : id.ToString();
        }

        static IEnumerable<PropertyInfo> MappedProperties(Type _type)
        {
            return _type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0)
                .Where(p => { var a = p.GetCustomAttribute<ElasticsearchPropertyAttribute>(); return a == null || !a.Ignore; });
        }

        internal static JObject Mapping(Type _type)
        {
            return new JObject(new JProperty("properties", Properties(_type, 0)));
        }

        static JObject Properties(Type _type, int _depth)
        {
            var result = new JObject();
            foreach (PropertyInfo prop in MappedProperties(_type))
                result[FieldName(prop.Name)] = Field(prop.PropertyType, prop.GetCustomAttribute<ElasticsearchPropertyAttribute>(), _depth);
            return result;
        }

        static JObject Field(Type _type, ElasticsearchPropertyAttribute _attr, int _depth)
        {
            Type type = Nullable.GetUnderlyingType(_type) ?? _type;
            Type element = ElementType(type);
            var field = new JObject();

            if (_attr != null)
            {
                field["type"] = _attr.Type == "double" ? NumberType(type) : _attr.Type;
                var str = _attr as StringAttribute;
                if (str != null && str.Index != FieldIndexOption.Analyzed)
                    field["index"] = str.Index == FieldIndexOption.NotAnalyzed ? "not_analyzed" : "no";
                var nested = _attr as NestedAttribute;
                if (nested != null)
                {
                    if (nested.IncludeInAll)
                        field["include_in_all"] = true;
                    if (_depth < 8)
                        field["properties"] = Properties(element ?? type, _depth + 1);
                }
                return field;
            }

            if (element != null)
                return Field(element, null, _depth);
            if (type == typeof(string) || type == typeof(Guid) || type == typeof(char))
                field["type"] = "string";
            else if (type == typeof(DateTime) || type == typeof(DateTimeOffset))
                field["type"] = "date";
            else if (type == typeof(bool))
                field["type"] = "boolean";
            else if (type.IsPrimitive || type == typeof(decimal) || type.IsEnum)
                field["type"] = NumberType(type);
            else
            {
                field["type"] = "object";
                if (_depth < 8)
                    field["properties"] = Properties(type, _depth + 1);
            }
            return field;
        }

        static Type ElementType(Type _type)
        {
            if (_type == typeof(string) || !typeof(IEnumerable).IsAssignableFrom(_type))
                return null;
            if (_type.IsArray)
                return _type.GetElementType();
            Type generic = _type.GetInterfaces().Concat(new[] { _type })
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            return generic == null ? typeof(object) : generic.GetGenericArguments()[0];
        }

        static string NumberType(Type _type)
        {
            // Here short and byte map to integer, where NEST's AutoMap gives short and byte.
            if (_type == typeof(int) || _type == typeof(short) || _type == typeof(byte) || _type.IsEnum)
                return "integer";
            if (_type == typeof(long) || _type == typeof(uint) || _type == typeof(ulong))
                return "long";
            if (_type == typeof(float))
                return "float";
            return "double";
        }

        /// <summary>
        /// Json.NET's camel-casing lowercases a whole leading run of capitals, while FieldName
        /// lowers only the first letter, so a property named URL is serialized as url but mapped as
        /// uRL, where NEST uses one rule for both.
        /// </summary>
        static readonly JsonSerializerSettings s_settings = new JsonSerializerSettings
        {
            ContractResolver = new DocumentContractResolver(),
            NullValueHandling = NullValueHandling.Ignore,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };

        internal static string Serialize(object _value)
        {
            return JsonConvert.SerializeObject(_value, s_settings);
        }

        internal static T Deserialize<T>(JToken _token)
        {
            return _token.ToObject<T>(JsonSerializer.Create(s_settings));
        }

        /// <summary>camelCase field names, and no Ignore'd properties, as in the mapping.</summary>
        class DocumentContractResolver : CamelCasePropertyNamesContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty prop = base.CreateProperty(member, memberSerialization);
                var attr = member.GetCustomAttribute<ElasticsearchPropertyAttribute>();
                if (attr != null && attr.Ignore)
                    prop.Ignored = true;
                return prop;
            }
        }
    }
}
