/*
 * Serializable enums for cache recipients, cache job types and media storage.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum CacheRecipientType
    {
        Client,
        Party,
        User,
        Chandelier,
        Account,
    }

    [Serializable]
    public enum CacheType
    {
        PreBuilt,
        Incremental,
        CloudReporting,
        /// <summary>
        /// The explicit 4 leaves 3 unused, and later members count on from it up to
        /// DebrisTrackerDistance = 17, so inserting a member mid-list renumbers every member after
        /// it.
        /// </summary>
        ElasticIndexing = 4,
        IndexManagement,
        LibraryIndexing,
        ClientIndexing,
        APClientBuilder,
        APClientSync,
        APUsageSync,
        DebrisTracker,
        PolicySync,
        IronTracking,
        ReferenceCleaner,
        InvoiceUpdate,
        APAccountVertSync,
        DebrisTrackerDistance,
    }

    [Serializable]
    public enum MediaStorage
    {
        FileSystem,
        AmazonS3,
    }
}
