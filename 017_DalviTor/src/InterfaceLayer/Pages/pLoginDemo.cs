/*
 * Android page that lists demo accounts and signs into the chosen one, then carries the session
 * through contact capture, EULA, caching, core start-up and skin loading before moving to the home
 * page. The row-click handler starts a background login, and its result comes back through
 * RunWorkerCompleted into ShowContactDialog and then LoginAttemptComplete. A successful login
 * leads to ShowStartPage, which builds the next PageState in m_State and either waits for
 * pre-caching or calls StartCore directly. StartCoreFinished loads a skin and navigates to that
 * stored state. Loading, the page's DoWork override, tries an automatic login and fetches the demo
 * list, and hands each result to the UI thread with RunOnUiThread.
 */
using System;
using System.Collections.Generic;


using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.Helpers;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Pages.Animations;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;
using NorreRex.UI.PresentationLayer;
using NorreRex.Local.Objects;

using meAndroidPagedGui.ControlLayer.AsyncWorkers;

using DalviTor.PresentationLayer;

namespace DalviTor.InterfaceLayer.Pages
{
    /// <summary>
    /// Listing orientation, screen size and keyboard changes means Android delivers them to the
    /// running activity instead of recreating it, so layout changes are handled through the base
    /// page's OnSizeChanged event.
    /// </summary>
    [Activity(Label = "Touch Mobile",
        MainLauncher = false,
        ClearTaskOnLaunch = true,
        NoHistory = false,
        Theme = "@style/Theme.Light.NoTitleBar.Workaround",
        ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Keyboard | Android.Content.PM.ConfigChanges.KeyboardHidden)]
    public class pLoginDemo : PageBase
    {

        /// <summary>
        /// Version label sizes in dip: 23 when the layout is built in portrait, 17 otherwise (see
        /// CreateLayout).
        /// </summary>
        private const float DEFAULT_LABEL_TEXT_SIZE_P = 23f;
        private const float DEFAULT_LABEL_TEXT_SIZE_L = 17f;


        /// <summary>
        /// Only read in ShowStartPage; while it is null, the step that adds the signed-in user to
        /// the local list is skipped.
        /// </summary>
        private List<LoginClient> m_lCompanies;
        /// <summary>
        /// Navigation target built by m_btnSwitchPage_Click and by ShowStartPage; StartCore and
        /// StartCoreFinished navigate to whatever it holds, so ShowStartPage must fill it before
        /// the core starts.
        /// </summary>
        private PageState m_State;
        private NormelorProgressDialog m_progressDialog;
        /// <summary>
        /// Latest login result, written by Loading (auto-login) and by
        /// loginWorker_RunWorkerCompleted, and read by ShowContactDialog, LoginAttemptComplete and
        /// ShowStartPage.
        /// </summary>
        private ValidationInfoWithStatus m_validationInfo;
        private LinearLayout m_topVerticalLayout;
        private ImageView m_ivLogo;

        private LinearLayout m_layDemoListView;
        private BiomeListView m_demoListView;
        
        private LinearLayout m_bottomButtonLayout;
        private BiomeButton m_btnSwitchPage;
        private BiomeButton m_btnWebLink;
        /// <summary>
        /// Kept in a field so Dispose can release the logo bitmap that was loaded from the skin.
        /// </summary>
        private Bitmap m_logoBitmap;
        private TextView m_tvVersion;

        private BiomeContactDialog m_contactDialog;


        /// <summary>
        /// Demo credentials taken from plDemoList; every demo row logs in with this same user and
        /// password and changes only the URL.
        /// </summary>
        private readonly string PASS = plDemoList.PASS;
        private readonly string USER = plDemoList.USER;
        private readonly string DEMO_PATH = plDemoList.DEMOS_FILE_NAME;

        /// <summary>
        /// Default skin file pair copied from the app assets; if a file with the matching Temp name
        /// exists in the files folder, it replaces its main counterpart in SetupDefaultSkin.
        /// </summary>
        private const string SKIN_FAT_NAME = "meSkinTI.fat";
        private const string SKIN_DAT_NAME = "meSkinTI.data";
        private const string SKIN_FAT_TEMP_NAME = "meSkinTITemp.fat";
        private const string SKIN_DAT_TEMP_NAME = "meSkinTITemp.data";

        public static event EventHandler LoginScreenReady;

        /// <summary>
        /// Set to LoggingIn when a demo row starts a login and to StartingCore when the core worker
        /// is launched.
        /// </summary>
        public Status ProcessStatus { get; private set; }

        private string m_versionNumber = LoginHelper.GetVersion();

        public delegate EventHandler DialogClickHandler(Dialog dialog);

        public enum Status
        {
            LoggingIn,          // Login process
            StartingCore        // Start the core after clicking OK Cache Message Dialog 
        }

        public pLoginDemo() : base() { }

        public pLoginDemo(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }


        // standard event that is triggered when a page is first created to draw its initial appearance
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Logo scaling depends on orientation, so it is recomputed on every size change
            // delivered by the base page.
            base.OnSizeChanged += new SizeChanged(pLogin_OnSizeChanged);
        }

        private void pLogin_OnSizeChanged(int _w, int _h, int _oldw, int _oldh, bool _bPortrait)
        {
            // Stored for CreateLayout, which reads it only when the layout is built, so later
            // rotations do not change the version text size.
            m_bPortrait = _bPortrait;

            // Resets to FitCenter first so that a switch back to landscape undoes the portrait
            // setting; portrait then overrides it with FitStart.
            if (m_ivLogo != null)
            {
                m_ivLogo.SetScaleType(ImageView.ScaleType.FitCenter);
            }

            if (m_bPortrait && m_ivLogo != null)
            {
                m_ivLogo.SetScaleType(ImageView.ScaleType.FitStart);
            }
        }

        protected override void SwappingIn_proc()
        {
            try
            {
                // Called only for its side effect, and the result is discarded; a failure is
                // logged so the base swap-in still runs.
                NorreRex.Controllers.PositionController.GetPosition();
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }

            base.SwappingIn_proc();
        }

        protected override void CreateLayout()
        {
            base.CreateLayout();
            base.ShowOptionsMenu = false;

            #region Layout Parameters

            // The three vertical weights 0.16 + 0.69 + 0.15 add up to 1.0 with zero heights, so a
            // 1000 px column splits into 160 px of logo, 690 px of list and 150 px of buttons.
            LinearLayout.LayoutParams m_logoLayoutParams = new LinearLayout.LayoutParams(
                LinearLayout.LayoutParams.MatchParent,
                0,
                0.16f            // weight for logo area (1/6 y-space)
            );

            LinearLayout.LayoutParams m_layLayoutParams = new LinearLayout.LayoutParams(
                LinearLayout.LayoutParams.MatchParent,
                0,
                0.69f            // weight for list area
            );

            LinearLayout.LayoutParams laym_layLayoutParams = new LinearLayout.LayoutParams(
                LinearLayout.LayoutParams.MatchParent,
                LinearLayout.LayoutParams.MatchParent              
            );

            LinearLayout.LayoutParams m_bottomButtonLayout0Params = new LinearLayout.LayoutParams(
                LinearLayout.LayoutParams.MatchParent,
                0,
                0.15f            // weight for button area (1/6 y-space)
            );

            // Shared by both buttons; with the version label's 0.5 the bottom row's weights are
            // 0.25 + 0.5 + 0.25, so each button gets a quarter of the width.
            LinearLayout.LayoutParams m_bottomButtonLayoutParams = new LinearLayout.LayoutParams(
                0,
                LinearLayout.LayoutParams.MatchParent,
                0.25f
            );
            
            #endregion


            //  Set up top level layout
            m_topVerticalLayout = new LinearLayout(this);
            m_topVerticalLayout.Orientation = Android.Widget.Orientation.Vertical;
            // m_mainLayout is supplied by the base page's CreateLayout, which must run first.
            m_mainLayout.AddView(m_topVerticalLayout, LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);

            // top: logo area
            m_ivLogo = new ImageView(this);

            // The bitmap is held in m_logoBitmap rather than only in the view, so Dispose can
            // release it explicitly.
            m_logoBitmap = (Bitmap)SkinManager.Instance.LoadComponentValue(Locator.COMMON_IMG_HEADER + @"\img_LoginLogo");
            m_ivLogo.SetImageBitmap(m_logoBitmap);

            m_topVerticalLayout.AddView(m_ivLogo, m_logoLayoutParams);

            // middle: LinearLayout (Listview)
            m_layDemoListView = new LinearLayout(this);
            m_layDemoListView.Orientation = Orientation.Vertical;

            m_demoListView = new BiomeListView(this, this);
            // A divider height of zero leaves the row views to draw any separation themselves.
            m_demoListView.DividerHeight = 0;

            m_layDemoListView.AddView(m_demoListView, laym_layLayoutParams);

            m_topVerticalLayout.AddView(m_layDemoListView, m_layLayoutParams);

            // A tap on a demo row is the only path in this page that starts a demo login.
            m_demoListView.OnRowClick += new BiomeListView.ClickedDelegate(m_demoListView_OnRowClick);

            // m_bottomButtonLayout: container for button layout
            m_bottomButtonLayout = new LinearLayout(this);
            m_topVerticalLayout.AddView(m_bottomButtonLayout, m_bottomButtonLayout0Params);

            m_btnSwitchPage = new BiomeButton(this, this);
            m_btnWebLink = new BiomeButton(this, this);

            m_btnSwitchPage.Skin(@"PageBase\pLoginDemo\btn_StandardLogin");
            m_btnWebLink.Skin(@"PageBase\pLoginDemo\btn_WebLink");

            // The order of AddView sets the left-to-right order: switch button, version label, web
            // link button.
            m_bottomButtonLayout.AddView(m_btnSwitchPage, m_bottomButtonLayoutParams);

            m_tvVersion = new TextView(this);
            m_tvVersion.Gravity = Android.Views.GravityFlags.Bottom | Android.Views.GravityFlags.Center;
            m_tvVersion.Text = "Ver. " + m_versionNumber;
            m_tvVersion.SetTextColor((Android.Graphics.Color)SkinManager.Instance.LoadComponentValue(@"PageBase\pLogin\Color\color_Text"));
            m_bottomButtonLayout.AddView(m_tvVersion, new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 0.5f));

            // Chosen once, at build time: landscape size unless m_bPortrait is already true.
            float textsize = DEFAULT_LABEL_TEXT_SIZE_L;

            if (m_bPortrait)
            {
                textsize = DEFAULT_LABEL_TEXT_SIZE_P;
            }

            m_tvVersion.SetTextSize(ComplexUnitType.Dip, textsize);

            m_bottomButtonLayout.AddView(m_btnWebLink, m_bottomButtonLayoutParams);

            m_btnSwitchPage.Click += new EventHandler(m_btnSwitchPage_Click);

            m_btnWebLink.Click += new EventHandler(m_btnWebLink_Click);
        }

        private void m_btnWebLink_Click(object sender, EventArgs e)
        {
            // The DemoWeb setting overrides the built-in default; ACTION_VIEW hands the URL to
            // whatever app handles web links.
            string url = Config.GetSettingValue("DemoWeb", "http://www.vendor.example");
            Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
            StartActivity(intent);
        }

        private void m_btnSwitchPage_Click(object sender, EventArgs e)
        {
            // If the standard login page is directly below this one, it pops back to it instead of
            // pushing a second login page onto the stack.
            if (PageController.Instance.PreviousPageStatePeek != null && PageController.Instance.PreviousPageStatePeek.PageType == typeof(pLogin))
            {
                PageController.Instance.Previous();
                return;
            }

            m_State = new PageState();
            m_State.PageType = typeof(pLogin);
            m_State.AnimationType = typeof(paSlide);
            // The slide direction is passed to the paSlide animation through its configuration
            // dictionary, keyed by the Direction type.
            m_State.AnimationConfigurationParams.Add(typeof(paSlide.Direction), paSlide.Direction.Right);

            PageController.Instance.Next(m_State);
        }

        private void m_demoListView_OnRowClick(View _clickedView, int _rowPos)
        {
            // The demo's login URL is read from the row's COL_PROPERTY_2 cell; the cast assumes
            // every row view in this list is a brvDemo.
            string sDemoURL = (string)(((brvDemo)_clickedView).DataRow.Cells)["COL_PROPERTY_2"];

            // Login needs the SD card, so without one the page shows a warning and stops before
            // any status change or worker start.
            if (!FileSystem.IsSDPresent())
            {
                BiomeMessageDialog.Show(
                    (string)SkinManager.Instance[Locator.LOGIN_PAGE_DIALOG + @"\txt_MessageSDCard"],
                    (string)SkinManager.Instance[Locator.LOGIN_PAGE_DIALOG + @"\txt_CaptionSDCard"],
                    BiomeBaseDialog.Mode.Warning,
                    this
                );

                return;
            }

            ProcessStatus = Status.LoggingIn;

            // For an empty or null URL nothing further happens: no worker and no dialog, although
            // ProcessStatus has already become LoggingIn.
            if (!string.IsNullOrEmpty(sDemoURL))
            {
                PagedBiomeBackgroundWorker loginWorker = new PagedBiomeBackgroundWorker(this);
                loginWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(loginWorker_DoWork);
                loginWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(loginWorker_RunWorkerCompleted);
                // The argument array order (URL, user, password) must match the indexes unpacked
                // in loginWorker_DoWork.
                loginWorker.RunWorkerAsync(new string[] { sDemoURL, this.USER, this.PASS });

                // The wait dialog stays up until loginWorker_RunWorkerCompleted hides it.
                NormelorLoadingDialog.Show((string)base.LoadComponent(Locator.LOGIN_PAGE_DIALOG + @"\txt_WaitLogin"), this);
            }


        }

        protected override void Loading(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            base.Loading(sender, e);

            GuiUtility.LogDisplayMetrics();

            // Auto-login result; when it is non-null, LoginAttemptComplete runs on the UI thread,
            // and the demo list below is loaded either way.
            m_validationInfo = plLogin.AutoLogin(true,
                BiomeApplicationIdentifier.DALVITOR_ANDROID,
                m_versionNumber
            );

            if (m_validationInfo != null)
            {
                RunOnUiThread(LoginAttemptComplete);
            }

            // Load demo list
            try
            {
                // Fetches and parses the demo list, and fills the list view on the UI thread only
                // when it has at least one entry; any exception is logged by message and leaves
                // the list as it was.
                string demoJson = plDemoList.UpdateDemoListFromServer();

                List<LoginDemoObject> demos = plDemoList.PopulateDemoList(demoJson);

                if (demos != null && demos.Count > 0)
                {
                    RunOnUiThread(() =>
                        plDRDemo.PopulateListValues<brvDemo>(m_demoListView, demos, "No demos available.", this)
                    );
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex.Message);
            }
        }

        protected override void Dispose(bool _disposing)
        {
            // Base disposal runs first, then each owned resource is disposed and its field nulled,
            // so a second Dispose call skips them.
            base.Dispose(_disposing);

            if (m_logoBitmap != null)
            {
                m_logoBitmap.Dispose();
                m_logoBitmap = null;
            }

            if (m_btnWebLink != null)
            {
                m_btnWebLink.Dispose();
                m_btnWebLink = null;
            }

            if (m_btnSwitchPage != null)
            {
                m_btnSwitchPage.Dispose();
                m_btnSwitchPage = null;
            }

            if (m_demoListView != null)
            {
                m_demoListView.Dispose();
                m_demoListView = null;
            }

            if (m_ivLogo != null)
            {
                // Detaches the already-disposed bitmap from the view before the view itself is
                // disposed.
                m_ivLogo.SetImageBitmap(null);
                m_ivLogo.Dispose();
                m_ivLogo = null;
            }

            // Removes this page's handlers from plCore so that later caching events do not reach a
            // disposed page; removing a handler that was never added has no effect.
            plCore.PreCache_Complete -= new EventHandler(plCore_PreCache_Complete);
            plCore.Progress -= new EventHandler(plCore_Progress);
        }

        #region Login Methods

        private void loginWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Unpacks the array built in m_demoListView_OnRowClick by position: 0 is the URL, 1
            // the user, 2 the password.
            string sCompanyUrl = ((string[])e.Argument)[0];
            string sUsername = ((string[])e.Argument)[1];
            string sPassword = ((string[])e.Argument)[2];

            ValidationInfoWithStatus validationInfoWithStatus = plLogin.Login(
                sCompanyUrl, sUsername, sPassword,
                BiomeApplicationIdentifier.DALVITOR_ANDROID,
                true,
                m_versionNumber, LoginHelper.GetDeviceDescription(), LoginHelper.GetOSVersion()
            );

            // Handed to loginWorker_RunWorkerCompleted through e.Result.
            e.Result = validationInfoWithStatus;
        }

        private void loginWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Stores the result before ShowContactDialog and LoginAttemptComplete read it.
            m_validationInfo = (ValidationInfoWithStatus)e.Result;
            NormelorLoadingDialog.Hide();

            // The contact form, when shown, comes between the login result and
            // LoginAttemptComplete.
            ShowContactDialog();
        }

        private void LoginAttemptComplete()
        {
            // Success writes CONTACT_FORM = "True", which stops ShowContactDialog from offering
            // the form on later logins unless the config forces it.
            if (m_validationInfo != null && m_validationInfo.ValidationResult == ValidationResult.Success)
            {
                RegistryHelper.Save("TIClient", "CONTACT_FORM", "True");

                // EULA_Agreed shows its dialog asynchronously and always returns false, so on a
                // first login ShowStartPage runs only from the EULA dialog's OK button.
                if (!m_validationInfo.IsFirstLogin || EULA_Agreed())
                {
                    ShowStartPage();
                }
            }
            else
            {
                // Every non-success result is logged with its type and mapped to a message in
                // ShowLoginFailureDialog.
                TraceFileHelper.Warning("Login Error of type {0}", m_validationInfo.ValidationResult);
                ShowLoginFailureDialog(m_validationInfo);
            }
        }

        private void ShowContactDialog()
        {
            // A null value means no successful login has yet saved CONTACT_FORM.
            object showContactForm = RegistryHelper.Load("TIClient", "CONTACT_FORM");

            // Example: the first successful demo login finds no saved flag and shows the form,
            // while later successes go straight to LoginAttemptComplete. With
            // AlwaysShowDemoContact set, the form appears even after a failure, and the failure
            // dialog follows its OK.
            if (Config.GetBoolean(@"AlwaysShowDemoContact", false) || ((showContactForm == null) && (m_validationInfo.ValidationResult == ValidationResult.Success)))
            {
                m_contactDialog = BiomeContactDialog.ShowDialog(this, m_mainLayout);
                // Only the positive button continues the flow; the rest of the login sequence
                // waits on this callback.
                m_contactDialog.PositiveEvent += () => { ContactInfoCollected(); };
            }
            else
            {
                LoginAttemptComplete();
            }
        }


        private void ContactInfoCollected()
        {
            // Position is optional; when it is null, the latitude and longitude sent are null.
            Position position = PositionController.GetPosition();

            string sLongitude = null;
            string sLatitude = null;

            if (position != null)
            {
                sLatitude = position.Latitude.ToString();
                sLongitude = position.Longitude.ToString();
            }

            // The field is cleared after its values are read; the four values are passed by index,
            // in the dialog's own order.
            string[] emailData = m_contactDialog.Values;
            m_contactDialog = null;
            plLogin.EmailContactInfo(emailData[0], emailData[1], emailData[2], emailData[3], sLatitude, sLongitude);

            LoginAttemptComplete();
        }

        private void ShowStartPage()
        {
            // Turn off default demo because we just logged in
            RegistryHelper.Save("TIClient", "DEFAULT_DEMO_TO_LOGIN", false.ToString());

            // Turn off first login because they just logged in.  From now on, we are
            // in the standard login process.
            m_validationInfo.IsFirstLogin = false;

            if (m_lCompanies != null)
            {
                // ClientName and DisplayName come from the credentials returned by the login.
                plLogin.AddUserToLocalList(m_lCompanies, m_validationInfo.Credentials.ClientName, m_validationInfo.Credentials.DisplayName);
            }

            m_State = new PageState();
            m_State.PageType = typeof(pHomeCustom);
            m_State.AnimationType = typeof(paSlide);
            m_State.AnimationConfigurationParams.Add(typeof(paSlide.Direction), paSlide.Direction.Right);


            // Caching starts first; when pre-caching is required, StartCore waits for
            // plCore_PreCache_Complete, otherwise it runs at once.
            plLogin.StartCaching(m_validationInfo);

            if (m_validationInfo.PrecachingRequired)
            {
                plCore.PreCache_Complete += new EventHandler(plCore_PreCache_Complete);

                m_progressDialog = new NormelorProgressDialog(this, this);
                m_progressDialog.Caption = (string)LoadComponent(Locator.LOGIN_PAGE_DIALOG + @"\txt_GenCacheCaption");
                m_progressDialog.ProgressBar.StartingText = (string)LoadComponent(Locator.LOGIN_PAGE_DIALOG + @"\txt_MessageCacheStarting");
                // No buttons, so the user cannot close the dialog; it is dismissed only in
                // plCore_PreCache_Complete.
                m_progressDialog.SetButtons(NormelorProgressDialog.ButtonType.None);

                m_progressDialog.Show();
                // The progress handler writes into m_progressDialog, so it is attached only after
                // that dialog exists.
                plCore.Progress += new EventHandler(plCore_Progress);
            }
            else
            {
                StartCore();
            }
        }

        private void StartCore()
        {
            // If the core is already running, it navigates straight to m_State without a worker.
            if (!plCore.IsCoreStarted)
            {
                ProcessStatus = Status.StartingCore;

                // Shown on PageController's current page rather than on this page.
                NormelorLoadingDialog.Show((string)base.LoadComponent(Locator.LOGIN_PAGE_DIALOG + @"\txt_MessageStartingCore"), (Activity)PageController.Instance.CurrentPage);

                // The worker runs plCore.StartCore; whatever string that places in e.Result is
                // treated as a skin name in StartCoreFinished.
                PagedBiomeBackgroundWorker coreWorker = new PagedBiomeBackgroundWorker();
                coreWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(plCore.StartCore);
                coreWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(StartCoreFinished);
                coreWorker.RunWorkerAsync();
            }
            else
            {
                PageController.Instance.Next(m_State);
            }
        }

        private void StartCoreFinished(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                // A null or non-string result selects the default skin and saves an empty
                // LAST_USED_SKIN.
                string skinName = e.Result as string;
                NorreRex.Helpers.TraceFileHelper.Warning("Value {0}", skinName);
                if (skinName != null)
                {
                    RegistryHelper.Save("TIClient", "LAST_USED_SKIN", skinName);
                    SkinManager.Instance.LoadSkin(skinName, false, true);
                }
                else
                {
                    RegistryHelper.Save("TIClient", "LAST_USED_SKIN", "");
                    SetupDefaultSkin();
                }
            } catch (Exception ex)
            {
                // Skin errors are logged only; the dialog is still hidden and navigation still
                // happens.
                TraceFileHelper.Exception(ex);
            }

            NormelorLoadingDialog.Hide();

            ((Activity)PageController.Instance.CurrentPage).RunOnUiThread(() => PageController.Instance.Next(m_State));
        }

        private void SetupDefaultSkin()
        {
            // Copy the skin files to the files folder
            var skinFatPath = System.IO.Path.Combine(FilesDir.AbsolutePath, SKIN_FAT_NAME);
            var skinDatPath = System.IO.Path.Combine(FilesDir.AbsolutePath, SKIN_DAT_NAME);

            // Copies both bundled asset files over the ones in the files folder. Any Temp versions
            // then replace them and are deleted, and the skin loads only if the .fat file exists
            // afterwards.
            CopySkinFile(SKIN_FAT_NAME);
            CopySkinFile(SKIN_DAT_NAME);

            ReplaceFileRemoveTemp(System.IO.Path.Combine(FilesDir.AbsolutePath, SKIN_FAT_TEMP_NAME), skinFatPath); 
            ReplaceFileRemoveTemp(System.IO.Path.Combine(FilesDir.AbsolutePath, SKIN_DAT_TEMP_NAME), skinDatPath);

            // Index the skin
            if (System.IO.File.Exists(skinFatPath))
            {
                SkinManager.Instance.LoadSkin(skinFatPath, false, true);
            }
        }

        private void CopySkinFile(string _fileName)
        {
            // Open the streams
            using (var assetStream = Assets.Open(_fileName, Android.Content.Res.Access.Streaming)) {
                // Create the skin in the files folder
                if (assetStream != null)
                {
                    // FileCreationMode.Private replaces an existing file of the same name, so each
                    // call writes a fresh copy.
                    using (var skinStream = OpenFileOutput(_fileName, FileCreationMode.Private))
                    {
                        // Do the io
                        assetStream.CopyTo(skinStream);
                    }
                }
            }
        }

        private void ReplaceFileRemoveTemp(string _sourceFilePath, string _destinationFilePath)
        {
            // With no Temp source file, the method does nothing and the destination is left as it
            // is.
            if (System.IO.File.Exists(_sourceFilePath))
            {
                if (System.IO.File.Exists(_destinationFilePath))
                {
                    // The destination is deleted first because FileMode.CreateNew below throws if
                    // the file already exists.
                    System.IO.File.Delete(_destinationFilePath);
                }

                using (var sourceStream = new System.IO.FileStream(_sourceFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    using (var destinationStream = new System.IO.FileStream(_destinationFilePath, System.IO.FileMode.CreateNew, System.IO.FileAccess.ReadWrite))
                    {
                        sourceStream.CopyTo(destinationStream);
                        destinationStream.Flush();
                        destinationStream.Close();
                    }
                    sourceStream.Flush();
                    sourceStream.Close();
                }

                // The Temp file is deleted after a successful copy, so it replaces the main file
                // only once.
                if (System.IO.File.Exists(_sourceFilePath))
                {
                    System.IO.File.Delete(_sourceFilePath);
                }
            }
        }

        #endregion Login Methods


        #region Caching Methods

        private void plCore_Progress(object sender, EventArgs e)
        {
            // Updates the progress bar only while the page is not in the background.
            if (!IsBackground)
            {
                // Computed in double so integer division cannot truncate to 0: DataPosition 250 of
                // DataSize 1000 gives 0.25 × 100 = 25.
                int percent = (int)(((double)NorreRex.UI.PresentationLayer.plLogin.CurrentValidationInfo.CachingStatus.DataPosition / (double)
                    NorreRex.UI.PresentationLayer.plLogin.CurrentValidationInfo.CachingStatus.DataSize) * 100);
                m_progressDialog.ProgressBar.Progress = percent;
            }
        }

        private void plCore_PreCache_Complete(object sender, EventArgs e)
        {
            // Closes the button-less cache dialog, then moves core start-up to the UI thread.
            m_progressDialog.Dismiss();

            try
            {
                RunOnUiThread(StartCore);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
        }

        #endregion Caching Methods

        #region EULA and Error Methods

        // collect contact information 
        private bool Contact_Agreed()
        {
            // The input dialog must be created on the UI thread; its OK continues with
            // ShowStartPage, and the method returns false at once without waiting for an answer.
            RunOnUiThread(() =>
            {
                BiomeInputMessageDialog.Show(
                    this,
                    @"PageBase\TwoButtonPage\FourButtonPage\FourButtonListPage\txt_search",
                    @"PageBase\TwoButtonPage\FourButtonPage\FourButtonListPage\txt_EnterSearchTxt"
                ).PositiveEvent += new BiomeMessageDialog.MethodInvoker(() => { ShowStartPage(); });
            });

            return false;
        }


        // collect End User Licence Agreement
        private bool EULA_Agreed()
        {
            // Skin path of the EULA text; OK continues with ShowStartPage, and Cancel has no
            // handler here, so the flow stops.
            string sEULAPath = @"EULA\RTF\txt_EULA";

            RunOnUiThread(() =>
            {
                BiomeMessageDialog.Show(((object)SkinManager.Instance.LoadComponentValue(sEULAPath, false, null)).ToString(), "EULA", BiomeMessageDialog.Buttons.OkCancel,
                    BiomeBaseDialog.Mode.Custom, this).PositiveEvent +=
                        new BiomeMessageDialog.MethodInvoker(() => { ShowStartPage(); });
            });

            return false;
        }

        private void ShowLoginFailureDialog(ValidationInfo _valResult)
        {
            string sMessage = String.Empty;
            string sCaption = String.Empty;

            // Each known failure type selects its own message and caption pair from the login
            // dialog skin; any other value uses the generic unable-to-login texts.
            if (_valResult.ValidationResult == ValidationResult.Failure)
            {
                sMessage = (string)LoadComponent(Locator.LOGIN_PAGE_DIALOG + @"\txt_MessageLogin");
                sCaption = (string)LoadComponent(Locator.LOGIN_PAGE_DIALOG + @"\txt_CaptionLogin");
            }
            else if (_valResult.ValidationResult == ValidationResult.FailedNoClient)
            {
                sMessage = (string)LoadComponent(Locator.LOGIN_PAGE_DIALOG + @"\txt_MessageNoLogin");
                sCaption = (string)LoadComponent(Locator.LOGIN_PAGE_DIALOG + @"\txt_CaptionNoLogin");
            }
            else if (_valResult.ValidationResult == ValidationResult.NoConnection)
            {
                sMessage = (string)LoadComponent(Locator.LOGIN_PAGE_DIALOG + @"\txt_MessageNoConnection");
                sCaption = (string)LoadComponent(Locator.LOGIN_PAGE_DIALOG + @"\txt_CaptionNoConnection");
            }
            else if (_valResult.ValidationResult == ValidationResult.FailedUnableToDiscoverURL)
            {
                sMessage = (string)LoadComponent(Locator.LOGIN_PAGE_DIALOG + @"\txt_MessageLocateServer");
                sCaption = (string)LoadComponent(Locator.LOGIN_PAGE_DIALOG + @"\txt_CaptionLocateServer");
            }
            else if (_valResult.ValidationResult == ValidationResult.NoAppAccess)
            {
                sMessage = (string)LoadComponent(Locator.LOGIN_PAGE_DIALOG + @"\txt_MessageApplicationAccess");
                sCaption = (string)LoadComponent(Locator.LOGIN_PAGE_DIALOG + @"\txt_CaptionApplicationAccess");
            }
            else if (_valResult.ValidationResult == ValidationResult.FailedDueToBadVersion)
            {
                sMessage = (string)LoadComponent(Locator.LOGIN_PAGE_DIALOG + @"\txt_MessageFailedVersion");
                sCaption = (string)LoadComponent(Locator.LOGIN_PAGE_DIALOG + @"\txt_CaptionFailedVersion");
            }
            else if (_valResult.ValidationResult == ValidationResult.FailedDueToNoCache)
            {
                sMessage = (string)LoadComponent(Locator.LOGIN_PAGE_DIALOG + @"\txt_MessageNoCache");
                sCaption = (string)LoadComponent(Locator.LOGIN_PAGE_DIALOG + @"\txt_CaptionNoCache");
            }
            else
            {
                sMessage = (string)LoadComponent(Locator.LOGIN_PAGE_DIALOG + @"\txt_MessageUnableLogin");
                sCaption = (string)LoadComponent(Locator.LOGIN_PAGE_DIALOG + @"\txt_CaptionUnableLogin");
            }

            // The error dialog has a single OK button, and the same texts are also written to the
            // trace log.
            BiomeMessageDialog.Show(sMessage, sCaption, BiomeMessageDialog.Buttons.Ok, BiomeBaseDialog.Mode.Error, this);
            TraceFileHelper.Verbose(sCaption + " " + sMessage);
        }

        #endregion 
    }
}
