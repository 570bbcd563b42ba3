/*
 * Lets managed code use a Java class through JNI. The static `_members` object ties the Java class
 * name to this managed type, and the class reference and threshold properties read from it. The
 * two static methods pack their arguments into a stack buffer and call a Java static method looked
 * up by name and signature. The public constructor creates a new Java object, and the protected
 * one wraps a handle that already exists.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Econ.Gpio
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.econ.gpio']/class[@name='GpioManager']"
	[global::Android.Runtime.Register ("com/econ/gpio/GpioManager", DoNotGenerateAcw=true)]
	public class GpioManager : global::Java.Lang.Object {
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Built once for the type and shared by every member below, so each JNI lookup runs
		/// through this one object keyed on the Java class name.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/econ/gpio/GpioManager", typeof (GpioManager));

		protected GpioManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.econ.gpio']/class[@name='GpioManager']/constructor[@name='GpioManager' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe GpioManager () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle is already set, a Java object already backs this instance, so creating
			// another one here would orphan it.
			if (Handle != IntPtr.Zero)
				return;

			// The runtime type is passed rather than `typeof(GpioManager)`, so a managed subclass
			// is created with its own Java peer type.
			JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			// `SetHandle` takes over the local reference from `StartCreateInstance`, so it must
			// run before `FinishCreateInstance`, which finishes the `()V` construction on this
			// peer.
			SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.econ.gpio']/class[@name='GpioManager']/method[@name='getGpioState' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("getGpioState", "(I)Z", "")]
		public static unsafe bool GetGpioState (int p0)
		{
			// The id is the Java method name plus JNI signature; `(I)Z` means one int in and a
			// boolean out, and it must match the Java side exactly or the lookup fails.
			const string __id = "getGpioState.(I)Z";
			// One stack slot per Java parameter; the buffer lives only until this method returns,
			// which is long enough for the synchronous call.
			var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue (p0);
			return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.econ.gpio']/class[@name='GpioManager']/method[@name='setGpioState' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='boolean']]"
		[global::Android.Runtime.Register ("setGpioState", "(IZ)I", "")]
		public static unsafe int SetGpioState (int p0, bool p1)
		{
			const string __id = "setGpioState.(IZ)I";
			var __args = stackalloc global::Java.Interop.JniArgumentValue [2];
			__args [0] = new global::Java.Interop.JniArgumentValue (p0);
			__args [1] = new global::Java.Interop.JniArgumentValue (p1);
			// The Java int result is returned as is; its meaning is not read or checked here.
			return _members.StaticMethods.InvokeInt32Method (__id, __args);
		}

	}
}
