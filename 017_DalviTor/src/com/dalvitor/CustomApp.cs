/*
 * Sets up process-wide state while the Android application object is built: the network connection
 * limit, TLS 1.2 on pre-Lollipop devices, a scanner singleton, file system context, config source,
 * temp folder cleanup and page and dialog hooks. It also subscribes to cache manager lockdown
 * requests. Each request either shows a lockout dialog on the UI thread when the current page can
 * be interrupted, or is granted at once. The static Instance is set only in OnCreate, so it is
 * still null while the constructors run.
 */
using System;

using Android.App;
using Android.Runtime;
using Android.OS;
using Android.Content;


using NorreRex.Controllers;
using NorreRex.Helpers;
using NorreRex.Local.Enums;
using NorreRex.Local.Objects;
using NorreRex.Managers;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer.BiomeListViews.Dialogs;
using NorreRex.UI.InterfaceLayer.Dialogs;

using meAndroidPagedGui.ControlLayer.Pages;

using DalviTor.InterfaceLayer;
using DalviTor.InterfaceLayer.Pages;
using DalviTor.PresentationLayer;
using Environment = System.Environment;

#pragma warning disable 1591

namespace com.dalvitor
{
    public class CustomApp : Application
    {
        /// <summary>
        /// Assigned in OnCreate rather than in Construct, so code reached from the constructors
        /// sees null here.
        /// </summary>
        public static CustomApp Instance { get; private set; } = null;

        public PageController Controller { get; set; } = null;

        public CustomApp()
        {
            Construct();
        }

        /// <summary>
        /// The handle argument is not passed to the base constructor; only the JniHandleOwnership
        /// overload forwards its handle.
        /// </summary>
        public CustomApp(IntPtr _handle)
        {
            Construct();
        }

        public CustomApp(IntPtr doNotUse, JniHandleOwnership transfer) : base(doNotUse, transfer)
        {
            Construct();
        }

        private void Construct()
        {
            // Raises the per-host cap on concurrent System.Net connections.
            System.Net.ServicePointManager.DefaultConnectionLimit = 50;

            //setup security protocols for older android api's
            if (Build.VERSION.SdkInt < BuildVersionCodes.Lollipop)
            {
                // This assignment replaces the enabled protocol set, so on these devices only TLS
                // 1.2 is offered.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            }

            plBellaTixScanner.CreateSingleton(this);

            FileSystem.ApplicationContext = ApplicationContext;

            Config.LoadFromMEConfig = true;
            MobileCoreController.ClearTempFolder();
            BiomeBaseActionDialog.ActionProcessor = new plProcessActionDialog();

            BiomeActivity.TestPageType = typeof(pTestMemory);
            BiomeActivity.GoHomeDelegate = DalviTor.PresentationLayer.plNavigation.GoBackHome;

            // Subscribing to a static event keeps this application object referenced by
            // CacheManager.
            CacheManager.OnUILockdownRequest += CacheManagerOnOnUiLockdownRequest;
        }

        /// <summary>
        /// when cache manager requests permission to lockdown, show a dialog in the right thread, or allow the refresh if current page cannot be interrupted.
        /// </summary>
        private void CacheManagerOnOnUiLockdownRequest(CachingStatus _statusObject)
        {
            if (IsPageControllerInterruptible())
            {
                var _activity = (Activity)PageController.Instance.CurrentPage;
                // The current page is read again inside the lambda, so the dialog attaches to
                // whichever page is current when the UI thread runs it.
                _activity.RunOnUiThread(() => { BiomePulldownLockoutDialog.Show(_statusObject, (Activity)PageController.Instance.CurrentPage); });
            }
            else
            {
                // Granting at once lets the refresh go ahead without asking the user.
                _statusObject.UserPermission = CachingUserPermission.Granted;
            }
        }

        /// <summary>
        /// returns true if the current page is home or the history list.
        /// </summary>
        private bool IsPageControllerInterruptible()
        {
            if (PageController.Instance != null && PageController.Instance.CurrentPage != null)
            {
                // the only interruptible pages: home page is interruptible if no launch dialog is showing, and the report request list
                if ((PageController.Instance.CurrentPage is pHomeBase)
                    || (PageController.Instance.CurrentPage is pReportRequestList))
                {
                    // Only pHomeCustom exposes ShowingLaunchDialog; for other pages the as-cast
                    // gives null, ?? yields false, and the page counts as interruptible.
                    if ((PageController.Instance.CurrentPage as pHomeCustom)?.ShowingLaunchDialog ?? false) return false;

                    return true;
                }
            }

            return false;
        }

        public override void OnCreate()
        {
            base.OnCreate();
            Instance = this;
        }
    }
}
