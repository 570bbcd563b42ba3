// Stand-in for NEST 2.x's fluent descriptors the callers use: index creation and templates with AutoMap'd mappings, and searches with from/size and bool/must/term queries.
namespace Nest
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Newtonsoft.Json.Linq;

    public class MappingsDescriptor
    {
        internal readonly JObject Mappings = new JObject();

        public MappingsDescriptor Map<T>(Func<TypeMappingDescriptor<T>, TypeMappingDescriptor<T>> _selector) where T : class
        {
            TypeMappingDescriptor<T> mapping = _selector(new TypeMappingDescriptor<T>());
            Mappings[TypeMapper.TypeName(typeof(T))] = mapping.Mapping;
            return this;
        }
    }

    public class TypeMappingDescriptor<T> where T : class
    {
        internal JObject Mapping = new JObject();

        /// <summary>Maps every property of T from its attributes and type.</summary>
        public TypeMappingDescriptor<T> AutoMap()
        {
            Mapping = TypeMapper.Mapping(typeof(T));
            return this;
        }
    }

    public class CreateIndexDescriptor
    {
        internal readonly string Index;
        internal JObject MappingsBody;

        public CreateIndexDescriptor(string _index)
        {
            Index = _index;
        }

        public CreateIndexDescriptor Mappings(Func<MappingsDescriptor, MappingsDescriptor> _selector)
        {
            MappingsBody = _selector(new MappingsDescriptor()).Mappings;
            return this;
        }

        internal JObject Body()
        {
            var body = new JObject();
            if (MappingsBody != null)
                body["mappings"] = MappingsBody;
            return body;
        }
    }

    public class PutIndexTemplateDescriptor
    {
        string m_template;
        JObject m_mappings;

        /// <summary>The index name pattern the template applies to, e.g. "logs*".</summary>
        public PutIndexTemplateDescriptor Template(string _pattern)
        {
            m_template = _pattern;
            return this;
        }

        public PutIndexTemplateDescriptor Mappings(Func<MappingsDescriptor, MappingsDescriptor> _selector)
        {
            m_mappings = _selector(new MappingsDescriptor()).Mappings;
            return this;
        }

        internal JObject Body()
        {
            var body = new JObject();
            if (m_template != null)
                body["template"] = m_template;
            if (m_mappings != null)
                body["mappings"] = m_mappings;
            return body;
        }
    }

    public class QueryContainer
    {
        internal readonly JObject Json;

        internal QueryContainer(JObject _json)
        {
            Json = _json;
        }
    }

    public class QueryContainerDescriptor<T> where T : class
    {
        public QueryContainer Term(string _field, object _value)
        {
            return new QueryContainer(new JObject(new JProperty("term", new JObject(new JProperty(_field, JToken.FromObject(_value is Guid ? _value.ToString() : _value))))));
        }

        public QueryContainer Bool(Func<BoolQueryDescriptor<T>, BoolQueryDescriptor<T>> _selector)
        {
            return new QueryContainer(new JObject(new JProperty("bool", _selector(new BoolQueryDescriptor<T>()).Body())));
        }
    }

    public class BoolQueryDescriptor<T> where T : class
    {
        readonly List<QueryContainer> m_must = new List<QueryContainer>();

        /// <summary>Every one of these queries must match.</summary>
        public BoolQueryDescriptor<T> Must(params Func<QueryContainerDescriptor<T>, QueryContainer>[] _queries)
        {
            m_must.AddRange(_queries.Select(q => q(new QueryContainerDescriptor<T>())).Where(q => q != null));
            return this;
        }

        internal JObject Body()
        {
            // An empty Must still gives "must": [] here, while NEST treats a bool query with no
            // clauses as conditionless and leaves it out.
            return new JObject(new JProperty("must", new JArray(m_must.Select(q => q.Json))));
        }
    }

    public class SearchDescriptor<T> where T : class
    {
        int? m_from;
        int? m_size;
        QueryContainer m_query;

        public SearchDescriptor<T> From(int _from)
        {
            m_from = _from;
            return this;
        }

        public SearchDescriptor<T> Size(int _size)
        {
            m_size = _size;
            return this;
        }

        public SearchDescriptor<T> Query(Func<QueryContainerDescriptor<T>, QueryContainer> _query)
        {
            m_query = _query(new QueryContainerDescriptor<T>());
            return this;
        }

        internal JObject Body()
        {
            var body = new JObject();
            if (m_from.HasValue)
                body["from"] = m_from.Value;
            if (m_size.HasValue)
                body["size"] = m_size.Value;
            if (m_query != null)
                body["query"] = m_query.Json;
            return body;
        }
    }
}
