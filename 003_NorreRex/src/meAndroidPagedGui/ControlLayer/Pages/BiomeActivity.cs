using System;
using System.Collections.Generic;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Net;

using NorreRex.Helpers;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.PresentationLayer;
using meAndroidPagedGui.ControlLayer.Receivers;
using NorreRex.UI.InterfaceLayer.Pages;

namespace meAndroidPagedGui.ControlLayer.Pages
{
	/// <summary>
	/// Main Biome activity that makes our page controller work.  Registers a "screen receiver" that saves us from
	/// trying to sync while the application is open as well as a few other things.
	/// </summary>
	[Activity(Label = "Touch Mobile", MainLauncher = false,  
        ClearTaskOnLaunch = true, NoHistory = false)]
	public class BiomeActivity : PermissionActivity
	{
		// Menus
		public delegate void MethodInvoker();
		/// <summary>
		/// A custom test page.
		/// </summary>
		/// 
		public static Type TestPageType { get; set; }

		/// <summary>
		/// Go to a different home page
		/// </summary>
		public static MethodInvoker GoHomeDelegate { get; set; }
		/// <summary>
		/// Hiding the menu items - allows us to put this somewhere else.  (like on the home page!)
		/// </summary>
		public bool ShowOptionsMenu
		{
			get;
			set;
		}
		/// <summary>
		/// Are we using the keyboard (dont hide header since its part of the search box)
		/// </summary>
		public bool KeyboardMode
		{
			get;
			set;
		}
		private const int GO_HOME_MENU_ID = 1;
        private const int SYNC_MENU_ID = 2;
        private const int MEMORY_MENU_ID = 3;
        private const int TEST_MENU_ID = 4;
        private const int COLLECT_MENU_ID = 5;
        
        /// <summary>
        /// Menu titles are read from the skin once, when the activity instance is created.
        /// </summary>
        private string m_strSyncMenuTitle = SkinManager.Instance["PageBase\\pHomeBase\\pHomeCustom\\btn_Sync\\txt_ButtonText"] as string;
        private string m_strGoHomeMenuTitle = SkinManager.Instance["Common\\Menu\\txt_GoHome"] as string;
        private string m_strMemoryMenuTitle = "Memory";
        private string m_strTestMenuTitle = "Test";
        private string m_strCollectMenuTitle = "Collect";

        private NormelorSyncProgressDialog m_SyncDialog;

        protected Android.Net.Uri m_imageUri; 
        
		public BiomeActivity() : base()
		{
            ShowOptionsMenu = true;
		}
		public BiomeActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			ShowOptionsMenu = true;
		}
		// activity life cycle - these are GetBoth, PageController events are in our base class PageControllerActivity
		protected override void OnCreate(Bundle bundle)
		{
            // turn this off - no exceptions thrown just yet so its ok
            StrictMode.SetVmPolicy(new StrictMode.VmPolicy.Builder().Build());
			// The base OnCreate runs before the saved image Uri is restored from the bundle.
			base.OnCreate(bundle);

			if (bundle != null)
			{
				
                if (bundle.ContainsKey("ImageURI"))
                {
                    try
                    {
                        // Any failure restoring the Uri is ignored and m_imageUri keeps its prior
                        // value.
                        m_imageUri = bundle.Get("ImageURI") as Android.Net.Uri;
                    }
                    catch { }// bail, just dont do anything
                }
			}

			// Register for screen on/off events,... 
			RegisterScreenReceiver();

            // RegistryHelper is initialised with this activity on every create.
            RegistryHelper.Initialize(this);

			// no title!
			RequestWindowFeature(WindowFeatures.NoTitle);
			// some views may need the screen touch, so show topbar to start with
			ShowTopBar(true);
		}

        protected bool IntentExists(Context _context, Intent _intent)
        {
            IList<ResolveInfo> configActivities = _context.PackageManager.QueryBroadcastReceivers(_intent, PackageInfoFlags.MatchDefaultOnly);
            // A null result from the package manager counts as no match.
            return ((configActivities == null) ? 0 : configActivities.Count) > 0;
        }

        
        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            switch (e.KeyCode)
            {
                default:
                    {
                        break;
                    }
            }
            return base.OnKeyDown(keyCode, e);
        }

        #region screen receiver methods		
		/// <summary>
		/// Unregistering first means repeated calls never leave two receivers registered.
		/// </summary>
		private void RegisterScreenReceiver()
		{
			// Unregister first 
			UnregisterScreenReceiver();

			IntentFilter filter = new IntentFilter(Intent.ActionScreenOn);
			filter.AddAction(Intent.ActionScreenOff);
            m_receiver = new ScreenReceiver();
            // The receiver gets only screen on and screen off broadcasts.
            RegisterReceiver(m_receiver, filter);
		}
		private void UnregisterScreenReceiver()
		{
			if (m_receiver != null)
			{
				UnregisterReceiver(m_receiver);
				m_receiver.Dispose();
				m_receiver = null;
			}
		}
		/// <summary>
		/// Hook up to this event to turn off screen receiver event registry - 
		/// Otherwise, we will continue to get the screen off event!
		/// </summary>
		protected override void OnPause()
		{
			// The receiver is dropped on pause and re-registered only in OnRestart. A pause
			// followed directly by a resume leaves no receiver registered.
			UnregisterScreenReceiver();
			plCore.UserInactive();

			base.OnPause();
		}/// <summary>
		/// When we resume the activity - lets reregister for receiving these screen on/off events
		/// </summary>
		protected override void OnRestart()
		{
			RegisterScreenReceiver();
			
			base.OnRestart();
		}
		protected override void OnResume()
		{
			// OnResume marks the user active; screen events are not relied on for this.
			plCore.UserActive();
			base.OnResume();
		}
		protected override void OnDestroy()
		{
			UnregisterScreenReceiver();
			base.OnDestroy();
		}
		#endregion
		/// <summary>
		/// Hiding the menu items - allows us to put this somewhere else.  (like on the home page!)
		/// </summary>
		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			// Returning true from the inner block skips the base menu creation. When
			// ShowOptionsMenu is false, only the base menu is used.
			if (ShowOptionsMenu)
			{
				// which is better for garbage collection? This is so much code...
				using (Java.Lang.String menuSyncMenu = new Java.Lang.String(
					m_strSyncMenuTitle)) 
				{
					using (Java.Lang.String collectMenu = new Java.Lang.String(
						m_strCollectMenuTitle)) 
					{
						using (Java.Lang.String goHomeMenu = new Java.Lang.String(
                			m_strGoHomeMenuTitle)) 
						{
							using (Java.Lang.String testMenu = new Java.Lang.String(
								m_strTestMenuTitle) ) 
							{
								using (Java.Lang.String memoryMenu = new Java.Lang.String(
									m_strMemoryMenuTitle)) 
			                    {
				                    // first is "group", so we can call RemoveGroup to remove it later...
				                    menu.Add(0, SYNC_MENU_ID, 1, menuSyncMenu);
				                    menu.Add(0, GO_HOME_MENU_ID, 1, goHomeMenu);
                                    // The memory, collect and test items appear only when the
                                    // "Testing" config flag is true.
                                    if (Config.GetBoolean("Testing",false))
                                    {
                                        menu.Add(0, MEMORY_MENU_ID, 1, memoryMenu);
                                        menu.Add(0, COLLECT_MENU_ID, 1, collectMenu);
                                        menu.Add(0, TEST_MENU_ID, 1, testMenu);
                                    }
			                    	return true;
	        					}
							}
						}
					}
				}
			}
			return base.OnCreateOptionsMenu(menu);
		}
		/// <summary>
		/// Tell the user we only want to see the top bar when they are searching - otherwise, give 'em the whole screen
		/// </summary>
		/// <param name="_show"></param>
		protected void ShowTopBar(bool _show)
		{
			// dont hide since we must show in searchtext/locationupdate!
			if (KeyboardMode == true)
				return;
			// show topbar!
			if (_show == true)
				Window.ClearFlags(WindowManagerFlags.Fullscreen);
			else
				Window.AddFlags(WindowManagerFlags.Fullscreen);
				
		}
		public override void OnOptionsMenuClosed(IMenu menu)
		{
			ShowTopBar(true);
			base.OnOptionsMenuClosed(menu);
		}
		public override bool OnMenuOpened(int featureId, IMenu menu)
		{
			ShowTopBar(true);
			return base.OnMenuOpened(featureId, menu);
		}
		/// <summary>
		/// Allows the activity to become hard linked to the device back key, ie from the lock screen we don't allow 
		/// the user to leave the activity without clicking the unlock button first.
		/// </summary>
		public bool SuspendDeviceBackButton { get; set; }
		public override void OnBackPressed()
		{
			// Prevent back button from destroying the activity by not doing anything
			if (!SuspendDeviceBackButton)
			{
				// With a page controller, back goes to the current page's back button, or does
				// nothing if it is not a TwoButtonPage. The activity's own back runs only without
				// a page controller.
				if (PageController.Instance != null)
				{
					if (m_SyncDialog != null)
					{
						m_SyncDialog.Hide();
					}
					TwoButtonPage page = PageController.Instance.CurrentPage as TwoButtonPage;
					if (page != null)
					{
						page.PerformClickOnBackButton();
					}
				}
				else
					base.OnBackPressed();
			}
		}

        public bool HasConnection()
        {
            ConnectivityManager connectivityManager = (ConnectivityManager)GetSystemService(Context.ConnectivityService);
            // Any active network counts, whether or not it can actually reach the server.
            if (connectivityManager.ActiveNetworkInfo == null)
                return false;
            else 
                return true;
        }
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				// sync
				case SYNC_MENU_ID:
                {
						// Biome Sync
						plCore.UserInactive();
						bool bStatus = plLogin.CurrentValidationInfo.CachingStatus != null;
						// biome sync
						if (!HasConnection())
						{
							BiomeMessageDialog.Show(SkinManager.Instance["Dialog\\Progress\\SyncProgress\\Text\\txt_NoConnectionMessage"] as string,
								SkinManager.Instance["Dialog\\Progress\\SyncProgress\\Text\\txt_NoConnectionCaption"] as string,
								BiomeMessageDialog.Buttons.OKCancel,
								BiomeMessageDialog.Mode.Warning,
								this);
						}
						else
						{
							// A new dialog replaces any earlier one, and OnBackPressed hides only
							// the latest.
							m_SyncDialog = new NormelorSyncProgressDialog(this, this);
							m_SyncDialog.Show();
						}
						return true;
					}
				// go home
                case GO_HOME_MENU_ID:
					{
						if (GoHomeDelegate != null)
							GoHomeDelegate();
						return true;
					}
				// memory
				case MEMORY_MENU_ID:
				{
					ActivityManager am = (ActivityManager) this.GetSystemService(Android.Content.Context.ActivityService);
					ActivityManager.MemoryInfo mi              = new ActivityManager.MemoryInfo();
					am.GetMemoryInfo(mi);
					var myMemInfo=new global::Android.OS.Debug.MemoryInfo();
					global::Android.OS.Debug.GetMemoryInfo(myMemInfo);

					// Memory values are converted from bytes to Kb by dividing by 1024.
					// MemoryClass is already in megabytes.
					String info = String.Format("Availible {0:0,0}Kb\nThreshold {1:0,0}Kb\nLow {2},\n Memory Class {3}mb",
				                            		mi.AvailMem / 1024, mi.Threshold / 1024, mi.LowMemory, am.MemoryClass);
				    
					Toast.MakeText(this, info, ToastLength.Long).Show();
					return true;
				}
				// collect
				case COLLECT_MENU_ID:
				{
					System.GC.Collect();
					return true;
				}
                // test page
                case TEST_MENU_ID:
                    {
                        PageState stateTest = new PageState();
                        // two are registered
                        stateTest.PageType = TestPageType;
                        PageController.Instance.Next(stateTest);
                        return true;
                    }
				default:
                {
					return base.OnOptionsItemSelected(item);
				}
			}
		}
		#region Instance State
		override protected void OnSaveInstanceState(Bundle outState)
		{
			// Stored under the same "ImageURI" key that OnCreate reads back.
			outState.PutParcelable("ImageURI", m_imageUri);
			base.OnSaveInstanceState(outState);
		}

        private BroadcastReceiver m_receiver;
		#endregion
	}
}
