// Stands in for Java.Lang.ICharSequence and a few Java.Lang helpers of Mono.Android.
using Android.Runtime;

namespace Java.Lang
{
    public interface ICharSequence : IJavaObject
    {
        int Length();
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException() { }
        public IllegalStateException(string message) : base(message) { }
    }

    /// <summary>The Java runtime of this process (the managed one).</summary>
    public class Runtime : Object
    {
        static readonly Runtime current = new Runtime();
        public static Runtime GetRuntime() => current;
        /// <summary>
        /// A fixed 512 MiB, or 256 MiB in a 32-bit process, where Java's maxMemory reports the VM's
        /// heap limit.
        /// </summary>
        public long MaxMemory() => System.Environment.Is64BitProcess ? 512L * 1024 * 1024 : 256L * 1024 * 1024;
        public long TotalMemory() => System.GC.GetTotalMemory(false);
        /// <summary>
        /// Hence the fixed cap less the GC's count, floored at 0, not free space in the current
        /// heap.
        /// </summary>
        public long FreeMemory() => System.Math.Max(0, MaxMemory() - TotalMemory());
        /// <summary>Ends the program: the host's main loop stops.</summary>
        public void Exit(int status) { System.Environment.ExitCode = status; Android.App.AndroidHost.Quit(); }
        public static void RunFinalizersOnExit(bool value) { }
    }

    public static class Math
    {
        public static double Sqrt(double a) => System.Math.Sqrt(a);
        public static double Abs(double a) => System.Math.Abs(a);
        public static int Abs(int a) => System.Math.Abs(a);
        public static double Pow(double a, double b) => System.Math.Pow(a, b);
        public static double ToRadians(double deg) => deg * System.Math.PI / 180;
        public static double Atan2(double y, double x) => System.Math.Atan2(y, x);
        public static double Sin(double a) => System.Math.Sin(a);
        public static double Cos(double a) => System.Math.Cos(a);
        public static double Floor(double a) => System.Math.Floor(a);
        public static long Round(double a) => (long)System.Math.Floor(a + 0.5);
        public static int Max(int a, int b) => System.Math.Max(a, b);
        public static int Min(int a, int b) => System.Math.Min(a, b);
        public static double Max(double a, double b) => System.Math.Max(a, b);
        public static double Min(double a, double b) => System.Math.Min(a, b);
        public const double E = System.Math.E;
    }
}
