/*
 * Routes log entries at five levels to the System.Diagnostics Trace listeners. Each public method
 * picks a level and a category code, then hands a text or a SystemLog to a private Write. Write
 * drops entries below TraceLevel, merges the calling thread's DefaultLogValues into a copy of the
 * entry, and passes that copy to Trace.WriteLine, which sends it to the listeners. Defaults and
 * section stopwatches are kept per thread, while TraceLevel is one value for all threads.
 * WriteUnhandledException bypasses Trace, for errors raised while logging.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using NorreRex.Enums;

namespace NorreRex.Helpers
{
    /// <summary>
    /// The shared logger. Every entry goes to the System.Diagnostics trace listeners as a
    /// SystemLog object with a category code (EXP, WRN, INF, VER, DBG, SQL), stamped with the
    /// calling thread's DefaultLogValues. Entries below the TraceLevel setting are dropped.
    /// </summary>
    public static class TraceFileHelper
    {
        /// <summary>
        /// One log entry. The database log listener reads its properties by name.
        /// </summary>
        [Serializable]
        public class SystemLog
        {
            public string Action { get; set; }
            public string Message { get; set; }
            public string WorkerId { get; set; }
            public string ObjectIdentifier { get; set; }
            public Guid ClientGuid { get; set; }
            public Guid PartyGuid { get; set; }
            public Guid SystemUserGuid { get; set; }
            public Guid SessionGuid { get; set; }
            public Guid ApplicationGuid { get; set; }
            public string DeviceID { get; set; }
            public string IPAddress { get; set; }
            public string VersionNumber { get; set; }

            /// <summary>
            /// Copies this entry and fills each unset value from _defaults.
            /// </summary>
            internal SystemLog WithDefaults(SystemLog _defaults)
            {
                // MemberwiseClone gives a shallow copy, so merging defaults never changes the
                // caller's entry or the thread's DefaultLogValues object.
                SystemLog log = (SystemLog)MemberwiseClone();
                // With no defaults, as on a thread that never set DefaultLogValues, the copy is
                // returned unchanged.
                if (_defaults != null)
                {
                    // These three fields keep an empty string, since ?? replaces only null; the
                    // last three use IsNullOrEmpty and replace empty text too. Message is never
                    // defaulted.
                    log.Action = log.Action ?? _defaults.Action;
                    log.WorkerId = log.WorkerId ?? _defaults.WorkerId;
                    log.ObjectIdentifier = log.ObjectIdentifier ?? _defaults.ObjectIdentifier;
                    // Guid.Empty counts as unset: an entry whose ClientGuid is empty takes the
                    // ClientGuid of the defaults.
                    if (log.ClientGuid == Guid.Empty) log.ClientGuid = _defaults.ClientGuid;
                    if (log.PartyGuid == Guid.Empty) log.PartyGuid = _defaults.PartyGuid;
                    if (log.SystemUserGuid == Guid.Empty) log.SystemUserGuid = _defaults.SystemUserGuid;
                    if (log.SessionGuid == Guid.Empty) log.SessionGuid = _defaults.SessionGuid;
                    if (log.ApplicationGuid == Guid.Empty) log.ApplicationGuid = _defaults.ApplicationGuid;
                    log.DeviceID = string.IsNullOrEmpty(log.DeviceID) ? _defaults.DeviceID : log.DeviceID;
                    log.IPAddress = string.IsNullOrEmpty(log.IPAddress) ? _defaults.IPAddress : log.IPAddress;
                    log.VersionNumber = string.IsNullOrEmpty(log.VersionNumber) ? _defaults.VersionNumber : log.VersionNumber;
                }
                return log;
            }

            /// <summary>
            /// The message followed by the values that are set, for plain text listeners.
            /// </summary>
            public override string ToString()
            {
                // For example, WorkerId "W1", Action "Save", Message "done" and a set SessionGuid
                // give "[W1] Save: done Session=<guid>", and every other field is left out.
                StringBuilder sb = new StringBuilder();
                if (!string.IsNullOrEmpty(WorkerId)) sb.Append("[").Append(WorkerId).Append("] ");
                if (!string.IsNullOrEmpty(Action)) sb.Append(Action).Append(": ");
                sb.Append(Message);
                Append(sb, "Object", ObjectIdentifier);
                Append(sb, "Client", ClientGuid);
                Append(sb, "Party", PartyGuid);
                Append(sb, "User", SystemUserGuid);
                Append(sb, "Session", SessionGuid);
                Append(sb, "Application", ApplicationGuid);
                Append(sb, "Device", DeviceID);
                Append(sb, "IP", IPAddress);
                Append(sb, "Version", VersionNumber);
                return sb.ToString();
            }

            private static void Append(StringBuilder _sb, string _name, object _value)
            {
                // A Guid arrives boxed, so it is unboxed before the comparison with Guid.Empty;
                // for values that are not strings the as-cast yields null, which never equals the
                // empty string.
                if (_value == null || (_value is Guid && (Guid)_value == Guid.Empty) || _value as string == string.Empty)
                    return;
                _sb.Append(" ").Append(_name).Append("=").Append(_value);
            }
        }

        /// <summary>
        /// ThreadStatic gives each thread its own defaults; a new thread starts with null, so its
        /// entries carry no defaults until it sets them.
        /// </summary>
        [ThreadStatic]
        private static SystemLog m_defaultLogValues;
        /// <summary>
        /// Per-thread section timers; a ThreadStatic field initializer would run on one thread
        /// only, so the dictionary is created on first use in DebugStartWatch.
        /// </summary>
        [ThreadStatic]
        private static Dictionary<string, Stopwatch> m_watches;
        /// <summary>
        /// Not ThreadStatic: one level applies to all threads, and null means it was never set.
        /// </summary>
        private static BiomeTraceLevel? m_traceLevel;

        /// <summary>
        /// Values stamped on every entry written from the current thread.
        /// </summary>
        public static SystemLog DefaultLogValues
        {
            get { return m_defaultLogValues; }
            set { m_defaultLogValues = value; }
        }

        /// <summary>
        /// The lowest level written; Info unless set.
        /// </summary>
        public static BiomeTraceLevel TraceLevel
        {
            // Read on every write, so a change applies to the next entry on any thread.
            get { return m_traceLevel ?? BiomeTraceLevel.Info; }
            set { m_traceLevel = value; }
        }

        /// <summary>
        /// Adds a listener to the trace output; every later entry is written to it.
        /// </summary>
        public static void RigForLogging(TraceListener _listener)
        {
            // Listeners are global to the process and each call adds one more; AutoFlush makes
            // Trace flush the listeners after every write instead of holding entries in buffers.
            Trace.Listeners.Add(_listener);
            Trace.AutoFlush = true;
        }

        public static void Exception(Exception _exception)
        {
            // A null exception still writes an entry, with a null message.
            Write(BiomeTraceLevel.Error, "EXP", _exception == null ? null : _exception.ToString());
        }

        public static void Exception(string _message)
        {
            Write(BiomeTraceLevel.Error, "EXP", _message);
        }

        public static void Exception(string _format, params object[] _args)
        {
            Write(BiomeTraceLevel.Error, "EXP", Format(_format, _args));
        }

        public static void Exception(SystemLog _log)
        {
            Write(BiomeTraceLevel.Error, "EXP", _log);
        }

        public static void Warning(SystemLog _log)
        {
            Write(BiomeTraceLevel.Warning, "WRN", _log);
        }

        public static void Verbose(SystemLog _log)
        {
            Write(BiomeTraceLevel.Verbose, "VER", _log);
        }

        public static void Warning(string _message)
        {
            Write(BiomeTraceLevel.Warning, "WRN", _message);
        }

        public static void Warning(string _format, params object[] _args)
        {
            Write(BiomeTraceLevel.Warning, "WRN", Format(_format, _args));
        }

        public static void Info(string _message)
        {
            Write(BiomeTraceLevel.Info, "INF", _message);
        }

        public static void Info(string _format, params object[] _args)
        {
            Write(BiomeTraceLevel.Info, "INF", Format(_format, _args));
        }

        public static void Info(SystemLog _log)
        {
            Write(BiomeTraceLevel.Info, "INF", _log);
        }

        public static void Verbose(string _message)
        {
            Write(BiomeTraceLevel.Verbose, "VER", _message);
        }

        public static void Verbose(string _format, params object[] _args)
        {
            Write(BiomeTraceLevel.Verbose, "VER", Format(_format, _args));
        }

        /// <summary>
        /// Logged at the Verbose level with the VER category, unlike Exception(Exception), which
        /// logs at Error with EXP.
        /// </summary>
        public static void Verbose(Exception _exception)
        {
            Write(BiomeTraceLevel.Verbose, "VER", _exception == null ? null : _exception.ToString());
        }

        public static void Debug(string _message)
        {
            Write(BiomeTraceLevel.Debug, "DBG", _message);
        }

        public static void Debug(string _format, params object[] _args)
        {
            Write(BiomeTraceLevel.Debug, "DBG", Format(_format, _args));
        }

        /// <summary>
        /// SQL text, written at the Debug level.
        /// </summary>
        public static void SQL(string _sql)
        {
            // Filtered as Debug but tagged with its own SQL category, so listeners can tell SQL
            // apart from other debug text.
            Write(BiomeTraceLevel.Debug, "SQL", _sql);
        }

        /// <summary>
        /// Starts timing a named section on this thread.
        /// </summary>
        public static void DebugStartWatch(string _section)
        {
            // Starts nothing when TraceLevel is above Debug, the same case in which the timing
            // entry would be dropped anyway.
            if (TraceLevel > BiomeTraceLevel.Debug) return;
            if (m_watches == null) m_watches = new Dictionary<string, Stopwatch>();
            // A null section is stored under the empty name; starting a section again restarts its
            // timer.
            m_watches[_section ?? ""] = Stopwatch.StartNew();
        }

        /// <summary>
        /// Writes the time since DebugStartWatch for the same section, at the Debug level.
        /// </summary>
        public static void DebugStopWatch(string _section)
        {
            Stopwatch watch;
            // Returns silently when the section was never started on this thread, for instance
            // because TraceLevel was above Debug at the start.
            if (m_watches == null || !m_watches.TryGetValue(_section ?? "", out watch)) return;
            // Removing the entry means a second stop for the same section writes nothing.
            m_watches.Remove(_section ?? "");
            watch.Stop();
            // Debug filters again, so raising TraceLevel between start and stop suppresses the
            // line; a null section prints as an empty name.
            Debug("{0} took {1} ms", _section, watch.ElapsedMilliseconds);
        }

        /// <summary>
        /// For failures inside a trace listener: written straight to the standard error stream and
        /// to UnhandledExceptions.log in the application folder, never through the listeners.
        /// </summary>
        public static void WriteUnhandledException(Exception _exception, string _message = null, string _category = null)
        {
            // Local time to the millisecond, then category and message, then the exception on the
            // next line; null parts format as empty.
            string text = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}{3}{4}", DateTime.Now, _category, _message,
                Environment.NewLine, _exception);
            try
            {
                // Both writes share one try, so if standard error fails, the file is not written.
                Console.Error.WriteLine(text);
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UnhandledExceptions.log"),
                    text + Environment.NewLine);
            }
            catch
            {
                // Nowhere left to report to.
            }
        }

        /// <summary>
        /// Without arguments the text is returned as is, so messages that contain braces need no
        /// escaping.
        /// </summary>
        private static string Format(string _format, object[] _args)
        {
            if (_args == null || _args.Length == 0) return _format;
            try
            {
                return string.Format(_format, _args);
            }
            catch (FormatException)
            {
                // A mismatched pattern still logs: Format("{0} of {1}", ["a"]) throws and yields
                // "{0} of {1} a".
                return _format + " " + string.Join(", ", _args);
            }
        }

        private static void Write(BiomeTraceLevel _level, string _category, string _message)
        {
            // Checked here before the SystemLog is built, so dropped text entries allocate
            // nothing.
            if (_level < TraceLevel) return;
            Write(_level, _category, new SystemLog { Message = _message });
        }

        private static void Write(BiomeTraceLevel _level, string _category, SystemLog _log)
        {
            // Checked again because the SystemLog overloads call this method directly; a null
            // entry is ignored.
            if (_level < TraceLevel || _log == null) return;
            // Trace.WriteLine with an object passes the merged copy to each listener under the
            // category code; a listener that needs text gets it from ToString.
            Trace.WriteLine(_log.WithDefaults(m_defaultLogValues), _category);
        }
    }
}
