/*
 * Asks the user whether to grant, defer or deny a caching request held in a shared CachingStatus,
 * and then shows the progress of that caching. Show first posts a call to Hide on the UI thread.
 * It then builds a dialog bound to the status and the activity, registers it as the static
 * instance and posts its display to the UI thread. The three buttons write the user's choice into
 * the status. OK, or a status change seen by the poll, switches the dialog from prompt mode to
 * syncing mode. A BiomeTimer created with 100 runs TimerOnElapsed, which posts view changes
 * through RunOnUiThread. Before syncing it watches the caching state. During syncing it updates
 * the progress bar and the elapsed time, and it dismisses the dialog once caching is Complete.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using Android.Views;
using Android.Util;
using NorreRex.UI.Helpers;
using Android.Runtime;
using Android.OS;
using NorreRex.Helpers;
using NorreRex.Controllers;
using NorreRex.Application;
using NorreRex.UI.ControlLayer.Skinning;
using Android.Content.Res;
using NorreRex.Local.Enums;
using NorreRex.Local.Objects;

namespace NorreRex.UI.InterfaceLayer.Dialogs
{
    public class BiomePulldownLockoutDialog : BiomeBaseDialog
    {

        private TextView m_txtTitle;
        private TextView m_txtMessage;
        private TextView m_txtTimer;
        private BiomeProgressBar m_progressBar;
        private LinearLayout m_progressLayout;
        private BiomeTimer m_timer;
        private bool m_bDisposed;
        private DateTime m_dtStart;
        private BiomeButtonBase m_btnOk;
        private BiomeButtonBase m_btnRemindLater;
        private BiomeButtonBase m_btnCancel;
        
        const string REMIND_BUTTON_SKIN_PATH = "Dialog\\PulldownLockout\\Button\\btn_RemindLater";
        const string OK_BUTTON_SKIN_PATH = "Dialog\\PulldownLockout\\Button\\btn_Ok";
        const string CANCEL_BUTTON_SKIN_PATH = "Dialog\\PulldownLockout\\Button\\btn_Cancel";
        
        protected Activity m_CurrentActivity;
        private Context m_Context;
        private CachingStatus m_status;
        private bool m_bSyncing = false;

        /// <summary>
        /// The most recently registered dialog. IsActive, Hide, OnConfirmWait and OnConfirmCancel
        /// all act through this field, not through a particular dialog object.
        /// </summary>
        private static BiomePulldownLockoutDialog m_instance = null;

        public static bool IsActive()
        {
            return m_instance != null;

        }

        /// <summary>
        /// The elapsed time last put on the timer label, in mm:ss form. Each tick compares against
        /// it, so the label only changes when the text does, at most once a second.
        /// </summary>
        string m_strTime = "00:00";

        public BiomePulldownLockoutDialog(Context context) : base(context)
        {
            m_Context = context;
            Initialize();
        }

        public BiomePulldownLockoutDialog(Context context, int _theme) : base(context, _theme)
        {
            m_Context = context;
            Initialize();
        }

        private void Initialize()
        {
            DialogMode = Mode.ReadOnly;

        }

        /// <summary>
        /// Show sets m_CurrentActivity and m_status before calling this. The progress bar is built
        /// with the activity, and the timer started at the end reads the status on every tick.
        /// </summary>
        private void CreateViews()
        {


            m_mainLayout.Orientation = Orientation.Vertical;
            m_mainLayout.SetHorizontalGravity(GravityFlags.Center);
            m_mainLayout.SetPadding(Helpers.GuiUtility.ScaledInt(10, m_Context), Helpers.GuiUtility.ScaledInt(10, m_Context), Helpers.GuiUtility.ScaledInt(10, m_Context), Helpers.GuiUtility.ScaledInt(10, m_Context));

            m_txtTitle = new TextView(m_Context);
            m_txtTitle.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
            m_txtTitle.SetTextSize(ComplexUnitType.Dip, Helpers.GuiUtility.GetFontSizeAsDP(12, m_Context));
            m_txtTitle.Gravity = GravityFlags.Center;

            LinearLayout.LayoutParams paramWeightLayoutFillHorizontal = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
            m_mainLayout.AddView(m_txtTitle, paramWeightLayoutFillHorizontal);

            m_txtMessage = new TextView(m_Context);
            m_txtMessage.SetTextSize(ComplexUnitType.Dip, Helpers.GuiUtility.GetFontSizeAsDP(12, m_Context));
            m_txtTitle.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
            m_txtMessage.Gravity = GravityFlags.Center;

            LinearLayout.LayoutParams paramRelativeLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
            m_mainLayout.AddView(m_txtMessage, paramRelativeLayoutParams);

            m_progressLayout = new LinearLayout(m_Context);
            // The progress row, and the timer label below, stay hidden until
            // DisableButtonsAndStartSyncing shows them.
            m_progressLayout.Visibility = ViewStates.Gone;
            m_progressLayout.Orientation = Orientation.Horizontal;
            var padding = Helpers.GuiUtility.ScaledInt(10, m_Context);
            m_progressLayout.SetPadding(padding, padding, padding, padding);

            // One parameters object is shared by all three buttons: a scaled width of 180 and a
            // scaled top margin of 15.
            LinearLayout.LayoutParams paramButtonLayout = new LinearLayout.LayoutParams(Helpers.GuiUtility.ScaledInt(180, m_Context), LinearLayout.LayoutParams.WrapContent);
            paramButtonLayout.TopMargin = Helpers.GuiUtility.ScaledInt(15, m_Context);

            m_mainLayout.AddView(m_progressLayout, paramRelativeLayoutParams);

            m_progressBar = new BiomeProgressBar(m_Context, m_CurrentActivity);
            m_progressBar.ShowText = false;
            LinearLayout.LayoutParams paramProgressBarLayout = new LinearLayout.LayoutParams(Helpers.GuiUtility.ScaledInt(250, m_Context), Helpers.GuiUtility.ScaledInt(50, m_Context));
            m_progressLayout.AddView(m_progressBar, paramProgressBarLayout);

            //create  ok button
            m_btnOk = new BiomeButtonBase(Context);
            m_btnOk.Skin(OK_BUTTON_SKIN_PATH);
            m_mainLayout.AddView(m_btnOk, paramButtonLayout);
            m_btnOk.Click += new EventHandler(btnOk_Click);

            
            //create  wait button
            m_btnRemindLater = new BiomeButtonBase(Context);
            m_btnRemindLater.Skin(REMIND_BUTTON_SKIN_PATH);
            m_mainLayout.AddView(m_btnRemindLater, paramButtonLayout);
            m_btnRemindLater.Click += new EventHandler(btnWait_Click);

            //create  cancel button
            m_btnCancel = new BiomeButtonBase(Context);
            m_btnCancel.Skin(CANCEL_BUTTON_SKIN_PATH);
            m_mainLayout.AddView(m_btnCancel, paramButtonLayout);
            m_btnCancel.Click += new EventHandler(btnCancel_Click);

            m_txtTimer = new TextView(m_Context);
            m_txtTimer.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
            m_txtTimer.SetTextSize(ComplexUnitType.Dip, Helpers.GuiUtility.GetFontSizeAsDP(12, m_Context));
            m_txtTimer.Gravity = GravityFlags.Left;
            m_txtTimer.Text = m_strTime;
            m_txtTimer.Visibility = ViewStates.Gone;

            m_mainLayout.AddView(m_txtTimer, paramWeightLayoutFillHorizontal);

            SetColors();

            // The timer is created and enabled last, after every view it touches exists.
            m_timer = new BiomeTimer(100);
            m_timer.Elapsed += TimerOnElapsed;
            m_timer.Enabled = true;
        }
        /// <summary>
        /// Switches from prompt mode to syncing mode. It records the start time used for the
        /// elapsed-time label, replaces the buttons with the progress row and the timer, and
        /// rewrites the message. Setting m_bSyncing at the end sends later ticks into the progress
        /// branch.
        /// </summary>
        private void DisableButtonsAndStartSyncing()
        {
            m_dtStart = DateTime.Now;
            m_btnOk.Visibility = ViewStates.Gone;
            m_btnRemindLater.Visibility = ViewStates.Gone;
            m_btnCancel.Visibility = ViewStates.Gone;
            m_progressLayout.Visibility = ViewStates.Visible;
            m_txtTimer.Visibility = ViewStates.Visible;
            m_progressBar.Enabled = true;
            string strPrompt = (string)SkinManager.Instance.LoadComponentValue("Dialog\\PulldownLockout\\Text\\txt_MessageSync");
            // The status's ProcessCount fills the {0} slot. A skin text of "Syncing {0} items"
            // with a count of 42 gives "Syncing 42 items".
            m_txtMessage.Text = string.Format(strPrompt, m_status.ProcessCount);
            m_progressBar.SetupProgressBar(0, 100, 2);
            m_progressBar.NoPulse = true;
            m_progressBar.ShowText = true;
            m_progressBar.SetTextSize(ComplexUnitType.Dip, 14);
            m_progressBar.StartTimer();
            m_bSyncing = true;
        }

        
        /// <summary>
        /// Disabling the timer before dismissing stops further ticks from touching the dismissed
        /// views.
        /// </summary>
        private void StopSyncing()
        {
            m_bSyncing = false;
            m_timer.Enabled = false;
            this.Dismiss();
        }

        private void TimerOnElapsed(object sender)
        {
            try
            {
                if (m_bSyncing)
                {
                    m_progressBar.Min = 0;
                    // Example: a ProcessCount of 0 gives a Max of 1, so a ProcessPosition of 0
                    // shows as 0 of 1.
                    m_progressBar.Max = (int)Math.Max(m_status.ProcessCount,1); //Set min to 1, this is needed to prevent a divide by zero later on
                    m_progressBar.Progress = (int)m_status.ProcessPosition;
                    // The mm format is the TimeSpan minutes component and the colon is escaped. 75
                    // seconds gives "01:15", while 61 minutes and 5 seconds gives "01:05", because
                    // whole hours are dropped.
                    string strTemp = (DateTime.Now - m_dtStart).ToString(@"mm\:ss");
                    if (strTemp != m_strTime)
                    {
                        m_strTime = strTemp;
                        // The posted action reads m_strTime when it runs, not strTemp, so it shows
                        // the latest value stored.
                        m_CurrentActivity.RunOnUiThread(() =>
                        {
                            m_txtTimer.Text = m_strTime;
                        });
                    }
                    // On Complete, the bar is set to the full count before the stop is posted to
                    // the UI thread.
                    if (m_status.CachingState == Local.Enums.CachingState.Complete)
                    {
                        m_progressBar.Progress = (int)m_status.ProcessCount;
                        m_CurrentActivity.RunOnUiThread(() =>
                        {
                            StopSyncing();                            
                        });
                    }
                }
                else
                {
                    // Any caching state other than Started, set by code outside this dialog,
                    // switches the dialog into syncing mode without a button press.
                    if (m_status.CachingState != Local.Enums.CachingState.Started)
                    {
                        m_CurrentActivity.RunOnUiThread(() =>
                        {
                            DisableButtonsAndStartSyncing();
                        });
                    }

                }
            }
            catch (Exception ex)
            {
                // Exceptions from a tick are logged here, so they do not leave the timer callback.
                TraceFileHelper.Exception(ex);
            }
        }

        /// <summary>
        /// OK records Granted and switches to syncing at once, without waiting for a tick.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            m_status.UserPermission = CachingUserPermission.Granted;
            DisableButtonsAndStartSyncing();
        }

        private void btnWait_Click(object sender, EventArgs e)
        {
            // Skin texts that come back null fall back to the built-in English prompt and caption
            // below.
            string strPrompt = (string)SkinManager.Instance.LoadComponentValue("Dialog\\PulldownLockout\\Text\\txt_ConfirmWaitMessage");
            string strCaption = (string)SkinManager.Instance.LoadComponentValue("Dialog\\PulldownLockout\\Text\\txt_ConfirmWaitCaption");
            if (strPrompt == null)
            {
                strPrompt = "By selecting yes you will be reminded again to download this data in a few minutes. Is this what you want?";
            }
            if (strCaption == null)
            {
                strCaption = "Remind Later?";
            }

            // Only the Yes answer (PositiveEvent) records Deferred and hides the dialog. No leaves
            // the prompt as it is.
            BiomeMessageDialog.Show(strPrompt, strCaption, BiomeMessageDialog.Buttons.YesNo, m_Context).PositiveEvent += OnConfirmWait;


        }

        /// <summary>
        /// Hide here resolves to this class's static Hide, which dismisses, disposes and
        /// unregisters the registered instance.
        /// </summary>
        private void OnConfirmWait()
        {
            m_status.UserPermission = CachingUserPermission.Deferred;
            Hide();
        }

        /// <summary>
        /// Same confirmation pattern as Remind Later, but a Yes records Denied.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            string strPrompt = (string)SkinManager.Instance.LoadComponentValue("Dialog\\PulldownLockout\\Text\\txt_ConfirmCancelMessage");
            string strCaption = (string)SkinManager.Instance.LoadComponentValue("Dialog\\PulldownLockout\\Text\\txt_ConfirmCancelCaption");
            if (strPrompt == null)
            {
                strPrompt = "Cancel your request for data and all future reminders?";
            }
            if (strCaption == null)
            {
                strCaption = "Cancel Request?";
            }
            BiomeMessageDialog.Show(strPrompt, strCaption, BiomeMessageDialog.Buttons.YesNo, m_Context).PositiveEvent += OnConfirmCancel;
            
        }

        private void OnConfirmCancel()
        {
            m_status.UserPermission = CachingUserPermission.Denied;
            Hide();
        }

        /// <summary>
        /// Uses the base dialog's text and shadow settings. The shadow is offset by the radius on x
        /// and twice the radius on y: a radius of 2 gives blur 2, dx 2 and dy 4.
        /// </summary>
        private void SetColors()
        {
            m_txtTitle.SetTextColor(m_textColor);
            m_txtTitle.SetShadowLayer(m_textShadowRadius, m_textShadowRadius, m_textShadowRadius * 2, m_textShadowColor);


            m_txtMessage.SetTextColor(m_textColor);
            m_txtMessage.SetShadowLayer(m_textShadowRadius, m_textShadowRadius, m_textShadowRadius * 2, m_textShadowColor);

            m_txtTimer.SetTextColor(m_textColor);
            m_txtTimer.SetShadowLayer(m_textShadowRadius, m_textShadowRadius, m_textShadowRadius * 2, m_textShadowColor);



        }

        /// <summary>
        /// Back is ignored. Together with SetCanceledOnTouchOutside(false), neither Back nor an
        /// outside touch closes this dialog.
        /// </summary>
        public override void OnBackPressed()
        {

        }

        /// <summary>
        /// Returns the dialog even if posting its display fails, since that failure is only logged.
        /// Returns null when any other step throws.
        /// </summary>
        public static BiomePulldownLockoutDialog Show(CachingStatus _status, Activity _currentActivity)
        {
            try
            {
                //hide any outstanding dialogs
                _currentActivity.RunOnUiThread(() =>
                {
                   Hide();
                });


                
                BiomePulldownLockoutDialog dialog = new BiomePulldownLockoutDialog(_currentActivity);
                dialog.m_CurrentActivity = _currentActivity;
                dialog.m_status = _status;
                dialog.SetCanceledOnTouchOutside(false);

                // Registered before the views are built, so Hide and IsActive refer to this dialog
                // from here on.
                m_instance = dialog;

                dialog.CreateViews();

                // Title and message texts come from the skin, with no fallback text here.
                string strTitle = (string)SkinManager.Instance.LoadComponentValue("Dialog\\PulldownLockout\\Text\\txt_Title");
                
                dialog.m_txtTitle.Text = strTitle;

                string strMessage = (string)SkinManager.Instance.LoadComponentValue("Dialog\\PulldownLockout\\Text\\txt_Message");
                dialog.m_txtMessage.Text = strMessage;
                

                try
                {
                    _currentActivity.RunOnUiThread(() =>
                    {
                        dialog.Show(0, -1);
                    });

                }
                catch (Exception ex)
                {
                    TraceFileHelper.Exception(ex);
                }

                return dialog;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception("Failed to show loading dialog.");
                TraceFileHelper.Exception(ex);
            }
            return null;
        }

        /// <summary>
        /// The guard flag makes the teardown run once. The poll timer goes first so no tick runs
        /// against freed views, then the progress bar's own timer and the bar, and the activity
        /// reference is dropped. Errors are logged, and base.Dispose still runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (!m_bDisposed)
                {
                    m_bDisposed = true;
                    if (m_timer != null)
                    {
                        m_timer.Stop();
                        m_timer.Dispose();
                        m_timer = null;
                    }
                    if(m_progressBar != null)
                    {
                        m_progressBar.StopTimer();
                                              
                        m_progressBar.Dispose();
                        m_progressBar = null;

                    }

                    if (m_CurrentActivity != null)
                    {
                        m_CurrentActivity = null;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
            base.Dispose(disposing);
        }       
                
        /// <summary>
        /// Does nothing when no dialog is registered. Exceptions from Dismiss or Dispose are
        /// swallowed.
        /// </summary>
        public static void Hide()
        {
            if (m_instance != null)
            {
                try
                {
                    m_instance.Dismiss();
                    m_instance.Dispose();
                    m_instance = null;
                }
                catch { }
            }
        }


    }
}
