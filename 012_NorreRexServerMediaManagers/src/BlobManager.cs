using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.ServerMedia.DAOs;
using NorreRex.Objects;
using System.Data;

namespace NorreRex.ServerMedia.Managers
{
    /// <summary>
    /// This class is responsible for storing & retrieving encrypted blob data
    /// </summary>
    public class BlobManager : AbstractManager, IDisposable
    {
        private AbstractConnectionManager m_connectionManager;

        /// <summary>
        /// The DAO that retrieves and persists blobs
        /// </summary>
        private readonly DBBlobDAO m_DBBlobDAO;

        public BaseMediaStorage StorageManager;

        /// <summary>
        /// Constructor
        /// </summary>
		public BlobManager(DatabaseConfig _dbConfig)
			: base(_dbConfig)
		{
            m_connectionManager = DBFactory.GetConnectionManager((DataLayerTypes)_dbConfig.DBType);
            m_DBBlobDAO = new DBBlobDAO(m_connectionManager, _dbConfig);
		}

        /// <summary>
        /// Obtains a blob through the blob DAO.
        /// </summary>
        public DBBlob GetBlob(Guid _keySetGuid, Guid _guid, ImageStoreFileType _fileType)
        {
            return m_DBBlobDAO.Get(_keySetGuid, _guid, _fileType);
        }

        public void Delete(Guid _keySetGuid, Guid _guid, bool _deleteFromStorage)
        {
            var blob = GetBlob(_keySetGuid, _guid, ImageStoreFileType.Original);
            if (blob != null)
                Delete(blob, _deleteFromStorage, ImageStoreFileType.Original);

            var drawing = GetBlob(_keySetGuid, _guid, ImageStoreFileType.Drawing);
            if (drawing != null)
                Delete(drawing, _deleteFromStorage, ImageStoreFileType.Drawing);
        }

        public void Delete(DBBlob _blob, bool _deleteFromStorage)
        {
            if (_deleteFromStorage)
            {
                TraceFileHelper.Info("Deleting blob data {0} {1}", _blob.MediaServer, _blob.BlobPath);
                StorageManager.DeleteBlob(_blob.MediaServer, _blob.BlobPath);
            }

            m_DBBlobDAO.Delete(_blob.ClientGuid, _blob.Guid);
        }

        public void Delete(DBBlob _blob, bool _deleteFromStorage, ImageStoreFileType _imageType)
        {
            if (_deleteFromStorage)
            {
                TraceFileHelper.Info("Deleting blob {0} data {1} {2}", _imageType, _blob.MediaServer, _blob.BlobPath);
                StorageManager.DeleteBlob(_blob.MediaServer, _blob.BlobPath);
            }

            m_DBBlobDAO.Delete(_blob.ClientGuid, _blob.Guid, _imageType);
        }

        public void DeleteFromArchive(DBBlob _blob, bool _deleteFromStorage)
        {
            if (_deleteFromStorage)
            {
                TraceFileHelper.Info("Deleting blob from archive {0} data {1} {2}", _blob.RowVersion, _blob.MediaServer, _blob.BlobPath);
                StorageManager.DeleteBlob(_blob.MediaServer, _blob.BlobPath);
            }

            m_DBBlobDAO.DeleteFromArchive(_blob.ClientGuid, _blob.Guid);
        }

        /// <summary>
        /// Checks to see our archive to see if there are any blobs that were previously deleted
        /// from our server, but still exist on other servers
        /// </summary>
        /// <param name="_clientGuid">Client guid for the keyset</param>
        /// <returns>List of blob metadata (no media data)</returns>
        public List<DBBlob> GetArchivedBlobsByKeyset(Guid _clientGuid)
        {
            return m_DBBlobDAO.GetArchivedByKeyset(_clientGuid);
        }

        public List<DBBlob> GetLightBlobsByParty(Guid _partyGuid)
        {
            return m_DBBlobDAO.GetLightByParty(_partyGuid);
        }

        public DBBlob GetBlobLite(Guid _keySetGuid, Guid _guid, ImageStoreFileType _fileType)
        {
            return m_DBBlobDAO.Get(_keySetGuid, _guid, _fileType, false);
        }

        public DBBlob GetBlobLite(Guid _keySetGuid, Guid _guid, Guid _uniqueGuid, ImageStoreFileType _fileType)
        {
            return m_DBBlobDAO.Get(_keySetGuid, _guid, _uniqueGuid, _fileType, false);
        }

        public void Persist(DBBlob _blob)
        {
            m_DBBlobDAO.Persist(_blob);
        }

        public byte[] GetBlobDataLegacy(Guid _keySetGuid, Guid _blobGuid, ImageStoreFileType _fileType)
        {
            return m_DBBlobDAO.GetBlobData(_keySetGuid, _blobGuid, _fileType);
        }

        public byte[] GetBlobData(Guid _keySetGuid, Guid _blobGuid, ImageStoreFileType _fileType)
        {
            if (StorageManager == null) throw new InvalidOperationException("Must initialize the MediaStorage Manager");

            // Need the server location
            DBBlob _blob = GetBlobLite(_keySetGuid, _blobGuid, _fileType);
            return GetBlobData(_blob);
        }

        /// <summary>
        /// Loads the blob data from the blob server.
        /// </summary>
        /// <param name="_dbBlob">The blob whose data is loaded</param>
        public byte[] GetBlobData(DBBlob _dbBlob)
        {
            if (StorageManager == null) throw new InvalidOperationException("Must initialize the MediaStorage Manager");

            if (_dbBlob == null) throw new ArgumentNullException("_dbBlob", "DBBlob cannot be null");

            try
            {
                string server = _dbBlob.MediaServer;
                string path = _dbBlob.BlobPath;

                // May need to load up the blob again if we didn't get the server and path to the blob data - most likely situation this is encrypted media files
                if (string.IsNullOrEmpty(server) || string.IsNullOrEmpty(path))
                {
                    var lookup = GetBlobLite(_dbBlob.ClientGuid, _dbBlob.Guid, _dbBlob.FileType);
                    server = lookup.MediaServer;
                    path = lookup.BlobPath;
                }

                return StorageManager.GetBlobData(server, path);
            }
            catch (Exception e)
            {
                if (_dbBlob == null) TraceFileHelper.Warning("DBBlob is NULL");
                else TraceFileHelper.Warning("Failed to retrieve blob {0} UniqueGuid {1} from server {2} path {3}", _dbBlob.Guid, _dbBlob.UniqueGuid, _dbBlob.MediaServer, _dbBlob.BlobPath);
                TraceFileHelper.Exception(e);
                throw;
            }
        }

        public void PersistDBBlob(DBBlob _blob)
        {
            m_DBBlobDAO.Persist(_blob);
        }

        /// <summary>
        /// Loads the decrypted blob data
        /// </summary>
        /// <param name="_keySetGuid">The keyset guid</param>
        /// <param name="_blobGuid">The guid of the blob</param>
        /// <param name="_fileType">The file type to lookup</param>
        public byte[] GetDecryptedData(string _password, Guid _keySetGuid, Guid _blobGuid, ImageStoreFileType _fileType)
        {
            var blob = GetBlobLite(_keySetGuid, _blobGuid, _fileType);
            return GetDecryptedData(blob, _password);
        }

        /// <summary>
        /// Loads the decrypted blob data
        /// </summary>
        /// <param name="_dbBlob">The DBBlob containing all of the data</param>
        public byte[] GetDecryptedData(DBBlob _dbBlob, string _password)
        {
            byte[] data = GetBlobData(_dbBlob);
            RijndaelManaged rijAlg = EncryptionHelper.GetProvider(_password, NorreRex.Security.CryptoByte.StaticIV);

            using (var fileStream = new MemoryStream(data))
            {
                using (CryptoStream cryptoStream = new CryptoStream(fileStream, rijAlg.CreateDecryptor(), CryptoStreamMode.Read))
                {
                    return cryptoStream.ReadToEnd(); 
                }
            }
        }

        /// <summary>
        /// Loads the decrypted blob data
        /// </summary>
        /// <param name="_dbBlob">The DBBlob containing all of the data</param>
        [Obsolete("Please use GetDecryptedData instead.")]
        public string GetDecryptedDataString(DBBlob _dbBlob, string _password)
        {
            string path = _dbBlob.FullPath;
            string b64String = null;
            if (!File.Exists(path))
            {
                byte[] a = GetBlobData(_dbBlob.ClientGuid, _dbBlob.Guid, _dbBlob.FileType);
                if (a != null)
                    b64String = Convert.ToBase64String(a);
            }
            else
            {
                RijndaelManaged rijAlg = EncryptionHelper.GetProvider(_password, NorreRex.Security.CryptoByte.StaticIV);

                using (FileStream fileStream = new FileStream(path, FileMode.Open))
                {
                    using (var cryptoStream = new CryptoStream(fileStream, rijAlg.CreateDecryptor(), CryptoStreamMode.Read))
                    {
                        b64String = Convert.ToBase64String(cryptoStream.ReadToEnd());
                    }
                }
            }
            return b64String;
        }

        /// <summary>
        /// Encrypt the blob data, upload it to the media storage and persist the DBBlob to the DB
        /// </summary>
        /// <param name="_dbBlob">The blob to persist</param>
        /// <returns>True if persisted correctly, otherwise false</returns>
        /// <remarks>
        /// This will first encrypt the blob data provided in the DBBlob.BlobData property into
        /// a temporary file, store that file in the media storage and delete it.  The blob data is
        /// then cleared and the DBBlob is persisted to the DB.
        /// </remarks>
        public bool PersistUnencryptedDBBlob(DBBlob _dbBlob, string _password)
        {
            if (_dbBlob.UniqueGuid == Guid.Empty)
            {
                TraceFileHelper.Warning("UniqueGuid was empty for DBBlob Guid {0}", _dbBlob.Guid);
                return false;
            }

            if (StorageManager == null)
            {
                TraceFileHelper.Warning("StorageManager == null");
                return false;
            }

            TraceFileHelper.Verbose("Processing blob with UniqueGuid {0}", _dbBlob.UniqueGuid);

            string procFile = Path.Combine(Path.Combine(FileSystem.GetApplicationPath(), "Temp"), Guid.NewGuid().ToString());

            // Write the file out to disk so we can encrypt it and upload it from the disk
            if (_dbBlob.BlobData != null)
            {
                using (var fileStream = new MemoryStream(_dbBlob.BlobData))
                {
                    MediaEncryptionHelper.EncryptAndSave(fileStream, procFile, _password, NorreRex.Security.CryptoByte.StaticIV);
                    TraceFileHelper.Debug("Encrypted blob with UniqueGuid {0}", _dbBlob.UniqueGuid);
                }
            }
            else
            {
                TraceFileHelper.Warning("BlobData was null for DBBlob Guid {0}, UniqueGuid {1}", _dbBlob.Guid, _dbBlob.UniqueGuid);
                return false;
            }

            // Blob size not set, check size of file
            if (_dbBlob.BlobSize == 0)
            {
                var fi = new FileInfo(procFile);
                _dbBlob.BlobSize = fi.Length;
            }

            TraceFileHelper.Debug("Uploading blob with UniqueGuid {0} of size {1}", _dbBlob.UniqueGuid, _dbBlob.BlobSize);

            // Store our blob data in the media storage framework, we already preset MediaServer and BlobPath
            StorageManager.StoreBlobData(procFile, _dbBlob.MediaServer, _dbBlob.BlobPath);

            // Remove the encrypted file now that it's stored at the remote server
            File.Delete(procFile);

            // WE no longer need the blob data - zero it out and save the DBBlob
            _dbBlob.BlobData = null;
            _dbBlob.RawBlobData = null;

            TraceFileHelper.Verbose("Persisting blob with UniqueGuid {0}", _dbBlob.UniqueGuid);
            Persist(_dbBlob);

            TraceFileHelper.Verbose("Finished processing blob with UniqueGuid {0}", _dbBlob.UniqueGuid);

            return true;
        }

        /// <summary>
        /// Creates a blob pointer to link records.
        /// </summary>
        /// <param name="_dbbDrawing">The drawing blob</param>
        /// <param name="_dbbOrig">The orginal blob</param>
        /// <param name="_deviceId">The device id of the device that created the BlobPointer</param>
        /// <returns>Returns a Blob Pointer, or null if we do not have a drawing or orginal pointer</returns>
        public static BlobPointer BuidNewBlobPointer(DBBlob _dbbDrawing, DBBlob _dbbOrig, string _deviceId, Guid _userGuid)
        {
            BlobPointer pointer = null;

            //Create Location Pointer
            if (_dbbDrawing != null) { pointer = new BlobPointer(_dbbDrawing); }
            else if (_dbbOrig != null) { pointer = new BlobPointer(_dbbOrig); }
            else { return null; }

            pointer.CreatedByDeviceId = _deviceId;
            pointer.LastModifiedByDeviceId = _deviceId;
            pointer.CreatedBySystemUserGuid = _userGuid;
            pointer.LastModifiedBySystemUserGuid = _userGuid;
            pointer.HasEverBeenPersisted = true;
            pointer.MediaSource = MediaSource.FromMobileDevice;

            //Check hashes
            if (_dbbDrawing != null && !String.IsNullOrEmpty(_dbbDrawing.BlobPath))
            {
                pointer.DrawingHash = GetFileHash(_dbbDrawing.BlobPath);
            }

            if (_dbbOrig != null && !String.IsNullOrEmpty(_dbbOrig.FullPath))
            {
                pointer.OriginalHash = GetFileHash(_dbbOrig.BlobPath);
            }

            return pointer;
        }

        /// <summary>
        /// Get MD5 hash for given path
        /// </summary>
        /// <param name="_path">The path to file to be hashed</param>
        public static string GetFileHash(string _path)
        {
            using (MD5 md5 = MD5.Create())
            {
                using (var stream = File.OpenRead(_path))
                {
                    return BitConverter.ToString(md5.ComputeHash(stream));
                }
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            if (m_DBBlobDAO != null)
                m_DBBlobDAO.Dispose();

            if (m_connectionManager != null)
            {
                m_connectionManager.Dispose();
                m_connectionManager = null;
            }
        }

        #endregion

        public ulong? GetLatestRowVer(Guid _keysetGuid)
        {
            return m_DBBlobDAO.GetLatestRowVer(_keysetGuid);
        }

        public List<DBBlob> GetBlobsOverRowVer(Guid _keysetGuid, ulong? _version)
        {
            return m_DBBlobDAO.GetBlobsOverRowVer(_keysetGuid, _version);
        }

        public void Rollback(IDbTransaction _transaction, Guid _clientGuid, ulong? _version)
        {
            TraceFileHelper.Info("Rolling back Media...");
            m_DBBlobDAO.Rollback(_transaction, _clientGuid, _version);
        }

        public bool IsPathReferenced(DBBlob _dbBlob)
        {
            int originalCount = m_DBBlobDAO.GetCountUsingFilePath(_dbBlob.BlobPath);
            int archiveCount = m_DBBlobDAO.GetCountUsingFilePathArchive(_dbBlob.BlobPath);
            return archiveCount > 0 && originalCount > 0;
        }
    }
}
