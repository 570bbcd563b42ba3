/*
 * Shows a modal progress dialog: a bold title, a message and a BiomeProgressBar stacked
 * vertically, all built from the constructor through CreateViews. The Caption and Message setters
 * and SetColors post their view updates through the stored activity's RunOnUiThread, and they do
 * nothing when no activity is held. Show starts the progress bar's timer. Hide and Dispose dispose
 * the bar and null it, so later calls skip it. SetButtons can add a centered OK or Cancel button;
 * OK only hides, while Cancel hides and then raises OnCancel. The back key closes the dialog only
 * when AllowCancel is true.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Widget;
using Android.Text;
using Android.Graphics;
using Android.Views;
using NorreRex.UI.Helpers;
using Android.Views.InputMethods;
using Android.App;

namespace NorreRex.UI.InterfaceLayer.Dialogs
{
    public class NormelorProgressDialog : BiomeBaseDialog
    {
        /// <summary>
        /// Choice for SetButtons; None still resets the button list and row but adds nothing to the
        /// layout.
        /// </summary>
        public enum ButtonType
        {
            OK,
            None,
            CANCEL
        }
        public delegate void CancelDelegate();
        /// <summary>
        /// Raised only from the Cancel button handler, after the dialog has been hidden.
        /// </summary>
        public event CancelDelegate OnCancel;

        private LinearLayout m_layoutButtons;
        private TextView m_txtTitle;
        private TextView m_txtMessage;
        private BiomeProgressBar m_progressBar;
        private BiomeButtonBase m_okay;
        private BiomeButtonBase m_cancel;
        /// <summary>
        /// Used for RunOnUiThread, for size scaling and as the context of the button views. Dispose
        /// clears it, after which the Caption/Message setters and SetColors do nothing.
        /// </summary>
        protected Activity m_CurrentActivity;
        private List<BiomeButtonBase> m_Buttons;
        
        private string m_typeSetName = "Continue";
        private string m_okaySkinImagePath = "Common\\Buttons\\Images\\img_X";
        private string m_okaySkinName = "Blue";
        private string m_skinPath = "Dialog\\Progress\\TypeSet\\";

      
        /// <summary>
        /// Setting it stores the name and then re-applies the title and message text colors through
        /// SetColors.
        /// </summary>
        public string TypeSetName
        {
            get { return m_typeSetName; }
            set
            {
                m_typeSetName = value;
                SetColors();
            }
        }

        /// <summary>
        /// Read by OnBackPressed; when false, the back key is ignored.
        /// </summary>
        public bool AllowCancel { get; set; }

        public string Caption
        {
            get { return m_txtTitle.Text; }
            // The write is posted to the UI thread, so the getter read right afterwards can still
            // return the old text; with no activity the write is dropped.
            set { if ( m_CurrentActivity != null )
                m_CurrentActivity.RunOnUiThread(() => m_txtTitle.Text = value); }
        }
        public string Message
        {
            get { return m_txtMessage.Text; }
            set
            {
                if ( m_CurrentActivity != null )
                    m_CurrentActivity.RunOnUiThread(() => m_txtMessage.Text = value);
            }
        }
        public BiomeProgressBar ProgressBar
        {
            get { return m_progressBar; }
            set { m_progressBar = value; }
        }

        /// <summary>
        /// Delegates with cancelling allowed.
        /// </summary>
        public NormelorProgressDialog( Context context, Activity _currentActivity ) : this(context, _currentActivity, true)
        {
        }

        /// <summary>
        /// The activity is stored before CreateViews because CreateViews uses it for scaling, for
        /// the progress bar and, through SetColors, for posting the color changes.
        /// </summary>
        public NormelorProgressDialog(Context _context, Activity _currentActivity, bool _allowCancel) : base(_context)
        {
            m_CurrentActivity = _currentActivity;
            CreateViews();
            DialogMode = Mode.ReadOnly;
            AllowCancel = _allowCancel;
        }

        public NormelorProgressDialog( Context context, Activity _currentActivity, int _parentHeight, int _parentWidth ) : this(context, _currentActivity, true)
        {
        }

        /// <summary>
        /// Calls both base Show overloads, then starts the bar's timer. The null check covers a bar
        /// already disposed by Hide or Dispose.
        /// </summary>
        public override void Show()
        {
            base.Show();
            base.Show(0f, -1f);

            if ( m_progressBar != null )
            {
                m_progressBar.StartTimer();
            }
        }

        /// <summary>
        /// Builds the vertical, centered layout with scaled 30/10 padding. Title and message are
        /// wrap-content TextViews at size 15, and the progress bar fills a FrameLayout that is 35
        /// scaled units tall.
        /// </summary>
        protected void CreateViews()
        {
            m_mainLayout.Orientation = Android.Widget.Orientation.Vertical;
            m_mainLayout.SetHorizontalGravity(GravityFlags.Center);
            m_mainLayout.SetPadding(GuiUtility.ScaledInt(30, m_CurrentActivity), GuiUtility.ScaledInt(10, m_CurrentActivity), GuiUtility.ScaledInt(30, Context), GuiUtility.ScaledInt(10, Context));
            m_txtTitle = new TextView(Context);
            m_txtTitle.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
            m_txtTitle.SetTextSize(Android.Util.ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(15, Context));
            m_txtTitle.Gravity = GravityFlags.Center;
            LinearLayout.LayoutParams titleLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            m_mainLayout.AddView(m_txtTitle, titleLayoutParams);

            m_txtMessage = new TextView(Context);
            m_txtMessage.SetTextSize(Android.Util.ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(15, Context));
            m_txtMessage.Gravity = GravityFlags.Center;
            m_txtMessage.SetPadding(15, 5, 15, 5);
            LinearLayout.LayoutParams messageLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            m_mainLayout.AddView(m_txtMessage, messageLayoutParams);

            m_progressBar = new BiomeProgressBar(this.Context, m_CurrentActivity);
            FrameLayout progressFrameLayout = new FrameLayout(this.Context);
            FrameLayout.LayoutParams progressParams = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            progressFrameLayout.AddView(m_progressBar, progressParams);
             LinearLayout.LayoutParams progressLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, GuiUtility.ScaledInt(35, m_CurrentActivity));
            m_mainLayout.AddView(progressFrameLayout, progressLayoutParams);
            
            // Applies the text color to the title and message just created.
            SetColors();
        }

        void NormelorProgressDialog_Okay_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        public List<BiomeButtonBase> Buttons
        {
            get { return m_Buttons; }
        }

        /// <summary>
        /// Re-skins the OK button with m_okaySkinName and m_okaySkinImagePath. m_okay is set only
        /// by SetButtons(ButtonType.OK), so that call must come first.
        /// </summary>
        public void OkaySkinPath(string _skinName, string _imagePath)
        {
            m_okay.Skin(m_okaySkinName, m_okaySkinImagePath);
        }

        /// <summary>
        /// Disposes and nulls the progress bar before base hiding, so a later Show or Dispose skips
        /// it.
        /// </summary>
        public override void Hide()
        {
            if ( m_progressBar != null )
            {
                m_progressBar.Dispose();
                m_progressBar = null;
            }
            base.Hide();
        }

        /// <summary>
        /// When cancelling is allowed, runs the base back handling and then Hide, which also
        /// disposes the progress bar.
        /// </summary>
        public override void OnBackPressed()
        {
            if ( AllowCancel )
            {
                base.OnBackPressed();
                this.Hide();
            }
        }

        /// <summary>
        /// Each call creates a new list and a new horizontal row of spacer, button, spacer, and
        /// adds that row to m_mainLayout at a scaled height of 75. With OK the weights 0.3/0.4/0.3
        /// center a button 40% wide. With Cancel they are 0.3/0.7/0.3, so the button gets 0.7/1.3 ≈
        /// 54% and each spacer about 23%.
        /// </summary>
        public void SetButtons(ButtonType _buttonType)
        {
            m_layoutButtons = new LinearLayout(m_CurrentActivity);
            m_layoutButtons.Orientation = Android.Widget.Orientation.Horizontal;
            m_layoutButtons.SetPadding(0, 10, 0, 5);
            m_Buttons = new List<BiomeButtonBase>();

            switch ( _buttonType )
            {
                case ButtonType.OK:
                    var okayLayoutParam = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.4f);
                    var megumiOkayLayoutParam = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.3f);
                    var megumiOkayView = new View(m_CurrentActivity);
                    var megumiOkayView2 = new View(m_CurrentActivity);
                    m_okay = new BiomeButtonBase(m_CurrentActivity);
                    m_okay.Skin(m_okaySkinName, m_okaySkinImagePath);
                    m_Buttons.Add(m_okay);
                    m_layoutButtons.AddView(megumiOkayView, megumiOkayLayoutParam);
                    m_layoutButtons.AddView(m_okay, okayLayoutParam);
                    m_layoutButtons.AddView(megumiOkayView2, megumiOkayLayoutParam);
                    var okayButtonLayoutParam = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, GuiUtility.ScaledInt(75, m_CurrentActivity));
                    m_mainLayout.AddView(m_layoutButtons, okayButtonLayoutParam);
                    // Count - 1 indexes the button just added to the list.
                    Buttons[m_Buttons.Count - 1].Text = "OK";
                    Buttons[m_Buttons.Count - 1].Click += NormelorProgressDialog_Okay_Click;
                    break;
                case ButtonType.CANCEL:
                    var cancelLayoutParam = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.7f);
                    var megumiCancelLayoutParam = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.3f);
                    var megumiCancelView = new View(m_CurrentActivity);
                    var megumiCancelView2 = new View(m_CurrentActivity);
                    m_cancel = new BiomeButtonBase(m_CurrentActivity);
                    m_cancel.Skin(m_okaySkinName, m_okaySkinImagePath);
                    m_Buttons.Add(m_cancel);
                    m_layoutButtons.AddView(megumiCancelView, megumiCancelLayoutParam);
                    m_layoutButtons.AddView(m_cancel, cancelLayoutParam);
                    m_layoutButtons.AddView(megumiCancelView2, megumiCancelLayoutParam);
                    var cancelButtonLayoutParam = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, GuiUtility.ScaledInt(75, m_CurrentActivity));
                    m_mainLayout.AddView(m_layoutButtons, cancelButtonLayoutParam);
                    Buttons[m_Buttons.Count - 1].Text = "Cancel";
                    Buttons[m_Buttons.Count - 1].Click += NormelorProgressDialog_Cancel_Click;
                    break;
                case ButtonType.None:
                    break;
            }
        }

        /// <summary>
        /// Hides first, so OnCancel subscribers run with the dialog already hidden and its progress
        /// bar disposed.
        /// </summary>
        void NormelorProgressDialog_Cancel_Click(object sender, EventArgs e)
        {
            this.Hide();
            if ( OnCancel != null )
            {
                OnCancel();
            }
        }

        /// <summary>
        /// Disposes the listed buttons, the progress bar and the stored OK/Cancel buttons, and
        /// drops the activity reference, before the base Dispose runs.
        /// </summary>
        protected override void Dispose(bool _disposing)
        {
            if ( m_Buttons != null )
            {
                foreach (BiomeButtonBase button in m_Buttons)
                {
                    button.Dispose();
                }
            }
            if ( m_progressBar != null )
            {
                m_progressBar.Dispose();
                m_progressBar = null;
            }
            if (m_CurrentActivity != null)
            {
                m_CurrentActivity = null;
            }
            if ( m_okay != null )
            {
                m_okay.Dispose();
                m_okay = null;
            }
            if ( m_cancel != null )
            {
                m_cancel.Dispose();
                m_cancel = null;
            }
            base.Dispose(_disposing);
        }

        /// <summary>
        /// A null or empty SkinPath keeps the current m_skinPath, but the bar still receives the
        /// raw argument. m_progressBar is dereferenced here, so this must run before Hide or
        /// Dispose nulls it.
        /// </summary>
        public void Skin( string _typeSet, string SkinPath )
        {
            if (!string.IsNullOrEmpty(SkinPath))
            {
                m_skinPath = SkinPath;
            }
            m_typeSetName = _typeSet;
            SetColors();
            m_progressBar.Skin(_typeSet, SkinPath);
        }

        /// <summary>
        /// Posts the title and message color changes to the UI thread. With no activity it does
        /// nothing, and any exception thrown while posting is swallowed.
        /// </summary>
        private void SetColors()
        {
            try
            {
                if ( m_CurrentActivity != null )
                {
                    m_CurrentActivity.RunOnUiThread(() => m_txtTitle.SetTextColor(m_textColor));
                    m_CurrentActivity.RunOnUiThread(
                        () => m_txtMessage.SetTextColor(m_textColor));
                }
            }
            catch ( Exception )
            {
            }   
        }
    }
}
