/*
 * Symbolic values that stand for a time or a person: each relative day has a plain member and an
 * EndOfDay member, followed by Now, Myself and the document timestamps.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum NamedPropertyValues
    {
        Today = 0,
        TodayEndOfDay = 1,
        Tomorrow = 2,
        TomorrowEndOfDay = 3,
        Yesterday = 4,
        YesterdayEndOfDay = 5,
        Now = 6,
        Myself = 7,
        AnswerDateTime = 8,
        DocumentCreatedDateTime = 9,
        DocumentCompletedDateTime = 10,
        DocumentUploadedDateTime = 11,
        PlannedDateTime = 12,
        DueDateTime = 13
    }
}
