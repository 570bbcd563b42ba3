/*
 * Status codes for a caching process: start and complete pairs for each kind of data checked, then
 * lifecycle states and request markers. For codes 0 to 13, each Starting code is even and its
 * Completed partner is the next odd number.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum CachingInfo
    {
        StartingCheckForItems = 0,
        CompletedCheckForItems = 1,
        StartingCheckForClient = 2,
        CompletedCheckForClient = 3,
        StartingCheckForParties = 4,
        CompletedCheckForParties = 5,
        StartingCheckForSystemUsers = 6,
        CompletedCheckForSystemUsers = 7,
        StartingCheckForListTypes = 8,
        CompletedCheckForListTypes = 9,
        StartingCheckForListGroups = 10,
        CompletedCheckForListGroups = 11,
        StartingCheckForInspections = 12,
        CompletedCheckForInspections = 13,
        Starting = 14,
        Started = 15,
        Stopping = 16,
        Stopped = 17,
        StoppedButStillProcessing = 18,
        AbstractObjectCached = 19,
        StartRequested = 20,
        RecordCached = 21,
        StopRequested = 22
    }
}
