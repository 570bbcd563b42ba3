/*
 * Exposes a Java inventory class and its nested helper types to C# through JNI. Each property or
 * method packs its arguments into JNI values, finds the Java method by a name-and-signature key
 * and invokes it through the shared _members table, then wraps any returned reference in a managed
 * peer. The reverse path runs through the static n_ methods, which Java reaches when a managed
 * subclass overrides a member; each one resolves the managed peer and calls the virtual member.
 * Asynchronous operations take completion interfaces, and the nested invoker classes let C# call
 * such callbacks when Java supplies them. GC.KeepAlive after each call and the deletion of
 * temporary local references keep handles valid for the length of each call.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace TalviRio {
	/// <summary>
	/// Register maps this managed class to its Java class name. DoNotGenerateAcw=true tells the
	/// build not to emit a Java wrapper for this type, because the Java class already exists and
	/// this type only binds to it.
	/// </summary>
	[global::Android.Runtime.Register ("com/dratanex/api/UgiInventory", DoNotGenerateAcw=true)]
	public class UgiInventory : global::Java.Lang.Object {
		/// <summary>
		/// Mirrors the Java constant NO_PASSWORD. Because it is a C# const, its value 0 is copied
		/// into each calling assembly when that assembly is built, so callers must be rebuilt if
		/// the value ever changes.
		/// </summary>
		[global::Android.Runtime.Register ("NO_PASSWORD")]
		public const int NoPassword = 0;

		/// <summary>
		/// JNI class reference for the Java type, read from _members on each access. It is
		/// internal, so other code in this assembly can pass it to JNIEnv calls.
		/// </summary>
		internal static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base Java.Lang.Object this type's shared member table, so instance calls made
		/// through the base use this class's method ID cache and not a generic one.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Works with ThresholdType to name the Java class and managed type this binding stands
		/// for. The InvokeVirtual calls below compare the instance's runtime type with
		/// ThresholdType. For a plain UgiInventory they make a virtual JNI call. For a managed
		/// subclass they make a non-virtual call on this Java class, so a subclass override that
		/// calls base reaches the Java code and doesn't loop back into itself.
		/// </summary>
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type that the runtime compares with GetType() when it chooses between
		/// virtual and non-virtual dispatch.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java instance it already holds. transfer says whether the
		/// wrapper takes over the given reference, and must later release it, or only borrows it.
		/// There is no public constructor, so C# code gets instances from other calls and can't
		/// create them with new.
		/// </summary>
		protected UgiInventory (nint javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{}

		/// <summary>
		/// Cached connector delegate for getDelegate. It stays null until the first handler lookup
		/// and is then reused.
		/// </summary>
		static Delegate? cb_getDelegate;
#pragma warning disable 0169
		/// <summary>
		/// Found by name through the third string of the Register attribute on Delegate's getter
		/// when a managed subclass is registered with Java, so renaming it breaks that lookup.
		/// JNINativeWrapper.CreateDelegate wraps n_GetDelegate, so a managed exception is not
		/// thrown straight across the native boundary.
		/// </summary>
		static Delegate GetGetDelegateHandler ()
		{
			// No lock is taken, so concurrent first calls may each build a delegate, and the field
			// keeps whichever was written last.
			if (cb_getDelegate == null)
				cb_getDelegate = JNINativeWrapper.CreateDelegate ((Func<nint, nint, nint>) n_GetDelegate);
			return cb_getDelegate;
		}

		/// <summary>
		/// Java calls this for getDelegate on a managed subclass. jnienv and native__this are
		/// borrowed JNI handles, so the peer is looked up with DoNotTransfer. The result goes back
		/// to Java as a fresh local reference that Java then owns.
		/// </summary>
		static nint n_GetDelegate (nint jnienv, nint native__this)
		{
			return JNIEnv.ToLocalJniHandle (Java.Lang.Object.GetObject<TalviRio.UgiInventory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Delegate);
		}
#pragma warning restore 0169

		/// <summary>
		/// Connector cache for setDelegate, filled lazily in the same way as cb_getDelegate.
		/// </summary>
		static Delegate? cb_setDelegate_Lcom_dratanex_api_UgiInventoryDelegate_;
#pragma warning disable 0169
		static Delegate GetSetDelegate_Lcom_dratanex_api_UgiInventoryDelegate_Handler ()
		{
			if (cb_setDelegate_Lcom_dratanex_api_UgiInventoryDelegate_ == null)
				cb_setDelegate_Lcom_dratanex_api_UgiInventoryDelegate_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetDelegate_Lcom_dratanex_api_UgiInventoryDelegate_);
			return cb_setDelegate_Lcom_dratanex_api_UgiInventoryDelegate_;
		}

		/// <summary>
		/// Java-to-managed setter path. It turns both borrowed handles into managed peers and
		/// assigns through the virtual property, so a subclass override of the setter runs.
		/// </summary>
		static void n_SetDelegate_Lcom_dratanex_api_UgiInventoryDelegate_ (nint jnienv, nint native__this, nint native_p0)
		{
			var __this = Java.Lang.Object.GetObject<TalviRio.UgiInventory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The ! operator adds no runtime check, so a null Java argument reaches the setter as
			// null.
			var p0 = Java.Lang.Object.GetObject<TalviRio.IUgiInventoryDelegate> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.Delegate = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Listener object held on the Java side. Both accessors go straight to Java and there is
		/// no managed backing field, so a read returns whatever Java currently stores.
		/// </summary>
		public virtual unsafe global::TalviRio.IUgiInventoryDelegate? Delegate {
			[global::Android.Runtime.Register ("getDelegate", "()Lcom/dratanex/api/UgiInventoryDelegate;", "GetGetDelegateHandler")]
			get {
				// __id joins the Java method name and its JNI signature with a dot. _members uses
				// it as the key to find and cache the method ID, so it must match the Java
				// declaration exactly or the lookup fails at run time.
				const string __id = "getDelegate.()Lcom/dratanex/api/UgiInventoryDelegate;";
				// Passing null as the argument buffer matches a Java method that takes no
				// parameters.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The call returns a new local reference. TransferLocalRef makes GetObject take
				// ownership and release it after wrapping, and a null reference yields null.
				return global::Java.Lang.Object.GetObject<global::TalviRio.IUgiInventoryDelegate> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setDelegate", "(Lcom/dratanex/api/UgiInventoryDelegate;)V", "GetSetDelegate_Lcom_dratanex_api_UgiInventoryDelegate_Handler")]
			set {
				const string __id = "setDelegate.(Lcom/dratanex/api/UgiInventoryDelegate;)V";
				// stackalloc puts the one-slot argument buffer on the stack, which is why the
				// accessor is marked unsafe. The buffer lives only until the accessor returns.
				var __args = stackalloc JniArgumentValue [1];
				// A null value is sent as a zero handle, so Java receives null. Otherwise the
				// interface is cast to Java.Lang.Object to reach its handle, and an implementation
				// that does not derive from that class fails here with InvalidCastException.
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				// Keeps value reachable until the Java call has returned. Without it, the
				// collector could finalize the wrapper and release its handle while Java is still
				// using the raw handle taken above.
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Connector cache for isPaused, created on first use.
		/// </summary>
		static Delegate? cb_isPaused;
#pragma warning disable 0169
		static Delegate GetIsPausedHandler ()
		{
			if (cb_isPaused == null)
				cb_isPaused = JNINativeWrapper.CreateDelegate ((Func<nint, nint, bool>) n_IsPaused);
			return cb_isPaused;
		}

		/// <summary>
		/// Java-side entry for isPaused on a managed subclass. It returns the subclass's value of
		/// the virtual property.
		/// </summary>
		static bool n_IsPaused (nint jnienv, nint native__this)
		{
			return Java.Lang.Object.GetObject<TalviRio.UgiInventory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.IsPaused;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only. Each read is a fresh JNI call with nothing cached, so two reads can differ if
		/// the Java state changes between them.
		/// </summary>
		public virtual unsafe bool IsPaused {
			[global::Android.Runtime.Register ("isPaused", "()Z", "GetIsPausedHandler")]
			get {
				const string __id = "isPaused.()Z";
				// The boolean comes back by value, so there is no reference to release.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Connector cache for isScanning.
		/// </summary>
		static Delegate? cb_isScanning;
#pragma warning disable 0169
		static Delegate GetIsScanningHandler ()
		{
			if (cb_isScanning == null)
				cb_isScanning = JNINativeWrapper.CreateDelegate ((Func<nint, nint, bool>) n_IsScanning);
			return cb_isScanning;
		}

		/// <summary>
		/// Entry from Java that returns a managed subclass's IsScanning.
		/// </summary>
		static bool n_IsScanning (nint jnienv, nint native__this)
		{
			return Java.Lang.Object.GetObject<TalviRio.UgiInventory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.IsScanning;
		}
#pragma warning restore 0169

		/// <summary>
		/// Queried from Java on every read, like IsPaused. Nothing is stored in managed code.
		/// </summary>
		public virtual unsafe bool IsScanning {
			[global::Android.Runtime.Register ("isScanning", "()Z", "GetIsScanningHandler")]
			get {
				const string __id = "isScanning.()Z";
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Connector cache for getNumInventoryRounds.
		/// </summary>
		static Delegate? cb_getNumInventoryRounds;
#pragma warning disable 0169
		static Delegate GetGetNumInventoryRoundsHandler ()
		{
			if (cb_getNumInventoryRounds == null)
				cb_getNumInventoryRounds = JNINativeWrapper.CreateDelegate ((Func<nint, nint, int>) n_GetNumInventoryRounds);
			return cb_getNumInventoryRounds;
		}

		/// <summary>
		/// Entry from Java that returns a managed subclass's NumInventoryRounds as a plain int.
		/// </summary>
		static int n_GetNumInventoryRounds (nint jnienv, nint native__this)
		{
			return Java.Lang.Object.GetObject<TalviRio.UgiInventory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.NumInventoryRounds;
		}
#pragma warning restore 0169

		/// <summary>
		/// Returns the Java int unchanged. The binding adds no range check or conversion.
		/// </summary>
		public virtual unsafe int NumInventoryRounds {
			[global::Android.Runtime.Register ("getNumInventoryRounds", "()I", "GetGetNumInventoryRoundsHandler")]
			get {
				const string __id = "getNumInventoryRounds.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Connector cache for getRfidConfiguration.
		/// </summary>
		static Delegate? cb_getRfidConfiguration;
#pragma warning disable 0169
		static Delegate GetGetRfidConfigurationHandler ()
		{
			if (cb_getRfidConfiguration == null)
				cb_getRfidConfiguration = JNINativeWrapper.CreateDelegate ((Func<nint, nint, nint>) n_GetRfidConfiguration);
			return cb_getRfidConfiguration;
		}

		/// <summary>
		/// A managed override's result is handed back to Java as a new local reference, or as zero
		/// for null.
		/// </summary>
		static nint n_GetRfidConfiguration (nint jnienv, nint native__this)
		{
			return JNIEnv.ToLocalJniHandle (Java.Lang.Object.GetObject<TalviRio.UgiInventory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.RfidConfiguration);
		}
#pragma warning restore 0169

		/// <summary>
		/// Wraps the Java configuration object, or returns null when Java returns null. The same
		/// UgiRfidConfiguration type is what two of the ResumeInventory overloads accept.
		/// </summary>
		public virtual unsafe global::TalviRio.UgiRfidConfiguration? RfidConfiguration {
			[global::Android.Runtime.Register ("getRfidConfiguration", "()Lcom/dratanex/api/UgiRfidConfiguration;", "GetGetRfidConfigurationHandler")]
			get {
				const string __id = "getRfidConfiguration.()Lcom/dratanex/api/UgiRfidConfiguration;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Connector cache for getStartTime.
		/// </summary>
		static Delegate? cb_getStartTime;
#pragma warning disable 0169
		static Delegate GetGetStartTimeHandler ()
		{
			if (cb_getStartTime == null)
				cb_getStartTime = JNINativeWrapper.CreateDelegate ((Func<nint, nint, nint>) n_GetStartTime);
			return cb_getStartTime;
		}

		/// <summary>
		/// Returns a managed override's Date to Java as a new local reference.
		/// </summary>
		static nint n_GetStartTime (nint jnienv, nint native__this)
		{
			return JNIEnv.ToLocalJniHandle (Java.Lang.Object.GetObject<TalviRio.UgiInventory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.StartTime);
		}
#pragma warning restore 0169

		/// <summary>
		/// Returned as java.util.Date rather than DateTime. Any conversion is left to the caller,
		/// and a null Java value gives null.
		/// </summary>
		public virtual unsafe global::Java.Util.Date? StartTime {
			[global::Android.Runtime.Register ("getStartTime", "()Ljava/util/Date;", "GetGetStartTimeHandler")]
			get {
				const string __id = "getStartTime.()Ljava/util/Date;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Connector cache for getTags.
		/// </summary>
		static Delegate? cb_getTags;
#pragma warning disable 0169
		static Delegate GetGetTagsHandler ()
		{
			if (cb_getTags == null)
				cb_getTags = JNINativeWrapper.CreateDelegate ((Func<nint, nint, nint>) n_GetTags);
			return cb_getTags;
		}

		/// <summary>
		/// For a managed override, JavaList.ToLocalJniHandle turns the returned IList into a Java
		/// list reference for the Java caller.
		/// </summary>
		static nint n_GetTags (nint jnienv, nint native__this)
		{
			return global::Android.Runtime.JavaList<global::TalviRio.UgiTag>.ToLocalJniHandle (Java.Lang.Object.GetObject<TalviRio.UgiInventory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Tags);
		}
#pragma warning restore 0169

		/// <summary>
		/// The Java list is wrapped as JavaList&lt;UgiTag&gt;, so C# sees an IList. A null Java
		/// list comes back as null.
		/// </summary>
		public virtual unsafe global::System.Collections.Generic.IList<global::TalviRio.UgiTag>? Tags {
			[global::Android.Runtime.Register ("getTags", "()Ljava/util/List;", "GetGetTagsHandler")]
			get {
				const string __id = "getTags.()Ljava/util/List;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Android.Runtime.JavaList<global::TalviRio.UgiTag>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Connector cache for changePower.
		/// </summary>
		static Delegate? cb_changePower_DDDLcom_dratanex_api_UgiInventory_ChangePowerCompletion_;
#pragma warning disable 0169
		static Delegate GetChangePower_DDDLcom_dratanex_api_UgiInventory_ChangePowerCompletion_Handler ()
		{
			if (cb_changePower_DDDLcom_dratanex_api_UgiInventory_ChangePowerCompletion_ == null)
				cb_changePower_DDDLcom_dratanex_api_UgiInventory_ChangePowerCompletion_ = JNINativeWrapper.CreateDelegate ((Action<nint, nint, double, double, double, nint>) n_ChangePower_DDDLcom_dratanex_api_UgiInventory_ChangePowerCompletion_);
			return cb_changePower_DDDLcom_dratanex_api_UgiInventory_ChangePowerCompletion_;
		}

		/// <summary>
		/// Takes the three doubles as they arrive, wraps the completion handle and calls the
		/// virtual ChangePower, so a subclass override receives them in the same order.
		/// </summary>
		static void n_ChangePower_DDDLcom_dratanex_api_UgiInventory_ChangePowerCompletion_ (nint jnienv, nint native__this, double p0, double p1, double p2, nint native_p3)
		{
			var __this = Java.Lang.Object.GetObject<TalviRio.UgiInventory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p3 = Java.Lang.Object.GetObject<TalviRio.UgiInventory.IChangePowerCompletion> (native_p3, JniHandleOwnership.DoNotTransfer)!;
			__this.ChangePower (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends three doubles and a completion to Java. The method returns void, so any result
		/// reaches the caller only through p3.Exec(bool).
		/// </summary>
		[global::Android.Runtime.Register ("changePower", "(DDDLcom/dratanex/api/UgiInventory$ChangePowerCompletion;)V", "GetChangePower_DDDLcom_dratanex_api_UgiInventory_ChangePowerCompletion_Handler")]
		public virtual unsafe void ChangePower (double p0, double p1, double p2, global::TalviRio.UgiInventory.IChangePowerCompletion? p3) {
			const string __id = "changePower.(DDDLcom/dratanex/api/UgiInventory$ChangePowerCompletion;)V";
			var __args = stackalloc JniArgumentValue [4];
			// Doubles fill the JNI slots by value in the order of the signature DDD. Reordering
			// these lines would swap the parameters on the Java side.
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			__args [2] = new JniArgumentValue (p2);
			__args [3] = new JniArgumentValue ((p3 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// Only p3 needs KeepAlive. The doubles are plain values and hold no handle.
			GC.KeepAlive (p3);
		}

		/// <summary>
		/// Connector cache for customCommandToTag.
		/// </summary>
		static Delegate? cb_customCommandToTag_Lcom_dratanex_api_UgiEpc_arrayBIIIILcom_dratanex_api_UgiInventory_TagCustomCommandCompletion_;
#pragma warning disable 0169
		static Delegate GetCustomCommandToTag_Lcom_dratanex_api_UgiEpc_arrayBIIIILcom_dratanex_api_UgiInventory_TagCustomCommandCompletion_Handler ()
		{
			if (cb_customCommandToTag_Lcom_dratanex_api_UgiEpc_arrayBIIIILcom_dratanex_api_UgiInventory_TagCustomCommandCompletion_ == null)
				cb_customCommandToTag_Lcom_dratanex_api_UgiEpc_arrayBIIIILcom_dratanex_api_UgiInventory_TagCustomCommandCompletion_ = JNINativeWrapper.CreateDelegate ((Action<nint, nint, nint, nint, int, int, int, int, nint>) n_CustomCommandToTag_Lcom_dratanex_api_UgiEpc_arrayBIIIILcom_dratanex_api_UgiInventory_TagCustomCommandCompletion_);
			return cb_customCommandToTag_Lcom_dratanex_api_UgiEpc_arrayBIIIILcom_dratanex_api_UgiInventory_TagCustomCommandCompletion_;
		}

		/// <summary>
		/// Java-side entry for customCommandToTag. The Java byte array is copied into a managed
		/// byte[], the override runs, and then the managed contents are copied back into the Java
		/// array, so changes made by the override are visible to the Java caller.
		/// </summary>
		static void n_CustomCommandToTag_Lcom_dratanex_api_UgiEpc_arrayBIIIILcom_dratanex_api_UgiInventory_TagCustomCommandCompletion_ (nint jnienv, nint native__this, nint native_p0, nint native_p1, int p2, int p3, int p4, int p5, nint native_p6)
		{
			var __this = Java.Lang.Object.GetObject<TalviRio.UgiInventory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = Java.Lang.Object.GetObject<TalviRio.UgiEpc> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			var p1 = (byte[]?) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (byte));
			var p6 = Java.Lang.Object.GetObject<TalviRio.UgiInventory.ITagCustomCommandCompletion> (native_p6, JniHandleOwnership.DoNotTransfer)!;
			__this.CustomCommandToTag (p0, p1, p2, p3, p4, p5, p6);
			// A null Java array yields a null p1, and the copy-back is skipped.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends a tag identifier, a byte buffer, four ints and a completion to Java. The ints are
		/// passed through without checks, and the outcome arrives through p6.
		/// </summary>
		[global::Android.Runtime.Register ("customCommandToTag", "(Lcom/dratanex/api/UgiEpc;[BIIIILcom/dratanex/api/UgiInventory$TagCustomCommandCompletion;)V", "GetCustomCommandToTag_Lcom_dratanex_api_UgiEpc_arrayBIIIILcom_dratanex_api_UgiInventory_TagCustomCommandCompletion_Handler")]
		public virtual unsafe void CustomCommandToTag (global::TalviRio.UgiEpc? p0, byte[]? p1, int p2, int p3, int p4, int p5, global::TalviRio.UgiInventory.ITagCustomCommandCompletion? p6) {
			const string __id = "customCommandToTag.(Lcom/dratanex/api/UgiEpc;[BIIIILcom/dratanex/api/UgiInventory$TagCustomCommandCompletion;)V";
			// NewArray copies the managed bytes into a new Java array held by a local reference.
			// Java works on that copy, not on p1.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			// The try/finally makes the copy-back and the local-reference deletion run even if the
			// Java call throws.
			try {
				var __args = stackalloc JniArgumentValue [7];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Slot 1 holds the Java array handle, not the managed array.
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				__args [4] = new JniArgumentValue (p4);
				__args [5] = new JniArgumentValue (p5);
				__args [6] = new JniArgumentValue ((p6 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p6).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Copying back makes writes that Java made to its array show up in p1. For
				// example, if Java sets element 0 to 5, p1[0] is 5 once the call returns. The
				// local reference is then deleted, because JNI local references are limited and
				// otherwise last until the native frame ends.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// All three reference arguments are kept alive inside finally, so they stay
				// reachable even when the call fails.
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
				GC.KeepAlive (p6);
			}
		}

		/// <summary>
		/// Connector cache for getBatteryInfo.
		/// </summary>
		static Delegate? cb_getBatteryInfo_Lcom_dratanex_api_UgiInventory_GetBatteryInfoCompletion_;
#pragma warning disable 0169
		static Delegate GetGetBatteryInfo_Lcom_dratanex_api_UgiInventory_GetBatteryInfoCompletion_Handler ()
		{
			if (cb_getBatteryInfo_Lcom_dratanex_api_UgiInventory_GetBatteryInfoCompletion_ == null)
				cb_getBatteryInfo_Lcom_dratanex_api_UgiInventory_GetBatteryInfoCompletion_ = JNINativeWrapper.CreateDelegate ((Action<nint, nint, nint>) n_GetBatteryInfo_Lcom_dratanex_api_UgiInventory_GetBatteryInfoCompletion_);
			return cb_getBatteryInfo_Lcom_dratanex_api_UgiInventory_GetBatteryInfoCompletion_;
		}

		/// <summary>
		/// Wraps the completion and forwards it to a managed override of GetBatteryInfo.
		/// </summary>
		static void n_GetBatteryInfo_Lcom_dratanex_api_UgiInventory_GetBatteryInfoCompletion_ (nint jnienv, nint native__this, nint native_p0)
		{
			var __this = Java.Lang.Object.GetObject<TalviRio.UgiInventory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = Java.Lang.Object.GetObject<TalviRio.UgiInventory.IGetBatteryInfoCompletion> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.GetBatteryInfo (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Returns nothing itself. The battery data reaches the caller only as the Ugi.BatteryInfo
		/// argument of p0.Exec.
		/// </summary>
		[global::Android.Runtime.Register ("getBatteryInfo", "(Lcom/dratanex/api/UgiInventory$GetBatteryInfoCompletion;)V", "GetGetBatteryInfo_Lcom_dratanex_api_UgiInventory_GetBatteryInfoCompletion_Handler")]
		public virtual unsafe void GetBatteryInfo (global::TalviRio.UgiInventory.IGetBatteryInfoCompletion? p0) {
			const string __id = "getBatteryInfo.(Lcom/dratanex/api/UgiInventory$GetBatteryInfoCompletion;)V";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Connector cache for getTagByEpc.
		/// </summary>
		static Delegate? cb_getTagByEpc_Lcom_dratanex_api_UgiEpc_;
#pragma warning disable 0169
		static Delegate GetGetTagByEpc_Lcom_dratanex_api_UgiEpc_Handler ()
		{
			if (cb_getTagByEpc_Lcom_dratanex_api_UgiEpc_ == null)
				cb_getTagByEpc_Lcom_dratanex_api_UgiEpc_ = JNINativeWrapper.CreateDelegate ((Func<nint, nint, nint, nint>) n_GetTagByEpc_Lcom_dratanex_api_UgiEpc_);
			return cb_getTagByEpc_Lcom_dratanex_api_UgiEpc_;
		}

		/// <summary>
		/// Java-side entry. It wraps the identifier, calls the override and returns the found tag
		/// as a new local reference, or zero when the override returns null.
		/// </summary>
		static nint n_GetTagByEpc_Lcom_dratanex_api_UgiEpc_ (nint jnienv, nint native__this, nint native_p0)
		{
			var __this = Java.Lang.Object.GetObject<TalviRio.UgiInventory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = Java.Lang.Object.GetObject<TalviRio.UgiEpc> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.GetTagByEpc (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Synchronous lookup. It returns the wrapped tag Java finds for the identifier, or null
		/// when Java returns null.
		/// </summary>
		[global::Android.Runtime.Register ("getTagByEpc", "(Lcom/dratanex/api/UgiEpc;)Lcom/dratanex/api/UgiTag;", "GetGetTagByEpc_Lcom_dratanex_api_UgiEpc_Handler")]
		public virtual unsafe global::TalviRio.UgiTag? GetTagByEpc (global::TalviRio.UgiEpc? p0)
		{
			const string __id = "getTagByEpc.(Lcom/dratanex/api/UgiEpc;)Lcom/dratanex/api/UgiTag;";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			// The result is wrapped before KeepAlive runs, so p0 stays reachable through the call
			// and the handling of its return value.
			var __r = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			GC.KeepAlive (p0);
			return __r;
		}

		/// <summary>
		/// Connector cache for killTag.
		/// </summary>
		static Delegate? cb_killTag_Lcom_dratanex_api_UgiEpc_ILcom_dratanex_api_UgiInventory_TagAccessCompletion_;
#pragma warning disable 0169
		static Delegate GetKillTag_Lcom_dratanex_api_UgiEpc_ILcom_dratanex_api_UgiInventory_TagAccessCompletion_Handler ()
		{
			if (cb_killTag_Lcom_dratanex_api_UgiEpc_ILcom_dratanex_api_UgiInventory_TagAccessCompletion_ == null)
				cb_killTag_Lcom_dratanex_api_UgiEpc_ILcom_dratanex_api_UgiInventory_TagAccessCompletion_ = JNINativeWrapper.CreateDelegate ((Action<nint, nint, nint, int, nint>) n_KillTag_Lcom_dratanex_api_UgiEpc_ILcom_dratanex_api_UgiInventory_TagAccessCompletion_);
			return cb_killTag_Lcom_dratanex_api_UgiEpc_ILcom_dratanex_api_UgiInventory_TagAccessCompletion_;
		}

		/// <summary>
		/// Wraps the identifier and the completion, passes the int unchanged and calls the virtual
		/// KillTag.
		/// </summary>
		static void n_KillTag_Lcom_dratanex_api_UgiEpc_ILcom_dratanex_api_UgiInventory_TagAccessCompletion_ (nint jnienv, nint native__this, nint native_p0, int p1, nint native_p2)
		{
			var __this = Java.Lang.Object.GetObject<TalviRio.UgiInventory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = Java.Lang.Object.GetObject<TalviRio.UgiEpc> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			var p2 = Java.Lang.Object.GetObject<TalviRio.UgiInventory.ITagAccessCompletion> (native_p2, JniHandleOwnership.DoNotTransfer)!;
			__this.KillTag (p0, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes a tag identifier, an int and a TagAccessCompletion. The method returns void, so
		/// the outcome arrives through p2 as a TagAccessReturnValues value.
		/// </summary>
		[global::Android.Runtime.Register ("killTag", "(Lcom/dratanex/api/UgiEpc;ILcom/dratanex/api/UgiInventory$TagAccessCompletion;)V", "GetKillTag_Lcom_dratanex_api_UgiEpc_ILcom_dratanex_api_UgiInventory_TagAccessCompletion_Handler")]
		public virtual unsafe void KillTag (global::TalviRio.UgiEpc? p0, int p1, global::TalviRio.UgiInventory.ITagAccessCompletion? p2) {
			const string __id = "killTag.(Lcom/dratanex/api/UgiEpc;ILcom/dratanex/api/UgiInventory$TagAccessCompletion;)V";
			var __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue (p1);
			__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// Both reference arguments are kept alive until Java returns. p1 is a plain int and
			// needs nothing.
			GC.KeepAlive (p0);
			GC.KeepAlive (p2);
		}

		/// <summary>
		/// Connector cache for lockUnlockTag.
		/// </summary>
		static Delegate? cb_lockUnlockTag_Lcom_dratanex_api_UgiEpc_IILcom_dratanex_api_UgiInventory_TagAccessCompletion_;
#pragma warning disable 0169
		static Delegate GetLockUnlockTag_Lcom_dratanex_api_UgiEpc_IILcom_dratanex_api_UgiInventory_TagAccessCompletion_Handler ()
		{
			if (cb_lockUnlockTag_Lcom_dratanex_api_UgiEpc_IILcom_dratanex_api_UgiInventory_TagAccessCompletion_ == null)
				cb_lockUnlockTag_Lcom_dratanex_api_UgiEpc_IILcom_dratanex_api_UgiInventory_TagAccessCompletion_ = JNINativeWrapper.CreateDelegate ((Action<nint, nint, nint, int, int, nint>) n_LockUnlockTag_Lcom_dratanex_api_UgiEpc_IILcom_dratanex_api_UgiInventory_TagAccessCompletion_);
			return cb_lockUnlockTag_Lcom_dratanex_api_UgiEpc_IILcom_dratanex_api_UgiInventory_TagAccessCompletion_;
		}

		/// <summary>
		/// Java-side entry. It wraps the identifier and the completion and passes both ints
		/// unchanged.
		/// </summary>
		static void n_LockUnlockTag_Lcom_dratanex_api_UgiEpc_IILcom_dratanex_api_UgiInventory_TagAccessCompletion_ (nint jnienv, nint native__this, nint native_p0, int p1, int p2, nint native_p3)
		{
			var __this = Java.Lang.Object.GetObject<TalviRio.UgiInventory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = Java.Lang.Object.GetObject<TalviRio.UgiEpc> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			var p3 = Java.Lang.Object.GetObject<TalviRio.UgiInventory.ITagAccessCompletion> (native_p3, JniHandleOwnership.DoNotTransfer)!;
			__this.LockUnlockTag (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes two ints unchanged together with the identifier and completion. Nothing here
		/// validates or combines the ints; the constants in LockUnlockMaskAndAction are plain ints
		/// that callers can build values from.
		/// </summary>
		[global::Android.Runtime.Register ("lockUnlockTag", "(Lcom/dratanex/api/UgiEpc;IILcom/dratanex/api/UgiInventory$TagAccessCompletion;)V", "GetLockUnlockTag_Lcom_dratanex_api_UgiEpc_IILcom_dratanex_api_UgiInventory_TagAccessCompletion_Handler")]
		public virtual unsafe void LockUnlockTag (global::TalviRio.UgiEpc? p0, int p1, int p2, global::TalviRio.UgiInventory.ITagAccessCompletion? p3) {
			const string __id = "lockUnlockTag.(Lcom/dratanex/api/UgiEpc;IILcom/dratanex/api/UgiInventory$TagAccessCompletion;)V";
			var __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue (p1);
			__args [2] = new JniArgumentValue (p2);
			__args [3] = new JniArgumentValue ((p3 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			GC.KeepAlive (p0);
			GC.KeepAlive (p3);
		}

		/// <summary>
		/// Connector cache for pauseInventory.
		/// </summary>
		static Delegate? cb_pauseInventory;
#pragma warning disable 0169
		static Delegate GetPauseInventoryHandler ()
		{
			if (cb_pauseInventory == null)
				cb_pauseInventory = JNINativeWrapper.CreateDelegate ((Action<nint, nint>) n_PauseInventory);
			return cb_pauseInventory;
		}

		/// <summary>
		/// Calls a managed subclass's PauseInventory when Java invokes pauseInventory.
		/// </summary>
		static void n_PauseInventory (nint jnienv, nint native__this)
		{
			var __this = Java.Lang.Object.GetObject<TalviRio.UgiInventory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.PauseInventory ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Takes no arguments, so no argument buffer or KeepAlive is needed. The call returns when
		/// the Java method returns.
		/// </summary>
		[global::Android.Runtime.Register ("pauseInventory", "()V", "GetPauseInventoryHandler")]
		public virtual unsafe void PauseInventory ()
		{
			const string __id = "pauseInventory.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Connector cache for programTag.
		/// </summary>
		static Delegate? cb_programTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiEpc_ILcom_dratanex_api_UgiInventory_TagAccessCompletion_;
#pragma warning disable 0169
		static Delegate GetProgramTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiEpc_ILcom_dratanex_api_UgiInventory_TagAccessCompletion_Handler ()
		{
			if (cb_programTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiEpc_ILcom_dratanex_api_UgiInventory_TagAccessCompletion_ == null)
				cb_programTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiEpc_ILcom_dratanex_api_UgiInventory_TagAccessCompletion_ = JNINativeWrapper.CreateDelegate ((Action<nint, nint, nint, nint, int, nint>) n_ProgramTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiEpc_ILcom_dratanex_api_UgiInventory_TagAccessCompletion_);
			return cb_programTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiEpc_ILcom_dratanex_api_UgiInventory_TagAccessCompletion_;
		}

		/// <summary>
		/// Wraps both identifiers and the completion in signature order before calling the
		/// override.
		/// </summary>
		static void n_ProgramTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiEpc_ILcom_dratanex_api_UgiInventory_TagAccessCompletion_ (nint jnienv, nint native__this, nint native_p0, nint native_p1, int p2, nint native_p3)
		{
			var __this = Java.Lang.Object.GetObject<TalviRio.UgiInventory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = Java.Lang.Object.GetObject<TalviRio.UgiEpc> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			var p1 = Java.Lang.Object.GetObject<TalviRio.UgiEpc> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			var p3 = Java.Lang.Object.GetObject<TalviRio.UgiInventory.ITagAccessCompletion> (native_p3, JniHandleOwnership.DoNotTransfer)!;
			__this.ProgramTag (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends two UgiEpc arguments, an int and a completion. The two identifiers travel as
		/// separate handles in slots 0 and 1, so swapping those lines would swap them on the Java
		/// side.
		/// </summary>
		[global::Android.Runtime.Register ("programTag", "(Lcom/dratanex/api/UgiEpc;Lcom/dratanex/api/UgiEpc;ILcom/dratanex/api/UgiInventory$TagAccessCompletion;)V", "GetProgramTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiEpc_ILcom_dratanex_api_UgiInventory_TagAccessCompletion_Handler")]
		public virtual unsafe void ProgramTag (global::TalviRio.UgiEpc? p0, global::TalviRio.UgiEpc? p1, int p2, global::TalviRio.UgiInventory.ITagAccessCompletion? p3) {
			const string __id = "programTag.(Lcom/dratanex/api/UgiEpc;Lcom/dratanex/api/UgiEpc;ILcom/dratanex/api/UgiInventory$TagAccessCompletion;)V";
			var __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__args [2] = new JniArgumentValue (p2);
			__args [3] = new JniArgumentValue ((p3 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// Each of the three reference arguments is kept alive until the call returns.
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
			GC.KeepAlive (p3);
		}

		/// <summary>
		/// Connector cache for the readTag overload with three ints. Each overload needs its own
		/// cache, because its Register signature differs.
		/// </summary>
		static Delegate? cb_readTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_IIILcom_dratanex_api_UgiInventory_TagReadCompletion_;
#pragma warning disable 0169
		static Delegate GetReadTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_IIILcom_dratanex_api_UgiInventory_TagReadCompletion_Handler ()
		{
			if (cb_readTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_IIILcom_dratanex_api_UgiInventory_TagReadCompletion_ == null)
				cb_readTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_IIILcom_dratanex_api_UgiInventory_TagReadCompletion_ = JNINativeWrapper.CreateDelegate ((Action<nint, nint, nint, nint, int, int, int, nint>) n_ReadTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_IIILcom_dratanex_api_UgiInventory_TagReadCompletion_);
			return cb_readTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_IIILcom_dratanex_api_UgiInventory_TagReadCompletion_;
		}

		/// <summary>
		/// Java-side entry for the three-int readTag. It wraps the identifier, memory bank and
		/// completion and passes the ints through.
		/// </summary>
		static void n_ReadTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_IIILcom_dratanex_api_UgiInventory_TagReadCompletion_ (nint jnienv, nint native__this, nint native_p0, nint native_p1, int p2, int p3, int p4, nint native_p5)
		{
			var __this = Java.Lang.Object.GetObject<TalviRio.UgiInventory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = Java.Lang.Object.GetObject<TalviRio.UgiEpc> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			var p1 = Java.Lang.Object.GetObject<TalviRio.UgiRfidConfiguration.MemoryBank> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			var p5 = Java.Lang.Object.GetObject<TalviRio.UgiInventory.ITagReadCompletion> (native_p5, JniHandleOwnership.DoNotTransfer)!;
			__this.ReadTag (p0, p1, p2, p3, p4, p5);
		}
#pragma warning restore 0169

		/// <summary>
		/// ReadTag with three ints. This overload and the four-int one map to different Java
		/// methods, and the signature string (III versus IIII) decides which one JNI resolves.
		/// </summary>
		[global::Android.Runtime.Register ("readTag", "(Lcom/dratanex/api/UgiEpc;Lcom/dratanex/api/UgiRfidConfiguration$MemoryBank;IIILcom/dratanex/api/UgiInventory$TagReadCompletion;)V", "GetReadTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_IIILcom_dratanex_api_UgiInventory_TagReadCompletion_Handler")]
		public virtual unsafe void ReadTag (global::TalviRio.UgiEpc? p0, global::TalviRio.UgiRfidConfiguration.MemoryBank? p1, int p2, int p3, int p4, global::TalviRio.UgiInventory.ITagReadCompletion? p5) {
			const string __id = "readTag.(Lcom/dratanex/api/UgiEpc;Lcom/dratanex/api/UgiRfidConfiguration$MemoryBank;IIILcom/dratanex/api/UgiInventory$TagReadCompletion;)V";
			var __args = stackalloc JniArgumentValue [6];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// p1 is a wrapper for a Java enum value. Its handle is passed like any other object,
			// and null becomes a zero handle.
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__args [2] = new JniArgumentValue (p2);
			__args [3] = new JniArgumentValue (p3);
			__args [4] = new JniArgumentValue (p4);
			__args [5] = new JniArgumentValue ((p5 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p5).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
			GC.KeepAlive (p5);
		}

		/// <summary>
		/// Connector cache for the readTag overload with four ints.
		/// </summary>
		static Delegate? cb_readTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_IIIILcom_dratanex_api_UgiInventory_TagReadCompletion_;
#pragma warning disable 0169
		static Delegate GetReadTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_IIIILcom_dratanex_api_UgiInventory_TagReadCompletion_Handler ()
		{
			if (cb_readTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_IIIILcom_dratanex_api_UgiInventory_TagReadCompletion_ == null)
				cb_readTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_IIIILcom_dratanex_api_UgiInventory_TagReadCompletion_ = JNINativeWrapper.CreateDelegate ((Action<nint, nint, nint, nint, int, int, int, int, nint>) n_ReadTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_IIIILcom_dratanex_api_UgiInventory_TagReadCompletion_);
			return cb_readTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_IIIILcom_dratanex_api_UgiInventory_TagReadCompletion_;
		}

		/// <summary>
		/// Java-side entry for the four-int readTag. It works like the three-int entry with one
		/// more int.
		/// </summary>
		static void n_ReadTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_IIIILcom_dratanex_api_UgiInventory_TagReadCompletion_ (nint jnienv, nint native__this, nint native_p0, nint native_p1, int p2, int p3, int p4, int p5, nint native_p6)
		{
			var __this = Java.Lang.Object.GetObject<TalviRio.UgiInventory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = Java.Lang.Object.GetObject<TalviRio.UgiEpc> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			var p1 = Java.Lang.Object.GetObject<TalviRio.UgiRfidConfiguration.MemoryBank> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			var p6 = Java.Lang.Object.GetObject<TalviRio.UgiInventory.ITagReadCompletion> (native_p6, JniHandleOwnership.DoNotTransfer)!;
			__this.ReadTag (p0, p1, p2, p3, p4, p5, p6);
		}
#pragma warning restore 0169

		/// <summary>
		/// ReadTag with four ints. It has the same argument handling as the three-int overload,
		/// with one more int slot before the completion.
		/// </summary>
		[global::Android.Runtime.Register ("readTag", "(Lcom/dratanex/api/UgiEpc;Lcom/dratanex/api/UgiRfidConfiguration$MemoryBank;IIIILcom/dratanex/api/UgiInventory$TagReadCompletion;)V", "GetReadTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_IIIILcom_dratanex_api_UgiInventory_TagReadCompletion_Handler")]
		public virtual unsafe void ReadTag (global::TalviRio.UgiEpc? p0, global::TalviRio.UgiRfidConfiguration.MemoryBank? p1, int p2, int p3, int p4, int p5, global::TalviRio.UgiInventory.ITagReadCompletion? p6) {
			const string __id = "readTag.(Lcom/dratanex/api/UgiEpc;Lcom/dratanex/api/UgiRfidConfiguration$MemoryBank;IIIILcom/dratanex/api/UgiInventory$TagReadCompletion;)V";
			var __args = stackalloc JniArgumentValue [7];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__args [2] = new JniArgumentValue (p2);
			__args [3] = new JniArgumentValue (p3);
			__args [4] = new JniArgumentValue (p4);
			__args [5] = new JniArgumentValue (p5);
			__args [6] = new JniArgumentValue ((p6 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p6).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
			GC.KeepAlive (p6);
		}

		/// <summary>
		/// Connector cache for the no-argument resumeInventory. There are four ResumeInventory
		/// overloads: none, listener, listener plus configuration, and configuration alone. Each
		/// has its own connector.
		/// </summary>
		static Delegate? cb_resumeInventory;
#pragma warning disable 0169
		static Delegate GetResumeInventoryHandler ()
		{
			if (cb_resumeInventory == null)
				cb_resumeInventory = JNINativeWrapper.CreateDelegate ((Action<nint, nint>) n_ResumeInventory);
			return cb_resumeInventory;
		}

		/// <summary>
		/// Calls a managed subclass's parameterless ResumeInventory.
		/// </summary>
		static void n_ResumeInventory (nint jnienv, nint native__this)
		{
			var __this = Java.Lang.Object.GetObject<TalviRio.UgiInventory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ResumeInventory ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Resume with no arguments. Java decides which listener and configuration apply.
		/// </summary>
		[global::Android.Runtime.Register ("resumeInventory", "()V", "GetResumeInventoryHandler")]
		public virtual unsafe void ResumeInventory ()
		{
			const string __id = "resumeInventory.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Connector cache for resumeInventory taking a listener.
		/// </summary>
		static Delegate? cb_resumeInventory_Lcom_dratanex_api_UgiInventoryDelegate_;
#pragma warning disable 0169
		static Delegate GetResumeInventory_Lcom_dratanex_api_UgiInventoryDelegate_Handler ()
		{
			if (cb_resumeInventory_Lcom_dratanex_api_UgiInventoryDelegate_ == null)
				cb_resumeInventory_Lcom_dratanex_api_UgiInventoryDelegate_ = JNINativeWrapper.CreateDelegate ((Action<nint, nint, nint>) n_ResumeInventory_Lcom_dratanex_api_UgiInventoryDelegate_);
			return cb_resumeInventory_Lcom_dratanex_api_UgiInventoryDelegate_;
		}

		/// <summary>
		/// Wraps the listener handle and calls the virtual one-listener overload.
		/// </summary>
		static void n_ResumeInventory_Lcom_dratanex_api_UgiInventoryDelegate_ (nint jnienv, nint native__this, nint native_p0)
		{
			var __this = Java.Lang.Object.GetObject<TalviRio.UgiInventory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = Java.Lang.Object.GetObject<TalviRio.IUgiInventoryDelegate> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.ResumeInventory (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes a listener with the resume call. Java decides whether it also replaces what the
		/// Delegate property returns.
		/// </summary>
		[global::Android.Runtime.Register ("resumeInventory", "(Lcom/dratanex/api/UgiInventoryDelegate;)V", "GetResumeInventory_Lcom_dratanex_api_UgiInventoryDelegate_Handler")]
		public virtual unsafe void ResumeInventory (global::TalviRio.IUgiInventoryDelegate? p0) {
			const string __id = "resumeInventory.(Lcom/dratanex/api/UgiInventoryDelegate;)V";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Connector cache for resumeInventory taking a listener and a configuration.
		/// </summary>
		static Delegate? cb_resumeInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_;
#pragma warning disable 0169
		static Delegate GetResumeInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_Handler ()
		{
			if (cb_resumeInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_ == null)
				cb_resumeInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_ = JNINativeWrapper.CreateDelegate ((Action<nint, nint, nint, nint>) n_ResumeInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_);
			return cb_resumeInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_;
		}

		/// <summary>
		/// Wraps both handles in signature order before calling the two-argument override.
		/// </summary>
		static void n_ResumeInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_ (nint jnienv, nint native__this, nint native_p0, nint native_p1)
		{
			var __this = Java.Lang.Object.GetObject<TalviRio.UgiInventory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = Java.Lang.Object.GetObject<TalviRio.IUgiInventoryDelegate> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			var p1 = Java.Lang.Object.GetObject<TalviRio.UgiRfidConfiguration> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			__this.ResumeInventory (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends the listener and the configuration. Either can be null and becomes a zero handle.
		/// </summary>
		[global::Android.Runtime.Register ("resumeInventory", "(Lcom/dratanex/api/UgiInventoryDelegate;Lcom/dratanex/api/UgiRfidConfiguration;)V", "GetResumeInventory_Lcom_dratanex_api_UgiInventoryDelegate_Lcom_dratanex_api_UgiRfidConfiguration_Handler")]
		public virtual unsafe void ResumeInventory (global::TalviRio.IUgiInventoryDelegate? p0, global::TalviRio.UgiRfidConfiguration? p1) {
			const string __id = "resumeInventory.(Lcom/dratanex/api/UgiInventoryDelegate;Lcom/dratanex/api/UgiRfidConfiguration;)V";
			var __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// Both references are kept alive until the Java call returns.
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
		}

		/// <summary>
		/// Connector cache for resumeInventory taking only a configuration.
		/// </summary>
		static Delegate? cb_resumeInventory_Lcom_dratanex_api_UgiRfidConfiguration_;
#pragma warning disable 0169
		static Delegate GetResumeInventory_Lcom_dratanex_api_UgiRfidConfiguration_Handler ()
		{
			if (cb_resumeInventory_Lcom_dratanex_api_UgiRfidConfiguration_ == null)
				cb_resumeInventory_Lcom_dratanex_api_UgiRfidConfiguration_ = JNINativeWrapper.CreateDelegate ((Action<nint, nint, nint>) n_ResumeInventory_Lcom_dratanex_api_UgiRfidConfiguration_);
			return cb_resumeInventory_Lcom_dratanex_api_UgiRfidConfiguration_;
		}

		/// <summary>
		/// Wraps the configuration and calls the one-configuration overload. Overload resolution
		/// picks this one over the listener overload by the parameter's static type.
		/// </summary>
		static void n_ResumeInventory_Lcom_dratanex_api_UgiRfidConfiguration_ (nint jnienv, nint native__this, nint native_p0)
		{
			var __this = Java.Lang.Object.GetObject<TalviRio.UgiInventory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = Java.Lang.Object.GetObject<TalviRio.UgiRfidConfiguration> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.ResumeInventory (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Resume with a configuration only. The argument type tells it apart from the listener
		/// overload, so passing a bare null from C# is ambiguous between them unless cast.
		/// </summary>
		[global::Android.Runtime.Register ("resumeInventory", "(Lcom/dratanex/api/UgiRfidConfiguration;)V", "GetResumeInventory_Lcom_dratanex_api_UgiRfidConfiguration_Handler")]
		public virtual unsafe void ResumeInventory (global::TalviRio.UgiRfidConfiguration? p0) {
			const string __id = "resumeInventory.(Lcom/dratanex/api/UgiRfidConfiguration;)V";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Connector cache for setTagAccessPassword.
		/// </summary>
		static Delegate? cb_setTagAccessPassword_Lcom_dratanex_api_UgiEpc_IILcom_dratanex_api_UgiInventory_TagAccessCompletion_;
#pragma warning disable 0169
		static Delegate GetSetTagAccessPassword_Lcom_dratanex_api_UgiEpc_IILcom_dratanex_api_UgiInventory_TagAccessCompletion_Handler ()
		{
			if (cb_setTagAccessPassword_Lcom_dratanex_api_UgiEpc_IILcom_dratanex_api_UgiInventory_TagAccessCompletion_ == null)
				cb_setTagAccessPassword_Lcom_dratanex_api_UgiEpc_IILcom_dratanex_api_UgiInventory_TagAccessCompletion_ = JNINativeWrapper.CreateDelegate ((Action<nint, nint, nint, int, int, nint>) n_SetTagAccessPassword_Lcom_dratanex_api_UgiEpc_IILcom_dratanex_api_UgiInventory_TagAccessCompletion_);
			return cb_setTagAccessPassword_Lcom_dratanex_api_UgiEpc_IILcom_dratanex_api_UgiInventory_TagAccessCompletion_;
		}

		/// <summary>
		/// Wraps the identifier and completion and passes both ints unchanged to the override.
		/// </summary>
		static void n_SetTagAccessPassword_Lcom_dratanex_api_UgiEpc_IILcom_dratanex_api_UgiInventory_TagAccessCompletion_ (nint jnienv, nint native__this, nint native_p0, int p1, int p2, nint native_p3)
		{
			var __this = Java.Lang.Object.GetObject<TalviRio.UgiInventory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = Java.Lang.Object.GetObject<TalviRio.UgiEpc> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			var p3 = Java.Lang.Object.GetObject<TalviRio.UgiInventory.ITagAccessCompletion> (native_p3, JniHandleOwnership.DoNotTransfer)!;
			__this.SetTagAccessPassword (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes a tag identifier, two ints and a completion. The ints go through unchanged, and
		/// the result arrives through p3.
		/// </summary>
		[global::Android.Runtime.Register ("setTagAccessPassword", "(Lcom/dratanex/api/UgiEpc;IILcom/dratanex/api/UgiInventory$TagAccessCompletion;)V", "GetSetTagAccessPassword_Lcom_dratanex_api_UgiEpc_IILcom_dratanex_api_UgiInventory_TagAccessCompletion_Handler")]
		public virtual unsafe void SetTagAccessPassword (global::TalviRio.UgiEpc? p0, int p1, int p2, global::TalviRio.UgiInventory.ITagAccessCompletion? p3) {
			const string __id = "setTagAccessPassword.(Lcom/dratanex/api/UgiEpc;IILcom/dratanex/api/UgiInventory$TagAccessCompletion;)V";
			var __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue (p1);
			__args [2] = new JniArgumentValue (p2);
			__args [3] = new JniArgumentValue ((p3 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			GC.KeepAlive (p0);
			GC.KeepAlive (p3);
		}

		/// <summary>
		/// Connector cache for setTagKillPassword.
		/// </summary>
		static Delegate? cb_setTagKillPassword_Lcom_dratanex_api_UgiEpc_IILcom_dratanex_api_UgiInventory_TagAccessCompletion_;
#pragma warning disable 0169
		static Delegate GetSetTagKillPassword_Lcom_dratanex_api_UgiEpc_IILcom_dratanex_api_UgiInventory_TagAccessCompletion_Handler ()
		{
			if (cb_setTagKillPassword_Lcom_dratanex_api_UgiEpc_IILcom_dratanex_api_UgiInventory_TagAccessCompletion_ == null)
				cb_setTagKillPassword_Lcom_dratanex_api_UgiEpc_IILcom_dratanex_api_UgiInventory_TagAccessCompletion_ = JNINativeWrapper.CreateDelegate ((Action<nint, nint, nint, int, int, nint>) n_SetTagKillPassword_Lcom_dratanex_api_UgiEpc_IILcom_dratanex_api_UgiInventory_TagAccessCompletion_);
			return cb_setTagKillPassword_Lcom_dratanex_api_UgiEpc_IILcom_dratanex_api_UgiInventory_TagAccessCompletion_;
		}

		/// <summary>
		/// Same unpacking as the access-password entry, forwarding to SetTagKillPassword.
		/// </summary>
		static void n_SetTagKillPassword_Lcom_dratanex_api_UgiEpc_IILcom_dratanex_api_UgiInventory_TagAccessCompletion_ (nint jnienv, nint native__this, nint native_p0, int p1, int p2, nint native_p3)
		{
			var __this = Java.Lang.Object.GetObject<TalviRio.UgiInventory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = Java.Lang.Object.GetObject<TalviRio.UgiEpc> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			var p3 = Java.Lang.Object.GetObject<TalviRio.UgiInventory.ITagAccessCompletion> (native_p3, JniHandleOwnership.DoNotTransfer)!;
			__this.SetTagKillPassword (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		/// <summary>
		/// Has the same argument layout and completion type as SetTagAccessPassword. Only the Java
		/// method name in __id differs, so mixing up the two __id strings would call the other
		/// operation.
		/// </summary>
		[global::Android.Runtime.Register ("setTagKillPassword", "(Lcom/dratanex/api/UgiEpc;IILcom/dratanex/api/UgiInventory$TagAccessCompletion;)V", "GetSetTagKillPassword_Lcom_dratanex_api_UgiEpc_IILcom_dratanex_api_UgiInventory_TagAccessCompletion_Handler")]
		public virtual unsafe void SetTagKillPassword (global::TalviRio.UgiEpc? p0, int p1, int p2, global::TalviRio.UgiInventory.ITagAccessCompletion? p3) {
			const string __id = "setTagKillPassword.(Lcom/dratanex/api/UgiEpc;IILcom/dratanex/api/UgiInventory$TagAccessCompletion;)V";
			var __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue (p1);
			__args [2] = new JniArgumentValue (p2);
			__args [3] = new JniArgumentValue ((p3 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			GC.KeepAlive (p0);
			GC.KeepAlive (p3);
		}

		/// <summary>
		/// Connector cache for the no-argument stopInventory.
		/// </summary>
		static Delegate? cb_stopInventory;
#pragma warning disable 0169
		static Delegate GetStopInventoryHandler ()
		{
			if (cb_stopInventory == null)
				cb_stopInventory = JNINativeWrapper.CreateDelegate ((Action<nint, nint>) n_StopInventory);
			return cb_stopInventory;
		}

		/// <summary>
		/// Calls a managed subclass's parameterless StopInventory.
		/// </summary>
		static void n_StopInventory (nint jnienv, nint native__this)
		{
			var __this = Java.Lang.Object.GetObject<TalviRio.UgiInventory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.StopInventory ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Overload with no completion. The other overload takes an IStopInventoryCompletion whose
		/// Exec has no arguments.
		/// </summary>
		[global::Android.Runtime.Register ("stopInventory", "()V", "GetStopInventoryHandler")]
		public virtual unsafe void StopInventory ()
		{
			const string __id = "stopInventory.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Connector cache for stopInventory with a completion.
		/// </summary>
		static Delegate? cb_stopInventory_Lcom_dratanex_api_UgiInventory_StopInventoryCompletion_;
#pragma warning disable 0169
		static Delegate GetStopInventory_Lcom_dratanex_api_UgiInventory_StopInventoryCompletion_Handler ()
		{
			if (cb_stopInventory_Lcom_dratanex_api_UgiInventory_StopInventoryCompletion_ == null)
				cb_stopInventory_Lcom_dratanex_api_UgiInventory_StopInventoryCompletion_ = JNINativeWrapper.CreateDelegate ((Action<nint, nint, nint>) n_StopInventory_Lcom_dratanex_api_UgiInventory_StopInventoryCompletion_);
			return cb_stopInventory_Lcom_dratanex_api_UgiInventory_StopInventoryCompletion_;
		}

		/// <summary>
		/// Wraps the completion and calls the virtual StopInventory overload that takes it.
		/// </summary>
		static void n_StopInventory_Lcom_dratanex_api_UgiInventory_StopInventoryCompletion_ (nint jnienv, nint native__this, nint native_p0)
		{
			var __this = Java.Lang.Object.GetObject<TalviRio.UgiInventory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = Java.Lang.Object.GetObject<TalviRio.UgiInventory.IStopInventoryCompletion> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.StopInventory (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends the completion to Java. A null p0 is passed as a zero handle.
		/// </summary>
		[global::Android.Runtime.Register ("stopInventory", "(Lcom/dratanex/api/UgiInventory$StopInventoryCompletion;)V", "GetStopInventory_Lcom_dratanex_api_UgiInventory_StopInventoryCompletion_Handler")]
		public virtual unsafe void StopInventory (global::TalviRio.UgiInventory.IStopInventoryCompletion? p0) {
			const string __id = "stopInventory.(Lcom/dratanex/api/UgiInventory$StopInventoryCompletion;)V";
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Connector cache for writeTag.
		/// </summary>
		static Delegate? cb_writeTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_IarrayBarrayBILcom_dratanex_api_UgiInventory_TagAccessCompletion_;
#pragma warning disable 0169
		static Delegate GetWriteTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_IarrayBarrayBILcom_dratanex_api_UgiInventory_TagAccessCompletion_Handler ()
		{
			if (cb_writeTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_IarrayBarrayBILcom_dratanex_api_UgiInventory_TagAccessCompletion_ == null)
				cb_writeTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_IarrayBarrayBILcom_dratanex_api_UgiInventory_TagAccessCompletion_ = JNINativeWrapper.CreateDelegate ((Action<nint, nint, nint, nint, int, nint, nint, int, nint>) n_WriteTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_IarrayBarrayBILcom_dratanex_api_UgiInventory_TagAccessCompletion_);
			return cb_writeTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_IarrayBarrayBILcom_dratanex_api_UgiInventory_TagAccessCompletion_;
		}

		/// <summary>
		/// Java-side entry for writeTag. Both byte arrays are copied into managed arrays, the
		/// override runs, and each non-null array is copied back into its Java array afterwards.
		/// </summary>
		static void n_WriteTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_IarrayBarrayBILcom_dratanex_api_UgiInventory_TagAccessCompletion_ (nint jnienv, nint native__this, nint native_p0, nint native_p1, int p2, nint native_p3, nint native_p4, int p5, nint native_p6)
		{
			var __this = Java.Lang.Object.GetObject<TalviRio.UgiInventory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = Java.Lang.Object.GetObject<TalviRio.UgiEpc> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			var p1 = Java.Lang.Object.GetObject<TalviRio.UgiRfidConfiguration.MemoryBank> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			var p3 = (byte[]?) JNIEnv.GetArray (native_p3, JniHandleOwnership.DoNotTransfer, typeof (byte));
			var p4 = (byte[]?) JNIEnv.GetArray (native_p4, JniHandleOwnership.DoNotTransfer, typeof (byte));
			var p6 = Java.Lang.Object.GetObject<TalviRio.UgiInventory.ITagAccessCompletion> (native_p6, JniHandleOwnership.DoNotTransfer)!;
			__this.WriteTag (p0, p1, p2, p3, p4, p5, p6);
			if (p3 != null)
				JNIEnv.CopyArray (p3, native_p3);
			if (p4 != null)
				JNIEnv.CopyArray (p4, native_p4);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends a tag identifier, a memory bank, an int, two byte arrays, another int and a
		/// completion. Each array is copied to Java before the call and back after it.
		/// </summary>
		[global::Android.Runtime.Register ("writeTag", "(Lcom/dratanex/api/UgiEpc;Lcom/dratanex/api/UgiRfidConfiguration$MemoryBank;I[B[BILcom/dratanex/api/UgiInventory$TagAccessCompletion;)V", "GetWriteTag_Lcom_dratanex_api_UgiEpc_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_IarrayBarrayBILcom_dratanex_api_UgiInventory_TagAccessCompletion_Handler")]
		public virtual unsafe void WriteTag (global::TalviRio.UgiEpc? p0, global::TalviRio.UgiRfidConfiguration.MemoryBank? p1, int p2, byte[]? p3, byte[]? p4, int p5, global::TalviRio.UgiInventory.ITagAccessCompletion? p6) {
			const string __id = "writeTag.(Lcom/dratanex/api/UgiEpc;Lcom/dratanex/api/UgiRfidConfiguration$MemoryBank;I[B[BILcom/dratanex/api/UgiInventory$TagAccessCompletion;)V";
			// Both Java copies are made before the call. A null managed array gives a zero handle,
			// and Java receives null in that slot.
			IntPtr native_p3 = JNIEnv.NewArray (p3);
			IntPtr native_p4 = JNIEnv.NewArray (p4);
			try {
				var __args = stackalloc JniArgumentValue [7];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2);
				// Slots 3 and 4 take the Java array handles in signature order ([B[B), so the two
				// arrays can't be swapped without swapping them in Java as well.
				__args [3] = new JniArgumentValue (native_p3);
				__args [4] = new JniArgumentValue (native_p4);
				__args [5] = new JniArgumentValue (p5);
				__args [6] = new JniArgumentValue ((p6 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p6).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Each array is handled on its own, so one null array doesn't stop the other's
				// copy-back and deletion.
				if (p3 != null) {
					JNIEnv.CopyArray (native_p3, p3);
					JNIEnv.DeleteLocalRef (native_p3);
				}
				if (p4 != null) {
					JNIEnv.CopyArray (native_p4, p4);
					JNIEnv.DeleteLocalRef (native_p4);
				}
				// Keeps all five reference arguments alive until the call has ended, including
				// when it throws.
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
				GC.KeepAlive (p3);
				GC.KeepAlive (p4);
				GC.KeepAlive (p6);
			}
		}

		/// <summary>
		/// Shared table of JNI class and method IDs for the Java class, used by every member above.
		/// Each __id lookup is cached inside it, so repeated calls skip the method search.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/UgiInventory", typeof (UgiInventory));

		/// <summary>
		/// Managed wrapper for a Java object that implements ChangePowerCompletion. When Java hands
		/// such an object to C#, the runtime builds this invoker, which is named in the interface's
		/// Register attribute, so calling Exec from C# reaches the Java implementation.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/UgiInventory$ChangePowerCompletion", DoNotGenerateAcw=true)]
		internal class IChangePowerCompletionInvoker : global::Java.Lang.Object, global::TalviRio.UgiInventory.IChangePowerCompletion {
			/// <summary>
			/// Global reference to the wrapped object's concrete class, used for method lookup. It
			/// differs from java_class_ref, which is the interface itself.
			/// </summary>
			nint class_ref;

			/// <summary>
			/// Interface class from _members. Validate uses it to check instances.
			/// </summary>
			static nint java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Returns the object's concrete class rather than the interface, so the threshold
			/// check is made against what was actually received.
			/// </summary>
			protected override nint ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Turns a raw handle into the interface, with transfer controlling reference ownership
			/// as elsewhere.
			/// </summary>
			public static  global::TalviRio.UgiInventory.IChangePowerCompletion? GetObject (nint handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiInventory.IChangePowerCompletion> (handle, transfer);
			}

			/// <summary>
			/// Runs inside the base constructor's argument list, so a handle that isn't an instance
			/// of the interface throws InvalidCastException before any wrapper exists. The message
			/// names both the actual class and the expected one.
			/// </summary>
			static nint Validate (nint handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
					            JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.UgiInventory.ChangePowerCompletion"));
				return handle;
			}

			/// <summary>
			/// Releases the global class reference and zeroes it, so a second Dispose doesn't
			/// delete it twice. The base then releases the object reference.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Gets the object's class as a local reference, promotes it to a global reference that
			/// outlives this native frame, then deletes the local one. Deleting first would leave
			/// nothing to promote.
			/// </summary>
			public IChangePowerCompletionInvoker (nint handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Connector cache used when a C# class implements the interface and Java calls its
			/// exec.
			/// </summary>
			static Delegate? cb_exec_Z;
#pragma warning disable 0169
			static Delegate GetExec_ZHandler ()
			{
				if (cb_exec_Z == null)
					cb_exec_Z = JNINativeWrapper.CreateDelegate ((Action<nint, nint, bool>) n_Exec_Z);
				return cb_exec_Z;
			}

			/// <summary>
			/// Called when Java invokes exec on a C# implementation. It resolves the managed
			/// implementer and forwards the bool.
			/// </summary>
			static void n_Exec_Z (nint jnienv, nint native__this, bool p0)
			{
				global::TalviRio.UgiInventory.IChangePowerCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiInventory.IChangePowerCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.Exec (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID cached per instance on the first Exec, because class_ref can differ
			/// between instances.
			/// </summary>
			IntPtr id_exec_Z;
			/// <summary>
			/// Calls the Java implementation's exec directly through JNIEnv with a JValue buffer,
			/// not through _members.
			/// </summary>
			public unsafe void Exec (bool p0)
			{
				if (id_exec_Z == IntPtr.Zero)
					id_exec_Z = JNIEnv.GetMethodID (class_ref, "exec", "(Z)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod  (Handle, id_exec_Z, __args);
			}

			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/UgiInventory$ChangePowerCompletion", typeof (IChangePowerCompletionInvoker));
		}

		/// <summary>
		/// Read-only wrapper exposing Frequency, ReadData1, ReadData2, RssiI, RssiQ and Timestamp
		/// from a Java object. Each property is a separate JNI call, and nothing is stored in
		/// managed code.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/UgiInventory$DetailedPerReadData", DoNotGenerateAcw=true)]
		public class DetailedPerReadData : global::Java.Lang.Object {

			/// <summary>
			/// new hides the inherited member of the same name, so this nested type reports its own
			/// Java class and not the base's.
			/// </summary>
			internal static new nint class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override nint ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// The only constructor is protected, so instances come from Java results, not from C#
			/// code.
			/// </summary>
			protected DetailedPerReadData (nint javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{}

			/// <summary>
			/// Connector cache for getFrequency.
			/// </summary>
			static Delegate? cb_getFrequency;
#pragma warning disable 0169
			static Delegate GetGetFrequencyHandler ()
			{
				if (cb_getFrequency == null)
					cb_getFrequency = JNINativeWrapper.CreateDelegate ((Func<nint, nint, int>) n_GetFrequency);
				return cb_getFrequency;
			}

			/// <summary>
			/// Java-side entry returning a managed subclass's Frequency.
			/// </summary>
			static int n_GetFrequency (nint jnienv, nint native__this)
			{
				return Java.Lang.Object.GetObject<TalviRio.UgiInventory.DetailedPerReadData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Frequency;
			}
#pragma warning restore 0169

			/// <summary>
			/// Returned unchanged as a Java int.
			/// </summary>
			public virtual unsafe int Frequency {
				[global::Android.Runtime.Register ("getFrequency", "()I", "GetGetFrequencyHandler")]
				get {
					const string __id = "getFrequency.()I";
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				}
			}

			/// <summary>
			/// Connector cache for getReadData1.
			/// </summary>
			static Delegate? cb_getReadData1;
#pragma warning disable 0169
			static Delegate GetGetReadData1Handler ()
			{
				if (cb_getReadData1 == null)
					cb_getReadData1 = JNINativeWrapper.CreateDelegate ((Func<nint, nint, int>) n_GetReadData1);
				return cb_getReadData1;
			}

			/// <summary>
			/// Java-side entry returning a managed subclass's ReadData1.
			/// </summary>
			static int n_GetReadData1 (nint jnienv, nint native__this)
			{
				return Java.Lang.Object.GetObject<TalviRio.UgiInventory.DetailedPerReadData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.ReadData1;
			}
#pragma warning restore 0169

			/// <summary>
			/// Plain int from Java. ReadData2 is read by a separate call.
			/// </summary>
			public virtual unsafe int ReadData1 {
				[global::Android.Runtime.Register ("getReadData1", "()I", "GetGetReadData1Handler")]
				get {
					const string __id = "getReadData1.()I";
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				}
			}

			/// <summary>
			/// Connector cache for getReadData2.
			/// </summary>
			static Delegate? cb_getReadData2;
#pragma warning disable 0169
			static Delegate GetGetReadData2Handler ()
			{
				if (cb_getReadData2 == null)
					cb_getReadData2 = JNINativeWrapper.CreateDelegate ((Func<nint, nint, int>) n_GetReadData2);
				return cb_getReadData2;
			}

			/// <summary>
			/// Java-side entry returning a managed subclass's ReadData2.
			/// </summary>
			static int n_GetReadData2 (nint jnienv, nint native__this)
			{
				return Java.Lang.Object.GetObject<TalviRio.UgiInventory.DetailedPerReadData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.ReadData2;
			}
#pragma warning restore 0169

			public virtual unsafe int ReadData2 {
				[global::Android.Runtime.Register ("getReadData2", "()I", "GetGetReadData2Handler")]
				get {
					const string __id = "getReadData2.()I";
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				}
			}

			/// <summary>
			/// Connector cache for getRssiI, which returns a double.
			/// </summary>
			static Delegate? cb_getRssiI;
#pragma warning disable 0169
			static Delegate GetGetRssiIHandler ()
			{
				if (cb_getRssiI == null)
					cb_getRssiI = JNINativeWrapper.CreateDelegate ((Func<nint, nint, double>) n_GetRssiI);
				return cb_getRssiI;
			}

			/// <summary>
			/// Java-side entry returning a managed subclass's RssiI.
			/// </summary>
			static double n_GetRssiI (nint jnienv, nint native__this)
			{
				return Java.Lang.Object.GetObject<TalviRio.UgiInventory.DetailedPerReadData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.RssiI;
			}
#pragma warning restore 0169

			/// <summary>
			/// Read with InvokeVirtualDoubleMethod. RssiI and RssiQ are separate calls, so reading
			/// both costs two JNI round trips.
			/// </summary>
			public virtual unsafe double RssiI {
				[global::Android.Runtime.Register ("getRssiI", "()D", "GetGetRssiIHandler")]
				get {
					const string __id = "getRssiI.()D";
					var __rm = _members.InstanceMethods.InvokeVirtualDoubleMethod (__id, this, null);
					return __rm;
				}
			}

			/// <summary>
			/// Connector cache for getRssiQ.
			/// </summary>
			static Delegate? cb_getRssiQ;
#pragma warning disable 0169
			static Delegate GetGetRssiQHandler ()
			{
				if (cb_getRssiQ == null)
					cb_getRssiQ = JNINativeWrapper.CreateDelegate ((Func<nint, nint, double>) n_GetRssiQ);
				return cb_getRssiQ;
			}

			/// <summary>
			/// Java-side entry returning a managed subclass's RssiQ.
			/// </summary>
			static double n_GetRssiQ (nint jnienv, nint native__this)
			{
				return Java.Lang.Object.GetObject<TalviRio.UgiInventory.DetailedPerReadData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.RssiQ;
			}
#pragma warning restore 0169

			public virtual unsafe double RssiQ {
				[global::Android.Runtime.Register ("getRssiQ", "()D", "GetGetRssiQHandler")]
				get {
					const string __id = "getRssiQ.()D";
					var __rm = _members.InstanceMethods.InvokeVirtualDoubleMethod (__id, this, null);
					return __rm;
				}
			}

			/// <summary>
			/// Connector cache for getTimestamp.
			/// </summary>
			static Delegate? cb_getTimestamp;
#pragma warning disable 0169
			static Delegate GetGetTimestampHandler ()
			{
				if (cb_getTimestamp == null)
					cb_getTimestamp = JNINativeWrapper.CreateDelegate ((Func<nint, nint, nint>) n_GetTimestamp);
				return cb_getTimestamp;
			}

			/// <summary>
			/// Returns a managed override's Date to Java as a new local reference.
			/// </summary>
			static nint n_GetTimestamp (nint jnienv, nint native__this)
			{
				return JNIEnv.ToLocalJniHandle (Java.Lang.Object.GetObject<TalviRio.UgiInventory.DetailedPerReadData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Timestamp);
			}
#pragma warning restore 0169

			/// <summary>
			/// java.util.Date wrapper, or null when Java returns null.
			/// </summary>
			public virtual unsafe global::Java.Util.Date? Timestamp {
				[global::Android.Runtime.Register ("getTimestamp", "()Ljava/util/Date;", "GetGetTimestampHandler")]
				get {
					const string __id = "getTimestamp.()Ljava/util/Date;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Member table for the nested Java class, separate from the outer class's _members.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/UgiInventory$DetailedPerReadData", typeof (DetailedPerReadData));
		}

		/// <summary>
		/// Invoker for a Java GetBatteryInfoCompletion. It follows the same validate, global class
		/// reference and dispose pattern as the ChangePowerCompletion invoker.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/UgiInventory$GetBatteryInfoCompletion", DoNotGenerateAcw=true)]
		internal class IGetBatteryInfoCompletionInvoker : global::Java.Lang.Object, global::TalviRio.UgiInventory.IGetBatteryInfoCompletion {
			nint class_ref;

			static nint java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override nint ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			public static  global::TalviRio.UgiInventory.IGetBatteryInfoCompletion? GetObject (nint handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiInventory.IGetBatteryInfoCompletion> (handle, transfer);
			}

			/// <summary>
			/// Rejects handles that aren't instances of the completion interface before the base
			/// constructor stores them.
			/// </summary>
			static nint Validate (nint handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
					            JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.UgiInventory.GetBatteryInfoCompletion"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Keeps a global reference to the concrete class for the lifetime of the invoker. It
			/// is released in Dispose.
			/// </summary>
			public IGetBatteryInfoCompletionInvoker (nint handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Connector cache used when Java delivers battery data to a C# implementation.
			/// </summary>
			static Delegate? cb_exec_Lcom_dratanex_api_Ugi_BatteryInfo_;
#pragma warning disable 0169
			static Delegate GetExec_Lcom_dratanex_api_Ugi_BatteryInfo_Handler ()
			{
				if (cb_exec_Lcom_dratanex_api_Ugi_BatteryInfo_ == null)
					cb_exec_Lcom_dratanex_api_Ugi_BatteryInfo_ = JNINativeWrapper.CreateDelegate ((Action<nint, nint, nint>) n_Exec_Lcom_dratanex_api_Ugi_BatteryInfo_);
				return cb_exec_Lcom_dratanex_api_Ugi_BatteryInfo_;
			}

			/// <summary>
			/// Wraps the Ugi.BatteryInfo handle as borrowed and forwards it to the managed
			/// implementer.
			/// </summary>
			static void n_Exec_Lcom_dratanex_api_Ugi_BatteryInfo_ (nint jnienv, nint native__this, nint native_p0)
			{
				global::TalviRio.UgiInventory.IGetBatteryInfoCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiInventory.IGetBatteryInfoCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::TalviRio.Ugi.BatteryInfo p0 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.BatteryInfo> (native_p0, JniHandleOwnership.DoNotTransfer)!;
				__this.Exec (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID for exec(Ugi$BatteryInfo), looked up once per invoker.
			/// </summary>
			IntPtr id_exec_Lcom_dratanex_api_Ugi_BatteryInfo_;
			/// <summary>
			/// Passes the BatteryInfo wrapper to Java through its handle in a one-slot JValue
			/// buffer.
			/// </summary>
			public unsafe void Exec (global::TalviRio.Ugi.BatteryInfo p0)
			{
				if (id_exec_Lcom_dratanex_api_Ugi_BatteryInfo_ == IntPtr.Zero)
					id_exec_Lcom_dratanex_api_Ugi_BatteryInfo_ = JNIEnv.GetMethodID (class_ref, "exec", "(Lcom/dratanex/api/Ugi$BatteryInfo;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod  (Handle, id_exec_Lcom_dratanex_api_Ugi_BatteryInfo_, __args);
			}

			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/UgiInventory$GetBatteryInfoCompletion", typeof (IGetBatteryInfoCompletionInvoker));
		}

		/// <summary>
		/// Holds int constants in two groups: bit offsets, and two-bit codes for actions and mask
		/// changes. It also has a public constructor that creates the Java object. The constants
		/// are consts, so their values are fixed into callers when they are built.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/UgiInventory$LockUnlockMaskAndAction", DoNotGenerateAcw=true)]
		public class LockUnlockMaskAndAction : global::Java.Lang.Object {
			/// <summary>
			/// Offsets pair up by name. The action offsets are 0, 2, 4, 6 and 8 for User, Tid, Epc,
			/// AccessPassword and KillPassword, and each mask offset is its action offset plus 10.
			/// </summary>
			[global::Android.Runtime.Register ("ACCESS_PASSWORD_ACTION_BIT_OFFSET")]
			public const int AccessPasswordActionBitOffset = 6;
			[global::Android.Runtime.Register ("ACCESS_PASSWORD_MASK_BIT_OFFSET")]
			public const int AccessPasswordMaskBitOffset = 16;
			/// <summary>
			/// The four action codes and the four mask codes each run from 0 to 3, so each fits in
			/// two bits, and the offsets are two apart, so values shifted to their offsets don't
			/// overlap. For example, MaskChangeWritableAndPermalock (3) shifted left by
			/// EpcMaskBitOffset (14) is 49152, and ActionPermanentlyNotWritable (3) shifted by
			/// EpcActionBitOffset (4) is 48, giving 49200 when combined with |.
			/// </summary>
			[global::Android.Runtime.Register ("ACTION_PERMANENTLY_NOT_WRITABLE")]
			public const int ActionPermanentlyNotWritable = 3;
			[global::Android.Runtime.Register ("ACTION_PERMANENTLY_WRITABLE")]
			public const int ActionPermanentlyWritable = 1;
			[global::Android.Runtime.Register ("ACTION_WRITABLE")]
			public const int ActionWritable = 0;
			[global::Android.Runtime.Register ("ACTION_WRITE_RESTRICTED")]
			public const int ActionWriteRestricted = 2;
			[global::Android.Runtime.Register ("EPC_ACTION_BIT_OFFSET")]
			public const int EpcActionBitOffset = 4;
			[global::Android.Runtime.Register ("EPC_MASK_BIT_OFFSET")]
			public const int EpcMaskBitOffset = 14;
			[global::Android.Runtime.Register ("KILL_PASSWORD_ACTION_BIT_OFFSET")]
			public const int KillPasswordActionBitOffset = 8;
			/// <summary>
			/// The highest offset is 18, so a two-bit value there reaches at most 3 &lt;&lt; 18 =
			/// 786432, well inside an int.
			/// </summary>
			[global::Android.Runtime.Register ("KILL_PASSWORD_MASK_BIT_OFFSET")]
			public const int KillPasswordMaskBitOffset = 18;
			[global::Android.Runtime.Register ("MASK_CHANGE_NONE")]
			public const int MaskChangeNone = 0;
			[global::Android.Runtime.Register ("MASK_CHANGE_PERMALOCK")]
			public const int MaskChangePermalock = 1;
			[global::Android.Runtime.Register ("MASK_CHANGE_WRITABLE")]
			public const int MaskChangeWritable = 2;
			[global::Android.Runtime.Register ("MASK_CHANGE_WRITABLE_AND_PERMALOCK")]
			public const int MaskChangeWritableAndPermalock = 3;
			[global::Android.Runtime.Register ("TID_ACTION_BIT_OFFSET")]
			public const int TidActionBitOffset = 2;
			[global::Android.Runtime.Register ("TID_MASK_BIT_OFFSET")]
			public const int TidMaskBitOffset = 12;
			[global::Android.Runtime.Register ("USER_ACTION_BIT_OFFSET")]
			public const int UserActionBitOffset = 0;
			[global::Android.Runtime.Register ("USER_MASK_BIT_OFFSET")]
			public const int UserMaskBitOffset = 10;

			/// <summary>
			/// Hides the inherited class_ref, so this nested type reports its own Java class.
			/// </summary>
			internal static new nint class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override nint ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Used by the runtime to wrap an existing Java instance without calling the Java
			/// constructor.
			/// </summary>
			protected LockUnlockMaskAndAction (nint javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{}

			/// <summary>
			/// Creates a new Java instance. The base is first given a zero handle. If a handle is
			/// already set, Java created this object and is activating the managed side, so nothing
			/// more is done.
			/// </summary>
			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe LockUnlockMaskAndAction () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Returning here avoids creating a second Java object for a peer that Java has
				// already created.
				if (Handle != IntPtr.Zero)
					return;

				// ()V is the JNI signature of a constructor with no arguments.
				const string __id = "()V";

				// StartCreateInstance allocates the Java object for GetType(), so a managed
				// subclass gets its own Java counterpart and not a bare instance of this class.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				// SetHandle takes over the local reference before the constructor runs, so the
				// managed peer and the Java object are linked from this point on.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java no-argument constructor on the object allocated above. This must
				// come after SetHandle, because it uses this instance's handle.
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			}

			/// <summary>
			/// Member table for this nested Java class.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/UgiInventory$LockUnlockMaskAndAction", typeof (LockUnlockMaskAndAction));
		}

		/// <summary>
		/// Invoker for a Java StopInventoryCompletion. It has the same validation and
		/// class-reference handling as the other invokers.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/UgiInventory$StopInventoryCompletion", DoNotGenerateAcw=true)]
		internal class IStopInventoryCompletionInvoker : global::Java.Lang.Object, global::TalviRio.UgiInventory.IStopInventoryCompletion {
			nint class_ref;

			static nint java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override nint ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			public static  global::TalviRio.UgiInventory.IStopInventoryCompletion? GetObject (nint handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiInventory.IStopInventoryCompletion> (handle, transfer);
			}

			/// <summary>
			/// Throws InvalidCastException for a handle whose class doesn't implement the
			/// interface.
			/// </summary>
			static nint Validate (nint handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
					            JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.UgiInventory.StopInventoryCompletion"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Holds a global reference to the concrete class until Dispose releases it.
			/// </summary>
			public IStopInventoryCompletionInvoker (nint handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Connector cache used when Java calls exec on a C# StopInventoryCompletion.
			/// </summary>
			static Delegate? cb_exec;
#pragma warning disable 0169
			static Delegate GetExecHandler ()
			{
				if (cb_exec == null)
					cb_exec = JNINativeWrapper.CreateDelegate ((Action<nint, nint>) n_Exec);
				return cb_exec;
			}

			/// <summary>
			/// Resolves the managed implementer and calls its Exec, which takes no arguments.
			/// </summary>
			static void n_Exec (nint jnienv, nint native__this)
			{
				global::TalviRio.UgiInventory.IStopInventoryCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiInventory.IStopInventoryCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.Exec ();
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID for exec()V, cached after the first call on this instance.
			/// </summary>
			IntPtr id_exec;
			public unsafe void Exec ()
			{
				if (id_exec == IntPtr.Zero)
					id_exec = JNIEnv.GetMethodID (class_ref, "exec", "()V");
				// Exec takes no arguments, so CallVoidMethod gets only the object handle and the
				// method ID.
				JNIEnv.CallVoidMethod  (Handle, id_exec);
			}

			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/UgiInventory$StopInventoryCompletion", typeof (IStopInventoryCompletionInvoker));
		}

		/// <summary>
		/// Invoker for a Java TagAccessCompletion. It is used by KillTag, LockUnlockTag,
		/// ProgramTag, SetTagAccessPassword, SetTagKillPassword and WriteTag when the callback
		/// object comes from Java.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/UgiInventory$TagAccessCompletion", DoNotGenerateAcw=true)]
		internal class ITagAccessCompletionInvoker : global::Java.Lang.Object, global::TalviRio.UgiInventory.ITagAccessCompletion {
			nint class_ref;

			static nint java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override nint ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			public static  global::TalviRio.UgiInventory.ITagAccessCompletion? GetObject (nint handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiInventory.ITagAccessCompletion> (handle, transfer);
			}

			/// <summary>
			/// Rejects handles that aren't TagAccessCompletion instances before the wrapper is
			/// built.
			/// </summary>
			static nint Validate (nint handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
					            JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.UgiInventory.TagAccessCompletion"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Promotes the object's class to a global reference for method lookups, as in the
			/// other invokers.
			/// </summary>
			public ITagAccessCompletionInvoker (nint handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Connector cache used when Java calls exec on a C# TagAccessCompletion.
			/// </summary>
			static Delegate? cb_exec_Lcom_dratanex_api_UgiTag_Lcom_dratanex_api_UgiInventory_TagAccessReturnValues_;
#pragma warning disable 0169
			static Delegate GetExec_Lcom_dratanex_api_UgiTag_Lcom_dratanex_api_UgiInventory_TagAccessReturnValues_Handler ()
			{
				if (cb_exec_Lcom_dratanex_api_UgiTag_Lcom_dratanex_api_UgiInventory_TagAccessReturnValues_ == null)
					cb_exec_Lcom_dratanex_api_UgiTag_Lcom_dratanex_api_UgiInventory_TagAccessReturnValues_ = JNINativeWrapper.CreateDelegate ((Action<nint, nint, nint, nint>) n_Exec_Lcom_dratanex_api_UgiTag_Lcom_dratanex_api_UgiInventory_TagAccessReturnValues_);
				return cb_exec_Lcom_dratanex_api_UgiTag_Lcom_dratanex_api_UgiInventory_TagAccessReturnValues_;
			}

			/// <summary>
			/// Forwards the tag and the result value from Java to the C# implementer, both wrapped
			/// as borrowed references.
			/// </summary>
			static void n_Exec_Lcom_dratanex_api_UgiTag_Lcom_dratanex_api_UgiInventory_TagAccessReturnValues_ (nint jnienv, nint native__this, nint native_p0, nint native_p1)
			{
				global::TalviRio.UgiInventory.ITagAccessCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiInventory.ITagAccessCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::TalviRio.UgiTag p0 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (native_p0, JniHandleOwnership.DoNotTransfer)!;
				global::TalviRio.UgiInventory.TagAccessReturnValues p1 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiInventory.TagAccessReturnValues> (native_p1, JniHandleOwnership.DoNotTransfer)!;
				__this.Exec (p0, p1);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID for exec(UgiTag, TagAccessReturnValues), looked up once per instance.
			/// </summary>
			IntPtr id_exec_Lcom_dratanex_api_UgiTag_Lcom_dratanex_api_UgiInventory_TagAccessReturnValues_;
			/// <summary>
			/// Passes the tag and the result value to the Java implementation through their
			/// handles.
			/// </summary>
			public unsafe void Exec (global::TalviRio.UgiTag p0, global::TalviRio.UgiInventory.TagAccessReturnValues p1)
			{
				if (id_exec_Lcom_dratanex_api_UgiTag_Lcom_dratanex_api_UgiInventory_TagAccessReturnValues_ == IntPtr.Zero)
					id_exec_Lcom_dratanex_api_UgiTag_Lcom_dratanex_api_UgiInventory_TagAccessReturnValues_ = JNIEnv.GetMethodID (class_ref, "exec", "(Lcom/dratanex/api/UgiTag;Lcom/dratanex/api/UgiInventory$TagAccessReturnValues;)V");
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod  (Handle, id_exec_Lcom_dratanex_api_UgiTag_Lcom_dratanex_api_UgiInventory_TagAccessReturnValues_, __args);
			}

			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/UgiInventory$TagAccessCompletion", typeof (ITagAccessCompletionInvoker));
		}

		/// <summary>
		/// Binds a Java enum. Each constant is a static property that reads the Java static field
		/// on every access and wraps it, not a C# enum member, so the constants can't appear as
		/// case labels. Compare them with Equals instead.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/UgiInventory$TagAccessReturnValues", DoNotGenerateAcw=true)]
		public sealed class TagAccessReturnValues : global::Java.Lang.Enum {

			/// <summary>
			/// There are eight constants: GeneralError, InventoryStopped, MemoryOverrun, Ok,
			/// PasswordRequired, RequiresAuthentication, TagNotFound and WrongPassword.
			/// </summary>
			[global::Android.Runtime.Register ("GENERAL_ERROR")]
			public static global::TalviRio.UgiInventory.TagAccessReturnValues GeneralError {
				get {
					// The field key joins the Java field name and its type signature.
					// GetObjectValue returns a local reference, which TransferLocalRef hands to
					// the wrapper.
					return global::Java.Lang.Object.GetObject<global::TalviRio.UgiInventory.TagAccessReturnValues> (_members.StaticFields.GetObjectValue ("GENERAL_ERROR.Lcom/dratanex/api/UgiInventory$TagAccessReturnValues;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("INVENTORY_STOPPED")]
			public static global::TalviRio.UgiInventory.TagAccessReturnValues InventoryStopped {
				get {
					return global::Java.Lang.Object.GetObject<global::TalviRio.UgiInventory.TagAccessReturnValues> (_members.StaticFields.GetObjectValue ("INVENTORY_STOPPED.Lcom/dratanex/api/UgiInventory$TagAccessReturnValues;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("MEMORY_OVERRUN")]
			public static global::TalviRio.UgiInventory.TagAccessReturnValues MemoryOverrun {
				get {
					return global::Java.Lang.Object.GetObject<global::TalviRio.UgiInventory.TagAccessReturnValues> (_members.StaticFields.GetObjectValue ("MEMORY_OVERRUN.Lcom/dratanex/api/UgiInventory$TagAccessReturnValues;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Each access costs a JNI field read, so code that checks Ok in a loop can read it
			/// once into a local first.
			/// </summary>
			[global::Android.Runtime.Register ("OK")]
			public static global::TalviRio.UgiInventory.TagAccessReturnValues Ok {
				get {
					return global::Java.Lang.Object.GetObject<global::TalviRio.UgiInventory.TagAccessReturnValues> (_members.StaticFields.GetObjectValue ("OK.Lcom/dratanex/api/UgiInventory$TagAccessReturnValues;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("PASSWORD_REQUIRED")]
			public static global::TalviRio.UgiInventory.TagAccessReturnValues PasswordRequired {
				get {
					return global::Java.Lang.Object.GetObject<global::TalviRio.UgiInventory.TagAccessReturnValues> (_members.StaticFields.GetObjectValue ("PASSWORD_REQUIRED.Lcom/dratanex/api/UgiInventory$TagAccessReturnValues;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("REQUIRES_AUTHENTICATION")]
			public static global::TalviRio.UgiInventory.TagAccessReturnValues RequiresAuthentication {
				get {
					return global::Java.Lang.Object.GetObject<global::TalviRio.UgiInventory.TagAccessReturnValues> (_members.StaticFields.GetObjectValue ("REQUIRES_AUTHENTICATION.Lcom/dratanex/api/UgiInventory$TagAccessReturnValues;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("TAG_NOT_FOUND")]
			public static global::TalviRio.UgiInventory.TagAccessReturnValues TagNotFound {
				get {
					return global::Java.Lang.Object.GetObject<global::TalviRio.UgiInventory.TagAccessReturnValues> (_members.StaticFields.GetObjectValue ("TAG_NOT_FOUND.Lcom/dratanex/api/UgiInventory$TagAccessReturnValues;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("WRONG_PASSWORD")]
			public static global::TalviRio.UgiInventory.TagAccessReturnValues WrongPassword {
				get {
					return global::Java.Lang.Object.GetObject<global::TalviRio.UgiInventory.TagAccessReturnValues> (_members.StaticFields.GetObjectValue ("WRONG_PASSWORD.Lcom/dratanex/api/UgiInventory$TagAccessReturnValues;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Hides the inherited class_ref and returns the enum's own Java class.
			/// </summary>
			internal static new nint class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override nint ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// internal, so no code outside this assembly can wrap handles as new constants. Values
			/// only come from the properties, ValueOf and Values.
			/// </summary>
			internal TagAccessReturnValues (nint javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{}

			/// <summary>
			/// Looks up a constant by its Java name; for example, "OK" gives the same constant as
			/// Ok. Java's enum valueOf throws for an unknown name, and that surfaces in C# as an
			/// exception.
			/// </summary>
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/dratanex/api/UgiInventory$TagAccessReturnValues;", "")]
			public static unsafe global::TalviRio.UgiInventory.TagAccessReturnValues ValueOf (string p0)
			{
				// The Java string is a local reference. It is deleted in finally even when valueOf
				// throws.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					var __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/dratanex/api/UgiInventory$TagAccessReturnValues;", __args);
					return global::Java.Lang.Object.GetObject<global::TalviRio.UgiInventory.TagAccessReturnValues> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			/// <summary>
			/// Returns the constants in Java declaration order as a managed array built from the
			/// Java array that values() returns.
			/// </summary>
			[global::Android.Runtime.Register ("values", "()[Lcom/dratanex/api/UgiInventory$TagAccessReturnValues;", "")]
			public static unsafe global::TalviRio.UgiInventory.TagAccessReturnValues[] Values ()
			{
				const string __id = "values.()[Lcom/dratanex/api/UgiInventory$TagAccessReturnValues;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return (global::TalviRio.UgiInventory.TagAccessReturnValues[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::TalviRio.UgiInventory.TagAccessReturnValues));
			}

			/// <summary>
			/// Member table for the enum class. It is used both for the static field reads and for
			/// the static methods.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/UgiInventory$TagAccessReturnValues", typeof (TagAccessReturnValues));
		}

		/// <summary>
		/// Invoker for a Java TagCustomCommandCompletion, used when CustomCommandToTag's callback
		/// object comes from Java.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/UgiInventory$TagCustomCommandCompletion", DoNotGenerateAcw=true)]
		internal class ITagCustomCommandCompletionInvoker : global::Java.Lang.Object, global::TalviRio.UgiInventory.ITagCustomCommandCompletion {
			nint class_ref;

			static nint java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override nint ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			public static  global::TalviRio.UgiInventory.ITagCustomCommandCompletion? GetObject (nint handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiInventory.ITagCustomCommandCompletion> (handle, transfer);
			}

			/// <summary>
			/// Rejects handles that don't implement the interface before the base constructor
			/// stores them.
			/// </summary>
			static nint Validate (nint handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
					            JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.UgiInventory.TagCustomCommandCompletion"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Holds a global reference to the concrete class for method lookups until Dispose.
			/// </summary>
			public ITagCustomCommandCompletionInvoker (nint handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Connector cache used when Java calls exec on a C# TagCustomCommandCompletion.
			/// </summary>
			static Delegate? cb_exec_Lcom_dratanex_api_UgiTag_ZarrayBLcom_dratanex_api_UgiInventory_TagAccessReturnValues_;
#pragma warning disable 0169
			static Delegate GetExec_Lcom_dratanex_api_UgiTag_ZarrayBLcom_dratanex_api_UgiInventory_TagAccessReturnValues_Handler ()
			{
				if (cb_exec_Lcom_dratanex_api_UgiTag_ZarrayBLcom_dratanex_api_UgiInventory_TagAccessReturnValues_ == null)
					cb_exec_Lcom_dratanex_api_UgiTag_ZarrayBLcom_dratanex_api_UgiInventory_TagAccessReturnValues_ = JNINativeWrapper.CreateDelegate ((Action<nint, nint, nint, bool, nint, nint>) n_Exec_Lcom_dratanex_api_UgiTag_ZarrayBLcom_dratanex_api_UgiInventory_TagAccessReturnValues_);
				return cb_exec_Lcom_dratanex_api_UgiTag_ZarrayBLcom_dratanex_api_UgiInventory_TagAccessReturnValues_;
			}

			/// <summary>
			/// Copies the byte array in from Java, calls the implementer with the tag, the flag,
			/// the bytes and the result, then copies the bytes back so Java sees any edits made by
			/// the implementer.
			/// </summary>
			static void n_Exec_Lcom_dratanex_api_UgiTag_ZarrayBLcom_dratanex_api_UgiInventory_TagAccessReturnValues_ (nint jnienv, nint native__this, nint native_p0, bool p1, nint native_p2, nint native_p3)
			{
				global::TalviRio.UgiInventory.ITagCustomCommandCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiInventory.ITagCustomCommandCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::TalviRio.UgiTag p0 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (native_p0, JniHandleOwnership.DoNotTransfer)!;
				byte[] p2 = (byte[]) JNIEnv.GetArray (native_p2, JniHandleOwnership.DoNotTransfer, typeof (byte));
				global::TalviRio.UgiInventory.TagAccessReturnValues p3 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiInventory.TagAccessReturnValues> (native_p3, JniHandleOwnership.DoNotTransfer)!;
				__this.Exec (p0, p1, p2, p3);
				// A null Java array gives a null p2, so there is nothing to copy back.
				if (p2 != null)
					JNIEnv.CopyArray (p2, native_p2);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID for the four-argument exec, cached per instance.
			/// </summary>
			IntPtr id_exec_Lcom_dratanex_api_UgiTag_ZarrayBLcom_dratanex_api_UgiInventory_TagAccessReturnValues_;
			/// <summary>
			/// Creates a Java copy of p2, calls the Java implementation, then copies Java's changes
			/// back into p2 and deletes the local reference.
			/// </summary>
			public unsafe void Exec (global::TalviRio.UgiTag p0, bool p1, byte[] p2, global::TalviRio.UgiInventory.TagAccessReturnValues p3)
			{
				if (id_exec_Lcom_dratanex_api_UgiTag_ZarrayBLcom_dratanex_api_UgiInventory_TagAccessReturnValues_ == IntPtr.Zero)
					id_exec_Lcom_dratanex_api_UgiTag_ZarrayBLcom_dratanex_api_UgiInventory_TagAccessReturnValues_ = JNIEnv.GetMethodID (class_ref, "exec", "(Lcom/dratanex/api/UgiTag;Z[BLcom/dratanex/api/UgiInventory$TagAccessReturnValues;)V");
				// A null p2 gives a zero handle, and the later copy-back is skipped.
				IntPtr native_p2 = JNIEnv.NewArray (p2);
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (native_p2);
				__args [3] = new JValue (p3);
				JNIEnv.CallVoidMethod  (Handle, id_exec_Lcom_dratanex_api_UgiTag_ZarrayBLcom_dratanex_api_UgiInventory_TagAccessReturnValues_, __args);
				if (p2 != null) {
					JNIEnv.CopyArray (native_p2, p2);
					JNIEnv.DeleteLocalRef (native_p2);
				}
			}

			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/UgiInventory$TagCustomCommandCompletion", typeof (ITagCustomCommandCompletionInvoker));
		}

		/// <summary>
		/// Invoker for a Java TagReadCompletion, used when ReadTag's callback object comes from
		/// Java.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/UgiInventory$TagReadCompletion", DoNotGenerateAcw=true)]
		internal class ITagReadCompletionInvoker : global::Java.Lang.Object, global::TalviRio.UgiInventory.ITagReadCompletion {
			nint class_ref;

			static nint java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override nint ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			public static  global::TalviRio.UgiInventory.ITagReadCompletion? GetObject (nint handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiInventory.ITagReadCompletion> (handle, transfer);
			}

			/// <summary>
			/// Rejects handles that don't implement TagReadCompletion.
			/// </summary>
			static nint Validate (nint handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
					            JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.UgiInventory.TagReadCompletion"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Promotes the object's class to a global reference, as in the other invokers.
			/// </summary>
			public ITagReadCompletionInvoker (nint handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Connector cache used when Java calls exec on a C# TagReadCompletion.
			/// </summary>
			static Delegate? cb_exec_Lcom_dratanex_api_UgiTag_arrayBLcom_dratanex_api_UgiInventory_TagAccessReturnValues_;
#pragma warning disable 0169
			static Delegate GetExec_Lcom_dratanex_api_UgiTag_arrayBLcom_dratanex_api_UgiInventory_TagAccessReturnValues_Handler ()
			{
				if (cb_exec_Lcom_dratanex_api_UgiTag_arrayBLcom_dratanex_api_UgiInventory_TagAccessReturnValues_ == null)
					cb_exec_Lcom_dratanex_api_UgiTag_arrayBLcom_dratanex_api_UgiInventory_TagAccessReturnValues_ = JNINativeWrapper.CreateDelegate ((Action<nint, nint, nint, nint, nint>) n_Exec_Lcom_dratanex_api_UgiTag_arrayBLcom_dratanex_api_UgiInventory_TagAccessReturnValues_);
				return cb_exec_Lcom_dratanex_api_UgiTag_arrayBLcom_dratanex_api_UgiInventory_TagAccessReturnValues_;
			}

			/// <summary>
			/// Wraps the tag and the result, copies the byte array in, calls the implementer, and
			/// copies the array back into Java afterwards.
			/// </summary>
			static void n_Exec_Lcom_dratanex_api_UgiTag_arrayBLcom_dratanex_api_UgiInventory_TagAccessReturnValues_ (nint jnienv, nint native__this, nint native_p0, nint native_p1, nint native_p2)
			{
				global::TalviRio.UgiInventory.ITagReadCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiInventory.ITagReadCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::TalviRio.UgiTag p0 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (native_p0, JniHandleOwnership.DoNotTransfer)!;
				byte[] p1 = (byte[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (byte));
				global::TalviRio.UgiInventory.TagAccessReturnValues p2 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiInventory.TagAccessReturnValues> (native_p2, JniHandleOwnership.DoNotTransfer)!;
				__this.Exec (p0, p1, p2);
				if (p1 != null)
					JNIEnv.CopyArray (p1, native_p1);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID for the three-argument exec, cached per instance.
			/// </summary>
			IntPtr id_exec_Lcom_dratanex_api_UgiTag_arrayBLcom_dratanex_api_UgiInventory_TagAccessReturnValues_;
			/// <summary>
			/// Copies p1 into a new Java array, calls the Java implementation, then copies the
			/// array back into p1 and deletes the local reference.
			/// </summary>
			public unsafe void Exec (global::TalviRio.UgiTag p0, byte[] p1, global::TalviRio.UgiInventory.TagAccessReturnValues p2)
			{
				if (id_exec_Lcom_dratanex_api_UgiTag_arrayBLcom_dratanex_api_UgiInventory_TagAccessReturnValues_ == IntPtr.Zero)
					id_exec_Lcom_dratanex_api_UgiTag_arrayBLcom_dratanex_api_UgiInventory_TagAccessReturnValues_ = JNIEnv.GetMethodID (class_ref, "exec", "(Lcom/dratanex/api/UgiTag;[BLcom/dratanex/api/UgiInventory$TagAccessReturnValues;)V");
				IntPtr native_p1 = JNIEnv.NewArray (p1);
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (p2);
				JNIEnv.CallVoidMethod  (Handle, id_exec_Lcom_dratanex_api_UgiTag_arrayBLcom_dratanex_api_UgiInventory_TagAccessReturnValues_, __args);
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}

			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/UgiInventory$TagReadCompletion", typeof (ITagReadCompletionInvoker));
		}

		/// <summary>
		/// Completion interfaces are the types C# code implements to receive results. An
		/// implementation should derive from Java.Lang.Object, because the calls above cast it to
		/// that type to get a handle. The third Register argument names the invoker used when the
		/// object comes from Java instead.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/UgiInventory$ChangePowerCompletion", "", "TalviRio.UgiInventory/IChangePowerCompletionInvoker")]
		public interface IChangePowerCompletion : IJavaObject, IDisposable {
			/// <summary>
			/// The handler string names the connector method and the invoker type that declares it,
			/// so the runtime can find n_Exec_Z when it registers a C# implementation.
			/// </summary>
			[global::Android.Runtime.Register ("exec", "(Z)V", "GetExec_ZHandler:TalviRio.UgiInventory/IChangePowerCompletionInvoker, ZalbeBex")]
			void Exec (bool p0);
		}

		/// <summary>
		/// Receives the battery data from GetBatteryInfo. The handler string points at the
		/// connector in IGetBatteryInfoCompletionInvoker.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/UgiInventory$GetBatteryInfoCompletion", "", "TalviRio.UgiInventory/IGetBatteryInfoCompletionInvoker")]
		public interface IGetBatteryInfoCompletion : IJavaObject, IDisposable {
			[global::Android.Runtime.Register ("exec", "(Lcom/dratanex/api/Ugi$BatteryInfo;)V", "GetExec_Lcom_dratanex_api_Ugi_BatteryInfo_Handler:TalviRio.UgiInventory/IGetBatteryInfoCompletionInvoker, ZalbeBex")]
			void Exec (global::TalviRio.Ugi.BatteryInfo p0);
		}

		/// <summary>
		/// Receives the stop notification from StopInventory. Exec has no parameters.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/UgiInventory$StopInventoryCompletion", "", "TalviRio.UgiInventory/IStopInventoryCompletionInvoker")]
		public interface IStopInventoryCompletion : IJavaObject, IDisposable {
			[global::Android.Runtime.Register ("exec", "()V", "GetExecHandler:TalviRio.UgiInventory/IStopInventoryCompletionInvoker, ZalbeBex")]
			void Exec ();
		}

		/// <summary>
		/// Shared completion for the tag-access calls. p1 carries one of the TagAccessReturnValues
		/// constants.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/UgiInventory$TagAccessCompletion", "", "TalviRio.UgiInventory/ITagAccessCompletionInvoker")]
		public interface ITagAccessCompletion : IJavaObject, IDisposable {
			[global::Android.Runtime.Register ("exec", "(Lcom/dratanex/api/UgiTag;Lcom/dratanex/api/UgiInventory$TagAccessReturnValues;)V", "GetExec_Lcom_dratanex_api_UgiTag_Lcom_dratanex_api_UgiInventory_TagAccessReturnValues_Handler:TalviRio.UgiInventory/ITagAccessCompletionInvoker, ZalbeBex")]
			void Exec (global::TalviRio.UgiTag p0, global::TalviRio.UgiInventory.TagAccessReturnValues p1);
		}

		/// <summary>
		/// Completion for CustomCommandToTag. Its handler string points at
		/// ITagCustomCommandCompletionInvoker's connector.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/UgiInventory$TagCustomCommandCompletion", "", "TalviRio.UgiInventory/ITagCustomCommandCompletionInvoker")]
		public interface ITagCustomCommandCompletion : IJavaObject, IDisposable {
			/// <summary>
			/// p1 is a bool, p2 a byte array and p3 the result value. p2 is the only argument that
			/// the invokers copy in both directions.
			/// </summary>
			[global::Android.Runtime.Register ("exec", "(Lcom/dratanex/api/UgiTag;Z[BLcom/dratanex/api/UgiInventory$TagAccessReturnValues;)V", "GetExec_Lcom_dratanex_api_UgiTag_ZarrayBLcom_dratanex_api_UgiInventory_TagAccessReturnValues_Handler:TalviRio.UgiInventory/ITagCustomCommandCompletionInvoker, ZalbeBex")]
			void Exec (global::TalviRio.UgiTag p0, bool p1, byte[] p2, global::TalviRio.UgiInventory.TagAccessReturnValues p3);
		}

		/// <summary>
		/// Completion for both ReadTag overloads. It receives the tag, the bytes read and the
		/// result value.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/UgiInventory$TagReadCompletion", "", "TalviRio.UgiInventory/ITagReadCompletionInvoker")]
		public interface ITagReadCompletion : IJavaObject, IDisposable {
			/// <summary>
			/// p1 is copied in and back out by the invokers, so edits to it are visible on the
			/// other side after Exec returns.
			/// </summary>
			[global::Android.Runtime.Register ("exec", "(Lcom/dratanex/api/UgiTag;[BLcom/dratanex/api/UgiInventory$TagAccessReturnValues;)V", "GetExec_Lcom_dratanex_api_UgiTag_arrayBLcom_dratanex_api_UgiInventory_TagAccessReturnValues_Handler:TalviRio.UgiInventory/ITagReadCompletionInvoker, ZalbeBex")]
			void Exec (global::TalviRio.UgiTag p0, byte[] p1, global::TalviRio.UgiInventory.TagAccessReturnValues p2);
		}
	}
}
