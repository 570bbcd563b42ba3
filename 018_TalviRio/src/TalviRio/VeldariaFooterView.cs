/*
 * Wraps a Java footer view, a subclass of Android's LinearLayout, so managed code can drive it and
 * managed subclasses can override its Java methods. Each managed property or method forwards to
 * the Java member with the same name and signature through the shared _members table, passing
 * arguments in stack-allocated JNI argument arrays. Calls also run the other way: each registered
 * member names a handler getter that builds and caches a delegate to a static n_ method. That
 * method finds the managed instance for the Java reference and calls the virtual member, so a Java
 * call reaches any managed override. The object needs a Java handle before any member is used,
 * from either the public constructor or the handle constructor.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace TalviRio
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaFooterView']"
	[global::Android.Runtime.Register ("com/dratanex/api/UgiFooterView", DoNotGenerateAcw=true)]
	public class UgiFooterView : global::Android.Widget.LinearLayout, global::TalviRio.UgiUiUtil.IUgiThemeColored {
		/// <summary>
		/// Handle of the Java class itself, read from the shared member table; ThresholdClass
		/// returns the same value.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Gives inherited wrapper code this type's member table, so method lookups resolve against
		/// this Java class rather than against LinearLayout.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The inherited Android wrappers compare ThresholdClass and ThresholdType with the
		/// object's runtime type when deciding how to dispatch a call, so both must describe this
		/// exact class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type recorded for the Java class in _members.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists; transfer says whether the
		/// wrapper takes over the given JNI reference. No new Java object is created here.
		/// </summary>
		protected UgiFooterView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaFooterView']/constructor[@name='VeldariaFooterView' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet']]"
		[Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public unsafe UgiFooterView (global::Android.Content.Context p0, global::Android.Util.IAttributeSet p1)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means a Java instance is already bound to this object, so the
			// constructor stops instead of creating a second one.
			if (Handle != IntPtr.Zero)
				return;

			// One slot per Java constructor parameter; a null context or attribute set goes over
			// as a zero handle, which Java receives as null.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			// Passing GetType() instead of this class means a managed subclass is created as its
			// own Java type; the result is a local reference to the new Java object, whose Java
			// constructor has not run yet.
			var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", GetType (), __args);
			// The handle is bound before FinishCreateInstance runs the Java constructor, so
			// callbacks made from inside that constructor can find this managed object;
			// TransferLocalRef gives the wrapper ownership of the local reference.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", this, __args);
			// Keeps both argument wrappers reachable until their raw handles have been used by the
			// constructor call.
			global::System.GC.KeepAlive (p0);
			global::System.GC.KeepAlive (p1);
		}

		/// <summary>
		/// Cached delegate for Java calls into getButtonColorOverride; it stays null until the
		/// handler getter first runs.
		/// </summary>
		static Delegate cb_getButtonColorOverride;
#pragma warning disable 0169
		/// <summary>
		/// Named in the getter's Register attribute, which is how the runtime finds it. It builds
		/// the delegate on the first call and returns the cached one after that.
		/// </summary>
		static Delegate GetGetButtonColorOverrideHandler ()
		{
			if (cb_getButtonColorOverride == null)
				cb_getButtonColorOverride = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetButtonColorOverride);
			return cb_getButtonColorOverride;
		}

		/// <summary>
		/// Java-to-managed entry point: it resolves the raw this reference to the managed
		/// UgiFooterView without taking ownership, then reads the virtual property so a managed
		/// override supplies the value.
		/// </summary>
		static int n_GetButtonColorOverride (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiFooterView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFooterView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ButtonColorOverride;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for Java calls into setButtonColorOverride, filled on first use by the
		/// handler below.
		/// </summary>
		static Delegate cb_setButtonColorOverride_I;
#pragma warning disable 0169
		static Delegate GetSetButtonColorOverride_IHandler ()
		{
			if (cb_setButtonColorOverride_I == null)
				cb_setButtonColorOverride_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetButtonColorOverride_I);
			return cb_setButtonColorOverride_I;
		}

		/// <summary>
		/// The int arrives unchanged from Java and is assigned through the virtual property, so a
		/// managed override sees it.
		/// </summary>
		static void n_SetButtonColorOverride_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::TalviRio.UgiFooterView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFooterView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ButtonColorOverride = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaFooterView']/method[@name='getButtonColorOverride' and count(parameter)=0]"
		public virtual unsafe int ButtonColorOverride {
			[Register ("getButtonColorOverride", "()I", "GetGetButtonColorOverrideHandler")]
			get {
				const string __id = "getButtonColorOverride.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			// Packs the single int into one stack slot. Assigning 5, for example, sends 5 as the
			// only argument of setButtonColorOverride (I)V, which returns nothing.
			[Register ("setButtonColorOverride", "(I)V", "GetSetButtonColorOverride_IHandler")]
			set {
				const string __id = "setButtonColorOverride.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached delegate for Java calls into getButtonPressedColorOverride.
		/// </summary>
		static Delegate cb_getButtonPressedColorOverride;
#pragma warning disable 0169
		static Delegate GetGetButtonPressedColorOverrideHandler ()
		{
			if (cb_getButtonPressedColorOverride == null)
				cb_getButtonPressedColorOverride = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetButtonPressedColorOverride);
			return cb_getButtonPressedColorOverride;
		}

		/// <summary>
		/// Same path as n_GetButtonColorOverride, for the pressed-state color.
		/// </summary>
		static int n_GetButtonPressedColorOverride (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiFooterView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFooterView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ButtonPressedColorOverride;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for Java calls into setButtonPressedColorOverride.
		/// </summary>
		static Delegate cb_setButtonPressedColorOverride_I;
#pragma warning disable 0169
		static Delegate GetSetButtonPressedColorOverride_IHandler ()
		{
			if (cb_setButtonPressedColorOverride_I == null)
				cb_setButtonPressedColorOverride_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetButtonPressedColorOverride_I);
			return cb_setButtonPressedColorOverride_I;
		}

		/// <summary>
		/// Assigns through the virtual property so a managed override receives the value Java
		/// passed.
		/// </summary>
		static void n_SetButtonPressedColorOverride_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::TalviRio.UgiFooterView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFooterView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ButtonPressedColorOverride = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaFooterView']/method[@name='getButtonPressedColorOverride' and count(parameter)=0]"
		public virtual unsafe int ButtonPressedColorOverride {
			// Separate from ButtonColorOverride: neither property reads or writes the other on the
			// managed side, and each one is its own Java call.
			[Register ("getButtonPressedColorOverride", "()I", "GetGetButtonPressedColorOverrideHandler")]
			get {
				const string __id = "getButtonPressedColorOverride.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			// One int argument for setButtonPressedColorOverride (I)V.
			[Register ("setButtonPressedColorOverride", "(I)V", "GetSetButtonPressedColorOverride_IHandler")]
			set {
				const string __id = "setButtonPressedColorOverride.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached delegate for Java calls into getButtonSize.
		/// </summary>
		static Delegate cb_getButtonSize;
#pragma warning disable 0169
		static Delegate GetGetButtonSizeHandler ()
		{
			if (cb_getButtonSize == null)
				cb_getButtonSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetButtonSize);
			return cb_getButtonSize;
		}

		/// <summary>
		/// Returns the float from the virtual property, so a managed override decides the size Java
		/// sees.
		/// </summary>
		static float n_GetButtonSize (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiFooterView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFooterView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ButtonSize;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for Java calls into setButtonSize.
		/// </summary>
		static Delegate cb_setButtonSize_F;
#pragma warning disable 0169
		static Delegate GetSetButtonSize_FHandler ()
		{
			if (cb_setButtonSize_F == null)
				cb_setButtonSize_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetButtonSize_F);
			return cb_setButtonSize_F;
		}

		/// <summary>
		/// Passes the Java float straight into the virtual property setter.
		/// </summary>
		static void n_SetButtonSize_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::TalviRio.UgiFooterView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFooterView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ButtonSize = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaFooterView']/method[@name='getButtonSize' and count(parameter)=0]"
		public virtual unsafe float ButtonSize {
			// The signature letter F selects the single-precision invoke, so the size travels as a
			// 32-bit float with no conversion.
			[Register ("getButtonSize", "()F", "GetGetButtonSizeHandler")]
			get {
				const string __id = "getButtonSize.()F";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
			// A value such as 24.5f fills the one argument slot unchanged and is sent to
			// setButtonSize (F)V.
			[Register ("setButtonSize", "(F)V", "GetSetButtonSize_FHandler")]
			set {
				const string __id = "setButtonSize.(F)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached delegate for Java calls into isForcedHidden.
		/// </summary>
		static Delegate cb_isForcedHidden;
#pragma warning disable 0169
		static Delegate GetIsForcedHiddenHandler ()
		{
			if (cb_isForcedHidden == null)
				cb_isForcedHidden = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsForcedHidden);
			return cb_isForcedHidden;
		}

		/// <summary>
		/// Reads the virtual ForcedHidden property so a managed override answers Java's
		/// isForcedHidden call.
		/// </summary>
		static bool n_IsForcedHidden (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiFooterView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFooterView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ForcedHidden;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for Java calls into setForcedHidden.
		/// </summary>
		static Delegate cb_setForcedHidden_Z;
#pragma warning disable 0169
		static Delegate GetSetForcedHidden_ZHandler ()
		{
			if (cb_setForcedHidden_Z == null)
				cb_setForcedHidden_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetForcedHidden_Z);
			return cb_setForcedHidden_Z;
		}

		/// <summary>
		/// Hands Java's boolean to the virtual setter.
		/// </summary>
		static void n_SetForcedHidden_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::TalviRio.UgiFooterView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFooterView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ForcedHidden = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaFooterView']/method[@name='isForcedHidden' and count(parameter)=0]"
		public virtual unsafe bool ForcedHidden {
			// The Java getter is named isForcedHidden, not getForcedHidden, and the id and
			// Register name must keep that spelling or the method lookup fails when it is called.
			[Register ("isForcedHidden", "()Z", "GetIsForcedHiddenHandler")]
			get {
				const string __id = "isForcedHidden.()Z";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
			// Sends the flag as the single boolean argument of setForcedHidden (Z)V.
			[Register ("setForcedHidden", "(Z)V", "GetSetForcedHidden_ZHandler")]
			set {
				const string __id = "setForcedHidden.(Z)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached delegate for Java calls into getThemeColorOverride.
		/// </summary>
		static Delegate cb_getThemeColorOverride;
#pragma warning disable 0169
		static Delegate GetGetThemeColorOverrideHandler ()
		{
			if (cb_getThemeColorOverride == null)
				cb_getThemeColorOverride = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetThemeColorOverride);
			return cb_getThemeColorOverride;
		}

		/// <summary>
		/// Reads the virtual property so a managed override supplies the theme color Java asks for.
		/// </summary>
		static int n_GetThemeColorOverride (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiFooterView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFooterView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ThemeColorOverride;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for Java calls into setThemeColorOverride.
		/// </summary>
		static Delegate cb_setThemeColorOverride_I;
#pragma warning disable 0169
		static Delegate GetSetThemeColorOverride_IHandler ()
		{
			if (cb_setThemeColorOverride_I == null)
				cb_setThemeColorOverride_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetThemeColorOverride_I);
			return cb_setThemeColorOverride_I;
		}

		/// <summary>
		/// Assigns Java's int through the virtual property.
		/// </summary>
		static void n_SetThemeColorOverride_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::TalviRio.UgiFooterView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFooterView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ThemeColorOverride = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaFooterView']/method[@name='getThemeColorOverride' and count(parameter)=0]"
		public virtual unsafe int ThemeColorOverride {
			// Virtual int call to getThemeColorOverride; nothing is cached on the managed side, so
			// each read crosses JNI.
			[Register ("getThemeColorOverride", "()I", "GetGetThemeColorOverrideHandler")]
			get {
				const string __id = "getThemeColorOverride.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			// Sends the int to setThemeColorOverride; calling UpdateThemeColors is a separate Java
			// call that this setter does not make.
			[Register ("setThemeColorOverride", "(I)V", "GetSetThemeColorOverride_IHandler")]
			set {
				const string __id = "setThemeColorOverride.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached delegate for anyButtonsDisplayed, which is a plain method rather than a property.
		/// </summary>
		static Delegate cb_anyButtonsDisplayed;
#pragma warning disable 0169
		static Delegate GetAnyButtonsDisplayedHandler ()
		{
			if (cb_anyButtonsDisplayed == null)
				cb_anyButtonsDisplayed = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_AnyButtonsDisplayed);
			return cb_anyButtonsDisplayed;
		}

		/// <summary>
		/// Calls the virtual method so a managed override decides the answer Java gets.
		/// </summary>
		static bool n_AnyButtonsDisplayed (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiFooterView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFooterView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.AnyButtonsDisplayed ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaFooterView']/method[@name='anyButtonsDisplayed' and count(parameter)=0]"
		[Register ("anyButtonsDisplayed", "()Z", "GetAnyButtonsDisplayedHandler")]
		public virtual unsafe bool AnyButtonsDisplayed ()
		{
			// A read-only query answered by Java on each call, with no arguments and a boolean
			// result.
			const string __id = "anyButtonsDisplayed.()Z";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for Java calls into setCenter.
		/// </summary>
		static Delegate cb_setCenter_Ljava_lang_String_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetSetCenter_Ljava_lang_String_Ljava_lang_Runnable_Handler ()
		{
			if (cb_setCenter_Ljava_lang_String_Ljava_lang_Runnable_ == null)
				cb_setCenter_Ljava_lang_String_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetCenter_Ljava_lang_String_Ljava_lang_Runnable_);
			return cb_setCenter_Ljava_lang_String_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// Converts both raw references without taking ownership: the Java string becomes a managed
		/// string and the runnable becomes its managed wrapper, and either can be null if Java
		/// passed null. It then calls the virtual SetCenter.
		/// </summary>
		static void n_SetCenter_Ljava_lang_String_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::TalviRio.UgiFooterView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFooterView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SetCenter (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaFooterView']/method[@name='setCenter' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Runnable']]"
		[Register ("setCenter", "(Ljava/lang/String;Ljava/lang/Runnable;)V", "GetSetCenter_Ljava_lang_String_Ljava_lang_Runnable_Handler")]
		public virtual unsafe void SetCenter (string p0, global::Java.Lang.IRunnable p1)
		{
			// NewString creates a Java string local reference that must be released; the finally
			// block deletes it even if the Java call throws, so repeated calls do not build up
			// local references.
			IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
			const string __id = "setCenter.(Ljava/lang/String;Ljava/lang/Runnable;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_p0);
			// A null runnable is sent as a zero handle, which Java receives as null.
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Releases the string made above and keeps p1 reachable until Java has finished
				// with its handle.
				Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				global::System.GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls into setLeft.
		/// </summary>
		static Delegate cb_setLeft_Ljava_lang_String_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetSetLeft_Ljava_lang_String_Ljava_lang_Runnable_Handler ()
		{
			if (cb_setLeft_Ljava_lang_String_Ljava_lang_Runnable_ == null)
				cb_setLeft_Ljava_lang_String_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetLeft_Ljava_lang_String_Ljava_lang_Runnable_);
			return cb_setLeft_Ljava_lang_String_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// Same conversion as the setCenter entry point, then calls the virtual SetLeft.
		/// </summary>
		static void n_SetLeft_Ljava_lang_String_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::TalviRio.UgiFooterView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFooterView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SetLeft (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaFooterView']/method[@name='setLeft' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Runnable']]"
		[Register ("setLeft", "(Ljava/lang/String;Ljava/lang/Runnable;)V", "GetSetLeft_Ljava_lang_String_Ljava_lang_Runnable_Handler")]
		public virtual unsafe void SetLeft (string p0, global::Java.Lang.IRunnable p1)
		{
			// Same shape as SetCenter: the string local reference is created here and deleted in
			// the finally block.
			IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
			const string __id = "setLeft.(Ljava/lang/String;Ljava/lang/Runnable;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_p0);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Cleanup runs on success and on failure alike.
				Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				global::System.GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls into setRight.
		/// </summary>
		static Delegate cb_setRight_Ljava_lang_String_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetSetRight_Ljava_lang_String_Ljava_lang_Runnable_Handler ()
		{
			if (cb_setRight_Ljava_lang_String_Ljava_lang_Runnable_ == null)
				cb_setRight_Ljava_lang_String_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetRight_Ljava_lang_String_Ljava_lang_Runnable_);
			return cb_setRight_Ljava_lang_String_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// Same conversion as the other slot entry points, then calls the virtual SetRight.
		/// </summary>
		static void n_SetRight_Ljava_lang_String_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::TalviRio.UgiFooterView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFooterView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SetRight (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaFooterView']/method[@name='setRight' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Runnable']]"
		[Register ("setRight", "(Ljava/lang/String;Ljava/lang/Runnable;)V", "GetSetRight_Ljava_lang_String_Ljava_lang_Runnable_Handler")]
		public virtual unsafe void SetRight (string p0, global::Java.Lang.IRunnable p1)
		{
			// Same shape as SetCenter and SetLeft; the only difference is the Java method in the
			// id.
			IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
			const string __id = "setRight.(Ljava/lang/String;Ljava/lang/Runnable;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_p0);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Frees the string reference and keeps the runnable wrapper reachable until the
				// call has returned.
				Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				global::System.GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls into updateThemeColors.
		/// </summary>
		static Delegate cb_updateThemeColors;
#pragma warning disable 0169
		static Delegate GetUpdateThemeColorsHandler ()
		{
			if (cb_updateThemeColors == null)
				cb_updateThemeColors = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_UpdateThemeColors);
			return cb_updateThemeColors;
		}

		/// <summary>
		/// Lets a managed override run when Java asks the view to refresh its theme colors.
		/// </summary>
		static void n_UpdateThemeColors (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiFooterView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFooterView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.UpdateThemeColors ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaFooterView']/method[@name='updateThemeColors' and count(parameter)=0]"
		[Register ("updateThemeColors", "()V", "GetUpdateThemeColorsHandler")]
		public virtual unsafe void UpdateThemeColors ()
		{
			// Takes no arguments, so null is passed for the argument array.
			const string __id = "updateThemeColors.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Member table shared by every member above. It holds the JNI class name and the managed
		/// type and looks up each name-plus-signature id against that class, so the class name must
		/// match the Java class or every lookup fails.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/UgiFooterView", typeof (UgiFooterView));
	}
}
