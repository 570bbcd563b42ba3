/*
 * Clock style and precision choices, numbered implicitly; TwelveHour_NoSeconds is zero, matching
 * the TimeEntryFormat codes.
 */
namespace NorreRex.Enums
{
    public enum DateTimeFormat
    {
        TwelveHour_NoSeconds,
        TwelveHour_Seconds,
        TwelveHour_Milliseconds,
        TwentyFourHour_NoSeconds,
        TwentyFourHour_Seconds,
        TwentyFourHour_Milliseconds
    }
}
