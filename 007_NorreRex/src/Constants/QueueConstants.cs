/*
 * Holds integer constants for queue work: one blob code and three priority levels.
 */
namespace NorreRex.Constants
{
    public static class QueueConstants
    {
        public const int PBC_INSTANCE_BLOB = 14;

        public const int DEFAULT_PRIORITY = 10;
        public const int LOW_PRIORITY = 5;
        public const int HIGH_PRIORITY = 100000000;
    }
}
