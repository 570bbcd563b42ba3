/*
 * Exposes Java types nested in the Java class com/dratanex/api/Ugi to managed code through JNI: an
 * enum wrapper, two invokers that let managed code call Java objects implementing single-method
 * callbacks, a wrapper over a Java object with five int fields, and a set of callback interface
 * declarations. Each wrapper holds a static JniPeerMembers that ties it to its Java class and
 * carries its field reads, static calls and construction. Calls from Java arrive at the static n_
 * handlers, which find the managed object behind the Java reference and call its Exec. Calls the
 * other way go through an invoker's Exec, which looks up the Java method ID once per instance and
 * then calls it through JNIEnv. JNI local references returned to this code are passed on with
 * TransferLocalRef, so the receiving wrapper or converter takes them over.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using System.Collections;
using Java.Interop;
using Java.Lang;
using Android.Util;

namespace TalviRio {
    public partial class Ugi : Java.Lang.Object {
        /// <summary>
        /// Wraps an existing Java enum. DoNotGenerateAcw means no Java class is emitted for this
        /// type. Each constant property reads the matching Java static field on every access
        /// instead of caching it, and GetObject maps the returned reference to a managed wrapper.
        /// </summary>
        [Register ("com/dratanex/api/Ugi$TestConnectionResults", DoNotGenerateAcw=true)]
        public sealed class TestConnectionResults : Java.Lang.Enum {
            /// <summary>
            /// The field key passed to GetObjectValue is the field name, a dot, then the JNI type
            /// signature of the field. Here that type is the enum class itself, so the name before
            /// the dot must match a Java constant exactly, including case.
            /// </summary>
            [Register("CANNOT_HANDSHAKE")]
            public static Ugi.TestConnectionResults CannotHandshake {
                get {
                    // GetObjectValue returns a JNI local reference. TransferLocalRef hands that
                    // reference to GetObject, which takes ownership of it, so this getter needs no
                    // DeleteLocalRef of its own and the caller never sees the raw handle.
                    return GetObject<Ugi.TestConnectionResults>(_members.StaticFields.GetObjectValue ("CANNOT_HANDSHAKE.Lcom/dratanex/api/Ugi$TestConnectionResults;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Same static-field lookup as CannotHandshake, against the NOT_PLUGGED_IN constant.
            /// </summary>
            [Register("NOT_PLUGGED_IN")]
            public static Ugi.TestConnectionResults NotPluggedIn {
                get {
                    return GetObject<Ugi.TestConnectionResults>(_members.StaticFields.GetObjectValue ("NOT_PLUGGED_IN.Lcom/dratanex/api/Ugi$TestConnectionResults;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Same lookup pattern, against the CANNOT_GET_INFO constant.
            /// </summary>
            [Register("CANNOT_GET_INFO")]
            public static Ugi.TestConnectionResults CannotGetInfo {
                get {
                    return GetObject<Ugi.TestConnectionResults>(_members.StaticFields.GetObjectValue ("CANNOT_GET_INFO.Lcom/dratanex/api/Ugi$TestConnectionResults;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Same lookup pattern, against the SUCCESS constant. ValueOf("SUCCESS") reaches the
            /// same Java object by a different route.
            /// </summary>
            [Register("SUCCESS")]
            public static Ugi.TestConnectionResults Success {
                get {
                    return GetObject<Ugi.TestConnectionResults>(_members.StaticFields.GetObjectValue ("SUCCESS.Lcom/dratanex/api/Ugi$TestConnectionResults;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Binds this wrapper to the Java class by its JNI name. The string must match that
            /// class exactly, because every static field read and every static call below is
            /// resolved against it.
            /// </summary>
            internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/Ugi$TestConnectionResults", typeof (Ugi.TestConnectionResults));

            /// <summary>
            /// The JNI class handle held by _members. It belongs to _members, so callers use it as
            /// is and do not delete it.
            /// </summary>
            internal static IntPtr class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            /// <summary>
            /// Lets the Java.Lang.Object base find this type's field and method tables instead of
            /// those of a base type.
            /// </summary>
            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get {
                    return _members;
                }
            }

            /// <summary>
            /// Together with ThresholdType, tells the Java.Lang.Object base which Java class and
            /// managed type this wrapper is bound to. Both come from the same _members, so they
            /// always describe the same enum.
            /// </summary>
            protected override IntPtr ThresholdClass {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            protected override global::System.Type ThresholdType {
                get {
                    return _members.ManagedPeerType;
                }
            }

            /// <summary>
            /// Used when GetObject wraps a Java enum instance that already exists. It is internal,
            /// so managed code outside this assembly cannot create a wrapper around an arbitrary
            /// handle.
            /// </summary>
            internal TestConnectionResults (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
            {
            }

            /// <summary>
            /// Finds a constant by name through the enum's static valueOf. Java matches names
            /// exactly: ValueOf("SUCCESS") yields the same Java constant as the Success property,
            /// while ValueOf("Success") finds nothing. In that case Java's valueOf throws, and the
            /// exception surfaces through this call after the finally block has run.
            /// </summary>
            [Register ("valueOf", "(Ljava/lang/String;)Lcom/dratanex/api/Ugi$TestConnectionResults;", "")]
            public static unsafe Ugi.TestConnectionResults ValueOf (string p0)
            {
                // Creates a Java string as a local reference that this method owns until the
                // finally block releases it.
                IntPtr native_p0 = JNIEnv.NewString (p0);
                try {
                    // A one-slot argument buffer on the stack, valid only for the rest of this
                    // call. Its slot order must follow the parameter order in the JNI signature.
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_p0);
                    // The method key is the Java method name, a dot, then its full JNI signature:
                    // one String argument, returning the enum type.
                    var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/dratanex/api/Ugi$TestConnectionResults;", __args);
                    return GetObject<Ugi.TestConnectionResults> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    // Runs whether the call returns or throws, so the Java string's local
                    // reference is released on both paths. JNI allows only a limited number of
                    // live local references per native frame.
                    JNIEnv.DeleteLocalRef (native_p0);
                }
            }

            /// <summary>
            /// Calls the enum's static values and turns the returned Java array into a managed
            /// array of wrappers. The order follows the Java array, and each call returns a new
            /// managed array, so changing it does not affect the enum.
            /// </summary>
            [Register ("values", "()[Lcom/dratanex/api/Ugi$TestConnectionResults;", "")]
            public static unsafe Ugi.TestConnectionResults[] Values ()
            {
                var __rm = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/dratanex/api/Ugi$TestConnectionResults;", null);
                // GetArray takes ownership of the Java array's local reference through
                // TransferLocalRef. It builds one wrapper per element of the requested element
                // type, and the cast gives the typed array back to the caller.
                return (Ugi.TestConnectionResults[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (Ugi.TestConnectionResults));
            }

        }

        /// <summary>
        /// Wraps a Java object that implements the Java TuneAntennaCompletion callback, so managed
        /// code can call that object's exec. The static n_Exec_Z handles the other direction: a
        /// Java call to exec on a managed implementation is routed back into its managed Exec.
        /// </summary>
        [global::Android.Runtime.Register ("com/dratanex/api/Ugi$TuneAntennaCompletion", DoNotGenerateAcw=true)]
        internal class ITuneAntennaCompletionInvoker : Java.Lang.Object, ITuneAntennaCompletion {

            /// <summary>
            /// Uses the Java interface name. The class handle obtained from it is the interface,
            /// not the concrete class of any wrapped object.
            /// </summary>
            internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/Ugi$TuneAntennaCompletion", typeof (ITuneAntennaCompletionInvoker));

            /// <summary>
            /// The interface class, used only by Validate for the type check. class_ref, below, is
            /// the concrete class of the wrapped instance.
            /// </summary>
            static IntPtr java_class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            /// <summary>
            /// Lets the Java.Lang.Object base use the interface's member table for this invoker.
            /// </summary>
            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get {
                    return _members;
                }
            }

            /// <summary>
            /// Returns the wrapped object's concrete class instead of the interface, so the base
            /// works against the class that actually implements exec.
            /// </summary>
            protected override IntPtr ThresholdClass {
                get {
                    return class_ref;
                }
            }

            /// <summary>
            /// The managed type paired with ThresholdClass, taken from _members, which records the
            /// invoker type.
            /// </summary>
            protected override global::System.Type ThresholdType {
                get {
                    return _members.ManagedPeerType;
                }
            }

            /// <summary>
            /// A global reference to the concrete Java class of the wrapped object. It is set in
            /// the constructor, read by Exec to look up the method ID, and released in Dispose.
            /// Exec must therefore not be called after Dispose.
            /// </summary>
            IntPtr class_ref;

            /// <summary>
            /// Returns the managed object for a Java handle, typed as the callback interface. The
            /// transfer value tells GetObject whether it takes over the caller's reference or
            /// leaves it with the caller.
            /// </summary>
            public static ITuneAntennaCompletion GetObject (IntPtr handle, JniHandleOwnership transfer)
            {
                return global::Java.Lang.Object.GetObject<ITuneAntennaCompletion> (handle, transfer);
            }

            /// <summary>
            /// Runs as the argument to the base constructor, before any handle is stored. A Java
            /// object that does not implement the interface therefore throws InvalidCastException,
            /// naming both the actual and the expected class, and no wrapper is built.
            /// </summary>
            static IntPtr Validate (IntPtr handle)
            {
                if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                    throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                            JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.Ugi.TuneAntennaCompletion"));
                return handle;
            }

            /// <summary>
            /// Releases the class global reference before the base class releases the object
            /// handle. Zeroing the field makes a second Dispose skip DeleteGlobalRef instead of
            /// deleting the same reference twice.
            /// </summary>
            protected override void Dispose (bool disposing)
            {
                if (this.class_ref != IntPtr.Zero)
                    JNIEnv.DeleteGlobalRef (this.class_ref);
                this.class_ref = IntPtr.Zero;
                base.Dispose (disposing);
            }

            /// <summary>
            /// The order matters here. Validate checks the handle, the base constructor stores it,
            /// and only then can Handle be used to fetch the object's class. That local class
            /// reference would expire when the current native frame returns, so it is promoted to a
            /// global reference and the local one is freed at once.
            /// </summary>
            public ITuneAntennaCompletionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
            {
                IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
                this.class_ref = JNIEnv.NewGlobalRef (local_ref);
                JNIEnv.DeleteLocalRef (local_ref);
            }

            /// <summary>
            /// Holds the delegate that native code calls. Keeping it in a static field keeps it
            /// reachable, so the garbage collector never frees a delegate that Java still calls
            /// into.
            /// </summary>
            static Delegate cb_exec_Z;
#pragma warning disable 0169
            /// <summary>
            /// Reached by name when the runtime registers the native exec(Z)V method, not by direct
            /// calls, which is why the unused-member warning is turned off around it.
            /// CreateDelegate wraps n_Exec_Z so that managed exceptions are handled at the JNI
            /// boundary, and the result is created on first request and reused afterwards.
            /// </summary>
            static Delegate GetExec_ZHandler ()
            {
                if (cb_exec_Z == null)
                    cb_exec_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_Exec_Z);
                return cb_exec_Z;
            }

            /// <summary>
            /// Entry point for Java's exec call. DoNotTransfer is used because the Java this
            /// reference belongs to the calling JNI frame, not to this code. The managed object
            /// found for it then receives the boolean through its own Exec.
            /// </summary>
            static void n_Exec_Z (IntPtr jnienv, IntPtr native__this, bool p0)
            {
                global::TalviRio.Ugi.ITuneAntennaCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.ITuneAntennaCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                __this.Exec (p0);
            }
#pragma warning restore 0169

            /// <summary>
            /// The JNI method ID for exec, cached per invoker after the first Exec. JNI method IDs
            /// stay valid while their class is loaded, and class_ref keeps that class alive.
            /// </summary>
            IntPtr id_exec_Z;
            /// <summary>
            /// Forwards a managed call to the Java object's exec with signature (Z)V.
            /// CallVoidMethod dispatches virtually, so the Java object's own implementation runs.
            /// For example, Exec(true) packs one JValue holding true and returns once Java's exec
            /// returns.
            /// </summary>
            public unsafe void Exec (bool p0)
            {
                if (id_exec_Z == IntPtr.Zero)
                    id_exec_Z = JNIEnv.GetMethodID (class_ref, "exec", "(Z)V");
                // One stack slot for the single boolean parameter, freed when the method returns.
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (p0);
                JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_exec_Z, __args);
            }

        }

        /// <summary>
        /// Same shape as ITuneAntennaCompletionInvoker, for a Java callback whose exec takes four
        /// ints and returns a boolean. That boolean flows back in both directions: to Java from
        /// n_Exec_IIII, and to managed callers from Exec.
        /// </summary>
        [global::Android.Runtime.Register ("com/dratanex/api/Ugi$TuneAntennaOneFrequencyTunedCompletion", DoNotGenerateAcw=true)]
        internal class ITuneAntennaOneFrequencyTunedCompletionInvoker : Java.Lang.Object, ITuneAntennaOneFrequencyTunedCompletion {

            /// <summary>
            /// Bound to the Java interface name. Validate uses the class obtained from it to reject
            /// handles that do not implement the interface.
            /// </summary>
            internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/Ugi$TuneAntennaOneFrequencyTunedCompletion", typeof (ITuneAntennaOneFrequencyTunedCompletionInvoker));

            /// <summary>
            /// The interface class, used only for the instance check in Validate.
            /// </summary>
            static IntPtr java_class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get {
                    return _members;
                }
            }

            /// <summary>
            /// Returns the wrapped object's concrete class, held in class_ref, rather than the
            /// interface.
            /// </summary>
            protected override IntPtr ThresholdClass {
                get {
                    return class_ref;
                }
            }

            protected override global::System.Type ThresholdType {
                get {
                    return _members.ManagedPeerType;
                }
            }

            /// <summary>
            /// A global reference to the wrapped object's concrete class. Exec depends on it, and
            /// it is zero once Dispose has run.
            /// </summary>
            IntPtr class_ref;

            /// <summary>
            /// Static helper that returns the managed object for a handle, typed as this callback
            /// interface.
            /// </summary>
            public static ITuneAntennaOneFrequencyTunedCompletion GetObject (IntPtr handle, JniHandleOwnership transfer)
            {
                return global::Java.Lang.Object.GetObject<ITuneAntennaOneFrequencyTunedCompletion> (handle, transfer);
            }

            /// <summary>
            /// Rejects a handle whose object does not implement
            /// TuneAntennaOneFrequencyTunedCompletion, before the base constructor keeps it.
            /// </summary>
            static IntPtr Validate (IntPtr handle)
            {
                if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                    throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                            JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.Ugi.TuneAntennaOneFrequencyTunedCompletion"));
                return handle;
            }

            /// <summary>
            /// Frees class_ref once and zeroes it before base disposal, so a repeated Dispose does
            /// nothing to the class reference.
            /// </summary>
            protected override void Dispose (bool disposing)
            {
                if (this.class_ref != IntPtr.Zero)
                    JNIEnv.DeleteGlobalRef (this.class_ref);
                this.class_ref = IntPtr.Zero;
                base.Dispose (disposing);
            }

            /// <summary>
            /// Validate, then the base constructor, then the class lookup through Handle. The local
            /// class reference becomes a global one because the invoker outlives the current native
            /// frame.
            /// </summary>
            public ITuneAntennaOneFrequencyTunedCompletionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
            {
                IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
                this.class_ref = JNIEnv.NewGlobalRef (local_ref);
                JNIEnv.DeleteLocalRef (local_ref);
            }

            /// <summary>
            /// Cached so the native-callable delegate stays reachable for as long as Java may call
            /// it.
            /// </summary>
            static Delegate cb_exec_IIII;
#pragma warning disable 0169
            /// <summary>
            /// The delegate type mirrors the JNI signature (IIII)Z: the JNI env and the Java this,
            /// four ints (I), and a boolean result (Z). A mismatch would break the native call.
            /// </summary>
            static Delegate GetExec_IIIIHandler ()
            {
                if (cb_exec_IIII == null)
                    cb_exec_IIII = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, int, int, bool>) n_Exec_IIII);
                return cb_exec_IIII;
            }

            /// <summary>
            /// Java's exec lands here. The four ints are passed through unchanged, and the managed
            /// Exec's boolean result becomes the return value of the Java call.
            /// </summary>
            static bool n_Exec_IIII (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2, int p3)
            {
                global::TalviRio.Ugi.ITuneAntennaOneFrequencyTunedCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.ITuneAntennaOneFrequencyTunedCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return __this.Exec (p0, p1, p2, p3);
            }
#pragma warning restore 0169

            /// <summary>
            /// The method ID for exec(IIII)Z, looked up on the first Exec of this instance and
            /// reused afterwards.
            /// </summary>
            IntPtr id_exec_IIII;
            /// <summary>
            /// Calls the Java object's exec and returns its boolean. For example, Exec(1, 2, 3, 4)
            /// fills slots 0 to 3 with 1, 2, 3 and 4, matching the parameter order in (IIII)Z, and
            /// CallBooleanMethod returns Java's result.
            /// </summary>
            public unsafe bool Exec (int p0, int p1, int p2, int p3)
            {
                if (id_exec_IIII == IntPtr.Zero)
                    id_exec_IIII = JNIEnv.GetMethodID (class_ref, "exec", "(IIII)Z");
                // Four stack slots, one per int parameter. The slot index is the parameter
                // position.
                JValue* __args = stackalloc JValue [4];
                __args [0] = new JValue (p0);
                __args [1] = new JValue (p1);
                __args [2] = new JValue (p2);
                __args [3] = new JValue (p3);
                return JNIEnv.CallBooleanMethod  (((global::Java.Lang.Object) this).Handle, id_exec_IIII, __args);
            }

        }

        /// <summary>
        /// Wraps a Java object with five int fields. Every property reads or writes the Java field
        /// directly on each access; there is no managed copy, so a change made on either side is
        /// seen at once by the other.
        /// </summary>
        [Register ("com/dratanex/api/Ugi$UgiTuningInfo", DoNotGenerateAcw=true)]
        public class UgiTuningInfo : Java.Lang.Object {

            /// <summary>
            /// Ties the wrapper to the Java class by its JNI name. Each field key below is resolved
            /// against this class.
            /// </summary>
            internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/Ugi$UgiTuningInfo", typeof (Ugi.UgiTuningInfo));
            /// <summary>
            /// The key "cin.I" is the Java field name followed by I, the JNI type code for a 32-bit
            /// int. That matches C# int exactly, so no value is narrowed or widened.
            /// </summary>
            [Register ("cin")]
            public int Cin {
                get {
                    // Reads the current Java value each time, so two reads can differ if Java code
                    // writes the field in between.
                    return _members.InstanceFields.GetInt32Value ("cin.I", this);
                }
                set {
                    // The setter writes straight into the Java object, and Java code sees the new
                    // value on its next read.
                    _members.InstanceFields.SetValue ("cin.I", this, value);
                }
            }

            /// <summary>
            /// Maps to the Java int field clen, with the same direct read and write as Cin.
            /// </summary>
            [Register ("clen")]
            public int Clen {
                get {
                    return _members.InstanceFields.GetInt32Value ("clen.I", this);
                }
                set {
                    _members.InstanceFields.SetValue ("clen.I", this, value);
                }
            }

            /// <summary>
            /// Maps to the Java int field cout. Like the other fields, it is addressed by name and
            /// type through _members.
            /// </summary>
            [Register ("cout")]
            public int Cout {
                get {
                    return _members.InstanceFields.GetInt32Value ("cout.I", this);
                }
                set {
                    _members.InstanceFields.SetValue ("cout.I", this, value);
                }
            }

            /// <summary>
            /// Maps to the Java int field frequency. The value is passed through as a raw int, with
            /// no unit conversion or range check here.
            /// </summary>
            [Register ("frequency")]
            public int Frequency {
                get {
                    return _members.InstanceFields.GetInt32Value ("frequency.I", this);
                }
                set {
                    _members.InstanceFields.SetValue ("frequency.I", this, value);
                }
            }

            /// <summary>
            /// Maps to the Java int field reflectedPower. Any int, including a negative one, is
            /// stored as given.
            /// </summary>
            [Register ("reflectedPower")]
            public int ReflectedPower {
                get {
                    return _members.InstanceFields.GetInt32Value ("reflectedPower.I", this);
                }
                set {
                    _members.InstanceFields.SetValue ("reflectedPower.I", this, value);
                }
            }

            /// <summary>
            /// The JNI handle of the wrapped Java class, owned by _members.
            /// </summary>
            internal static IntPtr class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get {
                    return _members;
                }
            }

            /// <summary>
            /// Reports the Java class that _members is bound to, the same handle that class_ref
            /// returns.
            /// </summary>
            protected override IntPtr ThresholdClass {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            /// <summary>
            /// The managed type recorded in _members, here UgiTuningInfo itself.
            /// </summary>
            protected override global::System.Type ThresholdType {
                get {
                    return _members.ManagedPeerType;
                }
            }

            /// <summary>
            /// Used when the runtime wraps a VeldariaTuningInfo created on the Java side.
            /// </summary>
            protected UgiTuningInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
            {
            }

            /// <summary>
            /// The Java class is a non-static inner class, so its only constructor takes the
            /// enclosing Veldaria instance as a hidden first argument. That gives the signature
            /// "(Lcom/dratanex/api/Veldaria;)V".
            /// </summary>
            [Register (".ctor", "(Lcom/dratanex/api/Ugi;)V", "")]
            public unsafe UgiTuningInfo (TalviRio.Ugi __self) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // The signature is built from the declaring type's JNI name, so it follows the
                // enclosing class. For the declaring type Veldaria it yields
                // "(Lcom/dratanex/api/Veldaria;)V".
                string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";)V";
                // A nonzero Handle means a Java object is already attached to this instance, as
                // when Java created it first. Returning here avoids building a second Java object.
                if (Handle != IntPtr.Zero)
                    return;
                // One stack slot for the constructor's only argument, the outer instance.
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null __self is passed to the Java constructor as a Java null. Otherwise its
                // current handle is used, which is why __self is kept alive further down.
                __args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((Java.Lang.Object) __self).Handle);
                // The runtime type is passed rather than VeldariaTuningInfo, so a managed subclass
                // gets its own Java wrapper instance created.
                var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
                // Stores the new object's local reference as this wrapper's handle, with
                // ownership. This has to happen before FinishCreateInstance, which works on this.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                // Completes the construction begun by StartCreateInstance. Both steps must receive
                // the same signature string and argument buffer.
                _members.InstanceMethods.FinishCreateInstance (__id, this, __args);
                // Keeps __self reachable until this point, so the raw handle copied into __args
                // stays valid for the whole JNI construction.
                GC.KeepAlive (__self);
            }

        }

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.ActiveStatusListener']"
        [Register ("com/dratanex/api/Ugi$ActiveStatusListener", "", "TalviRio.Ugi/IActiveStatusListenerInvoker")]
        public interface IActiveStatusListener : IJavaObject, IDisposable {

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.ActiveStatusListener']/method[@name='exec' and count(parameter)=1 and parameter[1][@type='boolean']]"
            [Register ("exec", "(Z)V", "GetExec_ZHandler:TalviRio.Ugi/IActiveStatusListenerInvoker, ZalbeBex")]
            void Exec (bool p0);

        }

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.AutomaticCheckForFirmwareUpdateCompletion']"
        [Register ("com/dratanex/api/Ugi$AutomaticCheckForFirmwareUpdateCompletion", "", "TalviRio.Ugi/IAutomaticCheckForFirmwareUpdateCompletionInvoker")]
        public interface IAutomaticCheckForFirmwareUpdateCompletion : IJavaObject, IDisposable {

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.AutomaticCheckForFirmwareUpdateCompletion']/method[@name='updateReady' and count(parameter)=2 and parameter[1][@type='com.dratanex.api.VeldariaFirmwareUpdateInfo'] and parameter[2][@type='boolean']]"
            [Register ("updateReady", "(Lcom/dratanex/api/UgiFirmwareUpdateInfo;Z)V", "GetUpdateReady_Lcom_dratanex_api_UgiFirmwareUpdateInfo_ZHandler:TalviRio.Ugi/IAutomaticCheckForFirmwareUpdateCompletionInvoker, ZalbeBex")]
            void UpdateReady (UgiFirmwareUpdateInfo p0, bool p1);

        }

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.BarcodeScanCompletion']"
        [Register ("com/dratanex/api/Ugi$BarcodeScanCompletion", "", "TalviRio.Ugi/IBarcodeScanCompletionInvoker")]
        public interface IBarcodeScanCompletion : IJavaObject, IDisposable {

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.BarcodeScanCompletion']/method[@name='exec' and count(parameter)=1 and parameter[1][@type='byte[]']]"
            [Register ("exec", "([B)V", "GetExec_arrayBHandler:TalviRio.Ugi/IBarcodeScanCompletionInvoker, ZalbeBex")]
            void Exec (byte[] p0);

        }

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.ByteProtocolHandler']"
        [Register ("com/dratanex/api/Ugi$ByteProtocolHandler", "", "TalviRio.Ugi/IByteProtocolHandlerInvoker")]
        public interface IByteProtocolHandler : IJavaObject, IDisposable {

            /// <summary>
            /// Each member of this interface is tied to a Java method by its Register attribute.
            /// The second string is the JNI signature, and the third names the handler method and
            /// the invoker type that serve a managed implementation. This getter binds
            /// getConnectionDesc, whose ()Ljava/lang/String; result crosses JNI as a Java string
            /// and reaches managed code as a string.
            /// </summary>
            string ConnectionDesc {
                // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.ByteProtocolHandler']/method[@name='getConnectionDesc' and count(parameter)=0]"
                [Register ("getConnectionDesc", "()Ljava/lang/String;", "GetGetConnectionDescHandler:TalviRio.Ugi/IByteProtocolHandlerInvoker, ZalbeBex")]
                get;
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.ByteProtocolHandler']/method[@name='abortSend' and count(parameter)=0]"
            [Register ("abortSend", "()V", "GetAbortSendHandler:TalviRio.Ugi/IByteProtocolHandlerInvoker, ZalbeBex")]
            void AbortSend ();

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.ByteProtocolHandler']/method[@name='close' and count(parameter)=0]"
            [Register ("close", "()V", "GetCloseHandler:TalviRio.Ugi/IByteProtocolHandlerInvoker, ZalbeBex")]
            void Close ();

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.ByteProtocolHandler']/method[@name='exit' and count(parameter)=0]"
            [Register ("exit", "()V", "GetExitHandler:TalviRio.Ugi/IByteProtocolHandlerInvoker, ZalbeBex")]
            void Exit ();

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.ByteProtocolHandler']/method[@name='getMSForBytes' and count(parameter)=1 and parameter[1][@type='int']]"
            [Register ("getMSForBytes", "(I)I", "GetGetMSForBytes_IHandler:TalviRio.Ugi/IByteProtocolHandlerInvoker, ZalbeBex")]
            int GetMSForBytes (int p0);

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.ByteProtocolHandler']/method[@name='init' and count(parameter)=0]"
            [Register ("init", "()V", "GetInitHandler:TalviRio.Ugi/IByteProtocolHandlerInvoker, ZalbeBex")]
            void Init ();

            /// <summary>
            /// Binds the Java isSending method, signature ()Z, as a read-only property. Java
            /// boolean maps directly to C# bool.
            /// </summary>
            bool IsSending {
                // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.ByteProtocolHandler']/method[@name='isSending' and count(parameter)=0]"
                [Register ("isSending", "()Z", "GetIsSendingHandler:TalviRio.Ugi/IByteProtocolHandlerInvoker, ZalbeBex")]
                get;
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.ByteProtocolHandler']/method[@name='open' and count(parameter)=0]"
            [Register ("open", "()V", "GetOpenHandler:TalviRio.Ugi/IByteProtocolHandlerInvoker, ZalbeBex")]
            void Open ();

            /// <summary>
            /// Binds getProtocolDelayMS with signature ()I. The returned 32-bit int reaches managed
            /// code unchanged.
            /// </summary>
            int ProtocolDelayMS {
                // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.ByteProtocolHandler']/method[@name='getProtocolDelayMS' and count(parameter)=0]"
                [Register ("getProtocolDelayMS", "()I", "GetGetProtocolDelayMSHandler:TalviRio.Ugi/IByteProtocolHandlerInvoker, ZalbeBex")]
                get;
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.ByteProtocolHandler']/method[@name='reopen' and count(parameter)=0]"
            [Register ("reopen", "()V", "GetReopenHandler:TalviRio.Ugi/IByteProtocolHandlerInvoker, ZalbeBex")]
            void Reopen ();

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.ByteProtocolHandler']/method[@name='reset' and count(parameter)=1 and parameter[1][@type='boolean']]"
            [Register ("reset", "(Z)V", "GetReset_ZHandler:TalviRio.Ugi/IByteProtocolHandlerInvoker, ZalbeBex")]
            void Reset (bool p0);

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.ByteProtocolHandler']/method[@name='send' and count(parameter)=1 and parameter[1][@type='byte[]']]"
            [Register ("send", "([B)V", "GetSend_arrayBHandler:TalviRio.Ugi/IByteProtocolHandlerInvoker, ZalbeBex")]
            void Send (byte[] p0);

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.ByteProtocolHandler']/method[@name='setSubsequentReadTimeout' and count(parameter)=1 and parameter[1][@type='boolean']]"
            [Register ("setSubsequentReadTimeout", "(Z)V", "GetSetSubsequentReadTimeout_ZHandler:TalviRio.Ugi/IByteProtocolHandlerInvoker, ZalbeBex")]
            void SetSubsequentReadTimeout (bool p0);

            /// <summary>
            /// J is the JNI code for a 64-bit Java long, which matches C# long. The value from
            /// getTimeFinishedSending is therefore never truncated.
            /// </summary>
            long TimeFinishedSending {
                // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.ByteProtocolHandler']/method[@name='getTimeFinishedSending' and count(parameter)=0]"
                [Register ("getTimeFinishedSending", "()J", "GetGetTimeFinishedSendingHandler:TalviRio.Ugi/IByteProtocolHandlerInvoker, ZalbeBex")]
                get;
            }

            /// <summary>
            /// Read-only, like TimeFinishedSending: it binds getTimeStartedReceiving, signature
            /// ()J, and the interface declares no setter, so managed code can only read the value.
            /// </summary>
            long TimeStartedReceiving {
                // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.ByteProtocolHandler']/method[@name='getTimeStartedReceiving' and count(parameter)=0]"
                [Register ("getTimeStartedReceiving", "()J", "GetGetTimeStartedReceivingHandler:TalviRio.Ugi/IByteProtocolHandlerInvoker, ZalbeBex")]
                get;
            }

        }

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.ConnectionStateListener']"
        [Register ("com/dratanex/api/Ugi$ConnectionStateListener", "", "TalviRio.Ugi/IConnectionStateListenerInvoker")]
        public interface IConnectionStateListener : IJavaObject, IDisposable {

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.ConnectionStateListener']/method[@name='connectionStateChanged' and count(parameter)=1 and parameter[1][@type='com.dratanex.api.Veldaria.ConnectionStates']]"
            [Register ("connectionStateChanged", "(Lcom/dratanex/api/Ugi$ConnectionStates;)V", "GetConnectionStateChanged_Lcom_dratanex_api_Ugi_ConnectionStates_Handler:TalviRio.Ugi/IConnectionStateListenerInvoker, ZalbeBex")]
            void ConnectionStateChanged (Ugi.ConnectionStates p0);

        }

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.DebugBattTempCompletion']"
        [Register ("com/dratanex/api/Ugi$DebugBattTempCompletion", "", "TalviRio.Ugi/IDebugBattTempCompletionInvoker")]
        public interface IDebugBattTempCompletion : IJavaObject, IDisposable {

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.DebugBattTempCompletion']/method[@name='exec' and count(parameter)=1 and parameter[1][@type='boolean']]"
            [Register ("exec", "(Z)V", "GetExec_ZHandler:TalviRio.Ugi/IDebugBattTempCompletionInvoker, ZalbeBex")]
            void Exec (bool p0);

        }

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.EchoTestCompletion']"
        [Register ("com/dratanex/api/Ugi$EchoTestCompletion", "", "TalviRio.Ugi/IEchoTestCompletionInvoker")]
        public interface IEchoTestCompletion : IJavaObject, IDisposable {

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.EchoTestCompletion']/method[@name='exec' and count(parameter)=1 and parameter[1][@type='boolean']]"
            [Register ("exec", "(Z)V", "GetExec_ZHandler:TalviRio.Ugi/IEchoTestCompletionInvoker, ZalbeBex")]
            void Exec (bool p0);

        }

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.EchoTestStatusCompletion']"
        [Register ("com/dratanex/api/Ugi$EchoTestStatusCompletion", "", "TalviRio.Ugi/IEchoTestStatusCompletionInvoker")]
        public interface IEchoTestStatusCompletion : IJavaObject, IDisposable {

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.EchoTestStatusCompletion']/method[@name='exec' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [Register ("exec", "(Ljava/lang/String;)V", "GetExec_Ljava_lang_String_Handler:TalviRio.Ugi/IEchoTestStatusCompletionInvoker, ZalbeBex")]
            void Exec (string p0);

        }

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.FirmwareUpdateDelegate']"
        [Register ("com/dratanex/api/Ugi$FirmwareUpdateDelegate", "", "TalviRio.Ugi/IFirmwareUpdateDelegateInvoker")]
        public interface IFirmwareUpdateDelegate : IJavaObject, IDisposable {

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.FirmwareUpdateDelegate']/method[@name='firmwareUpdateCompleted' and count(parameter)=2 and parameter[1][@type='com.dratanex.api.Veldaria.FirmwareUpdateReturnValues'] and parameter[2][@type='int']]"
            [Register ("firmwareUpdateCompleted", "(Lcom/dratanex/api/Ugi$FirmwareUpdateReturnValues;I)V", "GetFirmwareUpdateCompleted_Lcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_IHandler:TalviRio.Ugi/IFirmwareUpdateDelegateInvoker, ZalbeBex")]
            void FirmwareUpdateCompleted (Ugi.FirmwareUpdateReturnValues p0, int p1);

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.FirmwareUpdateDelegate']/method[@name='firmwareUpdateProgress' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='boolean']]"
            [Register ("firmwareUpdateProgress", "(IIZ)Z", "GetFirmwareUpdateProgress_IIZHandler:TalviRio.Ugi/IFirmwareUpdateDelegateInvoker, ZalbeBex")]
            bool FirmwareUpdateProgress (int p0, int p1, bool p2);

        }

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.GetAntennaTuningCompletion']"
        [Register ("com/dratanex/api/Ugi$GetAntennaTuningCompletion", "", "TalviRio.Ugi/IGetAntennaTuningCompletionInvoker")]
        public interface IGetAntennaTuningCompletion : IJavaObject, IDisposable {

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.GetAntennaTuningCompletion']/method[@name='exec' and count(parameter)=3 and parameter[1][@type='boolean'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
            [Register ("exec", "(ZII)V", "GetExec_ZIIHandler:TalviRio.Ugi/IGetAntennaTuningCompletionInvoker, ZalbeBex")]
            void Exec (bool p0, int p1, int p2);

        }

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.GetAutoRotateIsOffCompletion']"
        [Register ("com/dratanex/api/Ugi$GetAutoRotateIsOffCompletion", "", "TalviRio.Ugi/IGetAutoRotateIsOffCompletionInvoker")]
        public interface IGetAutoRotateIsOffCompletion : IJavaObject, IDisposable {

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.GetAutoRotateIsOffCompletion']/method[@name='exec' and count(parameter)=1 and parameter[1][@type='boolean']]"
            [Register ("exec", "(Z)V", "GetExec_ZHandler:TalviRio.Ugi/IGetAutoRotateIsOffCompletionInvoker, ZalbeBex")]
            void Exec (bool p0);

        }

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.GetBatteryInfoCompletion']"
        [Register ("com/dratanex/api/Ugi$GetBatteryInfoCompletion", "", "TalviRio.Ugi/IGetBatteryInfoCompletionInvoker")]
        public interface IGetBatteryInfoCompletion : IJavaObject, IDisposable {

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.GetBatteryInfoCompletion']/method[@name='exec' and count(parameter)=1 and parameter[1][@type='com.dratanex.api.Veldaria.BatteryInfo']]"
            [Register ("exec", "(Lcom/dratanex/api/Ugi$BatteryInfo;)V", "GetExec_Lcom_dratanex_api_Ugi_BatteryInfo_Handler:TalviRio.Ugi/IGetBatteryInfoCompletionInvoker, ZalbeBex")]
            void Exec (Ugi.BatteryInfo p0);

        }

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.GetDetailedAntennaTuningCompletion']"
        [Register ("com/dratanex/api/Ugi$GetDetailedAntennaTuningCompletion", "", "TalviRio.Ugi/IGetDetailedAntennaTuningCompletionInvoker")]
        public interface IGetDetailedAntennaTuningCompletion : IJavaObject, IDisposable {

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.GetDetailedAntennaTuningCompletion']/method[@name='exec' and count(parameter)=1 and parameter[1][@type='com.dratanex.api.Veldaria.VeldariaTuningInfo[]']]"
            [Register ("exec", "([Lcom/dratanex/api/Ugi$UgiTuningInfo;)V", "GetExec_arrayLcom_dratanex_api_Ugi_UgiTuningInfo_Handler:TalviRio.Ugi/IGetDetailedAntennaTuningCompletionInvoker, ZalbeBex")]
            void Exec (Ugi.UgiTuningInfo[] p0);

        }

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.GetJackOnTopCompletion']"
        [Register ("com/dratanex/api/Ugi$GetJackOnTopCompletion", "", "TalviRio.Ugi/IGetJackOnTopCompletionInvoker")]
        public interface IGetJackOnTopCompletion : IJavaObject, IDisposable {

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.GetJackOnTopCompletion']/method[@name='exec' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='boolean']]"
            [Register ("exec", "(ZZ)V", "GetExec_ZZHandler:TalviRio.Ugi/IGetJackOnTopCompletionInvoker, ZalbeBex")]
            void Exec (bool p0, bool p1);

        }

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.GetRegionNamesCompletion']"
        [Register ("com/dratanex/api/Ugi$GetRegionNamesCompletion", "", "TalviRio.Ugi/IGetRegionNamesCompletionInvoker")]
        public interface IGetRegionNamesCompletion : IJavaObject, IDisposable {

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.GetRegionNamesCompletion']/method[@name='exec' and count(parameter)=3 and parameter[1][@type='java.lang.String[]'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
            [Register ("exec", "([Ljava/lang/String;II)V", "GetExec_arrayLjava_lang_String_IIHandler:TalviRio.Ugi/IGetRegionNamesCompletionInvoker, ZalbeBex")]
            void Exec (string[] p0, int p1, int p2);

        }

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.LoadUpdateWithNameCompletion']"
        [Register ("com/dratanex/api/Ugi$LoadUpdateWithNameCompletion", "", "TalviRio.Ugi/ILoadUpdateWithNameCompletionInvoker")]
        public interface ILoadUpdateWithNameCompletion : IJavaObject, IDisposable {

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.LoadUpdateWithNameCompletion']/method[@name='updateLoaded' and count(parameter)=1 and parameter[1][@type='boolean']]"
            [Register ("updateLoaded", "(Z)V", "GetUpdateLoaded_ZHandler:TalviRio.Ugi/ILoadUpdateWithNameCompletionInvoker, ZalbeBex")]
            void UpdateLoaded (bool p0);

        }

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.LoadUpdatesFromChannelCompletion']"
        [Register ("com/dratanex/api/Ugi$LoadUpdatesFromChannelCompletion", "", "TalviRio.Ugi/ILoadUpdatesFromChannelCompletionInvoker")]
        public interface ILoadUpdatesFromChannelCompletion : IJavaObject, IDisposable {

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.LoadUpdatesFromChannelCompletion']/method[@name='exec' and count(parameter)=1 and parameter[1][@type='java.util.ArrayList']]"
            [Register ("exec", "(Ljava/util/ArrayList;)V", "GetExec_Ljava_util_ArrayList_Handler:TalviRio.Ugi/ILoadUpdatesFromChannelCompletionInvoker, ZalbeBex")]
            void Exec (System.Collections.Generic.IList<UgiFirmwareUpdateInfo> p0);

        }

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.LoggingCallback']"
        [Register ("com/dratanex/api/Ugi$LoggingCallback", "", "TalviRio.Ugi/ILoggingCallbackInvoker")]
        public interface ILoggingCallback : IJavaObject, IDisposable {

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.LoggingCallback']/method[@name='log' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [Register ("log", "(Ljava/lang/String;)V", "GetLog_Ljava_lang_String_Handler:TalviRio.Ugi/ILoggingCallbackInvoker, ZalbeBex")]
            void Log (string p0);

        }

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.PD67TriggerButtonChangedListener']"
        [Register ("com/dratanex/api/Ugi$PD67TriggerButtonChangedListener", "", "TalviRio.Ugi/IPD67TriggerButtonChangedListenerInvoker")]
        public interface IPD67TriggerButtonChangedListener : IJavaObject, IDisposable {

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.PD67TriggerButtonChangedListener']/method[@name='exec' and count(parameter)=1 and parameter[1][@type='boolean']]"
            [Register ("exec", "(Z)V", "GetExec_ZHandler:TalviRio.Ugi/IPD67TriggerButtonChangedListenerInvoker, ZalbeBex")]
            void Exec (bool p0);

        }

        // Metadata.xml XPath interface reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.ProvisionCompletion']"
        [Register ("com/dratanex/api/Ugi$ProvisionCompletion", "", "TalviRio.Ugi/IProvisionCompletionInvoker")]
        public interface IProvisionCompletion : IJavaObject, IDisposable {

            // Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/interface[@name='Veldaria.ProvisionCompletion']/method[@name='exec' and count(parameter)=1 and parameter[1][@type='boolean']]"
            [Register ("exec", "(Z)V", "GetExec_ZHandler:TalviRio.Ugi/IProvisionCompletionInvoker, ZalbeBex")]
            void Exec (bool p0);

        }
    }

}
