// Stands in for Xamarin.Android's Android.Runtime (JNIEnv, RegisterAttribute, JValue, JavaList …): JNI with no Java VM behind it.
using System;
using System.Collections.Generic;
using System.Linq;
using Java.Interop;

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1}

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property
        | AttributeTargets.Field | AttributeTargets.Constructor | AttributeTargets.Enum | AttributeTargets.Struct, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) { Name = name; Signature = signature; Connector = connector; }
        public string Name { get; }
        public string Signature { get; set; }
        public string Connector { get; set; }
        public bool DoNotGenerateAcw { get; set; }
    }

    public struct JValue
    {
        /// <summary>
        /// Integers and handles go to l and floating values to d as separate fields, making the
        /// struct 16 bytes, while Xamarin.Android's JValue overlays them in 8 bytes like JNI's
        /// jvalue union.
        /// </summary>
        readonly long l; readonly double d;
        public JValue(IntPtr value) { l = value.ToInt64(); d = 0; }
        public JValue(bool value) { l = value ? 1 : 0; d = 0; }
        public JValue(sbyte value) { l = value; d = 0; }
        public JValue(char value) { l = value; d = 0; }
        public JValue(short value) { l = value; d = 0; }
        public JValue(int value) { l = value; d = 0; }
        public JValue(long value) { l = value; d = 0; }
        public JValue(float value) { l = 0; d = value; }
        public JValue(double value) { l = 0; d = value; }
        public JValue(IJavaObject value) { l = value == null ? 0 : value.Handle.ToInt64(); d = 0; }
        public static JValue Zero => default(JValue);
    }

    public class XAPeerMembers : JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType) { }
        /// <summary>
        /// isInterface is ignored.
        /// </summary>
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType, bool isInterface) : base(jniPeerTypeName, managedPeerType) { }
    }

    /// <summary>Native callbacks are only reached from Java; with no VM the delegate is handed back as it is.</summary>
    public static class JNINativeWrapper
    {
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    /// <summary>JNI calls over the stand-in's handle table: object-returning calls hand back a new handle, the rest return defaults,
    /// strings, arrays and fields keep what was put in them.</summary>
    public static unsafe partial class JNIEnv
    {
        public static IntPtr Handle => IntPtr.Zero;

        public static IntPtr NewString(string text) => JniHandles.Add(text);
        public static string GetString(IntPtr value, JniHandleOwnership transfer)
        {
            if (value == IntPtr.Zero) return null;
            var v = JniHandles.Get(value);
            var s = v as string ?? v?.ToString() ?? "";
            // Only string handles are released on TransferLocalRef; other handles stay in the
            // table.
            if (transfer == JniHandleOwnership.TransferLocalRef && v is string) JniHandles.Release(value);
            return s;
        }

        public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;
        /// <summary>
        /// Global refs are the handle itself and DeleteGlobalRef does nothing, unlike JNI, where a
        /// global ref is a separate handle that must be deleted.
        /// </summary>
        public static IntPtr NewGlobalRef(IntPtr handle) => handle;
        public static void DeleteLocalRef(IntPtr handle) { if (!(JniHandles.Get(handle) is Java.Lang.Object)) JniHandles.Release(handle); }
        public static void DeleteGlobalRef(IntPtr handle) { }

        public static IntPtr GetObjectClass(IntPtr handle)
        {
            var o = JniHandles.Get(handle);
            return JniHandles.Named("class:" + (o == null ? "java/lang/Object" : GetJniName(o.GetType())));
        }
        /// <summary>
        /// True for any non-zero handle whatever the class, where JNI checks the object's class.
        /// </summary>
        public static bool IsInstanceOf(IntPtr handle, IntPtr klass) => handle != IntPtr.Zero;
        public static string GetClassNameFromInstance(IntPtr handle)
        {
            var o = JniHandles.Get(handle);
            return o == null ? "java.lang.Object" : GetJniName(o.GetType()).Replace('/', '.');
        }
        public static string GetJniName(Type type)
        {
            if (type == null) return null;
            var reg = type.GetCustomAttributes(typeof(RegisterAttribute), false).OfType<RegisterAttribute>().FirstOrDefault();
            // Unregistered types get their full name, so "A.B+C" becomes "A/B$C"; Xamarin.Android
            // instead derives a hashed package name for them.
            return reg != null ? reg.Name : type.FullName.Replace('.', '/').Replace('+', '$');
        }

        /// <summary>
        /// The signature is ignored for fields, so two same-named fields of one class share an ID;
        /// method IDs do include it.
        /// </summary>
        public static IntPtr GetFieldID(IntPtr klass, string name, string signature) => JniHandles.Named("field:" + klass + ":" + name);
        public static IntPtr GetStaticFieldID(IntPtr klass, string name, string signature) => JniHandles.Named("sfield:" + klass + ":" + name);
        public static IntPtr GetMethodID(IntPtr klass, string name, string signature) => JniHandles.Named("method:" + klass + ":" + name + signature);
        /// <summary>
        /// Returns a handle named after class and field, not a value anything stored.
        /// </summary>
        public static IntPtr GetStaticObjectField(IntPtr klass, IntPtr fieldID) => JniHandles.Named("static:" + klass + ":" + fieldID);

        static string F(IntPtr field) => field.ToString();
        public static void SetField(IntPtr obj, IntPtr field, int value) => JniHandles.SetField(obj, F(field), value);
        public static void SetField(IntPtr obj, IntPtr field, bool value) => JniHandles.SetField(obj, F(field), value);
        public static void SetField(IntPtr obj, IntPtr field, double value) => JniHandles.SetField(obj, F(field), value);
        public static void SetField(IntPtr obj, IntPtr field, float value) => JniHandles.SetField(obj, F(field), value);
        public static void SetField(IntPtr obj, IntPtr field, long value) => JniHandles.SetField(obj, F(field), value);
        public static void SetField(IntPtr obj, IntPtr field, short value) => JniHandles.SetField(obj, F(field), value);
        public static void SetField(IntPtr obj, IntPtr field, IntPtr value) => JniHandles.SetObjectField(obj, F(field), value);
        public static int GetIntField(IntPtr obj, IntPtr field) => JniHandles.GetField<int>(obj, F(field));
        public static bool GetBooleanField(IntPtr obj, IntPtr field) => JniHandles.GetField<bool>(obj, F(field));
        public static double GetDoubleField(IntPtr obj, IntPtr field) => JniHandles.GetField<double>(obj, F(field));
        public static IntPtr GetObjectField(IntPtr obj, IntPtr field) => JniHandles.GetObjectField(obj, F(field));

        public static void CallVoidMethod(IntPtr obj, IntPtr method) { }
        public static void CallVoidMethod(IntPtr obj, IntPtr method, JValue* args) { }
        public static void CallVoidMethod(IntPtr obj, IntPtr method, params JValue[] args) { }
        public static bool CallBooleanMethod(IntPtr obj, IntPtr method) => false;
        public static bool CallBooleanMethod(IntPtr obj, IntPtr method, JValue* args) => false;
        public static bool CallBooleanMethod(IntPtr obj, IntPtr method, params JValue[] args) => false;
        public static IntPtr CallObjectMethod(IntPtr obj, IntPtr method) => JniHandles.NewHandle();
        public static IntPtr CallObjectMethod(IntPtr obj, IntPtr method, JValue* args) => JniHandles.NewHandle();
        public static IntPtr CallObjectMethod(IntPtr obj, IntPtr method, params JValue[] args) => JniHandles.NewHandle();

        /// <summary>
        /// A fresh, empty handle; FinishCreateInstance does nothing, so no Java constructor runs.
        /// </summary>
        public static IntPtr StartCreateInstance(string jniClassName, string signature, params JValue[] args) => JniHandles.NewHandle();
        public static IntPtr StartCreateInstance(Type type, string signature, params JValue[] args) => JniHandles.NewHandle();
        public static void FinishCreateInstance(IntPtr instance, string signature, params JValue[] args) { }

        /// <summary>Arrays are kept as managed arrays behind their handle.</summary>
        public static IntPtr NewArray<T>(T[] array) => array == null ? IntPtr.Zero : JniHandles.Add(array.Clone());
        public static IntPtr NewArray<T>(IList<T> list) => list == null ? IntPtr.Zero : JniHandles.Add(list.ToArray());
        public static void CopyArray<T>(IntPtr src, T[] dest)
        {
            var a = JniHandles.Get(src) as Array;
            if (a == null || dest == null) return;
            for (int i = 0; i < Math.Min(a.Length, dest.Length); i++) dest[i] = (T)a.GetValue(i);
        }
        public static void CopyArray<T>(T[] src, IntPtr dest)
        {
            var a = JniHandles.Get(dest) as Array;
            if (a == null || src == null) return;
            for (int i = 0; i < Math.Min(a.Length, src.Length); i++) a.SetValue(src[i], i);
        }
        public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
        {
            if (array_ptr == IntPtr.Zero) return null;
            var a = JniHandles.Get(array_ptr) as Array;
            var r = Array.CreateInstance(element_type, a == null ? 0 : a.Length);
            if (a != null) Array.Copy(a, r, a.Length);
            return r;
        }
        public static T[] GetArray<T>(IntPtr array_ptr) => (T[])GetArray(array_ptr, JniHandleOwnership.DoNotTransfer, typeof(T));
    }

    /// <summary>A java.util.List seen from managed code; the list itself stands behind the handle.</summary>
    public class JavaList<T> : List<T>
    {
        public JavaList() { }
        public JavaList(IEnumerable<T> items) : base(items) { }
        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle == IntPtr.Zero) return null;
            var v = JniHandles.Get(handle);
            if (v is IList<T> l) return l;
            var list = new JavaList<T>();
            if (v is System.Collections.IEnumerable e) foreach (var x in e) if (x is T t) list.Add(t);
            return list;
        }
        public static IntPtr ToLocalJniHandle(IList<T> items) => items == null ? IntPtr.Zero : JniHandles.Add(items);
    }

    public class JavaList : List<object>
    {
        public static System.Collections.IList FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
            => handle == IntPtr.Zero ? null : (JniHandles.Get(handle) as System.Collections.IList ?? new JavaList());
        public static IntPtr ToLocalJniHandle(System.Collections.IList items) => items == null ? IntPtr.Zero : JniHandles.Add(items);
    }

    /// <summary>A Java array seen as a managed list.</summary>
    public class JavaArray<T> : List<T>
    {
        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle == IntPtr.Zero) return null;
            var a = JniHandles.Get(handle);
            var r = new JavaArray<T>();
            // A copy: changes to the returned list do not reach the array behind the handle,
            // unlike Xamarin.Android's JavaArray, which reads and writes the Java array.
            if (a is System.Collections.IEnumerable e) foreach (var x in e) if (x is T t) r.Add(t);
            return r;
        }
        public static IntPtr ToLocalJniHandle(IList<T> items) => items == null ? IntPtr.Zero : JniHandles.Add(items.ToArray());
    }

    /// <summary>The Java-to-managed type map of a binding's packages.</summary>
    public static class TypeManager
    {
        static readonly Dictionary<string, Converter<string, Type>> packages = new Dictionary<string, Converter<string, Type>>();

        public static void RegisterPackages(string[] packageNames, Converter<string, Type>[] lookups)
        {
            for (int i = 0; i < packageNames.Length; i++) packages[packageNames[i]] = lookups[i];
        }

        public static string LookupTypeMapping(string[] mappings, string javaType)
        {
            foreach (var m in mappings)
            {
                int c = m.IndexOf(':');
                if (c > 0 && m.Substring(0, c) == javaType) return m.Substring(c + 1).Replace('/', '+');
            }
            return null;
        }
    }

    public class RaiseThrowableEventArgs : EventArgs
    {
        public RaiseThrowableEventArgs(Exception exception) { Exception = exception; }
        public bool Handled { get; set; }
        public Exception Exception { get; }
    }

    /// <summary>Unhandled exceptions of the main loop are offered here before they end the program.</summary>
    public static class AndroidEnvironment
    {
        public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

        /// <summary>Called by the host's main loop; true when a handler took the exception.</summary>
        public static bool RaiseUnhandled(Exception e)
        {
            var args = new RaiseThrowableEventArgs(e);
            UnhandledExceptionRaiser?.Invoke(null, args);
            return args.Handled;
        }
    }
}
