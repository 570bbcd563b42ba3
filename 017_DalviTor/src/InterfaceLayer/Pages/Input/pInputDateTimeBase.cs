/*
 * Shared behaviour for date and time entry pages, where derived classes create the pickers in
 * SetupDateTimePicker and supply SetAnswer. Initialize chooses 12- or 24-hour mode from the
 * field's time or date-time input method. It then seeds m_dtDate and m_dtTime from the stored
 * value or the current time, and pushes them into whichever pickers exist. SetupCreateLayout
 * stacks the pickers vertically between weighted spacers. FormulateOutput reports m_dateTime
 * unless the page is marked cleared; this class never writes m_dateTime, so the output is whatever
 * derived code stored there, or DateTime's default.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using NorreRex.Enums;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer;

namespace DalviTor.InterfaceLayer.Pages.Input
{
    /// <summary>
    /// The handled configuration changes stop the activity from being recreated on rotation, and
    /// NoHistory keeps it out of the back stack once the user leaves it.
    /// </summary>
    [Activity(Label = "Touch Mobile",
        ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation |
                               ConfigChanges.ScreenLayout | ConfigChanges.ScreenSize,
        MainLauncher = false, ClearTaskOnLaunch = true, NoHistory = true)]
    public abstract class pInputDateTimeBase : pInputBase
    {
        protected BiomeDateTimePicker m_datePicker;
        protected BiomeDateTimePicker m_timePicker;
        protected DateTime m_dateTime;
        /// <summary>
        /// The date and time copies start out equal in Initialize and feed the date picker and the
        /// time picker respectively.
        /// </summary>
        protected DateTime m_dtTime;
        protected DateTime m_dtDate;
        protected bool m_b12HourMode;

        protected bool m_portrait = true;

        public pInputDateTimeBase()
        {
        }

        public pInputDateTimeBase(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference,
            transfer)
        {
        }

        protected abstract void SetupDateTimePicker();
        protected abstract void SetAnswer();

        protected override void Initialize(PageState _psState)
        {
            base.Initialize(_psState);

            // Only time and date-time input methods carry a TimeEntryFormat. For any other method,
            // m_b12HourMode keeps its earlier value, which is false unless something set it.
            if ((m_bdtType != null) && (m_bdtType.InputMethod != null) &&
                ((m_bdtType.InputMethod as TimeInputMethod) != null || (m_bdtType.InputMethod as DateTimeInputMethod) != null))
            {
                TimeEntryFormat timeFormat;
                if (m_bdtType.InputMethod as TimeInputMethod != null)
                {
                    timeFormat = (m_bdtType.InputMethod as TimeInputMethod).TimeEntryFormat;
                }
                else
                {
                    timeFormat = (m_bdtType.InputMethod as DateTimeInputMethod).TimeEntryFormat;
                }
                SetTimeFormat(timeFormat);
            }

            if (m_objValue != null)
            {
                // m_bIsCleared is reset only when a value exists; with no value, it keeps the
                // state it already had.
                m_bIsCleared = false;
                // The unboxing cast throws InvalidCastException if m_objValue holds anything other
                // than a DateTime.
                DateTime date = (DateTime)m_objValue;
                // Rebuilding from Ticks keeps the clock value but sets DateTimeKind to
                // Unspecified, so a Local value from DateTime.Now also loses its kind here.
                m_dtDate = new DateTime(date.Ticks);
                m_dtTime = new DateTime(date.Ticks);
            }
            else
            {
                m_dtDate = new DateTime(DateTime.Now.Ticks);
                m_dtTime = new DateTime(DateTime.Now.Ticks);
            }

            if (m_datePicker != null)
            {
                m_datePicker.DateTimeValue = m_dtDate;
            }

            if (m_timePicker != null)
            {
                m_timePicker.Mode12Hour = m_b12HourMode;
                m_timePicker.DateTimeValue = m_dtTime;
            }
        }

        protected void SetTimeFormat(TimeEntryFormat _format)
        {
            // The three twelve-hour formats turn on 12-hour mode, while the two twenty-four-hour
            // formats and any unlisted value turn it off.
            switch (_format)
            {
                case TimeEntryFormat.TwelveHour_NoSeconds:
                case TimeEntryFormat.TwelveHour_Seconds:
                case TimeEntryFormat.TwelveHour_Milliseconds:
                    {
                        m_b12HourMode = true;
                        break;
                    }
                case TimeEntryFormat.TwentyFourHour_NoSeconds:
                case TimeEntryFormat.TwentyFourHour_Seconds:
                    {
                        m_b12HourMode = false;
                        break;
                    }
                default:
                    {
                        m_b12HourMode = false;
                        break;
                    }
            }
        }

        protected override void CreateLayout()
        {
            base.CreateLayout();
            SetupCreateLayout();
        }

        protected override void SwappingIn_proc()
        {
            base.SwappingIn_proc();

            if (m_timePicker != null)
            {
                // This is re-applied on every swap-in, after base handling, not only when the
                // layout is created.
                m_timePicker.SetMeridianVisibility();
            }
        }

        protected virtual void SetupCreateLayout()
        {
            // Runs first because the branch below depends on which pickers it created.
            SetupDateTimePicker();

            OnSizeChanged += pInputDateTimeBase_OnSizeChanged;

            var clear = new LinearLayout(this);
            var leftSub = new LinearLayout(this);
            var bothGroup = new LinearLayout(this);
            bothGroup.Orientation = Orientation.Vertical;
            bothGroup.SetGravity(GravityFlags.Center);

            // With both pickers, the weights are 0.05 for the top spacer, 0.4 for the date, 0.1
            // for the gap, 0.4 for the time and 0.05 for the bottom spacer, which sum to 1.0. Zero
            // heights let these weights split the group's height.
            if ((m_datePicker != null) && (m_timePicker != null))
            {
                var rightSub = new LinearLayout(this);
                var dateLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, .4f);
                var timeLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, .4f);
                var clearLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, .05f);
                var betweenLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, .1f);
                var rightSubLayout = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, .05f);

                bothGroup.AddView(clear, clearLayoutParams);
                bothGroup.AddView(m_datePicker, dateLayoutParams);
                bothGroup.AddView(rightSub, betweenLayoutParams);
                bothGroup.AddView(m_timePicker, timeLayoutParams);
                bothGroup.AddView(leftSub, rightSubLayout);
            }
            else if (m_datePicker != null)
            {
                var layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, .7f);
                var topLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, .15f);
                var leftSubLayout = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, .15f);
                bothGroup.AddView(clear, topLayoutParams);
                bothGroup.AddView(m_datePicker, layoutParams);
                bothGroup.AddView(leftSub, leftSubLayout);
            }
            else
            {
                var layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, .7f);
                var topLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, .15f);
                var leftSubLayout = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, .15f);
                bothGroup.AddView(clear, topLayoutParams);
                bothGroup.AddView(m_timePicker, layoutParams);
                bothGroup.AddView(leftSub, leftSubLayout);
            }

            var lp = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            m_content.AddView(bothGroup, lp);
        }

        /// <summary>
        /// Empty hook attached to OnSizeChanged, which derived pages override to react to size or
        /// orientation changes.
        /// </summary>
        protected virtual void pInputDateTimeBase_OnSizeChanged(int _w, int _h, int _oldw, int _oldh, bool _bPortrait)
        {
        }

        /// <summary>
        /// Empty, so re-entering the page leaves the picker values and the cleared state as they
        /// are.
        /// </summary>
        protected override void SetForReentry()
        {
        }

        protected override PageParameterDictionary FormulateOutput()
        {
            var outputs = new PageParameterDictionary();
            // A cleared page sends null for the field instead of a date.
            if (!m_bIsCleared)
            {
                outputs.AddInputParameter(m_strFieldName, m_dateTime);
            }
            else
            {
                outputs.AddInputParameter(m_strFieldName, null);
            }
            return outputs;
        }
    }
}
