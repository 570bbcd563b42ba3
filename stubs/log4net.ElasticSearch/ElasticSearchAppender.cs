// Stand-in for log4net.ElasticSearch.ElasticSearchAppender: buffers log4net events and sends each full buffer to Elasticsearch's _bulk API as "logEvent" documents.
namespace log4net.ElasticSearch
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Text;

    using log4net.Appender;
    using log4net.Core;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;

    public class ElasticSearchAppender : BufferingAppenderSkeleton
    {
        string m_server = "localhost";
        int m_port = 9200;
        string m_index = "logs";
        bool m_rolling;

        /// <summary>camelCase field names, as NEST maps the logEvent type.</summary>
        static readonly JsonSerializerSettings s_json = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };

        /// <summary>
        /// "Server=host;Index=name;Port=9200;rolling=true"; with rolling the day (yyyy.MM.dd) is
        /// added to the index name.
        /// </summary>
        public string ConnectionString { get; set; }

        public override void ActivateOptions()
        {
            foreach (string part in (ConnectionString ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = part.IndexOf('=');
                if (eq < 0)
                    continue;
                string key = part.Substring(0, eq).Trim().ToLowerInvariant();
                string value = part.Substring(eq + 1).Trim();
                switch (key)
                {
                    case "server": m_server = value; break;
                    case "port": m_port = int.Parse(value); break;
                    case "index": m_index = value; break;
                    case "rolling": m_rolling = bool.Parse(value); break;
                }
            }
            base.ActivateOptions();
        }

        protected override void SendBuffer(LoggingEvent[] events)
        {
            var body = new StringBuilder();
            foreach (LoggingEvent e in events)
            {
                string index = m_rolling ? string.Format("{0}-{1:yyyy.MM.dd}", m_index, e.TimeStampUtc) : m_index;
                body.Append(JsonConvert.SerializeObject(new { index = new { _index = index, _type = "logEvent" } })).Append('\n');
                body.Append(JsonConvert.SerializeObject(ToDocument(e), s_json)).Append('\n');
            }

            try
            {
                var request = (HttpWebRequest)WebRequest.Create(string.Format("http://{0}:{1}/_bulk", m_server, m_port));
                request.Method = "POST";
                request.ContentType = "application/x-ndjson";
                byte[] bytes = Encoding.UTF8.GetBytes(body.ToString());
                using (Stream s = request.GetRequestStream())
                    s.Write(bytes, 0, bytes.Length);
                using (request.GetResponse())
                {
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.Error("Failed to send log events to Elasticsearch at " + m_server + ":" + m_port, ex);
            }
        }

        static Dictionary<string, object> ToDocument(LoggingEvent _event)
        {
            var doc = new Dictionary<string, object>();
            doc["timeStamp"] = _event.TimeStampUtc.ToString("o");
            doc["level"] = _event.Level == null ? null : _event.Level.DisplayName;
            doc["loggerName"] = _event.LoggerName;
            doc["threadName"] = _event.ThreadName;
            doc["hostName"] = Environment.MachineName;
            doc["message"] = _event.RenderedMessage;
            doc["messageObject"] = _event.MessageObject is string ? null : _event.MessageObject;
            doc["exception"] = _event.ExceptionObject == null ? null : _event.ExceptionObject.ToString();
            return doc;
        }
    }
}
