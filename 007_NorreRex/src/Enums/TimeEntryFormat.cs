/*
 * Time entry styles with the same names and numbers as DateTimeFormat, so a cast between the two
 * keeps the member name.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum TimeEntryFormat
    {
        TwelveHour_NoSeconds = 0,
        TwelveHour_Seconds = 1,
        TwelveHour_Milliseconds = 2,
        TwentyFourHour_NoSeconds = 3,
        TwentyFourHour_Seconds = 4,
        TwentyFourHour_Milliseconds = 5,
    }
}
