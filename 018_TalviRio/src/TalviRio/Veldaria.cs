/*
 * Exposes a Java singleton object to C# as the managed class Ugi, with each member forwarding to
 * the Java method named in its Register attribute. A C# getter or method first packs its
 * arguments. It then invokes the Java method through _members, keyed by the name-plus-signature
 * string in __id, and converts the JNI result to a managed bool, int, long, string or wrapper
 * object. In the other direction, each Register attribute names a static connector that builds a
 * delegate over an n_ method and caches it. Java code calling that method on a managed subclass
 * then lands in n_, which finds the managed peer and calls the virtual member. The static delegate
 * fields are the only shared state, each filled on first request and reused afterwards.
 */
using System;
using System.Text;

using Java.Interop;
using Android.Runtime;
using Android.OS;
using Android.App;
using Java.Util;

namespace TalviRio {
	public unsafe partial class Ugi : global::Java.Lang.Object {

		/// <summary>
		/// Returns the managed wrapper for the object that the Java static getSingleton returns.
		/// GetObject with TransferLocalRef takes over the local reference produced by the call, so
		/// none is left open, and a zero handle yields null instead of a wrapper.
		/// </summary>
		public static global::TalviRio.Ugi Singleton {
			// The three strings are the Java method name, its JNI signature (no parameters,
			// returning the Java Ugi type) and the name of the connector method the runtime looks
			// up for registration.
			[Register ("getSingleton", "()Lcom/dratanex/api/Ugi;", "GetGetSingletonHandler")]
			get {
				// __id joins the method name and the signature with a dot, and _members uses it to
				// find the Java method. It must match the Java declaration character for
				// character, or the lookup fails at run time.
				const string __id = "getSingleton.()Lcom/dratanex/api/Ugi;";
				try {
					// Passes null as the argument list because the signature takes no parameters.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Static, so one delegate serves every instance and stays reachable for as long as the
		/// class is loaded, which keeps the entry point handed to Java valid.
		/// </summary>
		static Delegate cb_getSoftwareIsReader;
		/// <summary>
		/// Connector named by the Register attribute on SoftwareIsReader. It builds the delegate
		/// only when the field is still null and returns the stored one afterwards. CreateDelegate
		/// wraps n_GetSoftwareIsReader so that a managed exception thrown inside is handed to the
		/// Java side rather than escaping across the native boundary.
		/// </summary>
		static Delegate GetGetSoftwareIsReaderHandler ()
		{
			if (cb_getSoftwareIsReader == null)
				cb_getSoftwareIsReader = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetSoftwareIsReader);
			return cb_getSoftwareIsReader;
		}

		/// <summary>
		/// Runs when Java calls getSoftwareIsReader on an object with a managed peer. jnienv and
		/// native__this arrive as raw JNI pointers, and DoNotTransfer leaves the reference owned by
		/// Java because it is only borrowed for this call.
		/// </summary>
		static bool n_GetSoftwareIsReader (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Goes through the virtual property, so a C# override runs. Without one, the base
			// getter calls back into Java.
			return __this.SoftwareIsReader;
		}

		/// <summary>
		/// Signature ()Z means no arguments and a jboolean result, which InvokeVirtualBooleanMethod
		/// hands back as a C# bool.
		/// </summary>
		public virtual bool SoftwareIsReader {
			[Register ("getSoftwareIsReader", "()Z", "GetGetSoftwareIsReaderHandler")]
			get {
				const string __id = "getSoftwareIsReader.()Z";
				try {
					JniObjectReference[] __args = null;
					// When this object's runtime type is Ugi itself, the call goes to Java
					// virtually. For a managed subclass, it goes non-virtually to the Java Ugi
					// implementation, so an override that calls the base getter does not loop back
					// through n_GetSoftwareIsReader into itself.
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for Java-to-C# dispatch of getUnlocalizedRegionName, filled once by the
		/// connector below.
		/// </summary>
		static Delegate cb_getUnlocalizedRegionName;
		static Delegate GetGetUnlocalizedRegionNameHandler ()
		{
			if (cb_getUnlocalizedRegionName == null)
				cb_getUnlocalizedRegionName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetUnlocalizedRegionName);
			return cb_getUnlocalizedRegionName;
		}

		/// <summary>
		/// The return type is IntPtr because a Java string crosses JNI as a reference, not as a
		/// value.
		/// </summary>
		static IntPtr n_GetUnlocalizedRegionName (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NewString creates a new Java string from the managed property value and returns its
			// local reference, which becomes the Java method's return value.
			return JNIEnv.NewString (__this.UnlocalizedRegionName);
		}

		/// <summary>
		/// Signature ()Ljava/lang/String; means no arguments and a Java string result.
		/// </summary>
		public virtual string UnlocalizedRegionName {
			[Register ("getUnlocalizedRegionName", "()Ljava/lang/String;", "GetGetUnlocalizedRegionNameHandler")]
			get {
				const string __id = "getUnlocalizedRegionName.()Ljava/lang/String;";
				try {
					JniObjectReference[] __args = null;
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// GetString copies the Java string into a managed string and, with
					// TransferLocalRef, releases the local reference afterwards. A null Java
					// string gives a null managed string.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for dispatching getUserCanSetRegion from Java to a managed override, built
		/// once.
		/// </summary>
		static Delegate cb_getUserCanSetRegion;
		static Delegate GetGetUserCanSetRegionHandler ()
		{
			if (cb_getUserCanSetRegion == null)
				cb_getUserCanSetRegion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetUserCanSetRegion);
			return cb_getUserCanSetRegion;
		}

		static bool n_GetUserCanSetRegion (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards through the virtual property, so an override in a C# subclass decides the
			// value Java sees.
			return __this.UserCanSetRegion;
		}

		/// <summary>
		/// Boolean read with signature ()Z, following the same path as SoftwareIsReader.
		/// </summary>
		public virtual bool UserCanSetRegion {
			[Register ("getUserCanSetRegion", "()Z", "GetGetUserCanSetRegionHandler")]
			get {
				const string __id = "getUserCanSetRegion.()Z";
				try {
					JniObjectReference[] __args = null;
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for dispatching getUserHasSetRegion from Java to a managed override, built
		/// once.
		/// </summary>
		static Delegate cb_getUserHasSetRegion;
		static Delegate GetGetUserHasSetRegionHandler ()
		{
			if (cb_getUserHasSetRegion == null)
				cb_getUserHasSetRegion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetUserHasSetRegion);
			return cb_getUserHasSetRegion;
		}

		static bool n_GetUserHasSetRegion (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads the virtual property, reaching any C# override before the Java base.
			return __this.UserHasSetRegion;
		}

		/// <summary>
		/// UserHasSetRegion and UserCanSetRegion are separate Java methods, and each reads its own
		/// answer from the Java side.
		/// </summary>
		public virtual bool UserHasSetRegion {
			[Register ("getUserHasSetRegion", "()Z", "GetGetUserHasSetRegionHandler")]
			get {
				const string __id = "getUserHasSetRegion.()Z";
				try {
					JniObjectReference[] __args = null;
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
					return __rm;
				} finally {
				}
			}
		}

		public virtual int MaxTonesInSound {
			[Register ("getMaxTonesInSound", "()I", "GetGetMaxTonesInSoundHandler")]
			get {
				const string __id = "getMaxTonesInSound.()I";
				try {
					JniObjectReference[] __args = null;
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for dispatching getNumVolumeLevels from Java to a managed override, built once.
		/// </summary>
		static Delegate cb_getNumVolumeLevels;
		static Delegate GetGetNumVolumeLevelsHandler ()
		{
			if (cb_getNumVolumeLevels == null)
				cb_getNumVolumeLevels = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetNumVolumeLevels);
			return cb_getNumVolumeLevels;
		}

		/// <summary>
		/// Returns an int straight to Java, since a jint and a C# int are both signed 32-bit and
		/// need no conversion.
		/// </summary>
		static int n_GetNumVolumeLevels (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.NumVolumeLevels;
		}

		/// <summary>
		/// Integer read with signature ()I. The value is passed through as Java reports it, with no
		/// range check here.
		/// </summary>
		public virtual int NumVolumeLevels {
			[Register ("getNumVolumeLevels", "()I", "GetGetNumVolumeLevelsHandler")]
			get {
				const string __id = "getNumVolumeLevels.()I";
				try {
					JniObjectReference[] __args = null;
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for dispatching getReaderHardwareModel from Java to a managed override, built
		/// once.
		/// </summary>
		static Delegate cb_getReaderHardwareModel;
		static Delegate GetGetReaderHardwareModelHandler ()
		{
			if (cb_getReaderHardwareModel == null)
				cb_getReaderHardwareModel = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetReaderHardwareModel);
			return cb_getReaderHardwareModel;
		}

		static IntPtr n_GetReaderHardwareModel (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed string back into a new Java string reference for the Java
			// caller.
			return JNIEnv.NewString (__this.ReaderHardwareModel);
		}

		/// <summary>
		/// String read with signature ()Ljava/lang/String;, converted in the same way as
		/// UnlocalizedRegionName.
		/// </summary>
		public virtual string ReaderHardwareModel {
			[Register ("getReaderHardwareModel", "()Ljava/lang/String;", "GetGetReaderHardwareModelHandler")]
			get {
				const string __id = "getReaderHardwareModel.()Ljava/lang/String;";
				try {
					JniObjectReference[] __args = null;
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for dispatching getReaderInternalId from Java to a managed override, built
		/// once. Its Func returns long to match the J in the signature.
		/// </summary>
		static Delegate cb_getReaderInternalId;
		static Delegate GetGetReaderInternalIdHandler ()
		{
			if (cb_getReaderInternalId == null)
				cb_getReaderInternalId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetReaderInternalId);
			return cb_getReaderInternalId;
		}

		/// <summary>
		/// Returns a jlong, the signed 64-bit type that maps directly to C# long.
		/// </summary>
		static long n_GetReaderInternalId (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ReaderInternalId;
		}

		/// <summary>
		/// Signature ()J returns a Java long. Both sides are signed 64-bit, so any Java value, such
		/// as -1 or a value above the int range, comes across unchanged.
		/// </summary>
		public virtual long ReaderInternalId {
			[Register ("getReaderInternalId", "()J", "GetGetReaderInternalIdHandler")]
			get {
				const string __id = "getReaderInternalId.()J";
				try {
					// A null argument pointer stands for the empty parameter list of ()J.
					JniArgumentValue* __args = null;
					var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, __args);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for dispatching getReaderDescription from Java to a managed override, built
		/// once.
		/// </summary>
		static Delegate cb_getReaderDescription;
		static Delegate GetGetReaderDescriptionHandler ()
		{
			if (cb_getReaderDescription == null)
				cb_getReaderDescription = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetReaderDescription);
			return cb_getReaderDescription;
		}

		static IntPtr n_GetReaderDescription (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed description back into a Java string reference for the Java
			// caller.
			return JNIEnv.NewString (__this.ReaderDescription);
		}

		/// <summary>
		/// String read with signature ()Ljava/lang/String;. A null from Java becomes a null managed
		/// string.
		/// </summary>
		public virtual string ReaderDescription {
			[Register ("getReaderDescription", "()Ljava/lang/String;", "GetGetReaderDescriptionHandler")]
			get {
				const string __id = "getReaderDescription.()Ljava/lang/String;";
				try {
					JniObjectReference[] __args = null;
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for dispatching getReaderHardwareType from Java to a managed override, built
		/// once.
		/// </summary>
		static Delegate cb_getReaderHardwareType;
		static Delegate GetGetReaderHardwareTypeHandler ()
		{
			if (cb_getReaderHardwareType == null)
				cb_getReaderHardwareType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetReaderHardwareType);
			return cb_getReaderHardwareType;
		}

		static IntPtr n_GetReaderHardwareType (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle gives Java a new local reference to the Java object behind the
			// managed value, so Java receives a usable reference of its own.
			return JNIEnv.ToLocalJniHandle (__this.ReaderHardwareType);
		}

		/// <summary>
		/// The result is the nested ReaderHardwareTypes type. Its signature refers to it with a $
		/// because it is an inner class on the Java side.
		/// </summary>
		public virtual global::TalviRio.Ugi.ReaderHardwareTypes ReaderHardwareType {
			[Register ("getReaderHardwareType", "()Lcom/dratanex/api/Ugi$ReaderHardwareTypes;", "GetGetReaderHardwareTypeHandler")]
			get {
				const string __id = "getReaderHardwareType.()Lcom/dratanex/api/Ugi$ReaderHardwareTypes;";
				try {
					JniObjectReference[] __args = null;
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// GetObject returns the managed wrapper for the returned Java object and takes
					// over its local reference. A null result from Java gives null.
					return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.ReaderHardwareTypes>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for dispatching getReaderHardwareRevision from Java to a managed override,
		/// built once.
		/// </summary>
		static Delegate cb_getReaderHardwareRevision;
		static Delegate GetGetReaderHardwareRevisionHandler ()
		{
			if (cb_getReaderHardwareRevision == null)
				cb_getReaderHardwareRevision = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetReaderHardwareRevision);
			return cb_getReaderHardwareRevision;
		}

		static int n_GetReaderHardwareRevision (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards through the virtual property and returns the 32-bit value to Java.
			return __this.ReaderHardwareRevision;
		}

		/// <summary>
		/// Integer read with signature ()I, passed through with no change.
		/// </summary>
		public virtual int ReaderHardwareRevision {
			[Register ("getReaderHardwareRevision", "()I", "GetGetReaderHardwareRevisionHandler")]
			get {
				const string __id = "getReaderHardwareRevision.()I";
				try {
					JniObjectReference[] __args = null;
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for dispatching getReaderProtocolVersion from Java to a managed override, built
		/// once.
		/// </summary>
		static Delegate cb_getReaderProtocolVersion;
		static Delegate GetGetReaderProtocolVersionHandler ()
		{
			if (cb_getReaderProtocolVersion == null)
				cb_getReaderProtocolVersion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetReaderProtocolVersion);
			return cb_getReaderProtocolVersion;
		}

		static int n_GetReaderProtocolVersion (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards through the virtual property and returns the 32-bit value to Java.
			return __this.ReaderProtocolVersion;
		}

		/// <summary>
		/// Integer read with signature ()I. Any comparison with the other protocol-version members
		/// is left to callers.
		/// </summary>
		public virtual int ReaderProtocolVersion {
			[Register ("getReaderProtocolVersion", "()I", "GetGetReaderProtocolVersionHandler")]
			get {
				const string __id = "getReaderProtocolVersion.()I";
				try {
					JniObjectReference[] __args = null;
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for dispatching getReaderSerialNumber from Java to a managed override, built
		/// once.
		/// </summary>
		static Delegate cb_getReaderSerialNumber;
		static Delegate GetGetReaderSerialNumberHandler ()
		{
			if (cb_getReaderSerialNumber == null)
				cb_getReaderSerialNumber = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetReaderSerialNumber);
			return cb_getReaderSerialNumber;
		}

		static int n_GetReaderSerialNumber (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the serial number to Java as a signed 32-bit int.
			return __this.ReaderSerialNumber;
		}

		/// <summary>
		/// Signature ()I, so the serial number is a signed 32-bit value, and a negative Java int
		/// stays negative here.
		/// </summary>
		public virtual int ReaderSerialNumber {
			[Register ("getReaderSerialNumber", "()I", "GetGetReaderSerialNumberHandler")]
			get {
				const string __id = "getReaderSerialNumber.()I";
				try {
					JniObjectReference[] __args = null;
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for dispatching getRegionData from Java to a managed override, built once.
		/// </summary>
		static Delegate cb_getRegionData;
		static Delegate GetGetRegionDataHandler ()
		{
			if (cb_getRegionData == null)
				cb_getRegionData = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetRegionData);
			return cb_getRegionData;
		}

		static IntPtr n_GetRegionData (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Hands Java a fresh local reference to the Java object behind the managed
			// RegionEntry.
			return JNIEnv.ToLocalJniHandle (__this.RegionData);
		}

		/// <summary>
		/// Object read returning the nested RegionEntry type, converted in the same way as
		/// ReaderHardwareType.
		/// </summary>
		public virtual global::TalviRio.Ugi.RegionEntry RegionData {
			[Register ("getRegionData", "()Lcom/dratanex/api/Ugi$RegionEntry;", "GetGetRegionDataHandler")]
			get {
				const string __id = "getRegionData.()Lcom/dratanex/api/Ugi$RegionEntry;";
				try {
					JniObjectReference[] __args = null;
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Takes over the local reference and returns the managed RegionEntry wrapper,
					// or null when Java returned null.
					return global::Java.Lang.Object.GetObject<global::TalviRio.Ugi.RegionEntry>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for dispatching getRequiredProtocolVersion from Java to a managed override,
		/// built once.
		/// </summary>
		static Delegate cb_getRequiredProtocolVersion;
		static Delegate GetGetRequiredProtocolVersionHandler ()
		{
			if (cb_getRequiredProtocolVersion == null)
				cb_getRequiredProtocolVersion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetRequiredProtocolVersion);
			return cb_getRequiredProtocolVersion;
		}

		static int n_GetRequiredProtocolVersion (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards through the virtual property and returns the 32-bit value to Java.
			return __this.RequiredProtocolVersion;
		}

		/// <summary>
		/// Integer read with signature ()I, with the same call path as ReaderProtocolVersion.
		/// </summary>
		public virtual int RequiredProtocolVersion {
			[Register ("getRequiredProtocolVersion", "()I", "GetGetRequiredProtocolVersionHandler")]
			get {
				const string __id = "getRequiredProtocolVersion.()I";
				try {
					JniObjectReference[] __args = null;
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for dispatching getSdkVersionBuild from Java to a managed override, built once.
		/// </summary>
		static Delegate cb_getSdkVersionBuild;
		static Delegate GetGetSdkVersionBuildHandler ()
		{
			if (cb_getSdkVersionBuild == null)
				cb_getSdkVersionBuild = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSdkVersionBuild);
			return cb_getSdkVersionBuild;
		}

		static int n_GetSdkVersionBuild (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards through the virtual property and returns the 32-bit value to Java.
			return __this.SdkVersionBuild;
		}

		/// <summary>
		/// Integer read with signature ()I.
		/// </summary>
		public virtual int SdkVersionBuild {
			[Register ("getSdkVersionBuild", "()I", "GetGetSdkVersionBuildHandler")]
			get {
				const string __id = "getSdkVersionBuild.()I";
				try {
					JniObjectReference[] __args = null;
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for dispatching getSdkVersionDateTime from Java to a managed override, built
		/// once.
		/// </summary>
		static Delegate cb_getSdkVersionDateTime;
		static Delegate GetGetSdkVersionDateTimeHandler ()
		{
			if (cb_getSdkVersionDateTime == null)
				cb_getSdkVersionDateTime = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSdkVersionDateTime);
			return cb_getSdkVersionDateTime;
		}

		static IntPtr n_GetSdkVersionDateTime (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns a new local reference to the Java Date behind the managed wrapper.
			return JNIEnv.ToLocalJniHandle (__this.SdkVersionDateTime);
		}

		/// <summary>
		/// The result is a Java.Util.Date wrapper, not a System.DateTime. Any conversion to a .NET
		/// date is up to the caller.
		/// </summary>
		public virtual global::Java.Util.Date SdkVersionDateTime {
			[Register ("getSdkVersionDateTime", "()Ljava/util/Date;", "GetGetSdkVersionDateTimeHandler")]
			get {
				const string __id = "getSdkVersionDateTime.()Ljava/util/Date;";
				try {
					JniObjectReference[] __args = null;
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Takes over the local reference and returns the managed Date wrapper, or null
					// for a null Java result.
					return global::Java.Lang.Object.GetObject<global::Java.Util.Date>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for dispatching getSdkVersionMajor from Java to a managed override, built once.
		/// </summary>
		static Delegate cb_getSdkVersionMajor;
		static Delegate GetGetSdkVersionMajorHandler ()
		{
			if (cb_getSdkVersionMajor == null)
				cb_getSdkVersionMajor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSdkVersionMajor);
			return cb_getSdkVersionMajor;
		}

		static int n_GetSdkVersionMajor (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards through the virtual property and returns the 32-bit value to Java.
			return __this.SdkVersionMajor;
		}

		/// <summary>
		/// Integer read with signature ()I.
		/// </summary>
		public virtual int SdkVersionMajor {
			[Register ("getSdkVersionMajor", "()I", "GetGetSdkVersionMajorHandler")]
			get {
				const string __id = "getSdkVersionMajor.()I";
				try {
					JniObjectReference[] __args = null;
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for dispatching getSdkVersionMinor from Java to a managed override, built once.
		/// </summary>
		static Delegate cb_getSdkVersionMinor;
		static Delegate GetGetSdkVersionMinorHandler ()
		{
			if (cb_getSdkVersionMinor == null)
				cb_getSdkVersionMinor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSdkVersionMinor);
			return cb_getSdkVersionMinor;
		}

		static int n_GetSdkVersionMinor (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards through the virtual property and returns the 32-bit value to Java.
			return __this.SdkVersionMinor;
		}

		/// <summary>
		/// Integer read with signature ()I.
		/// </summary>
		public virtual int SdkVersionMinor {
			[Register ("getSdkVersionMinor", "()I", "GetGetSdkVersionMinorHandler")]
			get {
				const string __id = "getSdkVersionMinor.()I";
				try {
					JniObjectReference[] __args = null;
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for dispatching getSupportedProtocolVersion from Java to a managed override,
		/// built once.
		/// </summary>
		static Delegate cb_getSupportedProtocolVersion;
		static Delegate GetGetSupportedProtocolVersionHandler ()
		{
			if (cb_getSupportedProtocolVersion == null)
				cb_getSupportedProtocolVersion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSupportedProtocolVersion);
			return cb_getSupportedProtocolVersion;
		}

		static int n_GetSupportedProtocolVersion (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards through the virtual property and returns the 32-bit value to Java.
			return __this.SupportedProtocolVersion;
		}

		/// <summary>
		/// Integer read with signature ()I, following the same path as the other protocol-version
		/// getters.
		/// </summary>
		public virtual int SupportedProtocolVersion {
			[Register ("getSupportedProtocolVersion", "()I", "GetGetSupportedProtocolVersionHandler")]
			get {
				const string __id = "getSupportedProtocolVersion.()I";
				try {
					JniObjectReference[] __args = null;
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for dispatching getPD67TriggerButtonState from Java to a managed override,
		/// built once.
		/// </summary>
		static Delegate cb_getPD67TriggerButtonState;
		static Delegate GetGetPD67TriggerButtonStateHandler ()
		{
			if (cb_getPD67TriggerButtonState == null)
				cb_getPD67TriggerButtonState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetPD67TriggerButtonState);
			return cb_getPD67TriggerButtonState;
		}

		static bool n_GetPD67TriggerButtonState (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards through the virtual property and returns its bool to Java as a jboolean.
			return __this.PD67TriggerButtonState;
		}

		/// <summary>
		/// Boolean read with signature ()Z. Each read asks Java afresh, so repeated reads can
		/// differ.
		/// </summary>
		public virtual bool PD67TriggerButtonState {
			[Register ("getPD67TriggerButtonState", "()Z", "GetGetPD67TriggerButtonStateHandler")]
			get {
				const string __id = "getPD67TriggerButtonState.()Z";
				try {
					JniObjectReference[] __args = null;
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for dispatching getProvisioningStatus from Java to a managed override, built
		/// once.
		/// </summary>
		static Delegate cb_getProvisioningStatus;
		static Delegate GetGetProvisioningStatusHandler ()
		{
			if (cb_getProvisioningStatus == null)
				cb_getProvisioningStatus = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetProvisioningStatus);
			return cb_getProvisioningStatus;
		}

		static int n_GetProvisioningStatus (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards through the virtual property and returns the 32-bit value to Java.
			return __this.ProvisioningStatus;
		}

		/// <summary>
		/// Integer read with signature ()I. The status is returned as a raw int, with no mapping to
		/// named values here.
		/// </summary>
		public virtual int ProvisioningStatus {
			[Register ("getProvisioningStatus", "()I", "GetGetProvisioningStatusHandler")]
			get {
				const string __id = "getProvisioningStatus.()I";
				try {
					JniObjectReference[] __args = null;
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate for Java-to-C# dispatch of activityOnCreate. The field name encodes the
		/// signature so that overloads would get distinct fields.
		/// </summary>
		static Delegate cb_activityOnCreate_Landroid_app_Activity_ZZ;
		/// <summary>
		/// The cast to Action&lt;IntPtr, IntPtr, IntPtr, bool, bool&gt; must line up with
		/// (Landroid/app/Activity;ZZ)V: environment, this, the Activity reference, then two
		/// jbooleans, with no return value. A mismatch would misread the native arguments.
		/// </summary>
		static Delegate GetActivityOnCreate_Landroid_app_Activity_ZZHandler ()
		{
			if (cb_activityOnCreate_Landroid_app_Activity_ZZ == null)
				cb_activityOnCreate_Landroid_app_Activity_ZZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool, bool>) n_ActivityOnCreate_Landroid_app_Activity_ZZ);
			return cb_activityOnCreate_Landroid_app_Activity_ZZ;
		}

		/// <summary>
		/// Receives the Activity as a raw JNI reference and the two flags already as bools.
		/// </summary>
		static void n_ActivityOnCreate_Landroid_app_Activity_ZZ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1, bool p2)
		{
			var __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the Java Activity without taking ownership of the borrowed reference. A zero
			// reference gives a null Activity, which is passed on as is.
			var p0 = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ActivityOnCreate (p0, p1, p2);
		}

		/// <summary>
		/// Unlike the getters, this takes arguments, so it builds a native argument buffer before
		/// calling Java.
		/// </summary>
		[Register ("activityOnCreate", "(Landroid/app/Activity;ZZ)V", "GetActivityOnCreate_Landroid_app_Activity_ZZHandler")]
		public virtual unsafe void ActivityOnCreate (global::Android.App.Activity p0, bool p1, bool p2)
		{
			const string __id = "activityOnCreate.(Landroid/app/Activity;ZZ)V";
			try {
				// stackalloc puts the three argument slots on the stack, with no heap allocation.
				// The buffer lives only until the method returns, which is enough because the Java
				// call finishes inside it.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// A null Activity is sent as a zero handle, which Java receives as null. For
				// example, ActivityOnCreate(activity, true, false) puts the activity's handle in
				// slot 0, true in slot 1 and false in slot 2, in signature order.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps p0 reachable until the Java call returns. Otherwise the collector could
				// finalize the wrapper and release the handle stored in __args[0] while Java is
				// still using it.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate for Java-to-C# dispatch of activityOnDestroy, built once by the connector
		/// below.
		/// </summary>
		static Delegate cb_activityOnDestroy_Landroid_app_Activity_;
		static Delegate GetActivityOnDestroy_Landroid_app_Activity_Handler ()
		{
			if (cb_activityOnDestroy_Landroid_app_Activity_ == null)
				cb_activityOnDestroy_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ActivityOnDestroy_Landroid_app_Activity_);
			return cb_activityOnDestroy_Landroid_app_Activity_;
		}

		/// <summary>
		/// Takes only the Activity reference, matching the single parameter in
		/// (Landroid/app/Activity;)V.
		/// </summary>
		static void n_ActivityOnDestroy_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Borrows the Activity reference without taking ownership, in the same way as the
			// onCreate path.
			var p0 = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ActivityOnDestroy (p0);
		}

		/// <summary>
		/// Single-argument call: one stack slot holds the Activity handle, or zero for null.
		/// </summary>
		[Register ("activityOnDestroy", "(Landroid/app/Activity;)V", "GetActivityOnDestroy_Landroid_app_Activity_Handler")]
		public virtual unsafe void ActivityOnDestroy (global::Android.App.Activity p0)
		{
			const string __id = "activityOnDestroy.(Landroid/app/Activity;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Holds p0 alive until Java has finished with its handle.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate for Java-to-C# dispatch of activityOnPause, built once by the connector below.
		/// </summary>
		static Delegate cb_activityOnPause_Landroid_app_Activity_;
		static Delegate GetActivityOnPause_Landroid_app_Activity_Handler ()
		{
			if (cb_activityOnPause_Landroid_app_Activity_ == null)
				cb_activityOnPause_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ActivityOnPause_Landroid_app_Activity_);
			return cb_activityOnPause_Landroid_app_Activity_;
		}

		/// <summary>
		/// Same shape as the onDestroy handler: the environment, this, and one Activity reference.
		/// </summary>
		static void n_ActivityOnPause_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ActivityOnPause (p0);
		}

		/// <summary>
		/// Forwards the pause of the given Activity to Java using the one-slot argument buffer.
		/// </summary>
		[Register ("activityOnPause", "(Landroid/app/Activity;)V", "GetActivityOnPause_Landroid_app_Activity_Handler")]
		public virtual unsafe void ActivityOnPause (global::Android.App.Activity p0)
		{
			const string __id = "activityOnPause.(Landroid/app/Activity;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Holds p0 alive until Java has finished with its handle.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate for Java-to-C# dispatch of activityOnResume, built once by the connector below.
		/// </summary>
		static Delegate cb_activityOnResume_Landroid_app_Activity_;
		static Delegate GetActivityOnResume_Landroid_app_Activity_Handler ()
		{
			if (cb_activityOnResume_Landroid_app_Activity_ == null)
				cb_activityOnResume_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ActivityOnResume_Landroid_app_Activity_);
			return cb_activityOnResume_Landroid_app_Activity_;
		}

		/// <summary>
		/// Same shape as the pause and destroy handlers, forwarding to the virtual
		/// ActivityOnResume.
		/// </summary>
		static void n_ActivityOnResume_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ActivityOnResume (p0);
		}

		/// <summary>
		/// Forwards the resume of the given Activity to Java using the one-slot argument buffer.
		/// </summary>
		[Register ("activityOnResume", "(Landroid/app/Activity;)V", "GetActivityOnResume_Landroid_app_Activity_Handler")]
		public virtual unsafe void ActivityOnResume (global::Android.App.Activity p0)
		{
			const string __id = "activityOnResume.(Landroid/app/Activity;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Holds p0 alive until Java has finished with its handle.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate for Java-to-C# dispatch of activityUpdateHandleScreenRotation, using the same
		/// five-parameter Action shape as onCreate.
		/// </summary>
		static Delegate cb_activityUpdateHandleScreenRotation_Landroid_app_Activity_ZZ;
		static Delegate GetActivityUpdateHandleScreenRotation_Landroid_app_Activity_ZZHandler ()
		{
			if (cb_activityUpdateHandleScreenRotation_Landroid_app_Activity_ZZ == null)
				cb_activityUpdateHandleScreenRotation_Landroid_app_Activity_ZZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool, bool>) n_ActivityUpdateHandleScreenRotation_Landroid_app_Activity_ZZ);
			return cb_activityUpdateHandleScreenRotation_Landroid_app_Activity_ZZ;
		}

		/// <summary>
		/// Receives the same argument layout as the onCreate handler, an Activity reference
		/// followed by two jbooleans, and forwards them in that order to the virtual
		/// ActivityUpdateHandleScreenRotation.
		/// </summary>
		static void n_ActivityUpdateHandleScreenRotation_Landroid_app_Activity_ZZ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1, bool p2)
		{
			var __this = global::Java.Lang.Object.GetObject<global::TalviRio.Ugi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ActivityUpdateHandleScreenRotation (p0, p1, p2);
		}
	}
}
