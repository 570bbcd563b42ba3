/*
 * Builds the sign-in screen from skin resources and carries a login attempt through to the home
 * page. Loading runs on a worker and may already produce a validation result, either from a
 * deep-link web token or from an auto login. DoneLoading fills the company and user pickers and
 * passes any such result to LoginAttemptComplete, the same step a typed login reaches through
 * loginWorker. On success the path is: ShowStartPage, then an optional pre-cache with a progress
 * dialog fed by plCore events, then StartCore, then StartCoreFinished loading the skin, and
 * finally navigation to pHomeCustom. On failure, ShowLoginFailureDialog shows a message.
 * m_validationInfo and m_State carry the state along that path.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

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
using NorreRex.UI.PresentationLayer;
using NorreRex.Local.Objects;

using meAndroidPagedGui.ControlLayer.AsyncWorkers;

using DalviTor.InterfaceLayer.Dialogs;
using DalviTor.PresentationLayer;

namespace DalviTor.InterfaceLayer.Pages
{
    /// <summary>
    /// The standard login page: company, user and password, with the support options, the web
    /// sign-in and the switch to the demo list. A deep link carrying a web sign-in token
    /// (SplashScreen's provider/token/user parameters) logs in without typing.
    /// </summary>
    [Activity(Label = "Touch Mobile",
        MainLauncher = false,
        ClearTaskOnLaunch = true,
        NoHistory = false,
        Theme = "@style/Theme.Light.NoTitleBar.Workaround",
        ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Keyboard | Android.Content.PM.ConfigChanges.KeyboardHidden)]
    public class pLogin : PageBase
    {
        /// <summary>
        /// Label text sizes in dip: 20 in portrait and 15 in landscape, picked once in CreateLayout
        /// from m_bPortrait.
        /// </summary>
        private const float DEFAULT_LABEL_TEXT_SIZE_P = 20f;
        private const float DEFAULT_LABEL_TEXT_SIZE_L = 15f;

        private const string PAGE_PATH = @"PageBase\pLogin";

        /// <summary>
        /// Name of a skin file in the app's files directory, loaded by StartCoreFinished when the
        /// core reports no skin name.
        /// </summary>
        private const string SKIN_FAT_NAME = "meSkinTI.fat";
        private const string SKIN_DAT_NAME = "meSkinTI.data";

        /// <summary>
        /// Names of the page parameters that carry a web sign-in. Provider, token and user must all
        /// be non-empty to use it; the client value is passed on even when it is null.
        /// </summary>
        private const string PROVIDER = "provider";
        private const string TOKEN = "token";
        private const string USER = "user";
        private const string CLIENT = "client";

        /// <summary>
        /// Stays null when reading the cached companies fails; ShowStartPage then skips adding the
        /// user to the local list.
        /// </summary>
        private List<LoginClient> m_lCompanies;
        /// <summary>
        /// State of the next page. ShowStartPage builds it for the home page, and StartCore or
        /// StartCoreFinished navigates with it later, possibly after pre-caching.
        /// </summary>
        private PageState m_State;
        private NormelorProgressDialog m_progressDialog;
        /// <summary>
        /// Result of the latest login attempt. It is null before any attempt and after a login
        /// worker that threw.
        /// </summary>
        private ValidationInfoWithStatus m_validationInfo;
        private string m_sLastCompany;
        private string m_sLastUser;

        private LinearLayout m_topVerticalLayout;
        private ImageView m_ivLogo;
        private Bitmap m_logoBitmap;

        private LinearLayout m_fieldsLayout;
        private TextView m_lblCompany;
        private BiomeAutoComplete m_txtCompany;
        private TextView m_lblUser;
        private BiomeAutoComplete m_txtUser;
        private TextView m_lblPassword;
        private EditText m_txtPassword;
        private BiomeButton m_btnLogin;

        private LinearLayout m_bottomButtonLayout;
        private BiomeButton m_btnSupport;
        private BiomeButton m_btnWebLogin;
        private BiomeButton m_btnSwitchPage;
        private TextView m_tvVersion;

        /// <summary>
        /// Read once when the page object is created; it is shown in the version label and sent
        /// with every login call.
        /// </summary>
        private string m_versionNumber = LoginHelper.GetVersion();

        public pLogin() : base() { }

        public pLogin(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            base.OnSizeChanged += new SizeChanged(pLogin_OnSizeChanged);
        }

        private void pLogin_OnSizeChanged(int _w, int _h, int _oldw, int _oldh, bool _bPortrait)
        {
            // Only the logo's scale type follows the new orientation here; the label text sizes
            // are set in CreateLayout.
            m_bPortrait = _bPortrait;

            if (m_ivLogo != null)
            {
                // In portrait, FitStart pins the logo to the top-left of its area; in landscape it
                // is centred.
                m_ivLogo.SetScaleType(m_bPortrait ? ImageView.ScaleType.FitStart : ImageView.ScaleType.FitCenter);
            }
        }

        protected override void SwappingIn_proc()
        {
            try
            {
                // Requested early so a position fix may be ready by the time the login is sent.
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

            // logo 0.16, fields 0.69, bottom buttons 0.15 of the height
            LinearLayout.LayoutParams logoLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 0.16f);
            LinearLayout.LayoutParams fieldsLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 0.69f);
            LinearLayout.LayoutParams bottomLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 0.15f);

            // each field row: label 0.08, entry 0.12; the login button 0.16
            LinearLayout.LayoutParams labelParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 0.08f);
            LinearLayout.LayoutParams entryParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 0.12f);
            // The weights in the field column add up to 0.76 (three labels 0.24, three entries
            // 0.36, button 0.16). LinearLayout shares space by ratio, so each label gets
            // 0.08/0.76, about 10.5% of the field area.
            LinearLayout.LayoutParams loginButtonParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 0.16f);

            // bottom row: three buttons of 0.2 and the version label of 0.4
            LinearLayout.LayoutParams bottomButtonParams = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 0.2f);

            #endregion

            m_topVerticalLayout = new LinearLayout(this);
            m_topVerticalLayout.Orientation = Android.Widget.Orientation.Vertical;
            m_mainLayout.AddView(m_topVerticalLayout, LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);

            // top: logo area
            m_ivLogo = new ImageView(this);
            // The logo bitmap is kept in a field so Dispose can release it after detaching it from
            // the view.
            m_logoBitmap = (Bitmap)SkinManager.Instance.LoadComponentValue(Locator.COMMON_IMG_HEADER + @"\img_LoginLogo");
            m_ivLogo.SetImageBitmap(m_logoBitmap);
            m_topVerticalLayout.AddView(m_ivLogo, logoLayoutParams);

            // middle: company, user, password and the login button
            m_fieldsLayout = new LinearLayout(this);
            m_fieldsLayout.Orientation = Orientation.Vertical;
            m_topVerticalLayout.AddView(m_fieldsLayout, fieldsLayoutParams);

            // One skin colour serves all three labels and the version text.
            Color textColor = (Color)SkinManager.Instance.LoadComponentValue(PAGE_PATH + @"\Color\color_Text");

            m_lblCompany = CreateLabel(PAGE_PATH + @"\Text\txt_Company", textColor);
            m_fieldsLayout.AddView(m_lblCompany, labelParams);
            m_txtCompany = new BiomeAutoComplete(this);
            m_txtCompany.SetSingleLine(true);
            // The keyboard's Next action moves focus on to the following field; the password field
            // uses Done instead.
            m_txtCompany.ImeOptions = Android.Views.InputMethods.ImeAction.Next;
            m_fieldsLayout.AddView(m_txtCompany, entryParams);

            m_lblUser = CreateLabel(PAGE_PATH + @"\Text\txt_User", textColor);
            m_fieldsLayout.AddView(m_lblUser, labelParams);
            m_txtUser = new BiomeAutoComplete(this);
            m_txtUser.SetSingleLine(true);
            m_txtUser.ImeOptions = Android.Views.InputMethods.ImeAction.Next;
            m_fieldsLayout.AddView(m_txtUser, entryParams);

            m_lblPassword = CreateLabel(PAGE_PATH + @"\Text\txt_Password", textColor);
            m_fieldsLayout.AddView(m_lblPassword, labelParams);
            m_txtPassword = new EditText(this);
            m_txtPassword.SetSingleLine(true);
            // The password variation masks the typed characters.
            m_txtPassword.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;
            m_txtPassword.ImeOptions = Android.Views.InputMethods.ImeAction.Done;
            m_fieldsLayout.AddView(m_txtPassword, entryParams);

            m_btnLogin = new BiomeButton(this, this);
            m_btnLogin.Skin(PAGE_PATH + @"\btn_Login");
            m_btnLogin.Click += new EventHandler(m_btnLogin_Click);
            m_fieldsLayout.AddView(m_btnLogin, loginButtonParams);

            // bottom: support, web sign-in, version, demo
            m_bottomButtonLayout = new LinearLayout(this);
            m_topVerticalLayout.AddView(m_bottomButtonLayout, bottomLayoutParams);

            m_btnSupport = new BiomeButton(this, this);
            m_btnSupport.Skin(PAGE_PATH + @"\btn_Support");
            m_btnSupport.Click += new EventHandler(m_btnSupport_Click);
            m_bottomButtonLayout.AddView(m_btnSupport, bottomButtonParams);

            // The web sign-in needs the portal address; without it the button keeps its place but
            // is not shown.
            m_btnWebLogin = new BiomeButton(this, this);
            m_btnWebLogin.Skin(PAGE_PATH + @"\btn_WebLogin");
            m_btnWebLogin.Click += new EventHandler(m_btnWebLogin_Click);
            if (string.IsNullOrEmpty(Config.GetSettingValue("CAPBaseURL")))
            {
                m_btnWebLogin.Visibility = ViewStates.Invisible;
            }
            m_bottomButtonLayout.AddView(m_btnWebLogin, bottomButtonParams);

            m_tvVersion = new TextView(this);
            m_tvVersion.Gravity = Android.Views.GravityFlags.Bottom | Android.Views.GravityFlags.Center;
            m_tvVersion.Text = "Ver. " + m_versionNumber;
            m_tvVersion.SetTextColor(textColor);
            // The version label takes weight 0.4 in the bottom row, so the row's weights add up to
            // 1.0 with the three 0.2 buttons.
            m_bottomButtonLayout.AddView(m_tvVersion, new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 0.4f));

            // The demo list is only offered when the settings turn the demo on.
            m_btnSwitchPage = new BiomeButton(this, this);
            m_btnSwitchPage.Skin(PAGE_PATH + @"\btn_DemoLogin");
            m_btnSwitchPage.Click += new EventHandler(m_btnSwitchPage_Click);
            // When the "Demo" setting is absent it counts as false, so the button is hidden.
            if (!Config.GetBoolean("Demo", false))
            {
                m_btnSwitchPage.Visibility = ViewStates.Invisible;
            }
            m_bottomButtonLayout.AddView(m_btnSwitchPage, bottomButtonParams);

            // Uses the orientation known when the layout is built.
            float textsize = m_bPortrait ? DEFAULT_LABEL_TEXT_SIZE_P : DEFAULT_LABEL_TEXT_SIZE_L;
            m_lblCompany.SetTextSize(ComplexUnitType.Dip, textsize);
            m_lblUser.SetTextSize(ComplexUnitType.Dip, textsize);
            m_lblPassword.SetTextSize(ComplexUnitType.Dip, textsize);
            m_tvVersion.SetTextSize(ComplexUnitType.Dip, textsize);
        }

        /// <summary>
        /// Makes a label with skin text and the given colour. Bottom-left gravity places the text
        /// just above the entry that follows it in the column.
        /// </summary>
        private TextView CreateLabel(string _textPath, Color _color)
        {
            TextView label = new TextView(this);
            label.Gravity = Android.Views.GravityFlags.Bottom | Android.Views.GravityFlags.Left;
            label.Text = (string)LoadComponent(_textPath);
            label.SetTextColor(_color);
            return label;
        }

        /// <summary>
        /// Runs on the loading worker: a web sign-in handed over by the deep link, else the
        /// configured auto login; then the companies and users that logged in on this device.
        /// </summary>
        protected override void Loading(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            base.Loading(sender, e);

            GuiUtility.LogDisplayMetrics();

            // A missing parameter, or one that is not a string, reads as null and so counts as
            // empty below.
            string provider = GetPageParam(PROVIDER) as string;
            string token = GetPageParam(TOKEN) as string;
            string user = GetPageParam(USER) as string;

            // All three values are needed for the web sign-in; otherwise the configured auto login
            // is tried instead. Either way, DoneLoading checks the result for null before handling
            // it.
            if (!string.IsNullOrEmpty(provider) && !string.IsNullOrEmpty(token) && !string.IsNullOrEmpty(user))
            {
                m_validationInfo = plLogin.WebLogin(provider, token, user, GetPageParam(CLIENT) as string, BiomeApplicationIdentifier.DALVITOR_ANDROID);
            }
            else
            {
                m_validationInfo = plLogin.AutoLogin(false, BiomeApplicationIdentifier.DALVITOR_ANDROID, m_versionNumber);
            }

            try
            {
                // Both lists come from this device's login cache; the most recent user and company
                // are used to prefill the pickers.
                m_lCompanies = plLogin.GetCachedCompanies();
                plLogin.GetMostRecentUser(out m_sLastUser, out m_sLastCompany);
            }
            catch (Exception ex)
            {
                // No login database yet (first start): the pickers stay empty.
                TraceFileHelper.Exception(ex);
            }
        }

        protected override void DoneLoading(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            base.DoneLoading(sender, e);

            // Runs after Loading, with the lists it read; these may still be null if the cache
            // read failed.
            plLoginPopulator.PopulateCompanyAndUser(m_lCompanies, m_txtCompany, m_sLastCompany, m_txtUser, m_sLastUser);

            // An auto or web login ran while loading: its result goes the same way as a typed one.
            if (m_validationInfo != null)
            {
                LoginAttemptComplete();
            }
        }

        private void m_btnLogin_Click(object sender, EventArgs e)
        {
            // Without external storage present, login is refused before any network work starts.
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

            // Both values are trimmed, and a blank company or user is refused; the password is
            // sent as typed and may be empty.
            string company = m_txtCompany.Text.Trim();
            string user = m_txtUser.Text.Trim();

            if (company.Length == 0 || user.Length == 0)
            {
                BiomeMessageDialog.Show(
                    (string)LoadComponent(Locator.LOGIN_PAGE_DIALOG + @"\txt_MessageNoLogin"),
                    (string)LoadComponent(Locator.LOGIN_PAGE_DIALOG + @"\txt_CaptionNoLogin"),
                    BiomeMessageDialog.Buttons.Ok, BiomeBaseDialog.Mode.Warning, this);
                return;
            }

            PagedBiomeBackgroundWorker loginWorker = new PagedBiomeBackgroundWorker(this);
            loginWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(loginWorker_DoWork);
            loginWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(loginWorker_RunWorkerCompleted);
            // The worker reads the array by position: company, user, password.
            loginWorker.RunWorkerAsync(new string[] { company, user, m_txtPassword.Text });

            // The wait dialog is hidden again in loginWorker_RunWorkerCompleted, before the
            // outcome is shown.
            NormelorLoadingDialog.Show((string)LoadComponent(Locator.LOGIN_PAGE_DIALOG + @"\txt_WaitLogin"), this);
        }

        private void m_btnSupport_Click(object sender, EventArgs e)
        {
            // The support page unlocks reset and the full import/export only for a successful
            // validation, so the last result goes with it.
            m_State = new PageState();
            m_State.PageType = typeof(pSupportOptions);
            m_State.PageParameters.Add("VALIDATION_INFO", m_validationInfo);
            // The result may be null here when no login has been attempted yet.
            PageController.Instance.Next(m_State);
        }

        private void m_btnWebLogin_Click(object sender, EventArgs e)
        {
            // The portal sends the browser back to touchmobile://login with the token, which
            // SplashScreen hands to this page.
            WebLoginDialog.Show(this);
        }

        private void m_btnSwitchPage_Click(object sender, EventArgs e)
        {
            // If the demo page is directly underneath in the back stack, the app returns to it
            // instead of pushing a second copy.
            if (PageController.Instance.PreviousPageStatePeek != null && PageController.Instance.PreviousPageStatePeek.PageType == typeof(pLoginDemo))
            {
                PageController.Instance.Previous();
                return;
            }

            m_State = new PageState();
            m_State.PageType = typeof(pLoginDemo);
            m_State.AnimationType = typeof(paSlide);
            // The demo page slides in from the left, the opposite way to the home page set up in
            // ShowStartPage.
            m_State.AnimationConfigurationParams.Add(typeof(paSlide.Direction), paSlide.Direction.Left);

            PageController.Instance.Next(m_State);
        }

        protected override void Dispose(bool _disposing)
        {
            base.Dispose(_disposing);

            if (m_logoBitmap != null)
            {
                m_logoBitmap.Dispose();
                m_logoBitmap = null;
            }

            if (m_btnLogin != null)
            {
                m_btnLogin.Dispose();
                m_btnLogin = null;
            }

            if (m_btnSupport != null)
            {
                m_btnSupport.Dispose();
                m_btnSupport = null;
            }

            if (m_btnWebLogin != null)
            {
                m_btnWebLogin.Dispose();
                m_btnWebLogin = null;
            }

            if (m_btnSwitchPage != null)
            {
                m_btnSwitchPage.Dispose();
                m_btnSwitchPage = null;
            }

            if (m_ivLogo != null)
            {
                m_ivLogo.SetImageBitmap(null);
                m_ivLogo.Dispose();
                m_ivLogo = null;
            }

            // plCore's events are static and would otherwise keep this page alive.
            plCore.PreCache_Complete -= new EventHandler(plCore_PreCache_Complete);
            plCore.Progress -= new EventHandler(plCore_Progress);
        }

        #region Login Methods

        private void loginWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // The indices match the array built in m_btnLogin_Click: 0 company, 1 user, 2
            // password.
            string sCompany = ((string[])e.Argument)[0];
            string sUsername = ((string[])e.Argument)[1];
            string sPassword = ((string[])e.Argument)[2];

            e.Result = plLogin.Login(
                sCompany, sUsername, sPassword,
                BiomeApplicationIdentifier.DALVITOR_ANDROID,
                false,
                m_versionNumber, LoginHelper.GetDeviceDescription(), LoginHelper.GetOSVersion()
            );
        }

        private void loginWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Result must not be read when the worker threw, because
            // RunWorkerCompletedEventArgs.Result then throws. A null result is handled as a
            // failure and gets the generic message.
            m_validationInfo = e.Error == null ? (ValidationInfoWithStatus)e.Result : null;
            NormelorLoadingDialog.Hide();

            LoginAttemptComplete();
        }

        private void LoginAttemptComplete()
        {
            // Only Success goes on; any other result, or a null one, goes to the failure dialog.
            if (m_validationInfo != null && m_validationInfo.ValidationResult == ValidationResult.Success)
            {
                // The EULA dialog is only shown on a first login; the start page then opens from
                // its OK handler.
                if (!m_validationInfo.IsFirstLogin || EULA_Agreed())
                {
                    ShowStartPage();
                }
            }
            else
            {
                // A null result is logged as "(none)".
                TraceFileHelper.Warning("Login Error of type {0}", m_validationInfo == null ? "(none)" : m_validationInfo.ValidationResult.ToString());
                ShowLoginFailureDialog(m_validationInfo);
            }
        }

        private void ShowStartPage()
        {
            // Cleared first so that this result does not prompt the EULA again if it is handled a
            // second time.
            m_validationInfo.IsFirstLogin = false;

            if (m_lCompanies != null)
            {
                // Records the client and display name in the local list so they can be offered
                // again on the next start.
                plLogin.AddUserToLocalList(m_lCompanies, m_validationInfo.Credentials.ClientName, m_validationInfo.Credentials.DisplayName);
            }

            m_State = new PageState();
            m_State.PageType = typeof(pHomeCustom);
            m_State.AnimationType = typeof(paSlide);
            m_State.AnimationConfigurationParams.Add(typeof(paSlide.Direction), paSlide.Direction.Right);

            // Caching is started before the check, whether or not pre-caching has to finish before
            // the core starts.
            plLogin.StartCaching(m_validationInfo);

            if (m_validationInfo.PrecachingRequired)
            {
                // The completion handler dismisses the progress dialog and goes on to StartCore;
                // this handler and the Progress handler are removed in Dispose.
                plCore.PreCache_Complete += new EventHandler(plCore_PreCache_Complete);

                m_progressDialog = new NormelorProgressDialog(this, this);
                m_progressDialog.Caption = (string)LoadComponent(Locator.LOGIN_PAGE_DIALOG + @"\txt_GenCacheCaption");
                m_progressDialog.ProgressBar.StartingText = (string)LoadComponent(Locator.LOGIN_PAGE_DIALOG + @"\txt_MessageCacheStarting");
                m_progressDialog.SetButtons(NormelorProgressDialog.ButtonType.None);

                m_progressDialog.Show();
                // Progress is subscribed only after the dialog exists, so plCore_Progress always
                // finds m_progressDialog set.
                plCore.Progress += new EventHandler(plCore_Progress);
            }
            else
            {
                StartCore();
            }
        }

        private void StartCore()
        {
            // If the core is already running, the home page opens straight away.
            if (!plCore.IsCoreStarted)
            {
                // The dialog is shown on whichever page is current, which need not be this one.
                NormelorLoadingDialog.Show((string)base.LoadComponent(Locator.LOGIN_PAGE_DIALOG + @"\txt_MessageStartingCore"), (Activity)PageController.Instance.CurrentPage);

                PagedBiomeBackgroundWorker coreWorker = new PagedBiomeBackgroundWorker();
                // plCore.StartCore runs as the worker's body; its result is read as a skin name in
                // StartCoreFinished.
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
                // The core worker's result is the skin to use; none means the bundled skin.
                string skinName = e.Result as string;
                if (skinName != null)
                {
                    // The chosen skin name is saved in the registry; an empty string is saved when
                    // the core names none.
                    RegistryHelper.Save("TIClient", "LAST_USED_SKIN", skinName);
                    SkinManager.Instance.LoadSkin(skinName, false, true);
                }
                else
                {
                    RegistryHelper.Save("TIClient", "LAST_USED_SKIN", "");
                    // FilesDir is the app's private files directory. The skin there is loaded only
                    // if the file exists; otherwise the current skin stays.
                    string skinFatPath = System.IO.Path.Combine(FilesDir.AbsolutePath, SKIN_FAT_NAME);
                    if (System.IO.File.Exists(skinFatPath))
                    {
                        SkinManager.Instance.LoadSkin(skinFatPath, false, true);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }

            // Hidden whether or not loading the skin succeeded, so navigation always follows.
            NormelorLoadingDialog.Hide();

            ((Activity)PageController.Instance.CurrentPage).RunOnUiThread(() => PageController.Instance.Next(m_State));
        }

        #endregion Login Methods

        #region Caching Methods

        private void plCore_Progress(object sender, EventArgs e)
        {
            // Updates are skipped while the page is in the background.
            if (!IsBackground)
            {
                // The division is done in double, then scaled and truncated: position 250 of size
                // 1000 gives 0.25 * 100 = 25.
                int percent = (int)(((double)plLogin.CurrentValidationInfo.CachingStatus.DataPosition /
                    (double)plLogin.CurrentValidationInfo.CachingStatus.DataSize) * 100);
                m_progressDialog.ProgressBar.Progress = percent;
            }
        }

        private void plCore_PreCache_Complete(object sender, EventArgs e)
        {
            m_progressDialog.Dismiss();

            try
            {
                // StartCore shows a dialog and starts a worker, so it is queued on the UI thread.
                RunOnUiThread(StartCore);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
        }

        #endregion Caching Methods

        #region EULA and Error Methods

        /// <summary>
        /// Shows the EULA on the UI thread and returns false at once, so LoginAttemptComplete does
        /// not open the start page itself. ShowStartPage runs only from the dialog's OK (positive)
        /// event; no handler is attached for cancel here.
        /// </summary>
        private bool EULA_Agreed()
        {
            string sEULAPath = @"EULA\RTF\txt_EULA";

            RunOnUiThread(() =>
            {
                BiomeMessageDialog.Show(((object)SkinManager.Instance.LoadComponentValue(sEULAPath, false, null)).ToString(), "EULA", BiomeMessageDialog.Buttons.OkCancel,
                    BiomeBaseDialog.Mode.Custom, this).PositiveEvent +=
                        new BiomeMessageDialog.MethodInvoker(() => { ShowStartPage(); });
            });

            return false;
        }

        /// <summary>
        /// Each known failure type maps to its own skin message and caption; anything else, and a
        /// login that ended in an exception (no result), gets the generic unable-to-login text.
        /// </summary>
        private void ShowLoginFailureDialog(ValidationInfo _valResult)
        {
            // The generic key is used for a null result and for any result not listed in the
            // switch.
            string sName = "UnableLogin";

            if (_valResult != null)
            {
                switch (_valResult.ValidationResult)
                {
                    case ValidationResult.Failure:
                    case ValidationResult.InvalidCredentials:
                    case ValidationResult.FailureCachedCredentialsDoNotMatch:
                    case ValidationResult.UserNotFound:
                        sName = "Login";
                        break;
                    case ValidationResult.FailedNoClient:
                        sName = "NoLogin";
                        break;
                    case ValidationResult.NoConnection:
                        sName = "NoConnection";
                        break;
                    case ValidationResult.FailedUnableToDiscoverURL:
                    case ValidationResult.InvalidClient:
                        sName = "LocateServer";
                        break;
                    case ValidationResult.NoAppAccess:
                        sName = "ApplicationAccess";
                        break;
                    case ValidationResult.FailedDueToBadVersion:
                        sName = "FailedVersion";
                        break;
                    case ValidationResult.FailedDueToNoCache:
                        sName = "NoCache";
                        break;
                }
            }

            // The key is built by appending the name; for example, NoConnection gives
            // txt_MessageNoConnection and txt_CaptionNoConnection under the login dialog path.
            string sMessage = (string)LoadComponent(Locator.LOGIN_PAGE_DIALOG + @"\txt_Message" + sName);
            string sCaption = (string)LoadComponent(Locator.LOGIN_PAGE_DIALOG + @"\txt_Caption" + sName);

            BiomeMessageDialog.Show(sMessage, sCaption, BiomeMessageDialog.Buttons.Ok, BiomeBaseDialog.Mode.Error, this);
            TraceFileHelper.Verbose(sCaption + " " + sMessage);
        }

        #endregion
    }
}
