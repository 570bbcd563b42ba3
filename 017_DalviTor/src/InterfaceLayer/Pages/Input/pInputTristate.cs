/*
 * Yes/No and Yes/No/NA answer pages that share one layout: a centered vertical column of skinned
 * buttons, each tied to one Tristate value through AddChoice. m_tsAnswer holds the choice. Choose
 * updates it together with the cleared flag, ShowAnswer copies it to each button's Selected state,
 * and FormulateOutput returns it or null. The NA subclass only adds a third button and extends
 * ShowAnswer, so the choosing and output logic stays in the base class.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using NorreRex.Enums;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer;

namespace DalviTor.InterfaceLayer.Pages.Input
{
    /// <summary>
    /// Yes/No input page: one button a choice; picking one answers and moves to the next page,
    /// picking the chosen one again clears the answer.
    /// </summary>
    [Activity(Label = "Touch Mobile", MainLauncher = false, ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class pInputTristate : pInputBase
    {
        /// <summary>
        /// Skin names such as btn_Yes are added to this path to load each button's skin.
        /// </summary>
        protected const string SKIN_PATH = "PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputTristate\\";

        protected LinearLayout m_layChoices;
        protected BiomeButton m_btnYes;
        protected BiomeButton m_btnNo;
        /// <summary>
        /// Null means there is no answer, and it is the only state that FormulateOutput turns into
        /// a null output.
        /// </summary>
        protected Tristate? m_tsAnswer;

        public pInputTristate() : base() { }

        public pInputTristate(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override void CreateLayout()
        {
            base.CreateLayout();

            m_layChoices = new LinearLayout(this);
            m_layChoices.Orientation = Orientation.Vertical;
            m_layChoices.SetGravity(GravityFlags.Center);
            m_content.AddView(m_layChoices, new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent));

            m_btnYes = AddChoice("btn_Yes", Tristate.True);
            m_btnNo = AddChoice("btn_No", Tristate.False);
        }

        /// <summary>
        /// Adds one choice button (a row of 0.3 of the content, the rows spaced by the rest).
        /// </summary>
        protected BiomeButton AddChoice(string _skinName, Tristate _value)
        {
            BiomeButton button = new BiomeButton(this, this);
            button.Skin(SKIN_PATH + _skinName);
            // Each lambda captures its own value, so a single Choose method serves every button.
            button.Click += (sender, e) => Choose(_value);
            LinearLayout.LayoutParams lp = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 0.3f);
            // Each button gets a weight of 0.3 with 10 pixel margins above and below. With three
            // buttons the weights fill 0.9 of the column.
            lp.TopMargin = lp.BottomMargin = 10;
            m_layChoices.AddView(button, lp);
            return button;
        }

        protected override void Initialize(PageState _psState)
        {
            base.Initialize(_psState);

            // Only a stored Tristate restores a choice. Any other value leaves no choice, and the
            // cleared flag stays as the base page set it.
            if (m_objValue is Tristate)
            {
                m_tsAnswer = (Tristate)m_objValue;
                m_bIsCleared = false;
            }
            ShowAnswer();
        }

        private void Choose(Tristate _value)
        {
            // Tapping the chosen button again clears the answer and stays on the page. For
            // example, tapping Yes and then Yes leaves null.
            if (m_tsAnswer == _value)
            {
                m_tsAnswer = null;
                m_bIsCleared = true;
                ShowAnswer();
                return;
            }

            m_tsAnswer = _value;
            m_bIsCleared = false;
            ShowAnswer();
            // Next is reached only for a new choice, never for the tap that clears the answer.
            Next();
        }

        /// <summary>
        /// The chosen button is shown selected, the others not.
        /// </summary>
        protected virtual void ShowAnswer()
        {
            // Comparing a null nullable with a value gives false, so with no answer every button
            // is deselected.
            m_btnYes.Selected = m_tsAnswer == Tristate.True;
            m_btnNo.Selected = m_tsAnswer == Tristate.False;
        }

        protected override void ClearClick(object sender, EventArgs e)
        {
            base.ClearClick(sender, e);
            m_tsAnswer = null;
            ShowAnswer();
        }

        protected override PageParameterDictionary FormulateOutput()
        {
            PageParameterDictionary ppd = new PageParameterDictionary();
            // The cast to object gives both branches of the conditional the same type and boxes
            // the enum value.
            ppd.AddInputParameter(m_strFieldName, m_tsAnswer.HasValue ? (object)m_tsAnswer.Value : null);
            return ppd;
        }

        protected override void SetForReentry()
        {
            // Re-entry drops the choice and its highlight but leaves m_bIsCleared unchanged.
            m_tsAnswer = null;
            ShowAnswer();
        }

        protected override void Dispose(bool _disposing)
        {
            base.Dispose(_disposing);
            if (m_btnYes != null)
            {
                m_btnYes.Dispose();
                m_btnYes = null;
            }
            if (m_btnNo != null)
            {
                m_btnNo.Dispose();
                m_btnNo = null;
            }
        }
    }

    /// <summary>
    /// Yes/No/NA input page: the Yes/No page with a third, not-applicable choice.
    /// </summary>
    [Activity(Label = "Touch Mobile", MainLauncher = false, ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class pInputTristateNA : pInputTristate
    {
        protected BiomeButton m_btnNA;

        public pInputTristateNA() : base() { }

        public pInputTristateNA(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override void CreateLayout()
        {
            base.CreateLayout();
            // Added after the base buttons, so NA appears last in the column.
            m_btnNA = AddChoice("btn_NA", Tristate.NA);
        }

        protected override void ShowAnswer()
        {
            base.ShowAnswer();
            // The base call has already set Yes and No; NA is selected only when the answer is
            // Tristate.NA.
            if (m_btnNA != null)
            {
                m_btnNA.Selected = m_tsAnswer == Tristate.NA;
            }
        }

        protected override void Dispose(bool _disposing)
        {
            base.Dispose(_disposing);
            if (m_btnNA != null)
            {
                m_btnNA.Dispose();
                m_btnNA = null;
            }
        }
    }
}
