/*
 * Maps a blob GUID and image type to a stored file name and a short folder name. It also stores a
 * source file into a BinaryStore through an encrypting stream. storeBlob holds one static lock for
 * the whole open, encrypt and persist sequence, so stores made through this class run one at a
 * time across threads. Path lookups go through BinaryStore.FindFilePath. GetThumbFilePath first
 * swaps a full-size type for its thumbnail type.
 */
namespace NorreRex.Helpers
{
    using System;
    using System.IO;

    using NorreRex.Enums;
    using NorreRex.LocalStorage.LocalStorage;
    using NorreRex.Objects.Constants;

    /// <summary>
    /// Helper to determine File Names and to setup Common Paths for Blobs
    /// </summary>
    public static class BinaryStoreHelper
    {
        #region Fields

        /// <summary>
        /// Shared by every storeBlob call so that concurrent stores cannot interleave.
        /// </summary>
        private static object m_lockObject = new object();

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The suffix is appended to the GUID's default hyphenated text, for example the GUID text
        /// followed by "Drawing.thumb". Any type not listed returns null.
        /// </summary>
        public static string getFileName(Guid fileBlobGuid, ImageStoreFileType fileType)
        {
            string fileName = null;
            switch (fileType)
            {
                case ImageStoreFileType.Original:
                    fileName = fileBlobGuid.ToString() + "Original";
                    break;
                case ImageStoreFileType.OriginalThumbnail:
                    fileName = fileBlobGuid.ToString() + "Original.thumb";
                    break;

                case ImageStoreFileType.Drawing:
                    fileName = fileBlobGuid.ToString() + "Drawing";
                    break;
                case ImageStoreFileType.DrawingThumbnail:
                    fileName = fileBlobGuid.ToString() + "Drawing.thumb";
                    break;
            }

            return fileName;
        }

        /// <summary>
        /// Takes the first three hex characters of the GUID text, which spreads blobs over at most
        /// 4096 folders. A GUID whose text starts "3f9a" lands in folder "3f9".
        /// </summary>
        public static string getFolder(Guid fileBlobGuid)
        {
            // we doing this to keep the folder size small, as android have limits.
            return fileBlobGuid.ToString().Substring(0, 3);
        }

        /// <summary>
        /// Returns the value from BinaryStore.Persist, or string.Empty when the source file does
        /// not exist; in that case only a warning is logged.
        /// </summary>
        internal static string storeBlob(
            BinaryStore bs, Guid fileBlobGuid, string sourceFilePath, ImageStoreFileType fileType, DateTime lastModifiedDateTime)
        {
            string Result = string.Empty;

            FileStream fs = null;
            Stream stream = null;

            TraceFileHelper.Info("Store Blob {0}", fileBlobGuid);
            try
            {
                // The lock is held until the finally block, so it is released even when Persist
                // throws.
                System.Threading.Monitor.Enter(m_lockObject);

                if (File.Exists(sourceFilePath))
                {
                    fs = new FileStream(sourceFilePath, FileMode.Open);
                    // The encrypting wrapper reads from fs, so both streams stay open until
                    // Persist has finished with them.
                    stream = MediaEncryptionHelper.EncryptReader(fs);
                    string compressName;
                    // The private overload returns the folder and passes the file name back
                    // through the out parameter.
                    string folder = GetFilePath(fileBlobGuid, fileType, out compressName);
                    Result = bs.Persist(stream, folder, compressName, lastModifiedDateTime);
                    TraceFileHelper.Info("Finished Storing blob at {0}", Result);    
                }
                else
                {
                    TraceFileHelper.Warning("Unable to store blob.  Supplied path not found. File Location {0}", sourceFilePath);
                }
            }
            catch (Exception Ex)
            {
                TraceFileHelper.Exception(Ex);

                // The exception is logged, then rethrown to the caller; the finally block still
                // closes the streams and releases the lock.
                throw;
            }
            finally
            {
                if (stream != null)
                {
                    // The wrapper is closed before the underlying file stream it reads from.
                    stream.Close();
                    stream.Dispose();
                }

                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                }

                System.Threading.Monitor.Exit(m_lockObject);
            }

            return Result;
        }

        /// <summary>
        /// Splits the work: the out parameter receives the file name and the return value is the
        /// folder.
        /// </summary>
        private static string GetFilePath(Guid _fileBlobGuid, ImageStoreFileType _fileType, out string _compressName)
        {
            _compressName = getFileName(_fileBlobGuid, _fileType); // Filename Compressed
            return getFolder(_fileBlobGuid); // Folder - First 3 characters of the filename
        }

        public static string GetFilePath(BinaryStore _bs, Guid _fileBlobGuid, ImageStoreFileType _fileType)
        {
            return _bs.FindFilePath(_fileBlobGuid, _fileType);
        }

        /// <summary>
        /// Only Original and Drawing are remapped; any other type, including a type that is already
        /// a thumbnail, is looked up unchanged.
        /// </summary>
        public static string GetThumbFilePath(BinaryStore _bs, Guid _fileBlobGuid, ImageStoreFileType _fileType)
        {
            ImageStoreFileType thumbType = _fileType;
            switch (_fileType)
            {
                case ImageStoreFileType.Original:
                    thumbType = ImageStoreFileType.OriginalThumbnail;
                    break;
                case ImageStoreFileType.Drawing:
                    thumbType = ImageStoreFileType.DrawingThumbnail;
                    break;
            }

            return GetFilePath(_bs, _fileBlobGuid, thumbType);
        }

        #endregion
    }
}
