/*
 * Wraps a set of instance methods of the Java class `Ugi` so C# can call them, and lets Java call
 * back into C# overrides of them. Each Java method has two paths. In the first, a public virtual
 * C# method packs its arguments into a stack array of `JniArgumentValue` and invokes the Java
 * method through `_members.InstanceMethods`, using a name-and-signature id. In the second, Java
 * calls a static `n_` method, reached through a delegate that a `Get...Handler` method creates
 * once and caches in a static `cb_` field. That `n_` method wraps the raw JNI handles as managed
 * objects and calls the virtual method, so an override in a subclass runs. The `Register`
 * attribute on each public method ties the Java name, the JNI signature and the handler-getter
 * name together.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace TalviRio
{
	public partial class Ugi
	{
		/// <summary>
		/// The three strings must match the Java method name, its JNI signature and the name of the
		/// handler getter. The signature `(IIL…;)V` here means two ints and one completion object,
		/// with a void return. A mismatch means the method lookup or the callback registration
		/// cannot find its target.
		/// </summary>
		[Register ("provisionSetStatus", "(IILcom/dratanex/api/Ugi$ProvisionCompletion;)V", "GetProvisionSetStatus_IILcom_dratanex_api_Ugi_ProvisionCompletion_Handler")]
		public virtual unsafe void ProvisionSetStatus (int p0, int p1, global::TalviRio.Ugi.IProvisionCompletion p2)
		{
			// The id is the Java name and the JNI signature joined by a dot. `_members` uses it to
			// find the Java method, so it must agree exactly with the `Register` attribute.
			const string __id = "provisionSetStatus.(IILcom/dratanex/api/Ugi$ProvisionCompletion;)V";
			try {
				// There is one slot per Java parameter, three here, in the same order as the
				// signature. The slots live on the stack, so nothing needs freeing after the call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				// A null listener is sent as `IntPtr.Zero`, which Java sees as null. Otherwise the
				// interface is cast to `Java.Lang.Object` to reach its JNI handle. The cast only
				// succeeds when the implementing object derives from `Java.Lang.Object`.
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// This keeps `p2` reachable until the Java call has returned, so its handle,
				// already copied into the argument array, stays valid for the whole call.
				GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// This caches the delegate that Java invokes for `release`. It stays null until
		/// `GetReleaseHandler` runs for the first time.
		/// </summary>
		static Delegate cb_release;
#pragma warning disable 0169
		/// <summary>
		/// The name of this getter is the third string in `Release`'s `Register` attribute. It
		/// builds the delegate on first use and returns the same instance on later calls.
		/// </summary>
		static Delegate GetReleaseHandler ()
		{
			if (cb_release == null)
				cb_release = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Release);
			return cb_release;
		}

		/// <summary>
		/// Java enters here when it calls `release` on an object backed by C#. `DoNotTransfer`
		/// leaves the caller's reference with Java, and `Release` is called virtually so an
		/// override runs.
		/// </summary>
		static void n_Release (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Release ();
		}
#pragma warning restore 0169

		[Register ("release", "()V", "GetReleaseHandler")]
		public virtual unsafe void Release ()
		{
			// With no parameters, the argument pointer below is null instead of a stack array.
			const string __id = "release.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// This caches the callback delegate for `removeActiveStatusListener`. It is filled the
		/// first time its getter runs.
		/// </summary>
		static Delegate cb_removeActiveStatusListener_Lcom_dratanex_api_Ugi_ActiveStatusListener_;
		static Delegate GetRemoveActiveStatusListener_Lcom_dratanex_api_Ugi_ActiveStatusListener_Handler ()
		{
			if (cb_removeActiveStatusListener_Lcom_dratanex_api_Ugi_ActiveStatusListener_ == null)
				cb_removeActiveStatusListener_Lcom_dratanex_api_Ugi_ActiveStatusListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveActiveStatusListener_Lcom_dratanex_api_Ugi_ActiveStatusListener_);
			return cb_removeActiveStatusListener_Lcom_dratanex_api_Ugi_ActiveStatusListener_;
		}

		/// <summary>
		/// The delegate type `Action&lt;IntPtr, IntPtr, IntPtr&gt;` matches this method: the JNI
		/// environment, the receiving object and the listener handle. The listener is wrapped
		/// without taking ownership, then passed to the virtual method.
		/// </summary>
		static void n_RemoveActiveStatusListener_Lcom_dratanex_api_Ugi_ActiveStatusListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::TalviRio.Ugi.IActiveStatusListener p0 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IActiveStatusListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RemoveActiveStatusListener (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// The signature takes one `ActiveStatusListener` and returns void.
		/// </summary>
		[Register ("removeActiveStatusListener", "(Lcom/dratanex/api/Ugi$ActiveStatusListener;)V", "GetRemoveActiveStatusListener_Lcom_dratanex_api_Ugi_ActiveStatusListener_Handler")]
		public virtual unsafe void RemoveActiveStatusListener (global::TalviRio.Ugi.IActiveStatusListener p0)
		{
			const string __id = "removeActiveStatusListener.(Lcom/dratanex/api/Ugi$ActiveStatusListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// This uses the same null-to-zero handling and cast to `Java.Lang.Object` as the
				// other listener methods.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// This caches the callback delegate for `removeConnectionStateListener`, created lazily by
		/// the getter below.
		/// </summary>
		static Delegate cb_removeConnectionStateListener_Lcom_dratanex_api_Ugi_ConnectionStateListener_;
		static Delegate GetRemoveConnectionStateListener_Lcom_dratanex_api_Ugi_ConnectionStateListener_Handler ()
		{
			if (cb_removeConnectionStateListener_Lcom_dratanex_api_Ugi_ConnectionStateListener_ == null)
				cb_removeConnectionStateListener_Lcom_dratanex_api_Ugi_ConnectionStateListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveConnectionStateListener_Lcom_dratanex_api_Ugi_ConnectionStateListener_);
			return cb_removeConnectionStateListener_Lcom_dratanex_api_Ugi_ConnectionStateListener_;
		}

		/// <summary>
		/// This converts the listener handle into the managed `IConnectionStateListener` wrapper
		/// before the virtual call. The handle is not owned here.
		/// </summary>
		static void n_RemoveConnectionStateListener_Lcom_dratanex_api_Ugi_ConnectionStateListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::TalviRio.Ugi.IConnectionStateListener p0 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IConnectionStateListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RemoveConnectionStateListener (p0);
		}
#pragma warning restore 0169

		[Register ("removeConnectionStateListener", "(Lcom/dratanex/api/Ugi$ConnectionStateListener;)V", "GetRemoveConnectionStateListener_Lcom_dratanex_api_Ugi_ConnectionStateListener_Handler")]
		public virtual unsafe void RemoveConnectionStateListener (global::TalviRio.Ugi.IConnectionStateListener p0)
		{
			const string __id = "removeConnectionStateListener.(Lcom/dratanex/api/Ugi$ConnectionStateListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null listener becomes a zero handle, and Java receives null.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// This caches the callback delegate for `removeInventoryStateListener`, whose Java
		/// parameter is typed only as `java.lang.Object`.
		/// </summary>
		static Delegate cb_removeInventoryStateListener_Ljava_lang_Object_;
		static Delegate GetRemoveInventoryStateListener_Ljava_lang_Object_Handler ()
		{
			if (cb_removeInventoryStateListener_Ljava_lang_Object_ == null)
				cb_removeInventoryStateListener_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveInventoryStateListener_Ljava_lang_Object_);
			return cb_removeInventoryStateListener_Ljava_lang_Object_;
		}

		static void n_RemoveInventoryStateListener_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Because the parameter is a plain `java.lang.Object`, it is wrapped as
			// `Java.Lang.Object` and not as any listener interface.
			global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RemoveInventoryStateListener (p0);
		}
#pragma warning restore 0169

		[Register ("removeInventoryStateListener", "(Ljava/lang/Object;)V", "GetRemoveInventoryStateListener_Ljava_lang_Object_Handler")]
		public virtual unsafe void RemoveInventoryStateListener (global::Java.Lang.Object p0)
		{
			const string __id = "removeInventoryStateListener.(Ljava/lang/Object;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// `p0` is already a `Java.Lang.Object`, so its `Handle` is read directly with no
				// cast.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// This caches the callback delegate for `removeOnCurrentActivityChangedListener`, which
		/// takes a `java.lang.Runnable`.
		/// </summary>
		static Delegate cb_removeOnCurrentActivityChangedListener_Ljava_lang_Runnable_;
		static Delegate GetRemoveOnCurrentActivityChangedListener_Ljava_lang_Runnable_Handler ()
		{
			if (cb_removeOnCurrentActivityChangedListener_Ljava_lang_Runnable_ == null)
				cb_removeOnCurrentActivityChangedListener_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveOnCurrentActivityChangedListener_Ljava_lang_Runnable_);
			return cb_removeOnCurrentActivityChangedListener_Ljava_lang_Runnable_;
		}

		static void n_RemoveOnCurrentActivityChangedListener_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The `Runnable` handle is wrapped as `IRunnable`, which is the managed interface for
			// `java.lang.Runnable`.
			global::Java.Lang.IRunnable p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RemoveOnCurrentActivityChangedListener (p0);
		}
#pragma warning restore 0169

		[Register ("removeOnCurrentActivityChangedListener", "(Ljava/lang/Runnable;)V", "GetRemoveOnCurrentActivityChangedListener_Ljava_lang_Runnable_Handler")]
		public virtual unsafe void RemoveOnCurrentActivityChangedListener (global::Java.Lang.IRunnable p0)
		{
			const string __id = "removeOnCurrentActivityChangedListener.(Ljava/lang/Runnable;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The cast to `Java.Lang.Object` supplies the JNI handle for the `IRunnable`
				// argument.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// This caches the callback delegate for `removeOnPD67TriggerButtonChangedListener`.
		/// </summary>
		static Delegate cb_removeOnPD67TriggerButtonChangedListener_Lcom_dratanex_api_Ugi_PD67TriggerButtonChangedListener_;
		static Delegate GetRemoveOnPD67TriggerButtonChangedListener_Lcom_dratanex_api_Ugi_PD67TriggerButtonChangedListener_Handler ()
		{
			if (cb_removeOnPD67TriggerButtonChangedListener_Lcom_dratanex_api_Ugi_PD67TriggerButtonChangedListener_ == null)
				cb_removeOnPD67TriggerButtonChangedListener_Lcom_dratanex_api_Ugi_PD67TriggerButtonChangedListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveOnPD67TriggerButtonChangedListener_Lcom_dratanex_api_Ugi_PD67TriggerButtonChangedListener_);
			return cb_removeOnPD67TriggerButtonChangedListener_Lcom_dratanex_api_Ugi_PD67TriggerButtonChangedListener_;
		}

		static void n_RemoveOnPD67TriggerButtonChangedListener_Lcom_dratanex_api_Ugi_PD67TriggerButtonChangedListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// This wraps the handle as `IPD67TriggerButtonChangedListener` without taking
			// ownership, then forwards it to the virtual method.
			global::TalviRio.Ugi.IPD67TriggerButtonChangedListener p0 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IPD67TriggerButtonChangedListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RemoveOnPD67TriggerButtonChangedListener (p0);
		}
#pragma warning restore 0169

		[Register ("removeOnPD67TriggerButtonChangedListener", "(Lcom/dratanex/api/Ugi$PD67TriggerButtonChangedListener;)V", "GetRemoveOnPD67TriggerButtonChangedListener_Lcom_dratanex_api_Ugi_PD67TriggerButtonChangedListener_Handler")]
		public virtual unsafe void RemoveOnPD67TriggerButtonChangedListener (global::TalviRio.Ugi.IPD67TriggerButtonChangedListener p0)
		{
			const string __id = "removeOnPD67TriggerButtonChangedListener.(Lcom/dratanex/api/Ugi$PD67TriggerButtonChangedListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The same null handling and `Java.Lang.Object` cast apply as for the other
				// listener arguments.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// This caches the callback delegate for `reportConnectionStateAndBatteryInfoPeriodically`.
		/// Unlike the others it returns a value, so the getter casts to `Func` and not `Action`.
		/// </summary>
		static Delegate cb_reportConnectionStateAndBatteryInfoPeriodically_Lcom_dratanex_api_Ugi_ReportConnectionStateAndBatteryInfoPeriodicallyCallback_;
		static Delegate GetReportConnectionStateAndBatteryInfoPeriodically_Lcom_dratanex_api_Ugi_ReportConnectionStateAndBatteryInfoPeriodicallyCallback_Handler ()
		{
			if (cb_reportConnectionStateAndBatteryInfoPeriodically_Lcom_dratanex_api_Ugi_ReportConnectionStateAndBatteryInfoPeriodicallyCallback_ == null)
				cb_reportConnectionStateAndBatteryInfoPeriodically_Lcom_dratanex_api_Ugi_ReportConnectionStateAndBatteryInfoPeriodicallyCallback_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_ReportConnectionStateAndBatteryInfoPeriodically_Lcom_dratanex_api_Ugi_ReportConnectionStateAndBatteryInfoPeriodicallyCallback_);
			return cb_reportConnectionStateAndBatteryInfoPeriodically_Lcom_dratanex_api_Ugi_ReportConnectionStateAndBatteryInfoPeriodicallyCallback_;
		}

		/// <summary>
		/// The return type is `IntPtr` because Java expects an object reference back. The fourth
		/// type argument of the `Func` matches this return value.
		/// </summary>
		static IntPtr n_ReportConnectionStateAndBatteryInfoPeriodically_Lcom_dratanex_api_Ugi_ReportConnectionStateAndBatteryInfoPeriodicallyCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::TalviRio.Ugi.IReportConnectionStateAndBatteryInfoPeriodicallyCallback p0 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IReportConnectionStateAndBatteryInfoPeriodicallyCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			// `ToLocalJniHandle` turns the managed result into a local JNI reference that Java
			// receives as the method's return value. A null result maps to a zero handle.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ReportConnectionStateAndBatteryInfoPeriodically (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// The signature ends in `Ljava/lang/Object;`, so the Java method returns an object,
		/// surfaced in C# as `Java.Lang.Object`.
		/// </summary>
		[Register ("reportConnectionStateAndBatteryInfoPeriodically", "(Lcom/dratanex/api/Ugi$ReportConnectionStateAndBatteryInfoPeriodicallyCallback;)Ljava/lang/Object;", "GetReportConnectionStateAndBatteryInfoPeriodically_Lcom_dratanex_api_Ugi_ReportConnectionStateAndBatteryInfoPeriodicallyCallback_Handler")]
		public virtual unsafe global::Java.Lang.Object ReportConnectionStateAndBatteryInfoPeriodically (global::TalviRio.Ugi.IReportConnectionStateAndBatteryInfoPeriodicallyCallback p0)
		{
			const string __id = "reportConnectionStateAndBatteryInfoPeriodically.(Lcom/dratanex/api/Ugi$ReportConnectionStateAndBatteryInfoPeriodicallyCallback;)Ljava/lang/Object;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// `InvokeVirtualObjectMethod` returns the Java result as a reference, and the line
				// below wraps its handle.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// `TransferLocalRef` hands ownership of the returned local reference to the
				// wrapper, so no separate `DeleteLocalRef` is needed here.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// This caches the callback delegate for `repromptForAutomaticFirmwareUpdateIfAvailable`,
		/// which takes no arguments.
		/// </summary>
		static Delegate cb_repromptForAutomaticFirmwareUpdateIfAvailable;
		static Delegate GetRepromptForAutomaticFirmwareUpdateIfAvailableHandler ()
		{
			if (cb_repromptForAutomaticFirmwareUpdateIfAvailable == null)
				cb_repromptForAutomaticFirmwareUpdateIfAvailable = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RepromptForAutomaticFirmwareUpdateIfAvailable);
			return cb_repromptForAutomaticFirmwareUpdateIfAvailable;
		}

		/// <summary>
		/// This takes only the JNI environment and the receiver, because the Java method has no
		/// parameters.
		/// </summary>
		static void n_RepromptForAutomaticFirmwareUpdateIfAvailable (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RepromptForAutomaticFirmwareUpdateIfAvailable ();
		}
#pragma warning restore 0169

		[Register ("repromptForAutomaticFirmwareUpdateIfAvailable", "()V", "GetRepromptForAutomaticFirmwareUpdateIfAvailableHandler")]
		public virtual unsafe void RepromptForAutomaticFirmwareUpdateIfAvailable ()
		{
			// No arguments are passed, so the argument pointer below is null.
			const string __id = "repromptForAutomaticFirmwareUpdateIfAvailable.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// This caches the callback delegate for `requiresFirmwareVersion`, whose single parameter
		/// is a Java string.
		/// </summary>
		static Delegate cb_requiresFirmwareVersion_Ljava_lang_String_;
		static Delegate GetRequiresFirmwareVersion_Ljava_lang_String_Handler ()
		{
			if (cb_requiresFirmwareVersion_Ljava_lang_String_ == null)
				cb_requiresFirmwareVersion_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RequiresFirmwareVersion_Ljava_lang_String_);
			return cb_requiresFirmwareVersion_Ljava_lang_String_;
		}

		static void n_RequiresFirmwareVersion_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// `GetString` reads the Java string into a .NET string. The reference stays owned by
			// the Java caller.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RequiresFirmwareVersion (p0);
		}
#pragma warning restore 0169

		[Register ("requiresFirmwareVersion", "(Ljava/lang/String;)V", "GetRequiresFirmwareVersion_Ljava_lang_String_Handler")]
		public virtual unsafe void RequiresFirmwareVersion (string p0)
		{
			const string __id = "requiresFirmwareVersion.(Ljava/lang/String;)V";
			// `NewString` creates a local reference holding a Java copy of `p0`. It is created
			// before the `try` block so that the `finally` block only deletes a reference that
			// exists.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Deleting the local reference frees it even if the Java call throws. Repeated
				// calls would otherwise grow the local reference table.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// This caches the callback delegate for `resetGrokker`, which takes one completion object.
		/// </summary>
		static Delegate cb_resetGrokker_Lcom_dratanex_api_Ugi_ResetGrokkerCompletion_;
		static Delegate GetResetGrokker_Lcom_dratanex_api_Ugi_ResetGrokkerCompletion_Handler ()
		{
			if (cb_resetGrokker_Lcom_dratanex_api_Ugi_ResetGrokkerCompletion_ == null)
				cb_resetGrokker_Lcom_dratanex_api_Ugi_ResetGrokkerCompletion_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ResetGrokker_Lcom_dratanex_api_Ugi_ResetGrokkerCompletion_);
			return cb_resetGrokker_Lcom_dratanex_api_Ugi_ResetGrokkerCompletion_;
		}

		static void n_ResetGrokker_Lcom_dratanex_api_Ugi_ResetGrokkerCompletion_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// This wraps the completion handle as `IResetGrokkerCompletion` and passes it to the
			// virtual `ResetGrokker`.
			global::TalviRio.Ugi.IResetGrokkerCompletion p0 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IResetGrokkerCompletion> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ResetGrokker (p0);
		}
#pragma warning restore 0169

		[Register ("resetGrokker", "(Lcom/dratanex/api/Ugi$ResetGrokkerCompletion;)V", "GetResetGrokker_Lcom_dratanex_api_Ugi_ResetGrokkerCompletion_Handler")]
		public virtual unsafe void ResetGrokker (global::TalviRio.Ugi.IResetGrokkerCompletion p0)
		{
			const string __id = "resetGrokker.(Lcom/dratanex/api/Ugi$ResetGrokkerCompletion;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The same null-to-zero mapping and `Java.Lang.Object` cast apply to the
				// completion argument.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// This caches the callback delegate for `setAudioJackLocation`. Its parameter is the
		/// `Ugi.AudioJackLocation` type, not a listener interface.
		/// </summary>
		static Delegate cb_setAudioJackLocation_Lcom_dratanex_api_Ugi_AudioJackLocation_;
		static Delegate GetSetAudioJackLocation_Lcom_dratanex_api_Ugi_AudioJackLocation_Handler ()
		{
			if (cb_setAudioJackLocation_Lcom_dratanex_api_Ugi_AudioJackLocation_ == null)
				cb_setAudioJackLocation_Lcom_dratanex_api_Ugi_AudioJackLocation_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetAudioJackLocation_Lcom_dratanex_api_Ugi_AudioJackLocation_);
			return cb_setAudioJackLocation_Lcom_dratanex_api_Ugi_AudioJackLocation_;
		}

		static void n_SetAudioJackLocation_Lcom_dratanex_api_Ugi_AudioJackLocation_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// `GetObject` is given the concrete `AudioJackLocation` type, and the wrapper does not
			// own the reference.
			global::TalviRio.Ugi.AudioJackLocation p0 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.AudioJackLocation> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetAudioJackLocation (p0);
		}
#pragma warning restore 0169

		[Register ("setAudioJackLocation", "(Lcom/dratanex/api/Ugi$AudioJackLocation;)V", "GetSetAudioJackLocation_Lcom_dratanex_api_Ugi_AudioJackLocation_Handler")]
		public virtual unsafe void SetAudioJackLocation (global::TalviRio.Ugi.AudioJackLocation p0)
		{
			const string __id = "setAudioJackLocation.(Lcom/dratanex/api/Ugi$AudioJackLocation;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// `p0` is cast to `Java.Lang.Object` to read its `Handle`, and a null value
				// becomes a zero handle.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// This caches the callback delegate for `setFoundItemSound`, which takes an array of
		/// `SpeakerTone`.
		/// </summary>
		static Delegate cb_setFoundItemSound_arrayLcom_dratanex_api_Ugi_SpeakerTone_;
		static Delegate GetSetFoundItemSound_arrayLcom_dratanex_api_Ugi_SpeakerTone_Handler ()
		{
			if (cb_setFoundItemSound_arrayLcom_dratanex_api_Ugi_SpeakerTone_ == null)
				cb_setFoundItemSound_arrayLcom_dratanex_api_Ugi_SpeakerTone_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetFoundItemSound_arrayLcom_dratanex_api_Ugi_SpeakerTone_);
			return cb_setFoundItemSound_arrayLcom_dratanex_api_Ugi_SpeakerTone_;
		}

		static void n_SetFoundItemSound_arrayLcom_dratanex_api_Ugi_SpeakerTone_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// `GetArray` builds a managed `SpeakerTone[]` from the Java array's elements, so the
			// C# override works on that managed array.
			global::TalviRio.Ugi.SpeakerTone[] p0 = (global::TalviRio.Ugi.SpeakerTone[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (global::TalviRio.Ugi.SpeakerTone));
			__this.SetFoundItemSound (p0);
			// After the override returns, the managed elements are copied back into the Java
			// array, so element changes made in C# reach the Java caller. A null array has nothing
			// to copy.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		[Register ("setFoundItemSound", "([Lcom/dratanex/api/Ugi$SpeakerTone;)V", "GetSetFoundItemSound_arrayLcom_dratanex_api_Ugi_SpeakerTone_Handler")]
		public virtual unsafe void SetFoundItemSound (global::TalviRio.Ugi.SpeakerTone[] p0)
		{
			const string __id = "setFoundItemSound.([Lcom/dratanex/api/Ugi$SpeakerTone;)V";
			// `NewArray` creates a Java array from `p0`. Its reference is released in the
			// `finally` block below.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// All cleanup happens only for a non-null `p0`. The elements are first copied from
				// the Java array back into `p0`, so changes made by Java show up in the caller's
				// array. The local reference is then deleted.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
					GC.KeepAlive (p0);
				}
			}
		}

		/// <summary>
		/// This caches the callback delegate for `setFoundLastItemSound`, which has the same array
		/// shape as `setFoundItemSound`.
		/// </summary>
		static Delegate cb_setFoundLastItemSound_arrayLcom_dratanex_api_Ugi_SpeakerTone_;
		static Delegate GetSetFoundLastItemSound_arrayLcom_dratanex_api_Ugi_SpeakerTone_Handler ()
		{
			if (cb_setFoundLastItemSound_arrayLcom_dratanex_api_Ugi_SpeakerTone_ == null)
				cb_setFoundLastItemSound_arrayLcom_dratanex_api_Ugi_SpeakerTone_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetFoundLastItemSound_arrayLcom_dratanex_api_Ugi_SpeakerTone_);
			return cb_setFoundLastItemSound_arrayLcom_dratanex_api_Ugi_SpeakerTone_;
		}

		static void n_SetFoundLastItemSound_arrayLcom_dratanex_api_Ugi_SpeakerTone_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java `SpeakerTone` array is copied into a new managed array before the virtual
			// call.
			global::TalviRio.Ugi.SpeakerTone[] p0 = (global::TalviRio.Ugi.SpeakerTone[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (global::TalviRio.Ugi.SpeakerTone));
			__this.SetFoundLastItemSound (p0);
			// Changes the override makes to elements are written back to the Java array, and only
			// when the array is non-null.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		[Register ("setFoundLastItemSound", "([Lcom/dratanex/api/Ugi$SpeakerTone;)V", "GetSetFoundLastItemSound_arrayLcom_dratanex_api_Ugi_SpeakerTone_Handler")]
		public virtual unsafe void SetFoundLastItemSound (global::TalviRio.Ugi.SpeakerTone[] p0)
		{
			const string __id = "setFoundLastItemSound.([Lcom/dratanex/api/Ugi$SpeakerTone;)V";
			// `NewArray` creates the Java copy of `p0` that is passed as the single argument.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// For a non-null `p0`, the Java array's elements are copied back into `p0` before
				// the local reference is deleted and `p0` is kept alive.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
					GC.KeepAlive (p0);
				}
			}
		}

		/// <summary>
		/// This caches the callback delegate for `setGeigerCounterSound`, whose argument is a
		/// `GeigerCounterSound` object.
		/// </summary>
		static Delegate cb_setGeigerCounterSound_Lcom_dratanex_api_Ugi_GeigerCounterSound_;
		static Delegate GetSetGeigerCounterSound_Lcom_dratanex_api_Ugi_GeigerCounterSound_Handler ()
		{
			if (cb_setGeigerCounterSound_Lcom_dratanex_api_Ugi_GeigerCounterSound_ == null)
				cb_setGeigerCounterSound_Lcom_dratanex_api_Ugi_GeigerCounterSound_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetGeigerCounterSound_Lcom_dratanex_api_Ugi_GeigerCounterSound_);
			return cb_setGeigerCounterSound_Lcom_dratanex_api_Ugi_GeigerCounterSound_;
		}

		static void n_SetGeigerCounterSound_Lcom_dratanex_api_Ugi_GeigerCounterSound_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The handle is wrapped as the concrete `GeigerCounterSound` type without taking
			// ownership.
			global::TalviRio.Ugi.GeigerCounterSound p0 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.GeigerCounterSound> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetGeigerCounterSound (p0);
		}
#pragma warning restore 0169

		[Register ("setGeigerCounterSound", "(Lcom/dratanex/api/Ugi$GeigerCounterSound;)V", "GetSetGeigerCounterSound_Lcom_dratanex_api_Ugi_GeigerCounterSound_Handler")]
		public virtual unsafe void SetGeigerCounterSound (global::TalviRio.Ugi.GeigerCounterSound p0)
		{
			const string __id = "setGeigerCounterSound.(Lcom/dratanex/api/Ugi$GeigerCounterSound;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// `GeigerCounterSound` is passed by reading `p0.Handle` directly, with no cast to
				// `Java.Lang.Object`.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// This caches the callback delegate for `setGrokkerPassword`. Its Java method takes a
		/// string and a completion object.
		/// </summary>
		static Delegate cb_setGrokkerPassword_Ljava_lang_String_Lcom_dratanex_api_Ugi_SetGrokkerPasswordCompletion_;
		/// <summary>
		/// The `Action` has four `IntPtr` parameters: the JNI environment, the receiver, the string
		/// handle and the completion handle, in that order.
		/// </summary>
		static Delegate GetSetGrokkerPassword_Ljava_lang_String_Lcom_dratanex_api_Ugi_SetGrokkerPasswordCompletion_Handler ()
		{
			if (cb_setGrokkerPassword_Ljava_lang_String_Lcom_dratanex_api_Ugi_SetGrokkerPasswordCompletion_ == null)
				cb_setGrokkerPassword_Ljava_lang_String_Lcom_dratanex_api_Ugi_SetGrokkerPasswordCompletion_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetGrokkerPassword_Ljava_lang_String_Lcom_dratanex_api_Ugi_SetGrokkerPasswordCompletion_);
			return cb_setGrokkerPassword_Ljava_lang_String_Lcom_dratanex_api_Ugi_SetGrokkerPasswordCompletion_;
		}
	}
}
