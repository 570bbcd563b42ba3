// Stands in for Xamarin.Android's Java.Interop (JniPeerMembers, JniObjectReference, JniArgumentValue): JNI with no Java VM behind it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Java.Interop
{
    /// <summary>The handle table that takes the place of the Java VM: every handle names a managed value (peer, string, array, class).</summary>
    public static class JniHandles
    {
        static long next = 0x1000;
        static readonly Dictionary<IntPtr, object> values = new Dictionary<IntPtr, object>();
        static readonly Dictionary<IntPtr, WeakReference> peers = new Dictionary<IntPtr, WeakReference>();
        static readonly Dictionary<string, IntPtr> named = new Dictionary<string, IntPtr>();
        static readonly Dictionary<(IntPtr, string), object> fields = new Dictionary<(IntPtr, string), object>();

        public static IntPtr NewHandle() { lock (values) return new IntPtr(++next); }

        public static IntPtr Add(object value)
        {
            if (value == null) return IntPtr.Zero;
            var h = NewHandle();
            lock (values) values[h] = value;
            return h;
        }

        /// <summary>One handle per name (classes, static fields, method and field ids), so repeated reads give the same peer.</summary>
        public static IntPtr Named(string name)
        {
            lock (values)
            {
                IntPtr h;
                if (!named.TryGetValue(name, out h)) { h = new IntPtr(++next); named[name] = h; }
                return h;
            }
        }

        public static object Get(IntPtr handle)
        {
            if (handle == IntPtr.Zero) return null;
            lock (values)
            {
                object v;
                if (values.TryGetValue(handle, out v)) return v;
                WeakReference w;
                if (peers.TryGetValue(handle, out w)) return w.Target;
            }
            return null;
        }

        public static void Release(IntPtr handle) { lock (values) values.Remove(handle); }

        /// <summary>The handle of a value: a peer keeps its own, anything else gets a new one.</summary>
        public static IntPtr ToHandle(object value)
        {
            var peer = value as Java.Lang.Object;
            if (peer != null) return peer.Handle;
            return Add(value);
        }

        /// <summary>An object field: what was stored there, or a new peer kept in it for later reads.</summary>
        public static IntPtr GetObjectField(IntPtr instance, string field)
        {
            lock (values)
            {
                object v;
                if (fields.TryGetValue((instance, field), out v)) return v == null ? IntPtr.Zero : ToHandleInner(v);
                var h = NewHandle();
                fields[(instance, field)] = new FreshPeer(h);
                return h;
            }
        }

        public static void SetObjectField(IntPtr instance, string field, IntPtr value) => SetField(instance, field, value == IntPtr.Zero ? null : (Get(value) ?? new FreshPeer(value)));

        /// <summary>A handle handed out with nothing behind it yet.</summary>
        sealed class FreshPeer
        {
            public FreshPeer(IntPtr h) { Handle = h; }
            public IntPtr Handle;
        }

        static IntPtr ToHandleInner(object v) => v is FreshPeer f ? f.Handle : ToHandle(v);

        public static void RegisterPeer(IntPtr handle, object peer)
        {
            if (handle == IntPtr.Zero) return;
            lock (values)
            {
                peers[handle] = new WeakReference(peer);
                if (peers.Count > nextPurge)
                {
                    foreach (var dead in peers.Where(p => !p.Value.IsAlive).Select(p => p.Key).ToList()) peers.Remove(dead);
                    nextPurge = Math.Max(10000, peers.Count * 2);
                }
            }
        }
        static int nextPurge = 10000;
        public static void UnregisterPeer(IntPtr handle) { lock (values) peers.Remove(handle); }

        public static void SetField(IntPtr instance, string field, object value) { lock (values) fields[(instance, field)] = value; }
        public static T GetField<T>(IntPtr instance, string field)
        {
            lock (values)
            {
                object v;
                if (fields.TryGetValue((instance, field), out v) && v is T) return (T)v;
            }
            return default(T);
        }
    }

    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle) { Handle = handle; }
        public IntPtr Handle { get; private set; }
        public bool IsValid => Handle != IntPtr.Zero;
    }

    public struct JniArgumentValue
    {
        readonly long l; readonly double d;
        public JniArgumentValue(IntPtr value) { l = value.ToInt64(); d = 0; }
        public JniArgumentValue(bool value) { l = value ? 1 : 0; d = 0; }
        public JniArgumentValue(sbyte value) { l = value; d = 0; }
        public JniArgumentValue(char value) { l = value; d = 0; }
        public JniArgumentValue(short value) { l = value; d = 0; }
        public JniArgumentValue(int value) { l = value; d = 0; }
        public JniArgumentValue(long value) { l = value; d = 0; }
        public JniArgumentValue(float value) { l = 0; d = value; }
        public JniArgumentValue(double value) { l = 0; d = value; }
        public JniArgumentValue(JniObjectReference value) { l = value.Handle.ToInt64(); d = 0; }
        public long Int64 => l;
        public double Double => d;
    }

    /// <summary>
    /// Only None here; Java.Interop's enum also has the Activatable and Replaceable flags.
    /// </summary>
    public enum JniManagedPeerStates { None = 0}

    public interface IJavaPeerable : IDisposable
    {
        int JniIdentityHashCode { get; }
        JniObjectReference PeerReference { get; }
        JniPeerMembers JniPeerMembers { get; }
        JniManagedPeerStates JniManagedPeerState { get; }
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public class ExportAttribute : Attribute
    {
        public ExportAttribute() { }
        public ExportAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    public class JniPeerType
    {
        internal JniPeerType(string name) { Name = name; PeerReference = new JniObjectReference(JniHandles.Named("class:" + name)); }
        public string Name { get; }
        public JniObjectReference PeerReference { get; }
    }

    /// <summary>The members of one Java class. Object-returning calls hand back a new peer handle; the rest return defaults; fields keep what is set.</summary>
    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            JniPeerType = new JniPeerType(jniPeerTypeName);
            InstanceMethods = new JniInstanceMethods(this);
            StaticMethods = new JniStaticMethods(this);
            InstanceFields = new JniInstanceFields(this);
            StaticFields = new JniStaticFields(this);
        }
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType, bool isInterface) : this(jniPeerTypeName, managedPeerType) { }

        public string JniPeerTypeName { get; }
        public Type ManagedPeerType { get; }
        public JniPeerType JniPeerType { get; }
        public JniInstanceMethods InstanceMethods { get; }
        public JniStaticMethods StaticMethods { get; }
        public JniInstanceFields InstanceFields { get; }
        public JniStaticFields StaticFields { get; }
    }

    public unsafe class JniInstanceMethods
    {
        readonly JniPeerMembers members;
        internal JniInstanceMethods(JniPeerMembers members) { this.members = members; }

        /// <summary>
        /// No Java object is built: each call only takes a new number from JniHandles, and
        /// FinishCreateInstance does nothing, where Java.Interop runs the Java constructor.
        /// </summary>
        public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
            => new JniObjectReference(JniHandles.NewHandle());
        public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) { }

        /// <summary>
        /// No Java method runs: void calls do nothing, object calls give a new handle that names
        /// nothing, and number and bool calls give 0 or false, whatever self and the arguments are.
        /// </summary>
        public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
        public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            => new JniObjectReference(JniHandles.NewHandle());
        public int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
        public int InvokeAbstractInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
        public bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => false;
        public double InvokeVirtualDoubleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
        public long InvokeVirtualInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
        public float InvokeVirtualSingleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => 0;
    }

    /// <summary>The same calls for callers that pass their arguments as a reference array (none are passed on: there is no VM).</summary>
    public static class JniInstanceMethodsArrayExtensions
    {
        public static unsafe void InvokeVirtualVoidMethod(this JniInstanceMethods m, string id, IJavaPeerable self, JniObjectReference[] args) => m.InvokeVirtualVoidMethod(id, self, null);
        public static unsafe JniObjectReference InvokeVirtualObjectMethod(this JniInstanceMethods m, string id, IJavaPeerable self, JniObjectReference[] args) => m.InvokeVirtualObjectMethod(id, self, null);
        public static unsafe int InvokeVirtualInt32Method(this JniInstanceMethods m, string id, IJavaPeerable self, JniObjectReference[] args) => m.InvokeVirtualInt32Method(id, self, null);
        public static unsafe bool InvokeVirtualBooleanMethod(this JniInstanceMethods m, string id, IJavaPeerable self, JniObjectReference[] args) => m.InvokeVirtualBooleanMethod(id, self, null);
        public static unsafe double InvokeVirtualDoubleMethod(this JniInstanceMethods m, string id, IJavaPeerable self, JniObjectReference[] args) => m.InvokeVirtualDoubleMethod(id, self, null);
        public static unsafe long InvokeVirtualInt64Method(this JniInstanceMethods m, string id, IJavaPeerable self, JniObjectReference[] args) => m.InvokeVirtualInt64Method(id, self, null);
    }

    public unsafe class JniStaticMethods
    {
        readonly JniPeerMembers members;
        internal JniStaticMethods(JniPeerMembers members) { this.members = members; }
        /// <summary>
        /// Static calls likewise run nothing: the void one is empty and the rest return a new
        /// handle, 0 or false.
        /// </summary>
        public void InvokeVoidMethod(string encodedMember, JniArgumentValue* parameters) { }
        public JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters) => new JniObjectReference(JniHandles.NewHandle());
        public int InvokeInt32Method(string encodedMember, JniArgumentValue* parameters) => 0;
        public bool InvokeBooleanMethod(string encodedMember, JniArgumentValue* parameters) => false;
        public double InvokeDoubleMethod(string encodedMember, JniArgumentValue* parameters) => 0;
    }

    /// <summary>Instance fields keep the values set on them, per object.</summary>
    public class JniInstanceFields
    {
        readonly JniPeerMembers members;
        internal JniInstanceFields(JniPeerMembers members) { this.members = members; }
        static IntPtr H(IJavaPeerable self) => self.PeerReference.Handle;
        /// <summary>
        /// Where Java.Interop writes the Java field, these keep the value in JniHandles under the
        /// object's handle and member name; a getter whose field holds no value of that type gives
        /// 0 or false.
        /// </summary>
        public void SetValue(string encodedMember, IJavaPeerable self, int value) => JniHandles.SetField(H(self), encodedMember, value);
        public void SetValue(string encodedMember, IJavaPeerable self, bool value) => JniHandles.SetField(H(self), encodedMember, value);
        public void SetValue(string encodedMember, IJavaPeerable self, double value) => JniHandles.SetField(H(self), encodedMember, value);
        public void SetValue(string encodedMember, IJavaPeerable self, float value) => JniHandles.SetField(H(self), encodedMember, value);
        public void SetValue(string encodedMember, IJavaPeerable self, long value) => JniHandles.SetField(H(self), encodedMember, value);
        public void SetValue(string encodedMember, IJavaPeerable self, JniObjectReference value) => JniHandles.SetObjectField(H(self), encodedMember, value.Handle);
        public int GetInt32Value(string encodedMember, IJavaPeerable self) => JniHandles.GetField<int>(H(self), encodedMember);
        public bool GetBooleanValue(string encodedMember, IJavaPeerable self) => JniHandles.GetField<bool>(H(self), encodedMember);
        public double GetDoubleValue(string encodedMember, IJavaPeerable self) => JniHandles.GetField<double>(H(self), encodedMember);
        /// <summary>
        /// An object field with nothing stored gives a new handle, stored so later reads match,
        /// instead of reading the Java field.
        /// </summary>
        public JniObjectReference GetObjectValue(string encodedMember, IJavaPeerable self) => new JniObjectReference(JniHandles.GetObjectField(H(self), encodedMember));
    }

    /// <summary>Static object fields give one handle per field, so enum constants read twice are the same peer.</summary>
    public class JniStaticFields
    {
        readonly JniPeerMembers members;
        internal JniStaticFields(JniPeerMembers members) { this.members = members; }
        public JniObjectReference GetObjectValue(string encodedMember) => new JniObjectReference(JniHandles.Named("static:" + members.JniPeerTypeName + "." + encodedMember));
        /// <summary>
        /// Static number and bool fields always read 0 or false; nothing is looked up.
        /// </summary>
        public int GetInt32Value(string encodedMember) => 0;
        public bool GetBooleanValue(string encodedMember) => false;
    }
}
