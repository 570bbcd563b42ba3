/*
 * Serializable stages and outcomes of a caching run, with fixed numeric values; the values after
 * Complete are failure or stop outcomes. Existing numbers should stay unchanged so that stored or
 * serialized values keep their meaning.
 */
using System;

namespace NorreRex.Local.Enums
{
    [Serializable]
    public enum CachingState
    {
        Started = 0,
        WaitingOnRequest = 1,
        GettingHeader = 2,
        DownloadingIndex = 3,
        DownloadingIndexDelay = 4,
        DownloadingData = 5,
        DownloadingDataDelay = 6,
        ProcessingData = 7,
        DeletingFiles = 8,
        Complete = 9,
        FailedToLogin = 10,
        FailedToRequest = 11,
        Failed = 12,
        Stopped = 13,
        FailedCacheTooOld = 14,
        FailedToLoginBadCredentials = 15,
    }
}
