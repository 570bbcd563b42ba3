/*
 * Wraps a Java LinearLayout subclass so managed code can drive it through JNI. Calls go both ways.
 * Managed calls pack their arguments into JNI values and invoke the Java method, found by its name
 * and signature string through the shared _members cache. Java calls into a managed subclass come
 * in through the static n_ methods, which rebuild managed wrappers from raw handles and forward to
 * the matching virtual member. Each Java-to-managed entry point has a cached delegate that is
 * built on first request and returned by a handler method named in the member's Register
 * attribute.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace TalviRio
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiTitleView']"
	[global::Android.Runtime.Register ("com/dratanex/api/UgiTitleView", DoNotGenerateAcw=true)]
	public class UgiTitleView : global::Android.Widget.LinearLayout, global::TalviRio.UgiUiUtil.IUgiThemeColored {

		/// <summary>
		/// Shared by every member of this class: it binds to the Java class by its JNI name and
		/// caches the class reference and the method IDs looked up by the __id strings, so each
		/// lookup costs once per process.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/UgiTitleView", typeof (UgiTitleView));

		/// <summary>
		/// Raw JNI handle of the Java class, taken from the shared member cache; new hides the base
		/// class's value so code in this type resolves against this Java class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The base class invokes its own Java methods through this object, so returning _members
		/// keeps every call in this type bound to this class's cached method IDs.
		/// </summary>
		public unsafe override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Paired with ThresholdType: together they mark the Java class and managed type at which
		/// calls stop being virtual, so a managed subclass calling into Java does not loop back
		/// into its own override.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type registered for the Java class; when the runtime type differs, the
		/// instance is a managed subclass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java object; transfer says whether this wrapper
		/// takes over the handle's reference or leaves it to the caller.
		/// </summary>
		protected UgiTitleView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public unsafe UgiTitleView (global::Android.Content.Context p0, global::Android.Util.IAttributeSet p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle here means the Java object already exists (Java side constructed
			// it and is now building its managed peer), so creating a second Java object must be
			// skipped.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// JNI constructor signature: a Context and an AttributeSet, returning void; it keys
			// both the create and finish steps.
			const string __id = "(Landroid/content/Context;Landroid/util/AttributeSet;)V";
			try {
				// Two slots on the stack, one per constructor argument, so nothing is
				// heap-allocated for the call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null managed argument becomes a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// For this exact type the Java constructor runs here; for a managed subclass the
				// Java object of the subclass's Java type is only allocated, with its constructor
				// deferred to the finish step.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				// TransferLocalRef hands the local reference to this wrapper, which keeps its own
				// reference and releases the local one, so the Java object outlives the current
				// JNI frame.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs after the handle is set, so if the constructor is run here for a subclass,
				// Java callbacks during construction can already find this managed peer.
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Keeps the argument wrappers reachable until the JNI call has returned; otherwise
				// they could be collected and their Java references released while __args still
				// held their raw handles.
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cache for the Java-to-managed getter delegate; it stays null until the runtime asks for
		/// the handler.
		/// </summary>
		static Delegate cb_getBatteryStatusIndicatorDisplayVersionInfoOnTouch;
#pragma warning disable 0169
		/// <summary>
		/// Named in the property's Register attribute and found by that name when a managed
		/// subclass's methods are registered with Java, not called directly.
		/// </summary>
		static Delegate GetGetBatteryStatusIndicatorDisplayVersionInfoOnTouchHandler ()
		{
			// The delegate is built on first request and reused. CreateDelegate wraps the static
			// method so a managed exception is marshalled back to Java rather than crossing the
			// JNI boundary raw.
			if (cb_getBatteryStatusIndicatorDisplayVersionInfoOnTouch == null)
				cb_getBatteryStatusIndicatorDisplayVersionInfoOnTouch = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetBatteryStatusIndicatorDisplayVersionInfoOnTouch);
			return cb_getBatteryStatusIndicatorDisplayVersionInfoOnTouch;
		}

		/// <summary>
		/// Java entry point for the getter: jnienv and native__this are supplied by JNI, and the
		/// bool result returns as a Java boolean.
		/// </summary>
		static bool n_GetBatteryStatusIndicatorDisplayVersionInfoOnTouch (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the reference belongs to the calling JNI frame; the wrapper
			// found or created here must not release it.
			global::TalviRio.UgiTitleView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTitleView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Goes through the virtual property, so a subclass override answers Java's call; the
			// base implementation calls Java again, which is where the threshold check stops the
			// recursion.
			return __this.BatteryStatusIndicatorDisplayVersionInfoOnTouch;
		}

		/// <summary>
		/// The _Z suffix mirrors the JNI signature of the setter, whose one parameter is a boolean.
		/// </summary>
		static Delegate cb_setBatteryStatusIndicatorDisplayVersionInfoOnTouch_Z;
		static Delegate GetSetBatteryStatusIndicatorDisplayVersionInfoOnTouch_ZHandler ()
		{
			if (cb_setBatteryStatusIndicatorDisplayVersionInfoOnTouch_Z == null)
				cb_setBatteryStatusIndicatorDisplayVersionInfoOnTouch_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetBatteryStatusIndicatorDisplayVersionInfoOnTouch_Z);
			return cb_setBatteryStatusIndicatorDisplayVersionInfoOnTouch_Z;
		}

		/// <summary>
		/// Java passes the new value as p0; a bool needs no conversion, unlike the object arguments
		/// elsewhere in this class.
		/// </summary>
		static void n_SetBatteryStatusIndicatorDisplayVersionInfoOnTouch_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::TalviRio.UgiTitleView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTitleView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Assigning the virtual property dispatches to any managed override before reaching
			// Java.
			__this.BatteryStatusIndicatorDisplayVersionInfoOnTouch = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// The getter delegate cache follows the same lazy pattern as the battery-status pair
		/// above.
		/// </summary>
		static Delegate cb_getDisplayWaveAnimationWhileScanning;
#pragma warning disable 0169
		static Delegate GetGetDisplayWaveAnimationWhileScanningHandler ()
		{
			if (cb_getDisplayWaveAnimationWhileScanning == null)
				cb_getDisplayWaveAnimationWhileScanning = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetDisplayWaveAnimationWhileScanning);
			return cb_getDisplayWaveAnimationWhileScanning;
		}

		/// <summary>
		/// Java calls this when getDisplayWaveAnimationWhileScanning is invoked on an instance
		/// whose managed type overrides the property.
		/// </summary>
		static bool n_GetDisplayWaveAnimationWhileScanning (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTitleView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTitleView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DisplayWaveAnimationWhileScanning;
		}

		/// <summary>
		/// Setter delegate cache; the Action arity, two handles plus a bool, matches
		/// n_SetDisplayWaveAnimationWhileScanning_Z.
		/// </summary>
		static Delegate cb_setDisplayWaveAnimationWhileScanning_Z;
		static Delegate GetSetDisplayWaveAnimationWhileScanning_ZHandler ()
		{
			if (cb_setDisplayWaveAnimationWhileScanning_Z == null)
				cb_setDisplayWaveAnimationWhileScanning_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetDisplayWaveAnimationWhileScanning_Z);
			return cb_setDisplayWaveAnimationWhileScanning_Z;
		}

		/// <summary>
		/// Routes the Java setter call into the managed property setter.
		/// </summary>
		static void n_SetDisplayWaveAnimationWhileScanning_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::TalviRio.UgiTitleView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTitleView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DisplayWaveAnimationWhileScanning = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the delegate behind getHideBatteryStatusIndicator.
		/// </summary>
		static Delegate cb_getHideBatteryStatusIndicator;
#pragma warning disable 0169
		static Delegate GetGetHideBatteryStatusIndicatorHandler ()
		{
			if (cb_getHideBatteryStatusIndicator == null)
				cb_getHideBatteryStatusIndicator = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetHideBatteryStatusIndicator);
			return cb_getHideBatteryStatusIndicator;
		}

		/// <summary>
		/// Returns the managed property value to Java.
		/// </summary>
		static bool n_GetHideBatteryStatusIndicator (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTitleView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTitleView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HideBatteryStatusIndicator;
		}

		static Delegate cb_setHideBatteryStatusIndicator_Z;
		static Delegate GetSetHideBatteryStatusIndicator_ZHandler ()
		{
			if (cb_setHideBatteryStatusIndicator_Z == null)
				cb_setHideBatteryStatusIndicator_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetHideBatteryStatusIndicator_Z);
			return cb_setHideBatteryStatusIndicator_Z;
		}

		/// <summary>
		/// The boolean from Java becomes the value of the managed HideBatteryStatusIndicator
		/// setter.
		/// </summary>
		static void n_SetHideBatteryStatusIndicator_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::TalviRio.UgiTitleView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTitleView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.HideBatteryStatusIndicator = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// An int-returning getter: the delegate type is Func with an int result rather than bool.
		/// </summary>
		static Delegate cb_getTextColorOnThemeColorOverride;
#pragma warning disable 0169
		static Delegate GetGetTextColorOnThemeColorOverrideHandler ()
		{
			if (cb_getTextColorOnThemeColorOverride == null)
				cb_getTextColorOnThemeColorOverride = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetTextColorOnThemeColorOverride);
			return cb_getTextColorOnThemeColorOverride;
		}

		/// <summary>
		/// The int crosses JNI unchanged, so any value, including negative ones, survives the round
		/// trip.
		/// </summary>
		static int n_GetTextColorOnThemeColorOverride (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTitleView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTitleView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TextColorOnThemeColorOverride;
		}

		/// <summary>
		/// _I marks the single int parameter of the Java setter.
		/// </summary>
		static Delegate cb_setTextColorOnThemeColorOverride_I;
		static Delegate GetSetTextColorOnThemeColorOverride_IHandler ()
		{
			if (cb_setTextColorOnThemeColorOverride_I == null)
				cb_setTextColorOnThemeColorOverride_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTextColorOnThemeColorOverride_I);
			return cb_setTextColorOnThemeColorOverride_I;
		}

		/// <summary>
		/// p0 is the raw Java int and needs no unwrapping.
		/// </summary>
		static void n_SetTextColorOnThemeColorOverride_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::TalviRio.UgiTitleView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTitleView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.TextColorOnThemeColorOverride = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for getTheTitle; strings cross JNI as object handles, so the result type
		/// is IntPtr.
		/// </summary>
		static Delegate cb_getTheTitle;
#pragma warning disable 0169
		static Delegate GetGetTheTitleHandler ()
		{
			if (cb_getTheTitle == null)
				cb_getTheTitle = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTheTitle);
			return cb_getTheTitle;
		}

		/// <summary>
		/// Java expects a java.lang.String reference back, so the managed string has to become a
		/// new Java string.
		/// </summary>
		static IntPtr n_GetTheTitle (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTitleView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTitleView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NewString creates a Java string and returns its local reference to Java as the
			// method's result, so nothing here deletes it.
			return JNIEnv.NewString (__this.TheTitle);
		}

		/// <summary>
		/// The suffix spells out the parameter type, java.lang.String, in the form used to name
		/// these handlers.
		/// </summary>
		static Delegate cb_setTheTitle_Ljava_lang_String_;
		static Delegate GetSetTheTitle_Ljava_lang_String_Handler ()
		{
			if (cb_setTheTitle_Ljava_lang_String_ == null)
				cb_setTheTitle_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetTheTitle_Ljava_lang_String_);
			return cb_setTheTitle_Ljava_lang_String_;
		}

		/// <summary>
		/// native_p0 is the raw Java string handle passed by the caller.
		/// </summary>
		static void n_SetTheTitle_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.UgiTitleView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTitleView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string; DoNotTransfer leaves the caller's
			// reference alone.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.TheTitle = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the getThemeColorOverride delegate, int-returning like the text colour getter.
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
		/// Hands the managed ThemeColorOverride value to Java as an int.
		/// </summary>
		static int n_GetThemeColorOverride (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTitleView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTitleView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ThemeColorOverride;
		}

		static Delegate cb_setThemeColorOverride_I;
		static Delegate GetSetThemeColorOverride_IHandler ()
		{
			if (cb_setThemeColorOverride_I == null)
				cb_setThemeColorOverride_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetThemeColorOverride_I);
			return cb_setThemeColorOverride_I;
		}

		/// <summary>
		/// Forwards Java's int to the managed setter unchanged.
		/// </summary>
		static void n_SetThemeColorOverride_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::TalviRio.UgiTitleView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTitleView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ThemeColorOverride = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// The Java getter here starts with is rather than get, so the handler and cache names
		/// follow isUseAppNameAsTitle.
		/// </summary>
		static Delegate cb_isUseAppNameAsTitle;
#pragma warning disable 0169
		static Delegate GetIsUseAppNameAsTitleHandler ()
		{
			if (cb_isUseAppNameAsTitle == null)
				cb_isUseAppNameAsTitle = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsUseAppNameAsTitle);
			return cb_isUseAppNameAsTitle;
		}

		/// <summary>
		/// Answers Java's isUseAppNameAsTitle call from the managed property.
		/// </summary>
		static bool n_IsUseAppNameAsTitle (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTitleView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTitleView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.UseAppNameAsTitle;
		}

		static Delegate cb_setUseAppNameAsTitle_Z;
		static Delegate GetSetUseAppNameAsTitle_ZHandler ()
		{
			if (cb_setUseAppNameAsTitle_Z == null)
				cb_setUseAppNameAsTitle_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetUseAppNameAsTitle_Z);
			return cb_setUseAppNameAsTitle_Z;
		}

		/// <summary>
		/// Java's boolean goes straight into the managed setter.
		/// </summary>
		static void n_SetUseAppNameAsTitle_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::TalviRio.UgiTitleView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTitleView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.UseAppNameAsTitle = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the getUseBackgroundBasedOnThemeColor delegate.
		/// </summary>
		static Delegate cb_getUseBackgroundBasedOnThemeColor;
#pragma warning disable 0169
		static Delegate GetGetUseBackgroundBasedOnThemeColorHandler ()
		{
			if (cb_getUseBackgroundBasedOnThemeColor == null)
				cb_getUseBackgroundBasedOnThemeColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetUseBackgroundBasedOnThemeColor);
			return cb_getUseBackgroundBasedOnThemeColor;
		}

		/// <summary>
		/// Returns the managed property value to the Java caller.
		/// </summary>
		static bool n_GetUseBackgroundBasedOnThemeColor (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTitleView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTitleView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.UseBackgroundBasedOnThemeColor;
		}

		static Delegate cb_setUseBackgroundBasedOnThemeColor_Z;
		static Delegate GetSetUseBackgroundBasedOnThemeColor_ZHandler ()
		{
			if (cb_setUseBackgroundBasedOnThemeColor_Z == null)
				cb_setUseBackgroundBasedOnThemeColor_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetUseBackgroundBasedOnThemeColor_Z);
			return cb_setUseBackgroundBasedOnThemeColor_Z;
		}

		/// <summary>
		/// Routes setUseBackgroundBasedOnThemeColor from Java into the managed setter.
		/// </summary>
		static void n_SetUseBackgroundBasedOnThemeColor_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::TalviRio.UgiTitleView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTitleView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.UseBackgroundBasedOnThemeColor = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// This entry point has no matching property because the Java method is not a get/set pair;
		/// it maps to the DoesTitleImageExist method instead.
		/// </summary>
		static Delegate cb_doesTitleImageExist;
#pragma warning disable 0169
		static Delegate GetDoesTitleImageExistHandler ()
		{
			if (cb_doesTitleImageExist == null)
				cb_doesTitleImageExist = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_DoesTitleImageExist);
			return cb_doesTitleImageExist;
		}

		/// <summary>
		/// Java asks the managed side, and a subclass may answer by overriding DoesTitleImageExist.
		/// </summary>
		static bool n_DoesTitleImageExist (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTitleView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTitleView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DoesTitleImageExist ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiTitleView']/method[@name='doesTitleImageExist' and count(parameter)=0]"
		[Register ("doesTitleImageExist", "()Z", "GetDoesTitleImageExistHandler")]
		public virtual unsafe bool DoesTitleImageExist ()
		{
			// Key is method name, a dot, then the JNI signature: ()Z means no parameters and a
			// boolean result.
			const string __id = "doesTitleImageExist.()Z";
			try {
				// With no parameters the argument pointer is null; the Java boolean comes back as
				// a managed bool.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Cache for the delegate that lets Java call SetBackButtonCompletion on a managed
		/// subclass.
		/// </summary>
		static Delegate cb_setBackButtonCompletion_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetSetBackButtonCompletion_Ljava_lang_Runnable_Handler ()
		{
			if (cb_setBackButtonCompletion_Ljava_lang_Runnable_ == null)
				cb_setBackButtonCompletion_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetBackButtonCompletion_Ljava_lang_Runnable_);
			return cb_setBackButtonCompletion_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// native_p0 is a Runnable reference, or zero if Java passed null.
		/// </summary>
		static void n_SetBackButtonCompletion_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.UgiTitleView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTitleView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the handle as a managed IRunnable view of the same Java object; DoNotTransfer
			// keeps the caller's reference intact.
			global::Java.Lang.IRunnable p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetBackButtonCompletion (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiTitleView']/method[@name='setBackButtonCompletion' and count(parameter)=1 and parameter[1][@type='java.lang.Runnable']]"
		[Register ("setBackButtonCompletion", "(Ljava/lang/Runnable;)V", "GetSetBackButtonCompletion_Ljava_lang_Runnable_Handler")]
		public virtual unsafe void SetBackButtonCompletion (global::Java.Lang.IRunnable p0)
		{
			// (Ljava/lang/Runnable;)V: one Runnable parameter and a void result.
			const string __id = "setBackButtonCompletion.(Ljava/lang/Runnable;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The Runnable is passed by its Java handle; a null callback reaches Java as null.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Holds the Runnable wrapper until Java has received its handle.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cache for the first setRightButton overload; the long name lists every parameter so it
		/// cannot collide with the all-int overload below.
		/// </summary>
		static Delegate cb_setRightButton_Landroid_graphics_drawable_Drawable_ILandroid_graphics_drawable_Drawable_ILjava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetSetRightButton_Landroid_graphics_drawable_Drawable_ILandroid_graphics_drawable_Drawable_ILjava_lang_Runnable_Handler ()
		{
			if (cb_setRightButton_Landroid_graphics_drawable_Drawable_ILandroid_graphics_drawable_Drawable_ILjava_lang_Runnable_ == null)
				cb_setRightButton_Landroid_graphics_drawable_Drawable_ILandroid_graphics_drawable_Drawable_ILjava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, IntPtr, int, IntPtr>) n_SetRightButton_Landroid_graphics_drawable_Drawable_ILandroid_graphics_drawable_Drawable_ILjava_lang_Runnable_);
			return cb_setRightButton_Landroid_graphics_drawable_Drawable_ILandroid_graphics_drawable_Drawable_ILjava_lang_Runnable_;
		}

		/// <summary>
		/// Handle arguments arrive as IntPtr and ints arrive as themselves; only the handles need
		/// wrapping before the managed call.
		/// </summary>
		static void n_SetRightButton_Landroid_graphics_drawable_Drawable_ILandroid_graphics_drawable_Drawable_ILjava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2, int p3, IntPtr native_p4)
		{
			global::TalviRio.UgiTitleView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTitleView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Both Drawable handles are wrapped independently, so either may be null without
			// affecting the other.
			global::Android.Graphics.Drawables.Drawable p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Drawables.Drawable p2 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (native_p2, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p4 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p4, JniHandleOwnership.DoNotTransfer);
			// Calls the Drawable overload by position, keeping the Java argument order p0 to p4.
			__this.SetRightButton (p0, p1, p2, p3, p4);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiTitleView']/method[@name='setRightButton' and count(parameter)=5 and parameter[1][@type='android.graphics.drawable.Drawable'] and parameter[2][@type='int'] and parameter[3][@type='android.graphics.drawable.Drawable'] and parameter[4][@type='int'] and parameter[5][@type='java.lang.Runnable']]"
		[Register ("setRightButton", "(Landroid/graphics/drawable/Drawable;ILandroid/graphics/drawable/Drawable;ILjava/lang/Runnable;)V", "GetSetRightButton_Landroid_graphics_drawable_Drawable_ILandroid_graphics_drawable_Drawable_ILjava_lang_Runnable_Handler")]
		public virtual unsafe void SetRightButton (global::Android.Graphics.Drawables.Drawable p0, int p1, global::Android.Graphics.Drawables.Drawable p2, int p3, global::Java.Lang.IRunnable p4)
		{
			// Signature decoded: Drawable, int, Drawable, int, Runnable, returning void.
			const string __id = "setRightButton.(Landroid/graphics/drawable/Drawable;ILandroid/graphics/drawable/Drawable;ILjava/lang/Runnable;)V";
			try {
				// Five slots matching the five Java parameters, filled in declaration order as JNI
				// expects.
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The int arguments are stored by value, with no handle or reference to manage.
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				__args [3] = new JniArgumentValue (p3);
				__args [4] = new JniArgumentValue ((p4 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p4).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Only the three reference-type arguments need keeping alive; the two ints were
				// copied into __args.
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p2);
				global::System.GC.KeepAlive (p4);
			}
		}

		/// <summary>
		/// Cache for the all-int setRightButton overload; its name ends in IIII followed by the
		/// Runnable type, the signature in short form.
		/// </summary>
		static Delegate cb_setRightButton_IIIILjava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetSetRightButton_IIIILjava_lang_Runnable_Handler ()
		{
			if (cb_setRightButton_IIIILjava_lang_Runnable_ == null)
				cb_setRightButton_IIIILjava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, int, int, int, IntPtr>) n_SetRightButton_IIIILjava_lang_Runnable_);
			return cb_setRightButton_IIIILjava_lang_Runnable_;
		}

		/// <summary>
		/// Four plain ints and one Runnable handle arrive from Java.
		/// </summary>
		static void n_SetRightButton_IIIILjava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2, int p3, IntPtr native_p4)
		{
			global::TalviRio.UgiTitleView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTitleView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p4 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p4, JniHandleOwnership.DoNotTransfer);
			// Overload resolution picks the int version because p0 to p3 are ints here.
			__this.SetRightButton (p0, p1, p2, p3, p4);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiTitleView']/method[@name='setRightButton' and count(parameter)=5 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='java.lang.Runnable']]"
		[Register ("setRightButton", "(IIIILjava/lang/Runnable;)V", "GetSetRightButton_IIIILjava_lang_Runnable_Handler")]
		public virtual unsafe void SetRightButton (int p0, int p1, int p2, int p3, global::Java.Lang.IRunnable p4)
		{
			// (IIIILjava/lang/Runnable;)V: four ints and a Runnable, returning void.
			const string __id = "setRightButton.(IIIILjava/lang/Runnable;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				// The Runnable is the only reference argument; a null one becomes a zero handle.
				__args [4] = new JniArgumentValue ((p4 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p4).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Only p4 is kept alive, since the four ints hold no Java references.
				global::System.GC.KeepAlive (p4);
			}
		}

		/// <summary>
		/// Cache for the Drawable overload of setTitleImage.
		/// </summary>
		static Delegate cb_setTitleImage_Landroid_graphics_drawable_Drawable_;
#pragma warning disable 0169
		static Delegate GetSetTitleImage_Landroid_graphics_drawable_Drawable_Handler ()
		{
			if (cb_setTitleImage_Landroid_graphics_drawable_Drawable_ == null)
				cb_setTitleImage_Landroid_graphics_drawable_Drawable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetTitleImage_Landroid_graphics_drawable_Drawable_);
			return cb_setTitleImage_Landroid_graphics_drawable_Drawable_;
		}

		static void n_SetTitleImage_Landroid_graphics_drawable_Drawable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.UgiTitleView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTitleView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the Drawable handle, or yields null when Java passed null.
			global::Android.Graphics.Drawables.Drawable p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetTitleImage (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiTitleView']/method[@name='setTitleImage' and count(parameter)=1 and parameter[1][@type='android.graphics.drawable.Drawable']]"
		[Register ("setTitleImage", "(Landroid/graphics/drawable/Drawable;)V", "GetSetTitleImage_Landroid_graphics_drawable_Drawable_Handler")]
		public virtual unsafe void SetTitleImage (global::Android.Graphics.Drawables.Drawable p0)
		{
			// One Drawable parameter, void result.
			const string __id = "setTitleImage.(Landroid/graphics/drawable/Drawable;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The Drawable's handle goes to Java; null becomes a zero handle.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cache for the int overload of setTitleImage.
		/// </summary>
		static Delegate cb_setTitleImage_I;
#pragma warning disable 0169
		static Delegate GetSetTitleImage_IHandler ()
		{
			if (cb_setTitleImage_I == null)
				cb_setTitleImage_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTitleImage_I);
			return cb_setTitleImage_I;
		}

		/// <summary>
		/// The int from Java selects the int overload of SetTitleImage.
		/// </summary>
		static void n_SetTitleImage_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::TalviRio.UgiTitleView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTitleView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetTitleImage (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiTitleView']/method[@name='setTitleImage' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setTitleImage", "(I)V", "GetSetTitleImage_IHandler")]
		public virtual unsafe void SetTitleImage (int p0)
		{
			// (I)V: one int parameter and a void result.
			const string __id = "setTitleImage.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The int is passed through unchanged.
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cache for the delegate behind updateThemeColors, which takes no arguments.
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
		/// No arguments to unwrap; only the instance handle is resolved.
		/// </summary>
		static void n_UpdateThemeColors (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTitleView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTitleView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Dispatches to the virtual method so a managed override runs when Java calls
			// updateThemeColors.
			__this.UpdateThemeColors ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiTitleView']/method[@name='updateThemeColors' and count(parameter)=0]"
		[Register ("updateThemeColors", "()V", "GetUpdateThemeColorsHandler")]
		public virtual unsafe void UpdateThemeColors ()
		{
			// ()V: no parameters and no result.
			const string __id = "updateThemeColors.()V";
			try {
				// A null argument pointer is passed because the method has no parameters.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Each accessor of this property maps to its own Java method,
		/// getBatteryStatusIndicatorDisplayVersionInfoOnTouch and
		/// setBatteryStatusIndicatorDisplayVersionInfoOnTouch, so reading and writing are two
		/// separate JNI calls.
		/// </summary>
		public virtual unsafe bool BatteryStatusIndicatorDisplayVersionInfoOnTouch {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiTitleView']/method[@name='getBatteryStatusIndicatorDisplayVersionInfoOnTouch' and count(parameter)=0]"
			[Register ("getBatteryStatusIndicatorDisplayVersionInfoOnTouch", "()Z", "GetGetBatteryStatusIndicatorDisplayVersionInfoOnTouchHandler")]
			get {
				const string __id = "getBatteryStatusIndicatorDisplayVersionInfoOnTouch.()Z";
				try {
					// Returns whatever the Java getter reports at the time of the call; nothing is
					// cached on the managed side.
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiTitleView']/method[@name='setBatteryStatusIndicatorDisplayVersionInfoOnTouch' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setBatteryStatusIndicatorDisplayVersionInfoOnTouch", "(Z)V", "GetSetBatteryStatusIndicatorDisplayVersionInfoOnTouch_ZHandler")]
			set {
				const string __id = "setBatteryStatusIndicatorDisplayVersionInfoOnTouch.(Z)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The property value is passed as a Java boolean.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Each read or write calls the Java getter or setter; no managed field holds the value.
		/// </summary>
		public virtual unsafe bool DisplayWaveAnimationWhileScanning {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiTitleView']/method[@name='getDisplayWaveAnimationWhileScanning' and count(parameter)=0]"
			[Register ("getDisplayWaveAnimationWhileScanning", "()Z", "GetGetDisplayWaveAnimationWhileScanningHandler")]
			get {
				const string __id = "getDisplayWaveAnimationWhileScanning.()Z";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiTitleView']/method[@name='setDisplayWaveAnimationWhileScanning' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setDisplayWaveAnimationWhileScanning", "(Z)V", "GetSetDisplayWaveAnimationWhileScanning_ZHandler")]
			set {
				// The setter sends the new value to setDisplayWaveAnimationWhileScanning.
				const string __id = "setDisplayWaveAnimationWhileScanning.(Z)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Each read or write is a JNI call to getHideBatteryStatusIndicator or
		/// setHideBatteryStatusIndicator.
		/// </summary>
		public virtual unsafe bool HideBatteryStatusIndicator {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiTitleView']/method[@name='getHideBatteryStatusIndicator' and count(parameter)=0]"
			[Register ("getHideBatteryStatusIndicator", "()Z", "GetGetHideBatteryStatusIndicatorHandler")]
			get {
				const string __id = "getHideBatteryStatusIndicator.()Z";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiTitleView']/method[@name='setHideBatteryStatusIndicator' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setHideBatteryStatusIndicator", "(Z)V", "GetSetHideBatteryStatusIndicator_ZHandler")]
			set {
				// The value goes to Java as a boolean in a single argument slot.
				const string __id = "setHideBatteryStatusIndicator.(Z)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// An int property backed by Java's getTextColorOnThemeColorOverride and
		/// setTextColorOnThemeColorOverride.
		/// </summary>
		public virtual unsafe int TextColorOnThemeColorOverride {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiTitleView']/method[@name='getTextColorOnThemeColorOverride' and count(parameter)=0]"
			[Register ("getTextColorOnThemeColorOverride", "()I", "GetGetTextColorOnThemeColorOverrideHandler")]
			get {
				const string __id = "getTextColorOnThemeColorOverride.()I";
				try {
					// The Java int comes back through the Int32 invoke variant, since the result
					// is an int rather than a boolean.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiTitleView']/method[@name='setTextColorOnThemeColorOverride' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setTextColorOnThemeColorOverride", "(I)V", "GetSetTextColorOnThemeColorOverride_IHandler")]
			set {
				// (I)V takes the int value as it stands.
				const string __id = "setTextColorOnThemeColorOverride.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// A string property; both accessors convert between managed strings and Java strings.
		/// </summary>
		public virtual unsafe string TheTitle {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiTitleView']/method[@name='getTheTitle' and count(parameter)=0]"
			[Register ("getTheTitle", "()Ljava/lang/String;", "GetGetTheTitleHandler")]
			get {
				// ()Ljava/lang/String; means no parameters and a String result.
				const string __id = "getTheTitle.()Ljava/lang/String;";
				try {
					// The result arrives as a local reference to a Java String, or a zero handle
					// if Java returned null.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef lets GetString release the local reference after copying,
					// so repeated reads do not pile up local references.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiTitleView']/method[@name='setTheTitle' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setTheTitle", "(Ljava/lang/String;)V", "GetSetTheTitle_Ljava_lang_String_Handler")]
			set {
				const string __id = "setTheTitle.(Ljava/lang/String;)V";
				// The Java string is created before the try so the finally can release it whatever
				// happens during the call.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Java has its own reference to the title if it kept one, so the local
					// reference made above is deleted here to avoid piling up local references.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// An int property backed by Java's getThemeColorOverride and setThemeColorOverride.
		/// </summary>
		public virtual unsafe int ThemeColorOverride {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiTitleView']/method[@name='getThemeColorOverride' and count(parameter)=0]"
			[Register ("getThemeColorOverride", "()I", "GetGetThemeColorOverrideHandler")]
			get {
				const string __id = "getThemeColorOverride.()I";
				try {
					// The Java int is returned unchanged.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiTitleView']/method[@name='setThemeColorOverride' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setThemeColorOverride", "(I)V", "GetSetThemeColorOverride_IHandler")]
			set {
				// Sends the new int to Java's setThemeColorOverride.
				const string __id = "setThemeColorOverride.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// The Java getter is named isUseAppNameAsTitle, so the getter's key uses is rather than
		/// get.
		/// </summary>
		public virtual unsafe bool UseAppNameAsTitle {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiTitleView']/method[@name='isUseAppNameAsTitle' and count(parameter)=0]"
			[Register ("isUseAppNameAsTitle", "()Z", "GetIsUseAppNameAsTitleHandler")]
			get {
				// ()Z: no parameters and a boolean result.
				const string __id = "isUseAppNameAsTitle.()Z";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiTitleView']/method[@name='setUseAppNameAsTitle' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setUseAppNameAsTitle", "(Z)V", "GetSetUseAppNameAsTitle_ZHandler")]
			set {
				const string __id = "setUseAppNameAsTitle.(Z)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// A boolean property backed by Java's getUseBackgroundBasedOnThemeColor and
		/// setUseBackgroundBasedOnThemeColor.
		/// </summary>
		public virtual unsafe bool UseBackgroundBasedOnThemeColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiTitleView']/method[@name='getUseBackgroundBasedOnThemeColor' and count(parameter)=0]"
			[Register ("getUseBackgroundBasedOnThemeColor", "()Z", "GetGetUseBackgroundBasedOnThemeColorHandler")]
			get {
				const string __id = "getUseBackgroundBasedOnThemeColor.()Z";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiTitleView']/method[@name='setUseBackgroundBasedOnThemeColor' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setUseBackgroundBasedOnThemeColor", "(Z)V", "GetSetUseBackgroundBasedOnThemeColor_ZHandler")]
			set {
				// (Z)V: one boolean parameter, void result.
				const string __id = "setUseBackgroundBasedOnThemeColor.(Z)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The one slot holds the boolean being assigned.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}
	}
}
