/*
 * Exposes a Java read-state object to .NET and lets Java reach managed overrides of its getters.
 * Each getter is bound as a virtual property or method. It invokes the Java method through the
 * shared `_members` table, keyed by a "name.signature" id, and wraps or converts the returned JNI
 * value. Calls in the other direction go through the static `n_` callbacks. Each one resolves the
 * managed peer for a Java handle, reads the matching member and turns the result back into a JNI
 * value. The `Get...Handler` methods build those callbacks as delegates and cache them in static
 * fields, and the Register attributes name them as connectors.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace TalviRio {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiTagReadState']"
	[global::Android.Runtime.Register ("com/dratanex/api/UgiTagReadState", DoNotGenerateAcw=true)]
	public class UgiTagReadState : global::Java.Lang.Object {
		/// <summary>
		/// Cached callback delegates, one per bound Java method, shared by every instance and left
		/// null until the matching `Get...Handler` first runs.
		/// </summary>
		static Delegate cb_isVisible;
		static Delegate cb_getMostRecentRead;
		static Delegate cb_getMostRecentRssiI;
		static Delegate cb_getMostRecentRssiQ;
		static Delegate cb_getReadHistoryString;
		static Delegate cb_getTag;
		static Delegate cb_getTimestamp;
		static Delegate cb_getTotalReads;
		static Delegate cb_getReadHistory;
		/// <summary>
		/// Raw JNI class handle, read from the same `_members` peer type that `ThresholdClass`
		/// returns.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base object this class's member table, so its invocation helpers look up the
		/// Java methods of this class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with `ThresholdType`, identifies this binding's own Java class and managed type
		/// to the `Java.Lang.Object` base.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference. `transfer` tells the base whether the wrapper takes
		/// ownership of that handle.
		/// </summary>
		protected UgiTagReadState (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static Delegate GetIsVisibleHandler ()
		{
			// The delegate is built on the first request and the cached one is returned after
			// that.
			if (cb_isVisible == null)
				cb_isVisible = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsVisible);
			return cb_isVisible;
		}

		static bool n_IsVisible (IntPtr jnienv, IntPtr native__this)
		{
			// `DoNotTransfer` is used because the handle belongs to the calling Java frame, so the
			// wrapper must not release it.
			global::TalviRio.UgiTagReadState __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTagReadState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsVisible;
		}

		/// <java-name>
		/// isVisible ()Z
		/// </java-name>
		public virtual unsafe bool IsVisible {
			// Links the Java name, the JNI signature and the connector method, so a managed
			// subclass overriding this getter can be reached from Java through `n_IsVisible`.
			[global::Android.Runtime.Register ("isVisible", "()Z", "GetIsVisibleHandler")]
			get {
				const string __id = "isVisible.()Z";
				try {
					// `null` is passed because `isVisible` takes no arguments. `__id` keys the
					// method lookup in `_members`.
					return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				} finally {
				}
			}
		}

		static Delegate GetGetMostRecentReadHandler ()
		{
			if (cb_getMostRecentRead == null)
				cb_getMostRecentRead = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMostRecentRead);
			return cb_getMostRecentRead;
		}

		static IntPtr n_GetMostRecentRead (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTagReadState __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTagReadState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed `Date` into a local JNI reference that is handed back to the
			// Java caller.
			return JNIEnv.ToLocalJniHandle (__this.MostRecentRead);
		}

		/// <java-name>
		/// getMostRecentRead ()Ljava/util/Date;
		/// </java-name>
		public virtual unsafe global::Java.Util.Date MostRecentRead {
			[global::Android.Runtime.Register ("getMostRecentRead", "()Ljava/util/Date;", "GetGetMostRecentReadHandler")]
			get {
				const string __id = "getMostRecentRead.()Ljava/util/Date;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// `TransferLocalRef` lets the wrapper take over the local reference Java
					// returned, so it is released on the managed side rather than leaked.
					return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate GetGetMostRecentRssiIHandler ()
		{
			if (cb_getMostRecentRssiI == null)
				cb_getMostRecentRssiI = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, double>) n_GetMostRecentRssiI);
			return cb_getMostRecentRssiI;
		}

		static double n_GetMostRecentRssiI (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTagReadState __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTagReadState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The double is returned as is, since `D` maps directly to a managed double.
			return __this.MostRecentRssiI;
		}

		/// <java-name>
		/// getMostRecentRssiI ()D
		/// </java-name>
		public virtual unsafe double MostRecentRssiI {
			[global::Android.Runtime.Register ("getMostRecentRssiI", "()D", "GetGetMostRecentRssiIHandler")]
			get {
				const string __id = "getMostRecentRssiI.()D";
				try {
					// `InvokeVirtualDoubleMethod` returns the Java double directly, with no handle
					// to release.
					return _members.InstanceMethods.InvokeVirtualDoubleMethod (__id, this, null);
				} finally {
				}
			}
		}

		static Delegate GetGetMostRecentRssiQHandler ()
		{
			if (cb_getMostRecentRssiQ == null)
				cb_getMostRecentRssiQ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, double>) n_GetMostRecentRssiQ);
			return cb_getMostRecentRssiQ;
		}

		static double n_GetMostRecentRssiQ (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTagReadState __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTagReadState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.MostRecentRssiQ;
		}

		/// <java-name>
		/// getMostRecentRssiQ ()D
		/// </java-name>
		public virtual unsafe double MostRecentRssiQ {
			[global::Android.Runtime.Register ("getMostRecentRssiQ", "()D", "GetGetMostRecentRssiQHandler")]
			get {
				const string __id = "getMostRecentRssiQ.()D";
				try {
					return _members.InstanceMethods.InvokeVirtualDoubleMethod (__id, this, null);
				} finally {
				}
			}
		}

		static Delegate GetGetReadHistoryStringHandler ()
		{
			if (cb_getReadHistoryString == null)
				cb_getReadHistoryString = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetReadHistoryString);
			return cb_getReadHistoryString;
		}

		static IntPtr n_GetReadHistoryString (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTagReadState __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTagReadState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Builds a new Java string from the managed text for the Java caller.
			return JNIEnv.NewString (__this.ReadHistoryString);
		}

		/// <java-name>
		/// getReadHistoryString ()Ljava/lang/String;
		/// </java-name>
		public virtual unsafe string ReadHistoryString {
			[global::Android.Runtime.Register ("getReadHistoryString", "()Ljava/lang/String;", "GetGetReadHistoryStringHandler")]
			get {
				const string __id = "getReadHistoryString.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// `GetString` turns the returned Java string into a .NET string and takes
					// ownership of the local reference.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate GetGetTagHandler ()
		{
			if (cb_getTag == null)
				cb_getTag = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTag);
			return cb_getTag;
		}

		static IntPtr n_GetTag (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTagReadState __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTagReadState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The tag wrapper is turned back into a local JNI reference for Java.
			return JNIEnv.ToLocalJniHandle (__this.Tag);
		}

		/// <java-name>
		/// getTag ()Lcom/dratanex/api/UgiTag;
		/// </java-name>
		public virtual unsafe global::TalviRio.UgiTag Tag {
			[global::Android.Runtime.Register ("getTag", "()Lcom/dratanex/api/UgiTag;", "GetGetTagHandler")]
			get {
				const string __id = "getTag.()Lcom/dratanex/api/UgiTag;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The returned object is wrapped as the bound `UgiTag` type. Ownership of its
					// local reference moves to the wrapper.
					return global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate GetGetTimestampHandler ()
		{
			if (cb_getTimestamp == null)
				cb_getTimestamp = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTimestamp);
			return cb_getTimestamp;
		}

		static IntPtr n_GetTimestamp (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTagReadState __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTagReadState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Same conversion as for `MostRecentRead`, applied to `Timestamp`.
			return JNIEnv.ToLocalJniHandle (__this.Timestamp);
		}

		/// <java-name>
		/// getTimestamp ()Ljava/util/Date;
		/// </java-name>
		public virtual unsafe global::Java.Util.Date Timestamp {
			[global::Android.Runtime.Register ("getTimestamp", "()Ljava/util/Date;", "GetGetTimestampHandler")]
			get {
				const string __id = "getTimestamp.()Ljava/util/Date;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Wraps the returned `java.util.Date` and takes ownership of its local
					// reference.
					return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate GetGetTotalReadsHandler ()
		{
			if (cb_getTotalReads == null)
				cb_getTotalReads = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetTotalReads);
			return cb_getTotalReads;
		}

		static int n_GetTotalReads (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTagReadState __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTagReadState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The int count is returned unchanged, matching signature `I`.
			return __this.TotalReads;
		}

		/// <java-name>
		/// getTotalReads ()I
		/// </java-name>
		public virtual unsafe int TotalReads {
			[global::Android.Runtime.Register ("getTotalReads", "()I", "GetGetTotalReadsHandler")]
			get {
				const string __id = "getTotalReads.()I";
				try {
					// `I` in the signature selects the Int32 invoker, so no conversion is needed.
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
		}

		static Delegate GetGetReadHistoryHandler ()
		{
			if (cb_getReadHistory == null)
				cb_getReadHistory = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetReadHistory);
			return cb_getReadHistory;
		}

		static IntPtr n_GetReadHistory (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTagReadState __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTagReadState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Builds a new Java int array from the managed result of `GetReadHistory`, since Java
			// expects `[I`.
			return JNIEnv.NewArray (__this.GetReadHistory ());
		}

		/// <java-name>
		/// getReadHistory ()[I
		/// </java-name>
		[global::Android.Runtime.Register ("getReadHistory", "()[I", "GetGetReadHistoryHandler")]
		public virtual unsafe int[] GetReadHistory ()
		{
			// In the signature, `()[I` means no arguments and an int array result.
			const string __id = "getReadHistory.()[I";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// `GetArray` converts the Java array into a managed array of the given element
				// type. The cast to `int[]` relies on that element type being `int`.
				return (int[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (int));
			} finally {
			}
		}

		/// <summary>
		/// Static member table built from the JNI class name and this managed type. Every getter,
		/// `class_ref` and both threshold properties read through it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/UgiTagReadState", typeof (UgiTagReadState));
	}
}
