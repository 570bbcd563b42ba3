/*
 * Queue request state strings; the values are mixed case, unlike the upper-case constant names.
 */
namespace NorreRex.Enums
{
    public static class QueueRequestState
    {
        public const string UNDISPATCHED = "Undispatched";
        public const string DISPATCHED = "Dispatched";
        public const string COMPLETE = "Complete";
        public const string FAILED = "Failed";
    }
}
