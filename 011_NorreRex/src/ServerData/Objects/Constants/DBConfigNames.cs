/*
 * Holds the string names of the data, logging and discovery database configurations.
 */
namespace NorreRex.ServerData.Objects.Constants
{
    public static class DBConfigNames
    {
        public const string DataDBConfig = "Data";
        public const string LoggingDBConfig = "Logging";
        public const string DiscoveryDBConfig = "Discovery";
    }
}
