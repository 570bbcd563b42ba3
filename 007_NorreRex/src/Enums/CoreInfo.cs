/*
 * Progress codes for loading and stopping steps; the numbers from 0 to 12 do not follow step
 * order, because loading and stopping codes interleave.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum CoreInfo
    {
        LoadingCachedSystemUser = 0,
        LoadingListTypes = 1,
        LoadingClient = 2,
        LoadingCachedSettings = 3,
        ClearingOutLazyCacheController = 4,
        StoppingCaching = 5,
        StoppingQueueing = 6,
        StoppingPositioning = 7,
        LoadingListTypeGroups = 8,
        LoadingParties = 9,
        LoadingCachedClient = 10,
        LoadingSystemUser = 11,
        StoppingBreadcrumbing = 12
    }
}
