/*
 * Shows an instruction note on an input page and always answers its field with true. CreateLayout
 * puts a bold TextView inside a ScrollView in the page content. OnPostCreate fills it with the
 * note text, and LoadSkinComponents colours it from the skin. The TextView is created only in
 * CreateLayout and the other two overrides dereference it, so they rely on the layout having been
 * built first.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using NorreRex.Enums;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.Helpers;

namespace DalviTor.InterfaceLayer.Pages.Input
{
    /// <summary>
    /// Instruction InputPage
    /// </summary>
    [Activity(Label = "Touch Mobile", MainLauncher = false, ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class pInputInstruction : pInputBase
    {
        /// <summary>
        /// The page's only view of its own. It stays null until CreateLayout runs.
        /// </summary>
        private TextView m_tvMain;

        //----------------------------//
        //		Constructors		  //
        //----------------------------//

        public pInputInstruction() : base() { }

        public pInputInstruction(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override void CreateLayout()
        {
            base.CreateLayout();

            m_tvMain = new TextView(this);
            // The size comes from GuiUtility.GetFontSizeAsDP for a base of 12 and is applied in
            // Dip units.
            m_tvMain.SetTextSize(Android.Util.ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(12f, this));
            m_tvMain.SetTypeface(Android.Graphics.Typeface.DefaultBold, TypefaceStyle.Bold);

            ScrollView sv = new ScrollView(this);
            LinearLayout.LayoutParams llp1 = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                                                                        LinearLayout.LayoutParams.MatchParent);

            // FillViewport stretches the TextView to the ScrollView's full height when the note is
            // short, so the background colour set in LoadSkinComponents covers the whole area and
            // not just the lines of text.
            sv.FillViewport = true;
            sv.SetBackgroundColor(Color.Transparent);
            sv.AddView(m_tvMain, llp1);

            m_content.AddView(sv, llp1);
        }

        protected override void OnPostCreate(Bundle savedInstanceState)
        {
            base.OnPostCreate(savedInstanceState);

            //Only show the field if this question can have an answer.
            if (m_objValue != null)
            {
                // When m_objValue is null the TextView is left without text, but it still fills
                // the content area.
                m_tvMain.SetText(m_strNote, TextView.BufferType.Normal);
            }
        }

        protected override void LoadSkinComponents()
        {
            base.LoadSkinComponents();

            m_tvMain.SetTextColor((Color)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputInstruction\\color_InfoText"));
            m_tvMain.SetBackgroundColor((Color)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputInstruction\\color_InfoTextBackground"));
        }

        protected override PageParameterDictionary FormulateOutput()
        {
            PageParameterDictionary ppd = new PageParameterDictionary();
            // No user input is read here. The field is always answered with Tristate.True, so
            // leaving this page counts as a positive answer.
            ppd.AddInputParameter(m_strFieldName, Tristate.True);

            return ppd;
        }

        protected override void SetForReentry()
        {
            //do nothing
        }
    }
}
