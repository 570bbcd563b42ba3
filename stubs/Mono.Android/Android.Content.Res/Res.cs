// Stands in for Android.Content.Res (AssetManager, Resources, Configuration, ColorStateList) of Mono.Android: assets are files in AndroidHost.AssetsDirectory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Graphics;
using Path = System.IO.Path;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content.Res
{
    public enum Access { Unknown = 0, Random = 1, Streaming = 2, Buffer = 3 }

    public sealed class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Instance = new AssetManager();
        string Full(string name) => Path.Combine(AndroidHost.AssetsDirectory, name.Replace('\\', '/'));
        public Stream Open(string fileName) => Open(fileName, Access.Streaming);
        public Stream Open(string fileName, Access accessMode)
        {
            var p = Full(fileName);
            if (!File.Exists(p)) throw new Java.IO.FileNotFoundException(fileName);
            return File.OpenRead(p);
        }
        public string[] List(string path)
        {
            var p = Full(path ?? "");
            if (!Directory.Exists(p)) return new string[0];
            return Directory.GetFileSystemEntries(p).Select(Path.GetFileName).ToArray();
        }
        /// <summary>
        /// Does nothing here; in Android, Close closes the asset manager.
        /// </summary>
        public void Close() { }
    }

    public class Resources : Java.Lang.Object
    {
        public static Resources System { get; } = new Resources();
        static readonly Dictionary<int, object> values = new Dictionary<int, object>();

        /// <summary>Host side: the value a resource id stands for (string, Color, Drawable, dimension float or int).</summary>
        public static void Register(int id, object value) { lock (values) values[id] = value; }
        T Get<T>(int id) { lock (values) { object v; if (values.TryGetValue(id, out v) && v is T) return (T)v; } throw new NotFoundException("Resource ID #0x" + id.ToString("x")); }

        public DisplayMetrics DisplayMetrics => DisplayMetrics.Current();
        public Configuration Configuration => Configuration.Current();
        public string GetString(int id) => Get<string>(id);
        /// <summary>
        /// Uses .NET composite formatting, so the string needs {0}-style placeholders; Android
        /// formats with Java's String.format and its %s-style specifiers.
        /// </summary>
        public string GetString(int id, params Java.Lang.Object[] formatArgs) => string.Format(GetString(id), formatArgs);
        public int GetInteger(int id) => Get<int>(id);
        public bool GetBoolean(int id) => Get<bool>(id);
        public Stream OpenRawResource(int id) => new MemoryStream(Get<byte[]>(id));

        public class NotFoundException : Java.Lang.RuntimeException { public NotFoundException(string message) : base(message) { } }
        public sealed class Theme : Java.Lang.Object { }
    }

    [Flags] public enum ScreenLayout { SizeNormal = 2}

    public class Configuration : Java.Lang.Object
    {
        public ScreenLayout ScreenLayout { get; set; } = ScreenLayout.SizeNormal;
        public int ScreenWidthDp { get; set; }
        public int ScreenHeightDp { get; set; }
        public int SmallestScreenWidthDp { get; set; }
        public int DensityDpi { get; set; }
        internal static Configuration Current()
        {
            var m = DisplayMetrics.Current();
            return new Configuration
            {
                ScreenWidthDp = (int)(m.WidthPixels / m.Density), ScreenHeightDp = (int)(m.HeightPixels / m.Density),
                SmallestScreenWidthDp = (int)(Math.Min(m.WidthPixels, m.HeightPixels) / m.Density), DensityDpi = (int)m.DensityDpi
            };
        }
    }

    public class ColorStateList : Java.Lang.Object
    {
        readonly int[][] states; readonly int[] colors;
        public ColorStateList(int[][] states, int[] colors) { this.states = states; this.colors = colors; }
        public static ColorStateList ValueOf(Color color) => new ColorStateList(new[] { new int[0] }, new int[] { color });
        public Color DefaultColor => new Color(colors.Length > 0 ? colors[colors.Length - 1] : 0);
        public bool IsStateful => states.Length > 1;
    }
}
