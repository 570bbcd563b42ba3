/*
 * Plain data holder for a version check: validity, outdated flag, latest version, download URL.
 */
namespace NorreRex.Objects
{
    public class VersionInfo
    {
        public bool ValidVersion { get; set; }
        public string LatestVersion { get; set; }
        public string DownloadUrl { get; set; }
        public bool OutdatedVersion { get; set; }
    }
}
