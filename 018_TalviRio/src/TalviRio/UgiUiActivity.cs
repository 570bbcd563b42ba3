/*
 * Lets C# code use and subclass a Java base activity. It offers virtual properties for five colour
 * ints and two disconnect-dialog flags, a read-only DataPassedIn object, and methods for rotation,
 * going back, cancelling the disconnected dialog and starting another activity with a transition.
 * Calls from C# go out through the shared member table, keyed by the Java method's name and JNI
 * signature. Calls from Java into a C# subclass's overrides come back through static n_ callbacks,
 * whose delegates are built on first request by the Get…Handler methods named in each Register
 * attribute. A nested interface and its invoker carry the completion callback passed to the
 * three-argument StartActivityWithTransition.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace TalviRio {

	// Binding of com/dratanex/api/UgiUiActivity: the base activity of the reader screens (theme colours,
	// rotation, the disconnected dialog, transitions and data passed between screens).
	[global::Android.Runtime.Register ("com/dratanex/api/UgiUiActivity", DoNotGenerateAcw=true)]
	public abstract class UgiUiActivity : global::Android.App.Activity {

		/// <summary>
		/// The third Register argument names the invoker type. The runtime uses it to wrap a Java
		/// object that implements this interface but has no C# peer of its own.
		/// </summary>
		[Register ("com/dratanex/api/UgiUiActivity$StartActivityWithTransitionCompletion", "", "TalviRio.UgiUiActivity/IStartActivityWithTransitionCompletionInvoker")]
		public interface IStartActivityWithTransitionCompletion : IJavaObject, IDisposable {

			/// <summary>
			/// Exec takes one Java object. Its handler string names both the method and the type
			/// that holds the callback, because an interface cannot hold its own static connector.
			/// </summary>
			[Register ("exec", "(Ljava/lang/Object;)V", "GetExec_Ljava_lang_Object_Handler:TalviRio.UgiUiActivity/IStartActivityWithTransitionCompletionInvoker, TalviRio")]
			void Exec (global::Java.Lang.Object p0);

		}

		/// <summary>
		/// Wraps any Java object that implements the completion interface, so C# code can call Exec
		/// on it without knowing its concrete class.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/UgiUiActivity$StartActivityWithTransitionCompletion", DoNotGenerateAcw=true)]
		internal class IStartActivityWithTransitionCompletionInvoker : global::Java.Lang.Object, global::TalviRio.UgiUiActivity.IStartActivityWithTransitionCompletion {

			/// <summary>
			/// Uses the interface's Java name, so the static java_class_ref below is the interface
			/// class and not the implementing class.
			/// </summary>
			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/UgiUiActivity$StartActivityWithTransitionCompletion", typeof (IStartActivityWithTransitionCompletionInvoker));

			/// <summary>
			/// The interface class handle, used by Validate to check that a handle implements the
			/// interface.
			/// </summary>
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Returns the wrapped object's own class, taken in the constructor, rather than the
			/// interface class.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// A global reference to the wrapped object's class, owned by this invoker. It is zero
			/// until the constructor sets it and after Dispose clears it.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Used by the runtime to turn a raw handle into the interface. It returns an existing
			/// peer where one is registered, or builds an invoker otherwise.
			/// </summary>
			public static IStartActivityWithTransitionCompletion GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IStartActivityWithTransitionCompletion> (handle, transfer);
			}

			/// <summary>
			/// Runs before the base constructor, so a handle whose object does not implement the
			/// interface throws InvalidCastException naming its actual Java class, and no wrapper
			/// is built.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.UgiUiActivity.StartActivityWithTransitionCompletion"));
				return handle;
			}

			/// <summary>
			/// Releases the class reference before the base disposes the object handle.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				// Zeroing after deletion makes a second Dispose skip the delete, so the reference
				// cannot be released twice.
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Validate runs as part of the base call, so the instance is never built around an
			/// incompatible handle.
			/// </summary>
			public IStartActivityWithTransitionCompletionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference, which is only valid for the current
				// native frame.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				// Promoted to a global reference so it stays valid across later calls of Exec.
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				// The local reference is no longer needed once the global one exists.
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Delegate cache for Java calls of exec on a C# implementation of the interface.
			/// </summary>
			static Delegate cb_exec_Ljava_lang_Object_;
#pragma warning disable 0169
			static Delegate GetExec_Ljava_lang_Object_Handler ()
			{
				if (cb_exec_Ljava_lang_Object_ == null)
					cb_exec_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Exec_Ljava_lang_Object_);
				return cb_exec_Ljava_lang_Object_;
			}

			/// <summary>
			/// Entry point when Java calls exec on a C# object that implements the interface.
			/// </summary>
			static void n_Exec_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				// Both references belong to the Java caller, so DoNotTransfer leaves them alone.
				// The call then goes to the C# Exec.
				global::TalviRio.UgiUiActivity.IStartActivityWithTransitionCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiActivity.IStartActivityWithTransitionCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// A zero native_p0 gives null, so an implementation of Exec must handle a null
				// argument.
				global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.Exec (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method id cache per invoker. It is looked up on first use against the object's own
			/// class.
			/// </summary>
			IntPtr id_exec_Ljava_lang_Object_;
			public unsafe void Exec (global::Java.Lang.Object p0)
			{
				// The lookup is done once, and later calls reuse the stored id.
				if (id_exec_Ljava_lang_Object_ == IntPtr.Zero)
					id_exec_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "exec", "(Ljava/lang/Object;)V");
				// JValue and CallVoidMethod are a direct JNI call. It is always virtual, so the
				// object's own exec implementation runs.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_exec_Ljava_lang_Object_, __args);
			}

		}

		/// <summary>
		/// Member table for the activity class, shared by the constructor and every property and
		/// method below.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/UgiUiActivity", typeof (global::TalviRio.UgiUiActivity));

		/// <summary>
		/// Hides Activity's class_ref so this class's handle is returned and not the base
		/// activity's.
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
		/// Report this class's Java class handle and managed type to the runtime, which compares
		/// them with an instance's actual type when it picks how to dispatch.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java activity instance that already exists.
		/// </summary>
		protected UgiUiActivity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// The class is abstract, so this runs only as part of a C# subclass's construction. The
		/// base call starts without a handle.
		/// </summary>
		[Register (".ctor", "()V", "")]
		public unsafe UgiUiActivity () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// When Android itself creates the activity, the Java object exists first and the
			// handle is already set here, so no second Java instance is made.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// GetType() is the concrete C# subclass, so the Java peer created is the
				// subclass's Java type with its overrides wired up.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				// The handle is set before the Java constructor runs, so callbacks during
				// construction find this managed object.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the no-argument Java constructor on the new object.
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for Java-to-C# calls of getDisplayDialogIfDisconnected. It stays null
		/// until the runtime registers a subclass that overrides the property.
		/// </summary>
		static Delegate cb_getDisplayDialogIfDisconnected;
#pragma warning disable 0169
		static Delegate GetGetDisplayDialogIfDisconnectedHandler ()
		{
			if (cb_getDisplayDialogIfDisconnected == null)
				cb_getDisplayDialogIfDisconnected = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetDisplayDialogIfDisconnected);
			return cb_getDisplayDialogIfDisconnected;
		}

		/// <summary>
		/// Entry point from Java for the getter. The property call below reaches a C# override if
		/// there is one.
		/// </summary>
		static bool n_GetDisplayDialogIfDisconnected (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiUiActivity __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DisplayDialogIfDisconnected;
		}
#pragma warning restore 0169

		static Delegate cb_setDisplayDialogIfDisconnected_Z;
#pragma warning disable 0169
		static Delegate GetSetDisplayDialogIfDisconnected_ZHandler ()
		{
			if (cb_setDisplayDialogIfDisconnected_Z == null)
				cb_setDisplayDialogIfDisconnected_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetDisplayDialogIfDisconnected_Z);
			return cb_setDisplayDialogIfDisconnected_Z;
		}

		/// <summary>
		/// Setter entry point. Java's boolean arrives as a C# bool and is passed to the virtual
		/// setter.
		/// </summary>
		static void n_SetDisplayDialogIfDisconnected_Z (IntPtr jnienv, IntPtr native__this, bool value)
		{
			global::TalviRio.UgiUiActivity __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DisplayDialogIfDisconnected = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// Virtual boolean backed by the Java getter and setter. A C# override is reached from Java
		/// through the two handlers above.
		/// </summary>
		public virtual unsafe bool DisplayDialogIfDisconnected {
			[Register ("getDisplayDialogIfDisconnected", "()Z", "GetGetDisplayDialogIfDisconnectedHandler")]
			get {
				const string __id = "getDisplayDialogIfDisconnected.()Z";
				try {
					// From a C# subclass this becomes a nonvirtual call to this class's Java
					// method, so base.DisplayDialogIfDisconnected inside an override does not
					// recurse.
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[Register ("setDisplayDialogIfDisconnected", "(Z)V", "GetSetDisplayDialogIfDisconnected_ZHandler")]
			set {
				const string __id = "setDisplayDialogIfDisconnected.(Z)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					// Sends the bool as the single JNI argument with the void-returning setter.
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// The second flag below follows the same getter, setter and callback pattern, with its own
		/// delegate caches.
		/// </summary>
		static Delegate cb_getDisplayDialogIfDisconnectedEvenIfNotRunningInventory;
#pragma warning disable 0169
		static Delegate GetGetDisplayDialogIfDisconnectedEvenIfNotRunningInventoryHandler ()
		{
			if (cb_getDisplayDialogIfDisconnectedEvenIfNotRunningInventory == null)
				cb_getDisplayDialogIfDisconnectedEvenIfNotRunningInventory = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetDisplayDialogIfDisconnectedEvenIfNotRunningInventory);
			return cb_getDisplayDialogIfDisconnectedEvenIfNotRunningInventory;
		}

		static bool n_GetDisplayDialogIfDisconnectedEvenIfNotRunningInventory (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiUiActivity __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DisplayDialogIfDisconnectedEvenIfNotRunningInventory;
		}
#pragma warning restore 0169

		static Delegate cb_setDisplayDialogIfDisconnectedEvenIfNotRunningInventory_Z;
#pragma warning disable 0169
		static Delegate GetSetDisplayDialogIfDisconnectedEvenIfNotRunningInventory_ZHandler ()
		{
			if (cb_setDisplayDialogIfDisconnectedEvenIfNotRunningInventory_Z == null)
				cb_setDisplayDialogIfDisconnectedEvenIfNotRunningInventory_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetDisplayDialogIfDisconnectedEvenIfNotRunningInventory_Z);
			return cb_setDisplayDialogIfDisconnectedEvenIfNotRunningInventory_Z;
		}

		static void n_SetDisplayDialogIfDisconnectedEvenIfNotRunningInventory_Z (IntPtr jnienv, IntPtr native__this, bool value)
		{
			global::TalviRio.UgiUiActivity __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DisplayDialogIfDisconnectedEvenIfNotRunningInventory = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// Separate Java boolean with its own getter and setter. It is read and written
		/// independently of DisplayDialogIfDisconnected.
		/// </summary>
		public virtual unsafe bool DisplayDialogIfDisconnectedEvenIfNotRunningInventory {
			[Register ("getDisplayDialogIfDisconnectedEvenIfNotRunningInventory", "()Z", "GetGetDisplayDialogIfDisconnectedEvenIfNotRunningInventoryHandler")]
			get {
				const string __id = "getDisplayDialogIfDisconnectedEvenIfNotRunningInventory.()Z";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[Register ("setDisplayDialogIfDisconnectedEvenIfNotRunningInventory", "(Z)V", "GetSetDisplayDialogIfDisconnectedEvenIfNotRunningInventory_ZHandler")]
			set {
				const string __id = "setDisplayDialogIfDisconnectedEvenIfNotRunningInventory.(Z)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// The five colour properties that follow share one shape: a cached getter delegate, a
		/// cached setter delegate, two n_ entry points and a virtual int property.
		/// </summary>
		static Delegate cb_getThemeColor;
#pragma warning disable 0169
		static Delegate GetGetThemeColorHandler ()
		{
			if (cb_getThemeColor == null)
				cb_getThemeColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetThemeColor);
			return cb_getThemeColor;
		}

		static int n_GetThemeColor (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiUiActivity __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ThemeColor;
		}
#pragma warning restore 0169

		static Delegate cb_setThemeColor_I;
#pragma warning disable 0169
		static Delegate GetSetThemeColor_IHandler ()
		{
			if (cb_setThemeColor_I == null)
				cb_setThemeColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetThemeColor_I);
			return cb_setThemeColor_I;
		}

		static void n_SetThemeColor_I (IntPtr jnienv, IntPtr native__this, int value)
		{
			global::TalviRio.UgiUiActivity __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ThemeColor = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// Plain Java int with no conversion on the C# side. The value set here is the value Java
		/// receives.
		/// </summary>
		public virtual unsafe int ThemeColor {
			[Register ("getThemeColor", "()I", "GetGetThemeColorHandler")]
			get {
				const string __id = "getThemeColor.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[Register ("setThemeColor", "(I)V", "GetSetThemeColor_IHandler")]
			set {
				const string __id = "setThemeColor.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The int goes by value as the sole argument of the Java setter.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		static Delegate cb_getTextColorOnThemeColor;
#pragma warning disable 0169
		static Delegate GetGetTextColorOnThemeColorHandler ()
		{
			if (cb_getTextColorOnThemeColor == null)
				cb_getTextColorOnThemeColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetTextColorOnThemeColor);
			return cb_getTextColorOnThemeColor;
		}

		static int n_GetTextColorOnThemeColor (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiUiActivity __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TextColorOnThemeColor;
		}
#pragma warning restore 0169

		static Delegate cb_setTextColorOnThemeColor_I;
#pragma warning disable 0169
		static Delegate GetSetTextColorOnThemeColor_IHandler ()
		{
			if (cb_setTextColorOnThemeColor_I == null)
				cb_setTextColorOnThemeColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTextColorOnThemeColor_I);
			return cb_setTextColorOnThemeColor_I;
		}

		static void n_SetTextColorOnThemeColor_I (IntPtr jnienv, IntPtr native__this, int value)
		{
			global::TalviRio.UgiUiActivity __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.TextColorOnThemeColor = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same pattern as ThemeColor, over its own Java getter and setter.
		/// </summary>
		public virtual unsafe int TextColorOnThemeColor {
			[Register ("getTextColorOnThemeColor", "()I", "GetGetTextColorOnThemeColorHandler")]
			get {
				const string __id = "getTextColorOnThemeColor.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[Register ("setTextColorOnThemeColor", "(I)V", "GetSetTextColorOnThemeColor_IHandler")]
			set {
				const string __id = "setTextColorOnThemeColor.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		static Delegate cb_getButtonColor;
#pragma warning disable 0169
		static Delegate GetGetButtonColorHandler ()
		{
			if (cb_getButtonColor == null)
				cb_getButtonColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetButtonColor);
			return cb_getButtonColor;
		}

		static int n_GetButtonColor (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiUiActivity __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ButtonColor;
		}
#pragma warning restore 0169

		static Delegate cb_setButtonColor_I;
#pragma warning disable 0169
		static Delegate GetSetButtonColor_IHandler ()
		{
			if (cb_setButtonColor_I == null)
				cb_setButtonColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetButtonColor_I);
			return cb_setButtonColor_I;
		}

		static void n_SetButtonColor_I (IntPtr jnienv, IntPtr native__this, int value)
		{
			global::TalviRio.UgiUiActivity __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ButtonColor = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same pattern as ThemeColor, over the button colour getter and setter.
		/// </summary>
		public virtual unsafe int ButtonColor {
			[Register ("getButtonColor", "()I", "GetGetButtonColorHandler")]
			get {
				const string __id = "getButtonColor.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[Register ("setButtonColor", "(I)V", "GetSetButtonColor_IHandler")]
			set {
				const string __id = "setButtonColor.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		static Delegate cb_getButtonPressedColor;
#pragma warning disable 0169
		static Delegate GetGetButtonPressedColorHandler ()
		{
			if (cb_getButtonPressedColor == null)
				cb_getButtonPressedColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetButtonPressedColor);
			return cb_getButtonPressedColor;
		}

		static int n_GetButtonPressedColor (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiUiActivity __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ButtonPressedColor;
		}
#pragma warning restore 0169

		static Delegate cb_setButtonPressedColor_I;
#pragma warning disable 0169
		static Delegate GetSetButtonPressedColor_IHandler ()
		{
			if (cb_setButtonPressedColor_I == null)
				cb_setButtonPressedColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetButtonPressedColor_I);
			return cb_setButtonPressedColor_I;
		}

		static void n_SetButtonPressedColor_I (IntPtr jnienv, IntPtr native__this, int value)
		{
			global::TalviRio.UgiUiActivity __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ButtonPressedColor = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same pattern as ThemeColor, over the pressed-button colour getter and setter.
		/// </summary>
		public virtual unsafe int ButtonPressedColor {
			[Register ("getButtonPressedColor", "()I", "GetGetButtonPressedColorHandler")]
			get {
				const string __id = "getButtonPressedColor.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[Register ("setButtonPressedColor", "(I)V", "GetSetButtonPressedColor_IHandler")]
			set {
				const string __id = "setButtonPressedColor.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		static Delegate cb_getTextColorOnBackground;
#pragma warning disable 0169
		static Delegate GetGetTextColorOnBackgroundHandler ()
		{
			if (cb_getTextColorOnBackground == null)
				cb_getTextColorOnBackground = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetTextColorOnBackground);
			return cb_getTextColorOnBackground;
		}

		static int n_GetTextColorOnBackground (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiUiActivity __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TextColorOnBackground;
		}
#pragma warning restore 0169

		static Delegate cb_setTextColorOnBackground_I;
#pragma warning disable 0169
		static Delegate GetSetTextColorOnBackground_IHandler ()
		{
			if (cb_setTextColorOnBackground_I == null)
				cb_setTextColorOnBackground_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTextColorOnBackground_I);
			return cb_setTextColorOnBackground_I;
		}

		static void n_SetTextColorOnBackground_I (IntPtr jnienv, IntPtr native__this, int value)
		{
			global::TalviRio.UgiUiActivity __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.TextColorOnBackground = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// Last of the five colour properties. It follows the same pattern as ThemeColor.
		/// </summary>
		public virtual unsafe int TextColorOnBackground {
			[Register ("getTextColorOnBackground", "()I", "GetGetTextColorOnBackgroundHandler")]
			get {
				const string __id = "getTextColorOnBackground.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[Register ("setTextColorOnBackground", "(I)V", "GetSetTextColorOnBackground_IHandler")]
			set {
				const string __id = "setTextColorOnBackground.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// DataPassedIn has only a getter, so only one delegate cache exists for it.
		/// </summary>
		static Delegate cb_getDataPassedIn;
#pragma warning disable 0169
		static Delegate GetGetDataPassedInHandler ()
		{
			if (cb_getDataPassedIn == null)
				cb_getDataPassedIn = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDataPassedIn);
			return cb_getDataPassedIn;
		}

		/// <summary>
		/// Entry point when Java asks a C# subclass for its data.
		/// </summary>
		static IntPtr n_GetDataPassedIn (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiUiActivity __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle gives Java a fresh local reference for the returned object, and a
			// null result becomes a zero handle.
			return JNIEnv.ToLocalJniHandle (__this.DataPassedIn);
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only here. GoBackWithData and StartActivityWithTransition(Class, Object,
		/// completion) are the members in this class that send an object to Java.
		/// </summary>
		public virtual unsafe global::Java.Lang.Object DataPassedIn {
			[Register ("getDataPassedIn", "()Ljava/lang/Object;", "GetGetDataPassedInHandler")]
			get {
				const string __id = "getDataPassedIn.()Ljava/lang/Object;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The local reference from Java is owned by the new wrapper. A null from Java
					// gives null.
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// The two rotation queries below are methods, not properties, and follow the same callback
		/// pattern with a boolean result.
		/// </summary>
		static Delegate cb_ugiShouldHandleRotation;
#pragma warning disable 0169
		static Delegate GetUgiShouldHandleRotationHandler ()
		{
			if (cb_ugiShouldHandleRotation == null)
				cb_ugiShouldHandleRotation = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_UgiShouldHandleRotation);
			return cb_ugiShouldHandleRotation;
		}

		static bool n_UgiShouldHandleRotation (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiUiActivity __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.UgiShouldHandleRotation ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Virtual so a C# subclass can return its own answer. Java reaches the override through
		/// n_UgiShouldHandleRotation.
		/// </summary>
		[Register ("ugiShouldHandleRotation", "()Z", "GetUgiShouldHandleRotationHandler")]
		public virtual unsafe bool UgiShouldHandleRotation ()
		{
			const string __id = "ugiShouldHandleRotation.()Z";
			try {
				// Returns the Java boolean unchanged.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the tablet rotation query, built once on first request.
		/// </summary>
		static Delegate cb_ugiAllowRotationOnTablet;
#pragma warning disable 0169
		static Delegate GetUgiAllowRotationOnTabletHandler ()
		{
			if (cb_ugiAllowRotationOnTablet == null)
				cb_ugiAllowRotationOnTablet = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_UgiAllowRotationOnTablet);
			return cb_ugiAllowRotationOnTablet;
		}

		static bool n_UgiAllowRotationOnTablet (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiUiActivity __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.UgiAllowRotationOnTablet ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Overridable boolean query, separate from UgiShouldHandleRotation and dispatched the same
		/// way.
		/// </summary>
		[Register ("ugiAllowRotationOnTablet", "()Z", "GetUgiAllowRotationOnTabletHandler")]
		public virtual unsafe bool UgiAllowRotationOnTablet ()
		{
			const string __id = "ugiAllowRotationOnTablet.()Z";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the void, argument-free disconnectedDialogCancelled callback.
		/// </summary>
		static Delegate cb_disconnectedDialogCancelled;
#pragma warning disable 0169
		static Delegate GetDisconnectedDialogCancelledHandler ()
		{
			if (cb_disconnectedDialogCancelled == null)
				cb_disconnectedDialogCancelled = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_DisconnectedDialogCancelled);
			return cb_disconnectedDialogCancelled;
		}

		static void n_DisconnectedDialogCancelled (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiUiActivity __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DisconnectedDialogCancelled ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Overriding this in C# puts the override on the path Java takes when it calls
		/// disconnectedDialogCancelled. A C# override that still wants the Java behaviour must call
		/// base.
		/// </summary>
		[Register ("disconnectedDialogCancelled", "()V", "GetDisconnectedDialogCancelledHandler")]
		public virtual unsafe void DisconnectedDialogCancelled ()
		{
			const string __id = "disconnectedDialogCancelled.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Connector for the one-argument title view method. The delegate takes the extra handle
		/// for the title view.
		/// </summary>
		static Delegate cb_configureTitleViewNavigation_Lcom_dratanex_api_UgiTitleView_;
#pragma warning disable 0169
		static Delegate GetConfigureTitleViewNavigation_Lcom_dratanex_api_UgiTitleView_Handler ()
		{
			if (cb_configureTitleViewNavigation_Lcom_dratanex_api_UgiTitleView_ == null)
				cb_configureTitleViewNavigation_Lcom_dratanex_api_UgiTitleView_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ConfigureTitleViewNavigation_Lcom_dratanex_api_UgiTitleView_);
			return cb_configureTitleViewNavigation_Lcom_dratanex_api_UgiTitleView_;
		}

		static void n_ConfigureTitleViewNavigation_Lcom_dratanex_api_UgiTitleView_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.UgiUiActivity __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The title view handle belongs to the Java caller and is wrapped without taking
			// ownership. A zero handle gives null.
			global::TalviRio.UgiTitleView p0 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTitleView> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ConfigureTitleViewNavigation (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Virtual, taking the title view to configure. A C# override receives the wrapper made in
		/// n_ConfigureTitleViewNavigation.
		/// </summary>
		[Register ("configureTitleViewNavigation", "(Lcom/dratanex/api/UgiTitleView;)V", "GetConfigureTitleViewNavigation_Lcom_dratanex_api_UgiTitleView_Handler")]
		public virtual unsafe void ConfigureTitleViewNavigation (global::TalviRio.UgiTitleView p0)
		{
			const string __id = "configureTitleViewNavigation.(Lcom/dratanex/api/UgiTitleView;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null title view is sent as a zero handle, which Java sees as null.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate cache for goBack with no arguments.
		/// </summary>
		static Delegate cb_goBack;
#pragma warning disable 0169
		static Delegate GetGoBackHandler ()
		{
			if (cb_goBack == null)
				cb_goBack = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_GoBack);
			return cb_goBack;
		}

		static void n_GoBack (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiUiActivity __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.GoBack ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Overridable. Trace: Java calls goBack on a C# subclass, which runs n_GoBack and then the
		/// override. If the override calls base.GoBack(), a nonvirtual Java call runs the original
		/// code without recursing.
		/// </summary>
		[Register ("goBack", "()V", "GetGoBackHandler")]
		public virtual unsafe void GoBack ()
		{
			const string __id = "goBack.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the one-object goBackWithData variant.
		/// </summary>
		static Delegate cb_goBackWithData_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetGoBackWithData_Ljava_lang_Object_Handler ()
		{
			if (cb_goBackWithData_Ljava_lang_Object_ == null)
				cb_goBackWithData_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_GoBackWithData_Ljava_lang_Object_);
			return cb_goBackWithData_Ljava_lang_Object_;
		}

		static void n_GoBackWithData_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.UgiUiActivity __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The data object is wrapped without taking its reference. A zero handle from Java
			// arrives as null.
			global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.GoBackWithData (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends any Java object, or null, along with the back navigation.
		/// </summary>
		[Register ("goBackWithData", "(Ljava/lang/Object;)V", "GetGoBackWithData_Ljava_lang_Object_Handler")]
		public virtual unsafe void GoBackWithData (global::Java.Lang.Object p0)
		{
			const string __id = "goBackWithData.(Ljava/lang/Object;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate cache for backButtonPressed.
		/// </summary>
		static Delegate cb_backButtonPressed;
#pragma warning disable 0169
		static Delegate GetBackButtonPressedHandler ()
		{
			if (cb_backButtonPressed == null)
				cb_backButtonPressed = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_BackButtonPressed);
			return cb_backButtonPressed;
		}

		static void n_BackButtonPressed (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiUiActivity __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.BackButtonPressed ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Overridable hook with no arguments and no result. It is dispatched like GoBack.
		/// </summary>
		[Register ("backButtonPressed", "()V", "GetBackButtonPressedHandler")]
		public virtual unsafe void BackButtonPressed ()
		{
			const string __id = "backButtonPressed.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// The two StartActivityWithTransition overloads have separate caches because their JNI
		/// signatures differ.
		/// </summary>
		static Delegate cb_startActivityWithTransition_Ljava_lang_Class_;
#pragma warning disable 0169
		static Delegate GetStartActivityWithTransition_Ljava_lang_Class_Handler ()
		{
			if (cb_startActivityWithTransition_Ljava_lang_Class_ == null)
				cb_startActivityWithTransition_Ljava_lang_Class_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_StartActivityWithTransition_Ljava_lang_Class_);
			return cb_startActivityWithTransition_Ljava_lang_Class_;
		}

		static void n_StartActivityWithTransition_Ljava_lang_Class_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.UgiUiActivity __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Class p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.StartActivityWithTransition (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Takes the Java class of the activity to start. The one-argument JNI signature selects
		/// this overload on the Java side.
		/// </summary>
		[Register ("startActivityWithTransition", "(Ljava/lang/Class;)V", "GetStartActivityWithTransition_Ljava_lang_Class_Handler")]
		public virtual unsafe void StartActivityWithTransition (global::Java.Lang.Class p0)
		{
			const string __id = "startActivityWithTransition.(Ljava/lang/Class;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Connector for the three-argument overload: a class, a data object and a completion
		/// callback.
		/// </summary>
		static Delegate cb_startActivityWithTransition_Ljava_lang_Class_Ljava_lang_Object_Lcom_dratanex_api_UgiUiActivity_StartActivityWithTransitionCompletion_;
#pragma warning disable 0169
		static Delegate GetStartActivityWithTransition_Ljava_lang_Class_Ljava_lang_Object_Lcom_dratanex_api_UgiUiActivity_StartActivityWithTransitionCompletion_Handler ()
		{
			if (cb_startActivityWithTransition_Ljava_lang_Class_Ljava_lang_Object_Lcom_dratanex_api_UgiUiActivity_StartActivityWithTransitionCompletion_ == null)
				cb_startActivityWithTransition_Ljava_lang_Class_Ljava_lang_Object_Lcom_dratanex_api_UgiUiActivity_StartActivityWithTransitionCompletion_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_StartActivityWithTransition_Ljava_lang_Class_Ljava_lang_Object_Lcom_dratanex_api_UgiUiActivity_StartActivityWithTransitionCompletion_);
			return cb_startActivityWithTransition_Ljava_lang_Class_Ljava_lang_Object_Lcom_dratanex_api_UgiUiActivity_StartActivityWithTransitionCompletion_;
		}

		/// <summary>
		/// All three arguments are wrapped without taking their references. The completion comes
		/// through the interface, so a Java object with no C# peer is wrapped by
		/// IStartActivityWithTransitionCompletionInvoker.
		/// </summary>
		static void n_StartActivityWithTransition_Ljava_lang_Class_Ljava_lang_Object_Lcom_dratanex_api_UgiUiActivity_StartActivityWithTransitionCompletion_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::TalviRio.UgiUiActivity __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Class p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::TalviRio.UgiUiActivity.IStartActivityWithTransitionCompletion p2 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiActivity.IStartActivityWithTransitionCompletion> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.StartActivityWithTransition (p0, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// The full JNI signature keeps this overload apart from the one-argument form. The third
		/// parameter's type is the nested interface, named with $.
		/// </summary>
		[Register ("startActivityWithTransition", "(Ljava/lang/Class;Ljava/lang/Object;Lcom/dratanex/api/UgiUiActivity$StartActivityWithTransitionCompletion;)V", "GetStartActivityWithTransition_Ljava_lang_Class_Ljava_lang_Object_Lcom_dratanex_api_UgiUiActivity_StartActivityWithTransitionCompletion_Handler")]
		public virtual unsafe void StartActivityWithTransition (global::Java.Lang.Class p0, global::Java.Lang.Object p1, global::TalviRio.UgiUiActivity.IStartActivityWithTransitionCompletion p2)
		{
			const string __id = "startActivityWithTransition.(Ljava/lang/Class;Ljava/lang/Object;Lcom/dratanex/api/UgiUiActivity$StartActivityWithTransitionCompletion;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// A C# implementation of the completion interface is a Java.Lang.Object with a
				// Java peer, so its handle can be sent as is. A null completion is sent as a zero
				// handle.
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// All three wrappers stay alive until the call returns, including a completion
				// object that C# code may hold nowhere else.
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
				global::System.GC.KeepAlive (p2);
			}
		}

	}

}

