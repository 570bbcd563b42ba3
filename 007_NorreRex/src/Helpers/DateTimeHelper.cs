/*
 * Date and time helpers for answers and query filters. They cover formatting through custom date
 * and time formatters, parsing with an invariant pattern first, named relative values such as
 * tomorrow's end of day, Unix-millisecond conversion and trimming to whole seconds.
 * ConvertAnswerToQueryFilterValue ties several together, in this order: it resolves an answer to a
 * DateTime, reduces it to a time or a date by input method, converts static parameters to UTC and
 * drops milliseconds.
 */
using System;
using System.Globalization;
using NorreRex.Enums;
using NorreRex.Formatters;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using DateTime = System.DateTime;

namespace NorreRex.Helpers
{
    public static partial class DateTimeHelper
    {
        /// <summary>
        /// Only hours after noon are shifted: 13 gives 1 and 23 gives 11, while 12 stays 12 and 0
        /// stays 0.
        /// </summary>
        public static int GetTwelveHour(DateTime _time)
        {
            int hour = _time.Hour;

            if (hour > 12)
            {
                return hour - 12;
            }
            else
            {
                return hour;
            }
        }

        /// <summary>
        /// Takes the last two characters of the year's text, so 1999 gives "99" and 2005 gives
        /// "05". A year below 10 has one-character text and makes Substring throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static string GetTwoDigitYear(int _year)
        {
            string year = _year.ToString();
            int idx = year.Length;
            string twoDigitYear = year.Substring(idx - 2, 2);
            return twoDigitYear;
        }

        /// <summary>
        /// Pads to at least two characters: 7 gives "07", while 123 is unchanged.
        /// </summary>
        public static string GetZeroPaddedDigit(int _timeUnit)
        {
            return _timeUnit.ToString().PadLeft(2, Convert.ToChar("0"));
        }

        public static string GetFormattedTime(TimeEntryFormat _timeEntryFormat, DateTime _dateTime)
        {
            BiomeTimeFormatter formatter = new BiomeTimeFormatter();
            // The enum's integer becomes the format specifier, as in "{0:2}", which string.Format
            // passes with the DateTime to the provider given as formatter.
            string format = "{0:" + (int)_timeEntryFormat + "}";
            return string.Format(formatter, format, _dateTime);
        }

        public static string GetFormattedDate(DateEntryFormat _dateEntryFormat, DateTime _dateTime)
        {
            BiomeDateFormatter formatter = new BiomeDateFormatter();
            string format = "{0:" + (int)_dateEntryFormat + "}";
            return string.Format(formatter, format, _dateTime);
        }

        public static string GetFormattedDateTime(DateEntryFormat _dateEntryFormat, TimeEntryFormat _timeEntryFormat, DateTime _dateTime)
        {
            // Date and time are formatted separately from the same value and joined by a single
            // space.
            string date = GetFormattedDate(_dateEntryFormat, _dateTime);
            string time = GetFormattedTime(_timeEntryFormat, _dateTime);
            return string.Format("{0} {1}", date, time);
        }

        public static System.DateTime GetDateOnlyFormatted(System.DateTime _dateTime)
        {
            return _dateTime.Date;
        }

        /// <summary>
        /// The time of day on the first day of the calendar, so times compare without their date.
        /// </summary>
        public static System.DateTime GetTimeOnlyFormatted(System.DateTime _dateTime)
        {
            // MinValue plus TimeOfDay: 14:30:15 on any day becomes 14:30:15 on day one of year 1,
            // and the original Kind is kept.
            return System.DateTime.SpecifyKind(System.DateTime.MinValue.Add(_dateTime.TimeOfDay), _dateTime.Kind);
        }

        /// <summary>
        /// The invariant pattern "M/d/yyyy h:mm:ss tt" is tried first, so text in that form reads
        /// the same under any culture. Anything else goes to DateTime.Parse under the current
        /// culture, which throws FormatException when it fails.
        /// </summary>
        public static DateTime Parse(string _val)
        {
            if (!DateTime.TryParseExact(_val, "M/d/yyyy h:mm:ss tt", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out var parsedDate))
            {
                parsedDate = DateTime.Parse(_val);
            }

            return parsedDate;
        }

        /// <summary>
        /// Every named value starts from local midnight today. End-of-day values are the following
        /// midnight minus one second, i.e. 23:59:59; Now keeps the current time; values not listed
        /// stay at midnight today. The hour modifier is added last, so Tomorrow with 6 gives 06:00
        /// tomorrow and TodayEndOfDay with -1 gives 22:59:59.
        /// </summary>
        public static DateTime GetRelativeValue(NamedPropertyValues _namedVal, double _hourModifier)
        {
            DateTime dt = System.DateTime.Now.Date;

            switch (_namedVal)
            {
                case NamedPropertyValues.TodayEndOfDay:
                    dt = dt.AddDays(1).Subtract(new TimeSpan(0, 0, 0, 1));
                    break;
                case NamedPropertyValues.Tomorrow:
                    dt = dt.AddDays(1);
                    break;
                case NamedPropertyValues.TomorrowEndOfDay:
                    dt = dt.AddDays(2).Subtract(new TimeSpan(0, 0, 0, 1));
                    break;
                case NamedPropertyValues.Yesterday:
                    dt = dt.AddDays(-1);
                    break;
                case NamedPropertyValues.YesterdayEndOfDay:
                    dt = dt.Subtract(new TimeSpan(0, 0, 0, 1));
                    break;
                case NamedPropertyValues.Now:
                    dt = DateTime.Now;
                    break;
                case NamedPropertyValues.Today:
                    break;
            }

            if (_hourModifier != 0)
            {
                dt = dt.AddHours(_hourModifier);
            }

            return dt;
        }

        public static TimeZoneInfo OlsonTimeZoneToTimeZoneInfo(string olsonTimeZoneId)
        {
            // The id is passed through unchanged; an id unknown to the system's time-zone store
            // throws TimeZoneNotFoundException.
            return TimeZoneInfo.FindSystemTimeZoneById(olsonTimeZoneId);
        }

        /// <summary>
        /// Extension on a math-parser parameter. A DateTime value is returned as is; anything else
        /// is parsed from its string form with DateTime.Parse, which throws on unreadable text.
        /// </summary>
        public static DateTime GetValueAsDateTime(this Bestcode.MathParser.IParameter _param)
        {
            var paramVal = _param.GetValue();
            if (paramVal is DateTime)
            {
                return (DateTime)paramVal;
            }

            return DateTime.Parse(_param.GetValueAsString());
        }

        public static bool IsDateTimeString(string _value)
        {
            return TryParse(_value, out _);
        }
        
        /// <summary>
        /// ExtendedValue counts as an hour offset only when it is a double, and only named relative
        /// values use it. A Value that is not a string, NamedPropertyValues or DateTime gives null,
        /// and each later step skips null.
        /// </summary>
        public static DateTime? ConvertAnswerToQueryFilterValue(Answer _answer, bool _bStaticParam, AbstractInputMethod _inputMethod)
        {
            DateTime? dateVar = null;

            double hourOffset = 0;
            if (_answer.ExtendedValue is double)
            {
                hourOffset = (double)_answer.ExtendedValue;
            }
            
            if (_answer.Value is string)
            {
                dateVar = (DateTime)TypeHelper.ConvertToType(_answer.Value, typeof(System.DateTime), null);
            }
            else if (_answer.Value is NamedPropertyValues)
            {
                dateVar = GetRelativeValue((NamedPropertyValues)_answer.Value, hourOffset);
            }
            else if (_answer.Value is System.DateTime)
            {
                dateVar = (System.DateTime)_answer.Value;
            }

            // A time input keeps only the time of day and a date input only the date. This runs
            // before the UTC conversion, so a date-only static parameter becomes local midnight
            // converted to UTC.
            if (dateVar != null && _inputMethod is TimeInputMethod)
            {
                dateVar = GetTimeOnlyFormatted((DateTime)dateVar);
            }
            else if (dateVar != null && _inputMethod is DateInputMethod)
            {
                dateVar = GetDateOnlyFormatted((DateTime) dateVar);
            }
            
            if (dateVar != null && _bStaticParam)
            {
                dateVar = ((DateTime)dateVar).ToUniversalTime();
            }

            if (dateVar != null)
            {
                // Sub-second parts are removed last, so every non-null result is in whole seconds.
                dateVar = TrimMilliseconds((DateTime) dateVar);
            }

            return dateVar;
        }

        /// <summary>
        /// Subtracts the ticks past the last whole second: 10:15:30.750 becomes 10:15:30, and Kind
        /// is kept.
        /// </summary>
        public static DateTime TrimMilliseconds(DateTime _dt)
        {

            return _dt.AddTicks(-(_dt.Ticks % TimeSpan.TicksPerSecond));

        }
        
        /// <summary>
        /// unixTime counts milliseconds, not seconds: 86,400,000 gives midnight UTC one day after
        /// the epoch. A value outside the DateTime range throws inside AddMilliseconds and is
        /// caught, returning DateTime.MinValue.
        /// </summary>
        public static DateTime FromUnixTime(long unixTime)
        {
            try
            {
                var epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                return epoch.AddMilliseconds(unixTime);
            }
            catch
            {
            }

            return new DateTime();
        }
        
        /// <summary>
        /// Same conversion, but an out-of-range value returns _default instead of
        /// DateTime.MinValue.
        /// </summary>
        public static DateTime FromUnixTime(long unixTime, DateTime _default)
        {
            try
            {
                var epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                return epoch.AddMilliseconds(unixTime);
            }
            catch
            {
            }

            return _default;
        }

        /// <summary>
        /// Uses the current culture, unlike Parse, which tries an invariant pattern first.
        /// </summary>
        public static bool TryParse(string value, out DateTime dateTime)
        {
            return DateTime.TryParse(value, out dateTime);
        }
    }
}
