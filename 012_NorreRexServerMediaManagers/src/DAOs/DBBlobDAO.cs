/*
 * Keeps blob records of client keysets in a DBBlob table and moves removed ones into an archive
 * table of the same shape, creating both tables on construction when absent. Every read goes
 * through Select, which rebuilds each DBBlob from its compressed serialized Data column, stamps it
 * with the row's RowVer and optionally attaches the BlobData bytes. Statements get their
 * parameters from Parameters, which chooses each parameter's type from the runtime type of its
 * value. RowVer acts as a change counter per keyset: callers can read the newest value, fetch rows
 * written after a given one, or delete those rows inside their own transaction. The instance owns
 * its data layer and releases it on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Enums;
using NorreRex.Objects;

namespace NorreRex.ServerMedia.DAOs
{
    /// <summary>
    /// Blob metadata in the DBBlob table: the columns looked up on, the DBBlob itself as a
    /// compressed QueuedObject (without its bytes) and, for legacy blobs, the bytes in BlobData.
    /// Deleted blobs are kept in DBBlobArchive. Every persist gives the row a new RowVer.
    /// </summary>
    public class DBBlobDAO : IDisposable
    {
        private const string TABLE_NAME = "DBBlob";
        private const string ARCHIVE_TABLE_NAME = "DBBlobArchive";

        /// <summary>
        /// Placeholders are the table name, the identity type used for RowVer and the large binary
        /// type used for both Data and BlobData, so the database assigns RowVer on insert.
        /// </summary>
        private const string CREATE_TABLE = @"
            CREATE TABLE [{0}] (
                [RowVer] {1},
                [ClientGuid] nvarchar(50) NOT NULL,
                [Guid] nvarchar(50) NOT NULL,
                [UniqueGuid] nvarchar(50) NOT NULL,
                [FileType] int NOT NULL,
                [PersistSourceGuid] nvarchar(50) NULL,
                [BlobPath] nvarchar(512) NULL,
                [Data] {2} NOT NULL,
                [BlobData] {2} NULL)";

        /// <summary>
        /// RowVer is left out so inserts and archive copies let the target table assign its own
        /// identity value; an archived row therefore gets a new RowVer from the archive table.
        /// </summary>
        private const string COLUMNS = "[ClientGuid],[Guid],[UniqueGuid],[FileType],[PersistSourceGuid],[BlobPath],[Data],[BlobData]";

        private AbstractDataLayer m_dataLayer;

        public DBBlobDAO(AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig)
        {
            // The data layer is bound to the DBBlob table name but is also used for every
            // statement on the archive table.
            m_dataLayer = DBFactory.GetDataLayer(_connectionManager, _dbConfig, TABLE_NAME);
            foreach (string table in new[] { TABLE_NAME, ARCHIVE_TABLE_NAME })
            {
                if (!m_dataLayer.TableExists(table))
                    m_dataLayer.ExecuteSQL(string.Format(CREATE_TABLE, table, m_dataLayer.GetIdentityDataType(), m_dataLayer.GetLargeBinaryDataType()));
            }
        }

        private DBParameterList Parameters(params object[] _nameValues)
        {
            DBParameterList pl = new DBParameterList(m_dataLayer.ParameterManager);
            for (int i = 0; i < _nameValues.Length; i += 2)
            {
                object value = _nameValues[i + 1];
                // Guids and strings go as text up to 512 characters, ulong is converted to long
                // unchecked, null is sent as a null binary, and anything else, such as the
                // ImageStoreFileType enum, goes through Convert.ToInt32.
                if (value is Guid || value is string) pl.Add((string)_nameValues[i], 512, value.ToString());
                else if (value is ulong) pl.Add((string)_nameValues[i], DataType.Long, (long)(ulong)value);
                else if (value is byte[] || value == null) pl.AddNullableBinary((string)_nameValues[i], (byte[])value);
                else pl.Add((string)_nameValues[i], DataType.Int, Convert.ToInt32(value));
            }
            return pl;
        }

        /// <summary>
        /// _top and _limit are pasted into the SQL as they are, so either a TOP or a LIMIT clause
        /// can cap the rows; ordering by RowVer descending puts the newest row first.
        /// </summary>
        private List<DBBlob> Select(string _table, string _where, DBParameterList _pl, bool _withData, string _top = "", string _limit = "", IDbTransaction _transaction = null)
        {
            string sql = string.Format("SELECT {0} [RowVer],[Data]{1} FROM [{2}] WHERE {3} ORDER BY [RowVer] DESC {4}",
                _top, _withData ? ",[BlobData]" : "", _table, _where, _limit);
            List<DBBlob> result = new List<DBBlob>();
            using (DataSet ds = _transaction == null ? m_dataLayer.GetDataSet(sql, _pl) : m_dataLayer.GetDataSet(_transaction, sql, _pl))
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Deserialized with compression on, matching SerializeToBytes(true) in
                    // Persist.
                    DBBlob blob = QueuedObject.DeserializeAndGetObject<DBBlob>(StaticRowHandler.GetBinary(dr, "Data"), true);
                    blob.RowVersion = (ulong)StaticRowHandler.GetLong(dr, "RowVer");
                    if (_withData)
                        blob.BlobData = StaticRowHandler.GetBinary(dr, "BlobData");
                    result.Add(blob);
                }
            }
            return result;
        }

        /// <summary>
        /// Shorthand that always loads the blob bytes.
        /// </summary>
        public DBBlob Get(Guid _keySetGuid, Guid _guid, ImageStoreFileType _fileType)
        {
            return Get(_keySetGuid, _guid, _fileType, true);
        }

        public DBBlob Get(Guid _keySetGuid, Guid _guid, ImageStoreFileType _fileType, bool _withData)
        {
            List<DBBlob> list = Select(TABLE_NAME, "[ClientGuid] = @ClientGuid AND [Guid] = @Guid AND [FileType] = @FileType",
                Parameters("@ClientGuid", _keySetGuid, "@Guid", _guid, "@FileType", _fileType), _withData);
            // Select orders newest first, so this is the latest matching row, or null when none
            // matches.
            return list.Count > 0 ? list[0] : null;
        }

        public DBBlob Get(Guid _keySetGuid, Guid _guid, Guid _uniqueGuid, ImageStoreFileType _fileType, bool _withData)
        {
            List<DBBlob> list = Select(TABLE_NAME, "[ClientGuid] = @ClientGuid AND [Guid] = @Guid AND [UniqueGuid] = @UniqueGuid AND [FileType] = @FileType",
                Parameters("@ClientGuid", _keySetGuid, "@Guid", _guid, "@UniqueGuid", _uniqueGuid, "@FileType", _fileType), _withData);
            return list.Count > 0 ? list[0] : null;
        }

        public byte[] GetBlobData(Guid _keySetGuid, Guid _blobGuid, ImageStoreFileType _fileType)
        {
            DBBlob blob = Get(_keySetGuid, _blobGuid, _fileType, true);
            // Null when no row matches the keyset, guid and file type.
            return blob == null ? null : blob.BlobData;
        }

        /// <summary>
        /// Replaces the stored row of this blob and file type with a new one.
        /// </summary>
        public void Persist(DBBlob _blob)
        {
            // Deleting first keeps a single row per client, guid and file type, and the inserted
            // row then takes an identity RowVer above every earlier one, which GetBlobsOverRowVer
            // relies on.
            m_dataLayer.ExecuteSQL("DELETE FROM [DBBlob] WHERE [ClientGuid] = @ClientGuid AND [Guid] = @Guid AND [FileType] = @FileType",
                Parameters("@ClientGuid", _blob.ClientGuid, "@Guid", _blob.Guid, "@FileType", _blob.FileType));

            // The bytes are captured and then removed from the serialized object, so they land
            // only in the BlobData column and not a second time inside the compressed Data.
            byte[] blobData = _blob.BlobData;
            QueuedObject qo = _blob.GetQueuedObject();
            qo.Remove("BlobData");
            // A null BlobPath is stored as an empty string, the same value the path counters
            // compare against for a null argument.
            m_dataLayer.ExecuteSQL(string.Format("INSERT INTO [DBBlob] ({0}) VALUES (@ClientGuid,@Guid,@UniqueGuid,@FileType,@PersistSourceGuid,@BlobPath,@Data,@BlobData)", COLUMNS),
                Parameters("@ClientGuid", _blob.ClientGuid, "@Guid", _blob.Guid, "@UniqueGuid", _blob.UniqueGuid, "@FileType", _blob.FileType,
                    "@PersistSourceGuid", _blob.PersistSourceGuid, "@BlobPath", _blob.BlobPath ?? string.Empty, "@Data", qo.SerializeToBytes(true), "@BlobData", blobData));
        }

        /// <summary>
        /// Moves the matching rows into the archive table.
        /// </summary>
        private void Archive(string _where, Func<DBParameterList> _parameters)
        {
            // The copy runs before the delete so rows reach the archive before leaving DBBlob; the
            // factory is called once per statement so each gets its own parameter list.
            m_dataLayer.ExecuteSQL(string.Format("INSERT INTO [{0}] ({1}) SELECT {1} FROM [{2}] WHERE {3}", ARCHIVE_TABLE_NAME, COLUMNS, TABLE_NAME, _where), _parameters());
            m_dataLayer.ExecuteSQL(string.Format("DELETE FROM [{0}] WHERE {1}", TABLE_NAME, _where), _parameters());
        }

        public void Delete(Guid _clientGuid, Guid _guid)
        {
            // Without a file type, every file type of the guid is archived.
            Archive("[ClientGuid] = @ClientGuid AND [Guid] = @Guid", () => Parameters("@ClientGuid", _clientGuid, "@Guid", _guid));
        }

        public void Delete(Guid _clientGuid, Guid _guid, ImageStoreFileType _fileType)
        {
            Archive("[ClientGuid] = @ClientGuid AND [Guid] = @Guid AND [FileType] = @FileType",
                () => Parameters("@ClientGuid", _clientGuid, "@Guid", _guid, "@FileType", _fileType));
        }

        public void DeleteFromArchive(Guid _clientGuid, Guid _guid)
        {
            // Removes archived rows for good; the live table is untouched.
            m_dataLayer.ExecuteSQL("DELETE FROM [DBBlobArchive] WHERE [ClientGuid] = @ClientGuid AND [Guid] = @Guid",
                Parameters("@ClientGuid", _clientGuid, "@Guid", _guid));
        }

        public List<DBBlob> GetArchivedByKeyset(Guid _clientGuid)
        {
            // Archived blobs come back without bytes, newest first.
            return Select(ARCHIVE_TABLE_NAME, "[ClientGuid] = @ClientGuid", Parameters("@ClientGuid", _clientGuid), false);
        }

        /// <summary>
        /// The blobs of a party's keyset, without their bytes.
        /// </summary>
        public List<DBBlob> GetLightByParty(Guid _partyGuid)
        {
            return Select(TABLE_NAME, "[ClientGuid] = @ClientGuid", Parameters("@ClientGuid", _partyGuid), false);
        }

        public ulong? GetLatestRowVer(Guid _keysetGuid)
        {
            object max = m_dataLayer.GetScalarValue("SELECT MAX([RowVer]) FROM [DBBlob] WHERE [ClientGuid] = @ClientGuid", Parameters("@ClientGuid", _keysetGuid));
            // MAX yields null or DBNull when the keyset has no rows, which is returned as null.
            return max == null || max == DBNull.Value ? (ulong?)null : Convert.ToUInt64(max);
        }

        public List<DBBlob> GetBlobsOverRowVer(Guid _keysetGuid, ulong? _version)
        {
            // A null version becomes 0, selecting every row of the keyset.
            List<DBBlob> list = Select(TABLE_NAME, "[ClientGuid] = @ClientGuid AND [RowVer] > @RowVer",
                Parameters("@ClientGuid", _keysetGuid, "@RowVer", _version.GetValueOrDefault()), false);
            // Turns the newest-first order into oldest-first: rows 5, 7, 9 over version 6 come
            // back as 7, 9.
            list.Reverse();
            return list;
        }

        /// <summary>
        /// Removes the keyset's blob rows written after _version (all of them when it is null).
        /// </summary>
        public void Rollback(IDbTransaction _transaction, Guid _clientGuid, ulong? _version)
        {
            // Runs in the caller's transaction; a null version becomes 0 and so deletes every row
            // of the keyset, while archived rows stay.
            m_dataLayer.ExecuteSQL(_transaction, "DELETE FROM [DBBlob] WHERE [ClientGuid] = @ClientGuid AND [RowVer] > @RowVer",
                Parameters("@ClientGuid", _clientGuid, "@RowVer", _version.GetValueOrDefault()));
        }

        public int GetCountUsingFilePath(string _blobPath)
        {
            // Counts live rows that point at the same file path; a null path is matched as the
            // empty string Persist stores for it.
            return Convert.ToInt32(m_dataLayer.GetScalarValue("SELECT COUNT(*) FROM [DBBlob] WHERE [BlobPath] = @BlobPath", Parameters("@BlobPath", _blobPath ?? string.Empty)));
        }

        public int GetCountUsingFilePathArchive(string _blobPath)
        {
            return Convert.ToInt32(m_dataLayer.GetScalarValue("SELECT COUNT(*) FROM [DBBlobArchive] WHERE [BlobPath] = @BlobPath", Parameters("@BlobPath", _blobPath ?? string.Empty)));
        }

        public void Dispose()
        {
            // A second Dispose does nothing, as the reference is cleared after the first.
            if (m_dataLayer != null)
            {
                m_dataLayer.Dispose();
                m_dataLayer = null;
            }
        }
    }
}
