// Stands in for Java.Util (Date, Locale, Timer, UUID) of Mono.Android.
using System;
using Android.Runtime;

namespace Java.Util
{
    [Register("java/util/Date", DoNotGenerateAcw = true)]
    public class Date : Java.Lang.Object
    {
        public Date() { Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
        public Date(long milliseconds) { Time = milliseconds; }
        protected Date(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
        /// <summary>Milliseconds since 1970-01-01 UTC.</summary>
        public long Time { get; set; }
        public bool Before(Date when) => Time < when.Time;
        public bool After(Date when) => Time > when.Time;
        public int CompareTo(Date other) => Time.CompareTo(other.Time);
        public override bool Equals(object o) => o is Date d && d.Time == Time;
        public override int GetHashCode() => Time.GetHashCode();
        public override string ToString() => DateTimeOffset.FromUnixTimeMilliseconds(Time).LocalDateTime.ToString("ddd MMM dd HH:mm:ss yyyy");
    }

    public class Locale : Java.Lang.Object
    {
        readonly System.Globalization.CultureInfo culture;
        Locale(System.Globalization.CultureInfo c) { culture = c; }
        public Locale(string language) : this(new System.Globalization.CultureInfo(language)) { }
        public Locale(string language, string country) : this(new System.Globalization.CultureInfo(language + "-" + country)) { }
        public static Locale Default => new Locale(System.Globalization.CultureInfo.CurrentCulture);
        public static Locale Us => new Locale("en", "US");
        public static Locale English => new Locale("en");
        public string Language => culture.TwoLetterISOLanguageName;
        public string Country => culture.Name.Contains("-") ? culture.Name.Substring(culture.Name.IndexOf('-') + 1) : "";
        public string DisplayName => culture.DisplayName;
        public string DisplayLanguage => culture.DisplayName;
        public override string ToString() => culture.Name.Replace('-', '_');
    }

    /// <summary>Runs TimerTasks on a background thread.</summary>
    public class Timer : Java.Lang.Object
    {
        readonly System.Collections.Generic.List<System.Threading.Timer> timers = new System.Collections.Generic.List<System.Threading.Timer>();
        public Timer() { }
        public Timer(bool isDaemon) { }
        public void Schedule(TimerTask task, long delay) => Add(task, delay, System.Threading.Timeout.Infinite);
        public void Schedule(TimerTask task, long delay, long period) => Add(task, delay, period);
        public void ScheduleAtFixedRate(TimerTask task, long delay, long period) => Add(task, delay, period);
        void Add(TimerTask task, long delay, long period)
        {
            System.Threading.Timer t = null;
            t = new System.Threading.Timer(_ => { if (task.Cancelled) t.Dispose(); else task.Run(); }, null, delay, period);
            task.Timer = t;
            lock (timers) timers.Add(t);
        }
        public void Cancel() { lock (timers) { foreach (var t in timers) t.Dispose(); timers.Clear(); } }
        public int Purge() => 0;
    }

    public abstract class TimerTask : Java.Lang.Object, Java.Lang.IRunnable
    {
        internal bool Cancelled; internal System.Threading.Timer Timer;
        public abstract void Run();
        public bool Cancel() { Cancelled = true; Timer?.Dispose(); return true; }
    }

    public class UUID : Java.Lang.Object
    {
        readonly Guid g;
        UUID(Guid g) { this.g = g; }
        public static UUID RandomUUID() => new UUID(Guid.NewGuid());
        public static UUID FromString(string name) => new UUID(Guid.Parse(name));
        public override string ToString() => g.ToString();
    }
}
