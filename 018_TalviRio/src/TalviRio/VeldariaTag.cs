/*
 * Exposes a Java tag object to C# through JNI. UgiTag wraps a Java reference and forwards each
 * property and method to the Java method named in its Register attribute, looked up by an id
 * string in the static _members table. Calls run both ways: getters and setters call from C# into
 * Java, and the static Get...Handler methods give Java a delegate to an n_ callback, so Java can
 * reach a managed subclass's override. The nested HfTagTypes class wraps a Java enum the same way,
 * reading its constants as static fields and calling fromInt, valueOf and values as static
 * methods. Object results come back as JNI local references that the wrapping helpers take over,
 * and byte arrays are copied between the two sides rather than shared.
 */
using System;
using System.Text;

using Android.Runtime;
using Java.Interop;

namespace TalviRio {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag']"
	[global::Android.Runtime.Register ("com/dratanex/api/UgiTag", DoNotGenerateAcw=true)]
	public unsafe class UgiTag : global::Java.Lang.Object {
		// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag']/method[@name='getEpc' and count(parameter)=0]"
		[Register ("getEpc", "()Lcom/dratanex/api/UgiEpc;", "GetGetEpcHandler")]
		public virtual global::TalviRio.UgiEpc Epc {
			get {
				// The id is the Java method name followed by its JNI signature. Both must match
				// the Java class exactly, or the method lookup fails when the getter runs. Here
				// "()" means no arguments and "Lcom/dratanex/api/VeldariaEpc;" is the result type.
				const string __id = "getEpc.()Lcom/dratanex/api/UgiEpc;";
				// InvokeVirtualObjectMethod makes a normal virtual call when this is exactly
				// UgiTag. When this is a managed subclass, it calls the Java getEpc non-virtually
				// instead, so an override of Epc that calls base.Epc reaches Java rather than
				// looping back into itself.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef lets GetObject take over the local reference returned by the
				// call and release it, so the getter leaks no JNI references. A Java null result
				// comes back as a C# null.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiEpc> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag']/method[@name='getFirstRead' and count(parameter)=0]"
		[Register ("getFirstRead", "()Ljava/util/Date;", "GetGetFirstReadHandler")]
		public virtual global::Java.Util.Date FirstRead {
			get {
				const string __id = "getFirstRead.()Ljava/util/Date;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The result is a Java.Util.Date wrapper around the Java object, not a
				// System.DateTime, so callers who need a DateTime have to convert it themselves.
				return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag']/method[@name='getHfFelicaIcCode' and count(parameter)=0]"
		[Register ("getHfFelicaIcCode", "()I", "GetGetHfFelicaIcCodeHandler")]
		public virtual global::System.Int32 HfFelicaIcCode {
			get {
				const string __id = "getHfFelicaIcCode.()I";
				// A Java int crosses JNI as a plain value, so unlike the object getters there is
				// no handle to wrap or release.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag']/method[@name='getHfFelicaSystemCode' and count(parameter)=0]"
		[Register ("getHfFelicaSystemCode", "()I", "GetGetHfFelicaSystemCodeHandler")]
		public virtual global::System.Int32 HfFelicaSystemCode {
			get {
				const string __id = "getHfFelicaSystemCode.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag']/method[@name='getHfIso14443Aatqa' and count(parameter)=0]"
		[Register ("getHfIso14443Aatqa", "()I", "GetGetHfIso14443AatqaHandler")]
		public virtual global::System.Int32 HfIso14443Aatqa {
			get {
				const string __id = "getHfIso14443Aatqa.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag']/method[@name='getHfIso14443AmemorySize' and count(parameter)=0]"
		[Register ("getHfIso14443AmemorySize", "()I", "GetGetHfIso14443AmemorySizeHandler")]
		public virtual global::System.Int32 HfIso14443AmemorySize {
			get {
				const string __id = "getHfIso14443AmemorySize.()I";
				// Like every int getter in this class, this returns whatever the Java getter
				// gives, with no range check or conversion on the C# side.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag']/method[@name='getHfIso14443Asak' and count(parameter)=0]"
		[Register ("getHfIso14443Asak", "()I", "GetGetHfIso14443AsakHandler")]
		public virtual global::System.Int32 HfIso14443Asak {
			get {
				const string __id = "getHfIso14443Asak.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag']/method[@name='getHfIso15693afi' and count(parameter)=0]"
		[Register ("getHfIso15693afi", "()I", "GetGetHfIso15693afiHandler")]
		public virtual global::System.Int32 HfIso15693afi {
			get {
				const string __id = "getHfIso15693afi.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag']/method[@name='getHfIso15693blockSize' and count(parameter)=0]"
		[Register ("getHfIso15693blockSize", "()I", "GetGetHfIso15693blockSizeHandler")]
		public virtual global::System.Int32 HfIso15693blockSize {
			get {
				const string __id = "getHfIso15693blockSize.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag']/method[@name='getHfIso15693dsfid' and count(parameter)=0]"
		[Register ("getHfIso15693dsfid", "()I", "GetGetHfIso15693dsfidHandler")]
		public virtual global::System.Int32 HfIso15693dsfid {
			get {
				const string __id = "getHfIso15693dsfid.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag']/method[@name='getHfIso15693icReference' and count(parameter)=0]"
		[Register ("getHfIso15693icReference", "()I", "GetGetHfIso15693icReferenceHandler")]
		public virtual global::System.Int32 HfIso15693icReference {
			get {
				const string __id = "getHfIso15693icReference.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag']/method[@name='getHfIso15693infoFlags' and count(parameter)=0]"
		[Register ("getHfIso15693infoFlags", "()I", "GetGetHfIso15693infoFlagsHandler")]
		public virtual global::System.Int32 HfIso15693infoFlags {
			get {
				const string __id = "getHfIso15693infoFlags.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag']/method[@name='getHfIso15693numBlocks' and count(parameter)=0]"
		[Register ("getHfIso15693numBlocks", "()I", "GetGetHfIso15693numBlocksHandler")]
		public virtual global::System.Int32 HfIso15693numBlocks {
			get {
				const string __id = "getHfIso15693numBlocks.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag']/method[@name='getHfLongDescription' and count(parameter)=0]"
		[Register ("getHfLongDescription", "()Ljava/lang/String;", "GetGetHfLongDescriptionHandler")]
		public virtual unsafe string HfLongDescription {
			get {
				const string __id = "getHfLongDescription.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetString copies the Java string into a .NET string and, under TransferLocalRef,
				// releases the local reference. A Java null gives a C# null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag']/method[@name='getHfName' and count(parameter)=0]"
		[Register ("getHfName", "()Ljava/lang/String;", "GetGetHfNameHandler")]
		public virtual unsafe string HfName {
			get {
				const string __id = "getHfName.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag']/method[@name='getHfShortDescription' and count(parameter)=0]"
		[Register ("getHfShortDescription", "()Ljava/lang/String;", "GetGetHfShortDescriptionHandler")]
		public virtual unsafe string HfShortDescription {
			get {
				const string __id = "getHfShortDescription.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag']/method[@name='getHfTagType' and count(parameter)=0]"
		[Register ("getHfTagType", "()Lcom/dratanex/api/UgiTag$HfTagTypes;", "GetGetHfTagTypeHandler")]
		public virtual global::TalviRio.UgiTag.HfTagTypes HfTagType {
			get {
				const string __id = "getHfTagType.()Lcom/dratanex/api/UgiTag$HfTagTypes;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The result is the nested HfTagTypes wrapper, the same type as the static
				// constants Felica, Iso14443A, Iso15693, Topaz and Unknown declared further down.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag.HfTagTypes> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag']/method[@name='getHfTopazAtqa' and count(parameter)=0]"
		[Register ("getHfTopazAtqa", "()I", "GetGetHfTopazAtqaHandler")]
		public virtual global::System.Int32 HfTopazAtqa {
			get {
				const string __id = "getHfTopazAtqa.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag']/method[@name='getHfTopazHr' and count(parameter)=0]"
		[Register ("getHfTopazHr", "()I", "GetGetHfTopazHrHandler")]
		public virtual global::System.Int32 HfTopazHr {
			get {
				const string __id = "getHfTopazHr.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag']/method[@name='getInventory' and count(parameter)=0]"
		[Register ("getInventory", "()Lcom/dratanex/api/UgiInventory;", "GetGetInventoryHandler")]
		public virtual global::TalviRio.UgiInventory Inventory {
			get {
				const string __id = "getInventory.()Lcom/dratanex/api/UgiInventory;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiInventory> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag']/method[@name='isVisible' and count(parameter)=0]"
		[Register ("isVisible", "()Z", "GetIsVisibleHandler")]
		public virtual global::System.Boolean IsVisible {
			get {
				const string __id = "isVisible.()Z";
				// The JNI boolean result ("()Z" in the signature) is returned directly as a .NET
				// bool.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag']/method[@name='getTagReadState' and count(parameter)=0]"
		[Register ("getTagReadState", "()Lcom/dratanex/api/UgiTagReadState;", "GetGetTagReadStateHandler")]
		public virtual global::TalviRio.UgiTagReadState TagReadState {
			get {
				const string __id = "getTagReadState.()Lcom/dratanex/api/UgiTagReadState;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiTagReadState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag']/method[@name='getReservedBytes' and count(parameter)=0]"
		[Register ("getReservedBytes", "()[B", "GetGetReservedBytesHandler")]
		public virtual unsafe byte[] GetReservedBytes ()
		{
			const string __id = "getReservedBytes.()[B";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// GetArray copies the Java byte[] into a new managed array. Changing the returned
			// array does not change the Java object, and only TID and user bytes have a setter
			// here to write changes back.
			return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag']/method[@name='getTidBytes' and count(parameter)=0]"
		[Register ("getTidBytes", "()[B", "GetGetTidBytesHandler")]
		public virtual unsafe byte[] GetTidBytes ()
		{
			const string __id = "getTidBytes.()[B";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Each call makes a fresh JNI call and a fresh copy, so repeated reads of large TID
			// data repeat the copy.
			return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag']/method[@name='getUserBytes' and count(parameter)=0]"
		[Register ("getUserBytes", "()[B", "GetGetUserBytesHandler")]
		public virtual unsafe byte[] GetUserBytes ()
		{
			const string __id = "getUserBytes.()[B";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag']/method[@name='setTidBytes' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("setTidBytes", "([B)V", "GetSetTidBytes_arrayBHandler")]
		public virtual unsafe void SetTidBytes (byte[] p0)
		{
			const string __id = "setTidBytes.([B)V";
			// NewArray copies p0 into a new Java byte[] and returns a local reference that this
			// method owns and must delete.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				// The one-slot argument buffer is allocated on the stack, which is why the method
				// is unsafe. It is freed on return and needs no cleanup.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// Java receives the copy at native_p0, not p0 itself. That is why the finally
				// block copies the array back after the call.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// When p0 is null the copy-back, delete and KeepAlive steps are all skipped.
				if (p0 != null) {
					// Copying the Java array back into p0 makes any change that the Java
					// setTidBytes made to its argument visible in the caller's array. Because this
					// runs in finally, it also happens when the Java call throws.
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
					// KeepAlive keeps the managed array reachable until the copy-back has
					// finished.
					global::System.GC.KeepAlive (p0);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag']/method[@name='setUserBytes' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("setUserBytes", "([B)V", "GetSetUserBytes_arrayBHandler")]
		public virtual unsafe void SetUserBytes (byte[] p0)
		{
			const string __id = "setUserBytes.([B)V";
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// This follows the same copy-in, call, copy-back and delete sequence as
				// SetTidBytes, so the caller's array reflects any change Java made to it.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
					global::System.GC.KeepAlive (p0);
				}
			}
		}

		/// <summary>
		/// This cached delegate for the Java-to-managed getEpc callback is created on the first
		/// request and then reused, because the static field is never reset.
		/// </summary>
		static Delegate cb_getEpc;
#pragma warning disable 0169
		/// <summary>
		/// The runtime finds this method by the name given as the third Register argument on Epc.
		/// It calls the method when a managed subclass of UgiTag is registered with Java, so
		/// renaming it breaks that link.
		/// </summary>
		static Delegate GetGetEpcHandler ()
		{
			// The null check builds the wrapper delegate only on the first request, and later
			// requests return the same instance.
			if (cb_getEpc == null)
				cb_getEpc = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetEpc);
			return cb_getEpc;
		}

		/// <summary>
		/// Java calls this when getEpc runs on a Java object backed by a managed subclass. The
		/// method finds the managed peer and returns its Epc, which may be an override.
		/// </summary>
		static IntPtr n_GetEpc (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because native__this belongs to the Java caller's frame, so
			// this lookup must not delete it.
			global::TalviRio.UgiTag __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle returns a new local reference that Java owns once the callback
			// returns. A null Epc becomes a Java null.
			return JNIEnv.ToLocalJniHandle (__this.Epc);
		}
#pragma warning restore 0169

		static Delegate cb_getFirstRead;
#pragma warning disable 0169
		static Delegate GetGetFirstReadHandler ()
		{
			if (cb_getFirstRead == null)
				cb_getFirstRead = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetFirstRead);
			return cb_getFirstRead;
		}

		static IntPtr n_GetFirstRead (IntPtr jnienv, IntPtr native__this)
		{
			// Finding the peer by handle gives the same managed object that Java is calling on, so
			// the FirstRead read on the next line uses that object's state.
			global::TalviRio.UgiTag __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.FirstRead);
		}
#pragma warning restore 0169

		static Delegate cb_getHfFelicaIcCode;
#pragma warning disable 0169
		static Delegate GetGetHfFelicaIcCodeHandler ()
		{
			// For int results the delegate type is Func<IntPtr, IntPtr, int>, which must agree
			// with the "()I" JNI signature registered on HfFelicaIcCode.
			if (cb_getHfFelicaIcCode == null)
				cb_getHfFelicaIcCode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHfFelicaIcCode);
			return cb_getHfFelicaIcCode;
		}

		static int n_GetHfFelicaIcCode (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTag __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The int goes straight back to Java with no handle conversion.
			return __this.HfFelicaIcCode;
		}
#pragma warning restore 0169

		static Delegate cb_getHfFelicaSystemCode;
#pragma warning disable 0169
		static Delegate GetGetHfFelicaSystemCodeHandler ()
		{
			if (cb_getHfFelicaSystemCode == null)
				cb_getHfFelicaSystemCode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHfFelicaSystemCode);
			return cb_getHfFelicaSystemCode;
		}

		static int n_GetHfFelicaSystemCode (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTag __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// If a subclass overrides HfFelicaSystemCode, Java receives the override's value here.
			// Calling base inside that override reaches the Java getter through the non-virtual
			// path.
			return __this.HfFelicaSystemCode;
		}
#pragma warning restore 0169

		static Delegate cb_getHfIso14443Aatqa;
#pragma warning disable 0169
		static Delegate GetGetHfIso14443AatqaHandler ()
		{
			if (cb_getHfIso14443Aatqa == null)
				cb_getHfIso14443Aatqa = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHfIso14443Aatqa);
			return cb_getHfIso14443Aatqa;
		}

		static int n_GetHfIso14443Aatqa (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTag __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Like the other int callbacks, this returns the managed property's value unchanged.
			return __this.HfIso14443Aatqa;
		}
#pragma warning restore 0169

		static Delegate cb_getHfIso14443AmemorySize;
#pragma warning disable 0169
		static Delegate GetGetHfIso14443AmemorySizeHandler ()
		{
			if (cb_getHfIso14443AmemorySize == null)
				cb_getHfIso14443AmemorySize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHfIso14443AmemorySize);
			return cb_getHfIso14443AmemorySize;
		}

		static int n_GetHfIso14443AmemorySize (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTag __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// An override of HfIso14443AmemorySize in a managed subclass is what Java sees through
			// this callback, not the Java implementation.
			return __this.HfIso14443AmemorySize;
		}
#pragma warning restore 0169

		static Delegate cb_getHfIso14443Asak;
#pragma warning disable 0169
		static Delegate GetGetHfIso14443AsakHandler ()
		{
			if (cb_getHfIso14443Asak == null)
				cb_getHfIso14443Asak = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHfIso14443Asak);
			return cb_getHfIso14443Asak;
		}

		static int n_GetHfIso14443Asak (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTag __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HfIso14443Asak;
		}
#pragma warning restore 0169

		static Delegate cb_getHfIso15693afi;
#pragma warning disable 0169
		static Delegate GetGetHfIso15693afiHandler ()
		{
			if (cb_getHfIso15693afi == null)
				cb_getHfIso15693afi = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHfIso15693afi);
			return cb_getHfIso15693afi;
		}

		static int n_GetHfIso15693afi (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTag __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The callback reads the property through the managed peer, so virtual dispatch picks
			// the most derived override.
			return __this.HfIso15693afi;
		}
#pragma warning restore 0169

		static Delegate cb_getHfIso15693blockSize;
#pragma warning disable 0169
		static Delegate GetGetHfIso15693blockSizeHandler ()
		{
			if (cb_getHfIso15693blockSize == null)
				cb_getHfIso15693blockSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHfIso15693blockSize);
			return cb_getHfIso15693blockSize;
		}

		static int n_GetHfIso15693blockSize (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTag __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HfIso15693blockSize;
		}
#pragma warning restore 0169

		static Delegate cb_getHfIso15693dsfid;
#pragma warning disable 0169
		static Delegate GetGetHfIso15693dsfidHandler ()
		{
			if (cb_getHfIso15693dsfid == null)
				cb_getHfIso15693dsfid = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHfIso15693dsfid);
			return cb_getHfIso15693dsfid;
		}

		static int n_GetHfIso15693dsfid (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTag __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// As with the other int callbacks, the value goes back to Java unchanged.
			return __this.HfIso15693dsfid;
		}
#pragma warning restore 0169

		static Delegate cb_getHfIso15693icReference;
#pragma warning disable 0169
		static Delegate GetGetHfIso15693icReferenceHandler ()
		{
			if (cb_getHfIso15693icReference == null)
				cb_getHfIso15693icReference = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHfIso15693icReference);
			return cb_getHfIso15693icReference;
		}

		static int n_GetHfIso15693icReference (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTag __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HfIso15693icReference;
		}
#pragma warning restore 0169

		static Delegate cb_getHfIso15693infoFlags;
#pragma warning disable 0169
		static Delegate GetGetHfIso15693infoFlagsHandler ()
		{
			if (cb_getHfIso15693infoFlags == null)
				cb_getHfIso15693infoFlags = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHfIso15693infoFlags);
			return cb_getHfIso15693infoFlags;
		}

		static int n_GetHfIso15693infoFlags (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTag __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HfIso15693infoFlags;
		}
#pragma warning restore 0169

		static Delegate cb_getHfIso15693numBlocks;
#pragma warning disable 0169
		static Delegate GetGetHfIso15693numBlocksHandler ()
		{
			if (cb_getHfIso15693numBlocks == null)
				cb_getHfIso15693numBlocks = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHfIso15693numBlocks);
			return cb_getHfIso15693numBlocks;
		}

		static int n_GetHfIso15693numBlocks (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTag __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The value returned to Java comes from the managed peer's HfIso15693numBlocks, after
			// any override has run.
			return __this.HfIso15693numBlocks;
		}
#pragma warning restore 0169

		static Delegate cb_getHfLongDescription;
#pragma warning disable 0169
		static Delegate GetGetHfLongDescriptionHandler ()
		{
			if (cb_getHfLongDescription == null)
				cb_getHfLongDescription = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetHfLongDescription);
			return cb_getHfLongDescription;
		}

		static IntPtr n_GetHfLongDescription (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTag __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NewString creates a Java string from the managed result, and Java owns the returned
			// local reference. A null description becomes a Java null.
			return JNIEnv.NewString (__this.HfLongDescription);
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

		static IntPtr n_GetHfName (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTag __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.HfName);
		}
#pragma warning restore 0169

		static Delegate cb_getHfShortDescription;
#pragma warning disable 0169
		static Delegate GetGetHfShortDescriptionHandler ()
		{
			if (cb_getHfShortDescription == null)
				cb_getHfShortDescription = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetHfShortDescription);
			return cb_getHfShortDescription;
		}

		static IntPtr n_GetHfShortDescription (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTag __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed string is converted into a new Java string on every call; nothing is
			// cached between calls.
			return JNIEnv.NewString (__this.HfShortDescription);
		}
#pragma warning restore 0169

		static Delegate cb_getHfTagType;
#pragma warning disable 0169
		static Delegate GetGetHfTagTypeHandler ()
		{
			if (cb_getHfTagType == null)
				cb_getHfTagType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetHfTagType);
			return cb_getHfTagType;
		}

		static IntPtr n_GetHfTagType (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTag __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The enum wrapper is converted into a new local reference to the same Java enum
			// constant it wraps.
			return JNIEnv.ToLocalJniHandle (__this.HfTagType);
		}
#pragma warning restore 0169

		static Delegate cb_getHfTopazAtqa;
#pragma warning disable 0169
		static Delegate GetGetHfTopazAtqaHandler ()
		{
			if (cb_getHfTopazAtqa == null)
				cb_getHfTopazAtqa = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHfTopazAtqa);
			return cb_getHfTopazAtqa;
		}

		static int n_GetHfTopazAtqa (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTag __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HfTopazAtqa;
		}
#pragma warning restore 0169

		static Delegate cb_getHfTopazHr;
#pragma warning disable 0169
		static Delegate GetGetHfTopazHrHandler ()
		{
			if (cb_getHfTopazHr == null)
				cb_getHfTopazHr = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHfTopazHr);
			return cb_getHfTopazHr;
		}

		static int n_GetHfTopazHr (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTag __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HfTopazHr;
		}
#pragma warning restore 0169

		static Delegate cb_getInventory;
#pragma warning disable 0169
		static Delegate GetGetInventoryHandler ()
		{
			if (cb_getInventory == null)
				cb_getInventory = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetInventory);
			return cb_getInventory;
		}

		static IntPtr n_GetInventory (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTag __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The inventory wrapper is turned back into a local reference for the Java caller.
			return JNIEnv.ToLocalJniHandle (__this.Inventory);
		}
#pragma warning restore 0169

		static Delegate cb_isVisible;
#pragma warning disable 0169
		static Delegate GetIsVisibleHandler ()
		{
			if (cb_isVisible == null)
				cb_isVisible = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsVisible);
			return cb_isVisible;
		}

		static bool n_IsVisible (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTag __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsVisible;
		}
#pragma warning restore 0169

		static Delegate cb_getTagReadState;
#pragma warning disable 0169
		static Delegate GetGetTagReadStateHandler ()
		{
			if (cb_getTagReadState == null)
				cb_getTagReadState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTagReadState);
			return cb_getTagReadState;
		}

		static IntPtr n_GetTagReadState (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTag __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The read-state wrapper is turned back into a local reference for the Java caller.
			return JNIEnv.ToLocalJniHandle (__this.TagReadState);
		}
#pragma warning restore 0169

		static Delegate cb_getReservedBytes;
#pragma warning disable 0169
		static Delegate GetGetReservedBytesHandler ()
		{
			if (cb_getReservedBytes == null)
				cb_getReservedBytes = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetReservedBytes);
			return cb_getReservedBytes;
		}

		static IntPtr n_GetReservedBytes (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTag __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NewArray copies the managed array into a new Java byte[] for the Java caller, so
			// later changes to the managed array do not reach it.
			return JNIEnv.NewArray (__this.GetReservedBytes ());
		}
#pragma warning restore 0169

		static Delegate cb_getTidBytes;
#pragma warning disable 0169
		static Delegate GetGetTidBytesHandler ()
		{
			if (cb_getTidBytes == null)
				cb_getTidBytes = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTidBytes);
			return cb_getTidBytes;
		}

		static IntPtr n_GetTidBytes (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTag __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The TID array from the managed peer is copied into a new Java array before it is
			// returned.
			return JNIEnv.NewArray (__this.GetTidBytes ());
		}
#pragma warning restore 0169

		static Delegate cb_getUserBytes;
#pragma warning disable 0169
		static Delegate GetGetUserBytesHandler ()
		{
			if (cb_getUserBytes == null)
				cb_getUserBytes = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetUserBytes);
			return cb_getUserBytes;
		}

		static IntPtr n_GetUserBytes (IntPtr jnienv, IntPtr native__this)
		{
			global::TalviRio.UgiTag __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.GetUserBytes ());
		}
#pragma warning restore 0169

		static Delegate cb_setTidBytes_arrayB;
#pragma warning disable 0169
		static Delegate GetSetTidBytes_arrayBHandler ()
		{
			if (cb_setTidBytes_arrayB == null)
				cb_setTidBytes_arrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetTidBytes_arrayB);
			return cb_setTidBytes_arrayB;
		}

		static void n_SetTidBytes_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.UgiTag __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetArray copies the Java array into a managed one without taking over native_p0,
			// which the Java caller still owns.
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetTidBytes (p0);
			// Copying p0 back into the Java array makes the managed override's changes visible to
			// the Java caller. This mirrors the copy-back in SetTidBytes in the other direction.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		static Delegate cb_setUserBytes_arrayB;
#pragma warning disable 0169
		static Delegate GetSetUserBytes_arrayBHandler ()
		{
			if (cb_setUserBytes_arrayB == null)
				cb_setUserBytes_arrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetUserBytes_arrayB);
			return cb_setUserBytes_arrayB;
		}

		static void n_SetUserBytes_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::TalviRio.UgiTag __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java argument array is copied into managed memory before the managed
			// SetUserBytes runs, so the override works on its own copy.
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetUserBytes (p0);
			// The managed array is written back into the Java array after the override runs.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// This is the managed peer of the Java enum nested in VeldariaTag. The class is sealed and
		/// its constructor is internal, so outside code only gets instances through the static
		/// constants, FromInt, ValueOf, Values or the HfTagType getter.
		/// </summary>
		[Register ("com/dratanex/api/UgiTag$HfTagTypes", DoNotGenerateAcw=true)]
		public sealed class HfTagTypes : global::Java.Lang.Enum {

			[Register ("Felica")]
			public static global::TalviRio.UgiTag.HfTagTypes Felica {
				get {
					const string __id = "Felica.Lcom/dratanex/api/UgiTag$HfTagTypes;";
					// Each read of Felica makes a JNI static-field lookup. The id pairs the field
					// name with the enum's own type signature.
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag.HfTagTypes> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("Iso14443A")]
			public static global::TalviRio.UgiTag.HfTagTypes Iso14443A {
				get {
					const string __id = "Iso14443A.Lcom/dratanex/api/UgiTag$HfTagTypes;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag.HfTagTypes> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("Iso15693")]
			public static global::TalviRio.UgiTag.HfTagTypes Iso15693 {
				get {
					const string __id = "Iso15693.Lcom/dratanex/api/UgiTag$HfTagTypes;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag.HfTagTypes> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("Topaz")]
			public static global::TalviRio.UgiTag.HfTagTypes Topaz {
				get {
					const string __id = "Topaz.Lcom/dratanex/api/UgiTag$HfTagTypes;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag.HfTagTypes> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("Unknown")]
			public static global::TalviRio.UgiTag.HfTagTypes Unknown {
				get {
					// Field names in these ids are case-sensitive and must match the Java constant
					// names exactly.
					const string __id = "Unknown.Lcom/dratanex/api/UgiTag$HfTagTypes;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag.HfTagTypes> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}



			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag.HfTagTypes']/method[@name='getInternalCode' and count(parameter)=0]"
			[Register ("getInternalCode", "()I", "GetGetInternalCodeHandler")]
			public int InternalCode {
				get {
					const string __id = "getInternalCode.()I";
					// InvokeAbstractInt32Method always makes a plain virtual call, without the
					// non-virtual path that the InvokeVirtual helpers take for subclasses.
					// HfTagTypes is sealed, so no managed subclass can exist.
					var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
					return __rm;
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag.HfTagTypes']/method[@name='fromInt' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("fromInt", "(I)Lcom/dratanex/api/UgiTag$HfTagTypes;", "")]
			public static unsafe global::TalviRio.UgiTag.HfTagTypes FromInt (int p0)
			{
				// The empty third Register argument means there is no Java-to-managed callback for
				// this static method, and no handler is declared for it.
				const string __id = "fromInt.(I)Lcom/dratanex/api/UgiTag$HfTagTypes;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The int goes straight into the argument buffer. Which constant a code maps to,
				// and what happens for an unmatched code, is decided by the Java fromInt.
				__args [0] = new JniArgumentValue (p0);
				// Static calls go through StaticMethods and pass no instance, unlike the property
				// getters.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag.HfTagTypes> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag.HfTagTypes']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/dratanex/api/UgiTag$HfTagTypes;", "")]
			public static unsafe global::TalviRio.UgiTag.HfTagTypes ValueOf (string p0)
			{
				const string __id = "valueOf.(Ljava/lang/String;)Lcom/dratanex/api/UgiTag$HfTagTypes;";
				// NewString creates a Java copy of the name as a local reference, which this
				// method owns.
				var native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					return global::Java.Lang.Object.GetObject<global::TalviRio.UgiTag.HfTagTypes> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// The local string reference is deleted even when the call throws, for example
					// with the exception that Java's enum valueOf raises for a name with no
					// matching constant.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaTag.HfTagTypes']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/dratanex/api/UgiTag$HfTagTypes;", "")]
			public static unsafe global::TalviRio.UgiTag.HfTagTypes[] Values ()
			{
				const string __id = "values.()[Lcom/dratanex/api/UgiTag$HfTagTypes;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// GetArray builds a managed array holding one HfTagTypes wrapper for each element
				// of the Java array that values returns.
				return (global::TalviRio.UgiTag.HfTagTypes[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::TalviRio.UgiTag.HfTagTypes));
			}
			/// <summary>
			/// The JNI name uses "$" because HfTagTypes is nested inside VeldariaTag on the Java
			/// side. Every __id lookup in this class goes through this table, so the name must
			/// match the Java class exactly.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/UgiTag$HfTagTypes", typeof (HfTagTypes));

			/// <summary>
			/// This is the JNI handle of the Java enum class, resolved through the same _members
			/// table as every id lookup.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Returning this class's own table lets the shared JNI helpers resolve members against
			/// the enum class instead of a base class.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// ThresholdClass and ThresholdType let the base runtime tell whether an instance is
			/// exactly this type or a derived one.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// The constructor is internal, so only the runtime and this assembly can wrap an
			/// existing Java enum reference.
			/// </summary>
			internal HfTagTypes (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		}
		/// <summary>
		/// This is the member lookup table for VeldariaTag, and every __id string above is resolved
		/// through it. The class name must match the Java class exactly, with "/" as the package
		/// separator.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/UgiTag", typeof (UgiTag));

		/// <summary>
		/// This is the JNI class handle for the wrapped Java tag class, taken from the member
		/// table's peer type.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning _members here is what makes the InvokeVirtual helpers compare the instance's
		/// type with UgiTag. That comparison picks a virtual or non-virtual Java call.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// This gives the Java class reference that the runtime uses as the threshold when it
		/// decides how to dispatch calls for subclasses.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// ManagedPeerType is typeof(UgiTag), the type passed to the member table above.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this constructor to wrap an existing Java VeldariaTag. transfer says
		/// whether this wrapper takes over javaReference or leaves it with the caller.
		/// </summary>
		protected UgiTag (IntPtr javaReference, JniHandleOwnership transfer) : base ( javaReference, transfer)
		{
		}
	}
}
