/*
 * Shows a password-entry dialog on BiomeMessageDialog with a single masked field. LoadSkin takes
 * its title and message from the VerifyPassword skin paths. OK and Cancel raise VerifyAcceptEvent
 * and VerifyCancelEvent before the base click handling. The static Show builds it with OK/Cancel
 * buttons in Input mode.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using NorreRex.UI.ControlLayer.Skinning;

namespace NorreRex.UI.InterfaceLayer.Dialogs
{
    public class NormelorVerifyPasswordDialog : BiomeMessageDialog
    {
        public event EventHandler VerifyAcceptEvent;
        public event EventHandler VerifyCancelEvent;
        
        public NormelorVerifyPasswordDialog(Context context) : base(context)
        {
            Initialize();   
        }

        public NormelorVerifyPasswordDialog(Context context, int _theme) : base(context, _theme)
        {
            Initialize();
        }

        /// <summary>
        /// Subscribers run before the base handler, so they can still read m_InputTextEdit.
        /// </summary>
        protected override void m_btnPositive_Click(object sender, EventArgs e)
        {
            if (VerifyAcceptEvent != null)
            {
                VerifyAcceptEvent(this, e);
            }
           
            base.m_btnPositive_Click(sender, e);
        }
        
        protected override void m_btnNegative_Click(object sender, EventArgs e)
        {

            if ( VerifyCancelEvent != null )
            {
                VerifyCancelEvent(this, e);
            }
            
            base.m_btnNegative_Click(sender, e);
        }


        /// <summary>
        /// Buttons and mode are set in the initializer, before CreateViews runs; the shown dialog
        /// is returned so the caller can subscribe to its events.
        /// </summary>
        public static NormelorVerifyPasswordDialog Show(Context _context)
        {
            //Do NOT create this dialog from another thread. Any UI interaction has to be done from the main thread!!
            NormelorVerifyPasswordDialog dialog = new NormelorVerifyPasswordDialog(_context) { DialogButtons = Buttons.OKCancel, DialogMode = Mode.Input };
            dialog.CreateViews();
            dialog.Show(0f, -1f);
            return dialog;
        }

        protected override void LoadSkin()
        {
            base.LoadSkin();

            m_txtTitle.Text = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Message\\VerifyPassword\\txt_title");
            m_txtMessage.Text = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Message\\VerifyPassword\\txt_message");
        }
       

        /// <summary>
        /// Adds one masked, single-line field straight to m_mainLayout with the given params;
        /// unlike the change-password dialog, there is no verify field, status row or IME action.
        /// </summary>
        protected override void CreateInputLayout(LinearLayout.LayoutParams _paramFill)
        {

            m_InputTextEdit = new EditText(Context);
            m_InputTextEdit.SetBackgroundColor(Color.White);
            m_InputTextEdit.SetTextColor(Color.Black);
            m_InputTextEdit.SetSingleLine(true);
            m_InputTextEdit.SetText(string.Empty, TextView.BufferType.Editable);
            m_InputTextEdit.InputType = (Android.Text.InputTypes.ClassText |
                                                Android.Text.InputTypes.TextVariationPassword);
            m_mainLayout.AddView(m_InputTextEdit, _paramFill);
        }
       
    }
}
