/*
 * Lets managed code use the Java Ugi class's nested enums, its battery status and speaker tone
 * classes, and its callback interfaces through JNI. The enum classes and BatteryInfo read Java
 * static or instance fields on every access, through a JniPeerMembers cache kept per type. Each
 * invoker class lets managed code call a Java object that implements one callback interface. Its
 * constructor checks the object's class and pins that class with a global reference, and each call
 * looks up a method ID once, caches it, and then invokes it. Calls from Java arrive in static n_
 * methods, which find the managed implementation and forward the converted arguments.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace TalviRio {

	// Members of com/dratanex/api/Ugi that no other piece holds: its nested enums and types,
	// the callback interfaces named by the other pieces, and the interface invokers.
	public partial class Ugi {

		/// <summary>
		/// Managed peer of a Java enum nested in Ugi. It declares no constants here, so instances
		/// only come from wrapping an existing Java reference, through the internal constructor or
		/// GetObject.
		/// </summary>
		[Register ("com/dratanex/api/Ugi$AudioConfigurationSource", DoNotGenerateAcw=true)]
		public sealed class AudioConfigurationSource : global::Java.Lang.Enum {

			/// <summary>
			/// JNI cache for this type, keyed by the Java class name. The field and method
			/// accessors of this type resolve their IDs through it, and ThresholdClass and
			/// ThresholdType read from it.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/Ugi$AudioConfigurationSource", typeof (global::TalviRio.Ugi.AudioConfigurationSource));

			/// <summary>
			/// Raw handle of the Java class as resolved by _members, for code that needs a plain
			/// IntPtr class reference.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Gives the base Java.Lang.Object this type's member cache, so member lookups made
			/// through the base class go to this enum's class.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// ThresholdClass and ThresholdType tell the base Java.Lang.Object which Java class and
			/// managed type this peer belongs to. Both come from the shared static _members, so
			/// every instance reports the same pair.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java reference. transfer says whether this wrapper takes over a
			/// local or global reference or leaves ownership with the caller. The constructor is
			/// internal, so code outside the assembly cannot build these peers from raw handles.
			/// </summary>
			internal AudioConfigurationSource (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

		}

		/// <summary>
		/// Managed peer of the Java jack location enum, with the two constants TOP and BOTTOM and a
		/// static conversion from an int.
		/// </summary>
		[Register ("com/dratanex/api/Ugi$AudioJackLocation", DoNotGenerateAcw=true)]
		public sealed class AudioJackLocation : global::Java.Lang.Enum {

			/// <summary>
			/// Each read goes back to Java. The id is the field name followed by its JNI type
			/// signature, and _members resolves the field ID under that key. This getter does not
			/// keep the returned object between calls.
			/// </summary>
			[Register ("TOP")]
			public static global::TalviRio.Ugi.AudioJackLocation Top {
				get {
					const string __id = "TOP.Lcom/dratanex/api/Ugi$AudioJackLocation;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					// GetObjectValue yields a local reference. TransferLocalRef makes GetObject
					// responsible for releasing it, which is why no DeleteLocalRef follows.
					return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.AudioJackLocation> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Same lookup as Top, but for the BOTTOM static field. The signature part of the id
			/// must match the Java field's type exactly, or the field lookup fails at run time.
			/// </summary>
			[Register ("BOTTOM")]
			public static global::TalviRio.Ugi.AudioJackLocation Bottom {
				get {
					const string __id = "BOTTOM.Lcom/dratanex/api/Ugi$AudioJackLocation;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.AudioJackLocation> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// This is declared after the properties that use it, which is fine: a static readonly
			/// initializer runs in the type initializer, before any static member of the class is
			/// first used.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/Ugi$AudioJackLocation", typeof (global::TalviRio.Ugi.AudioJackLocation));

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

			internal AudioJackLocation (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// The Register entry binds this method to the Java static fromInt, which takes one int
			/// and returns this enum type. The mapping from int to constant lives entirely in Java,
			/// and this wrapper passes p0 through without any range check.
			/// </summary>
			[Register ("fromInt", "(I)Lcom/dratanex/api/Ugi$AudioJackLocation;", "")]
			public static unsafe global::TalviRio.Ugi.AudioJackLocation FromInt (int p0)
			{
				const string __id = "fromInt.(I)Lcom/dratanex/api/Ugi$AudioJackLocation;";
				try {
					// A one-slot argument buffer on the stack, valid only for this call, that
					// holds p0 as a JNI int.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (p0);
					// Resolves the static method by its name-plus-signature id through _members
					// and calls it. The result is a local reference to whatever enum object Java
					// returned.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					// As with the field getters, TransferLocalRef hands the local reference to
					// GetObject, which owns and releases it.
					return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.AudioJackLocation> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

		}

		/// <summary>
		/// Managed peer of another Java enum nested in Ugi. Like AudioConfigurationSource, it
		/// declares no constants here and only provides the JNI plumbing for wrapping existing
		/// references.
		/// </summary>
		[Register ("com/dratanex/api/Ugi$CompatibilityValues", DoNotGenerateAcw=true)]
		public sealed class CompatibilityValues : global::Java.Lang.Enum {

			/// <summary>
			/// Cache for the CompatibilityValues Java class. Each enum keeps its own cache, because
			/// each cache is keyed by its own class name.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/Ugi$CompatibilityValues", typeof (global::TalviRio.Ugi.CompatibilityValues));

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

			internal CompatibilityValues (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

		}

		/// <summary>
		/// Managed peer of the connection state enum. Its constants are what
		/// IConnectionStateListener.ConnectionStateChanged receives and what the periodic report
		/// callback gets as its first argument.
		/// </summary>
		[Register ("com/dratanex/api/Ugi$ConnectionStates", DoNotGenerateAcw=true)]
		public sealed class ConnectionStates : global::Java.Lang.Enum {

			/// <summary>
			/// The id pairs the Java field name with this enum's own signature. Naming a different
			/// class in the signature would make the lookup fail at run time.
			/// </summary>
			[Register ("NOT_CONNECTED")]
			public static global::TalviRio.Ugi.ConnectionStates NotConnected {
				get {
					const string __id = "NOT_CONNECTED.Lcom/dratanex/api/Ugi$ConnectionStates;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.ConnectionStates> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// CONNECTING is read the same way as NOT_CONNECTED. _members keeps the resolved field
			/// ID after the first lookup, but the value itself is fetched from Java on every call.
			/// </summary>
			[Register ("CONNECTING")]
			public static global::TalviRio.Ugi.ConnectionStates Connecting {
				get {
					const string __id = "CONNECTING.Lcom/dratanex/api/Ugi$ConnectionStates;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.ConnectionStates> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// The managed name is the Pascal-case form given in the Register attribute, while the
			/// id string must keep the Java spelling INCOMPATIBLE_READER.
			/// </summary>
			[Register ("INCOMPATIBLE_READER")]
			public static global::TalviRio.Ugi.ConnectionStates IncompatibleReader {
				get {
					const string __id = "INCOMPATIBLE_READER.Lcom/dratanex/api/Ugi$ConnectionStates;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.ConnectionStates> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Cache for the ConnectionStates class. It is initialized before any of the three
			/// static getters above first runs.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/Ugi$ConnectionStates", typeof (global::TalviRio.Ugi.ConnectionStates));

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
			/// Instances are only built around existing references, which is how values reach
			/// listeners: the n_ callback methods further down wrap incoming handles with
			/// GetObject.
			/// </summary>
			internal ConnectionStates (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

		}

		/// <summary>
		/// Managed peer of the Java enum passed to ISetGrokkerPasswordCompletion.Exec. It exposes
		/// five constants, each read from a Java static field.
		/// </summary>
		[Register ("com/dratanex/api/Ugi$GrokkerPasswordReturnValues", DoNotGenerateAcw=true)]
		public sealed class GrokkerPasswordReturnValues : global::Java.Lang.Enum {

			/// <summary>
			/// SUCCESS is looked up by name and signature in this enum's own class, so it is a
			/// separate object from any same-named constant in another enum.
			/// </summary>
			[Register ("SUCCESS")]
			public static global::TalviRio.Ugi.GrokkerPasswordReturnValues Success {
				get {
					const string __id = "SUCCESS.Lcom/dratanex/api/Ugi$GrokkerPasswordReturnValues;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.GrokkerPasswordReturnValues> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// NOT_AUTHENTICATED. The getters in this class all follow the same fetch-and-wrap
			/// steps and differ only in the id string.
			/// </summary>
			[Register ("NOT_AUTHENTICATED")]
			public static global::TalviRio.Ugi.GrokkerPasswordReturnValues NotAuthenticated {
				get {
					const string __id = "NOT_AUTHENTICATED.Lcom/dratanex/api/Ugi$GrokkerPasswordReturnValues;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.GrokkerPasswordReturnValues> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// WRONG_PASSWORD, read fresh from the Java static field on each access.
			/// </summary>
			[Register ("WRONG_PASSWORD")]
			public static global::TalviRio.Ugi.GrokkerPasswordReturnValues WrongPassword {
				get {
					const string __id = "WRONG_PASSWORD.Lcom/dratanex/api/Ugi$GrokkerPasswordReturnValues;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.GrokkerPasswordReturnValues> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// NO_PASSWORD_SET. The local reference from GetObjectValue is handed to GetObject,
			/// which releases it.
			/// </summary>
			[Register ("NO_PASSWORD_SET")]
			public static global::TalviRio.Ugi.GrokkerPasswordReturnValues NoPasswordSet {
				get {
					const string __id = "NO_PASSWORD_SET.Lcom/dratanex/api/Ugi$GrokkerPasswordReturnValues;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.GrokkerPasswordReturnValues> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// This NOT_CONNECTED belongs to GrokkerPasswordReturnValues. It is a different Java
			/// type and object from ConnectionStates.NotConnected, so the two are not
			/// interchangeable and never compare equal.
			/// </summary>
			[Register ("NOT_CONNECTED")]
			public static global::TalviRio.Ugi.GrokkerPasswordReturnValues NotConnected {
				get {
					const string __id = "NOT_CONNECTED.Lcom/dratanex/api/Ugi$GrokkerPasswordReturnValues;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.GrokkerPasswordReturnValues> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Cache keyed by this enum's class name. The five getters above resolve their field
			/// IDs through it.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/Ugi$GrokkerPasswordReturnValues", typeof (global::TalviRio.Ugi.GrokkerPasswordReturnValues));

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

			internal GrokkerPasswordReturnValues (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

		}

		/// <summary>
		/// Managed view of a Java battery status object. Every property reads one Java instance
		/// field of this object through JNI, so a value reflects the Java object at the moment of
		/// the read. Two reads can differ if the Java side changes the field in between.
		/// </summary>
		[Register ("com/dratanex/api/Ugi$BatteryInfo", DoNotGenerateAcw=true)]
		public class BatteryInfo : global::Java.Lang.Object {

			/// <summary>
			/// Reads the boolean field canScan of this instance. The id is the field name plus the
			/// JNI type Z; if that type did not match the Java field's type, the lookup would fail.
			/// </summary>
			[Register ("canScan")]
			public bool CanScan {
				get {
					const string __id = "canScan.Z";

					return _members.InstanceFields.GetBooleanValue (__id, this);
				}
			}

			/// <summary>
			/// externalPowerIsConnected, a boolean field read live from the Java object on each
			/// access.
			/// </summary>
			[Register ("externalPowerIsConnected")]
			public bool ExternalPowerIsConnected {
				get {
					const string __id = "externalPowerIsConnected.Z";

					return _members.InstanceFields.GetBooleanValue (__id, this);
				}
			}

			/// <summary>
			/// isCharging. The managed property keeps the Java field name in Pascal case, and that
			/// name already starts with Is.
			/// </summary>
			[Register ("isCharging")]
			public bool IsCharging {
				get {
					const string __id = "isCharging.Z";

					return _members.InstanceFields.GetBooleanValue (__id, this);
				}
			}

			/// <summary>
			/// temperatureAtOrAboveThreshold. The temperature flags are separate Java fields;
			/// nothing here derives one from another or checks that they agree.
			/// </summary>
			[Register ("temperatureAtOrAboveThreshold")]
			public bool TemperatureAtOrAboveThreshold {
				get {
					const string __id = "temperatureAtOrAboveThreshold.Z";

					return _members.InstanceFields.GetBooleanValue (__id, this);
				}
			}

			/// <summary>
			/// temperatureWithin5DegreesOfThreshold, a boolean field read independently of the
			/// other temperature flags.
			/// </summary>
			[Register ("temperatureWithin5DegreesOfThreshold")]
			public bool TemperatureWithin5DegreesOfThreshold {
				get {
					const string __id = "temperatureWithin5DegreesOfThreshold.Z";

					return _members.InstanceFields.GetBooleanValue (__id, this);
				}
			}

			/// <summary>
			/// temperatureWithin10DegreesOfThreshold, read the same way. The id suffix Z marks a
			/// Java boolean.
			/// </summary>
			[Register ("temperatureWithin10DegreesOfThreshold")]
			public bool TemperatureWithin10DegreesOfThreshold {
				get {
					const string __id = "temperatureWithin10DegreesOfThreshold.Z";

					return _members.InstanceFields.GetBooleanValue (__id, this);
				}
			}

			/// <summary>
			/// temperatureWithin20DegreesOfThreshold. Like the other flags, it is not cached on the
			/// managed side.
			/// </summary>
			[Register ("temperatureWithin20DegreesOfThreshold")]
			public bool TemperatureWithin20DegreesOfThreshold {
				get {
					const string __id = "temperatureWithin20DegreesOfThreshold.Z";

					return _members.InstanceFields.GetBooleanValue (__id, this);
				}
			}

			/// <summary>
			/// minutesRemaining as a Java int (signature I). It is returned unchanged, so whatever
			/// value Java holds, negative numbers included, reaches the caller as is.
			/// </summary>
			[Register ("minutesRemaining")]
			public int MinutesRemaining {
				get {
					const string __id = "minutesRemaining.I";

					return _members.InstanceFields.GetInt32Value (__id, this);
				}
			}

			/// <summary>
			/// percentRemaining as a Java int. This getter does no clamping, so a value outside 0
			/// to 100 would reach the caller unchanged.
			/// </summary>
			[Register ("percentRemaining")]
			public int PercentRemaining {
				get {
					const string __id = "percentRemaining.I";

					return _members.InstanceFields.GetInt32Value (__id, this);
				}
			}

			/// <summary>
			/// voltage as a Java double (signature D), returned without any unit conversion.
			/// </summary>
			[Register ("voltage")]
			public double Voltage {
				get {
					const string __id = "voltage.D";

					return _members.InstanceFields.GetDoubleValue (__id, this);
				}
			}

			/// <summary>
			/// Shared cache for BatteryInfo. Its InstanceFields resolves each field ID once and
			/// uses that ID for every instance.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/Ugi$BatteryInfo", typeof (global::TalviRio.Ugi.BatteryInfo));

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
			/// The constructor is protected, so managed code does not create BatteryInfo directly.
			/// Wrappers are made around existing Java objects.
			/// </summary>
			protected BatteryInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

		}

		/// <summary>
		/// Managed peer of a Java speaker tone object. Only the JNI plumbing is present; no fields
		/// or methods are exposed here.
		/// </summary>
		[Register ("com/dratanex/api/Ugi$SpeakerTone", DoNotGenerateAcw=true)]
		public class SpeakerTone : global::Java.Lang.Object {

			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/Ugi$SpeakerTone", typeof (global::TalviRio.Ugi.SpeakerTone));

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

			protected SpeakerTone (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

		}

		/// <summary>
		/// Callback that receives a GrokkerPasswordReturnValues. The third Register argument names
		/// the invoker class that wraps a Java implementation whenever one is handed to managed
		/// code as this interface.
		/// </summary>
		[Register ("com/dratanex/api/Ugi$SetGrokkerPasswordCompletion", "", "TalviRio.Ugi/ISetGrokkerPasswordCompletionInvoker")]
		public interface ISetGrokkerPasswordCompletion : IJavaObject, IDisposable {

			/// <summary>
			/// The connector string after the signature names the static handler on the invoker.
			/// That handler supplies the native delegate used when a managed class implements this
			/// interface for Java.
			/// </summary>
			[Register ("exec", "(Lcom/dratanex/api/Ugi$GrokkerPasswordReturnValues;)V", "GetExec_Lcom_dratanex_api_Ugi_GrokkerPasswordReturnValues_Handler:TalviRio.Ugi/ISetGrokkerPasswordCompletionInvoker, TalviRio")]
			void Exec (global::TalviRio.Ugi.GrokkerPasswordReturnValues p0);

		}

		/// <summary>
		/// Callback with a single boolean. ISetRegionCompletion, ITuneAntennaCompletion and several
		/// invoker-only callbacks below share this shape, but each is bound to its own Java
		/// interface.
		/// </summary>
		[Register ("com/dratanex/api/Ugi$ResetGrokkerCompletion", "", "TalviRio.Ugi/IResetGrokkerCompletionInvoker")]
		public interface IResetGrokkerCompletion : IJavaObject, IDisposable {

			/// <summary>
			/// The connector points to GetExec_ZHandler on this interface's own invoker. Other
			/// boolean callbacks use a handler of the same name on their own invoker classes.
			/// </summary>
			[Register ("exec", "(Z)V", "GetExec_ZHandler:TalviRio.Ugi/IResetGrokkerCompletionInvoker, TalviRio")]
			void Exec (bool p0);

		}

		/// <summary>
		/// This is a separate Java interface from IResetGrokkerCompletion despite the identical
		/// (Z)V shape, so an implementation of one cannot be passed where the other is expected.
		/// </summary>
		[Register ("com/dratanex/api/Ugi$SetRegionCompletion", "", "TalviRio.Ugi/ISetRegionCompletionInvoker")]
		public interface ISetRegionCompletion : IJavaObject, IDisposable {

			/// <summary>
			/// Bound to exec(boolean) on the Java SetRegionCompletion interface.
			/// </summary>
			[Register ("exec", "(Z)V", "GetExec_ZHandler:TalviRio.Ugi/ISetRegionCompletionInvoker, TalviRio")]
			void Exec (bool p0);

		}

		/// <summary>
		/// Callback that receives a status report: a ConnectionStates value, an OngoingOperations
		/// value, nine booleans, an int and a string, in that JNI order.
		/// </summary>
		[Register ("com/dratanex/api/Ugi$ReportConnectionStateAndBatteryInfoPeriodicallyCallback", "", "TalviRio.Ugi/IReportConnectionStateAndBatteryInfoPeriodicallyCallbackInvoker")]
		public interface IReportConnectionStateAndBatteryInfoPeriodicallyCallback : IJavaObject, IDisposable {

			/// <summary>
			/// The signature lists nine Z entries, one for each of p2 through p10. JNI passes
			/// arguments by position, so the parameter order must match the signature exactly.
			/// </summary>
			[Register ("exec", "(Lcom/dratanex/api/Ugi$ConnectionStates;Lcom/dratanex/api/Ugi$OngoingOperations;ZZZZZZZZZILjava/lang/String;)V", "GetExec_Lcom_dratanex_api_Ugi_ConnectionStates_Lcom_dratanex_api_Ugi_OngoingOperations_ZZZZZZZZZILjava_lang_String_Handler:TalviRio.Ugi/IReportConnectionStateAndBatteryInfoPeriodicallyCallbackInvoker, TalviRio")]
			void Exec (global::TalviRio.Ugi.ConnectionStates p0, global::TalviRio.Ugi.OngoingOperations p1, bool p2, bool p3, bool p4, bool p5, bool p6, bool p7, bool p8, bool p9, bool p10, int p11, string p12);

		}

		/// <summary>
		/// Callback that receives a single TestConnectionResults object.
		/// </summary>
		[Register ("com/dratanex/api/Ugi$TestConnectionCompletion", "", "TalviRio.Ugi/ITestConnectionCompletionInvoker")]
		public interface ITestConnectionCompletion : IJavaObject, IDisposable {

			/// <summary>
			/// Bound to exec taking one TestConnectionResults reference and returning nothing.
			/// </summary>
			[Register ("exec", "(Lcom/dratanex/api/Ugi$TestConnectionResults;)V", "GetExec_Lcom_dratanex_api_Ugi_TestConnectionResults_Handler:TalviRio.Ugi/ITestConnectionCompletionInvoker, TalviRio")]
			void Exec (global::TalviRio.Ugi.TestConnectionResults p0);

		}

		/// <summary>
		/// Callback that receives one int, per its (I)V signature.
		/// </summary>
		[Register ("com/dratanex/api/Ugi$TestConnectionProgressCompletion", "", "TalviRio.Ugi/ITestConnectionProgressCompletionInvoker")]
		public interface ITestConnectionProgressCompletion : IJavaObject, IDisposable {

			[Register ("exec", "(I)V", "GetExec_IHandler:TalviRio.Ugi/ITestConnectionProgressCompletionInvoker, TalviRio")]
			void Exec (int p0);

		}

		/// <summary>
		/// Boolean-result callback bound to its own Java interface.
		/// </summary>
		[Register ("com/dratanex/api/Ugi$TuneAntennaCompletion", "", "TalviRio.Ugi/ITuneAntennaCompletionInvoker")]
		public interface ITuneAntennaCompletion : IJavaObject, IDisposable {

			[Register ("exec", "(Z)V", "GetExec_ZHandler:TalviRio.Ugi/ITuneAntennaCompletionInvoker, TalviRio")]
			void Exec (bool p0);

		}

		/// <summary>
		/// Unlike the other callbacks here, Exec returns a value: the (IIII)Z signature takes four
		/// ints and hands a boolean back to the Java caller.
		/// </summary>
		[Register ("com/dratanex/api/Ugi$TuneAntennaOneFrequencyTunedCompletion", "", "TalviRio.Ugi/ITuneAntennaOneFrequencyTunedCompletionInvoker")]
		public interface ITuneAntennaOneFrequencyTunedCompletion : IJavaObject, IDisposable {

			[Register ("exec", "(IIII)Z", "GetExec_IIIIHandler:TalviRio.Ugi/ITuneAntennaOneFrequencyTunedCompletionInvoker, TalviRio")]
			bool Exec (int p0, int p1, int p2, int p3);

		}

		/// <summary>
		/// Wraps a Java object that implements the password completion interface, so managed code
		/// can call its exec method. Instances come from GetObject, or from the runtime when a Java
		/// reference has to be used as ISetGrokkerPasswordCompletion.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/Ugi$SetGrokkerPasswordCompletion", DoNotGenerateAcw=true)]
		internal class ISetGrokkerPasswordCompletionInvoker : global::Java.Lang.Object, global::TalviRio.Ugi.ISetGrokkerPasswordCompletion {

			/// <summary>
			/// Cache for the interface class itself. java_class_ref reads the interface class from
			/// it, and only the instance check in Validate uses that value.
			/// </summary>
			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/Ugi$SetGrokkerPasswordCompletion", typeof (ISetGrokkerPasswordCompletionInvoker));

			/// <summary>
			/// Static and shared by all instances, this is the Java interface class, unlike
			/// class_ref, which holds each wrapped object's concrete class.
			/// </summary>
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Hands the base class this invoker's cache, which is keyed by the interface rather
			/// than by the wrapped object's class.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Unlike the enum peers, ThresholdClass here is the concrete class of the wrapped
			/// object, taken from the per-instance class_ref. It is IntPtr.Zero once Dispose has
			/// run.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Global reference to the wrapped object's concrete class. The constructor creates it,
			/// Dispose releases it, and method IDs are looked up against it.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Returns the managed object for a handle, typed as the interface. transfer decides
			/// who releases the reference.
			/// </summary>
			public static ISetGrokkerPasswordCompletion GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<ISetGrokkerPasswordCompletion> (handle, transfer);
			}

			/// <summary>
			/// Runs as the argument to the base constructor, so a handle whose object does not
			/// implement the Java interface throws InvalidCastException before any wrapper state is
			/// built. The message names the object's actual Java class and the interface it was
			/// expected to implement.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.Ugi.SetGrokkerPasswordCompletion"));
				return handle;
			}

			/// <summary>
			/// Releases class_ref before the base disposal. The zero check and the reset make a
			/// second Dispose skip DeleteGlobalRef rather than delete the same global reference
			/// twice.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// After Validate passes, the object's class is fetched as a local reference and
			/// promoted to a global one, so it outlives the current JNI frame. The local reference
			/// is then deleted at once.
			/// </summary>
			public ISetGrokkerPasswordCompletionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Static delegate shared by all instances, created the first time the runtime asks for
			/// the handler.
			/// </summary>
			static Delegate cb_exec_Lcom_dratanex_api_Ugi_GrokkerPasswordReturnValues_;
#pragma warning disable 0169
			/// <summary>
			/// The interface method's Register attribute names this method, and the runtime reaches
			/// it by that name. It wraps n_Exec in a delegate with the JNI shape (environment,
			/// this, argument) and reuses it on later requests.
			/// </summary>
			static Delegate GetExec_Lcom_dratanex_api_Ugi_GrokkerPasswordReturnValues_Handler ()
			{
				if (cb_exec_Lcom_dratanex_api_Ugi_GrokkerPasswordReturnValues_ == null)
					cb_exec_Lcom_dratanex_api_Ugi_GrokkerPasswordReturnValues_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Exec_Lcom_dratanex_api_Ugi_GrokkerPasswordReturnValues_);
				return cb_exec_Lcom_dratanex_api_Ugi_GrokkerPasswordReturnValues_;
			}

			/// <summary>
			/// Entry point when Java calls exec on an object implemented in managed code. It finds
			/// the managed object for native__this, wraps the enum argument and forwards it.
			/// DoNotTransfer is used because both references belong to the Java caller's frame.
			/// </summary>
			static void n_Exec_Lcom_dratanex_api_Ugi_GrokkerPasswordReturnValues_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::TalviRio.Ugi.ISetGrokkerPasswordCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.ISetGrokkerPasswordCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::TalviRio.Ugi.GrokkerPasswordReturnValues p0 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.GrokkerPasswordReturnValues> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.Exec (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID cached per instance; it stays zero until the first Exec call on this
			/// invoker.
			/// </summary>
			IntPtr id_exec_Lcom_dratanex_api_Ugi_GrokkerPasswordReturnValues_;
			/// <summary>
			/// Calls Java exec on the wrapped object. It looks up the method ID on class_ref once,
			/// packs the enum peer into a one-slot JValue buffer on the stack, and makes a void
			/// call.
			/// </summary>
			public unsafe void Exec (global::TalviRio.Ugi.GrokkerPasswordReturnValues p0)
			{
				if (id_exec_Lcom_dratanex_api_Ugi_GrokkerPasswordReturnValues_ == IntPtr.Zero)
					id_exec_Lcom_dratanex_api_Ugi_GrokkerPasswordReturnValues_ = JNIEnv.GetMethodID (class_ref, "exec", "(Lcom/dratanex/api/Ugi$GrokkerPasswordReturnValues;)V");
				// The JValue takes the peer's existing handle, so no new reference is created and
				// nothing needs freeing after the call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_exec_Lcom_dratanex_api_Ugi_GrokkerPasswordReturnValues_, __args);
			}

		}

		/// <summary>
		/// Wraps a Java ResetGrokkerCompletion object. It has the same layout as the password
		/// invoker, but exec takes a single boolean.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/Ugi$ResetGrokkerCompletion", DoNotGenerateAcw=true)]
		internal class IResetGrokkerCompletionInvoker : global::Java.Lang.Object, global::TalviRio.Ugi.IResetGrokkerCompletion {

			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/Ugi$ResetGrokkerCompletion", typeof (IResetGrokkerCompletionInvoker));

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

			/// <summary>
			/// Set by the constructor, this holds a global reference until Dispose.
			/// </summary>
			IntPtr class_ref;

			public static IResetGrokkerCompletion GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IResetGrokkerCompletion> (handle, transfer);
			}

			/// <summary>
			/// Rejects any handle whose object is not an instance of the Java
			/// ResetGrokkerCompletion interface, before the base constructor runs.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.Ugi.ResetGrokkerCompletion"));
				return handle;
			}

			/// <summary>
			/// Deletes the pinned class reference once. A repeat call finds class_ref already zero
			/// and skips the delete.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Pins the wrapped object's class so that method IDs looked up against it remain valid
			/// for the invoker's lifetime.
			/// </summary>
			public IResetGrokkerCompletionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Shared across instances of this invoker only. The cb_exec_Z fields in the other
			/// invoker classes are independent of this one.
			/// </summary>
			static Delegate cb_exec_Z;
#pragma warning disable 0169
			/// <summary>
			/// The Action takes a plain bool, because a JNI boolean arrives by value and there is
			/// no handle to wrap.
			/// </summary>
			static Delegate GetExec_ZHandler ()
			{
				if (cb_exec_Z == null)
					cb_exec_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_Exec_Z);
				return cb_exec_Z;
			}

			/// <summary>
			/// Only the this-reference needs wrapping; p0 is forwarded as it arrived.
			/// </summary>
			static void n_Exec_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::TalviRio.Ugi.IResetGrokkerCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IResetGrokkerCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.Exec (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Per-instance ID for exec(Z)V. Each invoker resolves it against its own object's
			/// class.
			/// </summary>
			IntPtr id_exec_Z;
			/// <summary>
			/// Passes the bool in one JValue. No local references are created, so no cleanup step
			/// follows.
			/// </summary>
			public unsafe void Exec (bool p0)
			{
				if (id_exec_Z == IntPtr.Zero)
					id_exec_Z = JNIEnv.GetMethodID (class_ref, "exec", "(Z)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_exec_Z, __args);
			}

		}

		/// <summary>
		/// Invoker for SetRegionCompletion. It is built like the ResetGrokkerCompletion invoker but
		/// validated against a different Java interface.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/Ugi$SetRegionCompletion", DoNotGenerateAcw=true)]
		internal class ISetRegionCompletionInvoker : global::Java.Lang.Object, global::TalviRio.Ugi.ISetRegionCompletion {

			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/Ugi$SetRegionCompletion", typeof (ISetRegionCompletionInvoker));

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

			public static ISetRegionCompletion GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<ISetRegionCompletion> (handle, transfer);
			}

			/// <summary>
			/// The check here uses the SetRegionCompletion class, so an object that implements only
			/// ResetGrokkerCompletion is refused even though its exec has the same signature.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.Ugi.SetRegionCompletion"));
				return handle;
			}

			/// <summary>
			/// Frees class_ref before the base disposal; a later call sees zero and does nothing
			/// more here.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Same constructor steps as the other invokers: validate, then pin the concrete class
			/// with a global reference and drop the local one.
			/// </summary>
			public ISetRegionCompletionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_exec_Z;
#pragma warning disable 0169
			/// <summary>
			/// Builds the delegate for exec(Z)V the first time it is asked for and returns the
			/// cached one after that.
			/// </summary>
			static Delegate GetExec_ZHandler ()
			{
				if (cb_exec_Z == null)
					cb_exec_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_Exec_Z);
				return cb_exec_Z;
			}

			/// <summary>
			/// Forwards a Java exec(boolean) call to the managed SetRegionCompletion
			/// implementation.
			/// </summary>
			static void n_Exec_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::TalviRio.Ugi.ISetRegionCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.ISetRegionCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.Exec (p0);
			}
#pragma warning restore 0169

			IntPtr id_exec_Z;
			/// <summary>
			/// Calls exec(Z)V on the Java object, looking up the method ID on the first call only.
			/// </summary>
			public unsafe void Exec (bool p0)
			{
				if (id_exec_Z == IntPtr.Zero)
					id_exec_Z = JNIEnv.GetMethodID (class_ref, "exec", "(Z)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_exec_Z, __args);
			}

		}

		/// <summary>
		/// Invoker for TestConnectionCompletion, whose exec takes a TestConnectionResults object.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/Ugi$TestConnectionCompletion", DoNotGenerateAcw=true)]
		internal class ITestConnectionCompletionInvoker : global::Java.Lang.Object, global::TalviRio.Ugi.ITestConnectionCompletion {

			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/Ugi$TestConnectionCompletion", typeof (ITestConnectionCompletionInvoker));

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

			public static ITestConnectionCompletion GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<ITestConnectionCompletion> (handle, transfer);
			}

			/// <summary>
			/// Checks the handle against the TestConnectionCompletion interface class and throws
			/// InvalidCastException on a mismatch.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.Ugi.TestConnectionCompletion"));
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
			/// Validates, then keeps a global reference to the object's class for method lookups
			/// and for ThresholdClass.
			/// </summary>
			public ITestConnectionCompletionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_exec_Lcom_dratanex_api_Ugi_TestConnectionResults_;
#pragma warning disable 0169
			/// <summary>
			/// Delegate for exec with one object argument. The Action carries that argument as an
			/// IntPtr, since object arguments arrive as JNI references.
			/// </summary>
			static Delegate GetExec_Lcom_dratanex_api_Ugi_TestConnectionResults_Handler ()
			{
				if (cb_exec_Lcom_dratanex_api_Ugi_TestConnectionResults_ == null)
					cb_exec_Lcom_dratanex_api_Ugi_TestConnectionResults_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Exec_Lcom_dratanex_api_Ugi_TestConnectionResults_);
				return cb_exec_Lcom_dratanex_api_Ugi_TestConnectionResults_;
			}

			/// <summary>
			/// Wraps the incoming TestConnectionResults reference without taking ownership, then
			/// hands it to the managed implementation.
			/// </summary>
			static void n_Exec_Lcom_dratanex_api_Ugi_TestConnectionResults_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::TalviRio.Ugi.ITestConnectionCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.ITestConnectionCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::TalviRio.Ugi.TestConnectionResults p0 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.TestConnectionResults> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.Exec (p0);
			}
#pragma warning restore 0169

			IntPtr id_exec_Lcom_dratanex_api_Ugi_TestConnectionResults_;
			/// <summary>
			/// Packs the results peer's handle into one JValue and calls exec. No reference is
			/// created here, so there is nothing to release afterwards.
			/// </summary>
			public unsafe void Exec (global::TalviRio.Ugi.TestConnectionResults p0)
			{
				if (id_exec_Lcom_dratanex_api_Ugi_TestConnectionResults_ == IntPtr.Zero)
					id_exec_Lcom_dratanex_api_Ugi_TestConnectionResults_ = JNIEnv.GetMethodID (class_ref, "exec", "(Lcom/dratanex/api/Ugi$TestConnectionResults;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_exec_Lcom_dratanex_api_Ugi_TestConnectionResults_, __args);
			}

		}

		/// <summary>
		/// Invoker for TestConnectionProgressCompletion, whose exec takes one int.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/Ugi$TestConnectionProgressCompletion", DoNotGenerateAcw=true)]
		internal class ITestConnectionProgressCompletionInvoker : global::Java.Lang.Object, global::TalviRio.Ugi.ITestConnectionProgressCompletion {

			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/Ugi$TestConnectionProgressCompletion", typeof (ITestConnectionProgressCompletionInvoker));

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

			public static ITestConnectionProgressCompletion GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<ITestConnectionProgressCompletion> (handle, transfer);
			}

			/// <summary>
			/// The same early type check as in the other invokers, here against
			/// TestConnectionProgressCompletion.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.Ugi.TestConnectionProgressCompletion"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public ITestConnectionProgressCompletionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_exec_I;
#pragma warning disable 0169
			/// <summary>
			/// Delegate shape (environment, this, int). The int arrives by value and needs no
			/// conversion.
			/// </summary>
			static Delegate GetExec_IHandler ()
			{
				if (cb_exec_I == null)
					cb_exec_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_Exec_I);
				return cb_exec_I;
			}

			/// <summary>
			/// Forwards the int from Java to the managed implementation unchanged.
			/// </summary>
			static void n_Exec_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::TalviRio.Ugi.ITestConnectionProgressCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.ITestConnectionProgressCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.Exec (p0);
			}
#pragma warning restore 0169

			IntPtr id_exec_I;
			/// <summary>
			/// Calls exec(I)V on the Java object with p0 packed as a JNI int.
			/// </summary>
			public unsafe void Exec (int p0)
			{
				if (id_exec_I == IntPtr.Zero)
					id_exec_I = JNIEnv.GetMethodID (class_ref, "exec", "(I)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_exec_I, __args);
			}

		}

		/// <summary>
		/// Invoker for ActiveStatusListener, whose exec takes one boolean.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/Ugi$ActiveStatusListener", DoNotGenerateAcw=true)]
		internal class IActiveStatusListenerInvoker : global::Java.Lang.Object, global::TalviRio.Ugi.IActiveStatusListener {

			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/Ugi$ActiveStatusListener", typeof (IActiveStatusListenerInvoker));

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

			/// <summary>
			/// Global reference to this listener object's class, released in Dispose.
			/// </summary>
			IntPtr class_ref;

			public static IActiveStatusListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IActiveStatusListener> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.Ugi.ActiveStatusListener"));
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
			/// Validate runs first, so a mismatched handle never reaches GetObjectClass.
			/// </summary>
			public IActiveStatusListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_exec_Z;
#pragma warning disable 0169
			/// <summary>
			/// Handler lookup for exec(Z)V on this listener, cached in cb_exec_Z after the first
			/// call.
			/// </summary>
			static Delegate GetExec_ZHandler ()
			{
				if (cb_exec_Z == null)
					cb_exec_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_Exec_Z);
				return cb_exec_Z;
			}

			/// <summary>
			/// Bridges a Java exec(boolean) call into the managed listener.
			/// </summary>
			static void n_Exec_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::TalviRio.Ugi.IActiveStatusListener __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IActiveStatusListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.Exec (p0);
			}
#pragma warning restore 0169

			IntPtr id_exec_Z;
			/// <summary>
			/// Invokes exec on the Java listener with p0.
			/// </summary>
			public unsafe void Exec (bool p0)
			{
				if (id_exec_Z == IntPtr.Zero)
					id_exec_Z = JNIEnv.GetMethodID (class_ref, "exec", "(Z)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_exec_Z, __args);
			}

		}

		/// <summary>
		/// Invoker for AutomaticCheckForFirmwareUpdateCompletion. Its only method is updateReady,
		/// which takes a UgiFirmwareUpdateInfo object and a boolean.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/Ugi$AutomaticCheckForFirmwareUpdateCompletion", DoNotGenerateAcw=true)]
		internal class IAutomaticCheckForFirmwareUpdateCompletionInvoker : global::Java.Lang.Object, global::TalviRio.Ugi.IAutomaticCheckForFirmwareUpdateCompletion {

			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/Ugi$AutomaticCheckForFirmwareUpdateCompletion", typeof (IAutomaticCheckForFirmwareUpdateCompletionInvoker));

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

			public static IAutomaticCheckForFirmwareUpdateCompletion GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IAutomaticCheckForFirmwareUpdateCompletion> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.Ugi.AutomaticCheckForFirmwareUpdateCompletion"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IAutomaticCheckForFirmwareUpdateCompletionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_updateReady_Lcom_dratanex_api_UgiFirmwareUpdateInfo_Z;
#pragma warning disable 0169
			/// <summary>
			/// The delegate shape (environment, this, object, bool) matches updateReady's (object,
			/// Z) signature.
			/// </summary>
			static Delegate GetUpdateReady_Lcom_dratanex_api_UgiFirmwareUpdateInfo_ZHandler ()
			{
				if (cb_updateReady_Lcom_dratanex_api_UgiFirmwareUpdateInfo_Z == null)
					cb_updateReady_Lcom_dratanex_api_UgiFirmwareUpdateInfo_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_UpdateReady_Lcom_dratanex_api_UgiFirmwareUpdateInfo_Z);
				return cb_updateReady_Lcom_dratanex_api_UgiFirmwareUpdateInfo_Z;
			}

			/// <summary>
			/// The info object is wrapped without taking ownership, and the bool passes through
			/// unchanged.
			/// </summary>
			static void n_UpdateReady_Lcom_dratanex_api_UgiFirmwareUpdateInfo_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
			{
				global::TalviRio.Ugi.IAutomaticCheckForFirmwareUpdateCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IAutomaticCheckForFirmwareUpdateCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::TalviRio.UgiFirmwareUpdateInfo p0 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFirmwareUpdateInfo> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.UpdateReady (p0, p1);
			}
#pragma warning restore 0169

			IntPtr id_updateReady_Lcom_dratanex_api_UgiFirmwareUpdateInfo_Z;
			/// <summary>
			/// Packs two JValues, the info peer and then the bool, in signature order, and calls
			/// updateReady on the Java object.
			/// </summary>
			public unsafe void UpdateReady (global::TalviRio.UgiFirmwareUpdateInfo p0, bool p1)
			{
				if (id_updateReady_Lcom_dratanex_api_UgiFirmwareUpdateInfo_Z == IntPtr.Zero)
					id_updateReady_Lcom_dratanex_api_UgiFirmwareUpdateInfo_Z = JNIEnv.GetMethodID (class_ref, "updateReady", "(Lcom/dratanex/api/UgiFirmwareUpdateInfo;Z)V");
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod (Handle, id_updateReady_Lcom_dratanex_api_UgiFirmwareUpdateInfo_Z, __args);
			}

		}

		/// <summary>
		/// Invoker for BarcodeScanCompletion, whose exec takes a Java byte array.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/Ugi$BarcodeScanCompletion", DoNotGenerateAcw=true)]
		internal class IBarcodeScanCompletionInvoker : global::Java.Lang.Object, global::TalviRio.Ugi.IBarcodeScanCompletion {

			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/Ugi$BarcodeScanCompletion", typeof (IBarcodeScanCompletionInvoker));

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

			public static IBarcodeScanCompletion GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IBarcodeScanCompletion> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.Ugi.BarcodeScanCompletion"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IBarcodeScanCompletionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_exec_arrayB;
#pragma warning disable 0169
			/// <summary>
			/// Handler for exec([B)V. The byte array arrives as a single JNI reference.
			/// </summary>
			static Delegate GetExec_arrayBHandler ()
			{
				if (cb_exec_arrayB == null)
					cb_exec_arrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Exec_arrayB);
				return cb_exec_arrayB;
			}

			/// <summary>
			/// Converts the Java byte array reference into a managed byte[] with GetArray before
			/// forwarding. The reference itself stays owned by the Java caller.
			/// </summary>
			static void n_Exec_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::TalviRio.Ugi.IBarcodeScanCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IBarcodeScanCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
				__this.Exec (p0);
			}
#pragma warning restore 0169

			IntPtr id_exec_arrayB;
			/// <summary>
			/// Builds a Java array from p0 and calls exec. In finally it copies the Java array's
			/// contents back into p0, so any change the Java side made is visible to the caller,
			/// and deletes the local array reference. Both of those steps happen only when p0 is
			/// not null.
			/// </summary>
			public unsafe void Exec (byte[] p0)
			{
				if (id_exec_arrayB == IntPtr.Zero)
					id_exec_arrayB = JNIEnv.GetMethodID (class_ref, "exec", "([B)V");
				IntPtr native_p0 = JNIEnv.NewArray (p0);
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// The try/finally makes the copy-back and the cleanup run even if the Java call
				// throws.
				try {
					JNIEnv.CallVoidMethod (Handle, id_exec_arrayB, __args);
				} finally {
					if (p0 != null) {
						JNIEnv.CopyArray (native_p0, p0);
						JNIEnv.DeleteLocalRef (native_p0);
					}
				}
			}

		}

		/// <summary>
		/// Invoker for ByteProtocolHandler, the widest interface here. It covers open, close, init,
		/// reopen, exit, reset, send and abort calls plus timing and status getters, each with a
		/// Java-to-managed handler and a managed-to-Java call.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/Ugi$ByteProtocolHandler", DoNotGenerateAcw=true)]
		internal class IByteProtocolHandlerInvoker : global::Java.Lang.Object, global::TalviRio.Ugi.IByteProtocolHandler {

			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/Ugi$ByteProtocolHandler", typeof (IByteProtocolHandlerInvoker));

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

			public static IByteProtocolHandler GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IByteProtocolHandler> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.Ugi.ByteProtocolHandler"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IByteProtocolHandlerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_abortSend;
#pragma warning disable 0169
			/// <summary>
			/// Handler for abortSend()V. With no arguments, the delegate takes only the environment
			/// and the this-pointer.
			/// </summary>
			static Delegate GetAbortSendHandler ()
			{
				if (cb_abortSend == null)
					cb_abortSend = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_AbortSend);
				return cb_abortSend;
			}

			/// <summary>
			/// Forwards a Java abortSend call to the managed handler.
			/// </summary>
			static void n_AbortSend (IntPtr jnienv, IntPtr native__this)
			{
				global::TalviRio.Ugi.IByteProtocolHandler __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IByteProtocolHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.AbortSend ();
			}
#pragma warning restore 0169

			IntPtr id_abortSend;
			/// <summary>
			/// Calls abortSend on the Java object. CallVoidMethod gets no argument buffer because
			/// the method takes none.
			/// </summary>
			public unsafe void AbortSend ()
			{
				if (id_abortSend == IntPtr.Zero)
					id_abortSend = JNIEnv.GetMethodID (class_ref, "abortSend", "()V");
				JNIEnv.CallVoidMethod (Handle, id_abortSend);
			}

			static Delegate cb_close;
#pragma warning disable 0169
			/// <summary>
			/// Handler for close()V, built once and shared by all instances.
			/// </summary>
			static Delegate GetCloseHandler ()
			{
				if (cb_close == null)
					cb_close = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Close);
				return cb_close;
			}

			static void n_Close (IntPtr jnienv, IntPtr native__this)
			{
				global::TalviRio.Ugi.IByteProtocolHandler __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IByteProtocolHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.Close ();
			}
#pragma warning restore 0169

			IntPtr id_close;
			/// <summary>
			/// Calls the Java close method. After the first call, the method ID stays in id_close
			/// for this instance.
			/// </summary>
			public unsafe void Close ()
			{
				if (id_close == IntPtr.Zero)
					id_close = JNIEnv.GetMethodID (class_ref, "close", "()V");
				JNIEnv.CallVoidMethod (Handle, id_close);
			}

			static Delegate cb_exit;
#pragma warning disable 0169
			static Delegate GetExitHandler ()
			{
				if (cb_exit == null)
					cb_exit = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Exit);
				return cb_exit;
			}

			/// <summary>
			/// Forwards a Java exit() call to the managed implementation.
			/// </summary>
			static void n_Exit (IntPtr jnienv, IntPtr native__this)
			{
				global::TalviRio.Ugi.IByteProtocolHandler __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IByteProtocolHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.Exit ();
			}
#pragma warning restore 0169

			IntPtr id_exit;
			/// <summary>
			/// Calls exit()V on the wrapped Java object.
			/// </summary>
			public unsafe void Exit ()
			{
				if (id_exit == IntPtr.Zero)
					id_exit = JNIEnv.GetMethodID (class_ref, "exit", "()V");
				JNIEnv.CallVoidMethod (Handle, id_exit);
			}

			static Delegate cb_getMSForBytes_I;
#pragma warning disable 0169
			/// <summary>
			/// The method returns a value, so the delegate is a Func whose last type argument, int,
			/// is the JNI return type.
			/// </summary>
			static Delegate GetGetMSForBytes_IHandler ()
			{
				if (cb_getMSForBytes_I == null)
					cb_getMSForBytes_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_GetMSForBytes_I);
				return cb_getMSForBytes_I;
			}

			/// <summary>
			/// Returns the managed GetMSForBytes result to Java as a jint.
			/// </summary>
			static int n_GetMSForBytes_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::TalviRio.Ugi.IByteProtocolHandler __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IByteProtocolHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.GetMSForBytes (p0);
			}
#pragma warning restore 0169

			IntPtr id_getMSForBytes_I;
			/// <summary>
			/// Calls getMSForBytes(int) and returns the Java int result unchanged. How a byte count
			/// becomes a number of milliseconds is up to the Java implementation.
			/// </summary>
			public unsafe int GetMSForBytes (int p0)
			{
				if (id_getMSForBytes_I == IntPtr.Zero)
					id_getMSForBytes_I = JNIEnv.GetMethodID (class_ref, "getMSForBytes", "(I)I");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				return JNIEnv.CallIntMethod (Handle, id_getMSForBytes_I, __args);
			}

			static Delegate cb_init;
#pragma warning disable 0169
			/// <summary>
			/// Handler for init()V, cached in cb_init.
			/// </summary>
			static Delegate GetInitHandler ()
			{
				if (cb_init == null)
					cb_init = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Init);
				return cb_init;
			}

			static void n_Init (IntPtr jnienv, IntPtr native__this)
			{
				global::TalviRio.Ugi.IByteProtocolHandler __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IByteProtocolHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.Init ();
			}
#pragma warning restore 0169

			IntPtr id_init;
			/// <summary>
			/// Calls init on the Java object, resolving the method ID on the first use.
			/// </summary>
			public unsafe void Init ()
			{
				if (id_init == IntPtr.Zero)
					id_init = JNIEnv.GetMethodID (class_ref, "init", "()V");
				JNIEnv.CallVoidMethod (Handle, id_init);
			}

			static Delegate cb_open;
#pragma warning disable 0169
			/// <summary>
			/// Handler for open()V, created once per invoker class.
			/// </summary>
			static Delegate GetOpenHandler ()
			{
				if (cb_open == null)
					cb_open = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Open);
				return cb_open;
			}

			static void n_Open (IntPtr jnienv, IntPtr native__this)
			{
				global::TalviRio.Ugi.IByteProtocolHandler __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IByteProtocolHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.Open ();
			}
#pragma warning restore 0169

			IntPtr id_open;
			/// <summary>
			/// Calls open on the Java object with no arguments.
			/// </summary>
			public unsafe void Open ()
			{
				if (id_open == IntPtr.Zero)
					id_open = JNIEnv.GetMethodID (class_ref, "open", "()V");
				JNIEnv.CallVoidMethod (Handle, id_open);
			}

			static Delegate cb_reopen;
#pragma warning disable 0169
			/// <summary>
			/// Handler for reopen()V, cached in cb_reopen.
			/// </summary>
			static Delegate GetReopenHandler ()
			{
				if (cb_reopen == null)
					cb_reopen = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Reopen);
				return cb_reopen;
			}

			static void n_Reopen (IntPtr jnienv, IntPtr native__this)
			{
				global::TalviRio.Ugi.IByteProtocolHandler __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IByteProtocolHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.Reopen ();
			}
#pragma warning restore 0169

			IntPtr id_reopen;
			/// <summary>
			/// Calls reopen on the Java object; the ID is kept in id_reopen.
			/// </summary>
			public unsafe void Reopen ()
			{
				if (id_reopen == IntPtr.Zero)
					id_reopen = JNIEnv.GetMethodID (class_ref, "reopen", "()V");
				JNIEnv.CallVoidMethod (Handle, id_reopen);
			}

			static Delegate cb_reset_Z;
#pragma warning disable 0169
			/// <summary>
			/// The handler for reset takes a bool, matching the (Z)V signature.
			/// </summary>
			static Delegate GetReset_ZHandler ()
			{
				if (cb_reset_Z == null)
					cb_reset_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_Reset_Z);
				return cb_reset_Z;
			}

			/// <summary>
			/// Forwards Java's reset(boolean) with its flag unchanged.
			/// </summary>
			static void n_Reset_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::TalviRio.Ugi.IByteProtocolHandler __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IByteProtocolHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.Reset (p0);
			}
#pragma warning restore 0169

			IntPtr id_reset_Z;
			/// <summary>
			/// Calls reset on the Java object with p0 in a single JValue.
			/// </summary>
			public unsafe void Reset (bool p0)
			{
				if (id_reset_Z == IntPtr.Zero)
					id_reset_Z = JNIEnv.GetMethodID (class_ref, "reset", "(Z)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_reset_Z, __args);
			}

			static Delegate cb_send_arrayB;
#pragma warning disable 0169
			/// <summary>
			/// Handler for send([B)V. The payload arrives as one array reference.
			/// </summary>
			static Delegate GetSend_arrayBHandler ()
			{
				if (cb_send_arrayB == null)
					cb_send_arrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Send_arrayB);
				return cb_send_arrayB;
			}

			/// <summary>
			/// Converts the Java byte array to a managed byte[] before calling the managed Send,
			/// leaving the reference with the Java caller.
			/// </summary>
			static void n_Send_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::TalviRio.Ugi.IByteProtocolHandler __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IByteProtocolHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
				__this.Send (p0);
			}
#pragma warning restore 0169

			IntPtr id_send_arrayB;
			/// <summary>
			/// The same array round trip as in BarcodeScanCompletion.Exec: the managed bytes become
			/// a Java array, exec runs, and then the contents are copied back into p0 and the local
			/// reference deleted, the last two only when p0 is not null.
			/// </summary>
			public unsafe void Send (byte[] p0)
			{
				if (id_send_arrayB == IntPtr.Zero)
					id_send_arrayB = JNIEnv.GetMethodID (class_ref, "send", "([B)V");
				IntPtr native_p0 = JNIEnv.NewArray (p0);
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				try {
					JNIEnv.CallVoidMethod (Handle, id_send_arrayB, __args);
				} finally {
					if (p0 != null) {
						JNIEnv.CopyArray (native_p0, p0);
						JNIEnv.DeleteLocalRef (native_p0);
					}
				}
			}

			static Delegate cb_setSubsequentReadTimeout_Z;
#pragma warning disable 0169
			/// <summary>
			/// Handler for setSubsequentReadTimeout(Z)V.
			/// </summary>
			static Delegate GetSetSubsequentReadTimeout_ZHandler ()
			{
				if (cb_setSubsequentReadTimeout_Z == null)
					cb_setSubsequentReadTimeout_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetSubsequentReadTimeout_Z);
				return cb_setSubsequentReadTimeout_Z;
			}

			/// <summary>
			/// Forwards the boolean flag from Java to the managed handler.
			/// </summary>
			static void n_SetSubsequentReadTimeout_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::TalviRio.Ugi.IByteProtocolHandler __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IByteProtocolHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.SetSubsequentReadTimeout (p0);
			}
#pragma warning restore 0169

			IntPtr id_setSubsequentReadTimeout_Z;
			/// <summary>
			/// Calls setSubsequentReadTimeout on the Java object with p0.
			/// </summary>
			public unsafe void SetSubsequentReadTimeout (bool p0)
			{
				if (id_setSubsequentReadTimeout_Z == IntPtr.Zero)
					id_setSubsequentReadTimeout_Z = JNIEnv.GetMethodID (class_ref, "setSubsequentReadTimeout", "(Z)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_setSubsequentReadTimeout_Z, __args);
			}

			static Delegate cb_getConnectionDesc;
#pragma warning disable 0169
			/// <summary>
			/// The delegate returns an IntPtr, because a Java String result travels back as a
			/// reference.
			/// </summary>
			static Delegate GetGetConnectionDescHandler ()
			{
				if (cb_getConnectionDesc == null)
					cb_getConnectionDesc = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetConnectionDesc);
				return cb_getConnectionDesc;
			}

			/// <summary>
			/// Java expects a jstring back, so the managed string is turned into a new local
			/// reference with NewString, and Java receives that reference as the return value.
			/// </summary>
			static IntPtr n_GetConnectionDesc (IntPtr jnienv, IntPtr native__this)
			{
				global::TalviRio.Ugi.IByteProtocolHandler __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IByteProtocolHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.ConnectionDesc);
			}
#pragma warning restore 0169

			IntPtr id_getConnectionDesc;
			/// <summary>
			/// Property getter over getConnectionDesc. The returned local reference goes to
			/// GetString with TransferLocalRef, which converts it and releases it.
			/// </summary>
			public unsafe string ConnectionDesc {
				get {
					if (id_getConnectionDesc == IntPtr.Zero)
						id_getConnectionDesc = JNIEnv.GetMethodID (class_ref, "getConnectionDesc", "()Ljava/lang/String;");
					return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getConnectionDesc), JniHandleOwnership.TransferLocalRef);
				}
			}

			static Delegate cb_isSending;
#pragma warning disable 0169
			/// <summary>
			/// The delegate returns bool, matching isSending's ()Z signature.
			/// </summary>
			static Delegate GetIsSendingHandler ()
			{
				if (cb_isSending == null)
					cb_isSending = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsSending);
				return cb_isSending;
			}

			/// <summary>
			/// Returns the managed IsSending value to Java as a JNI boolean.
			/// </summary>
			static bool n_IsSending (IntPtr jnienv, IntPtr native__this)
			{
				global::TalviRio.Ugi.IByteProtocolHandler __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IByteProtocolHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.IsSending;
			}
#pragma warning restore 0169

			IntPtr id_isSending;
			/// <summary>
			/// Reads isSending from the Java object on every access; the result is not cached.
			/// </summary>
			public unsafe bool IsSending {
				get {
					if (id_isSending == IntPtr.Zero)
						id_isSending = JNIEnv.GetMethodID (class_ref, "isSending", "()Z");
					return JNIEnv.CallBooleanMethod (Handle, id_isSending);
				}
			}

			static Delegate cb_getProtocolDelayMS;
#pragma warning disable 0169
			/// <summary>
			/// Handler for getProtocolDelayMS, whose int result is the Func's last type argument.
			/// </summary>
			static Delegate GetGetProtocolDelayMSHandler ()
			{
				if (cb_getProtocolDelayMS == null)
					cb_getProtocolDelayMS = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetProtocolDelayMS);
				return cb_getProtocolDelayMS;
			}

			static int n_GetProtocolDelayMS (IntPtr jnienv, IntPtr native__this)
			{
				global::TalviRio.Ugi.IByteProtocolHandler __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IByteProtocolHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.ProtocolDelayMS;
			}
#pragma warning restore 0169

			IntPtr id_getProtocolDelayMS;
			/// <summary>
			/// Calls getProtocolDelayMS on the Java object on each read and returns the int as is.
			/// </summary>
			public unsafe int ProtocolDelayMS {
				get {
					if (id_getProtocolDelayMS == IntPtr.Zero)
						id_getProtocolDelayMS = JNIEnv.GetMethodID (class_ref, "getProtocolDelayMS", "()I");
					return JNIEnv.CallIntMethod (Handle, id_getProtocolDelayMS);
				}
			}

			static Delegate cb_getTimeFinishedSending;
#pragma warning disable 0169
			/// <summary>
			/// long in the Func matches the JNI J return type of getTimeFinishedSending.
			/// </summary>
			static Delegate GetGetTimeFinishedSendingHandler ()
			{
				if (cb_getTimeFinishedSending == null)
					cb_getTimeFinishedSending = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetTimeFinishedSending);
				return cb_getTimeFinishedSending;
			}

			static long n_GetTimeFinishedSending (IntPtr jnienv, IntPtr native__this)
			{
				global::TalviRio.Ugi.IByteProtocolHandler __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IByteProtocolHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.TimeFinishedSending;
			}
#pragma warning restore 0169

			IntPtr id_getTimeFinishedSending;
			/// <summary>
			/// Reads getTimeFinishedSending from Java each time as a 64-bit value, with no
			/// conversion of its units.
			/// </summary>
			public unsafe long TimeFinishedSending {
				get {
					if (id_getTimeFinishedSending == IntPtr.Zero)
						id_getTimeFinishedSending = JNIEnv.GetMethodID (class_ref, "getTimeFinishedSending", "()J");
					return JNIEnv.CallLongMethod (Handle, id_getTimeFinishedSending);
				}
			}

			static Delegate cb_getTimeStartedReceiving;
#pragma warning disable 0169
			/// <summary>
			/// Handler for getTimeStartedReceiving, which also returns a JNI long.
			/// </summary>
			static Delegate GetGetTimeStartedReceivingHandler ()
			{
				if (cb_getTimeStartedReceiving == null)
					cb_getTimeStartedReceiving = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetTimeStartedReceiving);
				return cb_getTimeStartedReceiving;
			}

			static long n_GetTimeStartedReceiving (IntPtr jnienv, IntPtr native__this)
			{
				global::TalviRio.Ugi.IByteProtocolHandler __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IByteProtocolHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.TimeStartedReceiving;
			}
#pragma warning restore 0169

			IntPtr id_getTimeStartedReceiving;
			/// <summary>
			/// Calls getTimeStartedReceiving on the Java object and returns its long result
			/// unchanged.
			/// </summary>
			public unsafe long TimeStartedReceiving {
				get {
					if (id_getTimeStartedReceiving == IntPtr.Zero)
						id_getTimeStartedReceiving = JNIEnv.GetMethodID (class_ref, "getTimeStartedReceiving", "()J");
					return JNIEnv.CallLongMethod (Handle, id_getTimeStartedReceiving);
				}
			}

		}

		/// <summary>
		/// Invoker for ConnectionStateListener. Its one method, connectionStateChanged, receives a
		/// ConnectionStates constant.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/Ugi$ConnectionStateListener", DoNotGenerateAcw=true)]
		internal class IConnectionStateListenerInvoker : global::Java.Lang.Object, global::TalviRio.Ugi.IConnectionStateListener {

			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/Ugi$ConnectionStateListener", typeof (IConnectionStateListenerInvoker));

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

			public static IConnectionStateListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IConnectionStateListener> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.Ugi.ConnectionStateListener"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IConnectionStateListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_connectionStateChanged_Lcom_dratanex_api_Ugi_ConnectionStates_;
#pragma warning disable 0169
			static Delegate GetConnectionStateChanged_Lcom_dratanex_api_Ugi_ConnectionStates_Handler ()
			{
				if (cb_connectionStateChanged_Lcom_dratanex_api_Ugi_ConnectionStates_ == null)
					cb_connectionStateChanged_Lcom_dratanex_api_Ugi_ConnectionStates_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ConnectionStateChanged_Lcom_dratanex_api_Ugi_ConnectionStates_);
				return cb_connectionStateChanged_Lcom_dratanex_api_Ugi_ConnectionStates_;
			}

			/// <summary>
			/// Wraps the incoming state enum without taking ownership before passing it to the
			/// managed listener.
			/// </summary>
			static void n_ConnectionStateChanged_Lcom_dratanex_api_Ugi_ConnectionStates_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::TalviRio.Ugi.IConnectionStateListener __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IConnectionStateListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::TalviRio.Ugi.ConnectionStates p0 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.ConnectionStates> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.ConnectionStateChanged (p0);
			}
#pragma warning restore 0169

			IntPtr id_connectionStateChanged_Lcom_dratanex_api_Ugi_ConnectionStates_;
			/// <summary>
			/// Calls connectionStateChanged on the Java listener with the enum peer's handle.
			/// </summary>
			public unsafe void ConnectionStateChanged (global::TalviRio.Ugi.ConnectionStates p0)
			{
				if (id_connectionStateChanged_Lcom_dratanex_api_Ugi_ConnectionStates_ == IntPtr.Zero)
					id_connectionStateChanged_Lcom_dratanex_api_Ugi_ConnectionStates_ = JNIEnv.GetMethodID (class_ref, "connectionStateChanged", "(Lcom/dratanex/api/Ugi$ConnectionStates;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_connectionStateChanged_Lcom_dratanex_api_Ugi_ConnectionStates_, __args);
			}

		}

		/// <summary>
		/// Invoker for DebugBattTempCompletion, whose exec takes one boolean.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/Ugi$DebugBattTempCompletion", DoNotGenerateAcw=true)]
		internal class IDebugBattTempCompletionInvoker : global::Java.Lang.Object, global::TalviRio.Ugi.IDebugBattTempCompletion {

			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/Ugi$DebugBattTempCompletion", typeof (IDebugBattTempCompletionInvoker));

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

			public static IDebugBattTempCompletion GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IDebugBattTempCompletion> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.Ugi.DebugBattTempCompletion"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IDebugBattTempCompletionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_exec_Z;
#pragma warning disable 0169
			static Delegate GetExec_ZHandler ()
			{
				if (cb_exec_Z == null)
					cb_exec_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_Exec_Z);
				return cb_exec_Z;
			}

			/// <summary>
			/// Forwards the boolean from Java's exec call to the managed completion.
			/// </summary>
			static void n_Exec_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::TalviRio.Ugi.IDebugBattTempCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IDebugBattTempCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.Exec (p0);
			}
#pragma warning restore 0169

			IntPtr id_exec_Z;
			/// <summary>
			/// Calls exec(Z)V on the Java completion object.
			/// </summary>
			public unsafe void Exec (bool p0)
			{
				if (id_exec_Z == IntPtr.Zero)
					id_exec_Z = JNIEnv.GetMethodID (class_ref, "exec", "(Z)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_exec_Z, __args);
			}

		}

		/// <summary>
		/// Invoker for EchoTestCompletion, another boolean exec bound to its own Java interface.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/Ugi$EchoTestCompletion", DoNotGenerateAcw=true)]
		internal class IEchoTestCompletionInvoker : global::Java.Lang.Object, global::TalviRio.Ugi.IEchoTestCompletion {

			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/Ugi$EchoTestCompletion", typeof (IEchoTestCompletionInvoker));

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

			public static IEchoTestCompletion GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IEchoTestCompletion> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.Ugi.EchoTestCompletion"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IEchoTestCompletionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_exec_Z;
#pragma warning disable 0169
			static Delegate GetExec_ZHandler ()
			{
				if (cb_exec_Z == null)
					cb_exec_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_Exec_Z);
				return cb_exec_Z;
			}

			/// <summary>
			/// Forwards Java's exec(boolean) to the managed EchoTestCompletion.
			/// </summary>
			static void n_Exec_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::TalviRio.Ugi.IEchoTestCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IEchoTestCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.Exec (p0);
			}
#pragma warning restore 0169

			IntPtr id_exec_Z;
			/// <summary>
			/// Calls exec with p0 on the Java object, looking up the ID only on the first call.
			/// </summary>
			public unsafe void Exec (bool p0)
			{
				if (id_exec_Z == IntPtr.Zero)
					id_exec_Z = JNIEnv.GetMethodID (class_ref, "exec", "(Z)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_exec_Z, __args);
			}

		}

		/// <summary>
		/// Invoker for EchoTestStatusCompletion, whose exec takes a Java String.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/Ugi$EchoTestStatusCompletion", DoNotGenerateAcw=true)]
		internal class IEchoTestStatusCompletionInvoker : global::Java.Lang.Object, global::TalviRio.Ugi.IEchoTestStatusCompletion {

			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/Ugi$EchoTestStatusCompletion", typeof (IEchoTestStatusCompletionInvoker));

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

			public static IEchoTestStatusCompletion GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IEchoTestStatusCompletion> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.Ugi.EchoTestStatusCompletion"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IEchoTestStatusCompletionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_exec_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetExec_Ljava_lang_String_Handler ()
			{
				if (cb_exec_Ljava_lang_String_ == null)
					cb_exec_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Exec_Ljava_lang_String_);
				return cb_exec_Ljava_lang_String_;
			}

			/// <summary>
			/// GetString converts the Java string to a managed string. DoNotTransfer leaves the
			/// reference with the caller.
			/// </summary>
			static void n_Exec_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::TalviRio.Ugi.IEchoTestStatusCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IEchoTestStatusCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.Exec (p0);
			}
#pragma warning restore 0169

			IntPtr id_exec_Ljava_lang_String_;
			/// <summary>
			/// NewString creates a local Java string for p0, and the finally block deletes it even
			/// when the call throws.
			/// </summary>
			public unsafe void Exec (string p0)
			{
				if (id_exec_Ljava_lang_String_ == IntPtr.Zero)
					id_exec_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "exec", "(Ljava/lang/String;)V");
				IntPtr native_p0 = JNIEnv.NewString (p0);
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				try {
					JNIEnv.CallVoidMethod (Handle, id_exec_Ljava_lang_String_, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

		}

		internal partial class IFirmwareUpdateDelegateInvoker {

			/// <summary>
			/// This part of the firmware update invoker holds the type check, the class reference
			/// handling, and both callbacks. firmwareUpdateCompleted takes a
			/// FirmwareUpdateReturnValues and an int; firmwareUpdateProgress takes two ints and a
			/// boolean and returns a boolean.
			/// </summary>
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

			public static IFirmwareUpdateDelegate GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IFirmwareUpdateDelegate> (handle, transfer);
			}

			/// <summary>
			/// Refuses handles whose object is not an instance of the Java FirmwareUpdateDelegate
			/// interface.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.Ugi.FirmwareUpdateDelegate"));
				return handle;
			}

			/// <summary>
			/// Deletes the global class reference once, then lets the base class release the object
			/// handle.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Validates the handle, then pins the object's concrete class for the method ID
			/// lookups below.
			/// </summary>
			public IFirmwareUpdateDelegateInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_firmwareUpdateCompleted_Lcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_I;
#pragma warning disable 0169
			/// <summary>
			/// Delegate shape (environment, this, object, int) for firmwareUpdateCompleted.
			/// </summary>
			static Delegate GetFirmwareUpdateCompleted_Lcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_IHandler ()
			{
				if (cb_firmwareUpdateCompleted_Lcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_I == null)
					cb_firmwareUpdateCompleted_Lcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_FirmwareUpdateCompleted_Lcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_I);
				return cb_firmwareUpdateCompleted_Lcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_I;
			}

			/// <summary>
			/// Wraps the return-values enum without taking ownership, and forwards it with the int
			/// to the managed delegate.
			/// </summary>
			static void n_FirmwareUpdateCompleted_Lcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
			{
				global::TalviRio.Ugi.IFirmwareUpdateDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IFirmwareUpdateDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::TalviRio.Ugi.FirmwareUpdateReturnValues p0 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.FirmwareUpdateReturnValues> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.FirmwareUpdateCompleted (p0, p1);
			}
#pragma warning restore 0169

			IntPtr id_firmwareUpdateCompleted_Lcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_I;
			/// <summary>
			/// Packs the enum peer and the int in signature order and calls firmwareUpdateCompleted
			/// on the Java object.
			/// </summary>
			public unsafe void FirmwareUpdateCompleted (global::TalviRio.Ugi.FirmwareUpdateReturnValues p0, int p1)
			{
				if (id_firmwareUpdateCompleted_Lcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_I == IntPtr.Zero)
					id_firmwareUpdateCompleted_Lcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_I = JNIEnv.GetMethodID (class_ref, "firmwareUpdateCompleted", "(Lcom/dratanex/api/Ugi$FirmwareUpdateReturnValues;I)V");
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod (Handle, id_firmwareUpdateCompleted_Lcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_I, __args);
			}

			static Delegate cb_firmwareUpdateProgress_IIZ;
#pragma warning disable 0169
			/// <summary>
			/// A Func shape, because firmwareUpdateProgress returns a boolean to Java.
			/// </summary>
			static Delegate GetFirmwareUpdateProgress_IIZHandler ()
			{
				if (cb_firmwareUpdateProgress_IIZ == null)
					cb_firmwareUpdateProgress_IIZ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, bool, bool>) n_FirmwareUpdateProgress_IIZ);
				return cb_firmwareUpdateProgress_IIZ;
			}

			/// <summary>
			/// Returns the managed implementation's boolean to the Java caller.
			/// </summary>
			static bool n_FirmwareUpdateProgress_IIZ (IntPtr jnienv, IntPtr native__this, int p0, int p1, bool p2)
			{
				global::TalviRio.Ugi.IFirmwareUpdateDelegate __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IFirmwareUpdateDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.FirmwareUpdateProgress (p0, p1, p2);
			}
#pragma warning restore 0169

			IntPtr id_firmwareUpdateProgress_IIZ;
			/// <summary>
			/// Packs the two ints and the bool in the (IIZ) order and returns Java's boolean
			/// result.
			/// </summary>
			public unsafe bool FirmwareUpdateProgress (int p0, int p1, bool p2)
			{
				if (id_firmwareUpdateProgress_IIZ == IntPtr.Zero)
					id_firmwareUpdateProgress_IIZ = JNIEnv.GetMethodID (class_ref, "firmwareUpdateProgress", "(IIZ)Z");
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				return JNIEnv.CallBooleanMethod (Handle, id_firmwareUpdateProgress_IIZ, __args);
			}

		}

		internal partial class IGetDetailedAntennaTuningCompletionInvoker {

			/// <summary>
			/// Cache for the detailed antenna tuning completion interface, whose exec takes an
			/// array of UgiTuningInfo objects.
			/// </summary>
			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/Ugi$GetDetailedAntennaTuningCompletion", typeof (IGetDetailedAntennaTuningCompletionInvoker));

#pragma warning disable 0169
			/// <summary>
			/// Creates the delegate for exec over an object array the first time it is asked for,
			/// then returns the cached one.
			/// </summary>
			static Delegate GetExec_arrayLcom_dratanex_api_Ugi_UgiTuningInfo_Handler ()
			{
				if (cb_exec_arrayLcom_dratanex_api_Ugi_UgiTuningInfo_ == null)
					cb_exec_arrayLcom_dratanex_api_Ugi_UgiTuningInfo_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Exec_arrayLcom_dratanex_api_Ugi_UgiTuningInfo_);
				return cb_exec_arrayLcom_dratanex_api_Ugi_UgiTuningInfo_;
			}

			/// <summary>
			/// GetArray converts the Java object array into a managed UgiTuningInfo[] using the
			/// given element type; the reference stays with the Java caller.
			/// </summary>
			static void n_Exec_arrayLcom_dratanex_api_Ugi_UgiTuningInfo_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::TalviRio.Ugi.IGetDetailedAntennaTuningCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IGetDetailedAntennaTuningCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::TalviRio.Ugi.UgiTuningInfo[] p0 = (global::TalviRio.Ugi.UgiTuningInfo[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (global::TalviRio.Ugi.UgiTuningInfo));
				__this.Exec (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// The same array round trip as the other array methods: build a Java array from p0,
			/// call exec, and when p0 is not null, copy the Java array back into it and delete the
			/// local reference.
			/// </summary>
			public unsafe void Exec (global::TalviRio.Ugi.UgiTuningInfo[] p0)
			{
				if (id_exec_arrayLcom_dratanex_api_Ugi_UgiTuningInfo_ == IntPtr.Zero)
					id_exec_arrayLcom_dratanex_api_Ugi_UgiTuningInfo_ = JNIEnv.GetMethodID (class_ref, "exec", "([Lcom/dratanex/api/Ugi$UgiTuningInfo;)V");
				IntPtr native_p0 = JNIEnv.NewArray (p0);
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				try {
					JNIEnv.CallVoidMethod (Handle, id_exec_arrayLcom_dratanex_api_Ugi_UgiTuningInfo_, __args);
				} finally {
					if (p0 != null) {
						JNIEnv.CopyArray (native_p0, p0);
						JNIEnv.DeleteLocalRef (native_p0);
					}
				}
			}

		}

		/// <summary>
		/// Invoker for GetJackOnTopCompletion, whose exec takes two booleans.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/Ugi$GetJackOnTopCompletion", DoNotGenerateAcw=true)]
		internal class IGetJackOnTopCompletionInvoker : global::Java.Lang.Object, global::TalviRio.Ugi.IGetJackOnTopCompletion {

			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/Ugi$GetJackOnTopCompletion", typeof (IGetJackOnTopCompletionInvoker));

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

			public static IGetJackOnTopCompletion GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IGetJackOnTopCompletion> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.Ugi.GetJackOnTopCompletion"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IGetJackOnTopCompletionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_exec_ZZ;
#pragma warning disable 0169
			static Delegate GetExec_ZZHandler ()
			{
				if (cb_exec_ZZ == null)
					cb_exec_ZZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool, bool>) n_Exec_ZZ);
				return cb_exec_ZZ;
			}

			/// <summary>
			/// Forwards both booleans from Java, in order, to the managed completion.
			/// </summary>
			static void n_Exec_ZZ (IntPtr jnienv, IntPtr native__this, bool p0, bool p1)
			{
				global::TalviRio.Ugi.IGetJackOnTopCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IGetJackOnTopCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.Exec (p0, p1);
			}
#pragma warning restore 0169

			IntPtr id_exec_ZZ;
			/// <summary>
			/// Two JValue slots, p0 then p1, to match the (ZZ)V signature.
			/// </summary>
			public unsafe void Exec (bool p0, bool p1)
			{
				if (id_exec_ZZ == IntPtr.Zero)
					id_exec_ZZ = JNIEnv.GetMethodID (class_ref, "exec", "(ZZ)V");
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod (Handle, id_exec_ZZ, __args);
			}

		}

		/// <summary>
		/// Invoker for GetRegionNamesCompletion, whose exec takes a String array and two ints.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/Ugi$GetRegionNamesCompletion", DoNotGenerateAcw=true)]
		internal class IGetRegionNamesCompletionInvoker : global::Java.Lang.Object, global::TalviRio.Ugi.IGetRegionNamesCompletion {

			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/Ugi$GetRegionNamesCompletion", typeof (IGetRegionNamesCompletionInvoker));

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

			public static IGetRegionNamesCompletion GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IGetRegionNamesCompletion> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.Ugi.GetRegionNamesCompletion"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IGetRegionNamesCompletionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_exec_arrayLjava_lang_String_II;
#pragma warning disable 0169
			/// <summary>
			/// The Action carries the array as an IntPtr and the two ints by value.
			/// </summary>
			static Delegate GetExec_arrayLjava_lang_String_IIHandler ()
			{
				if (cb_exec_arrayLjava_lang_String_II == null)
					cb_exec_arrayLjava_lang_String_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, int>) n_Exec_arrayLjava_lang_String_II);
				return cb_exec_arrayLjava_lang_String_II;
			}

			/// <summary>
			/// GetArray turns the Java String array into a managed string[] before forwarding it
			/// with both ints.
			/// </summary>
			static void n_Exec_arrayLjava_lang_String_II (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
			{
				global::TalviRio.Ugi.IGetRegionNamesCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IGetRegionNamesCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string[] p0 = (string[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (string));
				__this.Exec (p0, p1, p2);
			}
#pragma warning restore 0169

			IntPtr id_exec_arrayLjava_lang_String_II;
			/// <summary>
			/// Converts p0 to a Java String array and passes it with the two ints. Afterwards, if
			/// p0 is not null, the Java array is copied back into it and the local reference
			/// deleted.
			/// </summary>
			public unsafe void Exec (string[] p0, int p1, int p2)
			{
				if (id_exec_arrayLjava_lang_String_II == IntPtr.Zero)
					id_exec_arrayLjava_lang_String_II = JNIEnv.GetMethodID (class_ref, "exec", "([Ljava/lang/String;II)V");
				IntPtr native_p0 = JNIEnv.NewArray (p0);
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				try {
					JNIEnv.CallVoidMethod (Handle, id_exec_arrayLjava_lang_String_II, __args);
				} finally {
					if (p0 != null) {
						JNIEnv.CopyArray (native_p0, p0);
						JNIEnv.DeleteLocalRef (native_p0);
					}
				}
			}

		}

		/// <summary>
		/// Invoker for LoadUpdateWithNameCompletion, whose only method is updateLoaded(boolean).
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/Ugi$LoadUpdateWithNameCompletion", DoNotGenerateAcw=true)]
		internal class ILoadUpdateWithNameCompletionInvoker : global::Java.Lang.Object, global::TalviRio.Ugi.ILoadUpdateWithNameCompletion {

			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/Ugi$LoadUpdateWithNameCompletion", typeof (ILoadUpdateWithNameCompletionInvoker));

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

			public static ILoadUpdateWithNameCompletion GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<ILoadUpdateWithNameCompletion> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.Ugi.LoadUpdateWithNameCompletion"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public ILoadUpdateWithNameCompletionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_updateLoaded_Z;
#pragma warning disable 0169
			static Delegate GetUpdateLoaded_ZHandler ()
			{
				if (cb_updateLoaded_Z == null)
					cb_updateLoaded_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_UpdateLoaded_Z);
				return cb_updateLoaded_Z;
			}

			/// <summary>
			/// Forwards updateLoaded's flag from Java to the managed completion.
			/// </summary>
			static void n_UpdateLoaded_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::TalviRio.Ugi.ILoadUpdateWithNameCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.ILoadUpdateWithNameCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.UpdateLoaded (p0);
			}
#pragma warning restore 0169

			IntPtr id_updateLoaded_Z;
			/// <summary>
			/// Calls updateLoaded(Z)V on the Java object with p0.
			/// </summary>
			public unsafe void UpdateLoaded (bool p0)
			{
				if (id_updateLoaded_Z == IntPtr.Zero)
					id_updateLoaded_Z = JNIEnv.GetMethodID (class_ref, "updateLoaded", "(Z)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_updateLoaded_Z, __args);
			}

		}

		/// <summary>
		/// Invoker for LoadUpdatesFromChannelCompletion, whose exec takes a Java ArrayList of
		/// firmware update info objects.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/Ugi$LoadUpdatesFromChannelCompletion", DoNotGenerateAcw=true)]
		internal class ILoadUpdatesFromChannelCompletionInvoker : global::Java.Lang.Object, global::TalviRio.Ugi.ILoadUpdatesFromChannelCompletion {

			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/Ugi$LoadUpdatesFromChannelCompletion", typeof (ILoadUpdatesFromChannelCompletionInvoker));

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

			public static ILoadUpdatesFromChannelCompletion GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<ILoadUpdatesFromChannelCompletion> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.Ugi.LoadUpdatesFromChannelCompletion"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public ILoadUpdatesFromChannelCompletionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_exec_Ljava_util_ArrayList_;
#pragma warning disable 0169
			static Delegate GetExec_Ljava_util_ArrayList_Handler ()
			{
				if (cb_exec_Ljava_util_ArrayList_ == null)
					cb_exec_Ljava_util_ArrayList_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Exec_Ljava_util_ArrayList_);
				return cb_exec_Ljava_util_ArrayList_;
			}

			static void n_Exec_Ljava_util_ArrayList_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::TalviRio.Ugi.ILoadUpdatesFromChannelCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.ILoadUpdatesFromChannelCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// FromJniHandle presents the Java ArrayList as an IList of UgiFirmwareUpdateInfo.
				// With DoNotTransfer, the list reference stays owned by the Java caller.
				global::System.Collections.Generic.IList<global::TalviRio.UgiFirmwareUpdateInfo> p0 = global::Android.Runtime.JavaList<global::TalviRio.UgiFirmwareUpdateInfo>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.Exec (p0);
			}
#pragma warning restore 0169

			IntPtr id_exec_Ljava_util_ArrayList_;
			public unsafe void Exec (global::System.Collections.Generic.IList<global::TalviRio.UgiFirmwareUpdateInfo> p0)
			{
				if (id_exec_Ljava_util_ArrayList_ == IntPtr.Zero)
					id_exec_Ljava_util_ArrayList_ = JNIEnv.GetMethodID (class_ref, "exec", "(Ljava/util/ArrayList;)V");
				// ToLocalJniHandle yields a local reference to a Java list for p0. The finally
				// block deletes that reference after the call, whether or not the call throws.
				IntPtr native_p0 = global::Android.Runtime.JavaList<global::TalviRio.UgiFirmwareUpdateInfo>.ToLocalJniHandle (p0);
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				try {
					JNIEnv.CallVoidMethod (Handle, id_exec_Ljava_util_ArrayList_, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

		}

		/// <summary>
		/// Invoker for LoggingCallback, whose log method takes one String.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/Ugi$LoggingCallback", DoNotGenerateAcw=true)]
		internal class ILoggingCallbackInvoker : global::Java.Lang.Object, global::TalviRio.Ugi.ILoggingCallback {

			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/Ugi$LoggingCallback", typeof (ILoggingCallbackInvoker));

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

			public static ILoggingCallback GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<ILoggingCallback> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.Ugi.LoggingCallback"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public ILoggingCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_log_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetLog_Ljava_lang_String_Handler ()
			{
				if (cb_log_Ljava_lang_String_ == null)
					cb_log_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Log_Ljava_lang_String_);
				return cb_log_Ljava_lang_String_;
			}

			/// <summary>
			/// Converts the Java string and passes it to the managed logger's Log.
			/// </summary>
			static void n_Log_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::TalviRio.Ugi.ILoggingCallback __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.ILoggingCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.Log (p0);
			}
#pragma warning restore 0169

			IntPtr id_log_Ljava_lang_String_;
			/// <summary>
			/// Creates a local Java string from p0, calls log, and deletes the string in finally.
			/// </summary>
			public unsafe void Log (string p0)
			{
				if (id_log_Ljava_lang_String_ == IntPtr.Zero)
					id_log_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "log", "(Ljava/lang/String;)V");
				IntPtr native_p0 = JNIEnv.NewString (p0);
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				try {
					JNIEnv.CallVoidMethod (Handle, id_log_Ljava_lang_String_, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

		}

		internal partial class IReportConnectionStateAndBatteryInfoPeriodicallyCallbackInvoker {

			/// <summary>
			/// Cache for the periodic report callback interface, through which this invoker's JNI
			/// members are resolved.
			/// </summary>
			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/ugrokit/api/Ugi$ReportConnectionStateAndBatteryInfoPeriodicallyCallback", typeof (IReportConnectionStateAndBatteryInfoPeriodicallyCallbackInvoker));

#pragma warning disable 0169
			/// <summary>
			/// Unpacks a report from Java. It wraps the two enum references, converts the string,
			/// and passes the nine booleans and the int through unchanged, all in signature order.
			/// The references stay owned by the Java caller.
			/// </summary>
			static void n_Exec_Lcom_ugrokit_api_Ugi_ConnectionStates_Lcom_ugrokit_api_Ugi_OngoingOperations_ZZZZZZZZZILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, bool p2, bool p3, bool p4, bool p5, bool p6, bool p7, bool p8, bool p9, bool p10, int p11, IntPtr native_p12)
			{
				global::TalviRio.Ugi.IReportConnectionStateAndBatteryInfoPeriodicallyCallback __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IReportConnectionStateAndBatteryInfoPeriodicallyCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::TalviRio.Ugi.ConnectionStates p0 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.ConnectionStates> (native_p0, JniHandleOwnership.DoNotTransfer);
				global::TalviRio.Ugi.OngoingOperations p1 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.OngoingOperations> (native_p1, JniHandleOwnership.DoNotTransfer);
				string p12 = JNIEnv.GetString (native_p12, JniHandleOwnership.DoNotTransfer);
				__this.Exec (p0, p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11, p12);
			}
#pragma warning restore 0169

			/// <summary>
			/// Calls exec on the Java callback with thirteen arguments. Only p12 needs a new Java
			/// object; the two enum peers pass their existing handles, and the rest are primitives.
			/// </summary>
			public unsafe void Exec (global::TalviRio.Ugi.ConnectionStates p0, global::TalviRio.Ugi.OngoingOperations p1, bool p2, bool p3, bool p4, bool p5, bool p6, bool p7, bool p8, bool p9, bool p10, int p11, string p12)
			{
				if (id_exec_Lcom_ugrokit_api_Ugi_ConnectionStates_Lcom_ugrokit_api_Ugi_OngoingOperations_ZZZZZZZZZILjava_lang_String_ == IntPtr.Zero)
					id_exec_Lcom_ugrokit_api_Ugi_ConnectionStates_Lcom_ugrokit_api_Ugi_OngoingOperations_ZZZZZZZZZILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "exec", "(Lcom/ugrokit/api/Ugi$ConnectionStates;Lcom/ugrokit/api/Ugi$OngoingOperations;ZZZZZZZZZILjava/lang/String;)V");
				IntPtr native_p12 = JNIEnv.NewString (p12);
				// Thirteen slots, one per JNI argument. Slot order must follow the signature's
				// parameter order.
				JValue* __args = stackalloc JValue [13];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				__args [3] = new JValue (p3);
				__args [4] = new JValue (p4);
				__args [5] = new JValue (p5);
				__args [6] = new JValue (p6);
				__args [7] = new JValue (p7);
				__args [8] = new JValue (p8);
				__args [9] = new JValue (p9);
				__args [10] = new JValue (p10);
				__args [11] = new JValue (p11);
				__args [12] = new JValue (native_p12);
				// The try/finally releases the local string reference even if the Java call
				// throws.
				try {
					JNIEnv.CallVoidMethod (Handle, id_exec_Lcom_ugrokit_api_Ugi_ConnectionStates_Lcom_ugrokit_api_Ugi_OngoingOperations_ZZZZZZZZZILjava_lang_String_, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p12);
				}
			}

		}

	}
}
