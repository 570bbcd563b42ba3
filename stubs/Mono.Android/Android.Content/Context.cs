// Stands in for Android.Content.Context, ContextWrapper and SharedPreferences (Mono.Android): files, preferences and assets live in the host's folders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
    public enum FileCreationMode { Private = 0, Append = 32768}

    /// <summary>A context: everything it reads and writes lives under AndroidHost's folders, so it works with or without an activity.</summary>
    public abstract class Context : Java.Lang.Object
    {
        public const string ActivityService = "activity";
        public const string ConnectivityService = "connectivity";
        public const string InputMethodService = "input_method";
        public const string LayoutInflaterService = "layout_inflater";
        public const string LocationService = "location";
        public const string PowerService = "power";
        public const string PrintService = "print";
        public const string TelephonyService = "phone";
        public const string WifiService = "wifi";
        public const string WindowService = "window";

        protected Context() { }
        protected Context(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public virtual Context ApplicationContext => Application.Context;
        public virtual string PackageName => AndroidHost.PackageName;
        public virtual Android.Content.Res.AssetManager Assets => Android.Content.Res.AssetManager.Instance;
        public virtual Android.Content.Res.Resources Resources => Android.Content.Res.Resources.System;
        public virtual Android.Content.PM.PackageManager PackageManager => Android.Content.PM.PackageManager.Instance;
        public virtual ContentResolver ContentResolver => ContentResolver.Instance;
        public virtual Looper MainLooper => Looper.MainLooper;
        /// <summary>
        /// Always null here, unlike Android, where a context gives its theme.
        /// </summary>
        public virtual Android.Content.Res.Resources.Theme Theme => null;

        static Java.IO.File Dir(string path) { Directory.CreateDirectory(path); return new Java.IO.File(path); }
        public virtual Java.IO.File FilesDir => Dir(Path.Combine(AndroidHost.DataDirectory, "files"));
        public virtual Java.IO.File GetDir(string name, FileCreationMode mode) => Dir(Path.Combine(AndroidHost.DataDirectory, "app_" + name));
        public virtual Java.IO.File GetExternalFilesDir(string type)
            => Dir(string.IsNullOrEmpty(type) ? Path.Combine(AndroidHost.ExternalDirectory, "Android", "data", PackageName, "files")
                                              : Path.Combine(AndroidHost.ExternalDirectory, "Android", "data", PackageName, "files", type));
        public virtual Java.IO.File GetFileStreamPath(string name) => new Java.IO.File(Path.Combine(FilesDir.AbsolutePath, name));
        public virtual Stream OpenFileOutput(string name, FileCreationMode mode)
            => new FileStream(GetFileStreamPath(name).AbsolutePath, (mode & FileCreationMode.Append) != 0 ? FileMode.Append : FileMode.Create, FileAccess.Write);
        public virtual bool DeleteFile(string name) { var p = GetFileStreamPath(name).AbsolutePath; if (!File.Exists(p)) return false; File.Delete(p); return true; }

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Open(name);

        public virtual void StartActivity(Intent intent) => AndroidHost.StartActivity(this, intent, -1);
        public virtual void StartActivity(Type type) => StartActivity(new Intent(this, type));
        public virtual void StartActivity(Intent intent, Bundle options) => StartActivity(intent);
        /// <summary>
        /// Starts nothing and returns null; Android starts the service, or delivers the intent to
        /// it, and returns its component name.
        /// </summary>
        public virtual ComponentName StartService(Intent service) => null;
        /// <summary>
        /// Stops nothing and returns false; Android returns true when a running service was
        /// stopped.
        /// </summary>
        public virtual bool StopService(Intent service) => false;

        public virtual void SendBroadcast(Intent intent) => AndroidHost.SendBroadcast(this, intent);
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) => AndroidHost.RegisterReceiver(receiver, filter);
        public virtual void UnregisterReceiver(BroadcastReceiver receiver) => AndroidHost.UnregisterReceiver(receiver);

        public virtual Java.Lang.Object GetSystemService(string name) => AndroidHost.GetSystemService(this, name);
        public virtual Android.Content.PM.Permission CheckSelfPermission(string permission) => AndroidHost.CheckPermission(permission);
        public virtual string GetString(int resId) => Resources.GetString(resId);
        /// <summary>
        /// Grants nothing here; Android grants the named package access to the URI.
        /// </summary>
        public virtual void GrantUriPermission(string toPackage, Android.Net.Uri uri, ActivityFlags modeFlags) { }
    }

    public class ContextWrapper : Context
    {
        /// <summary>
        /// Kept but never consulted, so every member keeps the shared Context behaviour; Android's
        /// ContextWrapper forwards each call to its base context.
        /// </summary>
        Context baseContext;
        public ContextWrapper() { }
        public ContextWrapper(Context baseContext) { this.baseContext = baseContext; }
        protected ContextWrapper(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls) { PackageName = pkg; ClassName = cls; }
        public ComponentName(Context pkg, Type cls) { PackageName = pkg?.PackageName; ClassName = cls.FullName; }
        public string PackageName { get; }
        public string ClassName { get; }
    }

    public interface ISharedPreferences : IJavaObject
    {
        IDictionary<string, object> All { get; }
        bool Contains(string key);
        ISharedPreferencesEditor Edit();
        bool GetBoolean(string key, bool defValue);
        float GetFloat(string key, float defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        string GetString(string key, string defValue);
    }

    public interface ISharedPreferencesEditor : IJavaObject
    {
        ISharedPreferencesEditor Clear();
        bool Commit();
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor Remove(string key);
    }

    /// <summary>Preferences kept in a file per name under shared_prefs (one "type key value" line each).</summary>
    sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();
        readonly string path;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal static SharedPreferences Open(string name)
        {
            lock (open)
            {
                var dir = Path.Combine(AndroidHost.DataDirectory, "shared_prefs");
                var path = Path.Combine(dir, (name ?? AndroidHost.PackageName + "_preferences") + ".prefs");
                SharedPreferences p;
                if (!open.TryGetValue(path, out p)) open[path] = p = new SharedPreferences(path);
                return p;
            }
        }

        SharedPreferences(string path)
        {
            this.path = path;
            if (!File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path))
            {
                var parts = line.Split(new[] { '\t' }, 3);
                if (parts.Length < 3) continue;
                var key = Uri.UnescapeDataString(parts[1]);
                var text = Uri.UnescapeDataString(parts[2]);
                switch (parts[0])
                {
                    case "b": values[key] = bool.Parse(text); break;
                    case "i": values[key] = int.Parse(text); break;
                    case "l": values[key] = long.Parse(text); break;
                    case "f": values[key] = float.Parse(text, System.Globalization.CultureInfo.InvariantCulture); break;
                    case "set": values[key] = text.Split('\n').Select(Uri.UnescapeDataString).ToList(); break;
                    default: values[key] = text; break;
                }
            }
        }

        internal void Save(Dictionary<string, object> changes, bool clear)
        {
            lock (values)
            {
                if (clear) values.Clear();
                foreach (var kv in changes) { if (kv.Value == null) values.Remove(kv.Key); else values[kv.Key] = kv.Value; }
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllLines(path, values.Select(kv =>
                {
                    var v = kv.Value;
                    string t = v is bool ? "b" : v is int ? "i" : v is long ? "l" : v is float ? "f" : v is string ? "s" : "set";
                    string text = v is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture)
                        : v is ICollection<string> c ? string.Join("\n", c.Select(Uri.EscapeDataString)) : v.ToString();
                    return t + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(text);
                }));
            }
        }

        /// <summary>
        /// A value stored under another type gives the default here, so after PutInt("n", 5) a call
        /// to GetLong("n", 7) returns 7; Android's getters throw ClassCastException in that case.
        /// </summary>
        T Get<T>(string key, T def) { lock (values) { object v; return values.TryGetValue(key, out v) && v is T ? (T)v : def; } }
        public IDictionary<string, object> All { get { lock (values) return new Dictionary<string, object>(values); } }
        public bool Contains(string key) { lock (values) return values.ContainsKey(key); }
        public ISharedPreferencesEditor Edit() => new Editor(this);
        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);
        public float GetFloat(string key, float defValue) => Get(key, defValue);
        public int GetInt(string key, int defValue) => Get(key, defValue);
        public long GetLong(string key, long defValue) => Get(key, defValue);
        public string GetString(string key, string defValue) => Get(key, defValue);

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences prefs;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            bool clear;
            public Editor(SharedPreferences prefs) { this.prefs = prefs; }
            ISharedPreferencesEditor Put(string key, object value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor Clear() { clear = true; return this; }
            public bool Commit() { prefs.Save(changes, clear); changes.Clear(); clear = false; return true; }
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);
            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
            public ISharedPreferencesEditor Remove(string key) => Put(key, null);
        }
    }
}
