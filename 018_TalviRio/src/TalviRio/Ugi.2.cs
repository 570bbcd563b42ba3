/*
 * Exposes the state and settings of a Java device object to C# as properties, each of which
 * forwards to a Java getter or setter over JNI and hands back a bool, int, double or callback
 * object. Calls from C# go out through _members, keyed by a Java method name plus its JNI type
 * signature. The Register attributes, static delegate caches, connector methods and n_ callbacks
 * form the return path that lets Java code reach a managed override of the same property. Each
 * connector builds its delegate on first request and reuses it afterward. Each callback turns the
 * raw Java handle back into its managed Ugi wrapper before reading or assigning the matching
 * property. IsPD67, IsTablet and LoggingCallback make static Java calls that need no instance.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace TalviRio
{
	public partial class Ugi : global::Java.Lang.Object {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='getHasBattery' and count(parameter)=0]"
		public virtual unsafe bool HasBattery {
			// Ties this getter to the Java method getHasBattery with signature ()Z, which takes no
			// arguments and returns a Java boolean. The third string is the name of the connector
			// method the Android runtime looks up when a managed subclass overrides this property.
			[Register ("getHasBattery", "()Z", "GetGetHasBatteryHandler")]
			get {
				// The id joins the Java method name and its JNI signature with a dot, and _members
				// resolves the Java method from it. A mistyped name or signature compiles fine and
				// fails only when the getter is first called.
				const string __id = "getHasBattery.()Z";
				
				// Null is passed for the argument pointer because ()Z has no parameters. The call
				// runs on the Java object bound to this wrapper, and the Java boolean comes back
				// as a C# bool.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Holds the delegate the runtime registers for Java-to-managed calls of getHasBattery. It
		/// stays null until the connector first runs, and the static field keeps the delegate
		/// reachable afterward.
		/// </summary>
		static Delegate cb_getHasBattery;
#pragma warning disable 0169
		static Delegate GetGetHasBatteryHandler ()
		{
			// A null field means the delegate has not been built yet. Later requests return the
			// cached instance instead of wrapping n_GetHasBattery again. The Func shape is the JNI
			// environment pointer, the Java this reference and the bool result.
			if (cb_getHasBattery == null)
				cb_getHasBattery = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetHasBattery);
			return cb_getHasBattery;
		}

		/// <summary>
		/// Java reaches this callback through the registered delegate. jnienv is the JNI
		/// environment of the calling thread, and native__this is the reference to the Java object
		/// being asked.
		/// </summary>
		static bool n_GetHasBattery (IntPtr jnienv, IntPtr native__this)
		{
			// GetObject maps the raw handle to its managed Ugi wrapper. DoNotTransfer leaves the
			// reference owned by the JNI caller, so nothing here releases it.
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reading the property dispatches to any managed override. For a plain Ugi, the getter
			// calls back into Java's getHasBattery.
			return __this.HasBattery;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='getDeviceInitializedSuccessfully' and count(parameter)=0]"
		public virtual unsafe bool DeviceInitializedSuccessfully {
			// Uses the same ()Z pattern as HasBattery. Nothing is stored on the C# side, so each
			// read asks Java again.
			[Register ("getDeviceInitializedSuccessfully", "()Z", "GetGetDeviceInitializedSuccessfullyHandler")]
			get {
				const string __id = "getDeviceInitializedSuccessfully.()Z";
				
				// Returns what the Java getter reports at the moment of the call. Code waiting for
				// initialization has to re-read the property rather than keep an earlier result.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Caches the Java-to-managed delegate for getDeviceInitializedSuccessfully, following the
		/// HasBattery pattern.
		/// </summary>
		static Delegate cb_getDeviceInitializedSuccessfully;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate around n_GetDeviceInitializedSuccessfully on first request and then
		/// returns the cached one.
		/// </summary>
		static Delegate GetGetDeviceInitializedSuccessfullyHandler ()
		{
			if (cb_getDeviceInitializedSuccessfully == null)
				cb_getDeviceInitializedSuccessfully = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetDeviceInitializedSuccessfully);
			return cb_getDeviceInitializedSuccessfully;
		}

		/// <summary>
		/// Rebuilds the managed wrapper from the Java handle and returns its
		/// DeviceInitializedSuccessfully value to the Java caller.
		/// </summary>
		static bool n_GetDeviceInitializedSuccessfully (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DeviceInitializedSuccessfully;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='getHasBarcodeReader' and count(parameter)=0]"
		public virtual unsafe bool HasBarcodeReader {
			// Maps to getHasBarcodeReader with signature ()Z, and its connector is
			// GetGetHasBarcodeReaderHandler further down.
			[Register ("getHasBarcodeReader", "()Z", "GetGetHasBarcodeReaderHandler")]
			get {
				const string __id = "getHasBarcodeReader.()Z";
				
				// Each read is a fresh JNI call to the Java object, so the result reflects what
				// Java reports when the property is read.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Stays null until Java first needs the managed override path for getHasBarcodeReader.
		/// </summary>
		static Delegate cb_getHasBarcodeReader;
#pragma warning disable 0169
		static Delegate GetGetHasBarcodeReaderHandler ()
		{
			if (cb_getHasBarcodeReader == null)
				cb_getHasBarcodeReader = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetHasBarcodeReader);
			return cb_getHasBarcodeReader;
		}

		static bool n_GetHasBarcodeReader (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer means the callback borrows the handle for the duration of the call and
			// does not release it.
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HasBarcodeReader;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='getHasHfReader' and count(parameter)=0]"
		public virtual unsafe bool HasHfReader {
			// Maps to getHasHfReader with signature ()Z. The Hf version properties further down
			// read the version numbers of the same component this flag reports on.
			[Register ("getHasHfReader", "()Z", "GetGetHasHfReaderHandler")]
			get {
				const string __id = "getHasHfReader.()Z";
				
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Cache for the Java-to-managed delegate for getHasHfReader.
		/// </summary>
		static Delegate cb_getHasHfReader;
#pragma warning disable 0169
		static Delegate GetGetHasHfReaderHandler ()
		{
			if (cb_getHasHfReader == null)
				cb_getHasHfReader = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetHasHfReader);
			return cb_getHasHfReader;
		}

		static bool n_GetHasHfReader (IntPtr jnienv, IntPtr native__this)
		{
			// Finds or creates the managed wrapper for the Java object before reading HasHfReader
			// on it.
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HasHfReader;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='getDoAutoRotationCheck' and count(parameter)=0]"
		public virtual unsafe bool DoAutoRotationCheck {
			// Read side of a read/write property. The getter and setter are registered as two
			// separate Java methods, each with its own connector, cache field and callback.
			[Register ("getDoAutoRotationCheck", "()Z", "GetGetDoAutoRotationCheckHandler")]
			get {
				const string __id = "getDoAutoRotationCheck.()Z";
				
				// Reads the current Java value with no arguments; the setter below writes it
				// through a separate call.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
			// The setter maps to setDoAutoRotationCheck with signature (Z)V, meaning one boolean
			// parameter and a void return.
			[Register ("setDoAutoRotationCheck", "(Z)V", "GetSetDoAutoRotationCheck_ZHandler")]
			set {
				const string __id = "setDoAutoRotationCheck.(Z)V";
				
				// Reserves one JNI argument slot on the stack for the length of the call, which is
				// why the property is declared unsafe. The slot count has to match the single
				// parameter in (Z)V.
				var __args = stackalloc JniArgumentValue [1];
				// Packs the bool as a Java boolean, matching the Z in the signature.
				__args [0] = new JniArgumentValue (value);
				// This is a void call, so nothing comes back. The new value can only be observed
				// by reading the getter again.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Delegate cache for the read side. The write side has its own field,
		/// cb_setDoAutoRotationCheck_Z.
		/// </summary>
		static Delegate cb_getDoAutoRotationCheck;
#pragma warning disable 0169
		static Delegate GetGetDoAutoRotationCheckHandler ()
		{
			if (cb_getDoAutoRotationCheck == null)
				cb_getDoAutoRotationCheck = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetDoAutoRotationCheck);
			return cb_getDoAutoRotationCheck;
		}

		/// <summary>
		/// Called by Java when it reads the value through the managed override path. It returns the
		/// managed DoAutoRotationCheck.
		/// </summary>
		static bool n_GetDoAutoRotationCheck (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DoAutoRotationCheck;
		}
#pragma warning restore 0169

		/// <summary>
		/// The setter's delegate cache. The _Z suffix mirrors the boolean parameter in the Java
		/// signature.
		/// </summary>
		static Delegate cb_setDoAutoRotationCheck_Z;
#pragma warning disable 0169
		static Delegate GetSetDoAutoRotationCheck_ZHandler ()
		{
			// Uses an Action because the Java setter returns void. The parameters are the
			// environment pointer, the Java this reference and the new bool value.
			if (cb_setDoAutoRotationCheck_Z == null)
				cb_setDoAutoRotationCheck_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetDoAutoRotationCheck_Z);
			return cb_setDoAutoRotationCheck_Z;
		}

		/// <summary>
		/// p0 is the boolean Java passed to setDoAutoRotationCheck.
		/// </summary>
		static void n_SetDoAutoRotationCheck_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The assignment runs the managed setter, so an override sees the new value. For a
			// plain Ugi it forwards to Java's setDoAutoRotationCheck.
			__this.DoAutoRotationCheck = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='getDoAutomaticConfiguration' and count(parameter)=0]"
		public virtual unsafe bool DoAutomaticConfiguration {
			// Read/write property with the same get/set layout as DoAutoRotationCheck, mapped to
			// getDoAutomaticConfiguration and setDoAutomaticConfiguration.
			[Register ("getDoAutomaticConfiguration", "()Z", "GetGetDoAutomaticConfigurationHandler")]
			get {
				const string __id = "getDoAutomaticConfiguration.()Z";
				
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
			[Register ("setDoAutomaticConfiguration", "(Z)V", "GetSetDoAutomaticConfiguration_ZHandler")]
			set {
				const string __id = "setDoAutomaticConfiguration.(Z)V";
				
				// One stack slot matches the single boolean parameter of (Z)V.
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				// Passes the packed bool to Java's setter on the object bound to this wrapper.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Read-side delegate cache for getDoAutomaticConfiguration.
		/// </summary>
		static Delegate cb_getDoAutomaticConfiguration;
#pragma warning disable 0169
		static Delegate GetGetDoAutomaticConfigurationHandler ()
		{
			if (cb_getDoAutomaticConfiguration == null)
				cb_getDoAutomaticConfiguration = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetDoAutomaticConfiguration);
			return cb_getDoAutomaticConfiguration;
		}

		static bool n_GetDoAutomaticConfiguration (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DoAutomaticConfiguration;
		}
#pragma warning restore 0169

		/// <summary>
		/// Write-side delegate cache, built separately from the read side so each Java method gets
		/// its own registered delegate.
		/// </summary>
		static Delegate cb_setDoAutomaticConfiguration_Z;
#pragma warning disable 0169
		static Delegate GetSetDoAutomaticConfiguration_ZHandler ()
		{
			if (cb_setDoAutomaticConfiguration_Z == null)
				cb_setDoAutomaticConfiguration_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetDoAutomaticConfiguration_Z);
			return cb_setDoAutomaticConfiguration_Z;
		}

		/// <summary>
		/// Java supplies the new value as p0, and the callback applies it through the managed
		/// property.
		/// </summary>
		static void n_SetDoAutomaticConfiguration_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Goes through the property rather than calling Java directly, so a managed override
			// of the setter is honored.
			__this.DoAutomaticConfiguration = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='getEnforceRegionSetting' and count(parameter)=0]"
		public virtual unsafe bool EnforceRegionSetting {
			// Read/write boolean mapped to getEnforceRegionSetting and setEnforceRegionSetting.
			[Register ("getEnforceRegionSetting", "()Z", "GetGetEnforceRegionSettingHandler")]
			get {
				const string __id = "getEnforceRegionSetting.()Z";
				
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
			// The setter registration pairs the (Z)V signature with
			// GetSetEnforceRegionSetting_ZHandler as its connector.
			[Register ("setEnforceRegionSetting", "(Z)V", "GetSetEnforceRegionSetting_ZHandler")]
			set {
				const string __id = "setEnforceRegionSetting.(Z)V";
				
				// The stack slot is released when the setter returns, so the argument exists only
				// for this one call.
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Read-side delegate cache for getEnforceRegionSetting.
		/// </summary>
		static Delegate cb_getEnforceRegionSetting;
#pragma warning disable 0169
		static Delegate GetGetEnforceRegionSettingHandler ()
		{
			if (cb_getEnforceRegionSetting == null)
				cb_getEnforceRegionSetting = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetEnforceRegionSetting);
			return cb_getEnforceRegionSetting;
		}

		static bool n_GetEnforceRegionSetting (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.EnforceRegionSetting;
		}
#pragma warning restore 0169

		/// <summary>
		/// Write-side delegate cache for setEnforceRegionSetting.
		/// </summary>
		static Delegate cb_setEnforceRegionSetting_Z;
#pragma warning disable 0169
		static Delegate GetSetEnforceRegionSetting_ZHandler ()
		{
			if (cb_setEnforceRegionSetting_Z == null)
				cb_setEnforceRegionSetting_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetEnforceRegionSetting_Z);
			return cb_setEnforceRegionSetting_Z;
		}

		/// <summary>
		/// Assigns the value Java passed in, p0, to the managed EnforceRegionSetting.
		/// </summary>
		static void n_SetEnforceRegionSetting_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.EnforceRegionSetting = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='getFirmwareVersionBuild' and count(parameter)=0]"
		public virtual unsafe int FirmwareVersionBuild {
			[Register ("getFirmwareVersionBuild", "()I", "GetGetFirmwareVersionBuildHandler")]
			get {
				const string __id = "getFirmwareVersionBuild.()I";
				
				// Returns one part of the firmware version. Showing a version such as 3.12.405
				// takes three reads, of FirmwareVersionMajor, FirmwareVersionMinor and this build
				// number, and each is its own JNI call.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Delegate cache typed for an int-returning callback.
		/// </summary>
		static Delegate cb_getFirmwareVersionBuild;
#pragma warning disable 0169
		static Delegate GetGetFirmwareVersionBuildHandler ()
		{
			// The Func ends in int because getFirmwareVersionBuild returns a Java int.
			if (cb_getFirmwareVersionBuild == null)
				cb_getFirmwareVersionBuild = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetFirmwareVersionBuild);
			return cb_getFirmwareVersionBuild;
		}

		/// <summary>
		/// Returns the managed FirmwareVersionBuild to Java as a 32-bit int.
		/// </summary>
		static int n_GetFirmwareVersionBuild (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.FirmwareVersionBuild;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='getFirmwareVersionMajor' and count(parameter)=0]"
		public virtual unsafe int FirmwareVersionMajor {
			[Register ("getFirmwareVersionMajor", "()I", "GetGetFirmwareVersionMajorHandler")]
			get {
				const string __id = "getFirmwareVersionMajor.()I";
				
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Delegate cache for getFirmwareVersionMajor.
		/// </summary>
		static Delegate cb_getFirmwareVersionMajor;
#pragma warning disable 0169
		static Delegate GetGetFirmwareVersionMajorHandler ()
		{
			if (cb_getFirmwareVersionMajor == null)
				cb_getFirmwareVersionMajor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetFirmwareVersionMajor);
			return cb_getFirmwareVersionMajor;
		}

		/// <summary>
		/// Rebuilds the wrapper from the handle and returns its FirmwareVersionMajor.
		/// </summary>
		static int n_GetFirmwareVersionMajor (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.FirmwareVersionMajor;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='getFirmwareVersionMinor' and count(parameter)=0]"
		public virtual unsafe int FirmwareVersionMinor {
			// Minor part of the firmware version, read with its own JNI call.
			[Register ("getFirmwareVersionMinor", "()I", "GetGetFirmwareVersionMinorHandler")]
			get {
				const string __id = "getFirmwareVersionMinor.()I";
				
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Delegate cache for getFirmwareVersionMinor.
		/// </summary>
		static Delegate cb_getFirmwareVersionMinor;
#pragma warning disable 0169
		static Delegate GetGetFirmwareVersionMinorHandler ()
		{
			if (cb_getFirmwareVersionMinor == null)
				cb_getFirmwareVersionMinor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetFirmwareVersionMinor);
			return cb_getFirmwareVersionMinor;
		}

		/// <summary>
		/// Returns the managed FirmwareVersionMinor to the Java caller.
		/// </summary>
		static int n_GetFirmwareVersionMinor (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.FirmwareVersionMinor;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='getFlashIsUnlocked' and count(parameter)=0]"
		public virtual unsafe bool FlashIsUnlocked {
			// Read-only boolean mapped to getFlashIsUnlocked; no setter is registered for it here.
			[Register ("getFlashIsUnlocked", "()Z", "GetGetFlashIsUnlockedHandler")]
			get {
				const string __id = "getFlashIsUnlocked.()Z";
				
				// Reports the state as Java sees it when the property is read.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Delegate cache for getFlashIsUnlocked.
		/// </summary>
		static Delegate cb_getFlashIsUnlocked;
#pragma warning disable 0169
		static Delegate GetGetFlashIsUnlockedHandler ()
		{
			if (cb_getFlashIsUnlocked == null)
				cb_getFlashIsUnlocked = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetFlashIsUnlocked);
			return cb_getFlashIsUnlocked;
		}

		static bool n_GetFlashIsUnlocked (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.FlashIsUnlocked;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='getHfVersionBuild' and count(parameter)=0]"
		public virtual unsafe int HfVersionBuild {
			// Build number of the Hf component's version, read like FirmwareVersionBuild through
			// ()I.
			[Register ("getHfVersionBuild", "()I", "GetGetHfVersionBuildHandler")]
			get {
				const string __id = "getHfVersionBuild.()I";
				
				// A 32-bit Java int returned unchanged.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Delegate cache for getHfVersionBuild.
		/// </summary>
		static Delegate cb_getHfVersionBuild;
#pragma warning disable 0169
		static Delegate GetGetHfVersionBuildHandler ()
		{
			if (cb_getHfVersionBuild == null)
				cb_getHfVersionBuild = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHfVersionBuild);
			return cb_getHfVersionBuild;
		}

		static int n_GetHfVersionBuild (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HfVersionBuild;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='getHfVersionMajor' and count(parameter)=0]"
		public virtual unsafe int HfVersionMajor {
			// Major part of the Hf version.
			[Register ("getHfVersionMajor", "()I", "GetGetHfVersionMajorHandler")]
			get {
				const string __id = "getHfVersionMajor.()I";
				
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Delegate cache for getHfVersionMajor.
		/// </summary>
		static Delegate cb_getHfVersionMajor;
#pragma warning disable 0169
		static Delegate GetGetHfVersionMajorHandler ()
		{
			if (cb_getHfVersionMajor == null)
				cb_getHfVersionMajor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHfVersionMajor);
			return cb_getHfVersionMajor;
		}

		static int n_GetHfVersionMajor (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HfVersionMajor;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='getHfVersionMinor' and count(parameter)=0]"
		public virtual unsafe int HfVersionMinor {
			// Minor part of the Hf version.
			[Register ("getHfVersionMinor", "()I", "GetGetHfVersionMinorHandler")]
			get {
				const string __id = "getHfVersionMinor.()I";
				
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Delegate cache for getHfVersionMinor.
		/// </summary>
		static Delegate cb_getHfVersionMinor;
#pragma warning disable 0169
		static Delegate GetGetHfVersionMinorHandler ()
		{
			if (cb_getHfVersionMinor == null)
				cb_getHfVersionMinor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHfVersionMinor);
			return cb_getHfVersionMinor;
		}

		static int n_GetHfVersionMinor (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HfVersionMinor;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='isAnythingPluggedIntoAudioJack' and count(parameter)=0]"
		public virtual unsafe bool IsAnythingPluggedIntoAudioJack {
			// The Java name starts with "is" rather than "get", so the registration uses
			// isAnythingPluggedIntoAudioJack and the connector is named
			// GetIsAnythingPluggedIntoAudioJackHandler.
			[Register ("isAnythingPluggedIntoAudioJack", "()Z", "GetIsAnythingPluggedIntoAudioJackHandler")]
			get {
				const string __id = "isAnythingPluggedIntoAudioJack.()Z";
				
				// Each read queries Java again, so the result follows whatever Java reports at
				// that moment.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Delegate cache named after the Java method, including its "is" prefix.
		/// </summary>
		static Delegate cb_isAnythingPluggedIntoAudioJack;
#pragma warning disable 0169
		static Delegate GetIsAnythingPluggedIntoAudioJackHandler ()
		{
			if (cb_isAnythingPluggedIntoAudioJack == null)
				cb_isAnythingPluggedIntoAudioJack = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsAnythingPluggedIntoAudioJack);
			return cb_isAnythingPluggedIntoAudioJack;
		}

		/// <summary>
		/// Returns the managed value of IsAnythingPluggedIntoAudioJack to Java.
		/// </summary>
		static bool n_IsAnythingPluggedIntoAudioJack (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsAnythingPluggedIntoAudioJack;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='isConnected' and count(parameter)=0]"
		public virtual unsafe bool IsConnected {
			// Boolean mapped to Java's isConnected with signature ()Z.
			[Register ("isConnected", "()Z", "GetIsConnectedHandler")]
			get {
				const string __id = "isConnected.()Z";
				
				// Returns what Java reports at the time of the call; nothing is cached in C#.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Delegate cache for isConnected.
		/// </summary>
		static Delegate cb_isConnected;
#pragma warning disable 0169
		static Delegate GetIsConnectedHandler ()
		{
			if (cb_isConnected == null)
				cb_isConnected = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsConnected);
			return cb_isConnected;
		}

		static bool n_IsConnected (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsConnected;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='isGrokkerAuthenticationRequired' and count(parameter)=0]"
		public virtual unsafe bool IsGrokkerAuthenticationRequired {
			// Boolean mapped to Java's isGrokkerAuthenticationRequired.
			[Register ("isGrokkerAuthenticationRequired", "()Z", "GetIsGrokkerAuthenticationRequiredHandler")]
			get {
				const string __id = "isGrokkerAuthenticationRequired.()Z";
				
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Delegate cache for isGrokkerAuthenticationRequired.
		/// </summary>
		static Delegate cb_isGrokkerAuthenticationRequired;
#pragma warning disable 0169
		static Delegate GetIsGrokkerAuthenticationRequiredHandler ()
		{
			if (cb_isGrokkerAuthenticationRequired == null)
				cb_isGrokkerAuthenticationRequired = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsGrokkerAuthenticationRequired);
			return cb_isGrokkerAuthenticationRequired;
		}

		static bool n_IsGrokkerAuthenticationRequired (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsGrokkerAuthenticationRequired;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='isInOpenConnection' and count(parameter)=0]"
		public virtual unsafe bool IsInOpenConnection {
			// Boolean mapped to Java's isInOpenConnection.
			[Register ("isInOpenConnection", "()Z", "GetIsInOpenConnectionHandler")]
			get {
				const string __id = "isInOpenConnection.()Z";
				
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Delegate cache for isInOpenConnection.
		/// </summary>
		static Delegate cb_isInOpenConnection;
#pragma warning disable 0169
		static Delegate GetIsInOpenConnectionHandler ()
		{
			if (cb_isInOpenConnection == null)
				cb_isInOpenConnection = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsInOpenConnection);
			return cb_isInOpenConnection;
		}

		static bool n_IsInOpenConnection (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsInOpenConnection;
		}
#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='isPD67' and count(parameter)=0]"
		public static unsafe bool IsPD67 {
			// A static property that calls a static Java method, so it reads the class as a whole
			// rather than any Ugi instance.
			[Register ("isPD67", "()Z", "GetIsPD67Handler")]
			get {
				const string __id = "isPD67.()Z";
				
				// StaticMethods targets the Java class, so no this argument is passed. The null
				// argument pointer matches the empty parameter list.
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
				return __rm;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='isTablet' and count(parameter)=0]"
		public static unsafe bool IsTablet {
			// Static boolean mapped to Java's static isTablet.
			[Register ("isTablet", "()Z", "GetIsTabletHandler")]
			get {
				const string __id = "isTablet.()Z";
				
				// Answered by the Java class itself, so it can be read before any Ugi is
				// constructed.
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
				return __rm;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='isUpdateInProgress' and count(parameter)=0]"
		public virtual unsafe bool IsUpdateInProgress {
			// Boolean mapped to Java's isUpdateInProgress.
			[Register ("isUpdateInProgress", "()Z", "GetIsUpdateInProgressHandler")]
			get {
				const string __id = "isUpdateInProgress.()Z";
				
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Delegate cache for isUpdateInProgress.
		/// </summary>
		static Delegate cb_isUpdateInProgress;
#pragma warning disable 0169
		static Delegate GetIsUpdateInProgressHandler ()
		{
			if (cb_isUpdateInProgress == null)
				cb_isUpdateInProgress = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsUpdateInProgress);
			return cb_isUpdateInProgress;
		}

		static bool n_IsUpdateInProgress (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsUpdateInProgress;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='isUpdateRequired' and count(parameter)=0]"
		public virtual unsafe bool IsUpdateRequired {
			// Boolean mapped to Java's isUpdateRequired.
			[Register ("isUpdateRequired", "()Z", "GetIsUpdateRequiredHandler")]
			get {
				const string __id = "isUpdateRequired.()Z";
				
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Delegate cache for isUpdateRequired.
		/// </summary>
		static Delegate cb_isUpdateRequired;
#pragma warning disable 0169
		static Delegate GetIsUpdateRequiredHandler ()
		{
			if (cb_isUpdateRequired == null)
				cb_isUpdateRequired = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsUpdateRequired);
			return cb_isUpdateRequired;
		}

		static bool n_IsUpdateRequired (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsUpdateRequired;
		}
#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='getLoggingCallback' and count(parameter)=0]"
		public static unsafe global::TalviRio.Ugi.ILoggingCallback LoggingCallback {
			// Static getter whose JNI return type is the nested Java type Ugi$LoggingCallback,
			// where $ separates the nested class from its outer class.
			[Register ("getLoggingCallback", "()Lcom/dratanex/api/Ugi$LoggingCallback;", "GetGetLoggingCallbackHandler")]
			get {
				const string __id = "getLoggingCallback.()Lcom/dratanex/api/Ugi$LoggingCallback;";
				
				// The static call returns a JNI local reference to whatever callback object Java
				// currently holds.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// TransferLocalRef hands ownership of that local reference to GetObject, which
				// takes care of it once the managed wrapper exists. A null Java result yields
				// null.
				return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.ILoggingCallback> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// The setter takes one object argument of the nested callback type and returns void.
			[Register ("setLoggingCallback", "(Lcom/dratanex/api/Ugi$LoggingCallback;)V", "GetSetLoggingCallback_Lcom_dratanex_api_Ugi_LoggingCallback_Handler")]
			set {
				const string __id = "setLoggingCallback.(Lcom/dratanex/api/Ugi$LoggingCallback;)V";
				
				var __args = stackalloc JniArgumentValue [1];
				// A null value becomes IntPtr.Zero so Java receives null. Otherwise the value is
				// cast to Java.Lang.Object to get its JNI handle, so the callback has to derive
				// from that type or the cast throws InvalidCastException.
				__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				// A static void call on the Java class; no instance is involved.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
				// Keeps the managed callback reachable until the Java call has returned, so its
				// JNI handle cannot be released while Java is still reading the argument.
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='getLoggingStatus' and count(parameter)=0]"
		public virtual unsafe int LoggingStatus {
			// Read/write int mapped to getLoggingStatus and setLoggingStatus.
			[Register ("getLoggingStatus", "()I", "GetGetLoggingStatusHandler")]
			get {
				const string __id = "getLoggingStatus.()I";
				
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
			// The setter's signature (I)V takes one Java int and returns void.
			[Register ("setLoggingStatus", "(I)V", "GetSetLoggingStatus_IHandler")]
			set {
				const string __id = "setLoggingStatus.(I)V";
				
				var __args = stackalloc JniArgumentValue [1];
				// Packs the value as a Java int. The C# side checks no range: setting 3, for
				// example, passes 3 unchanged to setLoggingStatus.
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Read-side delegate cache for getLoggingStatus.
		/// </summary>
		static Delegate cb_getLoggingStatus;
#pragma warning disable 0169
		static Delegate GetGetLoggingStatusHandler ()
		{
			if (cb_getLoggingStatus == null)
				cb_getLoggingStatus = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetLoggingStatus);
			return cb_getLoggingStatus;
		}

		static int n_GetLoggingStatus (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.LoggingStatus;
		}
#pragma warning restore 0169

		/// <summary>
		/// Write-side delegate cache. The _I suffix mirrors the int parameter.
		/// </summary>
		static Delegate cb_setLoggingStatus_I;
#pragma warning disable 0169
		static Delegate GetSetLoggingStatus_IHandler ()
		{
			// Uses an Action with an int last parameter because the Java setter takes an int and
			// returns void.
			if (cb_setLoggingStatus_I == null)
				cb_setLoggingStatus_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetLoggingStatus_I);
			return cb_setLoggingStatus_I;
		}

		/// <summary>
		/// p0 is the int Java passed to setLoggingStatus.
		/// </summary>
		static void n_SetLoggingStatus_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Assigns through the managed property, so an override sees the value before anything
			// reaches Java.
			__this.LoggingStatus = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='getLoggingTimestamp' and count(parameter)=0]"
		public virtual unsafe bool LoggingTimestamp {
			// Read/write boolean mapped to getLoggingTimestamp and setLoggingTimestamp.
			[Register ("getLoggingTimestamp", "()Z", "GetGetLoggingTimestampHandler")]
			get {
				const string __id = "getLoggingTimestamp.()Z";
				
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
			// Setter registration with signature (Z)V and its own connector.
			[Register ("setLoggingTimestamp", "(Z)V", "GetSetLoggingTimestamp_ZHandler")]
			set {
				const string __id = "setLoggingTimestamp.(Z)V";
				
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				// A void call; the new setting can be confirmed only by reading the getter back.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Read-side delegate cache for getLoggingTimestamp.
		/// </summary>
		static Delegate cb_getLoggingTimestamp;
#pragma warning disable 0169
		static Delegate GetGetLoggingTimestampHandler ()
		{
			if (cb_getLoggingTimestamp == null)
				cb_getLoggingTimestamp = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetLoggingTimestamp);
			return cb_getLoggingTimestamp;
		}

		static bool n_GetLoggingTimestamp (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.LoggingTimestamp;
		}
#pragma warning restore 0169

		/// <summary>
		/// Write-side delegate cache for setLoggingTimestamp.
		/// </summary>
		static Delegate cb_setLoggingTimestamp_Z;
#pragma warning disable 0169
		static Delegate GetSetLoggingTimestamp_ZHandler ()
		{
			if (cb_setLoggingTimestamp_Z == null)
				cb_setLoggingTimestamp_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetLoggingTimestamp_Z);
			return cb_setLoggingTimestamp_Z;
		}

		/// <summary>
		/// Java's boolean arrives as p0 and is assigned to the managed LoggingTimestamp.
		/// </summary>
		static void n_SetLoggingTimestamp_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.LoggingTimestamp = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='getMaxPower' and count(parameter)=0]"
		public virtual unsafe double MaxPower {
			// ()D returns a 64-bit Java double, read with InvokeVirtualDoubleMethod. It maps to C#
			// double without conversion.
			[Register ("getMaxPower", "()D", "GetGetMaxPowerHandler")]
			get {
				const string __id = "getMaxPower.()D";
				
				// Read-only: no setter is registered, so the value can only be read from Java.
				var __rm = _members.InstanceMethods.InvokeVirtualDoubleMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Delegate cache typed for a double-returning callback.
		/// </summary>
		static Delegate cb_getMaxPower;
#pragma warning disable 0169
		static Delegate GetGetMaxPowerHandler ()
		{
			// The Func ends in double to match getMaxPower's return type.
			if (cb_getMaxPower == null)
				cb_getMaxPower = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, double>) n_GetMaxPower);
			return cb_getMaxPower;
		}

		/// <summary>
		/// Returns the managed MaxPower to Java as a double.
		/// </summary>
		static double n_GetMaxPower (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.MaxPower;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='getMaxSensitivity' and count(parameter)=0]"
		public virtual unsafe int MaxSensitivity {
			// Read-only int mapped to getMaxSensitivity with signature ()I.
			[Register ("getMaxSensitivity", "()I", "GetGetMaxSensitivityHandler")]
			get {
				const string __id = "getMaxSensitivity.()I";
				
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Delegate cache for getMaxSensitivity.
		/// </summary>
		static Delegate cb_getMaxSensitivity;
#pragma warning disable 0169
		static Delegate GetGetMaxSensitivityHandler ()
		{
			if (cb_getMaxSensitivity == null)
				cb_getMaxSensitivity = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMaxSensitivity);
			return cb_getMaxSensitivity;
		}

		/// <summary>
		/// Returns the managed MaxSensitivity to the Java caller.
		/// </summary>
		static int n_GetMaxSensitivity (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.MaxSensitivity;
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache that lets Java read MaxTonesInSound through a managed override, using the
		/// same connector-and-callback pattern as the properties above.
		/// </summary>
		static Delegate cb_getMaxTonesInSound;
#pragma warning disable 0169
		/// <summary>
		/// Connector reached by name at runtime; it builds the int-returning delegate on first
		/// request and returns the cached one afterward.
		/// </summary>
		static Delegate GetGetMaxTonesInSoundHandler ()
		{
			if (cb_getMaxTonesInSound == null)
				cb_getMaxTonesInSound = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMaxTonesInSound);
			return cb_getMaxTonesInSound;
		}

		/// <summary>
		/// Rebuilds the wrapper from the Java handle, then returns the managed MaxTonesInSound
		/// value to Java as an int.
		/// </summary>
		static int n_GetMaxTonesInSound (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.MaxTonesInSound;
		}
#pragma warning restore 0169
	}
}
