/*
 * Connects to an Elasticsearch host in two ways: a NEST ElasticClient, and raw JSON requests sent
 * through HttpWebRequest. Both constructors end by building m_client on a Uri made from m_host,
 * with an optional default index. On the raw path, GetElasticResults builds a POST to
 * host/index/_search with CreateRequest, writes the query body with SendData, then reads and
 * deserializes the reply with GetResponseObject, which gives default(T) on a 404. m_host and
 * m_system are static, so every instance of every subclass shares them. The database constructor
 * keeps the first host it finds, while the host-string constructor overwrites it for all
 * instances.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NorreRex.Database.Configuration;
using NorreRex.Enums;
using NorreRex.Indexing.Objects;
using NorreRex.Objects;
using Nest;
using NorreRex.Helpers;
using System.Text;

namespace NorreRex.ServerData.Managers
{
    using System.Net;
    using System.Web.Script.Serialization;

    public abstract class AbstractElasticManager
    {
        protected ElasticClient m_client;

        /// <summary>
        /// Static and shared. The config constructor reads it from the database only while it is
        /// still null, so a value set earlier by either constructor wins.
        /// </summary>
        protected static string m_host = null;
        /// <summary>
        /// Cached on the first config-constructor call; later instances reuse it even though they
        /// still create a SystemManager.
        /// </summary>
        protected static BiomeSystem m_system;
        protected ServerObjectManager m_som;
        protected DatabaseConfig m_dbConfig;
        protected string m_chandName;
        protected string m_indexName;

        public string ChandelierName => m_chandName;

        /// <summary>
        /// Being private, it cannot be chained to from a subclass, so every derived class must go
        /// through one of the two public constructors.
        /// </summary>
        private AbstractElasticManager()
        {

        }

        public AbstractElasticManager(string _elasticHost, string _chandName, string _defaultIndex = null)
        {
            m_host = _elasticHost;
            Uri node = new Uri(m_host);
            m_chandName = _chandName;
            // _defaultIndex is a format string whose {0} takes the chandelier name, e.g.
            // "{0}_Data" with "North" gives "north_data"; lowercasing is needed because
            // Elasticsearch index names must be lowercase. A null or empty format leaves the index
            // empty and sets no default.
            m_indexName = string.IsNullOrEmpty(_defaultIndex) ? string.Empty : string.Format(_defaultIndex, m_chandName).ToLower();
            ConnectionSettings settings = new ConnectionSettings(node);
            if ( !string.IsNullOrEmpty(m_indexName) ) settings.DefaultIndex(m_indexName);

            m_client = new ElasticClient(settings);
        }

        public AbstractElasticManager(DatabaseConfig _config, string _defaultIndex = null)
        {
            m_dbConfig = _config;
            m_som = new ServerObjectManager(_config, true);

            SystemManager systemManager = new SystemManager(_config);
            if ( m_system == null ) m_system = systemManager.GetSystem();
            if (m_host == null)
            {
                // A missing entry comes back with a null Value, which is turned into an exception
                // instead of an unusable Uri.
                KeyValuePair<Guid, string> hostFromDB = systemManager.GetSysInfo(m_system.Guid, GuidConstants.SYS_INFO_INDEX_HOST); // Read from Database
                if ( hostFromDB.Value == null )
                    throw new Exception("Unable to find system info for SYS_INFO_INDEX_HOST.");
                m_host = hostFromDB.Value;
            }
            // Unlike the host, the chandelier name is read from the database on every
            // construction.
            KeyValuePair<Guid, string> chandNameKVP = systemManager.GetSysInfo(m_system.Guid, GuidConstants.SYS_INFO_PRIVENEX_NAME); // Read from Database
            if ( chandNameKVP.Value == null )
                throw new Exception("Unable to find system info for SYS_INFO_CHAND_NAME.");
            m_chandName = chandNameKVP.Value;
            m_indexName = string.IsNullOrEmpty(_defaultIndex) ? string.Empty : string.Format(_defaultIndex, m_chandName).ToLower();
            Uri node = new Uri(m_host);

            ConnectionSettings settings = new ConnectionSettings(node);
            if ( !string.IsNullOrEmpty(m_indexName) ) settings.DefaultIndex(m_indexName);

            m_client = new ElasticClient(settings);
        }

        public string GetHost()
        {
            return m_host;
        }

        protected ElasticResults<T> GetElasticResults<T>(string _query) where T : class
        {
            HttpWebRequest request = CreateRequest("POST", m_indexName, "application/json", "_search");
            SendData(request, _query);
            return GetResponseObject<ElasticResults<T>>(request);
        }

        /// <summary>
        /// Joins host, optional method and each extra argument's ToString with "/"; arguments are
        /// not escaped.
        /// </summary>
        protected HttpWebRequest CreateRequest(string _httpVerb, string _webMethod, string _contentType, params object[] list)
        {
            var pathParts = new List<string>();
            pathParts.Add(m_host);

            if (!string.IsNullOrEmpty(_webMethod)) pathParts.Add(_webMethod);

            if (list.Length > 0)
            {
                pathParts.AddRange(list.Select(o => o.ToString()));
            }
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(string.Join("/", pathParts));
            request.Method = _httpVerb;
            request.ContentType = _contentType;
            return request;
        }

        protected static string GetResponseString(HttpWebRequest _request)
        {
            try
            {
                using (var response = _request.GetResponse())
                using (var responseStream = response.GetResponseStream())
                using (var sr = new StreamReader(responseStream))
                    return sr.ReadToEnd();
            }
            catch (WebException wex)
            {
                // A 404 is treated as "no result" and reported as null, which GetResponseObject
                // turns into default(T).
                if (wex.Response != null && ((HttpWebResponse)wex.Response).StatusCode == HttpStatusCode.NotFound)
                {
                    // Normal for first time checking for a record that may not exist, or for retried queries when the record was deleted.
                    return null;
                }
                else // Some other WebExceptions need to be reported back.
                {
                    // Reading the error body is best effort: any failure there, including a null
                    // Response, is swallowed, so the bare throw below still rethrows the original
                    // WebException with its stack trace.
                    try
                    {
                        string errormessage = new StreamReader(wex.Response.GetResponseStream()).ReadToEnd();
                        TraceFileHelper.Exception("WebRequest failed with error, " + errormessage);
                    }
                    catch { }
                    throw;
                }
            }
        }

        protected static T GetResponseObject<T>(HttpWebRequest _request)
        {
            string result = GetResponseString(_request);
            // Null here means a 404, so reference types come back as null rather than failing in
            // the deserializer.
            if (result == null) return default(T);

            JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();
            // Raised to the maximum because the serializer's default limit is far smaller than a
            // large search response can be.
            javaScriptSerializer.MaxJsonLength = int.MaxValue;


            return javaScriptSerializer.Deserialize<T>(result);
        }

        protected static void SendData(HttpWebRequest _request, string _data)
        {
            // Text is encoded as UTF-8, then passed on through the byte and stream overloads to
            // the request body.
            SendData(_request, Encoding.UTF8.GetBytes(_data));
        }

        protected static void SendData(HttpWebRequest _request, byte[] _data)
        {
            using (var memStreamRequest = new MemoryStream(_data))
            {
                SendData(_request, memStreamRequest);
            }
        }

        protected static void SendData(HttpWebRequest _request, Stream _stream)
        {
            // The body must be written and this stream closed before GetResponse is called, which
            // is the order GetElasticResults follows.
            using (Stream stream = _request.GetRequestStream())
            {
                _stream.CopyTo(stream);
            }
        }

    }
}
