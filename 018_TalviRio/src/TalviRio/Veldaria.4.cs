/*
 * Exposes Java types nested in the Java class Ugi of com/dratanex/api to C# through JNI. It covers
 * a firmware update callback class, an enum of firmware update results, a sound settings object
 * with five fields, and invoker wrappers that let C# call exec on Java objects implementing
 * completion interfaces. Members reach Java by building a "name.signature" key or method ID and
 * passing arguments in a stack-allocated array. Public methods call into Java, while static n_
 * methods, reached through the delegate returned by the handler named in a Register attribute,
 * carry calls from Java into managed code.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.App;
using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;



namespace TalviRio {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']"
	public partial class Ugi : global::Java.Lang.Object {

		internal partial class IFirmwareUpdateDelegateInvoker : global::Java.Lang.Object, IFirmwareUpdateDelegate {

			/// <summary>
			/// Peer table naming the Java interface type this invoker stands for; it is a plain
			/// JniPeerMembers, while the concrete classes below use XAPeerMembers.
			/// </summary>
			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/Ugi$FirmwareUpdateDelegate", typeof (IFirmwareUpdateDelegateInvoker));

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/class[@name='Veldaria.FirmwareUpdateDelegateImpl']"
		[global::Android.Runtime.Register ("com/dratanex/api/Ugi$FirmwareUpdateDelegateImpl", DoNotGenerateAcw=true)]
		public class FirmwareUpdateDelegateImpl : global::Java.Lang.Object, global::TalviRio.Ugi.IFirmwareUpdateDelegate {

			/// <summary>
			/// All static and instance member lookups of this class go through this table, keyed by
			/// the "name.signature" strings used in the methods below.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/Ugi$FirmwareUpdateDelegateImpl", typeof (FirmwareUpdateDelegateImpl));

			internal static IntPtr class_ref {
				// JNI handle of the Java class itself, taken from the peer table rather than from
				// any instance.
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Returning the shared table lets base Java.Lang.Object code resolve members with the
			/// same lookups as this class.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// With ThresholdType, marks this class as the boundary for dispatch, so calls on
			/// instances of a managed subclass can be told apart from calls on this class itself.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java object; transfer says whether the wrapper takes over the
			/// passed reference. There is no public constructor, so instances come from the runtime
			/// wrapping Java objects or from subclass constructors.
			/// </summary>
			protected FirmwareUpdateDelegateImpl (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Delegate for the Java-to-managed entry, built on first request and reused on every
			/// later one.
			/// </summary>
			static Delegate cb_firmwareUpdateCompleted_Lcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_I;
#pragma warning disable 0169
			/// <summary>
			/// Handler named in the Register attribute of FirmwareUpdateCompleted; when a managed
			/// subclass overrides that method, the runtime asks this for the native entry Java will
			/// call.
			/// </summary>
			static Delegate GetFirmwareUpdateCompleted_Lcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_IHandler ()
			{
				// Lazy creation with no lock; the first call builds the delegate through
				// JNINativeWrapper and stores it.
				if (cb_firmwareUpdateCompleted_Lcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_I == null)
					cb_firmwareUpdateCompleted_Lcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_FirmwareUpdateCompleted_Lcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_I);
				return cb_firmwareUpdateCompleted_Lcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_I;
			}

			/// <summary>
			/// Called from Java: maps the Java this and the enum argument to their managed peers
			/// with DoNotTransfer, because those references belong to the JNI call, then calls the
			/// virtual method so a managed override runs.
			/// </summary>
			static void n_FirmwareUpdateCompleted_Lcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
			{
				global::TalviRio.Ugi.FirmwareUpdateDelegateImpl __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.FirmwareUpdateDelegateImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::TalviRio.Ugi.FirmwareUpdateReturnValues p0 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.FirmwareUpdateReturnValues> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.FirmwareUpdateCompleted (p0, p1);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/class[@name='Veldaria.FirmwareUpdateDelegateImpl']/method[@name='firmwareUpdateCompleted' and count(parameter)=2 and parameter[1][@type='com.dratanex.api.Veldaria.FirmwareUpdateReturnValues'] and parameter[2][@type='int']]"
			[Register ("firmwareUpdateCompleted", "(Lcom/dratanex/api/Ugi$FirmwareUpdateReturnValues;I)V", "GetFirmwareUpdateCompleted_Lcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_IHandler")]
			public virtual unsafe void FirmwareUpdateCompleted (global::TalviRio.Ugi.FirmwareUpdateReturnValues p0, int p1)
			{
				// Key for the peer table; the signature reads as one object of the nested enum
				// type and one int, returning void.
				const string __id = "firmwareUpdateCompleted.(Lcom/dratanex/api/Ugi$FirmwareUpdateReturnValues;I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null p0 is passed to Java as a null reference (IntPtr.Zero) rather than
				// rejected here.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1);
				// For an instance of a managed subclass the peer table calls the Java method
				// non-virtually, so an override that calls base reaches the Java body instead of
				// re-entering itself.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				// Keeps p0 reachable until Java has returned; its handle was only copied into
				// __args, and without this the collector could finalize p0 mid-call.
				global::System.GC.KeepAlive (p0);
			}

			/// <summary>
			/// Cached delegate for the progress callback, filled in by
			/// GetFirmwareUpdateProgress_IIZHandler.
			/// </summary>
			static Delegate cb_firmwareUpdateProgress_IIZ;
#pragma warning disable 0169
			/// <summary>
			/// Handler named in the Register attribute of FirmwareUpdateProgress, used when a
			/// managed subclass overrides it.
			/// </summary>
			static Delegate GetFirmwareUpdateProgress_IIZHandler ()
			{
				if (cb_firmwareUpdateProgress_IIZ == null)
					cb_firmwareUpdateProgress_IIZ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, bool, bool>) n_FirmwareUpdateProgress_IIZ);
				return cb_firmwareUpdateProgress_IIZ;
			}

			/// <summary>
			/// Called from Java; the override's bool result goes straight back to Java as the JNI
			/// boolean return value.
			/// </summary>
			static bool n_FirmwareUpdateProgress_IIZ (IntPtr jnienv, IntPtr native__this, int p0, int p1, bool p2)
			{
				global::TalviRio.Ugi.FirmwareUpdateDelegateImpl __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.FirmwareUpdateDelegateImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				bool __ret = __this.FirmwareUpdateProgress (p0, p1, p2);
				return __ret;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/class[@name='Veldaria.FirmwareUpdateDelegateImpl']/method[@name='firmwareUpdateProgress' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='boolean']]"
			[Register ("firmwareUpdateProgress", "(IIZ)Z", "GetFirmwareUpdateProgress_IIZHandler")]
			public unsafe virtual bool FirmwareUpdateProgress (int p0, int p1, bool p2)
			{
				// Signature (IIZ)Z: two ints and a boolean in, a boolean out.
				const string __id = "firmwareUpdateProgress.(IIZ)Z";
				// All three arguments are primitives copied by value into __args, so there is no
				// managed object to keep alive.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				// Same dispatch as FirmwareUpdateCompleted; the Java method's boolean result is
				// returned unchanged.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/class[@name='Veldaria.FirmwareUpdateReturnValues']"
		[global::Android.Runtime.Register ("com/dratanex/api/Ugi$FirmwareUpdateReturnValues", DoNotGenerateAcw=true)]
		public sealed class FirmwareUpdateReturnValues : global::Java.Lang.Enum {


			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/class[@name='Veldaria.FirmwareUpdateReturnValues']/field[@name='BAD_FILE']"
			[Register ("BAD_FILE")]
			public static global::TalviRio.Ugi.FirmwareUpdateReturnValues BadFile {
				// Reads the static Java field on every access, with no managed cache; the key is
				// the field name followed by the enum's own type descriptor.
				get {
					const string __id = "BAD_FILE.Lcom/dratanex/api/Ugi$FirmwareUpdateReturnValues;";
			
					// GetObjectValue returns a new local reference to the constant.
					var __v = _members.StaticFields.GetObjectValue (__id);
					// TransferLocalRef lets GetObject release that local reference after finding
					// or making the managed peer.
					return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.FirmwareUpdateReturnValues> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/class[@name='Veldaria.FirmwareUpdateReturnValues']/field[@name='BATTERY_TOO_LOW']"
			[Register ("BATTERY_TOO_LOW")]
			public static global::TalviRio.Ugi.FirmwareUpdateReturnValues BatteryTooLow {
				// Same lookup as BadFile, keyed by the BATTERY_TOO_LOW field.
				get {
					const string __id = "BATTERY_TOO_LOW.Lcom/dratanex/api/Ugi$FirmwareUpdateReturnValues;";
			
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.FirmwareUpdateReturnValues> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/class[@name='Veldaria.FirmwareUpdateReturnValues']/field[@name='CANCELLED']"
			[Register ("CANCELLED")]
			public static global::TalviRio.Ugi.FirmwareUpdateReturnValues Cancelled {
				// Same lookup as BadFile, keyed by the CANCELLED field.
				get {
					const string __id = "CANCELLED.Lcom/dratanex/api/Ugi$FirmwareUpdateReturnValues;";
			
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.FirmwareUpdateReturnValues> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/class[@name='Veldaria.FirmwareUpdateReturnValues']/field[@name='CANT_RECONNECT']"
			[Register ("CANT_RECONNECT")]
			public static global::TalviRio.Ugi.FirmwareUpdateReturnValues CantReconnect {
				// Same lookup as BadFile, keyed by the CANT_RECONNECT field.
				get {
					const string __id = "CANT_RECONNECT.Lcom/dratanex/api/Ugi$FirmwareUpdateReturnValues;";
			
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.FirmwareUpdateReturnValues> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/class[@name='Veldaria.FirmwareUpdateReturnValues']/field[@name='CRC_MISMATCH']"
			[Register ("CRC_MISMATCH")]
			public static global::TalviRio.Ugi.FirmwareUpdateReturnValues CrcMismatch {
				// Same lookup as BadFile, keyed by the CRC_MISMATCH field.
				get {
					const string __id = "CRC_MISMATCH.Lcom/dratanex/api/Ugi$FirmwareUpdateReturnValues;";
			
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.FirmwareUpdateReturnValues> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/class[@name='Veldaria.FirmwareUpdateReturnValues']/field[@name='INCOMPATIBLE_HARDWARE']"
			[Register ("INCOMPATIBLE_HARDWARE")]
			public static global::TalviRio.Ugi.FirmwareUpdateReturnValues IncompatibleHardware {
				// Same lookup as BadFile, keyed by the INCOMPATIBLE_HARDWARE field.
				get {
					const string __id = "INCOMPATIBLE_HARDWARE.Lcom/dratanex/api/Ugi$FirmwareUpdateReturnValues;";
			
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.FirmwareUpdateReturnValues> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/class[@name='Veldaria.FirmwareUpdateReturnValues']/field[@name='INCOMPATIBLE_VERSION']"
			[Register ("INCOMPATIBLE_VERSION")]
			public static global::TalviRio.Ugi.FirmwareUpdateReturnValues IncompatibleVersion {
				// Same lookup as BadFile, keyed by the INCOMPATIBLE_VERSION field.
				get {
					const string __id = "INCOMPATIBLE_VERSION.Lcom/dratanex/api/Ugi$FirmwareUpdateReturnValues;";
			
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.FirmwareUpdateReturnValues> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/class[@name='Veldaria.FirmwareUpdateReturnValues']/field[@name='NO_FILE']"
			[Register ("NO_FILE")]
			public static global::TalviRio.Ugi.FirmwareUpdateReturnValues NoFile {
				// Same lookup as BadFile, keyed by the NO_FILE field.
				get {
					const string __id = "NO_FILE.Lcom/dratanex/api/Ugi$FirmwareUpdateReturnValues;";
			
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.FirmwareUpdateReturnValues> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/class[@name='Veldaria.FirmwareUpdateReturnValues']/field[@name='PROTOCOL_FAILURE']"
			[Register ("PROTOCOL_FAILURE")]
			public static global::TalviRio.Ugi.FirmwareUpdateReturnValues ProtocolFailure {
				// Same lookup as BadFile, keyed by the PROTOCOL_FAILURE field.
				get {
					const string __id = "PROTOCOL_FAILURE.Lcom/dratanex/api/Ugi$FirmwareUpdateReturnValues;";
			
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.FirmwareUpdateReturnValues> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/class[@name='Veldaria.FirmwareUpdateReturnValues']/field[@name='SUCCESS']"
			[Register ("SUCCESS")]
			public static global::TalviRio.Ugi.FirmwareUpdateReturnValues Success {
				// Same lookup as BadFile, keyed by the SUCCESS field.
				get {
					const string __id = "SUCCESS.Lcom/dratanex/api/Ugi$FirmwareUpdateReturnValues;";
			
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.FirmwareUpdateReturnValues> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Declared after the static getters that use it; static field initializers run before
			/// any static member of the type is first used, so the getters always see it set.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/Ugi$FirmwareUpdateReturnValues", typeof (FirmwareUpdateReturnValues));

			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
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
			/// The type is sealed and this constructor is internal, so outside code cannot create
			/// values; every instance wraps a constant handed back by Java.
			/// </summary>
			internal FirmwareUpdateReturnValues (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/class[@name='Veldaria.FirmwareUpdateReturnValues']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/dratanex/api/Ugi$FirmwareUpdateReturnValues;", "")]
			public static unsafe global::TalviRio.Ugi.FirmwareUpdateReturnValues ValueOf (string p0)
			{
				// NewString makes a local Java string reference, which the finally block deletes
				// even when valueOf throws. Java's Enum.valueOf throws IllegalArgumentException
				// for a name that matches no constant.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					// Static call on the enum class; the key pairs the method name with its full
					// JNI signature.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/dratanex/api/Ugi$FirmwareUpdateReturnValues;", __args);
					// The returned local reference is taken over by GetObject, which maps it to
					// the managed peer for that constant.
					return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.FirmwareUpdateReturnValues> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/class[@name='Veldaria.FirmwareUpdateReturnValues']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/dratanex/api/Ugi$FirmwareUpdateReturnValues;", "")]
			public static unsafe global::TalviRio.Ugi.FirmwareUpdateReturnValues[] Values ()
			{
				// values() takes no arguments, hence null. Java returns a new array of the
				// constants in declaration order; GetArray builds a managed array of their peers
				// and releases the Java array reference.
				return (global::TalviRio.Ugi.FirmwareUpdateReturnValues[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/dratanex/api/Ugi$FirmwareUpdateReturnValues;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::TalviRio.Ugi.FirmwareUpdateReturnValues));
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/class[@name='Veldaria.GeigerCounterSound']"
		[global::Android.Runtime.Register ("com/dratanex/api/Ugi$GeigerCounterSound", DoNotGenerateAcw=true)]
		public class GeigerCounterSound : global::Java.Lang.Object {


			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/class[@name='Veldaria.GeigerCounterSound']/field[@name='clickRate']"
			[Register ("clickRate")]
			public double ClickRate {
				// Reads the Java double field on each get ("D" is the JNI descriptor for double);
				// nothing is cached on the managed side, so a change made from Java shows at once.
				get {
					const string __id = "clickRate.D";
					return _members.InstanceFields.GetDoubleValue (__id, this);
				}
				// Writes straight to the Java field; no range check is done here.
				set {
					const string __id = "clickRate.D";
					_members.InstanceFields.SetValue (__id, this, value);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/class[@name='Veldaria.GeigerCounterSound']/field[@name='durationMsec']"
			[Register ("durationMsec")]
			public int DurationMsec {
				// Int field ("I" descriptor), read and written through JNI on every access like
				// ClickRate.
				get {
					const string __id = "durationMsec.I";
					return _members.InstanceFields.GetInt32Value (__id, this);
				}
				set {
					const string __id = "durationMsec.I";
					_members.InstanceFields.SetValue (__id, this, value);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/class[@name='Veldaria.GeigerCounterSound']/field[@name='frequency']"
			[Register ("frequency")]
			public int Frequency {
				// Int field read through JNI on every get, with no managed copy.
				get {
					const string __id = "frequency.I";
					return _members.InstanceFields.GetInt32Value (__id, this);
				}
				set {
					const string __id = "frequency.I";
					_members.InstanceFields.SetValue (__id, this, value);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/class[@name='Veldaria.GeigerCounterSound']/field[@name='historyDepthMsec']"
			[Register ("historyDepthMsec")]
			public int HistoryDepthMsec {
				// Int field read through JNI on every get, with no managed copy.
				get {
					const string __id = "historyDepthMsec.I";
					return _members.InstanceFields.GetInt32Value (__id, this);
				}
				set {
					const string __id = "historyDepthMsec.I";
					_members.InstanceFields.SetValue (__id, this, value);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/class[@name='Veldaria.GeigerCounterSound']/field[@name='maxClicksPerSecond']"
			[Register ("maxClicksPerSecond")]
			public int MaxClicksPerSecond {
				// Int field read through JNI on every get, with no managed copy.
				get {
					const string __id = "maxClicksPerSecond.I";
					return _members.InstanceFields.GetInt32Value (__id, this);
				}
				set {
					const string __id = "maxClicksPerSecond.I";
					_members.InstanceFields.SetValue (__id, this, value);
				}
			}

			/// <summary>
			/// Peer table used by all five field properties and the constructor.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/Ugi$GeigerCounterSound", typeof (GeigerCounterSound));

			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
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
			/// Wraps an existing Java object; transfer decides whether the wrapper owns the passed
			/// reference.
			/// </summary>
			protected GeigerCounterSound (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.dratanex.api']/class[@name='Veldaria']/class[@name='Veldaria.GeigerCounterSound']/constructor[@name='Veldaria.GeigerCounterSound' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe GeigerCounterSound () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A handle already set means the Java side created this object and is attaching
				// its managed peer, so no second Java object is made.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// Passing the runtime type means a managed subclass gets an instance of its
					// own Java class rather than of Ugi$GeigerCounterSound.
					var __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
					// The handle is set before the Java constructor runs in FinishCreateInstance,
					// so callbacks made during construction find this peer.
					SetHandle (((global::Java.Interop.JniObjectReference) (__r)).Handle, JniHandleOwnership.TransferLocalRef);
					// Runs the no-argument Java constructor on the object allocated above.
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

		}

		/// <summary>
		/// Maps the Java interface name to this wrapper, which C# uses to call exec on any Java
		/// object implementing the interface.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/Ugi$GetAntennaTuningCompletion", DoNotGenerateAcw=true)]
		internal class IGetAntennaTuningCompletionInvoker : global::Java.Lang.Object, IGetAntennaTuningCompletion {

			/// <summary>
			/// Per-instance global reference to the wrapped object's runtime class, not the
			/// interface; method IDs are looked up against it.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Returns the existing managed peer for the handle or makes a new one; transfer
			/// decides who releases the reference.
			/// </summary>
			public static IGetAntennaTuningCompletion GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IGetAntennaTuningCompletion> (handle, transfer);
			}

			/// <summary>
			/// Runs as the base constructor's argument, before any state is set, so a handle of the
			/// wrong type is rejected with an InvalidCastException that names both the actual Java
			/// class and the interface.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.Ugi.GetAntennaTuningCompletion"));
				return handle;
			}

			/// <summary>
			/// Deletes the global class reference once and zeroes it, so a second Dispose skips the
			/// delete; the base handle is released last.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// GetObjectClass gives a local reference that only lives for the current JNI frame, so
			/// it is promoted to a global reference and the local one deleted at once.
			/// </summary>
			public IGetAntennaTuningCompletionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Delegate for the Java-to-managed exec entry, built once by GetExec_ZIIHandler.
			/// </summary>
			static Delegate cb_exec_ZII;
#pragma warning disable 0169
			static Delegate GetExec_ZIIHandler ()
			{
				if (cb_exec_ZII == null)
					cb_exec_ZII = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool, int, int>) n_Exec_ZII);
				return cb_exec_ZII;
			}

			/// <summary>
			/// Called from Java: finds the managed object for native__this without taking its
			/// reference and forwards the boolean and two ints to Exec.
			/// </summary>
			static void n_Exec_ZII (IntPtr jnienv, IntPtr native__this, bool p0, int p1, int p2)
			{
				global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IGetAntennaTuningCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Exec (p0, p1, p2);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID for exec on this instance's class; zero until the first Exec call.
			/// </summary>
			IntPtr id_exec_ZII;
			public unsafe void Exec (bool p0, int p1, int p2)
			{
				// Lazy lookup of exec with signature (ZII)V, one boolean and two ints, against the
				// object's own class.
				if (id_exec_ZII == IntPtr.Zero)
					id_exec_ZII = JNIEnv.GetMethodID (class_ref, "exec", "(ZII)V");
				// Arguments are packed in the order of the signature; a mismatch would pass wrong
				// values to Java.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				// Plain virtual JNI call on the wrapped object, so its Java implementation of exec
				// runs.
				JNIEnv.CallVoidMethod  (Handle, id_exec_ZII, __args);
			}

			/// <summary>
			/// Peer table for the interface type; java_class_ref below reads the interface class
			/// from it for Validate.
			/// </summary>
			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/Ugi$GetAntennaTuningCompletion", typeof (IGetAntennaTuningCompletionInvoker));

			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Uses the runtime class cached in the constructor rather than the interface class.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

		}

		/// <summary>
		/// Wrapper for Java objects implementing Ugi$GetAutoRotateIsOffCompletion, built the same
		/// way as the antenna tuning invoker.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/Ugi$GetAutoRotateIsOffCompletion", DoNotGenerateAcw=true)]
		internal class IGetAutoRotateIsOffCompletionInvoker : global::Java.Lang.Object, IGetAutoRotateIsOffCompletion {

			/// <summary>
			/// Runtime class of the wrapped object, held as a global reference until Dispose.
			/// </summary>
			IntPtr class_ref;

			public static IGetAutoRotateIsOffCompletion GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IGetAutoRotateIsOffCompletion> (handle, transfer);
			}

			/// <summary>
			/// Rejects handles that are not instances of the interface before the base constructor
			/// keeps them.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.Ugi.GetAutoRotateIsOffCompletion"));
				return handle;
			}

			/// <summary>
			/// Frees the global class reference once, then lets the base release the object handle.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Promotes the object's class to a global reference and deletes the temporary local
			/// one.
			/// </summary>
			public IGetAutoRotateIsOffCompletionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Cached delegate for Java calls into managed exec.
			/// </summary>
			static Delegate cb_exec_Z;
#pragma warning disable 0169
			static Delegate GetExec_ZHandler ()
			{
				if (cb_exec_Z == null)
					cb_exec_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_Exec_Z);
				return cb_exec_Z;
			}

			/// <summary>
			/// Called from Java: forwards the single boolean to the managed implementation without
			/// taking the reference.
			/// </summary>
			static void n_Exec_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IGetAutoRotateIsOffCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Exec (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID found on first use of Exec and kept for this instance.
			/// </summary>
			IntPtr id_exec_Z;
			public unsafe void Exec (bool p0)
			{
				// Signature (Z)V: one boolean, void return.
				if (id_exec_Z == IntPtr.Zero)
					id_exec_Z = JNIEnv.GetMethodID (class_ref, "exec", "(Z)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Calls exec on the wrapped Java object with the one packed argument.
				JNIEnv.CallVoidMethod  (Handle, id_exec_Z, __args);
			}

			/// <summary>
			/// Peer table for the interface type, read by java_class_ref during validation.
			/// </summary>
			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/Ugi$GetAutoRotateIsOffCompletion", typeof (IGetAutoRotateIsOffCompletionInvoker));

			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Runtime class of the wrapped object, as cached in the constructor.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

		}

		/// <summary>
		/// Wrapper for Java objects implementing Ugi$GetBatteryInfoCompletion, with an object
		/// argument instead of primitives.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/Ugi$GetBatteryInfoCompletion", DoNotGenerateAcw=true)]
		internal class IGetBatteryInfoCompletionInvoker : global::Java.Lang.Object, IGetBatteryInfoCompletion {

			/// <summary>
			/// Global reference to the wrapped object's runtime class, freed in Dispose.
			/// </summary>
			IntPtr class_ref;

			public static IGetBatteryInfoCompletion GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IGetBatteryInfoCompletion> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				// Checks the handle against the interface class and throws InvalidCastException
				// with both names on a mismatch.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.Ugi.GetBatteryInfoCompletion"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				// Deletes the global class reference once and zeroes it before the base dispose.
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IGetBatteryInfoCompletionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// Same local-to-global promotion of the object's class as in the other invokers.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Cached delegate for Java calls into managed exec with a BatteryInfo argument.
			/// </summary>
			static Delegate cb_exec_Lcom_dratanex_api_Ugi_BatteryInfo_;
#pragma warning disable 0169
			static Delegate GetExec_Lcom_dratanex_api_Ugi_BatteryInfo_Handler ()
			{
				if (cb_exec_Lcom_dratanex_api_Ugi_BatteryInfo_ == null)
					cb_exec_Lcom_dratanex_api_Ugi_BatteryInfo_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Exec_Lcom_dratanex_api_Ugi_BatteryInfo_);
				return cb_exec_Lcom_dratanex_api_Ugi_BatteryInfo_;
			}

			/// <summary>
			/// Called from Java: both the receiver and the BatteryInfo argument are mapped with
			/// DoNotTransfer, since the JNI call frame owns those references.
			/// </summary>
			static void n_Exec_Lcom_dratanex_api_Ugi_BatteryInfo_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::TalviRio.Ugi.IGetBatteryInfoCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.IGetBatteryInfoCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::TalviRio.Ugi.BatteryInfo p0 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.BatteryInfo> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.Exec (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID looked up on first Exec and cached per instance.
			/// </summary>
			IntPtr id_exec_Lcom_dratanex_api_Ugi_BatteryInfo_;
			public unsafe void Exec (global::TalviRio.Ugi.BatteryInfo p0)
			{
				// The signature must name the nested class with '$', as in Veldaria$BatteryInfo,
				// for the lookup to succeed.
				if (id_exec_Lcom_dratanex_api_Ugi_BatteryInfo_ == IntPtr.Zero)
					id_exec_Lcom_dratanex_api_Ugi_BatteryInfo_ = JNIEnv.GetMethodID (class_ref, "exec", "(Lcom/dratanex/api/Ugi$BatteryInfo;)V");
				// One slot for the object argument, passed to Java as its handle.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Calls exec on the wrapped Java object with the BatteryInfo handle.
				JNIEnv.CallVoidMethod  (Handle, id_exec_Lcom_dratanex_api_Ugi_BatteryInfo_, __args);
			}

			/// <summary>
			/// Peer table for the interface type, read by java_class_ref during validation.
			/// </summary>
			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/dratanex/api/Ugi$GetBatteryInfoCompletion", typeof (IGetBatteryInfoCompletionInvoker));

			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Runtime class of the wrapped object, as cached in the constructor.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

		}

		[global::Android.Runtime.Register ("com/dratanex/api/Ugi$GetDetailedAntennaTuningCompletion", DoNotGenerateAcw=true)]
		internal partial class IGetDetailedAntennaTuningCompletionInvoker : global::Java.Lang.Object, IGetDetailedAntennaTuningCompletion {

			/// <summary>
			/// Runtime class of the wrapped object, held as a global reference until Dispose.
			/// </summary>
			IntPtr class_ref;

			public static IGetDetailedAntennaTuningCompletion GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IGetDetailedAntennaTuningCompletion> (handle, transfer);
			}

			/// <summary>
			/// Rejects handles that do not implement Ugi$GetDetailedAntennaTuningCompletion before
			/// the base constructor keeps them.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.Ugi.GetDetailedAntennaTuningCompletion"));
				return handle;
			}

			/// <summary>
			/// Frees the cached global class reference once, then disposes the base.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Promotes the object's class to a global reference and deletes the temporary local
			/// one right away.
			/// </summary>
			public IGetDetailedAntennaTuningCompletionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_exec_arrayLcom_dratanex_api_Ugi_UgiTuningInfo_;

			IntPtr id_exec_arrayLcom_dratanex_api_Ugi_UgiTuningInfo_;

			/// <summary>
			/// Interface class from the peer table, used by Validate, as opposed to class_ref,
			/// which is the runtime class of one wrapped object.
			/// </summary>
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Uses the per-instance runtime class as the dispatch boundary.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

		}
	}
}
