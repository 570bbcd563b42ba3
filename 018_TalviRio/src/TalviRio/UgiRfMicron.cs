/*
 * Wraps a Java helper class and two nested Java enums so C# can call its four static helpers and
 * pass the enum values to them. Enum constants are read from Java static fields on each access.
 * The helpers take a read configuration or per-read data objects and return a configuration, an
 * int or a double. Every call sends its arguments as JNI handles through the class's shared member
 * table and keeps the managed wrappers alive until the call returns. ConfigToReadMagnusSensorValue
 * and ConfigToReadMagnusTemperature return configurations that, going by their parameter types,
 * feed the reads whose per-read data the three getters take.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace TalviRio {

	// Binding of com/dratanex/api/UgiRfMicron: helpers for RF Micron Magnus sensor tags.
	[global::Android.Runtime.Register ("com/dratanex/api/UgiRfMicron", DoNotGenerateAcw=true)]
	public class UgiRfMicron : global::Java.Lang.Object {

		[Register ("com/dratanex/api/UgiRfMicron$MagnusModels", DoNotGenerateAcw=true)]
		public sealed partial class MagnusModels : global::Java.Lang.Enum {

			/// <summary>
			/// Each constant is a static getter over the Java enum field of the same name. Nothing
			/// is cached in C#, so every access does a JNI static-field read and wraps the result.
			/// </summary>
			[Register ("MODEL_401")]
			public static global::TalviRio.UgiRfMicron.MagnusModels Model401 {
				get {
					const string __id = "MODEL_401.Lcom/dratanex/api/UgiRfMicron$MagnusModels;";

					// The id is the field name plus its JNI type descriptor. The descriptor names
					// the enum class itself, so the lookup finds the static field of that type.
					var __v = _members.StaticFields.GetObjectValue (__id);
					// TransferLocalRef gives the wrapper ownership of the local reference the
					// field read returned.
					return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfMicron.MagnusModels> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("MODEL_402")]
			public static global::TalviRio.UgiRfMicron.MagnusModels Model402 {
				get {
					const string __id = "MODEL_402.Lcom/dratanex/api/UgiRfMicron$MagnusModels;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfMicron.MagnusModels> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("MODEL_403")]
			public static global::TalviRio.UgiRfMicron.MagnusModels Model403 {
				get {
					const string __id = "MODEL_403.Lcom/dratanex/api/UgiRfMicron$MagnusModels;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfMicron.MagnusModels> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// The member table for the nested enum is separate from the outer class's, because JNI
			/// addresses the nested class by its own name with a $ separator.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/UgiRfMicron$MagnusModels", typeof (global::TalviRio.UgiRfMicron.MagnusModels));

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

			/// <summary>
			/// Internal, so C# code cannot make new enum values. Only the runtime wraps the
			/// existing Java constants through this constructor.
			/// </summary>
			internal MagnusModels (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

		}

		[Register ("com/dratanex/api/UgiRfMicron$RssiLimitTypes", DoNotGenerateAcw=true)]
		public sealed partial class RssiLimitTypes : global::Java.Lang.Enum {

			/// <summary>
			/// The three limit types map one to one onto Java constants of the same names. The two
			/// comparison values and None are all plain field reads like the model constants above.
			/// </summary>
			[Register ("NONE")]
			public static global::TalviRio.UgiRfMicron.RssiLimitTypes None {
				get {
					const string __id = "NONE.Lcom/dratanex/api/UgiRfMicron$RssiLimitTypes;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfMicron.RssiLimitTypes> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("LESS_THAN_OR_EQUAL")]
			public static global::TalviRio.UgiRfMicron.RssiLimitTypes LessThanOrEqual {
				get {
					const string __id = "LESS_THAN_OR_EQUAL.Lcom/dratanex/api/UgiRfMicron$RssiLimitTypes;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfMicron.RssiLimitTypes> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("GREATER_THAN_OR_EQUAL")]
			public static global::TalviRio.UgiRfMicron.RssiLimitTypes GreaterThanOrEqual {
				get {
					const string __id = "GREATER_THAN_OR_EQUAL.Lcom/dratanex/api/UgiRfMicron$RssiLimitTypes;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfMicron.RssiLimitTypes> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/UgiRfMicron$RssiLimitTypes", typeof (global::TalviRio.UgiRfMicron.RssiLimitTypes));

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

			internal RssiLimitTypes (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

		}

		/// <summary>
		/// The outer class's member table, used by the static helpers below. It is kept apart from
		/// the two enum tables.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/UgiRfMicron", typeof (global::TalviRio.UgiRfMicron));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Report this class's Java class handle and managed type to the runtime, which compares
		/// them with an instance's actual type when it picks how to dispatch.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java instance that already exists. The handle and its
		/// ownership pass straight to the base wrapper.
		/// </summary>
		protected UgiRfMicron (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// The JNI signature lists four parameters: a configuration, the model enum, the limit-type
		/// enum and an int (I). It returns a configuration. For example,
		/// ConfigToReadMagnusSensorValue(cfg, MagnusModels.Model402, RssiLimitTypes.None, 5) sends
		/// three object handles and the int 5.
		/// </summary>
		[Register ("configToReadMagnusSensorValue", "(Lcom/dratanex/api/UgiRfidConfiguration;Lcom/dratanex/api/UgiRfMicron$MagnusModels;Lcom/dratanex/api/UgiRfMicron$RssiLimitTypes;I)Lcom/dratanex/api/UgiRfidConfiguration;", "")]
		public static unsafe global::TalviRio.UgiRfidConfiguration ConfigToReadMagnusSensorValue (global::TalviRio.UgiRfidConfiguration p0, global::TalviRio.UgiRfMicron.MagnusModels p1, global::TalviRio.UgiRfMicron.RssiLimitTypes p2, int p3)
		{
			const string __id = "configToReadMagnusSensorValue.(Lcom/dratanex/api/UgiRfidConfiguration;Lcom/dratanex/api/UgiRfMicron$MagnusModels;Lcom/dratanex/api/UgiRfMicron$RssiLimitTypes;I)Lcom/dratanex/api/UgiRfidConfiguration;";
			try {
				// The four arguments sit on the stack, which avoids a heap allocation for each
				// call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				// A null C# argument is sent as a zero handle, which Java receives as null. The
				// same holds for every object argument in this class.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				// The int goes by value and has no handle, so it needs no KeepAlive below.
				__args [3] = new JniArgumentValue (p3);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The returned configuration is a new wrapper over whatever object Java returns. A
				// null result gives null.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Each wrapper stays reachable until the call has returned, so its finalizer
				// cannot release the Java reference whose raw handle was copied into the argument
				// block.
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
				global::System.GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Takes one per-read data object and returns the Java int result as is, with no conversion
		/// or range check on the C# side.
		/// </summary>
		[Register ("getMagnusSensorCode", "(Lcom/dratanex/api/UgiInventory$DetailedPerReadData;)I", "")]
		public static unsafe int GetMagnusSensorCode (global::TalviRio.UgiInventory.DetailedPerReadData p0)
		{
			const string __id = "getMagnusSensorCode.(Lcom/dratanex/api/UgiInventory$DetailedPerReadData;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// InvokeInt32Method returns the primitive directly, so there is no reference to
				// take over, unlike the object-returning helpers.
				var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		[Register ("getMagnusOnChipRssi", "(Lcom/dratanex/api/UgiInventory$DetailedPerReadData;)I", "")]
		public static unsafe int GetMagnusOnChipRssi (global::TalviRio.UgiInventory.DetailedPerReadData p0)
		{
			const string __id = "getMagnusOnChipRssi.(Lcom/dratanex/api/UgiInventory$DetailedPerReadData;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Takes one configuration and returns a configuration object from Java.
		/// </summary>
		[Register ("configToReadMagnusTemperature", "(Lcom/dratanex/api/UgiRfidConfiguration;)Lcom/dratanex/api/UgiRfidConfiguration;", "")]
		public static unsafe global::TalviRio.UgiRfidConfiguration ConfigToReadMagnusTemperature (global::TalviRio.UgiRfidConfiguration p0)
		{
			const string __id = "configToReadMagnusTemperature.(Lcom/dratanex/api/UgiRfidConfiguration;)Lcom/dratanex/api/UgiRfidConfiguration;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Needs both the tag and its per-read data, in that order, matching the JNI signature. It
		/// returns a Java double.
		/// </summary>
		[Register ("getMagnusTemperature", "(Lcom/dratanex/api/UgiTag;Lcom/dratanex/api/UgiInventory$DetailedPerReadData;)D", "")]
		public static unsafe double GetMagnusTemperature (global::TalviRio.UgiTag p0, global::TalviRio.UgiInventory.DetailedPerReadData p1)
		{
			const string __id = "getMagnusTemperature.(Lcom/dratanex/api/UgiTag;Lcom/dratanex/api/UgiInventory$DetailedPerReadData;)D";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// The double comes back by value. Both object arguments are kept alive in the
				// finally block below.
				var __rm = _members.StaticMethods.InvokeDoubleMethod (__id, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
			}
		}

	}

}

