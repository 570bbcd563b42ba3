using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Reflection;
using Android;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Provider;
using Android.Media;

using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.Controllers;
using NorreRex.Interfaces;
using NorreRex.Helpers;

using NorreRex.UI.ControlLayer.Pages.Animations;


using DalviTor.InterfaceLayer.Pages;
using Resource = DalviTor.Resource;
using meAndroidPagedGui.ControlLayer.Pages;

namespace com.dalvitor
{
    //Note: You can't use rotating as at tablets there is no landscape/portrait by default 
    [Activity(Theme = "@style/Theme.Splash", MainLauncher = true, NoHistory = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenLayout)]
    //Note: IntentFilter handles any call to any activity that has the matching calls and data (all included in this case)
    [IntentFilter(new[] { Android.Content.Intent.ActionView }, DataScheme = "touchmobile", DataHost = "login", Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Android.Content.Intent.ActionView }, DataScheme = "touchmobile", Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable })]
    public class SplashScreen : PermissionActivity, IIsDisposed
    {
        private PageState m_pageState;
        private bool m_bIsDisposed;

        const string SKIN_FAT_NAME = "meSkinTI.fat";
        const string SKIN_DAT_NAME = "meSkinTI.data";
        const string SKIN_FAT_TEMP_NAME = "meSkinTITemp.fat";
        const string SKIN_DAT_TEMP_NAME = "meSkinTITemp.data";
        const string CONFIG = "me.config";

        const string User = "user";
        const string Token = "token";
        const string Provider = "provider";
        const string Client = "client";

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // We only do all this jiggery pokery when the intent data has actually been set, 
            // as the calling code calling this activity (or the launcher) ensures that this Intent.Data
            // is not something we need to worry about, else it will be a random string.
            // To avoid a token issue, we should only do this at startup, but the lifecycle of activities
            // mean that the onCreate still gets called when this activity is brought to front.
            if (this.Intent.Data != null)
            {
                if (this.Intent.HasExtra(Provider) &&
                     this.Intent.HasExtra(Token) &&
                     this.Intent.HasExtra(User))
                {
                    TraceFileHelper.Verbose("Has intent extras");
                    //Pass through the login
                    m_pageState = new PageState();
                    m_pageState.PageParameters.Add(Provider, this.Intent.GetStringExtra(Provider));
                    m_pageState.PageParameters.Add(Token, this.Intent.GetStringExtra(Token));
                    m_pageState.PageParameters.Add(User, this.Intent.GetStringExtra(User));
                    if (this.Intent.HasExtra(Client))
                    {
                        m_pageState.PageParameters.Add(Client, this.Intent.GetStringExtra(Client));
                    }
                }
                else
                {
                    //This is the typical intent data string we pass in via a button
                    string sInputURI = this.Intent.Data.ToString();

                    TraceFileHelper.Verbose("Intent Data {0}", new Uri(sInputURI).GetLeftPart(UriPartial.Path));

                    // create a dictionary of all the parameters we expect to add to the page state.
                    //raw URI with parameters
                    string sParams = new Uri(sInputURI).Query;

                    //dictionary from params, split by & and/or =
                    var dParams = sParams.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries).ToDictionary(c => c.Split('=')[0],
                                        d => d.IndexOf('=') >= 0 ? Uri.UnescapeDataString(d.Split('=')[1]) : string.Empty);

                    //load the dictionary into the parameters
                    m_pageState = new PageState();
                    foreach (KeyValuePair<string, string> item in dParams)
                    {
                        m_pageState.PageParameters.Add(item.Key, item.Value);
                        TraceFileHelper.Verbose("Added queryParameter {0}", item.Key);
                    }
                }
            }

            RegistryHelper.Initialize(this);
            TraceFileHelper.Debug("=========== {0}", this.Resources.DisplayMetrics.ToString());

            if (HavePermission(Manifest.Permission.AccessFineLocation))
            {
                Setup();
            }
            else
            {
                GetLocationPermission();
            }
        }

        protected override void PermissionGranted()
        {
            TraceFileHelper.Info("Access to location has been granted");
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Base11 && !HavePermission(Manifest.Permission.AccessMediaLocation))
            {
                GetCameraGpsPermission();
            }
            Setup();
        }
        protected override void PermissionDenied()
        {
            TraceFileHelper.Exception("Access to location has been denied");
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Base11 && !HavePermission(Manifest.Permission.AccessMediaLocation))
            {
                GetCameraGpsPermission();
            }
            Setup();
        }

        private void Setup()
        {
            SetupActivity();
            SetupUnhandledExceptionHandling();
        }

        private void SetupUnhandledExceptionHandling()
        {
            AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironment_UnhandledExceptionRaiser;
        }

        void AndroidEnvironment_UnhandledExceptionRaiser(object sender, RaiseThrowableEventArgs e)
        {
            BufferTraceController.Instance.DumpToFile(this);
        }

        private Type GetStartingPageType()
        {
            if (Config.GetBoolean("Demo", false))
            {
                object regEntry = RegistryHelper.Load("TIClient", "DEFAULT_DEMO_TO_LOGIN");
                bool success = false;
                if (regEntry != null && bool.TryParse(regEntry.ToString(), out success) && !success)
                {
                    return typeof(pLoginDemo);
                }
            }
            return typeof(pLogin);
        }



        private void SetupActivity()
        {
            //in the case that the pagecontroller is nothing, setup the main activities

            if (CustomApp.Instance.Controller == null)
            {
                SetupSkin();
                SetupAnimations();

                BufferTraceController.Instance.AddToBody += new BufferTraceController.PopulateBody(Instance_AddToBody);

                if (m_pageState == null) { m_pageState = new PageState(); }

                m_pageState.PageType = GetStartingPageType();

                CustomApp.Instance.Controller = new PageController(null, new PageAnimationFactory(), this);

                //Note: passing in a page state with a page type means the page factory doesn't need to declare the pagetypes
                CustomApp.Instance.Controller.Startup(m_pageState);
            }
            else
            {
                if (m_pageState != null)
                {
                    PageController.Instance.CurrentPageState.PageParameters.Append(m_pageState.PageParameters);
                }
                PageController.Instance.ReloadCurrentPage(this);
            }
        }



        private string Instance_AddToBody()
        {
            StringBuilder stb = new StringBuilder();
            stb.AppendLine("Touch Mobile Version: " + Assembly.GetExecutingAssembly().GetName().Version.ToString());
            stb.AppendLine("OS Version: " + Build.VERSION.Release + " " + Build.VERSION.Incremental);
            stb.AppendLine("Manufacturer : " + Build.Manufacturer);
            stb.AppendLine("Model : " + Build.Model);
            stb.AppendLine("Product : " + Build.Product);
            stb.AppendLine("Device: " + Build.Device);
            stb.AppendLine("Device ID: " + DeviceHelper.GetDeviceID());

            MobileCoreController mcc = MobileCoreController.GetInstance();

            if (mcc != null)
            {
                stb.AppendLine("Company: " + mcc.MemoryCachedObjects.CurrentClientName);
                stb.AppendLine("User: " + mcc.MemoryCachedObjects.CurrentSystemUser.Username);
            }

            return stb.ToString();
        }

        public override void Finish()
        {
            base.Finish();

            //dipose of the current skin and destroy the skin manager
            SkinManager.Instance.Dispose();
            SkinManager.Instance = null;
        }

        private void CopySkinFile(int _resourceID, string _filePath, string _fileName)
        {
            if (File.Exists(_filePath))
            {
                return;
            }

            using (System.IO.Stream source = Resources.OpenRawResource(_resourceID))
            using (System.IO.Stream dest = OpenFileOutput(_fileName, FileCreationMode.Private))
            {
                source.CopyTo(dest);
            }
        }

        private void ReplaceFileRemoveTemp(string _sourceFilePath, string _destinationFilePath)
        {
            if (File.Exists(_sourceFilePath))
            {
                if (File.Exists(_destinationFilePath))
                {
                    File.Delete(_destinationFilePath);
                }
                using (System.IO.FileStream source = new System.IO.FileStream(_sourceFilePath, FileMode.Open, FileAccess.Read))
                {
                    using (System.IO.Stream dest = new System.IO.FileStream(_destinationFilePath, FileMode.CreateNew, FileAccess.ReadWrite))
                    {
                        source.CopyTo(dest);
                        dest.Flush();
                        dest.Close();
                    }
                    source.Flush();
                    source.Close();
                }
                if (File.Exists(_sourceFilePath))
                {
                    File.Delete(_sourceFilePath);
                }
            }
        }

        private void CopySkinFile(int[] _resourceIDs, string _filePath, string _fileName)
        {
            if (File.Exists(_filePath))
            {
                return;
            }

            using (System.IO.Stream dest = OpenFileOutput(_fileName, FileCreationMode.Private))
            {
                foreach (int _resourceID in _resourceIDs)
                {
                    using (System.IO.Stream source = Resources.OpenRawResource(_resourceID))
                    {
                        source.CopyTo(dest);
                    }
                }
            }
        }

        private void CopySkinFile(string _fileName)
        {
            using (System.IO.Stream source = this.Assets.Open(_fileName, Android.Content.Res.Access.Streaming))
            {
                if (source != null)
                {
                    using (System.IO.Stream dest = OpenFileOutput(_fileName, FileCreationMode.Private))
                    {
                        source.CopyTo(dest);
                    }
                }
            }
        }

        private void SetupAnimations()
        {
            PageAnimationFactory.AnimationIDs = new Dictionary<string, int>();
            //Explode F In BP
            PageAnimationFactory.AnimationIDs.Add("Explode_F_In_BP", Resource.Animation.Explode_F_In_BP);
            //Explode F In Std
            PageAnimationFactory.AnimationIDs.Add("Explode_F_In_Std", Resource.Animation.Explode_F_In_Std);
            //Explode F Out BP
            PageAnimationFactory.AnimationIDs.Add("Explode_F_Out_BP", Resource.Animation.Explode_F_Out_BP);
            //Explode F Out Std
            PageAnimationFactory.AnimationIDs.Add("Explode_F_Out_Std", Resource.Animation.Explode_F_Out_Std);
            //Explode R In BP
            PageAnimationFactory.AnimationIDs.Add("Explode_R_In_BP", Resource.Animation.Explode_R_In_BP);
            //Explode R In Std
            PageAnimationFactory.AnimationIDs.Add("Explode_R_In_Std", Resource.Animation.Explode_R_In_Std);
            //Explode R Out BP
            PageAnimationFactory.AnimationIDs.Add("Explode_R_Out_BP", Resource.Animation.Explode_R_Out_BP);
            //Explode R Out Std
            PageAnimationFactory.AnimationIDs.Add("Explode_R_Out_Std", Resource.Animation.Explode_R_Out_Std);
            //HorizontalSlide F In BP
            PageAnimationFactory.AnimationIDs.Add("HorizontalSlide_F_In_BP", Resource.Animation.HorizontalSlide_F_In_BP);
            //HorizontalSlide F In Std
            PageAnimationFactory.AnimationIDs.Add("HorizontalSlide_F_In_Std", Resource.Animation.HorizontalSlide_F_In_Std);
            //HorizontalSlide F Out BP
            PageAnimationFactory.AnimationIDs.Add("HorizontalSlide_F_Out_BP", Resource.Animation.HorizontalSlide_F_Out_BP);
            //HorizontalSlide F Out Std
            PageAnimationFactory.AnimationIDs.Add("HorizontalSlide_F_Out_Std", Resource.Animation.HorizontalSlide_F_Out_Std);
            //HorizontalSlide R In BP
            PageAnimationFactory.AnimationIDs.Add("HorizontalSlide_R_In_BP", Resource.Animation.HorizontalSlide_R_In_BP);
            //HorizontalSlide R In Std
            PageAnimationFactory.AnimationIDs.Add("HorizontalSlide_R_In_Std", Resource.Animation.HorizontalSlide_R_In_Std);
            //HorizontalSlide R Out BP
            PageAnimationFactory.AnimationIDs.Add("HorizontalSlide_R_Out_BP", Resource.Animation.HorizontalSlide_R_Out_BP);
            //HorizontalSlide R Out Std
            PageAnimationFactory.AnimationIDs.Add("HorizontalSlide_R_Out_Std", Resource.Animation.HorizontalSlide_R_Out_Std);
            //None F In BP
            PageAnimationFactory.AnimationIDs.Add("None_F_In_BP", Resource.Animation.None_F_In_BP);
            //None F In Std
            PageAnimationFactory.AnimationIDs.Add("None_F_In_Std", Resource.Animation.None_F_In_Std);
            //None F Out BP
            PageAnimationFactory.AnimationIDs.Add("None_F_Out_BP", Resource.Animation.None_F_Out_BP);
            //None F Out Std
            PageAnimationFactory.AnimationIDs.Add("None_F_Out_Std", Resource.Animation.None_F_Out_Std);
            //None R In BP
            PageAnimationFactory.AnimationIDs.Add("None_R_In_BP", Resource.Animation.None_R_In_BP);
            //None R In Std
            PageAnimationFactory.AnimationIDs.Add("None_R_In_Std", Resource.Animation.None_R_In_Std);
            //None R Out BP
            PageAnimationFactory.AnimationIDs.Add("None_R_Out_BP", Resource.Animation.None_R_Out_BP);
            //None R Out Std
            PageAnimationFactory.AnimationIDs.Add("None_R_Out_Std", Resource.Animation.None_R_Out_Std);
            //Replace F In BP
            PageAnimationFactory.AnimationIDs.Add("Replace_F_In_BP", Resource.Animation.Replace_F_In_BP);
            //Replace F In Std
            PageAnimationFactory.AnimationIDs.Add("Replace_F_In_Std", Resource.Animation.Replace_F_In_Std);
            //Replace F Out BP
            PageAnimationFactory.AnimationIDs.Add("Replace_F_Out_BP", Resource.Animation.Replace_F_Out_BP);
            //Replace F Out Std
            PageAnimationFactory.AnimationIDs.Add("Replace_F_Out_Std", Resource.Animation.Replace_F_Out_Std);
            //Replace R In BP
            PageAnimationFactory.AnimationIDs.Add("Replace_R_In_BP", Resource.Animation.Replace_R_In_BP);
            //Replace R In Std
            PageAnimationFactory.AnimationIDs.Add("Replace_R_In_Std", Resource.Animation.Replace_R_In_Std);
            //Replace R Out BP
            PageAnimationFactory.AnimationIDs.Add("Replace_R_Out_BP", Resource.Animation.Replace_R_Out_BP);
            //Replace R Out Std
            PageAnimationFactory.AnimationIDs.Add("Replace_R_Out_Std", Resource.Animation.Replace_R_Out_Std);
            //VerticalSlide F In BP
            PageAnimationFactory.AnimationIDs.Add("VerticalSlide_F_In_BP", Resource.Animation.VerticalSlide_F_In_BP);
            //VerticalSlide F In Std
            PageAnimationFactory.AnimationIDs.Add("VerticalSlide_F_In_Std", Resource.Animation.VerticalSlide_F_In_Std);
            //VerticalSlide F Out BP
            PageAnimationFactory.AnimationIDs.Add("VerticalSlide_F_Out_BP", Resource.Animation.VerticalSlide_F_Out_BP);
            //VerticalSlide F Out Std
            PageAnimationFactory.AnimationIDs.Add("VerticalSlide_F_Out_Std", Resource.Animation.VerticalSlide_F_Out_Std);
            //VerticalSlide R In BP
            PageAnimationFactory.AnimationIDs.Add("VerticalSlide_R_In_BP", Resource.Animation.VerticalSlide_R_In_BP);
            //VerticalSlide R In Std
            PageAnimationFactory.AnimationIDs.Add("VerticalSlide_R_In_Std", Resource.Animation.VerticalSlide_R_In_Std);
            //VerticalSlide R Out BP
            PageAnimationFactory.AnimationIDs.Add("VerticalSlide_R_Out_BP", Resource.Animation.VerticalSlide_R_Out_BP);
            //VerticalSlide R Out Std
            PageAnimationFactory.AnimationIDs.Add("VerticalSlide_R_Out_Std", Resource.Animation.VerticalSlide_R_Out_Std);
        }

        /// <summary>
        /// Usual procedure is the instantiate the SkinManager in the splashscreen
        /// and then call ini files from there, when there is a reload request send the filepath of the fat file back to the mainactivity to load through
        /// </summary>
        private void SetupSkin()
        {
            //check if last successful skin is set (this could be null/empty)
            string sLastUsedSkin = (string)RegistryHelper.Load("TIClient", "LAST_USED_SKIN");

            SkinManager.Instance = new SkinManager();

            if (File.Exists(sLastUsedSkin))
            {
                SkinManager.Instance.LoadSkin(sLastUsedSkin, false, true);
            }
            else
            {
                //load the entry skin, extract it
                string sSkinFilePath = System.IO.Path.Combine(this.FilesDir.AbsolutePath, SKIN_FAT_NAME);
                string sSkinDataFilePath = System.IO.Path.Combine(this.FilesDir.AbsolutePath, SKIN_DAT_NAME);

                CopySkinFile(SKIN_FAT_NAME);
                CopySkinFile(SKIN_DAT_NAME);

                ReplaceFileRemoveTemp(System.IO.Path.Combine(this.FilesDir.AbsolutePath, SKIN_FAT_TEMP_NAME), sSkinFilePath);
                ReplaceFileRemoveTemp(System.IO.Path.Combine(this.FilesDir.AbsolutePath, SKIN_DAT_TEMP_NAME), sSkinDataFilePath);

                if (File.Exists(sSkinFilePath))
                {
                    FileInfo f = new FileInfo(sSkinDataFilePath);
                    SkinManager.Instance.LoadSkin(sSkinFilePath, false, true);
                }
            }
        }
        protected override void Dispose(bool _disposing)
        {
            base.Dispose(_disposing);
            m_bIsDisposed = true;
        }
        public bool IsDisposed
        {
            get { return m_bIsDisposed; }
        }
    }
}
