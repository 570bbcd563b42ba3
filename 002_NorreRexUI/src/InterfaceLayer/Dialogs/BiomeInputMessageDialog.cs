/*
 * Asks the user for one line of text in a dialog with OK and Cancel buttons, built through the
 * message dialog's view-building path. The static Show sets the two skin paths, the button set and
 * Input mode before calling CreateViews, which in turn calls this class's CreateInputLayout and,
 * last, its LoadSkin, so the title and message come from those paths. Clicking OK or Cancel raises
 * AcceptEvent or CancelEvent first and only then runs the base handler, which records the result,
 * dismisses and raises the base events, so an AcceptEvent handler can still read Value from the
 * entry box.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Widget;

using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.ControlLayer.Skinning;

namespace NorreRex.UI.InterfaceLayer.Dialogs
{
    /**
	 * BiomeInputMessageDialog sub classes BiomeMessageDialog to ask the user for a single text value
	 */
    public class BiomeInputMessageDialog : BiomeMessageDialog
    {
        /// <summary>
        /// Skin lookup key for the title text; it is read only in LoadSkin, so it must be set
        /// before CreateViews runs. Null or empty gives the fixed default title instead.
        /// </summary>
        public string TitlePath;
        public string MessagePath;

        /* 
         * Event Fired When OK Button is Clicked
         */
        public event EventHandler AcceptEvent;

        /* 
         * Event Fired When Cancel Button is Clicked
         */
        public event EventHandler CancelEvent;


        public BiomeInputMessageDialog(Context context)
            : base(context)
        {
            Initialize();
        }


        public BiomeInputMessageDialog(Context context, int _theme)
            : base(context, _theme)
        {
            Initialize();
        }


        protected override void m_btnPositive_Click(object sender, EventArgs e)
        {
            if (AcceptEvent != null)
            {
                AcceptEvent(this, e);
            }

            base.m_btnPositive_Click(sender, e);
        }


        protected override void m_btnNegative_Click(object sender, EventArgs e)
        {
            if (CancelEvent != null)
            {
                CancelEvent(this, e);
            }

            base.m_btnNegative_Click(sender, e);
        }


        public static BiomeInputMessageDialog Show(Context _context, string _title,
                                                    string _message)
        {
            BiomeInputMessageDialog dialog = new BiomeInputMessageDialog(_context);
            dialog.TitlePath = _title;
            dialog.MessagePath = _message;
            dialog.DialogButtons = Buttons.OKCancel;
            dialog.DialogMode = Mode.Input;
            dialog.CreateViews();
            dialog.Show(0.0f, -1);

            return dialog;
        }


        protected override void LoadSkin()
        {
            base.LoadSkin();

            // Each text is either the fixed default or the skin value found at the path; the
            // explicit cast throws if the skin returns something that is not a string.
            if (string.IsNullOrEmpty(TitlePath))
                m_txtTitle.Text = "Data Entry";
            else
                m_txtTitle.Text = (string)SkinManager.Instance.LoadComponentValue(TitlePath);

            if (string.IsNullOrEmpty(MessagePath))
                m_txtMessage.Text = "Enter Data";
            else
                m_txtMessage.Text = (string)SkinManager.Instance.LoadComponentValue(MessagePath);
        }

        /// <summary>
        /// Unlike the base version this sets no IME action and starts the box with an empty
        /// editable buffer; it goes straight into the main layout with the shared fill params,
        /// which is what makes Value usable.
        /// </summary>
        protected override void CreateInputLayout(LinearLayout.LayoutParams _paramFill)
        {
            m_InputTextEdit = new EditText(Context);
            m_InputTextEdit.SetBackgroundColor(Color.White);
            m_InputTextEdit.SetSingleLine();
            m_InputTextEdit.SetText(string.Empty, TextView.BufferType.Editable);
            m_InputTextEdit.SetTextColor(Color.Black);
            m_mainLayout.AddView(m_InputTextEdit, _paramFill);
        }
    }
}
