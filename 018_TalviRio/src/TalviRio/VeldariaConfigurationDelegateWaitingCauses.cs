/*
 * Gives managed code access to the six constants of a Java enum of waiting causes, along with the
 * enum's static `valueOf` and `values` methods. Each constant property reads its Java static field
 * through `_members` by field name and type descriptor, then wraps the returned reference. Nothing
 * is cached, so every access makes a new JNI field read and a `GetObject` lookup. The static
 * methods pass arguments and results across JNI and release the local references they create or
 * receive.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace TalviRio {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaConfigurationDelegate.WaitingCauses']"
	[global::Android.Runtime.Register ("com/dratanex/api/UgiConfigurationDelegate$WaitingCauses", DoNotGenerateAcw=true)]
	public sealed class UgiConfigurationDelegateWaitingCauses : global::Java.Lang.Enum {

		/// <summary>
		/// `__id` joins the field name and its JNI type descriptor; `TransferLocalRef` lets the
		/// wrapper take the local reference from the field read, and the other five constants
		/// follow the same steps.
		/// </summary>
		[Register ("Generic")]
		public static UgiConfigurationDelegateWaitingCauses Generic {
			get {
				const string __id = "Generic.Lcom/dratanex/api/UgiConfigurationDelegate$WaitingCauses;";

				UgiConfigurationDelegateWaitingCauses __holder = global::Java.Lang.Object.GetObject<UgiConfigurationDelegateWaitingCauses>(_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
				return __holder;
			}
		}

		[Register ("LoadingDeviceList")]
		public static UgiConfigurationDelegateWaitingCauses LoadingDeviceList {
			get {
				const string __id = "LoadingDeviceList.Lcom/dratanex/api/UgiConfigurationDelegate$WaitingCauses;";

				UgiConfigurationDelegateWaitingCauses __holder = global::Java.Lang.Object.GetObject<UgiConfigurationDelegateWaitingCauses>(_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
				return __holder;
			}
		}

		[Register ("LoadingFirmwareUpdate")]
		public static UgiConfigurationDelegateWaitingCauses LoadingFirmwareUpdate {
			get {
				const string __id = "LoadingFirmwareUpdate.Lcom/dratanex/api/UgiConfigurationDelegate$WaitingCauses;";

				UgiConfigurationDelegateWaitingCauses __holder = global::Java.Lang.Object.GetObject<UgiConfigurationDelegateWaitingCauses>(_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
				return __holder;
			}
		}

		[Register ("LoadingRegions")]
		public static UgiConfigurationDelegateWaitingCauses LoadingRegions {
			get {
				const string __id = "LoadingRegions.Lcom/dratanex/api/UgiConfigurationDelegate$WaitingCauses;";

				UgiConfigurationDelegateWaitingCauses __holder = global::Java.Lang.Object.GetObject<UgiConfigurationDelegateWaitingCauses>(_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
				return __holder;
			}
		}

		[Register ("SettingRegion")]
		public static UgiConfigurationDelegateWaitingCauses SettingRegion {
			get {
				const string __id = "SettingRegion.Lcom/dratanex/api/UgiConfigurationDelegate$WaitingCauses;";

				UgiConfigurationDelegateWaitingCauses __holder = global::Java.Lang.Object.GetObject<UgiConfigurationDelegateWaitingCauses>(_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
				return __holder;
			}
		}

		[Register ("StartingUpdate")]
		public static UgiConfigurationDelegateWaitingCauses StartingUpdate {
			get {
				const string __id = "StartingUpdate.Lcom/dratanex/api/UgiConfigurationDelegate$WaitingCauses;";

				UgiConfigurationDelegateWaitingCauses __holder = global::Java.Lang.Object.GetObject<UgiConfigurationDelegateWaitingCauses>(_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
				return __holder;
			}
		}

		/// <summary>
		/// Returns the JNI class handle that `_members` resolved for the nested Java class.
		/// </summary>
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
		/// The `$` in the class name is the JNI form for a nested Java type; all field and method
		/// ids in this class are resolved through this table.
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/UgiConfigurationDelegate$WaitingCauses", typeof (UgiConfigurationDelegateWaitingCauses));

		/// <summary>
		/// Wraps an existing Java enum reference, and `transfer` sets who owns the handle; because
		/// the constructor is internal, instances come only from the lookups in this class.
		/// </summary>
		internal UgiConfigurationDelegateWaitingCauses (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Calls Java's static `valueOf`, which throws on a name that matches no constant, so an
		/// unknown or wrongly cased name ends as an exception here and not as null.
		/// </summary>
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/dratanex/api/UgiConfigurationDelegate$WaitingCauses;", "")]
		public static unsafe UgiConfigurationDelegateWaitingCauses ValueOf (string p0)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/dratanex/api/UgiConfigurationDelegate$WaitingCauses;";
			// The temporary Java string is a local reference, and the `finally` block deletes it
			// whether or not `valueOf` throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<UgiConfigurationDelegateWaitingCauses> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Calls Java's static `values` and copies the returned Java array into a new managed
		/// array, wrapping each element; the array's local reference is released via
		/// `TransferLocalRef`.
		/// </summary>
		[Register ("values", "()[Lcom/dratanex/api/UgiConfigurationDelegate$WaitingCauses;", "")]
		public static unsafe UgiConfigurationDelegateWaitingCauses[] Values ()
		{
			const string __id = "values.()[Lcom/dratanex/api/UgiConfigurationDelegate$WaitingCauses;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			return (UgiConfigurationDelegateWaitingCauses[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (UgiConfigurationDelegateWaitingCauses));
		}

	}
}
