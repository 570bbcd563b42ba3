/*
 * Adapts a lazily opened BiomeArchive, a pair of files (a ".fat" index and a ".data" file) whose
 * names come from RepositoryDirectory and RepositoryFileName, to the AbstractStorageMedium
 * operations. Each write overload ends in the archive's PersistFile, passing a ushort file type
 * (UNKNOWN unless the caller supplies one) and the ForceInsert flag. Reads go through the
 * archive's GetFile and Exists. The archive is opened on the first call that needs it and kept, so
 * the repository location and Readonly must be set before that call; Dispose releases it. Most
 * members log an exception through TraceFileHelper and rethrow it unchanged.
 */
using System;
using System.Drawing;
using System.IO;
using NorreRex;
using NorreRex.Helpers;
using NorreRex.Objects;

namespace NorreRex.LocalStorage.LocalStorage
{
    /// <summary>
    /// Storage medium based on Tar algorithm.
    /// </summary>
    internal class BiomeArchiveStorageMedium : AbstractStorageMedium
    {
        #region Fields

        /// <summary>
        /// The archive shared by every member; it stays null until getArchive first runs and is
        /// then reused for the life of this object.
        /// </summary>
        private BiomeArchive mBiomeArchive;

        #endregion

        #region Properties

        ///<summary>
        ///</summary>
        ///<value></value>
        public bool ForceInsert { get; set; }

        ///<summary>
        ///</summary>
        ///<value></value>
        public bool Readonly { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Builds the index path from the same directory and base name with the extension replaced,
        /// e.g. "C:\repo\maps.bra" gives "C:\repo\maps.fat".
        /// </summary>
        private string getFATFileName(string filePath)
        {
            string dir = Path.GetDirectoryName(filePath);
            string nme = Path.GetFileNameWithoutExtension(filePath);
            return Path.Combine(dir, nme + ".fat");
        }

        /// <summary>
        /// Builds the companion data path the same way, e.g. "C:\repo\maps.bra" gives
        /// "C:\repo\maps.data"; openOrCreate always uses the two together.
        /// </summary>
        private string getDataFileName(string filePath)
        {
            string dir = Path.GetDirectoryName(filePath);
            string nme = Path.GetFileNameWithoutExtension(filePath);
            return Path.Combine(dir, nme + ".data");
        }

        public override void FillStream(Stream stream, string pathInRepository)
        {
        }

        /// <summary>
        /// Gets the archive.
        /// </summary>
        /// <returns></returns>
        private BiomeArchive getArchive()
        {
            // The first access opens or creates the archive from the repository path. Later
            // changes to RepositoryDirectory, RepositoryFileName or Readonly do not affect an
            // archive that is already open.
            if (mBiomeArchive == null)
            {
                mBiomeArchive = openOrCreate(getRepositoryFilePathName());
            }
            return mBiomeArchive;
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
                // Returns the repository path it was given, because the entry is addressed by that
                // name. lastModifiedDateTime is not passed to the archive, which matches
                // GetFileDateTime always returning null.
                getArchive().PersistFile(stream, pathInRepository, (ushort)BiomeArchive.FileType.UNKNOWN, ForceInsert);
                return pathInRepository;
            }
            catch(Exception exception)
            {
                TraceFileHelper.Exception(exception);
                throw;
            }
        }

        /// <summary>
        /// From the contained archive - get the filetype of the file specified.
        /// </summary>
        /// <param name="_pathInRepository"></param>
        /// <returns></returns>
        public BiomeArchive.FileType GetFatFileType(string _pathInRepository)
        {
            // The archive keeps the type as a raw ushort. Casting it back yields the enum, and a
            // stored number with no named member passes through as that number.
            return (BiomeArchive.FileType)getArchive().GetFATFileType(_pathInRepository);
        }

        /// <summary>
        /// Persist file to archive with specified FileType.
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="pathInRepository"></param>
        /// <param name="fileType"></param>
        /// <param name="lastModifiedDateTime"></param>
        public override void PersistFile(Stream stream, string pathInRepository, BiomeArchive.FileType fileType, DateTime lastModifiedDateTime)
        {
            try
            {
                // The enum is narrowed to ushort, the form the archive stores and the form
                // GetBitmap switches on when reading the entry back.
                getArchive().PersistFile(stream, pathInRepository, (ushort)fileType, ForceInsert);
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
                throw;
            }
        }

        public void Progress(object sender, string text, int i)
        {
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
                string fileName = Path.GetFileName(pathInRepository);
                FileInfo tempFile = new FileInfo(Path.Combine(FileSystem.GetTempPath(), fileName));
                FileSystem.WriteFile(data, tempFile);
                getArchive().PersistFile(data, pathInRepository, (ushort)BiomeArchive.FileType.UNKNOWN, ForceInsert);
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
                throw;
            }
        }

        /// <summary>
        /// Persist file to archive with specified filetype.
        /// </summary>
        /// <param name="_data"></param>
        /// <param name="_nameInRepository"></param>
        /// <param name="_fileType"></param>
        /// <param name="_lastModifiedDateTime"></param>
        public override void PersistFile(byte[] _data, string _nameInRepository, BiomeArchive.FileType _fileType, DateTime _lastModifiedDateTime)
        {
            try
            {
                // Same as the stream overload but for an in-memory buffer with a caller-chosen
                // type; the timestamp argument is not stored.
                getArchive().PersistFile(_data, _nameInRepository, (ushort)_fileType, ForceInsert);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
        }

        ///<summary>
        /// Persists raw data to the archive.
        ///</summary>
        ///<param name="_data"></param>
        ///<param name="_nameInRepository"></param>
        public override void PersistData(byte[] _data, string _nameInRepository)
        {
            try
            {
                // Raw data is stored like any other entry, under the UNKNOWN type and with the
                // same ForceInsert behaviour.
                getArchive().PersistFile(_data, _nameInRepository, (ushort)BiomeArchive.FileType.UNKNOWN, ForceInsert);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// Persists a DBBlob object to the archived file.
        /// </summary>
        /// <param name="_blob">The _blob.</param>
        public override void PersistFile(DBBlob _blob)
        {
            try
            {
                // A null blob or null RawBlobData only logs a warning and returns without
                // throwing. An empty Base64 string decodes to zero bytes, and that empty entry is
                // still persisted.
                if (_blob != null && _blob.RawBlobData != null)
                {
                    // The entry name is the Guid's string form followed directly by Extension,
                    // e.g. a Guid plus ".png" gives "<guid>.png".
                    string fileName = _blob.Guid + _blob.Extension;

                    // Malformed Base64 throws a FormatException here, which the catch below logs
                    // and rethrows.
                    byte[] bytes = Convert.FromBase64String(_blob.RawBlobData);

                    getArchive().PersistFile(bytes, fileName, (ushort) BiomeArchive.FileType.UNKNOWN, ForceInsert);
                }
                else
                {
                    if (_blob == null) TraceFileHelper.Warning("Received null Blob");
                    else if (_blob.RawBlobData == null) TraceFileHelper.Warning($"Blob data not found for {_blob.Guid}");
                }
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
                throw;
            }
        }

        /// <summary>
        /// Opens the or create.
        /// </summary>
        /// <param name="repositoryFilePath">The repository file path.</param>
        /// <returns></returns>
        private BiomeArchive openOrCreate(string repositoryFilePath)
        {
            string filename = getFATFileName(repositoryFilePath);
            string datafilename = getDataFileName(repositoryFilePath);

            // Only the index file decides whether an existing archive is opened. Readonly is
            // passed only on this path; a newly created archive does not receive it.
            if (File.Exists(filename))
            {
                return new BiomeArchive(filename, datafilename, Readonly);
            }
            // Makes sure the target folder exists before CreateArchive writes both new files.
            FileSystem.BuildFolderIfMissing(repositoryFilePath);
            return BiomeArchive.CreateArchive(filename, datafilename);
        }

        /// <summary>
        /// Persists the file as a MemoryStream added to the Archive.
        /// </summary>
        /// <param name="pathOnSystem">The path on system.</param>
        /// <param name="pathInRepository">The path in repository.</param>
        public override void PersistFile(string pathOnSystem, string pathInRepository, DateTime lastModifiedDateTime)
        {
            FileStream stream = null;

            try
            {
                BiomeArchive archive = getArchive();
                // FileMode.Open throws if the source file does not exist. The finally block
                // disposes the stream whether or not persisting succeeds, so the source file is
                // not left open.
                stream = File.Open(pathOnSystem, FileMode.Open);
                archive.PersistFile(stream, pathInRepository, (ushort)BiomeArchive.FileType.UNKNOWN, ForceInsert);
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
                throw;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }

        /// <summary>
        /// Extracts the file.
        /// </summary>
        /// <param name="pathInRepository">The path in repository.</param>
        /// <param name="pathOnSystem">The path on system.</param>
        public override void ExtractFile(string pathInRepository, string pathOnSystem)
        {
            try
            {
                // The entry is read whole into memory, then the destination folder is created if
                // needed before the bytes are written out.
                byte[] data = getArchive().GetFile(pathInRepository);
                FileSystem.BuildFolderIfMissing(pathOnSystem);
                FileSystem.WriteFile(data, new FileInfo(pathOnSystem));
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
                throw;
            }
        }

        /// <summary>
        /// Gets the bytes.
        /// </summary>
        /// <param name="pathInRepository">The path in repository.</param>
        /// <returns></returns>
        public override byte[] GetBytes(string pathInRepository)
        {
            string tempFilePathName = null;

            try
            {
                string fileName = Path.GetFileName(pathInRepository);
                // An entry that is absent returns null instead of throwing. A present entry takes
                // a round trip through a temp file named after the last segment of the repository
                // path, e.g. "tiles/a/b.png" goes to "<temp>/b.png".
                if (IsFilePresent(pathInRepository))
                {
                    tempFilePathName = Path.Combine(FileSystem.GetTempPath(), fileName);
                    ExtractFile(pathInRepository, tempFilePathName);
                    return FileSystem.ReadFile(tempFilePathName);
                }

                return null;
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
                throw;
            }
            finally
            {
                // The temp file is deleted whether reading succeeded or threw, and only if
                // extraction got as far as creating it.
                if (tempFilePathName != null && File.Exists(tempFilePathName))
                {
                    File.Delete(tempFilePathName);
                }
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
                // Presence is decided by the archive's own index, not by anything on disk.
                return getArchive().Exists(pathInRepository);
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
                throw;
            }

        }

        private string getRepositoryFilePathName()
        {
            // Only the directory and base name of this path are used, because getFATFileName and
            // getDataFileName replace its extension.
            return Path.Combine(RepositoryDirectory, RepositoryFileName);
        }

        /// <summary>
        /// Helper method to return a bitmap of the requested blob from the archive.
        /// </summary>
        /// <param name="pathInRepository"></param>
        /// <returns></returns>
        public override Bitmap GetBitmap(string pathInRepository)
        {
            MemoryStream stream = null;

            try
            {
                BiomeArchive archive = getArchive();
                // Starts as UNKNOWN and is overwritten through the ref parameter with the type
                // stored for the entry.
                ushort type = (ushort) BiomeArchive.FileType.UNKNOWN;
                byte[] data = archive.GetFile(pathInRepository, ref type);

                // Image-like types decode their bytes into a bitmap. COLOR_FILL entries hold a
                // 32-bit colour and become a 1x1 bitmap. Any other stored type falls out of the
                // switch and returns null.
                switch (type)
                {
                        // Tiff or other
                    case (ushort) BiomeArchive.FileType.UNKNOWN:
                    case (ushort) BiomeArchive.FileType.MapTile:
                    case (ushort) BiomeArchive.FileType.Bitmap:
                    case (ushort) BiomeArchive.FileType.VECTOR_BACKGROUND:
                    case (ushort) BiomeArchive.FileType.VECTOR_THUMBNAIL:
                        {
                            if (data == null)
                            {
                                // An image-type entry with no data leaves the switch and ends in
                                // the null return below.
                                break;
                            }
                            // The stream is declared outside the try so the finally block can also
                            // dispose it. Disposing a MemoryStream a second time has no effect.
                            using (stream = new MemoryStream(data))
                            {
                                return FoundationImageHelper.BitmapFromStream(stream);
                            }
                        }
                    case (ushort) BiomeArchive.FileType.COLOR_FILL:
                        {
                            // Reads the first four bytes in machine byte order. Data shorter than
                            // four bytes, or null, throws here and is logged and rethrown.
                            int colourValue = BitConverter.ToInt32(data, 0);
                            return FoundationImageHelper.CreateBitmap(1, 1, colourValue);
                        }
                }
                return null;
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
                throw;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }

        public override void Dispose()
        {
            // Releases the archive only if some call opened it; Dispose never opens one itself.
            if (mBiomeArchive != null)
            {
                mBiomeArchive.Dispose();
            }
        }

        public override void Sort()
        {
            // Opens the archive if needed, then sorts it in memory.
            getArchive().SortInMemory();
        }

        /// <summary>
        /// Gets the file date time.
        /// </summary>
        /// <param name="pathInRepository">The path in repository.</param>
        /// <returns></returns>
        public override DateTime? GetFileDateTime(string pathInRepository)
        {
            // Always null, because none of the persist overloads here give the archive a
            // modification time.
            return null;
        }
        #endregion
    }
}
