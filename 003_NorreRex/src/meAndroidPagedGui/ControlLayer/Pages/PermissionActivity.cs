/*
 * Asks Android for one runtime permission at a time and passes the user's answer to hooks that
 * subclasses can override. Each wrapper method hands a manifest permission string to
 * GetPermission. GetPermission does nothing on API levels below 23 or when the permission is
 * already granted; otherwise it logs and sends a request with code 42. The system's reply arrives
 * in OnRequestPermissionsResult, which calls PermissionGranted or PermissionDenied for that code.
 */
using System;

using Android.App;
using Android.Support.V4.Content;
using Android.Support.V4.App;
using Android.Content.PM;
using Android.Content;
using Android.OS;
using Android.Views;

using NorreRex.Helpers;

namespace meAndroidPagedGui.ControlLayer.Pages
{
    public class PermissionActivity : Activity
    {
        //---- BEGIN CONSTRUCTORS

        public PermissionActivity()
            : base()
        {
        }

        public PermissionActivity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        //---- END  CONSTRUCTORS

        /// <summary>
        /// Get premission to access location services
        /// </summary>
        protected void GetLocationPermission()
        {
            GetPermission(Android.Manifest.Permission.AccessFineLocation);
        }

        protected void GetCameraPermission()
        {
            GetPermission(Android.Manifest.Permission.Camera);
        }

        protected void GetCameraGpsPermission()
        {
            GetPermission(Android.Manifest.Permission.AccessMediaLocation);
        }

        protected void GetDialerPermission()
        {
            GetPermission(Android.Manifest.Permission.CallPhone);
        }

        protected void GetStoragePermission()
        {
            GetPermission(Android.Manifest.Permission.AccessMediaLocation);
        }

        /// <summary>
        /// Returns early without calling either hook, so PermissionGranted never runs on older
        /// devices or when access already exists; callers needing that path should check
        /// HavePermission first.
        /// </summary>
        private void GetPermission(string _permission)
        {
            if ((int)Build.VERSION.SdkInt < 23)
            {
                return;
            }

            if (ContextCompat.CheckSelfPermission(this, _permission) == Android.Content.PM.Permission.Granted)
            {
                return;
            }

            TraceFileHelper.Info("Requesting permission " + _permission);
            // The fixed code 42 is how OnRequestPermissionsResult recognizes replies to this
            // request.
            ActivityCompat.RequestPermissions(this, new String[] { _permission }, 42);
        }

        protected virtual View GetView()
        {
            return null;
        }

        /// <summary>
        /// Only reads the current state and never prompts the user.
        /// </summary>
        protected bool HavePermission(string _permission)
        {
            return ContextCompat.CheckSelfPermission(this, _permission) == Android.Content.PM.Permission.Granted;
        }

        /// <summary>
        /// Can be used in derived classes to execute code when a permission was granted.
        /// </summary>
        protected virtual void PermissionGranted()
        {
        }

        /// <summary>
        /// Can be used in derived classes to execute code if we don't have a permission.
        /// </summary>
        protected virtual void PermissionDenied()
        {
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            if (requestCode == 42)
            {
                // The name is used only in log text; it becomes an empty string when the system
                // returns no permission names.
                string strPermission = (permissions != null && permissions.Length > 0) ? permissions[0] : "";
                // Exactly one result is expected because only one permission was requested; an
                // empty result array counts as denied.
                if (grantResults.Length == 1 && grantResults[0] == Android.Content.PM.Permission.Granted)
                {
                    TraceFileHelper.Info("Permission " + strPermission + " granted");
                    PermissionGranted();
                }
                else
                {
                    TraceFileHelper.Exception("Permission " + strPermission + " denied");
                    PermissionDenied();
                }
                return;
            }
            // Replies with any code other than 42 come from other requests and go to the base
            // Activity.
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}
