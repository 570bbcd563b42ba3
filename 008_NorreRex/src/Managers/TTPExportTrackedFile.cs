using System;

namespace NorreRex.Managers
{
    /// <summary>
    ///     A file tracked by the export.
    /// </summary>
    internal class TTPExportTrackedFile
    {
        /// <summary>
        /// Pairs a blob with its hash and modification time for the export's file tracking.
        /// </summary>
        public Guid FileBlobGuid { get; set; }
        public string FileHash { get; set; }
        public DateTime LastModifiedDateTime { get; set; }
    }
}
