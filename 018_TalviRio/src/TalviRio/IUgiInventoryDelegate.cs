/*
 * Binds a Java inventory callback interface and seven single-method listener interfaces to C#.
 * Each invoker wraps a Java object implementing one of them: its public methods look up the Java
 * method once on the object's class and call it through JNIEnv, copying array arguments across and
 * back. In the other direction, a Register connector names a static getter whose cached delegate
 * lets Java reach an n_ method, which finds the managed implementation and forwards the call. A
 * constructor validates the handle and takes a global class reference before any call, and Dispose
 * releases it.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace TalviRio {

	// The Java interface com/dratanex/api/UgiInventoryDelegate that Ugi.StartInventory takes, its invoker,
	// and the invokers of the UgiInventoryDelegate listener interfaces.
	[Register ("com/dratanex/api/UgiInventoryDelegate", "", "TalviRio.IUgiInventoryDelegateInvoker")]
	public interface IUgiInventoryDelegate : IJavaObject, IDisposable {

		/// <summary>
		/// Maps InventoryDidStart to the Java method inventoryDidStart with JNI signature "()V",
		/// which takes no arguments and returns nothing; the third string names the invoker's
		/// static getter that supplies the native callback when a managed class implements this
		/// interface.
		/// </summary>
		[Register ("inventoryDidStart", "()V", "GetInventoryDidStartHandler:TalviRio.IUgiInventoryDelegateInvoker, TalviRio")]
		void InventoryDidStart ();

		/// <summary>
		/// "(I)V" means one Java int, received as the C# int p0, and a void result.
		/// </summary>
		[Register ("inventoryDidStop", "(I)V", "GetInventoryDidStop_IHandler:TalviRio.IUgiInventoryDelegateInvoker, TalviRio")]
		void InventoryDidStop (int p0);

		/// <summary>
		/// The L...; part is a UgiEpc object reference and the trailing Z is a boolean result, so
		/// the value Java receives is this method's bool.
		/// </summary>
		[Register ("inventoryFilter", "(Lcom/dratanex/api/UgiEpc;)Z", "GetInventoryFilter_Lcom_dratanex_api_UgiEpc_Handler:TalviRio.IUgiInventoryDelegateInvoker, TalviRio")]
		bool InventoryFilter (global::TalviRio.UgiEpc p0);

		/// <summary>
		/// A UgiTag reference followed by Z, here a boolean argument that arrives as bool p1.
		/// </summary>
		[Register ("inventoryTagChanged", "(Lcom/dratanex/api/UgiTag;Z)V", "GetInventoryTagChanged_Lcom_dratanex_api_UgiTag_ZHandler:TalviRio.IUgiInventoryDelegateInvoker, TalviRio")]
		void InventoryTagChanged (global::TalviRio.UgiTag p0, bool p1);

		/// <summary>
		/// The [ prefix marks an array, and $ marks DetailedPerReadData as a class nested in
		/// UgiInventory, which is why the managed parameter is UgiInventory.DetailedPerReadData[].
		/// </summary>
		[Register ("inventoryTagFound", "(Lcom/dratanex/api/UgiTag;[Lcom/dratanex/api/UgiInventory$DetailedPerReadData;)V", "GetInventoryTagFound_Lcom_dratanex_api_UgiTag_arrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_Handler:TalviRio.IUgiInventoryDelegateInvoker, TalviRio")]
		void InventoryTagFound (global::TalviRio.UgiTag p0, global::TalviRio.UgiInventory.DetailedPerReadData[] p1);

		[Register ("inventoryTagSubsequentFinds", "(Lcom/dratanex/api/UgiTag;I[Lcom/dratanex/api/UgiInventory$DetailedPerReadData;)V", "GetInventoryTagSubsequentFinds_Lcom_dratanex_api_UgiTag_IarrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_Handler:TalviRio.IUgiInventoryDelegateInvoker, TalviRio")]
		void InventoryTagSubsequentFinds (global::TalviRio.UgiTag p0, int p1, global::TalviRio.UgiInventory.DetailedPerReadData[] p2);

		/// <summary>
		/// Has the same "()V" shape as InventoryDidStart; Java reaches a managed implementation
		/// through GetInventoryHistoryIntervalHandler.
		/// </summary>
		[Register ("inventoryHistoryInterval", "()V", "GetInventoryHistoryIntervalHandler:TalviRio.IUgiInventoryDelegateInvoker, TalviRio")]
		void InventoryHistoryInterval ();

	}

	/// <summary>
	/// Wraps a Java object that implements the delegate interface so C# code can call it.
	/// DoNotGenerateAcw is set because the Java type already exists and needs no Android callable
	/// wrapper. The interface's Register names this class, so a Java object that arrives with no
	/// managed peer is wrapped in it.
	/// </summary>
	[global::Android.Runtime.Register ("com/dratanex/api/UgiInventoryDelegate", DoNotGenerateAcw=true)]
	internal class IUgiInventoryDelegateInvoker : global::Java.Lang.Object, global::TalviRio.IUgiInventoryDelegate {

		/// <summary>
		/// Member table keyed by the interface's JNI name; it supplies the interface class to
		/// Validate and the managed peer type to ThresholdType.
		/// </summary>
		internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/UgiInventoryDelegate", typeof (IUgiInventoryDelegateInvoker));

		/// <summary>
		/// The interface's class, used only to test that a handle implements it; calls go through
		/// class_ref instead.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Returns the one static table, so every instance shares the same member lookups.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports class_ref, the wrapped object's own runtime class, to the base Java.Lang.Object
		/// instead of the interface class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// The managed peer type recorded in _members, which is this invoker class.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the wrapped object's class. The constructor sets it, Dispose
		/// releases it, and every method ID below is looked up on it.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Returns the managed peer already bound to the handle, or a new wrapper; transfer says
		/// whether the caller's JNI reference is taken over or left with the caller.
		/// </summary>
		public static IUgiInventoryDelegate GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IUgiInventoryDelegate> (handle, transfer);
		}

		/// <summary>
		/// Runs as the base constructor's argument, before the base takes the handle. A handle
		/// whose object doesn't implement the interface throws InvalidCastException; for example, a
		/// java.lang.String handle gives a message naming java.lang.String and the interface.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.UgiInventoryDelegate"));
			return handle;
		}

		/// <summary>
		/// Deletes the global class reference before the base releases the object handle; zeroing
		/// the field keeps a second Dispose from deleting it again.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate runs first, then the base stores the handle according to transfer, and only
		/// then does the body read the object's class.
		/// </summary>
		public IUgiInventoryDelegateInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, which is valid only until the current
			// native frame returns.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			// A global reference stays valid across calls and threads, so the method lookups below
			// can use it for the wrapper's whole lifetime.
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			// The local reference is not needed once the global one exists; deleting it frees its
			// slot in the thread's local reference table.
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Static delegate shared by every instance of this invoker; holding it keeps the delegate
		/// alive while Java still holds the native pointer made from it.
		/// </summary>
		static Delegate cb_inventoryDidStart;
#pragma warning disable 0169
		/// <summary>
		/// Reached by name through the Register connector on the interface; it creates the wrapped
		/// delegate on first use and returns the same one afterwards.
		/// </summary>
		static Delegate GetInventoryDidStartHandler ()
		{
			if (cb_inventoryDidStart == null)
				cb_inventoryDidStart = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_InventoryDidStart);
			return cb_inventoryDidStart;
		}

		/// <summary>
		/// Java enters here when inventoryDidStart is called on an object backed by a managed
		/// implementation. DoNotTransfer leaves the this reference with the JNI caller, and
		/// GetObject finds the managed object to forward to.
		/// </summary>
		static void n_InventoryDidStart (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.IUgiInventoryDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiInventoryDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.InventoryDidStart ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache, where zero means not looked up yet. It is kept per instance because it
		/// is resolved on class_ref, the wrapped object's own class.
		/// </summary>
		IntPtr id_inventoryDidStart;
		/// <summary>
		/// Calls inventoryDidStart on the wrapped Java object; the cached ID stays valid while the
		/// global class reference keeps the class loaded.
		/// </summary>
		public unsafe void InventoryDidStart ()
		{
			if (id_inventoryDidStart == IntPtr.Zero)
				id_inventoryDidStart = JNIEnv.GetMethodID (class_ref, "inventoryDidStart", "()V");
			// No argument array is passed, matching the "()V" signature.
			JNIEnv.CallVoidMethod (Handle, id_inventoryDidStart);
		}

		/// <summary>
		/// Same lazy static caching as cb_inventoryDidStart, for the one-int callback.
		/// </summary>
		static Delegate cb_inventoryDidStop_I;
#pragma warning disable 0169
		static Delegate GetInventoryDidStop_IHandler ()
		{
			if (cb_inventoryDidStop_I == null)
				cb_inventoryDidStop_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_InventoryDidStop_I);
			return cb_inventoryDidStop_I;
		}

		/// <summary>
		/// A Java int crosses as a plain int, so p0 is forwarded with no conversion.
		/// </summary>
		static void n_InventoryDidStop_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::TalviRio.IUgiInventoryDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiInventoryDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.InventoryDidStop (p0);
		}
#pragma warning restore 0169

		IntPtr id_inventoryDidStop_I;
		/// <summary>
		/// Resolves the ID on first call, then passes the int in a one-slot JValue array on the
		/// stack, which only has to live until the synchronous call returns.
		/// </summary>
		public unsafe void InventoryDidStop (int p0)
		{
			if (id_inventoryDidStop_I == IntPtr.Zero)
				id_inventoryDidStop_I = JNIEnv.GetMethodID (class_ref, "inventoryDidStop", "(I)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_inventoryDidStop_I, __args);
		}

		/// <summary>
		/// Static cache for the filter callback, the only main-interface callback here that returns
		/// a value.
		/// </summary>
		static Delegate cb_inventoryFilter_Lcom_dratanex_api_UgiEpc_;
#pragma warning disable 0169
		static Delegate GetInventoryFilter_Lcom_dratanex_api_UgiEpc_Handler ()
		{
			if (cb_inventoryFilter_Lcom_dratanex_api_UgiEpc_ == null)
				cb_inventoryFilter_Lcom_dratanex_api_UgiEpc_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_InventoryFilter_Lcom_dratanex_api_UgiEpc_);
			return cb_inventoryFilter_Lcom_dratanex_api_UgiEpc_;
		}

		/// <summary>
		/// native_p0 is a UgiEpc reference owned by the caller and is turned into its managed peer
		/// with DoNotTransfer; the bool the managed filter returns goes back to Java as the boolean
		/// result.
		/// </summary>
		static bool n_InventoryFilter_Lcom_dratanex_api_UgiEpc_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.IUgiInventoryDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiInventoryDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::TalviRio.UgiEpc p0 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiEpc> (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.InventoryFilter (p0);
		}
#pragma warning restore 0169

		IntPtr id_inventoryFilter_Lcom_dratanex_api_UgiEpc_;
		/// <summary>
		/// CallBooleanMethod returns the Java method's boolean as bool, so the caller gets the
		/// wrapped object's filter decision.
		/// </summary>
		public unsafe bool InventoryFilter (global::TalviRio.UgiEpc p0)
		{
			if (id_inventoryFilter_Lcom_dratanex_api_UgiEpc_ == IntPtr.Zero)
				id_inventoryFilter_Lcom_dratanex_api_UgiEpc_ = JNIEnv.GetMethodID (class_ref, "inventoryFilter", "(Lcom/dratanex/api/UgiEpc;)Z");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return JNIEnv.CallBooleanMethod (Handle, id_inventoryFilter_Lcom_dratanex_api_UgiEpc_, __args);
		}

		/// <summary>
		/// Static cache for the tag-changed callback's delegate, shared across instances.
		/// </summary>
		static Delegate cb_inventoryTagChanged_Lcom_dratanex_api_UgiTag_Z;
#pragma warning disable 0169
		static Delegate GetInventoryTagChanged_Lcom_dratanex_api_UgiTag_ZHandler ()
		{
			if (cb_inventoryTagChanged_Lcom_dratanex_api_UgiTag_Z == null)
				cb_inventoryTagChanged_Lcom_dratanex_api_UgiTag_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_InventoryTagChanged_Lcom_dratanex_api_UgiTag_Z);
			return cb_inventoryTagChanged_Lcom_dratanex_api_UgiTag_Z;
		}

		/// <summary>
		/// Converts the UgiTag reference to its managed peer; the boolean arrives as bool and is
		/// forwarded unchanged.
		/// </summary>
		static void n_InventoryTagChanged_Lcom_dratanex_api_UgiTag_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			global::TalviRio.IUgiInventoryDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiInventoryDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::TalviRio.UgiTag p0 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.InventoryTagChanged (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_inventoryTagChanged_Lcom_dratanex_api_UgiTag_Z;
		/// <summary>
		/// Calls inventoryTagChanged on the wrapped Java object with a tag and a flag.
		/// </summary>
		public unsafe void InventoryTagChanged (global::TalviRio.UgiTag p0, bool p1)
		{
			if (id_inventoryTagChanged_Lcom_dratanex_api_UgiTag_Z == IntPtr.Zero)
				id_inventoryTagChanged_Lcom_dratanex_api_UgiTag_Z = JNIEnv.GetMethodID (class_ref, "inventoryTagChanged", "(Lcom/dratanex/api/UgiTag;Z)V");
			// Two slots in signature order: the tag's handle first, then the boolean.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod (Handle, id_inventoryTagChanged_Lcom_dratanex_api_UgiTag_Z, __args);
		}

		/// <summary>
		/// Static cache for the tag-found callback, which carries an object array.
		/// </summary>
		static Delegate cb_inventoryTagFound_Lcom_dratanex_api_UgiTag_arrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_;
#pragma warning disable 0169
		static Delegate GetInventoryTagFound_Lcom_dratanex_api_UgiTag_arrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_Handler ()
		{
			if (cb_inventoryTagFound_Lcom_dratanex_api_UgiTag_arrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_ == null)
				cb_inventoryTagFound_Lcom_dratanex_api_UgiTag_arrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_InventoryTagFound_Lcom_dratanex_api_UgiTag_arrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_);
			return cb_inventoryTagFound_Lcom_dratanex_api_UgiTag_arrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_;
		}

		/// <summary>
		/// GetArray builds a new managed DetailedPerReadData[] from the Java array; the handler
		/// receives that copy, and nothing here writes it back to the Java array afterwards.
		/// </summary>
		static void n_InventoryTagFound_Lcom_dratanex_api_UgiTag_arrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::TalviRio.IUgiInventoryDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiInventoryDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::TalviRio.UgiTag p0 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::TalviRio.UgiInventory.DetailedPerReadData[] p1 = (global::TalviRio.UgiInventory.DetailedPerReadData[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (global::TalviRio.UgiInventory.DetailedPerReadData));
			__this.InventoryTagFound (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_inventoryTagFound_Lcom_dratanex_api_UgiTag_arrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_;
		/// <summary>
		/// Sends a tag and a managed array to the wrapped Java object.
		/// </summary>
		public unsafe void InventoryTagFound (global::TalviRio.UgiTag p0, global::TalviRio.UgiInventory.DetailedPerReadData[] p1)
		{
			if (id_inventoryTagFound_Lcom_dratanex_api_UgiTag_arrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_ == IntPtr.Zero)
				id_inventoryTagFound_Lcom_dratanex_api_UgiTag_arrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_ = JNIEnv.GetMethodID (class_ref, "inventoryTagFound", "(Lcom/dratanex/api/UgiTag;[Lcom/dratanex/api/UgiInventory$DetailedPerReadData;)V");
			// NewArray makes a Java array holding p1's elements and returns a local reference to
			// it.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (native_p1);
			// The finally block also runs when the Java call throws, so the copy-back and release
			// still happen.
			try {
				JNIEnv.CallVoidMethod (Handle, id_inventoryTagFound_Lcom_dratanex_api_UgiTag_arrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_, __args);
			} finally {
				if (p1 != null) {
					// CopyArray writes the Java array's contents back into p1, so any changes the
					// Java method made reach the caller; a null p1 skips both copy-back and
					// release.
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}
		}

		/// <summary>
		/// Static cache for the subsequent-finds callback, which takes three arguments.
		/// </summary>
		static Delegate cb_inventoryTagSubsequentFinds_Lcom_dratanex_api_UgiTag_IarrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_;
#pragma warning disable 0169
		static Delegate GetInventoryTagSubsequentFinds_Lcom_dratanex_api_UgiTag_IarrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_Handler ()
		{
			if (cb_inventoryTagSubsequentFinds_Lcom_dratanex_api_UgiTag_IarrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_ == null)
				cb_inventoryTagSubsequentFinds_Lcom_dratanex_api_UgiTag_IarrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, IntPtr>) n_InventoryTagSubsequentFinds_Lcom_dratanex_api_UgiTag_IarrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_);
			return cb_inventoryTagSubsequentFinds_Lcom_dratanex_api_UgiTag_IarrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_;
		}

		/// <summary>
		/// The array in native_p2 is copied into a managed array as in the found callback; the int
		/// p1 passes through unchanged.
		/// </summary>
		static void n_InventoryTagSubsequentFinds_Lcom_dratanex_api_UgiTag_IarrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2)
		{
			global::TalviRio.IUgiInventoryDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiInventoryDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::TalviRio.UgiTag p0 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::TalviRio.UgiInventory.DetailedPerReadData[] p2 = (global::TalviRio.UgiInventory.DetailedPerReadData[]) JNIEnv.GetArray (native_p2, JniHandleOwnership.DoNotTransfer, typeof (global::TalviRio.UgiInventory.DetailedPerReadData));
			__this.InventoryTagSubsequentFinds (p0, p1, p2);
		}
#pragma warning restore 0169

		IntPtr id_inventoryTagSubsequentFinds_Lcom_dratanex_api_UgiTag_IarrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_;
		/// <summary>
		/// Calls inventoryTagSubsequentFinds on the wrapped object; only the array needs a Java
		/// copy, since the tag goes by handle and the int by value.
		/// </summary>
		public unsafe void InventoryTagSubsequentFinds (global::TalviRio.UgiTag p0, int p1, global::TalviRio.UgiInventory.DetailedPerReadData[] p2)
		{
			if (id_inventoryTagSubsequentFinds_Lcom_dratanex_api_UgiTag_IarrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_ == IntPtr.Zero)
				id_inventoryTagSubsequentFinds_Lcom_dratanex_api_UgiTag_IarrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_ = JNIEnv.GetMethodID (class_ref, "inventoryTagSubsequentFinds", "(Lcom/dratanex/api/UgiTag;I[Lcom/dratanex/api/UgiInventory$DetailedPerReadData;)V");
			IntPtr native_p2 = JNIEnv.NewArray (p2);
			// Three slots in signature order: tag, int, array.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (native_p2);
			try {
				JNIEnv.CallVoidMethod (Handle, id_inventoryTagSubsequentFinds_Lcom_dratanex_api_UgiTag_IarrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_, __args);
			} finally {
				// p2 is refreshed from the Java array and the local reference is dropped, as in
				// InventoryTagFound.
				if (p2 != null) {
					JNIEnv.CopyArray (native_p2, p2);
					JNIEnv.DeleteLocalRef (native_p2);
				}
			}
		}

		/// <summary>
		/// Lazy static cache for the history-interval callback.
		/// </summary>
		static Delegate cb_inventoryHistoryInterval;
#pragma warning disable 0169
		static Delegate GetInventoryHistoryIntervalHandler ()
		{
			if (cb_inventoryHistoryInterval == null)
				cb_inventoryHistoryInterval = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_InventoryHistoryInterval);
			return cb_inventoryHistoryInterval;
		}

		/// <summary>
		/// Finds the managed implementation and forwards the call; there are no arguments to
		/// convert.
		/// </summary>
		static void n_InventoryHistoryInterval (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.IUgiInventoryDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiInventoryDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.InventoryHistoryInterval ();
		}
#pragma warning restore 0169

		IntPtr id_inventoryHistoryInterval;
		/// <summary>
		/// Looked up once per instance on the wrapped object's class, then called with no
		/// arguments.
		/// </summary>
		public unsafe void InventoryHistoryInterval ()
		{
			if (id_inventoryHistoryInterval == IntPtr.Zero)
				id_inventoryHistoryInterval = JNIEnv.GetMethodID (class_ref, "inventoryHistoryInterval", "()V");
			JNIEnv.CallVoidMethod (Handle, id_inventoryHistoryInterval);
		}

	}

	/// <summary>
	/// Wraps a Java object that implements the one-method InventoryDidStartListener nested
	/// interface. Its members follow the same pattern as IUgiInventoryDelegateInvoker but keep
	/// their own static table, delegate cache and class reference.
	/// </summary>
	[global::Android.Runtime.Register ("com/dratanex/api/UgiInventoryDelegate$InventoryDidStartListener", DoNotGenerateAcw=true)]
	internal class IUgiInventoryDelegateInventoryDidStartListenerInvoker : global::Java.Lang.Object, global::TalviRio.IUgiInventoryDelegateInventoryDidStartListener {

		/// <summary>
		/// Keyed by the nested type's JNI name, where $ separates the outer interface from the
		/// listener.
		/// </summary>
		internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/UgiInventoryDelegate$InventoryDidStartListener", typeof (IUgiInventoryDelegateInventoryDidStartListenerInvoker));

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

		public static IUgiInventoryDelegateInventoryDidStartListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IUgiInventoryDelegateInventoryDidStartListener> (handle, transfer);
		}

		/// <summary>
		/// A handle that doesn't implement this listener throws InvalidCastException naming the
		/// listener in dotted Java form.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.UgiInventoryDelegate.InventoryDidStartListener"));
			return handle;
		}

		/// <summary>
		/// Frees this wrapper's own class reference once, then lets the base release the handle.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate runs before the base constructor; the body then keeps a global reference to the
		/// object's class for method lookups.
		/// </summary>
		public IUgiInventoryDelegateInventoryDidStartListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Separate from the main invoker's cb_inventoryDidStart, because each class holds its own
		/// static delegate.
		/// </summary>
		static Delegate cb_inventoryDidStart;
#pragma warning disable 0169
		static Delegate GetInventoryDidStartHandler ()
		{
			if (cb_inventoryDidStart == null)
				cb_inventoryDidStart = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_InventoryDidStart);
			return cb_inventoryDidStart;
		}

		static void n_InventoryDidStart (IntPtr jnienv, IntPtr native__this)
		{
			// Looks up the managed listener bound to the Java this and forwards the start
			// callback.
			global::TalviRio.IUgiInventoryDelegateInventoryDidStartListener __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiInventoryDelegateInventoryDidStartListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.InventoryDidStart ();
		}
#pragma warning restore 0169

		IntPtr id_inventoryDidStart;
		/// <summary>
		/// Calls inventoryDidStart on the wrapped listener with no arguments, resolving the method
		/// ID on the first call.
		/// </summary>
		public unsafe void InventoryDidStart ()
		{
			if (id_inventoryDidStart == IntPtr.Zero)
				id_inventoryDidStart = JNIEnv.GetMethodID (class_ref, "inventoryDidStart", "()V");
			JNIEnv.CallVoidMethod (Handle, id_inventoryDidStart);
		}

	}

	/// <summary>
	/// Invoker for the InventoryDidStopListener nested interface, whose single method takes an int.
	/// </summary>
	[global::Android.Runtime.Register ("com/dratanex/api/UgiInventoryDelegate$InventoryDidStopListener", DoNotGenerateAcw=true)]
	internal class IUgiInventoryDelegateInventoryDidStopListenerInvoker : global::Java.Lang.Object, global::TalviRio.IUgiInventoryDelegateInventoryDidStopListener {

		internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/UgiInventoryDelegate$InventoryDidStopListener", typeof (IUgiInventoryDelegateInventoryDidStopListenerInvoker));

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

		public static IUgiInventoryDelegateInventoryDidStopListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IUgiInventoryDelegateInventoryDidStopListener> (handle, transfer);
		}

		/// <summary>
		/// Rejects a handle that does not implement InventoryDidStopListener before any wrapper
		/// state exists.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.UgiInventoryDelegate.InventoryDidStopListener"));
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
		/// Takes the global class reference that the inventoryDidStop lookup needs.
		/// </summary>
		public IUgiInventoryDelegateInventoryDidStopListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_inventoryDidStop_I;
#pragma warning disable 0169
		static Delegate GetInventoryDidStop_IHandler ()
		{
			if (cb_inventoryDidStop_I == null)
				cb_inventoryDidStop_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_InventoryDidStop_I);
			return cb_inventoryDidStop_I;
		}

		/// <summary>
		/// Forwards Java's int unchanged to the managed listener's InventoryDidStop.
		/// </summary>
		static void n_InventoryDidStop_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::TalviRio.IUgiInventoryDelegateInventoryDidStopListener __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiInventoryDelegateInventoryDidStopListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.InventoryDidStop (p0);
		}
#pragma warning restore 0169

		IntPtr id_inventoryDidStop_I;
		/// <summary>
		/// Passes the int in one stack slot and calls the Java listener's inventoryDidStop.
		/// </summary>
		public unsafe void InventoryDidStop (int p0)
		{
			if (id_inventoryDidStop_I == IntPtr.Zero)
				id_inventoryDidStop_I = JNIEnv.GetMethodID (class_ref, "inventoryDidStop", "(I)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_inventoryDidStop_I, __args);
		}

	}

	/// <summary>
	/// Invoker for InventoryFilterListener; its only method returns the Java listener's boolean
	/// decision for one UgiEpc.
	/// </summary>
	[global::Android.Runtime.Register ("com/dratanex/api/UgiInventoryDelegate$InventoryFilterListener", DoNotGenerateAcw=true)]
	internal class IUgiInventoryDelegateInventoryFilterListenerInvoker : global::Java.Lang.Object, global::TalviRio.IUgiInventoryDelegateInventoryFilterListener {

		internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/UgiInventoryDelegate$InventoryFilterListener", typeof (IUgiInventoryDelegateInventoryFilterListenerInvoker));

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

		public static IUgiInventoryDelegateInventoryFilterListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IUgiInventoryDelegateInventoryFilterListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.UgiInventoryDelegate.InventoryFilterListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IUgiInventoryDelegateInventoryFilterListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_inventoryFilter_Lcom_dratanex_api_UgiEpc_;
#pragma warning disable 0169
		static Delegate GetInventoryFilter_Lcom_dratanex_api_UgiEpc_Handler ()
		{
			if (cb_inventoryFilter_Lcom_dratanex_api_UgiEpc_ == null)
				cb_inventoryFilter_Lcom_dratanex_api_UgiEpc_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_InventoryFilter_Lcom_dratanex_api_UgiEpc_);
			return cb_inventoryFilter_Lcom_dratanex_api_UgiEpc_;
		}

		/// <summary>
		/// Converts the EPC reference without taking ownership and returns the managed filter's
		/// bool to Java.
		/// </summary>
		static bool n_InventoryFilter_Lcom_dratanex_api_UgiEpc_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.IUgiInventoryDelegateInventoryFilterListener __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiInventoryDelegateInventoryFilterListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::TalviRio.UgiEpc p0 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiEpc> (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.InventoryFilter (p0);
		}
#pragma warning restore 0169

		IntPtr id_inventoryFilter_Lcom_dratanex_api_UgiEpc_;
		/// <summary>
		/// Forwards one UgiEpc and returns the wrapped listener's boolean result.
		/// </summary>
		public unsafe bool InventoryFilter (global::TalviRio.UgiEpc p0)
		{
			if (id_inventoryFilter_Lcom_dratanex_api_UgiEpc_ == IntPtr.Zero)
				id_inventoryFilter_Lcom_dratanex_api_UgiEpc_ = JNIEnv.GetMethodID (class_ref, "inventoryFilter", "(Lcom/dratanex/api/UgiEpc;)Z");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return JNIEnv.CallBooleanMethod (Handle, id_inventoryFilter_Lcom_dratanex_api_UgiEpc_, __args);
		}

	}

	/// <summary>
	/// Invoker for InventoryFilterLowLevelListener, whose inventoryFilterLowLevel method takes a
	/// Java byte array and returns a boolean.
	/// </summary>
	[global::Android.Runtime.Register ("com/dratanex/api/UgiInventoryDelegate$InventoryFilterLowLevelListener", DoNotGenerateAcw=true)]
	internal class IUgiInventoryDelegateInventoryFilterLowLevelListenerInvoker : global::Java.Lang.Object, global::TalviRio.IUgiInventoryDelegateInventoryFilterLowLevelListener {

		internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/UgiInventoryDelegate$InventoryFilterLowLevelListener", typeof (IUgiInventoryDelegateInventoryFilterLowLevelListenerInvoker));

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

		public static IUgiInventoryDelegateInventoryFilterLowLevelListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IUgiInventoryDelegateInventoryFilterLowLevelListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.UgiInventoryDelegate.InventoryFilterLowLevelListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IUgiInventoryDelegateInventoryFilterLowLevelListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Static cache for the byte-array filter callback, created the first time it is requested.
		/// </summary>
		static Delegate cb_inventoryFilterLowLevel_arrayB;
#pragma warning disable 0169
		/// <summary>
		/// Named for the "([B)Z" signature: a byte array in, a boolean out.
		/// </summary>
		static Delegate GetInventoryFilterLowLevel_arrayBHandler ()
		{
			if (cb_inventoryFilterLowLevel_arrayB == null)
				cb_inventoryFilterLowLevel_arrayB = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_InventoryFilterLowLevel_arrayB);
			return cb_inventoryFilterLowLevel_arrayB;
		}

		static bool n_InventoryFilterLowLevel_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.IUgiInventoryDelegateInventoryFilterLowLevelListener __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiInventoryDelegateInventoryFilterLowLevelListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetArray with typeof(byte) copies the Java byte[] into a new managed byte[], and the
			// filter sees that copy.
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			return __this.InventoryFilterLowLevel (p0);
		}
#pragma warning restore 0169

		IntPtr id_inventoryFilterLowLevel_arrayB;
		public unsafe bool InventoryFilterLowLevel (byte[] p0)
		{
			if (id_inventoryFilterLowLevel_arrayB == IntPtr.Zero)
				id_inventoryFilterLowLevel_arrayB = JNIEnv.GetMethodID (class_ref, "inventoryFilterLowLevel", "([B)Z");
			// Makes a Java byte array from p0 for the call; a 12-byte p0, for example, gives a
			// 12-element Java array.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			// The return value is taken inside the try block, and the finally still copies the
			// Java array back into p0 and frees the local reference before the method returns.
			try {
				return JNIEnv.CallBooleanMethod (Handle, id_inventoryFilterLowLevel_arrayB, __args);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

	}

	/// <summary>
	/// Invoker for InventoryHistoryIntervalListener, a callback with no arguments.
	/// </summary>
	[global::Android.Runtime.Register ("com/dratanex/api/UgiInventoryDelegate$InventoryHistoryIntervalListener", DoNotGenerateAcw=true)]
	internal class IUgiInventoryDelegateInventoryHistoryIntervalListenerInvoker : global::Java.Lang.Object, global::TalviRio.IUgiInventoryDelegateInventoryHistoryIntervalListener {

		internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/UgiInventoryDelegate$InventoryHistoryIntervalListener", typeof (IUgiInventoryDelegateInventoryHistoryIntervalListenerInvoker));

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

		public static IUgiInventoryDelegateInventoryHistoryIntervalListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IUgiInventoryDelegateInventoryHistoryIntervalListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.UgiInventoryDelegate.InventoryHistoryIntervalListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IUgiInventoryDelegateInventoryHistoryIntervalListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_inventoryHistoryInterval;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate for inventoryHistoryInterval once and keeps it alive in the static
		/// field.
		/// </summary>
		static Delegate GetInventoryHistoryIntervalHandler ()
		{
			if (cb_inventoryHistoryInterval == null)
				cb_inventoryHistoryInterval = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_InventoryHistoryInterval);
			return cb_inventoryHistoryInterval;
		}

		static void n_InventoryHistoryInterval (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.IUgiInventoryDelegateInventoryHistoryIntervalListener __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiInventoryDelegateInventoryHistoryIntervalListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.InventoryHistoryInterval ();
		}
#pragma warning restore 0169

		IntPtr id_inventoryHistoryInterval;
		/// <summary>
		/// Calls the wrapped listener's inventoryHistoryInterval, resolving its ID on the first
		/// call.
		/// </summary>
		public unsafe void InventoryHistoryInterval ()
		{
			if (id_inventoryHistoryInterval == IntPtr.Zero)
				id_inventoryHistoryInterval = JNIEnv.GetMethodID (class_ref, "inventoryHistoryInterval", "()V");
			JNIEnv.CallVoidMethod (Handle, id_inventoryHistoryInterval);
		}

	}

	/// <summary>
	/// Invoker for InventoryTagChangedListener, whose method takes a tag and a boolean.
	/// </summary>
	[global::Android.Runtime.Register ("com/dratanex/api/UgiInventoryDelegate$InventoryTagChangedListener", DoNotGenerateAcw=true)]
	internal class IUgiInventoryDelegateInventoryTagChangedListenerInvoker : global::Java.Lang.Object, global::TalviRio.IUgiInventoryDelegateInventoryTagChangedListener {

		internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/UgiInventoryDelegate$InventoryTagChangedListener", typeof (IUgiInventoryDelegateInventoryTagChangedListenerInvoker));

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

		public static IUgiInventoryDelegateInventoryTagChangedListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IUgiInventoryDelegateInventoryTagChangedListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.UgiInventoryDelegate.InventoryTagChangedListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IUgiInventoryDelegateInventoryTagChangedListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_inventoryTagChanged_Lcom_dratanex_api_UgiTag_Z;
#pragma warning disable 0169
		static Delegate GetInventoryTagChanged_Lcom_dratanex_api_UgiTag_ZHandler ()
		{
			if (cb_inventoryTagChanged_Lcom_dratanex_api_UgiTag_Z == null)
				cb_inventoryTagChanged_Lcom_dratanex_api_UgiTag_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_InventoryTagChanged_Lcom_dratanex_api_UgiTag_Z);
			return cb_inventoryTagChanged_Lcom_dratanex_api_UgiTag_Z;
		}

		static void n_InventoryTagChanged_Lcom_dratanex_api_UgiTag_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			// Binds the Java this and the UgiTag to their managed peers without taking either
			// reference, then forwards both arguments.
			global::TalviRio.IUgiInventoryDelegateInventoryTagChangedListener __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiInventoryDelegateInventoryTagChangedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::TalviRio.UgiTag p0 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.InventoryTagChanged (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_inventoryTagChanged_Lcom_dratanex_api_UgiTag_Z;
		public unsafe void InventoryTagChanged (global::TalviRio.UgiTag p0, bool p1)
		{
			if (id_inventoryTagChanged_Lcom_dratanex_api_UgiTag_Z == IntPtr.Zero)
				id_inventoryTagChanged_Lcom_dratanex_api_UgiTag_Z = JNIEnv.GetMethodID (class_ref, "inventoryTagChanged", "(Lcom/dratanex/api/UgiTag;Z)V");
			// Tag handle first, then the flag, matching "(L...UgiTag;Z)V".
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod (Handle, id_inventoryTagChanged_Lcom_dratanex_api_UgiTag_Z, __args);
		}

	}

	/// <summary>
	/// Invoker for InventoryTagFoundListener, whose method takes a tag and the per-read detail
	/// array.
	/// </summary>
	[global::Android.Runtime.Register ("com/dratanex/api/UgiInventoryDelegate$InventoryTagFoundListener", DoNotGenerateAcw=true)]
	internal class IUgiInventoryDelegateInventoryTagFoundListenerInvoker : global::Java.Lang.Object, global::TalviRio.IUgiInventoryDelegateInventoryTagFoundListener {

		internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/UgiInventoryDelegate$InventoryTagFoundListener", typeof (IUgiInventoryDelegateInventoryTagFoundListenerInvoker));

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

		public static IUgiInventoryDelegateInventoryTagFoundListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IUgiInventoryDelegateInventoryTagFoundListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.UgiInventoryDelegate.InventoryTagFoundListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IUgiInventoryDelegateInventoryTagFoundListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_inventoryTagFound_Lcom_dratanex_api_UgiTag_arrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_;
#pragma warning disable 0169
		static Delegate GetInventoryTagFound_Lcom_dratanex_api_UgiTag_arrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_Handler ()
		{
			if (cb_inventoryTagFound_Lcom_dratanex_api_UgiTag_arrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_ == null)
				cb_inventoryTagFound_Lcom_dratanex_api_UgiTag_arrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_InventoryTagFound_Lcom_dratanex_api_UgiTag_arrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_);
			return cb_inventoryTagFound_Lcom_dratanex_api_UgiTag_arrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_;
		}

		static void n_InventoryTagFound_Lcom_dratanex_api_UgiTag_arrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::TalviRio.IUgiInventoryDelegateInventoryTagFoundListener __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiInventoryDelegateInventoryTagFoundListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::TalviRio.UgiTag p0 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Copies the Java detail array into a managed array before forwarding it.
			global::TalviRio.UgiInventory.DetailedPerReadData[] p1 = (global::TalviRio.UgiInventory.DetailedPerReadData[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (global::TalviRio.UgiInventory.DetailedPerReadData));
			__this.InventoryTagFound (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_inventoryTagFound_Lcom_dratanex_api_UgiTag_arrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_;
		public unsafe void InventoryTagFound (global::TalviRio.UgiTag p0, global::TalviRio.UgiInventory.DetailedPerReadData[] p1)
		{
			if (id_inventoryTagFound_Lcom_dratanex_api_UgiTag_arrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_ == IntPtr.Zero)
				id_inventoryTagFound_Lcom_dratanex_api_UgiTag_arrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_ = JNIEnv.GetMethodID (class_ref, "inventoryTagFound", "(Lcom/dratanex/api/UgiTag;[Lcom/dratanex/api/UgiInventory$DetailedPerReadData;)V");
			// The Java copy of p1 exists only for this call; the finally block copies it back and
			// frees it.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (native_p1);
			try {
				JNIEnv.CallVoidMethod (Handle, id_inventoryTagFound_Lcom_dratanex_api_UgiTag_arrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_, __args);
			} finally {
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}
		}

	}

	/// <summary>
	/// Invoker for InventoryTagSubsequentFindsListener, whose method takes a tag, an int and the
	/// detail array, in that order.
	/// </summary>
	[global::Android.Runtime.Register ("com/dratanex/api/UgiInventoryDelegate$InventoryTagSubsequentFindsListener", DoNotGenerateAcw=true)]
	internal class IUgiInventoryDelegateInventoryTagSubsequentFindsListenerInvoker : global::Java.Lang.Object, global::TalviRio.IUgiInventoryDelegateInventoryTagSubsequentFindsListener {

		internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/UgiInventoryDelegate$InventoryTagSubsequentFindsListener", typeof (IUgiInventoryDelegateInventoryTagSubsequentFindsListenerInvoker));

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

		public static IUgiInventoryDelegateInventoryTagSubsequentFindsListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IUgiInventoryDelegateInventoryTagSubsequentFindsListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.UgiInventoryDelegate.InventoryTagSubsequentFindsListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IUgiInventoryDelegateInventoryTagSubsequentFindsListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_inventoryTagSubsequentFinds_Lcom_dratanex_api_UgiTag_IarrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_;
#pragma warning disable 0169
		static Delegate GetInventoryTagSubsequentFinds_Lcom_dratanex_api_UgiTag_IarrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_Handler ()
		{
			if (cb_inventoryTagSubsequentFinds_Lcom_dratanex_api_UgiTag_IarrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_ == null)
				cb_inventoryTagSubsequentFinds_Lcom_dratanex_api_UgiTag_IarrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, IntPtr>) n_InventoryTagSubsequentFinds_Lcom_dratanex_api_UgiTag_IarrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_);
			return cb_inventoryTagSubsequentFinds_Lcom_dratanex_api_UgiTag_IarrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_;
		}

		static void n_InventoryTagSubsequentFinds_Lcom_dratanex_api_UgiTag_IarrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2)
		{
			global::TalviRio.IUgiInventoryDelegateInventoryTagSubsequentFindsListener __this = global::Java.Lang.Object.GetObject<global::TalviRio.IUgiInventoryDelegateInventoryTagSubsequentFindsListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::TalviRio.UgiTag p0 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Only the third argument needs conversion into a managed array; p1 is already an int.
			global::TalviRio.UgiInventory.DetailedPerReadData[] p2 = (global::TalviRio.UgiInventory.DetailedPerReadData[]) JNIEnv.GetArray (native_p2, JniHandleOwnership.DoNotTransfer, typeof (global::TalviRio.UgiInventory.DetailedPerReadData));
			__this.InventoryTagSubsequentFinds (p0, p1, p2);
		}
#pragma warning restore 0169

		IntPtr id_inventoryTagSubsequentFinds_Lcom_dratanex_api_UgiTag_IarrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_;
		public unsafe void InventoryTagSubsequentFinds (global::TalviRio.UgiTag p0, int p1, global::TalviRio.UgiInventory.DetailedPerReadData[] p2)
		{
			if (id_inventoryTagSubsequentFinds_Lcom_dratanex_api_UgiTag_IarrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_ == IntPtr.Zero)
				id_inventoryTagSubsequentFinds_Lcom_dratanex_api_UgiTag_IarrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_ = JNIEnv.GetMethodID (class_ref, "inventoryTagSubsequentFinds", "(Lcom/dratanex/api/UgiTag;I[Lcom/dratanex/api/UgiInventory$DetailedPerReadData;)V");
			// Builds the Java copy of p2 before filling the three argument slots.
			IntPtr native_p2 = JNIEnv.NewArray (p2);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (native_p2);
			try {
				JNIEnv.CallVoidMethod (Handle, id_inventoryTagSubsequentFinds_Lcom_dratanex_api_UgiTag_IarrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_, __args);
			} finally {
				// A null p2 leaves nothing to copy back or delete; otherwise the contents return
				// to p2 and the local reference is freed.
				if (p2 != null) {
					JNIEnv.CopyArray (native_p2, p2);
					JNIEnv.DeleteLocalRef (native_p2);
				}
			}
		}

	}

}
