#region Imports

using System;
using System.Drawing;
using System.IO;
using System.Text;

using NorreRex.Helpers;
using NorreRex.Objects;

#endregion

namespace NorreRex.LocalStorage.LocalStorage
{
    /// <summary>
    /// The AbstractStorageMedium exposes a small number of important features
    /// for basic disk access.  This ensures that any class inheriting this
    /// one will have the corresponding methods.
    /// </summary>
    public abstract class AbstractStorageMedium : IDisposable
    {
        /// <summary>
        /// Uses the provided stream to persist data to the specified path
        /// within the repository.
        /// </summary>
        /// <param name="stream">The stream to persist to the store.</param>
        /// <param name="pathInRepository">The file qualified path to
        /// be stored in.</param>
        /// <param name="lastModifiedDateTime">The last modified date time
        ///  if the file was synchronized.</param>
        public abstract string PersistFile(Stream stream, string pathInRepository,  DateTime lastModifiedDateTime);

        /// <summary>
        /// Uses the provided stream to persist data to the specified path
        /// within the repository.
        /// </summary>
        /// <param name="stream">The data to persist to the store.</param>
        /// <param name="pathInRepository">The file qualified path to
        /// be stored in.</param>
        /// <param name="fileType">The underlying file type for the file.</param>
        /// <param name="lastModifiedDateTime">The last modified date time
        ///  if the file was synchronized.</param>
        public abstract void PersistFile(Stream stream, string pathInRepository, BiomeArchive.FileType fileType, DateTime lastModifiedDateTime);

        /// <summary>
        /// Uses the provided Data Blob Object to persist data to the specified path
        /// within the repository.
        /// </summary>
        /// <param name="blob">Data containing the blob, filename, file type and 
        /// last modified and sync date to persist to the store.</param>
        public abstract void PersistFile(DBBlob blob);

        /// <summary>
        /// Uses the provided byte array to persist data to the specified path
        /// within the repository.
        /// </summary>
        /// <param name="data">array of bytes to persist to the store.</param>
        /// <param name="pathInRepository">The file qualified path to
        /// be stored in.</param>
        /// <param name="lastModifiedDateTime">The last modified date time
        ///  if the file was synchronized.</param>
        public abstract void PersistFile(byte[] data, string pathInRepository, DateTime lastModifiedDateTime);

        /// <summary>
        /// Uses the provided stream to persist data to the specified path
        /// within the repository.
        /// </summary>
        /// <param name="data">The data to persist to the store.</param>
        /// <param name="pathInRepository">The file qualified path to
        /// be stored in.</param>
        /// <param name="fileType">The underlying file type for the file.</param>
        /// <param name="lastModifiedDateTime">The last modified date time
        /// if the file was synchronized.</param>
        public abstract void PersistFile(byte[] data, string pathInRepository, BiomeArchive.FileType fileType, DateTime lastModifiedDateTime);

        /// <summary>
        /// Adds a local file to the specified path within the repository
        /// </summary>
        /// <param name="pathOnSystem">A fully qualified path name on the local disk.</param>
        /// <param name="pathInRepository">A fully qualified path name in the repository.</param>
        /// <param name="lastModifiedDateTime">The last modified date time
        /// if the file was synchronized.</param>
        public abstract void PersistFile(string pathOnSystem, string pathInRepository, DateTime lastModifiedDateTime);

        /// <summary>
        /// Persist an array of bytes located in some other storage
        /// medium to this one, under the name specified.
        /// </summary>
        /// <param name="data">A pointer to an array of bytes.</param>
        /// <param name="nameInRepository">The name presented within the
        ///  repository as the file name.</param>
        public abstract void PersistData(byte[] data, string nameInRepository);

        /// <summary>
        /// Hydrate a stream from a storage medium.
        /// </summary>
        /// <param name="stream">The pre-allocated stream.</param>
        /// <param name="pathInRepository">The identifying path to the file.</param>
        public abstract void FillStream(Stream stream, string pathInRepository);


        /// <summary>
        /// Retrieves the specified file's bytes from the repository.
        /// </summary>
        /// <param name="pathInRepository">The fully qualified path within the
        /// repository.</param>
        /// <returns>An array of bytes corresponding to the file on disk in
        /// the repository.</returns>
        public abstract byte[] GetBytes(string pathInRepository);

        /// <summary>
        /// Extract a file to a physical location on disk.
        /// </summary>
        /// <param name="pathInRepository">A fully qualified logical file path
        /// within the repository.</param>
        /// <param name="pathOnSystem">A fully qualified path where the file
        /// will be extracted to.</param>
        public abstract void ExtractFile(string pathInRepository, string pathOnSystem);

        /// <summary>
        /// Determines if the queried repository path exists.
        /// </summary>
        /// <param name="pathInRepository">A fully qualified path within the
        /// repository.</param>
        /// <returns>A boolean value indicating whether the path exists or not.</returns>
        public abstract bool IsFilePresent(string pathInRepository);

        /// <summary>
        /// Resort a fat archive in base-4 for disk access speed.
        /// </summary>
        public abstract void Sort();

        /// <summary>
        /// Gets an instance of a bitmap based on the pathInRepository.
        /// </summary>
        /// <param name="pathInRepository">The file path of the bitmap to request.</param>
        /// <returns>A corresponding instance of the bitmap system type.</returns>
        public virtual Bitmap GetBitmap(string pathInRepository)
        {
            // A stream that comes back empty means the file is missing or has no content and gives
            // null. Errors are logged and then rethrown.
            try
            {
                using (var _stream = new MemoryStream())
                {
                    this.FillStream(_stream, pathInRepository);
                    if (_stream.Length > 0)
                    {
                        _stream.Position = 0;
                        return FoundationImageHelper.CreateBitmap(_stream);
                    }
                }
                return null;
            }
            catch (Exception _exc)
            {
                TraceFileHelper.Exception(_exc);
                throw;
            }
        }

        /// <summary>
        /// Gets an instance of an integer using reasonable deconstruction for a specified file.
        /// </summary>
        /// <param name="pathInRepository">The file path for the integer.</param>
        /// <returns>An integer marshaled from the appropriate byte recipe.</returns>
        public virtual int? getInt(string pathInRepository)
        {
            try
            {
                var _data = GetBytes(pathInRepository);
                // Only an entry of exactly 4 bytes is read as an int; anything else is treated as
                // absent and gives null. The bytes are in the machine's BitConverter byte order,
                // the same order persistInt writes.
                if (_data != null && _data.Length == 4)
                {
                    return System.BitConverter.ToInt32(_data, 0);
                }
                return null;
            }
            catch(Exception _exc)
            {
                TraceFileHelper.Exception(_exc);
                throw;
            }
        }

        /// <summary>
        /// Gets an instance of a double using reasonable deconstruction for a specified string file.
        /// </summary>
        /// <param name="pathInRepository">The file path for the double.</param>
        /// <returns>A double marshaled from the appropriate byte recipe.</returns>
        public virtual double? getDouble(string pathInRepository)
        {
            try
            {
                var _data = GetBytes(pathInRepository);
                // Only an entry of exactly 8 bytes is read as a double; any other length gives
                // null.
                if (_data != null && _data.Length == 8)
                {
                    return System.BitConverter.ToDouble(_data, 0);
                }
                return null;
            }
            catch (Exception _exc)
            {
                TraceFileHelper.Exception(_exc);
                throw;
            }
        }

        /// <summary>
        /// Gets an instance of a string using reasonable deconstruction for a specified string file.
        /// </summary>
        /// <param name="pathInRepository">The file path for the string.</param>
        /// <returns>A string marshaled from the appropriate byte recipe.</returns>
        public virtual string getString(string pathInRepository)
        {
            try
            {
                var _data = GetBytes(pathInRepository);
                // Any non-null byte array is decoded as UTF-8, so an empty entry gives an empty
                // string rather than null.
                if (_data != null)
                {
                    return Encoding.UTF8.GetString(_data, 0, _data.Length);
                }
                return null;
            }
            catch (Exception _exc)
            {
                TraceFileHelper.Exception(_exc);
                throw;
            }
        }
        /// <summary>
        /// Persists a string as UTF-8 bytes under the specified path.
        /// </summary>
        /// <param name="strVal">The string to persist.</param>
        /// <param name="pathInRepository">The file path for the string.</param>
        public virtual void persistString(string strVal, string pathInRepository)
        {
            try
            {
                // A null string makes GetBytes throw, which is logged and then rethrown.
                var _data = System.Text.Encoding.UTF8.GetBytes(strVal);
                this.PersistData(_data, pathInRepository);
            }
            catch (Exception _exc)
            {
                TraceFileHelper.Exception(_exc);
                throw;
            }
        }
        /// <summary>
        /// The 4 bytes written here are the ones getInt reads back.
        /// </summary>
        public virtual void persistInt(int intVal, string pathInRepository)
        {
            try
            {
                var _data = System.BitConverter.GetBytes(intVal);
                this.PersistData(_data, pathInRepository);
            }
            catch (Exception _exc)
            {
                TraceFileHelper.Exception(_exc);
                throw;
            }
        }
        /// <summary>
        /// The 8 bytes written here are the ones getDouble reads back.
        /// </summary>
        public virtual void persistDouble(double dblVal, string pathInRepository)
        {
            try
            {
                var _data = System.BitConverter.GetBytes(dblVal);
                this.PersistData(_data, pathInRepository);
            }
            catch (Exception _exc)
            {
                TraceFileHelper.Exception(_exc);
                throw;
            }
        }

        /// <summary>
        /// The Compression Level to used based on the zlib
        /// compression libraries.
        /// </summary>
        public int CompressionLevel { get; set; }

        /// <summary>
        /// The Directory path on the device where the archive or
        /// media file resides
        /// </summary>
        public string RepositoryDirectory { get; set; }

        /// <summary>
        /// The filename of the archive or medium.
        /// </summary>
        public string RepositoryFileName { get; set; }

        /// <summary>
        /// Gets the last modified time and date for a file,
        /// corresponding to the last time it was persisted.
        /// </summary>
        /// <param name="pathInRepository">Database path where this
        /// file is stored.</param>
        /// <returns>Nullable DateTime object.</returns>
        public abstract DateTime? GetFileDateTime(string pathInRepository);

        /// <summary>
        /// Release all resources currently affiliated with
        /// this instance.
        /// </summary>
        public abstract void Dispose();
    }
}
