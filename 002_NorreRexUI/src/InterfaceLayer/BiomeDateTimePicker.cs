/*
 * Edits a DateTime through three columns of increase and decrease buttons around text labels. In
 * Date mode the columns show month, day and year; in Time mode they show hours and minutes, plus a
 * meridian button that adds twelve hours. A touch Down applies one step at once and starts a
 * repeating timer that keeps stepping the held button until Up or Cancel, speeding up after a few
 * steps. Every label refresh, whether from a step, the DateTimeValue setter or construction, is
 * posted through the owning Activity's RunOnUiThread.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using NorreRex.Application;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.Helpers;
using System;
using System.Collections.Generic;

namespace NorreRex.UI.InterfaceLayer
{
    public class BiomeDateTimePicker : LinearLayout
    {
        #region Member Variables

        /// <summary>
        /// Column buttons. The column 3 pair is created only in Date mode and m_btnMeridian only in
        /// Time mode; the unused ones stay null.
        /// </summary>
        protected BiomeButtonBase m_btnIncrementColumn1;
        protected BiomeButtonBase m_btnIncrementColumn2;
        protected BiomeButtonBase m_btnIncrementColumn3;
        protected BiomeButtonBase m_btnDecrementColum1;
        protected BiomeButtonBase m_btnDecrementColumn2;
        protected BiomeButtonBase m_btnDecrementColumn3;
        protected BiomeButtonBase m_btnMeridian;

        protected LinearLayout m_llColumn3;

        protected TextView m_tvColumn1;
        protected TextView m_tvSpace1;
        protected TextView m_tvColumn2;
        /// <summary>
        /// Null in Time mode, where column 3 holds only the meridian button.
        /// </summary>
        protected TextView m_tvColumn3;

        /// <summary>
        /// The button held down now; it is null between presses, which makes ElapseDate and
        /// ElapseTime do nothing.
        /// </summary>
        protected BiomeButtonBase m_buttonPressed;
        /// <summary>
        /// Buttons that OnLayout resizes: the four column 1 and 2 buttons, plus the column 3 pair
        /// in Date mode or the meridian in Time mode.
        /// </summary>
        protected List<BiomeButtonBase> m_lButtons;

        protected DateTime m_dateTime;

        BiomeDateTimePickerType m_pickerType;
        /// <summary>
        /// Steps taken during the current press; it is reset to 0 on release and used to switch to
        /// the faster interval.
        /// </summary>
        int m_nSpeedCounter;

        Activity m_Activity;
        /// <summary>
        /// Repeats the held button's step while it is pressed.
        /// </summary>
        BiomeTimer m_buttonPressedTimer;

        /// <summary>
        /// Skin keys passed to BiomeButtonBase.Skin for the three button kinds.
        /// </summary>
        protected const string INCREASE = @"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pInputDateTimeBase\btn_Increase";
        protected const string DECREASE = @"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pInputDateTimeBase\btn_Decrease";
        protected const string MERIDIAN = @"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pInputDateTimeBase\btn_Meridian";

        #endregion

        #region Properties

        /// <summary>
        /// Picks 12-hour labels in SetTime and drives SetMeridianVisibility; changing it does not
        /// refresh the labels by itself.
        /// </summary>
        public bool Mode12Hour { get; set; }
        /// <summary>
        /// Set true by any touch on any picker button; nothing here clears it.
        /// </summary>
        public bool ButtonPressed { get; set; }
        /// <summary>
        /// Assigning stores the value and posts a label refresh for the picker's mode.
        /// </summary>
        public DateTime DateTimeValue
        {
            get
            {
                return m_dateTime;
            }
            set
            {
                m_dateTime = value;

                if (m_pickerType == BiomeDateTimePickerType.Date)
                {
                    m_Activity.RunOnUiThread(() =>
                    {
                        SetDate();
                    });
                }
                else
                {
                    m_Activity.RunOnUiThread(() =>
                    {
                        SetTime();
                    });
                }
            }
        }

        /// <summary>
        /// Text size in sp that OnLayout gives to buttons and labels when the bounds change.
        /// </summary>
        public float SetTextSize { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// The Activity is stored before Initialize because Initialize posts the first label
        /// refresh through it.
        /// </summary>
        public BiomeDateTimePicker(Context _context, Activity _currentActivity, BiomeDateTimePickerType _pickerType) : base(_context)
        {
            m_Activity = _currentActivity;
            m_pickerType = _pickerType;
            Initialize();
        }

        public BiomeDateTimePicker(Context _context, Activity _currentActivity, BiomeDateTimePickerType _pickerType, IAttributeSet attrs) : base(_context, attrs)
        {
            m_Activity = _currentActivity;
            m_pickerType = _pickerType;
            Initialize();
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Adds five children left to right: column 1, a narrow separator column with the separator
        /// text, column 2, a narrow empty spacer, and column 3. The wide columns take weight 0.3
        /// each and the spacers 0.04. Each column splits its height 0.3/0.4/0.3 among increase
        /// button, label and decrease button.
        /// </summary>
        private void Initialize()
        {
            // Repeats start at 400 ms; the Elapse methods shorten this to 200 ms, and release
            // restores 400.
            m_buttonPressedTimer = new BiomeTimer(400);
            m_buttonPressedTimer.Elapsed += m_timer_Elapsed;
            m_buttonPressedTimer.AutoReset = true;

            // A zero size along the parent's orientation plus a weight makes the LinearLayout
            // share that space by weight.
            LayoutParams buttonParams = new LayoutParams(LayoutParams.MatchParent, 0, 0.3f);
            LayoutParams columnParams = new LayoutParams(0, LayoutParams.MatchParent, 0.04f);
            LayoutParams rowParams = new LayoutParams(LayoutParams.MatchParent, 0, 0.4f);
            LayoutParams mainLayoutParams = new LayoutParams(0, LayoutParams.MatchParent, 0.3f);

            LinearLayout llColumnLayout = new LinearLayout(Context);
            llColumnLayout.Orientation = Orientation.Vertical;
            llColumnLayout.SetBackgroundColor(Color.Transparent);

            m_btnIncrementColumn1 = new BiomeButtonBase(Context);
            m_btnIncrementColumn1.Touch += button_OnTouch;
            m_btnIncrementColumn1.Skin(INCREASE);

            m_tvColumn1 = new TextView(Context);
            m_tvColumn1.Gravity = GravityFlags.Center;
            m_tvColumn1.SetTextColor(Color.White);

            m_btnDecrementColum1 = new BiomeButtonBase(Context);
            m_btnDecrementColum1.Skin(DECREASE);
            m_btnDecrementColum1.Touch += button_OnTouch;

            llColumnLayout.AddView(m_btnIncrementColumn1, buttonParams);
            llColumnLayout.AddView(m_tvColumn1, rowParams);
            llColumnLayout.AddView(m_btnDecrementColum1, buttonParams);

            this.AddView(llColumnLayout, mainLayoutParams);

            // Empty top and bottom rows keep the separator label level with the value labels in
            // the middle row.
            LinearLayout llPaddingTop = new LinearLayout(Context);
            LinearLayout llPaddingBox = new LinearLayout(Context);
            LinearLayout llColumnPad = new LinearLayout(Context);

            llColumnPad.Orientation = Orientation.Vertical;
            llColumnPad.SetBackgroundColor(Color.Transparent);

            m_tvSpace1 = new TextView(Context);
            m_tvSpace1.Gravity = GravityFlags.Center;
            m_tvSpace1.SetTextColor(Color.White);

            llColumnPad.AddView(llPaddingTop, buttonParams);
            llColumnPad.AddView(m_tvSpace1, rowParams);
            llColumnPad.AddView(llPaddingBox, buttonParams);

            AddView(llColumnPad, columnParams);

            LinearLayout llColumnLayout2 = new LinearLayout(Context);

            llColumnLayout2.Orientation = Orientation.Vertical;
            llColumnLayout2.SetBackgroundColor(Color.Transparent);

            m_btnIncrementColumn2 = new BiomeButtonBase(Context);
            m_btnIncrementColumn2.Skin(INCREASE);
            m_btnIncrementColumn2.Touch += button_OnTouch;

            m_tvColumn2 = new TextView(Context);
            // Placeholder text; the posted SetDate or SetTime overwrites it.
            m_tvColumn2.Text = DateTime.Now.Day.ToString();
            m_tvColumn2.Gravity = GravityFlags.Center;
            m_tvColumn2.SetTextColor(Color.White);

            m_btnDecrementColumn2 = new BiomeButtonBase(Context);
            m_btnDecrementColumn2.Skin(DECREASE);
            m_btnDecrementColumn2.Touch += button_OnTouch;

            llColumnLayout2.AddView(m_btnIncrementColumn2, buttonParams);
            llColumnLayout2.AddView(m_tvColumn2, rowParams);
            llColumnLayout2.AddView(m_btnDecrementColumn2, buttonParams);

            this.AddView(llColumnLayout2, mainLayoutParams);

            LinearLayout llPaddingBox2 = new LinearLayout(Context);

            llColumnLayout.Orientation = Orientation.Vertical;
            llColumnLayout.SetBackgroundColor(Color.Transparent);

            AddView(llPaddingBox2, columnParams);

            m_llColumn3 = new LinearLayout(Context);

            m_llColumn3.Orientation = Orientation.Vertical;
            m_llColumn3.SetBackgroundColor(Color.Transparent);

            // Date mode gets a third step column for the year.
            if (m_pickerType == BiomeDateTimePickerType.Date)
            {
                m_btnIncrementColumn3 = new BiomeButtonBase(Context);
                m_btnIncrementColumn3.Skin(INCREASE);
                m_btnIncrementColumn3.Touch += button_OnTouch;

                m_tvColumn3 = new TextView(Context);
                m_tvColumn3.Text = DateTime.Now.Year.ToString();
                m_tvColumn3.Gravity = GravityFlags.Center;
                m_tvColumn3.SetTextColor(Color.White);

                m_btnDecrementColumn3 = new BiomeButtonBase(Context);
                m_btnDecrementColumn3.Skin(DECREASE);
                m_btnDecrementColumn3.Touch += button_OnTouch;

                m_llColumn3.AddView(m_btnIncrementColumn3, buttonParams);
                m_llColumn3.AddView(m_tvColumn3, rowParams);
                m_llColumn3.AddView(m_btnDecrementColumn3, buttonParams);
            }
            else
            {
                // Time mode centres the meridian button in the middle third, between two empty
                // layouts, with a side margin of 20 scaled by GuiUtility.ScaledInt.
                LinearLayout llScreen3Padding = new LinearLayout(Context);
                LinearLayout llScreen3Bottom = new LinearLayout(Context);

                LayoutParams meridianParams = new LayoutParams(LayoutParams.MatchParent, 0, 0.33f);
                LayoutParams paddingParams = new LayoutParams(LayoutParams.MatchParent, 0, 0.33f);

                int margin = GuiUtility.ScaledInt(20, Context);

                meridianParams.SetMargins(margin, 0, margin, 0);

                m_btnMeridian = new BiomeButtonBase(Context);
                m_btnMeridian.Skin(MERIDIAN);
                m_btnMeridian.Touch += button_OnTouch;

                m_llColumn3.AddView(llScreen3Padding, paddingParams);
                m_llColumn3.AddView(m_btnMeridian, meridianParams);
                m_llColumn3.AddView(llScreen3Bottom, paddingParams);
            }

            this.AddView(m_llColumn3, mainLayoutParams);

            m_lButtons = new List<BiomeButtonBase>()
            {
                m_btnIncrementColumn1,
                m_btnIncrementColumn2,
                m_btnDecrementColum1,
                m_btnDecrementColumn2
            };

            // The mode-specific buttons join the list, and the separator text is read from the
            // skin.
            if (m_pickerType == BiomeDateTimePickerType.Date)
            {
                m_lButtons.Add(m_btnIncrementColumn3);
                m_lButtons.Add(m_btnDecrementColumn3);

                m_tvSpace1.Text = (string)SkinManager.Instance[@"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pInputDateTimeBase\txt_DateComma"];

                m_Activity.RunOnUiThread(() =>
                {
                    SetDate();
                });
            }
            else
            {
                m_lButtons.Add(m_btnMeridian);

                m_tvSpace1.Text = (string)SkinManager.Instance[@"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pInputDateTimeBase\txt_TimeColon"];

                m_Activity.RunOnUiThread(() =>
                {
                    SetTime();
                });

            }
        }

        /// <summary>
        /// Only hides the meridian button when 12-hour mode is off; it never shows it again. Call
        /// it in Time mode only, since m_btnMeridian is null in Date mode.
        /// </summary>
        public void SetMeridianVisibility()
        {
            if (Mode12Hour == false)
            {
                m_btnMeridian.Visibility = ViewStates.Invisible;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Down records the button, applies one step and starts the timer. Up or Cancel clears the
        /// button, stops the timer and resets the interval and counter, so the next press starts
        /// slow. Moves change nothing but ButtonPressed.
        /// </summary>
        private void button_OnTouch(object sender, View.TouchEventArgs e)
        {
            if (e.Event.Action == MotionEventActions.Down)
            {
                m_buttonPressed = (BiomeButtonBase)sender;
                if (m_pickerType == BiomeDateTimePickerType.Date)
                {
                    ElapseDate();
                }
                else
                {
                    ElapseTime();
                }
                m_buttonPressedTimer.Start();
            }
            else if (e.Event.Action == MotionEventActions.Up || e.Event.Action == MotionEventActions.Cancel)
            {
                m_buttonPressed = null;
                m_buttonPressedTimer.Stop();
                m_buttonPressedTimer.Interval = 400;
                m_nSpeedCounter = 0;
            }

            ButtonPressed = true;
        }

        /// <summary>
        /// A tick arriving after release finds m_buttonPressed null and changes nothing.
        /// </summary>
        private void m_timer_Elapsed(object sender)
        {
            if (m_pickerType == BiomeDateTimePickerType.Date)
            {
                ElapseDate();
            }
            else
            {
                ElapseTime();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Column 1 steps months, column 2 days and column 3 years, using DateTime arithmetic.
        /// Adding a month clamps the day, e.g. 31 Jan + 1 month gives 28 or 29 Feb, and a day step
        /// carries into the month. A step past DateTime's range (year 1 to 9999) throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void ElapseDate()
        {
            if (m_buttonPressed != null)
            {
                if (m_buttonPressed == m_btnIncrementColumn1)
                {
                    m_dateTime = m_dateTime.AddMonths(1);
                }
                else if (m_buttonPressed == m_btnDecrementColum1)
                {
                    m_dateTime = m_dateTime.AddMonths(-1);
                }
                else if (m_buttonPressed == m_btnIncrementColumn2)
                {
                    m_dateTime = m_dateTime.AddDays(1);
                }
                else if (m_buttonPressed == m_btnDecrementColumn2)
                {
                    m_dateTime = m_dateTime.AddDays(-1);
                }
                else if (m_buttonPressed == m_btnIncrementColumn3)
                {
                    m_dateTime = m_dateTime.AddYears(1);
                }
                else if (m_buttonPressed == m_btnDecrementColumn3)
                {
                    m_dateTime = m_dateTime.AddYears(-1);
                }

                // Down makes the first step with the counter at 0, and timer ticks follow at 400
                // ms. When the step with counter 3 runs (the fourth, about 1200 ms in), the
                // interval drops to 200 ms.
                if (m_nSpeedCounter == 3)
                {
                    m_buttonPressedTimer.Interval = 200;
                }
                m_nSpeedCounter++;

                // Posted to the UI thread, as this also runs from the timer's Elapsed callback.
                m_Activity.RunOnUiThread(() =>
                {
                    SetDate();
                });
            }
        }

        /// <summary>
        /// Shows the month abbreviation, two-digit day and four-digit year in the current culture.
        /// It needs Date mode, as m_tvColumn3 is null otherwise.
        /// </summary>
        public void SetDate()
        {
            m_tvColumn1.Text = m_dateTime.ToString("MMM");
            m_tvColumn2.Text = m_dateTime.ToString("dd");
            m_tvColumn3.Text = m_dateTime.ToString("yyyy");
        }

        /// <summary>
        /// Column 1 steps hours and column 2 minutes, and carries roll into the date, e.g. 23:59 +
        /// 1 minute gives 00:00 the next day. The meridian adds 12 hours, which flips AM and PM in
        /// either direction.
        /// </summary>
        private void ElapseTime()
        {
            if (m_buttonPressed != null)
            {
                if (m_buttonPressed == m_btnIncrementColumn1)
                {
                    m_dateTime = m_dateTime.AddHours(1);
                }
                else if (m_buttonPressed == m_btnDecrementColum1)
                {
                    m_dateTime = m_dateTime.AddHours(-1);
                }
                else if (m_buttonPressed == m_btnIncrementColumn2)
                {
                    m_dateTime = m_dateTime.AddMinutes(1);
                }
                else if (m_buttonPressed == m_btnDecrementColumn2)
                {
                    m_dateTime = m_dateTime.AddMinutes(-1);
                }
                else if (m_buttonPressed == m_btnMeridian)
                {
                    m_dateTime = m_dateTime.AddHours(12);
                }

                // Same speed-up as in ElapseDate.
                if (m_nSpeedCounter == 3)
                {
                    m_buttonPressedTimer.Interval = 200;
                }
                m_nSpeedCounter++;

                m_Activity.RunOnUiThread(() =>
                {
                    SetTime();
                });
            }
        }

        public void SetTime()
        {
            string strTime;

            if (Mode12Hour == true)
            {
                strTime = m_dateTime.ToString("hh:mm");
            }
            else
            {
                strTime = m_dateTime.ToString("HH:mm");
            }

            // The hour is read one digit at a time from the formatted text; e.g. "09:05" gives 0
            // and 9, so hours is 9.
            int.TryParse(strTime[0].ToString(), out int hourTens);
            int.TryParse(strTime[1].ToString(), out int hourOnes);

            int hours = (hourTens * 10) + hourOnes;

            // 24-hour mode puts the leading zero back, so 9 shows "09"; 12-hour mode leaves it
            // off, so 9 PM shows "9".
            if ((hourTens == 0 && Mode12Hour == false))
            {
                m_tvColumn1.Text = "0" + hours.ToString();
            }
            else
            {
                m_tvColumn1.Text = hours.ToString();
            }

            m_tvColumn2.Text = m_dateTime.ToString("mm");

            // tt is the culture's AM/PM designator; this needs Time mode, as m_btnMeridian is null
            // in Date mode.
            m_btnMeridian.Text = m_dateTime.ToString("tt");
        }

        #endregion

        /// <summary>
        /// Sizes are applied only when the bounds change, so a new SetTextSize shows at the next
        /// size change.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);

            if (changed == true)
            {
                foreach (BiomeButtonBase button in m_lButtons.ToArray())
                {
                    button.TextSize = SetTextSize;
                }

                m_tvColumn1.SetTextSize(ComplexUnitType.Sp, SetTextSize);
                m_tvSpace1.SetTextSize(ComplexUnitType.Sp, SetTextSize);
                m_tvColumn2.SetTextSize(ComplexUnitType.Sp, SetTextSize);
                // Null in Time mode.
                if (m_tvColumn3 != null)
                {
                    m_tvColumn3.SetTextSize(ComplexUnitType.Sp, SetTextSize);
                }
            }
        }

        /// <summary>
        /// Disposes the step buttons that exist; the column 3 pair is null in Time mode and is
        /// skipped.
        /// </summary>
        protected override void Dispose(bool _disposing)
        {
            base.Dispose(_disposing);

            if (m_btnDecrementColumn2 != null)
            {
                m_btnDecrementColumn2.Dispose();
            }
            if (m_btnDecrementColum1 != null)
            {
                m_btnDecrementColum1.Dispose();
            }
            if (m_btnDecrementColumn3 != null)
            {
                m_btnDecrementColumn3.Dispose();
            }
            if (m_btnIncrementColumn2 != null)
            {
                m_btnIncrementColumn2.Dispose();
            }
            if (m_btnIncrementColumn1 != null)
            {
                m_btnIncrementColumn1.Dispose();
            }
            if (m_btnIncrementColumn3 != null)
            {
                m_btnIncrementColumn3.Dispose();
            }
        }

        /// <summary>
        /// Chooses which columns Initialize builds and which Elapse and Set methods run.
        /// </summary>
        public enum BiomeDateTimePickerType
        {
            Date,
            Time
        }
    }
}
