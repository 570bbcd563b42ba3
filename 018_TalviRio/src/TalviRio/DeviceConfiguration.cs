/*
 * Exposes four properties of a Java object to managed code: an audio-focus flag, an audio
 * connection parameters object, a jack-on-top flag and a user message string. Managed reads and
 * writes reach the Java getters and setters through JNI, using method ids that the shared static
 * `_members` looks up by name and signature. In the other direction, each property has static `n_`
 * callbacks and lazily cached delegates, named in its `Register` attributes, so a Java-side call
 * on a managed subclass is routed back into the virtual managed property. The class keeps no
 * instance fields of its own, so every value lives on the Java object.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace TalviRio {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='DeviceConfiguration']"
	[global::Android.Runtime.Register ("com/dratanex/api/DeviceConfiguration", DoNotGenerateAcw=true)]
	public class DeviceConfiguration : global::Java.Lang.Object {

		/// <summary>
		/// Hides the base `class_ref` and returns the JNI class handle that `_members` resolved for
		/// this Java class name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// `ThresholdClass` and `ThresholdType` tell the `Java.Lang.Object` machinery which Java
		/// class and managed type this wrapper stands for, so it can tell this type apart from a
		/// managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// One shared lookup table for the class; every `__id` string below is resolved through it,
		/// and a name or signature that does not match the Java class fails only when that member
		/// is first called.
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members = new Android.Runtime.XAPeerMembers ("com/dratanex/api/DeviceConfiguration", typeof (DeviceConfiguration));

		/// <summary>
		/// Wraps an existing Java reference; `transfer` says whether the new wrapper takes over the
		/// handle and must release it.
		/// </summary>
		protected DeviceConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Cached callback delegate, built on the first request to its handler and reused
		/// afterward.
		/// </summary>
		static Delegate cb_isAlwaysHaveAudioFocus;
#pragma warning disable 0169
		/// <summary>
		/// The runtime calls this handler, named in the getter's `Register` attribute, when it
		/// binds the Java method to a managed override.
		/// </summary>
		static Delegate GetIsAlwaysHaveAudioFocusHandler ()
		{
			if (cb_isAlwaysHaveAudioFocus == null)
				cb_isAlwaysHaveAudioFocus = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsAlwaysHaveAudioFocus);
			return cb_isAlwaysHaveAudioFocus;
		}

		/// <summary>
		/// Entry point for calls from Java: it finds the managed wrapper for `native__this` without
		/// taking ownership, since the Java caller still holds that reference, then reads the
		/// virtual property so that any override runs.
		/// </summary>
		static bool n_IsAlwaysHaveAudioFocus (IntPtr jnienv, IntPtr native__this)
		{
			TalviRio.DeviceConfiguration __this = global::Java.Lang.Object.GetObject<TalviRio.DeviceConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.AlwaysHaveAudioFocus;
		}
#pragma warning restore 0169

		static Delegate cb_setAlwaysHaveAudioFocus_Z;
#pragma warning disable 0169
		static Delegate GetSetAlwaysHaveAudioFocus_ZHandler ()
		{
			if (cb_setAlwaysHaveAudioFocus_Z == null)
				cb_setAlwaysHaveAudioFocus_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetAlwaysHaveAudioFocus_Z);
			return cb_setAlwaysHaveAudioFocus_Z;
		}

		/// <summary>
		/// Java's `boolean` argument arrives as `p0` and is passed to the virtual setter, so a
		/// managed override sees the write.
		/// </summary>
		static void n_SetAlwaysHaveAudioFocus_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			TalviRio.DeviceConfiguration __this = global::Java.Lang.Object.GetObject<TalviRio.DeviceConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.AlwaysHaveAudioFocus = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// The getter passes no arguments (`null`) and reads a JNI boolean result from the `()Z`
		/// method.
		/// </summary>
		public virtual unsafe bool AlwaysHaveAudioFocus {
			[Register ("isAlwaysHaveAudioFocus", "()Z", "GetIsAlwaysHaveAudioFocusHandler")]
			get {
				const string __id = "isAlwaysHaveAudioFocus.()Z";
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
			[Register ("setAlwaysHaveAudioFocus", "(Z)V", "GetSetAlwaysHaveAudioFocus_ZHandler")]
			set {
				const string __id = "setAlwaysHaveAudioFocus.(Z)V";
				// Builds a one-slot argument array on the stack for the single boolean that the
				// `(Z)V` setter expects.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getAudioConnectionParams;
#pragma warning disable 0169
		static Delegate GetGetAudioConnectionParamsHandler ()
		{
			if (cb_getAudioConnectionParams == null)
				cb_getAudioConnectionParams = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAudioConnectionParams);
			return cb_getAudioConnectionParams;
		}

		static IntPtr n_GetAudioConnectionParams (IntPtr jnienv, IntPtr native__this)
		{
			TalviRio.DeviceConfiguration __this = global::Java.Lang.Object.GetObject<TalviRio.DeviceConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Turns the managed result into a fresh local JNI reference, which becomes the Java
			// caller's return value.
			return JNIEnv.ToLocalJniHandle (__this.AudioConnectionParams);
		}
#pragma warning restore 0169

		static Delegate cb_setAudioConnectionParams_Lcom_dratanex_api_AudioConnectionParams_;
#pragma warning disable 0169
		static Delegate GetSetAudioConnectionParams_Lcom_dratanex_api_AudioConnectionParams_Handler ()
		{
			if (cb_setAudioConnectionParams_Lcom_dratanex_api_AudioConnectionParams_ == null)
				cb_setAudioConnectionParams_Lcom_dratanex_api_AudioConnectionParams_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetAudioConnectionParams_Lcom_dratanex_api_AudioConnectionParams_);
			return cb_setAudioConnectionParams_Lcom_dratanex_api_AudioConnectionParams_;
		}

		static void n_SetAudioConnectionParams_Lcom_dratanex_api_AudioConnectionParams_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			TalviRio.DeviceConfiguration __this = global::Java.Lang.Object.GetObject<TalviRio.DeviceConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Looks up or creates a managed wrapper for the incoming object without taking
			// ownership of the caller's reference.
			TalviRio.AudioConnectionParams p0 = global::Java.Lang.Object.GetObject<TalviRio.AudioConnectionParams> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AudioConnectionParams = p0;
		}
#pragma warning restore 0169

		public virtual unsafe TalviRio.AudioConnectionParams AudioConnectionParams {
			[Register ("getAudioConnectionParams", "()Lcom/dratanex/api/AudioConnectionParams;", "GetGetAudioConnectionParamsHandler")]
			get {
				const string __id = "getAudioConnectionParams.()Lcom/dratanex/api/AudioConnectionParams;";
				// `TransferLocalRef` hands the local reference returned by the Java call to the
				// wrapper, so it is released there and not leaked.
				return global::Java.Lang.Object.GetObject<TalviRio.AudioConnectionParams> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setAudioConnectionParams", "(Lcom/dratanex/api/AudioConnectionParams;)V", "GetSetAudioConnectionParams_Lcom_dratanex_api_AudioConnectionParams_Handler")]
			set {
				const string __id = "setAudioConnectionParams.(Lcom/dratanex/api/AudioConnectionParams;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null managed value is sent as `IntPtr.Zero`, which Java receives as null.
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				// Keeps `value` reachable until the Java call returns, so its handle cannot be
				// released while Java is still using it.
				GC.KeepAlive (value);
			}
		}

		static Delegate cb_isJackOnTop;
#pragma warning disable 0169
		static Delegate GetIsJackOnTopHandler ()
		{
			if (cb_isJackOnTop == null)
				cb_isJackOnTop = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsJackOnTop);
			return cb_isJackOnTop;
		}

		static bool n_IsJackOnTop (IntPtr jnienv, IntPtr native__this)
		{
			TalviRio.DeviceConfiguration __this = global::Java.Lang.Object.GetObject<TalviRio.DeviceConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.JackOnTop;
		}
#pragma warning restore 0169

		static Delegate cb_setJackOnTop_Z;
#pragma warning disable 0169
		static Delegate GetSetJackOnTop_ZHandler ()
		{
			if (cb_setJackOnTop_Z == null)
				cb_setJackOnTop_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetJackOnTop_Z);
			return cb_setJackOnTop_Z;
		}

		static void n_SetJackOnTop_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			TalviRio.DeviceConfiguration __this = global::Java.Lang.Object.GetObject<TalviRio.DeviceConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.JackOnTop = p0;
		}
#pragma warning restore 0169

		public virtual unsafe bool JackOnTop {
			[Register ("isJackOnTop", "()Z", "GetIsJackOnTopHandler")]
			get {
				const string __id = "isJackOnTop.()Z";
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
			[Register ("setJackOnTop", "(Z)V", "GetSetJackOnTop_ZHandler")]
			set {
				const string __id = "setJackOnTop.(Z)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		static Delegate cb_getUserMessage;
#pragma warning disable 0169
		static Delegate GetGetUserMessageHandler ()
		{
			if (cb_getUserMessage == null)
				cb_getUserMessage = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetUserMessage);
			return cb_getUserMessage;
		}

		static IntPtr n_GetUserMessage (IntPtr jnienv, IntPtr native__this)
		{
			TalviRio.DeviceConfiguration __this = global::Java.Lang.Object.GetObject<TalviRio.DeviceConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Creates a new Java string from the managed string and returns it as a local
			// reference to the Java caller.
			return JNIEnv.NewString (__this.UserMessage);
		}
#pragma warning restore 0169

		static Delegate cb_setUserMessage_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetUserMessage_Ljava_lang_String_Handler ()
		{
			if (cb_setUserMessage_Ljava_lang_String_ == null)
				cb_setUserMessage_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetUserMessage_Ljava_lang_String_);
			return cb_setUserMessage_Ljava_lang_String_;
		}

		static void n_SetUserMessage_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			TalviRio.DeviceConfiguration __this = global::Java.Lang.Object.GetObject<TalviRio.DeviceConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string and leaves the caller's reference
			// untouched.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.UserMessage = p0;
		}
#pragma warning restore 0169

		public virtual unsafe string UserMessage {
			[Register ("getUserMessage", "()Ljava/lang/String;", "GetGetUserMessageHandler")]
			get {
				const string __id = "getUserMessage.()Ljava/lang/String;";
				// The managed string is copied out of the returned Java string, whose local
				// reference is then released because of `TransferLocalRef`.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setUserMessage", "(Ljava/lang/String;)V", "GetSetUserMessage_Ljava_lang_String_Handler")]
			set {
				const string __id = "setUserMessage.(Ljava/lang/String;)V";
				// The Java string built here is a local reference owned by this setter, and the
				// `finally` block deletes it even if the Java call throws.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
	}
}
