/*
 * Elapsed-time entry layouts, numbered 0 to 15, running from hours alone up to years with
 * milliseconds as span and precision grow. Each EnumMember value holds a format pattern. The
 * doubled backslash in C# source leaves a single backslash in the string, and that backslash makes
 * the following separator a literal character.
 */
using System;
using System.Runtime.Serialization;

namespace NorreRex.Enums
{
    [Serializable]
    public enum ElapsedTimeEntryFormat
    {
        [EnumMember(Value="hh )")]
        Hours = 0,

        /// <summary>
        /// In a TimeSpan custom format, hh\:mm shows 1 hour 5 minutes as 01:05.
        /// </summary>
        [EnumMember(Value="hh\\:mm")]
        Hours_Minutes = 1,

        [EnumMember(Value = "hh\\:mm\\:ss")]
        Hours_Minutes_Seconds = 2,

        [EnumMember(Value = "hh\\:mm\\:ss\\.fff")]
        Hours_Minutes_Seconds_Milliseconds = 3,

        /// <summary>
        /// dd\.hh joins days and hours with a literal dot, so 2 days 3 hours shows as 02.03.
        /// </summary>
        [EnumMember(Value = "dd\\.hh")]
        Days_Hours = 4,

        [EnumMember(Value = "dd\\.hh\\:mm")]
        Days_Hours_Minutes = 5,

        [EnumMember(Value = "dd\\.hh\\:mm\\:ss")]
        Days_Hours_Minutes_Seconds = 6,

        [EnumMember(Value = "dd\\.hh\\:mm\\:ss\\.fff")]
        Days_Hours_Minutes_Seconds_Milliseconds = 7,

        [EnumMember(Value = "MM\\.dd\\.hh")]
        Months_Days_Hours = 8,

        [EnumMember(Value = "MM\\.dd\\.hh\\:mm")]
        Months_Days_Hours_Minutes = 9,

        [EnumMember(Value = "MM\\.dd\\.hh\\:mm\\:ss")]
        Months_Days_Hours_Minutes_Seconds = 10,

        [EnumMember(Value = "MM\\.dd\\.hh\\:mm\\:ss\\:fff")]
        Months_Days_Hours_Minutes_Seconds_Milliseconds = 11,

        [EnumMember(Value = "yyyy\\.MM\\.dd\\.hh")]
        Year_Months_Days_Hours = 12,

        [EnumMember(Value = "yyyy\\.MM\\.dd\\.hh\\:mm")]
        Year_Months_Days_Hours_Minutes = 13,

        [EnumMember(Value = "yyyy\\.MM\\.dd\\.hh\\:mm\\:ss")]
        Year_Months_Days_Hours_Minutes_Seconds = 14,

        [EnumMember(Value = "yyyy\\.MM\\.dd\\.hh\\:mm\\:ss\\:fff")]
        Year_Months_Days_Hours_Minutes_Seconds_Milliseconds = 15
    }
}
