// Stands in for Android.Content.PM (PackageManager, Permission, ConfigChanges …) of Mono.Android: the host is one installed package.
using System;
using System.Collections.Generic;
using Android.App;

namespace Android.Content.PM
{

    public enum Permission { Denied = -1, Granted = 0 }

    [Flags]
    public enum ConfigChanges
    {
Keyboard = 16, KeyboardHidden = 32, Navigation = 64, Orientation = 128,
        ScreenLayout = 256, ScreenSize = 1024, Density = 4096    }

    [Flags]
    public enum PackageInfoFlags { Activities = 1, Receivers = 2, Services = 4, Providers = 8, Permissions = 4096, MatchDefaultOnly = 65536, MatchAll = 131072 }

    public class ResolveInfo : Java.Lang.Object
    {
        public ActivityInfo ActivityInfo { get; set; }
    }

    public class ActivityInfo : Java.Lang.Object
    {
        public string Name { get; set; }
        public string PackageName { get; set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();

        /// <summary>Host side: the version the app reports (default: the entry program's version).</summary>
        public static string VersionName { get; set; } = System.Reflection.Assembly.GetEntryAssembly()?.GetName().Version?.ToString() ?? "1.0";
        public static int VersionCode { get; set; } = 1;
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
        {
            var t = AndroidHost.ResolveActivity(intent);
            var list = new List<ResolveInfo>();
            if (t != null) list.Add(new ResolveInfo { ActivityInfo = new ActivityInfo { Name = t.FullName, PackageName = AndroidHost.PackageName } });
            return list;
        }
        /// <summary>
        /// Always an empty list here; Android lists the installed receivers whose filters match the
        /// intent.
        /// </summary>
        public IList<ResolveInfo> QueryBroadcastReceivers(Intent intent, PackageInfoFlags flags) => new List<ResolveInfo>();
        public ResolveInfo ResolveActivity(Intent intent, PackageInfoFlags flags) { var l = QueryIntentActivities(intent, flags); return l.Count > 0 ? l[0] : null; }
    }
}

namespace Android.Util
{
}
