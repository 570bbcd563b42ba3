/*
 * Stores media rows in a reporting table keyed by the file blob's Guid, in two forms: a row that
 * only points to a blob kept elsewhere (pointer Guid, parent, media type, source) and a row that
 * carries the bytes themselves. Every write path first looks up the row id for that Guid, inserts
 * when the id is 0 and otherwise updates. The pointer paths then rebuild the pointer's key/value
 * tags through a companion ObjectTagDAO in the same transaction. Most public methods lock the
 * instance with Monitor, so such calls on one MediaDAO run one after another.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using NorreRex;
using NorreRex.Database;
using NorreRex.Reporting.Enums;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.Reporting.Managers;
using NorreRex.Reporting.Objects;

namespace NorreRex.Reporting.DAOs
{
    /// <summary>
    /// Items are BlobPointerWithParent, which carry either a BlobPointer with its parent Guid and
    /// MediaType, or a DBBlob holding raw bytes.
    /// </summary>
    internal class MediaDAO : AbstractReportingDAO<BlobPointerWithParent>
    {
        #region Constants...

        /// <summary>
        /// Writes the tags of each blob pointer; it is only called from code that already holds
        /// this instance's lock.
        /// </summary>
        private ObjectTagDAO m_tagDAO;

        /// <summary>
        /// Filled in by GetTableSql: placeholder 0 becomes the identity type for MediaID and
        /// placeholder 2 the large binary type for the Media bytes. A row has either the pointer
        /// columns or the bytes set, depending on which insert created it.
        /// </summary>
        private const string CREATE_TABLE =
          @"
            CREATE TABLE [Media] (
                [Guid] uniqueidentifier NOT NULL,
	            [BlobPointerGuid] uniqueidentifier,
                [MediaID] {0},
	            [ParentGuid] uniqueidentifier,
                [Media] {2},
                [MimeType] nvarchar(255),
                [CreatedDateTime] DateTime,
                [Type] nvarchar(64),
                [MediaSource] varchar(128))";

        private const string CREATE_GUID_INDEX =
          @"
            CREATE UNIQUE INDEX Media_Guid_Unique_Index ON [Media] ([Guid])";

        private const string CREATE_ID_INDEX =
          @"
            CREATE NONCLUSTERED INDEX Media_ID_Unique_Index ON [Media] ([MediaID])";

        private const string CREATE_IX_PARENTGUID_INDEX =
          @"
            CREATE NONCLUSTERED INDEX IX_ParentGuid ON [Media]
            (
            [ParentGuid] ASC
            )
            WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON)";

        private const string BASE_SELECT =
          @"
            SELECT [MediaID], [Guid], [BlobPointerGuid], [ParentGuid], [Media], [MimeType], [CreatedDateTime]
            FROM [Media]";

        private const string GET =
          @"
            SELECT [MediaID], [Guid], [BlobPointerGuid], [ParentGuid], [Media], [MimeType], [CreatedDateTime]
            FROM [Media]WHERE [MediaID] = @MediaID";

        /// <summary>
        /// Returns the Guid itself when a row exists; MediaExsists compares the result with the
        /// Guid it asked for.
        /// </summary>
        private const string MEDIA_EXSISTS =
          @"
            SELECT [Guid]
            FROM [Media]
            WHERE [Guid] = @Guid";

        /// <summary>
        /// Used by UpdateServerMedia for a pointer row seen for the first time, so Media and
        /// CreatedDateTime stay null.
        /// </summary>
        private const string INSERT_INITIAL_BP =
          @"
            INSERT INTO [Media] (
                [Guid],
                [BlobPointerGuid],
                [ParentGuid], 
                [Type],
                [MIMEType],
                [MediaSource])
            VALUES (
                @Guid,
                @BlobPointerGuid,
                @ParentGuid, 
                @Type,
                @MimeType,
                @MediaSource)";

        /// <summary>
        /// Creates a byte-holding row; BlobPointerGuid, ParentGuid, Type and MediaSource are left
        /// null.
        /// </summary>
        private const string INSERT_DBBLOB =
          @"
            INSERT INTO [Media] (
                [Guid],
                [Media], 
                [MimeType], 
                [CreatedDateTime])
            VALUES (
                @Guid,
                @Media, 
                @MimeType, 
                @CreatedDateTime)";

        /// <summary>
        /// Only the bytes and timestamp are rewritten; MimeType keeps the value from the insert.
        /// </summary>
        private const string UPDATE_DBBLOB =
          @"
            UPDATE [Media]
            SET 
                [Media] = @Media,
                [CreatedDateTime] = @CreatedDateTime
            WHERE [Guid] = @Guid";

        private const string INSERT_BLOB =
          @"
            INSERT INTO [Media] (
                [Guid],
                [BlobPointerGuid],
                [ParentGuid],  
                [MimeType], 
                [CreatedDateTime],
                [Type],
                [MediaSource])
            VALUES (
                @Guid,
                @BlobPointerGuid,
                @ParentGuid,  
                @MimeType, 
                @CreatedDateTime,
                @Type,
                @MediaSource)";

        private const string UPDATE_BLOB =
          @"
            UPDATE [Media]
            SET 
                [BlobPointerGuid] = @BlobPointerGuid,
                [ParentGuid] = @ParentGuid,
                [MimeType] = @MimeType, 
                [CreatedDateTime] = @CreatedDateTime,
                [Type] = @Type,
                [MediaSource] = @MediaSource
            WHERE [Guid] = @Guid";

        private const string DELETE =
          @"
            DELETE FROM [Media]
            WHERE [Guid] = @Guid";

        private const string DELETE_BY_PARENT_GUID =
          @"
            DELETE FROM [Media]
            WHERE [ParentGuid] = @ParentGuid";

        /// <summary>
        /// For an existing pointer row only the parent and type move; the other parameters
        /// UpdateServerMedia adds are ignored by this statement.
        /// </summary>
        private const string UPDATE_PARENT_GUID_AND_TYPE =
          @"
            UPDATE [Media]
            SET 
                [ParentGuid] = @ParentGuid,
                [Type] = @Type
            WHERE [Guid] = @Guid";

        #endregion

        #region Construction...

        public MediaDAO(
          ReportManager _manager,
          AbstractConnectionManager _connectionManager,
          Database.Configuration.DatabaseConfig _dbConfig,
          string _tableName)
          : base(_manager, _connectionManager, _dbConfig, _tableName)
        {
          // Shares the manager, connection manager and config of this DAO, so tag writes go to the
          // same database and can join the same transaction.
          m_tagDAO = new ObjectTagDAO(_manager, _connectionManager, _dbConfig, "ObjectTag");
        }

        #endregion

        #region Overrides...

        public override BlobPointerWithParent Populate(DataRow dr)
        {
          BlobPointerWithParent bp = GetNewItem();
          bp.Guid = StaticRowHandler.GetStringAsGuid(dr, "Guid");

          // Enum.Parse throws when the stored text is not a MediaSource name, so a row with a bad
          // MediaSource cannot be read.
          bp.BlobPointer.MediaSource = (MediaSource)Enum.Parse(typeof(MediaSource), StaticRowHandler.GetString(dr, "MediaSource"));
          return bp;
        }

        #endregion

        #region public interfaces...

        /// <summary>
        /// Returns Success whenever it returns at all; any failure is logged with the FileBlobGuid
        /// and rethrown, unlike the DBBlob overload, which turns failures into a Failure result.
        /// </summary>
        public PersistResult PersistWithResult(IDbTransaction _transaction, BlobPointer _blobPointer, Guid _parentGuid, MediaType _mediaType)
        {
          PersistResult result = PersistResult.Success;
          try
          {
            Monitor.Enter(this);
            // Lookup and write run under the same lock, so two calls on this instance for one
            // FileBlobGuid cannot both see id 0 and insert twice.
            int id = GetID(_transaction, _blobPointer.FileBlobGuid);
            HandleUnloadedBlob(_transaction, _blobPointer, _parentGuid, id, _mediaType);
          }
          catch (Exception ex)
          {
            TraceFileHelper.Warning("MediaDAO.PersistWithResult failed for FileBlobGuid {0}, \r\n{1}", _blobPointer.FileBlobGuid, ex.ToString());
            throw;
          }
          finally
          {
            Monitor.Exit(this);
          }
          return result;
        }

        private void HandleUnloadedBlob(IDbTransaction transaction, BlobPointer entity, Guid _parentGuid, int id, MediaType _mediaType)
        {
          Stopwatch _persistStopWatch = Stopwatch.StartNew();
          using (DBParameterList parms = new DBParameterList(ParameterManager))
          {
            // The row's own key is FileBlobGuid; the pointer's Guid is stored in BlobPointerGuid
            // and is also the key its tags hang on.
            parms.Add("@BlobPointerGuid", 50, entity.Guid.ToString());
            parms.Add("@Guid", 50, entity.FileBlobGuid.ToString());
            parms.Add("@MimeType", DataType.String255, MIMETypeHelper.MIMETypeToString(entity.MIMEType));
            parms.Add("@CreatedDateTime", DataType.DateTime, entity.CreatedDateTime);
            parms.Add("@Type", DataType.String255, _mediaType.ToString());
            parms.Add("@MediaSource", DataType.String255, entity.MediaSource.ToString());
            // An empty parent Guid is handed to AddNullableGuid instead of being written as a
            // string.
            parms.AddNullableGuid("@ParentGuid", _parentGuid);
            // GetID yields 0 when no row has this FileBlobGuid, which selects the insert; any
            // other id means the row exists and UPDATE_BLOB matches it by Guid.
            if (id == 0)
            {
              DataLayer.ExecuteSQL(transaction, INSERT_BLOB, parms);
            }
            else
            {
              parms.Add("@MediaId", DataType.Long, id);
              // With m_processUpdates false an existing row is left unchanged, but its tags below
              // are still rebuilt.
              if (m_processUpdates)
              {
                DataLayer.ExecuteSQL(transaction, UPDATE_BLOB, parms);
              }
            }
            // Runs after the insert or update inside the using block, so tags are written in the
            // same transaction as the row.
            UpdateTags(transaction, entity);
          }
          _persistStopWatch.Stop();

          // The elapsed time covers building parameters, the row write and the tag rebuild.
          TraceFileHelper.Debug("Persist with Result for Table {0} completed in {1} miliseconds for FileBlobGuid {2}", TableName, _persistStopWatch.ElapsedMilliseconds, entity.FileBlobGuid);
        }

        private void UpdateTags(IDbTransaction _transaction, BlobPointer _entity)
        {
          // Tags are replaced, not merged: all existing tags for the pointer are deleted first.
          // With two identifiers, the old set is removed and two new rows tagged "BlobPointer" are
          // added; with null Identifiers the pointer ends with no tags.
          m_tagDAO.DeleteByObjectGuid(_transaction, _entity.Guid);
          if (_entity.Identifiers != null)
          {
            foreach (KeyValuePair<string, string> item in _entity.Identifiers)
            {
              ObjectTagDAO.ObjectTag tag = new ObjectTagDAO.ObjectTag(item, "BlobPointer");
              tag.ParentObjectGuid = _entity.Guid;
              m_tagDAO.Persist(_transaction, tag);
            }
          }
        }

        public override BlobPointerWithParent Get(int _id)
        {
          // A null transaction is passed through to the transactional overload.
          return Get((IDbTransaction)null, _id);
        }

        public override BlobPointerWithParent Get(IDbTransaction _transaction, int _id)
        {
          DBParameterList parms = new DBParameterList(ParameterManager);
          try
          {
            Monitor.Enter(this);
            // Id 0 never names a row, so null is returned without a query; the finally block still
            // disposes the parameters and releases the lock.
            if (_id == 0)
            {
              return null;
            }
            parms.Add("@MediaId", DataType.Integer, _id);
            return GetItem(_transaction, GET, parms);
          }
          catch (Exception ex)
          {
            TraceFileHelper.Exception(ex);
            throw;
          }
          finally
          {
            parms.Dispose();
            Monitor.Exit(this);
          }
        }

        public bool MediaExsists(IDbTransaction _transaction, Guid _guid)
        {
          DBParameterList parms = new DBParameterList(ParameterManager);
          try
          {
            Monitor.Enter(this);
            // An empty Guid returns false without touching the database.
            if (_guid == Guid.Empty)
            {
              return false;
            }
            parms.Add("@Guid", 50, _guid.ToString());
            // True only when the query hands back the same Guid; no row found gives a different
            // value and so false.
            if (GetGuid(_transaction, MEDIA_EXSISTS, parms) == _guid)
            {
              return true;
            }
            else
            {
              return false;
            }
          }
          catch (Exception ex)
          {
            TraceFileHelper.Exception(ex);
            throw;
          }
          finally
          {
            parms.Dispose();
            Monitor.Exit(this);
          }
        }

        public override BlobPointerWithParent GetNewItem()
        {
          return new BlobPointerWithParent();
        }

        public override PersistResult PersistWithResult(IDbTransaction _transaction, BlobPointerWithParent _entity)
        {
          PersistResult result = PersistResult.Failure;
          // Only items holding a DBBlob and no BlobPointer are written; any other combination
          // returns Failure with no database work.
          if (_entity.DbBlob != null && _entity.BlobPointer == null)
          {
            result = HandleWithData(_transaction, result, _entity.DbBlob);
          }
          return result;
        }

        private PersistResult HandleWithData(IDbTransaction _transaction, PersistResult _result, DBBlob _dbblob)
        {
          // The incoming result is discarded, so the return depends only on the checks and the
          // write below.
          _result = PersistResult.Failure;

          byte[] blob = _dbblob.BlobData;
          // Null or zero-length bytes give Failure without taking the lock or running any SQL.
          if (blob != null && blob.Length > 0)
          {
            try
            {
              Monitor.Enter(this);
              int id = GetID(_transaction, _dbblob.Guid);
              HandleDBBlob(_transaction, _dbblob, blob, id);
              _result = PersistResult.Success;
            }
            catch (Exception)
            {
              // The exception is neither logged nor rethrown here; the caller only sees Failure.
              _result = PersistResult.Failure;
            }
            finally
            {
              Monitor.Exit(this);
            }
          }
          return _result;
        }

        private void HandleDBBlob(IDbTransaction transaction, DBBlob _dBBlob, byte[] _bytes, int id)
        {
          Stopwatch _persistStopWatch = Stopwatch.StartNew();
          using (DBParameterList parms = new DBParameterList(ParameterManager))
          {
            parms.Add("@Guid", 50, _dBBlob.Guid);
            // The bytes reaching this point are already known to be non-empty from HandleWithData.
            parms.AddNullableBinary("@Media", _bytes);
            parms.Add("@MimeType", DataType.String255, _dBBlob.MIMEType);
            parms.Add("@CreatedDateTime", DataType.DateTime, _dBBlob.CreatedDateTime);
            // Same insert-or-update choice as the pointer path: id 0 inserts, otherwise the bytes
            // are rewritten only when m_processUpdates is true.
            if (id == 0)
            {
              DataLayer.ExecuteSQL(transaction, INSERT_DBBLOB, parms);
            }
            else
            {
              parms.Add("@MediaId", DataType.Long, id);
              if (m_processUpdates)
              {
                DataLayer.ExecuteSQL(transaction, UPDATE_DBBLOB, parms);
              }
            }
          }
          _persistStopWatch.Stop();

          TraceFileHelper.Debug("Persist with Result for Table {0} completed in {1} miliseconds for FileBlobGuid {2}", TableName, _persistStopWatch.ElapsedMilliseconds, _dBBlob.Guid);
        }

        #endregion

        #region Abstract...

        protected override string GetTableSql()
        {
          // The three arguments fill placeholders 0, 1 and 2 in order, using types the DataLayer
          // supplies for the current database.
          return string.Format(
            CREATE_TABLE,
            DataLayer.GetIdentityDataType(false, true),
            DataLayer.GetLargeStringDataType(),
            DataLayer.GetLargeBinaryDataType());
        }

        /// <summary>
        /// Indexes on MediaID, on Guid (unique, so at most one row per file blob Guid) and on
        /// ParentGuid for the parent lookups and deletes.
        /// </summary>
        public override void CreateIndexes()
        {
          DataLayer.ExecuteSQL(CREATE_ID_INDEX);
          DataLayer.ExecuteSQL(CREATE_GUID_INDEX);
          DataLayer.ExecuteSQL(CREATE_IX_PARENTGUID_INDEX);
        }

        public override void GetIdAndRowVer(IDbTransaction _transaction, Guid _objectGuid, out int _id, out ulong _rowVer)
        {
          // Media rows are not looked up by id and row version, so any call throws.
          throw new Exception("Not valid in MediaDAO");
        }

        public bool ExsistsOnServer(IDbTransaction _transaction, BlobPointer _bp)
        {
          // Checks by FileBlobGuid, the same key the rows are stored under.
          return MediaExsists(_transaction, _bp.FileBlobGuid);
        }

        public void UpdateServerMedia(IDbTransaction _transaction, BlobPointerWithParent _bp)
        {
          DBParameterList parms = new DBParameterList(ParameterManager);
          try
          {
            Monitor.Enter(this);
            // The FileBlobGuid is passed to the Guid parameter as a Guid value, while the pointer
            // path uses its string form.
            int id = GetID(_transaction, _bp.BlobPointer.FileBlobGuid);
            parms.Add("@Guid", 50, _bp.BlobPointer.FileBlobGuid);
            parms.AddNullableGuid("@ParentGuid", _bp.ParentGuid);
            parms.Add("@Type", DataType.String255, _bp.MediaType.ToString());
            parms.AddNullableGuid("@BlobPointerGuid", _bp.BlobPointer.Guid);
            parms.Add("@MimeType", DataType.String255, MIMETypeHelper.MIMETypeToString(_bp.BlobPointer.MIMEType));
            parms.Add("@MediaSource", DataType.String255, _bp.BlobPointer.MediaSource.ToString());
            // A new row gets the pointer columns with no bytes; an existing row only has
            // ParentGuid and Type moved, and this is done whether or not m_processUpdates is set.
            if (id == 0)
            {
              DataLayer.ExecuteSQL(_transaction, INSERT_INITIAL_BP, parms);
            }
            else
            {
              DataLayer.ExecuteSQL(_transaction, UPDATE_PARENT_GUID_AND_TYPE, parms);
            }
            // Tags are rebuilt on both branches inside the lock.
            UpdateTags(_transaction, _bp.BlobPointer);
          }
          catch (Exception ex)
          {
            TraceFileHelper.Exception(ex);
            throw;
          }
          finally
          {
            parms.Dispose();
            Monitor.Exit(this);
          }
        }

        /// <summary>
        /// Removes every media row under one parent in the caller's transaction; failures are
        /// logged as a warning plus the exception and rethrown.
        /// </summary>
        public void DeleteByParentGuid(IDbTransaction _transaction, Guid _parentGuid)
        {
          DBParameterList parms = new DBParameterList(ParameterManager);
          try
          {
            parms.Add("@ParentGuid", 50, _parentGuid);
            DataLayer.ExecuteSQL(_transaction, MediaDAO.DELETE_BY_PARENT_GUID, parms);
          }
          catch (Exception ex)
          {
            TraceFileHelper.Warning("DeleteByParentGuid Failed in MediaDAO");
            TraceFileHelper.Exception(ex);
            throw;
          }
          finally
          {
            parms.Dispose();
          }
        }

        #endregion
    }
}
