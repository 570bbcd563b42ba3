/*
 * Exposes two Java instance fields of a configuration object as C# properties, plus a static
 * getter for a default instance. Every access is a JNI call through the one shared member table,
 * so no value is kept on the managed side and each get or set reaches the Java object directly.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace TalviRio {

	// Binding of com/dratanex/api/UgiBarcodeConfiguration: the settings of one barcode scan.
	[global::Android.Runtime.Register ("com/dratanex/api/UgiBarcodeConfiguration", DoNotGenerateAcw=true)]
	public class UgiBarcodeConfiguration : global::Java.Lang.Object {

		[Register ("volume")]
		public double Volume {
			get {
				const string __id = "volume.D";

				// The id is the Java field name, a dot, and its JNI type code (D for double). Each
				// read fetches the live field, so a change made from Java shows on the next get.
				return _members.InstanceFields.GetDoubleValue (__id, this);
			}
			set {
				const string __id = "volume.D";

				try {
					// The write goes straight into the Java field. Here the id ends in Z, the JNI
					// code for boolean.
					_members.InstanceFields.SetValue (__id, this, value);
				} finally {
				}
			}
		}

		[Register ("useLocalSoundIfPossible")]
		public bool UseLocalSoundIfPossible {
			get {
				const string __id = "useLocalSoundIfPossible.Z";

				return _members.InstanceFields.GetBooleanValue (__id, this);
			}
			set {
				const string __id = "useLocalSoundIfPossible.Z";

				try {
					_members.InstanceFields.SetValue (__id, this, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// Resolves and caches the Java class and the field and method ids for the id strings used
		/// in this class. Every member here reads through it, so the Java class name must match the
		/// one the Java side loads.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/UgiBarcodeConfiguration", typeof (global::TalviRio.UgiBarcodeConfiguration));

		internal static IntPtr class_ref {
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

		protected UgiBarcodeConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public static unsafe global::TalviRio.UgiBarcodeConfiguration DefaultConfiguration {
			[Register ("getDefaultConfiguration", "()Lcom/dratanex/api/UgiBarcodeConfiguration;", "")]
			get {
				const string __id = "getDefaultConfiguration.()Lcom/dratanex/api/UgiBarcodeConfiguration;";
				try {
					// A static call, so no instance is passed and the argument pointer is null.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					// The local reference from the call is handed to the wrapper, which owns and
					// releases it from here on. A zero handle comes back as null.
					return global::Java.Lang.Object.GetObject<global::TalviRio.UgiBarcodeConfiguration> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

	}

}

