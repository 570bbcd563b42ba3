using System;
using Android.Runtime;
using Java.Interop;

namespace TalviRio
{
    /// <summary>
    /// DoNotGenerateAcw is set because the Java class already ships in the library, so no Java
    /// wrapper is generated. The constants below are C# constants compiled into each calling
    /// assembly, so a newer Java library changes them for an app only once the binding and app are
    /// rebuilt.
    /// </summary>
    [global::Android.Runtime.Register ("com/dratanex/api/BuildConfig", DoNotGenerateAcw=true)]
    public sealed class BuildConfig : global::Java.Lang.Object {

        /// <summary>
        /// The APPLICATION_ID constant
        /// </summary>
        /// <remarks>
        /// <para tool="javadoc-to-mdoc">The APPLICATION_ID constant</para>
        /// <para tool="javadoc-to-mdoc">SDK Value: "com.dratanex.api"</para>
        /// </remarks>
        [global::Android.Runtime.Register ("APPLICATION_ID")]
        public const string ApplicationId = (string) "com.dratanex.api";
        /// <summary>
        /// The BUILD_TYPE constant
        /// </summary>
        /// <remarks>
        /// <para tool="javadoc-to-mdoc">The BUILD_TYPE constant</para>
        /// <para tool="javadoc-to-mdoc">SDK Value: "release"</para>
        /// </remarks>
        [global::Android.Runtime.Register ("BUILD_TYPE")]
        public const string BuildType = (string) "release";
        /// <summary>
        /// The DEBUG constant
        /// </summary>
        /// <remarks>
        /// <para tool="javadoc-to-mdoc">The DEBUG constant</para>
        /// <para tool="javadoc-to-mdoc">SDK Value: false</para>
        /// </remarks>
        [global::Android.Runtime.Register ("DEBUG")]
        public const bool Debug = (bool) false;

        /// <summary>
        /// The FLAVOR constant
        /// </summary>
        /// <remarks>
        /// <para tool="javadoc-to-mdoc">The FLAVOR constant</para>
        /// <para tool="javadoc-to-mdoc">SDK Value: ""</para>
        /// </remarks>
        [global::Android.Runtime.Register ("FLAVOR")]
        public const string Flavor = (string) "";
        /// <summary>
        /// The VERSION_CODE constant
        /// </summary>
        /// <remarks>
        /// <para tool="javadoc-to-mdoc">The VERSION_CODE constant</para>
        /// <para tool="javadoc-to-mdoc">SDK Value: 1</para>
        /// </remarks>
        [global::Android.Runtime.Register ("VERSION_CODE")]
        public const int VersionCode = (int) 1;
        /// <summary>
        /// The VERSION_NAME constant
        /// </summary>
        /// <remarks>
        /// <para tool="javadoc-to-mdoc">The VERSION_NAME constant</para>
        /// <para tool="javadoc-to-mdoc">SDK Value: "1.0"</para>
        /// </remarks>
        [global::Android.Runtime.Register ("VERSION_NAME")]
        public const string VersionName = (string) "1.0";

        /// <summary>
        /// The new modifier hides the inherited class_ref, so this returns BuildConfig's own Java
        /// class.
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

        internal BuildConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        [Register (".ctor", "()V", "")]
        public unsafe BuildConfig () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle that is already set means the Java object exists and must not be created a
            // second time.
            if (Handle != IntPtr.Zero)
                return;

            const string __id = "()V";
            try {
                // Passing GetType() lets a managed subclass get its own Java type rather than
                // BuildConfig's.
                var __o = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
                // The handle is set before FinishCreateInstance runs the Java constructor, so
                // callbacks made during it can find this managed object. TransferLocalRef hands
                // the local reference over to this object.
                SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance (__id, this, null);
            } finally {
            }
        }

        internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/BuildConfig", typeof (BuildConfig));
    }
}
