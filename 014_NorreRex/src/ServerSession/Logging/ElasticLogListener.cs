/*
 * Forwards System.Diagnostics trace output to a named log4net logger whose appender from
 * log4net.ElasticSearch sends events to an Elasticsearch host. The host is read once from config.
 * The constructor opens an unconfigured repository to all levels, makes sure an index template
 * exists through a raw HTTP check and a NEST call, and only then attaches the appender. The write
 * methods wrap text in a SystemLog and map category codes to log4net levels. Every public write or
 * flush method records a failure through TraceFileHelper and rethrows it, so the caller still sees
 * the exception.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using log4net.ElasticSearch;
using log4net.Layout;
using log4net.Appender;

using NorreRex.Database.Configuration;

using NorreRex.Helpers;
using Log4NetLogger = log4net.ILog;
using log4net.Core;
using static NorreRex.Helpers.TraceFileHelper;
using Nest;
using System.Net;
using System.IO;

namespace NorreRex.ServerSession.Logging
{
    public class ElasticLogListener : TraceListener, IDisposable
    {
        private Log4NetLogger m_logger;
        private ElasticSearchAppender m_appender;
        /// <summary>
        /// Static, so the first constructor reads the host setting and every later instance reuses
        /// it.
        /// </summary>
        private static string m_host;
        /// <summary>
        /// Index prefix used when ElasticLogIndexPrefix is not configured; the configured prefix is
        /// lowercased as well.
        /// </summary>
        private const string DEFAULT_INDEX_TEMPLATE = "me_logging";
        private const string DEFAULT_INDEX_SUFFIX = "";
        private const int DEFAULT_LOG_BUFFER_SIZE = 512;
        /// <summary>
        /// Filled by CreateAppender with host, index name and port, in that order.
        /// </summary>
        private const string CONN_STRING = "Server={0};Index={1};Port={2};rolling=true";

        public ElasticLogListener( string _loggerName)
        {
            if(m_host == null)
            {
                m_host = NorreRex.Helpers.Config.GetSettingValue("ElasticLogHost", "http://localhost:9200");
            }

            var repository = (log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository();

            // Only an unconfigured repository is opened to All, and marking it Configured keeps
            // other listeners from repeating this.
            if (!repository.Configured)
            {
                repository.Root.Level = log4net.Core.Level.All;
                repository.RaiseConfigurationChanged(EventArgs.Empty);
                repository.Configured = true;
            }

            Name = "ElasticLogListener";

            // Listeners created with the same name share this logger and its appenders.
            m_logger = log4net.LogManager.GetLogger(_loggerName);

            var logger = (log4net.Repository.Hierarchy.Logger)m_logger.Logger;

            // The template is checked before the appender exists; if the check or creation fails,
            // the constructor throws and no appender is attached.
            VerifyTemplate();

            if (m_appender == null)
            {
                m_appender = CreateAppender();
                logger.AddAppender(m_appender);
            }

        }

        /// <summary>
        /// Creates me_log_index_template when it is absent. Its pattern is the lowercased prefix
        /// plus "*", e.g. "me_logging*", which also covers the prefix-plus-suffix index name used
        /// by CreateAppender.
        /// </summary>
        private void VerifyTemplate()
        {
            ConnectionSettings settings = new ConnectionSettings(new Uri(m_host));
            
            if(TemplateExists("me_log_index_template") == false)
            {
                ElasticClient client = new ElasticClient(settings);
                string indexTemplate = NorreRex.Helpers.Config.GetSettingValue("ElasticLogIndexPrefix", DEFAULT_INDEX_TEMPLATE).ToLower();

                var result = client.PutIndexTemplate("me_log_index_template", t =>
                                            t.Template(indexTemplate + "*")
                                             .Mappings(m => m.Map<logEvent>(me => me.AutoMap())));

                // A NEST response that is not valid stops construction with an exception.
                if (result.IsValid == false)
                    throw new Exception("Failed to set up me_log_index_template.");
            }
        }

        /// <summary>
        /// Sends GET {host}/_template and reports whether the returned JSON object has a top-level
        /// key with the template name; an unreachable host throws WebException.
        /// </summary>
        private bool TemplateExists(string _templateName)
        {
            using (WebResponse response = WebRequest.Create(string.Format("{0}/_template", m_host)).GetResponse())
            {
                using (Stream s = response.GetResponseStream())
                {
                    using (StreamReader r = new StreamReader(s))
                    {
                        Dictionary<string, object> d = NorreRex.Helpers.JsonSerializationHelper.Deserialize<Dictionary<string, object>>(r.ReadToEnd());


                        return (d.ContainsKey(_templateName));


                    }
                }
            }
        }

        

        /// <summary>
        /// With the default host and settings, the result is
        /// "Server=localhost;Index=me_logging;Port=9200;rolling=true"; the Uri keeps only host and
        /// port, so the scheme is dropped.
        /// </summary>
        private ElasticSearchAppender CreateAppender()
        {
            Uri uri = new Uri(m_host);
            string indexTemplate = NorreRex.Helpers.Config.GetSettingValue("ElasticLogIndexPrefix", DEFAULT_INDEX_TEMPLATE).ToLower();
            string indexSuffix = NorreRex.Helpers.Config.GetSettingValue("ElasticLogIndexSuffix", DEFAULT_INDEX_SUFFIX).ToLower();
            string indexFull = indexTemplate + indexSuffix;
            string connString = string.Format(CONN_STRING, uri.Host, indexFull, uri.Port);


            ElasticSearchAppender a = new ElasticSearchAppender();
            // Events are held until this many accumulate or Flush is called, so Flush and Dispose
            // send whatever is pending.
            a.BufferSize = NorreRex.Helpers.Config.GetIntegerValue("ElasticLogBufferSize", DEFAULT_LOG_BUFFER_SIZE);
            a.ConnectionString = connString;

            a.ActivateOptions();
            return a;
        }

        /// <summary>
        /// Flushes buffered events before closing and removing every appender on the named logger.
        /// </summary>
        public void Dispose()
        {
            if (m_logger != null)
            {
                m_appender.Flush();
                m_appender = null;

                var logger = (log4net.Repository.Hierarchy.Logger)m_logger.Logger;

                logger.CloseNestedAppenders();
                logger.RemoveAllAppenders();

                m_logger = null;
            }
        }

        public override void Flush()
        {
            try
            {
                if (m_appender != null)
                {
                    m_appender.Flush();

                }
                base.Flush();
            }
            catch(Exception ex)
            {
                TraceFileHelper.WriteUnhandledException(ex);
                throw;
            }
        }

        public override void Write(string message)
        {
            try
            {
                SystemLog log = new SystemLog() { Message = message };

                m_logger.Info(log);
            }
            catch(Exception ex)
            {
                TraceFileHelper.WriteUnhandledException(ex, message);
                throw;
            }
        }

        public override void WriteLine(string message)
        {
            try
            {
                SystemLog log = new SystemLog() { Message = message };

                m_logger.Info(log);
            }
            catch (Exception ex)
            {
                TraceFileHelper.WriteUnhandledException(ex, message);
                throw;
            }
        }

        /// <summary>
        /// The category is taken as the trace level code that WriteLog maps.
        /// </summary>
        public override void WriteLine(string message, string category)
        {
            try
            {
                SystemLog log = new SystemLog() { Message = message };

                WriteLog(log, category);
            }
            catch(Exception ex)
            {
                TraceFileHelper.WriteUnhandledException(ex, message, category);
                throw;
            }
        }

        /// <summary>
        /// Only SystemLog objects go through the level mapping; any other object goes to the
        /// TraceListener base implementation.
        /// </summary>
        public override void WriteLine(object o, string category)
        {

            try
            {
                if (o is NorreRex.Helpers.TraceFileHelper.SystemLog)
                {
                    var msg = o as NorreRex.Helpers.TraceFileHelper.SystemLog;

                    WriteLog(msg, category);
                }
                else
                    base.WriteLine(o, category);
            }
            catch(Exception ex)
            {
                TraceFileHelper.WriteUnhandledException(ex);
                throw;
            }
        }

        /// <summary>
        /// INF and VER map to Info, WRN to Warn, DBG and SQL to Debug, and EXP to Error; any other
        /// code matches no case, and nothing is logged.
        /// </summary>
        private void WriteLog(NorreRex.Helpers.TraceFileHelper.SystemLog _log, string _traceLevel)
        {
            try
            {
                switch (_traceLevel)
                {
                    case "INF":
                        m_logger.Info(_log);
                        break;
                    case "WRN":
                        m_logger.Warn(_log);
                        break;
                    case "DBG":
                        m_logger.Debug(_log);
                        break;
                    case "SQL":
                        m_logger.Debug(_log);
                        break;
                    case "VER":
                        m_logger.Info(_log);
                        break;
                    case "EXP":
                        m_logger.Error(_log);
                        break;
                }
            }
            catch(Exception ex)
            {
                TraceFileHelper.WriteUnhandledException(ex);
                throw;
            }
        }

       

        /// <summary>
        /// VerifyTemplate passes this type to AutoMap to derive the template's mappings; its one
        /// property places the SystemLog fields under messageObject.
        /// </summary>
        [ElasticsearchType(Name = "logEvent")]
        public class logEvent
        {
            public SystemLog messageObject { get; set; }

        }

        
    }
}
