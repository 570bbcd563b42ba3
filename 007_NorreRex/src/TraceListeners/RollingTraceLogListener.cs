/*
 * Sends trace output to a daily log file. Folder, extension, archive count and trace level are
 * read once, at construction. Every write goes through WriteText under one lock: it opens the file
 * (Roll) on the first write or when the day has changed, writes, and flushes. Roll also prunes
 * older files.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using NorreRex.Enums;
using NorreRex.Helpers;

namespace NorreRex.TraceListeners
{
    /// <summary>
    /// Writes trace output to one log file a day ("trace_yyyyMMdd" plus LogFileExtension, ".log"
    /// by default) in the LogFolder setting ("Logs" beside the program by default), and keeps the
    /// newest LogFileArchives files (10 by default), deleting older ones when a new day starts.
    /// The TraceLevel setting (a BiomeTraceLevel name or number) sets the lowest level logged.
    /// </summary>
    public class RollingTraceLogListener : TraceListener
    {
        private const string FILE_PREFIX = "trace_";
        private readonly object m_lock = new object();
        private readonly string m_folder;
        private readonly string m_extension;
        private readonly int m_archives;
        /// <summary>
        /// m_writer and m_fileDate change only under m_lock; m_fileDate is the day the open file
        /// belongs to.
        /// </summary>
        private StreamWriter m_writer;
        private DateTime m_fileDate;

        public RollingTraceLogListener()
        {
            Name = "RollingTraceLogListener";
            m_folder = Config.GetSettingValue(ConfigNames.LogFolder, "Logs");
            // A relative folder resolves against the application base directory, so "Logs" becomes
            // <base>/Logs.
            if (!Path.IsPathRooted(m_folder))
                m_folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, m_folder);
            m_extension = Config.GetSettingValue(ConfigNames.LogFileExtension, ".log");
            // "log" becomes ".log", so both the file name and the pruning pattern keep the dot.
            if (!m_extension.StartsWith(".")) m_extension = "." + m_extension;
            m_archives = Config.GetIntegerValue(ConfigNames.LogFileArchives, 10);
            BiomeTraceLevel level;
            // Accepts a name (case-insensitive) or a number; an empty or unparsable value leaves
            // TraceFileHelper.TraceLevel unchanged.
            if (Enum.TryParse(Config.GetSettingValue(ConfigNames.TraceLevel, ""), true, out level))
                TraceFileHelper.TraceLevel = level;
        }

        /// <summary>
        /// The file written now.
        /// </summary>
        public string CurrentFile
        {
            // Built from the current date on every call, so it can name a different day's file
            // than the one open now.
            get { return Path.Combine(m_folder, FILE_PREFIX + DateTime.Now.ToString("yyyyMMdd") + m_extension); }
        }

        public override void Write(string _message)
        {
            WriteText(_message, false);
        }

        public override void WriteLine(string _message)
        {
            WriteText(_message, true);
        }

        public override void WriteLine(object _o, string _category)
        {
            // Each line starts with a millisecond timestamp and the managed thread id in brackets,
            // then the category and the message.
            WriteLine(string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2} {3}", DateTime.Now,
                Thread.CurrentThread.ManagedThreadId, _category, _o));
        }

        public override void WriteLine(string _message, string _category)
        {
            WriteLine((object)_message, _category);
        }

        public override void Flush()
        {
            lock (m_lock)
            {
                if (m_writer != null) m_writer.Flush();
            }
        }

        protected override void Dispose(bool _disposing)
        {
            lock (m_lock)
            {
                // After disposal the writer is null, so a later write reopens the file through
                // Roll.
                if (m_writer != null) m_writer.Dispose();
                m_writer = null;
            }
            base.Dispose(_disposing);
        }

        private void WriteText(string _text, bool _newLine)
        {
            try
            {
                lock (m_lock)
                {
                    // DateTime.Today is compared with the open file's day, so the first write
                    // after midnight switches files.
                    if (m_writer == null || m_fileDate != DateTime.Today) Roll();
                    if (_newLine) m_writer.WriteLine(_text); else m_writer.Write(_text);
                    // Flushing every write keeps the file current for readers, at the cost of one
                    // flush per line.
                    m_writer.Flush();
                }
            }
            catch (Exception ex)
            {
                // Failures while writing never leave the listener; they go to TraceFileHelper with
                // the text that was lost.
                TraceFileHelper.WriteUnhandledException(ex, _text);
            }
        }

        private void Roll()
        {
            if (m_writer != null) m_writer.Dispose();
            m_writer = null;
            Directory.CreateDirectory(m_folder);
            m_fileDate = DateTime.Today;
            // Append continues an existing file for the same day after a restart, and
            // FileShare.ReadWrite lets other processes read it while it is open.
            m_writer = new StreamWriter(new FileStream(CurrentFile, FileMode.Append, FileAccess.Write, FileShare.ReadWrite));

            // File names sort by date, so everything before the newest m_archives goes.
            var old = Directory.GetFiles(m_folder, FILE_PREFIX + "*" + m_extension)
                               .OrderByDescending(f => f, StringComparer.Ordinal)
                               .Skip(Math.Max(1, m_archives));
            // Skip keeps at least one file, today's, even when LogFileArchives is 0 or negative.
            // With 10 archives and 12 files, the 2 oldest are deleted.
            foreach (string file in old)
            {
                // A file another process has locked is left alone and tried again at the next
                // roll.
                try { File.Delete(file); }
                catch (IOException) { }
            }
        }
    }
}
