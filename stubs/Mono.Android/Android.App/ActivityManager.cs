// Stands in for Android.App.ActivityManager (Mono.Android): memory figures of this process.
using System;

namespace Android.App
{
    public class ActivityManager : Java.Lang.Object
    {
        public int MemoryClass => 256;
        public int LargeMemoryClass => 512;
        public bool IsLowRamDevice => false;
        public void GetMemoryInfo(MemoryInfo outInfo)
        {
            outInfo.TotalMem = 2L * 1024 * 1024 * 1024;
            outInfo.AvailMem = Math.Max(0, outInfo.TotalMem - GC.GetTotalMemory(false));
            outInfo.Threshold = 64L * 1024 * 1024;
            outInfo.LowMemory = outInfo.AvailMem < outInfo.Threshold;
        }
        public Android.OS.Debug.MemoryInfo[] GetProcessMemoryInfo(int[] pids)
        {
            var r = new Android.OS.Debug.MemoryInfo[pids.Length];
            for (int i = 0; i < r.Length; i++) { r[i] = new Android.OS.Debug.MemoryInfo(); Android.OS.Debug.GetMemoryInfo(r[i]); }
            return r;
        }

        public class MemoryInfo : Java.Lang.Object
        {
            public long AvailMem { get; set; }
            public long TotalMem { get; set; }
            public long Threshold { get; set; }
            public bool LowMemory { get; set; }
        }
    }
}
