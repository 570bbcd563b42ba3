/*
 * Binds Java methods of the Ugi class to C#, so managed code can call them and managed subclasses
 * can override the instance ones. Most bound methods come as a trio: a public virtual wrapper that
 * turns its arguments into JNI values and calls the Java method by name and signature, a static n_
 * callback that Java reaches when a managed override exists, and a lazily cached delegate returned
 * by the handler named in the Register attribute. String arguments become JNI local references
 * that are deleted in a finally block, and callback objects go across as handles kept alive until
 * the call returns. Object and array results arrive as local references that the wrapper takes
 * ownership of and converts. The two Log overloads are static, so they have no callback pair.
 */
using System;
using System.Runtime.CompilerServices;

using Android.Runtime;

using Java.Interop;
namespace TalviRio {
	public partial class Ugi : global::Java.Lang.Object {

		/// <summary>
		/// Caches the delegate that JNI registration binds to the Java method. It stays null until
		/// the handler below first runs, and is reused for every later registration.
		/// </summary>
		static Delegate cb_getDetailedAntennaTuning_ZLcom_dratanex_api_Ugi_GetDetailedAntennaTuningCompletion_;
		/// <summary>
		/// The runtime finds this method by the name given as the third Register argument. It asks
		/// for the delegate only when a managed type overrides GetDetailedAntennaTuning, so the
		/// Java method can be routed into managed code.
		/// </summary>
		static Delegate GetGetDetailedAntennaTuning_ZLcom_dratanex_api_Ugi_GetDetailedAntennaTuningCompletion_Handler ()
		{
			// The delegate is built on first use only. JNINativeWrapper.CreateDelegate wraps the
			// n_ method so that managed exceptions thrown inside it are handled before control
			// returns to Java.
			if (cb_getDetailedAntennaTuning_ZLcom_dratanex_api_Ugi_GetDetailedAntennaTuningCompletion_ == null)
				cb_getDetailedAntennaTuning_ZLcom_dratanex_api_Ugi_GetDetailedAntennaTuningCompletion_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool, IntPtr>) n_GetDetailedAntennaTuning_ZLcom_dratanex_api_Ugi_GetDetailedAntennaTuningCompletion_);
			return cb_getDetailedAntennaTuning_ZLcom_dratanex_api_Ugi_GetDetailedAntennaTuningCompletion_;
		}

		/// <summary>
		/// Java calls this when the method is invoked on an object whose managed type overrides it.
		/// jnienv and native__this identify the calling thread's environment and the Java object.
		/// p0 is already a bool, while native_p1 is a raw handle that must be turned into its
		/// managed peer.
		/// </summary>
		static void n_GetDetailedAntennaTuning_ZLcom_dratanex_api_Ugi_GetDetailedAntennaTuningCompletion_ (IntPtr jnienv, IntPtr native__this, bool p0, IntPtr native_p1)
		{
			// DoNotTransfer leaves the JNI reference owned by the Java caller. Only the managed
			// peer for the existing handle is looked up, and nothing is released here.
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A zero handle for the completion turns into a null p1, so the override gets the same
			// null that Java passed.
			global::TalviRio.Ugi.IGetDetailedAntennaTuningCompletion p1 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IGetDetailedAntennaTuningCompletion> (native_p1, JniHandleOwnership.DoNotTransfer);
			// This is a virtual call, so it runs the managed override that caused this callback to
			// be registered.
			__this.GetDetailedAntennaTuning (p0, p1);
		}

		/// <summary>
		/// The second string is the JNI signature: Z is a Java boolean, the L…; entry is the
		/// completion type, and V means the method returns nothing. It must match the Java method
		/// exactly, or the lookup by __id fails.
		/// </summary>
		[Register ("getDetailedAntennaTuning", "(ZLcom/dratanex/api/Ugi$GetDetailedAntennaTuningCompletion;)V", "GetGetDetailedAntennaTuning_ZLcom_dratanex_api_Ugi_GetDetailedAntennaTuningCompletion_Handler")]
		public unsafe virtual void GetDetailedAntennaTuning (bool p0, global::TalviRio.Ugi.IGetDetailedAntennaTuningCompletion p1)
		{
			// Method name and signature joined by a dot. The member table uses this key to resolve
			// and cache the Java method ID.
			const string __id = "getDetailedAntennaTuning.(ZLcom/dratanex/api/Ugi$GetDetailedAntennaTuningCompletion;)V";
			try {
				// The arguments live on the stack for the length of the call, which is why the
				// method is marked unsafe. There is one slot per Java parameter, in declaration
				// order.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				// A null completion goes across as a zero handle, which Java sees as null.
				// Otherwise the object's Java handle is passed without creating a new reference.
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Only the raw handle went into the argument array, so the managed object has to
				// stay reachable until Java has used it. Without this call, the garbage collector
				// could finalize p1 in the middle of the call and leave the handle invalid.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Same lazy-cache pattern as the delegate above, here for a method that takes no arguments
		/// and returns an array.
		/// </summary>
		static Delegate cb_getFoundItemSound;
		static Delegate GetGetFoundItemSoundHandler ()
		{
			if (cb_getFoundItemSound == null)
				cb_getFoundItemSound = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetFoundItemSound);
			return cb_getFoundItemSound;
		}

		/// <summary>
		/// The managed override returns a SpeakerTone array. JNIEnv.NewArray builds a Java array
		/// from it and returns the handle to the Java caller as the method result.
		/// </summary>
		static IntPtr n_GetFoundItemSound (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewArray (global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetFoundItemSound ());
		}

		/// <summary>
		/// The signature ()[L…; means no parameters and an array of the nested SpeakerTone type as
		/// the result.
		/// </summary>
		[Register ("getFoundItemSound", "()[Lcom/dratanex/api/Ugi$SpeakerTone;", "GetGetFoundItemSoundHandler")]
		public unsafe virtual global::TalviRio.Ugi.SpeakerTone[] GetFoundItemSound ()
		{
			const string __id = "getFoundItemSound.()[Lcom/dratanex/api/Ugi$SpeakerTone;";
			try {
				// The Java array comes back as a local reference. TransferLocalRef hands that
				// reference to GetArray, which copies the elements into a SpeakerTone array and
				// releases the reference, so no local reference is left behind on this thread.
				return (global::TalviRio.Ugi.SpeakerTone[]) JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::TalviRio.Ugi.SpeakerTone));
			} finally {
			}
		}

		static Delegate cb_getFoundLastItemSound;
		static Delegate GetGetFoundLastItemSoundHandler ()
		{
			if (cb_getFoundLastItemSound == null)
				cb_getFoundLastItemSound = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetFoundLastItemSound);
			return cb_getFoundLastItemSound;
		}

		static IntPtr n_GetFoundLastItemSound (IntPtr jnienv, IntPtr native__this)
		{
			// Same conversion as GetFoundItemSound: the override's array is copied into a new Java
			// array for the caller.
			return JNIEnv.NewArray (global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetFoundLastItemSound ());
		}

		[Register ("getFoundLastItemSound", "()[Lcom/dratanex/api/Ugi$SpeakerTone;", "GetGetFoundLastItemSoundHandler")]
		public unsafe virtual global::TalviRio.Ugi.SpeakerTone[] GetFoundLastItemSound ()
		{
			const string __id = "getFoundLastItemSound.()[Lcom/dratanex/api/Ugi$SpeakerTone;";
			try {
				return (global::TalviRio.Ugi.SpeakerTone[]) JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::TalviRio.Ugi.SpeakerTone));
			} finally {
			}
		}

		static Delegate cb_getGeigerCounterSound;
		static Delegate GetGetGeigerCounterSoundHandler ()
		{
			if (cb_getGeigerCounterSound == null)
				cb_getGeigerCounterSound = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetGeigerCounterSound);
			return cb_getGeigerCounterSound;
		}

		static IntPtr n_GetGeigerCounterSound (IntPtr jnienv, IntPtr native__this)
		{
			// The result is a single object rather than an array. ToLocalJniHandle turns the
			// managed GeigerCounterSound into a local reference that the Java caller receives.
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetGeigerCounterSound ());
		}

		[Register ("getGeigerCounterSound", "()Lcom/dratanex/api/Ugi$GeigerCounterSound;", "GetGetGeigerCounterSoundHandler")]
		public unsafe virtual global::TalviRio.Ugi.GeigerCounterSound GetGeigerCounterSound ()
		{
			const string __id = "getGeigerCounterSound.()Lcom/dratanex/api/Ugi$GeigerCounterSound;";
			try {
				// GetObject with TransferLocalRef takes over the local reference returned by Java
				// and wraps it as a GeigerCounterSound, reusing an existing managed peer when the
				// handle has one.
				return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.GeigerCounterSound> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for getJackOnTop, whose only parameter is a completion object and which
		/// returns nothing.
		/// </summary>
		static Delegate cb_getJackOnTop_Lcom_dratanex_api_Ugi_GetJackOnTopCompletion_;
		static Delegate GetGetJackOnTop_Lcom_dratanex_api_Ugi_GetJackOnTopCompletion_Handler ()
		{
			if (cb_getJackOnTop_Lcom_dratanex_api_Ugi_GetJackOnTopCompletion_ == null)
				cb_getJackOnTop_Lcom_dratanex_api_Ugi_GetJackOnTopCompletion_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_GetJackOnTop_Lcom_dratanex_api_Ugi_GetJackOnTopCompletion_);
			return cb_getJackOnTop_Lcom_dratanex_api_Ugi_GetJackOnTopCompletion_;
		}

		/// <summary>
		/// The result is delivered only through the completion object, so the callback just
		/// resolves both handles and forwards the call.
		/// </summary>
		static void n_GetJackOnTop_Lcom_dratanex_api_Ugi_GetJackOnTopCompletion_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::TalviRio.Ugi.IGetJackOnTopCompletion p0 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IGetJackOnTopCompletion> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.GetJackOnTop (p0);
		}

		[Register ("getJackOnTop", "(Lcom/dratanex/api/Ugi$GetJackOnTopCompletion;)V", "GetGetJackOnTop_Lcom_dratanex_api_Ugi_GetJackOnTopCompletion_Handler")]
		public unsafe virtual void GetJackOnTop (global::TalviRio.Ugi.IGetJackOnTopCompletion p0)
		{
			const string __id = "getJackOnTop.(Lcom/dratanex/api/Ugi$GetJackOnTopCompletion;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Same null handling as the other completion parameters: null goes across as a
				// zero handle.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps p0 reachable until the Java call has returned.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached delegate for the one method in this file that both takes and returns a Java
		/// string.
		/// </summary>
		static Delegate cb_getLocalizedRegionName_Ljava_lang_String_;
		static Delegate GetGetLocalizedRegionName_Ljava_lang_String_Handler ()
		{
			if (cb_getLocalizedRegionName_Ljava_lang_String_ == null)
				cb_getLocalizedRegionName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetLocalizedRegionName_Ljava_lang_String_);
			return cb_getLocalizedRegionName_Ljava_lang_String_;
		}

		/// <summary>
		/// The returned IntPtr becomes the Java string result, so the managed string has to be
		/// converted before it is returned.
		/// </summary>
		static IntPtr n_GetLocalizedRegionName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer because the argument reference belongs to the Java caller. GetString
			// reads the text without deleting the reference.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// NewString creates a new local reference to a Java string. Returning it hands that
			// reference to Java as the method's result.
			return JNIEnv.NewString (__this.GetLocalizedRegionName (p0));
		}

		[Register ("getLocalizedRegionName", "(Ljava/lang/String;)Ljava/lang/String;", "GetGetLocalizedRegionName_Ljava_lang_String_Handler")]
		public unsafe virtual string GetLocalizedRegionName (string p0)
		{
			const string __id = "getLocalizedRegionName.(Ljava/lang/String;)Ljava/lang/String;";
			// Creates a JNI local reference for the argument before the try block, so that the
			// finally block always has a value to delete.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// TransferLocalRef makes GetString release the returned reference after reading
				// it, so only the managed string outlives the call.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Local references are limited per thread. Deleting this one here keeps repeated
				// calls from piling them up, even when the Java call throws.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// The delegate type lists the parameters in JNI order: two booleans, an int, a string
		/// handle and a completion handle, after the environment and object pointers.
		/// </summary>
		static Delegate cb_getRegionNames_ZZILjava_lang_String_Lcom_dratanex_api_Ugi_GetRegionNamesCompletion_;
		static Delegate GetGetRegionNames_ZZILjava_lang_String_Lcom_dratanex_api_Ugi_GetRegionNamesCompletion_Handler ()
		{
			if (cb_getRegionNames_ZZILjava_lang_String_Lcom_dratanex_api_Ugi_GetRegionNamesCompletion_ == null)
				cb_getRegionNames_ZZILjava_lang_String_Lcom_dratanex_api_Ugi_GetRegionNamesCompletion_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool, bool, int, IntPtr, IntPtr>) n_GetRegionNames_ZZILjava_lang_String_Lcom_dratanex_api_Ugi_GetRegionNamesCompletion_);
			return cb_getRegionNames_ZZILjava_lang_String_Lcom_dratanex_api_Ugi_GetRegionNamesCompletion_;
		}

		/// <summary>
		/// Each JNI parameter keeps its position. Primitives arrive already converted, while
		/// native_p3 and native_p4 are handles to resolve.
		/// </summary>
		static void n_GetRegionNames_ZZILjava_lang_String_Lcom_dratanex_api_Ugi_GetRegionNamesCompletion_ (IntPtr jnienv, IntPtr native__this, bool p0, bool p1, int p2, IntPtr native_p3, IntPtr native_p4)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The string argument is copied into a managed string, and the caller keeps ownership
			// of the reference.
			string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
			global::TalviRio.Ugi.IGetRegionNamesCompletion p4 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IGetRegionNamesCompletion> (native_p4, JniHandleOwnership.DoNotTransfer);
			__this.GetRegionNames (p0, p1, p2, p3, p4);
		}

		[Register ("getRegionNames", "(ZZILjava/lang/String;Lcom/dratanex/api/Ugi$GetRegionNamesCompletion;)V", "GetGetRegionNames_ZZILjava_lang_String_Lcom_dratanex_api_Ugi_GetRegionNamesCompletion_Handler")]
		public unsafe virtual void GetRegionNames (bool p0, bool p1, int p2, string p3, global::TalviRio.Ugi.IGetRegionNamesCompletion p4)
		{
			// In the signature, ZZI are the two booleans and the int, in the same order as p0, p1
			// and p2.
			const string __id = "getRegionNames.(ZZILjava/lang/String;Lcom/dratanex/api/Ugi$GetRegionNamesCompletion;)V";
			IntPtr native_p3 = JNIEnv.NewString (p3);
			try {
				// Five slots match the five Java parameters. Putting them in a different order
				// would pass values to the wrong parameters, because JNI matches arguments by
				// position only.
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				// The string goes across as the local reference created above, not as the managed
				// string.
				__args [3] = new JniArgumentValue (native_p3);
				__args [4] = new JniArgumentValue (p4 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p4).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// The string reference is deleted first, then the completion is kept alive. Both
				// steps run whether or not the Java call throws.
				JNIEnv.DeleteLocalRef (native_p3);
				GC.KeepAlive (p4);
			}
		}

		/// <summary>
		/// Cached delegate for a method that takes a boolean and returns a boolean. The delegate
		/// type ends in bool to carry that result back to Java.
		/// </summary>
		static Delegate cb_getUserMustSetRegion_Z;
		static Delegate GetGetUserMustSetRegion_ZHandler ()
		{
			if (cb_getUserMustSetRegion_Z == null)
				cb_getUserMustSetRegion_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, bool>) n_GetUserMustSetRegion_Z);
			return cb_getUserMustSetRegion_Z;
		}

		/// <summary>
		/// The override's boolean result is returned directly, because a JNI boolean needs no
		/// conversion.
		/// </summary>
		static bool n_GetUserMustSetRegion_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetUserMustSetRegion (p0);
		}

		/// <summary>
		/// (Z)Z means one boolean parameter and a boolean result.
		/// </summary>
		[Register ("getUserMustSetRegion", "(Z)Z", "GetGetUserMustSetRegion_ZHandler")]
		public unsafe virtual bool GetUserMustSetRegion (bool p0)
		{
			const string __id = "getUserMustSetRegion.(Z)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// The boolean variant of the invoke is used so that the Java result comes back as
				// a C# bool with no reference to release.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for a method with no parameters and a boolean result.
		/// </summary>
		static Delegate cb_grokkerPasswordExists;
		static Delegate GetGrokkerPasswordExistsHandler ()
		{
			if (cb_grokkerPasswordExists == null)
				cb_grokkerPasswordExists = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GrokkerPasswordExists);
			return cb_grokkerPasswordExists;
		}

		/// <summary>
		/// There are no arguments, so the peer lookup and the call fit in one expression.
		/// </summary>
		static bool n_GrokkerPasswordExists (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GrokkerPasswordExists ();
		}

		[Register ("grokkerPasswordExists", "()Z", "GetGrokkerPasswordExistsHandler")]
		public unsafe virtual bool GrokkerPasswordExists ()
		{
			const string __id = "grokkerPasswordExists.()Z";
			try {
				// Null is passed for the argument pointer because the Java method takes no
				// parameters.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for a method with no parameters and no result. The same
		/// Action&lt;IntPtr, IntPtr&gt; shape is used for every such method below.
		/// </summary>
		static Delegate cb_invokeAudioJackLocation;
		static Delegate GetInvokeAudioJackLocationHandler ()
		{
			if (cb_invokeAudioJackLocation == null)
				cb_invokeAudioJackLocation = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_InvokeAudioJackLocation);
			return cb_invokeAudioJackLocation;
		}

		/// <summary>
		/// Resolves the managed peer and runs its override. Nothing is returned to Java.
		/// </summary>
		static void n_InvokeAudioJackLocation (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).InvokeAudioJackLocation ();
		}

		/// <summary>
		/// ()V means no parameters and no result.
		/// </summary>
		[Register ("invokeAudioJackLocation", "()V", "GetInvokeAudioJackLocationHandler")]
		public unsafe virtual void InvokeAudioJackLocation ()
		{
			const string __id = "invokeAudioJackLocation.()V";
			try {
				// No arguments are passed, and no references are created or released.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate cb_invokeAudioReconfiguration;
		static Delegate GetInvokeAudioReconfigurationHandler ()
		{
			if (cb_invokeAudioReconfiguration == null)
				cb_invokeAudioReconfiguration = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_InvokeAudioReconfiguration);
			return cb_invokeAudioReconfiguration;
		}

		static void n_InvokeAudioReconfiguration (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).InvokeAudioReconfiguration ();
		}

		[Register ("invokeAudioReconfiguration", "()V", "GetInvokeAudioReconfigurationHandler")]
		public unsafe virtual void InvokeAudioReconfiguration ()
		{
			const string __id = "invokeAudioReconfiguration.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for a method that takes one boolean and returns nothing.
		/// </summary>
		static Delegate cb_invokeSetRegion_Z;
		static Delegate GetInvokeSetRegion_ZHandler ()
		{
			if (cb_invokeSetRegion_Z == null)
				cb_invokeSetRegion_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_InvokeSetRegion_Z);
			return cb_invokeSetRegion_Z;
		}

		/// <summary>
		/// The boolean argument is forwarded unchanged to the managed override.
		/// </summary>
		static void n_InvokeSetRegion_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).InvokeSetRegion (p0);
		}

		[Register ("invokeSetRegion", "(Z)V", "GetInvokeSetRegion_ZHandler")]
		public unsafe virtual void InvokeSetRegion (bool p0)
		{
			const string __id = "invokeSetRegion.(Z)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for loadUpdate: two string handles and a completion handle follow the
		/// environment and object pointers.
		/// </summary>
		static Delegate cb_loadUpdate_Ljava_lang_String_Ljava_lang_String_Lcom_dratanex_api_Ugi_LoadUpdateWithNameCompletion_;
		static Delegate GetLoadUpdate_Ljava_lang_String_Ljava_lang_String_Lcom_dratanex_api_Ugi_LoadUpdateWithNameCompletion_Handler ()
		{
			if (cb_loadUpdate_Ljava_lang_String_Ljava_lang_String_Lcom_dratanex_api_Ugi_LoadUpdateWithNameCompletion_ == null)
				cb_loadUpdate_Ljava_lang_String_Ljava_lang_String_Lcom_dratanex_api_Ugi_LoadUpdateWithNameCompletion_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_LoadUpdate_Ljava_lang_String_Ljava_lang_String_Lcom_dratanex_api_Ugi_LoadUpdateWithNameCompletion_);
			return cb_loadUpdate_Ljava_lang_String_Ljava_lang_String_Lcom_dratanex_api_Ugi_LoadUpdateWithNameCompletion_;
		}

		/// <summary>
		/// Both string handles are read with DoNotTransfer, so the Java caller keeps ownership of
		/// them, and the completion handle is resolved to its managed peer.
		/// </summary>
		static void n_LoadUpdate_Ljava_lang_String_Ljava_lang_String_Lcom_dratanex_api_Ugi_LoadUpdateWithNameCompletion_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			global::TalviRio.Ugi.ILoadUpdateWithNameCompletion p2 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.ILoadUpdateWithNameCompletion> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.LoadUpdate (p0, p1, p2);
		}

		[Register ("loadUpdate", "(Ljava/lang/String;Ljava/lang/String;Lcom/dratanex/api/Ugi$LoadUpdateWithNameCompletion;)V", "GetLoadUpdate_Ljava_lang_String_Ljava_lang_String_Lcom_dratanex_api_Ugi_LoadUpdateWithNameCompletion_Handler")]
		public unsafe virtual void LoadUpdate (string p0, string p1, global::TalviRio.Ugi.ILoadUpdateWithNameCompletion p2)
		{
			const string __id = "loadUpdate.(Ljava/lang/String;Ljava/lang/String;Lcom/dratanex/api/Ugi$LoadUpdateWithNameCompletion;)V";
			// Two local references are created before the try block, and both are deleted in the
			// finally block.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Each NewString reference gets its own delete, so neither is left behind on this
				// thread when the call returns or throws.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
				GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Cached delegate for loadUpdatesFromChannel, which takes one string and a completion
		/// object.
		/// </summary>
		static Delegate cb_loadUpdatesFromChannel_Ljava_lang_String_Lcom_dratanex_api_Ugi_LoadUpdatesFromChannelCompletion_;
		static Delegate GetLoadUpdatesFromChannel_Ljava_lang_String_Lcom_dratanex_api_Ugi_LoadUpdatesFromChannelCompletion_Handler ()
		{
			if (cb_loadUpdatesFromChannel_Ljava_lang_String_Lcom_dratanex_api_Ugi_LoadUpdatesFromChannelCompletion_ == null)
				cb_loadUpdatesFromChannel_Ljava_lang_String_Lcom_dratanex_api_Ugi_LoadUpdatesFromChannelCompletion_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_LoadUpdatesFromChannel_Ljava_lang_String_Lcom_dratanex_api_Ugi_LoadUpdatesFromChannelCompletion_);
			return cb_loadUpdatesFromChannel_Ljava_lang_String_Lcom_dratanex_api_Ugi_LoadUpdatesFromChannelCompletion_;
		}

		static void n_LoadUpdatesFromChannel_Ljava_lang_String_Lcom_dratanex_api_Ugi_LoadUpdatesFromChannelCompletion_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::TalviRio.Ugi.ILoadUpdatesFromChannelCompletion p1 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.ILoadUpdatesFromChannelCompletion> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.LoadUpdatesFromChannel (p0, p1);
		}

		[Register ("loadUpdatesFromChannel", "(Ljava/lang/String;Lcom/dratanex/api/Ugi$LoadUpdatesFromChannelCompletion;)V", "GetLoadUpdatesFromChannel_Ljava_lang_String_Lcom_dratanex_api_Ugi_LoadUpdatesFromChannelCompletion_Handler")]
		public unsafe virtual void LoadUpdatesFromChannel (string p0, global::TalviRio.Ugi.ILoadUpdatesFromChannelCompletion p1)
		{
			// Same string and completion handling as loadUpdate, with one string instead of two.
			const string __id = "loadUpdatesFromChannel.(Ljava/lang/String;Lcom/dratanex/api/Ugi$LoadUpdatesFromChannelCompletion;)V";
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// An empty connector means there is no handler to look up. The method is static and is
		/// called directly on the Java class.
		/// </summary>
		[Register ("log", "(Ljava/lang/String;)V", "")]
		public static unsafe void Log (string p0)
		{
			const string __id = "log.(Ljava/lang/String;)V";
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// StaticMethods invokes the method on the class, with no object handle among the
				// arguments.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// This overload adds a Throwable. It is told apart from the one-argument Log only by its
		/// JNI signature in __id.
		/// </summary>
		[Register ("log", "(Ljava/lang/String;Ljava/lang/Throwable;)V", "")]
		public static unsafe void Log (string p0, global::Java.Lang.Throwable p1)
		{
			const string __id = "log.(Ljava/lang/String;Ljava/lang/Throwable;)V";
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				// The Throwable is a Java object, so its handle is passed directly, and a null
				// becomes a zero handle.
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : p1.Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for openConnection, which has no parameters and no result.
		/// </summary>
		static Delegate cb_openConnection;
		static Delegate GetOpenConnectionHandler ()
		{
			if (cb_openConnection == null)
				cb_openConnection = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OpenConnection);
			return cb_openConnection;
		}

		static void n_OpenConnection (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).OpenConnection ();
		}

		[Register ("openConnection", "()V", "GetOpenConnectionHandler")]
		public unsafe virtual void OpenConnection ()
		{
			const string __id = "openConnection.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for provisionRegister. In the signature, J is a Java long, so the
		/// delegate carries two longs and an int before the completion handle.
		/// </summary>
		static Delegate cb_provisionRegister_JJILcom_dratanex_api_Ugi_ProvisionCompletion_;
		static Delegate GetProvisionRegister_JJILcom_dratanex_api_Ugi_ProvisionCompletion_Handler ()
		{
			// The long parameters map to C# long, both being 64-bit.
			if (cb_provisionRegister_JJILcom_dratanex_api_Ugi_ProvisionCompletion_ == null)
				cb_provisionRegister_JJILcom_dratanex_api_Ugi_ProvisionCompletion_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long, long, int, IntPtr>) n_ProvisionRegister_JJILcom_dratanex_api_Ugi_ProvisionCompletion_);
			return cb_provisionRegister_JJILcom_dratanex_api_Ugi_ProvisionCompletion_;
		}

		static void n_ProvisionRegister_JJILcom_dratanex_api_Ugi_ProvisionCompletion_ (IntPtr jnienv, IntPtr native__this, long p0, long p1, int p2, IntPtr native_p3)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::TalviRio.Ugi.IProvisionCompletion p3 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IProvisionCompletion> (native_p3, JniHandleOwnership.DoNotTransfer);
			__this.ProvisionRegister (p0, p1, p2, p3);
		}

		/// <summary>
		/// JJI in the signature matches p0 and p1 as longs and p2 as an int.
		/// </summary>
		[Register ("provisionRegister", "(JJILcom/dratanex/api/Ugi$ProvisionCompletion;)V", "GetProvisionRegister_JJILcom_dratanex_api_Ugi_ProvisionCompletion_Handler")]
		public unsafe virtual void ProvisionRegister (long p0, long p1, int p2, global::TalviRio.Ugi.IProvisionCompletion p3)
		{
			const string __id = "provisionRegister.(JJILcom/dratanex/api/Ugi$ProvisionCompletion;)V";
			try {
				// Four slots, one per Java parameter, filled in signature order.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				// The completion object goes by handle, or as zero when it is null, and is kept
				// alive in the finally block.
				__args [3] = new JniArgumentValue (p3 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (p3);
			}
		}

		/// <summary>
		/// Cached delegate for provisionSetStatus, registered under the name given in its Register
		/// attribute: two ints followed by a completion handle.
		/// </summary>
		static Delegate cb_provisionSetStatus_IILcom_dratanex_api_Ugi_ProvisionCompletion_;
		static Delegate GetProvisionSetStatus_IILcom_dratanex_api_Ugi_ProvisionCompletion_Handler ()
		{
			if (cb_provisionSetStatus_IILcom_dratanex_api_Ugi_ProvisionCompletion_ == null)
				cb_provisionSetStatus_IILcom_dratanex_api_Ugi_ProvisionCompletion_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, int, IntPtr>) n_ProvisionSetStatus_IILcom_dratanex_api_Ugi_ProvisionCompletion_);
			return cb_provisionSetStatus_IILcom_dratanex_api_Ugi_ProvisionCompletion_;
		}

		/// <summary>
		/// Java calls this when a managed override of ProvisionSetStatus exists. The ints arrive
		/// ready to use, and only the completion handle is resolved.
		/// </summary>
		static void n_ProvisionSetStatus_IILcom_dratanex_api_Ugi_ProvisionCompletion_ (IntPtr jnienv, IntPtr native__this, int p0, int p1, IntPtr native_p2)
		{
			global::TalviRio.Ugi __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Resolves the completion handle with DoNotTransfer, so the caller keeps ownership of
			// the reference, then forwards all three arguments to the override.
			global::TalviRio.Ugi.IProvisionCompletion p2 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IProvisionCompletion> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.ProvisionSetStatus (p0, p1, p2);
		}

	}
}
