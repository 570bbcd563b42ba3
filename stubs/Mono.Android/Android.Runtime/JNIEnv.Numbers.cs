// Stands in for Xamarin.Android's Android.Runtime.JNIEnv: the number-returning calls (no Java VM: they return defaults).
using System;

namespace Android.Runtime
{
    public static unsafe partial class JNIEnv
    {
        public static int CallIntMethod(IntPtr obj, IntPtr method) => 0;
        public static int CallIntMethod(IntPtr obj, IntPtr method, JValue* args) => 0;
        public static long CallLongMethod(IntPtr obj, IntPtr method) => 0;
    }
}
