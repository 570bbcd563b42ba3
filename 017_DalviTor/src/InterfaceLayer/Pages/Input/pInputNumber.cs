/*
 * Collects a signed integer or decimal number, optionally paired with a unit of measure chosen
 * from a list dialog. CreateLayout builds a row holding the number box and a unit label above a
 * spacer, and hooks size changes. Initialize picks the keyboard type from the question's numeric
 * input method, fills the unit list, prefills any earlier value and opens the soft keyboard.
 * OnKeyboardStateChanged resizes the row and spacer as the keyboard appears or hides. The Next
 * button runs ValidateNumber before Next, and FormulateOutput parses and rounds the text and adds
 * the chosen unit under a second key.
 */
using System;
using Android.Content;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using NorreRex.UI.ControlLayer;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.BiomeListViews.Dialogs;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.Helpers;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.Constants;
using NorreRex.UI.ControlLayer.Skinning;
using DalviTor.PresentationLayer;
namespace DalviTor.InterfaceLayer.Pages.Input
{
    [Activity(Label = "Touch Mobile", MainLauncher = false, ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenLayout | ConfigChanges.ScreenSize, WindowSoftInputMode = SoftInput.StateAlwaysVisible | SoftInput.AdjustResize)]
    public class pInputNumber : pInputBase
    {
        #region Class Declarations
        /// <summary>
        /// Text sizes passed to GuiUtility.GetFontSizeAsDP: the _P size is used in portrait and the
        /// _L size in landscape.
        /// </summary>
        protected const float DEFAULT_TEXEDIT_TEXT_SIZE_P = 11;
        protected const float DEFAULT_TEXEDIT_TEXT_SIZE_L = 10;
        LinearLayout m_layVerticalSpacer;
        LinearLayout m_layHorizontal;
        protected TextView m_tvUnitOfMeasure;
        protected ListViewDialog m_UOMDialog;
        InputMethodManager m_imm;
        protected TextView m_etInputNumber = null;
        protected Guid? m_gUOM = null;
        /// <summary>
        /// Set in Initialize when the input method names a unit list. It turns on the unit check in
        /// ValidateNumber and the unit output in FormulateOutput.
        /// </summary>
        protected bool m_bIsUOM = false;

        /// <summary>
        /// Layout weights for m_content. With the keyboard shown, the number row gets 0.9 and the
        /// spacer 0.1; with it hidden, the row shrinks to 0.3 and the spacer takes 0.7.
        /// </summary>
        const float SPACER_HEIGHT = 0.7f;
        const float SPACER_HEIGHT_KEYBOARD = 0.1f;
        const float TEXT_HEIGHT = 0.3f;
        const float TEXT_HEIGHT_KEYBOARD = 0.9f;
        const float HEADER_KEYBOARD = 0.24f;
        const float BOT_BAR_KEYBOARD = 0.185f;

        /// <summary>
        /// These properties supply this page's own keyboard-mode values to the base class: 0.24 for
        /// the header and 0.185 for the bottom bar.
        /// </summary>
        protected override float HeaderKeyboard
        {
            get { return HEADER_KEYBOARD; }
        }

        protected override float BottomBarKeyboard
        {
            get { return BOT_BAR_KEYBOARD; }
        }
        #endregion
        
        #region "Constructors"
        public pInputNumber()
        {
            // Marks the page as using the soft keyboard. It is set in both constructors so the
            // Java-handle construction path gets it too.
            KeyboardMode = true;
        }


        public pInputNumber(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            KeyboardMode = true;
        }


        #endregion
        #region Abstract Implementations
        protected override void CreateLayout()
        {

            base.CreateLayout();
            // Subscribed before the text views are created, which is why
            // pInputNumber_OnSizeChanged checks both for null.
            OnSizeChanged += new PageBase.SizeChanged(pInputNumber_OnSizeChanged);
            // Declared as TextView but created as EditText, so it accepts typing.
            m_etInputNumber = new EditText(this);
            m_etInputNumber.SetBackgroundColor(Color.White);
            m_etInputNumber.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
            m_etInputNumber.Gravity = GravityFlags.Center;
            m_etInputNumber.SetSingleLine(true);

            m_layVerticalSpacer = new LinearLayout(this);
            m_layVerticalSpacer.Orientation = Orientation.Vertical;

            m_layHorizontal = new LinearLayout(this);
            m_layHorizontal.Orientation = Orientation.Horizontal;

            m_tvUnitOfMeasure = new TextView(this);
            m_tvUnitOfMeasure.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
            m_tvUnitOfMeasure.Gravity = GravityFlags.Center;
            m_tvUnitOfMeasure.Click += new EventHandler(m_tvUnitOfMeasure_Click);

            // The number box takes 0.6 of the row width and the unit label 0.4. The unit margins
            // are 6 scaled units on each side, doubled at the bottom.
            LinearLayout.LayoutParams etNumberParam = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, .6f);
            LinearLayout.LayoutParams uomParam = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, .4f);
            int iPadding = GuiUtility.ScaledInt(6, this);
            uomParam.SetMargins(iPadding, iPadding, iPadding, iPadding * 2);
            m_layHorizontal.AddView(m_etInputNumber, etNumberParam);
            m_layHorizontal.AddView(m_tvUnitOfMeasure, uomParam);


            // The row starts with the keyboard-shown weights, matching KeyboardMode;
            // OnKeyboardStateChanged swaps them later.
            LinearLayout.LayoutParams txtParam = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, TEXT_HEIGHT_KEYBOARD);
            LinearLayout.LayoutParams spacerParam = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, SPACER_HEIGHT_KEYBOARD);

            m_content.AddView(m_layHorizontal, txtParam);
            m_content.AddView(m_layVerticalSpacer, spacerParam);
            // The portrait size is applied first, then overridden with the landscape size when
            // m_bPortrait is false.
            m_tvUnitOfMeasure.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(DEFAULT_TEXEDIT_TEXT_SIZE_P, (Context)this));
            m_etInputNumber.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(DEFAULT_TEXEDIT_TEXT_SIZE_P, (Context)this)); 
            if (!m_bPortrait)
            {
                m_etInputNumber.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(DEFAULT_TEXEDIT_TEXT_SIZE_L, (Context)this));
                m_tvUnitOfMeasure.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(DEFAULT_TEXEDIT_TEXT_SIZE_L, (Context)this));
            }
          }

        /// <summary>
        /// Reapplies the same portrait and landscape text sizes after a size change. It uses the
        /// orientation passed in with the event rather than m_bPortrait.
        /// </summary>
        private void pInputNumber_OnSizeChanged(int _w, int _h, int _oldw, int _oldh, bool _bPortrait)
        {
            if (m_tvUnitOfMeasure != null && m_etInputNumber != null)
            {
                m_tvUnitOfMeasure.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(DEFAULT_TEXEDIT_TEXT_SIZE_P, (Context)this));
                m_etInputNumber.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(DEFAULT_TEXEDIT_TEXT_SIZE_P, (Context)this));
                if (!_bPortrait)
                {
                    m_etInputNumber.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(DEFAULT_TEXEDIT_TEXT_SIZE_L, (Context)this));
                    m_tvUnitOfMeasure.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(DEFAULT_TEXEDIT_TEXT_SIZE_L, (Context)this));
                }
            }
        }

        protected override void Initialize(PageState _psState)
        {
            base.Initialize(_psState); 
            // The input method must be an AbstractNumericInputMethod; the cast throws otherwise.
            AbstractNumericInputMethod nim =  (AbstractNumericInputMethod)m_bdtType.InputMethod;
            // This is an exact type test: only DecimalInputMethod itself allows a decimal point,
            // and every other numeric method gets a signed integer keyboard.
            if (nim.GetType() != typeof(DecimalInputMethod)) 
            {
                m_etInputNumber.InputType = Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberFlagSigned;
            }
            else
            {
                m_etInputNumber.InputType = Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberFlagDecimal | Android.Text.InputTypes.NumberFlagSigned;
            }
            
            // A unit list is set up only when the input method names a unit list type.
            if (!NorreRex.Helpers.GuidHelper.IsNullOrEmpty(nim.UnitOfMeasureListTypeGuid))
            {
                m_UOMDialog = new ListViewDialog(this, this);
                // PopulateUnitOfMeasure fills the dialog's list and returns the label text. It
                // also receives m_nUnitOfMeasureGuid by ref and may set it.
                m_tvUnitOfMeasure.Text = plUnitOfMeasure.PopulateUnitOfMeasure(nim.UnitOfMeasureListTypeGuid.Value, m_UOMDialog.ListView, nim.UnitOfMeasureAnswerGuid, ref m_nUnitOfMeasureGuid, null);
                m_UOMDialog.ListView.OnRowClick += new BiomeListView.ClickedDelegate(ListView_OnRowClick);
                m_UOMDialog.Title = (string)this.LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputNumber\\Text\\txt_UnitOfMeasure");
                m_bIsUOM = true;
                // A preset answer unit overrides whatever the populate call left in
                // m_nUnitOfMeasureGuid.
                if (!NorreRex.Helpers.GuidHelper.IsNullOrEmpty(nim.UnitOfMeasureAnswerGuid))
                {
                    m_nUnitOfMeasureGuid = nim.UnitOfMeasureAnswerGuid;
                }
                // With no unit text yet, the dialog title is shown in the unit label as a prompt.
                if (String.IsNullOrEmpty(m_tvUnitOfMeasure.Text))
                {
                    m_tvUnitOfMeasure.Text = m_UOMDialog.Title;
                }
            }
            else
            {
                // Without a unit list the unit label is removed from the layout. The number box is
                // then the only weighted child and takes the whole row.
                m_tvUnitOfMeasure.Visibility = ViewStates.Gone;
                m_content.Invalidate();
            }
            if(m_objValue != null)
            {
                // Only Double and Int32 values are prefilled; any other type leaves the box empty.
                if(m_objValue is Double)
                {
                    m_etInputNumber.Text = ((Double)m_objValue).ToString();
                }
                else if (m_objValue is Int32)
                {
                    m_etInputNumber.Text = ((Int32)m_objValue).ToString();
                }
            }

            m_imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
            // Opens the soft keyboard. Select-all on focus is set only when there is prefilled
            // text, so typing replaces the old value.
            m_imm.ToggleSoftInput(ShowFlags.Implicit, HideSoftInputFlags.ImplicitOnly);
            if (!String.IsNullOrEmpty(m_etInputNumber.Text))
            {
                m_etInputNumber.SetSelectAllOnFocus(true);
            }
            m_etInputNumber.RequestFocus();

        }

        /// <summary>
        /// Resizes only when the base class reports the keyboard change as handled, and returns
        /// that same result.
        /// </summary>
        protected override bool OnKeyboardStateChanged(bool _bShown)
        {
            if (base.OnKeyboardStateChanged(_bShown))
            {
                if (_bShown)
                {
                    m_content.UpdateViewLayout(m_layVerticalSpacer, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, SPACER_HEIGHT_KEYBOARD));
                    m_content.UpdateViewLayout(m_layHorizontal, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, TEXT_HEIGHT_KEYBOARD));
                }
                else
                {
                    m_content.UpdateViewLayout(m_layVerticalSpacer, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, SPACER_HEIGHT));
                    m_content.UpdateViewLayout(m_layHorizontal, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, TEXT_HEIGHT));
                }
                return true;
            }
            return false;
        }
        protected override void LoadSkinComponents()
        {
            base.LoadSkinComponents();

            // Skin colors apply to the number text and the unit label; the number box background
            // stays white from CreateLayout.
            m_etInputNumber.SetTextColor((Color)this.LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputNumber\\Color\\color_NumericText"));
            m_tvUnitOfMeasure.SetTextColor((Color)this.LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputNumber\\Color\\color_UnitOfMeasureText"));
            m_tvUnitOfMeasure.SetBackgroundColor((Color)this.LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputNumber\\Color\\color_UnitOfMeasureBackground"));

        }

        /// <summary>
        /// Does nothing when no unit list was set up in Initialize.
        /// </summary>
        private void m_tvUnitOfMeasure_Click(object sender, EventArgs e)
        {
            if (m_UOMDialog != null)
            {
                m_UOMDialog.Show();
            }
        }
        /// <summary>
        /// Reads the unit's id from COL_GUID and its display text from COL_STANDARD_TEXT_1 of the
        /// clicked row, then closes the dialog.
        /// </summary>
        private void ListView_OnRowClick(View _clickedView, int _rowPos)
        {
            m_nUnitOfMeasureGuid = (Guid?)((BiomeRowView)_clickedView).DataRow["COL_GUID"];
            m_tvUnitOfMeasure.Text = ((BiomeRowView)_clickedView).DataRow["COL_STANDARD_TEXT_1"].ToString();
            m_UOMDialog.Hide();
        }

        protected override void NextButtonClick(object _sender, EventArgs _e)
        {
            if (ValidateNumber())
            {
                Next();
            }
        }

        protected bool ValidateNumber()
        {
            try
            {
                if (m_bIsUOM)
                {
                    // A number without a unit is rejected when a unit list exists. An empty box
                    // passes even when no unit is chosen.
                    if (NorreRex.Helpers.GuidHelper.IsNullOrEmpty(m_nUnitOfMeasureGuid) && !String.IsNullOrEmpty(m_etInputNumber.Text))
                    {
                        BiomeMessageDialog.Show(LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputNumber\\Text\\txt_MessageSelectMeasure") as string,
                        LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputNumber\\Text\\txt_CaptionSelectMeasure") as string,
                        BiomeBaseDialog.Mode.OK, this);
                        return false;
                    }
                }
                // Validation works by parsing and discarding the result, so a FormatException or
                // OverflowException lands in the catch, which shows the format error. With a known
                // data type, only non-decimal types are parsed here: 12.5 or 3000000000 is refused
                // for an integer question, while decimal text is not checked. Without a data type,
                // the prior value's type chooses between Int32 and Double.
                if (m_etInputNumber.Text.Length > 0)
                {
                    if (m_bdtType != null)
                    {
                        if (m_bdtType.InputMethod.GetType() != typeof(DecimalInputMethod))
                        {
                            Int32.Parse(m_etInputNumber.Text);

                        }
                    }
                    else if(m_objValue is Int32)
                    {
                        Int32.Parse(m_etInputNumber.Text);
                    }
                    else
                    {
                        Double.Parse(m_etInputNumber.Text);
                    }
                }

            }
            catch
            {
                BiomeMessageDialog.Show(LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputNumber\\Text\\txt_MessageNumberFormatError") as string,
                    LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputNumber\\Text\\txt_CaptionNumberFormatError") as string,
                    BiomeBaseDialog.Mode.OK, this);
                return false;
            }
            return true;
        }



        /// <summary>
        /// Runs when the user accepts the rounding message from CheckDecimalPrecision, continuing
        /// to the next page.
        /// </summary>
        private void pInputNumber_PositiveEventRoundDecimal()
        {
            Next();
        }

        private void CheckDecimalPrecision(Double _nValue)
        {
            // Counts the digits after the first '.'. For 3.14159 the index is 1 and the length 7,
            // so 7 - 1 - 1 = 5 digits. With 2 decimal places allowed this exceeds the limit, and
            // the message shows Math.Round(value, 2), which is 3.14. Text without a '.' never
            // shows the message.
            Int32 iDecimal = m_etInputNumber.Text.IndexOf('.');
            Int32 iRound = ((DecimalInputMethod)m_bdtType.InputMethod).NumberOfDecimalPlaces;
            if ((iDecimal > -1) && ((m_etInputNumber.Text.Length - 1) - iDecimal > iRound))
            {
                BiomeMessageDialog messageDialog = BiomeMessageDialog.Show(LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputNumber\\Text\\txt_MessageRoundingDecimal") as string + " " + Math.Round(_nValue, iRound).ToString(),
                    LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputNumber\\Text\\txt_CaptionRoundDecimal") as string,
                    BiomeBaseDialog.Mode.OK, this);

                messageDialog.PositiveEvent += new BiomeMessageDialog.MethodInvoker(pInputNumber_PositiveEventRoundDecimal);
            }
        }

        protected override PageParameterDictionary FormulateOutput()
        {
            PageParameterDictionary ppOut = new PageParameterDictionary();
            object objValue = null;
            try
            {
                // Empty text leaves objValue null.
                if (m_etInputNumber.Text.Length > 0)
                {
                    if (m_bdtType != null)
                    {
                        if (m_bdtType.InputMethod.GetType() == typeof(DecimalInputMethod))
                        {
                            // Decimal answers are rounded to the input method's
                            // NumberOfDecimalPlaces; for example, 2.71828 with 3 places becomes
                            // 2.718. Math.Round with these arguments rounds midpoints to even.
                            objValue = Math.Round(Double.Parse(m_etInputNumber.Text), ((DecimalInputMethod)m_bdtType.InputMethod).NumberOfDecimalPlaces);
                        }
                        else
                        {
                            objValue = Int32.Parse(m_etInputNumber.Text);
                        }
                    }
                    else if(m_objValue != null)
                    {
                        if(m_objValue is Double)
                        {
                            // Without a data type, a prior Double is rounded to 4 places and a
                            // prior Int32 is parsed as an integer. Any other prior value leaves
                            // objValue null.
                            objValue = Math.Round(Double.Parse(m_etInputNumber.Text), 4);
                        }
                        else if(m_objValue is Int32)
                        {
                            objValue = Int32.Parse(m_etInputNumber.Text);
                        }
                    }
                }
            }
            catch
            {

            }
            // Parse failures are swallowed above, so unparseable text is output as null and no
            // unit is added. The unit key is the field name with USER_INPUT_UNIT_OF_MEASURE
            // appended directly, and the input method's preset answer unit takes precedence over
            // the user's selection.
            if (objValue != null && m_bIsUOM)
            {
                if (!NorreRex.Helpers.GuidHelper.IsNullOrEmpty(((AbstractNumericInputMethod)m_bdtType.InputMethod).UnitOfMeasureAnswerGuid))
                {
                    ppOut.AddInputParameter(m_strFieldName + "USER_INPUT_UNIT_OF_MEASURE", ((AbstractNumericInputMethod)m_bdtType.InputMethod).UnitOfMeasureAnswerGuid);
                }
                else if (!NorreRex.Helpers.GuidHelper.IsNullOrEmpty(m_nUnitOfMeasureGuid))
                {
                    ppOut.AddInputParameter(m_strFieldName + "USER_INPUT_UNIT_OF_MEASURE", m_nUnitOfMeasureGuid);
                }
            }
            // The value key is always added, even when objValue is null.
            ppOut.AddInputParameter(m_strFieldName, objValue);
            return ppOut;
        }

        protected override void SetForReentry()
        {
            // Clears the box so a revisited page starts empty. The unit selection in
            // m_nUnitOfMeasureGuid is kept.
            m_etInputNumber.Text =string.Empty;
        }
        #endregion
    }
}
