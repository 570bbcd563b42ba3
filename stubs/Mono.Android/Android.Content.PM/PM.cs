// Stands in for Android.Content.PM (PackageManager, Permission, ConfigChanges …) of Mono.Android: the host is one installed package.
using System;
using System.Collections.Generic;
using Android.App;

namespace Android.Content.PM
{
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, User = 2, Behind = 3, Sensor = 4, Nosensor = 5, SensorLandscape = 6, SensorPortrait = 7, FullSensor = 10, Locked = 14 }

    public enum Permission { Denied = -1, Granted = 0 }

    [Flags]
    public enum ConfigChanges
    {
        Mcc = 1, Mnc = 2, Locale = 4, Touchscreen = 8, Keyboard = 16, KeyboardHidden = 32, Navigation = 64, Orientation = 128,
        ScreenLayout = 256, UiMode = 512, ScreenSize = 1024, SmallestScreenSize = 2048, Density = 4096, LayoutDirection = 8192, FontScale = 1073741824
    }

    [Flags]
    public enum PackageInfoFlags { Activities = 1, Receivers = 2, Services = 4, Providers = 8, Instrumentation = 16, Intents = 32, Signatures = 64, MetaData = 128, Gids = 256, Permissions = 4096, MatchDefaultOnly = 65536 }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
        public int VersionCode { get; set; }
        public long LongVersionCode => VersionCode;
        public long FirstInstallTime { get; set; }
        public long LastUpdateTime { get; set; }
        public ApplicationInfo ApplicationInfo { get; set; }
        public IList<string> RequestedPermissions { get; set; } = new List<string>();
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string DataDir { get; set; }
        public string SourceDir { get; set; }
        public int TargetSdkVersion { get; set; } = 30;
        public ApplicationInfoFlags Flags { get; set; }
        public Android.OS.Bundle MetaData { get; set; } = new Android.OS.Bundle();
    }

    [Flags] public enum ApplicationInfoFlags { System = 1, Debuggable = 2 }

    public class ResolveInfo : Java.Lang.Object
    {
        public ActivityInfo ActivityInfo { get; set; }
        public Java.Lang.ICharSequence LoadLabelFormatted(PackageManager pm) => new Java.Lang.String(ActivityInfo?.Name);
        public string LoadLabel(PackageManager pm) => ActivityInfo?.Name;
    }

    public class ActivityInfo : Java.Lang.Object
    {
        public string Name { get; set; }
        public string PackageName { get; set; }
        public ApplicationInfo ApplicationInfo { get; set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();
        public const string FeatureCamera = "android.hardware.camera";
        public const string FeatureCameraAny = "android.hardware.camera.any";
        public const string FeatureLocationGps = "android.hardware.location.gps";
        public const string FeatureTelephony = "android.hardware.telephony";
        public const string FeatureWifi = "android.hardware.wifi";
        public const string FeatureNfc = "android.hardware.nfc";

        /// <summary>Host side: the version the app reports (default: the entry program's version).</summary>
        public static string VersionName { get; set; } = System.Reflection.Assembly.GetEntryAssembly()?.GetName().Version?.ToString() ?? "1.0";
        public static int VersionCode { get; set; } = 1;

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != AndroidHost.PackageName) throw new NameNotFoundException(packageName);
            return new PackageInfo { PackageName = packageName, VersionName = VersionName, VersionCode = VersionCode, ApplicationInfo = GetApplicationInfo(packageName, flags) };
        }
        public PackageInfo GetPackageInfo(string packageName, int flags) => GetPackageInfo(packageName, (PackageInfoFlags)flags);
        public ApplicationInfo GetApplicationInfo(string packageName, PackageInfoFlags flags) => new ApplicationInfo { PackageName = packageName, DataDir = AndroidHost.DataDirectory };
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
        {
            var t = AndroidHost.ResolveActivity(intent);
            var list = new List<ResolveInfo>();
            if (t != null) list.Add(new ResolveInfo { ActivityInfo = new ActivityInfo { Name = t.FullName, PackageName = AndroidHost.PackageName } });
            return list;
        }
        public ResolveInfo ResolveActivity(Intent intent, PackageInfoFlags flags) { var l = QueryIntentActivities(intent, flags); return l.Count > 0 ? l[0] : null; }
        public Intent GetLaunchIntentForPackage(string packageName) => packageName == AndroidHost.PackageName ? new Intent(Intent.ActionMain) : null;
        public bool HasSystemFeature(string name) => false;
        public Permission CheckPermission(string permName, string pkgName) => AndroidHost.CheckPermission(permName);
        public string GetInstallerPackageName(string packageName) => null;

        public class NameNotFoundException : Android.Util.AndroidException { public NameNotFoundException(string name) : base(name) { } }
    }
}

namespace Android.Util
{
    public class AndroidException : Java.Lang.Exception { public AndroidException() { } public AndroidException(string message) : base(message) { } }
}
