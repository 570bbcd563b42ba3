/*
 * Gives .NET code on Android access, through JNI, to nested Java types of the Ugi API. Two Java
 * enums become sealed classes with static constants and ValueOf and Values lookups. Two data
 * classes expose properties that read and write Java instance fields on each access. Invokers and
 * an implementor carry exec callbacks between the two runtimes in both directions. Each invoker
 * checks its handle before the base constructor stores it, then keeps the object's runtime class
 * in a global reference until Dispose, and temporary Java strings and arrays are freed in finally
 * blocks.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace TalviRio
{
    /// <summary>
    /// Wrapper class for the low level Ugrokit Java API.
    /// </summary>
    public unsafe partial class Ugi : Java.Lang.Object
    {

        #region LoggingTypes

        public partial class LoggingTypes : Java.Lang.Object
        {
            /// <summary>
            /// Binds this wrapper to its Java nested class, and the constructor below uses it to
            /// find and call the Java no-argument constructor.
            /// </summary>
            internal static readonly JniPeerMembers _members = new XAPeerMembers("com/ugrokit/api/Ugi$LoggingTypes", typeof(LoggingTypes));

            // Metadata.xml XPath class reference: path="/api/package[@name='com.ugrokit.api']/class[@name='Ugi.LoggingTypes']"
            [Register(".ctor", "()V", "")]
            public LoggingTypes() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // If a Java object is already attached, the constructor stops here so that no
                // second Java instance is created.
                if (Handle != IntPtr.Zero)
                    return;

                // Runs the Java ()V constructor and adopts the returned local reference, with
                // TransferLocalRef letting the wrapper take over and release it. The handle has to
                // be set before the next call, which operates on this.
                SetHandle(_members.InstanceMethods.StartCreateInstance("()V", GetType(), null).Handle, JniHandleOwnership.TransferLocalRef);
                // Completes construction of the Java object that is now bound to this wrapper.
                _members.InstanceMethods.FinishCreateInstance("()V", this, null);
            }
        }

        #endregion

        #region OngoingOperations

        /// <summary>
        /// Sealed wrapper over a Java enum. Because the constructor is internal, instances come
        /// only from Java references, through the static properties, ValueOf and Values.
        /// </summary>
        [Register("com/ugrokit/api/Ugi$OngoingOperations", DoNotGenerateAcw = true)]
        public sealed class OngoingOperations : Java.Lang.Enum
        {
            /// <summary>
            /// Every field and method lookup below goes through this object, using strings made of
            /// a member name, a dot and a JNI descriptor, such as INACTIVE followed by the enum's
            /// type descriptor.
            /// </summary>
            internal static readonly JniPeerMembers _members = new XAPeerMembers("com/ugrokit/api/Ugi$OngoingOperations", typeof(OngoingOperations));

            /// <summary>
            /// Handle of the declared Java class resolved by _members, whereas the invokers further
            /// down keep the runtime class of one instance.
            /// </summary>
            internal static IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// Lets the base Java.Lang.Object route its own member access through this type's peer
            /// members.
            /// </summary>
            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            /// <summary>
            /// Together with ThresholdType, this tells the base class which Java class and managed
            /// type this wrapper binds.
            /// </summary>
            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            protected override global::System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// The runtime uses this to wrap an existing Java enum constant, and transfer says
            /// whether the wrapper takes over the given reference.
            /// </summary>
            internal OngoingOperations(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            // Metadata.xml XPath field reference: path="/api/package[@name='com.ugrokit.api']/class[@name='Ugi.OngoingOperations']/field[@name='INACTIVE']"
            [Register("INACTIVE")]
            public static OngoingOperations Inactive
            {
                get
                {
                    // Reads the Java static field afresh on every access and wraps the returned
                    // local reference, which the wrapper then owns, so nothing is cached on the
                    // managed side.
                    return Java.Lang.Object.GetObject<OngoingOperations>(_members.StaticFields.GetObjectValue("INACTIVE.Lcom/ugrokit/api/Ugi$OngoingOperations;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }
            // Metadata.xml XPath field reference: path="/api/package[@name='com.ugrokit.api']/class[@name='Ugi.OngoingOperations']/field[@name='INVENTORY']"
            [Register("INVENTORY")]
            public static OngoingOperations Inventory
            {
                get
                {
                    // Same pattern as Inactive, costing one JNI static-field read per access.
                    return Java.Lang.Object.GetObject<OngoingOperations>(_members.StaticFields.GetObjectValue("INVENTORY.Lcom/ugrokit/api/Ugi$OngoingOperations;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }
            // Metadata.xml XPath field reference: path="/api/package[@name='com.ugrokit.api']/class[@name='Ugi.OngoingOperations']/field[@name='BARCODE_SCAN']"
            [Register("BARCODE_SCAN")]
            public static OngoingOperations BarcodeScan
            {
                get
                {
                    return Java.Lang.Object.GetObject<OngoingOperations>(_members.StaticFields.GetObjectValue("BARCODE_SCAN.Lcom/ugrokit/api/Ugi$OngoingOperations;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }
            // Metadata.xml XPath field reference: path="/api/package[@name='com.ugrokit.api']/class[@name='Ugi.OngoingOperations']/field[@name='FIRMWARE_UPDATE']"
            [Register("FIRMWARE_UPDATE")]
            public static OngoingOperations FirmwareUpdate
            {
                get
                {
                    return Java.Lang.Object.GetObject<OngoingOperations>(_members.StaticFields.GetObjectValue("FIRMWARE_UPDATE.Lcom/ugrokit/api/Ugi$OngoingOperations;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }
            // Metadata.xml XPath field reference: path="/api/package[@name='com.ugrokit.api']/class[@name='Ugi.OngoingOperations']/field[@name='OTHER']"
            [Register("OTHER")]
            public static OngoingOperations Other
            {
                get
                {
                    // The field string must match the Java constant's name exactly, because the
                    // lookup is by name at run time.
                    return Java.Lang.Object.GetObject<OngoingOperations>(_members.StaticFields.GetObjectValue("OTHER.Lcom/ugrokit/api/Ugi$OngoingOperations;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Calls the enum's static valueOf with a constant name, for example "INVENTORY".
            /// Java's Enum.valueOf throws when no constant matches, and that exception propagates
            /// out of the invoke call.
            /// </summary>
            [Register("valueOf", "(Ljava/lang/String;)Lcom/ugrokit/api/Ugi$OngoingOperations;", "")]
            public static unsafe OngoingOperations ValueOf(string p0)
            {
                // Copies the managed string into a new Java string local reference that this
                // method owns.
                IntPtr native_p0 = JNIEnv.NewString(p0);
                try
                {
                    // One-slot argument buffer on the stack, matching the single String parameter
                    // in the descriptor.
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(native_p0);
                    var __rm = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lcom/ugrokit/api/Ugi$OngoingOperations;", __args);
                    // The result's local reference is handed to the wrapper, so only native_p0
                    // needs releasing by hand.
                    return Java.Lang.Object.GetObject<OngoingOperations>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    // Runs even when valueOf throws, so the Java string's local reference is freed
                    // on every path.
                    JNIEnv.DeleteLocalRef(native_p0);
                }
            }

            [Register("values", "()[Lcom/ugrokit/api/Ugi$OngoingOperations;", "")]
            public static OngoingOperations[] Values()
            {
                // values() takes no arguments, hence the null argument pointer, and returns a Java
                // array holding every constant.
                var __rm = _members.StaticMethods.InvokeObjectMethod("values.()[Lcom/ugrokit/api/Ugi$OngoingOperations;", null);
                // GetArray builds a managed array with one wrapper per element, and
                // TransferLocalRef lets it release the Java array reference afterwards.
                return (OngoingOperations[])JNIEnv.GetArray(__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof(OngoingOperations));
            }
        }

        #endregion

        #region PD67TriggerButtonChangedListenerInterfacesImplementor

        /// <summary>
        /// Java-side listener object whose exec(boolean) calls are forwarded to the managed
        /// Handler, and the registered name gives the Java class that backs it.
        /// </summary>
        [Register("mono/com/ugrokit/api/Ugi_PD67TriggerButtonChangedListenerImplementor")]
        internal sealed class IPD67TriggerButtonChangedListenerImplementor : global::Java.Lang.Object, global::TalviRio.Ugi.IPD67TriggerButtonChangedListener
        {

            /// <summary>
            /// Passed as the sender of every raised event, so subscribers see the object that
            /// created this listener instead of the listener itself.
            /// </summary>
            object sender;

            /// <summary>
            /// Creates the Java instance through its no-argument constructor, and the base class
            /// then adopts the resulting local reference.
            /// </summary>
            public IPD67TriggerButtonChangedListenerImplementor(object sender) : base(
                    global::Android.Runtime.JNIEnv.StartCreateInstance("mono/com/ugrokit/api/Ugi_PD67TriggerButtonChangedListenerImplementor", "()V"),
                    JniHandleOwnership.TransferLocalRef)
            {
                // Finishes the Java construction now that the base constructor has stored Handle.
                global::Android.Runtime.JNIEnv.FinishCreateInstance(Handle, "()V");
                this.sender = sender;
            }

            /// <summary>
            /// Multicast delegate, where a null value means no one is listening.
            /// </summary>
            public EventHandler<PD67TriggerButtonChangedEventArgs> Handler;

            /// <summary>
            /// Reached when Java calls exec. It wraps the boolean in event args and invokes
            /// Handler, or does nothing when no handler is attached. For example, exec(true) gives
            /// each subscriber e.P0 == true.
            /// </summary>
            public void Exec(bool p0)
            {
                // Because Handler is read once into a local, a concurrent unsubscribe between the
                // null check and the call cannot cause a NullReferenceException.
                EventHandler<PD67TriggerButtonChangedEventArgs> __h = Handler;
                if (__h != null)
                    __h(sender, new PD67TriggerButtonChangedEventArgs(p0));
            }

            /// <summary>
            /// Reports true when Handler is null, which is the case after every subscriber has been
            /// removed or when none was ever added.
            /// </summary>
            internal static bool __IsEmpty(IPD67TriggerButtonChangedListenerImplementor value)
            {
                return value.Handler == null;
            }
        }

        #endregion

        #region PD67TriggerButtonChangedListener

        /// <summary>
        /// Wraps a Java object that implements the trigger-button listener interface so managed
        /// code can call exec on it. It also supplies the native entry through which Java calls
        /// exec on a managed implementation.
        /// </summary>
        [Register("com/ugrokit/api/Ugi$PD67TriggerButtonChangedListener", DoNotGenerateAcw = true)]
        internal class IPD67TriggerButtonChangedListenerInvoker : global::Java.Lang.Object, IPD67TriggerButtonChangedListener
        {

            // Metadata.xml XPath interface reference: path="/api/package[@name='com.ugrokit.api']/interface[@name='Ugi.PD67TriggerButtonChangedListener']"
            internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/ugrokit/api/Ugi$PD67TriggerButtonChangedListener", typeof (IPD67TriggerButtonChangedListenerInvoker));

            /// <summary>
            /// Handle of the interface class itself, which Validate uses for its instance-of check.
            /// </summary>
            static IntPtr java_class_ref {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            /// <summary>
            /// Reports the instance's runtime class captured in the constructor, not the interface
            /// class.
            /// </summary>
            protected override IntPtr ThresholdClass {
                get { return class_ref; }
            }

            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Global reference to the wrapped object's runtime class, owned by this invoker. The
            /// constructor creates it, Dispose releases it, and it is zero after disposal.
            /// </summary>
            IntPtr class_ref;

            /// <summary>
            /// Returns the managed peer for a Java handle, typed as the interface, with transfer
            /// deciding whether the caller's reference is taken over.
            /// </summary>
            public static IPD67TriggerButtonChangedListener GetObject (IntPtr handle, JniHandleOwnership transfer)
            {
                return global::Java.Lang.Object.GetObject<IPD67TriggerButtonChangedListener> (handle, transfer);
            }

            /// <summary>
            /// Runs as the base-constructor argument, so a handle of the wrong class throws
            /// InvalidCastException before the base class ever stores it. The message names both
            /// the actual Java class and the expected interface.
            /// </summary>
            static IntPtr Validate (IntPtr handle)
            {
                if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                    throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                                JNIEnv.GetClassNameFromInstance (handle), "com.ugrokit.api.Ugi.PD67TriggerButtonChangedListener"));
                return handle;
            }

            /// <summary>
            /// Releases the global class reference before the base disposes the object handle.
            /// Zeroing the field makes a second Dispose skip the delete instead of freeing the same
            /// reference twice.
            /// </summary>
            protected override void Dispose (bool disposing)
            {
                if (this.class_ref != IntPtr.Zero)
                    JNIEnv.DeleteGlobalRef (this.class_ref);
                this.class_ref = IntPtr.Zero;
                base.Dispose (disposing);
            }

            /// <summary>
            /// GetObjectClass returns a local reference that dies with the current JNI frame. The
            /// constructor therefore promotes it to a global reference kept in class_ref and
            /// deletes the local copy at once.
            /// </summary>
            public IPD67TriggerButtonChangedListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
            {
                IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
                this.class_ref = JNIEnv.NewGlobalRef (local_ref);
                JNIEnv.DeleteLocalRef (local_ref);
            }

            /// <summary>
            /// Delegate shared by all instances and created on first request only.
            /// </summary>
            static Delegate cb_exec_Z;
        #pragma warning disable 0169
            /// <summary>
            /// Builds the native-callable delegate around n_Exec_Z the first time it is asked for,
            /// then returns the cached one.
            /// </summary>
            static Delegate GetExec_ZHandler ()
            {
                if (cb_exec_Z == null)
                    cb_exec_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_Exec_Z);
                return cb_exec_Z;
            }

            /// <summary>
            /// Entry point when Java invokes exec on an object backed by managed code. It finds the
            /// managed peer of native__this without taking over the reference, because Java still
            /// owns it, and calls that peer's Exec.
            /// </summary>
            static void n_Exec_Z (IntPtr jnienv, IntPtr native__this, bool p0)
            {
                global::Java.Lang.Object.GetObject<IPD67TriggerButtonChangedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Exec (p0);
            }
        #pragma warning restore 0169

            /// <summary>
            /// Method ID for exec on class_ref, looked up on the first Exec call and reused
            /// afterwards, with zero meaning not yet resolved.
            /// </summary>
            IntPtr id_exec_Z;
            /// <summary>
            /// Calls exec on the wrapped Java object, where the descriptor (Z)V means one boolean
            /// argument and no result.
            /// </summary>
            public unsafe void Exec (bool p0)
            {
                if (id_exec_Z == IntPtr.Zero)
                    id_exec_Z = JNIEnv.GetMethodID (class_ref, "exec", "(Z)V");
                // A single JValue on the stack holds the boolean argument for the call.
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (p0);
                // JNI CallVoidMethod dispatches virtually, so an override in the object's actual
                // class is the one that runs.
                JNIEnv.CallVoidMethod  (Handle, id_exec_Z, __args);
            }

        }

        /// <summary>
        /// Carries the boolean passed to exec, which is fixed at construction and exposed read-only
        /// through P0.
        /// </summary>
        public class PD67TriggerButtonChangedEventArgs : EventArgs
        {

            public PD67TriggerButtonChangedEventArgs(bool p0) : base()
            {
                this.p0 = p0;
            }

            bool p0;

            public bool P0
            {
                get { return p0; }
            }
        }

        #endregion

        #region ProvisionCompletion

        /// <summary>
        /// Built like the trigger-button invoker, but for the interface whose exec method takes one
        /// boolean. Validate guards the handle, the runtime class is held in a global reference
        /// until Dispose, and the method ID is resolved lazily.
        /// </summary>
        [Register("com/ugrokit/api/Ugi$ProvisionCompletion", DoNotGenerateAcw = true)]
        internal class IProvisionCompletionInvoker : global::Java.Lang.Object, IProvisionCompletion
        {

            /// <summary>
            /// Peer members of the interface itself, from which java_class_ref below reads the
            /// class handle.
            /// </summary>
            internal static readonly JniPeerMembers _members = new JniPeerMembers("com/ugrokit/api/Ugi$ProvisionCompletion", typeof(IProvisionCompletionInvoker));

            static IntPtr java_class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            protected override IntPtr ThresholdClass
            {
                // Returns the per-instance runtime class, not the interface class.
                get { return class_ref; }
            }

            protected override global::System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Owned global reference to the wrapped object's runtime class, which is zero once
            /// disposed.
            /// </summary>
            IntPtr class_ref;

            public static IProvisionCompletion GetObject(IntPtr handle, JniHandleOwnership transfer)
            {
                return global::Java.Lang.Object.GetObject<IProvisionCompletion>(handle, transfer);
            }

            /// <summary>
            /// Evaluated in the constructor's base call, so a handle of another Java class fails
            /// with InvalidCastException before it is stored.
            /// </summary>
            static IntPtr Validate(IntPtr handle)
            {
                if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
                    throw new InvalidCastException(string.Format("Unable to convert instance of type '{0}' to type '{1}'.",
                                JNIEnv.GetClassNameFromInstance(handle), "com.ugrokit.api.Ugi.ProvisionCompletion"));
                return handle;
            }

            protected override void Dispose(bool disposing)
            {
                // The zero check keeps a repeated Dispose, or one after a failed construction,
                // from deleting an invalid reference.
                if (this.class_ref != IntPtr.Zero)
                    JNIEnv.DeleteGlobalRef(this.class_ref);
                this.class_ref = IntPtr.Zero;
                base.Dispose(disposing);
            }

            /// <summary>
            /// Promotes the object's class to a global reference so it stays valid after this JNI
            /// frame ends.
            /// </summary>
            public IProvisionCompletionInvoker(IntPtr handle, JniHandleOwnership transfer) : base(Validate(handle), transfer)
            {
                IntPtr local_ref = JNIEnv.GetObjectClass(Handle);
                this.class_ref = JNIEnv.NewGlobalRef(local_ref);
                JNIEnv.DeleteLocalRef(local_ref);
            }

            static Delegate cb_exec_Z;
#pragma warning disable 0169
            /// <summary>
            /// Creates the single delegate through which Java reaches n_Exec_Z on first use and
            /// caches it.
            /// </summary>
            static Delegate GetExec_ZHandler()
            {
                if (cb_exec_Z == null)
                    cb_exec_Z = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, bool>)n_Exec_Z);
                return cb_exec_Z;
            }

            /// <summary>
            /// Resolves the managed implementation behind native__this without taking ownership of
            /// the reference, then forwards the boolean to it.
            /// </summary>
            static void n_Exec_Z(IntPtr jnienv, IntPtr native__this, bool p0)
            {
                global::Java.Lang.Object.GetObject<IProvisionCompletion>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).Exec(p0);
            }
#pragma warning restore 0169

            /// <summary>
            /// Per-instance cache for the exec method ID, which is zero until the first call.
            /// </summary>
            IntPtr id_exec_Z;
            /// <summary>
            /// The lookup runs against class_ref, so the ID belongs to the object's actual class,
            /// and the boolean then goes through a one-slot JValue buffer.
            /// </summary>
            public unsafe void Exec(bool p0)
            {
                if (id_exec_Z == IntPtr.Zero)
                    id_exec_Z = JNIEnv.GetMethodID(class_ref, "exec", "(Z)V");
                JValue* __args = stackalloc JValue[1];
                __args[0] = new JValue(p0);
                JNIEnv.CallVoidMethod(Handle, id_exec_Z, __args);
            }

        }

        #endregion

        #region ReaderHardwareTypes

        /// <summary>
        /// Sealed wrapper over a second Java enum, built the same way as OngoingOperations. Its
        /// static properties read the Java constants, while ValueOf and Values call the enum's
        /// static methods.
        /// </summary>
        [Register("com/ugrokit/api/Ugi$ReaderHardwareTypes", DoNotGenerateAcw = true)]
        public sealed class ReaderHardwareTypes : Java.Lang.Enum
        {
            /// <summary>
            /// Peer members for the enum's Java class, used by every field and method lookup below.
            /// </summary>
            internal static readonly JniPeerMembers _members = new XAPeerMembers("com/ugrokit/api/Ugi$ReaderHardwareTypes", typeof(ReaderHardwareTypes));

            internal static IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            protected override global::System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Internal, so wrappers are only made from existing Java enum references.
            /// </summary>
            internal ReaderHardwareTypes(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            // Metadata.xml XPath field reference: path="/api/package[@name='com.ugrokit.api']/class[@name='Ugi.ReaderHardwareTypes']/field[@name='UNKNOWN']"
            [Register("UNKNOWN")]
            public static ReaderHardwareTypes Unknown
            {
                get
                {
                    // Fetches the constant from Java on each access and adopts the returned local
                    // reference.
                    return Java.Lang.Object.GetObject<ReaderHardwareTypes>(_members.StaticFields.GetObjectValue("UNKNOWN.Lcom/ugrokit/api/Ugi$ReaderHardwareTypes;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }
            // Metadata.xml XPath field reference: path="/api/package[@name='com.ugrokit.api']/class[@name='Ugi.ReaderHardwareTypes']/field[@name='PROTOTYPE_ROGER']"
            [Register("PROTOTYPE_ROGER")]
            public static ReaderHardwareTypes PrototypeRoger
            {
                get
                {
                    return Java.Lang.Object.GetObject<ReaderHardwareTypes>(_members.StaticFields.GetObjectValue("PROTOTYPE_ROGER.Lcom/ugrokit/api/Ugi$ReaderHardwareTypes;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }
            // Metadata.xml XPath field reference: path="/api/package[@name='com.ugrokit.api']/class[@name='Ugi.ReaderHardwareTypes']/field[@name='PROTOTYPE_ARNIE']"
            [Register("PROTOTYPE_ARNIE")]
            public static ReaderHardwareTypes PrototypeArnie
            {
                get
                {
                    return Java.Lang.Object.GetObject<ReaderHardwareTypes>(_members.StaticFields.GetObjectValue("PROTOTYPE_ARNIE.Lcom/ugrokit/api/Ugi$ReaderHardwareTypes;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }
            // Metadata.xml XPath field reference: path="/api/package[@name='com.ugrokit.api']/class[@name='Ugi.ReaderHardwareTypes']/field[@name='PROTOTYPE_SILABS_BOARD']"
            [Register("PROTOTYPE_SILABS_BOARD")]
            public static ReaderHardwareTypes PrototypeSilabsBoard
            {
                get
                {
                    // The field string keeps the Java constant's spelling, and the property name
                    // may differ freely as long as this string matches.
                    return Java.Lang.Object.GetObject<ReaderHardwareTypes>(_members.StaticFields.GetObjectValue("PROTOTYPE_SILABS_BOARD.Lcom/ugrokit/api/Ugi$ReaderHardwareTypes;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }
            // Metadata.xml XPath field reference: path="/api/package[@name='com.ugrokit.api']/class[@name='Ugi.ReaderHardwareTypes']/field[@name='GROKKER']"
            [Register("GROKKER")]
            public static ReaderHardwareTypes Grokker
            {
                get
                {
                    return Java.Lang.Object.GetObject<ReaderHardwareTypes>(_members.StaticFields.GetObjectValue("GROKKER.Lcom/ugrokit/api/Ugi$ReaderHardwareTypes;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }
            // Metadata.xml XPath field reference: path="/api/package[@name='com.ugrokit.api']/class[@name='Ugi.ReaderHardwareTypes']/field[@name='PROTOTYPE_MICROREADER']"
            [Register("PROTOTYPE_MICROREADER")]
            public static ReaderHardwareTypes PrototypeMicroreader
            {
                get
                {
                    return Java.Lang.Object.GetObject<ReaderHardwareTypes>(_members.StaticFields.GetObjectValue("PROTOTYPE_MICROREADER.Lcom/ugrokit/api/Ugi$ReaderHardwareTypes;").Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            [Register("valueOf", "(Ljava/lang/String;)Lcom/ugrokit/api/Ugi$ReaderHardwareTypes;", "")]
            public static unsafe ReaderHardwareTypes ValueOf(string p0)
            {
                // Creates a Java string for the name, which is released in the finally block
                // whatever valueOf does.
                IntPtr native_p0 = JNIEnv.NewString(p0);
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(native_p0);
                    // Static valueOf call, where a name that matches no constant makes Java throw.
                    var __rm = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lcom/ugrokit/api/Ugi$ReaderHardwareTypes;", __args);
                    return Java.Lang.Object.GetObject<ReaderHardwareTypes>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    // Deletes only the temporary string reference, because the result reference
                    // has already gone to the wrapper.
                    JNIEnv.DeleteLocalRef(native_p0);
                }
            }

            [Register("values", "()[Lcom/ugrokit/api/Ugi$ReaderHardwareTypes;", "")]
            public static ReaderHardwareTypes[] Values()
            {
                // No arguments are passed, and Java returns the constants in declaration order.
                var __rm = _members.StaticMethods.InvokeObjectMethod("values.()[Lcom/ugrokit/api/Ugi$ReaderHardwareTypes;", null);
                // Each element of the Java array becomes one managed wrapper, and TransferLocalRef
                // lets GetArray free the array reference.
                return (ReaderHardwareTypes[])JNIEnv.GetArray(__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof(ReaderHardwareTypes));
            }
        }

        #endregion

        #region ReportConnectionStateAndBatteryInfoPeriodicallyCallback

        [Register("com/ugrokit/api/Ugi$ReportConnectionStateAndBatteryInfoPeriodicallyCallback", DoNotGenerateAcw = true)]
        internal partial class IReportConnectionStateAndBatteryInfoPeriodicallyCallbackInvoker : global::Java.Lang.Object, IReportConnectionStateAndBatteryInfoPeriodicallyCallback
        {

            /// <summary>
            /// Handle of the interface class, which Validate uses for its instance-of check.
            /// </summary>
            static IntPtr java_class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            protected override IntPtr ThresholdClass
            {
                // Returns the runtime class captured per instance, not the interface class.
                get { return class_ref; }
            }

            protected override global::System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Global reference to the wrapped object's runtime class, owned by this invoker and
            /// zero after Dispose.
            /// </summary>
            IntPtr class_ref;

            public static IReportConnectionStateAndBatteryInfoPeriodicallyCallback GetObject(IntPtr handle, JniHandleOwnership transfer)
            {
                return global::Java.Lang.Object.GetObject<IReportConnectionStateAndBatteryInfoPeriodicallyCallback>(handle, transfer);
            }

            /// <summary>
            /// Called from the constructor's base argument, so an incompatible handle throws
            /// InvalidCastException before it is stored.
            /// </summary>
            static IntPtr Validate(IntPtr handle)
            {
                if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
                    throw new InvalidCastException(string.Format("Unable to convert instance of type '{0}' to type '{1}'.",
                                JNIEnv.GetClassNameFromInstance(handle), "com.ugrokit.api.Ugi.ReportConnectionStateAndBatteryInfoPeriodicallyCallback"));
                return handle;
            }

            /// <summary>
            /// Frees the class reference first and zeroes it so a repeated Dispose does nothing to
            /// it, then lets the base release the object handle.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (this.class_ref != IntPtr.Zero)
                    JNIEnv.DeleteGlobalRef(this.class_ref);
                this.class_ref = IntPtr.Zero;
                base.Dispose(disposing);
            }

            /// <summary>
            /// Turns the object's class into a global reference held in class_ref and drops the
            /// temporary local reference straight away.
            /// </summary>
            public IReportConnectionStateAndBatteryInfoPeriodicallyCallbackInvoker(IntPtr handle, JniHandleOwnership transfer) : base(Validate(handle), transfer)
            {
                IntPtr local_ref = JNIEnv.GetObjectClass(Handle);
                this.class_ref = JNIEnv.NewGlobalRef(local_ref);
                JNIEnv.DeleteLocalRef(local_ref);
            }

            /// <summary>
            /// Cached native-callable delegate for the exec variant that takes a ConnectionStates,
            /// an OngoingOperations, nine booleans, an int and a String.
            /// </summary>
            static Delegate cb_exec_Lcom_ugrokit_api_Ugi_ConnectionStates_Lcom_ugrokit_api_Ugi_OngoingOperations_ZZZZZZZZZILjava_lang_String_;
#pragma warning disable 0169
            /// <summary>
            /// Creates the delegate on first request only. Its Action type lists the JNI
            /// environment and receiver, then two object references, nine bools, an int and a
            /// string reference, in the order of the Java parameters.
            /// </summary>
            static Delegate GetExec_Lcom_ugrokit_api_Ugi_ConnectionStates_Lcom_ugrokit_api_Ugi_OngoingOperations_ZZZZZZZZZILjava_lang_String_Handler()
            {
                if (cb_exec_Lcom_ugrokit_api_Ugi_ConnectionStates_Lcom_ugrokit_api_Ugi_OngoingOperations_ZZZZZZZZZILjava_lang_String_ == null)
                    cb_exec_Lcom_ugrokit_api_Ugi_ConnectionStates_Lcom_ugrokit_api_Ugi_OngoingOperations_ZZZZZZZZZILjava_lang_String_ =
                        JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, IntPtr, bool, bool, bool, bool, bool, bool, bool, bool, bool, int, IntPtr>)n_Exec_Lcom_ugrokit_api_Ugi_ConnectionStates_Lcom_ugrokit_api_Ugi_OngoingOperations_ZZZZZZZZZILjava_lang_String_);
                return cb_exec_Lcom_ugrokit_api_Ugi_ConnectionStates_Lcom_ugrokit_api_Ugi_OngoingOperations_ZZZZZZZZZILjava_lang_String_;
            }
#pragma warning restore 0169

            /// <summary>
            /// Holds the method ID for this exec signature once it is looked up, with zero meaning
            /// not yet resolved.
            /// </summary>
            IntPtr id_exec_Lcom_ugrokit_api_Ugi_ConnectionStates_Lcom_ugrokit_api_Ugi_OngoingOperations_ZZZZZZZZZILjava_lang_String_;
        }

        #endregion

        #region RegionEntry

        /// <summary>
        /// Wrapper over a Java data class. Each property reads or writes the matching Java instance
        /// field at access time, so values always reflect the Java object and nothing is cached on
        /// the managed side.
        /// </summary>
        [Register("com/ugrokit/api/Ugi$RegionEntry", DoNotGenerateAcw = true)]
        public class RegionEntry : Java.Lang.Object
        {
            internal static readonly JniPeerMembers _members = new XAPeerMembers("com/ugrokit/api/Ugi$RegionEntry", typeof(RegionEntry));

            internal static IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            protected override global::System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Protected, so instances come from Java references or from subclasses and not from a
            /// public constructor.
            /// </summary>
            protected RegionEntry(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            // Metadata.xml XPath field reference: path="/api/package[@name='com.ugrokit.api']/class[@name='Ugi.RegionEntry']/field[@name='name']"
            [Register("name")]
            public string Name
            {
                get
                {
                    // Fetches the String field, converts it to a managed string, and lets the
                    // conversion release the local reference.
                    return JNIEnv.GetString(_members.InstanceFields.GetObjectValue("name.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
                }
                set
                {
                    // Creates a temporary Java string whose local reference is deleted after the
                    // store, even if the store throws, while the field keeps its own reference to
                    // the string.
                    IntPtr jnioverride = JNIEnv.NewString(value);
                    try
                    {
                        _members.InstanceFields.SetValue("name.Ljava/lang/String;", this, new JniObjectReference(jnioverride));
                    }
                    finally
                    {
                        JNIEnv.DeleteLocalRef(jnioverride);
                    }
                }
            }

            // Metadata.xml XPath field reference: path="/api/package[@name='com.ugrokit.api']/class[@name='Ugi.RegionEntry']/field[@name='region']"
            [Register("region")]
            public int Region
            {
                get
                {
                    // Reads the int field named region, with descriptor I, straight from the Java
                    // object.
                    return _members.InstanceFields.GetInt32Value("region.I", this);
                }
                set
                {
                    // Writes through at once, so every other Java or managed reader sees the new
                    // value immediately.
                    _members.InstanceFields.SetValue("region.I", this, value);
                }
            }

            // Metadata.xml XPath field reference: path="/api/package[@name='com.ugrokit.api']/class[@name='Ugi.RegionEntry']/field[@name='frequencyBand']"
            [Register("frequencyBand")]
            public int FrequencyBand
            {
                get
                {
                    // Same direct int field access, for the frequencyBand field.
                    return _members.InstanceFields.GetInt32Value("frequencyBand.I", this);
                }
                set
                {
                    _members.InstanceFields.SetValue("frequencyBand.I", this, value);
                }
            }

            // Metadata.xml XPath field reference: path="/api/package[@name='com.ugrokit.api']/class[@name='Ugi.RegionEntry']/field[@name='frequencies']"
            [Register("frequencies")]
            public global::System.Collections.Generic.IList<int> Frequencies
            {
                get
                {
                    // Each read fetches the field's current int[] and wraps it as an IList<int>.
                    return Android.Runtime.JavaArray<int>.FromJniHandle(_members.InstanceFields.GetObjectValue("frequencies.[I", this).Handle, JniHandleOwnership.TransferLocalRef);
                }
                set
                {
                    // Builds a new Java int array from value, points the field at it, and then
                    // frees the temporary local reference.
                    IntPtr jnioverride = Android.Runtime.JavaArray<int>.ToLocalJniHandle(value);
                    try
                    {
                        _members.InstanceFields.SetValue("frequencies.[I", this, new JniObjectReference(jnioverride));
                    }
                    finally
                    {
                        JNIEnv.DeleteLocalRef(jnioverride);
                    }
                }
            }

            // Metadata.xml XPath field reference: path="/api/package[@name='com.ugrokit.api']/class[@name='Ugi.RegionEntry']/field[@name='maxPower']"
            [Register("maxPower")]
            public int MaxPower
            {
                get
                {
                    // Direct int field access for maxPower, with no range check on either side.
                    return _members.InstanceFields.GetInt32Value("maxPower.I", this);
                }
                set
                {
                    _members.InstanceFields.SetValue("maxPower.I", this, value);
                }
            }

            // Metadata.xml XPath field reference: path="/api/package[@name='com.ugrokit.api']/class[@name='Ugi.RegionEntry']/field[@name='listenBeforeTalkDefault']"
            [Register("listenBeforeTalkDefault")]
            public bool ListenBeforeTalkDefault
            {
                get
                {
                    // Boolean fields use descriptor Z and the boolean accessors instead of the int
                    // ones.
                    return _members.InstanceFields.GetBooleanValue("listenBeforeTalkDefault.Z", this);
                }
                set
                {
                    _members.InstanceFields.SetValue("listenBeforeTalkDefault.Z", this, value);
                }
            }

            // Metadata.xml XPath field reference: path="/api/package[@name='com.ugrokit.api']/class[@name='Ugi.RegionEntry']/field[@name='listenBeforeTalkAllowOverride']"
            [Register("listenBeforeTalkAllowOverride")]
            public bool ListenBeforeTalkAllowOverride
            {
                get
                {
                    return _members.InstanceFields.GetBooleanValue("listenBeforeTalkAllowOverride.Z", this);
                }
                set
                {
                    _members.InstanceFields.SetValue("listenBeforeTalkAllowOverride.Z", this, value);
                }
            }

            // Metadata.xml XPath field reference: path="/api/package[@name='com.ugrokit.api']/class[@name='Ugi.RegionEntry']/field[@name='listenBeforeTalkMS']"
            [Register("listenBeforeTalkMS")]
            public int ListenBeforeTalkMS
            {
                get
                {
                    // Direct int field access for listenBeforeTalkMS.
                    return _members.InstanceFields.GetInt32Value("listenBeforeTalkMS.I", this);
                }
                set
                {
                    _members.InstanceFields.SetValue("listenBeforeTalkMS.I", this, value);
                }
            }

            // Metadata.xml XPath field reference: path="/api/package[@name='com.ugrokit.api']/class[@name='Ugi.RegionEntry']/field[@name='listenBeforeTalkThreshhold']"
            [Register("listenBeforeTalkThreshhold")]
            public int ListenBeforeTalkThreshhold
            {
                get
                {
                    // The field name in this string must match the Java field exactly, because the
                    // lookup is by name at run time. The property name may change, but this string
                    // may not.
                    return _members.InstanceFields.GetInt32Value("listenBeforeTalkThreshhold.I", this);
                }
                set
                {
                    _members.InstanceFields.SetValue("listenBeforeTalkThreshhold.I", this, value);
                }
            }

            // Metadata.xml XPath field reference: path="/api/package[@name='com.ugrokit.api']/class[@name='Ugi.RegionEntry']/field[@name='maxTimePerFrequency']"
            [Register("maxTimePerFrequency")]
            public int MaxTimePerFrequency
            {
                get
                {
                    // Direct int field access for maxTimePerFrequency.
                    return _members.InstanceFields.GetInt32Value("maxTimePerFrequency.I", this);
                }
                set
                {
                    _members.InstanceFields.SetValue("maxTimePerFrequency.I", this, value);
                }
            }

            // Metadata.xml XPath field reference: path="/api/package[@name='com.ugrokit.api']/class[@name='Ugi.RegionEntry']/field[@name='minMsPerInventoryRound']"
            [Register("minMsPerInventoryRound")]
            public int MinMsPerInventoryRound
            {
                get
                {
                    // Direct int field access for minMsPerInventoryRound.
                    return _members.InstanceFields.GetInt32Value("minMsPerInventoryRound.I", this);
                }
                set
                {
                    _members.InstanceFields.SetValue("minMsPerInventoryRound.I", this, value);
                }
            }

            // Metadata.xml XPath field reference: path="/api/package[@name='com.ugrokit.api']/class[@name='Ugi.RegionEntry']/field[@name='revisionNumber']"
            [Register("revisionNumber")]
            public int RevisionNumber
            {
                get
                {
                    // Direct int field access for revisionNumber.
                    return _members.InstanceFields.GetInt32Value("revisionNumber.I", this);
                }
                set
                {
                    _members.InstanceFields.SetValue("revisionNumber.I", this, value);
                }
            }
        }

        #endregion

        #region RegionFile

        /// <summary>
        /// Wrapper over a Java class holding a java.util.List field. As with RegionEntry, the field
        /// is read and written through JNI on each access.
        /// </summary>
        [Register("com/ugrokit/api/Ugi$RegionFile", DoNotGenerateAcw = true)]
        public class RegionFile : Java.Lang.Object
        {
            internal static readonly JniPeerMembers _members = new XAPeerMembers("com/ugrokit/api/Ugi$RegionFile", typeof(RegionFile));

            internal static IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            protected override global::System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Protected, so instances are created only by wrapping an existing Java reference.
            /// </summary>
            protected RegionFile(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            // Metadata.xml XPath field reference: path="/api/package[@name='com.ugrokit.api']/class[@name='Ugi.RegionFile']/field[@name='regions']"
            [Register("regions")]
            public System.Collections.IList Regions
            {
                get
                {
                    // Wraps the field's current Java List as a non-generic managed IList.
                    return Android.Runtime.JavaList.FromJniHandle(_members.InstanceFields.GetObjectValue("regions.Ljava/util/List;", this).Handle, JniHandleOwnership.TransferLocalRef);
                }
                set
                {
                    // Converts value into a Java List local reference, stores it in the field, and
                    // frees that local reference in the finally block.
                    IntPtr jnioverride = Android.Runtime.JavaList.ToLocalJniHandle(value);
                    try
                    {
                        _members.InstanceFields.SetValue("regions.Ljava/util/List;", this, new JniObjectReference(jnioverride));
                    }
                    finally
                    {
                        JNIEnv.DeleteLocalRef(jnioverride);
                    }
                }
            }
        }

        #endregion
    }
}
