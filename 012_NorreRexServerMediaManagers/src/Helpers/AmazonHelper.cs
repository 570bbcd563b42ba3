using Amazon;

namespace NorreRex.ServerMedia.Helpers
{
    /// <summary>
    /// Amazon endpoint lookups for the media storages.
    /// </summary>
    public static class AmazonHelper
    {
        /// <summary>
        /// The S3 service URL of a region system name (e.g. "us-east-1" gives
        /// "https://s3.us-east-1.amazonaws.com").
        /// </summary>
        public static string GetServiceUrl(string _region)
        {
            RegionEndpoint endpoint = RegionEndpoint.GetBySystemName(_region);
            return string.Format("https://s3.{0}.{1}", endpoint.SystemName, endpoint.PartitionDnsSuffix ?? "amazonaws.com");
        }
    }
}
