/*
 * Wraps a Java LinearLayout subclass so managed code can read and write its detail, title, tag and
 * theme color and ask it to refresh its history view. Each property accessor and method packs its
 * arguments as JNI values and calls the Java method through the shared _members table, keyed by a
 * "name.signature" string. In the other direction, each Register attribute names a handler
 * factory, and the runtime calls that factory to get a delegate that Java uses to reach this
 * managed peer. Those n_ callbacks look up the managed object for the Java this and call the
 * virtual member, so overrides in managed subclasses run when Java calls the method.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Java.Interop;

namespace TalviRio
{
	/// <summary>
	/// Binds the Java class com/dratanex/api/UgiTagCell to this managed type. DoNotGenerateAcw means
	/// no Java callable wrapper is emitted, so the Java class must already exist in the bundled
	/// library.
	/// </summary>
	[Register("com/dratanex/api/UgiTagCell", DoNotGenerateAcw = true)]
	public class UgiTagCell : LinearLayout
	{
		/// <summary>
		/// Caches the JNI class and the method IDs for this type, and every member call below goes
		/// through it. The class path and each "name.signature" key must match the Java
		/// declarations exactly, or the lookup fails at run time.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers("com/dratanex/api/UgiTagCell", typeof(UgiTagCell));

		/// <summary>
		/// Cached delegates for the native callbacks, one per registered Java method. Each stays
		/// null until its Get...Handler factory is first called, and is then reused.
		/// </summary>
		private static Delegate cb_getDetail;
		private static Delegate cb_setDetail_Ljava_lang_String_;
		private static Delegate cb_getDisplayTag;
		private static Delegate cb_setDisplayTag_Lcom_dratanex_api_UgiTag_;
		private static Delegate cb_getThemeColorOverride;
		private static Delegate cb_setThemeColorOverride_I;
		private static Delegate cb_getTitle;
		private static Delegate cb_setTitle_Ljava_lang_String_;
		private static Delegate cb_updateHistoryView;

		internal static IntPtr class_ref
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override JniPeerMembers JniPeerMembers
		{
			get { return _members; }
		}

		/// <summary>
		/// Reports the bound Java class handle and managed type to the base peer, so the runtime
		/// can compare the object's actual type against this binding.
		/// </summary>
		protected override IntPtr ThresholdClass
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override Type ThresholdType
		{
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java object; transfer says whether this peer
		/// takes over the given reference.
		/// </summary>
		protected UgiTagCell(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		[Register(".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public unsafe UgiTagCell(Context p0, IAttributeSet p1)
			: base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the Java object already exists, for example when Java
			// constructed it and activated this peer. Creating another here would make a second
			// Java object.
			if (Handle != IntPtr.Zero)
				return;

			const string signature = "(Landroid/content/Context;Landroid/util/AttributeSet;)V";
			// Two slots, one per constructor parameter; a null Context or AttributeSet is passed
			// as a JNI null reference.
			JniArgumentValue* args = stackalloc JniArgumentValue[2];
			args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : ((Java.Lang.Object)p0).Handle);
			args[1] = new JniArgumentValue(p1 == null ? IntPtr.Zero : ((Java.Lang.Object)p1).Handle);
			// The handle is bound before FinishCreateInstance runs the Java constructor. Any
			// virtual call Java makes from that constructor can then find this managed peer
			// instead of creating a new one.
			JniObjectReference reference = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
			SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance(signature, this, args);
			// Keeps the arguments alive until after the Java constructor has used their raw
			// handles.
			GC.KeepAlive(p0);
			GC.KeepAlive(p1);
		}

		private static Delegate GetGetDetailHandler()
		{
			// Created on the first request and stored, so later registrations get the same
			// delegate.
			if (cb_getDetail == null)
				cb_getDetail = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_GetDetail));
			return cb_getDetail;
		}

		private static IntPtr n_GetDetail(IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer: the reference to this belongs to the Java caller and must not be
			// released here.
			UgiTagCell cell = Java.Lang.Object.GetObject<UgiTagCell>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads the virtual managed property, so a subclass override supplies the value, and
			// returns a new local Java string to the caller.
			return JNIEnv.NewString(cell.Detail);
		}

		private static Delegate GetSetDetail_Ljava_lang_String_Handler()
		{
			if (cb_setDetail_Ljava_lang_String_ == null)
				cb_setDetail_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_SetDetail_Ljava_lang_String_));
			return cb_setDetail_Ljava_lang_String_;
		}

		private static void n_SetDetail_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			UgiTagCell cell = Java.Lang.Object.GetObject<UgiTagCell>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string without taking ownership of the
			// caller's reference.
			string detail = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			cell.Detail = detail;
		}

		public virtual unsafe string Detail
		{
			[Register("getDetail", "()Ljava/lang/String;", "GetGetDetailHandler")]
			get
			{
				// TransferLocalRef lets GetString free the returned local reference after copying
				// it into a managed string.
				JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("getDetail.()Ljava/lang/String;", this, null);
				return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register("setDetail", "(Ljava/lang/String;)V", "GetSetDetail_Ljava_lang_String_Handler")]
			set
			{
				// A local Java string is created for the value. The finally block deletes it even
				// if setDetail throws, so repeated sets do not fill the local reference table.
				IntPtr native_value = JNIEnv.NewString(value);
				try
				{
					JniArgumentValue* args = stackalloc JniArgumentValue[1];
					args[0] = new JniArgumentValue(native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod("setDetail.(Ljava/lang/String;)V", this, args);
				}
				finally
				{
					JNIEnv.DeleteLocalRef(native_value);
				}
			}
		}

		private static Delegate GetGetDisplayTagHandler()
		{
			if (cb_getDisplayTag == null)
				cb_getDisplayTag = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_GetDisplayTag));
			return cb_getDisplayTag;
		}

		private static IntPtr n_GetDisplayTag(IntPtr jnienv, IntPtr native__this)
		{
			UgiTagCell cell = Java.Lang.Object.GetObject<UgiTagCell>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Hands Java a new local reference to the tag's Java object.
			return JNIEnv.ToLocalJniHandle(cell.DisplayTag);
		}

		private static Delegate GetSetDisplayTag_Lcom_dratanex_api_UgiTag_Handler()
		{
			if (cb_setDisplayTag_Lcom_dratanex_api_UgiTag_ == null)
				cb_setDisplayTag_Lcom_dratanex_api_UgiTag_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_SetDisplayTag_Lcom_dratanex_api_UgiTag_));
			return cb_setDisplayTag_Lcom_dratanex_api_UgiTag_;
		}

		private static void n_SetDisplayTag_Lcom_dratanex_api_UgiTag_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			UgiTagCell cell = Java.Lang.Object.GetObject<UgiTagCell>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Finds or creates the managed wrapper for the Java tag passed in, without owning its
			// reference.
			UgiTag tag = Java.Lang.Object.GetObject<UgiTag>(native_p0, JniHandleOwnership.DoNotTransfer);
			cell.DisplayTag = tag;
		}

		public virtual unsafe UgiTag DisplayTag
		{
			[Register("getDisplayTag", "()Lcom/dratanex/api/UgiTag;", "GetGetDisplayTagHandler")]
			get
			{
				JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("getDisplayTag.()Lcom/dratanex/api/UgiTag;", this, null);
				// Wraps the returned Java tag in its managed peer; that peer takes ownership of
				// the local reference.
				return Java.Lang.Object.GetObject<UgiTag>(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register("setDisplayTag", "(Lcom/dratanex/api/UgiTag;)V", "GetSetDisplayTag_Lcom_dratanex_api_UgiTag_Handler")]
			set
			{
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				// A null tag is passed as a JNI null. KeepAlive below stops the tag from being
				// collected, which would release its handle, before the Java call returns.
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
			UgiTagCell cell = Java.Lang.Object.GetObject<UgiTagCell>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return cell.ThemeColorOverride;
		}

		private static Delegate GetSetThemeColorOverride_IHandler()
		{
			if (cb_setThemeColorOverride_I == null)
				cb_setThemeColorOverride_I = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, int>(n_SetThemeColorOverride_I));
			return cb_setThemeColorOverride_I;
		}

		private static void n_SetThemeColorOverride_I(IntPtr jnienv, IntPtr native__this, int p0)
		{
			UgiTagCell cell = Java.Lang.Object.GetObject<UgiTagCell>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			cell.ThemeColorOverride = p0;
		}

		public virtual unsafe int ThemeColorOverride
		{
			[Register("getThemeColorOverride", "()I", "GetGetThemeColorOverrideHandler")]
			get
			{
				// An int crosses JNI by value, so no references need to be created or freed.
				return _members.InstanceMethods.InvokeVirtualInt32Method("getThemeColorOverride.()I", this, null);
			}
			[Register("setThemeColorOverride", "(I)V", "GetSetThemeColorOverride_IHandler")]
			set
			{
				JniArgumentValue* args = stackalloc JniArgumentValue[1];
				args[0] = new JniArgumentValue(value);
				_members.InstanceMethods.InvokeVirtualVoidMethod("setThemeColorOverride.(I)V", this, args);
			}
		}

		private static Delegate GetGetTitleHandler()
		{
			if (cb_getTitle == null)
				cb_getTitle = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_GetTitle));
			return cb_getTitle;
		}

		private static IntPtr n_GetTitle(IntPtr jnienv, IntPtr native__this)
		{
			UgiTagCell cell = Java.Lang.Object.GetObject<UgiTagCell>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString(cell.Title);
		}

		private static Delegate GetSetTitle_Ljava_lang_String_Handler()
		{
			if (cb_setTitle_Ljava_lang_String_ == null)
				cb_setTitle_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_SetTitle_Ljava_lang_String_));
			return cb_setTitle_Ljava_lang_String_;
		}

		private static void n_SetTitle_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			UgiTagCell cell = Java.Lang.Object.GetObject<UgiTagCell>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string title = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			cell.Title = title;
		}

		public virtual unsafe string Title
		{
			[Register("getTitle", "()Ljava/lang/String;", "GetGetTitleHandler")]
			get
			{
				// Same pattern as Detail: the local reference from getTitle is freed after it is
				// copied.
				JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("getTitle.()Ljava/lang/String;", this, null);
				return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register("setTitle", "(Ljava/lang/String;)V", "GetSetTitle_Ljava_lang_String_Handler")]
			set
			{
				// Same pattern as the Detail setter: the local string is always deleted after
				// setTitle returns or throws.
				IntPtr native_value = JNIEnv.NewString(value);
				try
				{
					JniArgumentValue* args = stackalloc JniArgumentValue[1];
					args[0] = new JniArgumentValue(native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod("setTitle.(Ljava/lang/String;)V", this, args);
				}
				finally
				{
					JNIEnv.DeleteLocalRef(native_value);
				}
			}
		}

		private static Delegate GetUpdateHistoryViewHandler()
		{
			if (cb_updateHistoryView == null)
				cb_updateHistoryView = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr>(n_UpdateHistoryView));
			return cb_updateHistoryView;
		}

		private static void n_UpdateHistoryView(IntPtr jnienv, IntPtr native__this)
		{
			UgiTagCell cell = Java.Lang.Object.GetObject<UgiTagCell>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Dispatches to the virtual method, so a managed override runs when Java calls
			// updateHistoryView.
			cell.UpdateHistoryView();
		}

		[Register("updateHistoryView", "()V", "GetUpdateHistoryViewHandler")]
		public virtual unsafe void UpdateHistoryView()
		{
			// No arguments are passed; the refresh itself runs in the Java updateHistoryView
			// method.
			_members.InstanceMethods.InvokeVirtualVoidMethod("updateHistoryView.()V", this, null);
		}
	}
}
