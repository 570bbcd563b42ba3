// Stands in for Java.Util (Date, Timer, TimerTask) of Mono.Android.
using System;
using Android.Runtime;

namespace Java.Util
{
    [Register("java/util/Date", DoNotGenerateAcw = true)]
    public class Date : Java.Lang.Object
    {
        public Date() { Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
        public Date(long milliseconds) { Time = milliseconds; }
        /// <summary>
        /// The time is set to now, not read from the Java date behind the handle.
        /// </summary>
        protected Date(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
        /// <summary>Milliseconds since 1970-01-01 UTC.</summary>
        public long Time { get; set; }
        public int CompareTo(Date other) => Time.CompareTo(other.Time);
        public override bool Equals(object o) => o is Date d && d.Time == Time;
        public override int GetHashCode() => Time.GetHashCode();
        /// <summary>
        /// Java's Date.toString also shows the time zone between the time and the year.
        /// </summary>
        public override string ToString() => DateTimeOffset.FromUnixTimeMilliseconds(Time).LocalDateTime.ToString("ddd MMM dd HH:mm:ss yyyy");
    }

    /// <summary>Runs TimerTasks on a background thread.</summary>
    public class Timer : Java.Lang.Object
    {
        readonly System.Collections.Generic.List<System.Threading.Timer> timers = new System.Collections.Generic.List<System.Threading.Timer>();
        public Timer() { }
        public Timer(bool isDaemon) { }
        void Add(TimerTask task, long delay, long period)
        {
            System.Threading.Timer t = null;
            t = new System.Threading.Timer(_ => { if (task.Cancelled) t.Dispose(); else task.Run(); }, null, delay, period);
            task.Timer = t;
            lock (timers) timers.Add(t);
        }
        public void Cancel() { lock (timers) { foreach (var t in timers) t.Dispose(); timers.Clear(); } }
    }

    public abstract class TimerTask : Java.Lang.Object, Java.Lang.IRunnable
    {
        internal bool Cancelled; internal System.Threading.Timer Timer;
        public abstract void Run();
        public bool Cancel() { Cancelled = true; Timer?.Dispose(); return true; }
    }
}
