/*
 * Keeps a log of persist attempts for synced objects in the ReportingPersistLog table. Unlike the
 * entity DAOs it does not use InsertOrUpdate: PersistWithResult adds a fresh row on every call
 * unless ForceUpdate is set and a row with the log's Guid already exists, in which case that row
 * is rewritten. Reads pick an object's newest row by the highest generated ID, list one type's
 * rows that are neither processed nor skipped in ID order, or reduce the log to the highest row
 * version per type. The two extra indexes built in CreateIndexes match the WHERE clauses of these
 * reads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.Reporting.Enums;
using NorreRex.Reporting.Managers;

namespace NorreRex.Reporting.DAOs
{
    /// <summary>
    /// One row per persist attempt of a synced object (or per media request). The newest row of an
    /// object is its current state; the highest row version per type is where the next pull starts.
    /// </summary>
    internal class ReportingPersistLogDAO : AbstractReportingDAO<ReportingPersistLog>
    {
        #region Constants...

        /// <summary>
        /// This table has no Active column, unlike the other reporting tables; Skipped, Processed
        /// and Errored hold the row's state and Retries a count.
        /// </summary>
        private const string CREATE_TABLE = @"
            CREATE TABLE [ReportingPersistLog] (
                [ReportingPersistLogID] {0},
                [Guid] uniqueidentifier NOT NULL,
                [AbstractObjectGuid] uniqueidentifier NOT NULL,
                [RowVer] bigint NULL,
                [TypeID] int,
                [CreatedDateTime] DateTime,
                [Skipped] bit,
                [Processed] bit,
                [Errored] bit,
                [Retries] int)";

        /// <summary>
        /// Leads with AbstractObjectGuid and then RowVer, matching both latest-row lookups.
        /// </summary>
        private const string CREATE_OBJECT_GUID_INDEX = @"
            CREATE NONCLUSTERED INDEX IX_ReportingPersistLog_AbstractObjectGuid ON [ReportingPersistLog] ([AbstractObjectGuid], [RowVer])";

        /// <summary>
        /// Matches the TypeID, Processed and Skipped filter of GET_UNPROCESSED_BY_TYPEID.
        /// </summary>
        private const string CREATE_TYPEID_INDEX = @"
            CREATE NONCLUSTERED INDEX IX_ReportingPersistLog_TypeID ON [ReportingPersistLog] ([TypeID], [Processed], [Skipped])";

        private const string INSERT = @"
            INSERT INTO [ReportingPersistLog] ([Guid], [AbstractObjectGuid], [RowVer], [TypeID], [CreatedDateTime], [Skipped], [Processed], [Errored], [Retries])
            VALUES (@Guid, @AbstractObjectGuid, @RowVer, @TypeID, @CreatedDateTime, @Skipped, @Processed, @Errored, @Retries)";

        private const string UPDATE = @"
            UPDATE [ReportingPersistLog]
            SET [AbstractObjectGuid] = @AbstractObjectGuid,
                [RowVer] = @RowVer,
                [TypeID] = @TypeID,
                [CreatedDateTime] = @CreatedDateTime,
                [Skipped] = @Skipped,
                [Processed] = @Processed,
                [Errored] = @Errored,
                [Retries] = @Retries
            WHERE [Guid] = @Guid";

        /// <summary>
        /// If an object has rows with IDs 4, 9 and 12, the inner MAX gives 12 and only that row
        /// comes back; with no rows MAX is NULL, the outer comparison matches nothing, and the
        /// result is empty.
        /// </summary>
        private const string GET_LATEST_BY_OBJECT_GUID = @"
            SELECT *
            FROM [ReportingPersistLog]
            WHERE [ReportingPersistLogID] = (
                SELECT MAX([ReportingPersistLogID])
                FROM [ReportingPersistLog]
                WHERE [AbstractObjectGuid] = @AbstractObjectGuid)";

        /// <summary>
        /// Same pick, narrowed to rows logged for one row version, so repeated attempts at that
        /// version resolve to the latest of them.
        /// </summary>
        private const string GET_LATEST_BY_OBJECT_GUID_AND_ROWVER = @"
            SELECT *
            FROM [ReportingPersistLog]
            WHERE [ReportingPersistLogID] = (
                SELECT MAX([ReportingPersistLogID])
                FROM [ReportingPersistLog]
                WHERE [AbstractObjectGuid] = @AbstractObjectGuid AND [RowVer] = @RowVer)";

        /// <summary>
        /// MAX skips NULL RowVer values; a type whose rows all have NULL RowVer yields NULL, which
        /// GetMaxRowVersGroupByTypeID turns into 0, and an empty table gives no groups at all.
        /// </summary>
        private const string GET_MAX_ROWVER_GROUP_BY_TYPEID = @"
            SELECT [TypeID], MAX([RowVer]) AS [RowVer]
            FROM [ReportingPersistLog]
            GROUP BY [TypeID]";

        /// <summary>
        /// Skipped rows are left out: they are never requested again.
        /// </summary>
        private const string GET_UNPROCESSED_BY_TYPEID = @"
            SELECT *
            FROM [ReportingPersistLog]
            WHERE [TypeID] = @TypeID AND [Processed] = 0 AND [Skipped] = 0
            ORDER BY [ReportingPersistLogID]";

        #endregion

        /// <summary>
        /// When set, the next Persist overwrites the row holding the log's Guid instead of adding a
        /// new row.
        /// </summary>
        public bool ForceUpdate { get; set; }

        public ReportingPersistLogDAO(ReportManager _manager, AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, string _tableName)
            : base(_manager, _connectionManager, _dbConfig, _tableName) { }

        public override ReportingPersistLog GetNewItem()
        {
            return new ReportingPersistLog();
        }

        public override ReportingPersistLog Populate(DataRow _dr)
        {
            ReportingPersistLog log = GetNewItem();
            PopulateBase(log, _dr);
            // The generated ReportingPersistLogID is kept as ID; it is the number the latest-row
            // queries order attempts by.
            log.ID = StaticRowHandler.GetInteger(_dr, "ReportingPersistLogID");
            log.AbstractObjectGuid = StaticRowHandler.GetStringAsGuid(_dr, "AbstractObjectGuid");
            // The stored int is cast straight to BiomeObjectTypeID; C# enum casts do not check the
            // value, so an int with no named member is kept as it is.
            log.TypeID = (BiomeObjectTypeID)StaticRowHandler.GetInteger(_dr, "TypeID");
            log.CreatedDateTime = StaticRowHandler.GetDate(_dr, "CreatedDateTime");
            log.Skipped = StaticRowHandler.GetBoolean(_dr, "Skipped");
            log.Processed = StaticRowHandler.GetBoolean(_dr, "Processed");
            log.Errored = StaticRowHandler.GetBoolean(_dr, "Errored");
            log.Retries = StaticRowHandler.GetInteger(_dr, "Retries");
            return log;
        }

        public override PersistResult PersistWithResult(IDbTransaction _transaction, ReportingPersistLog _entity)
        {
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                p.Add("@Guid", 50, _entity.Guid.ToString());
                p.Add("@AbstractObjectGuid", 50, _entity.AbstractObjectGuid.ToString());
                p.Add("@RowVer", DataType.BigInt, (long)_entity.RowVersion);
                p.Add("@TypeID", DataType.Integer, (int)_entity.TypeID);
                p.Add("@CreatedDateTime", DataType.DateTime, GetQueryDate(_entity.CreatedDateTime));
                p.Add("@Skipped", DataType.Boolean, _entity.Skipped);
                p.Add("@Processed", DataType.Boolean, _entity.Processed);
                p.Add("@Errored", DataType.Boolean, _entity.Errored);
                p.Add("@Retries", DataType.Integer, _entity.Retries);

                // && evaluates GetID only when ForceUpdate is set; with ForceUpdate set but no row
                // holding this Guid (GetID returning 0), the call falls through to INSERT, so a
                // forced update of an unknown log still adds a row.
                if (ForceUpdate && GetID(_transaction, _entity.Guid) != 0)
                {
                    // UPDATE matches on Guid and rewrites every other column, which is why all
                    // nine parameters are bound before the branch.
                    ExecuteSQL(_transaction, UPDATE, p);
                    // PersistResult values are combined as flags: Success together with the kind
                    // of write that was done.
                    return PersistResult.Success | PersistResult.Update;
                }
                // Without ForceUpdate a new row is inserted even when one with the same Guid
                // exists; the latest-row queries then tell the attempts apart by their generated
                // IDs.
                ExecuteSQL(_transaction, INSERT, p);
                return PersistResult.Success | PersistResult.Insert;
            }
        }

        public ReportingPersistLog GetByObjectGuid(Guid _objectGuid)
        {
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                p.Add("@AbstractObjectGuid", 50, _objectGuid.ToString());
                return GetItem(GET_LATEST_BY_OBJECT_GUID, p);
            }
        }

        public ReportingPersistLog GetByObjectGuidAndRowVer(Guid _objectGuid, ulong _rowVer)
        {
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                p.Add("@AbstractObjectGuid", 50, _objectGuid.ToString());
                // The unsigned row version is cast to long the same way PersistWithResult stores
                // it, so the lookup compares against the same bigint that was written for that
                // value.
                p.Add("@RowVer", DataType.BigInt, (long)_rowVer);
                return GetItem(GET_LATEST_BY_OBJECT_GUID_AND_ROWVER, p);
            }
        }

        /// <summary>
        /// One entry per type, holding only TypeID and the highest row version logged for it.
        /// </summary>
        public List<ReportingPersistLog> GetMaxRowVersGroupByTypeID()
        {
            List<ReportingPersistLog> logs = new List<ReportingPersistLog>();
            // Reads the data set directly instead of through Populate, because each result row
            // holds only TypeID and RowVer; every other field of a returned log keeps the value of
            // a new item.
            using (DataSet ds = DataLayer.GetDataSet(GET_MAX_ROWVER_GROUP_BY_TYPEID))
            {
                // When no result table comes back, the method returns an empty list rather than
                // failing.
                if (ds.Tables.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        ReportingPersistLog log = GetNewItem();
                        log.TypeID = (BiomeObjectTypeID)StaticRowHandler.GetInteger(dr, "TypeID");
                        // A negative stored bigint makes Convert.ToUInt64 throw OverflowException.
                        log.RowVersion = dr.IsNull("RowVer") ? 0 : Convert.ToUInt64(dr["RowVer"]);
                        logs.Add(log);
                    }
                }
            }
            return logs;
        }

        public List<ReportingPersistLog> GetUnprocessedByTypeID(BiomeObjectTypeID _typeID)
        {
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                p.Add("@TypeID", DataType.Integer, (int)_typeID);
                // GetList fills each row through Populate, oldest ID first as ordered by the
                // query.
                return GetList(GET_UNPROCESSED_BY_TYPEID, p);
            }
        }

        protected override string GetTableSql()
        {
            return string.Format(CREATE_TABLE, DataLayer.GetIdentityDataType(false, true));
        }

        public override void CreateIndexes()
        {
            base.CreateIndexes();
            // The object-Guid index is created after the base indexes, then the TypeID index.
            ExecuteSQL(CREATE_OBJECT_GUID_INDEX);
            ExecuteSQL(CREATE_TYPEID_INDEX);
        }
    }
}
