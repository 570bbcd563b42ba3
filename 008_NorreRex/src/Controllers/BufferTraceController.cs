using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Android.App;
using Android.Content;
using NorreRex.Enums;

namespace NorreRex.Controllers
{
    /// <summary>
    /// Keeps the most recent trace output in memory, so a session's log can be written to a file
    /// (on a crash or a logout) or handed to the device's mail app. It listens from the first time
    /// Instance is read.
    /// </summary>
    public class BufferTraceController : TraceListener
    {
        private const int MAX_LINES = 5000;

        private static readonly object m_instanceLock = new object();
        private static BufferTraceController m_instance;

        private readonly Queue<string> m_lines = new Queue<string>();
        private readonly StringBuilder m_currentLine = new StringBuilder();

        public delegate string PopulateBody();

        /// <summary>
        /// Each handler adds its text to the body of the log mail.
        /// </summary>
        public event PopulateBody AddToBody;

        private BufferTraceController()
        {
            Name = "BufferTraceController";
        }

        public static BufferTraceController Instance
        {
            get
            {
                lock (m_instanceLock)
                {
                    if (m_instance == null)
                    {
                        m_instance = new BufferTraceController();
                        Trace.Listeners.Add(m_instance);
                    }
                    return m_instance;
                }
            }
        }

        public override void Write(string _message)
        {
            lock (m_lines)
            {
                m_currentLine.Append(_message);
            }
        }

        public override void WriteLine(string _message)
        {
            lock (m_lines)
            {
                m_currentLine.Append(_message);
                m_lines.Enqueue(string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1}", DateTime.Now, m_currentLine));
                m_currentLine.Length = 0;
                // Only the newest lines are kept.
                while (m_lines.Count > MAX_LINES)
                {
                    m_lines.Dequeue();
                }
            }
        }

        /// <summary>
        /// Writes the buffered lines to a new file under the app's Logs folder. Called from the
        /// unhandled exception handler too, so it never throws.
        /// </summary>
        public void DumpToFile(Context _context)
        {
            try
            {
                WriteLogFile(_context);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes the log file and offers it to the device's mail app; the buffer is emptied once
        /// the mail is handed over.
        /// </summary>
        public SendLogResult DumpToFileAndEmail(Activity _activity)
        {
            string path;
            try
            {
                path = WriteLogFile(_activity);
            }
            catch (Exception)
            {
                return SendLogResult.FailedToWriteLog;
            }

            StringBuilder body = new StringBuilder();
            if (AddToBody != null)
            {
                foreach (PopulateBody handler in AddToBody.GetInvocationList())
                {
                    body.AppendLine(handler());
                }
            }

            Intent email = new Intent(Intent.ActionSend);
            email.SetType("text/plain");
            email.PutExtra(Intent.ExtraSubject, Path.GetFileName(path));
            email.PutExtra(Intent.ExtraText, body.ToString());
            email.PutExtra(Intent.ExtraStream, Android.Net.Uri.FromFile(new Java.IO.File(path)));

            if (email.ResolveActivity(_activity.PackageManager) == null)
            {
                return SendLogResult.FailedToEmail;
            }
            _activity.StartActivity(email);

            lock (m_lines)
            {
                m_lines.Clear();
            }
            return SendLogResult.Success;
        }

        private string WriteLogFile(Context _context)
        {
            Java.IO.File root = _context.GetExternalFilesDir(null) ?? _context.FilesDir;
            string folder = Path.Combine(root.AbsolutePath, "Logs");
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, string.Format("Trace_{0:yyyyMMdd_HHmmss}.log", DateTime.Now));

            string[] lines;
            lock (m_lines)
            {
                lines = m_lines.ToArray();
            }
            File.WriteAllLines(path, lines);
            return path;
        }
    }
}
