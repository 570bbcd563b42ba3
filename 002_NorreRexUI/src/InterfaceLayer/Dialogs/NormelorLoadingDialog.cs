/*
 * Shows one modal, non-cancelable progress dialog with a title, message, spinner and optional
 * close button. It is tracked in the static m_instance, so any caller can update or dismiss it
 * without holding a reference. Show first runs Hide on the UI thread, then builds a new dialog,
 * stores it in m_instance, creates its views and posts the display to the UI thread. Adjust stores
 * new text in the static Title and Message and posts UpdateText for the current instance. Hide
 * dismisses, disposes and clears m_instance, after which IsActive returns false.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using NorreRex.Helpers;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.Helpers;

namespace NorreRex.UI.InterfaceLayer.Dialogs {
    public class NormelorLoadingDialog : BiomeBaseDialog {
        private TextView m_txtTitle;
        /// <summary>
        /// Static, so Title and Message always hold the text of the latest Show or Adjust, even
        /// when no dialog is open.
        /// </summary>
        public static string Message {
            get;
            set;
        }

        public static string Title {
            get;
            set;
        }

        /// <summary>
        /// Passes an empty title, so this overload clears any title set earlier.
        /// </summary>
        public static void Adjust(string _message, Activity _currentActivity) {
            Adjust(_message, "", _currentActivity);
        }

        /// <summary>
        /// True from the moment Show assigns m_instance until Hide clears it. If Dismiss or Dispose
        /// throws inside Hide, the empty catch leaves m_instance set and this stays true.
        /// </summary>
        public static bool IsActive() {
            return m_instance != null;
        }

        /// <summary>
        /// The text is stored even when no dialog exists. With an instance present, UpdateText runs
        /// on the activity's UI thread because it touches views.
        /// </summary>
        public static void Adjust(string _message, string _title, Activity _currentActivity) {
            Message = _message;
            Title = _title;
            try {
                if (m_instance != null) {
                    _currentActivity.RunOnUiThread(m_instance.UpdateText);
                }
            } catch (Exception e) {
                TraceFileHelper.Exception(e);
            }
        }

        /// <summary>
        /// Reads the static text rather than arguments, so it shows whatever the latest Adjust
        /// stored. Its fields are null until CreateViews has run; the catch logs that case.
        /// </summary>
        private void UpdateText() {
            try {
                m_txtTitle.Text = Title;
                m_txtMessage.Text = Message;
            } catch (Exception e) {
                TraceFileHelper.Exception(e);
            }
        }

        private TextView m_txtMessage;
        private ProgressBar m_progressBar;
        private LinearLayout m_progressLayout;
        private const string CLOSE_BUTTON_SKIN_PATH = @"Dialog\Loading\Button\btn_Close";
        private Context m_Context;
        /// <summary>
        /// The single tracked dialog shared by all static members; each Show replaces it.
        /// </summary>
        private static NormelorLoadingDialog m_instance;

        /// <summary>
        /// Neither constructor builds views; only the static Show calls CreateViews, so a dialog
        /// made directly has no text views.
        /// </summary>
        public NormelorLoadingDialog(Context context) : base(context) {
            m_Context = context;
            Initialize(context);
        }

        public NormelorLoadingDialog(Context context, int _theme) : base(context, _theme) {
            m_Context = context;
            Initialize(context);
        }

        private void Initialize(Context context) {
            DialogMode = Mode.ReadOnly;
        }

        /// <summary>
        /// Must run before SetColors and before any text is set, because it creates m_txtTitle and
        /// m_txtMessage. It stacks title, message and a horizontal layout holding a 50-by-50 scaled
        /// ProgressBar. m_mainLayout, m_textColor and the shadow fields come from the base dialog.
        /// </summary>
        private void CreateViews(bool _bShowCloseButton) {
            m_mainLayout.Orientation = Orientation.Vertical;
            m_mainLayout.SetHorizontalGravity(GravityFlags.Center);
            m_mainLayout.SetPadding(GuiUtility.ScaledInt(10, m_Context), GuiUtility.ScaledInt(10, m_Context), GuiUtility.ScaledInt(10, m_Context), GuiUtility.ScaledInt(10, m_Context));
            m_txtTitle = new TextView(m_Context);
            m_txtTitle.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
            m_txtTitle.SetTextSize(Android.Util.ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(15, m_Context));
            m_txtTitle.Gravity = GravityFlags.Center;
            var TextItemLayout = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            m_mainLayout.AddView(m_txtTitle, TextItemLayout);
            m_txtMessage = new TextView(m_Context);
            m_txtMessage.SetTextSize(Android.Util.ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(15, m_Context));
            m_txtTitle.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
            m_txtMessage.Gravity = GravityFlags.Center;
            LinearLayout.LayoutParams TextItemLayout2 = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            m_mainLayout.AddView(m_txtMessage, TextItemLayout2);
            m_progressLayout = new LinearLayout(m_Context);
            m_progressLayout.Orientation = Orientation.Horizontal;
            int scaledBorder = GuiUtility.ScaledInt(10, m_Context);
            m_progressLayout.SetPadding(scaledBorder, scaledBorder, scaledBorder, scaledBorder);
            LinearLayout.LayoutParams Param = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            Param.TopMargin = GuiUtility.ScaledInt(15, m_Context);
            m_mainLayout.AddView(m_progressLayout, Param);
            m_progressBar = new ProgressBar(m_Context);
            LinearLayout.LayoutParams ParamB = new LinearLayout.LayoutParams(GuiUtility.ScaledInt(50, m_Context), GuiUtility.ScaledInt(50, m_Context));
            m_progressLayout.AddView(m_progressBar, ParamB);
            SetColors();
            if (_bShowCloseButton) {
                BiomeButtonBase close = new BiomeButtonBase(this.Context);
                close.Skin(CLOSE_BUTTON_SKIN_PATH);
                // Reuses Param, so the close button gets the same 15-scaled top margin as the
                // progress layout.
                m_mainLayout.AddView(close, Param);
                close.Click += close_Click;
            }
        }

        /// <summary>
        /// Calls the static Hide, which closes whatever dialog m_instance currently holds.
        /// </summary>
        private void close_Click(object sender, EventArgs e) {
            Hide();
        }

        private void SetColors() {
            m_txtTitle.SetTextColor(m_textColor);
            // SetShadowLayer takes radius, dx and dy. With radius r the shadow is offset r right
            // and 2r down; for example, r = 1.5 gives offsets 1.5 and 3.
            m_txtTitle.SetShadowLayer(m_textShadowRadius, m_textShadowRadius, m_textShadowRadius * 2.0f, m_textShadowColor);
            m_txtMessage.SetTextColor(m_textColor);
            m_txtMessage.SetShadowLayer(m_textShadowRadius, m_textShadowRadius, m_textShadowRadius * 2.0f, m_textShadowColor);
        }

        /// <summary>
        /// Passes an empty title and shows no close button.
        /// </summary>
        public static NormelorLoadingDialog Show(string _message, Activity _currentActivity) {
            return Show(_message, "", _currentActivity, false);
        }

        public override void OnBackPressed() {
            // no back button cancel for the loading dialog
        }

        public static NormelorLoadingDialog Show(string _message, string _title, Activity _currentActivity, bool _showCloseButton) {
            try {
                
                // Make certain that there are no other instances
                _currentActivity.RunOnUiThread(() => {
                                                   Hide();
                                                   return;
                                               });
                NormelorLoadingDialog lb = new NormelorLoadingDialog(_currentActivity);
                // Together with the empty OnBackPressed, this leaves Hide and the optional close
                // button as the only ways to close the dialog.
                lb.SetCanceledOnTouchOutside(false);
                m_instance = lb;
                lb.CreateViews(_showCloseButton);
                Title = _title;
                Message = _message;
                // Text is set directly here as well as in the statics, because UpdateText is only
                // triggered by Adjust.
                lb.m_txtTitle.Text = _title;
                lb.m_txtMessage.Text = _message;
                try {
                    _currentActivity.RunOnUiThread(() => {
                                                       lb.Show(0f, -1f);
                                                       return;
                                                   });
                } catch (Exception ex) {
                    TraceFileHelper.Exception(ex);
                }
                // The dialog is returned even if posting the display failed, since that failure is
                // caught and logged above. Null is returned only when construction or view setup
                // throws.
                return lb;
            } catch (Exception e) {
                TraceFileHelper.Exception("Failed to show loading dialog.");
                TraceFileHelper.Exception(e);
            }

            return null;
        }

        /// <summary>
        /// Does nothing when no dialog is tracked. Any exception from Dismiss or Dispose is
        /// swallowed before m_instance is cleared.
        /// </summary>
        public static void Hide() {
            if (m_instance != null) {
                try {
                    m_instance.Dismiss();
                    m_instance.Dispose();
                    m_instance = null;
                } catch {
                }
            }
        }
    }
}
