/*
 * Stores each item as an ordinary file under RepositoryDirectory, with repository paths combined
 * directly onto that directory. Blobs go into a subfolder named by the first three characters of
 * their Guid, with a name suffix chosen by ImageStoreFileType. Writes stamp the file's last-write
 * time from the supplied modification time cut to whole seconds, and GetFileDateTime reads it back
 * as UTC cut the same way. The overloads taking a BiomeArchive.FileType, and PersistData, throw
 * NotImplementedException. Errors are logged through TraceFileHelper and rethrown, except inside
 * SetLastWriteTimeUtc, which only logs.
 */
using System;
using System.IO;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Objects;

namespace NorreRex.LocalStorage.LocalStorage
{
    /// <summary>
    /// Storage medium based on file system
    /// </summary>
    internal class FileStorageMedium : AbstractStorageMedium
    {
        #region Fields

        private readonly object m_LockObject = new object();

        #endregion

        #region Properties

        #endregion

        #region Methods

        public override void FillStream(Stream stream, string pathInRepository)
        {
            // Writes the whole file at the stream's current position; a null buffer writes
            // nothing.
            byte[] buffer = FileSystem.ReadFile(GetFilePathName(pathInRepository));
            if (buffer != null)
            {
                stream.Write(buffer, 0, buffer.Length);
            }
        }

        public override void ExtractFile(string pathInRepository, string pathOnSystem)
        {
            try
            {
                string filePathName = GetFilePathName(pathInRepository);

                // copy file to destination
                FileSystem.BuildFolderIfMissing(Path.GetDirectoryName(pathOnSystem));
                // The overwrite flag replaces an existing destination. A missing source file
                // throws, and the exception is logged and rethrown.
                File.Copy(filePathName, pathOnSystem, true);
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
                throw;
            }
        }

        private static string getFolder(Guid blobGuid)
        {
            // Takes the first three characters of the Guid's hyphenated string, e.g.
            // "1a2b3c4d-..." gives folder "1a2". Those characters are hex digits, so blobs spread
            // over at most 4096 folders.
            return blobGuid.ToString().Substring(0, 3);
        }

        private static string GetFileName(Guid blobGuid, ImageStoreFileType fileType)
        {
            string fileName = null;
            // Each known type appends a fixed suffix to the Guid, e.g. OriginalThumbnail gives
            // "<guid>Original.thumb". Any other value leaves the name null, which makes the later
            // Path.Combine throw ArgumentNullException.
            switch (fileType)
            {
                case ImageStoreFileType.Original:
                    {
                        fileName = blobGuid + "Original";
                        break;
                    }
                case ImageStoreFileType.OriginalThumbnail:
                    {
                        fileName = blobGuid + "Original.thumb";
                        break;
                    }
                case ImageStoreFileType.Drawing:
                    {
                        fileName = blobGuid + "Drawing";
                        break;
                    }
                case ImageStoreFileType.DrawingThumbnail:
                    {
                        fileName = blobGuid + "Drawing.thumb";
                        break;
                    }
            }
            return fileName;
        }

        public string GetFullFilePath(Guid _blobGuid, ImageStoreFileType _fileType)
        {
            string folderName = getFolder(_blobGuid);
            string fileName = GetFileName(_blobGuid, _fileType);
            // Produces "<RepositoryDirectory>\<first three chars>\<guid><suffix>", the same layout
            // PersistFile(DBBlob) writes to, so it finds blobs stored that way.
            return Path.Combine(Path.Combine(RepositoryDirectory, folderName), fileName);
        }

        public override void PersistFile(Stream stream, string pathInRepository, BiomeArchive.FileType fileType, DateTime lastModifiedDateTime)
        {
            throw new NotImplementedException();
        }

        public override void PersistFile(DBBlob blob)
        {
            try
            {
                // A null blob or null RawBlobData only logs a warning and returns without
                // throwing.
                if (blob != null && blob.RawBlobData != null)
                {
                    string folderName = getFolder(blob.Guid);
                    string fileName = GetFileName(blob.Guid, blob.FileType);
                    string blobDirectory = Path.Combine(RepositoryDirectory, folderName);

                    // create local folder if needed
                    FileSystem.BuildFolderIfMissing(blobDirectory);

                    byte[] bytes = Convert.FromBase64String(blob.RawBlobData);
                    // Data that decodes to zero bytes writes no file and sets no time, so an empty
                    // blob is never stored.
                    if (bytes.Length > 0)
                    {
                        using (MemoryStream stream = new MemoryStream(bytes))
                        {
                            FileSystem.WriteFile(stream, blobDirectory, fileName);
                        }
                        // The timestamp is set after the write, because writing the file would
                        // otherwise replace it with the current time.
                        SetLastWriteTimeUtc(Path.Combine(blobDirectory, fileName), blob.LastModifiedDateTime);
                    }
                }
                else
                {
                    if (blob == null) TraceFileHelper.Warning("Received null Blob");
                    else if (blob.RawBlobData == null) TraceFileHelper.Warning($"Blob data not found for {blob.Guid}");
                }
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
                throw;
            }
        }

        /// <summary>
        /// Persists the file.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="pathInRepository">The path in repository.</param>
        public override string PersistFile(Stream stream, string pathInRepository, DateTime lastModifiedDateTime)
        {
            try
            {
                // The value returned is this combined full path, not the repository path that was
                // passed in.
                string relativePath = GetFilePathName(pathInRepository);
                FileSystem.WriteFile(stream, relativePath);
                SetLastWriteTimeUtc(relativePath, lastModifiedDateTime);
                return relativePath;
            }
            catch(Exception exception)
            {
                TraceFileHelper.Exception(exception);
                throw;
            }
        }

        /// <summary>
        /// Persists the file.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="pathInRepository">The path in repository.</param>
        public override void PersistFile(byte[] data, string pathInRepository, DateTime lastModifiedDateTime)
        {
            try
            {
                // The last-write time is applied only after WriteFile completes, so the stored
                // file carries the caller's modification time.
                string pathName = GetFilePathName(pathInRepository);
                FileInfo file = new FileInfo(pathName);
                FileSystem.WriteFile(data, file);
                SetLastWriteTimeUtc(pathName, lastModifiedDateTime);
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
                throw;
            }
        }

        public override void PersistFile(byte[] data, string pathInRepository, BiomeArchive.FileType fileType, DateTime lastModifiedDateTime)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Persists the file.
        /// </summary>
        /// <param name="pathOnSystem">The path on system.</param>
        /// <param name="pathInRepository">The path in repository.</param>
        public override void PersistFile(string pathOnSystem, string pathInRepository, DateTime lastModifiedDateTime)
        {
            try
            {
                string pathName = GetFilePathName(pathInRepository);

                // The folder is created before the copy. The copy overwrites any file already
                // there, and then the modification time is applied.
                FileSystem.BuildFolderIfMissing(pathName);
                File.Copy(pathOnSystem, pathName, true);
                SetLastWriteTimeUtc(pathName, lastModifiedDateTime);
            }
            catch(Exception exception)
            {
                TraceFileHelper.Exception(exception);
                throw;
            }
        }

        public override void PersistData(byte[] data, string nameInRepository)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the bytes.
        /// </summary>
        /// <param name="pathInRepository">The path in repository.</param>
        /// <returns></returns>
        public override byte[] GetBytes(string pathInRepository)
        {
            try
            {
                // Reads straight from the combined path, with no separate presence check.
                return FileSystem.ReadFile(GetFilePathName(pathInRepository));
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
                throw;
            }
        }

        /// <summary>
        /// Determines whether [is file present] [the specified path in repository].
        /// </summary>
        /// <param name="pathInRepository">The path in repository.</param>
        /// <returns>
        /// 	<c>true</c> if [is file present] [the specified path in repository]; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsFilePresent(string pathInRepository)
        {
            try
            {
                // File.Exists returns false for missing files and unusable paths instead of
                // throwing.
                return File.Exists(GetFilePathName(pathInRepository));
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
                throw;
            }
        }

        private string GetFilePathName(string pathInRepository)
        {
            // Joins the repository-relative path onto the root, e.g. "tiles/a.png" gives
            // "<RepositoryDirectory>/tiles/a.png"; every read and write in this class resolves
            // paths through here.
            return Path.Combine(RepositoryDirectory, pathInRepository);
        }

        public override void Sort()
        {
            // Empty on purpose
        }

        public override void Dispose()
        {
            // Empty on purpose
        }

        /// <summary>
        /// Gets the file date time.
        /// </summary>
        /// <param name="pathInRepository">The path in repository.</param>
        /// <returns></returns>
        public override DateTime? GetFileDateTime(string pathInRepository)
        {
            try
            {
                string pathName = GetFilePathName(pathInRepository);
                // A missing file gives null, not an exception.
                return File.Exists(pathName) ? (DateTime?)getLastWriteTimeUtc(pathName) : null;
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
                throw;
            }
        }

        private static void SetLastWriteTimeUtc(string location, DateTime lastModifiedDateTime)
        {
            try
            {
                // Rebuilds the value at whole-second precision and labels it Local, whatever the
                // input's Kind, e.g. 14:05:09.750 becomes 14:05:09. The ToLocalTime call below
                // therefore leaves the clock values unchanged.
                DateTime lastWriteTiseldaVel = new DateTime(lastModifiedDateTime.Year, lastModifiedDateTime.Month, lastModifiedDateTime.Day, lastModifiedDateTime.Hour, lastModifiedDateTime.Minute, lastModifiedDateTime.Second, DateTimeKind.Local);
                // If the file does not exist, nothing is stamped and nothing is logged.
                if (File.Exists(location))
                {
                    File.SetLastWriteTime(location, lastWriteTiseldaVel.ToLocalTime());
                }
            }
            catch (Exception exception)
            {
                // Failures are logged with the location and the requested time but not rethrown,
                // so the write that came before still counts as successful.
                TraceFileHelper.Info("Location {0} \n DateTime{1}", location, lastModifiedDateTime);
                TraceFileHelper.Exception(exception);
            }
        }

        private static DateTime getLastWriteTimeUtc(string location)
        {
            // Converts the local write time to UTC and drops the fractional second, e.g. local
            // 14:05:09.750 at UTC+1 gives 13:05:09 UTC, so it compares equal to a whole-second
            // time set through SetLastWriteTimeUtc.
            DateTime lastWriteTimeUtc = File.GetLastWriteTime(location).ToUniversalTime();
            return new DateTime(lastWriteTimeUtc.Year, lastWriteTimeUtc.Month, lastWriteTimeUtc.Day, lastWriteTimeUtc.Hour, lastWriteTimeUtc.Minute, lastWriteTimeUtc.Second, DateTimeKind.Utc);
        }

        #endregion
    }
}
