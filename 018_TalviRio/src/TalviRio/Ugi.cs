/*
 * Exposes a Java session-control class to managed code, so C# can read its inventory, firmware
 * channel, barcode version, battery and connection properties and set two of them. Each property
 * works in two directions. Its managed getter or setter looks up the Java method in the shared
 * static _members table by a "name.signature" string, invokes it virtually on this peer, and
 * converts the result into a managed value. A static n_ callback lets Java reach a managed
 * override; it is built lazily by the Get...Handler method named in the property's Register
 * attribute, and it resolves the managed peer and calls the same property. All instances share
 * _members and the cached callback delegates.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace TalviRio
{
	/// <summary>
	/// <para>Interface for controlling the Grokker based on the status of a Grokker session.</para>
	/// </summary>
	/// <java-name>
	/// com/dratanex/api/Ugi
	/// </java-name>
	[global::Android.Runtime.Register ("com/dratanex/api/Ugi", DoNotGenerateAcw=true)]
	public partial class Ugi : global::Java.Lang.Object
	{
		/// <summary>
		/// <para>Constant for the &quot;development&quot; firmware channel.</para>
		/// </summary>
		[Register ("FIRMWARE_CHANNEL_DEVELOPMENT")]
		public const string FirmwareChannelDevelopment = "development";
		/// <summary>
		/// <para>Constant for the &quot;release&quot; firmware channel.</para>
		/// </summary>
		[Register ("FIRMWARE_CHANNEL_RELEASE")]
		public const string FirmwareChannelRelease = "release";
		/// <summary>
		/// These integer fields mirror the Java fields named in Register. Their values do not
		/// follow declaration order: CONNECTING is 0, GETTING_INFO is 1 and FIRST_ECHO is 2. They
		/// are plain ints and are unrelated to the ConnectionStates type returned by
		/// ConnectionState.
		/// </summary>
		[Register ("TestConnectionState_CONNECTING")]
		public const int TestConnectionStateCONNECTING = 0;
		[Register ("TestConnectionState_FIRST_ECHO")]
		public const int TestConnectionStateFIRSTECHO = 2;
		[Register ("TestConnectionState_GETTING_INFO")]
		public const int TestConnectionStateGETTINGINFO = 1;
		/// <summary>
		/// Per-type cache of the Java class reference and of method IDs keyed by "name.signature"
		/// strings. Each __id below must match the Java method name and JNI signature exactly, or
		/// the lookup fails when the property is first used.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/Ugi", typeof (Ugi));
		/// <summary>
		/// Raw JNI handle of the Java class, read from the same _members table, for callers that
		/// need the class reference itself rather than an instance.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base class this type's member table, so invocations through the base resolve
		/// against this Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// Together with ThresholdType, tells the Java.Lang.Object base which Java class and
		/// managed type this binding stands for, so it can compare them with the actual type of an
		/// instance.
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
		/// Wraps an existing Java object handle. The transfer argument decides whether the wrapper
		/// takes over the reference it is given, for example TransferLocalRef from the getters
		/// below.
		/// </summary>
		protected Ugi (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Caches the JNI callback delegate so it is created once and then reused for every later
		/// registration.
		/// </summary>
		static Delegate cb_getActiveInventory;
#pragma warning disable 0169
		/// <summary>
		/// Named by the third Register argument on ActiveInventory's getter, this is what the
		/// runtime calls to get the native entry point when a managed subclass overrides the
		/// property.
		/// </summary>
		static Delegate GetGetActiveInventoryHandler ()
		{
			if (cb_getActiveInventory == null)
				cb_getActiveInventory = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetActiveInventory);
			return cb_getActiveInventory;
		}

		/// <summary>
		/// Entry point Java calls. DoNotTransfer is used because the this reference belongs to the
		/// JNI call frame. ToLocalJniHandle returns a fresh local reference that the Java caller
		/// receives as the result.
		/// </summary>
		static IntPtr n_GetActiveInventory (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ActiveInventory);
		}
#pragma warning restore 0169

		/// <summary>
		/// The getter invokes virtually, so a Java subclass override runs. TransferLocalRef lets
		/// the returned wrapper take over and release the local reference, and a null Java result
		/// comes back as null.
		/// </summary>
		public virtual unsafe UgiInventory ActiveInventory {
			[Register ("getActiveInventory", "()Lcom/dratanex/api/UgiInventory;", "GetGetActiveInventoryHandler")]
			get {
				const string __id = "getActiveInventory.()Lcom/dratanex/api/UgiInventory;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::TalviRio.UgiInventory> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_getAudioJackLocationPreference;
#pragma warning disable 0169
		static Delegate GetGetAudioJackLocationPreferenceHandler ()
		{
			if (cb_getAudioJackLocationPreference == null)
				cb_getAudioJackLocationPreference = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAudioJackLocationPreference);
			return cb_getAudioJackLocationPreference;
		}

		/// <summary>
		/// Same pattern as n_GetActiveInventory, returning the managed AudioJackLocation wrapper as
		/// a new local JNI reference.
		/// </summary>
		static IntPtr n_GetAudioJackLocationPreference (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.AudioJackLocationPreference);
		}
#pragma warning restore 0169

		/// <summary>
		/// The result is an object wrapper for the nested Java type Ugi$AudioJackLocation, obtained
		/// through GetObject, not a C# enum value.
		/// </summary>
		public virtual unsafe global::TalviRio.Ugi.AudioJackLocation AudioJackLocationPreference {
			[Register ("getAudioJackLocationPreference", "()Lcom/dratanex/api/Ugi$AudioJackLocation;", "GetGetAudioJackLocationPreferenceHandler")]
			get {
				const string __id = "getAudioJackLocationPreference.()Lcom/dratanex/api/Ugi$AudioJackLocation;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.AudioJackLocation> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_getAutomaticFirmwareUpdateChannel;
#pragma warning disable 0169
		static Delegate GetGetAutomaticFirmwareUpdateChannelHandler ()
		{
			if (cb_getAutomaticFirmwareUpdateChannel == null)
				cb_getAutomaticFirmwareUpdateChannel = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAutomaticFirmwareUpdateChannel);
			return cb_getAutomaticFirmwareUpdateChannel;
		}

		/// <summary>
		/// Converts the managed string into a new Java string with NewString; that local reference
		/// is what Java receives.
		/// </summary>
		static IntPtr n_GetAutomaticFirmwareUpdateChannel (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.AutomaticFirmwareUpdateChannel);
		}
#pragma warning restore 0169

		static Delegate cb_setAutomaticFirmwareUpdateChannel_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetAutomaticFirmwareUpdateChannel_Ljava_lang_String_Handler ()
		{
			if (cb_setAutomaticFirmwareUpdateChannel_Ljava_lang_String_ == null)
				cb_setAutomaticFirmwareUpdateChannel_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetAutomaticFirmwareUpdateChannel_Ljava_lang_String_);
			return cb_setAutomaticFirmwareUpdateChannel_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed setter path. The incoming string argument is read with DoNotTransfer
		/// because the caller owns that reference; the managed setter then receives an ordinary C#
		/// string.
		/// </summary>
		static void n_SetAutomaticFirmwareUpdateChannel_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AutomaticFirmwareUpdateChannel = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// The getter turns the returned Java string into a managed string and frees the local
		/// reference through TransferLocalRef. FirmwareChannelDevelopment and
		/// FirmwareChannelRelease are the channel names declared in this class, but nothing here
		/// restricts the setter to them.
		/// </summary>
		public virtual unsafe string AutomaticFirmwareUpdateChannel {
			[Register ("getAutomaticFirmwareUpdateChannel", "()Ljava/lang/String;", "GetGetAutomaticFirmwareUpdateChannelHandler")]
			get {
				const string __id = "getAutomaticFirmwareUpdateChannel.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[Register ("setAutomaticFirmwareUpdateChannel", "(Ljava/lang/String;)V", "GetSetAutomaticFirmwareUpdateChannel_Ljava_lang_String_Handler")]
			set {
				const string __id = "setAutomaticFirmwareUpdateChannel.(Ljava/lang/String;)V";
				// The Java copy of the value is created before the try block so that finally can
				// always delete it, even if the Java call throws. Repeated sets therefore do not
				// pile up local references.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					// One stack slot is allocated, because the signature (Ljava/lang/String;)V
					// takes exactly one argument.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		static Delegate cb_getBarcodeVersionBuild;
#pragma warning disable 0169
		static Delegate GetGetBarcodeVersionBuildHandler ()
		{
			if (cb_getBarcodeVersionBuild == null)
				cb_getBarcodeVersionBuild = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetBarcodeVersionBuild);
			return cb_getBarcodeVersionBuild;
		}

		static int n_GetBarcodeVersionBuild (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BarcodeVersionBuild;
		}
#pragma warning restore 0169

		/// <summary>
		/// Integer getters return the JNI int directly, so no reference has to be converted or
		/// released.
		/// </summary>
		public virtual unsafe int BarcodeVersionBuild {
			[Register ("getBarcodeVersionBuild", "()I", "GetGetBarcodeVersionBuildHandler")]
			get {
				const string __id = "getBarcodeVersionBuild.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate cb_getBarcodeVersionMajor;
#pragma warning disable 0169
		static Delegate GetGetBarcodeVersionMajorHandler ()
		{
			if (cb_getBarcodeVersionMajor == null)
				cb_getBarcodeVersionMajor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetBarcodeVersionMajor);
			return cb_getBarcodeVersionMajor;
		}

		static int n_GetBarcodeVersionMajor (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BarcodeVersionMajor;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read the same way as BarcodeVersionBuild, through its own Java getter. The three version
		/// parts are fetched by separate calls and are not combined here.
		/// </summary>
		public virtual unsafe int BarcodeVersionMajor {
			[Register ("getBarcodeVersionMajor", "()I", "GetGetBarcodeVersionMajorHandler")]
			get {
				const string __id = "getBarcodeVersionMajor.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate cb_getBarcodeVersionMinor;
#pragma warning disable 0169
		static Delegate GetGetBarcodeVersionMinorHandler ()
		{
			if (cb_getBarcodeVersionMinor == null)
				cb_getBarcodeVersionMinor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetBarcodeVersionMinor);
			return cb_getBarcodeVersionMinor;
		}

		static int n_GetBarcodeVersionMinor (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BarcodeVersionMinor;
		}
#pragma warning restore 0169

		/// <summary>
		/// Minor part of the barcode version, read by an independent JNI call. Reading all three
		/// parts therefore takes three round trips.
		/// </summary>
		public virtual unsafe int BarcodeVersionMinor {
			[Register ("getBarcodeVersionMinor", "()I", "GetGetBarcodeVersionMinorHandler")]
			get {
				const string __id = "getBarcodeVersionMinor.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate cb_getBatteryCapacity;
#pragma warning disable 0169
		static Delegate GetGetBatteryCapacityHandler ()
		{
			if (cb_getBatteryCapacity == null)
				cb_getBatteryCapacity = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetBatteryCapacity);
			return cb_getBatteryCapacity;
		}

		static int n_GetBatteryCapacity (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BatteryCapacity;
		}
#pragma warning restore 0169

		/// <summary>
		/// BatteryCapacity and BatteryCapacity_mAh call two distinct Java getters. No conversion
		/// between the two values happens on the managed side.
		/// </summary>
		public virtual unsafe int BatteryCapacity {
			[Register ("getBatteryCapacity", "()I", "GetGetBatteryCapacityHandler")]
			get {
				const string __id = "getBatteryCapacity.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate cb_getBatteryCapacity_mAh;
#pragma warning disable 0169
		static Delegate GetGetBatteryCapacity_mAhHandler ()
		{
			if (cb_getBatteryCapacity_mAh == null)
				cb_getBatteryCapacity_mAh = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetBatteryCapacity_mAh);
			return cb_getBatteryCapacity_mAh;
		}

		static int n_GetBatteryCapacity_mAh (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BatteryCapacity_mAh;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same int-returning pattern as BatteryCapacity, bound to getBatteryCapacity_mAh.
		/// </summary>
		public virtual unsafe int BatteryCapacity_mAh {
			[Register ("getBatteryCapacity_mAh", "()I", "GetGetBatteryCapacity_mAhHandler")]
			get {
				const string __id = "getBatteryCapacity_mAh.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate cb_getConfigurationDelegate;
#pragma warning disable 0169
		static Delegate GetGetConfigurationDelegateHandler ()
		{
			if (cb_getConfigurationDelegate == null)
				cb_getConfigurationDelegate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetConfigurationDelegate);
			return cb_getConfigurationDelegate;
		}

		static IntPtr n_GetConfigurationDelegate (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ConfigurationDelegate);
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only from managed code, since no setter is bound. GetObject produces an
		/// IUgiConfigurationDelegate wrapper around the returned Java object, or null if Java
		/// returns none.
		/// </summary>
		public virtual unsafe IUgiConfigurationDelegate ConfigurationDelegate {
			[Register ("getConfigurationDelegate", "()Lcom/dratanex/api/UgiConfigurationDelegate;", "GetGetConfigurationDelegateHandler")]
			get {
				const string __id = "getConfigurationDelegate.()Lcom/dratanex/api/UgiConfigurationDelegate;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::TalviRio.IUgiConfigurationDelegate> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_getConnectionState;
#pragma warning disable 0169
		static Delegate GetGetConnectionStateHandler ()
		{
			if (cb_getConnectionState == null)
				cb_getConnectionState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetConnectionState);
			return cb_getConnectionState;
		}

		static IntPtr n_GetConnectionState (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ConnectionState);
		}
#pragma warning restore 0169

		/// <summary>
		/// Returns a wrapper for the nested Java type Ugi$ConnectionStates. Compare results against
		/// that type's values, not against the TestConnectionState int constants above.
		/// </summary>
		public virtual unsafe global::TalviRio.Ugi.ConnectionStates ConnectionState {
			[Register ("getConnectionState", "()Lcom/dratanex/api/Ugi$ConnectionStates;", "GetGetConnectionStateHandler")]
			get {
				const string __id = "getConnectionState.()Lcom/dratanex/api/Ugi$ConnectionStates;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.ConnectionStates> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_getCurrentActivity;
#pragma warning disable 0169
		static Delegate GetGetCurrentActivityHandler ()
		{
			if (cb_getCurrentActivity == null)
				cb_getCurrentActivity = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCurrentActivity);
			return cb_getCurrentActivity;
		}

		static IntPtr n_GetCurrentActivity (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CurrentActivity);
		}
#pragma warning restore 0169

		/// <summary>
		/// Returns the Android Activity wrapper for whatever Java reports. If that Java object
		/// already has a managed peer, GetObject returns the existing instance.
		/// </summary>
		public virtual unsafe global::Android.App.Activity CurrentActivity {
			[Register ("getCurrentActivity", "()Landroid/app/Activity;", "GetGetCurrentActivityHandler")]
			get {
				const string __id = "getCurrentActivity.()Landroid/app/Activity;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Android.App.Activity> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_getDelayBeforeClosingConnectionOnInactivityMsec;
#pragma warning disable 0169
		static Delegate GetGetDelayBeforeClosingConnectionOnInactivityMsecHandler ()
		{
			if (cb_getDelayBeforeClosingConnectionOnInactivityMsec == null)
				cb_getDelayBeforeClosingConnectionOnInactivityMsec = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetDelayBeforeClosingConnectionOnInactivityMsec);
			return cb_getDelayBeforeClosingConnectionOnInactivityMsec;
		}

		/// <summary>
		/// Getter callback for the delay property. The int passes straight back to Java without any
		/// handle conversion.
		/// </summary>
		static int n_GetDelayBeforeClosingConnectionOnInactivityMsec (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DelayBeforeClosingConnectionOnInactivityMsec;
		}
#pragma warning restore 0169

		static Delegate cb_setDelayBeforeClosingConnectionOnInactivityMsec_I;
#pragma warning disable 0169
		static Delegate GetSetDelayBeforeClosingConnectionOnInactivityMsec_IHandler ()
		{
			if (cb_setDelayBeforeClosingConnectionOnInactivityMsec_I == null)
				cb_setDelayBeforeClosingConnectionOnInactivityMsec_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetDelayBeforeClosingConnectionOnInactivityMsec_I);
			return cb_setDelayBeforeClosingConnectionOnInactivityMsec_I;
		}

		/// <summary>
		/// Setter callback for the delay property. The Java int arrives as an ordinary parameter
		/// and is assigned to the managed property unchanged.
		/// </summary>
		static void n_SetDelayBeforeClosingConnectionOnInactivityMsec_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DelayBeforeClosingConnectionOnInactivityMsec = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Both directions pass a plain int, so no Java reference is created and the setter's
		/// finally has nothing to release. The value is not range-checked on this side; Java
		/// receives it exactly as given.
		/// </summary>
		public virtual unsafe int DelayBeforeClosingConnectionOnInactivityMsec {
			[Register ("getDelayBeforeClosingConnectionOnInactivityMsec", "()I", "GetGetDelayBeforeClosingConnectionOnInactivityMsecHandler")]
			get {
				const string __id = "getDelayBeforeClosingConnectionOnInactivityMsec.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[Register ("setDelayBeforeClosingConnectionOnInactivityMsec", "(I)V", "GetSetDelayBeforeClosingConnectionOnInactivityMsec_IHandler")]
			set {
				const string __id = "setDelayBeforeClosingConnectionOnInactivityMsec.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The int is wrapped directly into the single argument slot that matches the
					// (I)V signature.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}
	}
}
