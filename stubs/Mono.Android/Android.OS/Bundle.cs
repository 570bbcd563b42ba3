// Stands in for Android.OS.Bundle, Build and BuildVersionCodes (Mono.Android).
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.OS
{
    /// <summary>A key/value bag.</summary>
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public Bundle() { }
        public Bundle(Bundle other) { if (other != null) foreach (var kv in other.values) values[kv.Key] = kv.Value; }

        T Get<T>(string key, T def) { object v; return values.TryGetValue(key, out v) && v is T ? (T)v : def; }
        public bool ContainsKey(string key) => values.ContainsKey(key);
        public bool IsEmpty => values.Count == 0;
        public int Size() => values.Count;
        public void Remove(string key) => values.Remove(key);
        public void Clear() => values.Clear();
        /// <summary>
        /// Values that are not Java objects, such as an int, come back as a Java.Lang.String of
        /// their text, where Android returns the boxed value, such as a Java.Lang.Integer.
        /// </summary>
        public Java.Lang.Object Get(string key) { object v; return values.TryGetValue(key, out v) ? v as Java.Lang.Object ?? (v == null ? null : new Java.Lang.String(v.ToString())) : null; }
        internal object GetRaw(string key) { object v; values.TryGetValue(key, out v); return v; }
        internal void PutRaw(string key, object value) => values[key] = value;

        public void PutString(string key, string value) => values[key] = value;
        public void PutInt(string key, int value) => values[key] = value;
        public void PutLong(string key, long value) => values[key] = value;
        public void PutBoolean(string key, bool value) => values[key] = value;
        public void PutDouble(string key, double value) => values[key] = value;
        public void PutFloat(string key, float value) => values[key] = value;
        public void PutStringArray(string key, string[] value) => values[key] = value;
        public void PutByteArray(string key, byte[] value) => values[key] = value;
        public void PutBundle(string key, Bundle value) => values[key] = value;
        public void PutParcelable(string key, Java.Lang.Object value) => values[key] = value;

        public string GetString(string key) => Get<string>(key, null);
        public string GetString(string key, string def) => Get(key, def);
        public int GetInt(string key) => Get(key, 0);
        public int GetInt(string key, int def) => Get(key, def);
        public long GetLong(string key) => Get(key, 0L);
        public long GetLong(string key, long def) => Get(key, def);
        public bool GetBoolean(string key) => Get(key, false);
        public bool GetBoolean(string key, bool def) => Get(key, def);
        public double GetDouble(string key) => Get(key, 0.0);
        public float GetFloat(string key) => Get(key, 0f);
        public byte[] GetByteArray(string key) => Get<byte[]>(key, null);
    }

    public enum BuildVersionCodes
    {
        Base = 1, Base11 = 2, Lollipop = 21, N = 24, P = 28, R = 30    }

    /// <summary>The device the host says it is (a plain desktop host by default).</summary>
    public static class Build
    {
        /// <summary>
        /// These are settable and set to host values here; on Android they are read-only and
        /// describe the device.
        /// </summary>
        public static string Model { get; set; } = "Host";
        public static string Manufacturer { get; set; } = "Host";
        public static string Device { get; set; } = "host";
        public static string Product { get; set; } = "host";
        public static string Hardware { get; set; } = "host";
        public static string Id { get; set; } = "HOST";
        public static string Display { get; set; } = "host";
        public static string Host { get; set; } = System.Environment.MachineName;

        public static class VERSION
        {
            /// <summary>
            /// Reports Android 11 unless the host changes it.
            /// </summary>
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.R;
            public static string Release { get; set; } = "11";
            public static string Incremental { get; set; } = "0";
            public static string Codename { get; set; } = "REL";
        }
    }
}
