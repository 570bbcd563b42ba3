/*
 * Makes a Java EPC class usable from C#. Three constructors build the Java object from nothing,
 * from a string or from a byte array, and the properties and methods forward each call through JNI
 * to the Java method of the same name. Calls from Java come into the static n_ methods, which find
 * the managed peer and invoke its virtual member, so a C# subclass override answers Java callers.
 * Each lookup goes through the shared static _members table, using the JNI class name and a
 * "name.signature" string for each member.
 */
using System;
using Android.Runtime;
using Java.Interop;


namespace TalviRio
{
	/// <summary>
	/// The Register attribute ties this type to the Java class path given. DoNotGenerateAcw means
	/// no Java wrapper class is emitted, so the existing Java class is used as it is.
	/// </summary>
	[Register("com/dratanex/api/UgiEpc", DoNotGenerateAcw=true)]
	public class UgiEpc : Java.Lang.Object
	{

		// From com.dratanex.api.UgiEpc

		[Register("MAX_EPC_LENGTH")]
		public const int MaxEpcLength = (int) 27;

		static Delegate cb_isUnprogrammedEpc;
#pragma warning disable 0169
		static Delegate GetIsUnprogrammedEpcHandler ()
		{
			if (cb_isUnprogrammedEpc == null)
				cb_isUnprogrammedEpc = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsUnprogrammedEpc);
			return cb_isUnprogrammedEpc;
		}

		/// <summary>
		/// This is the entry point from Java. DoNotTransfer leaves the JNI handle owned by the
		/// caller, and reading the virtual property lets a subclass override supply the answer.
		/// </summary>
		static bool n_IsUnprogrammedEpc (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiEpc __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiEpc> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsUnprogrammedEpc;
		}
#pragma warning restore 0169

		static Delegate cb_getManufacturerNameIfUnprogrammed;
#pragma warning disable 0169
		static Delegate GetGetManufacturerNameIfUnprogrammedHandler ()
		{
			if (cb_getManufacturerNameIfUnprogrammed == null)
				cb_getManufacturerNameIfUnprogrammed = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetManufacturerNameIfUnprogrammed);
			return cb_getManufacturerNameIfUnprogrammed;
		}

		static IntPtr n_GetManufacturerNameIfUnprogrammed (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiEpc __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiEpc> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed string becomes a new Java string, and its local reference is handed back
			// to the Java caller.
			return JNIEnv.NewString (__this.ManufacturerNameIfUnprogrammed);
		}
#pragma warning restore 0169

		static Delegate cb_toBytes;
#pragma warning disable 0169
		static Delegate GetToBytesHandler ()
		{
			if (cb_toBytes == null)
				cb_toBytes = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ToBytes);
			return cb_toBytes;
		}

		static IntPtr n_ToBytes (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiEpc __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiEpc> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed byte array is copied into a new Java array for the caller.
			return JNIEnv.NewArray (__this.ToBytes ());
		}
#pragma warning restore 0169

		static Delegate cb_toTagURI;
#pragma warning disable 0169
		static Delegate GetToTagURIHandler ()
		{
			if (cb_toTagURI == null)
				cb_toTagURI = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ToTagURI);
			return cb_toTagURI;
		}

		static IntPtr n_ToTagURI (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiEpc __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiEpc> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ToTagURI ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiEpc']/constructor[@name='UgiEpc' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe UgiEpc () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle is already set, the Java side created this object and the runtime is
			// attaching the peer, so no second Java instance is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passing GetType makes a subclass of UgiEpc create its own Java type. SetHandle
				// takes over the local reference, and FinishCreateInstance then runs the Java
				// constructor with the same signature.
				JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiEpc']/constructor[@name='UgiEpc' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe UgiEpc (string p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// The string is copied into a temporary Java string, which is passed as the single
			// constructor argument.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
			} finally {
				// The temporary Java string is released even when construction throws, so no local
				// reference is left behind.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiEpc']/constructor[@name='UgiEpc' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register (".ctor", "([B)V", "")]
		public unsafe UgiEpc (byte[] p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// The managed bytes are copied into a new Java array, which the Java constructor
			// receives instead of p0 itself.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("([B)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("([B)V", this, __args);
			} finally {
				// The Java array's contents are copied back into p0, so any change the Java
				// constructor made to it reaches the caller. KeepAlive holds p0 reachable until
				// the copy is done.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
					GC.KeepAlive (p0);
				}
			}
		}

		/// <summary>
		/// There is one table per class, shared by every instance. It resolves and caches the Java
		/// class and method IDs from the strings passed in each call.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/UgiEpc", typeof (UgiEpc));

		public override unsafe global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The runtime uses this when wrapping an existing Java object. The transfer argument says
		/// whether this peer takes over the reference or leaves it with the caller.
		/// </summary>
		protected UgiEpc (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		public virtual unsafe bool IsUnprogrammedEpc {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiEpc']/method[@name='isUnprogrammedEpc' and count(parameter)=0]"
			[Register ("isUnprogrammedEpc", "()Z", "GetIsUnprogrammedEpcHandler")]
			get {
				// This is a virtual Java call, so a Java subclass's version of the method runs.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isUnprogrammedEpc.()Z", this, null);
			}
		}

		public virtual unsafe string ManufacturerNameIfUnprogrammed {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiEpc']/method[@name='getManufacturerNameIfUnprogrammed' and count(parameter)=0]"
			[Register ("getManufacturerNameIfUnprogrammed", "()Ljava/lang/String;", "GetGetManufacturerNameIfUnprogrammedHandler")]
			get {
				// GetString converts the Java result and, because of TransferLocalRef, releases
				// its local reference.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getManufacturerNameIfUnprogrammed.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiEpc']/method[@name='toBytes' and count(parameter)=0]"
		[Register ("toBytes", "()[B", "GetToBytesHandler")]
		public virtual unsafe byte[] ToBytes ()
		{
			// The Java array is copied into a new managed byte[], so editing the result does not
			// change the Java object.
			return (byte[]) JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod ("toBytes.()[B", this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiEpc']/method[@name='toTagURI' and count(parameter)=0]"
		[Register ("toTagURI", "()Ljava/lang/String;", "GetToTagURIHandler")]
		public virtual unsafe string ToTagURI ()
		{
			// This follows the same pattern as ManufacturerNameIfUnprogrammed: a virtual Java call
			// whose string result is converted and whose local reference is released.
			return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("toTagURI.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

	}
}
