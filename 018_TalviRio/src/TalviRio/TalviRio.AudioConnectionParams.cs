/*
 * Exposes a Java audio connection settings object to managed code through the Android JNI bridge,
 * with typed properties and methods for sample rate, buffer counts and sizes, bit timing, the
 * averaging period, a mic filtering threshold and an integer sample filter. Each managed member
 * calls the Java method through the shared static _members table, identified by a string made of
 * the Java name and its JNI signature. In the other direction, each member has a lazily cached
 * delegate and a static n_ callback that Java can invoke. The callback turns the raw JNI handle
 * back into this managed wrapper and forwards to the virtual member, so a managed subclass
 * override answers Java calls too.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace TalviRio
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='AudioConnectionParams']"
    [global::Android.Runtime.Register ("com/dratanex/api/AudioConnectionParams", DoNotGenerateAcw=true)]
    public class AudioConnectionParams : global::Java.Lang.Object
    {

        /// <summary>
        /// Returns the JNI handle of the Java class, read from _members, so the handle is only
        /// usable once the static _members field below has been initialized.
        /// </summary>
        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Hands the base Java.Lang.Object the member table, which it uses to look up and invoke
        /// this class's Java methods.
        /// </summary>
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Together with ThresholdType, this tells the base object which Java class and which
        /// managed type this binding covers, both taken from the same _members instance so they
        /// always describe the same pair.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// This is the only constructor, so managed code gets instances by wrapping an existing
        /// Java reference; transfer decides whether the wrapper takes ownership of that reference
        /// or leaves it to the caller.
        /// </summary>
        protected AudioConnectionParams (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Caches the delegate built by the handler below; it stays null until Java first needs the
        /// callback, and every later request reuses the same instance.
        /// </summary>
        static Delegate cb_getDefeatMicFilteringThreshhold;
#pragma warning disable 0169
        /// <summary>
        /// The Register attribute on the getter names this method, so the runtime calls it to get a
        /// native-callable delegate for n_GetDefeatMicFilteringThreshhold. The null check builds
        /// the delegate at most once per field, though two threads racing here could each build one
        /// before either is stored.
        /// </summary>
        static Delegate GetGetDefeatMicFilteringThreshholdHandler ()
        {
            if (cb_getDefeatMicFilteringThreshhold == null)
                cb_getDefeatMicFilteringThreshhold = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, double>) n_GetDefeatMicFilteringThreshhold);
            return cb_getDefeatMicFilteringThreshhold;
        }

        /// <summary>
        /// Java calls this with its JNI environment and the Java object pointer; the result is the
        /// double that the managed property returns, which is the Java value unless a managed
        /// subclass overrides the property.
        /// </summary>
        static double n_GetDefeatMicFilteringThreshhold (IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer is used because the incoming reference belongs to the Java caller; the
            // lookup finds or creates the managed wrapper without taking over or releasing that
            // reference.
            global::TalviRio.AudioConnectionParams __this = global::Java.Lang.Object.GetObject<global::TalviRio.AudioConnectionParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.DefeatMicFilteringThreshhold;
        }
#pragma warning restore 0169

        static Delegate cb_setDefeatMicFilteringThreshhold_D;
#pragma warning disable 0169
        static Delegate GetSetDefeatMicFilteringThreshhold_DHandler ()
        {
            if (cb_setDefeatMicFilteringThreshhold_D == null)
                cb_setDefeatMicFilteringThreshhold_D = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, double>) n_SetDefeatMicFilteringThreshhold_D);
            return cb_setDefeatMicFilteringThreshhold_D;
        }

        /// <summary>
        /// Setter counterpart: p0 is the double Java passed, and it is assigned through the virtual
        /// property, so an override in a managed subclass receives it.
        /// </summary>
        static void n_SetDefeatMicFilteringThreshhold_D (IntPtr jnienv, IntPtr native__this, double p0)
        {
            global::TalviRio.AudioConnectionParams __this = global::Java.Lang.Object.GetObject<global::TalviRio.AudioConnectionParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.DefeatMicFilteringThreshhold = p0;
        }
#pragma warning restore 0169

        /// <summary>
        /// The signature "()D" means no arguments with a double return, and "(D)V" means one double
        /// argument with no return; the string in __id has to match the Java method exactly or the
        /// method lookup fails.
        /// </summary>
        public virtual unsafe double DefeatMicFilteringThreshhold {
            [Register ("getDefeatMicFilteringThreshhold", "()D", "GetGetDefeatMicFilteringThreshholdHandler")]
            get {
                const string __id = "getDefeatMicFilteringThreshhold.()D";
                // Passing null as the argument pointer is correct because the getter signature
                // takes no arguments.
                return _members.InstanceMethods.InvokeVirtualDoubleMethod (__id, this, null);
            }

            [Register ("setDefeatMicFilteringThreshhold", "(D)V", "GetSetDefeatMicFilteringThreshhold_DHandler")]
            set {
                const string __id = "setDefeatMicFilteringThreshhold.(D)V";
                // One JniArgumentValue is stack-allocated for the single argument; the pointer is
                // only valid during this call, which is why the setter is unsafe and uses it
                // immediately.
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        static Delegate cb_getInputBufferSize;
#pragma warning disable 0169
        static Delegate GetGetInputBufferSizeHandler ()
        {
            if (cb_getInputBufferSize == null)
                cb_getInputBufferSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetInputBufferSize);
            return cb_getInputBufferSize;
        }

        static int n_GetInputBufferSize (IntPtr jnienv, IntPtr native__this)
        {
            global::TalviRio.AudioConnectionParams __this = global::Java.Lang.Object.GetObject<global::TalviRio.AudioConnectionParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.InputBufferSize;
        }
#pragma warning restore 0169

        /// <summary>
        /// This property has no setter; DebugSetInputBufferSize further down is the member in this
        /// class with a matching name that sends an int to Java.
        /// </summary>
        public virtual unsafe int InputBufferSize {
            [Register ("getInputBufferSize", "()I", "GetGetInputBufferSizeHandler")]
            get {
                const string __id = "getInputBufferSize.()I";
                return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
            }
        }

        static Delegate cb_getNumInputBuffers;
#pragma warning disable 0169
        static Delegate GetGetNumInputBuffersHandler ()
        {
            if (cb_getNumInputBuffers == null)
                cb_getNumInputBuffers = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetNumInputBuffers);
            return cb_getNumInputBuffers;
        }

        static int n_GetNumInputBuffers (IntPtr jnienv, IntPtr native__this)
        {
            global::TalviRio.AudioConnectionParams __this = global::Java.Lang.Object.GetObject<global::TalviRio.AudioConnectionParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.NumInputBuffers;
        }
#pragma warning restore 0169

        /// <summary>
        /// Read-only, like InputBufferSize; DebugSetNumInputBuffers below is the matching member
        /// that passes a new int to Java.
        /// </summary>
        public virtual unsafe int NumInputBuffers {
            [Register ("getNumInputBuffers", "()I", "GetGetNumInputBuffersHandler")]
            get {
                const string __id = "getNumInputBuffers.()I";
                return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
            }
        }

        static Delegate cb_getNumOutputBuffers;
#pragma warning disable 0169
        static Delegate GetGetNumOutputBuffersHandler ()
        {
            if (cb_getNumOutputBuffers == null)
                cb_getNumOutputBuffers = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetNumOutputBuffers);
            return cb_getNumOutputBuffers;
        }

        static int n_GetNumOutputBuffers (IntPtr jnienv, IntPtr native__this)
        {
            global::TalviRio.AudioConnectionParams __this = global::Java.Lang.Object.GetObject<global::TalviRio.AudioConnectionParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.NumOutputBuffers;
        }
#pragma warning restore 0169

        /// <summary>
        /// Read-only; DebugSetNumOutputBuffers below is the matching member that sends an int to
        /// Java.
        /// </summary>
        public virtual unsafe int NumOutputBuffers {
            [Register ("getNumOutputBuffers", "()I", "GetGetNumOutputBuffersHandler")]
            get {
                const string __id = "getNumOutputBuffers.()I";
                return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
            }
        }

        static Delegate cb_getOutputBufferSize;
#pragma warning disable 0169
        static Delegate GetGetOutputBufferSizeHandler ()
        {
            if (cb_getOutputBufferSize == null)
                cb_getOutputBufferSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetOutputBufferSize);
            return cb_getOutputBufferSize;
        }

        static int n_GetOutputBufferSize (IntPtr jnienv, IntPtr native__this)
        {
            global::TalviRio.AudioConnectionParams __this = global::Java.Lang.Object.GetObject<global::TalviRio.AudioConnectionParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.OutputBufferSize;
        }
#pragma warning restore 0169

        /// <summary>
        /// Read-only; DebugSetOutputBufferSize below is the matching member that sends an int to
        /// Java.
        /// </summary>
        public virtual unsafe int OutputBufferSize {
            [Register ("getOutputBufferSize", "()I", "GetGetOutputBufferSizeHandler")]
            get {
                const string __id = "getOutputBufferSize.()I";
                return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
            }
        }

        static Delegate cb_getSampleAveragingPeriod2;
#pragma warning disable 0169
        static Delegate GetGetSampleAveragingPeriod2Handler ()
        {
            if (cb_getSampleAveragingPeriod2 == null)
                cb_getSampleAveragingPeriod2 = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSampleAveragingPeriod2);
            return cb_getSampleAveragingPeriod2;
        }

        static int n_GetSampleAveragingPeriod2 (IntPtr jnienv, IntPtr native__this)
        {
            global::TalviRio.AudioConnectionParams __this = global::Java.Lang.Object.GetObject<global::TalviRio.AudioConnectionParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.SampleAveragingPeriod2;
        }
#pragma warning restore 0169

        static Delegate cb_setSampleAveragingPeriod2_I;
#pragma warning disable 0169
        static Delegate GetSetSampleAveragingPeriod2_IHandler ()
        {
            if (cb_setSampleAveragingPeriod2_I == null)
                cb_setSampleAveragingPeriod2_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetSampleAveragingPeriod2_I);
            return cb_setSampleAveragingPeriod2_I;
        }

        static void n_SetSampleAveragingPeriod2_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::TalviRio.AudioConnectionParams __this = global::Java.Lang.Object.GetObject<global::TalviRio.AudioConnectionParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SampleAveragingPeriod2 = p0;
        }
#pragma warning restore 0169

        /// <summary>
        /// The getter uses "()I" for an int return, and the setter uses "(I)V" for one int argument
        /// with no return; both follow the same call pattern as the double property above.
        /// </summary>
        public virtual unsafe int SampleAveragingPeriod2 {
            [Register ("getSampleAveragingPeriod2", "()I", "GetGetSampleAveragingPeriod2Handler")]
            get {
                const string __id = "getSampleAveragingPeriod2.()I";
                return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
            }

            [Register ("setSampleAveragingPeriod2", "(I)V", "GetSetSampleAveragingPeriod2_IHandler")]
            set {
                const string __id = "setSampleAveragingPeriod2.(I)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        static Delegate cb_getSampleRate;
#pragma warning disable 0169
        static Delegate GetGetSampleRateHandler ()
        {
            if (cb_getSampleRate == null)
                cb_getSampleRate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSampleRate);
            return cb_getSampleRate;
        }

        static int n_GetSampleRate (IntPtr jnienv, IntPtr native__this)
        {
            global::TalviRio.AudioConnectionParams __this = global::Java.Lang.Object.GetObject<global::TalviRio.AudioConnectionParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.SampleRate;
        }
#pragma warning restore 0169

        static Delegate cb_setSampleRate_I;
#pragma warning disable 0169
        static Delegate GetSetSampleRate_IHandler ()
        {
            if (cb_setSampleRate_I == null)
                cb_setSampleRate_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetSampleRate_I);
            return cb_setSampleRate_I;
        }

        static void n_SetSampleRate_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::TalviRio.AudioConnectionParams __this = global::Java.Lang.Object.GetObject<global::TalviRio.AudioConnectionParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SampleRate = p0;
        }
#pragma warning restore 0169

        /// <summary>
        /// For example, setting SampleRate = 44100 stores 44100 in the single stack argument and
        /// invokes "setSampleRate.(I)V"; reading it back invokes "getSampleRate.()I" and returns
        /// whatever the Java object holds.
        /// </summary>
        public virtual unsafe int SampleRate {
            [Register ("getSampleRate", "()I", "GetGetSampleRateHandler")]
            get {
                const string __id = "getSampleRate.()I";
                return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
            }

            [Register ("setSampleRate", "(I)V", "GetSetSampleRate_IHandler")]
            set {
                const string __id = "setSampleRate.(I)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        static Delegate cb_getSamplesPerBit;
#pragma warning disable 0169
        static Delegate GetGetSamplesPerBitHandler ()
        {
            if (cb_getSamplesPerBit == null)
                cb_getSamplesPerBit = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSamplesPerBit);
            return cb_getSamplesPerBit;
        }

        static int n_GetSamplesPerBit (IntPtr jnienv, IntPtr native__this)
        {
            global::TalviRio.AudioConnectionParams __this = global::Java.Lang.Object.GetObject<global::TalviRio.AudioConnectionParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.SamplesPerBit;
        }
#pragma warning restore 0169

        static Delegate cb_setSamplesPerBit_I;
#pragma warning disable 0169
        static Delegate GetSetSamplesPerBit_IHandler ()
        {
            if (cb_setSamplesPerBit_I == null)
                cb_setSamplesPerBit_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetSamplesPerBit_I);
            return cb_setSamplesPerBit_I;
        }

        static void n_SetSamplesPerBit_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::TalviRio.AudioConnectionParams __this = global::Java.Lang.Object.GetObject<global::TalviRio.AudioConnectionParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SamplesPerBit = p0;
        }
#pragma warning restore 0169

        /// <summary>
        /// This is the same get and set pattern with int values; the managed side does no checking,
        /// so zero or negative values are passed to Java unchanged.
        /// </summary>
        public virtual unsafe int SamplesPerBit {
            [Register ("getSamplesPerBit", "()I", "GetGetSamplesPerBitHandler")]
            get {
                const string __id = "getSamplesPerBit.()I";
                return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
            }

            [Register ("setSamplesPerBit", "(I)V", "GetSetSamplesPerBit_IHandler")]
            set {
                const string __id = "setSamplesPerBit.(I)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// The boolean pair uses the JNI type letter Z, so the delegates are typed with bool and
        /// the ids end in ()Z and (Z)V.
        /// </summary>
        static Delegate cb_getSendNonSymmetric;
#pragma warning disable 0169
        static Delegate GetGetSendNonSymmetricHandler ()
        {
            if (cb_getSendNonSymmetric == null)
                cb_getSendNonSymmetric = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetSendNonSymmetric);
            return cb_getSendNonSymmetric;
        }

        /// <summary>
        /// Returns the managed property value to Java, going through the override if a managed
        /// subclass provides one.
        /// </summary>
        static bool n_GetSendNonSymmetric (IntPtr jnienv, IntPtr native__this)
        {
            global::TalviRio.AudioConnectionParams __this = global::Java.Lang.Object.GetObject<global::TalviRio.AudioConnectionParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.SendNonSymmetric;
        }
#pragma warning restore 0169

        static Delegate cb_setSendNonSymmetric_Z;
#pragma warning disable 0169
        static Delegate GetSetSendNonSymmetric_ZHandler ()
        {
            if (cb_setSendNonSymmetric_Z == null)
                cb_setSendNonSymmetric_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetSendNonSymmetric_Z);
            return cb_setSendNonSymmetric_Z;
        }

        static void n_SetSendNonSymmetric_Z (IntPtr jnienv, IntPtr native__this, bool p0)
        {
            global::TalviRio.AudioConnectionParams __this = global::Java.Lang.Object.GetObject<global::TalviRio.AudioConnectionParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SendNonSymmetric = p0;
        }
#pragma warning restore 0169

        /// <summary>
        /// Getter and setter map to getSendNonSymmetric and setSendNonSymmetric, marshalling a
        /// single boolean each way.
        /// </summary>
        public virtual unsafe bool SendNonSymmetric {
            [Register ("getSendNonSymmetric", "()Z", "GetGetSendNonSymmetricHandler")]
            get {
                const string __id = "getSendNonSymmetric.()Z";
                return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
            }

            [Register ("setSendNonSymmetric", "(Z)V", "GetSetSendNonSymmetric_ZHandler")]
            set {
                const string __id = "setSendNonSymmetric.(Z)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        static Delegate cb_debugSetInputBufferSize_I;
#pragma warning disable 0169
        static Delegate GetDebugSetInputBufferSize_IHandler ()
        {
            if (cb_debugSetInputBufferSize_I == null)
                cb_debugSetInputBufferSize_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_DebugSetInputBufferSize_I);
            return cb_debugSetInputBufferSize_I;
        }

        /// <summary>
        /// Java-side entry for debugSetInputBufferSize; it forwards p0 to the virtual managed
        /// method, so an override can intercept the call.
        /// </summary>
        static void n_DebugSetInputBufferSize_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::TalviRio.AudioConnectionParams __this = global::Java.Lang.Object.GetObject<global::TalviRio.AudioConnectionParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.DebugSetInputBufferSize (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// The id "debugSetInputBufferSize.(I)V" describes one int argument and no return; the
        /// value is passed to Java as-is with no range check.
        /// </summary>
        [Register ("debugSetInputBufferSize", "(I)V", "GetDebugSetInputBufferSize_IHandler")]
        public virtual unsafe void DebugSetInputBufferSize (int p0)
        {
            const string __id = "debugSetInputBufferSize.(I)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (p0);
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

        static Delegate cb_debugSetNumInputBuffers_I;
#pragma warning disable 0169
        static Delegate GetDebugSetNumInputBuffers_IHandler ()
        {
            if (cb_debugSetNumInputBuffers_I == null)
                cb_debugSetNumInputBuffers_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_DebugSetNumInputBuffers_I);
            return cb_debugSetNumInputBuffers_I;
        }

        static void n_DebugSetNumInputBuffers_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::TalviRio.AudioConnectionParams __this = global::Java.Lang.Object.GetObject<global::TalviRio.AudioConnectionParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.DebugSetNumInputBuffers (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Same one-int call pattern as DebugSetInputBufferSize, aimed at the Java method
        /// debugSetNumInputBuffers.
        /// </summary>
        [Register ("debugSetNumInputBuffers", "(I)V", "GetDebugSetNumInputBuffers_IHandler")]
        public virtual unsafe void DebugSetNumInputBuffers (int p0)
        {
            const string __id = "debugSetNumInputBuffers.(I)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (p0);
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

        static Delegate cb_debugSetNumOutputBuffers_I;
#pragma warning disable 0169
        static Delegate GetDebugSetNumOutputBuffers_IHandler ()
        {
            if (cb_debugSetNumOutputBuffers_I == null)
                cb_debugSetNumOutputBuffers_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_DebugSetNumOutputBuffers_I);
            return cb_debugSetNumOutputBuffers_I;
        }

        static void n_DebugSetNumOutputBuffers_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::TalviRio.AudioConnectionParams __this = global::Java.Lang.Object.GetObject<global::TalviRio.AudioConnectionParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.DebugSetNumOutputBuffers (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Same one-int call pattern, aimed at debugSetNumOutputBuffers.
        /// </summary>
        [Register ("debugSetNumOutputBuffers", "(I)V", "GetDebugSetNumOutputBuffers_IHandler")]
        public virtual unsafe void DebugSetNumOutputBuffers (int p0)
        {
            const string __id = "debugSetNumOutputBuffers.(I)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (p0);
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

        static Delegate cb_debugSetOutputBufferSize_I;
#pragma warning disable 0169
        static Delegate GetDebugSetOutputBufferSize_IHandler ()
        {
            if (cb_debugSetOutputBufferSize_I == null)
                cb_debugSetOutputBufferSize_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_DebugSetOutputBufferSize_I);
            return cb_debugSetOutputBufferSize_I;
        }

        static void n_DebugSetOutputBufferSize_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::TalviRio.AudioConnectionParams __this = global::Java.Lang.Object.GetObject<global::TalviRio.AudioConnectionParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.DebugSetOutputBufferSize (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Same one-int call pattern, aimed at debugSetOutputBufferSize.
        /// </summary>
        [Register ("debugSetOutputBufferSize", "(I)V", "GetDebugSetOutputBufferSize_IHandler")]
        public virtual unsafe void DebugSetOutputBufferSize (int p0)
        {
            const string __id = "debugSetOutputBufferSize.(I)V";
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (p0);
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
        }

        /// <summary>
        /// Array callbacks differ from the scalar ones because an int[] crosses JNI as an object
        /// handle, so the delegate returns or takes an IntPtr rather than a value.
        /// </summary>
        static Delegate cb_getSampleFilter;
#pragma warning disable 0169
        static Delegate GetGetSampleFilterHandler ()
        {
            if (cb_getSampleFilter == null)
                cb_getSampleFilter = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSampleFilter);
            return cb_getSampleFilter;
        }

        /// <summary>
        /// Called by Java when it needs the filter from a managed object.
        /// </summary>
        static IntPtr n_GetSampleFilter (IntPtr jnienv, IntPtr native__this)
        {
            global::TalviRio.AudioConnectionParams __this = global::Java.Lang.Object.GetObject<global::TalviRio.AudioConnectionParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The managed int[] from GetSampleFilter is copied into a new Java int array, and the
            // handle of that copy is what Java receives.
            return JNIEnv.NewArray (__this.GetSampleFilter ());
        }
#pragma warning restore 0169

        /// <summary>
        /// The signature "()[I" means no arguments and an int array return, so the result is a Java
        /// object reference that has to be converted.
        /// </summary>
        [Register ("getSampleFilter", "()[I", "GetGetSampleFilterHandler")]
        public virtual unsafe int[] GetSampleFilter ()
        {
            const string __id = "getSampleFilter.()[I";
            // TransferLocalRef gives the conversion ownership of the local reference returned by
            // the call; the Java array contents are copied into a new managed int[], and that
            // array is returned.
            return (int[]) JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (int));
        }

        static Delegate cb_setSampleFilter_arrayI;
#pragma warning disable 0169
        static Delegate GetSetSampleFilter_arrayIHandler ()
        {
            if (cb_setSampleFilter_arrayI == null)
                cb_setSampleFilter_arrayI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSampleFilter_arrayI);
            return cb_setSampleFilter_arrayI;
        }

        /// <summary>
        /// native_p0 is the Java int array that the Java caller passed in.
        /// </summary>
        static void n_SetSampleFilter_arrayI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::TalviRio.AudioConnectionParams __this = global::Java.Lang.Object.GetObject<global::TalviRio.AudioConnectionParams> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // DoNotTransfer leaves the Java caller's array reference untouched, and p0 becomes a
            // managed copy of its elements.
            int[] p0 = (int[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (int));
            __this.SetSampleFilter (p0);
            // Any changes the managed SetSampleFilter made to its copy are written back into the
            // Java array, so the Java caller sees them just as it would from a Java
            // implementation; this step is skipped when no array was produced.
            if (p0 != null)
                JNIEnv.CopyArray (p0, native_p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// The signature "([I)V" means one int array argument and no return.
        /// </summary>
        [Register ("setSampleFilter", "([I)V", "GetSetSampleFilter_arrayIHandler")]
        public virtual unsafe void SetSampleFilter (int[] p0)
        {
            const string __id = "setSampleFilter.([I)V";
            // Creates a Java int array holding a copy of p0, which becomes the single JNI argument
            // for the call.
            IntPtr native_p0 = JNIEnv.NewArray (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // The clean-up runs in finally so that it also happens when the Java call throws;
                // it only runs when a managed array was supplied.
                if (p0 != null) {
                    // This copies the Java array back into p0, so any element changes made on the
                    // Java side during the call show up in the caller's array. For example, if the
                    // array starts as {1, 2, 3} and Java sets index 0 to 9, p0 reads {9, 2, 3}
                    // afterwards.
                    JNIEnv.CopyArray (native_p0, p0);
                    // The local reference is deleted explicitly because repeated calls on one
                    // thread would otherwise keep adding local references until control returns to
                    // Java.
                    JNIEnv.DeleteLocalRef (native_p0);
                    // Keeps p0 reachable until the copy back has finished.
                    GC.KeepAlive (p0);
                }
            }
        }

        /// <summary>
        /// The single static table shared by every member above: it binds the JNI class name to
        /// this managed type, and it caches the class handle and the method lookups keyed by the
        /// __id strings.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/AudioConnectionParams", typeof (AudioConnectionParams));
    }
}
