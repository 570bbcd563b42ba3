// Stands in for Android.App.ActivityManager (Mono.Android): memory figures of this process.
using System;

namespace Android.App
{
    public class ActivityManager : Java.Lang.Object
    {
        /// <summary>
        /// Fixed at 256 here; Android reports a device-dependent value.
        /// </summary>
        public int MemoryClass => 256;
        public void GetMemoryInfo(MemoryInfo outInfo)
        {
            outInfo.TotalMem = 2L * 1024 * 1024 * 1024;
            outInfo.AvailMem = Math.Max(0, outInfo.TotalMem - GC.GetTotalMemory(false));
            outInfo.Threshold = 64L * 1024 * 1024;
            outInfo.LowMemory = outInfo.AvailMem < outInfo.Threshold;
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
