// Stand-in for NEST 2.x's ConnectionSettings and ElasticClient: GetIndex, CreateIndex, PutIndexTemplate, Search, Index and Delete as plain HTTP calls to one Elasticsearch node.
namespace Nest
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;

    using Newtonsoft.Json.Linq;

    public class ConnectionSettings
    {
        public ConnectionSettings(Uri _node)
        {
            Node = _node;
        }

        public Uri Node { get; private set; }

        internal string DefaultIndexName { get; private set; }

        public ConnectionSettings DefaultIndex(string _index)
        {
            DefaultIndexName = _index;
            return this;
        }
    }

    public class ServerError
    {
        public int Status { get; internal set; }

        /// <summary>
        /// Here this is a string holding either the body's error JSON or the raw reply, while NEST
        /// 2.x gives an Error object with its type and reason.
        /// </summary>
        public string Error { get; internal set; }
    }

    public class ResponseBase
    {
        internal int StatusCode;
        internal JObject Body;

        /// <summary>True when the node answered with a 2xx status.</summary>
        public bool IsValid => StatusCode >= 200 && StatusCode < 300;

        /// <summary>Null on success; else the status and the node's error text.</summary>
        public ServerError ServerError { get; internal set; }
    }

    public class GetIndexResponse : ResponseBase
    {
        public IReadOnlyDictionary<string, JObject> Indices { get; internal set; }
    }

    public class CreateIndexResponse : ResponseBase
    {
    }

    public class PutIndexTemplateResponse : ResponseBase
    {
    }

    public class IndexResponse : ResponseBase
    {
    }

    public class DeleteResponse : ResponseBase
    {
        public bool Found { get; internal set; }
    }

    public class SearchResponse<T> : ResponseBase where T : class
    {
        public IReadOnlyCollection<T> Documents { get; internal set; }

        public long Total { get; internal set; }
    }

    public class ElasticClient
    {
        readonly ConnectionSettings m_settings;

        public ElasticClient(ConnectionSettings _settings)
        {
            m_settings = _settings;
        }

        string DefaultIndex
        {
            get
            {
                if (string.IsNullOrEmpty(m_settings.DefaultIndexName))
                    throw new InvalidOperationException("No default index is set on the connection settings.");
                return m_settings.DefaultIndexName;
            }
        }

        /// <summary>An index that does not exist gives a response with no indices.</summary>
        public GetIndexResponse GetIndex(string _index)
        {
            var response = Send<GetIndexResponse>("GET", Uri.EscapeDataString(_index), null);
            var indices = new Dictionary<string, JObject>();
            if (response.IsValid && response.Body != null)
                foreach (JProperty prop in response.Body.Properties())
                    indices[prop.Name] = prop.Value as JObject;
            response.Indices = indices;
            return response;
        }

        public CreateIndexResponse CreateIndex(CreateIndexDescriptor _descriptor)
        {
            return Send<CreateIndexResponse>("PUT", Uri.EscapeDataString(_descriptor.Index), _descriptor.Body().ToString());
        }

        public PutIndexTemplateResponse PutIndexTemplate(string _name, Func<PutIndexTemplateDescriptor, PutIndexTemplateDescriptor> _selector)
        {
            return Send<PutIndexTemplateResponse>("PUT", "_template/" + Uri.EscapeDataString(_name), _selector(new PutIndexTemplateDescriptor()).Body().ToString());
        }

        public SearchResponse<T> Search<T>(Func<SearchDescriptor<T>, SearchDescriptor<T>> _selector) where T : class
        {
            string path = string.Format("{0}/{1}/_search", Uri.EscapeDataString(DefaultIndex), Uri.EscapeDataString(TypeMapper.TypeName(typeof(T))));
            var response = Send<SearchResponse<T>>("POST", path, _selector(new SearchDescriptor<T>()).Body().ToString());
            var documents = new List<T>();
            JToken hits = response.Body == null ? null : response.Body["hits"];
            if (response.IsValid && hits != null)
            {
                JToken total = hits["total"];
                response.Total = total == null ? 0 : total.Type == JTokenType.Object ? (long)total["value"] : (long)total;
                foreach (JToken hit in hits["hits"] ?? new JArray())
                    if (hit["_source"] != null)
                        documents.Add(TypeMapper.Deserialize<T>(hit["_source"]));
            }
            response.Documents = documents;
            return response;
        }

        /// <summary>Indexes (adds or replaces) the document under its id in the default index.</summary>
        public IndexResponse Index<T>(T _document) where T : class
        {
            string id = TypeMapper.GetId(_document);
            string path = string.Format("{0}/{1}", Uri.EscapeDataString(DefaultIndex), Uri.EscapeDataString(TypeMapper.TypeName(typeof(T))));
            return id == null
                ? Send<IndexResponse>("POST", path, TypeMapper.Serialize(_document))
                : Send<IndexResponse>("PUT", path + "/" + Uri.EscapeDataString(id), TypeMapper.Serialize(_document));
        }

        public DeleteResponse Delete<T>(string _id) where T : class
        {
            string path = string.Format("{0}/{1}/{2}", Uri.EscapeDataString(DefaultIndex), Uri.EscapeDataString(TypeMapper.TypeName(typeof(T))), Uri.EscapeDataString(_id));
            var response = Send<DeleteResponse>("DELETE", path, null);
            JToken found = response.Body == null ? null : response.Body["found"];
            JToken result = response.Body == null ? null : response.Body["result"];
            response.Found = response.IsValid && (found != null ? (bool)found : result == null || (string)result == "deleted");
            return response;
        }

        TResponse Send<TResponse>(string _method, string _path, string _body) where TResponse : ResponseBase, new()
        {
            var request = (HttpWebRequest)WebRequest.Create(new Uri(m_settings.Node, _path));
            request.Method = _method;
            request.ContentType = "application/json";
            if (_body != null)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(_body);
                using (Stream s = request.GetRequestStream())
                    s.Write(bytes, 0, bytes.Length);
            }

            var response = new TResponse();
            HttpWebResponse http;
            try
            {
                http = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse)
            {
                http = (HttpWebResponse)ex.Response;
            }

            using (http)
            using (var reader = new StreamReader(http.GetResponseStream(), Encoding.UTF8))
            {
                response.StatusCode = (int)http.StatusCode;
                string text = reader.ReadToEnd();
                if (text.TrimStart().StartsWith("{"))
                    response.Body = JObject.Parse(text);
                if (!response.IsValid)
                {
                    JToken error = response.Body == null ? null : response.Body["error"];
                    response.ServerError = new ServerError { Status = response.StatusCode, Error = error == null ? text : error.ToString() };
                }
            }
            return response;
        }
    }
}
