/*
 * Bridges a set of device-control operations of a Java class into managed code, in both
 * directions. Operations come in pairs: a public virtual method packs its arguments into a JNI
 * argument buffer and invokes the Java method by a name-and-signature id through the shared
 * _members invoker, while a static n_ callback is what Java enters when it calls that method on an
 * object whose managed type overrides it. The Register attribute on each public method ties the
 * Java name and JNI signature to a Get...Handler method by string. The handler lazily builds and
 * caches a delegate around the n_ callback in a static field. Each callback recovers managed
 * wrappers for the receiver and arguments, then calls the public virtual method so any override
 * runs.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Tracing;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Versioning;
using System.Runtime;
using System.Security;
using System.Text;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using Java.Util;
namespace TalviRio {
	public partial class Ugi : global::Java.Lang.Object {

		/// <summary>
		/// Java-to-managed entry for the int-plus-completion operation. It converts the receiver
		/// handle and the completion handle to their managed wrappers, then dispatches through the
		/// virtual method so a subclass override receives the call.
		/// </summary>
		static void n_Debug_setBatteryPercentageAdjustment_ILcom_dratanex_api_Ugi_DebugBattTempCompletion_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			// DoNotTransfer because the handle is a JNI local reference owned by the calling Java
			// frame; taking ownership would release a reference the JVM still manages. The !
			// treats the receiver as always resolvable.
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A Java null arrives as IntPtr.Zero, for which GetObject yields null, so the virtual
			// method then receives null as the completion.
			global::TalviRio.Ugi.IDebugBattTempCompletion? p1 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IDebugBattTempCompletion> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.Debug_setBatteryPercentageAdjustment (p0, p1);
		}
		/// <summary>
		/// Links the Java method name and its JNI signature (int, completion object, void return)
		/// to the handler name. The runtime looks up the handler by this string when registering
		/// native methods, so renaming the handler without updating the string breaks the
		/// Java-to-managed path.
		/// </summary>
		[global::Android.Runtime.Register("debug_setBatteryPercentageAdjustment", "(ILcom/dratanex/api/Ugi$DebugBattTempCompletion;)V", "GetDebug_setBatteryPercentageAdjustment_ILcom_dratanex_api_Ugi_DebugBattTempCompletion_Handler")]

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/method[@name='debug_setBatteryPercentageAdjustment' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='com.dratanex.api.Veldaria.DebugBattTempCompletion']]"
		public virtual unsafe void Debug_setBatteryPercentageAdjustment (int p0, global::TalviRio.Ugi.IDebugBattTempCompletion? p1)
		{
			// The id is the Java method name, a dot, then its JNI signature; the invoker resolves
			// the Java method from this text, so it must match the Java declaration exactly.
			const string __id = "debug_setBatteryPercentageAdjustment.(ILcom/dratanex/api/Ugi$DebugBattTempCompletion;)V";
			// One slot per Java parameter. The buffer lives on the stack for this call only, so
			// nothing needs freeing afterwards.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			// A null completion becomes IntPtr.Zero, which JNI passes on as a Java null; otherwise
			// the wrapper's JNI handle is passed.
			__args [1] = new JniArgumentValue (((p1 is null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle));
			// Virtual dispatch: if the Java object belongs to a subclass that overrides the
			// method, that override runs rather than the base implementation.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// Keeps the completion wrapper reachable until the Java call has returned; otherwise
			// the collector could finalize it after its handle was read and drop the reference
			// mid-call. The int argument is a plain value and needs no such guard.
			GC.KeepAlive (p1);
		}

		/// <summary>
		/// Cached delegate for the boolean-flag firmware operation, built on first request and
		/// reused afterwards.
		/// </summary>
		static Delegate cb_debug_setForceFirmwareUpdateToPreviousVersion_Z;
		static Delegate GetDebug_setForceFirmwareUpdateToPreviousVersion_ZHandler ()
		{
			// First call wraps n_Debug_setForceFirmwareUpdateToPreviousVersion_Z; later calls
			// return the same instance. Holding it in a static field also keeps the delegate alive
			// while native code keeps a pointer to it.
			if (cb_debug_setForceFirmwareUpdateToPreviousVersion_Z == null)
				cb_debug_setForceFirmwareUpdateToPreviousVersion_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_Debug_setForceFirmwareUpdateToPreviousVersion_Z);
			return cb_debug_setForceFirmwareUpdateToPreviousVersion_Z;
		}

		/// <summary>
		/// The Java boolean arrives already converted to a managed bool, so only the receiver needs
		/// unwrapping.
		/// </summary>
		static void n_Debug_setForceFirmwareUpdateToPreviousVersion_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Debug_setForceFirmwareUpdateToPreviousVersion (p0);
		}
		/// <summary>
		/// Signature (Z)V means one boolean parameter and no return value.
		/// </summary>
		[global::Android.Runtime.Register("debug_setForceFirmwareUpdateToPreviousVersion", "(Z)V", "GetDebug_setForceFirmwareUpdateToPreviousVersion_ZHandler")]

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/method[@name='debug_setForceFirmwareUpdateToPreviousVersion' and count(parameter)=1 and parameter[1][@type='boolean']]"
		public virtual unsafe void Debug_setForceFirmwareUpdateToPreviousVersion (bool p0)
		{
			const string __id = "debug_setForceFirmwareUpdateToPreviousVersion.(Z)V";
			// A single primitive argument fills the one slot; there is no object handle, so no
			// GC.KeepAlive follows the call.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cache for the tablet-flag handler delegate, filled by the same lazy check as the other
		/// handlers.
		/// </summary>
		static Delegate cb_debug_setIsTablet_Z;
#pragma warning disable 0169
		static Delegate GetDebug_setIsTablet_ZHandler ()
		{
			if (cb_debug_setIsTablet_Z == null)
				cb_debug_setIsTablet_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_Debug_setIsTablet_Z);
			return cb_debug_setIsTablet_Z;
		}

		/// <summary>
		/// Unwraps the receiver and forwards the boolean unchanged to the virtual setter.
		/// </summary>
		static void n_Debug_setIsTablet_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Debug_setIsTablet (p0);
		}
#pragma warning restore 0169
		/// <summary>
		/// The third string must equal the name of the handler method above, since the runtime
		/// finds that method by name.
		/// </summary>
		[global::Android.Runtime.Register("debug_setIsTablet", "(Z)V", "GetDebug_setIsTablet_ZHandler")]

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/method[@name='debug_setIsTablet' and count(parameter)=1 and parameter[1][@type='boolean']]"
		public virtual unsafe void Debug_setIsTablet (bool p0)
		{
			const string __id = "debug_setIsTablet.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			// Same shape as the other boolean setters: the value is copied into the single
			// argument slot and the call is dispatched virtually.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cached delegate for the temperature operation, whose Java signature matches the
		/// battery-percentage one: an int and a completion object.
		/// </summary>
		static Delegate cb_debug_setTemperatureAdjustment_ILcom_dratanex_api_Ugi_DebugBattTempCompletion_;
		static Delegate GetDebug_setTemperatureAdjustment_ILcom_dratanex_api_Ugi_DebugBattTempCompletion_Handler ()
		{
			if (cb_debug_setTemperatureAdjustment_ILcom_dratanex_api_Ugi_DebugBattTempCompletion_ == null)
				cb_debug_setTemperatureAdjustment_ILcom_dratanex_api_Ugi_DebugBattTempCompletion_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, IntPtr>) n_Debug_setTemperatureAdjustment_ILcom_dratanex_api_Ugi_DebugBattTempCompletion_);
			return cb_debug_setTemperatureAdjustment_ILcom_dratanex_api_Ugi_DebugBattTempCompletion_;
		}

		/// <summary>
		/// Mirrors the battery-percentage callback: unwrap receiver and completion, pass the int
		/// through, dispatch virtually.
		/// </summary>
		static void n_Debug_setTemperatureAdjustment_ILcom_dratanex_api_Ugi_DebugBattTempCompletion_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A null completion handle yields a null wrapper here.
			global::TalviRio.Ugi.IDebugBattTempCompletion? p1 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IDebugBattTempCompletion> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.Debug_setTemperatureAdjustment (p0, p1);
		}
		/// <summary>
		/// Signature (I...)V: an int, a completion object, void return.
		/// </summary>
		[global::Android.Runtime.Register("debug_setTemperatureAdjustment", "(ILcom/dratanex/api/Ugi$DebugBattTempCompletion;)V", "GetDebug_setTemperatureAdjustment_ILcom_dratanex_api_Ugi_DebugBattTempCompletion_Handler")]

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/method[@name='debug_setTemperatureAdjustment' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='com.dratanex.api.Veldaria.DebugBattTempCompletion']]"
		public virtual unsafe void Debug_setTemperatureAdjustment (int p0, global::TalviRio.Ugi.IDebugBattTempCompletion? p1)
		{
			const string __id = "debug_setTemperatureAdjustment.(ILcom/dratanex/api/Ugi$DebugBattTempCompletion;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			// A null completion is sent as a Java null.
			__args [1] = new JniArgumentValue (((p1 is null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle));
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// The completion wrapper must outlive the Java call so its handle stays valid while
			// Java may still use it.
			GC.KeepAlive (p1);
		}

		/// <summary>
		/// Cached delegate for the three-argument echo operation.
		/// </summary>
		static Delegate cb_echoTest_ZLcom_dratanex_api_Ugi_EchoTestStatusCompletion_Lcom_dratanex_api_Ugi_EchoTestCompletion_;
		static Delegate GetEchoTest_ZLcom_dratanex_api_Ugi_EchoTestStatusCompletion_Lcom_dratanex_api_Ugi_EchoTestCompletion_Handler ()
		{
			if (cb_echoTest_ZLcom_dratanex_api_Ugi_EchoTestStatusCompletion_Lcom_dratanex_api_Ugi_EchoTestCompletion_ == null)
				cb_echoTest_ZLcom_dratanex_api_Ugi_EchoTestStatusCompletion_Lcom_dratanex_api_Ugi_EchoTestCompletion_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool, IntPtr, IntPtr>) n_EchoTest_ZLcom_dratanex_api_Ugi_EchoTestStatusCompletion_Lcom_dratanex_api_Ugi_EchoTestCompletion_);
			return cb_echoTest_ZLcom_dratanex_api_Ugi_EchoTestStatusCompletion_Lcom_dratanex_api_Ugi_EchoTestCompletion_;
		}

		/// <summary>
		/// Entry point for the echo operation arriving from Java.
		/// </summary>
		static void n_EchoTest_ZLcom_dratanex_api_Ugi_EchoTestStatusCompletion_Lcom_dratanex_api_Ugi_EchoTestCompletion_ (IntPtr jnienv, IntPtr native__this, bool p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::TalviRio.Ugi.IEchoTestStatusCompletion? p1 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IEchoTestStatusCompletion> (native_p1, JniHandleOwnership.DoNotTransfer);
			// Each completion handle is resolved independently, so either may be null while the
			// other is not.
			global::TalviRio.Ugi.IEchoTestCompletion? p2 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IEchoTestCompletion> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.EchoTest (p0, p1, p2);
		}
		/// <summary>
		/// The signature string lists the boolean first, then the two completion types, in the
		/// order Java expects.
		/// </summary>
		[global::Android.Runtime.Register("echoTest", "(ZLcom/dratanex/api/Ugi$EchoTestStatusCompletion;Lcom/dratanex/api/Ugi$EchoTestCompletion;)V", "GetEchoTest_ZLcom_dratanex_api_Ugi_EchoTestStatusCompletion_Lcom_dratanex_api_Ugi_EchoTestCompletion_Handler")]

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/method[@name='echoTest' and count(parameter)=3 and parameter[1][@type='boolean'] and parameter[2][@type='com.dratanex.api.Veldaria.EchoTestStatusCompletion'] and parameter[3][@type='com.dratanex.api.Veldaria.EchoTestCompletion']]"
		public virtual unsafe void EchoTest (bool p0, global::TalviRio.Ugi.IEchoTestStatusCompletion? p1, global::TalviRio.Ugi.IEchoTestCompletion? p2)
		{
			const string __id = "echoTest.(ZLcom/dratanex/api/Ugi$EchoTestStatusCompletion;Lcom/dratanex/api/Ugi$EchoTestCompletion;)V";
			// Three slots, filled in Java parameter order.
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (((p1 is null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle));
			// Each object argument is null-checked on its own; a null maps to IntPtr.Zero.
			__args [2] = new JniArgumentValue (((p2 is null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle));
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// Both completion wrappers are kept alive past the call; letting either be collected
			// early could invalidate a handle Java is still reading.
			GC.KeepAlive (p1);
			GC.KeepAlive (p2);
		}

		/// <summary>
		/// Cached delegate for the parameterless cancel operation.
		/// </summary>
		static Delegate cb_echoTestCancel;
		static Delegate GetEchoTestCancelHandler ()
		{
			if (cb_echoTestCancel == null)
				cb_echoTestCancel = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_EchoTestCancel);
			return cb_echoTestCancel;
		}

		static void n_EchoTestCancel (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// No arguments to convert; the callback only forwards to the virtual method.
			__this.EchoTestCancel ();
		}
		[global::Android.Runtime.Register("echoTestCancel", "()V", "GetEchoTestCancelHandler")]

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/method[@name='echoTestCancel' and count(parameter)=0]"
		public virtual unsafe void EchoTestCancel ()
		{
			const string __id = "echoTestCancel.()V";
			// No parameters, so a null buffer is passed instead of a stackalloc array.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		static Delegate cb_endReportConnectionStateAndBatteryInfoPeriodically_Ljava_lang_Object_;
		static Delegate GetEndReportConnectionStateAndBatteryInfoPeriodically_Ljava_lang_Object_Handler ()
		{
			if (cb_endReportConnectionStateAndBatteryInfoPeriodically_Ljava_lang_Object_ == null)
				cb_endReportConnectionStateAndBatteryInfoPeriodically_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_EndReportConnectionStateAndBatteryInfoPeriodically_Ljava_lang_Object_);
			return cb_endReportConnectionStateAndBatteryInfoPeriodically_Ljava_lang_Object_;
		}

		static void n_EndReportConnectionStateAndBatteryInfoPeriodically_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The parameter is declared as plain java.lang.Object, so any Java value can arrive;
			// GetObject returns the general Java.Lang.Object wrapper, or null for a Java null,
			// without narrowing its type.
			global::Java.Lang.Object? p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.EndReportConnectionStateAndBatteryInfoPeriodically (p0);
		}
		[global::Android.Runtime.Register("endReportConnectionStateAndBatteryInfoPeriodically", "(Ljava/lang/Object;)V", "GetEndReportConnectionStateAndBatteryInfoPeriodically_Ljava_lang_Object_Handler")]

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/method[@name='endReportConnectionStateAndBatteryInfoPeriodically' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		public virtual unsafe void EndReportConnectionStateAndBatteryInfoPeriodically (global::Java.Lang.Object? p0)
		{
			const string __id = "endReportConnectionStateAndBatteryInfoPeriodically.(Ljava/lang/Object;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Any Java.Lang.Object subclass may be passed; null becomes a Java null.
			__args [0] = new JniArgumentValue ((p0 is null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// Keeps the argument wrapper reachable until the call completes.
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Cached delegate for the compatibility check, the one operation here that takes and
		/// returns objects as well as strings.
		/// </summary>
		static Delegate cb_firmwareCheckCompatibility_Ljava_lang_String_Ljava_lang_String_;
		static Delegate GetFirmwareCheckCompatibility_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_firmwareCheckCompatibility_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_firmwareCheckCompatibility_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_FirmwareCheckCompatibility_Ljava_lang_String_Ljava_lang_String_);
			return cb_firmwareCheckCompatibility_Ljava_lang_String_Ljava_lang_String_;
		}

		static IntPtr n_FirmwareCheckCompatibility_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// GetString copies the Java string into a managed string and leaves the caller's local
			// reference untouched; a null Java string yields null.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle creates a new local reference to the result for Java to receive as
			// the return value; a null result becomes IntPtr.Zero, which Java sees as null.
			return JNIEnv.ToLocalJniHandle (__this.FirmwareCheckCompatibility (p0, p1));
		}
		/// <summary>
		/// The return type in the signature is Ugi$CompatibilityValues, so the invoker uses the
		/// object-returning path.
		/// </summary>
		[global::Android.Runtime.Register("firmwareCheckCompatibility", "(Ljava/lang/String;Ljava/lang/String;)Lcom/dratanex/api/Ugi$CompatibilityValues;", "GetFirmwareCheckCompatibility_Ljava_lang_String_Ljava_lang_String_Handler")]

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/method[@name='firmwareCheckCompatibility' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		public virtual unsafe global::TalviRio.Ugi.CompatibilityValues? FirmwareCheckCompatibility (string? p0, string? p1)
		{
			const string __id = "firmwareCheckCompatibility.(Ljava/lang/String;Ljava/lang/String;)Lcom/dratanex/api/Ugi$CompatibilityValues;";
			// Each managed string becomes a new Java string local reference, which this method
			// owns and must release.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// try/finally so both local references are deleted even when the Java call throws;
			// otherwise repeated failing calls would leak entries in the local reference table.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// Object-returning invoke; __rm wraps the local reference Java returned.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// TransferLocalRef hands the returned local reference to the wrapper, which then
				// releases it; a Java null gives a null result.
				return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.CompatibilityValues> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs after the call and the wrapping, since Java reads the strings during the
				// call itself.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Cached delegate for the firmware update operation, which takes a boolean and an update
		/// delegate.
		/// </summary>
		static Delegate cb_firmwareUpdate_ZLcom_dratanex_api_Ugi_FirmwareUpdateDelegate_;
		static Delegate GetFirmwareUpdate_ZLcom_dratanex_api_Ugi_FirmwareUpdateDelegate_Handler ()
		{
			if (cb_firmwareUpdate_ZLcom_dratanex_api_Ugi_FirmwareUpdateDelegate_ == null)
				cb_firmwareUpdate_ZLcom_dratanex_api_Ugi_FirmwareUpdateDelegate_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool, IntPtr>) n_FirmwareUpdate_ZLcom_dratanex_api_Ugi_FirmwareUpdateDelegate_);
			return cb_firmwareUpdate_ZLcom_dratanex_api_Ugi_FirmwareUpdateDelegate_;
		}

		/// <summary>
		/// Unwraps receiver and update delegate; the boolean passes through unchanged.
		/// </summary>
		static void n_FirmwareUpdate_ZLcom_dratanex_api_Ugi_FirmwareUpdateDelegate_ (IntPtr jnienv, IntPtr native__this, bool p0, IntPtr native_p1)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A null delegate handle gives a null wrapper.
			global::TalviRio.Ugi.IFirmwareUpdateDelegate? p1 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IFirmwareUpdateDelegate> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.FirmwareUpdate (p0, p1);
		}
		[global::Android.Runtime.Register("firmwareUpdate", "(ZLcom/dratanex/api/Ugi$FirmwareUpdateDelegate;)V", "GetFirmwareUpdate_ZLcom_dratanex_api_Ugi_FirmwareUpdateDelegate_Handler")]

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/method[@name='firmwareUpdate' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='com.dratanex.api.Veldaria.FirmwareUpdateDelegate']]"
		public virtual unsafe void FirmwareUpdate (bool p0, global::TalviRio.Ugi.IFirmwareUpdateDelegate? p1)
		{
			const string __id = "firmwareUpdate.(ZLcom/dratanex/api/Ugi$FirmwareUpdateDelegate;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			// The update delegate handle goes in the second slot after the boolean, or a Java null
			// when absent.
			__args [1] = new JniArgumentValue (((p1 is null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle));
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// The delegate wrapper stays reachable until Java has returned from the call.
			GC.KeepAlive (p1);
		}

		/// <summary>
		/// Cached delegate for the file-based update operation, the widest signature in this class.
		/// </summary>
		static Delegate cb_firmwareUpdateInternal_Ljava_io_File_Ljava_io_File_ZLcom_dratanex_api_Ugi_FirmwareUpdateDelegate_;
		static Delegate GetFirmwareUpdateInternal_Ljava_io_File_Ljava_io_File_ZLcom_dratanex_api_Ugi_FirmwareUpdateDelegate_Handler ()
		{
			if (cb_firmwareUpdateInternal_Ljava_io_File_Ljava_io_File_ZLcom_dratanex_api_Ugi_FirmwareUpdateDelegate_ == null)
				cb_firmwareUpdateInternal_Ljava_io_File_Ljava_io_File_ZLcom_dratanex_api_Ugi_FirmwareUpdateDelegate_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, bool, IntPtr>) n_FirmwareUpdateInternal_Ljava_io_File_Ljava_io_File_ZLcom_dratanex_api_Ugi_FirmwareUpdateDelegate_);
			return cb_firmwareUpdateInternal_Ljava_io_File_Ljava_io_File_ZLcom_dratanex_api_Ugi_FirmwareUpdateDelegate_;
		}

		static void n_FirmwareUpdateInternal_Ljava_io_File_Ljava_io_File_ZLcom_dratanex_api_Ugi_FirmwareUpdateDelegate_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, bool p2, IntPtr native_p3)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The two File handles are unwrapped as Java.IO.File wrappers; either may be null.
			global::Java.IO.File? p0 = global::Java.Lang.Object.GetObject<global::Java.IO.File> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.IO.File? p1 = global::Java.Lang.Object.GetObject<global::Java.IO.File> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::TalviRio.Ugi.IFirmwareUpdateDelegate? p3 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IFirmwareUpdateDelegate> (native_p3, JniHandleOwnership.DoNotTransfer);
			// Dispatches virtually with all four converted arguments.
			__this.FirmwareUpdateInternal (p0, p1, p2, p3);
		}
		[global::Android.Runtime.Register("firmwareUpdateInternal", "(Ljava/io/File;Ljava/io/File;ZLcom/dratanex/api/Ugi$FirmwareUpdateDelegate;)V", "GetFirmwareUpdateInternal_Ljava_io_File_Ljava_io_File_ZLcom_dratanex_api_Ugi_FirmwareUpdateDelegate_Handler")]

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/method[@name='firmwareUpdateInternal' and count(parameter)=4 and parameter[1][@type='java.io.File'] and parameter[2][@type='java.io.File'] and parameter[3][@type='boolean'] and parameter[4][@type='com.dratanex.api.Veldaria.FirmwareUpdateDelegate']]"
		public virtual unsafe void FirmwareUpdateInternal (global::Java.IO.File? p0, global::Java.IO.File? p1, bool p2, global::TalviRio.Ugi.IFirmwareUpdateDelegate? p3)
		{
			const string __id = "firmwareUpdateInternal.(Ljava/io/File;Ljava/io/File;ZLcom/dratanex/api/Ugi$FirmwareUpdateDelegate;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			// The cast to Java.Lang.Object? lets the null test and the Handle read work on the
			// common base type; a null File becomes a Java null.
			__args [0] = new JniArgumentValue (((global::Java.Lang.Object?) p0) is null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue (((global::Java.Lang.Object?) p1) is null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__args [2] = new JniArgumentValue (p2);
			// The fourth slot carries the update delegate handle, or a Java null.
			__args [3] = new JniArgumentValue (((p3 is null) ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle));
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// All three object wrappers are kept alive until Java returns; the boolean needs no
			// guard.
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
			GC.KeepAlive (p3);
		}

		/// <summary>
		/// Cached delegate for the parameterless audio reconfiguration operation.
		/// </summary>
		static Delegate cb_forceAudioReconfiguration;
		static Delegate GetForceAudioReconfigurationHandler ()
		{
			if (cb_forceAudioReconfiguration == null)
				cb_forceAudioReconfiguration = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ForceAudioReconfiguration);
			return cb_forceAudioReconfiguration;
		}

		static void n_ForceAudioReconfiguration (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Forwards to the virtual method; there are no arguments to convert.
			__this.ForceAudioReconfiguration ();
		}
		[global::Android.Runtime.Register("forceAudioReconfiguration", "()V", "GetForceAudioReconfigurationHandler")]

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/method[@name='forceAudioReconfiguration' and count(parameter)=0]"
		public virtual unsafe void ForceAudioReconfiguration ()
		{
			const string __id = "forceAudioReconfiguration.()V";
			// Null argument buffer because the Java method takes no parameters.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Cached delegate for the channel reload operation with one boolean.
		/// </summary>
		static Delegate cb_forceFirmwareChannelReload_Z;
		static Delegate GetForceFirmwareChannelReload_ZHandler ()
		{
			if (cb_forceFirmwareChannelReload_Z == null)
				cb_forceFirmwareChannelReload_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_ForceFirmwareChannelReload_Z);
			return cb_forceFirmwareChannelReload_Z;
		}

		static void n_ForceFirmwareChannelReload_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The boolean is passed straight through to the virtual method.
			__this.ForceFirmwareChannelReload (p0);
		}
		[global::Android.Runtime.Register("forceFirmwareChannelReload", "(Z)V", "GetForceFirmwareChannelReload_ZHandler")]

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/method[@name='forceFirmwareChannelReload' and count(parameter)=1 and parameter[1][@type='boolean']]"
		public virtual unsafe void ForceFirmwareChannelReload (bool p0)
		{
			const string __id = "forceFirmwareChannelReload.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			// One primitive slot, so there is nothing to keep alive afterwards.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cached delegate for the check that returns a boolean result.
		/// </summary>
		static Delegate cb_forceFirmwareGrokkerCheck;
		static Delegate GetForceFirmwareGrokkerCheckHandler ()
		{
			if (cb_forceFirmwareGrokkerCheck == null)
				cb_forceFirmwareGrokkerCheck = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_ForceFirmwareGrokkerCheck);
			return cb_forceFirmwareGrokkerCheck;
		}

		static bool n_ForceFirmwareGrokkerCheck (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The override's result travels straight back to Java with no conversion step here.
			return __this.ForceFirmwareGrokkerCheck ();
		}
		/// <summary>
		/// ()Z: no parameters, boolean return.
		/// </summary>
		[global::Android.Runtime.Register("forceFirmwareGrokkerCheck", "()Z", "GetForceFirmwareGrokkerCheckHandler")]

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/method[@name='forceFirmwareGrokkerCheck' and count(parameter)=0]"
		public virtual unsafe bool ForceFirmwareGrokkerCheck ()
		{
			const string __id = "forceFirmwareGrokkerCheck.()Z";
			// Boolean-returning invoke: the Java result arrives already as a managed bool, with no
			// handle to release.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
		}

		/// <summary>
		/// Cached delegate for the antenna tuning query, which reports through a completion object.
		/// </summary>
		static Delegate cb_getAntennaTuning_Lcom_dratanex_api_Ugi_GetAntennaTuningCompletion_;
		static Delegate GetGetAntennaTuning_Lcom_dratanex_api_Ugi_GetAntennaTuningCompletion_Handler ()
		{
			if (cb_getAntennaTuning_Lcom_dratanex_api_Ugi_GetAntennaTuningCompletion_ == null)
				cb_getAntennaTuning_Lcom_dratanex_api_Ugi_GetAntennaTuningCompletion_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_GetAntennaTuning_Lcom_dratanex_api_Ugi_GetAntennaTuningCompletion_);
			return cb_getAntennaTuning_Lcom_dratanex_api_Ugi_GetAntennaTuningCompletion_;
		}

		static void n_GetAntennaTuning_Lcom_dratanex_api_Ugi_GetAntennaTuningCompletion_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The completion may be null; the virtual method receives it as null then.
			global::TalviRio.Ugi.IGetAntennaTuningCompletion? p0 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IGetAntennaTuningCompletion> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.GetAntennaTuning (p0);
		}
		[global::Android.Runtime.Register("getAntennaTuning", "(Lcom/dratanex/api/Ugi$GetAntennaTuningCompletion;)V", "GetGetAntennaTuning_Lcom_dratanex_api_Ugi_GetAntennaTuningCompletion_Handler")]

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/method[@name='getAntennaTuning' and count(parameter)=1 and parameter[1][@type='com.dratanex.api.Veldaria.GetAntennaTuningCompletion']]"
		public virtual unsafe void GetAntennaTuning (global::TalviRio.Ugi.IGetAntennaTuningCompletion? p0)
		{
			const string __id = "getAntennaTuning.(Lcom/dratanex/api/Ugi$GetAntennaTuningCompletion;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Null completion becomes a Java null; otherwise its handle is passed.
			__args [0] = new JniArgumentValue (((p0 is null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle));
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// Keeps the completion wrapper alive until the Java call has returned.
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Cached delegate for the audio configuration query, which returns an object instead of
		/// reporting through a completion.
		/// </summary>
		static Delegate cb_getAudioConfigurationSource;
		static Delegate GetGetAudioConfigurationSourceHandler ()
		{
			if (cb_getAudioConfigurationSource == null)
				cb_getAudioConfigurationSource = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAudioConfigurationSource);
			return cb_getAudioConfigurationSource;
		}

		static IntPtr n_GetAudioConfigurationSource (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed result is converted to a new local reference for Java to receive; a null
			// result becomes a Java null.
			return JNIEnv.ToLocalJniHandle (__this.GetAudioConfigurationSource ());
		}
		[global::Android.Runtime.Register("getAudioConfigurationSource", "()Lcom/dratanex/api/Ugi$AudioConfigurationSource;", "GetGetAudioConfigurationSourceHandler")]

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/method[@name='getAudioConfigurationSource' and count(parameter)=0]"
		public virtual unsafe global::TalviRio.Ugi.AudioConfigurationSource GetAudioConfigurationSource ()
		{
			const string __id = "getAudioConfigurationSource.()Lcom/dratanex/api/Ugi$AudioConfigurationSource;";

				// Object-returning invoke with no arguments.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef gives the returned local reference to the wrapper, which takes
				// over its release.
				return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.AudioConfigurationSource> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached delegate for the battery info query.
		/// </summary>
		static Delegate cb_getBatteryInfo_Lcom_dratanex_api_Ugi_GetBatteryInfoCompletion_;
		static Delegate GetGetBatteryInfo_Lcom_dratanex_api_Ugi_GetBatteryInfoCompletion_Handler ()
		{
			if (cb_getBatteryInfo_Lcom_dratanex_api_Ugi_GetBatteryInfoCompletion_ == null)
				cb_getBatteryInfo_Lcom_dratanex_api_Ugi_GetBatteryInfoCompletion_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_GetBatteryInfo_Lcom_dratanex_api_Ugi_GetBatteryInfoCompletion_);
			return cb_getBatteryInfo_Lcom_dratanex_api_Ugi_GetBatteryInfoCompletion_;
		}

		/// <summary>
		/// Unwraps receiver and completion, then dispatches through the virtual method.
		/// </summary>
		static void n_GetBatteryInfo_Lcom_dratanex_api_Ugi_GetBatteryInfoCompletion_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::TalviRio.Ugi.IGetBatteryInfoCompletion? p0 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IGetBatteryInfoCompletion> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.GetBatteryInfo (p0);
		}
		[global::Android.Runtime.Register("getBatteryInfo", "(Lcom/dratanex/api/Ugi$GetBatteryInfoCompletion;)V", "GetGetBatteryInfo_Lcom_dratanex_api_Ugi_GetBatteryInfoCompletion_Handler")]

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/method[@name='getBatteryInfo' and count(parameter)=1 and parameter[1][@type='com.dratanex.api.Veldaria.GetBatteryInfoCompletion']]"
		public virtual unsafe void GetBatteryInfo (global::TalviRio.Ugi.IGetBatteryInfoCompletion? p0)
		{
			const string __id = "getBatteryInfo.(Lcom/dratanex/api/Ugi$GetBatteryInfoCompletion;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null completion is sent as a Java null.
			__args [0] = new JniArgumentValue (((p0 is null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle));
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// The completion wrapper stays reachable until Java has returned from the call.
			GC.KeepAlive (p0);
		}

	}
}
