/*
 * Collects free text in a multi-line box that sits above a spacer in the content area. The two
 * views share the content height by weight. They start at 0.9 to 0.1 and switch between that and
 * 0.5 to 0.5 as the base page reports the soft keyboard appearing or going away. Initialize loads
 * any stored answer into the box, opens the keyboard unless the input method turns it off, and
 * gives the box focus. FormulateOutput then reads the box back.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.Helpers;
using NorreRex.UI.InterfaceLayer;

namespace DalviTor.InterfaceLayer.Pages.Input
{
    /// <summary>
    /// Text input page, also the page for any answer type without a page of its own. A text
    /// input method that disables the keyboard does not open the soft keyboard (a wedge scanner
    /// types into the box instead).
    /// </summary>
    [Activity(Label = "Touch Mobile", MainLauncher = false, ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenLayout | ConfigChanges.ScreenSize, WindowSoftInputMode = SoftInput.StateAlwaysVisible | SoftInput.AdjustResize)]
    public class pInputText : pInputBase
    {
        /// <summary>
        /// Font sizes passed through GuiUtility.GetFontSizeAsDP: the first is used in portrait, the
        /// second in landscape.
        /// </summary>
        protected const float DEFAULT_TEXEDIT_TEXT_SIZE_P = 11;
        protected const float DEFAULT_TEXEDIT_TEXT_SIZE_L = 10;

        /// <summary>
        /// Weights of the text box without and with the keyboard. The spacer gets 1 minus the
        /// weight, for example 0.1 when the keyboard is shown.
        /// </summary>
        const float TEXT_HEIGHT = 0.5f;
        const float TEXT_HEIGHT_KEYBOARD = 0.9f;
        /// <summary>
        /// Returned through HeaderKeyboard and BottomBarKeyboard for the base page to use while in
        /// keyboard mode.
        /// </summary>
        const float HEADER_KEYBOARD = 0.24f;
        const float BOT_BAR_KEYBOARD = 0.185f;

        protected EditText m_etInputText;
        LinearLayout m_layVerticalSpacer;
        InputMethodManager m_imm;

        protected override float HeaderKeyboard
        {
            get { return HEADER_KEYBOARD; }
        }

        protected override float BottomBarKeyboard
        {
            get { return BOT_BAR_KEYBOARD; }
        }

        public pInputText()
        {
            // Both constructors set KeyboardMode, because the page can be built through either
            // one.
            KeyboardMode = true;
        }

        public pInputText(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            KeyboardMode = true;
        }

        protected override void CreateLayout()
        {
            base.CreateLayout();
            OnSizeChanged += new PageBase.SizeChanged(pInputText_OnSizeChanged);

            m_etInputText = new EditText(this);
            m_etInputText.SetBackgroundColor(Color.White);
            m_etInputText.Gravity = GravityFlags.Top | GravityFlags.Left;
            m_etInputText.InputType = Android.Text.InputTypes.ClassText;
            m_etInputText.SetSingleLine(false);

            m_layVerticalSpacer = new LinearLayout(this);

            // The layout starts with the keyboard-shown weights and keeps them until
            // OnKeyboardStateChanged reports a change.
            m_content.AddView(m_etInputText, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, TEXT_HEIGHT_KEYBOARD));
            m_content.AddView(m_layVerticalSpacer, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 1f - TEXT_HEIGHT_KEYBOARD));

            // Runs the size handler once by hand so the font matches the current orientation
            // before any size change is reported. The handler ignores the zero sizes.
            pInputText_OnSizeChanged(0, 0, 0, 0, m_bPortrait);
        }

        private void pInputText_OnSizeChanged(int _w, int _h, int _oldw, int _oldh, bool _bPortrait)
        {
            if (m_etInputText != null)
            {
                m_etInputText.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(_bPortrait ? DEFAULT_TEXEDIT_TEXT_SIZE_P : DEFAULT_TEXEDIT_TEXT_SIZE_L, (Context)this));
            }
        }

        protected override void Initialize(PageState _psState)
        {
            base.Initialize(_psState);

            if (m_objValue != null)
            {
                m_etInputText.Text = m_objValue.ToString();
                // A stored answer is selected as a whole when the box gets focus, so typing
                // replaces it instead of adding to it.
                m_etInputText.SetSelectAllOnFocus(true);
            }

            // A text input method that disables the keyboard leaves the soft keyboard closed.
            TextInputMethod tim = m_bdtType == null ? null : m_bdtType.InputMethod as TextInputMethod;
            // The keyboard also opens when there is no answer type or the input method is not a
            // TextInputMethod.
            if (tim == null || !tim.DisableKeyboard)
            {
                m_imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                // This shows the keyboard implicitly when it is hidden. m_imm is only set on this
                // path.
                m_imm.ToggleSoftInput(ShowFlags.Implicit, HideSoftInputFlags.ImplicitOnly);
            }
            // Focus is requested either way, so typed or scanned text goes into the box.
            m_etInputText.RequestFocus();
        }

        /// <summary>
        /// With the keyboard shown the text box takes 0.9 of the content, without it 0.5.
        /// </summary>
        protected override bool OnKeyboardStateChanged(bool _bShown)
        {
            // The weights only change when the base page accepts the keyboard change; otherwise
            // false is passed back unchanged.
            if (base.OnKeyboardStateChanged(_bShown))
            {
                float text = _bShown ? TEXT_HEIGHT_KEYBOARD : TEXT_HEIGHT;
                m_content.UpdateViewLayout(m_etInputText, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, text));
                // The spacer always takes the rest of the height, so the two weights add up to 1.
                m_content.UpdateViewLayout(m_layVerticalSpacer, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 1f - text));
                return true;
            }
            return false;
        }

        protected override void LoadSkinComponents()
        {
            base.LoadSkinComponents();
            m_etInputText.SetTextColor((Color)this.LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputText\\Color\\color_Text"));
        }

        protected override void ClearClick(object sender, EventArgs e)
        {
            base.ClearClick(sender, e);
            m_etInputText.Text = string.Empty;
        }

        /// <summary>
        /// Empty text is no answer (null).
        /// </summary>
        protected override PageParameterDictionary FormulateOutput()
        {
            PageParameterDictionary ppOut = new PageParameterDictionary();
            // Empty text becomes null; any other text, even whitespace only, is returned exactly
            // as typed.
            ppOut.AddInputParameter(m_strFieldName, string.IsNullOrEmpty(m_etInputText.Text) ? null : m_etInputText.Text);
            return ppOut;
        }

        protected override void SetForReentry()
        {
            // On re-entry the box starts empty instead of holding the previous text.
            m_etInputText.Text = string.Empty;
        }

        protected override void DisableEditing()
        {
            m_etInputText.Enabled = false;
        }

        protected override void EnableEditing()
        {
            m_etInputText.Enabled = true;
        }
    }
}
