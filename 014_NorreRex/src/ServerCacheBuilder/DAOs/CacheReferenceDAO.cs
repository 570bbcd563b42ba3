/*
 * Stores and reads cache reference rows in the CacheReference table, converting each row to a
 * CacheReference object and back. Each method fills a DBParameterList, picks one fixed SQL string
 * and runs it through the base class's ExecuteSQL, ExecuteSQLGetID, GetItem or GetList, with the
 * caller's transaction when one is given and without it otherwise. Every row that comes back is
 * turned into an object by Populate. Writes go through Persist, which picks insert or update from
 * the entity's ID, and the CacheInfo blob is stored as a binary-serialized QueuedObject that
 * Populate unwraps again. The lookups find the previous, latest or next cache for a keyset and
 * recipient by CacheVer and cache type, or count the caches above a version; on failure the
 * exception is logged and rethrown, and the parameters are disposed in finally.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using NorreRex.Database;
using NorreRex.Enums;
using NorreRex.Database.Configuration;
using NorreRex.Helpers;
using NorreRex.Objects;

namespace NorreRex.ServerCacheBuilder.DAOs
{
    /// <summary>
    /// Each SELECT lists the same fifteen columns that Populate reads, so every query's rows can go
    /// through the same mapping. The DELETE query returns DELETED.*, the full row, which also
    /// covers those columns.
    /// </summary>
    public class CacheReferenceDAO : AbstractPluggableDAO<CacheReference>
    {
        #region Input Params
        // Base Columns
        private const string BASE_COLUMNS = @"
                   [RecipientGuid],[RecipientType]
                  ,[RowVer],[CacheInfo]
                  ,[Path],[Type]
                  ,[Obsolete],[TaskID]
                  ,[Guid],[CacheReferenceID]
                  ,[DBType]
                  ,[InsertDateTime], [LastUpdateDateTime]
                  ,[CacheVer], [KeysetGuid] ";

        // Base Select
        private const string BASE_SELECT = @"
            SELECT 
                   [RecipientGuid],[RecipientType]
                  ,[RowVer],[CacheInfo]
                  ,[Path],[Type]
                  ,[Obsolete],[TaskID]
                  ,[Guid],[CacheReferenceID]
                  ,[DBType]
                  ,[InsertDateTime], [LastUpdateDateTime]
                  ,[CacheVer], [KeysetGuid] 
              FROM [CacheReference] ";

        /// <summary>
        /// Looks up one row by its integer identity key. GetItem maps the result to a single
        /// entity.
        /// </summary>
        private const string GET_BY_ID = @"
            SELECT 
                   [RecipientGuid],[RecipientType]
                  ,[RowVer],[CacheInfo]
                  ,[Path],[Type]
                  ,[Obsolete],[TaskID]
                  ,[Guid],[CacheReferenceID]
                  ,[DBType]
                  ,[InsertDateTime], [LastUpdateDateTime]
                  ,[CacheVer], [KeysetGuid] 
              FROM [CacheReference] WHERE CacheReferenceID = @CacheReferenceID";

        /// <summary>
        /// Returns all rows of one task for one recipient type, lowest CacheVer first.
        /// </summary>
        private const string GET_BY_TASK_ID = @"
            SELECT 
                   [RecipientGuid],[RecipientType]
                  ,[RowVer],[CacheInfo]
                  ,[Path],[Type]
                  ,[Obsolete],[TaskID]
                  ,[Guid],[CacheReferenceID]
                  ,[DBType]
                  ,[InsertDateTime], [LastUpdateDateTime]
                  ,[CacheVer], [KeysetGuid] 
              FROM [CacheReference] WHERE TaskID = @TaskID AND
              [RecipientType] = @RecipientType
            ORDER BY CacheVer ASC";

        /// <summary>
        /// Returns every cache type for one keyset, recipient and recipient type, ordered by
        /// ascending CacheVer.
        /// </summary>
        private const string GET_BY_RECIPIENT = @"
            SELECT 
                   [RecipientGuid],[RecipientType]
                  ,[RowVer],[CacheInfo]
                  ,[Path],[Type]
                  ,[Obsolete],[TaskID]
                  ,[Guid],[CacheReferenceID]
                  ,[DBType]
                  ,[InsertDateTime], [LastUpdateDateTime]
                  ,[CacheVer], [KeysetGuid] 
              FROM [CacheReference] WHERE [KeysetGuid] = @KeysetGuid AND
                RecipientGuid = @RecipientGuid AND
              [RecipientType] = @RecipientType
            ORDER BY CacheVer ASC";

        /// <summary>
        /// Used by GetOldCaches. The newest insert comes first, so the first N rows of the result
        /// are the ones to keep. NOLOCK reads without taking shared locks, so rows from
        /// transactions that have not committed yet can appear.
        /// </summary>
        private const string GET_CACHES_ORDER_BY_INSERT_DATETIME = @"
            SELECT 
                   [RecipientGuid],[RecipientType]
                  ,[RowVer],[CacheInfo]
                  ,[Path],[Type]
                  ,[Obsolete],[TaskID]
                  ,[Guid],[CacheReferenceID]
                  ,[DBType]
                  ,[InsertDateTime], [LastUpdateDateTime]
                  ,[CacheVer], [KeysetGuid]  
            FROM CacheReference (NOLOCK)
            WHERE KeysetGuid = @KeysetGuid
            AND RecipientGuid = @RecipientGuid
            AND RecipientType = @RecipientType
            AND Type = @Type
            ORDER BY InsertDateTime DESC";

        /// <summary>
        /// Only caller-supplied values are written. CacheReferenceID, RowVer, InsertDateTime and
        /// LastUpdateDateTime are left out of the column list, so their values come from the
        /// database, not from the entity.
        /// </summary>
        private const string INSERT = @"
            INSERT INTO CacheReference ([RecipientGuid],[RecipientType]
                  ,[CacheInfo]
                  ,[Path],[Type]
                  ,[Obsolete],[TaskID]
                  ,[Guid]
                  ,[DBType]
                  ,[CacheVer]
                  ,[KeysetGuid])
            VALUES (@RecipientGuid,@RecipientType
                  ,@CacheInfo
                  ,@Path,@Type
                  ,@Obsolete,@TaskID
                  ,@Guid
                  ,@DBType
                  ,@CacheVer
                  ,@KeysetGuid)";

        /// <summary>
        /// Matches on the Guid column, not on CacheReferenceID, so the entity passed to Delete
        /// needs a Guid and does not need an ID.
        /// </summary>
        private const string DELETE = @"
            DELETE FROM CacheReference 
            WHERE Guid = @Guid";

        /// <summary>
        /// OUTPUT DELETED.* returns every removed row as a result set in the same statement, which
        /// lets GetList hand the deleted references back to the caller. The filter is only keyset
        /// and type, so it removes the rows of every recipient under that keyset.
        /// </summary>
        private const string DELETE_BY_CLIENT_AND_TYPE = @"
            DELETE FROM CacheReference 
            OUTPUT DELETED.*
            WHERE [KeysetGuid] = @KeysetGuid
            AND [Type] = @Type";

        /// <summary>
        /// The row is found by Guid. CacheReferenceID, Guid and InsertDateTime are never changed,
        /// and LastUpdateDateTime is taken from the entity rather than set by the database.
        /// </summary>
        private const string UPDATE = @"
            UPDATE CacheReference
               SET  [RecipientGuid] = @RecipientGuid,
                    [RecipientType] = @RecipientType,
                    [CacheInfo] = @CacheInfo,
                    [Path] = @Path,
                    [Type] = @Type,
                    [Obsolete] = @Obsolete,
                    [TaskID] = @TaskID,
                    [DBType] = @DBType,
                    [CacheVer] = @CacheVer,
                    [KeysetGuid] = @KeysetGuid,
                    [LastUpdateDateTime] = @LastUpdateDateTime
             WHERE Guid = @Guid";

        // AP Optimized Queries

        private readonly string GET_LATEST_PBC = @"
        SELECT TOP(1) 
                   [RecipientGuid],[RecipientType]
                  ,[RowVer],[CacheInfo]
                  ,[Path],[Type]
                  ,[Obsolete],[TaskID]
                  ,[Guid],[CacheReferenceID]
                  ,[DBType]
                  ,[InsertDateTime], [LastUpdateDateTime]
                  ,[CacheVer], [KeysetGuid] 
              FROM [CacheReference]
              WHERE [KeysetGuid] = @KeysetGuid AND
                    [RecipientGuid] = @RecipientGuid AND
                    [DBType] = @DBType AND
                    [Type] = " + (int)CacheType.PreBuilt + @" AND
                    [CacheVer] > @CacheVer
              ORDER BY [CacheVer] desc";

        /// <summary>
        /// Counts the same rows that GET_LATEST_PBC picks from: the same strict greater-than on
        /// CacheVer and the same DBType filter. In these strings the CacheType codes are written
        /// into the SQL text when the instance is built; they are not bound as parameters.
        /// </summary>
        private readonly string GET_PBC_COUNT = @"
        SELECT COUNT(*)
              FROM [CacheReference]
              WHERE [KeysetGuid] = @KeysetGuid AND
                    [RecipientGuid] = @RecipientGuid AND
                    [DBType] = @DBType AND
                    [Type] = " + (int)CacheType.PreBuilt + @" AND
                    [CacheVer] > @CacheVer";

        private readonly string GET_NEXT_INC = @"
        SELECT TOP(1) 
                   [RecipientGuid],[RecipientType]
                  ,[RowVer],[CacheInfo]
                  ,[Path],[Type]
                  ,[Obsolete],[TaskID]
                  ,[Guid],[CacheReferenceID]
                  ,[DBType]
                  ,[InsertDateTime], [LastUpdateDateTime]
                  ,[CacheVer], [KeysetGuid] 
              FROM [CacheReference] (NOLOCK)
              WHERE [KeysetGuid] = @KeysetGuid AND
                    [RecipientGuid] = @RecipientGuid AND
                    [Type] = " + (int)CacheType.Incremental + @" AND
                    [CacheVer] = @CacheVer + 1
              ORDER BY [RowVer] asc";

        private readonly string GET_INC_COUNT = @"
                    SELECT COUNT(*)
                    FROM [CacheReference]
                    WHERE [KeysetGuid] = @KeysetGuid AND
                    [RecipientGuid] = @RecipientGuid AND
                    [Type] = " + (int)CacheType.Incremental + @" AND
                    [CacheVer] > @CacheVer";

        /// <summary>
        /// Returns at most 100 incremental and prebuilt rows, highest CacheVer first. When both
        /// types share a version, the row with the lower Type code comes first.
        /// </summary>
        private readonly string PBC_GET_PREV_CACHE = @"
            SELECT TOP(100) 
                   [RecipientGuid],[RecipientType]
                  ,[RowVer],[CacheInfo]
                  ,[Path],[Type]
                  ,[Obsolete],[TaskID]
                  ,[Guid],[CacheReferenceID]
                  ,[DBType]
                  ,[InsertDateTime], [LastUpdateDateTime]
                  ,[CacheVer], [KeysetGuid] 
            FROM [CacheReference]
            WHERE   KeysetGuid = @KeysetGuid AND
                    RecipientGuid = @RecipientGuid AND
                  [RecipientType] = @RecipientType AND
                   ([Type] = " + (int)CacheType.Incremental + @" OR
                   [Type] = " + (int)CacheType.PreBuilt + @")
            ORDER by CacheVer DESC, Type ASC";

        /// <summary>
        /// Returns a single row. The sort is on Type before CacheVer, so any row with the
        /// numerically larger of the two type codes outranks every row of the other type, whatever
        /// the versions. Only within that type does the highest CacheVer win.
        /// </summary>
        private readonly string INC_GET_PREV_CACHE = @"
            SELECT TOP(1) 
                   [RecipientGuid],[RecipientType]
                  ,[RowVer],[CacheInfo]
                  ,[Path],[Type]
                  ,[Obsolete],[TaskID]
                  ,[Guid],[CacheReferenceID]
                  ,[DBType]
                  ,[InsertDateTime], [LastUpdateDateTime]
                  ,[CacheVer], [KeysetGuid] 
            FROM [CacheReference] (NOLOCK)
            WHERE 
                    [KeysetGuid] = @KeysetGuid AND
                    RecipientGuid = @RecipientGuid AND
                  [RecipientType] = @RecipientType AND
                  ([Type] = " + (int)CacheType.Incremental + @" OR
                   [Type] = " + (int)CacheType.PreBuilt + @")
            ORDER by Type DESC, CacheVer DESC";

        /// <summary>
        /// Returns the newest cloud reporting cache for the recipient. The three queries after this
        /// one have the same shape and differ only in the type code.
        /// </summary>
        private readonly string INC_GET_PREV_REP_CACHE = @"
            SELECT TOP(1) 
                   [RecipientGuid],[RecipientType]
                  ,[RowVer],[CacheInfo]
                  ,[Path],[Type]
                  ,[Obsolete],[TaskID]
                  ,[Guid],[CacheReferenceID]
                  ,[DBType]
                  ,[InsertDateTime], [LastUpdateDateTime]
                  ,[CacheVer], [KeysetGuid] 
            FROM [CacheReference] (NOLOCK)
            WHERE [KeysetGuid] = @KeysetGuid AND
                  RecipientGuid = @RecipientGuid AND
                  [RecipientType] = @RecipientType AND
                  [Type] = " + (int)CacheType.CloudReporting + @"
            ORDER by CacheVer DESC";

        private readonly string INC_GET_PREV_ELASTIC_CACHE = @"
            SELECT TOP(1) 
                   [RecipientGuid],[RecipientType]
                  ,[RowVer],[CacheInfo]
                  ,[Path],[Type]
                  ,[Obsolete],[TaskID]
                  ,[Guid],[CacheReferenceID]
                  ,[DBType]
                  ,[InsertDateTime], [LastUpdateDateTime]
                  ,[CacheVer], [KeysetGuid] 
            FROM [CacheReference] (NOLOCK)
            WHERE [KeysetGuid] = @KeysetGuid AND
                    RecipientGuid = @RecipientGuid AND
                  [RecipientType] = @RecipientType AND
                  [Type] = " + (int)CacheType.ElasticIndexing + @"
            ORDER by CacheVer DESC";

        private readonly string INC_GET_PREV_AP_USAGE_SYNC_CACHE = @"
            SELECT TOP(1) 
                   [RecipientGuid],[RecipientType]
                  ,[RowVer],[CacheInfo]
                  ,[Path],[Type]
                  ,[Obsolete],[TaskID]
                  ,[Guid],[CacheReferenceID]
                  ,[DBType]
                  ,[InsertDateTime], [LastUpdateDateTime]
                  ,[CacheVer], [KeysetGuid] 
            FROM [CacheReference] (NOLOCK)
            WHERE [KeysetGuid] = @KeysetGuid AND
                    RecipientGuid = @RecipientGuid AND
                  [RecipientType] = @RecipientType AND
                  [Type] = " + (int)CacheType.APUsageSync + @"
            ORDER by CacheVer DESC";

        private readonly string INC_GET_PREV_LIBRARY_INDEX_CACHE = @"
            SELECT TOP(1) 
                   [RecipientGuid],[RecipientType]
                  ,[RowVer],[CacheInfo]
                  ,[Path],[Type]
                  ,[Obsolete],[TaskID]
                  ,[Guid],[CacheReferenceID]
                  ,[DBType]
                  ,[InsertDateTime], [LastUpdateDateTime]
                  ,[CacheVer], [KeysetGuid] 
            FROM [CacheReference] (NOLOCK)
            WHERE [KeysetGuid] = @KeysetGuid AND
                    RecipientGuid = @RecipientGuid AND
                  [RecipientType] = @RecipientType AND
                  [Type] = " + (int)CacheType.LibraryIndexing + @"
            ORDER by CacheVer DESC";

        /// <summary>
        /// Unlike the other single-type lookups, this query has no NOLOCK hint, so it reads under
        /// the connection's normal locking.
        /// </summary>
        private readonly string INC_GET_PREV_CLIENT_INDEX_CACHE = @"
            SELECT TOP(1) 
                   [RecipientGuid],[RecipientType]
                  ,[RowVer],[CacheInfo]
                  ,[Path],[Type]
                  ,[Obsolete],[TaskID]
                  ,[Guid],[CacheReferenceID]
                  ,[DBType]
                  ,[InsertDateTime], [LastUpdateDateTime]
                  ,[CacheVer], [KeysetGuid] 
            FROM [CacheReference]
            WHERE [KeysetGuid] = @KeysetGuid AND
                    RecipientGuid = @RecipientGuid AND
                  [RecipientType] = @RecipientType AND
                  [Type] = " + (int)CacheType.ClientIndexing + @"
            ORDER by CacheVer DESC";
        #endregion

        #region Constructors
        /// <summary>
        /// Passes the table name and a flag through to the base class. All SQL strings in this
        /// class name the CacheReference table literally and do not use that name.
        /// </summary>
        public CacheReferenceDAO(AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig)
            : base(_connectionManager, _dbConfig, "CacheReference", true) { }
        #endregion

        #region Methods

        /// <summary>
        /// Maps one result row to a new CacheReference. The row must carry every column read below.
        /// </summary>
        public override CacheReference Populate(DataRow _dr)
        {
            CacheReference cache = new CacheReference();

            cache.ID = StaticRowHandler.GetInteger(_dr, "CacheReferenceID");
            cache.Guid = StaticRowHandler.GetStringAsGuid(_dr, "Guid");
            cache.KeysetGuid = StaticRowHandler.GetStringAsGuid(_dr, "KeysetGuid");
            cache.RecipientGuid = StaticRowHandler.GetStringAsGuid(_dr, "RecipientGuid");
            // The integer code is cast straight to the enum. A code that has no named member still
            // becomes that numeric value; the cast does not throw.
            cache.RecipientType = (CacheRecipientType)StaticRowHandler.GetInteger(_dr, "RecipientType");
            // RowVer is the row's timestamp, read as an unsigned 64-bit number. GET_NEXT_INC
            // orders by this column.
            cache.RowVersion = StaticRowHandler.GetTimestampAsULong(_dr, "RowVer");
            cache.Path = StaticRowHandler.GetString(_dr, "Path");
            cache.CacheType = (CacheType)StaticRowHandler.GetInteger(_dr, "Type");
            // Insert and Update store Obsolete as the character 'Y' or 'N'.
            cache.Obsolete = StaticRowHandler.GetCharAsBool(_dr, "Obsolete");
            cache.TaskID = StaticRowHandler.GetInteger(_dr, "TaskID");
            // DBType may be null in the table, so it maps to a nullable integer.
            cache.DBType = StaticRowHandler.GetNullableInteger(_dr, "DBType");
            cache.LastUpdateDateTime = StaticRowHandler.GetDate(_dr, "LastUpdateDateTime");
            cache.InsertDateTime = StaticRowHandler.GetDate(_dr, "InsertDateTime");
            // CacheVer is read as unsigned, but Insert and Update bind it as INT64.
            cache.CacheVer = StaticRowHandler.GetUnsignedLong(_dr, "CacheVer");

            // Cache info blob
            byte[] binary = StaticRowHandler.GetBinary(_dr, "CacheInfo");
            // A null or zero-length blob is skipped, which leaves CacheInfo at the value new
            // CacheReference() gives it.
            if (binary != null && binary.Length > 0)
            {
                // The blob is unwrapped in two steps, the reverse of the write path: bytes to
                // QueuedObject, then QueuedObject to CacheInfo.
                QueuedObject queue = BinarySerializationHelper.DeSerializeObject<QueuedObject>(binary);
                cache.CacheInfo = QueuedObject.GetObject<CacheInfo>(queue);
            }
            return cache;
        }

        /// <summary>
        /// Allows for conditional upsert of cache references.
        /// If an ID is sent, it will update the row with the ID.
        /// If no ID is present it will insert it as a new row.
        /// </summary>
        /// <param name="_transaction">This is the open transaction to work within.</param>
        /// <param name="_entity">CacheReference build from CacheBuilder.</param>
        /// <returns>The ID of the CacheReference row.</returns>
        public override int Persist(IDbTransaction _transaction, CacheReference _entity)
        {
            // The ID tested next is whatever _entity.ID holds after the base class's
            // PopulateIDForPersist has run.
            PopulateIDForPersist(_transaction, _entity);
            // A zero ID goes to Insert, which returns 1 and writes the new key onto _entity.ID.
            // Any other ID goes to Update, which matches the row by Guid and returns what
            // ExecuteSQL returns.
            if (_entity.ID == 0)
                return this.Insert(_transaction, _entity);
            else return this.Update(_transaction, _entity);
        }

        /// <summary>
        /// Gives callers the same data layer this class uses internally, for example to run work
        /// against the same table.
        /// </summary>
        public AbstractDataLayer GetDataLayer()
        {
            return this.DataLayer;
        }

        /// <summary>
        /// Overwrites the row whose Guid equals _entity.Guid with every writable field of the
        /// entity. The entity's ID plays no part in the WHERE clause.
        /// </summary>
        private int Update(IDbTransaction _transaction, CacheReference _entity)
        {
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                // Guids are bound as strings of size 50. Guid.ToString() gives 36 characters,
                // which fits.
                parms.Add("@RecipientGuid", 50, _entity.RecipientGuid.ToString());
                parms.Add("@RecipientType", DataType.INT32, _entity.RecipientType);
                // CacheInfo is wrapped in a QueuedObject before it is binary-serialized, which is
                // the form Populate expects to read back.
                if (_entity.CacheInfo != null)
                {
                    byte[] blob = BinarySerializationHelper.SerializeObject(_entity.CacheInfo.GetQueuedObject());
                    parms.Add("@CacheInfo", DataType.BINARY, blob);
                }
                else
                {
                    // A null value is still bound, so @CacheInfo always exists. An entity without
                    // CacheInfo therefore clears any stored blob.
                    parms.Add("@CacheInfo", DataType.BINARY, null);
                }
                parms.Add("@Path", DataType.STRING, _entity.Path);
                parms.Add("@Type", DataType.INT32, _entity.CacheType);
                // Stores the boolean as the single character that Populate converts back with
                // GetCharAsBool.
                if (_entity.Obsolete) parms.Add("@Obsolete", DataType.STRING, 'Y');
                else parms.Add("@Obsolete", DataType.STRING, 'N');
                parms.Add("@TaskID", DataType.INT32, _entity.TaskID);
                parms.Add("@Guid", 50, _entity.Guid.ToString());
                parms.Add("@KeysetGuid", 50, _entity.KeysetGuid.ToString());
                // DBType is nullable on the entity.
                parms.Add("@DBType", DataType.INT32, _entity.DBType);
                // The unsigned CacheVer is bound as INT64.
                parms.Add("@CacheVer", DataType.INT64, _entity.CacheVer);
                parms.Add("@LastUpdateDateTime", DataType.DATETIME, _entity.LastUpdateDateTime);

                // With a transaction the update joins the caller's unit of work; without one it
                // runs on its own.
                if (_transaction != null)
                    return this.ExecuteSQL(_transaction, UPDATE, parms);
                else return this.ExecuteSQL(UPDATE, parms);
            }
            catch (Exception ex)
            {
                // The exception is logged and then rethrown. A bare throw keeps the original stack
                // trace.
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                // Runs on both success and failure, so the parameter list is always disposed.
                parms.Dispose();
            }
        }

        /// <summary>
        /// Adds a new row from the entity. The serialization and the Y/N handling match Update.
        /// </summary>
        private int Insert(IDbTransaction _transaction, CacheReference _entity)
        {
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                parms.Add("@RecipientGuid", 50, _entity.RecipientGuid.ToString());
                parms.Add("@RecipientType", DataType.INT32, _entity.RecipientType);
                if (_entity.CacheInfo != null)
                {
                    byte[] blob = BinarySerializationHelper.SerializeObject(_entity.CacheInfo.GetQueuedObject());
                    parms.Add("@CacheInfo", DataType.BINARY, blob);
                }
                else
                {
                    parms.Add("@CacheInfo", DataType.BINARY, null);
                }
                parms.Add("@Path", DataType.STRING, _entity.Path);
                parms.Add("@Type", DataType.INT32, _entity.CacheType);
                if (_entity.Obsolete) parms.Add("@Obsolete", DataType.STRING, 'Y');
                else parms.Add("@Obsolete", DataType.STRING, 'N');
                parms.Add("@TaskID", DataType.INT32, _entity.TaskID);
                parms.Add("@Guid", 50, _entity.Guid.ToString());
                parms.Add("@KeysetGuid", 50, _entity.KeysetGuid.ToString());
                parms.Add("@DBType", DataType.INT32, _entity.DBType);
                parms.Add("@CacheVer", DataType.INT64, _entity.CacheVer);

                // ExecuteSQLGetID returns the key of the new row. It is stored on the entity so
                // the caller can see it after Persist returns.
                if( _transaction != null)
                    _entity.ID = ExecuteSQLGetID(_transaction, INSERT, parms);
                else _entity.ID = ExecuteSQLGetID(INSERT, parms);

                // Always returns 1 on success. The new key is on _entity.ID, not in the return
                // value.
                return 1;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        /// <summary>
        /// Deletes a row based on a given CacheReference object.
        /// </summary>
        /// <param name="_entity"></param>
        public override void Delete(IDbTransaction _transaction, CacheReference _entity)
        {
            // Removes the single row matching the entity's Guid, inside the transaction when one
            // is given.
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                // Only the Guid is bound; no other field of the entity is read.
                parms.Add("@Guid", 50, _entity.Guid.ToString());
                if (_transaction != null)
                    this.ExecuteSQL(_transaction, DELETE, parms);
                else this.ExecuteSQL(DELETE, parms);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        public List<CacheReference> DeleteByClientAndType(IDbTransaction _transaction, Guid _clientGuid, CacheType _type)
        {
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                parms.Add("@KeysetGuid", 50, _clientGuid.ToString());
                parms.Add("@Type", DataType.INT32, _type);
                // Filled from the OUTPUT rows, each mapped by Populate. It holds the references
                // exactly as they were just before deletion.
                List<CacheReference> list = null;
                if (_transaction != null)
                    list = this.GetList(_transaction, DELETE_BY_CLIENT_AND_TYPE, parms);
                else list = this.GetList(DELETE_BY_CLIENT_AND_TYPE, parms);
                
                return list;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        /// <summary>
        /// Looks up by ID without a transaction, passing null to the overload below.
        /// </summary>
        public override CacheReference Get(int _id)
        {
            return this.Get(null, _id);
        }

        public override CacheReference Get(IDbTransaction _transaction, int _id)
        {
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                // The value is compared with CacheReferenceID, the identity key that Insert stores
                // on the entity.
                parms.Add("@CacheReferenceID", DataType.INT32, _id);
                if (_transaction != null)
                    return this.GetItem(_transaction, GET_BY_ID, parms);
                else return this.GetItem(GET_BY_ID, parms);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        /// <summary>
        /// Will return all caches of the given type ordered by insert date (descending) starting 
        /// from the optional number of allowed caches (the number of newest caches to keep off the list).
        /// </summary>
        /// <param name="_retainedCaches">The number of newest caches to retain.</param>
        /// <param name="_keysetGuid">The keyset (application guid).</param>
        /// <param name="_recipientGuid">The client guid to build the cache for.</param>
        /// <param name="_transaction">Open transaction</param>
        /// <param name="_recipientType">CacheRecipeintType</param>
        /// <param name="_cacheType">PBC, Incremental, etc</param>
        /// <returns>A list of CacheReferences</returns>
        public List<CacheReference> GetOldCaches(IDbTransaction _transaction, int _retainedCaches, Guid _keysetGuid, Guid _recipientGuid, CacheRecipientType _recipientType, CacheType _cacheType)
        {
            // Builds the query parameters for this keyset, recipient, recipient type and cache
            // type.
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                List<CacheReference> caches = null;
                parms.Add("@KeysetGuid", 50, _keysetGuid.ToString());
                parms.Add("@RecipientGuid", 50, _recipientGuid.ToString());
                parms.Add("@RecipientType", DataType.INT32, (int)_recipientType);
                parms.Add("@Type", DataType.INT32, (int)_cacheType);

                if (_transaction != null)
                    caches = this.GetList(_transaction,
                        GET_CACHES_ORDER_BY_INSERT_DATETIME, parms);
                else caches = this.GetList(GET_CACHES_ORDER_BY_INSERT_DATETIME, parms);

                // The rows arrive newest first, so dropping the first _retainedCaches rows leaves
                // the older ones. For example, with 5 rows and 2 to retain, the 3 oldest are
                // returned. With 2 or fewer rows, an empty list is returned rather than null. A
                // negative count makes RemoveRange throw ArgumentOutOfRangeException.
                if (caches != null && caches.Count > _retainedCaches)
                    caches.RemoveRange(0, _retainedCaches);
                else caches = new List<CacheReference>();
                
                return caches;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        /// <summary>
        /// Returns every reference of a task for one recipient type, ascending by CacheVer.
        /// </summary>
        public List<CacheReference> GetByTaskID(IDbTransaction _transaction, int _id, CacheRecipientType _type)
        {
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                parms.Add("@TaskID", DataType.INT32, _id);
                parms.Add("@RecipientType", DataType.INT32, _type);
                if (_transaction != null)
                    return this.GetList(_transaction, GET_BY_TASK_ID, parms);
                else return this.GetList(GET_BY_TASK_ID, parms);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        /// <summary>
        /// Returns all cache types for one keyset and recipient, ascending by CacheVer.
        /// </summary>
        public List<CacheReference> GetByRecipient(IDbTransaction _transaction, Guid _keysetGuid, Guid _recipientGuid, CacheRecipientType _type)
        {
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                parms.Add("@KeysetGuid", 50, _keysetGuid);
                parms.Add("@RecipientGuid", 50, _recipientGuid.ToString());
                parms.Add("@RecipientType", DataType.INT32, _type);
                if (_transaction != null)
                    return this.GetList(_transaction, GET_BY_RECIPIENT, parms);
                else return this.GetList(GET_BY_RECIPIENT, parms);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        #region APW Methods

        /// <summary>
        /// Gets the list of caches for this recipient to process.
        /// </summary>
        /// <param name="_transaction">Open transaction.</param>
        /// <param name="_keysetGuid">The keyset guid to query for.</param>
        /// <param name="_recipientGuid">The recipient guid to query for.</param>
        /// <param name="_type">CacheRecipientType enum.</param>
        /// <returns>A list of caches.</returns>
        public List<CacheReference> PBCGetPrevByRecipient(IDbTransaction _transaction, Guid _keysetGuid, Guid _recipientGuid, CacheRecipientType _type)
        {
            // Returns up to 100 incremental and prebuilt references for the recipient, newest
            // version first. The order is set by PBC_GET_PREV_CACHE.
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                parms.Add("@KeysetGuid", 50, _keysetGuid);
                parms.Add("@RecipientGuid", 50, _recipientGuid.ToString());
                parms.Add("@RecipientType", DataType.INT32, _type);
                if (_transaction != null)
                    return this.GetList(_transaction, PBC_GET_PREV_CACHE, parms);
                else return this.GetList(PBC_GET_PREV_CACHE, parms);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        /// <summary>
        /// Gets the last processed Incremental cache.
        /// </summary>
        /// <param name="_transaction">Open transaction.</param>
        /// <param name="_keysetGuid">The keyset guid to query for.</param>
        /// <param name="_recipientGuid"></param>
        /// <returns>A CacheReference</returns>
        public CacheReference IncrementalGetPrevByRecipient(IDbTransaction _transaction, 
            Guid _keysetGuid, Guid _recipientGuid, CacheRecipientType _type)
        {
            // Returns one row chosen first by the larger type code and then by the highest
            // CacheVer, as described at INC_GET_PREV_CACHE.
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                parms.Add("@KeysetGuid", 50, _keysetGuid);
                parms.Add("@RecipientGuid", 50, _recipientGuid.ToString());
                parms.Add("@RecipientType", DataType.INT32, _type);
                if (_transaction != null)
                    return this.GetItem(_transaction, INC_GET_PREV_CACHE, parms);
                else return this.GetItem(INC_GET_PREV_CACHE, parms);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }


        /// <summary>
        /// Gets the last processed ReportingIncremental cache.
        /// </summary>
        /// <param name="_transaction">Open transaction.</param>
        /// <param name="_keysetGuid">The keyset guid to query for.</param>
        /// <param name="_recipientGuid"></param>
        /// <returns>A CacheReference</returns>
        public CacheReference ReportingIncrementalGetPrevByRecipient(IDbTransaction _transaction,
            Guid _keysetGuid, Guid _recipientGuid, CacheRecipientType _type)
        {
            // Returns the highest-CacheVer cloud reporting reference for the recipient.
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                parms.Add("@KeysetGuid", 50, _keysetGuid);
                parms.Add("@RecipientGuid", 50, _recipientGuid.ToString());
                parms.Add("@RecipientType", DataType.INT32, _type);
                if (_transaction != null)
                    return this.GetItem(_transaction, INC_GET_PREV_REP_CACHE, parms);
                else return this.GetItem(INC_GET_PREV_REP_CACHE, parms);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        /// <summary>
        /// Same lookup shape as the reporting method, for the ElasticIndexing type.
        /// </summary>
        public CacheReference ElasticIncrementalGetPrevByRecipient(IDbTransaction _transaction,
            Guid _keysetGuid, Guid _recipientGuid, CacheRecipientType _type)
        {
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                parms.Add("@KeysetGuid", 50, _keysetGuid);
                parms.Add("@RecipientGuid", 50, _recipientGuid.ToString());
                parms.Add("@RecipientType", DataType.INT32, _type);
                if (_transaction != null)
                    return this.GetItem(_transaction, INC_GET_PREV_ELASTIC_CACHE, parms);
                else return this.GetItem(INC_GET_PREV_ELASTIC_CACHE, parms);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        /// <summary>
        /// Same lookup shape, for the APUsageSync type.
        /// </summary>
        public CacheReference APUsageIncrementalGetPrevByRecipient(IDbTransaction _transaction,
            Guid _keysetGuid, Guid _recipientGuid, CacheRecipientType _type)
        {
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                parms.Add("@KeysetGuid", 50, _keysetGuid);
                parms.Add("@RecipientGuid", 50, _recipientGuid.ToString());
                parms.Add("@RecipientType", DataType.INT32, _type);
                if (_transaction != null)
                    return this.GetItem(_transaction, INC_GET_PREV_AP_USAGE_SYNC_CACHE, parms);
                else return this.GetItem(INC_GET_PREV_AP_USAGE_SYNC_CACHE, parms);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        /// <summary>
        /// Same lookup shape, for the LibraryIndexing type.
        /// </summary>
        public CacheReference LibraryIncrementalGetPrevByRecipient(IDbTransaction _transaction,
            Guid _keysetGuid, Guid _recipientGuid, CacheRecipientType _type)
        {
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                parms.Add("@KeysetGuid", 50, _keysetGuid);
                parms.Add("@RecipientGuid", 50, _recipientGuid.ToString());
                parms.Add("@RecipientType", DataType.INT32, _type);
                if (_transaction != null)
                    return this.GetItem(_transaction, INC_GET_PREV_LIBRARY_INDEX_CACHE, parms);
                else return this.GetItem(INC_GET_PREV_LIBRARY_INDEX_CACHE, parms);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        /// <summary>
        /// Same lookup shape, for the ClientIndexing type, read without NOLOCK.
        /// </summary>
        public CacheReference ClientIncrementalGetPrevByRecipient(IDbTransaction _transaction,
            Guid _keysetGuid, Guid _recipientGuid, CacheRecipientType _type)
        {
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                parms.Add("@KeysetGuid", 50, _keysetGuid);
                parms.Add("@RecipientGuid", 50, _recipientGuid.ToString());
                parms.Add("@RecipientType", DataType.INT32, _type);
                if (_transaction != null)
                    return this.GetItem(_transaction, INC_GET_PREV_CLIENT_INDEX_CACHE, parms);
                else return this.GetItem(INC_GET_PREV_CLIENT_INDEX_CACHE, parms);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        /// <summary>
        /// Gets the next latest PBC given a CacheVer value.
        /// </summary>
        /// <param name="_transaction"></param>
        /// <param name="_keysetGuid"></param>
        /// <param name="_recipientGuid"></param>
        /// <param name="_cacheVer"></param>
        /// <param name="_type"></param>
        /// <returns></returns>
        public CacheReference GetLatestPBC(IDbTransaction _transaction,
            Guid _keysetGuid, Guid _recipientGuid, ulong _cacheVer, DataLayerTypes _type)
        {
            // Returns the prebuilt reference with the highest CacheVer above _cacheVer for this
            // keyset, recipient and data layer type.
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                parms.Add("@KeysetGuid", 50, _keysetGuid);
                parms.Add("@RecipientGuid", 50, _recipientGuid.ToString());
                parms.Add("@DBType", DataType.INT32, _type);
                // The query uses a strict greater-than, so a zero version is sent as -1 to let
                // CacheVer 0 rows match. For example, with _cacheVer 0 and stored versions 0, 1
                // and 2, all three qualify and TOP(1) returns 2. With _cacheVer 5, only versions
                // above 5 qualify.
                if( _cacheVer == 0)
                    parms.Add("@CacheVer", DataType.INT64, -1);
                else parms.Add("@CacheVer", DataType.INT64, _cacheVer);
                if (_transaction != null)
                    return this.GetItem(_transaction, GET_LATEST_PBC, parms);
                else return this.GetItem(GET_LATEST_PBC, parms);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        /// <summary>
        /// Counts prebuilt references above _cacheVer. It always runs outside any transaction,
        /// through DataLayer.GetScalarValue.
        /// </summary>
        public int GetPBCCount(Guid _keysetGuid,
            Guid _recipientGuid, ulong _cacheVer, DataLayerTypes _type)
        {
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                parms.Add("@KeysetGuid", 50, _keysetGuid);
                parms.Add("@RecipientGuid", 50, _recipientGuid.ToString());
                parms.Add("@DBType", DataType.INT32, _type);
                // Maps zero to -1 in the same way as GetLatestPBC, so the count covers the same
                // rows that method chooses from.
                if (_cacheVer == 0ul)
                    parms.Add("@CacheVer", DataType.INT64, -1);
                else parms.Add("@CacheVer", DataType.INT64, _cacheVer);
                // COUNT(*) comes back as a boxed int, which the cast unboxes.
                return (int)this.DataLayer.GetScalarValue((FillInTableName(GET_PBC_COUNT)), parms);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        /// <summary>
        /// Gets the next incremental cache for this client by passing the CacheVer.
        /// </summary>
        /// <param name="_transaction"></param>
        /// <param name="_keysetGuid"></param>
        /// <param name="_recipientGuid"></param>
        /// <param name="_cacheVer"></param>
        /// <returns></returns>
        public CacheReference GetNextIncremental(IDbTransaction _transaction, 
            Guid _keysetGuid, Guid _recipientGuid, ulong _cacheVer)
        {
            // Returns the incremental reference whose CacheVer is exactly one above _cacheVer.
            // Chaining calls walks the versions one at a time.
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                parms.Add("@KeysetGuid", 50, _keysetGuid);
                parms.Add("@RecipientGuid", 50, _recipientGuid.ToString());
                // The query adds 1 itself, so zero needs no special case here. Zero looks for
                // version 1.
                parms.Add("@CacheVer", DataType.INT64, _cacheVer);
                if (_transaction != null)
                    return this.GetItem(_transaction, GET_NEXT_INC, parms);
                else return this.GetItem(GET_NEXT_INC, parms);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        /// <summary>
        /// Formats the sql with the data layer's table name.
        /// </summary>
        /// <param name="_sql"></param>
        /// <returns></returns>
        private string FillInTableName(string _sql)
        {
            // String.Format puts DataLayer.TableName at every {0} in the text. A string with no
            // placeholder comes back unchanged, but unescaped braces would throw FormatException.
            return String.Format(_sql,DataLayer.TableName);
        }

        /// <summary>
        /// Counts incremental references above _cacheVer without a transaction.
        /// </summary>
        public int GetIncrementalCount(Guid _keysetGuid,
            Guid _recipientGuid, ulong _cacheVer)
        {
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                parms.Add("@KeysetGuid", 50, _keysetGuid);
                parms.Add("@RecipientGuid", 50, _recipientGuid.ToString());
                // Unlike GetPBCCount, zero is passed as is, so a row with CacheVer 0 is not
                // counted.
                parms.Add("@CacheVer", DataType.INT64, _cacheVer);
                return (int)DataLayer.GetScalarValue(FillInTableName(GET_INC_COUNT), parms);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }
        #endregion

        #region NotImplemented Methods

        /// <summary>
        /// Returns a new entity with default field values and no row behind it.
        /// </summary>
        public override CacheReference GetNewItem()
        {
            return new CacheReference();
        }

        /// <summary>
        /// The body is empty, so calling this or DropIndexes has no effect on the table.
        /// </summary>
        public override void CreateIndexes()
        {
            
        }

        public override void DropIndexes()
        {
            
        }

        #endregion
        #endregion

    }
}
