/*
 * Stores media blobs as local files whose path is the server string followed directly by the key.
 */
using System;
using System.IO;
using NorreRex.Helpers;

namespace NorreRex.ServerMedia.Managers
{
    public class FileSystemStorage : BaseMediaStorage
    {
        public override byte[] GetBlobData(string _server, string _key)
        {
            // No separator is inserted, so the server must end with one: "/data/" and "x/y.bin"
            // give "/data/x/y.bin", while "/data" would give "/datax/y.bin".
            return File.ReadAllBytes(string.Format("{0}{1}", _server, _key));
        }

        public override void StoreBlobData(System.IO.Stream _stream, string _server, string _key)
        {
            var dest = string.Format("{0}{1}", _server, _key);

            // Make sure folder exists
            string _directory = Path.GetDirectoryName(dest);
            // Missing parent folders are created, and FileMode.Create overwrites any existing file
            // at that path.
            if (!Directory.Exists(_directory)) Directory.CreateDirectory(_directory);
            using (var destinationFile = new FileStream(dest, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                _stream.CopyTo(destinationFile);
            }
            TraceFileHelper.Verbose("Stored media on server {0} using path {1}", _server, _key);
        }

        public override void DeleteBlob(string _server, string _key)
        {
            try
            {
                // File.Delete does not throw for a missing file; other failures are logged and not
                // rethrown.
                File.Delete(string.Format("{0}{1}", _server, _key));
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(string.Format("DeleteBlob failed to delete blob from server {0} path {1} error message {2}",
                    _server, _key, ex.Message));
            }
        }
    }
}
