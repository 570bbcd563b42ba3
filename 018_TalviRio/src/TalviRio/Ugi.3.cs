/*
 * Exposes the Java class Ugi to C#. Each Java method gets a public C# method that packs its
 * arguments into JNI values and invokes the Java method through _members, using a
 * name-plus-signature id. Any returned reference is then turned back into a managed wrapper.
 * Overridable methods also get a cached delegate and a static n_ trampoline, so a Java call on an
 * object whose class is a C# subclass lands in the C# override. Static methods such as
 * CreateSingleton and the byteProtocolHandlerHelper_ group have no such path. Argument wrappers
 * are kept reachable until each Java call returns.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace TalviRio {
	public partial class Ugi : global::Java.Lang.Object {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='activityUpdateHandleScreenRotation' and count(parameter)=3 and parameter[1][@type='android.app.Activity'] and parameter[2][@type='boolean'] and parameter[3][@type='boolean']]"
		[Register ("activityUpdateHandleScreenRotation", "(Landroid/app/Activity;ZZ)V", "GetActivityUpdateHandleScreenRotation_Landroid_app_Activity_ZZHandler")]
		public virtual unsafe void ActivityUpdateHandleScreenRotation (global::Android.App.Activity p0, bool p1, bool p2)
		{
			// The id joins the Java method name to its JNI signature, and _members uses it to look
			// up the method ID, so it must match the Java declaration exactly. Here
			// (Landroid/app/Activity;ZZ)V means an Activity and two booleans in, and nothing out.
			const string __id = "activityUpdateHandleScreenRotation.(Landroid/app/Activity;ZZ)V";
			// The arguments live on the stack for this call only. The array length must equal the
			// parameter count in the signature, three here.
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			// A null Activity becomes a null JNI reference (IntPtr.Zero). Otherwise the wrapper's
			// existing handle is passed without creating a new reference.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue (p1);
			__args [2] = new JniArgumentValue (p2);
			// When this object's type is Ugi itself, the call is dispatched virtually in Java. For
			// a C# subclass it is made non-virtually, so a C# override that calls base reaches the
			// Java code instead of re-entering itself.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// Keeps the Activity wrapper reachable until Java returns. Without this, the collector
			// could finalize the wrapper and release the handle in __args[0] while Java still uses
			// it.
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Holds the delegate handed to the runtime when Java-side overrides are registered. It
		/// stays null until the handler getter is first called.
		/// </summary>
		static Delegate cb_addActiveStatusListener_Lcom_dratanex_api_Ugi_ActiveStatusListener_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on AddActiveStatusListener, so it is found by name when
		/// a C# subclass of Ugi is registered with Java. No C# code calls it directly, which is why
		/// the unused-member warning is silenced around it.
		/// </summary>
		static Delegate GetAddActiveStatusListener_Lcom_dratanex_api_Ugi_ActiveStatusListener_Handler ()
		{
			// Builds the delegate lazily on first request. JNINativeWrapper.CreateDelegate wraps
			// the trampoline so that a managed exception is not thrown raw across the native
			// boundary.
			if (cb_addActiveStatusListener_Lcom_dratanex_api_Ugi_ActiveStatusListener_ == null)
				cb_addActiveStatusListener_Lcom_dratanex_api_Ugi_ActiveStatusListener_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_AddActiveStatusListener_Lcom_dratanex_api_Ugi_ActiveStatusListener_);
			// Later requests return the cached delegate without building a new one.
			return cb_addActiveStatusListener_Lcom_dratanex_api_Ugi_ActiveStatusListener_;
		}

		/// <summary>
		/// Runs when Java calls addActiveStatusListener on an object backed by a C# subclass.
		/// jnienv and native__this come from JNI and native_p0 is the listener reference. The
		/// IntPtr result is a JNI reference handed back to Java.
		/// </summary>
		static IntPtr n_AddActiveStatusListener_Lcom_dratanex_api_Ugi_ActiveStatusListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer because these references belong to the Java caller for the duration of
			// the call, so the wrapper must not delete them.
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Finds or creates a C# wrapper for the Java listener; a null reference yields null.
			global::TalviRio.Ugi.IActiveStatusListener p0 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IActiveStatusListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Dispatches to the virtual C# method, so a subclass override runs. ToLocalJniHandle
			// makes a new local reference for the returned wrapper, or zero for null, and Java
			// takes it from there.
			return JNIEnv.ToLocalJniHandle (__this.AddActiveStatusListener (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='addActiveStatusListener' and count(parameter)=1 and parameter[1][@type='com.dratanex.api.Ugi.ActiveStatusListener']]"
		[Register ("addActiveStatusListener", "(Lcom/dratanex/api/Ugi$ActiveStatusListener;)Lcom/dratanex/api/Ugi$ActiveStatusListener;", "GetAddActiveStatusListener_Lcom_dratanex_api_Ugi_ActiveStatusListener_Handler")]
		public virtual unsafe global::TalviRio.Ugi.IActiveStatusListener AddActiveStatusListener (global::TalviRio.Ugi.IActiveStatusListener p0)
		{
			// The signature both takes and returns an Ugi$ActiveStatusListener, which is why the
			// C# method returns the same interface type.
			const string __id = "addActiveStatusListener.(Lcom/dratanex/api/Ugi$ActiveStatusListener;)Lcom/dratanex/api/Ugi$ActiveStatusListener;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The cast reaches Handle through Java.Lang.Object. An IActiveStatusListener
			// implementation that does not derive from Java.Lang.Object throws
			// InvalidCastException here.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// The Java call yields a local reference. TransferLocalRef gives it to GetObject,
			// which takes ownership, so no DeleteLocalRef follows. A null Java result gives a null
			// C# result.
			global::TalviRio.Ugi.IActiveStatusListener __ret = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IActiveStatusListener> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
			// Keeps the listener wrapper reachable until Java has finished with the handle passed
			// in __args[0].
			GC.KeepAlive (p0);
			return __ret;
		}

		/// <summary>
		/// Same lazy cache as for active-status listeners, here for addConnectionStateListener.
		/// </summary>
		static Delegate cb_addConnectionStateListener_Lcom_dratanex_api_Ugi_ConnectionStateListener_;
#pragma warning disable 0169
		static Delegate GetAddConnectionStateListener_Lcom_dratanex_api_Ugi_ConnectionStateListener_Handler ()
		{
			if (cb_addConnectionStateListener_Lcom_dratanex_api_Ugi_ConnectionStateListener_ == null)
				cb_addConnectionStateListener_Lcom_dratanex_api_Ugi_ConnectionStateListener_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_AddConnectionStateListener_Lcom_dratanex_api_Ugi_ConnectionStateListener_);
			return cb_addConnectionStateListener_Lcom_dratanex_api_Ugi_ConnectionStateListener_;
		}

		/// <summary>
		/// Java-side entry for addConnectionStateListener on a C# subclass. It wraps both
		/// references without taking ownership and returns a fresh local reference for the
		/// override's result.
		/// </summary>
		static IntPtr n_AddConnectionStateListener_Lcom_dratanex_api_Ugi_ConnectionStateListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::TalviRio.Ugi.IConnectionStateListener p0 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IConnectionStateListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.AddConnectionStateListener (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='addConnectionStateListener' and count(parameter)=1 and parameter[1][@type='com.dratanex.api.Ugi.ConnectionStateListener']]"
		[Register ("addConnectionStateListener", "(Lcom/dratanex/api/Ugi$ConnectionStateListener;)Lcom/dratanex/api/Ugi$ConnectionStateListener;", "GetAddConnectionStateListener_Lcom_dratanex_api_Ugi_ConnectionStateListener_Handler")]
		public virtual unsafe global::TalviRio.Ugi.IConnectionStateListener AddConnectionStateListener (global::TalviRio.Ugi.IConnectionStateListener p0)
		{
			const string __id = "addConnectionStateListener.(Lcom/dratanex/api/Ugi$ConnectionStateListener;)Lcom/dratanex/api/Ugi$ConnectionStateListener;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Null gives IntPtr.Zero; any other listener must derive from Java.Lang.Object for the
			// cast to succeed.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Ownership of the returned local reference passes to the wrapper, as in
			// AddActiveStatusListener.
			global::TalviRio.Ugi.IConnectionStateListener __ret = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IConnectionStateListener> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
			GC.KeepAlive (p0);
			return __ret;
		}

		/// <summary>
		/// Cache for addInventoryStateListener, whose Java parameter is a plain java.lang.Runnable
		/// rather than a dedicated listener type.
		/// </summary>
		static Delegate cb_addInventoryStateListener_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetAddInventoryStateListener_Ljava_lang_Runnable_Handler ()
		{
			if (cb_addInventoryStateListener_Ljava_lang_Runnable_ == null)
				cb_addInventoryStateListener_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_AddInventoryStateListener_Ljava_lang_Runnable_);
			return cb_addInventoryStateListener_Ljava_lang_Runnable_;
		}

		static IntPtr n_AddInventoryStateListener_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Runnable arrives as Java.Lang.IRunnable, so a C# override receives the
			// interface, not a concrete class.
			global::Java.Lang.IRunnable p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.AddInventoryStateListener (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='addInventoryStateListener' and count(parameter)=1 and parameter[1][@type='java.lang.Runnable']]"
		[Register ("addInventoryStateListener", "(Ljava/lang/Runnable;)Ljava/lang/Object;", "GetAddInventoryStateListener_Ljava_lang_Runnable_Handler")]
		public virtual unsafe global::Java.Lang.Object AddInventoryStateListener (global::Java.Lang.IRunnable p0)
		{
			// This Java signature returns java.lang.Object, unlike the other add methods. The
			// result is therefore typed as Java.Lang.Object, and callers must convert it
			// themselves.
			const string __id = "addInventoryStateListener.(Ljava/lang/Runnable;)Ljava/lang/Object;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// GetObject is asked only for Java.Lang.Object, so the wrapper's C# type does not
			// depend on the Java object's interfaces.
			global::Java.Lang.Object __ret = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
			GC.KeepAlive (p0);
			return __ret;
		}

		/// <summary>
		/// Cache for addOnCurrentActivityChangedListener, which also takes a Runnable.
		/// </summary>
		static Delegate cb_addOnCurrentActivityChangedListener_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetAddOnCurrentActivityChangedListener_Ljava_lang_Runnable_Handler ()
		{
			if (cb_addOnCurrentActivityChangedListener_Ljava_lang_Runnable_ == null)
				cb_addOnCurrentActivityChangedListener_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_AddOnCurrentActivityChangedListener_Ljava_lang_Runnable_);
			return cb_addOnCurrentActivityChangedListener_Ljava_lang_Runnable_;
		}

		static IntPtr n_AddOnCurrentActivityChangedListener_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// The instance wrapper is looked up from native__this with DoNotTransfer, as in the
			// other trampolines.
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.AddOnCurrentActivityChangedListener (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='addOnCurrentActivityChangedListener' and count(parameter)=1 and parameter[1][@type='java.lang.Runnable']]"
		[Register ("addOnCurrentActivityChangedListener", "(Ljava/lang/Runnable;)Ljava/lang/Runnable;", "GetAddOnCurrentActivityChangedListener_Ljava_lang_Runnable_Handler")]
		public virtual unsafe global::Java.Lang.IRunnable AddOnCurrentActivityChangedListener (global::Java.Lang.IRunnable p0)
		{
			// The Java method takes and returns a Runnable, so the result is typed as IRunnable.
			const string __id = "addOnCurrentActivityChangedListener.(Ljava/lang/Runnable;)Ljava/lang/Runnable;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// A null Java result maps to null; otherwise the returned local reference is owned and
			// released by the wrapper.
			global::Java.Lang.IRunnable __ret = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
			GC.KeepAlive (p0);
			return __ret;
		}

		/// <summary>
		/// Cache for addOnPD67TriggerButtonChangedListener, whose argument and return value are
		/// both Ugi$PD67TriggerButtonChangedListener.
		/// </summary>
		static Delegate cb_addOnPD67TriggerButtonChangedListener_Lcom_dratanex_api_Ugi_PD67TriggerButtonChangedListener_;
#pragma warning disable 0169
		static Delegate GetAddOnPD67TriggerButtonChangedListener_Lcom_dratanex_api_Ugi_PD67TriggerButtonChangedListener_Handler ()
		{
			if (cb_addOnPD67TriggerButtonChangedListener_Lcom_dratanex_api_Ugi_PD67TriggerButtonChangedListener_ == null)
				cb_addOnPD67TriggerButtonChangedListener_Lcom_dratanex_api_Ugi_PD67TriggerButtonChangedListener_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_AddOnPD67TriggerButtonChangedListener_Lcom_dratanex_api_Ugi_PD67TriggerButtonChangedListener_);
			return cb_addOnPD67TriggerButtonChangedListener_Lcom_dratanex_api_Ugi_PD67TriggerButtonChangedListener_;
		}

		static IntPtr n_AddOnPD67TriggerButtonChangedListener_Lcom_dratanex_api_Ugi_PD67TriggerButtonChangedListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The listener is wrapped as IPD67TriggerButtonChangedListener without taking
			// ownership of native_p0.
			global::TalviRio.Ugi.IPD67TriggerButtonChangedListener p0 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IPD67TriggerButtonChangedListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.AddOnPD67TriggerButtonChangedListener (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='addOnPD67TriggerButtonChangedListener' and count(parameter)=1 and parameter[1][@type='com.dratanex.api.Ugi.PD67TriggerButtonChangedListener']]"
		[Register ("addOnPD67TriggerButtonChangedListener", "(Lcom/dratanex/api/Ugi$PD67TriggerButtonChangedListener;)Lcom/dratanex/api/Ugi$PD67TriggerButtonChangedListener;", "GetAddOnPD67TriggerButtonChangedListener_Lcom_dratanex_api_Ugi_PD67TriggerButtonChangedListener_Handler")]
		public virtual unsafe global::TalviRio.Ugi.IPD67TriggerButtonChangedListener AddOnPD67TriggerButtonChangedListener (global::TalviRio.Ugi.IPD67TriggerButtonChangedListener p0)
		{
			// The id must name the nested Java type with $, as in
			// Ugi$PD67TriggerButtonChangedListener, or the method lookup fails.
			const string __id = "addOnPD67TriggerButtonChangedListener.(Lcom/dratanex/api/Ugi$PD67TriggerButtonChangedListener;)Lcom/dratanex/api/Ugi$PD67TriggerButtonChangedListener;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// The returned listener is wrapped under the same interface type it was registered as.
			global::TalviRio.Ugi.IPD67TriggerButtonChangedListener __ret = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IPD67TriggerButtonChangedListener> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
			GC.KeepAlive (p0);
			return __ret;
		}

		/// <summary>
		/// Cache for appOrServiceIsActive. With no arguments and a void result, the delegate type
		/// is Action&lt;IntPtr, IntPtr&gt;: just the environment and the object.
		/// </summary>
		static Delegate cb_appOrServiceIsActive;
#pragma warning disable 0169
		static Delegate GetAppOrServiceIsActiveHandler ()
		{
			if (cb_appOrServiceIsActive == null)
				cb_appOrServiceIsActive = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_AppOrServiceIsActive);
			return cb_appOrServiceIsActive;
		}

		/// <summary>
		/// Java calls this on a C# subclass instance; there is nothing to convert and nothing to
		/// return.
		/// </summary>
		static void n_AppOrServiceIsActive (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.AppOrServiceIsActive ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='appOrServiceIsActive' and count(parameter)=0]"
		[Register ("appOrServiceIsActive", "()V", "GetAppOrServiceIsActiveHandler")]
		public virtual unsafe void AppOrServiceIsActive ()
		{
			const string __id = "appOrServiceIsActive.()V";
			// Passes null for the argument pointer because the ()V signature takes no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Cache for appOrServiceIsNotActive, the counterpart to appOrServiceIsActive.
		/// </summary>
		static Delegate cb_appOrServiceIsNotActive;
#pragma warning disable 0169
		static Delegate GetAppOrServiceIsNotActiveHandler ()
		{
			if (cb_appOrServiceIsNotActive == null)
				cb_appOrServiceIsNotActive = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_AppOrServiceIsNotActive);
			return cb_appOrServiceIsNotActive;
		}

		static void n_AppOrServiceIsNotActive (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards to the virtual method so a C# override sees the call.
			__this.AppOrServiceIsNotActive ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='appOrServiceIsNotActive' and count(parameter)=0]"
		[Register ("appOrServiceIsNotActive", "()V", "GetAppOrServiceIsNotActiveHandler")]
		public virtual unsafe void AppOrServiceIsNotActive ()
		{
			const string __id = "appOrServiceIsNotActive.()V";
			// No arguments, so null is passed instead of an argument array.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Cache for authenticateGrokker. The delegate takes four IntPtrs: environment, object, the
		/// Java string and the completion object.
		/// </summary>
		static Delegate cb_authenticateGrokker_Ljava_lang_String_Lcom_dratanex_api_Ugi_SetGrokkerPasswordCompletion_;
#pragma warning disable 0169
		static Delegate GetAuthenticateGrokker_Ljava_lang_String_Lcom_dratanex_api_Ugi_SetGrokkerPasswordCompletion_Handler ()
		{
			if (cb_authenticateGrokker_Ljava_lang_String_Lcom_dratanex_api_Ugi_SetGrokkerPasswordCompletion_ == null)
				cb_authenticateGrokker_Ljava_lang_String_Lcom_dratanex_api_Ugi_SetGrokkerPasswordCompletion_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_AuthenticateGrokker_Ljava_lang_String_Lcom_dratanex_api_Ugi_SetGrokkerPasswordCompletion_);
			return cb_authenticateGrokker_Ljava_lang_String_Lcom_dratanex_api_Ugi_SetGrokkerPasswordCompletion_;
		}

		static void n_AuthenticateGrokker_Ljava_lang_String_Lcom_dratanex_api_Ugi_SetGrokkerPasswordCompletion_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// JNIEnv.GetString copies the Java string into a C# string. DoNotTransfer leaves the
			// Java reference with the caller, and a null reference gives null.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The completion object is wrapped as ISetGrokkerPasswordCompletion for the override
			// to call back through.
			global::TalviRio.Ugi.ISetGrokkerPasswordCompletion p1 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.ISetGrokkerPasswordCompletion> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.AuthenticateGrokker (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='authenticateGrokker' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.dratanex.api.Ugi.SetGrokkerPasswordCompletion']]"
		[Register ("authenticateGrokker", "(Ljava/lang/String;Lcom/dratanex/api/Ugi$SetGrokkerPasswordCompletion;)V", "GetAuthenticateGrokker_Ljava_lang_String_Lcom_dratanex_api_Ugi_SetGrokkerPasswordCompletion_Handler")]
		public virtual unsafe void AuthenticateGrokker (string p0, global::TalviRio.Ugi.ISetGrokkerPasswordCompletion p1)
		{
			const string __id = "authenticateGrokker.(Ljava/lang/String;Lcom/dratanex/api/Ugi$SetGrokkerPasswordCompletion;)V";
			// A C# string has no Java handle, unlike the object arguments, so a new Java string is
			// created as a local reference before the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The finally block deletes that local reference even when the Java method throws.
			// Otherwise repeated failing calls would leave Java strings in the local reference
			// table.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				// The completion object is passed as an existing handle, so only the string needs
				// cleanup.
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Releases the Java string made for p0; native_p0 must not be used after this.
				JNIEnv.DeleteLocalRef (native_p0);
				// Sits in finally so the completion wrapper stays reachable through the call on
				// every exit path. p0 needs no KeepAlive because Java holds its own copy of the
				// string.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cache for automaticCheckForFirmwareUpdate. The Java method returns void, so any outcome
		/// can only reach the caller through the completion object.
		/// </summary>
		static Delegate cb_automaticCheckForFirmwareUpdate_Lcom_dratanex_api_Ugi_AutomaticCheckForFirmwareUpdateCompletion_;
#pragma warning disable 0169
		static Delegate GetAutomaticCheckForFirmwareUpdate_Lcom_dratanex_api_Ugi_AutomaticCheckForFirmwareUpdateCompletion_Handler ()
		{
			if (cb_automaticCheckForFirmwareUpdate_Lcom_dratanex_api_Ugi_AutomaticCheckForFirmwareUpdateCompletion_ == null)
				cb_automaticCheckForFirmwareUpdate_Lcom_dratanex_api_Ugi_AutomaticCheckForFirmwareUpdateCompletion_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AutomaticCheckForFirmwareUpdate_Lcom_dratanex_api_Ugi_AutomaticCheckForFirmwareUpdateCompletion_);
			return cb_automaticCheckForFirmwareUpdate_Lcom_dratanex_api_Ugi_AutomaticCheckForFirmwareUpdateCompletion_;
		}

		static void n_AutomaticCheckForFirmwareUpdate_Lcom_dratanex_api_Ugi_AutomaticCheckForFirmwareUpdateCompletion_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::TalviRio.Ugi.IAutomaticCheckForFirmwareUpdateCompletion p0 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IAutomaticCheckForFirmwareUpdateCompletion> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Forwards the wrapped completion to the virtual C# method.
			__this.AutomaticCheckForFirmwareUpdate (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='automaticCheckForFirmwareUpdate' and count(parameter)=1 and parameter[1][@type='com.dratanex.api.Ugi.AutomaticCheckForFirmwareUpdateCompletion']]"
		[Register ("automaticCheckForFirmwareUpdate", "(Lcom/dratanex/api/Ugi$AutomaticCheckForFirmwareUpdateCompletion;)V", "GetAutomaticCheckForFirmwareUpdate_Lcom_dratanex_api_Ugi_AutomaticCheckForFirmwareUpdateCompletion_Handler")]
		public virtual unsafe void AutomaticCheckForFirmwareUpdate (global::TalviRio.Ugi.IAutomaticCheckForFirmwareUpdateCompletion p0)
		{
			const string __id = "automaticCheckForFirmwareUpdate.(Lcom/dratanex/api/Ugi$AutomaticCheckForFirmwareUpdateCompletion;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Nothing is returned; the completion is the only channel back to the caller.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Cache for barcodeScan. Its delegate is Func&lt;..., bool&gt; because the Java Z result
		/// maps to a C# bool.
		/// </summary>
		static Delegate cb_barcodeScan_Lcom_dratanex_api_UgiBarcodeConfiguration_Lcom_dratanex_api_Ugi_BarcodeScanCompletion_;
#pragma warning disable 0169
		static Delegate GetBarcodeScan_Lcom_dratanex_api_UgiBarcodeConfiguration_Lcom_dratanex_api_Ugi_BarcodeScanCompletion_Handler ()
		{
			if (cb_barcodeScan_Lcom_dratanex_api_UgiBarcodeConfiguration_Lcom_dratanex_api_Ugi_BarcodeScanCompletion_ == null)
				cb_barcodeScan_Lcom_dratanex_api_UgiBarcodeConfiguration_Lcom_dratanex_api_Ugi_BarcodeScanCompletion_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_BarcodeScan_Lcom_dratanex_api_UgiBarcodeConfiguration_Lcom_dratanex_api_Ugi_BarcodeScanCompletion_);
			return cb_barcodeScan_Lcom_dratanex_api_UgiBarcodeConfiguration_Lcom_dratanex_api_Ugi_BarcodeScanCompletion_;
		}

		static bool n_BarcodeScan_Lcom_dratanex_api_UgiBarcodeConfiguration_Lcom_dratanex_api_Ugi_BarcodeScanCompletion_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// UgiBarcodeConfiguration is a class, not an interface, so GetObject yields a wrapper
			// of that class.
			global::TalviRio.UgiBarcodeConfiguration p0 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiBarcodeConfiguration> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::TalviRio.Ugi.IBarcodeScanCompletion p1 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IBarcodeScanCompletion> (native_p1, JniHandleOwnership.DoNotTransfer);
			// The override's bool is returned to Java unchanged.
			return __this.BarcodeScan (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='barcodeScan' and count(parameter)=2 and parameter[1][@type='com.dratanex.api.UgiBarcodeConfiguration'] and parameter[2][@type='com.dratanex.api.Ugi.BarcodeScanCompletion']]"
		[Register ("barcodeScan", "(Lcom/dratanex/api/UgiBarcodeConfiguration;Lcom/dratanex/api/Ugi$BarcodeScanCompletion;)Z", "GetBarcodeScan_Lcom_dratanex_api_UgiBarcodeConfiguration_Lcom_dratanex_api_Ugi_BarcodeScanCompletion_Handler")]
		public virtual unsafe bool BarcodeScan (global::TalviRio.UgiBarcodeConfiguration p0, global::TalviRio.Ugi.IBarcodeScanCompletion p1)
		{
			const string __id = "barcodeScan.(Lcom/dratanex/api/UgiBarcodeConfiguration;Lcom/dratanex/api/Ugi$BarcodeScanCompletion;)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// p0's declared class exposes Handle directly, so no cast is needed, unlike the
			// interface-typed p1.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
			__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			// The result is read before the KeepAlive calls, so both argument wrappers stay
			// reachable until the Java call has returned.
			bool __ret = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='byteProtocolHandlerHelper_byteReceived' and count(parameter)=1 and parameter[1][@type='byte']]"
		[Register ("byteProtocolHandlerHelper_byteReceived", "(B)V", "")]
		public static unsafe void ByteProtocolHandlerHelper_byteReceived (sbyte p0)
		{
			// Static methods register with an empty connector, so they have no callback path and
			// cannot be overridden from C#. Java byte is signed, so the value travels as sbyte in
			// -128..127; a byte value of 200 would be passed as (sbyte)200, which is -56.
			const string __id = "byteProtocolHandlerHelper_byteReceived.(B)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			// StaticMethods calls the Java class itself, with no instance and no virtual dispatch.
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='byteProtocolHandlerHelper_callSubsequentReadTimeout' and count(parameter)=0]"
		[Register ("byteProtocolHandlerHelper_callSubsequentReadTimeout", "()V", "")]
		public static unsafe void ByteProtocolHandlerHelper_callSubsequentReadTimeout ()
		{
			const string __id = "byteProtocolHandlerHelper_callSubsequentReadTimeout.()V";
			// Takes no arguments, so the argument pointer is null.
			_members.StaticMethods.InvokeVoidMethod (__id, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='byteProtocolHandlerHelper_setConnectionState' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("byteProtocolHandlerHelper_setConnectionState", "(Z)V", "")]
		public static unsafe void ByteProtocolHandlerHelper_setConnectionState (bool p0)
		{
			const string __id = "byteProtocolHandlerHelper_setConnectionState.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The C# bool is carried as a JNI boolean.
			__args [0] = new JniArgumentValue (p0);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		}

		/// <summary>
		/// Cache for cancelBarcodeScan, which takes no arguments and returns nothing.
		/// </summary>
		static Delegate cb_cancelBarcodeScan;
#pragma warning disable 0169
		static Delegate GetCancelBarcodeScanHandler ()
		{
			if (cb_cancelBarcodeScan == null)
				cb_cancelBarcodeScan = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_CancelBarcodeScan);
			return cb_cancelBarcodeScan;
		}

		static void n_CancelBarcodeScan (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards to the virtual method so a C# subclass can intercept the cancel.
			__this.CancelBarcodeScan ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='cancelBarcodeScan' and count(parameter)=0]"
		[Register ("cancelBarcodeScan", "()V", "GetCancelBarcodeScanHandler")]
		public virtual unsafe void CancelBarcodeScan ()
		{
			const string __id = "cancelBarcodeScan.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Cache for closeConnection, shaped like cancelBarcodeScan.
		/// </summary>
		static Delegate cb_closeConnection;
#pragma warning disable 0169
		static Delegate GetCloseConnectionHandler ()
		{
			if (cb_closeConnection == null)
				cb_closeConnection = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_CloseConnection);
			return cb_closeConnection;
		}

		static void n_CloseConnection (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.CloseConnection ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='closeConnection' and count(parameter)=0]"
		[Register ("closeConnection", "()V", "GetCloseConnectionHandler")]
		public virtual unsafe void CloseConnection ()
		{
			const string __id = "closeConnection.()V";
			// Invoked with no arguments; virtual or non-virtual dispatch follows the same rule as
			// the other instance calls.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='createSingleton' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("createSingleton", "(Landroid/content/Context;)Lcom/dratanex/api/Ugi;", "")]
		public static unsafe global::TalviRio.Ugi CreateSingleton (global::Android.Content.Context p0)
		{
			// A static factory that returns a Ugi for the given Context.
			const string __id = "createSingleton.(Landroid/content/Context;)Lcom/dratanex/api/Ugi;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// GetObject reuses a C# wrapper already registered for the returned Java object, or
			// creates one, and takes ownership of the local reference. A null Java result gives
			// null.
			global::TalviRio.Ugi __ret = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (_members.StaticMethods.InvokeObjectMethod (__id, __args).Handle, JniHandleOwnership.TransferLocalRef);
			// Keeps the Context wrapper alive until the factory call has returned.
			GC.KeepAlive (p0);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='createSingleton' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.dratanex.api.UgiConfigurationDelegate']]"
		[Register ("createSingleton", "(Landroid/content/Context;Lcom/dratanex/api/UgiConfigurationDelegate;)Lcom/dratanex/api/Ugi;", "")]
		public static unsafe global::TalviRio.Ugi CreateSingleton (global::Android.Content.Context p0, global::TalviRio.IUgiConfigurationDelegate p1)
		{
			// This overload also passes a configuration delegate object to the Java factory.
			const string __id = "createSingleton.(Landroid/content/Context;Lcom/dratanex/api/UgiConfigurationDelegate;)Lcom/dratanex/api/Ugi;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// A non-null IUgiConfigurationDelegate must derive from Java.Lang.Object, or the cast
			// throws before Java is called.
			__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			global::TalviRio.Ugi __ret = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (_members.StaticMethods.InvokeObjectMethod (__id, __args).Handle, JniHandleOwnership.TransferLocalRef);
			GC.KeepAlive (p0);
			// Both argument wrappers are pinned through the call, not just the Context.
			GC.KeepAlive (p1);
			return __ret;
		}

		/// <summary>
		/// Cache for debug_getForceFirmwareUpdateToPreviousVersion, a getter whose delegate is
		/// Func&lt;IntPtr, IntPtr, bool&gt;.
		/// </summary>
		static Delegate cb_debug_getForceFirmwareUpdateToPreviousVersion;
#pragma warning disable 0169
		static Delegate GetDebug_getForceFirmwareUpdateToPreviousVersionHandler ()
		{
			if (cb_debug_getForceFirmwareUpdateToPreviousVersion == null)
				cb_debug_getForceFirmwareUpdateToPreviousVersion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_Debug_getForceFirmwareUpdateToPreviousVersion);
			return cb_debug_getForceFirmwareUpdateToPreviousVersion;
		}

		/// <summary>
		/// Java-side entry that returns the override's bool straight to Java.
		/// </summary>
		static bool n_Debug_getForceFirmwareUpdateToPreviousVersion (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Debug_getForceFirmwareUpdateToPreviousVersion ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='debug_getForceFirmwareUpdateToPreviousVersion' and count(parameter)=0]"
		[Register ("debug_getForceFirmwareUpdateToPreviousVersion", "()Z", "GetDebug_getForceFirmwareUpdateToPreviousVersionHandler")]
		public virtual unsafe bool Debug_getForceFirmwareUpdateToPreviousVersion ()
		{
			const string __id = "debug_getForceFirmwareUpdateToPreviousVersion.()Z";
			// No arguments to pin, so the Java result is returned directly with no KeepAlive.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
		}

		/// <summary>
		/// Cache for debug_setBatteryPercentageAdjustment. Its Java signature takes an int and then
		/// an Ugi$DebugBattTempCompletion.
		/// </summary>
		static Delegate cb_debug_setBatteryPercentageAdjustment_ILcom_dratanex_api_Ugi_DebugBattTempCompletion_;
#pragma warning disable 0169
		static Delegate GetDebug_setBatteryPercentageAdjustment_ILcom_dratanex_api_Ugi_DebugBattTempCompletion_Handler ()
		{
			// The delegate is Action<IntPtr, IntPtr, int, IntPtr>. The Java int arrives by value
			// as a C# int with no conversion, between the object handle and the completion
			// reference, and nothing is returned.
			if (cb_debug_setBatteryPercentageAdjustment_ILcom_dratanex_api_Ugi_DebugBattTempCompletion_ == null)
				cb_debug_setBatteryPercentageAdjustment_ILcom_dratanex_api_Ugi_DebugBattTempCompletion_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, IntPtr>) n_Debug_setBatteryPercentageAdjustment_ILcom_dratanex_api_Ugi_DebugBattTempCompletion_);
			// Later registrations reuse the same cached delegate.
			return cb_debug_setBatteryPercentageAdjustment_ILcom_dratanex_api_Ugi_DebugBattTempCompletion_;
		}
#pragma warning restore 0169
	}
}
