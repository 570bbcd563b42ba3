/*
 * Keeps a process-wide registry of stores keyed by the path string passed to Initialize, and each
 * store forwards its calls to one storage medium. The StorageMedium value picks the medium when
 * the store is built. Nearly every instance method joins a repository folder and a file name with
 * Path.Combine and hands the result to that medium. Callers must run Initialize for a path before
 * GetInstance returns anything other than null for it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Objects;

namespace NorreRex.LocalStorage.LocalStorage
{
    public class BinaryStore : IDisposable
    {
        /// <summary>
        /// Static, so every caller shares it; the key must match the Initialize path exactly, since
        /// lookups use the dictionary's default string comparison.
        /// </summary>
        private static Dictionary<string, BinaryStore> mBinaryStores = new Dictionary<string, BinaryStore>();
        private readonly AbstractStorageMedium mASM;

        public static bool IsInitialized(string fileName)
        {
            if (mBinaryStores.ContainsKey(fileName))
            {
                return true;
            }
            return false;

        }

        public static void ClearStores()
        {
            mBinaryStores.Clear();
            // After this, IsInitialized returns false for every name until Initialize is called
            // again.
            mBinaryStores = new Dictionary<string, BinaryStore>();
            TraceFileHelper.Verbose("Binary Store Cleared.");

        }

        public static void Initialize(StorageMedium medium, string filePathName, int compressionLevel)
        {
            TraceFileHelper.Verbose("Binary Store - Initialize Started");
            // The store is built before the duplicate check, so its folder is created even when it
            // replaces an existing entry; the replaced instance is dropped without Dispose.
            var binaryStore = new BinaryStore(medium, filePathName, compressionLevel);

            if (mBinaryStores.ContainsKey(filePathName))
            {
                // just in case the call was made before to initialize the store. We cant have 2 with same name.
                TraceFileHelper.Verbose (string.Format ("Removing Binary Store ({0})", filePathName));
                mBinaryStores.Remove (filePathName);
            }


            // Dictionary.Add throws on a key that is already present, which is why any earlier
            // entry is removed first.
            mBinaryStores.Add(filePathName, binaryStore);
            TraceFileHelper.Verbose("Binary Store - Initialize Complete");
        }

        public static BinaryStore GetInstance(string fileName)
        {
            if (mBinaryStores.ContainsKey(fileName))
            {
                // Returns null, not an exception, for an uninitialized name, so callers must check
                // the result.
                return mBinaryStores[fileName];
            }
            else
                return null;
        }

        public BinaryStore(StorageMedium medium, string repositoryFilePath, int compressionLevel)
        {
            TraceFileHelper.Verbose("Binary Store - Constructor Started");
            // For the archive medium the path is split, so "data/cache.arc" gives directory "data"
            // and file name "cache.arc". Any other medium value treats the whole path as the
            // directory and leaves the file name null.
            if (medium == StorageMedium.BiomeArchive)
            {
                TraceFileHelper.Verbose("Binary Store - Biome Archive Medium");
                mASM = new BiomeArchiveStorageMedium
                {
                    RepositoryDirectory = Path.GetDirectoryName(repositoryFilePath),
                    RepositoryFileName = Path.GetFileName(repositoryFilePath),
                    CompressionLevel = compressionLevel
                };
            }
            else
            {
                TraceFileHelper.Verbose("Binary Store - File Storage Medium");
                mASM = new FileStorageMedium
                {
                    RepositoryDirectory = repositoryFilePath,
                    RepositoryFileName = null,
                    CompressionLevel = compressionLevel
                };
            }
            // Both branches reach this line; for the file medium the folder is the full path that
            // was passed in.
            FileSystem.BuildFolderIfMissing(mASM.RepositoryDirectory);
            TraceFileHelper.Verbose("Binary Store - Constructor Complete");
        }

        public void GetFile(string pathInRepository, string fileNameInRepository, string extractPath, string extractName)
        {
            string fileName = Path.Combine(pathInRepository, fileNameInRepository);
            string extractFileName = Path.Combine(extractPath, extractName);
            mASM.ExtractFile(fileName, extractFileName);
        }

        public byte[] GetFile(string pathInRepository, string fileNameInRepository)
        {
            byte[] filebytes = null;

            string fileName = Path.Combine(pathInRepository, fileNameInRepository);
            // A missing file yields an empty array rather than null, so a zero length is the "not
            // found" signal here.
            if (mASM.IsFilePresent(fileName))
            {
                filebytes = mASM.GetBytes(fileName);
            }
            else
                filebytes = new byte[]{};

            return filebytes;
        }

        public void Persist(string fileSystemPath, string fileNameOnFileSystem, string pathInRepository,  DateTime lastModifiedDateTime)
        {

            string fullPath = Path.Combine (fileSystemPath, fileNameOnFileSystem);
            // The repository entry reuses the file-system name; only its folder can differ.
            string pathNInRepository = Path.Combine(pathInRepository, fileNameOnFileSystem);

            mASM.PersistFile(fullPath, pathNInRepository, lastModifiedDateTime);
        }
        public string Persist(Stream inputStream, string pathInRepository, string fileNameInRepository, DateTime lastModifiedDateTime)
        {
            string pathNInRepository = Path.Combine(pathInRepository, fileNameInRepository);
            // Passes back whatever string the medium's PersistFile returns.
            return mASM.PersistFile(inputStream, pathNInRepository, lastModifiedDateTime);
        }

        public string FindFilePath(Guid _fileBlobGuid, ImageStoreFileType _fileType)
        {

            // Only the file medium can turn a guid and file type into a path; every other medium
            // gives null.
            if (mASM is FileStorageMedium)
                return (mASM as FileStorageMedium).GetFullFilePath(_fileBlobGuid, _fileType);

            return null;

        }

        public void Persist(DBBlob blob)
        {
            try
            {
                mASM.PersistFile(blob);
            }
            catch (Exception e)
            {
                // The full exception text is traced, and then the bare throw rethrows it with its
                // original stack trace.
                TraceFileHelper.Exception(e.ToString());
                throw;
            }
        }

        public bool IsFilePresentInStore(string pathInRepository, string fileNameInRepository)
        {
            string fileName = Path.Combine(pathInRepository, fileNameInRepository);
            return mASM.IsFilePresent(fileName);
        }

        public DateTime? GetFileDateTime(string pathInRepository, string fileNameInRepository)
        {
            string fileName = Path.Combine(pathInRepository, fileNameInRepository);
            // The result is nullable, so callers must handle null as well as a date.
            return mASM.GetFileDateTime(fileName);
        }

        #region IDisposable Members

        /// <summary>
        /// Nothing is released here; the medium is left as it is.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion //IDisposable Members

        #region Events


        // ReSharper disable UnusedParameter.Global
        public void ProgressDelegate(object sender, string fileName, int percent)
        // ReSharper restore UnusedParameter.Global
        {
        }

        #endregion // Events

    } //Class

} //NameSpace
