/*
 * Binds a Java class's instance methods so C# can call them and C# subclasses can override them:
 * setters for a password, a provisioning flag and a region, start and stop of continuous
 * modulation, three inventory starts, and a connection test. Each method works in two directions.
 * A call from C# packs its arguments into JNI values and goes through the shared _members table by
 * name and signature. A call from Java enters through a static n_ method, reached by a delegate
 * that a Get…Handler method builds once and keeps in a static cb_ field. Every Java reference
 * created for a call is released in a finally block, and managed wrappers are kept alive until the
 * call returns.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace TalviRio
{
	public partial class Ugi : global::Java.Lang.Object {

#pragma warning disable 0169
		/// <summary>
		/// Entry point Java uses when setGrokkerPassword is invoked on an object backed by a C#
		/// subclass. It turns the raw JNI handles back into managed values and forwards them to the
		/// virtual SetGrokkerPassword, so an override receives the call.
		/// </summary>
		static void n_SetGrokkerPassword_Ljava_lang_String_Lcom_dratanex_api_Ugi_SetGrokkerPasswordCompletion_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// DoNotTransfer means the wrapper looks up or creates a peer for the handle but does
			// not take ownership. The reference still belongs to the JNI caller and is freed by
			// Java when the native call returns.
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the Java string into a managed string. The incoming reference stays owned by
			// the caller, so nothing is deleted here.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			// The trailing ! only silences nullable warnings. If Java passes null for the
			// completion, p1 is null, and an override must handle that.
			global::TalviRio.Ugi.ISetGrokkerPasswordCompletion? p1 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.ISetGrokkerPasswordCompletion> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			// Virtual dispatch sends this to the most derived C# override, or to the base method
			// below, which calls back into Java.
			__this.SetGrokkerPassword (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='setGrokkerPassword' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.dratanex.api.Ugi.SetGrokkerPasswordCompletion']]"
		[Register ("setGrokkerPassword", "(Ljava/lang/String;Lcom/dratanex/api/Ugi$SetGrokkerPasswordCompletion;)V", "GetSetGrokkerPassword_Ljava_lang_String_Lcom_dratanex_api_Ugi_SetGrokkerPasswordCompletion_Handler")]
		public virtual unsafe void SetGrokkerPassword (string p0, global::TalviRio.Ugi.ISetGrokkerPasswordCompletion? p1)
		{
			// Key for the member lookup: Java method name, a dot, then the JNI signature. It must
			// match the Register attribute exactly, or the method cannot be resolved.
			const string __id = "setGrokkerPassword.(Ljava/lang/String;Lcom/dratanex/api/Ugi$SetGrokkerPasswordCompletion;)V";
			// Creates a new Java string as a local reference. Local references use a limited
			// per-thread table, so it is deleted in the finally block below.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// Two stack slots, filled in the order of the JNI signature: String first, then
				// the completion object.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				// A null completion is passed to Java as a null reference (IntPtr.Zero). Otherwise
				// the wrapper's existing Java handle is passed, without any new reference being
				// created.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// Virtual invocation: if this object is a C# subclass instance, Java may route the
				// call back through the n_ method above.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Runs even if the Java call throws, so the string's local reference is always
				// released.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the completion wrapper reachable until the Java call has returned.
				// Otherwise the garbage collector could finalize it mid-call and invalidate the
				// handle read at the __args line.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Caches the delegate for the Java-to-C# path of setProvisioningMode. It stays null until
		/// the handler below is first requested.
		/// </summary>
		static Delegate cb_setProvisioningMode_Z;
		/// <summary>
		/// Connector named in the Register attribute of SetProvisioningMode. The runtime calls it
		/// when it needs the native callback for an overriding subclass.
		/// </summary>
		static Delegate GetSetProvisioningMode_ZHandler ()
		{
			// Creates the wrapped delegate only once; later calls return the same instance from
			// the field.
			if (cb_setProvisioningMode_Z == null)
				cb_setProvisioningMode_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetProvisioningMode_Z);
			return cb_setProvisioningMode_Z;
		}

		/// <summary>
		/// A JNI boolean arrives already marshalled as a C# bool, so only the receiver needs
		/// converting before the virtual call.
		/// </summary>
		static void n_SetProvisioningMode_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetProvisioningMode (p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='setProvisioningMode' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setProvisioningMode", "(Z)V", "GetSetProvisioningMode_ZHandler")]
		public virtual unsafe void SetProvisioningMode (bool p0)
		{
			const string __id = "setProvisioningMode.(Z)V";
			// Only a value type is passed, so there is no local reference to delete and no wrapper
			// to keep alive. That is why this method needs no try/finally.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cached delegate for the Java-to-C# path of setRegion, created on first request by the
		/// handler below.
		/// </summary>
		static Delegate cb_setRegion_Ljava_lang_String_Lcom_dratanex_api_Ugi_SetRegionCompletion_;
#pragma warning disable 0169
		static Delegate GetSetRegion_Ljava_lang_String_Lcom_dratanex_api_Ugi_SetRegionCompletion_Handler ()
		{
			if (cb_setRegion_Ljava_lang_String_Lcom_dratanex_api_Ugi_SetRegionCompletion_ == null)
				cb_setRegion_Ljava_lang_String_Lcom_dratanex_api_Ugi_SetRegionCompletion_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetRegion_Ljava_lang_String_Lcom_dratanex_api_Ugi_SetRegionCompletion_);
			return cb_setRegion_Ljava_lang_String_Lcom_dratanex_api_Ugi_SetRegionCompletion_;
		}

		/// <summary>
		/// Entry point for setRegion calls from Java. It converts the string and completion handles
		/// without taking ownership, then dispatches virtually.
		/// </summary>
		static void n_SetRegion_Ljava_lang_String_Lcom_dratanex_api_Ugi_SetRegionCompletion_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			global::TalviRio.Ugi.ISetRegionCompletion? p1 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.ISetRegionCompletion> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			__this.SetRegion (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='setRegion' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.dratanex.api.Ugi.SetRegionCompletion']]"
		[Register ("setRegion", "(Ljava/lang/String;Lcom/dratanex/api/Ugi$SetRegionCompletion;)V", "GetSetRegion_Ljava_lang_String_Lcom_dratanex_api_Ugi_SetRegionCompletion_Handler")]
		public virtual unsafe void SetRegion (string p0, global::TalviRio.Ugi.ISetRegionCompletion? p1)
		{
			const string __id = "setRegion.(Ljava/lang/String;Lcom/dratanex/api/Ugi$SetRegionCompletion;)V";
			// Local reference for the region string, deleted in the finally block so it does not
			// leak when the call throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Releases the string reference on both the normal and the exception path.
				JNIEnv.DeleteLocalRef (native_p0);
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for setUserHasSetRegion. It is distinct from the setRegion field because
		/// each Java signature needs its own callback.
		/// </summary>
		static Delegate cb_setUserHasSetRegion_ZILcom_dratanex_api_Ugi_ProvisionCompletion_;
#pragma warning disable 0169
		static Delegate GetSetUserHasSetRegion_ZILcom_dratanex_api_Ugi_ProvisionCompletion_Handler ()
		{
			if (cb_setUserHasSetRegion_ZILcom_dratanex_api_Ugi_ProvisionCompletion_ == null)
				cb_setUserHasSetRegion_ZILcom_dratanex_api_Ugi_ProvisionCompletion_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool, int, IntPtr>) n_SetUserHasSetRegion_ZILcom_dratanex_api_Ugi_ProvisionCompletion_);
			return cb_setUserHasSetRegion_ZILcom_dratanex_api_Ugi_ProvisionCompletion_;
		}

		/// <summary>
		/// The bool and int arrive by value. Only the completion handle needs to be looked up as a
		/// managed object.
		/// </summary>
		static void n_SetUserHasSetRegion_ZILcom_dratanex_api_Ugi_ProvisionCompletion_ (IntPtr jnienv, IntPtr native__this, bool p0, int p1, IntPtr native_p2)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::TalviRio.Ugi.IProvisionCompletion? p2 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IProvisionCompletion> (native_p2, JniHandleOwnership.DoNotTransfer)!;
			__this.SetUserHasSetRegion (p0, p1, p2);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='setUserHasSetRegion' and count(parameter)=3 and parameter[1][@type='boolean'] and parameter[2][@type='int'] and parameter[3][@type='com.dratanex.api.Ugi.ProvisionCompletion']]"
		[Register ("setUserHasSetRegion", "(ZILcom/dratanex/api/Ugi$ProvisionCompletion;)V", "GetSetUserHasSetRegion_ZILcom_dratanex_api_Ugi_ProvisionCompletion_Handler")]
		public virtual unsafe void SetUserHasSetRegion (bool p0, int p1, global::TalviRio.Ugi.IProvisionCompletion? p2)
		{
			const string __id = "setUserHasSetRegion.(ZILcom/dratanex/api/Ugi$ProvisionCompletion;)V";
			// Three slots matching "(ZIL…;)V": slot 0 is the boolean (Z), slot 1 the int (I), slot
			// 2 the completion object.
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// Only p2 is a managed wrapper around a Java handle. p0 and p1 are plain values, so
			// only p2 must be kept alive.
			GC.KeepAlive (p2);
		}

		/// <summary>
		/// Cached delegate for startContinuousModulation, whose callback takes seven values after
		/// the env and receiver pointers.
		/// </summary>
		static Delegate cb_startContinuousModulation_IZZIDDLjava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetStartContinuousModulation_IZZIDDLjava_lang_Runnable_Handler ()
		{
			if (cb_startContinuousModulation_IZZIDDLjava_lang_Runnable_ == null)
				cb_startContinuousModulation_IZZIDDLjava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, bool, bool, int, double, double, IntPtr>) n_StartContinuousModulation_IZZIDDLjava_lang_Runnable_);
			return cb_startContinuousModulation_IZZIDDLjava_lang_Runnable_;
		}

		static void n_StartContinuousModulation_IZZIDDLjava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, int p0, bool p1, bool p2, int p3, double p4, double p5, IntPtr native_p6)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the Java Runnable as an IRunnable without taking ownership of its reference.
			global::Java.Lang.IRunnable? p6 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p6, JniHandleOwnership.DoNotTransfer)!;
			__this.StartContinuousModulation (p0, p1, p2, p3, p4, p5, p6);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='startContinuousModulation' and count(parameter)=7 and parameter[1][@type='int'] and parameter[2][@type='boolean'] and parameter[3][@type='boolean'] and parameter[4][@type='int'] and parameter[5][@type='double'] and parameter[6][@type='double'] and parameter[7][@type='java.lang.Runnable']]"
		[Register ("startContinuousModulation", "(IZZIDDLjava/lang/Runnable;)V", "GetStartContinuousModulation_IZZIDDLjava_lang_Runnable_Handler")]
		public virtual unsafe void StartContinuousModulation (int p0, bool p1, bool p2, int p3, double p4, double p5, global::Java.Lang.IRunnable? p6)
		{
			const string __id = "startContinuousModulation.(IZZIDDLjava/lang/Runnable;)V";
			// Seven slots in signature order. Swapping, for example, the two doubles p4 and p5
			// would silently pass the values to the wrong Java parameters.
			JniArgumentValue* __args = stackalloc JniArgumentValue [7];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			__args [2] = new JniArgumentValue (p2);
			__args [3] = new JniArgumentValue (p3);
			__args [4] = new JniArgumentValue (p4);
			__args [5] = new JniArgumentValue (p5);
			// A null Runnable is passed as a Java null.
			__args [6] = new JniArgumentValue ((p6 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p6).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// Keeps the Runnable wrapper alive through the call. The numeric arguments need no
			// such step.
			GC.KeepAlive (p6);
		}

		/// <summary>
		/// Callback cache for the two-argument startInventory. Each overload of the same Java name
		/// has its own field and handler because the signatures differ.
		/// </summary>
		static Delegate cb_startInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_;
#pragma warning disable 0169
		static Delegate GetStartInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_Handler ()
		{
			if (cb_startInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_ == null)
				cb_startInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_StartInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_);
			return cb_startInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_;
		}

		/// <summary>
		/// Returns an IntPtr because the Java method returns an object. The managed result must be
		/// handed back as a JNI reference.
		/// </summary>
		static IntPtr n_StartInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::TalviRio.IUgiInventoryDelegate? p0 = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiInventoryDelegate> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			global::TalviRio.UgiRfidConfiguration? p1 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			// Converts the managed UgiInventory into a new local reference for Java to receive. If
			// the override returns null, Java receives null.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.StartInventory (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='startInventory' and count(parameter)=2 and parameter[1][@type='com.dratanex.api.UgiInventoryDelegate'] and parameter[2][@type='com.dratanex.api.UgiRfidConfiguration']]"
		[Register ("startInventory", "(Lcom/dratanex/api/UgiInventoryDelegate;Lcom/dratanex/api/UgiRfidConfiguration;)Lcom/dratanex/api/UgiInventory;", "GetStartInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_Handler")]
		public virtual unsafe global::TalviRio.UgiInventory? StartInventory (global::TalviRio.IUgiInventoryDelegate? p0, global::TalviRio.UgiRfidConfiguration? p1)
		{
			// The __id includes the return type after the parameter list, because the JNI
			// signature names both.
			const string __id = "startInventory.(Lcom/dratanex/api/UgiInventoryDelegate;Lcom/dratanex/api/UgiRfidConfiguration;)Lcom/dratanex/api/UgiInventory;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// Both arguments are wrapper objects: null becomes a Java null, otherwise the existing
			// handle is passed.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			try {
				// InvokeVirtualObjectMethod yields a local reference. TransferLocalRef hands
				// ownership of it to GetObject, which wraps or reuses a peer and releases the
				// local reference, so no separate delete is needed here.
				global::TalviRio.UgiInventory __ret = global::Java.Lang.Object.GetObject<global::TalviRio.UgiInventory> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// The wrappers are kept alive in finally, because the call sits inside a try block
				// that returns a value.
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Callback cache for the overload that adds a single UgiEpc as the third argument.
		/// </summary>
		static Delegate cb_startInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_Lcom_dratanex_api_UgiEpc_;
#pragma warning disable 0169
		static Delegate GetStartInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_Lcom_dratanex_api_UgiEpc_Handler ()
		{
			if (cb_startInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_Lcom_dratanex_api_UgiEpc_ == null)
				cb_startInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_Lcom_dratanex_api_UgiEpc_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_StartInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_Lcom_dratanex_api_UgiEpc_);
			return cb_startInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_Lcom_dratanex_api_UgiEpc_;
		}

		static IntPtr n_StartInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_Lcom_dratanex_api_UgiEpc_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::TalviRio.IUgiInventoryDelegate? p0 = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiInventoryDelegate> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			global::TalviRio.UgiRfidConfiguration? p1 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			// The UgiEpc handle is wrapped the same way as the other object arguments, without
			// taking ownership.
			global::TalviRio.UgiEpc? p2 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiEpc> (native_p2, JniHandleOwnership.DoNotTransfer)!;
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.StartInventory (p0, p1, p2));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='startInventory' and count(parameter)=3 and parameter[1][@type='com.dratanex.api.UgiInventoryDelegate'] and parameter[2][@type='com.dratanex.api.UgiRfidConfiguration'] and parameter[3][@type='com.dratanex.api.UgiEpc']]"
		[Register ("startInventory", "(Lcom/dratanex/api/UgiInventoryDelegate;Lcom/dratanex/api/UgiRfidConfiguration;Lcom/dratanex/api/UgiEpc;)Lcom/dratanex/api/UgiInventory;", "GetStartInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_Lcom_dratanex_api_UgiEpc_Handler")]
		public virtual unsafe global::TalviRio.UgiInventory? StartInventory (global::TalviRio.IUgiInventoryDelegate? p0, global::TalviRio.UgiRfidConfiguration? p1, global::TalviRio.UgiEpc? p2)
		{
			// Differs from the List overload only in the third parameter's type in the signature,
			// which keeps the two lookups separate.
			const string __id = "startInventory.(Lcom/dratanex/api/UgiInventoryDelegate;Lcom/dratanex/api/UgiRfidConfiguration;Lcom/dratanex/api/UgiEpc;)Lcom/dratanex/api/UgiInventory;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			try {
				// Same ownership rule as in the two-argument overload: the returned local
				// reference is transferred to the wrapper.
				global::TalviRio.UgiInventory __ret = global::Java.Lang.Object.GetObject<global::TalviRio.UgiInventory> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
				GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Callback cache for the overload taking a list of UgiEpc. It has the same Java name and
		/// arity as the UgiEpc overload, told apart only by "Ljava/util/List;" in its signature.
		/// </summary>
		static Delegate cb_startInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_Ljava_util_List_;
#pragma warning disable 0169
		static Delegate GetStartInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_Ljava_util_List_Handler ()
		{
			if (cb_startInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_Ljava_util_List_ == null)
				cb_startInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_StartInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_Ljava_util_List_);
			return cb_startInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_Ljava_util_List_;
		}

		static IntPtr n_StartInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::TalviRio.IUgiInventoryDelegate? p0 = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiInventoryDelegate> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			global::TalviRio.UgiRfidConfiguration? p1 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			// Presents the incoming Java list to C# as an IList<UgiEpc> via JavaList, without
			// owning the reference Java passed in.
			global::System.Collections.Generic.IList<global::TalviRio.UgiEpc>? p2 = global::Android.Runtime.JavaList<global::TalviRio.UgiEpc>.FromJniHandle (native_p2, JniHandleOwnership.DoNotTransfer)!;
			// The override's result goes back to Java as a fresh local reference.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.StartInventory (p0, p1, p2));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='startInventory' and count(parameter)=3 and parameter[1][@type='com.dratanex.api.UgiInventoryDelegate'] and parameter[2][@type='com.dratanex.api.UgiRfidConfiguration'] and parameter[3][@type='java.util.List&lt;com.dratanex.api.UgiEpc&gt;']]"
		[Register ("startInventory", "(Lcom/dratanex/api/UgiInventoryDelegate;Lcom/dratanex/api/UgiRfidConfiguration;Ljava/util/List;)Lcom/dratanex/api/UgiInventory;", "GetStartInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_Ljava_util_List_Handler")]
		public virtual unsafe global::TalviRio.UgiInventory? StartInventory (global::TalviRio.IUgiInventoryDelegate? p0, global::TalviRio.UgiRfidConfiguration? p1, global::System.Collections.Generic.IList<global::TalviRio.UgiEpc>? p2)
		{
			// The element type is absent from the JNI signature, which names only java.util.List.
			// The UgiEpc element type exists only on the C# side.
			const string __id = "startInventory.(Lcom/dratanex/api/UgiInventoryDelegate;Lcom/dratanex/api/UgiRfidConfiguration;Ljava/util/List;)Lcom/dratanex/api/UgiInventory;";
			// Produces a local reference to a Java List for the managed list. It is released in
			// the finally block like the strings above.
			IntPtr native_p2 = global::Android.Runtime.JavaList<global::TalviRio.UgiEpc>.ToLocalJniHandle (p2);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// Slot 2 carries the list's reference rather than a wrapper's Handle, because the
				// IList is not a Java object itself.
				__args [2] = new JniArgumentValue (native_p2);
				global::TalviRio.UgiInventory __ret = global::Java.Lang.Object.GetObject<global::TalviRio.UgiInventory> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Deletes the list reference first, then keeps all three managed arguments alive
				// until this point.
				JNIEnv.DeleteLocalRef (native_p2);
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
				GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Callback cache for startInventoryIgnoringEpcs, which has the same parameter shape as the
		/// List overload of startInventory but a different Java name.
		/// </summary>
		static Delegate cb_startInventoryIgnoringEpcs_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_Ljava_util_List_;
#pragma warning disable 0169
		static Delegate GetStartInventoryIgnoringEpcs_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_Ljava_util_List_Handler ()
		{
			if (cb_startInventoryIgnoringEpcs_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_Ljava_util_List_ == null)
				cb_startInventoryIgnoringEpcs_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_StartInventoryIgnoringEpcs_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_Ljava_util_List_);
			return cb_startInventoryIgnoringEpcs_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_Ljava_util_List_;
		}

		static IntPtr n_StartInventoryIgnoringEpcs_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::TalviRio.IUgiInventoryDelegate? p0 = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiInventoryDelegate> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			global::TalviRio.UgiRfidConfiguration? p1 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			global::System.Collections.Generic.IList<global::TalviRio.UgiEpc>? p2 = global::Android.Runtime.JavaList<global::TalviRio.UgiEpc>.FromJniHandle (native_p2, JniHandleOwnership.DoNotTransfer)!;
			// Calls the virtual StartInventoryIgnoringEpcs, not StartInventory, and returns its
			// result as a new local reference.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.StartInventoryIgnoringEpcs (p0, p1, p2));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='startInventoryIgnoringEpcs' and count(parameter)=3 and parameter[1][@type='com.dratanex.api.UgiInventoryDelegate'] and parameter[2][@type='com.dratanex.api.UgiRfidConfiguration'] and parameter[3][@type='java.util.List&lt;com.dratanex.api.UgiEpc&gt;']]"
		[Register ("startInventoryIgnoringEpcs", "(Lcom/dratanex/api/UgiInventoryDelegate;Lcom/dratanex/api/UgiRfidConfiguration;Ljava/util/List;)Lcom/dratanex/api/UgiInventory;", "GetStartInventoryIgnoringEpcs_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_Ljava_util_List_Handler")]
		public virtual unsafe global::TalviRio.UgiInventory? StartInventoryIgnoringEpcs (global::TalviRio.IUgiInventoryDelegate? p0, global::TalviRio.UgiRfidConfiguration? p1, global::System.Collections.Generic.IList<global::TalviRio.UgiEpc>? p2)
		{
			// The Java method name differs from the inventory overloads, so this __id cannot
			// collide with theirs despite the identical signature.
			const string __id = "startInventoryIgnoringEpcs.(Lcom/dratanex/api/UgiInventoryDelegate;Lcom/dratanex/api/UgiRfidConfiguration;Ljava/util/List;)Lcom/dratanex/api/UgiInventory;";
			// The list is marshalled to a local reference that must be deleted after the call.
			IntPtr native_p2 = global::Android.Runtime.JavaList<global::TalviRio.UgiEpc>.ToLocalJniHandle (p2);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (native_p2);
				global::TalviRio.UgiInventory __ret = global::Java.Lang.Object.GetObject<global::TalviRio.UgiInventory> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p2);
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
				GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Cached delegate for the parameterless stopContinuousModulation callback.
		/// </summary>
		static Delegate cb_stopContinuousModulation;
		static Delegate GetStopContinuousModulationHandler ()
		{
			if (cb_stopContinuousModulation == null)
				cb_stopContinuousModulation = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_StopContinuousModulation);
			return cb_stopContinuousModulation;
		}

		/// <summary>
		/// With no arguments, only the receiver handle needs converting before the virtual call.
		/// </summary>
		static void n_StopContinuousModulation (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.StopContinuousModulation ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='stopContinuousModulation' and count(parameter)=0]"
		[Register ("stopContinuousModulation", "()V", "GetStopContinuousModulationHandler")]
		public virtual unsafe void StopContinuousModulation ()
		{
			const string __id = "stopContinuousModulation.()V";
			// No parameters, so null is passed in place of an argument array.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Callback cache for testConnection, which takes an object, an int and two completion
		/// objects.
		/// </summary>
		static Delegate cb_testConnection_Lcom_dratanex_api_AudioConnectionParams_ILcom_dratanex_api_Ugi_TestConnectionProgressCompletion_Lcom_dratanex_api_Ugi_TestConnectionCompletion_;
#pragma warning disable 0169
		static Delegate GetTestConnection_Lcom_dratanex_api_AudioConnectionParams_ILcom_dratanex_api_Ugi_TestConnectionProgressCompletion_Lcom_dratanex_api_Ugi_TestConnectionCompletion_Handler ()
		{
			if (cb_testConnection_Lcom_dratanex_api_AudioConnectionParams_ILcom_dratanex_api_Ugi_TestConnectionProgressCompletion_Lcom_dratanex_api_Ugi_TestConnectionCompletion_ == null)
				cb_testConnection_Lcom_dratanex_api_AudioConnectionParams_ILcom_dratanex_api_Ugi_TestConnectionProgressCompletion_Lcom_dratanex_api_Ugi_TestConnectionCompletion_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, IntPtr, IntPtr>) n_TestConnection_Lcom_dratanex_api_AudioConnectionParams_ILcom_dratanex_api_Ugi_TestConnectionProgressCompletion_Lcom_dratanex_api_Ugi_TestConnectionCompletion_);
			return cb_testConnection_Lcom_dratanex_api_AudioConnectionParams_ILcom_dratanex_api_Ugi_TestConnectionProgressCompletion_Lcom_dratanex_api_Ugi_TestConnectionCompletion_;
		}

		/// <summary>
		/// Entry point for testConnection from Java. The int p1 arrives by value, while p0, p2 and
		/// p3 are wrapped from their handles without taking ownership.
		/// </summary>
		static void n_TestConnection_Lcom_dratanex_api_AudioConnectionParams_ILcom_dratanex_api_Ugi_TestConnectionProgressCompletion_Lcom_dratanex_api_Ugi_TestConnectionCompletion_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2, IntPtr native_p3)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::TalviRio.AudioConnectionParams? p0 = global::Java.Lang.Object.GetObject<global::TalviRio.AudioConnectionParams> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			global::TalviRio.Ugi.ITestConnectionProgressCompletion? p2 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.ITestConnectionProgressCompletion> (native_p2, JniHandleOwnership.DoNotTransfer)!;
			global::TalviRio.Ugi.ITestConnectionCompletion? p3 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.ITestConnectionCompletion> (native_p3, JniHandleOwnership.DoNotTransfer)!;
			// Argument order matches the Java signature, with the int second between the params
			// object and the two completions.
			__this.TestConnection (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Ugi']/method[@name='testConnection' and count(parameter)=4 and parameter[1][@type='com.dratanex.api.AudioConnectionParams'] and parameter[2][@type='int'] and parameter[3][@type='com.dratanex.api.Ugi.TestConnectionProgressCompletion'] and parameter[4][@type='com.dratanex.api.Ugi.TestConnectionCompletion']]"
		[Register ("testConnection", "(Lcom/dratanex/api/AudioConnectionParams;ILcom/dratanex/api/Ugi$TestConnectionProgressCompletion;Lcom/dratanex/api/Ugi$TestConnectionCompletion;)V", "GetTestConnection_Lcom_dratanex_api_AudioConnectionParams_ILcom_dratanex_api_Ugi_TestConnectionProgressCompletion_Lcom_dratanex_api_Ugi_TestConnectionCompletion_Handler")]
		public virtual unsafe void TestConnection (global::TalviRio.AudioConnectionParams? p0, int p1, global::TalviRio.Ugi.ITestConnectionProgressCompletion? p2, global::TalviRio.Ugi.ITestConnectionCompletion? p3)
		{
			const string __id = "testConnection.(Lcom/dratanex/api/AudioConnectionParams;ILcom/dratanex/api/Ugi$TestConnectionProgressCompletion;Lcom/dratanex/api/Ugi$TestConnectionCompletion;)V";
			// Four slots, filled in signature order.
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue (p1);
			__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			__args [3] = new JniArgumentValue ((p3 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// Only the three object arguments are kept alive. The int p1 has no Java handle to
			// protect.
			GC.KeepAlive (p0);
			GC.KeepAlive (p2);
			GC.KeepAlive (p3);
		}

	}
}
