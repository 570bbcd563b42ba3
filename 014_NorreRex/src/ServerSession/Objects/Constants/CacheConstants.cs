/*
 * Holds the operation names stored in each cache task's Operation field and used to choose work
 * and force rebuilds, plus a few names for aggregate status values. Task setup and the cache-type
 * mapping rely on these exact strings, so changing a value changes which stored tasks match.
 */
#region

using NorreRex.Objects;

#endregion

namespace NorreRex.ServerSession.Objects.Constants
{
    public class CacheConstants
    {
        /// <summary>
        /// These two values equal the INC_OPERATION and PBC_OPERATION constants declared in
        /// CacheReferenceManager.
        /// </summary>
        public const string INC_OPERATION = "Incremental";
        public const string PBC_OPERATION = "PBC";
        public const string CLOUD_REPORTING_OPERATION = "CloudReporting";
        public const string ELASTIC_INDEXING_OPERATION = "ElasticIndexing";
        public const string INDEX_MANAGEMENT_OPERATION = "IndexManagement";
        public const string LIBRARY_INDEXING_OPERATION = "LibraryIndexing";
        public const string CLIENT_INDEXING_OPERATION = "ClientIndexing";
        public const string AP_ACCOUNT_SYNC_OPERATION = "APAccountSync";
        public const string AP_ACCOUNT_VERT_SYNC_OPERATION = "APAccountVertSync";
        public const string AP_USAGE_SYNC_OPERATION = "APUsageSync";
        public const string DT_DISTANCE_SYNC_OPERATION = "DebrisTrackerDistance";
        public const string IRON_TRACKER_OPERATION = "IronTracker";
        public const string POLICY_SYNC_OPERATION = "PolicySync";
        public const string REF_CLEANER_OPERATION = "ReferenceCleaner";
        public const string INVOICE_OPERATION = "InvoiceUpdate";
        public const string AGG_STATUS = "MinStatus";
        public const string AGG_START = "MaxStart";
        public const string AGG_COMPLETE = "MaxCompletion";
        public const string AGG_QUEUED = "Queued";
    }
}
