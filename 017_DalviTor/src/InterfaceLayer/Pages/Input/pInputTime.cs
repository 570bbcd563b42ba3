/*
 * A time input page built on the date-time base page. It creates only a time picker, starting from
 * the base page's m_dtTime, and rebuilds the answer whenever output is requested. The picker's
 * text size follows the orientation both at setup and on each size change. FormulateOutput calls
 * SetAnswer first, so the base output sees the current picker value.
 */
using Android.App;
using Android.Runtime;
using Android.Views;
using System;
using NorreRex.UI.ControlLayer.Pages;

namespace DalviTor.InterfaceLayer.Pages.Input
{
    /// <summary>
    /// Time-only input page. Only the time of day comes from the picker; the date part is the
    /// stored answer's date, or today for a new answer.
    /// </summary>
    [Activity(Label = "Touch Mobile", MainLauncher = false, ConfigurationChanges = global::Android.Content.PM.ConfigChanges.ScreenLayout | global::Android.Content.PM.ConfigChanges.ScreenSize | global::Android.Content.PM.ConfigChanges.KeyboardHidden | global::Android.Content.PM.ConfigChanges.Keyboard | global::Android.Content.PM.ConfigChanges.Orientation)]
    public class pInputTime : pInputDateTimeBase
    {
        private const float DEFAULT_LABEL_TEXT_SIZE_P = 22f;
        private const float DEFAULT_LABEL_TEXT_SIZE_L = 18f;

        public pInputTime() : base()
        {
        }

        public pInputTime(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void pInputDateTimeBase_OnSizeChanged(int _w, int _h, int _oldw, int _oldh, bool _bPortrait)
        {
            // The portrait size is set first and replaced in landscape, which gives 18 instead of
            // 22.
            m_timePicker.SetTextSize = DEFAULT_LABEL_TEXT_SIZE_P;
            if (!_bPortrait)
            {
                m_timePicker.SetTextSize = DEFAULT_LABEL_TEXT_SIZE_L;
            }
        }

        protected override void SetupDateTimePicker()
        {
            // Only the time picker is made, so the base page lays out the single-picker form.
            m_timePicker = new NorreRex.UI.InterfaceLayer.BiomeDateTimePicker(this, this, NorreRex.UI.InterfaceLayer.BiomeDateTimePicker.BiomeDateTimePickerType.Time);
            m_timePicker.SetTextSize = DEFAULT_LABEL_TEXT_SIZE_P;
            if (!m_bPortrait)
            {
                m_timePicker.SetTextSize = DEFAULT_LABEL_TEXT_SIZE_L;
            }
            m_timePicker.SetGravity(GravityFlags.Center);
            // The picker starts on the base page's m_dtTime value.
            m_timePicker.DateTimeValue = m_dtTime;
        }

        protected override void SetAnswer()
        {
            // Joins the day of m_dtDate with the picker's hour, minute and second. For example, a
            // picked 14:30 keeps m_dtDate's day and gives that day at 14:30:00.
            m_dateTime = new DateTime(m_dtDate.Year, m_dtDate.Month, m_dtDate.Day,
                m_timePicker.DateTimeValue.Hour, m_timePicker.DateTimeValue.Minute, m_timePicker.DateTimeValue.Second);

            // Touching the picker is what clears the cleared state.
            if (m_timePicker.ButtonPressed)
            {
                m_bIsCleared = false;
            }
        }

        protected override PageParameterDictionary FormulateOutput()
        {
            // The answer is rebuilt before the base output reads it, so the last change on the
            // picker is included.
            SetAnswer();
            return base.FormulateOutput();
        }

        protected override void Dispose(bool _disposing)
        {
            base.Dispose(_disposing);
            if (m_timePicker != null)
            {
                this.m_timePicker.Dispose();
            }
        }
    }
}
