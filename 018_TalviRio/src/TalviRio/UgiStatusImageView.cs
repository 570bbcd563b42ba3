/*
 * Wraps a Java ImageView subclass so C# can create it, read and set its colour int and its touch
 * flag, and subclass it. Outgoing calls go through the shared member table as virtual Java calls.
 * If a C# subclass overrides Color or DisplayVersionInfoOnTouch, Java's calls to those getters and
 * setters come back through the static n_ callbacks. The Get…Handler methods named in the Register
 * attributes build and cache the delegates for those callbacks.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace TalviRio {

	// Binding of com/dratanex/api/UgiStatusImageView: the reader status and battery icon.
	[global::Android.Runtime.Register ("com/dratanex/api/UgiStatusImageView", DoNotGenerateAcw=true)]
	public class UgiStatusImageView : global::Android.Widget.ImageView {

		/// <summary>
		/// Member table for this Java class, shared by the constructor and both properties.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/UgiStatusImageView", typeof (global::TalviRio.UgiStatusImageView));

		/// <summary>
		/// The new modifier hides the class_ref inherited from ImageView, so this class's handle is
		/// returned and not the base widget's.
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
		/// Used by the runtime to wrap a Java view that already exists, taking the given handle and
		/// ownership.
		/// </summary>
		protected UgiStatusImageView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// The only public constructor takes a context and an attribute set, the pair Android
		/// passes when a view is built from layout XML. The base call starts the wrapper with no
		/// handle yet.
		/// </summary>
		[Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public unsafe UgiStatusImageView (global::Android.Content.Context p0, global::Android.Util.IAttributeSet p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If the Java object already exists and this managed peer is being attached to it, the
			// handle is already set, and going on would create a second Java view.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			const string __id = "(Landroid/content/Context;Landroid/util/AttributeSet;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// Passing GetType() lets the runtime create the Java peer of a C# subclass rather
				// than of this class when one is being constructed.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				// The handle is set before the Java constructor runs, so callbacks made during
				// construction can find this managed object.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor on the new object with the same two arguments.
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Keeps the context and attribute-set wrappers alive until construction has
				// finished with their handles.
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java-to-C# calls of getColor. It stays null until the runtime first
		/// asks for it.
		/// </summary>
		static Delegate cb_getColor;
#pragma warning disable 0169
		/// <summary>
		/// The runtime calls this, by the name in the Register attribute, when it registers a C#
		/// subclass that overrides Color. The delegate is built once and then reused.
		/// </summary>
		static Delegate GetGetColorHandler ()
		{
			if (cb_getColor == null)
				cb_getColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetColor);
			return cb_getColor;
		}

		/// <summary>
		/// Entry point when Java calls getColor on a subclassed instance.
		/// </summary>
		static int n_GetColor (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the reference belongs to the Java caller. The call
			// then goes through the virtual property, so a C# override runs.
			global::TalviRio.UgiStatusImageView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiStatusImageView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Color;
		}
#pragma warning restore 0169

		static Delegate cb_setColor_I;
#pragma warning disable 0169
		static Delegate GetSetColor_IHandler ()
		{
			if (cb_setColor_I == null)
				cb_setColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetColor_I);
			return cb_setColor_I;
		}

		/// <summary>
		/// Setter counterpart of n_GetColor. The int arrives unchanged from Java.
		/// </summary>
		static void n_SetColor_I (IntPtr jnienv, IntPtr native__this, int value)
		{
			global::TalviRio.UgiStatusImageView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiStatusImageView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Color = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// Virtual so a C# subclass can override it. Java calls to getColor and setColor then reach
		/// the override through the handlers named below.
		/// </summary>
		public virtual unsafe int Color {
			[Register ("getColor", "()I", "GetGetColorHandler")]
			get {
				const string __id = "getColor.()I";
				try {
					// Makes a virtual Java call when this is exactly the bound type. From a
					// subclass it makes a nonvirtual call to this class's Java method, so an
					// override that calls base does not loop back into itself.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[Register ("setColor", "(I)V", "GetSetColor_IHandler")]
			set {
				const string __id = "setColor.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					// Sends the int as the single JNI argument. The void result means nothing
					// comes back to check.
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// The boolean property below follows the same pattern as Color, with Z as the JNI type
		/// code for boolean.
		/// </summary>
		static Delegate cb_getDisplayVersionInfoOnTouch;
#pragma warning disable 0169
		static Delegate GetGetDisplayVersionInfoOnTouchHandler ()
		{
			if (cb_getDisplayVersionInfoOnTouch == null)
				cb_getDisplayVersionInfoOnTouch = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetDisplayVersionInfoOnTouch);
			return cb_getDisplayVersionInfoOnTouch;
		}

		static bool n_GetDisplayVersionInfoOnTouch (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiStatusImageView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiStatusImageView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DisplayVersionInfoOnTouch;
		}
#pragma warning restore 0169

		static Delegate cb_setDisplayVersionInfoOnTouch_Z;
#pragma warning disable 0169
		static Delegate GetSetDisplayVersionInfoOnTouch_ZHandler ()
		{
			if (cb_setDisplayVersionInfoOnTouch_Z == null)
				cb_setDisplayVersionInfoOnTouch_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetDisplayVersionInfoOnTouch_Z);
			return cb_setDisplayVersionInfoOnTouch_Z;
		}

		static void n_SetDisplayVersionInfoOnTouch_Z (IntPtr jnienv, IntPtr native__this, bool value)
		{
			global::TalviRio.UgiStatusImageView __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiStatusImageView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DisplayVersionInfoOnTouch = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// Virtual boolean property backed by the Java getter and setter. Overrides are reached
		/// from Java through the two handlers above.
		/// </summary>
		public virtual unsafe bool DisplayVersionInfoOnTouch {
			[Register ("getDisplayVersionInfoOnTouch", "()Z", "GetGetDisplayVersionInfoOnTouchHandler")]
			get {
				const string __id = "getDisplayVersionInfoOnTouch.()Z";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[Register ("setDisplayVersionInfoOnTouch", "(Z)V", "GetSetDisplayVersionInfoOnTouch_ZHandler")]
			set {
				const string __id = "setDisplayVersionInfoOnTouch.(Z)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

	}

}

