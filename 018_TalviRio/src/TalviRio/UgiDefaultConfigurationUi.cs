/*
 * Exposes a Java configuration-UI class and its two nested callback interfaces to C# through JNI,
 * with calls flowing both ways. A call made from C# on a wrapper builds a JNI argument array on
 * the stack and passes it to the shared _members table, which finds the Java method by the
 * name-plus-signature key in each __id and invokes it on the Java object. A call made from Java
 * into a managed subclass arrives at a static n_ method, reached through a cached delegate that a
 * Get…Handler method gives to the runtime. That n_ method turns JNI handles back into managed
 * objects and calls the virtual C# member. The two nested Invoker classes wrap Java objects that
 * implement the callback interfaces, holding a global class reference and a method ID for each
 * instance between calls.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace TalviRio {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']"
	[global::Android.Runtime.Register ("com/dratanex/api/UgiDefaultConfigurationUi", DoNotGenerateAcw=true)]
	public class UgiDefaultConfigurationUi : global::Java.Lang.Object, global::TalviRio.IUgiConfigurationDelegate {

		/// <summary>
		/// Completion callback taking one string. The Register attribute binds it to the nested
		/// Java interface and names IChooseRegionCompletionInvoker as the type the runtime builds
		/// when a Java object implementing it reaches C# without an existing managed peer.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/UgiDefaultConfigurationUi$ChooseRegionCompletion", "", "TalviRio.UgiDefaultConfigurationUi/IChooseRegionCompletionInvoker")]
		public interface IChooseRegionCompletion : IJavaObject, IDisposable {
			/// <summary>
			/// The connector string names the static handler getter inside the invoker type. The
			/// runtime calls that getter to obtain the native callback when a C# class implements
			/// this interface and Java then invokes exec on it with a String.
			/// </summary>
			[Register ("exec", "(Ljava/lang/String;)V", "GetExec_Ljava_lang_String_Handler:TalviRio.UgiDefaultConfigurationUi/IChooseRegionCompletionInvoker, ZalbeBex")]
			void Exec (string p0);
		}

		/// <summary>
		/// Second completion callback, taking a string and a boolean. Java instances that have no
		/// managed implementation are wrapped by IPromptForRegionSettingPasswordCompletionInvoker,
		/// in the same way as the single-string callback above.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/UgiDefaultConfigurationUi$PromptForRegionSettingPasswordCompletion", "", "TalviRio.UgiDefaultConfigurationUi/IPromptForRegionSettingPasswordCompletionInvoker")]
		public interface IPromptForRegionSettingPasswordCompletion : IJavaObject, IDisposable {
			/// <summary>
			/// The JNI signature fixes the argument order as string then boolean, matching Exec
			/// (string, bool). The same signature must appear in the invoker's GetMethodID lookup,
			/// or the lookup fails.
			/// </summary>
			[Register ("exec", "(Ljava/lang/String;Z)V", "GetExec_Ljava_lang_String_ZHandler:TalviRio.UgiDefaultConfigurationUi/IPromptForRegionSettingPasswordCompletionInvoker, ZalbeBex")]
			void Exec (string p0, bool p1);
		}

		/// <summary>
		/// Managed wrapper for a Java object that implements ChooseRegionCompletion but was not
		/// created from C#. DoNotGenerateAcw stops a Java-side wrapper class being produced for it,
		/// because the Java type it stands for already exists.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/UgiDefaultConfigurationUi$ChooseRegionCompletion", DoNotGenerateAcw=true)]
		internal class IChooseRegionCompletionInvoker : global::Java.Lang.Object, global::TalviRio.UgiDefaultConfigurationUi.IChooseRegionCompletion {

			/// <summary>
			/// Peer metadata for the Java interface type, resolved on first use. It serves
			/// java_class_ref, JniPeerMembers and ThresholdType, while the Exec call itself goes
			/// through class_ref and raw JNIEnv calls.
			/// </summary>
			internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Java.Interop.JniPeerMembers ("com/dratanex/api/UgiDefaultConfigurationUi$ChooseRegionCompletion", typeof (global::TalviRio.UgiDefaultConfigurationUi.IChooseRegionCompletionInvoker));

			/// <summary>
			/// Handle of the interface's Java class. Validate uses it to check that an incoming
			/// object really implements the interface before any wrapper is built.
			/// </summary>
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Returns the object's own runtime class rather than the interface class. Lookups and
			/// dispatch checks made by the base type therefore resolve against the concrete Java
			/// implementation, whatever class that is.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			/// <summary>
			/// Managed type paired with ThresholdClass; the base Java.Lang.Object logic compares
			/// them when deciding how to dispatch.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Global reference to the wrapped object's concrete Java class. It is created in the
			/// constructor, used by Exec to resolve the method ID, and released in Dispose, after
			/// which it is IntPtr.Zero.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Returns the managed peer for a Java handle, reusing a registered wrapper when one
			/// exists. The transfer argument decides whether the caller's reference is taken over
			/// or left alone. The new modifier hides the non-generic base GetObject.
			/// </summary>
			public static new global::TalviRio.UgiDefaultConfigurationUi.IChooseRegionCompletion GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi.IChooseRegionCompletion> (handle, transfer);
			}

			/// <summary>
			/// Runs before the base constructor stores the handle. A handle that does not implement
			/// the interface is therefore rejected with InvalidCastException, and no wrapper is
			/// ever registered for it.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				// The exception message reports the handle's actual Java class name next to the
				// expected interface name, so a mismatch can be traced to the object's real type.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.UgiDefaultConfigurationUi.ChooseRegionCompletion"));
				return handle;
			}

			/// <summary>
			/// Releases the global class reference first, then lets the base class drop the
			/// object's own handle and unregister the peer.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				// Zeroing the field makes a second Dispose call skip DeleteGlobalRef, so the same
				// global reference is never freed twice.
				this.class_ref = IntPtr.Zero;
				// The base call must run after the class reference is gone, since Handle may be
				// cleared by it.
				base.Dispose (disposing);
			}

			/// <summary>
			/// Validate (handle) is evaluated as the base constructor argument, so the type check
			/// comes before every other step, including the class lookup below.
			/// </summary>
			public IChooseRegionCompletionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass gives a local reference that is valid only in the current JNI
				// frame. It is promoted to a global reference so the class stays usable across
				// later calls.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				// The local reference is deleted at once, so constructing many invokers inside one
				// native frame does not fill the local reference table.
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Delegate cache for Java-to-C# calls of exec. It is static because one native entry
			/// point serves every implementing instance.
			/// </summary>
			static Delegate cb_exec_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetExec_Ljava_lang_String_Handler ()
			{
				if (cb_exec_Ljava_lang_String_ == null)
					cb_exec_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Exec_Ljava_lang_String_);
				return cb_exec_Ljava_lang_String_;
			}

			/// <summary>
			/// Native entry point Java calls when exec runs on an object whose implementation lives
			/// in C#. Both handles belong to the calling JNI frame, hence DoNotTransfer: the
			/// managed side reads them but neither keeps nor frees them.
			/// </summary>
			static void n_Exec_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::TalviRio.UgiDefaultConfigurationUi.IChooseRegionCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi.IChooseRegionCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// A zero string handle comes back as a null C# string, so Exec implementations
				// receive null when Java passes null.
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				// Dispatch goes through the interface, so whichever managed class implements it
				// handles the call.
				__this.Exec (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Cache for the exec method ID, kept per instance and resolved on the first call
			/// against class_ref. Zero means it has not been looked up yet.
			/// </summary>
			IntPtr id_exec_Ljava_lang_String_;
			/// <summary>
			/// Calls exec on the wrapped Java object. For example, Exec ("abc") creates a Java
			/// string local reference, puts it in a one-slot JValue array, calls the void method
			/// and then deletes the string reference.
			/// </summary>
			public unsafe void Exec (string p0)
			{
				// The lookup is lazy, and the signature must match the Java declaration exactly or
				// GetMethodID fails.
				if (id_exec_Ljava_lang_String_ == IntPtr.Zero)
					id_exec_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "exec", "(Ljava/lang/String;)V");
				// NewString converts the C# string to a Java local reference. A null p0 gives a
				// zero handle, which Java receives as null.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				// stackalloc keeps the argument array on the stack, so it needs no pinning and
				// disappears when Exec returns.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				JNIEnv.CallVoidMethod (Handle, id_exec_Ljava_lang_String_, __args);
				// Frees the string's local reference once Java has returned, since the call has
				// finished using it.
				JNIEnv.DeleteLocalRef (native_p0);
			}

		}

		/// <summary>
		/// Managed wrapper for Java objects that implement PromptForRegionSettingPasswordCompletion
		/// without a managed peer. It mirrors IChooseRegionCompletionInvoker, differing only in the
		/// two-argument exec.
		/// </summary>
		[global::Android.Runtime.Register ("com/dratanex/api/UgiDefaultConfigurationUi$PromptForRegionSettingPasswordCompletion", DoNotGenerateAcw=true)]
		internal class IPromptForRegionSettingPasswordCompletionInvoker : global::Java.Lang.Object, global::TalviRio.UgiDefaultConfigurationUi.IPromptForRegionSettingPasswordCompletion {

			/// <summary>
			/// Metadata for the password-completion interface, independent of the other invoker's
			/// table.
			/// </summary>
			internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Java.Interop.JniPeerMembers ("com/dratanex/api/UgiDefaultConfigurationUi$PromptForRegionSettingPasswordCompletion", typeof (global::TalviRio.UgiDefaultConfigurationUi.IPromptForRegionSettingPasswordCompletionInvoker));

			/// <summary>
			/// Class handle that Validate checks incoming objects against.
			/// </summary>
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Resolves to the object's concrete class, as in the other invoker, rather than to the
			/// interface.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Global class reference owned by this instance: set in the constructor, released and
			/// zeroed in Dispose.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Same peer lookup as the other invoker, typed to the password-completion interface.
			/// </summary>
			public static new global::TalviRio.UgiDefaultConfigurationUi.IPromptForRegionSettingPasswordCompletion GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi.IPromptForRegionSettingPasswordCompletion> (handle, transfer);
			}

			/// <summary>
			/// Rejects a handle that is not an instance of the interface before the base
			/// constructor can register it.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.dratanex.api.UgiDefaultConfigurationUi.PromptForRegionSettingPasswordCompletion"));
				return handle;
			}

			/// <summary>
			/// Disposal order matters: the class reference is dropped before the base releases the
			/// object handle.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				// Clearing the field keeps repeated Dispose calls from deleting the same global
				// reference again.
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// The handle is validated inside the base-constructor argument, before the class
			/// reference is taken.
			/// </summary>
			public IPromptForRegionSettingPasswordCompletionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// The local class reference is turned into a global one that outlives this frame,
				// and the local one is then freed.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Static delegate cache for the native exec (String, boolean) callback, shared by all
			/// implementers.
			/// </summary>
			static Delegate cb_exec_Ljava_lang_String_Z;
#pragma warning disable 0169
			/// <summary>
			/// Reached by name through the interface's Register attribute, which is why the unused
			/// warning is suppressed here.
			/// </summary>
			static Delegate GetExec_Ljava_lang_String_ZHandler ()
			{
				if (cb_exec_Ljava_lang_String_Z == null)
					cb_exec_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_Exec_Ljava_lang_String_Z);
				return cb_exec_Ljava_lang_String_Z;
			}

			/// <summary>
			/// The boolean arrives as a plain value, while the string arrives as a handle that the
			/// calling frame still owns.
			/// </summary>
			static void n_Exec_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
			{
				global::TalviRio.UgiDefaultConfigurationUi.IPromptForRegionSettingPasswordCompletion __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi.IPromptForRegionSettingPasswordCompletion> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// A zero handle becomes a null string before Exec is called.
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.Exec (p0, p1);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID cache for this overload, resolved on first use against class_ref.
			/// </summary>
			IntPtr id_exec_Ljava_lang_String_Z;
			/// <summary>
			/// Calls the Java exec with a string and a boolean. For Exec ("abc", true), slot 0
			/// holds the new string reference and slot 1 the JNI boolean true.
			/// </summary>
			public unsafe void Exec (string p0, bool p1)
			{
				// The signature string is the two-argument form, distinct from the invoker above,
				// so each resolves its own method.
				if (id_exec_Ljava_lang_String_Z == IntPtr.Zero)
					id_exec_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "exec", "(Ljava/lang/String;Z)V");
				IntPtr native_p0 = JNIEnv.NewString (p0);
				// Two stack slots, whose order must follow the signature: string first, boolean
				// second.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// The boolean is passed by value, so no reference needs cleanup for it.
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod (Handle, id_exec_Ljava_lang_String_Z, __args);
				// Only the string created by NewString needs freeing; the boolean carries no
				// reference.
				JNIEnv.DeleteLocalRef (native_p0);
			}

		}

		/// <summary>
		/// Peer metadata for the outer Java class. XAPeerMembers resolves method IDs from the __id
		/// keys and caches them, and every wrapper member below calls through InstanceMethods on
		/// this one shared instance.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/UgiDefaultConfigurationUi", typeof (global::TalviRio.UgiDefaultConfigurationUi));

		/// <summary>
		/// Handle of the Java class itself. The new modifier hides the base member of the same
		/// name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Unlike the invokers, the threshold here is the declared Java class, letting the base
		/// dispatch logic tell a plain wrapper apart from a managed subclass instance.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime when it needs a managed wrapper for an existing Java object. The
		/// transfer argument says whether javaReference is taken over or only referenced.
		/// </summary>
		protected UgiDefaultConfigurationUi (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/constructor[@name='UgiDefaultConfigurationUi' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe UgiDefaultConfigurationUi () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means this object is already bound to a Java instance, as when
			// Java constructed a managed subclass and the runtime is now running the C#
			// constructor. Creating another Java object would split the peer, so construction
			// stops.
			if (Handle != IntPtr.Zero)
				return;

			// Creates the Java object for the runtime type, so a managed subclass gets an instance
			// of its own Java wrapper class rather than of the base class.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// TransferLocalRef hands the returned local reference to this wrapper, which keeps its
			// own reference and frees the local one.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Finishing after SetHandle means that callbacks Java makes into this instance during
			// its constructor can already find the managed peer.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Delegate cache for Java calls to getCheckServerForUnknownDevices, used when a managed
		/// subclass overrides the getter. It is filled on first request.
		/// </summary>
		static Delegate cb_getCheckServerForUnknownDevices;
#pragma warning disable 0169
		/// <summary>
		/// Named in the getter's Register attribute and reached only by that name, hence the
		/// suppressed unused warning.
		/// </summary>
		static Delegate GetGetCheckServerForUnknownDevicesHandler ()
		{
			if (cb_getCheckServerForUnknownDevices == null)
				cb_getCheckServerForUnknownDevices = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetCheckServerForUnknownDevices);
			return cb_getCheckServerForUnknownDevices;
		}

		/// <summary>
		/// Finds the managed object behind the Java this reference and returns its property value,
		/// so a C# override decides what Java reads. The bool goes back as a JNI boolean.
		/// </summary>
		static bool n_GetCheckServerForUnknownDevices (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CheckServerForUnknownDevices;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the setter's native callback, paired with setCheckServerForUnknownDevices.
		/// </summary>
		static Delegate cb_setCheckServerForUnknownDevices_Z;
#pragma warning disable 0169
		static Delegate GetSetCheckServerForUnknownDevices_ZHandler ()
		{
			if (cb_setCheckServerForUnknownDevices_Z == null)
				cb_setCheckServerForUnknownDevices_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetCheckServerForUnknownDevices_Z);
			return cb_setCheckServerForUnknownDevices_Z;
		}

		/// <summary>
		/// Java passes the new value as p0. Assigning through the virtual property lets a C#
		/// override see and handle it.
		/// </summary>
		static void n_SetCheckServerForUnknownDevices_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.CheckServerForUnknownDevices = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath property reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='getCheckServerForUnknownDevices' and count(parameter)=0]"
		public virtual unsafe bool CheckServerForUnknownDevices {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='getCheckServerForUnknownDevices' and count(parameter)=0]"
			[Register ("getCheckServerForUnknownDevices", "()Z", "GetGetCheckServerForUnknownDevicesHandler")]
			get {
				// The key joins the method name and the JNI signature, and the members table
				// resolves and caches the method ID from it. It must match the Java getter
				// exactly.
				const string __id = "getCheckServerForUnknownDevices.()Z";

				// Null arguments, because the getter takes none. For a plain wrapper the call is
				// virtual, but for a managed subclass it is non-virtual, so an override that calls
				// base reaches the Java code instead of looping back into itself.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='setCheckServerForUnknownDevices' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setCheckServerForUnknownDevices", "(Z)V", "GetSetCheckServerForUnknownDevices_ZHandler")]
			set {
				// Setter key, with a boolean parameter and a void return.
				const string __id = "setCheckServerForUnknownDevices.(Z)V";
				// One stack slot carries the new value, which JniArgumentValue stores as a JNI
				// boolean.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				// No managed field holds the value, so reading the property back makes another JNI
				// call.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Getter callback cache for DoAutomaticFirmwareUpdate, created lazily on the first native
		/// registration request.
		/// </summary>
		static Delegate cb_getDoAutomaticFirmwareUpdate;
#pragma warning disable 0169
		static Delegate GetGetDoAutomaticFirmwareUpdateHandler ()
		{
			if (cb_getDoAutomaticFirmwareUpdate == null)
				cb_getDoAutomaticFirmwareUpdate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetDoAutomaticFirmwareUpdate);
			return cb_getDoAutomaticFirmwareUpdate;
		}

		/// <summary>
		/// Returns the managed property value to Java, so an override of DoAutomaticFirmwareUpdate
		/// controls what Java code reads.
		/// </summary>
		static bool n_GetDoAutomaticFirmwareUpdate (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DoAutomaticFirmwareUpdate;
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter callback cache for DoAutomaticFirmwareUpdate.
		/// </summary>
		static Delegate cb_setDoAutomaticFirmwareUpdate_Z;
#pragma warning disable 0169
		static Delegate GetSetDoAutomaticFirmwareUpdate_ZHandler ()
		{
			if (cb_setDoAutomaticFirmwareUpdate_Z == null)
				cb_setDoAutomaticFirmwareUpdate_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetDoAutomaticFirmwareUpdate_Z);
			return cb_setDoAutomaticFirmwareUpdate_Z;
		}

		/// <summary>
		/// Routes a Java-side set into the virtual C# setter, with the boolean already
		/// unmarshalled.
		/// </summary>
		static void n_SetDoAutomaticFirmwareUpdate_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DoAutomaticFirmwareUpdate = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath property reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='getDoAutomaticFirmwareUpdate' and count(parameter)=0]"
		public virtual unsafe bool DoAutomaticFirmwareUpdate {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='getDoAutomaticFirmwareUpdate' and count(parameter)=0]"
			[Register ("getDoAutomaticFirmwareUpdate", "()Z", "GetGetDoAutomaticFirmwareUpdateHandler")]
			get {
				// Lookup key for the Java getter. A typo in the name or signature would surface
				// only at run time, when the method lookup fails.
				const string __id = "getDoAutomaticFirmwareUpdate.()Z";

				// Same dispatch as the other boolean getters: virtual on a plain wrapper,
				// non-virtual for subclasses.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='setDoAutomaticFirmwareUpdate' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setDoAutomaticFirmwareUpdate", "(Z)V", "GetSetDoAutomaticFirmwareUpdate_ZHandler")]
			set {
				// Lookup key for the Java setter taking one boolean.
				const string __id = "setDoAutomaticFirmwareUpdate.(Z)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				// The value lives only in the Java object, and the C# property is a pass-through.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Getter callback cache for SendFirstConnectionAndAutomaticConfigurationReports, filled
		/// the first time the runtime asks for it.
		/// </summary>
		static Delegate cb_getSendFirstConnectionAndAutomaticConfigurationReports;
#pragma warning disable 0169
		static Delegate GetGetSendFirstConnectionAndAutomaticConfigurationReportsHandler ()
		{
			if (cb_getSendFirstConnectionAndAutomaticConfigurationReports == null)
				cb_getSendFirstConnectionAndAutomaticConfigurationReports = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetSendFirstConnectionAndAutomaticConfigurationReports);
			return cb_getSendFirstConnectionAndAutomaticConfigurationReports;
		}

		/// <summary>
		/// Lets Java read the value from a C# override, resolving the peer without taking over the
		/// this reference.
		/// </summary>
		static bool n_GetSendFirstConnectionAndAutomaticConfigurationReports (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SendFirstConnectionAndAutomaticConfigurationReports;
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter callback cache for the same property.
		/// </summary>
		static Delegate cb_setSendFirstConnectionAndAutomaticConfigurationReports_Z;
#pragma warning disable 0169
		static Delegate GetSetSendFirstConnectionAndAutomaticConfigurationReports_ZHandler ()
		{
			if (cb_setSendFirstConnectionAndAutomaticConfigurationReports_Z == null)
				cb_setSendFirstConnectionAndAutomaticConfigurationReports_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetSendFirstConnectionAndAutomaticConfigurationReports_Z);
			return cb_setSendFirstConnectionAndAutomaticConfigurationReports_Z;
		}

		/// <summary>
		/// Forwards the boolean from Java to the virtual setter on the managed peer.
		/// </summary>
		static void n_SetSendFirstConnectionAndAutomaticConfigurationReports_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SendFirstConnectionAndAutomaticConfigurationReports = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath property reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='getSendFirstConnectionAndAutomaticConfigurationReports' and count(parameter)=0]"
		public virtual unsafe bool SendFirstConnectionAndAutomaticConfigurationReports {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='getSendFirstConnectionAndAutomaticConfigurationReports' and count(parameter)=0]"
			[Register ("getSendFirstConnectionAndAutomaticConfigurationReports", "()Z", "GetGetSendFirstConnectionAndAutomaticConfigurationReportsHandler")]
			get {
				// Key for the Java getter; the peer members table turns it into a cached method ID
				// on first use.
				const string __id = "getSendFirstConnectionAndAutomaticConfigurationReports.()Z";

				// Calls the Java getter with no arguments and returns its boolean directly.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='setSendFirstConnectionAndAutomaticConfigurationReports' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setSendFirstConnectionAndAutomaticConfigurationReports", "(Z)V", "GetSetSendFirstConnectionAndAutomaticConfigurationReports_ZHandler")]
			set {
				// Key for the Java setter, whose signature takes a single boolean.
				const string __id = "setSendFirstConnectionAndAutomaticConfigurationReports.(Z)V";
				// Single-slot argument array holding the value being set.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Getter callback cache for SendGrokkerSerialNumber.
		/// </summary>
		static Delegate cb_getSendGrokkerSerialNumber;
#pragma warning disable 0169
		static Delegate GetGetSendGrokkerSerialNumberHandler ()
		{
			if (cb_getSendGrokkerSerialNumber == null)
				cb_getSendGrokkerSerialNumber = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetSendGrokkerSerialNumber);
			return cb_getSendGrokkerSerialNumber;
		}

		/// <summary>
		/// Java-to-C# entry for the getter, returning whatever the managed property yields.
		/// </summary>
		static bool n_GetSendGrokkerSerialNumber (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SendGrokkerSerialNumber;
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter callback cache for SendGrokkerSerialNumber.
		/// </summary>
		static Delegate cb_setSendGrokkerSerialNumber_Z;
#pragma warning disable 0169
		static Delegate GetSetSendGrokkerSerialNumber_ZHandler ()
		{
			if (cb_setSendGrokkerSerialNumber_Z == null)
				cb_setSendGrokkerSerialNumber_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetSendGrokkerSerialNumber_Z);
			return cb_setSendGrokkerSerialNumber_Z;
		}

		/// <summary>
		/// Java-to-C# entry for the setter, assigning p0 through the virtual property.
		/// </summary>
		static void n_SetSendGrokkerSerialNumber_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SendGrokkerSerialNumber = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath property reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='getSendGrokkerSerialNumber' and count(parameter)=0]"
		public virtual unsafe bool SendGrokkerSerialNumber {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='getSendGrokkerSerialNumber' and count(parameter)=0]"
			[Register ("getSendGrokkerSerialNumber", "()Z", "GetGetSendGrokkerSerialNumberHandler")]
			get {
				// Key for the Java getter of this flag.
				const string __id = "getSendGrokkerSerialNumber.()Z";

				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				// The boolean result needs no conversion or reference cleanup.
				return __rm;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='setSendGrokkerSerialNumber' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setSendGrokkerSerialNumber", "(Z)V", "GetSetSendGrokkerSerialNumber_ZHandler")]
			set {
				// Key for the Java setter of this flag.
				const string __id = "setSendGrokkerSerialNumber.(Z)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				// Void call; nothing is returned or cached on the managed side.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Getter callback cache for the Ugi property, whose delegate returns a handle rather than
		/// a primitive.
		/// </summary>
		static Delegate cb_getUgi;
#pragma warning disable 0169
		static Delegate GetGetUgiHandler ()
		{
			if (cb_getUgi == null)
				cb_getUgi = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetUgi);
			return cb_getUgi;
		}

		/// <summary>
		/// Unlike the boolean getters, this returns an object, so the managed result has to become
		/// a JNI reference Java can use.
		/// </summary>
		static IntPtr n_GetUgi (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle creates a new local reference for the managed Ugi, or zero for
			// null, and Java takes it as the return value.
			return JNIEnv.ToLocalJniHandle (__this.Ugi);
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter callback cache for the Ugi property.
		/// </summary>
		static Delegate cb_setUgi_Lcom_dratanex_api_Ugi_;
#pragma warning disable 0169
		static Delegate GetSetUgi_Lcom_dratanex_api_Ugi_Handler ()
		{
			if (cb_setUgi_Lcom_dratanex_api_Ugi_ == null)
				cb_setUgi_Lcom_dratanex_api_Ugi_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetUgi_Lcom_dratanex_api_Ugi_);
			return cb_setUgi_Lcom_dratanex_api_Ugi_;
		}

		static void n_SetUgi_Lcom_dratanex_api_Ugi_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the incoming Java Ugi in its managed peer without taking over the caller's
			// reference. A zero handle yields null.
			global::TalviRio.Ugi p0 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Ugi = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath property reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='getUgi' and count(parameter)=0]"
		public virtual unsafe global::TalviRio.Ugi Ugi {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='getUgi' and count(parameter)=0]"
			[Register ("getUgi", "()Lcom/dratanex/api/Ugi;", "GetGetUgiHandler")]
			get {
				// Key for the getter, whose return type is the Java Ugi class.
				const string __id = "getUgi.()Lcom/dratanex/api/Ugi;";

				// InvokeVirtualObjectMethod returns a JniObjectReference holding a local reference
				// to the result.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef lets GetObject take over and free that local reference. A null
				// Java result gives a null Ugi.
				return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='setUgi' and count(parameter)=1 and parameter[1][@type='com.dratanex.api.Ugi']]"
			[Register ("setUgi", "(Lcom/dratanex/api/Ugi;)V", "GetSetUgi_Lcom_dratanex_api_Ugi_Handler")]
			set {
				// Key for the setter taking a Ugi argument.
				const string __id = "setUgi.(Lcom/dratanex/api/Ugi;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null value is passed as a zero handle, which Java receives as null; otherwise
				// the cast to Java.Lang.Object exposes the handle.
				__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				// Keeps value reachable until the call has returned. Only its raw handle was
				// passed, so without this the GC could collect the wrapper and release the handle
				// while Java still used it.
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Callback cache for abortFirmwareUpdateInteraction, which takes no arguments and returns
		/// nothing.
		/// </summary>
		static Delegate cb_abortFirmwareUpdateInteraction;
#pragma warning disable 0169
		static Delegate GetAbortFirmwareUpdateInteractionHandler ()
		{
			if (cb_abortFirmwareUpdateInteraction == null)
				cb_abortFirmwareUpdateInteraction = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_AbortFirmwareUpdateInteraction);
			return cb_abortFirmwareUpdateInteraction;
		}

		/// <summary>
		/// The simplest form of entry point: resolve the peer, then call the virtual method.
		/// </summary>
		static void n_AbortFirmwareUpdateInteraction (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.AbortFirmwareUpdateInteraction ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='abortFirmwareUpdateInteraction' and count(parameter)=0]"
		[Register ("abortFirmwareUpdateInteraction", "()V", "GetAbortFirmwareUpdateInteractionHandler")]
		public virtual unsafe void AbortFirmwareUpdateInteraction ()
		{
			// Key for the parameterless Java method.
			const string __id = "abortFirmwareUpdateInteraction.()V";

			// No arguments to marshal, so null is passed for the argument pointer.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Callback cache for afterFirmwareUpdate, whose only argument is a boolean.
		/// </summary>
		static Delegate cb_afterFirmwareUpdate_Z;
#pragma warning disable 0169
		static Delegate GetAfterFirmwareUpdate_ZHandler ()
		{
			if (cb_afterFirmwareUpdate_Z == null)
				cb_afterFirmwareUpdate_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_AfterFirmwareUpdate_Z);
			return cb_afterFirmwareUpdate_Z;
		}

		/// <summary>
		/// The boolean arrives unmarshalled and is handed straight to the virtual method.
		/// </summary>
		static void n_AfterFirmwareUpdate_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.AfterFirmwareUpdate (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='afterFirmwareUpdate' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("afterFirmwareUpdate", "(Z)V", "GetAfterFirmwareUpdate_ZHandler")]
		public virtual unsafe void AfterFirmwareUpdate (bool p0)
		{
			// Key naming afterFirmwareUpdate with its boolean signature.
			const string __id = "afterFirmwareUpdate.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The single boolean needs no cleanup, so there is neither a try block nor a
			// KeepAlive.
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Callback cache for afterSetRegionSuccess.
		/// </summary>
		static Delegate cb_afterSetRegionSuccess;
#pragma warning disable 0169
		static Delegate GetAfterSetRegionSuccessHandler ()
		{
			if (cb_afterSetRegionSuccess == null)
				cb_afterSetRegionSuccess = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_AfterSetRegionSuccess);
			return cb_afterSetRegionSuccess;
		}

		/// <summary>
		/// Forwards the parameterless Java call to any C# override.
		/// </summary>
		static void n_AfterSetRegionSuccess (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.AfterSetRegionSuccess ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='afterSetRegionSuccess' and count(parameter)=0]"
		[Register ("afterSetRegionSuccess", "()V", "GetAfterSetRegionSuccessHandler")]
		public virtual unsafe void AfterSetRegionSuccess ()
		{
			// Key for afterSetRegionSuccess.
			const string __id = "afterSetRegionSuccess.()V";

			// Invoked with no argument array; dispatch follows the same virtual or non-virtual
			// rule as every wrapper here.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Callback cache for autoConfigurationCompleted, which mixes a boolean, an object and an
		/// int.
		/// </summary>
		static Delegate cb_autoConfigurationCompleted_ZLcom_dratanex_api_AudioConnectionParams_I;
#pragma warning disable 0169
		static Delegate GetAutoConfigurationCompleted_ZLcom_dratanex_api_AudioConnectionParams_IHandler ()
		{
			if (cb_autoConfigurationCompleted_ZLcom_dratanex_api_AudioConnectionParams_I == null)
				cb_autoConfigurationCompleted_ZLcom_dratanex_api_AudioConnectionParams_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool, IntPtr, int>) n_AutoConfigurationCompleted_ZLcom_dratanex_api_AudioConnectionParams_I);
			return cb_autoConfigurationCompleted_ZLcom_dratanex_api_AudioConnectionParams_I;
		}

		/// <summary>
		/// Only the object argument needs conversion; the bool and int pass through as they are.
		/// </summary>
		static void n_AutoConfigurationCompleted_ZLcom_dratanex_api_AudioConnectionParams_I (IntPtr jnienv, IntPtr native__this, bool p0, IntPtr native_p1, int p2)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Resolves the AudioConnectionParams peer without owning the reference, so Java keeps
			// control of it.
			global::TalviRio.AudioConnectionParams p1 = global::Java.Lang.Object.GetObject<global::TalviRio.AudioConnectionParams> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.AutoConfigurationCompleted (p0, p1, p2);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='autoConfigurationCompleted' and count(parameter)=3 and parameter[1][@type='boolean'] and parameter[2][@type='com.dratanex.api.AudioConnectionParams'] and parameter[3][@type='int']]"
		[Register ("autoConfigurationCompleted", "(ZLcom/dratanex/api/AudioConnectionParams;I)V", "GetAutoConfigurationCompleted_ZLcom_dratanex_api_AudioConnectionParams_IHandler")]
		public virtual unsafe void AutoConfigurationCompleted (bool p0, global::TalviRio.AudioConnectionParams p1, int p2)
		{
			// Key for autoConfigurationCompleted with its three-part signature.
			const string __id = "autoConfigurationCompleted.(ZLcom/dratanex/api/AudioConnectionParams;I)V";
			// Three slots in signature order: boolean, object handle, int.
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (p0);
			// A null p1 becomes a zero handle, and Java sees null.
			__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__args [2] = new JniArgumentValue (p2);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// p1 is kept alive across the call because only its handle went into the argument
			// array.
			GC.KeepAlive (p1);
		}

		/// <summary>
		/// Callback cache for autoConfigurationProgress, whose signature ends in three ints.
		/// </summary>
		static Delegate cb_autoConfigurationProgress_ZLcom_dratanex_api_AudioConnectionParams_III;
#pragma warning disable 0169
		static Delegate GetAutoConfigurationProgress_ZLcom_dratanex_api_AudioConnectionParams_IIIHandler ()
		{
			if (cb_autoConfigurationProgress_ZLcom_dratanex_api_AudioConnectionParams_III == null)
				cb_autoConfigurationProgress_ZLcom_dratanex_api_AudioConnectionParams_III = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool, IntPtr, int, int, int>) n_AutoConfigurationProgress_ZLcom_dratanex_api_AudioConnectionParams_III);
			return cb_autoConfigurationProgress_ZLcom_dratanex_api_AudioConnectionParams_III;
		}

		/// <summary>
		/// The three ints reach the C# override unchanged, in the same order.
		/// </summary>
		static void n_AutoConfigurationProgress_ZLcom_dratanex_api_AudioConnectionParams_III (IntPtr jnienv, IntPtr native__this, bool p0, IntPtr native_p1, int p2, int p3, int p4)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Only p1 is a reference; the other arguments are values.
			global::TalviRio.AudioConnectionParams p1 = global::Java.Lang.Object.GetObject<global::TalviRio.AudioConnectionParams> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.AutoConfigurationProgress (p0, p1, p2, p3, p4);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='autoConfigurationProgress' and count(parameter)=5 and parameter[1][@type='boolean'] and parameter[2][@type='com.dratanex.api.AudioConnectionParams'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int']]"
		[Register ("autoConfigurationProgress", "(ZLcom/dratanex/api/AudioConnectionParams;III)V", "GetAutoConfigurationProgress_ZLcom_dratanex_api_AudioConnectionParams_IIIHandler")]
		public virtual unsafe void AutoConfigurationProgress (bool p0, global::TalviRio.AudioConnectionParams p1, int p2, int p3, int p4)
		{
			const string __id = "autoConfigurationProgress.(ZLcom/dratanex/api/AudioConnectionParams;III)V";
			// Slots must follow "(ZLcom/dratanex/api/AudioConnectionParams;III)V" exactly.
			JniArgumentValue* __args = stackalloc JniArgumentValue [5];
			// Boolean goes in slot 0.
			__args [0] = new JniArgumentValue (p0);
			// Object handle in slot 1, zero when p1 is null.
			__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			// For example, with (true, params, 1, 2, 3) slots 2, 3 and 4 receive 1, 2 and 3 in
			// that order; swapping slots would pass them to the wrong Java parameters.
			__args [2] = new JniArgumentValue (p2);
			__args [3] = new JniArgumentValue (p3);
			__args [4] = new JniArgumentValue (p4);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// Protects p1's handle until Java has returned; the ints need no such care.
			GC.KeepAlive (p1);
		}

		/// <summary>
		/// Callback cache for cancelNotifyCantSetVolume.
		/// </summary>
		static Delegate cb_cancelNotifyCantSetVolume;
#pragma warning disable 0169
		static Delegate GetCancelNotifyCantSetVolumeHandler ()
		{
			if (cb_cancelNotifyCantSetVolume == null)
				cb_cancelNotifyCantSetVolume = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_CancelNotifyCantSetVolume);
			return cb_cancelNotifyCantSetVolume;
		}

		/// <summary>
		/// Routes the parameterless Java call to the managed override.
		/// </summary>
		static void n_CancelNotifyCantSetVolume (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.CancelNotifyCantSetVolume ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='cancelNotifyCantSetVolume' and count(parameter)=0]"
		[Register ("cancelNotifyCantSetVolume", "()V", "GetCancelNotifyCantSetVolumeHandler")]
		public virtual unsafe void CancelNotifyCantSetVolume ()
		{
			// Key for cancelNotifyCantSetVolume.
			const string __id = "cancelNotifyCantSetVolume.()V";

			// No arguments, so the argument pointer is null.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Callback cache for chooseRegionFromRegions, which takes a String array, an int and a
		/// ChooseRegionCompletion.
		/// </summary>
		static Delegate cb_chooseRegionFromRegions_arrayLjava_lang_String_ILcom_dratanex_api_UgiDefaultConfigurationUi_ChooseRegionCompletion_;
#pragma warning disable 0169
		static Delegate GetChooseRegionFromRegions_arrayLjava_lang_String_ILcom_dratanex_api_UgiDefaultConfigurationUi_ChooseRegionCompletion_Handler ()
		{
			if (cb_chooseRegionFromRegions_arrayLjava_lang_String_ILcom_dratanex_api_UgiDefaultConfigurationUi_ChooseRegionCompletion_ == null)
				cb_chooseRegionFromRegions_arrayLjava_lang_String_ILcom_dratanex_api_UgiDefaultConfigurationUi_ChooseRegionCompletion_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, IntPtr>) n_ChooseRegionFromRegions_arrayLjava_lang_String_ILcom_dratanex_api_UgiDefaultConfigurationUi_ChooseRegionCompletion_);
			return cb_chooseRegionFromRegions_arrayLjava_lang_String_ILcom_dratanex_api_UgiDefaultConfigurationUi_ChooseRegionCompletion_;
		}

		/// <summary>
		/// Entry point when Java calls chooseRegionFromRegions on a managed subclass. The array and
		/// the completion both arrive as handles owned by the caller.
		/// </summary>
		static void n_ChooseRegionFromRegions_arrayLjava_lang_String_ILcom_dratanex_api_UgiDefaultConfigurationUi_ChooseRegionCompletion_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetArray builds a new managed string[] holding the Java array's elements, so the
			// override works on a copy.
			string[] p0 = (string[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (string));
			// A Java completion object with no managed peer is wrapped by
			// IChooseRegionCompletionInvoker, so the override can call Exec on it.
			global::TalviRio.UgiDefaultConfigurationUi.IChooseRegionCompletion p2 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi.IChooseRegionCompletion> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.ChooseRegionFromRegions (p0, p1, p2);
			// Any elements the override changed are copied back into the Java array, so Java sees
			// them after the call. A null array is skipped.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='chooseRegionFromRegions' and count(parameter)=3 and parameter[1][@type='java.lang.String[]'] and parameter[2][@type='int'] and parameter[3][@type='com.dratanex.api.UgiDefaultConfigurationUi.ChooseRegionCompletion']]"
		[Register ("chooseRegionFromRegions", "([Ljava/lang/String;ILcom/dratanex/api/UgiDefaultConfigurationUi$ChooseRegionCompletion;)V", "GetChooseRegionFromRegions_arrayLjava_lang_String_ILcom_dratanex_api_UgiDefaultConfigurationUi_ChooseRegionCompletion_Handler")]
		public virtual unsafe void ChooseRegionFromRegions (string[] p0, int p1, global::TalviRio.UgiDefaultConfigurationUi.IChooseRegionCompletion p2)
		{
			// Key for chooseRegionFromRegions; its signature includes the nested completion
			// interface.
			const string __id = "chooseRegionFromRegions.([Ljava/lang/String;ILcom/dratanex/api/UgiDefaultConfigurationUi$ChooseRegionCompletion;)V";
			// NewArray creates a Java String[] holding copies of p0's elements, as a local
			// reference.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			// The try ensures the array is copied back and freed even if the Java call throws.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// Array handle in slot 0, then the int and the completion handle.
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				// The completion goes as a handle; if it is a managed implementation, Java calls
				// back into it through its Java wrapper.
				__args [2] = new JniArgumentValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Copy-back and cleanup run only for a non-null array.
				if (p0 != null) {
					// Copies Java's array elements back into p0. For example, with p0 = {"a","b"},
					// if Java sets element 0 to "c", p0 becomes {"c","b"} after the call.
					JNIEnv.CopyArray (native_p0, p0);
					// Frees the local reference that NewArray created.
					JNIEnv.DeleteLocalRef (native_p0);
					// Keeps p0 and p2 reachable until the copy-back has finished.
					GC.KeepAlive (p0);
					GC.KeepAlive (p2);
				}
			}
		}

		/// <summary>
		/// Callback cache for displayFirmwareUpdateProgress, whose single parameter is a Runnable.
		/// </summary>
		static Delegate cb_displayFirmwareUpdateProgress_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetDisplayFirmwareUpdateProgress_Ljava_lang_Runnable_Handler ()
		{
			if (cb_displayFirmwareUpdateProgress_Ljava_lang_Runnable_ == null)
				cb_displayFirmwareUpdateProgress_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_DisplayFirmwareUpdateProgress_Ljava_lang_Runnable_);
			return cb_displayFirmwareUpdateProgress_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// The Runnable arrives as a handle and is wrapped as IRunnable, so the override can run it
		/// later.
		/// </summary>
		static void n_DisplayFirmwareUpdateProgress_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A Java Runnable with no managed peer comes back as a wrapper whose Run calls the
			// Java method.
			global::Java.Lang.IRunnable p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.DisplayFirmwareUpdateProgress (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='displayFirmwareUpdateProgress' and count(parameter)=1 and parameter[1][@type='java.lang.Runnable']]"
		[Register ("displayFirmwareUpdateProgress", "(Ljava/lang/Runnable;)V", "GetDisplayFirmwareUpdateProgress_Ljava_lang_Runnable_Handler")]
		public virtual unsafe void DisplayFirmwareUpdateProgress (global::Java.Lang.IRunnable p0)
		{
			// Key for displayFirmwareUpdateProgress taking a Runnable.
			const string __id = "displayFirmwareUpdateProgress.(Ljava/lang/Runnable;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A managed IRunnable is passed through its Java handle, or as zero when null.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// Keeps the Runnable wrapper alive until the call returns, so its handle stays valid
			// while Java uses it.
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Callback cache for finishBackgroundAction.
		/// </summary>
		static Delegate cb_finishBackgroundAction;
#pragma warning disable 0169
		static Delegate GetFinishBackgroundActionHandler ()
		{
			if (cb_finishBackgroundAction == null)
				cb_finishBackgroundAction = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_FinishBackgroundAction);
			return cb_finishBackgroundAction;
		}

		/// <summary>
		/// Forwards the parameterless call to the managed override.
		/// </summary>
		static void n_FinishBackgroundAction (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.FinishBackgroundAction ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='finishBackgroundAction' and count(parameter)=0]"
		[Register ("finishBackgroundAction", "()V", "GetFinishBackgroundActionHandler")]
		public virtual unsafe void FinishBackgroundAction ()
		{
			// Key for finishBackgroundAction.
			const string __id = "finishBackgroundAction.()V";

			// Plain void call with no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Callback cache for hideAlert, which takes a plain Java Object.
		/// </summary>
		static Delegate cb_hideAlert_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetHideAlert_Ljava_lang_Object_Handler ()
		{
			if (cb_hideAlert_Ljava_lang_Object_ == null)
				cb_hideAlert_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_HideAlert_Ljava_lang_Object_);
			return cb_hideAlert_Ljava_lang_Object_;
		}

		/// <summary>
		/// The object is surfaced as Java.Lang.Object, with no narrower type, so the override
		/// receives whatever Java passed.
		/// </summary>
		static void n_HideAlert_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Looks up or builds the peer without taking over Java's reference.
			global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.HideAlert (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='hideAlert' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[Register ("hideAlert", "(Ljava/lang/Object;)V", "GetHideAlert_Ljava_lang_Object_Handler")]
		public virtual unsafe void HideAlert (global::Java.Lang.Object p0)
		{
			// Key for hideAlert with a java.lang.Object parameter.
			const string __id = "hideAlert.(Ljava/lang/Object;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null p0 becomes a zero handle.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// Keeps p0 reachable until Java has returned.
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Callback cache for hideWaiting.
		/// </summary>
		static Delegate cb_hideWaiting;
#pragma warning disable 0169
		static Delegate GetHideWaitingHandler ()
		{
			if (cb_hideWaiting == null)
				cb_hideWaiting = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_HideWaiting);
			return cb_hideWaiting;
		}

		/// <summary>
		/// Routes the parameterless Java call to the managed override.
		/// </summary>
		static void n_HideWaiting (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.HideWaiting ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='hideWaiting' and count(parameter)=0]"
		[Register ("hideWaiting", "()V", "GetHideWaitingHandler")]
		public virtual unsafe void HideWaiting ()
		{
			// Key for hideWaiting.
			const string __id = "hideWaiting.()V";

			// Void call with no argument array.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Callback cache for notifyAutoRotateOff, which takes a Runnable.
		/// </summary>
		static Delegate cb_notifyAutoRotateOff_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetNotifyAutoRotateOff_Ljava_lang_Runnable_Handler ()
		{
			if (cb_notifyAutoRotateOff_Ljava_lang_Runnable_ == null)
				cb_notifyAutoRotateOff_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_NotifyAutoRotateOff_Ljava_lang_Runnable_);
			return cb_notifyAutoRotateOff_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// Wraps the incoming Runnable and passes it to the virtual method.
		/// </summary>
		static void n_NotifyAutoRotateOff_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.NotifyAutoRotateOff (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='notifyAutoRotateOff' and count(parameter)=1 and parameter[1][@type='java.lang.Runnable']]"
		[Register ("notifyAutoRotateOff", "(Ljava/lang/Runnable;)V", "GetNotifyAutoRotateOff_Ljava_lang_Runnable_Handler")]
		public virtual unsafe void NotifyAutoRotateOff (global::Java.Lang.IRunnable p0)
		{
			// Key for notifyAutoRotateOff.
			const string __id = "notifyAutoRotateOff.(Ljava/lang/Runnable;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Runnable handle, or zero for null.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// Keeps the Runnable wrapper alive through the call.
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Callback cache for notifyCantSetVolume, which takes a Runnable.
		/// </summary>
		static Delegate cb_notifyCantSetVolume_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetNotifyCantSetVolume_Ljava_lang_Runnable_Handler ()
		{
			if (cb_notifyCantSetVolume_Ljava_lang_Runnable_ == null)
				cb_notifyCantSetVolume_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_NotifyCantSetVolume_Ljava_lang_Runnable_);
			return cb_notifyCantSetVolume_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// Entry point for Java calls, converting the Runnable handle before dispatch.
		/// </summary>
		static void n_NotifyCantSetVolume_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.NotifyCantSetVolume (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='notifyCantSetVolume' and count(parameter)=1 and parameter[1][@type='java.lang.Runnable']]"
		[Register ("notifyCantSetVolume", "(Ljava/lang/Runnable;)V", "GetNotifyCantSetVolume_Ljava_lang_Runnable_Handler")]
		public virtual unsafe void NotifyCantSetVolume (global::Java.Lang.IRunnable p0)
		{
			// Key for notifyCantSetVolume.
			const string __id = "notifyCantSetVolume.(Ljava/lang/Runnable;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passes the Runnable as a raw handle, so the wrapper must stay alive until the call
			// ends.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// Ensures that liveness.
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Callback cache for notifyFirmwareDoesNotSupportSetRegion.
		/// </summary>
		static Delegate cb_notifyFirmwareDoesNotSupportSetRegion;
#pragma warning disable 0169
		static Delegate GetNotifyFirmwareDoesNotSupportSetRegionHandler ()
		{
			if (cb_notifyFirmwareDoesNotSupportSetRegion == null)
				cb_notifyFirmwareDoesNotSupportSetRegion = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_NotifyFirmwareDoesNotSupportSetRegion);
			return cb_notifyFirmwareDoesNotSupportSetRegion;
		}

		/// <summary>
		/// Forwards the parameterless call to any C# override.
		/// </summary>
		static void n_NotifyFirmwareDoesNotSupportSetRegion (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.NotifyFirmwareDoesNotSupportSetRegion ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='notifyFirmwareDoesNotSupportSetRegion' and count(parameter)=0]"
		[Register ("notifyFirmwareDoesNotSupportSetRegion", "()V", "GetNotifyFirmwareDoesNotSupportSetRegionHandler")]
		public virtual unsafe void NotifyFirmwareDoesNotSupportSetRegion ()
		{
			// Key for notifyFirmwareDoesNotSupportSetRegion.
			const string __id = "notifyFirmwareDoesNotSupportSetRegion.()V";

			// Invoked with no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Callback cache for notifyFirmwareUpdateErrorLoadingUpdate, which takes a Runnable.
		/// </summary>
		static Delegate cb_notifyFirmwareUpdateErrorLoadingUpdate_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetNotifyFirmwareUpdateErrorLoadingUpdate_Ljava_lang_Runnable_Handler ()
		{
			if (cb_notifyFirmwareUpdateErrorLoadingUpdate_Ljava_lang_Runnable_ == null)
				cb_notifyFirmwareUpdateErrorLoadingUpdate_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_NotifyFirmwareUpdateErrorLoadingUpdate_Ljava_lang_Runnable_);
			return cb_notifyFirmwareUpdateErrorLoadingUpdate_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// Wraps the Runnable handle and calls the virtual method with it.
		/// </summary>
		static void n_NotifyFirmwareUpdateErrorLoadingUpdate_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.NotifyFirmwareUpdateErrorLoadingUpdate (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='notifyFirmwareUpdateErrorLoadingUpdate' and count(parameter)=1 and parameter[1][@type='java.lang.Runnable']]"
		[Register ("notifyFirmwareUpdateErrorLoadingUpdate", "(Ljava/lang/Runnable;)V", "GetNotifyFirmwareUpdateErrorLoadingUpdate_Ljava_lang_Runnable_Handler")]
		public virtual unsafe void NotifyFirmwareUpdateErrorLoadingUpdate (global::Java.Lang.IRunnable p0)
		{
			// Key for notifyFirmwareUpdateErrorLoadingUpdate.
			const string __id = "notifyFirmwareUpdateErrorLoadingUpdate.(Ljava/lang/Runnable;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Single slot for the Runnable handle.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// Holds the Runnable until Java returns.
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Callback cache for notifyFirmwareUpdateFailure, whose four parameters are a boolean, a
		/// nested Ugi return-values object and two Runnables.
		/// </summary>
		static Delegate cb_notifyFirmwareUpdateFailure_ZLcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_Ljava_lang_Runnable_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetNotifyFirmwareUpdateFailure_ZLcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_Ljava_lang_Runnable_Ljava_lang_Runnable_Handler ()
		{
			if (cb_notifyFirmwareUpdateFailure_ZLcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_Ljava_lang_Runnable_Ljava_lang_Runnable_ == null)
				cb_notifyFirmwareUpdateFailure_ZLcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_Ljava_lang_Runnable_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool, IntPtr, IntPtr, IntPtr>) n_NotifyFirmwareUpdateFailure_ZLcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_Ljava_lang_Runnable_Ljava_lang_Runnable_);
			return cb_notifyFirmwareUpdateFailure_ZLcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_Ljava_lang_Runnable_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// Three arguments are handles that need peers, and one is a boolean passed as it is.
		/// </summary>
		static void n_NotifyFirmwareUpdateFailure_ZLcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_Ljava_lang_Runnable_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, bool p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The FirmwareUpdateReturnValues handle is wrapped as the nested managed type without
			// owning the reference.
			global::TalviRio.Ugi.FirmwareUpdateReturnValues p1 = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.FirmwareUpdateReturnValues> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p2 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p2, JniHandleOwnership.DoNotTransfer);
			// Each Runnable is wrapped separately, so the override receives two independent
			// IRunnable objects.
			global::Java.Lang.IRunnable p3 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p3, JniHandleOwnership.DoNotTransfer);
			__this.NotifyFirmwareUpdateFailure (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='notifyFirmwareUpdateFailure' and count(parameter)=4 and parameter[1][@type='boolean'] and parameter[2][@type='com.dratanex.api.Ugi.FirmwareUpdateReturnValues'] and parameter[3][@type='java.lang.Runnable'] and parameter[4][@type='java.lang.Runnable']]"
		[Register ("notifyFirmwareUpdateFailure", "(ZLcom/dratanex/api/Ugi$FirmwareUpdateReturnValues;Ljava/lang/Runnable;Ljava/lang/Runnable;)V", "GetNotifyFirmwareUpdateFailure_ZLcom_dratanex_api_Ugi_FirmwareUpdateReturnValues_Ljava_lang_Runnable_Ljava_lang_Runnable_Handler")]
		public virtual unsafe void NotifyFirmwareUpdateFailure (bool p0, global::TalviRio.Ugi.FirmwareUpdateReturnValues p1, global::Java.Lang.IRunnable p2, global::Java.Lang.IRunnable p3)
		{
			// Key for notifyFirmwareUpdateFailure; the dollar sign in the signature marks the
			// nested Java class.
			const string __id = "notifyFirmwareUpdateFailure.(ZLcom/dratanex/api/Ugi$FirmwareUpdateReturnValues;Ljava/lang/Runnable;Ljava/lang/Runnable;)V";
			// Four slots in signature order.
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue (p0);
			// Object handles are passed as zero when null.
			__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__args [2] = new JniArgumentValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			__args [3] = new JniArgumentValue (p3 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// All three reference arguments are kept alive, because only their handles were
			// passed.
			GC.KeepAlive (p1);
			GC.KeepAlive (p2);
			GC.KeepAlive (p3);
		}

		/// <summary>
		/// Callback cache for notifyFirmwareUpdateSuccess, which takes an int and a Runnable.
		/// </summary>
		static Delegate cb_notifyFirmwareUpdateSuccess_ILjava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetNotifyFirmwareUpdateSuccess_ILjava_lang_Runnable_Handler ()
		{
			if (cb_notifyFirmwareUpdateSuccess_ILjava_lang_Runnable_ == null)
				cb_notifyFirmwareUpdateSuccess_ILjava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, IntPtr>) n_NotifyFirmwareUpdateSuccess_ILjava_lang_Runnable_);
			return cb_notifyFirmwareUpdateSuccess_ILjava_lang_Runnable_;
		}

		/// <summary>
		/// The int passes through, and the Runnable is wrapped before dispatch.
		/// </summary>
		static void n_NotifyFirmwareUpdateSuccess_ILjava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.NotifyFirmwareUpdateSuccess (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='notifyFirmwareUpdateSuccess' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.Runnable']]"
		[Register ("notifyFirmwareUpdateSuccess", "(ILjava/lang/Runnable;)V", "GetNotifyFirmwareUpdateSuccess_ILjava_lang_Runnable_Handler")]
		public virtual unsafe void NotifyFirmwareUpdateSuccess (int p0, global::Java.Lang.IRunnable p1)
		{
			// Key for notifyFirmwareUpdateSuccess.
			const string __id = "notifyFirmwareUpdateSuccess.(ILjava/lang/Runnable;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// The int goes in slot 0 and the Runnable handle in slot 1, following the signature.
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// Only the Runnable needs to be kept alive.
			GC.KeepAlive (p1);
		}

		/// <summary>
		/// Callback cache for notifyLoadRegionFailure, which takes an int and two Runnables.
		/// </summary>
		static Delegate cb_notifyLoadRegionFailure_ILjava_lang_Runnable_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetNotifyLoadRegionFailure_ILjava_lang_Runnable_Ljava_lang_Runnable_Handler ()
		{
			if (cb_notifyLoadRegionFailure_ILjava_lang_Runnable_Ljava_lang_Runnable_ == null)
				cb_notifyLoadRegionFailure_ILjava_lang_Runnable_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, IntPtr, IntPtr>) n_NotifyLoadRegionFailure_ILjava_lang_Runnable_Ljava_lang_Runnable_);
			return cb_notifyLoadRegionFailure_ILjava_lang_Runnable_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// Converts both Runnable handles, leaving the int as it is.
		/// </summary>
		static void n_NotifyLoadRegionFailure_ILjava_lang_Runnable_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p1, JniHandleOwnership.DoNotTransfer);
			// The second Runnable is wrapped independently of the first.
			global::Java.Lang.IRunnable p2 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.NotifyLoadRegionFailure (p0, p1, p2);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='notifyLoadRegionFailure' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='java.lang.Runnable'] and parameter[3][@type='java.lang.Runnable']]"
		[Register ("notifyLoadRegionFailure", "(ILjava/lang/Runnable;Ljava/lang/Runnable;)V", "GetNotifyLoadRegionFailure_ILjava_lang_Runnable_Ljava_lang_Runnable_Handler")]
		public virtual unsafe void NotifyLoadRegionFailure (int p0, global::Java.Lang.IRunnable p1, global::Java.Lang.IRunnable p2)
		{
			// Key for notifyLoadRegionFailure.
			const string __id = "notifyLoadRegionFailure.(ILjava/lang/Runnable;Ljava/lang/Runnable;)V";
			// Three slots: int, then two Runnable handles.
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__args [2] = new JniArgumentValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// Both Runnables stay reachable until Java returns.
			GC.KeepAlive (p1);
			GC.KeepAlive (p2);
		}

		/// <summary>
		/// Callback cache for notifyPermissionRequestFailed, which takes a Runnable.
		/// </summary>
		static Delegate cb_notifyPermissionRequestFailed_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetNotifyPermissionRequestFailed_Ljava_lang_Runnable_Handler ()
		{
			if (cb_notifyPermissionRequestFailed_Ljava_lang_Runnable_ == null)
				cb_notifyPermissionRequestFailed_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_NotifyPermissionRequestFailed_Ljava_lang_Runnable_);
			return cb_notifyPermissionRequestFailed_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// Wraps the Runnable and forwards the call to the managed override.
		/// </summary>
		static void n_NotifyPermissionRequestFailed_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.NotifyPermissionRequestFailed (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='notifyPermissionRequestFailed' and count(parameter)=1 and parameter[1][@type='java.lang.Runnable']]"
		[Register ("notifyPermissionRequestFailed", "(Ljava/lang/Runnable;)V", "GetNotifyPermissionRequestFailed_Ljava_lang_Runnable_Handler")]
		public virtual unsafe void NotifyPermissionRequestFailed (global::Java.Lang.IRunnable p0)
		{
			// Key for notifyPermissionRequestFailed.
			const string __id = "notifyPermissionRequestFailed.(Ljava/lang/Runnable;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Runnable handle in the only slot.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// Keeps the wrapper alive through the JNI call.
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Callback cache for notifySetRegionFailure, which takes a string and a Runnable.
		/// </summary>
		static Delegate cb_notifySetRegionFailure_Ljava_lang_String_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetNotifySetRegionFailure_Ljava_lang_String_Ljava_lang_Runnable_Handler ()
		{
			if (cb_notifySetRegionFailure_Ljava_lang_String_Ljava_lang_Runnable_ == null)
				cb_notifySetRegionFailure_Ljava_lang_String_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_NotifySetRegionFailure_Ljava_lang_String_Ljava_lang_Runnable_);
			return cb_notifySetRegionFailure_Ljava_lang_String_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// The string handle is converted to a C# string, and a zero handle yields null.
		/// </summary>
		static void n_NotifySetRegionFailure_Ljava_lang_String_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Wraps the Runnable without owning Java's reference.
			global::Java.Lang.IRunnable p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.NotifySetRegionFailure (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='notifySetRegionFailure' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Runnable']]"
		[Register ("notifySetRegionFailure", "(Ljava/lang/String;Ljava/lang/Runnable;)V", "GetNotifySetRegionFailure_Ljava_lang_String_Ljava_lang_Runnable_Handler")]
		public virtual unsafe void NotifySetRegionFailure (string p0, global::Java.Lang.IRunnable p1)
		{
			// Key for notifySetRegionFailure.
			const string __id = "notifySetRegionFailure.(Ljava/lang/String;Ljava/lang/Runnable;)V";
			// NewString creates a local reference that must be freed, hence the try/finally that
			// follows.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The finally block runs whether or not the Java call throws.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Frees the string reference created above.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps p1 alive until this point.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Callback cache for notifySetRegionSuccess, with the same parameter shape as the failure
		/// callback.
		/// </summary>
		static Delegate cb_notifySetRegionSuccess_Ljava_lang_String_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetNotifySetRegionSuccess_Ljava_lang_String_Ljava_lang_Runnable_Handler ()
		{
			if (cb_notifySetRegionSuccess_Ljava_lang_String_Ljava_lang_Runnable_ == null)
				cb_notifySetRegionSuccess_Ljava_lang_String_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_NotifySetRegionSuccess_Ljava_lang_String_Ljava_lang_Runnable_);
			return cb_notifySetRegionSuccess_Ljava_lang_String_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// Converts the string and the Runnable before calling the virtual method.
		/// </summary>
		static void n_NotifySetRegionSuccess_Ljava_lang_String_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.NotifySetRegionSuccess (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='notifySetRegionSuccess' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Runnable']]"
		[Register ("notifySetRegionSuccess", "(Ljava/lang/String;Ljava/lang/Runnable;)V", "GetNotifySetRegionSuccess_Ljava_lang_String_Ljava_lang_Runnable_Handler")]
		public virtual unsafe void NotifySetRegionSuccess (string p0, global::Java.Lang.IRunnable p1)
		{
			// Key for notifySetRegionSuccess.
			const string __id = "notifySetRegionSuccess.(Ljava/lang/String;Ljava/lang/Runnable;)V";
			// Local reference for the string argument, released in finally.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// The Java call; if it throws, finally still frees the string.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Local reference cleanup.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the Runnable reachable through the call.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Callback cache for permissionNeeded, which takes a Runnable.
		/// </summary>
		static Delegate cb_permissionNeeded_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetPermissionNeeded_Ljava_lang_Runnable_Handler ()
		{
			if (cb_permissionNeeded_Ljava_lang_Runnable_ == null)
				cb_permissionNeeded_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_PermissionNeeded_Ljava_lang_Runnable_);
			return cb_permissionNeeded_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// Routes the Java call with its wrapped Runnable to the managed override.
		/// </summary>
		static void n_PermissionNeeded_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.PermissionNeeded (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='permissionNeeded' and count(parameter)=1 and parameter[1][@type='java.lang.Runnable']]"
		[Register ("permissionNeeded", "(Ljava/lang/Runnable;)V", "GetPermissionNeeded_Ljava_lang_Runnable_Handler")]
		public virtual unsafe void PermissionNeeded (global::Java.Lang.IRunnable p0)
		{
			// Key for permissionNeeded.
			const string __id = "permissionNeeded.(Ljava/lang/Runnable;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Runnable handle, or zero when null.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// Keeps the wrapper alive until Java has returned.
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Callback cache for promptAudioJackLocation.
		/// </summary>
		static Delegate cb_promptAudioJackLocation;
#pragma warning disable 0169
		static Delegate GetPromptAudioJackLocationHandler ()
		{
			if (cb_promptAudioJackLocation == null)
				cb_promptAudioJackLocation = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_PromptAudioJackLocation);
			return cb_promptAudioJackLocation;
		}

		/// <summary>
		/// Parameterless forwarder into the managed override.
		/// </summary>
		static void n_PromptAudioJackLocation (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.PromptAudioJackLocation ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='promptAudioJackLocation' and count(parameter)=0]"
		[Register ("promptAudioJackLocation", "()V", "GetPromptAudioJackLocationHandler")]
		public virtual unsafe void PromptAudioJackLocation ()
		{
			// Key for promptAudioJackLocation.
			const string __id = "promptAudioJackLocation.()V";

			// Void call with no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Callback cache for promptAudioReconfiguration.
		/// </summary>
		static Delegate cb_promptAudioReconfiguration;
#pragma warning disable 0169
		static Delegate GetPromptAudioReconfigurationHandler ()
		{
			if (cb_promptAudioReconfiguration == null)
				cb_promptAudioReconfiguration = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_PromptAudioReconfiguration);
			return cb_promptAudioReconfiguration;
		}

		/// <summary>
		/// Parameterless forwarder into the managed override.
		/// </summary>
		static void n_PromptAudioReconfiguration (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.PromptAudioReconfiguration ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='promptAudioReconfiguration' and count(parameter)=0]"
		[Register ("promptAudioReconfiguration", "()V", "GetPromptAudioReconfigurationHandler")]
		public virtual unsafe void PromptAudioReconfiguration ()
		{
			// Key for promptAudioReconfiguration.
			const string __id = "promptAudioReconfiguration.()V";

			// Void call with no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Callback cache for promptForFirmwareUpdate, which takes an update-info object and three
		/// Runnables.
		/// </summary>
		static Delegate cb_promptForFirmwareUpdate_Lcom_dratanex_api_UgiFirmwareUpdateInfo_Ljava_lang_Runnable_Ljava_lang_Runnable_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetPromptForFirmwareUpdate_Lcom_dratanex_api_UgiFirmwareUpdateInfo_Ljava_lang_Runnable_Ljava_lang_Runnable_Ljava_lang_Runnable_Handler ()
		{
			if (cb_promptForFirmwareUpdate_Lcom_dratanex_api_UgiFirmwareUpdateInfo_Ljava_lang_Runnable_Ljava_lang_Runnable_Ljava_lang_Runnable_ == null)
				cb_promptForFirmwareUpdate_Lcom_dratanex_api_UgiFirmwareUpdateInfo_Ljava_lang_Runnable_Ljava_lang_Runnable_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_PromptForFirmwareUpdate_Lcom_dratanex_api_UgiFirmwareUpdateInfo_Ljava_lang_Runnable_Ljava_lang_Runnable_Ljava_lang_Runnable_);
			return cb_promptForFirmwareUpdate_Lcom_dratanex_api_UgiFirmwareUpdateInfo_Ljava_lang_Runnable_Ljava_lang_Runnable_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// Every argument is a reference, so all four are converted to managed peers before
		/// dispatch.
		/// </summary>
		static void n_PromptForFirmwareUpdate_Lcom_dratanex_api_UgiFirmwareUpdateInfo_Ljava_lang_Runnable_Ljava_lang_Runnable_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The UgiFirmwareUpdateInfo peer is looked up without taking over Java's reference.
			global::TalviRio.UgiFirmwareUpdateInfo p0 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFirmwareUpdateInfo> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p2 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p2, JniHandleOwnership.DoNotTransfer);
			// Each of the three Runnables is wrapped separately and passed in order.
			global::Java.Lang.IRunnable p3 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p3, JniHandleOwnership.DoNotTransfer);
			__this.PromptForFirmwareUpdate (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='promptForFirmwareUpdate' and count(parameter)=4 and parameter[1][@type='com.dratanex.api.UgiFirmwareUpdateInfo'] and parameter[2][@type='java.lang.Runnable'] and parameter[3][@type='java.lang.Runnable'] and parameter[4][@type='java.lang.Runnable']]"
		[Register ("promptForFirmwareUpdate", "(Lcom/dratanex/api/UgiFirmwareUpdateInfo;Ljava/lang/Runnable;Ljava/lang/Runnable;Ljava/lang/Runnable;)V", "GetPromptForFirmwareUpdate_Lcom_dratanex_api_UgiFirmwareUpdateInfo_Ljava_lang_Runnable_Ljava_lang_Runnable_Ljava_lang_Runnable_Handler")]
		public virtual unsafe void PromptForFirmwareUpdate (global::TalviRio.UgiFirmwareUpdateInfo p0, global::Java.Lang.IRunnable p1, global::Java.Lang.IRunnable p2, global::Java.Lang.IRunnable p3)
		{
			// Key for promptForFirmwareUpdate.
			const string __id = "promptForFirmwareUpdate.(Lcom/dratanex/api/UgiFirmwareUpdateInfo;Ljava/lang/Runnable;Ljava/lang/Runnable;Ljava/lang/Runnable;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			// p0 is read through its Handle directly rather than through a cast, and is zero when
			// null.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
			// The three Runnable handles fill slots 1 to 3 in signature order.
			__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__args [2] = new JniArgumentValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			__args [3] = new JniArgumentValue (p3 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// All four arguments are kept alive, because only raw handles went to Java.
			GC.KeepAlive (p0);
			GC.KeepAlive (p1);
			GC.KeepAlive (p2);
			GC.KeepAlive (p3);
		}

		/// <summary>
		/// Callback cache for promptForRegionSettingPassword, which takes a boolean and the nested
		/// password completion.
		/// </summary>
		static Delegate cb_promptForRegionSettingPassword_ZLcom_dratanex_api_UgiDefaultConfigurationUi_PromptForRegionSettingPasswordCompletion_;
#pragma warning disable 0169
		static Delegate GetPromptForRegionSettingPassword_ZLcom_dratanex_api_UgiDefaultConfigurationUi_PromptForRegionSettingPasswordCompletion_Handler ()
		{
			if (cb_promptForRegionSettingPassword_ZLcom_dratanex_api_UgiDefaultConfigurationUi_PromptForRegionSettingPasswordCompletion_ == null)
				cb_promptForRegionSettingPassword_ZLcom_dratanex_api_UgiDefaultConfigurationUi_PromptForRegionSettingPasswordCompletion_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool, IntPtr>) n_PromptForRegionSettingPassword_ZLcom_dratanex_api_UgiDefaultConfigurationUi_PromptForRegionSettingPasswordCompletion_);
			return cb_promptForRegionSettingPassword_ZLcom_dratanex_api_UgiDefaultConfigurationUi_PromptForRegionSettingPasswordCompletion_;
		}

		/// <summary>
		/// The boolean passes through, and the completion handle becomes its managed interface.
		/// </summary>
		static void n_PromptForRegionSettingPassword_ZLcom_dratanex_api_UgiDefaultConfigurationUi_PromptForRegionSettingPasswordCompletion_ (IntPtr jnienv, IntPtr native__this, bool p0, IntPtr native_p1)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A Java completion with no managed peer is wrapped by
			// IPromptForRegionSettingPasswordCompletionInvoker, so the override can call Exec
			// (string, bool) on it.
			global::TalviRio.UgiDefaultConfigurationUi.IPromptForRegionSettingPasswordCompletion p1 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi.IPromptForRegionSettingPasswordCompletion> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.PromptForRegionSettingPassword (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='promptForRegionSettingPassword' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='com.dratanex.api.UgiDefaultConfigurationUi.PromptForRegionSettingPasswordCompletion']]"
		[Register ("promptForRegionSettingPassword", "(ZLcom/dratanex/api/UgiDefaultConfigurationUi$PromptForRegionSettingPasswordCompletion;)V", "GetPromptForRegionSettingPassword_ZLcom_dratanex_api_UgiDefaultConfigurationUi_PromptForRegionSettingPasswordCompletion_Handler")]
		public virtual unsafe void PromptForRegionSettingPassword (bool p0, global::TalviRio.UgiDefaultConfigurationUi.IPromptForRegionSettingPasswordCompletion p1)
		{
			// Key for promptForRegionSettingPassword.
			const string __id = "promptForRegionSettingPassword.(ZLcom/dratanex/api/UgiDefaultConfigurationUi$PromptForRegionSettingPasswordCompletion;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// Boolean in slot 0, completion handle in slot 1.
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// Keeps the completion reachable until Java returns.
			GC.KeepAlive (p1);
		}

		/// <summary>
		/// Callback cache for setRegionCancelled.
		/// </summary>
		static Delegate cb_setRegionCancelled;
#pragma warning disable 0169
		static Delegate GetSetRegionCancelledHandler ()
		{
			if (cb_setRegionCancelled == null)
				cb_setRegionCancelled = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SetRegionCancelled);
			return cb_setRegionCancelled;
		}

		/// <summary>
		/// Parameterless forwarder into the managed override.
		/// </summary>
		static void n_SetRegionCancelled (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetRegionCancelled ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='setRegionCancelled' and count(parameter)=0]"
		[Register ("setRegionCancelled", "()V", "GetSetRegionCancelledHandler")]
		public virtual unsafe void SetRegionCancelled ()
		{
			// Key for setRegionCancelled.
			const string __id = "setRegionCancelled.()V";

			// Void call with no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Callback cache for showChoices, the widest signature here, with nine parameters and an
		/// Object result.
		/// </summary>
		static Delegate cb_showChoices_arrayLjava_lang_String_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_ZLcom_dratanex_api_UgiUiUtil_ShowChoicesCompletion_Lcom_dratanex_api_UgiUiUtil_ShowChoicesConfirmationCompletion_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetShowChoices_arrayLjava_lang_String_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_ZLcom_dratanex_api_UgiUiUtil_ShowChoicesCompletion_Lcom_dratanex_api_UgiUiUtil_ShowChoicesConfirmationCompletion_Ljava_lang_Runnable_Handler ()
		{
			if (cb_showChoices_arrayLjava_lang_String_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_ZLcom_dratanex_api_UgiUiUtil_ShowChoicesCompletion_Lcom_dratanex_api_UgiUiUtil_ShowChoicesConfirmationCompletion_Ljava_lang_Runnable_ == null)
				cb_showChoices_arrayLjava_lang_String_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_ZLcom_dratanex_api_UgiUiUtil_ShowChoicesCompletion_Lcom_dratanex_api_UgiUiUtil_ShowChoicesConfirmationCompletion_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int, IntPtr, IntPtr, IntPtr, bool, IntPtr, IntPtr, IntPtr, IntPtr>) n_ShowChoices_arrayLjava_lang_String_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_ZLcom_dratanex_api_UgiUiUtil_ShowChoicesCompletion_Lcom_dratanex_api_UgiUiUtil_ShowChoicesConfirmationCompletion_Ljava_lang_Runnable_);
			return cb_showChoices_arrayLjava_lang_String_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_ZLcom_dratanex_api_UgiUiUtil_ShowChoicesCompletion_Lcom_dratanex_api_UgiUiUtil_ShowChoicesConfirmationCompletion_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// Converts all nine parameters: an array, an int, three strings, a boolean and three
		/// callback handles.
		/// </summary>
		static IntPtr n_ShowChoices_arrayLjava_lang_String_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_ZLcom_dratanex_api_UgiUiUtil_ShowChoicesCompletion_Lcom_dratanex_api_UgiUiUtil_ShowChoicesConfirmationCompletion_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2, IntPtr native_p3, IntPtr native_p4, bool p5, IntPtr native_p6, IntPtr native_p7, IntPtr native_p8)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed string[] is a copy of the Java array, and any changes are written back
			// after the call.
			string[] p0 = (string[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (string));
			string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
			string p4 = JNIEnv.GetString (native_p4, JniHandleOwnership.DoNotTransfer);
			// The two UgiUiUtil completion handles are wrapped as their managed interfaces without
			// taking over the references.
			global::TalviRio.UgiUiUtil.IShowChoicesCompletion p6 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiUtil.IShowChoicesCompletion> (native_p6, JniHandleOwnership.DoNotTransfer);
			global::TalviRio.UgiUiUtil.IShowChoicesConfirmationCompletion p7 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiUiUtil.IShowChoicesConfirmationCompletion> (native_p7, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p8 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p8, JniHandleOwnership.DoNotTransfer);
			// The C# result becomes a new local reference for Java, or zero for null, before the
			// array copy-back runs.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ShowChoices (p0, p1, p2, p3, p4, p5, p6, p7, p8));
			// Writes changes the override made to p0 back into Java's array; skipped when the
			// array is null.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			// Java receives the local reference as its return value.
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='showChoices' and count(parameter)=9 and parameter[1][@type='java.lang.String[]'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='boolean'] and parameter[7][@type='com.dratanex.api.UgiUiUtil.ShowChoicesCompletion'] and parameter[8][@type='com.dratanex.api.UgiUiUtil.ShowChoicesConfirmationCompletion'] and parameter[9][@type='java.lang.Runnable']]"
		[Register ("showChoices", "([Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;Ljava/lang/String;ZLcom/dratanex/api/UgiUiUtil$ShowChoicesCompletion;Lcom/dratanex/api/UgiUiUtil$ShowChoicesConfirmationCompletion;Ljava/lang/Runnable;)Ljava/lang/Object;", "GetShowChoices_arrayLjava_lang_String_ILjava_lang_String_Ljava_lang_String_Ljava_lang_String_ZLcom_dratanex_api_UgiUiUtil_ShowChoicesCompletion_Lcom_dratanex_api_UgiUiUtil_ShowChoicesConfirmationCompletion_Ljava_lang_Runnable_Handler")]
		public virtual unsafe global::Java.Lang.Object ShowChoices (string[] p0, int p1, string p2, string p3, string p4, bool p5, global::TalviRio.UgiUiUtil.IShowChoicesCompletion p6, global::TalviRio.UgiUiUtil.IShowChoicesConfirmationCompletion p7, global::Java.Lang.IRunnable p8)
		{
			// Key for showChoices, including the Object return type.
			const string __id = "showChoices.([Ljava/lang/String;ILjava/lang/String;Ljava/lang/String;Ljava/lang/String;ZLcom/dratanex/api/UgiUiUtil$ShowChoicesCompletion;Lcom/dratanex/api/UgiUiUtil$ShowChoicesConfirmationCompletion;Ljava/lang/Runnable;)Ljava/lang/Object;";
			// Converts p0 to a Java array local reference, copied back and freed in finally.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			// Each string argument gets its own local reference; a null string gives zero.
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			IntPtr native_p4 = JNIEnv.NewString (p4);
			// The try covers the call so that every reference created above is released even if
			// Java throws.
			try {
				// Nine slots, whose order must follow the signature: array, int, three strings,
				// boolean, three callbacks.
				JniArgumentValue* __args = stackalloc JniArgumentValue [9];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (native_p2);
				__args [3] = new JniArgumentValue (native_p3);
				__args [4] = new JniArgumentValue (native_p4);
				// The boolean sits between the strings and the callbacks in the signature, in slot
				// 5.
				__args [5] = new JniArgumentValue (p5);
				// Callback handles are passed as zero when null.
				__args [6] = new JniArgumentValue (p6 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p6).Handle);
				__args [7] = new JniArgumentValue (p7 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p7).Handle);
				__args [8] = new JniArgumentValue (p8 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p8).Handle);
				// InvokeVirtualObjectMethod returns a local reference to the Java result.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// GetObject takes over that reference and yields a managed Java.Lang.Object, or
				// null for a null result.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// For a non-null array, the Java-side changes are copied into p0 before the local
				// reference is freed.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				// The first string reference is freed only when it was actually created.
				if (native_p2 != IntPtr.Zero)
					JNIEnv.DeleteLocalRef (native_p2);
				// Releases the remaining string references.
				JNIEnv.DeleteLocalRef (native_p3);
				JNIEnv.DeleteLocalRef (native_p4);
				// Keeps the array and the three callback wrappers alive until after the call and
				// the copy-back.
				GC.KeepAlive (p0);
				GC.KeepAlive (p6);
				GC.KeepAlive (p7);
				GC.KeepAlive (p8);
			}
		}

		/// <summary>
		/// Callback cache for showOk, which takes three strings and a Runnable and returns an
		/// object.
		/// </summary>
		static Delegate cb_showOk_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetShowOk_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Runnable_Handler ()
		{
			if (cb_showOk_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Runnable_ == null)
				cb_showOk_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_ShowOk_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Runnable_);
			return cb_showOk_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// Converts the three strings and the Runnable, calls the override, and turns its result
		/// into a local reference.
		/// </summary>
		static IntPtr n_ShowOk_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p3 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p3, JniHandleOwnership.DoNotTransfer);
			// A null result from the override becomes a zero handle, which Java sees as null.
			return JNIEnv.ToLocalJniHandle (__this.ShowOk (p0, p1, p2, p3));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='showOk' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.Runnable']]"
		[Register ("showOk", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/Runnable;)Ljava/lang/Object;", "GetShowOk_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Runnable_Handler")]
		public virtual unsafe global::Java.Lang.Object ShowOk (string p0, string p1, string p2, global::Java.Lang.IRunnable p3)
		{
			// Key for showOk, with its Object return.
			const string __id = "showOk.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/Runnable;)Ljava/lang/Object;";
			// The three strings become local references, all released in the finally block.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			// The try ensures all three string references are freed whether the call returns or
			// throws.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (native_p2);
				// The Runnable handle goes in the last slot, or zero when null.
				__args [3] = new JniArgumentValue (p3 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
				// Returns a local reference to Java's result.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// GetObject takes over the local reference, so no extra delete is needed for it.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the three string references in creation order.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
				// Keeps the Runnable alive through the call.
				GC.KeepAlive (p3);
			}
		}

		/// <summary>
		/// Callback cache for showOkCancel, which takes four strings and two Runnables and returns
		/// an object.
		/// </summary>
		static Delegate cb_showOkCancel_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Runnable_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetShowOkCancel_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Runnable_Ljava_lang_Runnable_Handler ()
		{
			if (cb_showOkCancel_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Runnable_Ljava_lang_Runnable_ == null)
				cb_showOkCancel_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Runnable_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_ShowOkCancel_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Runnable_Ljava_lang_Runnable_);
			return cb_showOkCancel_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Runnable_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// Converts four strings and two Runnables before calling the managed override.
		/// </summary>
		static IntPtr n_ShowOkCancel_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Runnable_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3, IntPtr native_p4, IntPtr native_p5)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p4 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p4, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p5 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p5, JniHandleOwnership.DoNotTransfer);
			// The override's result is returned to Java as a new local reference.
			return JNIEnv.ToLocalJniHandle (__this.ShowOkCancel (p0, p1, p2, p3, p4, p5));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='showOkCancel' and count(parameter)=6 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.Runnable'] and parameter[6][@type='java.lang.Runnable']]"
		[Register ("showOkCancel", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/Runnable;Ljava/lang/Runnable;)Ljava/lang/Object;", "GetShowOkCancel_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Runnable_Ljava_lang_Runnable_Handler")]
		public virtual unsafe global::Java.Lang.Object ShowOkCancel (string p0, string p1, string p2, string p3, global::Java.Lang.IRunnable p4, global::Java.Lang.IRunnable p5)
		{
			// Key for showOkCancel.
			const string __id = "showOkCancel.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/Runnable;Ljava/lang/Runnable;)Ljava/lang/Object;";
			// Four string local references, freed in finally.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			try {
				// Six slots: four strings, then the two Runnable handles.
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (native_p2);
				__args [3] = new JniArgumentValue (native_p3);
				__args [4] = new JniArgumentValue (p4 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p4).Handle);
				__args [5] = new JniArgumentValue (p5 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p5).Handle);
				// Java returns an object reference, which is wrapped below.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Ownership of the local reference passes to the returned wrapper.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Releases every string reference created before the call.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
				// Keeps both Runnables reachable until Java has finished.
				GC.KeepAlive (p4);
				GC.KeepAlive (p5);
			}
		}

		/// <summary>
		/// Callback cache for showUserMessageBeforeFirstConnect, which takes a string and a
		/// Runnable.
		/// </summary>
		static Delegate cb_showUserMessageBeforeFirstConnect_Ljava_lang_String_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetShowUserMessageBeforeFirstConnect_Ljava_lang_String_Ljava_lang_Runnable_Handler ()
		{
			if (cb_showUserMessageBeforeFirstConnect_Ljava_lang_String_Ljava_lang_Runnable_ == null)
				cb_showUserMessageBeforeFirstConnect_Ljava_lang_String_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_ShowUserMessageBeforeFirstConnect_Ljava_lang_String_Ljava_lang_Runnable_);
			return cb_showUserMessageBeforeFirstConnect_Ljava_lang_String_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// Converts the string and wraps the Runnable before dispatch.
		/// </summary>
		static void n_ShowUserMessageBeforeFirstConnect_Ljava_lang_String_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.ShowUserMessageBeforeFirstConnect (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='showUserMessageBeforeFirstConnect' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Runnable']]"
		[Register ("showUserMessageBeforeFirstConnect", "(Ljava/lang/String;Ljava/lang/Runnable;)V", "GetShowUserMessageBeforeFirstConnect_Ljava_lang_String_Ljava_lang_Runnable_Handler")]
		public virtual unsafe void ShowUserMessageBeforeFirstConnect (string p0, global::Java.Lang.IRunnable p1)
		{
			// Key for showUserMessageBeforeFirstConnect.
			const string __id = "showUserMessageBeforeFirstConnect.(Ljava/lang/String;Ljava/lang/Runnable;)V";
			// Local string reference, released in finally.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// Void Java call; finally runs afterwards either way.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Frees the string reference.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the Runnable alive until here.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Callback cache for the one-argument showWaiting overload. The two overloads keep
		/// separate caches, because their signatures differ.
		/// </summary>
		static Delegate cb_showWaiting_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetShowWaiting_Ljava_lang_String_Handler ()
		{
			if (cb_showWaiting_Ljava_lang_String_ == null)
				cb_showWaiting_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ShowWaiting_Ljava_lang_String_);
			return cb_showWaiting_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry for showWaiting (String); it calls the one-argument C# overload.
		/// </summary>
		static void n_ShowWaiting_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ShowWaiting (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='showWaiting' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("showWaiting", "(Ljava/lang/String;)V", "GetShowWaiting_Ljava_lang_String_Handler")]
		public virtual unsafe void ShowWaiting (string p0)
		{
			// Key for the one-argument overload, distinct from the two-argument key below.
			const string __id = "showWaiting.(Ljava/lang/String;)V";
			// String local reference, freed in finally.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// Single-argument void call.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Frees the string reference; there is no managed object to keep alive.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Callback cache for the two-argument showWaiting overload.
		/// </summary>
		static Delegate cb_showWaiting_Ljava_lang_String_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetShowWaiting_Ljava_lang_String_Ljava_lang_Runnable_Handler ()
		{
			if (cb_showWaiting_Ljava_lang_String_Ljava_lang_Runnable_ == null)
				cb_showWaiting_Ljava_lang_String_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_ShowWaiting_Ljava_lang_String_Ljava_lang_Runnable_);
			return cb_showWaiting_Ljava_lang_String_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// Entry for showWaiting (String, Runnable); it calls the matching C# overload.
		/// </summary>
		static void n_ShowWaiting_Ljava_lang_String_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p1, JniHandleOwnership.DoNotTransfer);
			// Overload resolution picks the two-argument virtual method here.
			__this.ShowWaiting (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='showWaiting' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Runnable']]"
		[Register ("showWaiting", "(Ljava/lang/String;Ljava/lang/Runnable;)V", "GetShowWaiting_Ljava_lang_String_Ljava_lang_Runnable_Handler")]
		public virtual unsafe void ShowWaiting (string p0, global::Java.Lang.IRunnable p1)
		{
			// Key whose signature adds the Runnable parameter.
			const string __id = "showWaiting.(Ljava/lang/String;Ljava/lang/Runnable;)V";
			// String local reference, freed in finally.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				// Runnable handle, or zero when null.
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Frees the string reference.
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the Runnable alive until after the call.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Callback cache for startBackgroundAction, whose parameter is the WaitingCauses type
		/// nested in the configuration delegate.
		/// </summary>
		static Delegate cb_startBackgroundAction_Lcom_dratanex_api_UgiConfigurationDelegate_WaitingCauses_;
#pragma warning disable 0169
		static Delegate GetStartBackgroundAction_Lcom_dratanex_api_UgiConfigurationDelegate_WaitingCauses_Handler ()
		{
			if (cb_startBackgroundAction_Lcom_dratanex_api_UgiConfigurationDelegate_WaitingCauses_ == null)
				cb_startBackgroundAction_Lcom_dratanex_api_UgiConfigurationDelegate_WaitingCauses_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_StartBackgroundAction_Lcom_dratanex_api_UgiConfigurationDelegate_WaitingCauses_);
			return cb_startBackgroundAction_Lcom_dratanex_api_UgiConfigurationDelegate_WaitingCauses_;
		}

		/// <summary>
		/// Converts the WaitingCauses handle to its managed type before dispatch.
		/// </summary>
		static void n_StartBackgroundAction_Lcom_dratanex_api_UgiConfigurationDelegate_WaitingCauses_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The peer is resolved without taking over Java's reference; a zero handle yields
			// null.
			global::TalviRio.UgiConfigurationDelegateWaitingCauses p0 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiConfigurationDelegateWaitingCauses> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.StartBackgroundAction (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='startBackgroundAction' and count(parameter)=1 and parameter[1][@type='com.dratanex.api.UgiConfigurationDelegate.WaitingCauses']]"
		[Register ("startBackgroundAction", "(Lcom/dratanex/api/UgiConfigurationDelegate$WaitingCauses;)V", "GetStartBackgroundAction_Lcom_dratanex_api_UgiConfigurationDelegate_WaitingCauses_Handler")]
		public virtual unsafe void StartBackgroundAction (global::TalviRio.UgiConfigurationDelegateWaitingCauses p0)
		{
			// Key for startBackgroundAction; the dollar sign marks the nested Java type.
			const string __id = "startBackgroundAction.(Lcom/dratanex/api/UgiConfigurationDelegate$WaitingCauses;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passes the WaitingCauses handle, or zero when null.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// Keeps p0 reachable across the call.
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Callback cache for updateAlert, which takes an Object and a string.
		/// </summary>
		static Delegate cb_updateAlert_Ljava_lang_Object_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetUpdateAlert_Ljava_lang_Object_Ljava_lang_String_Handler ()
		{
			if (cb_updateAlert_Ljava_lang_Object_Ljava_lang_String_ == null)
				cb_updateAlert_Ljava_lang_Object_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_UpdateAlert_Ljava_lang_Object_Ljava_lang_String_);
			return cb_updateAlert_Ljava_lang_Object_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the object handle and the string before calling the override.
		/// </summary>
		static void n_UpdateAlert_Ljava_lang_Object_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The object is passed as a general Java.Lang.Object peer.
			global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.UpdateAlert (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='updateAlert' and count(parameter)=2 and parameter[1][@type='java.lang.Object'] and parameter[2][@type='java.lang.String']]"
		[Register ("updateAlert", "(Ljava/lang/Object;Ljava/lang/String;)V", "GetUpdateAlert_Ljava_lang_Object_Ljava_lang_String_Handler")]
		public virtual unsafe void UpdateAlert (global::Java.Lang.Object p0, string p1)
		{
			// Key for updateAlert.
			const string __id = "updateAlert.(Ljava/lang/Object;Ljava/lang/String;)V";
			// Only the string needs a new local reference; the object already has a handle.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Object handle in slot 0 and string in slot 1, following the signature.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Frees the string reference.
				JNIEnv.DeleteLocalRef (native_p1);
				// Keeps p0 alive until Java returns.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Callback cache for updateFirmwareUpdateProgress, whose parameters are two ints and a
		/// boolean.
		/// </summary>
		static Delegate cb_updateFirmwareUpdateProgress_IIZ;
#pragma warning disable 0169
		static Delegate GetUpdateFirmwareUpdateProgress_IIZHandler ()
		{
			if (cb_updateFirmwareUpdateProgress_IIZ == null)
				cb_updateFirmwareUpdateProgress_IIZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, int, bool>) n_UpdateFirmwareUpdateProgress_IIZ);
			return cb_updateFirmwareUpdateProgress_IIZ;
		}

		/// <summary>
		/// No conversions are needed, so the values go straight to the virtual method.
		/// </summary>
		static void n_UpdateFirmwareUpdateProgress_IIZ (IntPtr jnienv, IntPtr native__this, int p0, int p1, bool p2)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.UpdateFirmwareUpdateProgress (p0, p1, p2);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='updateFirmwareUpdateProgress' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='boolean']]"
		[Register ("updateFirmwareUpdateProgress", "(IIZ)V", "GetUpdateFirmwareUpdateProgress_IIZHandler")]
		public virtual unsafe void UpdateFirmwareUpdateProgress (int p0, int p1, bool p2)
		{
			// Key for updateFirmwareUpdateProgress.
			const string __id = "updateFirmwareUpdateProgress.(IIZ)V";
			// Three value slots in signature order; for example, (5, 10, true) puts 5 in slot 0,
			// 10 in slot 1 and true in slot 2.
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			__args [2] = new JniArgumentValue (p2);
			// All arguments are values, so there are no references to free and no KeepAlive.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Callback cache for waitUntilReady, which takes a Runnable.
		/// </summary>
		static Delegate cb_waitUntilReady_Ljava_lang_Runnable_;
#pragma warning disable 0169
		static Delegate GetWaitUntilReady_Ljava_lang_Runnable_Handler ()
		{
			if (cb_waitUntilReady_Ljava_lang_Runnable_ == null)
				cb_waitUntilReady_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_WaitUntilReady_Ljava_lang_Runnable_);
			return cb_waitUntilReady_Ljava_lang_Runnable_;
		}

		/// <summary>
		/// Wraps the incoming Runnable and forwards it to the managed override.
		/// </summary>
		static void n_WaitUntilReady_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.UgiDefaultConfigurationUi __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiDefaultConfigurationUi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.IRunnable p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.IRunnable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.WaitUntilReady (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='UgiDefaultConfigurationUi']/method[@name='waitUntilReady' and count(parameter)=1 and parameter[1][@type='java.lang.Runnable']]"
		[Register ("waitUntilReady", "(Ljava/lang/Runnable;)V", "GetWaitUntilReady_Ljava_lang_Runnable_Handler")]
		public virtual unsafe void WaitUntilReady (global::Java.Lang.IRunnable p0)
		{
			// Key for waitUntilReady.
			const string __id = "waitUntilReady.(Ljava/lang/Runnable;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Runnable handle, or zero when null.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			// Keeps the Runnable wrapper reachable until the JNI call completes.
			GC.KeepAlive (p0);
		}

	}
}
