/*
 * Gives managed code access to a Java UI helper class through JNI. Each static method does the
 * same steps: it turns managed strings and arrays into JNI local references and packs them, with
 * object handles and primitives, into a stack buffer in Java signature order. It then calls the
 * Java static method through the class's peer-member table, using a "name.signature" id, and wraps
 * the returned object or string as a managed value. The finally block frees the local references
 * it made and holds object arguments with GC.KeepAlive until Java returns. Five nested callback
 * interfaces carry calls the other way: each invoker wraps a Java implementation for managed
 * callers, and its static n_ handler lets Java reach a managed implementation. MenuTitleAndHandler
 * builds a Java object from a title and a Runnable, and ShowMenu takes an array of them.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace TalviRio {

	// Binding of com/dratanex/api/UgiUiUtil: the alert, menu, text-input and waiting helpers the wrapper calls.
	[global::Android.Runtime.Register ("com/dratanex/api/UgiUiUtil", DoNotGenerateAcw=true)]
	public class UgiUiUtil : global::Java.Lang.Object {

		/// <summary>
		/// Callback type for the first completion argument of ShowChoices. It extends IJavaObject,
		/// so an implementation must also be a Java-visible object. Java calls reach it through
		/// IShowChoicesCompletionInvoker's n_ handler, which converts the JNI string before calling
		/// Exec.
		/// </summary>
		[Register ("com/dratanex/api/UgiUiUtil$ShowChoicesCompletion", "", "TalviRio.UgiUiUtil/IShowChoicesCompletionInvoker")]
		public interface IShowChoicesCompletion : IJavaObject, IDisposable {

			/// <summary>
			/// Maps Exec to Java exec with signature (ILjava/lang/String;)V: an int and a String
			/// in, void out. The third part names the handler getter and the invoker type that link
			/// Java calls to managed code. If the handler method is renamed or the signature is
			/// changed on one side only, the method can no longer be connected.
			/// </summary>
			[Register ("exec", "(ILjava/lang/String;)V", "GetExec_ILjava_lang_String_Handler:TalviRio.UgiUiUtil/IShowChoicesCompletionInvoker, TalviRio")]
			void Exec (int p0, string p1);

		}

		/// <summary>
		/// Callback type for the second completion argument of ShowChoices. Compared with
		/// IShowChoicesCompletion, its exec also receives a Java Runnable.
		/// </summary>
		[Register ("com/dratanex/api/UgiUiUtil$ShowChoicesConfirmationCompletion", "", "TalviRio.UgiUiUtil/IShowChoicesConfirmationCompletionInvoker")]
		public interface IShowChoicesConfirmationCompletion : IJavaObject, IDisposable {

			/// <summary>
			/// The Runnable reaches a managed implementation as an IRunnable wrapper, which the n_
			/// handler gets with DoNotTransfer, so the wrapper does not own the caller's reference.
			/// </summary>
			[Register ("exec", "(ILjava/lang/String;Ljava/lang/Runnable;)V", "GetExec_ILjava_lang_String_Ljava_lang_Runnable_Handler:TalviRio.UgiUiUtil/IShowChoicesConfirmationCompletionInvoker, TalviRio")]
			void Exec (int p0, string p1, global::Java.Lang.IRunnable p2);

		}

		/// <summary>
		/// Callback type for the completion argument of ShowTextInput. Its exec takes a String
		/// followed by a boolean, in that order, as the signature (Ljava/lang/String;Z)V fixes.
		/// </summary>
		[Register ("com/dratanex/api/UgiUiUtil$ShowTextInputCompletion", "", "TalviRio.UgiUiUtil/IShowTextInputCompletionInvoker")]
		public interface IShowTextInputCompletion : IJavaObject, IDisposable {

			[Register ("exec", "(Ljava/lang/String;Z)V", "GetExec_Ljava_lang_String_ZHandler:TalviRio.UgiUiUtil/IShowTextInputCompletionInvoker, TalviRio")]
			void Exec (string p0, bool p1);

		}

		/// <summary>
		/// The only callback here that returns a value. The bool from a managed implementation goes
		/// back to Java through the Func-typed delegate in its invoker.
		/// </summary>
		[Register ("com/dratanex/api/UgiUiUtil$ShowTextInputShouldEnableForTextCompletion", "", "TalviRio.UgiUiUtil/IShowTextInputShouldEnableForTextCompletionInvoker")]
		public interface IShowTextInputShouldEnableForTextCompletion : IJavaObject, IDisposable {

			[Register ("exec", "(Ljava/lang/String;)Z", "GetExec_Ljava_lang_String_Handler:TalviRio.UgiUiUtil/IShowTextInputShouldEnableForTextCompletionInvoker, TalviRio")]
			bool Exec (string p0);

		}

		/// <summary>
		/// Callback with a single no-argument, void method, updateThemeColors. Its invoker needs no
		/// argument marshalling.
		/// </summary>
		[Register ("com/dratanex/api/UgiUiUtil$UgiThemeColored", "", "TalviRio.UgiUiUtil/IUgiThemeColoredInvoker")]
		public interface IUgiThemeColored : IJavaObject, IDisposable {

			[Register ("updateThemeColors", "()V", "GetUpdateThemeColorsHandler:TalviRio.UgiUiUtil/IUgiThemeColoredInvoker, TalviRio")]
			void UpdateThemeColors ();

		}

		/// <summary>
		/// Wraps a Java object that implements ShowChoicesCompletion so managed code can call Exec
		/// on it. It also hosts the static handler Java uses to reach managed implementations of
		/// the interface.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/UgiUiUtil$ShowChoicesCompletion", DoNotGenerateAcw=true)]
		internal class IShowChoicesCompletionInvoker : global::Java.Lang.Object, global::TalviRio.UgiUiUtil.IShowChoicesCompletion {

			/// <summary>
			/// Peer-member table keyed by the Java interface name. java_class_ref resolves through
			/// it, so the type check in Validate works before any instance exists.
			/// </summary>
			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/UgiUiUtil$ShowChoicesCompletion", typeof (IShowChoicesCompletionInvoker));

			/// <summary>
			/// Reference to the interface class itself, used only for the instance-of check. The
			/// per-instance class_ref field holds the wrapped object's runtime class and is used
			/// for method lookup.
			/// </summary>
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Returns the per-instance class reference captured in the constructor, not the static
			/// interface class. It is zero again after Dispose.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Global reference owned by this invoker. The constructor creates it and Dispose
			/// releases it once.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Returns the existing managed peer for the handle, or creates a wrapper. transfer
			/// tells whether ownership of the caller's reference moves to the result.
			/// </summary>
			public static IShowChoicesCompletion GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IShowChoicesCompletion> (handle, transfer);
			}

			/// <summary>
			/// Runs inside the base-constructor call, so a handle of the wrong Java type throws
			/// InvalidCastException before the wrapper is bound. The message names the object's
			/// real Java class.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.UgiUiUtil.ShowChoicesCompletion"));
				return handle;
			}

			/// <summary>
			/// Deletes the global class reference only when it is set, then zeroes it, so a second
			/// Dispose does not delete it twice. The base call then releases the object handle
			/// itself.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// GetObjectClass returns a local reference, which is valid only in the current JNI
			/// frame. It is promoted to a global reference so later Exec calls can use it, and the
			/// local one is then freed.
			/// </summary>
			public IShowChoicesCompletionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Holds the delegate Java calls for exec. A static field keeps it reachable, so it is
			/// built once and stays alive while native code can invoke it.
			/// </summary>
			static Delegate cb_exec_ILjava_lang_String_;
#pragma warning disable 0169
			/// <summary>
			/// Found by name through the Register attribute on the interface method. It creates the
			/// delegate on first request with JNINativeWrapper.CreateDelegate and returns the
			/// cached one after that.
			/// </summary>
			static Delegate GetExec_ILjava_lang_String_Handler ()
			{
				if (cb_exec_ILjava_lang_String_ == null)
					cb_exec_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, IntPtr>) n_Exec_ILjava_lang_String_);
				return cb_exec_ILjava_lang_String_;
			}

			/// <summary>
			/// Java-to-managed path: finds the managed object behind native__this and converts the
			/// JNI string. Both use DoNotTransfer, because the references still belong to the Java
			/// caller. It then calls the managed Exec.
			/// </summary>
			static void n_Exec_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
			{
				global::TalviRio.UgiUiUtil.IShowChoicesCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiUtil.IShowChoicesCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
				__this.Exec (p0, p1);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID for exec on class_ref. It is looked up on the first call and reused, which
			/// is valid because the global class reference keeps the class loaded.
			/// </summary>
			IntPtr id_exec_ILjava_lang_String_;
			/// <summary>
			/// Managed-to-Java path: makes sure the method ID exists, creates a Java string local
			/// reference, packs the int and the string into a two-slot buffer, and calls the void
			/// method. The finally deletes the string reference even if the Java method throws.
			/// </summary>
			public unsafe void Exec (int p0, string p1)
			{
				if (id_exec_ILjava_lang_String_ == IntPtr.Zero)
					id_exec_ILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "exec", "(ILjava/lang/String;)V");
				IntPtr native_p1 = JNIEnv.NewString (p1);
				// One JValue per Java parameter, in signature order: slot 0 is the int, slot 1 is
				// the String reference.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				try {
					JNIEnv.CallVoidMethod (Handle, id_exec_ILjava_lang_String_, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}

		}

		/// <summary>
		/// Same pattern as IShowChoicesCompletionInvoker, for the three-argument exec that also
		/// carries a Runnable.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/UgiUiUtil$ShowChoicesConfirmationCompletion", DoNotGenerateAcw=true)]
		internal class IShowChoicesConfirmationCompletionInvoker : global::Java.Lang.Object, global::TalviRio.UgiUiUtil.IShowChoicesConfirmationCompletion {

			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/UgiUiUtil$ShowChoicesConfirmationCompletion", typeof (IShowChoicesConfirmationCompletionInvoker));

			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			IntPtr class_ref;

			public static IShowChoicesConfirmationCompletion GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IShowChoicesConfirmationCompletion> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.UgiUiUtil.ShowChoicesConfirmationCompletion"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IShowChoicesConfirmationCompletionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_exec_ILjava_lang_String_Ljava_lang_Runnable_;
#pragma warning disable 0169
			static Delegate GetExec_ILjava_lang_String_Ljava_lang_Runnable_Handler ()
			{
				if (cb_exec_ILjava_lang_String_Ljava_lang_Runnable_ == null)
					cb_exec_ILjava_lang_String_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, IntPtr, IntPtr>) n_Exec_ILjava_lang_String_Ljava_lang_Runnable_);
				return cb_exec_ILjava_lang_String_Ljava_lang_Runnable_;
			}

			/// <summary>
			/// The int passes through unchanged. The string is converted, and the Runnable handle
			/// is wrapped as IRunnable without taking ownership, before the managed Exec runs.
			/// </summary>
			static void n_Exec_ILjava_lang_String_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, IntPtr native_p2)
			{
				global::TalviRio.UgiUiUtil.IShowChoicesConfirmationCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiUtil.IShowChoicesConfirmationCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
				global::Java.Lang.IRunnable p2 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p2, JniHandleOwnership.DoNotTransfer);
				__this.Exec (p0, p1, p2);
			}
#pragma warning restore 0169

			IntPtr id_exec_ILjava_lang_String_Ljava_lang_Runnable_;
			/// <summary>
			/// The Runnable goes straight into a JValue as an object handle, so no local reference
			/// is created for it. Only the converted string needs deleting afterwards.
			/// </summary>
			public unsafe void Exec (int p0, string p1, global::Java.Lang.IRunnable p2)
			{
				if (id_exec_ILjava_lang_String_Ljava_lang_Runnable_ == IntPtr.Zero)
					id_exec_ILjava_lang_String_Ljava_lang_Runnable_ = JNIEnv.GetMethodID (class_ref, "exec", "(ILjava/lang/String;Ljava/lang/Runnable;)V");
				IntPtr native_p1 = JNIEnv.NewString (p1);
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (p2);
				try {
					JNIEnv.CallVoidMethod (Handle, id_exec_ILjava_lang_String_Ljava_lang_Runnable_, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}

		}

		/// <summary>
		/// Invoker for the String-and-boolean completion used by ShowTextInput. It follows the same
		/// class-reference, validation and disposal rules as the other invokers.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/UgiUiUtil$ShowTextInputCompletion", DoNotGenerateAcw=true)]
		internal class IShowTextInputCompletionInvoker : global::Java.Lang.Object, global::TalviRio.UgiUiUtil.IShowTextInputCompletion {

			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/UgiUiUtil$ShowTextInputCompletion", typeof (IShowTextInputCompletionInvoker));

			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			IntPtr class_ref;

			public static IShowTextInputCompletion GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IShowTextInputCompletion> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.UgiUiUtil.ShowTextInputCompletion"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IShowTextInputCompletionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_exec_Ljava_lang_String_Z;
#pragma warning disable 0169
			static Delegate GetExec_Ljava_lang_String_ZHandler ()
			{
				if (cb_exec_Ljava_lang_String_Z == null)
					cb_exec_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_Exec_Ljava_lang_String_Z);
				return cb_exec_Ljava_lang_String_Z;
			}

			/// <summary>
			/// The boolean arrives as a JNI primitive and needs no conversion. Only native_p0 is
			/// turned into a managed string.
			/// </summary>
			static void n_Exec_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
			{
				global::TalviRio.UgiUiUtil.IShowTextInputCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiUtil.IShowTextInputCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.Exec (p0, p1);
			}
#pragma warning restore 0169

			IntPtr id_exec_Ljava_lang_String_Z;
			/// <summary>
			/// The argument order here is the reverse of the ShowChoices invoker: slot 0 is the
			/// string reference and slot 1 is the bool, matching (Ljava/lang/String;Z)V.
			/// </summary>
			public unsafe void Exec (string p0, bool p1)
			{
				if (id_exec_Ljava_lang_String_Z == IntPtr.Zero)
					id_exec_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "exec", "(Ljava/lang/String;Z)V");
				IntPtr native_p0 = JNIEnv.NewString (p0);
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				try {
					JNIEnv.CallVoidMethod (Handle, id_exec_Ljava_lang_String_Z, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

		}

		/// <summary>
		/// Invoker for the callback whose exec returns a boolean. It lets managed code ask a Java
		/// implementation for its answer about a given string.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/UgiUiUtil$ShowTextInputShouldEnableForTextCompletion", DoNotGenerateAcw=true)]
		internal class IShowTextInputShouldEnableForTextCompletionInvoker : global::Java.Lang.Object, global::TalviRio.UgiUiUtil.IShowTextInputShouldEnableForTextCompletion {

			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/UgiUiUtil$ShowTextInputShouldEnableForTextCompletion", typeof (IShowTextInputShouldEnableForTextCompletionInvoker));

			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			IntPtr class_ref;

			public static IShowTextInputShouldEnableForTextCompletion GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IShowTextInputShouldEnableForTextCompletion> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.UgiUiUtil.ShowTextInputShouldEnableForTextCompletion"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IShowTextInputShouldEnableForTextCompletionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_exec_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetExec_Ljava_lang_String_Handler ()
			{
				if (cb_exec_Ljava_lang_String_ == null)
					cb_exec_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_Exec_Ljava_lang_String_);
				return cb_exec_Ljava_lang_String_;
			}

			/// <summary>
			/// Whatever the managed Exec returns becomes the jboolean result of the native call
			/// back into Java.
			/// </summary>
			static bool n_Exec_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::TalviRio.UgiUiUtil.IShowTextInputShouldEnableForTextCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiUtil.IShowTextInputShouldEnableForTextCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				return __this.Exec (p0);
			}
#pragma warning restore 0169

			IntPtr id_exec_Ljava_lang_String_;
			/// <summary>
			/// The return inside try still lets the finally run, so the string local reference is
			/// freed before the boolean reaches the caller.
			/// </summary>
			public unsafe bool Exec (string p0)
			{
				if (id_exec_Ljava_lang_String_ == IntPtr.Zero)
					id_exec_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "exec", "(Ljava/lang/String;)Z");
				IntPtr native_p0 = JNIEnv.NewString (p0);
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				try {
					return JNIEnv.CallBooleanMethod (Handle, id_exec_Ljava_lang_String_, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

		}

		/// <summary>
		/// Invoker for the no-argument theme callback. Apart from having no marshalling, it matches
		/// the other invokers.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/UgiUiUtil$UgiThemeColored", DoNotGenerateAcw=true)]
		internal class IUgiThemeColoredInvoker : global::Java.Lang.Object, global::TalviRio.UgiUiUtil.IUgiThemeColored {

			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/UgiUiUtil$UgiThemeColored", typeof (IUgiThemeColoredInvoker));

			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			IntPtr class_ref;

			public static IUgiThemeColored GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IUgiThemeColored> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.UgiUiUtil.UgiThemeColored"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IUgiThemeColoredInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_updateThemeColors;
#pragma warning disable 0169
			static Delegate GetUpdateThemeColorsHandler ()
			{
				if (cb_updateThemeColors == null)
					cb_updateThemeColors = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_UpdateThemeColors);
				return cb_updateThemeColors;
			}

			static void n_UpdateThemeColors (IntPtr jnienv, IntPtr native__this)
			{
				global::TalviRio.UgiUiUtil.IUgiThemeColored __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiUtil.IUgiThemeColored> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.UpdateThemeColors ();
			}
#pragma warning restore 0169

			IntPtr id_updateThemeColors;
			/// <summary>
			/// No arguments are converted, so there is nothing to free and no try/finally. The
			/// method ID is still cached on first use.
			/// </summary>
			public unsafe void UpdateThemeColors ()
			{
				if (id_updateThemeColors == IntPtr.Zero)
					id_updateThemeColors = JNIEnv.GetMethodID (class_ref, "updateThemeColors", "()V");
				JNIEnv.CallVoidMethod (Handle, id_updateThemeColors);
			}

		}

		/// <summary>
		/// Managed face of a Java object pairing a title string with a Runnable. Arrays of it are
		/// passed to ShowMenu, which converts them into a Java array of these objects.
		/// </summary>
		[Register ("com/dratanex/api/UgiUiUtil$MenuTitleAndHandler", DoNotGenerateAcw=true)]
		public class MenuTitleAndHandler : global::Java.Lang.Object {

			/// <summary>
			/// Static peer-member table for this Java class, keyed by its name. The public
			/// constructor uses its InstanceMethods to create the Java object.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/UgiUiUtil$MenuTitleAndHandler", typeof (global::TalviRio.UgiUiUtil.MenuTitleAndHandler));

			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java handle without creating a new Java instance.
			/// </summary>
			protected MenuTitleAndHandler (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Starts with no handle. StartCreateInstance creates the Java object for this managed
			/// type with the two arguments. SetHandle binds it and takes ownership of the returned
			/// local reference. FinishCreateInstance completes construction with the same
			/// arguments.
			/// </summary>
			[Register (".ctor", "(Ljava/lang/String;Ljava/lang/Runnable;)V", "")]
			public unsafe MenuTitleAndHandler (string p0, global::Java.Lang.IRunnable p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				const string __id = "(Ljava/lang/String;Ljava/lang/Runnable;)V";

				// A non-zero handle here means a Java instance is already bound to this object, so
				// creating another one is skipped.
				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;

				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_p0);
					// A null Runnable is passed to Java as a null reference, not rejected.
					__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
					// Keeps the Runnable wrapper, and with it its handle, alive until the Java
					// constructor has returned. The title's local reference is freed on every
					// path.
					global::System.GC.KeepAlive (p1);
				}
			}

		}

		/// <summary>
		/// Peer-member table for the outer Java class. Each static method below looks up its Java
		/// method through StaticMethods by a "name.signature" id string.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/UgiUiUtil", typeof (global::TalviRio.UgiUiUtil));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The only constructor wraps an existing handle. The class is used through its static
		/// members.
		/// </summary>
		protected UgiUiUtil (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Static Java getter and setter pair for a boolean. The state lives on the Java side, so
		/// every caller sees the same value.
		/// </summary>
		public static unsafe bool UseDrataNexStyleAlerts {
			[Register ("getUseDrataNexStyleAlerts", "()Z", "")]
			get {
				// The id is the Java method name, a dot, then its JNI signature. It must match the
				// Java method exactly, and a mismatch shows only when the member is called.
				const string __id = "getUseDrataNexStyleAlerts.()Z";
				// The empty finally reflects that no local references or kept-alive objects need
				// releasing here.
				try {
					var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
					return __rm;
				} finally {
				}
			}
			[Register ("setUseDrataNexStyleAlerts", "(Z)V", "")]
			set {
				const string __id = "setUseDrataNexStyleAlerts.(Z)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The bool is passed as a JNI primitive in the single argument slot.
					__args [0] = new JniArgumentValue (value);
					_members.StaticMethods.InvokeVoidMethod (__id, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Read-only static boolean from Java; there is no setter binding.
		/// </summary>
		public static unsafe bool IsDisconnectedAlertActive {
			[Register ("isDisconnectedAlertActive", "()Z", "")]
			get {
				const string __id = "isDisconnectedAlertActive.()Z";
				try {
					var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Read-only static string. GetString with TransferLocalRef converts the returned reference
		/// and frees it, and a null Java string gives null.
		/// </summary>
		public static unsafe string BarcodeScanErrorMessage {
			[Register ("getBarcodeScanErrorMessage", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getBarcodeScanErrorMessage.()Ljava/lang/String;";
				try {
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Accepts an untyped Java object. The Show methods return Java.Lang.Object values, the
		/// same type HideUI, UpdateAlert and UpdateAlertTitle accept. A null argument is passed as
		/// a null reference.
		/// </summary>
		[Register ("hideUI", "(Ljava/lang/Object;)V", "")]
		public static unsafe void HideUI (global::Java.Lang.Object p0)
		{
			const string __id = "hideUI.(Ljava/lang/Object;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		[Register ("updateAlert", "(Ljava/lang/Object;Ljava/lang/String;)V", "")]
		public static unsafe void UpdateAlert (global::Java.Lang.Object p0, string p1)
		{
			const string __id = "updateAlert.(Ljava/lang/Object;Ljava/lang/String;)V";
			// The string is converted before the try, so the finally runs only after a local
			// reference exists to delete.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Keeps the object wrapper alive during the call, so its handle cannot be
				// collected while Java uses it.
				global::System.GC.KeepAlive (p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		[Register ("updateAlertTitle", "(Ljava/lang/Object;Ljava/lang/String;)V", "")]
		public static unsafe void UpdateAlertTitle (global::Java.Lang.Object p0, string p1)
		{
			// Same marshalling as UpdateAlert, calling the Java updateAlertTitle method instead.
			const string __id = "updateAlertTitle.(Ljava/lang/Object;Ljava/lang/String;)V";
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Four strings and two Runnables, passed in signature order after the Activity. The four
		/// string local references are freed after the call, and the returned Java object is
		/// wrapped for the caller.
		/// </summary>
		[Register ("showOkCancel", "(Landroid/app/Activity;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/Runnable;Ljava/lang/Runnable;)Ljava/lang/Object;", "")]
		public static unsafe global::Java.Lang.Object ShowOkCancel (global::Android.App.Activity p0, string p1, string p2, string p3, string p4, global::Java.Lang.IRunnable p5, global::Java.Lang.IRunnable p6)
		{
			const string __id = "showOkCancel.(Landroid/app/Activity;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/Runnable;Ljava/lang/Runnable;)Ljava/lang/Object;";
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			IntPtr native_p4 = JNIEnv.NewString (p4);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [7];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (native_p2);
				__args [3] = new JniArgumentValue (native_p3);
				__args [4] = new JniArgumentValue (native_p4);
				__args [5] = new JniArgumentValue ((p5 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p5).Handle);
				__args [6] = new JniArgumentValue ((p6 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p6).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// GetObject with TransferLocalRef takes ownership of the returned local reference,
				// so no separate delete is needed for it.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (p0);
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
				JNIEnv.DeleteLocalRef (native_p4);
				global::System.GC.KeepAlive (p5);
				global::System.GC.KeepAlive (p6);
			}
		}

		/// <summary>
		/// Like ShowOkCancel with one more string and one more Runnable. Slots 0 through 8 follow
		/// the Java signature: Activity, five strings, three Runnables.
		/// </summary>
		[Register ("showOkNeutralCancel", "(Landroid/app/Activity;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/Runnable;Ljava/lang/Runnable;Ljava/lang/Runnable;)Ljava/lang/Object;", "")]
		public static unsafe global::Java.Lang.Object ShowOkNeutralCancel (global::Android.App.Activity p0, string p1, string p2, string p3, string p4, string p5, global::Java.Lang.IRunnable p6, global::Java.Lang.IRunnable p7, global::Java.Lang.IRunnable p8)
		{
			const string __id = "showOkNeutralCancel.(Landroid/app/Activity;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/Runnable;Ljava/lang/Runnable;Ljava/lang/Runnable;)Ljava/lang/Object;";
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			IntPtr native_p4 = JNIEnv.NewString (p4);
			IntPtr native_p5 = JNIEnv.NewString (p5);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [9];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (native_p2);
				__args [3] = new JniArgumentValue (native_p3);
				__args [4] = new JniArgumentValue (native_p4);
				__args [5] = new JniArgumentValue (native_p5);
				__args [6] = new JniArgumentValue ((p6 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p6).Handle);
				__args [7] = new JniArgumentValue ((p7 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p7).Handle);
				__args [8] = new JniArgumentValue ((p8 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p8).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (p0);
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
				JNIEnv.DeleteLocalRef (native_p4);
				JNIEnv.DeleteLocalRef (native_p5);
				global::System.GC.KeepAlive (p6);
				global::System.GC.KeepAlive (p7);
				global::System.GC.KeepAlive (p8);
			}
		}

		/// <summary>
		/// Takes a string array, an int, three strings, a bool, two completion callbacks and a
		/// Runnable. The int and bool go as primitives in slots 2 and 6.
		/// </summary>
		[Register ("showChoices", "(Landroid/app/Activity;[Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;Ljava/lang/String;ZLcom/dratanex/api/UgiUiUtil$ShowChoicesCompletion;Lcom/dratanex/api/UgiUiUtil$ShowChoicesConfirmationCompletion;Ljava/lang/Runnable;)Ljava/lang/Object;", "")]
		public static unsafe global::Java.Lang.Object ShowChoices (global::Android.App.Activity p0, string[] p1, int p2, string p3, string p4, string p5, bool p6, global::TalviRio.UgiUiUtil.IShowChoicesCompletion p7, global::TalviRio.UgiUiUtil.IShowChoicesConfirmationCompletion p8, global::Java.Lang.IRunnable p9)
		{
			const string __id = "showChoices.(Landroid/app/Activity;[Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;Ljava/lang/String;ZLcom/dratanex/api/UgiUiUtil$ShowChoicesCompletion;Lcom/dratanex/api/UgiUiUtil$ShowChoicesConfirmationCompletion;Ljava/lang/Runnable;)Ljava/lang/Object;";
			// NewArray builds a Java String array from the managed array. It is a separate Java
			// object, not a view of the managed one.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			IntPtr native_p4 = JNIEnv.NewString (p4);
			IntPtr native_p5 = JNIEnv.NewString (p5);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [10];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (native_p3);
				__args [4] = new JniArgumentValue (native_p4);
				__args [5] = new JniArgumentValue (native_p5);
				__args [6] = new JniArgumentValue (p6);
				__args [7] = new JniArgumentValue ((p7 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p7).Handle);
				__args [8] = new JniArgumentValue ((p8 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p8).Handle);
				__args [9] = new JniArgumentValue ((p9 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p9).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (p0);
				// After the call, CopyArray writes the Java array's elements back into the managed
				// array, so the caller sees any change Java made. This copy-back and the delete
				// happen only when a managed array was supplied.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				JNIEnv.DeleteLocalRef (native_p3);
				JNIEnv.DeleteLocalRef (native_p4);
				JNIEnv.DeleteLocalRef (native_p5);
				global::System.GC.KeepAlive (p7);
				global::System.GC.KeepAlive (p8);
				global::System.GC.KeepAlive (p9);
			}
		}

		/// <summary>
		/// Takes a title, a Runnable, and an array of MenuTitleAndHandler. NewArray turns the array
		/// into a Java array of their handles.
		/// </summary>
		[Register ("showMenu", "(Landroid/app/Activity;Ljava/lang/String;Ljava/lang/Runnable;[Lcom/dratanex/api/UgiUiUtil$MenuTitleAndHandler;)Ljava/lang/Object;", "")]
		public static unsafe global::Java.Lang.Object ShowMenu (global::Android.App.Activity p0, string p1, global::Java.Lang.IRunnable p2, global::TalviRio.UgiUiUtil.MenuTitleAndHandler[] p3)
		{
			const string __id = "showMenu.(Landroid/app/Activity;Ljava/lang/String;Ljava/lang/Runnable;[Lcom/dratanex/api/UgiUiUtil$MenuTitleAndHandler;)Ljava/lang/Object;";
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p3 = JNIEnv.NewArray (p3);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				__args [3] = new JniArgumentValue (native_p3);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (p0);
				JNIEnv.DeleteLocalRef (native_p1);
				global::System.GC.KeepAlive (p2);
				// As in ShowChoices, the Java array is copied back into the managed one and freed
				// only when an array was passed.
				if (p3 != null) {
					JNIEnv.CopyArray (native_p3, p3);
					JNIEnv.DeleteLocalRef (native_p3);
				}
			}
		}

		/// <summary>
		/// Two strings and a double. The double travels as a JNI jdouble (the D in the signature)
		/// in slot 3, and nothing is returned.
		/// </summary>
		[Register ("showToast", "(Landroid/app/Activity;Ljava/lang/String;Ljava/lang/String;D)V", "")]
		public static unsafe void ShowToast (global::Android.App.Activity p0, string p1, string p2, double p3)
		{
			const string __id = "showToast.(Landroid/app/Activity;Ljava/lang/String;Ljava/lang/String;D)V";
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (native_p2);
				__args [3] = new JniArgumentValue (p3);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		/// <summary>
		/// Eleven arguments: the Activity, four strings, an int, a string, a bool, the text-input
		/// completion, a Runnable and the should-enable callback, in that order.
		/// </summary>
		[Register ("showTextInput", "(Landroid/app/Activity;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;ILjava/lang/String;ZLcom/dratanex/api/UgiUiUtil$ShowTextInputCompletion;Ljava/lang/Runnable;Lcom/dratanex/api/UgiUiUtil$ShowTextInputShouldEnableForTextCompletion;)Ljava/lang/Object;", "")]
		public static unsafe global::Java.Lang.Object ShowTextInput (global::Android.App.Activity p0, string p1, string p2, string p3, string p4, int p5, string p6, bool p7, global::TalviRio.UgiUiUtil.IShowTextInputCompletion p8, global::Java.Lang.IRunnable p9, global::TalviRio.UgiUiUtil.IShowTextInputShouldEnableForTextCompletion p10)
		{
			const string __id = "showTextInput.(Landroid/app/Activity;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;ILjava/lang/String;ZLcom/dratanex/api/UgiUiUtil$ShowTextInputCompletion;Ljava/lang/Runnable;Lcom/dratanex/api/UgiUiUtil$ShowTextInputShouldEnableForTextCompletion;)Ljava/lang/Object;";
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			IntPtr native_p4 = JNIEnv.NewString (p4);
			IntPtr native_p6 = JNIEnv.NewString (p6);
			try {
				// The eleven slots must follow the Java signature exactly. Swapping two string
				// slots would still compile but would pass the texts to the wrong parameters.
				JniArgumentValue* __args = stackalloc JniArgumentValue [11];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (native_p2);
				__args [3] = new JniArgumentValue (native_p3);
				__args [4] = new JniArgumentValue (native_p4);
				__args [5] = new JniArgumentValue (p5);
				__args [6] = new JniArgumentValue (native_p6);
				__args [7] = new JniArgumentValue (p7);
				__args [8] = new JniArgumentValue ((p8 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p8).Handle);
				__args [9] = new JniArgumentValue ((p9 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p9).Handle);
				__args [10] = new JniArgumentValue ((p10 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p10).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (p0);
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
				JNIEnv.DeleteLocalRef (native_p4);
				JNIEnv.DeleteLocalRef (native_p6);
				global::System.GC.KeepAlive (p8);
				global::System.GC.KeepAlive (p9);
				global::System.GC.KeepAlive (p10);
			}
		}

		/// <summary>
		/// Unlike most Show methods here, this one returns nothing. UpdateWaiting and HideWaiting
		/// take no handle to a specific dialog.
		/// </summary>
		[Register ("showWaiting", "(Landroid/app/Activity;Ljava/lang/String;Ljava/lang/Runnable;)V", "")]
		public static unsafe void ShowWaiting (global::Android.App.Activity p0, string p1, global::Java.Lang.IRunnable p2)
		{
			const string __id = "showWaiting.(Landroid/app/Activity;Ljava/lang/String;Ljava/lang/Runnable;)V";
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
				JNIEnv.DeleteLocalRef (native_p1);
				global::System.GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Passes one string to Java and frees its local reference afterwards.
		/// </summary>
		[Register ("updateWaiting", "(Ljava/lang/String;)V", "")]
		public static unsafe void UpdateWaiting (string p0)
		{
			const string __id = "updateWaiting.(Ljava/lang/String;)V";
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Takes no arguments, so the call passes a null argument buffer.
		/// </summary>
		[Register ("hideWaiting", "()V", "")]
		public static unsafe void HideWaiting ()
		{
			const string __id = "hideWaiting.()V";
			try {
				_members.StaticMethods.InvokeVoidMethod (__id, null);
			} finally {
			}
		}

		/// <summary>
		/// Takes an Activity and a stop-inventory completion from the UgiInventory binding. Both
		/// are passed by handle and kept alive until Java returns.
		/// </summary>
		[Register ("stopInventoryWithCompletionShowWaiting", "(Landroid/app/Activity;Lcom/dratanex/api/UgiInventory$StopInventoryCompletion;)V", "")]
		public static unsafe void StopInventoryWithCompletionShowWaiting (global::Android.App.Activity p0, global::TalviRio.UgiInventory.IStopInventoryCompletion p1)
		{
			const string __id = "stopInventoryWithCompletionShowWaiting.(Landroid/app/Activity;Lcom/dratanex/api/UgiInventory$StopInventoryCompletion;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Passes an Activity and a Runnable by handle and returns nothing. StopDisconnectedAlert
		/// below takes no arguments.
		/// </summary>
		[Register ("startDisconnectedAlert", "(Landroid/app/Activity;Ljava/lang/Runnable;)V", "")]
		public static unsafe void StartDisconnectedAlert (global::Android.App.Activity p0, global::Java.Lang.IRunnable p1)
		{
			const string __id = "startDisconnectedAlert.(Landroid/app/Activity;Ljava/lang/Runnable;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
			}
		}

		[Register ("stopDisconnectedAlert", "()V", "")]
		public static unsafe void StopDisconnectedAlert ()
		{
			// A no-argument static call, with a null argument buffer and nothing to release.
			const string __id = "stopDisconnectedAlert.()V";
			try {
				_members.StaticMethods.InvokeVoidMethod (__id, null);
			} finally {
			}
		}

		/// <summary>
		/// Takes an int, passed unchanged as a JNI primitive, and returns the Java object the call
		/// produces.
		/// </summary>
		[Register ("showInventoryError", "(Landroid/app/Activity;ILjava/lang/Runnable;)Ljava/lang/Object;", "")]
		public static unsafe global::Java.Lang.Object ShowInventoryError (global::Android.App.Activity p0, int p1, global::Java.Lang.IRunnable p2)
		{
			const string __id = "showInventoryError.(Landroid/app/Activity;ILjava/lang/Runnable;)Ljava/lang/Object;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p2);
			}
		}

		[Register ("getInventoryErrorMessage", "(I)Ljava/lang/String;", "")]
		public static unsafe string GetInventoryErrorMessage (int p0)
		{
			// Maps an int to a Java string. The returned local reference is converted and freed by
			// GetString.
			const string __id = "getInventoryErrorMessage.(I)Ljava/lang/String;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// The argument is an object passed by handle, not an int, so a null becomes a null Java
		/// reference and the wrapper is kept alive during the call.
		/// </summary>
		[Register ("getTagAccessErrorMessage", "(Lcom/dratanex/api/UgiInventory$TagAccessReturnValues;)Ljava/lang/String;", "")]
		public static unsafe string GetTagAccessErrorMessage (global::TalviRio.UgiInventory.TagAccessReturnValues p0)
		{
			const string __id = "getTagAccessErrorMessage.(Lcom/dratanex/api/UgiInventory$TagAccessReturnValues;)Ljava/lang/String;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Takes an Activity and a Runnable and returns the resulting Java object wrapped for
		/// managed code.
		/// </summary>
		[Register ("showBarcodeError", "(Landroid/app/Activity;Ljava/lang/Runnable;)Ljava/lang/Object;", "")]
		public static unsafe global::Java.Lang.Object ShowBarcodeError (global::Android.App.Activity p0, global::Java.Lang.IRunnable p1)
		{
			const string __id = "showBarcodeError.(Landroid/app/Activity;Ljava/lang/Runnable;)Ljava/lang/Object;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// One string and one bool after the Activity. Only the string needs a local reference, and
		/// it is freed after the call.
		/// </summary>
		[Register ("showVersionAlert", "(Landroid/app/Activity;Ljava/lang/String;Z)Ljava/lang/Object;", "")]
		public static unsafe global::Java.Lang.Object ShowVersionAlert (global::Android.App.Activity p0, string p1, bool p2)
		{
			const string __id = "showVersionAlert.(Landroid/app/Activity;Ljava/lang/String;Z)Ljava/lang/Object;";
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

	}

}

