using System;
using System.Runtime.InteropServices;

namespace NorreRex.UI.Helpers
{
    /// <summary>
    /// Connector to the native Windows window and memory calls. Where the native library is not
    /// there (Mono on Linux), a call does nothing and reports failure.
    /// </summary>
    public class NativeAPI
    {
        /// <summary> The nCmdShow values of ShowWindow </summary>
        public enum WindowShowStyle : int
        {
            Hide = 0,
            ShowNormal = 1,
            ShowMinimized = 2,
            ShowMaximized = 3,
            ShowNormalNoActivate = 4,
            Show = 5,
            Minimize = 6,
            ShowMinNoActivate = 7,
            ShowNoActivate = 8,
            Restore = 9,
            ShowDefault = 10
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct MEMORYSTATUS
        {
            public uint dwLength;
            public uint dwMemoryLoad;
            public UIntPtr dwTotalPhys;
            public UIntPtr dwAvailPhys;
            public UIntPtr dwTotalPageFile;
            public UIntPtr dwAvailPageFile;
            public UIntPtr dwTotalVirtual;
            public UIntPtr dwAvailVirtual;
        }

        [DllImport("user32.dll", EntryPoint = "ShowWindow")]
        private static extern bool NativeShowWindow(IntPtr hWnd, WindowShowStyle nCmdShow);

        [DllImport("kernel32.dll", EntryPoint = "GlobalMemoryStatus")]
        private static extern void NativeGlobalMemoryStatus(ref MEMORYSTATUS lpBuffer);

        /// <summary> Shows, hides, minimizes or restores a window </summary>
        public static bool ShowWindow(IntPtr hWnd, WindowShowStyle nCmdShow)
        {
            try
            {
                return NativeShowWindow(hWnd, nCmdShow);
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                return false;
            }
        }

        /// <summary> Fills in the current memory load and sizes; left empty without kernel32 </summary>
        public static void GlobalMemoryStatus(ref MEMORYSTATUS lpBuffer)
        {
            lpBuffer.dwLength = (uint)Marshal.SizeOf(typeof(MEMORYSTATUS));
            try
            {
                NativeGlobalMemoryStatus(ref lpBuffer);
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
            }
        }
    }
}
