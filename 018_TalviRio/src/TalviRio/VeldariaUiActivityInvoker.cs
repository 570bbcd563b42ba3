/*
 * Wraps instances of the Java class registered as com/dratanex/api/UgiUiActivity in a concrete
 * managed type, with all JNI member lookups going through one shared table.
 */
using System;
using Android.App;
using Android.Content;
using Android.Database;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Interop;

namespace TalviRio
{
	[global::Android.Runtime.Register ("com/dratanex/api/UgiUiActivity", DoNotGenerateAcw=true)]
	internal class UgiUiActivityInvoker : UgiUiActivity {
		/// <summary>
		/// The transfer value says whether this wrapper takes over the given Java reference or
		/// makes its own.
		/// </summary>
		public UgiUiActivityInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// The table is created once and tied to this invoker type.
		/// </summary>
		internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/UgiUiActivity", typeof (UgiUiActivityInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {return _members;}
		}

		/// <summary>
		/// Gives typeof(UgiUiActivityInvoker), the type passed when the table was built.
		/// </summary>
		protected override Type ThresholdType {
			get {return _members.ManagedPeerType;}
		}
	}
}
