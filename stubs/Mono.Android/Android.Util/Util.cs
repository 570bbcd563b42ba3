// Stands in for Android.Util (IAttributeSet, DisplayMetrics, TypedValue, Log) of Mono.Android.
using System;
using Android.Runtime;

namespace Android.Util
{
    public interface IAttributeSet : IJavaObject
    {
    }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5, Mask = 15, Shift = 0 }

    public enum DisplayMetricsDensity { Low = 120, Medium = 160, Tv = 213, High = 240, Default = 160 }

    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Density { get; set; } = 1;
        public float ScaledDensity { get; set; } = 1;
        public DisplayMetricsDensity DensityDpi { get; set; } = DisplayMetricsDensity.Medium;
        public float Xdpi { get; set; } = 160;
        public float Ydpi { get; set; } = 160;
        /// <summary>The host's screen (Android.Views.Display's size and density).</summary>
        internal static DisplayMetrics Current()
        {
            float d = Android.Views.Display.ScreenDensity;
            return new DisplayMetrics
            {
                WidthPixels = Android.Views.Display.ScreenWidth, HeightPixels = Android.Views.Display.ScreenHeight, Density = d, ScaledDensity = d,
                DensityDpi = (DisplayMetricsDensity)(int)(d * 160), Xdpi = d * 160, Ydpi = d * 160
            };
        }
    }

    public class TypedValue : Java.Lang.Object
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            switch (unit)
            {
                case ComplexUnitType.Px: return value;
                case ComplexUnitType.Dip: return value * metrics.Density;
                case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
                case ComplexUnitType.Pt: return value * metrics.Xdpi / 72;
                case ComplexUnitType.In: return value * metrics.Xdpi;
                case ComplexUnitType.Mm: return value * metrics.Xdpi / 25.4f;
            }
            return 0;
        }
        public int Data { get; set; }
    }

    /// <summary>Log lines go to standard error.</summary>
    public static class Log
    {
        /// <summary>
        /// Returns 0 for every call, where Android returns the number of bytes written.
        /// </summary>
        static int Write(string level, string tag, string msg) { Console.Error.WriteLine(level + "/" + tag + ": " + msg); return 0; }
        public static int Verbose(string tag, string msg) => Write("V", tag, msg);
        public static int Debug(string tag, string msg) => Write("D", tag, msg);
        public static int Info(string tag, string msg) => Write("I", tag, msg);
        public static int Warn(string tag, string msg) => Write("W", tag, msg);
        public static int Error(string tag, string msg) => Write("E", tag, msg);
        /// <summary>
        /// The throwable is joined by a space through its ToString, not written as a stack trace on
        /// new lines as in Android.
        /// </summary>
        public static int Error(string tag, string msg, Java.Lang.Throwable tr) => Write("E", tag, msg + " " + tr);
        public static int Verbose(string tag, string format, params object[] args) => Verbose(tag, string.Format(format, args));
        public static int Debug(string tag, string format, params object[] args) => Debug(tag, string.Format(format, args));
        public static int Info(string tag, string format, params object[] args) => Info(tag, string.Format(format, args));
        public static int Warn(string tag, string format, params object[] args) => Warn(tag, string.Format(format, args));
        public static int Error(string tag, string format, params object[] args) => Error(tag, string.Format(format, args));
    }

    public static class FloatMath
    {
        public static float Sqrt(float value) => (float)Math.Sqrt(value);
        public static float Sin(float angle) => (float)Math.Sin(angle);
        public static float Cos(float angle) => (float)Math.Cos(angle);
        public static float Floor(float value) => (float)Math.Floor(value);
    }
}
