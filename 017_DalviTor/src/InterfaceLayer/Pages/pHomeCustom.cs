/*
 * Builds a skinned home screen and handles its buttons, list and logo gestures. The screen has a
 * header with the user name and logo, a list of navigation rows filled by plHome, and a bottom bar
 * with Logout and Sync, plus a web-link button in demo mode. Loading picks up any pending report
 * request, hooks row clicks and, the first time only, looks for an incremental save; DoneLoading
 * then offers to resume that document or confirms the report, and scrolls back to the remembered
 * row. A short tap on the logo dials the help number, while a five-second hold offers to send
 * logs. Dispose releases the timer, the row bitmaps, the reporting object and the background
 * bitmap.
 */
#region USING DIRECTIVES

using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;

using Android.Views;
using Android.Widget;
using NorreRex.Controllers;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.Objects.ScreenEntries;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.Helpers;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.BiomeListViews;

using NorreRex.UI.PresentationLayer;
using Timer = System.Timers.Timer;
using ElapsedEventArgs = System.Timers.ElapsedEventArgs;
using NorreRex.UI.InterfaceLayer.Dialogs;
using com.dalvitor.PresentationLayer;
using DalviTor.PresentationLayer;

#endregion

namespace DalviTor.InterfaceLayer.Pages
{
    /// <summary>
    /// A custom home view that only has links to Inspections
    /// </summary>
    [Activity(Label = @"Touch Mobile", MainLauncher = false, ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenLayout | ConfigChanges.ScreenSize)]
    public class pHomeCustom : pHomeBase
    {
        #region INSTANCE VARIABLES

        // Page parameter holding the row the list was scrolled to, so a return shows it again.
        private const string PARM_SELECT_POS = "PARM_SELECT_POS";

        /// <summary>
        /// Navigation rows; each row carries a ScreenEntry in its COL_SCREEN_ENTRY cell and may
        /// carry a Bitmap in COL_STANDARD_LEFT_IMAGE, which Dispose releases.
        /// </summary>
        private BiomeListView m_lvButtons;
        private TextView m_lblUserName;
        private Bitmap m_bmpLogo;
        private BiomeButton m_btnLogout;
        private BiomeButton m_btnSync;
        private BiomeButton m_btnWebLink;
        private ImageView m_ivLogo;

        protected LinearLayout m_mainHomeLayout;

        protected LinearLayout m_headerLayout;

        protected BitmapDrawable m_bmpCacheStatus;

        protected List<Bitmap> m_ilListIcons = new List<Bitmap>();
        /// <summary>
        /// Set by Loading only on the first check; a non-null value makes DoneLoading show the
        /// resume prompt.
        /// </summary>
        private string m_incrementalSavePath;
        private NormelorLoadingDialog m_loadingDialog;
        private plReporting m_plReporting;
        /// <summary>
        /// Report request handed back by navigation; DoneLoading confirms it, and
        /// ReportRequestComplete clears it.
        /// </summary>
        private ReportRenderRequest m_reportRequest;
        /// <summary>
        /// Static, so the incremental-save check runs only on the first Loading of any instance in
        /// the process; later home pages skip it.
        /// </summary>
        private static bool m_bCheckIncrementalSave = true;
        private Bitmap m_bmpBackground;
        /// <summary>
        /// Long-press timer for the logo: Down starts it, Up stops it, and it fires only if the
        /// finger stays down for the full interval.
        /// </summary>
        private Timer m_timer = new Timer();
        /// <summary>
        /// True while the resume-document prompt is open; it is cleared only when the user confirms
        /// discarding the saved work.
        /// </summary>
        public bool ShowingLaunchDialog { get; private set; }
        #endregion


        #region CONSTRUCTION

        public pHomeCustom() { }

        public pHomeCustom(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        { }

        #endregion

        #region METHODS

        /// <summary>
        /// Define the layout
        /// </summary>
        protected override void CreateLayout()
        {
            base.CreateLayout();

            // Five seconds of holding the logo triggers the send-logs prompt; AutoReset has no
            // effect because timer_Elapsed stops the timer at once.
            m_timer.Interval = 5000;
            m_timer.AutoReset = true;
            m_timer.Elapsed += timer_Elapsed;

            // Layout-dependent sizing is applied here and reapplied on every size or orientation
            // change.
            this.OnSizeChanged += new PageBase.SizeChanged(pHomeCustom_OnSizeChanged);

            this.PageName = (string)SkinManager.Instance.LoadComponentValue(@"PageBase\pHomeBase\pHomeCustom\txt_Name", true, null);
            //
            // The main layout
            m_mainHomeLayout = new LinearLayout(this);
            m_headerLayout = new LinearLayout(this);
            m_headerLayout.Orientation = Orientation.Vertical;


            // The home layout splits its height by weight: header 0.2, list 0.7, buttons 0.1; the
            // orientation is set to vertical further down, before the first layout pass.
            LinearLayout.LayoutParams headerContainerParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 0.2f);
            m_mainHomeLayout.AddView(m_headerLayout, headerContainerParams);

            // Inside the header, the user name takes a quarter of the height and the logo three
            // quarters.
            LinearLayout.LayoutParams layoutParams1 = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 0.25f);
            LinearLayout.LayoutParams layoutParams2 = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 0.75f);

            m_lblUserName = new TextView(this);
            m_lblUserName.SetTextColor((Color)SkinManager.Instance.LoadComponentValue(@"PageBase\pHomeBase\pHomeCustom\Color\color_UserNameText"));
            m_lblUserName.SetBackgroundColor((Color)SkinManager.Instance.LoadComponentValue(@"PageBase\pHomeBase\pHomeCustom\Color\color_UserNameBackground"));
            m_lblUserName.Gravity = GravityFlags.Left | GravityFlags.CenterHorizontal | GravityFlags.CenterVertical;
            m_lblUserName.SetSingleLine(true);
            m_headerLayout.AddView(m_lblUserName, layoutParams1);


            m_bmpLogo = (Bitmap)SkinManager.Instance.LoadComponentValue(@"Common\Headers\Images\img_HomeScreen");
            m_ivLogo = new ImageView(this);
            m_ivLogo.SetImageBitmap(m_bmpLogo);
            m_ivLogo.Touch += m_ivLogo_Touch;

            // Portrait uses a 17-unit scaled font and landscape 12; pHomeCustom_OnSizeChanged
            // repeats the same choice after rotation.
            if (m_bPortrait)
            {
                m_ivLogo.SetScaleType(ImageView.ScaleType.FitCenter);
                m_lblUserName.Paint.TextSize = GuiUtility.ScaledInt(17, this);

            }
            else
            {
                m_ivLogo.SetScaleType(ImageView.ScaleType.FitCenter);
                m_lblUserName.Paint.TextSize = GuiUtility.ScaledInt(12, this);

            }
            m_headerLayout.AddView(m_ivLogo, layoutParams2);

            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            m_mainHomeLayout.SetScrollContainer(true);
            m_mainHomeLayout.Orientation = Orientation.Vertical;
            // The home layout fills m_mainLayout from the base page, so the background below is
            // drawn behind the whole screen.
            m_mainLayout.AddView(m_mainHomeLayout, layoutParams);

            #region Background Image

            // The background is optional; without a skinned bitmap the default background stays.
            m_bmpBackground = SkinManager.Instance.LoadComponentValue(@"PageBase\pHomeBase\pHomeCustom\BackgroundImage\img_Background") as Bitmap;
            if (m_bmpBackground != null)
            {
                BitmapDrawable drawable = new BitmapDrawable(m_bmpBackground);

                string option = SkinManager.Instance.LoadComponentValue(@"PageBase\pHomeBase\pHomeCustom\BackgroundImage\txt_ImageOption") as string;

                // When no option is skinned, the drawable is left as is and stretches to the
                // layout; any unknown option is treated as "centered".
                if (option != null)
                {
                    switch (option.ToLower())
                    {
                        case "stretch":
                            // drawable will be resized to fit the dimensions of the view/layout
                            break;
                        case "tiled":
                            drawable.SetTileModeXY(Android.Graphics.Shader.TileMode.Repeat, Android.Graphics.Shader.TileMode.Repeat);
                            break;
                        case "centered":
                        default:
                            drawable.Gravity = GravityFlags.Center;
                            break;
                    }
                }

                m_mainLayout.Background = drawable;
            }

            #endregion


            m_lvButtons = new BiomeListView(this, this);

            // plHome fills the rows before the list is added to the layout; row clicks are hooked
            // later in Loading.
            plHome.PopulateCustomHome(m_lvButtons);
            m_lvButtons.DividerHeight = 0;

            LinearLayout.LayoutParams listViewLayout = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 0.7F);
            m_mainHomeLayout.AddView(m_lvButtons, listViewLayout);
            LinearLayout.LayoutParams buttonLayout = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);

            LinearLayout buttonsContainer = new LinearLayout(this);
            buttonsContainer.Orientation = Orientation.Horizontal;

            m_btnLogout = new BiomeButton(this);
            m_btnLogout.Skin(@"PageBase\pHomeBase\pHomeCustom\btn_Logout");
            m_btnLogout.Click += m_btnLogout_Click;

            m_btnSync = new BiomeButton(this);
            m_btnSync.Skin(@"PageBase\pHomeBase\pHomeCustom\btn_Sync");
            m_btnSync.Click += m_btnSync_Click;

            // Demo mode adds a third web-link button; the equal weights (0.335 each, otherwise 0.5
            // each) give every button the same share of the width.
            if (Config.GetBoolean(@"Demo"))
            {
                buttonLayout = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 0.335F);
                buttonsContainer.AddView(m_btnLogout, buttonLayout);
                buttonsContainer.AddView(m_btnSync, buttonLayout);

                m_btnWebLink = new BiomeButton(this);
                m_btnWebLink.Skin(@"PageBase\pLoginDemo\btn_WebLink");
                m_btnWebLink.Click += m_btnWebLink_Click;
                buttonsContainer.AddView(m_btnWebLink, buttonLayout);
            }
            else
            {
                buttonLayout = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 0.5F);
                buttonsContainer.AddView(m_btnLogout, buttonLayout);
                buttonsContainer.AddView(m_btnSync, buttonLayout);
            }

            LinearLayout.LayoutParams buttonContainerLayout = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 0.1F);
            m_mainHomeLayout.AddView(buttonsContainer, buttonContainerLayout);

            // The reporting object is passed to plHome.NavTo on row clicks; its persisted event
            // reuses ReportRequestComplete to confirm the request to the user.
            m_plReporting = new plReporting();
            m_plReporting.OnRequestPersisted += new plReporting.RequestPersistedDelegate(ReportRequestComplete);
        }

        /// <summary>
        /// Stores the clicked row in the page parameters, overwriting an existing value or adding
        /// one the first time, so it survives navigating away and back.
        /// </summary>
        protected virtual void RememberSelectedRow(int _rowpos)
        {
            int iSelectedRow = 0;
            if (GetPageParam<int>(ref iSelectedRow, PARM_SELECT_POS))
            {
                CurrentState.PageParameters[PARM_SELECT_POS] = _rowpos;
            }
            else
            {
                CurrentState.PageParameters.Add(PARM_SELECT_POS, _rowpos);
            }
        }

        /// <summary>
        /// Scrolls to the remembered row only when it still exists; for example, a stored 5 with
        /// only 4 rows leaves the list where it is.
        /// </summary>
        protected virtual void SetSelectedRow()
        {
            if (m_lvButtons.Count > GetSelectedRow())
            {
                m_lvButtons.SetSelection(GetSelectedRow());
            }
        }

        /// <summary>
        /// Returns 0 when no row has been remembered, so a fresh page selects the first row.
        /// </summary>
        protected virtual int GetSelectedRow()
        {
            int iSelectedRow = 0;
            GetPageParam<int>(ref iSelectedRow, PARM_SELECT_POS);
            return iSelectedRow;
        }

        #region ReportRequestComplete
        /// <summary>
        /// Acknowledge that the report request was sent
        /// </summary>
        void ReportRequestComplete(ReportRenderRequest _request)
        {
            // A null request counts as having no pull-down data and gets the complete-report
            // message.
            bool pullDownDataIncluded = false;

            if (_request != null)
            {
                pullDownDataIncluded = _request.PulldownDataIncluded;
            }

            if (pullDownDataIncluded)
            {
                BiomeMessageDialog.Show(@"Report request sent. Requested data will automatically be delivered to you in a few minutes.", @"Request Sent", BiomeMessageDialog.Buttons.OK, BiomeBaseDialog.Mode.Corral, this);
            }
            else
            {
                BiomeMessageDialog.Show(@"Report request sent. Complete report will automatically be delivered to you in a few minutes.", @"Request Sent", BiomeMessageDialog.Buttons.OK, BiomeBaseDialog.Mode.Corral, this);
            }
            // Cleared so a later DoneLoading does not confirm the same request again.
            m_reportRequest = null;
        }
        #endregion

        #endregion

        #region HANDLERS
        /// <summary>
        /// Reached from m_ivLogo_Touch on a short tap; nothing happens when no help phone is
        /// skinned.
        /// </summary>
        void m_ivLogo_Click(object sender, EventArgs e)
        {
            try
            {
                string phone = (string)SkinManager.Instance.LoadComponentValue(@"Common\Headers\txt_HelpPhone");

                if (!String.IsNullOrWhiteSpace(phone))
                {
                    // Without the permission, the call is deferred: PermissionGranted dials once
                    // the user allows it.
                    if (!HavePermission(Android.Manifest.Permission.CallPhone))
                    {
                        GetDialerPermission();
                    }
                    else
                    {
                        Dial(phone);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
        }

        /// <summary>
        /// No number is passed, so Dial reads the help phone from the skin again.
        /// </summary>
        protected override void PermissionGranted()
        {
            Dial(String.Empty);
        }

        protected override void PermissionDenied()
        {
            BiomeMessageDialog.Show(@"Please grant the CallPhone permission in order to initiate the phone call", @"Permission Required", BiomeMessageDialog.Buttons.OK, BiomeBaseDialog.Mode.Corral, this);
        }

        /// <summary>
        /// An empty or null argument makes Dial fall back to the skinned help phone.
        /// </summary>
        private void Dial(string _phone)
        {
            string phone = _phone;
            if (String.IsNullOrEmpty(_phone))
            {
                phone = (string)SkinManager.Instance.LoadComponentValue(@"Common\Headers\txt_HelpPhone");
            }

            // ActionCall places the call directly rather than opening the dialer, which is why the
            // CallPhone permission is checked first.
            var uri = Android.Net.Uri.Parse("tel:" + phone);
            var intent = new Intent(Intent.ActionCall, uri);

            m_ivLogo.Context.StartActivity(intent);
        }

        void m_btnWebLink_Click(object sender, EventArgs e)
        {
            // The demo site address comes from the DemoWeb setting, with the literal as its
            // default.
            string url = Config.GetSettingValue(@"DemoWeb", @"http://www.vendor.example");
            var uri = Android.Net.Uri.Parse(url);
            var intent = new Intent(Intent.ActionView, uri);

            this.StartActivity(intent);
        }

        /// <summary>
        /// Start a sync when a connection is available
        /// </summary>
        void m_btnSync_Click(object sender, EventArgs e)
        {
            plCore.UserInactive();

            // Without a connection the sync dialog is not opened; a skinned notice is shown
            // instead.
            if (HasConnection())
            {
                NormelorSyncProgressDialog r = new NormelorSyncProgressDialog(this, this);
                r.Show();
            }
            else
            {
                BiomeMessageDialog.Show((string)SkinManager.Instance[@"Dialog\Progress\SyncProgress\Text\txt_NoConnectionMessage"],
                    (string)SkinManager.Instance[@"Dialog\Progress\SyncProgress\Text\txt_NoConnectionCaption"], BiomeMessageDialog.Buttons.OK, BiomeBaseDialog.Mode.NonCorral, this);
            }
        }

        /// <summary>
        /// Mirrors the orientation-dependent sizing in CreateLayout and stores the new orientation
        /// in m_bPortrait.
        /// </summary>
        void pHomeCustom_OnSizeChanged(int _w, int _h, int _oldw, int _oldh, bool _bPortrait)
        {
            m_bPortrait = _bPortrait;

            m_lblUserName.Gravity = GravityFlags.Left | GravityFlags.CenterHorizontal | GravityFlags.CenterVertical;

            if (m_bPortrait)
            {
                m_ivLogo.SetScaleType(ImageView.ScaleType.FitCenter);
                m_lblUserName.Paint.TextSize = GuiUtility.ScaledInt(17, this);

            }
            else
            {
                m_ivLogo.SetScaleType(ImageView.ScaleType.FitCenter);
                m_lblUserName.Paint.TextSize = GuiUtility.ScaledInt(12, this);

            }
        }
        #endregion

        #region ANDROID OVERRIDES

        #region DISPOSE

        /// <summary>
        /// Get rid of any allocated memory
        /// </summary>
        protected override void Dispose(bool _bDisposing)
        {
            base.Dispose(_bDisposing);

            // Each resource is nulled after release so a second Dispose call skips it.
            if(m_timer != null)
            {
                m_timer.Dispose();
                m_timer = null;
            }

            if (m_lvButtons != null)
            {
                // Row bitmaps are released before the list that holds them, and their cells are
                // nulled.
                foreach (BiomeDataRow i in m_lvButtons.BiomeAdapter.DataRows)
                {
                    if (i.Cells.ContainsKey(@"COL_STANDARD_LEFT_IMAGE") && i.Cells[@"COL_STANDARD_LEFT_IMAGE"] is Bitmap)
                    {
                        ((Bitmap)i.Cells[@"COL_STANDARD_LEFT_IMAGE"]).Dispose();
                        i.Cells[@"COL_STANDARD_LEFT_IMAGE"] = null;
                    }
                }

                m_lvButtons.Dispose();
                m_lvButtons = null;
            }

            // The handler is removed before disposal so the reporting object no longer calls back
            // into this page.
            if (m_plReporting != null)
            {
                m_plReporting.OnRequestPersisted -= ReportRequestComplete;
                m_plReporting.Dispose();
                m_plReporting = null;
            }

            if (m_bmpBackground != null)
            {
                m_bmpBackground.Dispose();
                m_bmpBackground = null;
            }
        }
        #endregion
        #endregion



        protected override void Loading(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            base.Loading(sender, e);

            // Any report request returned by navigation is kept for DoneLoading to confirm.
            m_reportRequest = plNavigation.HandleReportRequestNavReturn();

            SetupRowClickListener();

            // The static flag is cleared before the lookup, so the check is not repeated even if
            // it returns nothing.
            if (m_bCheckIncrementalSave)
            {
                m_bCheckIncrementalSave = false;
                m_incrementalSavePath = MobileCoreController.GetInstance().GetIncrementalSavePath();
            }
        }

        protected override void DoneLoading(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            base.DoneLoading(sender, e);

            CheckForPasswordChanges(false);

            // The resume prompt takes priority: when an incremental save exists, a pending report
            // request is not confirmed here.
            if (m_incrementalSavePath != null)
            {
                ShowingLaunchDialog = true;
                AskUserToResumeDoc();
            }
            else if (m_reportRequest != null)
            {
                ReportRequestComplete(m_reportRequest);
            }

            SetSelectedRow();
        }

        private void AskUserToResumeDoc()
        {
            BiomeMessageDialog resumeDiag = BiomeMessageDialog.Show("Unexpected shutdown detected. Would you like to resume your previous document?", "Unexpected Shutdown",
                 BiomeMessageDialog.Buttons.YesNo, BiomeBaseDialog.Mode.Corral, this);
            // Touching outside does not dismiss the dialog, so the user must answer Yes or No.
            resumeDiag.SetCanceledOnTouchOutside(false);
            resumeDiag.PositiveEvent += ResumeDoc_PositiveEvent;
            resumeDiag.NegativeEvent += ResumeDoc_NegativeEvent;
        }

        /// <summary>
        /// Used by both resume dialogs; Yes in either one opens the saved document.
        /// </summary>
        void ResumeDoc_PositiveEvent()
        {
            plNavigation.NavToIncrementalDocSave();
        }

        /// <summary>
        /// Runs only after the user refuses twice; all incremental saves are deleted, so the prompt
        /// will not come back.
        /// </summary>
        void ResumeDoc_NegativeConfirmEvent()
        {
            ShowingLaunchDialog = false;
            FileSystem.DeleteAllIncrementalSaves();
        }

        /// <summary>
        /// The first No asks again; only a second No reaches ResumeDoc_NegativeConfirmEvent.
        /// </summary>
        void ResumeDoc_NegativeEvent()
        {
            BiomeMessageDialog resumeDiag = BiomeMessageDialog.Show("Cancelling will cause previous work to be destroyed. Would you like to resume your previous document?", "Are You Sure",
                BiomeMessageDialog.Buttons.YesNo, BiomeBaseDialog.Mode.NonCorral, this);
            resumeDiag.SetCanceledOnTouchOutside(false);
            resumeDiag.PositiveEvent += ResumeDoc_PositiveEvent;
            resumeDiag.NegativeEvent += ResumeDoc_NegativeConfirmEvent;
        }

        protected virtual void SetupRowClickListener()
        {
            m_lvButtons.OnRowClick += m_BiomeListView_OnRowClick;
        }

        /// <summary>
        /// The row position is stored before navigating so SetSelectedRow can restore it when the
        /// page is shown again.
        /// </summary>
        void m_BiomeListView_OnRowClick(Android.Views.View _clickedView, int _rowPos)
        {
            RememberSelectedRow(_rowPos);
            plHome.NavTo(this, (ScreenEntry)m_lvButtons.BiomeAdapter.GetDataRow(_rowPos).Cells[@"COL_SCREEN_ENTRY"], m_plReporting);
        }

        void m_btnLogout_Click(object sender, EventArgs e)
        {
            // Logout runs only when the user confirms with OK; Cancel leaves the session as it is.
            BiomeMessageDialog.Show((string)SkinManager.Instance[@"PageBase\pHomeBase\Dialog\txt_MessageLogout"], (string)SkinManager.Instance[@"PageBase\pHomeBase\Dialog\txt_CaptionLoggingOut"],
                BiomeMessageDialog.Buttons.OKCancel, BiomeBaseDialog.Mode.Corral, this).PositiveEvent += Logout;
        }

        /// <summary>
        /// Down starts the hold timer; Up under one second counts as a tap and dials, and any Up
        /// stops the timer, so holds between one and five seconds do nothing.
        /// </summary>
        void m_ivLogo_Touch(object sender, View.TouchEventArgs e)
        {
            switch (e.Event.Action)
            {
                case MotionEventActions.Down: m_timer.Start(); break;
                case MotionEventActions.Up: if (e.Event.EventTime - e.Event.DownTime < 1000) m_ivLogo_Click(sender, e); m_timer.Stop(); break;
            }
        }

        /// <summary>
        /// Runs on a timer thread, so the prompt is posted with RunOnUiThread; the timer is stopped
        /// first so it fires once per press.
        /// </summary>
        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            m_timer.Stop();

            // If the screen is off when the hold time ends, the prompt is skipped.
            PowerManager pwr = (PowerManager)GetSystemService(PowerService);
            if(pwr.IsScreenOn)
                RunOnUiThread(() =>
                {
                    BiomeMessageDialog.Show("Send logs to support?\r\n\r\n" + MobileCoreController.GetInstance().CurrentInfo, @"Send Logs", BiomeMessageDialog.Buttons.YesNo, BiomeBaseDialog.Mode.Corral, this)
                        .PositiveEvent += () => SendLogs();
                });
        }

        void SendLogs()
        {
            plHome.SendLogs(this);
        }


        /// <summary>
        /// Refreshes the user name each time the page comes back into view.
        /// </summary>
        protected override void SwappingIn_proc()
        {
            base.SwappingIn_proc();
            plLoginPopulator.PopulateUserName(m_lblUserName);
        }
    }
}
