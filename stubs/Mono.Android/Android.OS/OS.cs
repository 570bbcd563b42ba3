// Stands in for Android.OS (Environment, PowerManager, StrictMode, Debug, Process, ParcelFileDescriptor, CancellationSignal) of Mono.Android.
using System;
using System.IO;
using Android.App;

namespace Android.OS
{
    public static class Environment
    {
        public const string MediaMounted = "mounted";
        public static string DirectoryPictures => "Pictures";
        public static string ExternalStorageState => MediaMounted;
        static Java.IO.File Dir(string p) { Directory.CreateDirectory(p); return new Java.IO.File(p); }
        /// <summary>
        /// Creates the host folder on every read; Android does not create the directory.
        /// </summary>
        public static Java.IO.File ExternalStorageDirectory => Dir(AndroidHost.ExternalDirectory);
    }

    [Flags]
    public enum WakeLockFlags { Full = 26}

    /// <summary>The screen is always on; wake locks count their holders.</summary>
    public class PowerManager : Java.Lang.Object
    {
        public bool IsScreenOn => true;
        public long LastUserActivity { get; private set; }
        public void UserActivity(long when, bool noChangeLights) => LastUserActivity = when;
        public WakeLock NewWakeLock(WakeLockFlags levelAndFlags, string tag) => new WakeLock(tag);

        public sealed class WakeLock : Java.Lang.Object
        {
            int count;
            internal WakeLock(string tag) { Tag = tag; }
            public string Tag { get; }
            public bool IsHeld => count > 0;
            bool counted = true;
            public void Acquire() { count = counted ? count + 1 : 1; }
            /// <summary>
            /// The timeout is ignored, so the lock stays held until Release, whereas Android
            /// releases it when the timeout passes.
            /// </summary>
            public void Acquire(long timeout) => Acquire();
            /// <summary>
            /// Releasing an unheld lock does nothing here; Android throws for a counted lock that
            /// is under-locked.
            /// </summary>
            public void Release() { if (count > 0) count = counted ? count - 1 : 0; }
        }
    }

    public sealed class StrictMode
    {
        public static void SetVmPolicy(VmPolicy policy) { }
        public sealed class VmPolicy : Java.Lang.Object
        {
            public sealed class Builder : Java.Lang.Object
            {
                public Builder() { }
                public Builder(VmPolicy policy) { }
                public VmPolicy Build() => new VmPolicy();
            }
        }
    }

    public static class Debug
    {
        public static void GetMemoryInfo(MemoryInfo memoryInfo) { var kb = (int)(GC.GetTotalMemory(false) / 1024); memoryInfo.DalvikPss = kb; memoryInfo.TotalPss = kb; }
        public class MemoryInfo : Java.Lang.Object
        {
            public int DalvikPss { get; set; }
            public int TotalPss { get; set; }
        }
    }

    public static class Process
    {
        public static int MyPid() => System.Diagnostics.Process.GetCurrentProcess().Id;
        /// <summary>
        /// Any other pid is ignored.
        /// </summary>
        public static void KillProcess(int pid) { if (pid == MyPid()) AndroidHost.Quit(); }
    }

    public enum ThreadPriority { Default = 0, Background = 10, Foreground = -2, Display = -4}

    public class ParcelFileDescriptor : Java.Lang.Object
    {
        readonly string path;
        internal ParcelFileDescriptor(string path) { this.path = path; }
        public static ParcelFileDescriptor Open(Java.IO.File file, ParcelFileMode mode) => new ParcelFileDescriptor(file.AbsolutePath);
        public Java.IO.FileDescriptor FileDescriptor => new Java.IO.FileDescriptor(path);
        public void Close() { }
    }

    [Flags] public enum ParcelFileMode { ReadOnly = 268435456, ReadWrite = 805306368, Create = 134217728, Append = 33554432 }

    public class CancellationSignal : Java.Lang.Object
    {
        public bool IsCanceled { get; private set; }
        public event EventHandler CancelEvent;
        public void Cancel() { if (IsCanceled) return; IsCanceled = true; CancelEvent?.Invoke(this, EventArgs.Empty); }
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
