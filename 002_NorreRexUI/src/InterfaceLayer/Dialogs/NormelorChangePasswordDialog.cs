/*
 * Shows a change-password dialog on top of BiomeMessageDialog. It has two masked password fields
 * with a status row between them, and the status text and color say whether the two entries match.
 * LoadSkin reads the title, the message and three status text/color pairs from SkinManager.
 * InputVerifyMessages uses those cached pairs to pick the status it shows. OK and Cancel raise
 * this class's own events before the click is passed to the base handlers. Touches are consumed
 * and the back key does nothing, so neither one closes the dialog.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using NorreRex.UI.ControlLayer.Skinning;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Orientation = Android.Widget.Orientation;

namespace NorreRex.UI.InterfaceLayer.Dialogs
{
    public class NormelorChangePasswordDialog : BiomeMessageDialog
    {
        /// <summary>
        /// Raised on the positive button before the base click handling runs, so subscribers can
        /// still read both fields.
        /// </summary>
        public event EventHandler ChangePasswordAcceptEvent;
        public event EventHandler ChangePasswordCancelEvent;
        /// <summary>
        /// Status texts and colors for the three comparison outcomes, filled by LoadSkin and read
        /// by InputVerifyMessages; they stay null until LoadSkin has run.
        /// </summary>
        private string m_txtMatch;
        private Color m_colorMatch;
        private string m_txtNotSet;
        private Color m_colorNotSet;
        private string m_txtNoMatch;
        private Color m_colorNoMatch;
        public NormelorChangePasswordDialog(Context context) : base(context)
        {
            Initialize();           
        }
        public NormelorChangePasswordDialog( Context context, int _theme ) : base(context, _theme)
        {
            Initialize();   
        }
        /// <summary>
        /// Returning true consumes every touch, so the base Dialog touch handling never runs,
        /// including the path that can cancel on an outside touch.
        /// </summary>
        public override bool OnTouchEvent( MotionEvent e )
        {            
            return true;
        }
        /// <summary>
        /// Stacks the first password field, a label/status row and the verify field into
        /// m_layInput, then adds m_layInput to m_mainLayout with the given params.
        /// </summary>
        protected override void CreateVerifyInputLayout(LinearLayout.LayoutParams _paramFill)
        {
            m_InputTextEdit = new EditText(Context);
            m_InputTextEdit.SetBackgroundColor(Color.White);
            m_InputTextEdit.SetTextColor(Color.Black);
            m_InputTextEdit.SetSingleLine(true);
            m_InputTextEdit.SetText(string.Empty, TextView.BufferType.Editable);
            // The password variation masks the typed characters; Next on the first field and Done
            // on the second give the keyboard a two-step flow.
            m_InputTextEdit.InputType = (Android.Text.InputTypes.ClassText |
                                                Android.Text.InputTypes.TextVariationPassword);
            m_InputTextEdit.ImeOptions = Android.Views.InputMethods.ImeAction.Next;


            m_VerifyTextEdit = new EditText(Context);
            m_VerifyTextEdit.SetBackgroundColor(Color.White);
            m_VerifyTextEdit.SetTextColor(Color.Black);
            m_VerifyTextEdit.SetSingleLine(true);
            m_VerifyTextEdit.SetText(string.Empty, TextView.BufferType.Editable);
            m_VerifyTextEdit.InputType = (Android.Text.InputTypes.ClassText |
                                                Android.Text.InputTypes.TextVariationPassword);
            m_VerifyTextEdit.ImeOptions = Android.Views.InputMethods.ImeAction.Done;
            

            // Heights are 0 and set by weight, 0.4 + 0.2 + 0.4 = 1.0, so each field gets 40% of
            // the height and the status row gets 20%.
            LinearLayout.LayoutParams layParamsInput = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 0.4f);
            LinearLayout.LayoutParams layParamsMessages = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, 0, 0.2f);

            m_txtVerify = new TextView(base.Context);            
            m_txtVerify.Text = (string)SkinManager.Instance.LoadComponentValue("Dialog\\Message\\ChangePassword\\txt_Verify");
            
            m_txtVerifyMessage = new TextView(base.Context);
            // Starts with the no-password text and color, which fits the state where both fields
            // are still empty.
            m_txtVerifyMessage.Text = (string)SkinManager.Instance.LoadComponentValue("Dialog\\Message\\ChangePassword\\VerifyMessage\\txt_NoPassword");
            m_txtVerifyMessage.SetTextColor((Color)SkinManager.Instance.LoadComponentValue("Dialog\\Message\\ChangePassword\\VerifyMessage\\color_NoPassword"));
            m_txtVerifyMessage.SetTypeface(Android.Graphics.Typeface.Default, Android.Graphics.TypefaceStyle.Bold);
            
            LinearLayout verifyLay = new LinearLayout(base.Context);
            verifyLay.Orientation = Orientation.Horizontal;

            // Width 0 with weight 0.5 on each side splits the row evenly between the label and the
            // status.
            LinearLayout.LayoutParams layVerifyParams = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.5f);
            LinearLayout.LayoutParams layVerifyMessageParams = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 0.5f);

            verifyLay.AddView(m_txtVerify, layVerifyParams);
            verifyLay.AddView(m_txtVerifyMessage, layVerifyMessageParams);
                                   
            // The order of these AddView calls sets the order of input, status row and verify
            // field.
            m_layInput.AddView(m_InputTextEdit, layParamsInput);
            m_layInput.AddView(verifyLay, layParamsMessages);
            m_layInput.AddView(m_VerifyTextEdit, layParamsInput);
            
            m_mainLayout.AddView(m_layInput, _paramFill);

            // Handlers are attached only after the initial SetText(string.Empty) calls, so those
            // setup calls don't trigger them.
            m_InputTextEdit.TextChanged += m_InputTextEdit_TextChanged;
            m_VerifyTextEdit.TextChanged += m_VerifyTextEdit_TextChanged;
        }

        protected override void m_btnPositive_Click(object sender, EventArgs e)
        {
            if (ChangePasswordAcceptEvent != null)
            {
                ChangePasswordAcceptEvent(this, e);
            }
           
            base.m_btnPositive_Click(sender, e);
        }
        protected override void m_btnNegative_Click(object sender, EventArgs e)
        {
            if (ChangePasswordCancelEvent != null)
            {
                ChangePasswordCancelEvent(this, e);
            }
            
            base.m_btnNegative_Click(sender, e);
        }
        public override void OnBackPressed()
        {
        }
        /// <summary>
        /// Runs the base skin load first, then sets this dialog's title and message and caches the
        /// three status text/color pairs.
        /// </summary>
        protected override void LoadSkin()
        {
            base.LoadSkin();

            m_txtTitle.Text = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Message\\ChangePassword\\txt_title");
            m_txtMessage.Text = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Message\\ChangePassword\\txt_message");

            m_txtMatch = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Message\\ChangePassword\\VerifyMessage\\txt_Match");
            m_colorMatch = (Color)SkinManager.Instance.LoadComponentValue("Dialog\\Message\\ChangePassword\\VerifyMessage\\color_Match");

            m_txtNotSet = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Message\\ChangePassword\\VerifyMessage\\txt_NoPassword");
            m_colorNotSet = (Color)SkinManager.Instance.LoadComponentValue("Dialog\\Message\\ChangePassword\\VerifyMessage\\color_NoPassword");

            m_txtNoMatch = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Message\\ChangePassword\\VerifyMessage\\txt_NoMatch");
            m_colorNoMatch = (Color)SkinManager.Instance.LoadComponentValue("Dialog\\Message\\ChangePassword\\VerifyMessage\\color_NoMatch");
        }
        /// <summary>
        /// Compares the two fields with case-sensitive string equality. For example, "abc"/"abc"
        /// gives match, ""/"" gives not set, and "abc"/"ab" or ""/"x" gives no match.
        /// </summary>
        protected override void InputVerifyMessages()
        {
            // Bold is applied again on every call, not only when the layout is built.
            m_txtVerifyMessage.SetTypeface(Android.Graphics.Typeface.Default, Android.Graphics.TypefaceStyle.Bold);

            if (m_InputTextEdit.Text == m_VerifyTextEdit.Text && !string.IsNullOrEmpty(m_InputTextEdit.Text))
            {
                m_txtVerifyMessage.Text = m_txtMatch;
                Color newColor = m_colorMatch;
                m_txtVerifyMessage.SetTextColor(newColor);
            }
            else if (m_InputTextEdit.Text == m_VerifyTextEdit.Text && string.IsNullOrEmpty(m_InputTextEdit.Text) && string.IsNullOrEmpty(m_VerifyTextEdit.Text))
            {
                m_txtVerifyMessage.Text = m_txtNotSet;
                Color newColor = m_colorNotSet;
                m_txtVerifyMessage.SetTextColor(newColor);
            }
            else if (!string.IsNullOrEmpty(m_InputTextEdit.Text) ||  !string.IsNullOrEmpty(m_VerifyTextEdit.Text))
            {
                m_txtVerifyMessage.Text = m_txtNoMatch;
                Color newColor = m_colorNoMatch;
                m_txtVerifyMessage.SetTextColor(newColor);
            }
        }

        /// <summary>
        /// DialogButtons and DialogMode are set in the initializer, so they are in place before
        /// CreateViews runs. The info line is then set to the skinned password-expired text and
        /// made visible before showing.
        /// </summary>
        public static NormelorChangePasswordDialog Show(Context _context)
        {
            //Do NOT create this dialog from another thread. Any UI interaction has to be done from the main thread!!
            NormelorChangePasswordDialog dialog = new NormelorChangePasswordDialog(_context) { DialogButtons = Buttons.OK, DialogMode = Mode.VerifyInput };
            dialog.CreateViews();
            dialog.m_infoText.Text = (string)SkinManager.Instance.LoadComponentValue("Dialog\\Message\\ChangePassword\\txt_password_expired");
            dialog.m_infoText.Visibility = ViewStates.Visible;
            // Returns the shown dialog so the caller can subscribe to ChangePasswordAcceptEvent
            // and ChangePasswordCancelEvent; these are raised only on a button click, so
            // subscribing after Show still catches them.
            dialog.Show(0f, -1f);
            return dialog;
        }
    }

    
}
