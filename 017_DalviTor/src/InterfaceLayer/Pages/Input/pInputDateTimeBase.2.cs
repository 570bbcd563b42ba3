/*
 * Provides two Android activity pages, one for entering a date alone and one for a date with a
 * time, each built on pInputDateTimeBase. SetupDateTimePicker creates the picker controls from the
 * base's stored m_dtDate and m_dtTime and sizes their text for the current orientation. The
 * size-change override repeats that sizing. When output is requested, FormulateOutput first folds
 * the picker values into m_dateTime through SetAnswer and then defers to the base.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using System;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.Helpers;
using NorreRex.Managers;
using NorreRex.Objects.InputMethods;
using NorreRex.UI.InterfaceLayer;
using Android.Views;
using Android.Support.V4.Content;
using Android;
using Android.Support.V4.App;

namespace DalviTor.InterfaceLayer.Pages.Input
{
    /// <summary>
    /// Listing these configuration changes tells Android to keep the activity running through
    /// rotation, resizing and keyboard changes instead of recreating it. The pickers therefore keep
    /// their state, and only their text size is adjusted.
    /// </summary>
    [Activity(Label = "Touch Mobile", MainLauncher = false, ConfigurationChanges = global::Android.Content.PM.ConfigChanges.ScreenLayout | global::Android.Content.PM.ConfigChanges.ScreenSize | global::Android.Content.PM.ConfigChanges.ScreenLayout | global::Android.Content.PM.ConfigChanges.ScreenSize | global::Android.Content.PM.ConfigChanges.KeyboardHidden | global::Android.Content.PM.ConfigChanges.Keyboard | global::Android.Content.PM.ConfigChanges.Orientation)]
    public class pInputDate : pInputDateTimeBase
    {
        /// <summary>
        /// Picker text sizes: the larger value is for portrait and the smaller for landscape.
        /// </summary>
        private const float DEFAULT_LABEL_TEXT_SIZE_P = 22f;
        private const float DEFAULT_LABEL_TEXT_SIZE_L = 18f;

        public pInputDate() : base()
        {
        }
        public pInputDate(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }

        protected override void CreateLayout()
        {
            base.CreateLayout();
        }

        /// <summary>
        /// Uses the _bPortrait argument rather than the stored field. The portrait size is set
        /// first and replaced only when the new size is landscape.
        /// </summary>
        protected override void pInputDateTimeBase_OnSizeChanged(int _w, int _h, int _oldw, int _oldh, bool _bPortrait)
        {
            m_datePicker.SetTextSize = DEFAULT_LABEL_TEXT_SIZE_P;
            if (!_bPortrait)
            {
                m_datePicker.SetTextSize = DEFAULT_LABEL_TEXT_SIZE_L;
            }
        }

        /// <summary>
        /// Only a Date-type picker is created here, so this page never sets m_timePicker. The
        /// initial value comes from m_dtDate.
        /// </summary>
        protected override void SetupDateTimePicker()
        {
            m_datePicker = new NorreRex.UI.InterfaceLayer.BiomeDateTimePicker(this, this, NorreRex.UI.InterfaceLayer.BiomeDateTimePicker.BiomeDateTimePickerType.Date);
            m_datePicker.SetTextSize = DEFAULT_LABEL_TEXT_SIZE_P;
            if (!m_bPortrait)
            {
                m_datePicker.SetTextSize = DEFAULT_LABEL_TEXT_SIZE_L;
            }
            m_datePicker.SetGravity(GravityFlags.Center);
            m_datePicker.DateTimeValue = m_dtDate;
        }

        /// <summary>
        /// The day comes from the picker and the time of day from the clock when the call runs. For
        /// example, a picked day with SetAnswer running at 14:05:09 yields that day at 14:05:09.
        /// </summary>
        protected override void SetAnswer()
        {
            m_dateTime = new DateTime(m_datePicker.DateTimeValue.Year, m_datePicker.DateTimeValue.Month,
                    m_datePicker.DateTimeValue.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);

            // Pressing the picker's button marks the answer as not cleared. If it was not pressed,
            // the flag keeps its previous value.
            if (m_datePicker.ButtonPressed)
            {
                m_bIsCleared = false;
            }
        }

        /// <summary>
        /// SetAnswer runs before the base builds the output so that m_dateTime reflects the
        /// picker's current value.
        /// </summary>
        protected override PageParameterDictionary FormulateOutput()
        {
            SetAnswer();
            return base.FormulateOutput();
        }

        /// <summary>
        /// The null check covers a page disposed before SetupDateTimePicker created the picker.
        /// </summary>
        protected override void Dispose(bool _disposing)
        {
            base.Dispose(_disposing);
            if (m_datePicker != null)
            {
                this.m_datePicker.Dispose();
            }
        }
    }

    /// <summary>
    /// Unlike pInputDate, keyboard changes are not listed here, so under Android's default handling
    /// they recreate this activity. Screen size and orientation changes are still handled in place.
    /// </summary>
    [Activity(Label = "Touch Mobile", MainLauncher = false,
    ConfigurationChanges = global::Android.Content.PM.ConfigChanges.ScreenLayout
    | global::Android.Content.PM.ConfigChanges.ScreenSize
    | global::Android.Content.PM.ConfigChanges.ScreenLayout
    | global::Android.Content.PM.ConfigChanges.ScreenSize
    | global::Android.Content.PM.ConfigChanges.Orientation)]
    public class pInputDateTime : pInputDateTimeBase
    {
        private const float DEFAULT_LABEL_TEXT_SIZE_P = 22f;
        private const float DEFAULT_LABEL_TEXT_SIZE_L = 18f;

        public pInputDateTime() : base()
        {
        }

        public pInputDateTime(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Creates one Date-type and one Time-type picker, seeded from m_dtDate and m_dtTime
        /// respectively. Both get the same orientation-dependent text size.
        /// </summary>
        protected override void SetupDateTimePicker()
        {
            m_datePicker = new NorreRex.UI.InterfaceLayer.BiomeDateTimePicker(this, this, NorreRex.UI.InterfaceLayer.BiomeDateTimePicker.BiomeDateTimePickerType.Date);
            m_datePicker.SetGravity(GravityFlags.Center);
            m_datePicker.DateTimeValue = m_dtDate;

            m_timePicker = new NorreRex.UI.InterfaceLayer.BiomeDateTimePicker(this, this, NorreRex.UI.InterfaceLayer.BiomeDateTimePicker.BiomeDateTimePickerType.Time);
            m_timePicker.SetGravity(GravityFlags.Center);
            m_timePicker.DateTimeValue = m_dtTime;
            m_timePicker.SetTextSize = DEFAULT_LABEL_TEXT_SIZE_P;
            m_datePicker.SetTextSize = DEFAULT_LABEL_TEXT_SIZE_P;
            if (!m_bPortrait)
            {
                m_timePicker.SetTextSize = DEFAULT_LABEL_TEXT_SIZE_L;
                m_datePicker.SetTextSize = DEFAULT_LABEL_TEXT_SIZE_L;
            }
        }

        /// <summary>
        /// Combines year, month and day from the date picker with hour, minute and second from the
        /// time picker. Any other part of either picker's value is ignored.
        /// </summary>
        protected override void SetAnswer()
        {
            m_dateTime = new DateTime(m_datePicker.DateTimeValue.Year,
            m_datePicker.DateTimeValue.Month,
            m_datePicker.DateTimeValue.Day,
            m_timePicker.DateTimeValue.Hour,
            m_timePicker.DateTimeValue.Minute,
            m_timePicker.DateTimeValue.Second);

            // A press on either picker is enough to mark the answer as not cleared.
            if (m_timePicker.ButtonPressed || m_datePicker.ButtonPressed)
            {
                m_bIsCleared = false;
            }
        }

        /// <summary>
        /// This override tests the stored m_bPortrait field, not the _bPortrait argument, so the
        /// sizes follow whatever orientation the field holds when the call arrives.
        /// </summary>
        protected override void pInputDateTimeBase_OnSizeChanged(int _w, int _h, int _oldw, int _oldh, bool _bPortrait)
        {
            m_timePicker.SetTextSize = DEFAULT_LABEL_TEXT_SIZE_P;
            m_datePicker.SetTextSize = DEFAULT_LABEL_TEXT_SIZE_P;
            if (!m_bPortrait)
            {
                m_timePicker.SetTextSize = DEFAULT_LABEL_TEXT_SIZE_L;
                m_datePicker.SetTextSize = DEFAULT_LABEL_TEXT_SIZE_L;
            }
        }

        protected override PageParameterDictionary FormulateOutput()
        {
            SetAnswer();
            return base.FormulateOutput();
        }

        /// <summary>
        /// Overrides the base re-entry step with no action for this page.
        /// </summary>
        protected override void SetForReentry()
        {
            
        }

        /// <summary>
        /// Each picker is disposed only if it was created.
        /// </summary>
        protected override void Dispose(bool _disposing)
        {
            base.Dispose(_disposing);
            if (m_datePicker != null)
            {
                this.m_datePicker.Dispose();
            }
            if (m_timePicker != null)
            {
                this.m_timePicker.Dispose();
            }
        }
    }

}
