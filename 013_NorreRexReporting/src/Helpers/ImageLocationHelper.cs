/*
 * Builds the file path of a stored drawing image from the image store root, the blob GUID and an
 * extension.
 */
using System;

using NorreRex.Helpers;

namespace NorreRex.Reporting.Helpers
{
    public static class ImageLocationHelper
    {
        public static string GetImageLocation(Guid fileBlobGuid, string fileExtension)
        {
            string storagePath = FileSystem.GetImageStorePath();

            // No dot is added, so pass the extension as ".png".
            return string.Format("{0}\\{1}Drawing{2}", storagePath, fileBlobGuid.ToString(), fileExtension);
        }

        private static string GetFolder(Guid guid)
        {
            return guid.ToString().Substring(0, 3);
        }
    }
}
