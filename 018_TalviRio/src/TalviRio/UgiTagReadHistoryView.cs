/*
 * Wraps a Java View subclass that also implements UgiUiUtil.IUgiThemeColored, exposing its display
 * tag and theme color override and a call that reapplies theme colors. Property accessors and
 * UpdateThemeColors forward to Java through the shared _members table. Each Register attribute
 * names a handler factory whose delegate lets Java call back into the managed virtual member, so
 * managed subclasses can override them. Reference handling follows one rule: references Java
 * passes in are borrowed, and local references returned by Java calls are handed to the wrapper
 * that reads them.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Java.Interop;

namespace TalviRio
{
	/// <summary>
	/// Binds the Java class com/dratanex/api/UgiTagReadHistoryView. No Java wrapper is generated, so
	/// the class must come from the bundled library.
	/// </summary>
	[Register("com/dratanex/api/UgiTagReadHistoryView", DoNotGenerateAcw = true)]
	public class UgiTagReadHistoryView : View, UgiUiUtil.IUgiThemeColored
	{
		/// <summary>
		/// Caches the Java class and method IDs for this view. Every "name.signature" key used
		/// below is resolved against it, so a mismatch with the Java class fails only when that
		/// member is first called.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers("com/dratanex/api/UgiTagReadHistoryView", typeof(UgiTagReadHistoryView));

		/// <summary>
		/// Lazily created callback delegates, one per Java method that managed subclasses can
		/// override.
		/// </summary>
		private static Delegate cb_getDisplayTag;
		private static Delegate cb_setDisplayTag_Lcom_dratanex_api_UgiTag_;
		private static Delegate cb_getThemeColorOverride;
		private static Delegate cb_setThemeColorOverride_I;
		private static Delegate cb_updateThemeColors;

		internal static IntPtr class_ref
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override JniPeerMembers JniPeerMembers
		{
			get { return _members; }
		}

		protected override IntPtr ThresholdClass
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override Type ThresholdType
		{
			get { return _members.ManagedPeerType; }
		}

		protected UgiTagReadHistoryView(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		[Register(".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public unsafe UgiTagReadHistoryView(Context p0, IAttributeSet p1)
			: base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creating a Java object when this peer is being activated for one that already
			// exists.
			if (Handle != IntPtr.Zero)
				return;

			const string signature = "(Landroid/content/Context;Landroid/util/AttributeSet;)V";
			JniArgumentValue* args = stackalloc JniArgumentValue[2];
			args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : ((Java.Lang.Object)p0).Handle);
			args[1] = new JniArgumentValue(p1 == null ? IntPtr.Zero : ((Java.Lang.Object)p1).Handle);
			// The handle is set before the Java constructor runs, so callbacks from inside that
			// constructor reach this peer.
			JniObjectReference reference = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
			SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance(signature, this, args);
			// Prevents the Context and AttributeSet from being collected while their raw handles
			// are still in use.
			GC.KeepAlive(p0);
			GC.KeepAlive(p1);
		}

		private static Delegate GetGetDisplayTagHandler()
		{
			if (cb_getDisplayTag == null)
				cb_getDisplayTag = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_GetDisplayTag));
			return cb_getDisplayTag;
		}

		private static IntPtr n_GetDisplayTag(IntPtr jnienv, IntPtr native__this)
		{
			UgiTagReadHistoryView view = Java.Lang.Object.GetObject<UgiTagReadHistoryView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns a fresh local reference for Java to own; a managed override of DisplayTag
			// supplies the value.
			return JNIEnv.ToLocalJniHandle(view.DisplayTag);
		}

		private static Delegate GetSetDisplayTag_Lcom_dratanex_api_UgiTag_Handler()
		{
			if (cb_setDisplayTag_Lcom_dratanex_api_UgiTag_ == null)
				cb_setDisplayTag_Lcom_dratanex_api_UgiTag_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_SetDisplayTag_Lcom_dratanex_api_UgiTag_));
			return cb_setDisplayTag_Lcom_dratanex_api_UgiTag_;
		}

		private static void n_SetDisplayTag_Lcom_dratanex_api_UgiTag_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			UgiTagReadHistoryView view = Java.Lang.Object.GetObject<UgiTagReadHistoryView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Borrows the incoming tag reference; the Java caller keeps ownership of it.
			UgiTag tag = Java.Lang.Object.GetObject<UgiTag>(native_p0, JniHandleOwnership.DoNotTransfer);
			view.DisplayTag = tag;
		}

		public virtual unsafe UgiTag DisplayTag
		{
			[Register("getDisplayTag", "()Lcom/dratanex/api/UgiTag;", "GetGetDisplayTagHandler")]
			get
			{
				JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("getDisplayTag.()Lcom/dratanex/api/UgiTag;", this, null);
				// The wrapper takes over the local reference returned by getDisplayTag.
				return Java.Lang.Object.GetObject<UgiTag>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register("setDisplayTag", "(Lcom/dratanex/api/UgiTag;)V", "GetSetDisplayTag_Lcom_dratanex_api_UgiTag_Handler")]
			set
			{
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				// A null tag is sent as a JNI null; the KeepAlive afterwards keeps the tag's
				// handle valid for the whole call.
				args[0] = new JniArgumentValue(value == null ? IntPtr.Zero : value.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod("setDisplayTag.(Lcom/dratanex/api/UgiTag;)V", this, args);
				GC.KeepAlive(value);
			}
		}

		private static Delegate GetGetThemeColorOverrideHandler()
		{
			if (cb_getThemeColorOverride == null)
				cb_getThemeColorOverride = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int>(n_GetThemeColorOverride));
			return cb_getThemeColorOverride;
		}

		private static int n_GetThemeColorOverride(IntPtr jnienv, IntPtr native__this)
		{
			UgiTagReadHistoryView view = Java.Lang.Object.GetObject<UgiTagReadHistoryView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return view.ThemeColorOverride;
		}

		private static Delegate GetSetThemeColorOverride_IHandler()
		{
			if (cb_setThemeColorOverride_I == null)
				cb_setThemeColorOverride_I = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, int>(n_SetThemeColorOverride_I));
			return cb_setThemeColorOverride_I;
		}

		private static void n_SetThemeColorOverride_I(IntPtr jnienv, IntPtr native__this, int p0)
		{
			UgiTagReadHistoryView view = Java.Lang.Object.GetObject<UgiTagReadHistoryView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The int argument arrives by value and is passed straight to the virtual setter.
			view.ThemeColorOverride = p0;
		}

		public virtual unsafe int ThemeColorOverride
		{
			[Register("getThemeColorOverride", "()I", "GetGetThemeColorOverrideHandler")]
			get
			{
				return _members.InstanceMethods.InvokeVirtualInt32Method("getThemeColorOverride.()I", this, null);
			}
			[Register("setThemeColorOverride", "(I)V", "GetSetThemeColorOverride_IHandler")]
			set
			{
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(value);
				// The color int is passed by value, so there is no reference to clean up.
				_members.InstanceMethods.InvokeVirtualVoidMethod("setThemeColorOverride.(I)V", this, args);
			}
		}

		private static Delegate GetUpdateThemeColorsHandler()
		{
			if (cb_updateThemeColors == null)
				cb_updateThemeColors = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr>(n_UpdateThemeColors));
			return cb_updateThemeColors;
		}

		private static void n_UpdateThemeColors(IntPtr jnienv, IntPtr native__this)
		{
			UgiTagReadHistoryView view = Java.Lang.Object.GetObject<UgiTagReadHistoryView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Lets a Java call to updateThemeColors run a managed override of UpdateThemeColors.
			view.UpdateThemeColors();
		}

		[Register("updateThemeColors", "()V", "GetUpdateThemeColorsHandler")]
		public virtual unsafe void UpdateThemeColors()
		{
			// Runs the Java updateThemeColors method on this view with no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod("updateThemeColors.()V", this, null);
		}
	}
}
