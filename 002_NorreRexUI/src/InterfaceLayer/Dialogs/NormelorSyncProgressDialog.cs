/*
 * Shows a read-only dialog that reports sync progress in five rows: request, data download,
 * processing, incoming media and outgoing data. Show starts the sync on a background worker
 * through plCore.CacheOnNextTick and starts a one-second BiomeTimer. Each tick is posted to the UI
 * thread, where SetStatus reads the caching state and queue counts from MobileCoreController's
 * SyncStatus, rewrites the status line and updates each row. In each row, either the spinner or
 * the check image is visible, and a BiomeProgressBar shows a percentage. The fields m_running and
 * m_bDisposed are shared between the timer thread and the UI thread; once they show the dialog is
 * shut down or disposed, ticks stop updating views. Hide, Dismiss and the OK button all lead to
 * Shutdown, which stops the timers and disposes the dialog.
 */
using System;
using System.Collections.Generic;

using NorreRex.UI.Helpers;

using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views.InputMethods;
using Android.Widget;

using System.Diagnostics;

using NorreRex.Helpers;
using NorreRex.Local.Enums;
using NorreRex.UI.PresentationLayer;
using NorreRex.Application;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.Controllers;
using Android.Graphics.Drawables;
using Java.IO;
using Android.Views;
using Android.App;

namespace NorreRex.UI.InterfaceLayer.Dialogs
{
    /// <summary>
    /// Builds all of its content into the inherited m_mainLayout from the constructor. Every view
    /// field is therefore set before Show runs, and Dispose sets the fields back to null.
    /// </summary>
    public class NormelorSyncProgressDialog : BiomeBaseDialog
    {
        /// <summary>
        /// Created in Show with a 1000 ms auto-reset interval, and set to null whenever it is
        /// stopped. The null check in tmr_Elapsed therefore also means the timer has already been
        /// torn down.
        /// </summary>
        BiomeTimer m_Timer;
        /// <summary>
        /// True from Show until Shutdown. Ticks, UpdateProgress and UpdateDownloadingMediaBar do
        /// nothing while it is false. Shutdown clears it first, so a second Shutdown call does
        /// nothing.
        /// </summary>
        bool m_running = false;
        LinearLayout m_layoutButtons;
        BiomeButtonBase m_okay;
        BiomeButtonBase m_cancel;
        TextView m_txtStatus;
        TextView m_txtRequest;
        TextView m_txtDownloading;
        TextView m_txtProcessing;
        TextView m_txtInMedia;
        TextView m_txtOut;
        TextView m_txtRetry;
        /// <summary>
        /// One spinner per row. It shares a FrameLayout with the row's check image, and the update
        /// methods show one of the two and hide the other.
        /// </summary>
        ProgressBar m_indicatorRequest;
        ProgressBar m_indicatorDownloading;
        ProgressBar m_indicatorProcessing;
        ProgressBar m_indicatorInMedia;
        ProgressBar m_indicatorOut;
        /// <summary>
        /// One bar per row. The update methods write Progress as a whole-number percentage, where 0
        /// means starting and 100 means complete.
        /// </summary>
        BiomeProgressBar m_proBarRequest;
        BiomeProgressBar m_proBarDownloading;
        BiomeProgressBar m_proBarProcessing;
        BiomeProgressBar m_proBarInMedia;
        BiomeProgressBar m_proBarOut;
        /// <summary>
        /// Check images for the five rows. Each is created invisible, so the spinner shows first,
        /// and becomes visible when its row is marked complete.
        /// </summary>
        SimpleImageView m_imgRequest;
        SimpleImageView m_imgDownloading;
        SimpleImageView m_imgProcessing;
        SimpleImageView m_imgInMedia;
        SimpleImageView m_imgOut;
        /// <summary>
        /// Loaded once from the skin in CreateViews and assigned to all five check images. Dispose
        /// releases it after the images.
        /// </summary>
        Bitmap m_bmpCheck;//default null

        /// <summary>
        /// Number of dots GetSyncText appends on its next call. It cycles through 1, 2, 3, 4 and
        /// back to 1.
        /// </summary>
        private int m_count = 1;
        /// <summary>
        /// Skin name and image path applied to the OK button by SetButtons and OkaySkinPath.
        /// </summary>
        private String m_okaySkinImagePath = "Common\\Buttons\\Images\\img_X";
        private String m_okaySkinName = "Blue";
        private String m_skinPath = "Dialog\\Progress\\TypeSet\\";
        static int display;
        public delegate void CancelDelegate();
        public event CancelDelegate OnCancel;
        /// <summary>
        /// Re-read from the activity's WindowManager in CreateViews and in SetButtons. Its height
        /// and width decide whether the portrait or the landscape layout is built.
        /// </summary>
        private Display m_display;
        private List<BiomeButtonBase> m_Buttons;

        /// <summary>
        /// List of buttons made by SetButtons. The constructor always reaches SetButtons through
        /// CreateViews, so the list exists once construction finishes.
        /// </summary>
        public List<BiomeButtonBase> Buttons { get { return m_Buttons; } }
        /// <summary>
        /// Reapplies the skin stored in m_okaySkinName and m_okaySkinImagePath to m_okay. It needs
        /// m_okay, which SetButtons creates only for ButtonType.OK.
        /// </summary>
        public void OkaySkinPath(string _skinName, string _imagePath)
        {
            m_okay.Skin(m_okaySkinName, m_okaySkinImagePath);
        }

        /// <summary>
        /// Context for every view the dialog creates, and the target of RunOnUiThread in
        /// UpdateProgress. Shutdown and Dispose set it to null, after which UpdateProgress posts
        /// nothing.
        /// </summary>
        protected Activity m_CurrentActivity;

        /// <summary>
        /// The activity must be stored before CreateViews runs, because CreateViews reads its
        /// WindowManager and uses it to construct every view.
        /// </summary>
        public NormelorSyncProgressDialog(Context context, Activity _currentActivity)
            : base(context)
        {
            m_CurrentActivity = _currentActivity;
            this.DialogMode = BiomeBaseDialog.Mode.ReadOnly;
            CreateViews();
        }


        /// <summary>
        /// The order matters. The dialog is shown and primed with the Started state, then the sync
        /// is kicked off. m_running is set before the timer is created, so ticks pass the m_running
        /// check in tmr_Elapsed instead of tearing the timer down.
        /// </summary>
        public override void Show()
        {
            base.Show(0f, -1f);
            // Runs on the calling thread. It passes Started explicitly for the status text, which
            // shows "synchronizing" with dots, but the rows still read the live SyncStatus.
            SetStatus(CachingState.Started);
            BiomeBackgroundWorker bw = new BiomeBackgroundWorker();
            bw.DoWork += SyncNowDoWork;
            // The caching call runs on a worker thread so that Show returns without waiting for
            // it.
            bw.RunWorkerAsync();//let's stop blocking
            // Must be true before the timer starts, otherwise the first tick takes the else branch
            // in tmr_Elapsed and disposes the timer.
            m_running = true;
            tmr_Elapsed(this);
            // One tick per second. AutoReset keeps it firing until tmr_Elapsed or Dispose stops
            // it, and each tick reaches UpdateProgress.
            m_Timer = new BiomeTimer(1000);
            m_Timer.Elapsed += tmr_Elapsed;
            m_Timer.AutoReset = true;
            m_Timer.Start();
            // Starts each progress bar's own timer, separately from m_Timer. Shutdown stops them
            // through StopTimers.
            StartTimers();
        }
        /// <summary>
        /// Runs on the worker thread. It only asks the core to cache on its next tick. The dialog
        /// learns the outcome solely by polling SyncStatus on the timer.
        /// </summary>
        private void SyncNowDoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {//BackgroundWorker always needs a function
            plCore.CacheOnNextTick();
        }

        /// <summary>
        /// Each bar is null-checked because Dispose sets the bar fields to null.
        /// </summary>
        void StartTimers()
        {
            if (m_proBarDownloading != null)
                m_proBarDownloading.StartTimer();
            if (m_proBarInMedia != null)
                m_proBarInMedia.StartTimer();
            if (m_proBarOut != null)
                m_proBarOut.StartTimer();
            if (m_proBarProcessing != null)
                m_proBarProcessing.StartTimer();
            if (m_proBarRequest != null)
                m_proBarRequest.StartTimer();
        }
        /// <summary>
        /// Called from Shutdown. Dispose stops each bar's timer again before disposing that bar.
        /// </summary>
        void StopTimers()
        {
            if (m_proBarDownloading != null)
                m_proBarDownloading.StopTimer();
            if (m_proBarInMedia != null)
                m_proBarInMedia.StopTimer();
            if (m_proBarOut != null)
                m_proBarOut.StopTimer();
            if (m_proBarProcessing != null)
                m_proBarProcessing.StopTimer();
            if (m_proBarRequest != null)
                m_proBarRequest.StopTimer();
        }

        /// <summary>
        /// Set at the start of the disposing body and never reset. SetStatus and tmr_Elapsed check
        /// it so that ticks arriving late leave disposed views alone.
        /// </summary>
        bool m_bDisposed = false;
        /// <summary>
        /// Runs its body only once, guarded by m_bDisposed, and sets each field to null after
        /// disposing it so that the null checks elsewhere skip them. Any exception is logged, so
        /// base.Dispose still runs on every call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            try
            { // cannot throw OBjectDisposedException
                if (!m_bDisposed)
                {
                    m_bDisposed = true;
                    // The timer is stopped before it is disposed, so no tick can start while the
                    // views below are being released.
                    if (m_Timer != null)
                    {
                        m_Timer.Stop();
                        m_Timer.Dispose();
                        m_Timer = null;
                    }
                    if (m_imgDownloading != null)
                    {
                        m_imgDownloading.Dispose();
                        m_imgDownloading = null;
                    }
                    if (m_imgInMedia != null)
                    {
                        m_imgInMedia.Dispose();
                        m_imgInMedia = null;
                    }
                    if (m_imgOut != null)
                    {
                        m_imgOut.Dispose();
                        m_imgOut = null;
                    }
                    if (m_imgProcessing != null)
                    {
                        m_imgProcessing.Dispose();
                        m_imgProcessing = null;
                    }
                    if (m_imgRequest != null)
                    {
                        m_imgRequest.Dispose();
                        m_imgRequest = null;
                    }
                    // The shared bitmap is released only after all five images that display it
                    // have been disposed.
                    if (m_bmpCheck != null)
                    {
                        m_bmpCheck.Dispose();
                        m_bmpCheck = null;
                    }
                    if (m_indicatorDownloading != null)
                    {
                        m_indicatorDownloading.Dispose();
                        m_indicatorDownloading = null;
                    }
                    if (m_indicatorInMedia != null)
                    {
                        m_indicatorInMedia.Dispose();
                        m_indicatorInMedia = null;
                    }
                    if (m_indicatorOut != null)
                    {
                        m_indicatorOut.Dispose();
                        m_indicatorOut = null;
                    }
                    if (m_indicatorProcessing != null)
                    {
                        m_indicatorProcessing.Dispose();
                        m_indicatorProcessing = null;
                    }
                    if (m_indicatorRequest != null)
                    {
                        m_indicatorRequest.Dispose();
                        m_indicatorRequest = null;
                    }
                    // Each progress bar's own timer is stopped before the bar is disposed.
                    if (m_proBarDownloading != null)
                    {
                        m_proBarDownloading.StopTimer();
                        m_proBarDownloading.Dispose();
                        m_proBarDownloading = null;
                    }
                    if (m_proBarInMedia != null)
                    {
                        m_proBarInMedia.StopTimer();
                        m_proBarInMedia.Dispose();
                        m_proBarInMedia = null;
                    }
                    if (m_proBarOut != null)
                    {
                        m_proBarOut.StopTimer();
                        m_proBarOut.Dispose();
                        m_proBarOut = null;
                    }
                    if (m_proBarProcessing != null)
                    {
                        m_proBarProcessing.StopTimer();
                        m_proBarProcessing.Dispose();
                        m_proBarProcessing = null;
                    }
                    if (m_proBarRequest != null)
                    {
                        m_proBarRequest.StopTimer();
                        m_proBarRequest.Dispose();
                        m_proBarRequest = null;
                    }
                    // With the activity set to null, any UpdateProgress call still in flight posts
                    // nothing.
                    m_CurrentActivity = null;

                }

            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
            // Runs even when the body was skipped or threw.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds one row to m_mainLayout. The row is a horizontal layout with a FrameLayout holding
        /// the spinner and check image on the left, and a vertical column holding the label above
        /// the bar on the right.
        /// </summary>
        protected void AddDataControls(ProgressBar _spinner, SimpleImageView _imgProgress, TextView _text, BiomeProgressBar _progress)
        {
            // Horizontal weights 1 and 4 give the spinner frame 1/(1+4) = 20% of the row width and
            // the label-and-bar column 80%.
            LinearLayout.LayoutParams spinnerParams = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 1);
            LinearLayout.LayoutParams containerParams = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 4);
            // The same textviewParams instance is used for both the label and the bar, so with
            // height 0 and weight 1.6 each they split the column height evenly. barParams sizes
            // the whole row in the main layout.
            LinearLayout.LayoutParams textviewParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 1.6f);
            LinearLayout.LayoutParams barParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 1.6f);
            barParams.BottomMargin = GuiUtility.ScaledInt(8, base.Context);
            LinearLayout layoutIndicators = new LinearLayout(m_CurrentActivity);
            layoutIndicators.Orientation = Orientation.Horizontal;
            // Each row has height 0 and weight 1.6, so the rows share the vertical space of
            // m_mainLayout in proportion to the status line (1) and the headings (0.8).
            m_mainLayout.AddView(layoutIndicators, barParams);

            FrameLayout spinnerFrame = new FrameLayout(m_CurrentActivity);
            layoutIndicators.AddView(spinnerFrame, spinnerParams);
            // FrameLayout stacks its children in the same spot, drawing the image over the
            // spinner. The update methods make exactly one of them visible.
            spinnerFrame.AddView(_spinner);
            spinnerFrame.AddView(_imgProgress);


            // The label and bar are stacked vertically inside the 80% column.
            LinearLayout layoutProgress = new LinearLayout(m_CurrentActivity);
            layoutProgress.Orientation = Orientation.Vertical;
            layoutIndicators.AddView(layoutProgress, containerParams);

            layoutProgress.AddView(_text, textviewParams);
            layoutProgress.AddView(_progress, textviewParams);
        }

        /// <summary>
        /// Portrait means height is greater than width. Portrait gets bold section headings and
        /// short row labels, while landscape gets no headings and labels of the form "heading -
        /// label". If width equals height, neither branch runs, so no headings are added and the
        /// row labels get no text from these branches.
        /// </summary>
        protected void CreateViews()
        {
            // The bitmap is loaded before the rows are built, because each check image is given it
            // at creation.
            m_bmpCheck = (Bitmap)SkinManager.Instance.LoadComponentValue("Dialog\\Sync\\Image\\img_Check");
            // Both dimensions are read once here. Every portrait/landscape branch below compares
            // the same pair of values.
            m_display = m_CurrentActivity.WindowManager.DefaultDisplay;
            int heightOfDisplay = m_display.Height;
            int widthOfDisplay = m_display.Width;

            // Vertical weights are 1 for the status line, 0.8 for a heading and 1.6 for a row. In
            // portrait the total is 1 + 0.8 + 3×1.6 + 0.8 + 1.6 + 0.8 + 1.6 = 11.4, so the status
            // line gets 1/11.4 of the weighted height. In landscape the total is 1 + 5×1.6 = 9.
            // The button row has a fixed height and takes no share.
            LinearLayout.LayoutParams textViewParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 1);
            LinearLayout.LayoutParams descriptionTextViewParamsPortrait = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, .8F);
            LinearLayout.LayoutParams descriptionTextViewParamsLandscape = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, .8F);
            LinearLayout.LayoutParams innerDescriptionTextViewParams = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 1);


            // Everything below is added in order to this vertical layout, so the order of the
            // AddView calls is the order on screen.
            m_mainLayout.Orientation = Orientation.Vertical;
            m_mainLayout.SetHorizontalGravity(GravityFlags.Center);

            // Horizontal padding of 15 units and bottom padding of 3, scaled by
            // GuiUtility.ScaledInt. There is no top padding.
            m_mainLayout.SetPadding(GuiUtility.ScaledInt(15, m_CurrentActivity), 0, GuiUtility.ScaledInt(15, base.Context), GuiUtility.ScaledInt(3, base.Context));

            // Status
            m_txtStatus = new TextView(m_CurrentActivity);
            // Placeholder text from the skin. The first SetStatus call replaces it.
            m_txtStatus.Text = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Sync\\Text\\txt_SyncStatus");
            m_txtStatus.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
            SetupDefaultLabel(m_txtStatus);
            m_txtStatus.Gravity = (GravityFlags.Center);
            m_txtStatus.SetTextSize(ComplexUnitType.Dip, 16);
            m_txtStatus.SetBackgroundColor(Android.Graphics.Color.Beige);
            // The status line is the first child, above all headings and rows.
            m_mainLayout.AddView(m_txtStatus, textViewParams);

            // Incoming Data Text
            if (heightOfDisplay > widthOfDisplay)
            {
                // The heading sits alone in a horizontal layout whose child has weight 1, so it
                // spans the full width.
                LinearLayout txtLayout = new LinearLayout(m_CurrentActivity);
                txtLayout.Orientation = Orientation.Horizontal;
                m_mainLayout.AddView(txtLayout, descriptionTextViewParamsLandscape);

                TextView txtIncomingHeading = new TextView(m_CurrentActivity);
                txtIncomingHeading.Gravity = GravityFlags.Left;
                txtIncomingHeading.Text = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Sync\\Text\\txt_IncomingData");
                txtIncomingHeading.SetTextSize(ComplexUnitType.Dip, 14);
                SetupDefaultLabel(txtIncomingHeading);
                txtIncomingHeading.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
                txtLayout.AddView(txtIncomingHeading, innerDescriptionTextViewParams);
            }


            // Request
            m_indicatorRequest = new ProgressBar(m_CurrentActivity);

            // Invisible until UpdateRequestBar marks the request phase complete.
            m_imgRequest = new SimpleImageView(m_CurrentActivity);
            m_imgRequest.SetImageBitmap(m_bmpCheck);
            m_imgRequest.Visibility = ViewStates.Invisible;

            m_txtRequest = new TextView(m_CurrentActivity);
            SetupDefaultLabel(m_txtRequest);
            // The portrait and landscape label texts are set only in these two branches; the
            // square case is covered in the CreateViews summary.
            if (heightOfDisplay > widthOfDisplay)
            {
                m_txtRequest.Text = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Sync\\Text\\txt_Requesting");
            }
            else if (widthOfDisplay > heightOfDisplay)
            {
                m_txtRequest.Text = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Sync\\Text\\txt_IncomingData") +
                                    " - " +
                                     (String)SkinManager.Instance.LoadComponentValue("Dialog\\Sync\\Text\\txt_Requesting");
            }
            m_txtRequest.SetTextSize(ComplexUnitType.Dip, 14);

            m_proBarRequest = new BiomeProgressBar(m_CurrentActivity, m_CurrentActivity);
            // The Request and Downloading bars are set up with the same arguments. The InMedia and
            // Out bars use 1 as the third argument instead of 2.
            m_proBarRequest.SetupProgressBar(0, 100, 2);
            m_proBarRequest.NoPulse = true;
            m_proBarRequest.SetTextSize(Android.Util.ComplexUnitType.Dip, 14);
            this.AddDataControls(m_indicatorRequest, m_imgRequest, m_txtRequest, m_proBarRequest);

            // Downloading
            m_indicatorDownloading = new ProgressBar(m_CurrentActivity);
            // Same pattern as the request row: the check image stays hidden until
            // UpdateDownloadingBar reaches its complete branch.
            m_imgDownloading = new SimpleImageView(m_CurrentActivity);
            m_imgDownloading.SetImageBitmap(m_bmpCheck);
            m_imgDownloading.Visibility = ViewStates.Invisible;

            m_txtDownloading = new TextView(m_CurrentActivity);
            if (heightOfDisplay > widthOfDisplay)
            {
                m_txtDownloading.Text = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Sync\\Text\\txt_Downloading");
            }
            else if (widthOfDisplay > heightOfDisplay)
            {
                m_txtDownloading.Text = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Sync\\Text\\txt_IncomingData") +
                                        " - " +
                                         (String)SkinManager.Instance.LoadComponentValue("Dialog\\Sync\\Text\\txt_Downloading");
            }
            m_txtDownloading.SetTextSize(ComplexUnitType.Dip, 14);

            SetupDefaultLabel(m_txtDownloading);
            m_proBarDownloading = new BiomeProgressBar(m_CurrentActivity, m_CurrentActivity);
            m_proBarDownloading.SetupProgressBar(0, 100, 2);
            m_proBarDownloading.NoPulse = true;
            m_proBarDownloading.SetTextSize(Android.Util.ComplexUnitType.Dip, 14);
            this.AddDataControls(m_indicatorDownloading, m_imgDownloading, m_txtDownloading, m_proBarDownloading);

            // Processing
            m_indicatorProcessing = new ProgressBar(m_CurrentActivity);
            m_imgProcessing = new SimpleImageView(m_CurrentActivity);
            m_imgProcessing.SetImageBitmap(m_bmpCheck);
            m_imgProcessing.Visibility = ViewStates.Invisible;

            m_txtProcessing = new TextView(m_CurrentActivity);
            if (heightOfDisplay > widthOfDisplay)
            {
                m_txtProcessing.Text = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Sync\\Text\\txt_Processing");
            }
            else if (widthOfDisplay > heightOfDisplay)
            {
                m_txtProcessing.Text = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Sync\\Text\\txt_IncomingData") +
                                        " - " +
                                         (String)SkinManager.Instance.LoadComponentValue("Dialog\\Sync\\Text\\txt_Processing");
            }
            m_txtProcessing.SetTextSize(ComplexUnitType.Dip, 14);

            SetupDefaultLabel(m_txtProcessing);

            m_proBarProcessing = new BiomeProgressBar(m_CurrentActivity, m_CurrentActivity);
            m_proBarProcessing.SetupProgressBar(0, 100, 2);
            m_proBarProcessing.NoPulse = true;
            m_proBarProcessing.SetTextSize(Android.Util.ComplexUnitType.Dip, 14);
            this.AddDataControls(m_indicatorProcessing, m_imgProcessing, m_txtProcessing, m_proBarProcessing);

            // In portrait, adds the incoming media heading between the processing row and the
            // media row.
            if (heightOfDisplay > widthOfDisplay)
            { // Incoming Media Text
                TextView txtIncomingMediaHeading = new TextView(m_CurrentActivity);
                txtIncomingMediaHeading.Gravity = GravityFlags.Left;
                txtIncomingMediaHeading.Text = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Sync\\Text\\txt_IncomingMedia");
                txtIncomingMediaHeading.SetTextSize(ComplexUnitType.Dip, 14);
                SetupDefaultLabel(txtIncomingMediaHeading);
                txtIncomingMediaHeading.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
                m_mainLayout.AddView(txtIncomingMediaHeading, descriptionTextViewParamsPortrait);
            }


            // In Media
            m_indicatorInMedia = new ProgressBar(m_CurrentActivity);
            // The check image is hidden until UpdateDownloadingMediaBar sees an IncomingQueueCount
            // that is neither -1 nor above 0.
            m_imgInMedia = new SimpleImageView(m_CurrentActivity);
            m_imgInMedia.SetImageBitmap(m_bmpCheck);
            m_imgInMedia.Visibility = ViewStates.Invisible;

            m_txtInMedia = new TextView(m_CurrentActivity);
            if (heightOfDisplay > widthOfDisplay)
            {
                m_txtInMedia.Text = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Sync\\Text\\txt_IncomingMedia");
            }
            else if (widthOfDisplay > heightOfDisplay)
            {
                m_txtInMedia.Text = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Sync\\Text\\txt_IncomingMedia") +
                                        " - " +
                                        (String)SkinManager.Instance.LoadComponentValue("Dialog\\Sync\\Text\\txt_IncomingMedia");
            }
            m_txtInMedia.SetTextSize(ComplexUnitType.Dip, 14);

            SetupDefaultLabel(m_txtInMedia);
            m_proBarInMedia = new BiomeProgressBar(m_CurrentActivity, m_CurrentActivity);
            m_proBarInMedia.SetupProgressBar(0, 100, 1);
            m_proBarInMedia.NoPulse = true;
            m_proBarInMedia.SetTextSize(Android.Util.ComplexUnitType.Dip, 14);
            this.AddDataControls(m_indicatorInMedia, m_imgInMedia, m_txtInMedia, m_proBarInMedia);

            // Uploading
            if (heightOfDisplay > widthOfDisplay)
            { // Outgoing Data/Media Text
                // Portrait-only heading above the outgoing row, sized with the same 0.8 weight as
                // the other headings.
                TextView txtOutgoingDataMediaHeading = new TextView(m_CurrentActivity);
                txtOutgoingDataMediaHeading.Gravity = GravityFlags.Left;
                txtOutgoingDataMediaHeading.Text = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Sync\\Text\\txt_OutgoingDataMedia");
                txtOutgoingDataMediaHeading.SetTextSize(ComplexUnitType.Dip, 14);
                SetupDefaultLabel(txtOutgoingDataMediaHeading);
                txtOutgoingDataMediaHeading.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
                m_mainLayout.AddView(txtOutgoingDataMediaHeading, descriptionTextViewParamsPortrait);
            }

            // Outgoing
            m_indicatorOut = new ProgressBar(m_CurrentActivity);
            // Unlike the other spinners, only this one is given a fading edge length.
            m_indicatorOut.SetFadingEdgeLength(5);
            m_imgOut = new SimpleImageView(m_CurrentActivity);
            m_imgOut.SetImageBitmap(m_bmpCheck);
            m_imgOut.Visibility = ViewStates.Invisible;

            m_txtOut = new TextView(m_CurrentActivity);
            if (heightOfDisplay > widthOfDisplay)
            {
                m_txtOut.Text = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Sync\\Text\\txt_Uploading");
            }
            else if (widthOfDisplay > heightOfDisplay)
            {
                m_txtOut.Text = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Sync\\Text\\txt_OutgoingDataMedia") +
                                        " - " +
                                        (String)SkinManager.Instance.LoadComponentValue("Dialog\\Sync\\Text\\txt_Uploading");
            }
            m_txtOut.SetTextSize(ComplexUnitType.Dip, 14);

            SetupDefaultLabel(m_txtOut);
            m_proBarOut = new BiomeProgressBar(m_CurrentActivity, m_CurrentActivity);
            // Output from UpdateUploadBar is written here as a completed-fraction percentage of
            // the outgoing queue.
            m_proBarOut.SetupProgressBar(0, 100, 1);
            m_proBarOut.NoPulse = true;
            m_proBarOut.SetTextSize(Android.Util.ComplexUnitType.Dip, 14);
            this.AddDataControls(m_indicatorOut, m_imgOut, m_txtOut, m_proBarOut);

            // Builds the OK button row as the last child of m_mainLayout. It is added in portrait
            // only.
            this.SetButtons(NormelorProgressDialog.ButtonType.OK);
        }

        /// <summary>
        /// Hiding does not just hide: Shutdown also disposes the dialog.
        /// </summary>
        public override void Hide()
        {
            this.Shutdown();
        }

        /// <summary>
        /// The dialog is dismissed first. Shutdown then runs only if Hide has not already run it,
        /// since both are guarded by m_running.
        /// </summary>
        public override void Dismiss()
        {
            base.Dismiss();
            this.Shutdown();
        }

        /// <summary>
        /// Guarded by m_running, so repeated calls from Hide, Dismiss or the OK button act once.
        /// The order is: clear the flag so ticks stop posting, stop the bar timers, hide, then drop
        /// the activity. base.Dispose runs even if those steps throw. After this, m_bDisposed stays
        /// true, so a later Show no longer updates the views.
        /// </summary>
        private void Shutdown()
        {
            if (m_running)
            {
                try
                {
                    // Cleared first so that any tick arriving during the steps below takes the
                    // teardown branch in tmr_Elapsed.
                    m_running = false;
                    StopTimers();
                    base.Hide();
                    m_CurrentActivity = null;
                }
                catch (Exception ex)
                {
                    TraceFileHelper.Exception(ex);
                }
                base.Dispose();
            }
        }

        /// <summary>
        /// Runs on the timer's thread. While the dialog is live, it hands off to UpdateProgress.
        /// Otherwise it stops and disposes the timer itself, so the first tick after Shutdown or
        /// Dispose ends the polling.
        /// </summary>
        void tmr_Elapsed(Object _sender)
        {
            try
            {
                // Requires all three conditions. Show's direct call, made before m_Timer is
                // assigned, fails the last check and falls to the else branch.
                if (m_running && !m_bDisposed && m_Timer != null)
                {
                    UpdateProgress();
                }
                else
                {
                    // The null check covers the case where Dispose has already released the timer.
                    if (m_Timer != null)
                    {
                        m_Timer.Stop();
                        m_Timer.Dispose();
                        m_Timer = null;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }

        }


        /// <summary>
        /// Only ButtonType.OK builds anything. Any other value leaves an empty button list and a
        /// button layout that is never added.
        /// </summary>
        public void SetButtons(NormelorProgressDialog.ButtonType _buttonType)
        {
            // The display is re-read so the portrait check below matches the one used in
            // CreateViews.
            m_display = m_CurrentActivity.WindowManager.DefaultDisplay;
            int heightOfDisplay = m_display.Height;
            int widthOfDisplay = m_display.Width;

            // A new layout and list are created on each call, replacing any earlier ones held in
            // the fields.
            m_layoutButtons = new LinearLayout(m_CurrentActivity);
            m_layoutButtons.Orientation = Orientation.Horizontal;
            m_layoutButtons.SetPadding(0, 10, 0, 5);
            m_Buttons = new List<BiomeButtonBase>();
            if (_buttonType == NormelorProgressDialog.ButtonType.OK)
            {
                // Weights 0.3 / 0.4 / 0.3 put two empty views around the button, centring it at
                // 40% of the row width.
                LinearLayout.LayoutParams buttonParams = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, .4F);
                LinearLayout.LayoutParams buttonFillParams = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, .3F);
                Android.Views.View fillLeft = new Android.Views.View(m_CurrentActivity);
                Android.Views.View fillRight = new Android.Views.View(m_CurrentActivity);

                // OK
                m_okay = new BiomeButtonBase(m_CurrentActivity);
                // The skin is taken from the two fields set at declaration.
                m_okay.Skin(m_okaySkinName, m_okaySkinImagePath);
                m_Buttons.Add(m_okay);

                m_layoutButtons.AddView(fillLeft, buttonFillParams);
                m_layoutButtons.AddView(m_okay, buttonParams);
                m_layoutButtons.AddView(fillRight, buttonFillParams);

                // Fixed height of 75 scaled units, outside the weighted split of the rows above.
                LinearLayout.LayoutParams buttonLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, GuiUtility.ScaledInt(75, m_CurrentActivity));
                // In landscape the button is created and wired but not placed in the layout.
                if (heightOfDisplay > widthOfDisplay)
                    m_mainLayout.AddView(m_layoutButtons, buttonLayoutParams);

                // The last entry is the m_okay just added. Its label and click handler come from
                // the skin and from Hide.
                Buttons[m_Buttons.Count - 1].Text = (string)SkinManager.Instance.LoadComponentValue("Common\\Buttons\\Text\\txt_OK");
                Buttons[m_Buttons.Count - 1].Click += NormelorProgressDialog_Okay_Click;

            }
        }

        /// <summary>
        /// Closing through OK goes through Hide and so reaches Shutdown and disposal.
        /// </summary>
        void NormelorProgressDialog_Okay_Click(object sender, EventArgs e)
        {
            Hide();
        }

        /// <summary>
        /// Called on the timer thread. It posts SetStatus to the activity's UI thread, because
        /// views must only be touched there. The flags are checked again at post time, and
        /// SetStatus checks m_bDisposed once more when the post runs.
        /// </summary>
        private void UpdateProgress()
        {
            try
            {
                if (m_CurrentActivity != null && !m_bDisposed && m_running)
                {
                    // The lambda calls the parameterless SetStatus, which fetches the current
                    // caching state when it runs, not when it is posted.
                    m_CurrentActivity.RunOnUiThread(() => SetStatus());
                }
            }
            catch (ArgumentException aEx)
            {
                // An ArgumentException is logged and also stops the polling timer. Other
                // exceptions are only logged.
                TraceFileHelper.Exception(aEx);
                m_Timer.Stop();
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
        }

        /// <summary>
        /// Completion puts the skin's "complete" text on the bar and sets Progress to 100. The null
        /// check lets disposed rows be skipped.
        /// </summary>
        void MarkBarAsComplete(BiomeProgressBar _progressBar)
        {
            if (_progressBar != null)
            {
                _progressBar.Text = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Sync\\Text\\txt_MessageComplete");
                _progressBar.SetTextSize(Android.Util.ComplexUnitType.Dip, 14);
                _progressBar.Progress = 100;
            }
        }

        /// <summary>
        /// Starting only resets Progress to 0 and leaves any earlier text in place.
        /// </summary>
        void MarkBarAsStarting(BiomeProgressBar _progressBar)
        {
            if (_progressBar != null)
            {
                _progressBar.Progress = 0;
            }
        }


        /// <summary>
        /// Used by the timer path. It reads the live caching state so the status line follows the
        /// core.
        /// </summary>
        private void SetStatus()
        {
            this.SetStatus(MobileCoreController.GetInstance().SyncStatus.CachingState);
        }

        /// <summary>
        /// Rewrites the status line for the given state and then refreshes all five rows from
        /// SyncStatus. The rows are refreshed even if the status label is skipped; the row methods
        /// guard with their own null checks.
        /// </summary>
        private void SetStatus(CachingState _csState)
        {
            try
            {
                // After Dispose sets fields to null, this skip keeps the status label untouched.
                if (m_txtStatus != null && !m_bDisposed)
                {
                    SyncStatusController sic = MobileCoreController.GetInstance().SyncStatus;

                    // In-progress states share the animated "synchronizing" text. Complete may
                    // still show it. The two failure states share the reconnect text. CacheTooOld
                    // and any unlisted state use the error colour.
                    switch (_csState)
                    {
                        case CachingState.WaitingOnRequest:
                        case CachingState.Started:
                        case CachingState.Stopped:
                        case CachingState.ProcessingData:
                        case CachingState.DownloadingData:
                        case CachingState.DownloadingIndex:
                        case CachingState.GettingHeader:
                            {
                                SetupDefaultLabel(m_txtStatus);
                                m_txtStatus.Text = this.GetSyncText((String)SkinManager.Instance.LoadComponentValue("Dialog\\Sync\\Text\\txt_MessageSynchronizing"));
                                break;
                            }
                        // Complete only shows the finished text when nothing is queued in either
                        // direction and there are no outgoing errors, or when the core is not
                        // started.
                        case CachingState.Complete:
                            {
                                if (plCore.IsCoreStarted)
                                {
                                    // Example: Complete with IncomingQueueCount 3 still shows
                                    // "synchronizing" with dots, because incoming media is still
                                    // queued.
                                    if (sic.IncomingQueueCount > 0 || sic.OutgoingQueueCount > 0 || sic.OutgoingErrors > 0)
                                    {
                                        SetupDefaultLabel(m_txtStatus);
                                        m_txtStatus.Text = this.GetSyncText((String)SkinManager.Instance.LoadComponentValue("Dialog\\Sync\\Text\\txt_MessageSynchronizing"));
                                        break;
                                    }
                                }

                                // This branch only changes the text colour, to the positive colour
                                // from the progress bar skin. Unlike the other branches, it does
                                // not call SetupDefaultLabel first.
                                Color clrDefaultBkgnd = (Color)SkinManager.Instance.LoadComponentValue("Misc\\ProgressBar\\TypeSets\\Positive\\color_A", true);
                                m_txtStatus.SetTextColor(clrDefaultBkgnd);
                                m_txtStatus.Text = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Sync\\Text\\txt_MessageSynchronizingComplete");

                                break;

                            }
                        // Both login failure and general failure show the reconnect message in the
                        // default label style.
                        case CachingState.FailedToLogin:
                        case CachingState.Failed:
                            {
                                SetupDefaultLabel(m_txtStatus);
                                m_txtStatus.Text = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Sync\\Text\\txt_MessageReconnect");
                                break;
                            }
                        // SetErrorLabel runs after SetupDefaultLabel, so the error colour wins.
                        case CachingState.FailedCacheTooOld:
                            {
                                SetupDefaultLabel(m_txtStatus);
                                SetErrorLabel(m_txtStatus);
                                m_txtStatus.Text = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Sync\\Text\\txt_MessageCacheTooOld");
                                break;
                            }
                        // Any other caching state is shown as a failed sync in the error colour.
                        default:
                            {
                                SetupDefaultLabel(m_txtStatus);
                                SetErrorLabel(m_txtStatus);
                                m_txtStatus.Text = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Sync\\Text\\txt_MessageSynchronizingFail");
                                break;
                            }
                    }
                }

                // The row updates run in on-screen order on every call, including the direct call
                // from Show.
                this.UpdateRequestBar();
                this.UpdateDownloadingBar();
                this.UpdateProcessingBar();
                this.UpdateDownloadingMediaBar();
                this.UpdateUploadBar();
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
        }


        /// <summary>
        /// Applies the skin's error text colour to the given label.
        /// </summary>
        private void SetErrorLabel(TextView _textVeiw)
        {
            Color clrError = (Color)SkinManager.Instance.LoadComponentValue("Dialog\\Sync\\Colors\\color_ErrorText");
            _textVeiw.SetTextColor(clrError);
        }

        /// <summary>
        /// Appends m_count dots to the text, then advances the counter, wrapping from 5 back to 1.
        /// Successive calls give 1, 2, 3, 4, 1 dots. Each tick makes one call, so the dots animate
        /// once per second; Show's direct SetStatus call also advances them.
        /// </summary>
        private string GetSyncText(string _str)
        {
            for (int i = 0; i < m_count; i++)
            {
                _str += ".";
            }
            m_count += 1;
            if (m_count == 5)
            {
                m_count = 1;
            }
            return _str;
        }

        /// <summary>
        /// While connected, the outgoing count selects the state. A count of -1 shows the spinner
        /// and resets the bar, 0 marks the row complete, and any other value shows percent = (Total
        /// - remaining) / Total × 100. Example: Total 8 and remaining 2 gives 6/8 × 100 = 75. While
        /// disconnected, the row is marked complete. Exceptions are logged, not thrown.
        /// </summary>
        private void UpdateUploadBar()
        {
            SyncStatusController sic = MobileCoreController.GetInstance().SyncStatus;
            try
            { // cannot throw OBjectDisposedException
                // Connection state is checked first, so the queue counts are read only while
                // connected.
                if (MobileCoreController.GetInstance().Connection.isConnected)
                {
                    // A count of -1 is treated as not yet known, so the bar is reset to 0 with the
                    // spinner showing.
                    if (sic.OutgoingQueueCount == -1)
                    {
                        if (m_indicatorOut != null)
                        {
                            m_indicatorOut.Visibility = ViewStates.Visible;
                        }
                        if (m_imgOut != null && m_bmpCheck != null)
                        {
                            m_imgOut.Visibility = ViewStates.Invisible;
                        }
                        MarkBarAsStarting(m_proBarOut);
                    }
                    else if (sic.OutgoingQueueCount == 0)
                    {
                        // An empty outgoing queue hides the spinner and shows the check.
                        if (m_indicatorOut != null)
                        {
                            m_indicatorOut.Visibility = ViewStates.Invisible;
                        }
                        if (m_bmpCheck != null && m_bmpCheck != null)
                        {
                            m_imgOut.Visibility = ViewStates.Visible;
                        }
                        MarkBarAsComplete(m_proBarOut);
                    }
                    else
                    {
                        // Any other count, including values below -1, takes the percentage branch.
                        if (m_indicatorOut != null)
                        {
                            m_indicatorOut.Visibility = ViewStates.Visible;
                        }
                        if (m_imgOut != null)
                        {
                            m_imgOut.Visibility = ViewStates.Invisible;
                        }
                        // The cast to int truncates the percentage. Example: Total 3 and remaining
                        // 2 gives 1/3 × 100 = 33.3, which becomes 33.
                        m_proBarOut.Progress = (int)(((double)(sic.TotalOutgoingQueueCount - sic.OutgoingQueueCount) / (double)sic.TotalOutgoingQueueCount) * 100);
                    }
                }
                else
                {
                    // With no connection, the upload row is shown as complete instead of in
                    // progress.
                    if (m_indicatorOut != null)
                    {
                        m_indicatorOut.Visibility = ViewStates.Invisible;
                    }
                    if (m_bmpCheck != null && m_bmpCheck != null)
                    {
                        m_imgOut.Visibility = ViewStates.Visible;
                    }
                    MarkBarAsComplete(m_proBarOut);
                }

            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
        }

        /// <summary>
        /// Returns at once when not running. A count of -1 resets the bar. A positive count shows
        /// progress. Any other value, including 0, marks the row complete.
        /// </summary>
        private void UpdateDownloadingMediaBar()
        {
            // Only this row update checks m_running itself.
            if (!m_running)
                return;

            SyncStatusController sic = MobileCoreController.GetInstance().SyncStatus;

            try
            { // cannot throw OBjectDisposedException
                // A count of -1 means the incoming queue size is not known yet.
                if (sic.IncomingQueueCount == -1)
                {
                    if (m_indicatorInMedia != null)
                    {
                        m_indicatorInMedia.Visibility = ViewStates.Visible;
                    }
                    if (m_imgInMedia != null && m_bmpCheck != null)
                    {
                        m_imgInMedia.Visibility = ViewStates.Invisible;
                    }
                    MarkBarAsStarting(m_proBarInMedia);
                }
                else if (sic.IncomingQueueCount > 0)
                {
                    // While media is still queued, the spinner stays visible and the check stays
                    // hidden.
                    if (m_indicatorInMedia != null)
                    {
                        m_indicatorInMedia.Visibility = ViewStates.Visible;
                    }
                    if (m_imgInMedia != null)
                    {
                        m_imgInMedia.Visibility = ViewStates.Invisible;
                    }
                    // When remaining equals total, nothing has finished yet, so the bar is
                    // advanced with Step instead of being set to a fraction.
                    if ((sic.IncomingQueueCount - sic.TotalIncomingQueueCount) == 0)
                    {
                        m_proBarInMedia.Step();
                    }
                    else
                    {

                        // Example: Total 10 and remaining 4 gives 6/10 × 100 = 60.
                        m_proBarInMedia.Progress = (int)(((double)(sic.TotalIncomingQueueCount - sic.IncomingQueueCount) / (double)sic.TotalIncomingQueueCount) * 100);
                    }
                }
                else
                {
                    // Any value that is neither -1 nor positive, including 0, marks the media row
                    // complete.
                    if (m_indicatorInMedia != null)
                    {
                        m_indicatorInMedia.Visibility = ViewStates.Invisible;
                    }
                    if (m_imgInMedia != null && m_bmpCheck != null)
                    {
                        m_imgInMedia.Visibility = ViewStates.Visible;
                    }
                    MarkBarAsComplete(m_proBarInMedia);
                }

            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
        }

        /// <summary>
        /// The request phase counts as complete as soon as a caching status exists and its state
        /// has moved past Started, including into failure states.
        /// </summary>
        private void UpdateRequestBar()
        {
            // After Dispose sets these fields to null, this method does nothing.
            if (m_proBarRequest != null && m_txtRequest != null)
            {
                SyncStatusController sic = MobileCoreController.GetInstance().SyncStatus;
                try
                { // cannot throw OBjectDisposedException
                    // A missing status object is treated the same as Started.
                    if (sic.CachingStatus == null || sic.CachingStatus.CachingState == CachingState.Started)
                    {
                        if (m_indicatorRequest != null)
                        {
                            m_indicatorRequest.Visibility = ViewStates.Visible;
                        }
                        if (m_imgRequest != null)
                        {
                            m_imgRequest.Visibility = ViewStates.Invisible;
                        }
                        MarkBarAsStarting(m_proBarRequest);
                    }
                    else
                    {
                        // Every state other than Started, including failures, marks the request
                        // row done.
                        if (m_indicatorRequest != null)
                        {
                            m_indicatorRequest.Visibility = ViewStates.Invisible;
                        }
                        if (m_bmpCheck != null && m_bmpCheck != null)
                        {
                            m_imgRequest.Visibility = ViewStates.Visible;
                        }
                        MarkBarAsComplete(m_proBarRequest);
                    }
                }
                catch (Exception ex)
                {
                    TraceFileHelper.Exception(ex);
                }
            }
        }

        /// <summary>
        /// A missing status, Started or DownloadingData resets the bar with the spinner showing.
        /// Otherwise, a position still below a positive DataSize gives percent = position / size ×
        /// 100. Any other case marks the row complete. Example: DataSize 2000 and DataPosition 500
        /// gives 25.
        /// </summary>
        private void UpdateDownloadingBar()
        {
            // Skipped entirely once Dispose has set the bar or label to null.
            if (m_proBarDownloading != null && m_txtDownloading != null)
            {
                SyncStatusController sic = MobileCoreController.GetInstance().SyncStatus;
                try
                { // cannot throw OBjectDisposedException
                    // DataDownloading is caught here, so the fractional branch below is reached
                    // only in other states where DataPosition is still below DataSize.
                    if (sic.CachingStatus == null || sic.CachingStatus.CachingState == CachingState.Started || sic.CachingStatus.CachingState == CachingState.DownloadingData)
                    {
                        if (m_indicatorDownloading != null)
                        {
                            m_indicatorDownloading.Visibility = ViewStates.Visible;
                        }
                        if (m_imgDownloading != null && m_bmpCheck != null)
                        {
                            m_imgDownloading.Visibility = ViewStates.Invisible;
                        }
                        MarkBarAsStarting(m_proBarDownloading);
                    }
                    else if (sic.CachingStatus.DataSize > sic.CachingStatus.DataPosition && sic.CachingStatus.DataSize > 0)
                    {
                        // Requiring DataSize above 0 keeps the division below from dividing by
                        // zero.
                        if (m_indicatorDownloading != null)
                        {
                            m_indicatorDownloading.Visibility = ViewStates.Visible;
                        }
                        if (m_imgDownloading != null)
                        {
                            m_imgDownloading.Visibility = ViewStates.Invisible;
                        }
                        // The cast to int truncates the percentage. Example: DataSize 3 and
                        // DataPosition 1 gives 33.
                        m_proBarDownloading.Progress = (int)(((double)sic.CachingStatus.DataPosition / (double)sic.CachingStatus.DataSize) * 100);
                    }
                    else
                    {
                        // Also reached when DataSize is 0, so an empty download is shown as
                        // complete.
                        if (m_indicatorDownloading != null)
                        {
                            m_indicatorDownloading.Visibility = ViewStates.Invisible;
                        }
                        if (m_imgDownloading != null && m_bmpCheck != null)
                        {
                            m_imgDownloading.Visibility = ViewStates.Visible;
                        }
                        MarkBarAsComplete(m_proBarDownloading);
                    }
                }
                catch (Exception ex)
                {
                    TraceFileHelper.Exception(ex);
                }
            }
        }


        /// <summary>
        /// A missing status or Started resets the bar. A position below a positive ProcessCount
        /// sets the percentage. Otherwise, the row is marked complete except in Stopped and
        /// DownloadingIndex, which leave the row as it was. Example: ProcessPosition 30 of
        /// ProcessCount 120 gives 25.
        /// </summary>
        private void UpdateProcessingBar()
        {
            SyncStatusController sic = MobileCoreController.GetInstance().SyncStatus;
            try
            { // cannot throw OBjectDisposedException
                // A missing status object is treated as Started, so the spinner shows and the bar
                // resets.
                if (sic.CachingStatus == null || sic.CachingStatus.CachingState == CachingState.Started)
                {
                    if (m_indicatorProcessing != null)
                    {
                        m_indicatorProcessing.Visibility = ViewStates.Visible;
                    }
                    if (m_imgProcessing != null && m_bmpCheck != null)
                    {
                        m_imgProcessing.Visibility = ViewStates.Invisible;
                    }

                    MarkBarAsStarting(m_proBarProcessing);
                }
                else if (sic.CachingStatus.ProcessCount > sic.CachingStatus.ProcessPosition && sic.CachingStatus.ProcessCount > 0)
                {
                    // ProcessCount must be above 0 here, so the division below never divides by
                    // zero.
                    if (m_indicatorProcessing != null)
                    {
                        m_indicatorProcessing.Visibility = ViewStates.Visible;
                    }
                    if (m_imgProcessing != null)
                    {
                        m_imgProcessing.Visibility = ViewStates.Invisible;
                    }

                    // The cast to int truncates the percentage. Example: ProcessPosition 1 of
                    // ProcessCount 3 gives 33.
                    m_proBarProcessing.Progress = (int)(((double)sic.CachingStatus.ProcessPosition / (double)sic.CachingStatus.ProcessCount) * 100);
                }
                else if (sic.CachingStatus.CachingState != CachingState.Stopped && sic.CachingStatus.CachingState != CachingState.DownloadingIndex && sic.CachingStatus.CachingState != CachingState.Started)
                {
                    // Reached only outside Stopped, DownloadingIndex and Started, once processing
                    // has no remaining items.
                    if (m_indicatorProcessing != null)
                    {
                        m_indicatorProcessing.Visibility = ViewStates.Invisible;
                    }
                    if (m_imgProcessing != null && m_bmpCheck != null)
                    {
                        m_imgProcessing.Visibility = ViewStates.Visible;
                    }
                    MarkBarAsComplete(m_proBarProcessing);
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
        }



    }
}
