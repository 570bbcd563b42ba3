// Stands in for Xamarin.Android's Java.Lang.Object: a managed peer whose handle lives in the stand-in's handle table.
using System;
using System.Linq;
using System.Reflection;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    [Register("java/lang/Object", DoNotGenerateAcw = true)]
    public class Object : IJavaObject, IJavaPeerable, IDisposable
    {
        IntPtr handle;

        public Object()
        {
            // The handle comes from this stub's handle table, so no Java instance is created,
            // unlike Xamarin.Android, which creates the Java object through JNI.
            SetHandle(JniHandles.NewHandle(), JniHandleOwnership.TransferLocalRef);
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle != IntPtr.Zero) SetHandle(handle, transfer);
        }

        public IntPtr Handle => handle;
        /// <summary>
        /// Xamarin.Android asks Java for the object's identity hash code, but here it is only the
        /// handle's hash.
        /// </summary>
        public int JniIdentityHashCode => handle.GetHashCode();
        public JniObjectReference PeerReference => new JniObjectReference(handle);
        public virtual JniPeerMembers JniPeerMembers => null;
        /// <summary>
        /// This stub always gives None, whatever the peer's state.
        /// </summary>
        public JniManagedPeerStates JniManagedPeerState => JniManagedPeerStates.None;
        protected virtual IntPtr ThresholdClass => IntPtr.Zero;
        protected virtual Type ThresholdType => GetType();

        /// <summary>
        /// This stub ignores transfer, where Xamarin.Android uses it to decide whether to delete
        /// the passed local reference and keep a global one.
        /// </summary>
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            if (handle != IntPtr.Zero) JniHandles.UnregisterPeer(handle);
            handle = value;
            JniHandles.RegisterPeer(handle, this);
        }

        /// <summary>The peer behind a handle: the registered one when there is one, else a new peer of the asked type
        /// (an interface or abstract class is made through its generated Invoker class).</summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class
        {
            if (handle == IntPtr.Zero) return null;
            var known = JniHandles.Get(handle);
            if (known is T) return (T)known;
            var type = typeof(T);
            if (type.IsInterface || type.IsAbstract)
            {
                var name = type.Name + "Invoker";
                var invoker = type.DeclaringType?.GetNestedType(name, BindingFlags.Public | BindingFlags.NonPublic)
                    ?? type.Assembly.GetType((type.Namespace == null ? "" : type.Namespace + ".") + name);
                if (invoker == null) return null;
                type = invoker;
            }
            var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null);
            if (ctor != null) return (T)ctor.Invoke(new object[] { handle, transfer });
            if (type == typeof(Object)) return (T)(object)new Object(handle, transfer);
            // When no peer type or constructor is found, this stub gives null, where
            // Xamarin.Android throws.
            return null;
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class
            => GetObject<T>(handle, transfer);

        public static Object GetObject(IntPtr handle, JniHandleOwnership transfer, Type type)
        {
            var m = typeof(Object).GetMethods().First(x => x.Name == "GetObject" && x.IsGenericMethod && x.GetParameters().Length == 2);
            return (Object)m.MakeGenericMethod(type).Invoke(null, new object[] { handle, transfer });
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (handle != IntPtr.Zero) JniHandles.UnregisterPeer(handle);
            handle = IntPtr.Zero;
        }

        public static implicit operator Object(string value) => value == null ? null : new String(value);
        public static explicit operator string(Object value) => value?.ToString();
        public static implicit operator Object(bool value) => new Boolean(value);
        public static implicit operator Object(int value) => new Integer(value);
        public static implicit operator Object(long value) => new Long(value);
        public static implicit operator Object(float value) => new Float(value);
        public static implicit operator Object(double value) => new Double(value);
        public static explicit operator bool(Object value) => ((Boolean)value).BooleanValue();
        public static explicit operator int(Object value) => ((Integer)value).IntValue();
        public static explicit operator long(Object value) => value is Integer i ? i.IntValue() : ((Long)value).LongValue();
        public static explicit operator float(Object value) => ((Float)value).FloatValue();
        public static explicit operator double(Object value) => value is Float f ? f.FloatValue() : ((Double)value).DoubleValue();
    }

    /// <summary>Boxed Java primitives (what the implicit conversions to Java.Lang.Object make).</summary>
    public sealed class Integer : Object
    {
        readonly int value;
        public Integer(int value) { this.value = value; }
        public int IntValue() => value;
        public static Integer ValueOf(int i) => new Integer(i);
        public override string ToString() => value.ToString();
        public override bool Equals(object o) => o is Integer i && i.value == value;
        public override int GetHashCode() => value;
    }

    public sealed class Long : Object
    {
        readonly long value;
        public Long(long value) { this.value = value; }
        public long LongValue() => value;
        public override string ToString() => value.ToString();
        public override bool Equals(object o) => o is Long l && l.value == value;
        public override int GetHashCode() => value.GetHashCode();
    }

    public sealed class Boolean : Object
    {
        readonly bool value;
        public Boolean(bool value) { this.value = value; }
        public bool BooleanValue() => value;
        public override string ToString() => value ? "true" : "false";
        public override bool Equals(object o) => o is Boolean b && b.value == value;
        public override int GetHashCode() => value ? 1231 : 1237;
    }

    public sealed class Float : Object
    {
        readonly float value;
        public Float(float value) { this.value = value; }
        public float FloatValue() => value;
        /// <summary>
        /// Java's Float.toString always shows a fraction, so 1.0f gives "1.0", but this gives "1".
        /// </summary>
        public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        /// <summary>
        /// Java compares bit patterns, so NaN equals NaN and 0.0 differs from -0.0, but == here
        /// does neither.
        /// </summary>
        public override bool Equals(object o) => o is Float f && f.value == value;
        public override int GetHashCode() => value.GetHashCode();
    }

    public sealed class Double : Object
    {
        readonly double value;
        public Double(double value) { this.value = value; }
        public double DoubleValue() => value;
        public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        public override bool Equals(object o) => o is Double d && d.value == value;
        public override int GetHashCode() => value.GetHashCode();
    }

    public class String : Object, ICharSequence
    {
        readonly string value;
        public String(string value) { this.value = value; }
        public override string ToString() => value;
        public int Length() => value.Length;
        public override bool Equals(object o) => o is String s ? s.value == value : o is string t && t == value;
        public override int GetHashCode() => value == null ? 0 : value.GetHashCode();
    }
}
