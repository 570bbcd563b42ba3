/*
 * Builds a skinned Android dialog that shows a title, a scrolling message, an optional text entry
 * area and one or two buttons, and records which button closed it. CreateViews must run after
 * DialogButtons and DialogMode are set: it adds a hidden info line, the title, the message, the
 * input area chosen by the mode and the button row to the main layout in that order, then labels
 * and wires the buttons and applies colours and the skin. In VerifyInput mode two entry boxes
 * watch each other and keep the positive button disabled until both hold the same non-empty text.
 * A button click stores the result, dismisses the dialog and raises PositiveEvent or
 * NegativeEvent, and the many static Show overloads fill in defaults and all end in one builder
 * method.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.Helpers;


namespace NorreRex.UI.InterfaceLayer.Dialogs
{
    /// <summary>
    /// Controls are created by the Create* methods during CreateViews, so fields such as
    /// m_InputTextEdit stay null until then, and m_VerifyTextEdit and the verify captions are set
    /// only in VerifyInput mode.
    /// </summary>
    public class BiomeMessageDialog : BiomeBaseDialog
    {
        #region Controls
        protected TextView m_txtTitle;
        protected TextView m_txtMessage;
        protected TextView m_txtVerify;
        protected TextView m_txtVerifyMessage;
        protected TextView m_infoText;

        // Buttons Layout
        protected BiomeButtonBase m_btnPositive;
        protected BiomeButtonBase m_btnNegative;
        protected LinearLayout m_buttonLayout;

        // Input
        protected LinearLayout m_layInput;
        protected EditText m_InputTextEdit;
        protected EditText m_VerifyTextEdit;
        /// <summary>
        /// Shared by both input layouts as the input area's params inside the main layout: full
        /// width, height 0 and weight 375, so the area's height comes entirely from its weight.
        /// </summary>
        protected LinearLayout.LayoutParams m_paramFillParent;

        #endregion

        
        /// <summary>
        /// Chooses which buttons CreateViews adds, labels and wires; it is read there and again in
        /// OnBackPressed, so changing it after CreateViews does not rebuild the button row.
        /// </summary>
        public Buttons DialogButtons { get; set; }

        /* 
         * Event Fired When Positive Button is Clicked
         */
        public event MethodInvoker PositiveEvent = null; 

        /* 
         * Event Fired When Negative Button is Clicked
         */
        public event MethodInvoker NegativeEvent = null; 

        
        public BiomeMessageDialog(Context context):base(context)
        {                       
            Initialize();
        }


        public BiomeMessageDialog(Context context, int _theme):base(context, _theme)
        {                       
            Initialize();
        }


        /// <summary>
        /// Reads or writes the first entry box and throws unless CreateViews has built an input
        /// area, which happens only when DialogMode was Input or VerifyInput. In VerifyInput mode
        /// it returns the first box, not the confirmation box.
        /// </summary>
        public string Value
        {
            get 
            {
                if (m_InputTextEdit != null)
                    return m_InputTextEdit.Text;
                else
                    throw new Exception("This BiomeMessageDialog instance is not an InputDialog.");                                    
            }
            set 
            {                
                if (m_InputTextEdit != null)
                    m_InputTextEdit.Text = value;
                else
                    throw new Exception("This BiomeMessageDialog instance is not an InputDialog.");
            }
        }


        /// <summary>
        /// Runs at the end of each constructor, before CreateViews has created any control, so an
        /// override cannot reach the views here.
        /// </summary>
        protected virtual void Initialize()
        {

        }


        protected virtual void CreateTitleLayout()
        {
            m_txtTitle = new TextView(Context);

            // Set Formatting Options
            m_txtTitle.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
            // The size goes through GuiUtility.GetFontSizeAsDP and is applied in dip units; the
            // title, message and info line all use the same 9f base.
            m_txtTitle.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(9f, Context));
            m_txtTitle.Gravity = GravityFlags.Center;

            // Layout Options
            LinearLayout.LayoutParams paramTitle = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent,
                                                                                 ViewGroup.LayoutParams.WrapContent);

            m_mainLayout.AddView(m_txtTitle, paramTitle);
        }


        /// <summary>
        /// The message sits in a vertical container inside a ScrollView so text taller than the
        /// available space scrolls; FillViewport stretches the container to the scroll view's
        /// height so short text still sits centred.
        /// </summary>
        protected virtual void CreateMessageLayout()
        {
            m_txtMessage = new TextView(Context);

            // Set Formatting Options
            m_txtMessage.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(9f, Context));
            m_txtMessage.Gravity = GravityFlags.Center;

            // Layout Options
            LinearLayout.LayoutParams paramMessage = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent,
                                                                                   ViewGroup.LayoutParams.WrapContent);
            paramMessage.Gravity = GravityFlags.Center;

            // Containing Layout
            LinearLayout contLayout = new LinearLayout(Context);
            contLayout.Orientation = Orientation.Vertical;

            contLayout.AddView(m_txtMessage, paramMessage);

            // Scroll View Options and Layout
            LinearLayout.LayoutParams paramFill = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.FillParent,
                                                                                ViewGroup.LayoutParams.FillParent);

            ScrollView scrView = new ScrollView(Context);            
            scrView.AddView(contLayout, paramFill);
            scrView.FillViewport = true;

            // Add Scroll View To Main Layout
            LinearLayout.LayoutParams paramScroll = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.FillParent,
                                                                                  ViewGroup.LayoutParams.WrapContent, 
                                                                                  0.75f);

            // In the vertical main layout this weight of 0.75 competes with the input area's 375
            // from m_paramFillParent, so in an input mode the input area takes about 375/375.75 of
            // the spare height and the message keeps roughly its wrapped size; with no input area
            // the scroll view is the only weighted child and takes all spare height.
            m_mainLayout.AddView(scrView, paramScroll);
        }


        /// <summary>
        /// Builds a single-line box whose IME action is Done and adds it directly to the main
        /// layout with the shared fill params; unlike the verify layout it does not use m_layInput.
        /// </summary>
        protected virtual void CreateInputLayout(LinearLayout.LayoutParams _paramFill)
        {
            m_InputTextEdit = new EditText(Context);
            m_InputTextEdit.SetBackgroundColor(Color.White);
            m_InputTextEdit.SetTextColor(Color.Black);
            m_InputTextEdit.SetSingleLine(true);
            m_InputTextEdit.ImeOptions = ImeAction.Done;
            m_mainLayout.AddView(m_InputTextEdit, _paramFill);
        }


        /// <summary>
        /// Stacks the entry box, a two-column caption row and the confirmation box inside
        /// m_layInput; the first box's Next action moves the keyboard on to the confirmation box,
        /// whose Done action finishes entry.
        /// </summary>
        protected virtual void CreateVerifyInputLayout(LinearLayout.LayoutParams _paramFill)
        {
            // Edit Boxes
            m_InputTextEdit = new EditText(Context);
            m_InputTextEdit.SetBackgroundColor(Color.White);
            m_InputTextEdit.SetTextColor(Color.Black);
            m_InputTextEdit.SetSingleLine(true);
            m_InputTextEdit.ImeOptions = ImeAction.Next;

            m_VerifyTextEdit = new EditText(Context);
            m_VerifyTextEdit.SetBackgroundColor(Color.White);
            m_VerifyTextEdit.SetTextColor(Color.Black);
            m_VerifyTextEdit.SetSingleLine(true);
            m_VerifyTextEdit.ImeOptions = ImeAction.Done;

            // Arbitrary weights given so future layouts don't require as many changes                          
            LinearLayout.LayoutParams paramLayoutEdit = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.FillParent, 
                                                                                          0, 0.4f);
            // With height 0 the three children split m_layInput's height by weight, 0.4 + 0.2 +
            // 0.4, so each box gets 40% and the caption row between them 20%.
            LinearLayout.LayoutParams paramLayoutTxt = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, 
                                                                                          0, 0.2f);

            // Text Views
            m_txtVerify = new TextView(Context);
            m_txtVerify.Text = "";
            m_txtVerify.Gravity = GravityFlags.Center;

            m_txtVerifyMessage = new TextView(Context);
            m_txtVerifyMessage.Text = "";
            m_txtVerifyMessage.Gravity = GravityFlags.Center;

            LinearLayout lyoutCaption = new LinearLayout(Context);
            lyoutCaption.Orientation = Orientation.Horizontal;
            // Zero width with weight .5 each divides the caption row into two equal columns,
            // whatever their text length.
            LinearLayout.LayoutParams paramLayoutCaptionMatch = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.FillParent, .5f);
            LinearLayout.LayoutParams paramLayoutCaptionInfo = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.FillParent, .5f);
            lyoutCaption.AddView(m_txtVerify, paramLayoutCaptionMatch);
            lyoutCaption.AddView(m_txtVerifyMessage, paramLayoutCaptionInfo);

            // Main Layout View
            m_layInput.AddView(m_InputTextEdit, paramLayoutEdit);
            m_layInput.AddView(lyoutCaption,paramLayoutTxt);
            m_layInput.AddView(m_VerifyTextEdit, paramLayoutEdit);

            //Layout with vertical orientation
            m_mainLayout.AddView(m_layInput, _paramFill);

            // Both boxes re-run VerifyMatch on every edit, so the positive button always follows
            // the current pair; these handlers are attached only in this mode, which is why
            // VerifyMatch can rely on m_VerifyTextEdit being set.
            m_InputTextEdit.TextChanged += new EventHandler<Android.Text.TextChangedEventArgs>(m_InputTextEdit_TextChanged);
            m_VerifyTextEdit.TextChanged += new EventHandler<Android.Text.TextChangedEventArgs>(m_VerifyTextEdit_TextChanged);
        }
        
        
        protected virtual void CreateButtonLayout()
        {                        
            m_buttonLayout = new LinearLayout(Context);
            m_buttonLayout.Orientation = Orientation.Horizontal;
            int margin = GuiUtility.ScaledInt(5, Context);
            m_buttonLayout.SetPadding(margin, margin, margin, margin);

            // Layout Options
            LinearLayout.LayoutParams paramButtonLayout = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent,
                                                                                        ViewGroup.LayoutParams.WrapContent);
            paramButtonLayout.TopMargin = GuiUtility.ScaledInt(15, Context);

            m_mainLayout.AddView(m_buttonLayout, paramButtonLayout);
        }

        
        protected virtual void CreateViews()
        {            
            // Setup Layouts            
            m_mainLayout.Orientation = Orientation.Vertical;
            m_mainLayout.SetHorizontalGravity(GravityFlags.Center);
            m_mainLayout.SetPadding(GuiUtility.ScaledInt(10, Context),
                                    GuiUtility.ScaledInt(10, Context),
                                    GuiUtility.ScaledInt(10, Context),
                                    GuiUtility.ScaledInt(10, Context));

            // Create Input Layout
            m_layInput = new LinearLayout(Context);
            m_layInput.Orientation = Orientation.Vertical;

            // Create Button Layouts
            m_btnPositive = new BiomeButtonBase(Context);
            // Both buttons are created for every button set, so m_btnNegative is non-null after
            // this point, but it is added to the row and wired only for the two-button sets.
            m_btnNegative = new BiomeButtonBase(Context);

            // Some Common Layout Params
            m_paramFillParent = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.FillParent,
                                                              0, 375f);
            
            // Layouts
            CreateInfoLayout();
            CreateTitleLayout();
            CreateMessageLayout();
            // The two mode checks are separate ifs on one value, so at most one input area is
            // built; other modes build none, and Value then throws.
            if (DialogMode == Mode.Input)
                CreateInputLayout(m_paramFillParent);
            if (DialogMode == Mode.VerifyInput)
                CreateVerifyInputLayout(m_paramFillParent);
            CreateButtonLayout();
            
            // Enum aliases share the values of their targets, so a dialog built with
            // Buttons.YES_NO lands in the YesNo case. Two-button sets get 65 by 65 buttons whose
            // margins add up: positive RightMargin 10 plus negative LeftMargin 10 leave a 20-unit
            // gap between them.
            switch (DialogButtons)
            {
                case Buttons.OKCancel:
                case Buttons.YesNo:
                case Buttons.NextCancel:
                    LinearLayout.LayoutParams paramBtnPositive = new LinearLayout.LayoutParams(GuiUtility.ScaledInt(65, Context),
                                                                                                GuiUtility.ScaledInt(65, Context));
                    paramBtnPositive.RightMargin = GuiUtility.ScaledInt(10, Context);
                    m_buttonLayout.AddView(m_btnPositive, paramBtnPositive);                                        

                    LinearLayout.LayoutParams paramBtnNegative = new LinearLayout.LayoutParams(GuiUtility.ScaledInt(65, Context),
                                                                                                GuiUtility.ScaledInt(65, Context));
                    paramBtnNegative.LeftMargin = GuiUtility.ScaledInt(10, Context);
                    m_buttonLayout.AddView(m_btnNegative, paramBtnNegative);
                    break;

                case Buttons.OK:
                    LinearLayout.LayoutParams paramBtnOk = new LinearLayout.LayoutParams(GuiUtility.ScaledInt(65, Context),
                                                                                         GuiUtility.ScaledInt(65, Context));                
                    m_buttonLayout.AddView(m_btnPositive, paramBtnOk);
                    break;
            }
            
            // Configure Event Listener Buttons - ON/OFF allowed button appropriate to button sets.            
            if (DialogButtons == Buttons.OK || DialogButtons == Buttons.OKCancel)
            {
                // The positive-button conditions (OK or OKCancel, NextCancel, YesNo) never
                // overlap, and neither do the negative ones, so each button gets one label from a
                // fixed skin key and one Click handler per CreateViews call.
                m_btnPositive.Text = (string)SkinManager.Instance.LoadComponentValue("Dialog\\Message\\Text\\txt_Ok");
                m_btnPositive.Skin("Blue", null);
                m_btnPositive.Click += m_btnPositive_Click;
            }
            
            if (DialogButtons == Buttons.NextCancel)
            {
                m_btnPositive.Text = (string)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\btn_NextEntry\\txt_ButtonText");
                m_btnPositive.Skin("Blue", null);
                m_btnPositive.Click += m_btnPositive_Click;
            }
            
            if (DialogButtons == Buttons.OKCancel || DialogButtons == Buttons.NextCancel)
            {
                m_btnNegative.Text = (string)SkinManager.Instance.LoadComponentValue("Dialog\\Message\\Text\\txt_Cancel");
                m_btnNegative.Skin("Blue", null);
                m_btnNegative.Click += m_btnNegative_Click;
            }
            
            if (DialogButtons == Buttons.YesNo)
            {
                m_btnPositive.Text = (string)SkinManager.Instance.LoadComponentValue("Dialog\\Message\\Text\\txt_Yes");
                m_btnPositive.Skin("Blue", null);
                m_btnPositive.Click += m_btnPositive_Click;

                m_btnNegative.Text = (string)SkinManager.Instance.LoadComponentValue("Dialog\\Message\\Text\\txt_No");
                m_btnNegative.Skin("Blue", null);
                m_btnNegative.Click += m_btnNegative_Click;
            }

            SetColors();            
            LoadSkin();
        }


        /// <summary>
        /// Adds a bold line above the title that starts Gone, so it takes no space until it is made
        /// visible; SetColors gives it the text colour but no shadow.
        /// </summary>
        void CreateInfoLayout()
        {
            m_infoText = new TextView(Context);

            // Set Formatting Options
            m_infoText.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
            m_infoText.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(9f, Context));
            m_infoText.Gravity = GravityFlags.Center;
            // Layout Options
            LinearLayout.LayoutParams paramTitle = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent,
                                                                                 ViewGroup.LayoutParams.WrapContent);
            m_infoText.Visibility = ViewStates.Gone;
            m_mainLayout.AddView(m_infoText, paramTitle);
        }


        protected virtual void LoadSkin()
        {            
            
        }


        protected void m_VerifyTextEdit_TextChanged(object sender, TextChangedEventArgs e)
        {
            VerifyMatch();   
        }


        protected void m_InputTextEdit_TextChanged(object sender, TextChangedEventArgs e)
        {
            VerifyMatch();
        }

        /// <summary>
        /// Example: "abc" in both boxes enables the button; "abc" and "ab", or both empty, disable
        /// it. Clickable is changed together with Enabled so the button is blocked both ways while
        /// the pair does not match.
        /// </summary>
        protected virtual void VerifyMatch()
        {
            //Ok Button enabled when fields match and are not empty
            if (m_InputTextEdit.Text == m_VerifyTextEdit.Text && !string.IsNullOrEmpty(m_InputTextEdit.Text))
            {
                // Validations passed
                m_btnPositive.Enabled = true;
                m_btnPositive.Clickable = true;

                // Clear Messages
                InputVerifyMessages();
            }
            else
            {
                InputVerifyMessages();

                m_btnPositive.Clickable = false;
                m_btnPositive.Enabled = false;
            }
        }

        /// <summary>
        /// Sorts the pair into a match, two filled but different boxes, or just one filled box, and
        /// each of these branches sets the caption to an empty string; when both boxes are empty no
        /// branch runs and the caption keeps its last text.
        /// </summary>
        protected virtual void InputVerifyMessages()
        {
            //Match, both entries filled with the same text
            if (m_InputTextEdit.Text == m_VerifyTextEdit.Text && !string.IsNullOrEmpty(m_InputTextEdit.Text))
            {
                m_txtVerifyMessage.Text = "";
            }
            //No Match, both initial and verify entries filled
            else if (!string.IsNullOrEmpty(m_InputTextEdit.Text) && !string.IsNullOrEmpty(m_VerifyTextEdit.Text))
            {
                m_txtVerifyMessage.Text = "";
            }

            //Not settled, only one of the entries filled
            else if (!string.IsNullOrEmpty(m_InputTextEdit.Text) || !string.IsNullOrEmpty(m_VerifyTextEdit.Text))
            {
                m_txtVerifyMessage.Text = "";
            }
        }


        /// <summary>
        /// The shadow offset is derived from the radius, with x equal to the radius and y twice it,
        /// so a radius of 2 gives an offset of (2, 4); the colours and radius come from the base
        /// dialog's fields.
        /// </summary>
        protected virtual void SetColors()
        {
            PointF shadowOffset = new PointF(m_textShadowRadius, m_textShadowRadius * 2);
                                          
            // Values Change Based On If Type Of Skin
            m_txtTitle.SetTextColor(m_textColor);
            m_txtMessage.SetTextColor(m_textColor);
            m_infoText.SetTextColor(m_textColor);

            m_txtTitle.SetShadowLayer(m_textShadowRadius, shadowOffset.X, shadowOffset.Y, m_textShadowColor);
            m_txtMessage.SetShadowLayer(m_textShadowRadius, shadowOffset.X, shadowOffset.Y, m_textShadowColor);
        }

      
        /// <summary>
        /// The result is stored and the dialog dismissed before NegativeEvent runs, so a handler
        /// already sees the final DialogResult; subclass overrides raise their own events before
        /// calling this.
        /// </summary>
        protected virtual void m_btnNegative_Click(object sender, EventArgs e)
        {
            DialogResult = Result.Negative;
            Dismiss();
            
            if (NegativeEvent != null)
                NegativeEvent.Invoke();
        }


        protected virtual void m_btnPositive_Click(object sender, EventArgs e)
        {
            DialogResult = Result.Positive;
            Dismiss();
            
            if (PositiveEvent != null)
                PositiveEvent.Invoke();
        }


        /// <summary>
        /// Back acts like a tap through PerformClick: an OK-only dialog reports Positive, while
        /// every other button set reports Negative through the same handler and events.
        /// </summary>
        public override void OnBackPressed()
        {                     
            if (DialogButtons == Buttons.OK)
                m_btnPositive.PerformClick();
            else
                m_btnNegative.PerformClick();
        }

        /// <summary>
        /// Appends after everything CreateViews added, so a view added once the dialog is built
        /// appears below the button row.
        /// </summary>
        public void AddView(View view)
        {
            m_mainLayout.AddView(view);
        }

        #region Static Functions

        /// <summary>
        /// Each overload fills in its missing arguments and forwards until the eight-argument
        /// builder: Buttons.OK and Mode.Info when not given, and with no view, xScale 0 and yScale
        /// -1.
        /// </summary>
        public static BiomeMessageDialog Show(string _message, string _caption, Context _context, View _view, float _xScale)
        {
            return Show(_message, _caption, Buttons.OK, Mode.Info, _context, _view, _xScale);
        }


        public static BiomeMessageDialog Show(string _message,
                                             string _caption,
                                             Context _context,
                                             View _view,
                                             float _xScale,
                                             float _yScale)
        {

            return Show(_message, _caption, Buttons.OK, Mode.Info, _context, _view, _xScale, _yScale);
        }

        
        public static BiomeMessageDialog Show(string _message, 
                                             string _caption, 
                                             Buttons _buttons,                                             
                                             Context _context,
                                             View _view,
                                             float _xScale)
        {

            return Show(_message, _caption, _buttons, Mode.Info, _context, _view, _xScale);
        }


        public static BiomeMessageDialog Show(string _message,
                                             string _caption,
                                             Buttons _buttons,
                                             Context _context,
                                             View _view,
                                             float _xScale,
                                             float _yScale)
        {

            return Show(_message, _caption, _buttons, Mode.Info, _context, _view, _xScale, _yScale);
        }


        public static BiomeMessageDialog Show(string _message, 
                                             string _caption, 
                                             Buttons _buttons,                                             
                                             Context _context)
        {

            return Show(_message, _caption, _buttons, Mode.Info, _context);                                        
        }


        public static BiomeMessageDialog Show(string _message,
                                             string _caption,
                                             Mode _mode,
                                             Context _context)
        {

            return Show(_message, _caption, Buttons.OK, _mode, _context);
        }


        public static BiomeMessageDialog Show(string _message,
                                             string _caption,
                                             Mode _mode,
                                             Context _context,
                                             View _view,
                                             float _xScale)
        {

            return Show(_message, _caption, Buttons.OK, _mode, _context, _view, _xScale);
        }


        public static BiomeMessageDialog Show(string _message,
                                             string _caption,
                                             Mode _mode,
                                             Context _context,
                                             View _view,
                                             float _xScale,
                                             float _yScale)
        {

            return Show(_message, _caption, Buttons.OK, _mode, _context, _view, _xScale, _yScale);
        }


        public static BiomeMessageDialog Show(string _message, string _caption, Context _context)
        {
            return Show(_message, _caption, Buttons.OK, Mode.Info, _context);
        }


        public static BiomeMessageDialog Show(string _message, 
                                             string _caption, 
                                             Buttons _buttons,
                                             Mode _mode,
                                             Context _context)
        { 
            return Show(_message, _caption, _buttons, _mode, _context, null, 0f, -1f);
        }


        public static BiomeMessageDialog Show(string _message, 
                                             string _caption, 
                                             Buttons _buttons,
                                             Mode _mode,
                                             Context _context,
                                             View _view,
                                             float _xScale)
        {
            return Show(_message, _caption, _buttons, _mode, _context, _view, _xScale, -1f);
        }


        /// <summary>
        /// Always builds a plain BiomeMessageDialog, so subclass overrides play no part here. The
        /// caption and message are set after CreateViews and replace anything LoadSkin wrote; in an
        /// input mode the caller reads Value from the returned instance.
        /// </summary>
        public static BiomeMessageDialog Show(string _message,
                                             string _caption,
                                             Buttons _buttons,
                                             Mode _mode,
                                             Context _context,
                                             View _view,
                                             float _xScale,
                                             float _yScale)
        {
            BiomeMessageDialog dialog = new BiomeMessageDialog(_context);
            dialog.DialogButtons = _buttons;            
            dialog.DialogMode = _mode;
            dialog.CreateViews();            
            dialog.m_txtTitle.Text = _caption;
            dialog.m_txtMessage.Text = _message;
            dialog.Show(_view, _xScale, _yScale);

            return dialog;
        }
        #endregion

        /// <summary>
        /// Only four distinct values exist; every other member is an alias with the same underlying
        /// value, so comparisons and switch cases cannot tell CLOSE from OK or YES from YesNo.
        /// </summary>
        public enum Buttons
        {
            OKCancel, 
            YesNo,
            OK,
            NextCancel,

            // Other names the callers use for the sets above.
            Ok = OK,
            CLOSE = OK,
            OkCancel = OKCancel,
            OkayCancel = OKCancel,
            // Names the Touch Mobile (017) callers use for the members above.
            ok = OK,
            Okay = OK,
            OkOnly = OK,
            OKCANCEL = OKCancel,
            YES = YesNo,
            YES_NO = YesNo
        }
        
        /// <summary>
        /// Parameterless callback type for PositiveEvent and NegativeEvent, which therefore pass no
        /// sender and no event data to their handlers.
        /// </summary>
        public delegate void MethodInvoker();
    }
}
