/*
 * Forwards System.Diagnostics trace output to a named log4net logger whose ADO.NET appender
 * inserts one row per event into a SystemLogging table. The constructor opens an unconfigured
 * log4net repository to all levels, takes the named logger and attaches the appender built from
 * the given DatabaseConfig. Write and WriteLine wrap text in a SystemLog; the overloads that take
 * a category map its code to a log4net level. Each row's columns come either from log4net pattern
 * layouts (logger, host, time, message, thread, level) or, through the nested
 * CustomAdoNetAppenderParameter, from the SystemLog property named after the parameter. Dispose
 * flushes and strips the logger's appenders.
 */
using System;
using System.Data;
using System.Diagnostics;

using log4net.Layout;

using log4net.Appender;

using NorreRex.Database.Configuration;

using NorreRex.Helpers;
using Log4NetLogger = log4net.ILog;
using log4net.Core;

namespace NorreRex.ServerSession.Logging
{
    public class DatabaseLogListener : TraceListener, IDisposable
    {
        /// <summary>
        /// Named logger that receives every write; set to null by Dispose.
        /// </summary>
        private Log4NetLogger m_logger;
        /// <summary>
        /// The appender attached to m_logger; Flush and Dispose go through it.
        /// </summary>
        private AdoNetAppender m_appender;
        /// <summary>
        /// Read by CreateDBAppender to build the connection string, so it must be assigned before
        /// that call.
        /// </summary>
        private DatabaseConfig m_dbConfig;

        public DatabaseLogListener(DatabaseConfig _config, string _loggerName)
        {
            var repository = (log4net.Repository.Hierarchy.Hierarchy) log4net.LogManager.GetRepository(); 
            
            // Only an unconfigured repository is changed, so an existing log4net setup keeps its
            // levels. Otherwise the root is opened to All so that no event is filtered out before
            // it reaches the appender, and marking the repository Configured stops later listeners
            // from repeating this step.
            if (!repository.Configured)
            { 
                repository.Root.Level = Level.All; 
                repository.RaiseConfigurationChanged(EventArgs.Empty);
                repository.Configured = true; 
            }
            
            Name = "DatabaseLogListener";

            m_dbConfig = _config;

            // GetLogger returns the same logger for the same name, so listeners created with one
            // name share one logger and its appenders.
            m_logger = log4net.LogManager.GetLogger(_loggerName);

           // The cast to the hierarchy Logger exposes AddAppender, which ILog does not offer.
           var logger = (log4net.Repository.Hierarchy.Logger)m_logger.Logger;

            if (m_appender == null)
            {
                m_appender = CreateDBAppender();
                logger.AddAppender(m_appender);
            }
        }

        /// <summary>
        /// Builds and activates an AdoNetAppender for SystemLogging; each parameter name below must
        /// match a placeholder in CommandText.
        /// </summary>
        private AdoNetAppender CreateDBAppender()
        {

            AdoNetAppender a = new AdoNetAppender();
            // A buffer size of 0 turns buffering off, so each event is inserted as soon as it is
            // logged.
            a.BufferSize = 0;
            a.UseTransactions = false;
            a.Name = "DBAppender";
            a.ConnectionType = "System.Data.SqlClient.SqlConnection, System.Data, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";
            // Every part comes from m_dbConfig, and the integrated security flag takes the
            // UsePlatformAuthentication value.
            a.ConnectionString = string.Format("data source={0};initial catalog={1};integrated security={2};persist security info=True;User ID={3};Password={4}",
                                               m_dbConfig.DBHost,
                                               m_dbConfig.DBName,
                                               m_dbConfig.UsePlatformAuthentication,
                                               m_dbConfig.DBUser,
                                               m_dbConfig.DBPassword);
            a.CommandType = CommandType.Text;
            // Lets the appender reopen its connection after a failed write instead of staying
            // closed.
            a.ReconnectOnError = true;
            
            a.CommandText = @"INSERT INTO [SystemLogging] ([LoggerName]
                                               ,[LoggerHost]
                                               ,[DateTimeStamp]
                                               ,[VersionNumber]
                                               ,[ClientGuid]
                                               ,[PartyGuid]
                                               ,[SystemUserGuid]
                                               ,[Action]
                                               ,[Message]
                                               ,[ObjectIdentifier]
                                               ,[WorkerId]
                                               ,[Thread]
                                               ,[Level]
                                               ,[IPAddress]
                                               ,[DeviceID]
                                               ,[SessionGuid]
                                               ,[ApplicationGuid]) 
                    VALUES (@LoggerName
                            ,@LoggerHost
                            ,@DateTimeStamp
                            ,@VersionNumber
                            ,@ClientGuid
                            ,@PartyGuid
                            ,@SystemUserGuid
                            ,@Action
                            ,@Message
                            ,@ObjectIdentifier
                            ,@WorkerId
                            ,@Thread
                            ,@Level
                            ,@IPAddress
                            ,@DeviceID
                            ,@SessionGuid
                            ,@ApplicationGuid)";
            
            // Parameters of the plain AdoNetAppenderParameter type take their values from pattern
            // layouts; Layout2RawLayoutAdapter wraps the text layout in the raw layout that the
            // parameter expects.
            a.AddParameter(new AdoNetAppenderParameter()
            {
                ParameterName = "@LoggerName",
                DbType = DbType.String,
                Size = 255,
                Layout = new Layout2RawLayoutAdapter(new PatternLayout("%logger"))
            });
            a.AddParameter(new AdoNetAppenderParameter()
            {
                ParameterName = "@LoggerHost",
                DbType = DbType.String,
                Size = 255,
                Layout = new Layout2RawLayoutAdapter(new PatternLayout("%property{log4net:HostName}"))
            });
            // The event time is rendered as UTC text and converted into the DateTime column.
            a.AddParameter(new AdoNetAppenderParameter()
            {
                ParameterName = "@DateTimeStamp",
                DbType = DbType.DateTime,
                Layout = new Layout2RawLayoutAdapter(new PatternLayout("%utcdate{MMM dd yyyy HH:mm:ss.fff}"))
            });
            // This parameter has no layout: FormatValue fills it from the SystemLog property with
            // the same name, here VersionNumber.
            a.AddParameter(new CustomAdoNetAppenderParameter()
            {
                ParameterName = "@VersionNumber",
                DbType = DbType.String,
                Size = 24
            });
            a.AddParameter(new CustomAdoNetAppenderParameter()
            {
                ParameterName = "@ClientGuid",
                DbType = DbType.Guid,
                Size = 50
            });
            a.AddParameter(new CustomAdoNetAppenderParameter()
            {
                ParameterName = "@PartyGuid",
                DbType = DbType.Guid,
                Size = 50
            });
            a.AddParameter(new CustomAdoNetAppenderParameter()
            {
                ParameterName = "@SystemUserGuid",
                DbType = DbType.Guid,
                Size = 50
            });
            a.AddParameter(new CustomAdoNetAppenderParameter()
            {
                ParameterName = "@Action",
                DbType = DbType.String,
                Size = 255
            });
            // The text comes from the %message pattern, which renders the event's message object.
            a.AddParameter(new AdoNetAppenderParameter()
            {
                ParameterName = "@Message",
                DbType = DbType.String,
                Size = 4000,
                Layout = new Layout2RawLayoutAdapter(new PatternLayout("%message"))
            });
            a.AddParameter(new CustomAdoNetAppenderParameter()
            {
                ParameterName = "@ObjectIdentifier",
                DbType = DbType.String,
                Size = 512
            });
            a.AddParameter(new CustomAdoNetAppenderParameter()
            {
                ParameterName = "@WorkerId",
                DbType = DbType.String,
                Size = 255
            });
            a.AddParameter(new AdoNetAppenderParameter()
            {
                ParameterName = "@Thread",
                DbType = DbType.String,
                Size = 255,
                Layout = new Layout2RawLayoutAdapter(new PatternLayout("%thread"))
            });
            a.AddParameter(new AdoNetAppenderParameter()
            {
                ParameterName = "@Level",
                DbType = DbType.String,
                Size = 50,
                Layout = new Layout2RawLayoutAdapter(new PatternLayout("%level"))
            });
            
            a.AddParameter(new CustomAdoNetAppenderParameter()
            {
                ParameterName = "@IPAddress",
                DbType = DbType.String,
                Size = 20
            });
            a.AddParameter(new CustomAdoNetAppenderParameter()
            {
                ParameterName = "@DeviceID",
                DbType = DbType.String,
                Size = 50
            });
            a.AddParameter(new CustomAdoNetAppenderParameter()
            {
                ParameterName = "@SessionGuid",
                DbType = DbType.Guid,
                Size = 50
            });
            a.AddParameter(new CustomAdoNetAppenderParameter()
            {
                ParameterName = "@ApplicationGuid",
                DbType = DbType.Guid,
                Size = 50
            });

            // ActivateOptions applies the settings above and readies the appender; it must run
            // after every property and parameter is set.
            a.ActivateOptions();
            return a;
        }

        /// <summary>
        /// Flushes pending events, then closes and removes every appender on the named logger,
        /// including any that another listener with the same logger name attached.
        /// </summary>
        public void Dispose()
        {
            if(m_logger != null)
            {
                m_appender.Flush();
                m_appender = null;
                    
                var logger = (log4net.Repository.Hierarchy.Logger)m_logger.Logger;
                    
                logger.CloseNestedAppenders();
                logger.RemoveAllAppenders();
                    
                m_logger = null;
            }
        }

        /// <summary>
        /// Pushes pending events out before the base flush.
        /// </summary>
        public override void Flush()
        {
            if (m_appender!=null)
            {
                m_appender.Flush();
                
            }
            base.Flush();
        }

        /// <summary>
        /// Plain text is wrapped in a SystemLog so the custom parameters can read its properties;
        /// only Message is set, and the other properties keep their defaults.
        /// </summary>
        public override void Write(string message)
        {
            NorreRex.Helpers.TraceFileHelper.SystemLog log = new NorreRex.Helpers.TraceFileHelper.SystemLog() { Message = message };

            m_logger.Info(log);
        }

        public override void WriteLine(string message)
        {
            NorreRex.Helpers.TraceFileHelper.SystemLog log = new NorreRex.Helpers.TraceFileHelper.SystemLog() { Message = message };

            m_logger.Info(log);
        }

        /// <summary>
        /// The category is taken as the trace level code that WriteLog maps.
        /// </summary>
        public override void WriteLine(string message, string category)
        {
            NorreRex.Helpers.TraceFileHelper.SystemLog log = new NorreRex.Helpers.TraceFileHelper.SystemLog() { Message = message };

            WriteLog(log, category);
        }

        /// <summary>
        /// Only SystemLog objects go through the level mapping; any other object goes to the
        /// TraceListener base implementation.
        /// </summary>
        public override void WriteLine(object o, string category)
        {
            if (o is NorreRex.Helpers.TraceFileHelper.SystemLog)
            {
                var msg = o as NorreRex.Helpers.TraceFileHelper.SystemLog;

                WriteLog(msg,category);
            }
            else
                base.WriteLine(o, category);
        }

        /// <summary>
        /// Maps the code to a log4net level: INF and VER to Info, WRN to Warn, DBG and SQL to
        /// Debug, and EXP to Error. Any other code, null included, matches no case, and nothing is
        /// logged.
        /// </summary>
        private void WriteLog(NorreRex.Helpers.TraceFileHelper.SystemLog _log, string _traceLevel)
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

        /// <summary>
        /// Fills a column from the event's SystemLog by reflection instead of from a layout. Empty
        /// guids and missing values become DBNull, and strings are cut to the parameter Size.
        /// </summary>
        public class CustomAdoNetAppenderParameter : AdoNetAppenderParameter
        {
            public override void FormatValue(System.Data.IDbCommand command, LoggingEvent loggingEvent)
            {
                Object val = null;
                // For example, "@ClientGuid" becomes "ClientGuid", the SystemLog property looked
                // up below.
                string propName = ParameterName.Replace("@", "");
                // The command's own parameter is fetched so its Size can be read and its Value
                // set.
                System.Data.IDbDataParameter param = (System.Data.IDbDataParameter)command.Parameters[ParameterName];

                // When the message is not a SystemLog, or has no property with this name, val
                // stays null and the column gets DBNull.
                if (loggingEvent.MessageObject is NorreRex.Helpers.TraceFileHelper.SystemLog)
                {
                    NorreRex.Helpers.TraceFileHelper.SystemLog log = loggingEvent.MessageObject as NorreRex.Helpers.TraceFileHelper.SystemLog;
                    System.Reflection.PropertyInfo prop = log.GetType().GetProperty(propName);

                    if(prop != null)
                        val = prop.GetValue(log, null);
                }

                // Guid.Empty is stored as NULL rather than as a guid value.
                if ((val is Guid) && ((Guid)val==System.Guid.Empty))
                    val = null;
                else if((val is string) && ((string)val).Length > param.Size)
                {
                    // A longer string is cut to Size, e.g. a 30-character IPAddress keeps its
                    // first 20 characters.
                    val = ((string)val).Substring(0, param.Size);
                }

                param.Value = val??System.DBNull.Value;

            }
        }
    }
}
