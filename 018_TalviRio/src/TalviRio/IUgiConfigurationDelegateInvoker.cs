/*
 * Wraps a Java object that implements the configuration-delegate interface so managed code can use
 * it as an IUgiConfigurationDelegate, and carries calls across JNI in both directions. Managed
 * calls go through the instance members: each looks up a Java method ID on the object's runtime
 * class once, packs its arguments into a stack-allocated JValue array and invokes that method on
 * the wrapped handle. Calls from Java arrive at the static n_ methods, which find the managed peer
 * for the Java object, wrap any handle arguments and forward to the matching interface member. The
 * constructor must validate the handle and capture a global class reference before any member
 * runs, because every method lookup uses it, and Dispose releases that reference.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace TalviRio {
	/// <summary>
	/// Binds this managed type to the Java interface name used in _members; DoNotGenerateAcw tells
	/// the Android build not to emit a Java callable wrapper class for it, because this type only
	/// wraps objects that already exist on the Java side.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/dratanex/api/UgiConfigurationDelegate", DoNotGenerateAcw=true)]
	internal class IUgiConfigurationDelegateInvoker : global::Java.Lang.Object, global::TalviRio.IUgiConfigurationDelegate {
		/// <summary>
		/// Global reference to the runtime class of the wrapped Java object rather than to the
		/// interface, so every GetMethodID call resolves against the concrete class. This instance
		/// owns the reference: the constructor creates it and Dispose deletes it and resets it to
		/// IntPtr.Zero.
		/// </summary>
		IntPtr class_ref;
		/// <summary>
		/// Handle of the interface class itself, read from the shared _members table each time.
		/// Validate tests incoming objects against it. It is a property and not a field, so its
		/// value comes from _members at the moment of the call.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base Java.Lang.Object code the shared member table, so it resolves this
		/// wrapper against the interface's Java type and not against a class of its own.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Gives the base type class_ref as the threshold class, which is the concrete Java class
		/// of the wrapped object; once Dispose has run this returns IntPtr.Zero.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Reports the managed type recorded in _members, which is this invoker type as passed to
		/// the JniPeerMembers constructor at the end of the class.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Hides the inherited GetObject so callers get the result typed as the interface. The
		/// transfer value decides whether the returned wrapper takes over the passed reference, as
		/// with TransferLocalRef, or leaves it with the caller, as with DoNotTransfer.
		/// </summary>
		public static new global::TalviRio.IUgiConfigurationDelegate GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (handle, transfer);
		}

		/// <summary>
		/// Runs as the argument to the base constructor, so a handle whose object does not
		/// implement the Java interface is rejected before the base type adopts it or any wrapper
		/// state exists. On success it returns the same handle unchanged.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			// The exception message gives the object's actual Java class next to the expected
			// interface name, which shows which wrong object came across JNI.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.UgiConfigurationDelegate"));
			return handle;
		}

		/// <summary>
		/// Releases this type's own JNI state before the base disposal runs. Resetting class_ref to
		/// IntPtr.Zero means a second Dispose skips the delete and does not free the same global
		/// reference twice.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			// The base disposal runs on every call, whether or not a class reference was held.
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate runs first through the base-constructor argument. After the base type has
		/// adopted the handle according to transfer, the body looks up the object's runtime class
		/// and keeps it in class_ref. Every later method-ID lookup depends on this.
		/// </summary>
		public IUgiConfigurationDelegateInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, which is valid only in the current JNI
			// frame, so it cannot be kept in a field as it is.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			// Promoting it to a global reference lets class_ref outlive this constructor call;
			// from here on Dispose is responsible for deleting it.
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			// Once the global reference exists the local one serves no purpose, and deleting it at
			// once keeps the JNI local-reference table from growing with every wrapper created.
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Cached native-callback delegate for the Java getter of this flag. It is static and so
		/// shared by all instances, and it stays null until the handler method below first builds
		/// it.
		/// </summary>
		static Delegate cb_getCheckServerForUnknownDevices;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate on the first request and returns that same instance on every later
		/// request. Because a static field holds it, the delegate stays reachable and is not
		/// garbage-collected while native code may still call through it.
		/// </summary>
		static Delegate GetGetCheckServerForUnknownDevicesHandler ()
		{
			// JNINativeWrapper.CreateDelegate wraps the static method for use as a native
			// callback. The cast to Func<IntPtr, IntPtr, bool> fixes its shape: JNI environment
			// pointer, the Java this object, and a boolean return.
			if (cb_getCheckServerForUnknownDevices == null)
				cb_getCheckServerForUnknownDevices = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetCheckServerForUnknownDevices);
			return cb_getCheckServerForUnknownDevices;
		}

		/// <summary>
		/// Entry point when Java calls the getter on an object whose managed peer implements the
		/// interface; jnienv is the JNI environment and native__this is the Java object being
		/// called.
		/// </summary>
		static bool n_GetCheckServerForUnknownDevices (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the this-reference belongs to the Java caller's frame, so the
			// wrapper found or created here must not delete it.
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The peer's boolean goes straight back to Java as the return value, with no
			// conversion step in between.
			return __this.CheckServerForUnknownDevices;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the Java setter of the same flag; the _Z suffix matches the single
		/// boolean parameter in its Java signature.
		/// </summary>
		static Delegate cb_setCheckServerForUnknownDevices_Z;
#pragma warning disable 0169
		static Delegate GetSetCheckServerForUnknownDevices_ZHandler ()
		{
			if (cb_setCheckServerForUnknownDevices_Z == null)
				cb_setCheckServerForUnknownDevices_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetCheckServerForUnknownDevices_Z);
			return cb_setCheckServerForUnknownDevices_Z;
		}

		/// <summary>
		/// Java-to-managed path for the setter. p0 arrives already as a managed bool, so only the
		/// target object needs resolving before the assignment.
		/// </summary>
		static void n_SetCheckServerForUnknownDevices_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Assigns through the interface, so whatever the managed implementation does in its
			// setter runs here on the JNI callback thread.
			__this.CheckServerForUnknownDevices = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method IDs are cached per instance, not statically, because they are looked up on this
		/// instance's class_ref. IntPtr.Zero means the ID has not been resolved yet.
		/// </summary>
		IntPtr id_getCheckServerForUnknownDevices;
		IntPtr id_setCheckServerForUnknownDevices_Z;
		/// <summary>
		/// Every read or write makes one JNI call to the Java getter or setter on the wrapped
		/// object; the managed side keeps no copy of the value.
		/// </summary>
		public unsafe bool CheckServerForUnknownDevices {
			get {
				// The first read resolves the ID with signature "()Z", no arguments and a boolean
				// result, and later reads reuse it. For example, three reads make one lookup and
				// three calls.
				if (id_getCheckServerForUnknownDevices == IntPtr.Zero)
					id_getCheckServerForUnknownDevices = JNIEnv.GetMethodID (class_ref, "getCheckServerForUnknownDevices", "()Z");
				// Calls the method on the wrapped object's handle with no argument array, since
				// the signature takes no parameters.
				bool __ret = JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_getCheckServerForUnknownDevices);
				return __ret;
			}
			set {
				// The setter resolves its own ID, separately from the getter's, with signature
				// "(Z)V": one boolean in and nothing returned.
				if (id_setCheckServerForUnknownDevices_Z == IntPtr.Zero)
					id_setCheckServerForUnknownDevices_Z = JNIEnv.GetMethodID (class_ref, "setCheckServerForUnknownDevices", "(Z)V");
				// stackalloc puts the single argument slot on this method's stack; it needs no
				// freeing and lasts until the setter returns, which is after the JNI call has
				// finished reading it.
				JValue* __args = stackalloc JValue [1];
				// JValue stores the managed bool in the form JNI expects for a boolean argument.
				__args [0] = new JValue (value);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setCheckServerForUnknownDevices_Z, __args);
			}
		}

		/// <summary>
		/// Same lazy, static-cache pattern as the earlier callbacks, here for the Java getter of
		/// the automatic-update flag.
		/// </summary>
		static Delegate cb_getDoAutomaticFirmwareUpdate;
#pragma warning disable 0169
		static Delegate GetGetDoAutomaticFirmwareUpdateHandler ()
		{
			if (cb_getDoAutomaticFirmwareUpdate == null)
				cb_getDoAutomaticFirmwareUpdate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetDoAutomaticFirmwareUpdate);
			return cb_getDoAutomaticFirmwareUpdate;
		}

		/// <summary>
		/// Resolves the peer without taking ownership of native__this and returns its flag to Java.
		/// </summary>
		static bool n_GetDoAutomaticFirmwareUpdate (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DoAutomaticFirmwareUpdate;
		}
#pragma warning restore 0169

		static Delegate cb_setDoAutomaticFirmwareUpdate_Z;
#pragma warning disable 0169
		static Delegate GetSetDoAutomaticFirmwareUpdate_ZHandler ()
		{
			if (cb_setDoAutomaticFirmwareUpdate_Z == null)
				cb_setDoAutomaticFirmwareUpdate_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetDoAutomaticFirmwareUpdate_Z);
			return cb_setDoAutomaticFirmwareUpdate_Z;
		}

		static void n_SetDoAutomaticFirmwareUpdate_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DoAutomaticFirmwareUpdate = p0;
		}
#pragma warning restore 0169

		IntPtr id_getDoAutomaticFirmwareUpdate;
		IntPtr id_setDoAutomaticFirmwareUpdate_Z;
		/// <summary>
		/// Maps to the Java getDoAutomaticFirmwareUpdate and setDoAutomaticFirmwareUpdate pair; the
		/// managed name drops the get/set prefix and capitalises the first letter, but the lookup
		/// strings must match the Java names exactly.
		/// </summary>
		public unsafe bool DoAutomaticFirmwareUpdate {
			get {
				if (id_getDoAutomaticFirmwareUpdate == IntPtr.Zero)
					id_getDoAutomaticFirmwareUpdate = JNIEnv.GetMethodID (class_ref, "getDoAutomaticFirmwareUpdate", "()Z");
				bool __ret = JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_getDoAutomaticFirmwareUpdate);
				return __ret;
			}
			set {
				// A separate cached ID for the setter; reading the property first does not resolve
				// this one.
				if (id_setDoAutomaticFirmwareUpdate_Z == IntPtr.Zero)
					id_setDoAutomaticFirmwareUpdate_Z = JNIEnv.GetMethodID (class_ref, "setDoAutomaticFirmwareUpdate", "(Z)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setDoAutomaticFirmwareUpdate_Z, __args);
			}
		}

		/// <summary>
		/// Static delegate for the third boolean flag's getter, built on first request like the
		/// others.
		/// </summary>
		static Delegate cb_getSendFirstConnectionAndAutomaticConfigurationReports;
#pragma warning disable 0169
		static Delegate GetGetSendFirstConnectionAndAutomaticConfigurationReportsHandler ()
		{
			if (cb_getSendFirstConnectionAndAutomaticConfigurationReports == null)
				cb_getSendFirstConnectionAndAutomaticConfigurationReports = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetSendFirstConnectionAndAutomaticConfigurationReports);
			return cb_getSendFirstConnectionAndAutomaticConfigurationReports;
		}

		static bool n_GetSendFirstConnectionAndAutomaticConfigurationReports (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SendFirstConnectionAndAutomaticConfigurationReports;
		}
#pragma warning restore 0169

		static Delegate cb_setSendFirstConnectionAndAutomaticConfigurationReports_Z;
#pragma warning disable 0169
		static Delegate GetSetSendFirstConnectionAndAutomaticConfigurationReports_ZHandler ()
		{
			if (cb_setSendFirstConnectionAndAutomaticConfigurationReports_Z == null)
				cb_setSendFirstConnectionAndAutomaticConfigurationReports_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetSendFirstConnectionAndAutomaticConfigurationReports_Z);
			return cb_setSendFirstConnectionAndAutomaticConfigurationReports_Z;
		}

		static void n_SetSendFirstConnectionAndAutomaticConfigurationReports_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SendFirstConnectionAndAutomaticConfigurationReports = p0;
		}
#pragma warning restore 0169

		IntPtr id_getSendFirstConnectionAndAutomaticConfigurationReports;
		IntPtr id_setSendFirstConnectionAndAutomaticConfigurationReports_Z;
		/// <summary>
		/// Same get/set pattern as the other flags. The Java method names are long, and a typo in
		/// the lookup string would only show up at the first GetMethodID call, not at build time.
		/// </summary>
		public unsafe bool SendFirstConnectionAndAutomaticConfigurationReports {
			get {
				if (id_getSendFirstConnectionAndAutomaticConfigurationReports == IntPtr.Zero)
					id_getSendFirstConnectionAndAutomaticConfigurationReports = JNIEnv.GetMethodID (class_ref, "getSendFirstConnectionAndAutomaticConfigurationReports", "()Z");
				bool __ret = JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_getSendFirstConnectionAndAutomaticConfigurationReports);
				return __ret;
			}
			set {
				if (id_setSendFirstConnectionAndAutomaticConfigurationReports_Z == IntPtr.Zero)
					id_setSendFirstConnectionAndAutomaticConfigurationReports_Z = JNIEnv.GetMethodID (class_ref, "setSendFirstConnectionAndAutomaticConfigurationReports", "(Z)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setSendFirstConnectionAndAutomaticConfigurationReports_Z, __args);
			}
		}

		/// <summary>
		/// Delegate cache for the serial-number flag's Java getter.
		/// </summary>
		static Delegate cb_getSendGrokkerSerialNumber;
#pragma warning disable 0169
		static Delegate GetGetSendGrokkerSerialNumberHandler ()
		{
			if (cb_getSendGrokkerSerialNumber == null)
				cb_getSendGrokkerSerialNumber = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetSendGrokkerSerialNumber);
			return cb_getSendGrokkerSerialNumber;
		}

		static bool n_GetSendGrokkerSerialNumber (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SendGrokkerSerialNumber;
		}
#pragma warning restore 0169

		static Delegate cb_setSendGrokkerSerialNumber_Z;
#pragma warning disable 0169
		static Delegate GetSetSendGrokkerSerialNumber_ZHandler ()
		{
			if (cb_setSendGrokkerSerialNumber_Z == null)
				cb_setSendGrokkerSerialNumber_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetSendGrokkerSerialNumber_Z);
			return cb_setSendGrokkerSerialNumber_Z;
		}

		static void n_SetSendGrokkerSerialNumber_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SendGrokkerSerialNumber = p0;
		}
#pragma warning restore 0169

		IntPtr id_getSendGrokkerSerialNumber;
		IntPtr id_setSendGrokkerSerialNumber_Z;
		/// <summary>
		/// Boolean property passed straight to and from Java; values are neither checked nor stored
		/// here.
		/// </summary>
		public unsafe bool SendGrokkerSerialNumber {
			get {
				if (id_getSendGrokkerSerialNumber == IntPtr.Zero)
					id_getSendGrokkerSerialNumber = JNIEnv.GetMethodID (class_ref, "getSendGrokkerSerialNumber", "()Z");
				bool __ret = JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_getSendGrokkerSerialNumber);
				return __ret;
			}
			set {
				if (id_setSendGrokkerSerialNumber_Z == IntPtr.Zero)
					id_setSendGrokkerSerialNumber_Z = JNIEnv.GetMethodID (class_ref, "setSendGrokkerSerialNumber", "(Z)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setSendGrokkerSerialNumber_Z, __args);
			}
		}

		/// <summary>
		/// Delegate cache for the object-valued Ugi getter; its shape returns IntPtr rather than
		/// bool, because Java expects an object reference back.
		/// </summary>
		static Delegate cb_getUgi;
#pragma warning disable 0169
		static Delegate GetGetUgiHandler ()
		{
			if (cb_getUgi == null)
				cb_getUgi = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetUgi);
			return cb_getUgi;
		}

		/// <summary>
		/// Returns the peer's Ugi value to Java as a handle rather than as a primitive.
		/// </summary>
		static IntPtr n_GetUgi (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle gives Java a local reference to the returned object's Java side,
			// which the Java caller then holds in its own frame.
			return JNIEnv.ToLocalJniHandle (__this.Ugi);
		}
#pragma warning restore 0169

		static Delegate cb_setUgi_Lcom_dratanex_api_Ugi_;
#pragma warning disable 0169
		static Delegate GetSetUgi_Lcom_dratanex_api_Ugi_Handler ()
		{
			if (cb_setUgi_Lcom_dratanex_api_Ugi_ == null)
				cb_setUgi_Lcom_dratanex_api_Ugi_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetUgi_Lcom_dratanex_api_Ugi_);
			return cb_setUgi_Lcom_dratanex_api_Ugi_;
		}

		/// <summary>
		/// Setter callback: the incoming Java reference is wrapped as a managed Ugi without taking
		/// ownership and then assigned to the peer's property.
		/// </summary>
		static void n_SetUgi_Lcom_dratanex_api_Ugi_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer leaves native_p0 with the Java caller, which may keep using that
			// object after this call returns.
			global::TalviRio.Ugi p0 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Ugi = p0;
		}
#pragma warning restore 0169

		IntPtr id_getUgi;
		IntPtr id_setUgi_Lcom_dratanex_api_Ugi_;
		/// <summary>
		/// Unlike the boolean properties, this value crosses as an object reference in both
		/// directions, so reference ownership matters on each path.
		/// </summary>
		public unsafe global::TalviRio.Ugi Ugi {
			get {
				if (id_getUgi == IntPtr.Zero)
					id_getUgi = JNIEnv.GetMethodID (class_ref, "getUgi", "()Lcom/dratanex/api/Ugi;");
				// CallObjectMethod returns a new local reference. TransferLocalRef lets GetObject
				// take it over, so the resulting wrapper, not this getter, is responsible for
				// releasing it.
				return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getUgi), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (id_setUgi_Lcom_dratanex_api_Ugi_ == IntPtr.Zero)
					id_setUgi_Lcom_dratanex_api_Ugi_ = JNIEnv.GetMethodID (class_ref, "setUgi", "(Lcom/dratanex/api/Ugi;)V");
				JValue* __args = stackalloc JValue [1];
				// A null value becomes IntPtr.Zero, which Java receives as null; otherwise the
				// wrapper's existing handle is passed, and no new reference is created for the
				// call.
				__args [0] = new JValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setUgi_Lcom_dratanex_api_Ugi_, __args);
			}
		}

		static Delegate cb_abortFirmwareUpdateInteraction;
#pragma warning disable 0169
		static Delegate GetAbortFirmwareUpdateInteractionHandler ()
		{
			if (cb_abortFirmwareUpdateInteraction == null)
				cb_abortFirmwareUpdateInteraction = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_AbortFirmwareUpdateInteraction);
			return cb_abortFirmwareUpdateInteraction;
		}

		static void n_AbortFirmwareUpdateInteraction (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.AbortFirmwareUpdateInteraction ();
		}
#pragma warning restore 0169

		IntPtr id_abortFirmwareUpdateInteraction;
		/// <summary>
		/// No-argument void call: resolves "()V" once and invokes without an argument array, with
		/// nothing returned.
		/// </summary>
		public unsafe void AbortFirmwareUpdateInteraction ()
		{
			if (id_abortFirmwareUpdateInteraction == IntPtr.Zero)
				id_abortFirmwareUpdateInteraction = JNIEnv.GetMethodID (class_ref, "abortFirmwareUpdateInteraction", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_abortFirmwareUpdateInteraction);
		}

		static Delegate cb_afterFirmwareUpdate_Z;
#pragma warning disable 0169
		static Delegate GetAfterFirmwareUpdate_ZHandler ()
		{
			if (cb_afterFirmwareUpdate_Z == null)
				cb_afterFirmwareUpdate_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_AfterFirmwareUpdate_Z);
			return cb_afterFirmwareUpdate_Z;
		}

		static void n_AfterFirmwareUpdate_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards the single boolean exactly as Java passed it.
			__this.AfterFirmwareUpdate (p0);
		}
#pragma warning restore 0169

		IntPtr id_afterFirmwareUpdate_Z;
		/// <summary>
		/// Packs the one bool into a single stack slot, matching signature "(Z)V".
		/// </summary>
		public unsafe void AfterFirmwareUpdate (bool p0)
		{
			if (id_afterFirmwareUpdate_Z == IntPtr.Zero)
				id_afterFirmwareUpdate_Z = JNIEnv.GetMethodID (class_ref, "afterFirmwareUpdate", "(Z)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_afterFirmwareUpdate_Z, __args);
		}

		/// <summary>
		/// Cached delegate whose Action&lt;IntPtr, IntPtr, bool, IntPtr, int&gt; shape mirrors the
		/// Java parameters (a boolean, an object reference and an int) after the environment and
		/// this pointers.
		/// </summary>
		static Delegate cb_autoConfigurationCompleted_ZLcom_dratanex_api_AudioConnectionParams_I;
#pragma warning disable 0169
		static Delegate GetAutoConfigurationCompleted_ZLcom_dratanex_api_AudioConnectionParams_IHandler ()
		{
			if (cb_autoConfigurationCompleted_ZLcom_dratanex_api_AudioConnectionParams_I == null)
				cb_autoConfigurationCompleted_ZLcom_dratanex_api_AudioConnectionParams_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool, IntPtr, int>) n_AutoConfigurationCompleted_ZLcom_dratanex_api_AudioConnectionParams_I);
			return cb_autoConfigurationCompleted_ZLcom_dratanex_api_AudioConnectionParams_I;
		}

		static void n_AutoConfigurationCompleted_ZLcom_dratanex_api_AudioConnectionParams_I (IntPtr jnienv, IntPtr native__this, bool p0, IntPtr native_p1, int p2)
		{
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The parameters object is wrapped without taking ownership, since the reference stays
			// valid only in the Java caller's frame and belongs to it.
			global::TalviRio.AudioConnectionParams p1 = global::Java.Lang.Object.GetObject<global::TalviRio.AudioConnectionParams> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.AutoConfigurationCompleted (p0, p1, p2);
		}
#pragma warning restore 0169

		IntPtr id_autoConfigurationCompleted_ZLcom_dratanex_api_AudioConnectionParams_I;
		/// <summary>
		/// Forwards a bool, a parameters object and an int to the Java method on the wrapped
		/// object.
		/// </summary>
		public unsafe void AutoConfigurationCompleted (bool p0, global::TalviRio.AudioConnectionParams p1, int p2)
		{
			if (id_autoConfigurationCompleted_ZLcom_dratanex_api_AudioConnectionParams_I == IntPtr.Zero)
				id_autoConfigurationCompleted_ZLcom_dratanex_api_AudioConnectionParams_I = JNIEnv.GetMethodID (class_ref, "autoConfigurationCompleted", "(ZLcom/dratanex/api/AudioConnectionParams;I)V");
			// The three slots must follow the order in
			// "(ZLcom/dratanex/api/AudioConnectionParams;I)V": boolean, object, int.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			// A null p1 is sent as a Java null, not rejected; the int in the last slot is passed
			// through without a range check.
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__args [2] = new JValue (p2);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_autoConfigurationCompleted_ZLcom_dratanex_api_AudioConnectionParams_I, __args);
		}

		static Delegate cb_autoConfigurationProgress_ZLcom_dratanex_api_AudioConnectionParams_III;
#pragma warning disable 0169
		static Delegate GetAutoConfigurationProgress_ZLcom_dratanex_api_AudioConnectionParams_IIIHandler ()
		{
			if (cb_autoConfigurationProgress_ZLcom_dratanex_api_AudioConnectionParams_III == null)
				cb_autoConfigurationProgress_ZLcom_dratanex_api_AudioConnectionParams_III = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool, IntPtr, int, int, int>) n_AutoConfigurationProgress_ZLcom_dratanex_api_AudioConnectionParams_III);
			return cb_autoConfigurationProgress_ZLcom_dratanex_api_AudioConnectionParams_III;
		}

		/// <summary>
		/// The three ints p2, p3 and p4 are passed on in their received order with no checks.
		/// </summary>
		static void n_AutoConfigurationProgress_ZLcom_dratanex_api_AudioConnectionParams_III (IntPtr jnienv, IntPtr native__this, bool p0, IntPtr native_p1, int p2, int p3, int p4)
		{
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::TalviRio.AudioConnectionParams p1 = global::Java.Lang.Object.GetObject<global::TalviRio.AudioConnectionParams> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.AutoConfigurationProgress (p0, p1, p2, p3, p4);
		}
#pragma warning restore 0169

		IntPtr id_autoConfigurationProgress_ZLcom_dratanex_api_AudioConnectionParams_III;
		/// <summary>
		/// For example, AutoConfigurationProgress(true, prm, 2, 5, 100) fills slots 0 to 4 with
		/// true, prm's handle, 2, 5 and 100 in that order.
		/// </summary>
		public unsafe void AutoConfigurationProgress (bool p0, global::TalviRio.AudioConnectionParams p1, int p2, int p3, int p4)
		{
			if (id_autoConfigurationProgress_ZLcom_dratanex_api_AudioConnectionParams_III == IntPtr.Zero)
				id_autoConfigurationProgress_ZLcom_dratanex_api_AudioConnectionParams_III = JNIEnv.GetMethodID (class_ref, "autoConfigurationProgress", "(ZLcom/dratanex/api/AudioConnectionParams;III)V");
			// The five slots follow the order in "(ZLcom/dratanex/api/AudioConnectionParams;III)V".
			// Swapping the ints would pass values to the wrong parameters without any error.
			JValue* __args = stackalloc JValue [5];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__args [2] = new JValue (p2);
			__args [3] = new JValue (p3);
			__args [4] = new JValue (p4);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_autoConfigurationProgress_ZLcom_dratanex_api_AudioConnectionParams_III, __args);
		}

		static Delegate cb_cancelNotifyCantSetVolume;
#pragma warning disable 0169
		static Delegate GetCancelNotifyCantSetVolumeHandler ()
		{
			if (cb_cancelNotifyCantSetVolume == null)
				cb_cancelNotifyCantSetVolume = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_CancelNotifyCantSetVolume);
			return cb_cancelNotifyCantSetVolume;
		}

		static void n_CancelNotifyCantSetVolume (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.CancelNotifyCantSetVolume ();
		}
#pragma warning restore 0169

		IntPtr id_cancelNotifyCantSetVolume;
		/// <summary>
		/// Resolves "()V" on first use and calls with no arguments; nothing comes back from Java.
		/// </summary>
		public unsafe void CancelNotifyCantSetVolume ()
		{
			if (id_cancelNotifyCantSetVolume == IntPtr.Zero)
				id_cancelNotifyCantSetVolume = JNIEnv.GetMethodID (class_ref, "cancelNotifyCantSetVolume", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_cancelNotifyCantSetVolume);
		}

		static Delegate cb_displayFirmwareUpdateProgress_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetDisplayFirmwareUpdateProgress_Ljava_lang_Runnable_Handler ()
		{
			if (cb_displayFirmwareUpdateProgress_Ljava_lang_Runnable_ == null)
				cb_displayFirmwareUpdateProgress_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_DisplayFirmwareUpdateProgress_Ljava_lang_Runnable_);
			return cb_displayFirmwareUpdateProgress_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// Runnable arguments arrive as handles and are wrapped as IRunnable, so the managed
		/// implementation can call Run on the wrapper to invoke the Java runnable.
		/// </summary>
		static void n_DisplayFirmwareUpdateProgress_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer keeps the Java caller's ownership of the runnable's reference; the
			// wrapper can still be used after this method returns.
			global::Java.Lang.IRunnable p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.DisplayFirmwareUpdateProgress (p0);
		}
#pragma warning restore 0169

		IntPtr id_displayFirmwareUpdateProgress_Ljava_lang_Runnable_;
		/// <summary>
		/// p0 must be a Java.Lang.Object underneath, because the cast to reach its Handle throws
		/// InvalidCastException for any other IRunnable implementation; null is sent as a Java
		/// null.
		/// </summary>
		public unsafe void DisplayFirmwareUpdateProgress (global::Java.Lang.IRunnable p0)
		{
			if (id_displayFirmwareUpdateProgress_Ljava_lang_Runnable_ == IntPtr.Zero)
				id_displayFirmwareUpdateProgress_Ljava_lang_Runnable_ = JNIEnv.GetMethodID (class_ref, "displayFirmwareUpdateProgress", "(Ljava/lang/Runnable;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_displayFirmwareUpdateProgress_Ljava_lang_Runnable_, __args);
		}

		static Delegate cb_finishBackgroundAction;
#pragma warning disable 0169
		static Delegate GetFinishBackgroundActionHandler ()
		{
			if (cb_finishBackgroundAction == null)
				cb_finishBackgroundAction = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_FinishBackgroundAction);
			return cb_finishBackgroundAction;
		}

		/// <summary>
		/// Resolves the peer and forwards, with nothing to convert because there are no arguments.
		/// </summary>
		static void n_FinishBackgroundAction (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.FinishBackgroundAction ();
		}
#pragma warning restore 0169

		IntPtr id_finishBackgroundAction;
		/// <summary>
		/// Nothing in this class checks that StartBackgroundAction came first; each call goes
		/// straight to Java.
		/// </summary>
		public unsafe void FinishBackgroundAction ()
		{
			if (id_finishBackgroundAction == IntPtr.Zero)
				id_finishBackgroundAction = JNIEnv.GetMethodID (class_ref, "finishBackgroundAction", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_finishBackgroundAction);
		}

		static Delegate cb_notifyAutoRotateOff_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetNotifyAutoRotateOff_Ljava_lang_Runnable_Handler ()
		{
			if (cb_notifyAutoRotateOff_Ljava_lang_Runnable_ == null)
				cb_notifyAutoRotateOff_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_NotifyAutoRotateOff_Ljava_lang_Runnable_);
			return cb_notifyAutoRotateOff_Ljava_lang_Runnable_;
		}

		static void n_NotifyAutoRotateOff_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.NotifyAutoRotateOff (p0);
		}
#pragma warning restore 0169

		IntPtr id_notifyAutoRotateOff_Ljava_lang_Runnable_;
		/// <summary>
		/// Same one-Runnable pattern as DisplayFirmwareUpdateProgress, with its own cached method
		/// ID.
		/// </summary>
		public unsafe void NotifyAutoRotateOff (global::Java.Lang.IRunnable p0)
		{
			if (id_notifyAutoRotateOff_Ljava_lang_Runnable_ == IntPtr.Zero)
				id_notifyAutoRotateOff_Ljava_lang_Runnable_ = JNIEnv.GetMethodID (class_ref, "notifyAutoRotateOff", "(Ljava/lang/Runnable;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_notifyAutoRotateOff_Ljava_lang_Runnable_, __args);
		}

		static Delegate cb_notifyCantSetVolume_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetNotifyCantSetVolume_Ljava_lang_Runnable_Handler ()
		{
			if (cb_notifyCantSetVolume_Ljava_lang_Runnable_ == null)
				cb_notifyCantSetVolume_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_NotifyCantSetVolume_Ljava_lang_Runnable_);
			return cb_notifyCantSetVolume_Ljava_lang_Runnable_;
		}

		static void n_NotifyCantSetVolume_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.NotifyCantSetVolume (p0);
		}
#pragma warning restore 0169

		IntPtr id_notifyCantSetVolume_Ljava_lang_Runnable_;
		/// <summary>
		/// One Runnable argument in a single stack slot; a null runnable is passed as a Java null.
		/// </summary>
		public unsafe void NotifyCantSetVolume (global::Java.Lang.IRunnable p0)
		{
			if (id_notifyCantSetVolume_Ljava_lang_Runnable_ == IntPtr.Zero)
				id_notifyCantSetVolume_Ljava_lang_Runnable_ = JNIEnv.GetMethodID (class_ref, "notifyCantSetVolume", "(Ljava/lang/Runnable;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_notifyCantSetVolume_Ljava_lang_Runnable_, __args);
		}

		static Delegate cb_notifyFirmwareUpdateErrorLoadingUpdate_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetNotifyFirmwareUpdateErrorLoadingUpdate_Ljava_lang_Runnable_Handler ()
		{
			if (cb_notifyFirmwareUpdateErrorLoadingUpdate_Ljava_lang_Runnable_ == null)
				cb_notifyFirmwareUpdateErrorLoadingUpdate_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_NotifyFirmwareUpdateErrorLoadingUpdate_Ljava_lang_Runnable_);
			return cb_notifyFirmwareUpdateErrorLoadingUpdate_Ljava_lang_Runnable_;
		}

		static void n_NotifyFirmwareUpdateErrorLoadingUpdate_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.NotifyFirmwareUpdateErrorLoadingUpdate (p0);
		}
#pragma warning restore 0169

		IntPtr id_notifyFirmwareUpdateErrorLoadingUpdate_Ljava_lang_Runnable_;
		/// <summary>
		/// Same single-Runnable call shape; the method ID is resolved on first use and then reused.
		/// </summary>
		public unsafe void NotifyFirmwareUpdateErrorLoadingUpdate (global::Java.Lang.IRunnable p0)
		{
			if (id_notifyFirmwareUpdateErrorLoadingUpdate_Ljava_lang_Runnable_ == IntPtr.Zero)
				id_notifyFirmwareUpdateErrorLoadingUpdate_Ljava_lang_Runnable_ = JNIEnv.GetMethodID (class_ref, "notifyFirmwareUpdateErrorLoadingUpdate", "(Ljava/lang/Runnable;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_notifyFirmwareUpdateErrorLoadingUpdate_Ljava_lang_Runnable_, __args);
		}

		static Delegate cb_notifyFirmwareUpdateFailure_ZLcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_Ljava_lang_Runnable_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetNotifyFirmwareUpdateFailure_ZLcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_Ljava_lang_Runnable_Ljava_lang_Runnable_Handler ()
		{
			if (cb_notifyFirmwareUpdateFailure_ZLcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_Ljava_lang_Runnable_Ljava_lang_Runnable_ == null)
				cb_notifyFirmwareUpdateFailure_ZLcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_Ljava_lang_Runnable_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool, IntPtr, IntPtr, IntPtr>) n_NotifyFirmwareUpdateFailure_ZLcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_Ljava_lang_Runnable_Ljava_lang_Runnable_);
			return cb_notifyFirmwareUpdateFailure_ZLcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_Ljava_lang_Runnable_Ljava_lang_Runnable_;
		}

		static void n_NotifyFirmwareUpdateFailure_ZLcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_Ljava_lang_Runnable_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, bool p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
		{
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// FirmwareUpdateReturnValues is nested in Ugi, matching the '$' that marks a nested
			// class in the Java signature used by the managed-to-Java method below.
			global::TalviRio.Ugi.FirmwareUpdateReturnValues p1 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.FirmwareUpdateReturnValues> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p2 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p2, JniHandleOwnership.DoNotTransfer);
			// p2 and p3 are both IRunnable and are wrapped the same way, so only their position
			// tells them apart.
			global::Java.Lang.IRunnable p3 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p3, JniHandleOwnership.DoNotTransfer);
			__this.NotifyFirmwareUpdateFailure (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		IntPtr id_notifyFirmwareUpdateFailure_ZLcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_Ljava_lang_Runnable_Ljava_lang_Runnable_;
		/// <summary>
		/// Each reference argument is checked on its own, so any mix of nulls reaches Java as nulls
		/// in the matching positions.
		/// </summary>
		public unsafe void NotifyFirmwareUpdateFailure (bool p0, global::TalviRio.Ugi.FirmwareUpdateReturnValues p1, global::Java.Lang.IRunnable p2, global::Java.Lang.IRunnable p3)
		{
			if (id_notifyFirmwareUpdateFailure_ZLcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_Ljava_lang_Runnable_Ljava_lang_Runnable_ == IntPtr.Zero)
				id_notifyFirmwareUpdateFailure_ZLcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_Ljava_lang_Runnable_Ljava_lang_Runnable_ = JNIEnv.GetMethodID (class_ref, "notifyFirmwareUpdateFailure", "(ZLcom/dratanex/api/Ugi$FirmwareUpdateReturnValues;Ljava/lang/Runnable;Ljava/lang/Runnable;)V");
			// Four slots for four parameters; the count and order must match the Java signature,
			// since JNI reads the array by the method's declared parameters.
			JValue* __args = stackalloc JValue [4];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__args [2] = new JValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			__args [3] = new JValue (p3 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_notifyFirmwareUpdateFailure_ZLcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_Ljava_lang_Runnable_Ljava_lang_Runnable_, __args);
		}

		static Delegate cb_notifyFirmwareUpdateSuccess_ILjava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetNotifyFirmwareUpdateSuccess_ILjava_lang_Runnable_Handler ()
		{
			if (cb_notifyFirmwareUpdateSuccess_ILjava_lang_Runnable_ == null)
				cb_notifyFirmwareUpdateSuccess_ILjava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, IntPtr>) n_NotifyFirmwareUpdateSuccess_ILjava_lang_Runnable_);
			return cb_notifyFirmwareUpdateSuccess_ILjava_lang_Runnable_;
		}

		static void n_NotifyFirmwareUpdateSuccess_ILjava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p1, JniHandleOwnership.DoNotTransfer);
			// Passes the int unchanged, with no range check, together with the wrapped runnable.
			__this.NotifyFirmwareUpdateSuccess (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_notifyFirmwareUpdateSuccess_ILjava_lang_Runnable_;
		/// <summary>
		/// Int then Runnable; for example NotifyFirmwareUpdateSuccess(7, r) puts 7 in slot 0 and
		/// r's handle in slot 1.
		/// </summary>
		public unsafe void NotifyFirmwareUpdateSuccess (int p0, global::Java.Lang.IRunnable p1)
		{
			if (id_notifyFirmwareUpdateSuccess_ILjava_lang_Runnable_ == IntPtr.Zero)
				id_notifyFirmwareUpdateSuccess_ILjava_lang_Runnable_ = JNIEnv.GetMethodID (class_ref, "notifyFirmwareUpdateSuccess", "(ILjava/lang/Runnable;)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_notifyFirmwareUpdateSuccess_ILjava_lang_Runnable_, __args);
		}

		static Delegate cb_notifyPermissionRequestFailed_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetNotifyPermissionRequestFailed_Ljava_lang_Runnable_Handler ()
		{
			if (cb_notifyPermissionRequestFailed_Ljava_lang_Runnable_ == null)
				cb_notifyPermissionRequestFailed_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_NotifyPermissionRequestFailed_Ljava_lang_Runnable_);
			return cb_notifyPermissionRequestFailed_Ljava_lang_Runnable_;
		}

		static void n_NotifyPermissionRequestFailed_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.NotifyPermissionRequestFailed (p0);
		}
#pragma warning restore 0169

		IntPtr id_notifyPermissionRequestFailed_Ljava_lang_Runnable_;
		/// <summary>
		/// Single-Runnable call, resolved lazily on first use like the others.
		/// </summary>
		public unsafe void NotifyPermissionRequestFailed (global::Java.Lang.IRunnable p0)
		{
			if (id_notifyPermissionRequestFailed_Ljava_lang_Runnable_ == IntPtr.Zero)
				id_notifyPermissionRequestFailed_Ljava_lang_Runnable_ = JNIEnv.GetMethodID (class_ref, "notifyPermissionRequestFailed", "(Ljava/lang/Runnable;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_notifyPermissionRequestFailed_Ljava_lang_Runnable_, __args);
		}

		static Delegate cb_permissionNeeded_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetPermissionNeeded_Ljava_lang_Runnable_Handler ()
		{
			if (cb_permissionNeeded_Ljava_lang_Runnable_ == null)
				cb_permissionNeeded_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_PermissionNeeded_Ljava_lang_Runnable_);
			return cb_permissionNeeded_Ljava_lang_Runnable_;
		}

		static void n_PermissionNeeded_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.PermissionNeeded (p0);
		}
#pragma warning restore 0169

		IntPtr id_permissionNeeded_Ljava_lang_Runnable_;
		/// <summary>
		/// Same pattern: lookup on first use, then one argument slot holding the runnable's handle
		/// or zero.
		/// </summary>
		public unsafe void PermissionNeeded (global::Java.Lang.IRunnable p0)
		{
			if (id_permissionNeeded_Ljava_lang_Runnable_ == IntPtr.Zero)
				id_permissionNeeded_Ljava_lang_Runnable_ = JNIEnv.GetMethodID (class_ref, "permissionNeeded", "(Ljava/lang/Runnable;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_permissionNeeded_Ljava_lang_Runnable_, __args);
		}

		static Delegate cb_promptAudioJackLocation;
#pragma warning disable 0169
		static Delegate GetPromptAudioJackLocationHandler ()
		{
			if (cb_promptAudioJackLocation == null)
				cb_promptAudioJackLocation = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_PromptAudioJackLocation);
			return cb_promptAudioJackLocation;
		}

		static void n_PromptAudioJackLocation (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.PromptAudioJackLocation ();
		}
#pragma warning restore 0169

		IntPtr id_promptAudioJackLocation;
		/// <summary>
		/// No-argument call with its own cached method ID.
		/// </summary>
		public unsafe void PromptAudioJackLocation ()
		{
			if (id_promptAudioJackLocation == IntPtr.Zero)
				id_promptAudioJackLocation = JNIEnv.GetMethodID (class_ref, "promptAudioJackLocation", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_promptAudioJackLocation);
		}

		static Delegate cb_promptAudioReconfiguration;
#pragma warning disable 0169
		static Delegate GetPromptAudioReconfigurationHandler ()
		{
			if (cb_promptAudioReconfiguration == null)
				cb_promptAudioReconfiguration = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_PromptAudioReconfiguration);
			return cb_promptAudioReconfiguration;
		}

		static void n_PromptAudioReconfiguration (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.PromptAudioReconfiguration ();
		}
#pragma warning restore 0169

		IntPtr id_promptAudioReconfiguration;
		/// <summary>
		/// No-argument call; the resolved ID is kept for later calls on this instance.
		/// </summary>
		public unsafe void PromptAudioReconfiguration ()
		{
			if (id_promptAudioReconfiguration == IntPtr.Zero)
				id_promptAudioReconfiguration = JNIEnv.GetMethodID (class_ref, "promptAudioReconfiguration", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_promptAudioReconfiguration);
		}

		static Delegate cb_promptForFirmwareUpdate_Lcom_dratanex_api_UgiFirmwareUpdateInfo_Ljava_lang_Runnable_Ljava_lang_Runnable_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetPromptForFirmwareUpdate_Lcom_dratanex_api_UgiFirmwareUpdateInfo_Ljava_lang_Runnable_Ljava_lang_Runnable_Ljava_lang_Runnable_Handler ()
		{
			if (cb_promptForFirmwareUpdate_Lcom_dratanex_api_UgiFirmwareUpdateInfo_Ljava_lang_Runnable_Ljava_lang_Runnable_Ljava_lang_Runnable_ == null)
				cb_promptForFirmwareUpdate_Lcom_dratanex_api_UgiFirmwareUpdateInfo_Ljava_lang_Runnable_Ljava_lang_Runnable_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_PromptForFirmwareUpdate_Lcom_dratanex_api_UgiFirmwareUpdateInfo_Ljava_lang_Runnable_Ljava_lang_Runnable_Ljava_lang_Runnable_);
			return cb_promptForFirmwareUpdate_Lcom_dratanex_api_UgiFirmwareUpdateInfo_Ljava_lang_Runnable_Ljava_lang_Runnable_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// All four Java arguments are references, and each is wrapped separately without taking
		/// ownership.
		/// </summary>
		static void n_PromptForFirmwareUpdate_Lcom_dratanex_api_UgiFirmwareUpdateInfo_Ljava_lang_Runnable_Ljava_lang_Runnable_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
		{
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::TalviRio.UgiFirmwareUpdateInfo p0 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFirmwareUpdateInfo> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p2 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p2, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p3 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p3, JniHandleOwnership.DoNotTransfer);
			__this.PromptForFirmwareUpdate (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		IntPtr id_promptForFirmwareUpdate_Lcom_dratanex_api_UgiFirmwareUpdateInfo_Ljava_lang_Runnable_Ljava_lang_Runnable_Ljava_lang_Runnable_;
		/// <summary>
		/// Sends an update-info object and three runnables to the Java method in that order.
		/// </summary>
		public unsafe void PromptForFirmwareUpdate (global::TalviRio.UgiFirmwareUpdateInfo p0, global::Java.Lang.IRunnable p1, global::Java.Lang.IRunnable p2, global::Java.Lang.IRunnable p3)
		{
			if (id_promptForFirmwareUpdate_Lcom_dratanex_api_UgiFirmwareUpdateInfo_Ljava_lang_Runnable_Ljava_lang_Runnable_Ljava_lang_Runnable_ == IntPtr.Zero)
				id_promptForFirmwareUpdate_Lcom_dratanex_api_UgiFirmwareUpdateInfo_Ljava_lang_Runnable_Ljava_lang_Runnable_Ljava_lang_Runnable_ = JNIEnv.GetMethodID (class_ref, "promptForFirmwareUpdate", "(Lcom/dratanex/api/UgiFirmwareUpdateInfo;Ljava/lang/Runnable;Ljava/lang/Runnable;Ljava/lang/Runnable;)V");
			// The four slots follow
			// "(Lcom/dratanex/api/UgiFirmwareUpdateInfo;Ljava/lang/Runnable;Ljava/lang/Runnable;Ljava/lang/Runnable;)V".
			// The three Runnables are the same type, so mixing them up would not be caught.
			JValue* __args = stackalloc JValue [4];
			// p0 is typed as a concrete wrapper class, so its Handle is read directly; the three
			// IRunnable arguments need the cast to Java.Lang.Object to reach theirs.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : p0.Handle);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__args [2] = new JValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			__args [3] = new JValue (p3 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_promptForFirmwareUpdate_Lcom_dratanex_api_UgiFirmwareUpdateInfo_Ljava_lang_Runnable_Ljava_lang_Runnable_Ljava_lang_Runnable_, __args);
		}

		static Delegate cb_showUserMessageBeforeFirstConnect_Ljava_lang_String_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetShowUserMessageBeforeFirstConnect_Ljava_lang_String_Ljava_lang_Runnable_Handler ()
		{
			if (cb_showUserMessageBeforeFirstConnect_Ljava_lang_String_Ljava_lang_Runnable_ == null)
				cb_showUserMessageBeforeFirstConnect_Ljava_lang_String_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_ShowUserMessageBeforeFirstConnect_Ljava_lang_String_Ljava_lang_Runnable_);
			return cb_showUserMessageBeforeFirstConnect_Ljava_lang_String_Ljava_lang_Runnable_;
		}

		static void n_ShowUserMessageBeforeFirstConnect_Ljava_lang_String_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetString converts the Java string into a managed string and leaves the incoming
			// reference with the Java caller.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.ShowUserMessageBeforeFirstConnect (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_showUserMessageBeforeFirstConnect_Ljava_lang_String_Ljava_lang_Runnable_;
		/// <summary>
		/// A string cannot be passed by handle the way wrapper objects are, so this method creates
		/// and releases its own Java string around the call.
		/// </summary>
		public unsafe void ShowUserMessageBeforeFirstConnect (string p0, global::Java.Lang.IRunnable p1)
		{
			if (id_showUserMessageBeforeFirstConnect_Ljava_lang_String_Ljava_lang_Runnable_ == IntPtr.Zero)
				id_showUserMessageBeforeFirstConnect_Ljava_lang_String_Ljava_lang_Runnable_ = JNIEnv.GetMethodID (class_ref, "showUserMessageBeforeFirstConnect", "(Ljava/lang/String;Ljava/lang/Runnable;)V");
			// A managed string has no JNI handle, so a Java string is created for the call as a
			// local reference that this method owns.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Slot 0 holds the new string's reference and slot 1 the runnable's handle or zero, in
			// Java parameter order.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_showUserMessageBeforeFirstConnect_Ljava_lang_String_Ljava_lang_Runnable_, __args);
			// Deletes the string's local reference after the call, since this method created it
			// and no other code holds it.
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static Delegate cb_startBackgroundAction_Lcom_dratanex_api_UgiConfigurationDelegate_WaitingCauses_;
#pragma warning disable 0169
		static Delegate GetStartBackgroundAction_Lcom_dratanex_api_UgiConfigurationDelegate_WaitingCauses_Handler ()
		{
			if (cb_startBackgroundAction_Lcom_dratanex_api_UgiConfigurationDelegate_WaitingCauses_ == null)
				cb_startBackgroundAction_Lcom_dratanex_api_UgiConfigurationDelegate_WaitingCauses_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_StartBackgroundAction_Lcom_dratanex_api_UgiConfigurationDelegate_WaitingCauses_);
			return cb_startBackgroundAction_Lcom_dratanex_api_UgiConfigurationDelegate_WaitingCauses_;
		}

		static void n_StartBackgroundAction_Lcom_dratanex_api_UgiConfigurationDelegate_WaitingCauses_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// WaitingCauses is the nested Java type marked with '$' in the signature below; here
			// it arrives as the UgiConfigurationDelegateWaitingCauses wrapper.
			global::TalviRio.UgiConfigurationDelegateWaitingCauses p0 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiConfigurationDelegateWaitingCauses> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.StartBackgroundAction (p0);
		}
#pragma warning restore 0169

		IntPtr id_startBackgroundAction_Lcom_dratanex_api_UgiConfigurationDelegate_WaitingCauses_;
		/// <summary>
		/// Passes the waiting-cause object's handle, or a Java null, to the Java method.
		/// </summary>
		public unsafe void StartBackgroundAction (global::TalviRio.UgiConfigurationDelegateWaitingCauses p0)
		{
			if (id_startBackgroundAction_Lcom_dratanex_api_UgiConfigurationDelegate_WaitingCauses_ == IntPtr.Zero)
				id_startBackgroundAction_Lcom_dratanex_api_UgiConfigurationDelegate_WaitingCauses_ = JNIEnv.GetMethodID (class_ref, "startBackgroundAction", "(Lcom/dratanex/api/UgiConfigurationDelegate$WaitingCauses;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_startBackgroundAction_Lcom_dratanex_api_UgiConfigurationDelegate_WaitingCauses_, __args);
		}

		static Delegate cb_updateFirmwareUpdateProgress_IIZ;
#pragma warning disable 0169
		static Delegate GetUpdateFirmwareUpdateProgress_IIZHandler ()
		{
			if (cb_updateFirmwareUpdateProgress_IIZ == null)
				cb_updateFirmwareUpdateProgress_IIZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, int, bool>) n_UpdateFirmwareUpdateProgress_IIZ);
			return cb_updateFirmwareUpdateProgress_IIZ;
		}

		static void n_UpdateFirmwareUpdateProgress_IIZ (IntPtr jnienv, IntPtr native__this, int p0, int p1, bool p2)
		{
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.UpdateFirmwareUpdateProgress (p0, p1, p2);
		}
#pragma warning restore 0169

		IntPtr id_updateFirmwareUpdateProgress_IIZ;
		/// <summary>
		/// Signature "(IIZ)V": two ints then a bool. For example, (40, 100, false) fills slots 0, 1
		/// and 2 in that order; the ints are not compared or checked here.
		/// </summary>
		public unsafe void UpdateFirmwareUpdateProgress (int p0, int p1, bool p2)
		{
			if (id_updateFirmwareUpdateProgress_IIZ == IntPtr.Zero)
				id_updateFirmwareUpdateProgress_IIZ = JNIEnv.GetMethodID (class_ref, "updateFirmwareUpdateProgress", "(IIZ)V");
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_updateFirmwareUpdateProgress_IIZ, __args);
		}

		static Delegate cb_waitUntilReady_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetWaitUntilReady_Ljava_lang_Runnable_Handler ()
		{
			if (cb_waitUntilReady_Ljava_lang_Runnable_ == null)
				cb_waitUntilReady_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_WaitUntilReady_Ljava_lang_Runnable_);
			return cb_waitUntilReady_Ljava_lang_Runnable_;
		}

		static void n_WaitUntilReady_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.IUgiConfigurationDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.WaitUntilReady (p0);
		}
#pragma warning restore 0169

		IntPtr id_waitUntilReady_Ljava_lang_Runnable_;
		/// <summary>
		/// Last of the single-Runnable methods, with the same lookup-then-call pattern.
		/// </summary>
		public unsafe void WaitUntilReady (global::Java.Lang.IRunnable p0)
		{
			if (id_waitUntilReady_Ljava_lang_Runnable_ == IntPtr.Zero)
				id_waitUntilReady_Ljava_lang_Runnable_ = JNIEnv.GetMethodID (class_ref, "waitUntilReady", "(Ljava/lang/Runnable;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_waitUntilReady_Ljava_lang_Runnable_, __args);
		}

		/// <summary>
		/// Static table linking the Java interface name to this invoker type. java_class_ref,
		/// JniPeerMembers and ThresholdType all read from it, and since it is static readonly it is
		/// built once when the type is initialised.
		/// </summary>
		internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/UgiConfigurationDelegate", typeof (IUgiConfigurationDelegateInvoker));
	}
}
