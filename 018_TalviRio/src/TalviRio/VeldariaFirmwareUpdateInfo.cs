/*
 * Exposes a Java firmware-update-info object to managed code as a peer that wraps its JNI handle.
 * Each property getter calls the matching Java getter through the shared _members table and
 * converts the result: ints come back directly, strings are copied with JNIEnv.GetString, and
 * objects are wrapped with GetObject. FromFiles calls a static Java factory with two strings and
 * wraps the object it returns. The cb_ fields, Get...Handler methods and n_ methods handle the
 * reverse direction, where Java calls a registered getter and the call is routed into the managed
 * property. The only shared state is static: the _members table and the lazily created delegates.
 */
using System;
using Android.Runtime;

namespace TalviRio
{
	// Metadata.xml XPath class reference: path="/package/class[@name='VeldariaFirmwareUpdateInfo']"
	[global::Android.Runtime.Register ("com/dratanex/api/UgiFirmwareUpdateInfo", DoNotGenerateAcw=true)]
	public unsafe class UgiFirmwareUpdateInfo : global::Java.Lang.Object {

		/// <summary>
		/// Binds the JNI class name to this managed type. Every instance and static call below
		/// resolves its Java method through this table, using "name.signature" strings that must
		/// match the Java method exactly or the lookup fails at call time.
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/dratanex/api/UgiFirmwareUpdateInfo", typeof (UgiFirmwareUpdateInfo));

		/// <summary>
		/// Raw JNI class handle for the bound Java class. It is the same handle that ThresholdClass
		/// returns.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base Java.Lang.Object the member table for this type, so its own JNI calls
		/// resolve against this Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports this binding's Java class handle and managed type to the base Java.Lang.Object.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The only constructor wraps a Java reference that already exists, so instances come from
		/// Java, for example through FromFiles or GetObject. transfer says how the incoming handle
		/// is owned. The getters below pass TransferLocalRef so the wrapper takes over the local
		/// reference that a call returns.
		/// </summary>
		protected UgiFirmwareUpdateInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/package/class[@name='VeldariaFirmwareUpdateInfo']/method[@name='getCompatibilityValue' and count(parameter)=0]"
		public virtual global::TalviRio.Ugi.CompatibilityValues CompatibilityValue {
			// Links this getter to the Java method name and the JNI signature "()L...;" (no
			// arguments, returns an object). It also names GetGetCompatibilityValueHandler as the
			// source of the callback delegate used when Java calls the method.
			[Register ("getCompatibilityValue", "()Lcom/dratanex/api/Ugi$CompatibilityValues;", "GetGetCompatibilityValueHandler")]
			get {
				const string __id = "getCompatibilityValue.()Lcom/dratanex/api/Ugi$CompatibilityValues;";
				// The call returns a JNI local reference. GetObject finds or creates the managed
				// peer for it and, under TransferLocalRef, releases the local reference. A null
				// result from Java becomes null here.
				return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.CompatibilityValues> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		// Metadata.xml XPath method reference: path="/package/class[@name='VeldariaFirmwareUpdateInfo']/method[@name='getHfName' and count(parameter)=0]"
		public virtual string HfName {
			[Register ("getHfName", "()Ljava/lang/String;", "GetGetHfNameHandler")]
			get {
				const string __id = "getHfName.()Ljava/lang/String;";
				// JNIEnv.GetString copies the Java string into a new managed string and frees the
				// local reference. A Java null gives a managed null.
				return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		// Metadata.xml XPath method reference: path="/package/class[@name='VeldariaFirmwareUpdateInfo']/method[@name='getHfVersionBuild' and count(parameter)=0]"
		public virtual int HfVersionBuild {
			// Signature "()I" means no arguments and a Java int. The value arrives as an Int32
			// with no handle to release, so no conversion or cleanup follows.
			[Register ("getHfVersionBuild", "()I", "GetGetHfVersionBuildHandler")]
			get {
				const string __id = "getHfVersionBuild.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}
		
		// Metadata.xml XPath method reference: path="/package/class[@name='VeldariaFirmwareUpdateInfo']/method[@name='getHfVersionDate' and count(parameter)=0]"
		public virtual global::Java.Util.Date HfVersionDate {
			[Register ("getHfVersionDate", "()Ljava/util/Date;", "GetGetHfVersionDateHandler")]
			get {
				const string __id = "getHfVersionDate.()Ljava/util/Date;";
				// The date stays a wrapped Java.Util.Date peer and is not converted to DateTime.
				// Callers read it through the Java Date API.
				return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		// Metadata.xml XPath method reference: path="/package/class[@name='VeldariaFirmwareUpdateInfo']/method[@name='getHfVersionMajor' and count(parameter)=0]"
		public virtual int HfVersionMajor {
			[Register ("getHfVersionMajor", "()I", "GetGetHfVersionMajorHandler")]
			get {
				const string __id = "getHfVersionMajor.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}
		
		// Metadata.xml XPath method reference: path="/package/class[@name='VeldariaFirmwareUpdateInfo']/method[@name='getHfVersionMinor' and count(parameter)=0]"
		public virtual int HfVersionMinor {
			[Register ("getHfVersionMinor", "()I", "GetGetHfVersionMinorHandler")]
			get {
				const string __id = "getHfVersionMinor.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}
		
		// Metadata.xml XPath method reference: path="/package/class[@name='VeldariaFirmwareUpdateInfo']/method[@name='getName' and count(parameter)=0]"
		public virtual string Name {
			// Name and HfName are separate Java getters with separate method IDs. They share only
			// the string-conversion path.
			[Register ("getName", "()Ljava/lang/String;", "GetGetNameHandler")]
			get {
				const string __id = "getName.()Ljava/lang/String;";
				return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		// Metadata.xml XPath method reference: path="/package/class[@name='VeldariaFirmwareUpdateInfo']/method[@name='getNotes' and count(parameter)=0]"
		public virtual string Notes {
			[Register ("getNotes", "()Ljava/lang/String;", "GetGetNotesHandler")]
			get {
				const string __id = "getNotes.()Ljava/lang/String;";
				return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		// Metadata.xml XPath method reference: path="/package/class[@name='VeldariaFirmwareUpdateInfo']/method[@name='getProtocol' and count(parameter)=0]"
		public virtual int Protocol {
			// Protocol is returned as the raw Java int, with no range check or mapping here.
			[Register ("getProtocol", "()I", "GetGetProtocolHandler")]
			get {
				const string __id = "getProtocol.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}
		
		// Metadata.xml XPath method reference: path="/package/class[@name='VeldariaFirmwareUpdateInfo']/method[@name='getSoftwareVersionBuild' and count(parameter)=0]"
		public virtual int SoftwareVersionBuild {
			[Register ("getSoftwareVersionBuild", "()I", "GetGetSoftwareVersionBuildHandler")]
			get {
				const string __id = "getSoftwareVersionBuild.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}
		
		// Metadata.xml XPath method reference: path="/package/class[@name='VeldariaFirmwareUpdateInfo']/method[@name='getSoftwareVersionMajor' and count(parameter)=0]"
		public virtual int SoftwareVersionMajor {
			[Register ("getSoftwareVersionMajor", "()I", "GetGetSoftwareVersionMajorHandler")]
			get {
				const string __id = "getSoftwareVersionMajor.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}
		
		// Metadata.xml XPath method reference: path="/package/class[@name='VeldariaFirmwareUpdateInfo']/method[@name='getSoftwareVersionMinor' and count(parameter)=0]"
		public virtual int SoftwareVersionMinor {
			[Register ("getSoftwareVersionMinor", "()I", "GetGetSoftwareVersionMinorHandler")]
			get {
				const string __id = "getSoftwareVersionMinor.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}
		
		// Metadata.xml XPath method reference: path="/package/class[@name='VeldariaFirmwareUpdateInfo']/method[@name='getSofwareVersionDate' and count(parameter)=0]"
		public virtual global::Java.Util.Date SofwareVersionDate {
			// The __id below must keep the "Sofware" spelling, because the Java method is looked
			// up by that exact name. Renaming only the C# property leaves the Java lookup
			// unchanged.
			[Register ("getSofwareVersionDate", "()Ljava/util/Date;", "GetGetSofwareVersionDateHandler")]
			get {
				const string __id = "getSofwareVersionDate.()Ljava/util/Date;";
				return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		// Metadata.xml XPath method reference: path="/package/class[@name='VeldariaFirmwareUpdateInfo']/method[@name='fromFiles' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("fromFiles", "(Ljava/lang/String;Ljava/lang/String;)Lcom/dratanex/api/UgiFirmwareUpdateInfo;", "")]
		public static unsafe global::TalviRio.UgiFirmwareUpdateInfo FromFiles (string p0, string p1)
		{
			// Each argument becomes a new JNI local reference to a Java string, so a null argument
			// reaches Java as null. These references belong to this method and are freed in the
			// finally block.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			try {
				// Two argument slots on the stack, in the same order as the signature's two String
				// parameters. They live only for the duration of this call.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				// A static call needs no instance, so it goes through StaticMethods with only the
				// argument block.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("fromFiles.(Ljava/lang/String;Ljava/lang/String;)Lcom/dratanex/api/UgiFirmwareUpdateInfo;", __args);
				// Wraps the returned object and frees its local reference. If the factory returns
				// null, the result is null.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiFirmwareUpdateInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs even when the Java call throws, so the two argument strings are released on
				// every path.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
			}
		}
		
		/// <summary>
		/// The callback delegate for getCompatibilityValue is created on first request and reused
		/// after that.
		/// </summary>
		static Delegate cb_getCompatibilityValue;
#pragma warning disable 0169
		/// <summary>
		/// The runtime finds this method through the name given in the property's Register
		/// attribute when Java-to-managed dispatch is set up for the getter. The delegate wraps
		/// n_GetCompatibilityValue.
		/// </summary>
		static Delegate GetGetCompatibilityValueHandler ()
		{
			if (cb_getCompatibilityValue == null)
				cb_getCompatibilityValue = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCompatibilityValue);
			return cb_getCompatibilityValue;
		}

		/// <summary>
		/// Entry point when Java calls getCompatibilityValue on an object that has a managed peer.
		/// native__this is borrowed from the caller, so DoNotTransfer is used. Reading the virtual
		/// property lets a managed override supply the value, and ToLocalJniHandle hands Java a new
		/// local reference to it.
		/// </summary>
		static IntPtr n_GetCompatibilityValue (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiFirmwareUpdateInfo __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFirmwareUpdateInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CompatibilityValue);
		}
#pragma warning restore 0169
		
		static Delegate cb_getHfName;
#pragma warning disable 0169
		static Delegate GetGetHfNameHandler ()
		{
			if (cb_getHfName == null)
				cb_getHfName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetHfName);
			return cb_getHfName;
		}

		/// <summary>
		/// Same dispatch as above, for HfName.
		/// </summary>
		static IntPtr n_GetHfName (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiFirmwareUpdateInfo __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFirmwareUpdateInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NewString creates a Java string that is returned to Java as a local reference. A
			// null property value goes back as a zero handle.
			return JNIEnv.NewString (__this.HfName);
		}
#pragma warning restore 0169
		
		static Delegate cb_getHfVersionBuild;
#pragma warning disable 0169
		static Delegate GetGetHfVersionBuildHandler ()
		{
			if (cb_getHfVersionBuild == null)
				cb_getHfVersionBuild = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHfVersionBuild);
			return cb_getHfVersionBuild;
		}

		/// <summary>
		/// For int getters the property value goes straight back to Java with no handle to create.
		/// </summary>
		static int n_GetHfVersionBuild (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiFirmwareUpdateInfo __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFirmwareUpdateInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HfVersionBuild;
		}
#pragma warning restore 0169
		
		static Delegate cb_getHfVersionDate;
#pragma warning disable 0169
		static Delegate GetGetHfVersionDateHandler ()
		{
			if (cb_getHfVersionDate == null)
				cb_getHfVersionDate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetHfVersionDate);
			return cb_getHfVersionDate;
		}

		/// <summary>
		/// The managed Date peer is turned back into a local reference for Java. A null property
		/// value returns a zero handle.
		/// </summary>
		static IntPtr n_GetHfVersionDate (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiFirmwareUpdateInfo __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFirmwareUpdateInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.HfVersionDate);
		}
#pragma warning restore 0169
		
		static Delegate cb_getHfVersionMajor;
#pragma warning disable 0169
		static Delegate GetGetHfVersionMajorHandler ()
		{
			if (cb_getHfVersionMajor == null)
				cb_getHfVersionMajor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHfVersionMajor);
			return cb_getHfVersionMajor;
		}

		static int n_GetHfVersionMajor (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiFirmwareUpdateInfo __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFirmwareUpdateInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HfVersionMajor;
		}
#pragma warning restore 0169
		
		static Delegate cb_getHfVersionMinor;
#pragma warning disable 0169
		static Delegate GetGetHfVersionMinorHandler ()
		{
			if (cb_getHfVersionMinor == null)
				cb_getHfVersionMinor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHfVersionMinor);
			return cb_getHfVersionMinor;
		}

		static int n_GetHfVersionMinor (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiFirmwareUpdateInfo __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFirmwareUpdateInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HfVersionMinor;
		}
#pragma warning restore 0169
		
		static Delegate cb_getName;
#pragma warning disable 0169
		static Delegate GetGetNameHandler ()
		{
			if (cb_getName == null)
				cb_getName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetName);
			return cb_getName;
		}

		/// <summary>
		/// Java-to-managed dispatch for getName, which converts the result with NewString like
		/// n_GetHfName.
		/// </summary>
		static IntPtr n_GetName (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiFirmwareUpdateInfo __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFirmwareUpdateInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Name);
		}
#pragma warning restore 0169
		
		static Delegate cb_getNotes;
#pragma warning disable 0169
		static Delegate GetGetNotesHandler ()
		{
			if (cb_getNotes == null)
				cb_getNotes = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetNotes);
			return cb_getNotes;
		}

		/// <summary>
		/// Notes returns to Java through NewString in the same way, so a null value goes back as a
		/// zero handle.
		/// </summary>
		static IntPtr n_GetNotes (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiFirmwareUpdateInfo __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFirmwareUpdateInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Notes);
		}
#pragma warning restore 0169
		
		static Delegate cb_getProtocol;
#pragma warning disable 0169
		static Delegate GetGetProtocolHandler ()
		{
			if (cb_getProtocol == null)
				cb_getProtocol = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetProtocol);
			return cb_getProtocol;
		}

		/// <summary>
		/// Returns the managed Protocol value unchanged, so an override's int reaches Java as-is.
		/// </summary>
		static int n_GetProtocol (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiFirmwareUpdateInfo __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFirmwareUpdateInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Protocol;
		}
#pragma warning restore 0169
		
		static Delegate cb_getSoftwareVersionBuild;
#pragma warning disable 0169
		static Delegate GetGetSoftwareVersionBuildHandler ()
		{
			if (cb_getSoftwareVersionBuild == null)
				cb_getSoftwareVersionBuild = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSoftwareVersionBuild);
			return cb_getSoftwareVersionBuild;
		}

		/// <summary>
		/// The three SoftwareVersion callbacks (Build, Major and Minor) each follow the int
		/// pattern. Each has its own cached delegate.
		/// </summary>
		static int n_GetSoftwareVersionBuild (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiFirmwareUpdateInfo __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFirmwareUpdateInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SoftwareVersionBuild;
		}
#pragma warning restore 0169
		
		static Delegate cb_getSoftwareVersionMajor;
#pragma warning disable 0169
		static Delegate GetGetSoftwareVersionMajorHandler ()
		{
			if (cb_getSoftwareVersionMajor == null)
				cb_getSoftwareVersionMajor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSoftwareVersionMajor);
			return cb_getSoftwareVersionMajor;
		}

		static int n_GetSoftwareVersionMajor (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiFirmwareUpdateInfo __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFirmwareUpdateInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SoftwareVersionMajor;
		}
#pragma warning restore 0169
		
		static Delegate cb_getSoftwareVersionMinor;
#pragma warning disable 0169
		static Delegate GetGetSoftwareVersionMinorHandler ()
		{
			if (cb_getSoftwareVersionMinor == null)
				cb_getSoftwareVersionMinor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSoftwareVersionMinor);
			return cb_getSoftwareVersionMinor;
		}

		static int n_GetSoftwareVersionMinor (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiFirmwareUpdateInfo __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFirmwareUpdateInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SoftwareVersionMinor;
		}
#pragma warning restore 0169
		
		/// <summary>
		/// The delegate key and property keep the "Sofware" spelling to stay consistent with the
		/// Register attribute's handler name "GetGetSofwareVersionDateHandler".
		/// </summary>
		static Delegate cb_getSofwareVersionDate;
#pragma warning disable 0169
		static Delegate GetGetSofwareVersionDateHandler ()
		{
			if (cb_getSofwareVersionDate == null)
				cb_getSofwareVersionDate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSofwareVersionDate);
			return cb_getSofwareVersionDate;
		}

		/// <summary>
		/// The last callback returns the date peer to Java as a new local reference, like
		/// n_GetHfVersionDate.
		/// </summary>
		static IntPtr n_GetSofwareVersionDate (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiFirmwareUpdateInfo __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiFirmwareUpdateInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SofwareVersionDate);
		}
#pragma warning restore 0169
		
	}
}
