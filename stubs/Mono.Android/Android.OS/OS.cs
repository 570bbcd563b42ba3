// Stands in for Android.OS (Environment, PowerManager, StrictMode, Debug, Process, ParcelFileDescriptor, CancellationSignal) of Mono.Android.
using System;
using System.IO;
using Android.App;

namespace Android.OS
{
    public static class Environment
    {
        public const string MediaMounted = "mounted";
        public const string MediaMountedReadOnly = "mounted_ro";
        public const string MediaUnmounted = "unmounted";
        public static string DirectoryPictures => "Pictures";
        public static string DirectoryDcim => "DCIM";
        public static string DirectoryDownloads => "Download";
        public static string DirectoryDocuments => "Documents";
        public static string DirectoryMovies => "Movies";
        public static string DirectoryMusic => "Music";
        public static string ExternalStorageState => MediaMounted;
        public static bool IsExternalStorageManager => true;
        static Java.IO.File Dir(string p) { Directory.CreateDirectory(p); return new Java.IO.File(p); }
        public static Java.IO.File ExternalStorageDirectory => Dir(AndroidHost.ExternalDirectory);
        public static Java.IO.File DataDirectory => Dir(AndroidHost.DataDirectory);
        public static Java.IO.File RootDirectory => new Java.IO.File("/");
        public static Java.IO.File DownloadCacheDirectory => Dir(Path.Combine(AndroidHost.DataDirectory, "cache"));
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => Dir(Path.Combine(AndroidHost.ExternalDirectory, type ?? ""));
        public static string GetExternalStorageState(Java.IO.File path) => MediaMounted;
    }

    [Flags]
    public enum WakeLockFlags { Partial = 1, ScreenDim = 6, ScreenBright = 10, Full = 26, ProximityScreenOff = 32, AcquireCausesWakeup = 268435456, OnAfterRelease = 536870912 }

    /// <summary>The screen is always on; wake locks count their holders.</summary>
    public class PowerManager : Java.Lang.Object
    {
        public bool IsScreenOn => true;
        public bool IsInteractive => true;
        public bool IsPowerSaveMode => false;
        public bool IsIgnoringBatteryOptimizations(string packageName) => true;
        public WakeLock NewWakeLock(WakeLockFlags levelAndFlags, string tag) => new WakeLock(tag);

        public sealed class WakeLock : Java.Lang.Object
        {
            int count;
            internal WakeLock(string tag) { Tag = tag; }
            public string Tag { get; }
            public bool IsHeld => count > 0;
            public void SetReferenceCounted(bool value) => counted = value;
            bool counted = true;
            public void Acquire() { count = counted ? count + 1 : 1; }
            public void Acquire(long timeout) => Acquire();
            public void Release() { if (count > 0) count = counted ? count - 1 : 0; }
        }
    }

    public sealed class StrictMode
    {
        public static void SetVmPolicy(VmPolicy policy) { }
        public static void SetThreadPolicy(ThreadPolicy policy) { }
        public sealed class VmPolicy : Java.Lang.Object
        {
            public sealed class Builder : Java.Lang.Object
            {
                public Builder() { }
                public Builder(VmPolicy policy) { }
                public Builder DetectAll() => this;
                public Builder DetectLeakedSqlLiteObjects() => this;
                public Builder DetectLeakedClosableObjects() => this;
                public Builder DetectFileUriExposure() => this;
                public Builder PenaltyLog() => this;
                public Builder PenaltyDeath() => this;
                public VmPolicy Build() => new VmPolicy();
            }
        }
        public sealed class ThreadPolicy : Java.Lang.Object
        {
            public sealed class Builder : Java.Lang.Object
            {
                public Builder PermitAll() => this;
                public Builder DetectAll() => this;
                public Builder PenaltyLog() => this;
                public ThreadPolicy Build() => new ThreadPolicy();
            }
        }
    }

    public static class Debug
    {
        public static long NativeHeapAllocatedSize => GC.GetTotalMemory(false);
        public static long NativeHeapSize => System.Diagnostics.Process.GetCurrentProcess().WorkingSet64;
        public static long NativeHeapFreeSize => Math.Max(0, NativeHeapSize - NativeHeapAllocatedSize);
        public static bool IsDebuggerConnected => System.Diagnostics.Debugger.IsAttached;
        public static void GetMemoryInfo(MemoryInfo memoryInfo) { var kb = (int)(GC.GetTotalMemory(false) / 1024); memoryInfo.DalvikPss = kb; memoryInfo.TotalPss = kb; }
        public class MemoryInfo : Java.Lang.Object
        {
            public int DalvikPss { get; set; }
            public int NativePss { get; set; }
            public int OtherPss { get; set; }
            public int TotalPss { get; set; }
            public int TotalPrivateDirty => TotalPss;
            public int TotalSharedDirty => 0;
        }
    }

    public static class Process
    {
        public static int MyPid() => System.Diagnostics.Process.GetCurrentProcess().Id;
        public static int MyTid() => System.Threading.Thread.CurrentThread.ManagedThreadId;
        public static int MyUid() => 10000;
        public static void KillProcess(int pid) { if (pid == MyPid()) AndroidHost.Quit(); }
        public static void SetThreadPriority(ThreadPriority priority) { }
    }

    public enum ThreadPriority { Default = 0, Background = 10, Foreground = -2, Display = -4, UrgentDisplay = -8, Lowest = 19 }

    public class ParcelFileDescriptor : Java.Lang.Object
    {
        readonly string path;
        internal ParcelFileDescriptor(string path) { this.path = path; }
        public static ParcelFileDescriptor Open(Java.IO.File file, ParcelFileMode mode) => new ParcelFileDescriptor(file.AbsolutePath);
        public Java.IO.FileDescriptor FileDescriptor => new Java.IO.FileDescriptor(path);
        public long StatSize => File.Exists(path) ? new FileInfo(path).Length : -1;
        public void Close() { }
    }

    [Flags] public enum ParcelFileMode { ReadOnly = 268435456, WriteOnly = 536870912, ReadWrite = 805306368, Create = 134217728, Truncate = 67108864, Append = 33554432 }

    public class CancellationSignal : Java.Lang.Object
    {
        public bool IsCanceled { get; private set; }
        public event EventHandler CancelEvent;
        public void Cancel() { if (IsCanceled) return; IsCanceled = true; CancelEvent?.Invoke(this, EventArgs.Empty); }
        public void ThrowIfCanceled() { if (IsCanceled) throw new OperationCanceledException(); }
    }
}

namespace Java.IO
{
    public sealed class FileDescriptor : Java.Lang.Object
    {
        internal FileDescriptor(string path) { Path = path; }
        internal string Path { get; }
        public bool Valid() => Path != null;
    }
}
