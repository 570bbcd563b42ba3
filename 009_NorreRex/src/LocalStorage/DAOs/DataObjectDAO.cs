/*
 * Reads and writes rows of the DataObject table and a few related tables, using SQL text kept in
 * constants and completed at call time. Many reads pass a template through GenerateGetSql, which
 * swaps the quoted column and source tokens for one of three column lists and for either the plain
 * table or one of three aggregate views, chosen by DataObjectGetType. The rows it returns are then
 * mapped by Populate into DataObjects or by PopulateQueryResult into flat QueryResults. Full saves
 * go through Persist, which looks the row up by Guid and then runs Insert, a plain UPDATE or a
 * guarded incremental UPDATE. The aggregate views are created by CreateView under a static flag
 * that ForceViewCheck clears, and the box, shell and tile searches build a quoted guid list, fetch
 * rows, and for box searches sort them by distance in memory.
 */
namespace NorreRex.LocalStorage.DAOs
{
    using System;
    using System.Data;
    using System.Text;
    using System.Collections.Generic;

    using NorreRex.Helpers;
    using NorreRex.Enums;
    using NorreRex.Objects;
    using NorreRex.Database;
    using NorreRex.Database.Configuration;
    using NorreRex.Factories;
    using NorreRex.Objects.Constants;
    
    /// <summary>
    /// Data access object for DataObjects stored in the local database.
    /// </summary>
    public class DataObjectDAO : AbstractPluggableDAO<DataObject>
    {
        #region Constants and Static Variables

        /// <summary>
        /// Placeholder that GenerateGetSql and CreateView swap for a column list. The double quotes
        /// are part of the token. In the verbatim templates below, each doubled quote is one quote
        /// character, so a template written with ""[COLUMNS_REPLACE]"" holds exactly this text and
        /// String.Replace matches it. If the quotes here are changed, every template must change
        /// with them or the token is left in the SQL.
        /// </summary>
        protected const string COLUMNS_REPLACE = "\"[COLUMNS_REPLACE]\"";

        /// <summary>
        /// Full column list for Normal reads and, with AGG_COLUMNS appended, for NormalAgg reads.
        /// It is also the select list of the DataObjectAgg view. It carries both binary columns,
        /// Data and DataExtended. Populate reads every one of these names by column name, so a
        /// column added here must also exist in CREATE_TABLE and be written by INSERT and UPDATE
        /// before any read can return it.
        /// </summary>
        private const string BASE_SELECT_COLUMNS = @"
           DataObjectID, Guid, DataObjectType, DateTimeStamp, Name, Description, BonIdentifier, ParentGuid,
           Latitude, Longitude, Altitude, InternalObjectTypeName, InternalObjectTypeGuid,
           Data, DataExtended, CreatedBySystemUserGuid, CreatedDateTime, 
           LastModifiedBySystemUserGuid, LastModifiedDateTime, 
           ImageGuid, SecondaryImageGuid, ObjectDescriptor1, ObjectDescriptor2, 
           ObjectDescriptor3, ObjectDescriptor4, ObjectDescriptor5, 
           ObjectDescriptor6, ObjectDescriptor7, ObjectDescriptor8,
           TileID, LocalRowVer, UpdatedInReporting, SequenceNumber, Status, LastCacheIdentifier,
           CreatedByDeviceId, LastModifiedByDeviceId";

        /// <summary>
        /// Column list for UltraLite reads and for the DataObjectAggNoData view. It matches
        /// BASE_SELECT_COLUMNS except that Data and DataExtended are both left out. Populate reads
        /// those two only when ContainsColumn finds them, so rows read with this list do not have
        /// either property assigned from the row.
        /// </summary>
        private const string BASE_SELECT_NO_DATA_COLUMN_COLUMNS = @"
           DataObjectID, Guid, DataObjectType, DateTimeStamp, Name, Description, BonIdentifier, ParentGuid,
           Latitude, Longitude, Altitude, InternalObjectTypeName, InternalObjectTypeGuid,
           CreatedBySystemUserGuid, CreatedDateTime, 
           LastModifiedBySystemUserGuid, LastModifiedDateTime, 
           ImageGuid, SecondaryImageGuid, ObjectDescriptor1, ObjectDescriptor2, 
           ObjectDescriptor3, ObjectDescriptor4, ObjectDescriptor5, 
           ObjectDescriptor6, ObjectDescriptor7, ObjectDescriptor8,
           TileID, LocalRowVer, UpdatedInReporting, SequenceNumber, Status, LastCacheIdentifier,
           CreatedByDeviceId, LastModifiedByDeviceId";

        /// <summary>
        /// Column list for Lite reads and for the DataObjectAggNoDataExt view. It keeps Data but
        /// drops DataExtended, so Populate fills Data and skips DataExtended. The list order
        /// otherwise matches BASE_SELECT_COLUMNS.
        /// </summary>
        private const string BASE_SELECT_NO_DATA_EXT_COLUMN_COLUMNS = @"
           DataObjectID, Guid, DataObjectType, DateTimeStamp, Name, Description, BonIdentifier, ParentGuid,
           Latitude, Longitude, Altitude, InternalObjectTypeName, InternalObjectTypeGuid,
           Data, CreatedBySystemUserGuid, CreatedDateTime, 
           LastModifiedBySystemUserGuid, LastModifiedDateTime, 
           ImageGuid, SecondaryImageGuid, ObjectDescriptor1, ObjectDescriptor2, 
           ObjectDescriptor3, ObjectDescriptor4, ObjectDescriptor5, 
           ObjectDescriptor6, ObjectDescriptor7, ObjectDescriptor8,
           TileID, LocalRowVer, UpdatedInReporting, SequenceNumber, Status, LastCacheIdentifier, 
           CreatedByDeviceId, LastModifiedByDeviceId";

        /// <summary>
        /// Names of the aggregate columns produced by CREATE_VIEW. The leading comma lets
        /// GenerateGetSql append this list straight onto a base column list. These columns exist
        /// only in the views and not in CREATE_TABLE, and GenerateGetSql only pairs them with a
        /// view name as the source.
        /// </summary>
        private const string AGG_COLUMNS = @",
            AggregateCount, AggregateStatus, AggregateCreatedBySystemUserGuid, AggregateLastModifiedBySystemUserGuid, 
            AggregateCreatedDateTime, AggregateLastModifiedDateTime, AggregateCreatedByDeviceId, AggregateLastModifiedByDeviceId";

        /// <summary>
        /// Placeholder for the FROM source. GenerateGetSql replaces it with a table or view name
        /// followed by PRIMARY_ALIAS. It is quoted the same way as COLUMNS_REPLACE and is matched
        /// the same way.
        /// </summary>
        protected const string NAME_REPLACE = "\"[NAME_REPLACE]\"";

        /// <summary>
        /// Constant representing the name of the table in SQLite
        /// </summary>
        public const string TABLE_NAME = "DataObject";

        /// <summary>
        /// Constant representing the name of the Aggregate view
        /// </summary>
        public const string AGG_VIEW_NAME = "DataObjectAgg";

        /// <summary>
        /// Constant representing the main alias
        /// </summary>
        public const string PRIMARY_ALIAS = " do";

        /// <summary>
        /// Constant representing the name of the NoData Aggregate view
        /// </summary>
        public const string AGG_VIEW_NO_DATA = "DataObjectAggNoData";

        /// <summary>
        /// Constant representing the name of the NoData NoExt Aggregate view
        /// </summary>
        public const string AGG_VIEW_NO_DATA_EXT = "DataObjectAggNoDataExt";

        /// <summary>
        /// Counts views named DataObjectAgg in SQLite's sqlite_master catalog. CreateView reads the
        /// count, and a count of 0 leads it to create the views. Only this one view name is
        /// checked; the two NoData view names are not looked up.
        /// </summary>
        private const string AGG_VIEW_EXISTS = "SELECT count(*) FROM sqlite_master WHERE type='view' and name = 'DataObjectAgg'";

        /// <summary>
        /// Template for the three aggregate views. The name token and the column token are replaced
        /// before it runs. For each Item, Inspection or Form row (aliased do), it adds
        /// AggregateCount, which is the number of rows whose ParentGuid equals its Guid. It also
        /// adds AggregateStatus and creator or modifier fields taken from the earliest-created or
        /// latest-modified child. Through coalesce, each of those falls back to the row's own value
        /// when there is no child or the child's value is NULL. An Agg get type run on any other
        /// DataObjectType finds no rows, because the view's WHERE leaves them out.
        /// </summary>
        public const string CREATE_VIEW = @"CREATE VIEW ""[NAME_REPLACE]"" AS
            SELECT ""[COLUMNS_REPLACE]"" , 
            (SELECT count(*) from DataObject as SubDO
            WHERE do.Guid = SubDO.ParentGuid) AS AggregateCount, 
            (SELECT 
	            CASE WHEN do.Status <> 2
	            THEN do.Status
	            ELSE
		            (SELECT 
                        CASE(COUNT(*))
                        WHEN 0 then 2
                        ELSE 1
                        END
                        FROM DataObject as SubDO
                        WHERE do.Guid = SubDO.ParentGuid AND
                        Status <> 2)
	            END
            ) AS AggregateStatus, 
            coalesce( (SELECT CreatedBySystemUserGuid from DataObject as SubDO
            WHERE do.Guid = SubDO.ParentGuid
            ORDER BY CreatedDateTime ASC LIMIT 1), 
            do.CreatedBySystemUserGuid) AS AggregateCreatedBySystemUserGuid, 
            coalesce( (SELECT LastModifiedBySystemUserGuid from DataObject as SubDO
            WHERE do.Guid = SubDO.ParentGuid
            ORDER BY LastModifiedDateTime DESC LIMIT 1),
            do.LastModifiedBySystemUserGuid) AS AggregateLastModifiedBySystemUserGuid, 
            Coalesce( (SELECT CreatedDateTime from DataObject as SubDO
            WHERE do.Guid = SubDO.ParentGuid
            ORDER BY CreatedDateTime ASC LIMIT 1),
            do.CreatedDateTime) AS AggregateCreatedDateTime, 
            Coalesce( (SELECT LastModifiedDateTime from DataObject as SubDO
            WHERE do.Guid = SubDO.ParentGuid
            ORDER BY LastModifiedDateTime DESC LIMIT 1),
            do.LastModifiedDateTime) AS AggregateLastModifiedDateTime, 
            Coalesce( (SELECT CreatedByDeviceId from DataObject as SubDO
            WHERE do.Guid = SubDO.ParentGuid
            ORDER BY CreatedDateTime ASC LIMIT 1),
            do.CreatedByDeviceId) AS AggregateCreatedByDeviceId, 
            Coalesce( (SELECT LastModifiedByDeviceId from DataObject as SubDO
            WHERE do.Guid = SubDO.ParentGuid
            ORDER BY LastModifiedDateTime DESC LIMIT 1),
            do.LastModifiedByDeviceId) AS AggregateLastModifiedByDeviceId FROM DataObject as do
            WHERE 
            DataObjectType = 'NorreRex.Objects.Item' OR
            DataObjectType = 'NorreRex.Objects.Inspection' OR
            DataObjectType = 'NorreRex.Objects.Form'";

        /// <summary>
        /// The same AggregateCount subquery as in CREATE_VIEW, written as a standalone select
        /// expression. It refers to the outer alias do and to SubDO, so it can only be placed in a
        /// query whose source is aliased do. It counts direct children only; grandchildren are not
        /// included.
        /// </summary>
        private const string AGG_DOC_COUNT_COLUMN = @"
            (SELECT count(*) from DataObject as SubDO
            WHERE do.Guid = SubDO.ParentGuid) AS AggregateCount";

        /// <summary>
        /// Rule for AggregateStatus. When the row's own Status is not 2, that Status is returned.
        /// Otherwise the result is 1 if any direct child has a Status other than 2, and 2 if none
        /// does. Examples: own 3 gives 3; own 2 with children 2 and 2 gives 2; own 2 with children
        /// 2 and 4 gives 1; own 2 with no children gives 2. A NULL own Status fails the &lt;&gt;
        /// test and so takes the child path. Children whose Status is NULL are not counted.
        /// </summary>
        private const string AGG_DOC_STATUS_COLUMN = @"
            (SELECT 
	            CASE WHEN do.Status <> 2
	            THEN do.Status
	            ELSE
		            (SELECT 
                        CASE(COUNT(*))
                        WHEN 0 then 2
                        ELSE 1
                        END
                        FROM DataObject as SubDO
                        WHERE do.Guid = SubDO.ParentGuid AND
                        Status <> 2)
	            END
            ) AS AggregateStatus";

        /// <summary>
        /// Creator of the earliest-created direct child. If the row has no child, or that child's
        /// value is NULL, the row's own CreatedBySystemUserGuid is used instead. When two children
        /// share the earliest CreatedDateTime, no further ordering is given, so either creator can
        /// be returned.
        /// </summary>
        private const string AGG_DOC_CREATED_BY_COLUMN = @"
            coalesce( (SELECT CreatedBySystemUserGuid from DataObject as SubDO
            WHERE do.Guid = SubDO.ParentGuid
            ORDER BY CreatedDateTime ASC LIMIT 1), 
            do.CreatedBySystemUserGuid) AS AggregateCreatedBySystemUserGuid";

        /// <summary>
        /// Modifier of the most recently modified direct child, ordered by LastModifiedDateTime
        /// descending. If there is no child, or the value is NULL, the row's own
        /// LastModifiedBySystemUserGuid is used.
        /// </summary>
        private const string AGG_DOC_MODIFIED_BY_COLUMN = @"
            coalesce( (SELECT LastModifiedBySystemUserGuid from DataObject as SubDO
            WHERE do.Guid = SubDO.ParentGuid
            ORDER BY LastModifiedDateTime DESC LIMIT 1),
            do.LastModifiedBySystemUserGuid) AS AggregateLastModifiedBySystemUserGuid";

        /// <summary>
        /// Earliest CreatedDateTime among the direct children, or else the row's own value. The
        /// row's own date is used only when no child value is found; it is not compared with the
        /// children's dates. So a parent created on day 1 whose only child was created on day 5
        /// reports day 5.
        /// </summary>
        private const string AGG_DOC_CREATED_DATE_COLUMN = @"
            Coalesce( (SELECT CreatedDateTime from DataObject as SubDO
            WHERE do.Guid = SubDO.ParentGuid
            ORDER BY CreatedDateTime ASC LIMIT 1),
            do.CreatedDateTime) AS AggregateCreatedDateTime";

        /// <summary>
        /// Latest LastModifiedDateTime among the direct children, or else the row's own value. As
        /// above, the row's own time is not compared with the children's times. So a parent
        /// modified after all of its children still reports the newest child time.
        /// </summary>
        private const string AGG_DOC_MODIFIED_DATE_COLUMN = @"
            Coalesce( (SELECT LastModifiedDateTime from DataObject as SubDO
            WHERE do.Guid = SubDO.ParentGuid
            ORDER BY LastModifiedDateTime DESC LIMIT 1),
            do.LastModifiedDateTime) AS AggregateLastModifiedDateTime";

        /// <summary>
        /// Device of the earliest-created child. It is ordered by CreatedDateTime, the same
        /// ordering used to pick the creator above, so both values come from the same child.
        /// Without a child or a value, the row's own CreatedByDeviceId is used.
        /// </summary>
        private const string AGG_DOC_CREATED_DEVICE_COLUMN = @"
            Coalesce( (SELECT CreatedByDeviceId from DataObject as SubDO
            WHERE do.Guid = SubDO.ParentGuid
            ORDER BY CreatedDateTime ASC LIMIT 1),
            do.CreatedByDeviceId) AS AggregateCreatedByDeviceId";

        /// <summary>
        /// Device of the latest-modified child. It is ordered like AGG_DOC_MODIFIED_BY_COLUMN, so
        /// it comes from the same child as the modifier. Without a child or a value, the row's own
        /// LastModifiedByDeviceId is used.
        /// </summary>
        private const string AGG_DOC_MODIFIED_DEVICE_COLUMN = @"
            Coalesce( (SELECT LastModifiedByDeviceId from DataObject as SubDO
            WHERE do.Guid = SubDO.ParentGuid
            ORDER BY LastModifiedDateTime DESC LIMIT 1),
            do.LastModifiedByDeviceId) AS AggregateLastModifiedByDeviceId";

        private const string GET_DESCRIPTOR_SUM = @"
            SELECT SUM(""[COLUMNS_REPLACE]"" * 1.0)
            FROM DataObject
            WHERE ParentGuid =  @ParentGuid";

        /// <summary>
        /// The same sum, limited to the children that also have the given InternalObjectTypeGuid.
        /// </summary>
        private const string GET_DESCRIPTOR_SUM_BY_TYPE = @"
            SELECT SUM(""[COLUMNS_REPLACE]"" * 1.0)
            FROM DataObject
            WHERE ParentGuid =  @ParentGuid AND InternalObjectTypeGuid = @InternalObjectTypeGuid";

        /// <summary>
        /// Reads a single row by DataObjectID. The condition names the do alias, so NAME_REPLACE
        /// must become a source name followed by PRIMARY_ALIAS; GenerateGetSql does this for every
        /// get type.
        /// </summary>
        private const string GET = @"
            SELECT ""[COLUMNS_REPLACE]""
            FROM ""[NAME_REPLACE]""
            WHERE do.DataObjectID = @DataObjectID";

        /// <summary>
        /// Reads every row of one DataObjectType. The type is compared as the portable type name
        /// that callers bind, which is the same form Insert stores.
        /// </summary>
        private const string GET_BY_TYPE = @"
            SELECT ""[COLUMNS_REPLACE]""
            FROM ""[NAME_REPLACE]"" 
            WHERE do.DataObjectType = @DataObjectType";             

        private const string GET_BY_TYPE_PARENT = @"
            SELECT ""[COLUMNS_REPLACE]""
            FROM ""[NAME_REPLACE]"" 
            WHERE do.DataObjectType = @DataObjectType
            AND do.ParentGuid = @ParentGuid";

        /// <summary>
        /// Reads the direct children of one parent, of any DataObjectType.
        /// </summary>
        private const string GET_BY_PARENT = @"
            SELECT ""[COLUMNS_REPLACE]""
            FROM ""[NAME_REPLACE]"" 
            WHERE do.ParentGuid = @ParentGuid";

        /// <summary>
        /// Returns only the Guid of each direct child. The column list is written out, so
        /// GenerateGetSql only fills in the source name here.
        /// </summary>
        private const string GET_CHILD_GUIDS = @"
            SELECT [Guid]
            FROM ""[NAME_REPLACE]"" 
            WHERE do.ParentGuid = @ParentGuid";

        /// <summary>
        /// Reads the direct children of a parent that match both a DataObjectType and an
        /// InternalObjectTypeGuid.
        /// </summary>
        private const string GET_BY_TYPE_PARENT_IOTG = @"
            SELECT ""[COLUMNS_REPLACE]""
            FROM ""[NAME_REPLACE]"" 
            WHERE do.DataObjectType = @DataObjectType
            AND do.ParentGuid = @ParentGuid
            AND do.InternalObjectTypeGuid = @InternalObjectTypeGuid";

        /// <summary>
        /// Reads root rows of one type and internal object type. A row counts as a root when its
        /// ParentGuid is NULL or the all-zero Guid text, so both forms of "no parent" are matched.
        /// </summary>
        private const string GET_ROOT_BY_IOTG = @"
            SELECT ""[COLUMNS_REPLACE]""
            FROM ""[NAME_REPLACE]"" 
            WHERE do.DataObjectType = @DataObjectType
            AND (do.ParentGuid IS NULL
                 OR do.ParentGuid = '00000000-0000-0000-0000-000000000000')
            AND do.InternalObjectTypeGuid = @InternalObjectTypeGuid";

        /// <summary>
        /// Reads every row of one DataObjectType and InternalObjectTypeGuid, wherever it sits in
        /// the parent tree.
        /// </summary>
        private const string GET_BY_IOTG = @"
            SELECT ""[COLUMNS_REPLACE]""
            FROM ""[NAME_REPLACE]"" 
            WHERE do.DataObjectType = @DataObjectType
            AND do.InternalObjectTypeGuid = @InternalObjectTypeGuid";

        private const string GET_BY_NAME = @"
            SELECT ""[COLUMNS_REPLACE]""
            FROM ""[NAME_REPLACE]"" 
            WHERE do.DataObjectType IN ({0})
            AND do.Name = @Name COLLATE NOCASE LIMIT {1}";

        /// <summary>
        /// Same shape as GET_BY_NAME, but it matches BonIdentifier case-insensitively instead of
        /// Name.
        /// </summary>
        private const string GET_BY_BON_ID = @"
            SELECT ""[COLUMNS_REPLACE]""
            FROM ""[NAME_REPLACE]"" 
            WHERE do.DataObjectType IN ({0})
            AND do.BonIdentifier = @BonIdentifier COLLATE NOCASE LIMIT {1}";

        /// <summary>
        /// Guids of the direct children, read straight from the plain table. It has no
        /// placeholders, so it runs without a GenerateGetSql pass.
        /// </summary>
        private const string GET_GUIDS_BY_PARENT = @"
            SELECT Guid
            FROM DataObject
            WHERE ParentGuid = @ParentGuid";

        /// <summary>
        /// Rows of one type inside a latitude and longitude box. BETWEEN includes both ends, so a
        /// row lying exactly on an edge is returned. Rows stored with NULL coordinates never
        /// satisfy the comparison.
        /// </summary>
        private const string GET_BY_TYPE_BOX = @"
            SELECT ""[COLUMNS_REPLACE]""
            FROM ""[NAME_REPLACE]""
            WHERE do.DataObjectType = @DataObjectType
            AND do.Latitude between @MinLat and @MaxLat
            AND do.Longitude between @MinLon and @MaxLon";

        /// <summary>
        /// Rows whose Guid is in the list that String.Format puts into {0}.
        /// GetDataObjects(List&lt;Guid&gt;) builds that list as quoted literals.
        /// </summary>
        private const string GET_BY_GUIDS = @"
            SELECT ""[COLUMNS_REPLACE]""
            FROM ""[NAME_REPLACE]""
            WHERE do.Guid in ({0})";

        /// <summary>
        /// Reads LastModifiedDateTime for one Guid as a scalar.
        /// </summary>
        private const string GET_LAST_MODIFIED_DATE_TIME = @"
            SELECT LastModifiedDateTime
            FROM DataObject
            WHERE Guid = @Guid";

        private const string GET_MAX_DATA_OBJECT_ID = @" SELECT MAX (DataObjectId) FROM ""[NAME_REPLACE]""";

        private const string GET_GREATER_THAN_DATA_OBJECT_ID = @"
            SELECT Guid
            FROM DataObject
            Where DataObjectId > @DataObjectId";

        /// <summary>
        /// Guids of one type whose UpdatedInReporting is 'N' or NULL. Rows that were never given a
        /// flag therefore count as not updated.
        /// </summary>
        private const string GET_NOT_UPDATED_IN_REPORTING_BY_TYPE = @"
            SELECT Guid
            FROM DataObject
            Where (UpdatedInReporting = 'N' OR UpdatedInReporting is NULL) AND DataObjectType = @DataObjectType";

        /// <summary>
        /// Stores 'Y' in UpdatedInReporting for the one row with this Guid.
        /// </summary>
        private const string SET_UPDATED_IN_REPORTING_BY_GUID = @"UPDATE DataObject
                Set UpdatedInReporting = 'Y'
                WHERE Guid = @Guid";

        /// <summary>
        /// Stores 'N' for one row, which puts it back into the set that
        /// GET_NOT_UPDATED_IN_REPORTING_BY_TYPE returns.
        /// </summary>
        private const string SET_NOT_UPDATED_IN_REPORTING_BY_GUID = @"UPDATE DataObject
                Set UpdatedInReporting = 'N'
                WHERE Guid = @Guid";

        /// <summary>
        /// Stores 'N' on every row of the table, with no type or guid filter.
        /// </summary>
        private const string SET_NOT_UPDATED_IN_REPORTING = @"UPDATE DataObject
                Set UpdatedInReporting = 'N'";

        /// <summary>
        /// Inserts every column except DataObjectID, which is left to the identity column; Insert
        /// reads the new id back through ExecuteSQLGetID. Each column in the first list pairs by
        /// position with the parameter at the same position in VALUES, so both lists must change
        /// together.
        /// </summary>
        private const string INSERT = @"
            INSERT INTO DataObject(Guid, DataObjectType, DateTimeStamp, Name, Description, BonIdentifier, ParentGuid,
                    Latitude, Longitude, Altitude, InternalObjectTypeName, InternalObjectTypeGuid,
                    Data, DataExtended, CreatedDateTime, CreatedBySystemUserGuid, LastModifiedDateTime,
                    LastModifiedBySystemUserGuid, ImageGuid, SecondaryImageGuid, ObjectDescriptor1, ObjectDescriptor2, 
                    ObjectDescriptor3, ObjectDescriptor4, ObjectDescriptor5, 
                    ObjectDescriptor6, ObjectDescriptor7, ObjectDescriptor8,
                    TileID, UpdatedInReporting, SequenceNumber, Status, LastCacheIdentifier, LocalRowVer, CreatedByDeviceId, LastModifiedByDeviceId)
            VALUES (@Guid, @DataObjectType, @DateTimeStamp, @Name, @Description, @BonIdentifier, @ParentGuid,
               @Latitude, @Longitude, @Altitude, @InternalObjectTypeName, @InternalObjectTypeGuid, 
               @Data, @DataExtended, @CreatedDateTime, @CreatedBySystemUserGuid, @LastModifiedDateTime,
               @LastModifiedBySystemUserGuid, @ImageGuid, @SecondaryImageGuid, @ObjectDescriptor1, @ObjectDescriptor2, 
               @ObjectDescriptor3, @ObjectDescriptor4, @ObjectDescriptor5, 
               @ObjectDescriptor6, @ObjectDescriptor7, @ObjectDescriptor8,
               @TileID, @UpdatedInReporting, @SequenceNumber, @Status, @LastCacheIdentifier, @LocalRowVer, @CreatedByDeviceId, @LastModifiedByDeviceId)";

        /// <summary>
        /// Overwrites every mutable column of one row, found by DataObjectID. Guid, DataObjectType,
        /// InternalObjectTypeGuid, CreatedDateTime, CreatedBySystemUserGuid and CreatedByDeviceId
        /// are not in the SET list, so they keep the values written at insert.
        /// </summary>
        private const string UPDATE = @"
            UPDATE DataObject
            SET DateTimeStamp = @DateTimeStamp,
                Latitude = @Latitude,
                Longitude = @Longitude,
                Altitude = @Altitude,
                InternalObjectTypeName = @InternalObjectTypeName,
                Name = @Name,
                Description = @Description,
                BonIdentifier = @BonIdentifier,
                ParentGuid = @ParentGuid,
                Data = @Data,
                DataExtended = @DataExtended,
                LastModifiedDateTime = @LastModifiedDateTime,
                LastModifiedBySystemUserGuid = @LastModifiedBySystemUserGuid, 
                ImageGuid = @ImageGuid,
                SecondaryImageGuid = @SecondaryImageGuid,
                ObjectDescriptor1 = @ObjectDescriptor1, 
                ObjectDescriptor2 = @ObjectDescriptor2,
                ObjectDescriptor3 = @ObjectDescriptor3, 
                ObjectDescriptor4 = @ObjectDescriptor4, 
                ObjectDescriptor5 = @ObjectDescriptor5, 
                ObjectDescriptor6 = @ObjectDescriptor6, 
                ObjectDescriptor7 = @ObjectDescriptor7, 
                ObjectDescriptor8 = @ObjectDescriptor8,
                TileID = @TileID,
                UpdatedInReporting = @UpdatedInReporting,
                SequenceNumber = @SequenceNumber,
                Status = @Status,
                LastCacheIdentifier = @LastCacheIdentifier,
                LocalRowVer = @LocalRowVer,
                LastModifiedByDeviceId = @LastModifiedByDeviceId
            WHERE DataObjectID = @DataObjectID
            ";
        
        private const string INC_UPDATE = @"
            UPDATE DataObject
            SET DateTimeStamp = @DateTimeStamp,
                Latitude = @Latitude,
                Longitude = @Longitude,
                Altitude = @Altitude,
                InternalObjectTypeName = @InternalObjectTypeName,
                Name = @Name,
                Description = @Description,
                BonIdentifier = @BonIdentifier,
                ParentGuid = @ParentGuid,
                Data = @Data,
                DataExtended = @DataExtended,
                LastModifiedDateTime = @LastModifiedDateTime,
                LastModifiedBySystemUserGuid = @LastModifiedBySystemUserGuid, 
                ImageGuid = @ImageGuid,
                SecondaryImageGuid = @SecondaryImageGuid,
                ObjectDescriptor1 = @ObjectDescriptor1, 
                ObjectDescriptor2 = @ObjectDescriptor2,
                ObjectDescriptor3 = @ObjectDescriptor3, 
                ObjectDescriptor4 = @ObjectDescriptor4, 
                ObjectDescriptor5 = @ObjectDescriptor5, 
                ObjectDescriptor6 = @ObjectDescriptor6, 
                ObjectDescriptor7 = @ObjectDescriptor7, 
                ObjectDescriptor8 = @ObjectDescriptor8,
                TileID = @TileID,
                UpdatedInReporting = @UpdatedInReporting,
                SequenceNumber = @SequenceNumber,
                Status = @Status,
                LastCacheIdentifier = @LastCacheIdentifier,
                LocalRowVer = @LocalRowVer,
                LastModifiedByDeviceId = @LastModifiedByDeviceId
            WHERE DataObjectID = @DataObjectID
             
            AND (@LastCacheIdentifier = '00000000-0000-0000-0000-000000000000' OR LastCacheIdentifier != @LastCacheIdentifier)
            AND (@LocalRowVer = 0 OR LocalRowVer < @LocalRowVer)";

        private const string DELETE_BY_OBJECT_ID = @"
            DELETE FROM DataObject
            WHERE Guid = @DataObjectGuid";

        /// <summary>
        /// Deletes every row of one DataObjectType.
        /// </summary>
        private const string DELETE_BY_TYPE = @"
            DELETE FROM DataObject
            WHERE DataObjectType = @DataObjectType";

        /// <summary>
        /// Deletes the rows of one type that also carry the given InternalObjectTypeGuid.
        /// </summary>
        private const string DELETE_BY_TYPE_INTERNAL = @"
            DELETE FROM DataObject
            WHERE DataObjectType = @DataObjectType
            AND InternalObjectTypeGuid = @InternalObjectTypeGuid";

        /// <summary>
        /// Deletes one row only when both its Guid and its type match, so a guid stored under a
        /// different type is left in place.
        /// </summary>
        private const string DELETE_BY_TYPE_AND_GUID = @"
            DELETE FROM DataObject
            WHERE DataObjectType = @DataObjectType
            AND Guid = @Guid";

        /// <summary>
        /// Deletes direct children only. Rows below those children keep a ParentGuid that no longer
        /// points to a stored row.
        /// </summary>
        private const string DELETE_BY_PARENT_GUID = @"
            DELETE FROM DataObject
            Where ParentGuid = @ParentGuid";

        /// <summary>
        /// Deletes every row with this InternalObjectTypeGuid, whatever its DataObjectType.
        /// </summary>
        private const string DELETE_BY_INTERNAL_OBJECT_TYPE_GUID = @"
            DELETE FROM DataObject
            Where InternalObjectTypeGuid = @InternalObjectTypeGuid";

        /// <summary>
        /// GetTableSql fills {0} with the data layer's large-binary type for Data and DataExtended,
        /// and {1} with the identity definition for DataObjectID. Guid is NOT NULL UNIQUE, which
        /// lets Persist find an existing row by Guid and makes GetCount(Guid) return only 0 or 1.
        /// LastCacheIdentifier is NOT NULL, so every insert must bind it; Insert does so from
        /// LastCacheIdentifier.ToString().
        /// </summary>
        private const string CREATE_TABLE = @"
            CREATE TABLE DataObject(
	            DataObjectID {1},
	            DataObjectType nvarchar(255) NOT NULL,
	            DateTimeStamp datetime NOT NULL,
	            Data {0} NULL,
                DataExtended {0} NULL,
	            Guid nvarchar(50) NOT NULL UNIQUE,
                ParentGuid nvarchar(50) NULL,
                Name nvarchar(255) NULL,
                Description nvarchar(255) NULL,
                BonIdentifier nvarchar(255) NULL,
                Latitude float NULL,
                Longitude float NULL,
                Altitude float NULL,
                InternalObjectTypeGuid nvarchar(50) NULL,
                InternalObjectTypeName nvarchar(255) NULL,
                CreatedBySystemUserGuid nvarchar(50) NULL,
                CreatedDateTime datetime NULL,
                LastModifiedBySystemUserGuid nvarchar(50) NULL,
                LastModifiedDateTime datetime NULL,
                ImageGuid nvarchar(50) NULL,
                SecondaryImageGuid nvarchar(50) NULL,
                ObjectDescriptor1 nvarchar(255) NULL,
                ObjectDescriptor2 nvarchar(255) NULL,
                ObjectDescriptor3 nvarchar(255) NULL,    
                ObjectDescriptor4 nvarchar(255) NULL,    
                ObjectDescriptor5 nvarchar(255) NULL,    
                ObjectDescriptor6 nvarchar(255) NULL,    
                ObjectDescriptor7 nvarchar(255) NULL,    
                ObjectDescriptor8 nvarchar(255) NULL,
                TileID nvarchar(20) NULL,
                LocalRowVer bigint NULL,
                UpdatedInReporting nvarchar(50) NULL,
                SequenceNumber int NULL,
                Status int NULL,
                LastCacheIdentifier nvarchar(50) NOT NULL,
                CreatedByDeviceId nvarchar(255) NULL,
                LastModifiedByDeviceId nvarchar(255) NULL)";

        /// <summary>
        /// Index led by DataObjectType and then DateTimeStamp, for lookups filtered by type.
        /// </summary>
        private const string CREATE_INDEX1_OBJECTTYPE_TIMESTAMP = @"
            CREATE INDEX IX1_DataObject ON DataObject 
                (DataObjectType ASC, DateTimeStamp ASC)";

        /// <summary>
        /// Unique index on Guid; the column is also declared UNIQUE in CREATE_TABLE. There is no
        /// DROP_ constant for it, so DropIndexes leaves this index in place.
        /// </summary>
        private const string CREATE_INDEX2_GUID = @"
            CREATE UNIQUE INDEX IX2_DataObject ON DataObject 
                (Guid ASC)";

        /// <summary>
        /// Latitude, longitude and type, the columns the box and shell queries compare.
        /// </summary>
        private const string CREATE_INDEX3_LATITUDE_LOGITUDE_OBJECTTYPE = @"
            CREATE INDEX IX3_DataObject ON DataObject 
                (Latitude ASC, Longitude ASC, DataObjectType Asc)";

        /// <summary>
        /// Type, then InternalObjectTypeName, then DateTimeStamp; its leading pair matches the
        /// per-name counts.
        /// </summary>
        private const string CREATE_INDEX4_OBJECTTYPE_INTERNALOBJECTNAME_TIMESTAMP = @"
            CREATE INDEX IX4_DataObject ON DataObject 
                (DataObjectType ASC, InternalObjectTypeName ASC, DateTimeStamp ASC)";

        /// <summary>
        /// Type and TileID, the two columns every tile query and tile count filters on.
        /// </summary>
        private const string CREATE_INDEX5_OBJECTTYPE_TILEID = @"
            CREATE INDEX IX5_DataObject ON DataObject 
                (DataObjectType ASC, TileID ASC)";

        /// <summary>
        /// DataObjectID, LastCacheIdentifier and LocalRowVer, the three columns INC_UPDATE's WHERE
        /// clause reads.
        /// </summary>
        private const string CREATE_INDEX6_LOCALROWVER = @"
            CREATE INDEX IX6_DataObject ON DataObject
                (DataObjectID ASC, LastCacheIdentifier ASC, LocalRowVer ASC)";

        /// <summary>
        /// ParentGuid and type, the pair used by GET_BY_TYPE_PARENT and by
        /// GET_COUNT_BY_PARENT_AND_TYPE.
        /// </summary>
        private const string CREATE_INDEX7_PARENTGUID_OBJECTTYPE = @"
            CREATE INDEX IX7_DataObject ON DataObject 
                (ParentGuid ASC, DataObjectType ASC)";

        /// <summary>
        /// ParentGuid and Status, the pair read by the AggregateStatus subquery and by
        /// CHECK_DOC_STATUS.
        /// </summary>
        private const string CREATE_INDEX8_PARENTGUID_STATUS = @"
            CREATE INDEX IX8_DataObject ON DataObject 
                (ParentGuid ASC, Status ASC)";

        /// <summary>
        /// Type and LastModifiedDateTime.
        /// </summary>
        private const string CREATE_INDEX9_DATAOBJECTTYPE_LASTMODIFIED = @"
            CREATE INDEX IX9_DataObject ON DataObject 
                (DataObjectType Asc, LastModifiedDateTime ASC)";

        /// <summary>
        /// LastModifiedDateTime on its own.
        /// </summary>
        private const string CREATE_INDEX10_LASTMODIFIED = @"
            CREATE INDEX IX10_DataObject ON DataObject 
                (LastModifiedDateTime ASC)";

        /// <summary>
        /// ParentGuid on its own. Many child subqueries, counts and deletes filter only on this
        /// column.
        /// </summary>
        private const string CREATE_INDEX11_PARENT_GUID = @"
            CREATE INDEX IX11_DataObject ON DataObject 
                (ParentGuid ASC)";

        /// <summary>
        /// Type and BonIdentifier, the columns GET_BY_BON_ID compares.
        /// </summary>
        private const string CREATE_INDEX12_OBJECTTYPE_BON_ID = @"
            CREATE INDEX IX12_DataObject ON DataObject 
                (DataObjectType ASC, BonIdentifier ASC)";

        /// <summary>
        /// Index names passed to DataLayer.DropIndex by DropIndexes. There is no entry for IX2, the
        /// unique Guid index.
        /// </summary>
        private const string DROP_INDEX1 = "IX1_DataObject";
        private const string DROP_INDEX3 = "IX3_DataObject";
        private const string DROP_INDEX4 = "IX4_DataObject";
        private const string DROP_INDEX5 = "IX5_DataObject";
        private const string DROP_INDEX6 = "IX6_DataObject";
        private const string DROP_INDEX7 = "IX7_DataObject";
        private const string DROP_INDEX8 = "IX8_DataObject";
        private const string DROP_INDEX9 = "IX9_DataObject";
        private const string DROP_INDEX10 = "IX10_DataObject";
        private const string DROP_INDEX11 = "IX11_DataObject";
        private const string DROP_INDEX12 = "IX12_DataObject";

        /// <summary>
        /// Rows of one type whose Guid appears in the DataKey table with the given DataKeyType and
        /// Value. The subquery reads DataKey's DataObjectGuid column, so it depends on that table
        /// and column.
        /// </summary>
        private const string GET_BY_TYPE_KEY_VALUE = @"
            SELECT ""[COLUMNS_REPLACE]""
            FROM ""[NAME_REPLACE]""
            WHERE do.DataObjectType = @DataObjectType 
            AND do.Guid IN (SELECT DataObjectGuid
                                 FROM DataKey
                                 WHERE DataKeyType = @DataKeyType
                                 AND Value = @Value)";

        private const string CHECK_DOC_STATUS = @"
        SELECT Guid FROM DataObject
        WHERE Guid = @Guid
        AND Guid {0}
        (SELECT ParentGuid
         FROM DataObject as do2
         WHERE do2.ParentGuid = @Guid
         AND do2.Status = {1})";

        /// <summary>
        /// Box query with explicit &gt;= and &lt;= pairs, the same inclusive test as BETWEEN.
        /// GetDataObjectsInSquare uses it when no internal type list is given.
        /// </summary>
        private const string GET_BY_TYPE_BOX_INTERNAL = @"
            SELECT ""[COLUMNS_REPLACE]""
            FROM ""[NAME_REPLACE]""
            WHERE do.DataObjectType = @DataObjectType
            AND (do.Latitude >= @MinLat AND do.Latitude <= @MaxLat)
            AND (do.Longitude >= @MinLon AND do.Longitude <= @MaxLon)";        
        
        /// <summary>
        /// The same box query with an InternalObjectTypeGuid IN list in {0}. String.Format fills
        /// the list before GenerateGetSql replaces the tokens.
        /// </summary>
        private const string GET_BY_TYPE_BOX_INTERNAL_TYPE = @"
            SELECT ""[COLUMNS_REPLACE]""
            FROM ""[NAME_REPLACE]""
            WHERE do.DataObjectType = @DataObjectType
            AND (do.Latitude >= @MinLat AND do.Latitude <= @MaxLat)
            AND (do.Longitude >= @MinLon AND do.Longitude <= @MaxLon) AND InternalObjectTypeGuid IN ({0})";

        /// <summary>
        /// Counts the rows of one type inside the box, read straight from the table with no tokens.
        /// </summary>
        private const string GET_COUNT_BY_TYPE_BOX_INTERNAL = @"
            SELECT COUNT(*) as CountVal
            FROM DataObject 
            WHERE DataObjectType = @DataObjectType
            AND (Latitude >= @MinLat AND Latitude <= @MaxLat)
            AND (Longitude >= @MinLon AND Longitude <= @MaxLon)";        
        
        /// <summary>
        /// The box count, limited to the guid list in {0}.
        /// </summary>
        private const string GET_COUNT_BY_TYPE_BOX_INTERNAL_TYPE = @"
            SELECT COUNT(*) as CountVal
            FROM DataObject 
            WHERE DataObjectType = @DataObjectType
            AND (Latitude >= @MinLat AND Latitude <= @MaxLat)
            AND (Longitude >= @MinLon AND Longitude <= @MaxLon) AND InternalObjectTypeGuid IN ({0})";

        /// <summary>
        /// Tile query. Its source is FROM DataObject with no alias and no NAME_REPLACE token, so
        /// GenerateGetSql replaces only the column list, and the source stays the plain table
        /// whatever the get type.
        /// </summary>
        private const string GET_BY_TILE_INTERNAL = @"
            SELECT ""[COLUMNS_REPLACE]""
            FROM DataObject 
            WHERE DataObjectType = @DataObjectType
            AND TileID = @TileID";

        /// <summary>
        /// Tile query with an InternalObjectTypeGuid list in {0}.
        /// </summary>
        private const string GET_BY_TILE_INTERNAL_TYPE = @"
            SELECT ""[COLUMNS_REPLACE]""
            FROM DataObject 
            WHERE DataObjectType = @DataObjectType
            AND TileID = @TileID AND InternalObjectTypeGuid IN ({0})";

        /// <summary>
        /// Tile count. The alias base is declared but not used in the conditions. The query has no
        /// tokens, so GenerateGetSql returns it unchanged.
        /// </summary>
        private const string GET_COUNT_BY_TILE_INTERNAL = @"
            SELECT COUNT(*) as CountVal
            FROM DataObject base 
            WHERE DataObjectType = @DataObjectType
            AND TileID = @TileID";

        /// <summary>
        /// Tile count limited to the guid list in {0}.
        /// </summary>
        private const string GET_COUNT_BY_TILE_INTERNAL_TYPE = @"
            SELECT COUNT(*) as CountVal
            FROM DataObject base 
            WHERE DataObjectType = @DataObjectType
            AND TileID = @TileID AND InternalObjectTypeGuid IN ({0})";

        /// <summary>
        /// Rows inside the outer box but not the inner one: the NOT IN subquery removes every row
        /// of the type that lies in the inner box. {0} takes a TOP clause and {1} a LIMIT clause.
        /// The select list is written out without Data, DataExtended, BonIdentifier, TileID, Status
        /// or the version and device columns. It has no tokens and is not passed through
        /// GenerateGetSql.
        /// </summary>
        private const string GET_BY_TYPE_SHELL_INTERNAL = @"
            SELECT {0} DataObjectID, Guid, DataObjectType, DateTimeStamp,
                   Name, Description, ParentGuid,
                   Latitude, Longitude, Altitude, InternalObjectTypeName, InternalObjectTypeGuid,
                   CreatedBySystemUserGuid, CreatedDateTime, 
                   LastModifiedBySystemUserGuid, LastModifiedDateTime, 
                   ImageGuid, SecondaryImageGuid, ObjectDescriptor1, ObjectDescriptor2, 
                   ObjectDescriptor3, ObjectDescriptor4, ObjectDescriptor5, 
                   ObjectDescriptor6, ObjectDescriptor7, ObjectDescriptor8
            FROM DataObject
            WHERE DataObjectType = @DataObjectType
            AND (Latitude >= @OuterMinLat AND Latitude <= @OuterMaxLat)
            AND (Longitude >= @OuterMinLon AND Longitude <= @OuterMaxLon)
            AND DataObjectID NOT IN (SELECT DataObjectID
  		  				             FROM DataObject
						             WHERE DataObjectType = @DataObjectType           
						             AND (Latitude >= @InnerMinLat AND Latitude <= @InnerMaxLat)
						             AND (Longitude >= @InnerMinLon AND Longitude <= @InnerMaxLon))
            {1}";

        /// <summary>
        /// Shell query with an internal type filter. Here {0} is the guid list, used in both the
        /// outer query and the subquery, {1} is the TOP clause and {2} is the LIMIT clause.
        /// </summary>
        private const string GET_BY_TYPE_SHELL_INTERNAL_TYPE = @"
            SELECT {1} DataObjectID, Guid, DataObjectType, DateTimeStamp,
                   Name, Description, ParentGuid,
                   Latitude, Longitude, Altitude, InternalObjectTypeName, InternalObjectTypeGuid,
                   CreatedBySystemUserGuid, CreatedDateTime, 
                   LastModifiedBySystemUserGuid, LastModifiedDateTime, 
                   ImageGuid, SecondaryImageGuid, ObjectDescriptor1, ObjectDescriptor2, 
                   ObjectDescriptor3, ObjectDescriptor4, ObjectDescriptor5, 
                   ObjectDescriptor6, ObjectDescriptor7, ObjectDescriptor8
            FROM DataObject
            WHERE DataObjectType = @DataObjectType
            AND InternalObjectTypeGuid IN ({0})
            AND (Latitude >= @OuterMinLat AND Latitude <= @OuterMaxLat)
            AND (Longitude >= @OuterMinLon AND Longitude <= @OuterMaxLon)
            AND DataObjectID NOT IN (SELECT DataObjectID
  		  				             FROM DataObject
						             WHERE DataObjectType = @DataObjectType
						             AND InternalObjectTypeGuid IN ({0})            
						             AND (Latitude >= @InnerMinLat AND Latitude <= @InnerMaxLat)
						             AND (Longitude >= @InnerMinLon AND Longitude <= @InnerMaxLon))
            {2}";

        /// <summary>
        /// Counts Item rows grouped by type, type name and type guid. Each result row is one
        /// internal object type, with its CountVal.
        /// </summary>
        private const string GET_ITEM_TYPE_COUNT = @"
            SELECT     DataObjectType, InternalObjectTypeName, InternalObjectTypeGuid,
                       COUNT(*) AS CountVal
            FROM         DataObject
            WHERE     (DataObjectType = 'NorreRex.Objects.Item')
            GROUP BY DataObjectType, InternalObjectTypeName, InternalObjectTypeGuid";

        /// <summary>
        /// Count for one Item type name. Because the filter fixes the name, the grouping gives at
        /// most one row, which GetSingleItemCount reads.
        /// </summary>
        private const string GET_SINGLE_ITEM_TYPE_COUNT = @"
            SELECT     DataObjectType, InternalObjectTypeName, 
                       COUNT(*) AS CountVal
            FROM         DataObject
            WHERE     (DataObjectType = 'NorreRex.Objects.Item')
            AND        InternalObjectTypeName = @InternalObjectTypeName
            GROUP BY DataObjectType, InternalObjectTypeName";

        /// <summary>
        /// Counts Inspection rows per InternalObjectTypeName. Unlike GET_ITEM_TYPE_COUNT, it does
        /// not split rows by InternalObjectTypeGuid.
        /// </summary>
        private const string GET_INSPECTION_TYPE_COUNT = @"
            SELECT     DataObjectType, InternalObjectTypeName, 
                       COUNT(*) AS CountVal
            FROM         DataObject
            WHERE     (DataObjectType = 'NorreRex.Objects.Inspection')
            GROUP BY DataObjectType, InternalObjectTypeName";

        /// <summary>
        /// The same per-name count for Form rows.
        /// </summary>
        private const string GET_FORM_TYPE_COUNT = @"
            SELECT     DataObjectType, InternalObjectTypeName, 
                       COUNT(*) AS CountVal
            FROM         DataObject
            WHERE     (DataObjectType = 'NorreRex.Objects.Form')
            GROUP BY DataObjectType, InternalObjectTypeName";

        /// <summary>
        /// Joins a per-type table, whose name is an object type guid, on DataObjectID. The slots
        /// are: {0} TOP, {1} table name, {2} WHERE clause, {3} ORDER BY clause, {4} extra select
        /// columns, {5} LIMIT. The column and source tokens are replaced after formatting.
        /// </summary>
        private const string GET_USER_DEFINED_DOC_QUERY_RESULT = @" 
            SELECT {0} ""[COLUMNS_REPLACE]"" {4}
            FROM ""[NAME_REPLACE]"" 
            JOIN [{1}] qc USING(DataObjectID)
            {2}
            {3}
            {5}";

        /// <summary>
        /// Count form, grouped by type and type name. Only {1} and {2} appear, so the other
        /// arguments given to Format are not used.
        /// </summary>
        private const string GET_USER_DEFINED_DOC_QUERY_RESULT_COUNT = @" 
            SELECT COUNT(*) as CountVal, do.DataObjectType as DataObjectType, do.InternalObjectTypeName as InternalObjectTypeName
            FROM ""[NAME_REPLACE]""
            JOIN [{1}] qc USING(DataObjectID)
            {2}
            GROUP BY do.DataObjectType, do.InternalObjectTypeName";
        
        /// <summary>
        /// Query on the chosen source without a join. The slots are: {0} TOP, {1} WHERE clause, {2}
        /// ORDER BY clause, {3} extra select columns, {4} LIMIT.
        /// </summary>
        private const string GET_STATIC_DOC_QUERY_RESULT = @" 
            SELECT {0} ""[COLUMNS_REPLACE]"" {3}
            FROM ""[NAME_REPLACE]"" 
            {1}
            {2}
            {4}";

        /// <summary>
        /// Count form. Only the WHERE slot {1} is used, and the grouping yields one row per type
        /// and type name, aliased as GetCount reads them.
        /// </summary>
        private const string GET_STATIC_DOC_QUERY_RESULT_COUNT = @" 
            SELECT COUNT(*) as CountVal, do.DataObjectType as DataObjectType, do.InternalObjectTypeName as InternalObjectTypeName
            FROM ""[NAME_REPLACE]"" 
            {1}
            GROUP BY do.DataObjectType, do.InternalObjectTypeName";

        /// <summary>
        /// Reads SystemUser rows, returning only type, Guid and the first three descriptors, which
        /// is what PopulateSystemUserQueryResult reads. It has no format items and no tokens.
        /// </summary>
        private const string GET_USER_DEFINED_SYSTEMUSER_QUERY_RESULT = @" 
                 SELECT do.DataObjectType, do.Guid, do.ObjectDescriptor1, do.ObjectDescriptor2, 
                       do.ObjectDescriptor3
                  FROM DataObject do 
                  WHERE do.DataObjectType = 'NorreRex.Objects.SystemUser'";

        /// <summary>
        /// Counts the rows with this Guid. Because of the UNIQUE constraint on Guid, the result is
        /// 0 or 1.
        /// </summary>
        private const string GET_COUNT = @"
            SELECT COUNT(*) as CountVal
            FROM DataObject
            WHERE Guid = @Guid";

        /// <summary>
        /// Counts the direct children of a parent that have one DataObjectType.
        /// </summary>
        private const string GET_COUNT_BY_PARENT_AND_TYPE = @"
            SELECT COUNT(*) as CountVal
            FROM DataObject
            WHERE ParentGuid = @ParentGuid
            AND DataObjectType = @DataObjectType";

        /// <summary>
        /// Counts the direct children of a parent that have one InternalObjectTypeGuid.
        /// </summary>
        private const string GET_COUNT_BY_PARENT_AND_TYPE_GUID = @"
            SELECT COUNT(*) as CountVal
            FROM DataObject
            WHERE ParentGuid = @ParentGuid
            AND InternalObjectTypeGuid = @InternalObjectTypeGuid";

        /// <summary>
        /// Counts every row with one InternalObjectTypeGuid.
        /// </summary>
        private const string GET_COUNT_BY_TYPE_GUID = @"
            SELECT COUNT(*) as CountVal
            FROM DataObject
            WHERE InternalObjectTypeGuid = @InternalObjectTypeGuid";

        /// <summary>
        /// Counts the direct children of a parent, of any type.
        /// </summary>
        private const string GET_COUNT_BY_PARENT = @"
            SELECT COUNT(*) as CountVal
            FROM DataObject
            WHERE ParentGuid = @ParentGuid";

        #endregion

        #region Private Members

        /// <summary>
        /// Lock object returned by m_lockObject. It is static, so one object is shared by every
        /// DataObjectDAO.
        /// </summary>
        private static object mm_object = new Object();

        /// <summary>
        /// CreateView sets this flag once the views are known to exist, and ForceViewCheck clears
        /// it. It is static, so the value is shared by every instance in the process.
        /// </summary>
        private static bool m_bViewsCreated = false;

        /// <summary>
        /// Read-only access to the shared mm_object.
        /// </summary>
        private static object m_lockObject
        {
            get
            {
                return mm_object;
            }
        }

        #endregion

        #region Constructors
	
        /// <summary>
        /// Creates a new DataObject DAO object for this device.
        /// </summary>
        /// <param name="_connectionManager">The connection manager the DataObject should use to get its connection to create its database connection.</param>
        /// <param name="_dbConfig">The configuration object that contains the database specific information for DataObjects.</param>
        public DataObjectDAO(AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig)
            : this(_connectionManager, _dbConfig, true)
        {
            Initialize();
        }

        /// <summary>
        /// Passes TABLE_NAME and the index flag to AbstractPluggableDAO. The two-argument
        /// constructor reaches this one with true for _createIndexes.
        /// </summary>
        public DataObjectDAO(AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, bool _createIndexes)
            : base(_connectionManager, _dbConfig, TABLE_NAME, _createIndexes)
        {
            Initialize();
        }

        /// <summary>
        /// Clears the shared flag. The next CreateView call on any instance then queries the
        /// catalog again instead of returning at once.
        /// </summary>
        public static void ForceViewCheck()
        {
            m_bViewsCreated = false;
        }

        /// <summary>
        /// Initializes the DAO.
        /// </summary>
        private void Initialize()
        {
        }

        #endregion

        #region Other Methods

        /// <summary>
        /// Creates the views unless they already exist.
        /// </summary>
        private void CreateView()
        {
            // Checks once per process whether the aggregate views exist and creates them if not.
            // The result is recorded in the static flag, so later calls skip the catalog query.
            try
            {
                // Locks on this instance while the static flag is read and set.
                lock (this)
                {
                    // Once the flag is set, no query runs. A view dropped afterwards is not
                    // recreated until ForceViewCheck clears the flag.
                    if (m_bViewsCreated == true)
                    {
                        return;
                    }
                    else
                    {
                        //check to see if the view exists
                        long lcount = (long)GetScalarValue(AGG_VIEW_EXISTS);

                        // When DataObjectAgg is missing, all three views are created. When it
                        // exists, none are, even if one of the NoData views is missing.
                        if (lcount == 0)
                        {
                            // Each view is CREATE_VIEW with a different column list and name, and
                            // the aggregate expressions are the same in all three. Columns are
                            // replaced before the name, so the token text is matched in the
                            // original template.
                            DataLayer.ExecuteSQL(CREATE_VIEW.Replace(COLUMNS_REPLACE, BASE_SELECT_COLUMNS).Replace(NAME_REPLACE, AGG_VIEW_NAME));
                            DataLayer.ExecuteSQL(CREATE_VIEW.Replace(COLUMNS_REPLACE, BASE_SELECT_NO_DATA_COLUMN_COLUMNS).Replace(NAME_REPLACE, AGG_VIEW_NO_DATA));
                            DataLayer.ExecuteSQL(CREATE_VIEW.Replace(COLUMNS_REPLACE, BASE_SELECT_NO_DATA_EXT_COLUMN_COLUMNS).Replace(NAME_REPLACE, AGG_VIEW_NO_DATA_EXT));
                        }

                        // The flag is set in both cases: when the views were just created and when
                        // they were found already present.
                        m_bViewsCreated = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs and rethrows. A failed CREATE therefore leaves the flag unset, and the next
                // call checks and tries again.
                TraceFileHelper.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// Turns a template into runnable SQL by replacing the column token and the source token
        /// for the requested get type. The plain types read the table. The Agg types append
        /// AGG_COLUMNS and read a view: NormalAgg reads the full view, LiteAgg the view without
        /// DataExtended, and UltraLiteAgg the view without either binary column. Templates without
        /// tokens come back unchanged.
        /// </summary>
        private string GenerateGetSql(string _getSql, DataObjectGetType _getType)
        {
            if (_getType == DataObjectGetType.Normal)
            {
                // For GET, this yields BASE_SELECT_COLUMNS from DataObject do, so the condition
                // do.DataObjectID resolves against the alias.
                return _getSql.Replace(COLUMNS_REPLACE, BASE_SELECT_COLUMNS).Replace(NAME_REPLACE, TABLE_NAME + PRIMARY_ALIAS);
            }
            else if (_getType == DataObjectGetType.Lite)
            {
                return _getSql.Replace(COLUMNS_REPLACE, BASE_SELECT_NO_DATA_EXT_COLUMN_COLUMNS).Replace(NAME_REPLACE, TABLE_NAME + PRIMARY_ALIAS);
            }
            else if (_getType == DataObjectGetType.UltraLite)
            {
                return _getSql.Replace(COLUMNS_REPLACE, BASE_SELECT_NO_DATA_COLUMN_COLUMNS).Replace(NAME_REPLACE, TABLE_NAME + PRIMARY_ALIAS);
            }
            else if (_getType == DataObjectGetType.NormalAgg)
            {
                // The Agg sources name views that exist only after CreateView has created them.
                return _getSql.Replace(COLUMNS_REPLACE, BASE_SELECT_COLUMNS + AGG_COLUMNS).Replace(NAME_REPLACE, AGG_VIEW_NAME + PRIMARY_ALIAS);
            }
            else if (_getType == DataObjectGetType.LiteAgg)
            {
                return _getSql.Replace(COLUMNS_REPLACE, BASE_SELECT_NO_DATA_EXT_COLUMN_COLUMNS + AGG_COLUMNS).Replace(NAME_REPLACE, AGG_VIEW_NO_DATA_EXT + PRIMARY_ALIAS);
            }
            else if (_getType == DataObjectGetType.UltraLiteAgg)
            {
                return _getSql.Replace(COLUMNS_REPLACE, BASE_SELECT_NO_DATA_COLUMN_COLUMNS + AGG_COLUMNS).Replace(NAME_REPLACE, AGG_VIEW_NO_DATA + PRIMARY_ALIAS);
            }
            else
            {
                // Reached for any DataObjectGetType value not handled above. Every method that
                // builds its SQL through GenerateGetSql fails here with that value.
                throw new Exception("No DataObjectGetType selected before DataObject get(). A call to BeginGet() is probably required.");
            }
        }

        /// <summary>
        /// Runs parameterless SQL through the data layer and returns the raw scalar. CreateView
        /// unboxes the catalog count it returns as a long.
        /// </summary>
        public object GetScalarValue(string _strSQL)
        {
            return DataLayer.GetScalarValue(_strSQL);
        }

        /// <summary>
        /// Creates a row with _dataTable's schema and fills its columns through StoreToRow.
        /// </summary>
        public void AppendDataRow(DataTable _dataTable, DataObject _dataObject)
        {
            DataRow dr = _dataTable.NewRow();
            StoreToRow(dr, _dataObject);
        }

        /// <summary>
        /// Builds an empty DataTable carrying the table's schema. It returns the first table
        /// produced, or null when none is produced. The connection is closed in the finally block
        /// on every path.
        /// </summary>
        public DataTable GetDataTable()
        {
            IDbConnection connection = null;
            try
            {
                connection = DataLayer.GetConnection();

                IDbDataAdapter adapter = DataLayer.GetDataAdapter(BASE_SELECT_COLUMNS, connection);

                // Maps the source table to TableName, so the schema table that is filled carries
                // that name.
                adapter.TableMappings.Add(TableName, TableName);
                DataSet ds = new DataSet();

                // SchemaType.Mapped applies the mapping above to the schema that is read.
                // FillSchema loads column definitions and no data rows.
                adapter.FillSchema(ds, SchemaType.Mapped);
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }
            finally
            {
                DataLayer.CloseConnectionIfOpen(connection);
            }

            return null;
        }

        /// <summary>
        /// Copies entity fields into a DataRow by column name through StaticRowHandler.
        /// DateTimeStamp is set to the current time through GetQueryDate, as Insert and Update do,
        /// rather than taken from the entity.
        /// </summary>
        public void StoreToRow(DataRow _dataRow, DataObject _entity)
        {
            StaticRowHandler.SetDate(_dataRow, "DateTimeStamp", GetQueryDate(DateTime.Now));

            if (_entity.Latitude == 0 && _entity.Longitude == 0)  //have to eliminate (0, 0) because   
            {                                                        //this is a valid place in the ocean. 
                // Both coordinates are nulled only when both are exactly 0. A point with one zero
                // coordinate, such as (0, 12.5), is stored as given.
                StaticRowHandler.SetDouble(_dataRow, "Latitude", null);
                StaticRowHandler.SetDouble(_dataRow, "Longitude", null);
            }
            else
            {
                StaticRowHandler.SetDouble(_dataRow, "Latitude", _entity.Latitude);
                StaticRowHandler.SetDouble(_dataRow, "Longitude", _entity.Longitude);
            }

            StaticRowHandler.SetString(_dataRow, "TileID", _entity.TileID);
            StaticRowHandler.SetDouble(_dataRow, "Altitude", _entity.Altitude);
            StaticRowHandler.SetString(_dataRow, "InternalObjectTypeName", _entity.InternalObjectTypeName);

            // Guids are written as text because the table keeps them in nvarchar columns.
            StaticRowHandler.SetString(_dataRow, "ParentGuid", _entity.ParentGuid.ToString());

            StaticRowHandler.SetString(_dataRow, "Name", _entity.Name);
            StaticRowHandler.SetString(_dataRow, "Description", _entity.Description);

            StaticRowHandler.SetDate(_dataRow, "@LastModifiedDateTime", GetQueryDate(_entity.LastModifiedDateTime));
            StaticRowHandler.SetString(_dataRow, "LastModifiedBySystemUserGuid", _entity.LastModifiedBySystemUserGuid.ToString());
            StaticRowHandler.SetString(_dataRow, "ImageGuid", _entity.ImageGuid.ToString());
            StaticRowHandler.SetString(_dataRow, "SecondaryImageGuid", _entity.SecondaryImageGuid.ToString());
            StaticRowHandler.SetString(_dataRow, "ObjectDescriptor1", _entity.ObjectDescriptor1);
            StaticRowHandler.SetString(_dataRow, "ObjectDescriptor2", _entity.ObjectDescriptor2);
            StaticRowHandler.SetString(_dataRow, "ObjectDescriptor3", _entity.ObjectDescriptor3);
            StaticRowHandler.SetString(_dataRow, "ObjectDescriptor4", _entity.ObjectDescriptor4);
            StaticRowHandler.SetString(_dataRow, "ObjectDescriptor5", _entity.ObjectDescriptor5);
            StaticRowHandler.SetString(_dataRow, "ObjectDescriptor6", _entity.ObjectDescriptor6);
            StaticRowHandler.SetString(_dataRow, "ObjectDescriptor7", _entity.ObjectDescriptor7);
            StaticRowHandler.SetString(_dataRow, "ObjectDescriptor8", _entity.ObjectDescriptor8);
            StaticRowHandler.SetString(_dataRow, "UpdatedInReporting", _entity.UpdatedInReporting);
            StaticRowHandler.SetBytes(_dataRow, "Data", _entity.Data);
            StaticRowHandler.SetBytes(_dataRow, "DataExtended", _entity.DataExtended);
            StaticRowHandler.SetInteger(_dataRow, "SequenceNumber", _entity.SequenceNumber);
            StaticRowHandler.SetInteger(_dataRow, "Status", (int)_entity.Status);
            StaticRowHandler.SetString(_dataRow, "LastCacheIdentifier", _entity.LastCacheIdentifier.ToString());

            // RowVersion is cast to long for the bigint LocalRowVer column; Populate casts the
            // stored value back to ulong.
            StaticRowHandler.SetLong(_dataRow, "LocalRowVer", (long)_entity.RowVersion);

            StaticRowHandler.SetString(_dataRow, "LastModifiedByDeviceId", _entity.LastModifiedByDeviceId);
        }

        /// <summary>
        /// Populates the entity with the data in the result set provided.
        /// </summary>
        /// <param name="_datarow">The result set to pull the values from.</param>
        /// <returns>The populated DataObject.</returns> 
        override public DataObject Populate(DataRow _datarow)
        {
            // Builds the entity from the columns shared by the three column lists, then sets the
            // optional columns only when the row has them, so one method serves all six get types.
            // InternalObjectGuid is also read from the Guid column, so both properties hold the
            // row's own Guid. DateTimeStamp is marked as local time.
            DataObject entity = new DataObject()
            {
                DataObjectType = TypeFactory.GetType(StaticRowHandler.GetString(_datarow, "DataObjectType")),
                DateTimeStamp = DateTime.SpecifyKind(StaticRowHandler.GetDate(_datarow, "DateTimeStamp"), DateTimeKind.Local),
                Guid = StaticRowHandler.GetStringAsGuid(_datarow, "Guid"),
                ID = StaticRowHandler.GetInteger(_datarow, "DataObjectID"),
                Name = StaticRowHandler.GetString(_datarow, "Name"),
                ParentGuid = StaticRowHandler.GetStringAsGuid(_datarow, "ParentGuid"),
                Description = StaticRowHandler.GetString(_datarow, "Description"),
                BonIdentifier = StaticRowHandler.GetString(_datarow, "BonIdentifier"),
                Altitude = StaticRowHandler.GetNullableDouble(_datarow, "Altitude"),
                Longitude = StaticRowHandler.GetNullableDouble(_datarow, "Longitude"),
                Latitude = StaticRowHandler.GetNullableDouble(_datarow, "Latitude"),
                InternalObjectTypeName = StaticRowHandler.GetString(_datarow, "InternalObjectTypeName"),
                InternalObjectTypeGuid = StaticRowHandler.GetNullableStringAsGuid(_datarow, "InternalObjectTypeGuid"),
                InternalObjectGuid = StaticRowHandler.GetStringAsGuid(_datarow, "Guid"),
                LastModifiedBySystemUserGuid = StaticRowHandler.GetStringAsGuid(_datarow, "LastModifiedBySystemUserGuid"),
                LastModifiedDateTime = StaticRowHandler.GetDate(_datarow, "LastModifiedDateTime"),
                CreatedBySystemUserGuid = StaticRowHandler.GetStringAsGuid(_datarow, "CreatedBySystemUserGuid"),
                CreatedDateTime = StaticRowHandler.GetDate(_datarow, "CreatedDateTime"),
                ImageGuid = StaticRowHandler.GetNullableStringAsGuid(_datarow, "ImageGuid"),
                SecondaryImageGuid = StaticRowHandler.GetNullableStringAsGuid(_datarow, "SecondaryImageGuid"),
                ObjectDescriptor1 = StaticRowHandler.GetString(_datarow, "ObjectDescriptor1"),
                ObjectDescriptor2 = StaticRowHandler.GetString(_datarow, "ObjectDescriptor2"),
                ObjectDescriptor3 = StaticRowHandler.GetString(_datarow, "ObjectDescriptor3"),
                ObjectDescriptor4 = StaticRowHandler.GetString(_datarow, "ObjectDescriptor4"),
                ObjectDescriptor5 = StaticRowHandler.GetString(_datarow, "ObjectDescriptor5"),
                ObjectDescriptor6 = StaticRowHandler.GetString(_datarow, "ObjectDescriptor6"),
                ObjectDescriptor7 = StaticRowHandler.GetString(_datarow, "ObjectDescriptor7"),
                ObjectDescriptor8 = StaticRowHandler.GetString(_datarow, "ObjectDescriptor8"),
                TileID = StaticRowHandler.GetString(_datarow, "TileID"),
                RowVersion = (ulong)StaticRowHandler.GetLong(_datarow, "LocalRowVer"),
                UpdatedInReporting = StaticRowHandler.GetString(_datarow, "UpdatedInReporting"),
                SequenceNumber = StaticRowHandler.GetInteger(_datarow, "SequenceNumber"),
                Status = (NorreRex.Objects.Constants.Status)StaticRowHandler.GetInteger(_datarow, "Status"),
                LastCacheIdentifier = StaticRowHandler.GetStringAsGuid(_datarow, "LastCacheIdentifier"),
                CreatedByDeviceId = StaticRowHandler.GetString(_datarow, "CreatedByDeviceId"),
                LastModifiedByDeviceId = StaticRowHandler.GetString(_datarow, "LastModifiedByDeviceId")
            };

            // report is the same object as entity; the remaining steps set further properties on
            // it.
            DataObject report = entity;

            // Data is set before the first HandlePostPopulate call. DataExtended and the aggregate
            // values are set after it, so only the second call, at the end, sees them.
            if (StaticRowHandler.ContainsColumn(_datarow, "Data"))
            {
                report.Data = StaticRowHandler.GetBinary(_datarow, "Data");
            }

            HandlePostPopulate(report);

            if (StaticRowHandler.ContainsColumn(_datarow, "DataExtended"))
            {
                report.DataExtended = StaticRowHandler.GetBinary(_datarow, "DataExtended");
            }

            // Aggregate columns are present only when the source was one of the views, that is,
            // for the Agg get types.
            if (StaticRowHandler.ContainsColumn(_datarow, "AggregateCount"))
            {
                report.AggregateCount = StaticRowHandler.GetInteger(_datarow, "AggregateCount");
            }

            if (StaticRowHandler.ContainsColumn(_datarow, "AggregateStatus"))
            {
                // When the column is absent, AggregateStatus is not assigned here.
                // PopulateQueryResult instead copies Status into it in that case.
                report.AggregateStatus = (NorreRex.Objects.Constants.Status)StaticRowHandler.GetInteger(_datarow, "AggregateStatus");
            }

            if (StaticRowHandler.ContainsColumn(_datarow, "AggregateCreatedByDeviceId"))
            {
                report.AggregateCreatedByDeviceId = StaticRowHandler.GetString(_datarow, "AggregateCreatedByDeviceId");
            }

            if (StaticRowHandler.ContainsColumn(_datarow, "AggregateCreatedBySystemUserGuid"))
            {
                report.AggregateCreatedBySystemUserGuid = StaticRowHandler.GetNullableStringAsGuid(_datarow, "AggregateCreatedBySystemUserGuid");
            }

            if (StaticRowHandler.ContainsColumn(_datarow, "AggregateCreatedDateTime"))
            {
                report.AggregateCreatedDateTime = StaticRowHandler.GetNullableDate(_datarow, "AggregateCreatedDateTime");
            }

            if (StaticRowHandler.ContainsColumn(_datarow, "AggregateLastModifiedByDeviceId"))
            {
                report.AggregateLastModifiedByDeviceId = StaticRowHandler.GetString(_datarow, "AggregateLastModifiedByDeviceId");
            }

            if (StaticRowHandler.ContainsColumn(_datarow, "AggregateLastModifiedBySystemUserGuid"))
            {
                report.AggregateLastModifiedBySystemUserGuid = StaticRowHandler.GetNullableStringAsGuid(_datarow, "AggregateLastModifiedBySystemUserGuid");
            }

            if (StaticRowHandler.ContainsColumn(_datarow, "AggregateLastModifiedDateTime"))
            {
                report.AggregateLastModifiedDateTime = StaticRowHandler.GetNullableDate(_datarow, "AggregateLastModifiedDateTime");
            }

            // Second call, made after every optional column has been read.
            HandlePostPopulate(report);
            return report;
        }

        public override DataObject GetNewItem()
        {
          return new DataObject();
        } 

        public AbstractDataLayer GetDataLayer()
        {
            return DataLayer;
        }

        /// <summary>
        /// Transactions are begun, committed and rolled back directly on the ADO.NET objects passed
        /// in.
        /// </summary>
        public override IDbTransaction BeginTransaction(IDbConnection _connection)
        {
            return _connection.BeginTransaction();
        }

        public override void CommitTransaction(IDbTransaction _transaction)
        {
            _transaction.Commit();
        }

        public override void RollbackTransaction(IDbTransaction _transaction)
        {
            _transaction.Rollback();
        }

        /// <summary>
        /// Retrieves the specified DataObject.
        /// </summary>
        /// <param name="_id">The database id of the DataObject.</param>
        /// <returns>The requested DataObject.</returns>
        override public DataObject Get(int _id)
        {
            // Goes through the transaction overload with null, which in turn uses the Normal get
            // type. The row is therefore read from the plain table with both binary columns and no
            // aggregates.
            return Get(null, _id);
        }

        public override DataObject Get(IDbTransaction _transaction, int _id)
        {
            return Get(_transaction, _id, DataObjectGetType.Normal);
        }

        /// <summary>
        /// Retrieves the specified DataObject.
        /// </summary>
        /// <param name="_transaction">The current transaction.</param>
        /// <param name="_id">The database id of the DataObject.</param>
        /// <param name="_getType">The columns and source to read from.</param>
        /// <returns>The requested DataObject, or null when the id is 0.</returns>
        public DataObject Get(IDbTransaction _transaction, int _id, DataObjectGetType _getType)
        {
            // The parameter list is disposed in the finally block on every path, including the
            // early return for id 0.
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                // An id of 0 is what Persist treats as "not stored". Guid lookups that resolve to
                // 0 therefore end here and return null without running a query.
                if (_id == 0) 
                {
                    return null;
                }

                pl.Add("@DataObjectID", DataType.Int, _id);
                // GetItem receives the completed SQL and the parameters; the transaction may be
                // null.
                return GetItem(_transaction, GenerateGetSql(GET, _getType), pl);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// Retrieves the specified DataObjects.
        /// </summary>
        /// <param name="_guids">The ids of the DataObjects to retrieve.</param>
        /// <param name="_getType">The columns and source to read from.</param>
        /// <returns>The requested DataObjects.</returns>
        public List<DataObject> GetDataObjects(List<Guid> _guids, DataObjectGetType _getType)
        {
            // Guids go into the SQL as quoted literals rather than as parameters. A list of n
            // guids yields n literals in one IN clause; two guids give 'g1','g2'. An empty list
            // returns a new empty list without touching the database.
            if (_guids.Count > 0)
            {
                StringBuilder guidList = new StringBuilder();

                foreach (Guid guid in _guids)
                {
                    guidList.Append("'");
                    guidList.Append(guid);
                    guidList.Append("',");
                }

                string strSql = String.Empty;

                // Drops the trailing comma left by the loop.
                if (guidList.Length > 1)
                {
                    guidList.Remove(guidList.Length - 1, 1);
                }

                // The tokens are replaced first, then String.Format puts the list into {0}.
                strSql = String.Format(GenerateGetSql(GET_BY_GUIDS, _getType), guidList);

                return GetList(strSql);
            }

            return new List<DataObject>();
        }

        public List<Guid> GetDataObjectGuidsNotUpdatedInReportingByObjectType(Type _objectType)
        {
            // Returns the Guids of rows of this type that are not marked 'Y', binding
            // _objectType.FullName as the type. The list is empty when nothing matches or no table
            // comes back.
            DBParameterList pl = new DBParameterList(ParameterManager);
            try
            {
                pl.Add("DataObjectType", DataType.String, _objectType.FullName);
                List<Guid> retList = new List<Guid>();

                // The query runs through DataLayer.GetDataSet, and only the first result table is
                // read.
                DataSet ds = DataLayer.GetDataSet(GET_NOT_UPDATED_IN_REPORTING_BY_TYPE, pl);
                if (ds.Tables.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        Guid guid = StaticRowHandler.GetStringAsGuid(dr, "Guid");
                        retList.Add(guid);
                    }
                }

                return retList;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// Gets all of the DataObjects belonging to the specified object type.
        /// </summary>
        /// <param name="_getType">The columns and source to read from.</param>
        /// <returns>A BiomeDictionary is returned containing all the requested objects. If there are no
        /// objects of the requested type, then a BiomeDictionary is still returned but is empty.</returns>
        public BiomeDictionary<U> GetDataObjects<U>(DataObjectGetType _getType)
            where U : AbstractObject
        {
            // Loads every row of type U and turns each row that has Data into a U, keyed by that
            // object's Guid. Returns an empty dictionary when no row qualifies, and null only if
            // the list lookup gives null.
            List<DataObject> dataObjects = GetDataObjects(typeof(U), _getType);
            if (dataObjects != null)
            {
                BiomeDictionary<U> biomeDictionary = new BiomeDictionary<U>();
                foreach (DataObject dataObject in dataObjects)
                {
                    // Rows whose Data is null are skipped rather than added as empty entries.
                    if (dataObject.Data != null)
                    {
                        // GetObject<U> builds the object from the row; the dictionary key is that
                        // object's own Guid.
                        U objectReturned = dataObject.GetObject<U>();
                        AbstractObject abstractObject = (AbstractObject)objectReturned;
                        biomeDictionary.Add(abstractObject.Guid, objectReturned);
                    }
                }

                return biomeDictionary;
            }

            return null;
        }

        /// <summary>
        /// Retrieves the specified object.
        /// </summary>
        /// <param name="_objectGuid">The uniqueId of the object</param>
        /// <returns>The retrieved object</returns>
        public U Get<U>(Guid _objectGuid, DataObjectGetType _getType)
        {
            // Reads outside any transaction.
            return Get<U>(null, _objectGuid, _getType);
        }

        /// <summary>
        /// Retrieves the specified object.
        /// </summary>
        /// <param name="_transaction">The current transaction.</param>
        /// <param name="_objectGuid">The uniqueId of the object</param>
        /// <returns>The requested object.</returns>
        public U Get<U>(IDbTransaction _transaction, Guid _objectGuid, DataObjectGetType _getType)
        {
            // Finds the row by Guid and converts its Data into U. default(U) is returned both when
            // the row is missing and when its Data is null.
            DataObject dataObject = Get(_transaction, _objectGuid, _getType);
            if (dataObject != null)
            {
                if (dataObject.Data != null)
                {
                    return dataObject.GetObject<U>();
                }

                return default(U);
            }

            return default(U);
        }

        /// <summary>
        /// Retrieves the specified DataObject.
        /// </summary>
        /// <param name="_transaction">The current transaction.</param>
        /// <param name="_objectGuid">The uniqueId of the object</param>
        /// <returns>The requested DataObject.</returns>
        public DataObject Get(IDbTransaction _transaction, Guid _objectGuid, DataObjectGetType _getType)
        {
            // Two steps: GetID maps the Guid to a DataObjectID, then the id read applies the get
            // type. An unknown Guid gives id 0 and therefore null.
            int id = GetID(_transaction, _objectGuid);
            return Get(_transaction, id, _getType);
        }

        /// <summary>
        /// Retrieves the specified DataObject.
        /// </summary>
        /// <param name="_objectGuid">The uniqueId of the object</param>
        /// <returns>The requested DataObject in the form of a QueryResult.</returns>
        public QueryResult GetQueryResult(Guid _objectGuid, DataObjectGetType _getType)
        {
            // Returns null when the row is missing or has no Data; otherwise returns a QueryResult
            // built from the DataObject.
            DataObject dataObject = Get(null, _objectGuid, _getType);
            if (dataObject != null)
            {
                if (dataObject.Data != null)
                {
                    return new QueryResult(dataObject);
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Gets all DataObjects of the given type.
        /// </summary>
        public List<DataObject> GetDataObjects(Type _dataObjectType, DataObjectGetType _getType)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                // Types are matched in the portable form produced by XmlSerializationHelper, which
                // is the form Insert stores.
                pl.Add("DataObjectType", 255, XmlSerializationHelper.GetPortableTypeName(_dataObjectType));
                return GetList(GenerateGetSql(GET_BY_TYPE, _getType), pl);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// Gets the DataObjects of the given type below the given parent.
        /// </summary>
        public List<DataObject> GetDataObjects(Type _dataObjectType, Guid _parentGuid, DataObjectGetType _getType)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                pl.Add("@DataObjectType", 255, XmlSerializationHelper.GetPortableTypeName(_dataObjectType));
                // @ParentGuid is bound from the Guid value with size 50 and compared against the
                // text column.
                pl.Add("@ParentGuid", 50, _parentGuid);
                return GetList(GenerateGetSql(GET_BY_TYPE_PARENT, _getType), pl);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// Gets the DataObjects of the given type and internal object type below the given parent.
        /// </summary>
        public List<DataObject> GetDataObjects(Type _dataObjectType, Guid _parentGuid, Guid _internalObjectTypeGuid, DataObjectGetType _getType)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                // Holds a lock on this instance while the parameters are built and the query runs.
                // Two threads sharing this DAO therefore run this query one at a time.
                lock (this)
                {
                    pl.Add("@DataObjectType", 255, XmlSerializationHelper.GetPortableTypeName(_dataObjectType));
                    pl.Add("@ParentGuid", 50, _parentGuid);
                    pl.Add("@InternalObjectTypeGuid", 50, _internalObjectTypeGuid);
                    return GetList(GenerateGetSql(GET_BY_TYPE_PARENT_IOTG, _getType), pl);
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// Gets the DataObjects of the given type and internal object type that have no parent.
        /// </summary>
        public List<DataObject> GetRootDataObjects(Type _dataObjectType, Guid _internalObjectTypeGuid, DataObjectGetType _getType)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                // Locks this instance like the lookup above.
                lock (this)
                {
                    pl.Add("@DataObjectType", 255, XmlSerializationHelper.GetPortableTypeName(_dataObjectType));
                    pl.Add("@InternalObjectTypeGuid", 50, _internalObjectTypeGuid);
                    return GetList(GenerateGetSql(GET_ROOT_BY_IOTG, _getType), pl);
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// Gets the DataObjects of the given type and internal object type.
        /// </summary>
        public List<DataObject> GetDataObjectsByTypeGuid(Type _dataObjectType, Guid _internalObjectTypeGuid, DataObjectGetType _getType)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                // Locks this instance like the lookups above.
                lock (this)
                {
                    pl.Add("@DataObjectType", 255, XmlSerializationHelper.GetPortableTypeName(_dataObjectType));
                    pl.Add("@InternalObjectTypeGuid", 50, _internalObjectTypeGuid);
                    return GetList(GenerateGetSql(GET_BY_IOTG, _getType), pl);
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// Gets the DataObjects of the given types with the given name, ignoring case.
        /// </summary>
        public List<DataObject> GetDataObjectsByName(List<Type> _dataObjectTypes, string _name, DataObjectGetType _getType, int _maxRows)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                lock (this)
                {
                    // The name is a bound parameter; the type list and the row limit are formatted
                    // into the text. With two types and _maxRows 20, the clause reads IN with two
                    // quoted portable type names, followed by LIMIT 20.
                    pl.Add("@Name", 255, _name);

                    StringBuilder typeList = new StringBuilder();

                    foreach (Type type in _dataObjectTypes)
                    {
                        typeList.Append("'");
                        typeList.Append(XmlSerializationHelper.GetPortableTypeName(type));
                        typeList.Append("',");
                    }

                    // Removes the trailing comma. With an empty type list the builder stays empty
                    // and nothing is removed.
                    if (typeList.Length > 1)
                    {
                        typeList.Remove(typeList.Length - 1, 1);
                    }

                    string strSql = String.Format(GenerateGetSql(GET_BY_NAME, _getType), typeList, _maxRows);
                    return GetList(strSql, pl);
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// Gets the DataObjects of the given types with the given identifier, ignoring case.
        /// </summary>
        public List<DataObject> GetDataObjectsByBonIdentifier(List<Type> _dataObjectTypes, string _id, DataObjectGetType _getType, int _maxRows)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                lock (this)
                {
                    // Built the same way as GetDataObjectsByName, with @BonIdentifier in place of
                    // @Name.
                    pl.Add("@BonIdentifier", 255, _id);

                    StringBuilder typeList = new StringBuilder();

                    foreach (Type type in _dataObjectTypes)
                    {
                        typeList.Append("'");
                        typeList.Append(XmlSerializationHelper.GetPortableTypeName(type));
                        typeList.Append("',");
                    }

                    if (typeList.Length > 1)
                    {
                        typeList.Remove(typeList.Length - 1, 1);
                    }

                    string strSql = String.Format(GenerateGetSql(GET_BY_BON_ID, _getType), typeList, _maxRows);
                    return GetList(strSql, pl);
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// Gets the DataObjects below the given parent.
        /// </summary>
        public List<DataObject> GetDataObjects(Guid _parentGuid, DataObjectGetType _getType)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                // Returns every direct child, whatever its type.
                pl.Add("@ParentGuid", 50, _parentGuid);
                return GetList(GenerateGetSql(GET_BY_PARENT, _getType), pl);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// Gets the guids of the DataObjects below the given parent.
        /// </summary>
        public List<Guid> GetChildGuids(Guid _parentGuid)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                pl.Add("@ParentGuid", 50, _parentGuid);
                // GET_CHILD_GUIDS has no column token, so the get type only supplies the source;
                // Normal makes it the plain table aliased do.
                return GetGuidList(GenerateGetSql(GET_CHILD_GUIDS, DataObjectGetType.Normal), pl);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// Sums an object descriptor over the children of a parent, optionally limited to one internal object type.
        /// </summary>
        /// <param name="_descriptorNumber">The descriptor to sum, 1 to 8.</param>
        /// <returns>The sum, or null when the descriptor number is out of range or there is nothing to sum.</returns>
        public double? GetDescriptorSum(Guid _parentGuid, Guid _typeGuid, int _descriptorNumber)
        {
            // The descriptor number is joined into the column name, so this check limits the SQL
            // to ObjectDescriptor1 through ObjectDescriptor8. Numbers outside that range return
            // null without running a query.
            if (_descriptorNumber < 1 || _descriptorNumber > 8)
            {
                return null;
            }

            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                pl.Add("@ParentGuid", 50, _parentGuid);
                pl.Add("@InternalObjectTypeGuid", 50, _typeGuid);
                pl.Add("@DescriptorNumber", DataType.Int, _descriptorNumber);

                string sql = null;
                // An empty type guid means no type filter, so all direct children are summed.
                // Example: children holding ObjectDescriptor3 values '4' and '6', descriptor 3 and
                // an empty type guid give 10.0.
                if (_typeGuid == Guid.Empty)
                {
                    sql = GET_DESCRIPTOR_SUM.Replace(COLUMNS_REPLACE, "ObjectDescriptor" + _descriptorNumber);
                }
                else
                {
                    sql = GET_DESCRIPTOR_SUM_BY_TYPE.Replace(COLUMNS_REPLACE, "ObjectDescriptor" + _descriptorNumber);
                }

                object sum = DataLayer.GetScalarValue(sql, pl);
                // With no matching rows, or only NULL values, SUM returns NULL. It arrives here as
                // DBNull and becomes null.
                if (sum == DBNull.Value)
                {
                    return null;
                }

                return (double?)sum;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        public List<Guid> GetDataObjectGuids(Guid _parentGuid)
        {
            // Reads outside any transaction.
            return GetDataObjectGuids(null, _parentGuid);
        }

        public List<Guid> GetDataObjectGuids(IDbTransaction _transaction, Guid _parentGuid)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                pl.Add("@ParentGuid", 50, _parentGuid);
                // Runs the plain-table SQL directly, and can take part in the caller's
                // transaction.
                return GetGuidList(_transaction, GET_GUIDS_BY_PARENT, pl);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// Gets the DataObjects of the given type inside the given GeoBox.
        /// </summary>
        public List<DataObject> GetDataObjects(Type _dataObjectType, GeoBox _geoBox, DataObjectGetType _getType)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                // The box bounds are bound as doubles. Each minimum must not exceed its maximum,
                // because BETWEEN with a reversed range matches nothing.
                pl.Add("@DataObjectType", 255, XmlSerializationHelper.GetPortableTypeName(_dataObjectType));
                pl.Add("@MinLat", DataType.Double, _geoBox.minLatitude);
                pl.Add("@MaxLat", DataType.Double, _geoBox.maxLatitude);
                pl.Add("@MinLon", DataType.Double, _geoBox.minLongitude);
                pl.Add("@MaxLon", DataType.Double, _geoBox.maxLongitude);
                return GetList(GenerateGetSql(GET_BY_TYPE_BOX, _getType), pl);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// Given the type and a key type/value pair retrieve
        /// any DataObject that matches.
        /// </summary>
        /// <param name="_dataObjectType">The type of dataobject loooking for.</param>
        /// <param name="_dataKeyType">The key type to use to match on.</param>
        /// <param name="_value">The value to match on.</param>
        /// <returns>List of DataObjects with DataKeys associated to them that the specified type and value</returns>
        public List<DataObject> GetByTypeKeyValue(Type _dataObjectType, string _dataKeyType, string _value, DataObjectGetType _getType)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                // @Value is bound with size 50 and compared with DataKey.Value in the subquery.
                pl.Add("@DataObjectType", 255, XmlSerializationHelper.GetPortableTypeName(_dataObjectType));
                pl.Add("@DataKeyType", 255, _dataKeyType);
                pl.Add("@Value", 50, _value);
                return GetList(GenerateGetSql(GET_BY_TYPE_KEY_VALUE, _getType), pl);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        public DateTime GetLastModifiedDateTime(Guid _guid)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                pl.Add("@Guid", 50, _guid.ToString());
                // The scalar is cast to DateTime?. A null scalar gives a value-less result and
                // leads to the fixed date returned below.
                DateTime? lastModified = (DateTime?)DataLayer.GetScalarValue(GET_LAST_MODIFIED_DATE_TIME, pl);

                if (lastModified.HasValue)
                {
                    return lastModified.Value;
                }

                return new DateTime(1900, 1, 1);  //the minimum date value that the SQL CE dBMS supports.
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// Returns true when the document row exists and none of its direct children has Status 1;
        /// a document with no children also gives true. Children with Status 2 and 3 give true, and
        /// one child with Status 1 gives false. A missing document yields no row, a null result and
        /// false.
        /// </summary>
        public bool GetAllDocChildrenAreComplete(Guid _docGuid)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                pl.Add("@Guid", 50, _docGuid.ToString());
                // Puts not in and the Status 1 into CHECK_DOC_STATUS as text.
                string sql = string.Format(CHECK_DOC_STATUS,"not in", 1);
                string result = (string)DataLayer.GetScalarValue(sql, pl);

                // The text returned is the document's own Guid; any non-empty Guid counts as a
                // hit.
                if (!string.IsNullOrEmpty(result) && new Guid(result) != Guid.Empty)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// Saves a single-item DataObject to this DataObject store.
        /// </summary>
        /// <param name="_transaction">Any current transaction.</param>
        /// <param name="_entity">The object that is to be persisted.</param>
        /// <returns>
        /// The number of records persisted.
        /// </returns>
        public override int Persist(IDbTransaction _transaction, DataObject _entity)
        {
            #region insert only persist method
            // With InsertOnly set, the row is inserted without looking for an existing one. A Guid
            // that is already stored then meets the UNIQUE constraint on the Guid column.
            if (InsertOnly)
            {
                return Insert(_transaction, _entity);
            }
            #endregion
            #region update then insert persist method

            // check if this data_object is already in the database!
            _entity.ID = GetID(_transaction, _entity.Guid);

            // GetID's result is stored on the entity first. An update then binds the id it found,
            // and an insert replaces it with the new identity.
            if (_entity.ID == 0)
            {
                //do an insert since it is not stored yet
                return Insert(_transaction, _entity);
            }
            else
            {
                // IncrementalPerist selects the guarded INC_UPDATE. The result is whatever
                // ExecuteSQL reports, and the guards can leave the row unchanged.
                if (_entity.IncrementalPerist)
                {
                    return Update(_transaction, _entity, INC_UPDATE);
                }
                else
                {
                    return Update(_transaction, _entity, UPDATE);
                }
            }
            #endregion
        }

        /// <summary>
        /// Binds every parameter used by UPDATE and INC_UPDATE, then runs the given statement,
        /// inside _transaction when one is passed. DateTimeStamp is set to the current time.
        /// Creator fields and InternalObjectTypeGuid are not bound, because neither statement sets
        /// them.
        /// </summary>
        private int Update(IDbTransaction _transaction, DataObject _entity, string _sql)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                pl.Add("@DateTimeStamp", DataType.DateTime, GetQueryDate(DateTime.Now));
                pl.Add("@DataObjectID", DataType.Int, _entity.ID);

                pl.AddNullIfZero("@Latitude", DataType.Double, _entity.Latitude);
                pl.AddNullIfZero("@Longitude", DataType.Double, _entity.Longitude);
                pl.AddNullableString("@TileID", _entity.TileID);
                pl.AddNullIfZero("@Altitude", DataType.Double, _entity.Altitude);
                pl.Add("@InternalObjectTypeName", 255, _entity.InternalObjectTypeName);

                // ParentGuid is nullable: when it has a value, its text is stored; when it has
                // none, NULL is stored.
                if (_entity.ParentGuid.HasValue)
                {
                    pl.AddNullableString("@ParentGuid", _entity.ParentGuid.ToString());
                }
                else
                {
                    pl.AddNullableString("@ParentGuid", null);
                }

                pl.AddNullableString("@Name", _entity.Name);
                pl.AddNullableString("@Description", _entity.Description);
                pl.AddNullableString("@BonIdentifier", _entity.BonIdentifier);
                pl.Add("@Data", DataType.LargeBinaryData, _entity.Data);
                pl.Add("@DataExtended", DataType.LargeBinaryData, _entity.DataExtended);
                pl.Add("@LastModifiedDateTime", DataType.DateTime, GetQueryDate(_entity.LastModifiedDateTime));
                pl.Add("@LastModifiedBySystemUserGuid", 50, _entity.LastModifiedBySystemUserGuid.ToString());
                pl.AddNullableString("@ImageGuid", _entity.ImageGuid.ToString());
                pl.AddNullableString("@SecondaryImageGuid", _entity.SecondaryImageGuid.ToString());
                pl.AddNullableString("@ObjectDescriptor1", _entity.ObjectDescriptor1);
                pl.AddNullableString("@ObjectDescriptor2", _entity.ObjectDescriptor2);
                pl.AddNullableString("@ObjectDescriptor3", _entity.ObjectDescriptor3);
                pl.AddNullableString("@ObjectDescriptor4", _entity.ObjectDescriptor4);
                pl.AddNullableString("@ObjectDescriptor5", _entity.ObjectDescriptor5);
                pl.AddNullableString("@ObjectDescriptor6", _entity.ObjectDescriptor6);
                pl.AddNullableString("@ObjectDescriptor7", _entity.ObjectDescriptor7);
                pl.AddNullableString("@ObjectDescriptor8", _entity.ObjectDescriptor8);
                pl.AddNullableString("@UpdatedInReporting", _entity.UpdatedInReporting);
                pl.Add("@SequenceNumber", DataType.Int, _entity.SequenceNumber);
                // Status is bound as the entity's enum value with DataType.Int.
                pl.Add("@Status", DataType.Int, _entity.Status);
                pl.Add("@LastCacheIdentifier", 50, _entity.LastCacheIdentifier.ToString());
                // RowVersion supplies both the stored LocalRowVer and the value that INC_UPDATE's
                // version guard compares.
                pl.Add("@LocalRowVer", DataType.Long, _entity.RowVersion);
                pl.AddNullableString("@LastModifiedByDeviceId", _entity.LastModifiedByDeviceId);

                if (_transaction != null)
                {
                    return ExecuteSQL(_transaction, _sql, pl);
                }
                else
                {
                    return ExecuteSQL(_sql, pl);
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// Binds every INSERT column and runs the statement through ExecuteSQLGetID, which returns
        /// the new DataObjectID. That id is written back onto _entity, and the method returns 1
        /// whenever no exception occurs.
        /// </summary>
        private int Insert(IDbTransaction _transaction, DataObject _entity)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                pl.Add("@Guid", 50, _entity.Guid.ToString());
                pl.Add("@DataObjectType", 255, XmlSerializationHelper.GetPortableTypeName(_entity.DataObjectType));
                pl.Add("@DateTimeStamp", DataType.DateTime, GetQueryDate(DateTime.Now));

                pl.AddNullIfZero("@Latitude", DataType.Double, _entity.Latitude);
                pl.AddNullIfZero("@Longitude", DataType.Double, _entity.Longitude);
                pl.AddNullIfZero("@Altitude", DataType.Double, _entity.Altitude);
                pl.AddNullableString("@TileID", _entity.TileID);
                pl.Add("@InternalObjectTypeName", 255, _entity.InternalObjectTypeName);

                if (_entity.ParentGuid.HasValue)
                {
                    pl.AddNullableString("@ParentGuid", _entity.ParentGuid.ToString());
                }
                else
                {
                    pl.AddNullableString("@ParentGuid", null);
                }

                // Name, Description and BonIdentifier are bound with size 255, matching their
                // nvarchar(255) columns.
                pl.AddNullableString("@Name", 255, _entity.Name);
                pl.AddNullableString("@Description", 255, _entity.Description);
                pl.AddNullableString("@BonIdentifier", 255, _entity.BonIdentifier);
                
                // When GuidHelper.IsNullOrEmpty reports true, NULL is stored; otherwise the guid's
                // text is stored. The two image guids below follow the same rule.
                if (GuidHelper.IsNullOrEmpty(_entity.InternalObjectTypeGuid))
                {
                    pl.AddNullableString("@InternalObjectTypeGuid", null);
                }
                else
                {
                    pl.Add("@InternalObjectTypeGuid", 50, _entity.InternalObjectTypeGuid.ToString());
                }

                pl.Add("@Data", DataType.LargeBinaryData, _entity.Data);
                pl.Add("@DataExtended", DataType.LargeBinaryData, _entity.DataExtended);
                pl.Add("@CreatedDateTime", DataType.DateTime, GetQueryDate(_entity.CreatedDateTime));
                pl.Add("@LastModifiedDateTime", DataType.DateTime, GetQueryDate(_entity.LastModifiedDateTime));
                pl.Add("@CreatedBySystemUserGuid", 50, _entity.CreatedBySystemUserGuid.ToString());
                pl.Add("@LastModifiedBySystemUserGuid", 50, _entity.LastModifiedBySystemUserGuid.ToString());
                
                if (GuidHelper.IsNullOrEmpty(_entity.ImageGuid))
                {
                    pl.AddNullableString("@ImageGuid", null);
                }
                else
                {
                    pl.AddNullableString("@ImageGuid", _entity.ImageGuid.ToString());
                }

                if (GuidHelper.IsNullOrEmpty(_entity.SecondaryImageGuid))
                {
                    pl.AddNullableString("@SecondaryImageGuid", null);
                }
                else
                {
                    pl.AddNullableString("@SecondaryImageGuid", _entity.SecondaryImageGuid.ToString());
                }

                pl.Add("@ObjectDescriptor1", 255, _entity.ObjectDescriptor1);
                pl.Add("@ObjectDescriptor2", 255, _entity.ObjectDescriptor2);
                pl.Add("@ObjectDescriptor3", 255, _entity.ObjectDescriptor3);
                pl.Add("@ObjectDescriptor4", 255, _entity.ObjectDescriptor4);
                pl.Add("@ObjectDescriptor5", 255, _entity.ObjectDescriptor5);
                pl.Add("@ObjectDescriptor6", 255, _entity.ObjectDescriptor6);
                pl.Add("@ObjectDescriptor7", 255, _entity.ObjectDescriptor7);
                pl.Add("@ObjectDescriptor8", 255, _entity.ObjectDescriptor8);
                pl.AddNullableString("@UpdatedInReporting", _entity.UpdatedInReporting);
                pl.Add("@SequenceNumber", DataType.Int, _entity.SequenceNumber);
                pl.Add("@Status", DataType.Int, _entity.Status);
                pl.Add("@LastCacheIdentifier", 50, _entity.LastCacheIdentifier.ToString());
                pl.Add("@LocalRowVer", DataType.Long, _entity.RowVersion);
                pl.AddNullableString("@CreatedByDeviceId", _entity.CreatedByDeviceId);
                pl.AddNullableString("@LastModifiedByDeviceId", _entity.LastModifiedByDeviceId);

                if (_transaction != null)
                {
                    // ExecuteSQLGetID is used so that the new identity comes back from the same
                    // call that inserts the row.
                    _entity.ID = ExecuteSQLGetID(_transaction, INSERT, pl);
                }
                else
                {
                    _entity.ID = ExecuteSQLGetID(INSERT, pl);
                }

                return 1;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }
        
        /// <summary>
        /// Binds the guid through AddNullableGuid and stores 'Y' for that row, outside any
        /// transaction.
        /// </summary>
        public void SetUpdatedInReporting(Guid _guid)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                pl.AddNullableGuid("@Guid", _guid);
                ExecuteSQL(SET_UPDATED_IN_REPORTING_BY_GUID, pl);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// Stores 'N' for that row, outside any transaction.
        /// </summary>
        public void SetNotUpdatedInReporting(Guid _guid)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                pl.AddNullableGuid("@Guid", _guid);
                ExecuteSQL(SET_NOT_UPDATED_IN_REPORTING_BY_GUID, pl);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// Resets every row of the table to 'N'. The empty parameter list is still created and then
        /// disposed.
        /// </summary>
        public void SetNotUpdatedInReporting()
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                ExecuteSQL(SET_NOT_UPDATED_IN_REPORTING, pl);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// Saves the UpdatedInReporting flag of a DataObject to this DataObject store.
        /// </summary>
        /// <param name="_transaction">Any current transaction.</param>
        /// <param name="_entity">The object that is to be persisted.</param>
        public void UpdateInReporting(IDbTransaction _transaction, DataObject _entity)
        {
            // Writes only the reporting flag. It stores 'N' when the entity's UpdatedInReporting
            // is n or N, and 'Y' for any other value, so 'Y', 'yes' and 'X' all store 'Y'. The
            // using block disposes the parameters on every path.
            using (DBParameterList pl = new DBParameterList(ParameterManager))
            {
                pl.Add("@Guid", 50, _entity.Guid);

                string sql = SET_UPDATED_IN_REPORTING_BY_GUID;
                // The comparison uses the current culture and ignores case.
                if (_entity.UpdatedInReporting.Equals("N", StringComparison.CurrentCultureIgnoreCase))
                    sql = SET_NOT_UPDATED_IN_REPORTING_BY_GUID;


                if (_transaction != null)
                {
                    ExecuteSQL(_transaction, sql, pl);
                }
                else	// create our own transaction
                {
                    // With no transaction passed, the method opens its own connection and
                    // transaction, then closes the connection in the finally block.
                    IDbConnection connection = null;
                    try
                    {
                        connection = DataLayer.GetConnection();
                        // The commit runs before the using block ends. If ExecuteSQL throws, the
                        // commit is skipped and disposal ends the transaction uncommitted.
                        using (IDbTransaction transaction = connection.BeginTransaction())
                        {
                            ExecuteSQL(transaction, sql, pl);
                            transaction.Commit();
                        }
                    }
                    finally
                    {
                        if (connection != null)
                        {
                            DataLayer.CloseConnectionIfOpen(connection);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns the SQL that creates the DataObject table.
        /// </summary>
        /// <returns>The CREATE TABLE statement for this object.</returns>       
        override protected string GetTableSql()
        {
            // {0} gets the data layer's large-binary type and {1} its identity column type. The
            // false and true arguments are passed to GetIdentityDataType as written.
            return string.Format(CREATE_TABLE, DataLayer.GetLargeBinaryDataType(), DataLayer.GetIdentityDataType(false, true));
        }

        /// <summary>
        /// Creates twelve indexes in order, starting with the unique Guid index.
        /// </summary>
        public override void CreateIndexes()
        {
            DataLayer.ExecuteSQL(CREATE_INDEX2_GUID);
            DataLayer.ExecuteSQL(CREATE_INDEX1_OBJECTTYPE_TIMESTAMP);
            DataLayer.ExecuteSQL(CREATE_INDEX3_LATITUDE_LOGITUDE_OBJECTTYPE);
            DataLayer.ExecuteSQL(CREATE_INDEX4_OBJECTTYPE_INTERNALOBJECTNAME_TIMESTAMP);
            DataLayer.ExecuteSQL(CREATE_INDEX5_OBJECTTYPE_TILEID);
            DataLayer.ExecuteSQL(CREATE_INDEX6_LOCALROWVER);
            DataLayer.ExecuteSQL(CREATE_INDEX7_PARENTGUID_OBJECTTYPE);
            DataLayer.ExecuteSQL(CREATE_INDEX8_PARENTGUID_STATUS);
            DataLayer.ExecuteSQL(CREATE_INDEX9_DATAOBJECTTYPE_LASTMODIFIED);
            DataLayer.ExecuteSQL(CREATE_INDEX10_LASTMODIFIED);
            DataLayer.ExecuteSQL(CREATE_INDEX11_PARENT_GUID);
            DataLayer.ExecuteSQL(CREATE_INDEX12_OBJECTTYPE_BON_ID);
        }

        /// <summary>
        /// Drops eleven of the twelve indexes. IX2, the unique index on Guid, stays, so lookups by
        /// Guid remain indexed.
        /// </summary>
        public override void DropIndexes()
        {
            DataLayer.DropIndex(this.TableName, DROP_INDEX1);
            DataLayer.DropIndex(this.TableName, DROP_INDEX3);
            DataLayer.DropIndex(this.TableName, DROP_INDEX4);
            DataLayer.DropIndex(this.TableName, DROP_INDEX5);
            DataLayer.DropIndex(this.TableName, DROP_INDEX6);
            DataLayer.DropIndex(this.TableName, DROP_INDEX7);
            DataLayer.DropIndex(this.TableName, DROP_INDEX8);
            DataLayer.DropIndex(this.TableName, DROP_INDEX9);
            DataLayer.DropIndex(this.TableName, DROP_INDEX10);
            DataLayer.DropIndex(this.TableName, DROP_INDEX11);
            DataLayer.DropIndex(this.TableName, DROP_INDEX12);
        }

        /// <summary>
        /// Deletes the matching DataObject.
        /// </summary>
        /// <param name="_dataObjectGuid">The guid of the DataObject to delete.</param>
        public void Delete(Guid _dataObjectGuid)
        {
            // null is cast to IDbTransaction to choose the transaction overload over Delete(Type,
            // Guid), which has the same shape.
            Delete((IDbTransaction)null, _dataObjectGuid);
        }

        /// <summary>
        /// Deletes the matching DataObject.
        /// </summary>
        /// <param name="_transaction">The current transaction.</param>
        /// <param name="_dataObjectGuid">The guid of the DataObject to delete.</param>
        public void Delete(IDbTransaction _transaction, Guid _dataObjectGuid)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                pl.Add("@DataObjectGuid", 50, _dataObjectGuid.ToString());

                // With a transaction, the delete takes part in it; otherwise it runs on its own.
                if (_transaction != null)
                {
                    ExecuteSQL(_transaction, DELETE_BY_OBJECT_ID, pl);
                }
                else
                {
                    ExecuteSQL(DELETE_BY_OBJECT_ID, pl);
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// Deletes the matching DataObjects.
        /// </summary>
        /// <param name="_dataObjectType">The type of DataObject to delete.</param>
        public void Delete(Type _dataObjectType)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                pl.Add("@DataObjectType", 255, XmlSerializationHelper.GetPortableTypeName(_dataObjectType));
                // Removes every row of this type. Child rows of other types are kept and still
                // hold their ParentGuid.
                ExecuteSQL(DELETE_BY_TYPE, pl);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// Deletes the matching DataObjects.
        /// </summary>
        /// <param name="_dataObjectType">The type of DataObject to delete.</param>
        /// <param name="_objectGuid">The guid of the object to delete.</param>
        public void Delete(Type _dataObjectType, Guid _objectGuid)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                pl.Add("@DataObjectType", 255, XmlSerializationHelper.GetPortableTypeName(_dataObjectType));
                pl.Add("@Guid", 50, _objectGuid.ToString());
                // Binds both the type and the guid, so a matching guid stored under another type
                // is not deleted.
                ExecuteSQL(DELETE_BY_TYPE_AND_GUID, pl);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// Deletes the DataObjects below the given parent.
        /// </summary>
        /// <param name="_parentGuid">The guid of the parent.</param>
        public void DeleteByParent(Guid _parentGuid)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                pl.Add("@ParentGuid", 50, _parentGuid);
                // The parent row itself is kept; only rows that name it as parent are removed.
                ExecuteSQL(DELETE_BY_PARENT_GUID, pl);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// Deletes the DataObjects of the given internal object type.
        /// </summary>
        /// <param name="_objectTypeGuid">The guid of the internal object type.</param>
        public void DeleteByObjectType(Guid _objectTypeGuid)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                pl.Add("@InternalObjectTypeGuid", 50, _objectTypeGuid);
                // The guid is bound as a Guid value with size 50.
                ExecuteSQL(DELETE_BY_INTERNAL_OBJECT_TYPE_GUID, pl);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }


        public void Delete(IDbTransaction _trans, Type _dataObjectType, Guid _internalObjectTypeGuid)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                pl.Add("@DataObjectType", 255, XmlSerializationHelper.GetPortableTypeName(_dataObjectType));
                pl.Add("@InternalObjectTypeGuid", 50, _internalObjectTypeGuid.ToString());
                // _trans is passed to ExecuteSQL whatever its value.
                ExecuteSQL(_trans, DELETE_BY_TYPE_INTERNAL, pl);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// Parses a DataRow into a QueryResult.
        /// </summary>
        /// <param name="_dr">The datarow containing the query result.</param>
        /// <returns>The QueryResult value of the DataRow.</returns>
        internal static QueryResult PopulateQueryResult(DataRow _dr, string _primarySortColumn, BiomeType _primarySortColumnType)
        {
            // Builds a flat QueryResult from a query row through RowHandler, without converting
            // Data. It also reads the query's primary sort column and, when present, the aggregate
            // columns.
            RowHandler rh = new RowHandler(_dr);

            QueryResult queryresult = new QueryResult()
            {
                ID = rh.GetInteger("DataObjectID"),
                Name = rh.GetString("Name"),
                ParentGuid = rh.GetStringAsGuid("ParentGuid"),
                Description = rh.GetString("Description"),
                DataObjectType = new BiomeType(rh.GetString("DataObjectType")),
                DateTimeStamp = rh.GetDate("DateTimeStamp"),
                Guid = rh.GetStringAsGuid("Guid"),
                Altitude = rh.GetNullableDouble("Altitude"),
                Longitude = rh.GetNullableDouble("Longitude"),
                Latitude = rh.GetNullableDouble("Latitude"),
                InternalObjectGuid = rh.GetStringAsGuid("Guid"),
                InternalObjectTypeName = rh.GetString("InternalObjectTypeName"),
                InternalObjectTypeGuid = rh.GetNullableStringAsGuid("InternalObjectTypeGuid"),
                LastModifiedBySystemUserGuid = rh.GetStringAsGuid("LastModifiedBySystemUserGuid"),
                LastModifiedDateTime = rh.GetDate("LastModifiedDateTime"),
                CreatedBySystemUserGuid = rh.GetStringAsGuid("CreatedBySystemUserGuid"),
                CreatedDateTime = rh.GetDate("CreatedDateTime"),
                ImageGuid = rh.GetNullableStringAsGuid("ImageGuid"),
                SecondaryImageGuid = rh.GetNullableStringAsGuid("SecondaryImageGuid"),
                ObjectDescriptor1 = rh.GetString("ObjectDescriptor1"),
                ObjectDescriptor2 = rh.GetString("ObjectDescriptor2"),
                ObjectDescriptor3 = rh.GetString("ObjectDescriptor3"),
                ObjectDescriptor4 = rh.GetString("ObjectDescriptor4"),
                ObjectDescriptor5 = rh.GetString("ObjectDescriptor5"),
                ObjectDescriptor6 = rh.GetString("ObjectDescriptor6"),
                ObjectDescriptor7 = rh.GetString("ObjectDescriptor7"),
                ObjectDescriptor8 = rh.GetString("ObjectDescriptor8"),
                Status = (NorreRex.Objects.Constants.Status)rh.GetInteger("Status")
            };

            if (_primarySortColumn != null)
            {
                // Example: a sort column written as [ObjectDescriptor2] is read as
                // ObjectDescriptor2. Only leading and trailing brackets are removed.
                string trimmedPrimarySort = _primarySortColumn.Trim('[', ']');
                queryresult.PrimarySortValue = DataObjectDAO.GetPrimarySortValue(rh, trimmedPrimarySort, _primarySortColumnType);
            }

            if (rh.ContainsColumn("AggregateCount"))
            {
                queryresult.AggregateCount = rh.GetInteger("AggregateCount");
            }

            if (rh.ContainsColumn("AggregateStatus"))
            {
                queryresult.AggregateStatus = (NorreRex.Objects.Constants.Status)rh.GetInteger("AggregateStatus");
            }
            else
            {
                // Without an aggregate column, AggregateStatus equals the row's own Status, so
                // callers can read AggregateStatus for every get type.
                queryresult.AggregateStatus = queryresult.Status;
            }

            if (rh.ContainsColumn("AggregateCreatedByDeviceId"))
            {
                queryresult.AggregateCreatedByDeviceId = rh.GetString("AggregateCreatedByDeviceId");
            }

            if (rh.ContainsColumn("AggregateCreatedBySystemUserGuid"))
            {
                queryresult.AggregateCreatedBySystemUserGuid = rh.GetNullableStringAsGuid("AggregateCreatedBySystemUserGuid");
            }

            if (rh.ContainsColumn("AggregateCreatedDateTime"))
            {
                queryresult.AggregateCreatedDateTime = rh.GetNullableDate("AggregateCreatedDateTime");
            }

            if (rh.ContainsColumn("AggregateLastModifiedByDeviceId"))
            {
                queryresult.AggregateLastModifiedByDeviceId = rh.GetString("AggregateLastModifiedByDeviceId");
            }

            if (rh.ContainsColumn("AggregateLastModifiedBySystemUserGuid"))
            {
                queryresult.AggregateLastModifiedBySystemUserGuid = rh.GetNullableStringAsGuid("AggregateLastModifiedBySystemUserGuid");
            }

            if (rh.ContainsColumn("AggregateLastModifiedDateTime"))
            {
                queryresult.AggregateLastModifiedDateTime = rh.GetNullableDate("AggregateLastModifiedDateTime");
            }

            return queryresult;
        }

        /// <summary>
        /// Fills only the fields that GET_USER_DEFINED_SYSTEMUSER_QUERY_RESULT selects; the row's
        /// Guid goes into InternalObjectGuid. The two sort parameters are not read.
        /// </summary>
        private static QueryResult PopulateSystemUserQueryResult(DataRow _dr, string _primarySortColumn, BiomeType _primarySortColumnType)
        {
            RowHandler rh = new RowHandler(_dr);

            QueryResult queryresult = new QueryResult()
            {
                DataObjectType = new BiomeType(rh.GetString("DataObjectType")),
                InternalObjectGuid = rh.GetStringAsGuid("Guid"),
                ObjectDescriptor1 = rh.GetString("ObjectDescriptor1"),
                ObjectDescriptor2 = rh.GetString("ObjectDescriptor2"),
                ObjectDescriptor3 = rh.GetString("ObjectDescriptor3"),
            };

            return queryresult;
        }

        /// <summary>
        /// Picks the RowHandler reader from the data type name of the sort column's BiomeType.
        /// Double quotes are stripped first, so a quoted Name is read as Name. Strings come back as
        /// text; Int32 and Int64 go through GetNullableInteger; dates, doubles and guids come back
        /// as nullable values. Any other type name leaves the result null.
        /// </summary>
        private static object GetPrimarySortValue(RowHandler _rh, string _primarySortColumn, BiomeType _biomeType)
        {
            _primarySortColumn = _primarySortColumn.Replace("\"", "");

            string dataTypeName = _biomeType.GetDataTypeName();
            object primarySortValue = null;

            switch (dataTypeName)
            {
                case "System.String":
                    {
                        primarySortValue = _rh.GetString(_primarySortColumn);
                        break;
                    }

                case "System.Int32":
                    {
                        primarySortValue = _rh.GetNullableInteger(_primarySortColumn);
                        break;
                    }

                case "System.DateTime":
                    {
                        primarySortValue = _rh.GetNullableDate(_primarySortColumn);
                        break;
                    }

                case "System.Double":
                    {
                        primarySortValue = _rh.GetNullableDouble(_primarySortColumn);
                        break;
                    }

                case "System.Int64":
                    {
                        primarySortValue = _rh.GetNullableInteger(_primarySortColumn);
                        break;
                    }

                case "System.Guid":
                    {
                        primarySortValue = _rh.GetNullableStringAsGuid(_primarySortColumn);
                        break;
                    }
            }

            return primarySortValue;
        }

        /// <summary>
        /// Gets the DataObjects within the GeoBox around a position, sorted by distance.
        /// </summary>
        /// <param name="_position">The center of the search.</param>
        /// <param name="_distance">The distance from the center that defines the GeoBox.</param>
        /// <param name="_internalObjectGuids">An array of InternalObjectTypeGuids to be searched for. Optional.</param>
        /// <param name="_maxRows">The maximum number of results to return. A value of 0 or less returns all results.</param>
        /// <param name="_additionalResults">Set when more results exist than were returned.</param>
        /// <param name="_getType">The columns and source to read from.</param>
        /// <returns>A list of QueryResults within the given parameters.</returns>
        public List<QueryResult> GetDataObjectsInSquare<U>(Position _position, Distance _distance, string[] _internalObjectGuids, int _maxRows, out bool _additionalResults, DataObjectGetType _getType)
            where U : AbstractObject
        {
            // Fetches every row of type U inside a GeoBox built from the position and distance. It
            // keeps rows that have both coordinates, sets each result's Distance, and sorts
            // nearest first. The limit is applied in memory after sorting: with 30 rows and
            // _maxRows 10, the first 10 are returned and the flag is true; _maxRows 0 or less
            // returns all 30.
            _additionalResults = false;

            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                // GeoBox turns the centre and distance into minimum and maximum latitude and
                // longitude, which the SQL uses as inclusive bounds.
                GeoBox geoBox = new GeoBox(_position, _distance);
                List<QueryResult> dataObjects = new List<QueryResult>();

                StringBuilder sb = new StringBuilder();

                // Each guid is quoted and any single quote inside it is doubled: a value b'c
                // becomes 'b''c', and a and b give 'a','b'. A null or empty array leaves the
                // builder empty, and the query then has no type filter.
                if (_internalObjectGuids != null)
                {
                    foreach (string s in _internalObjectGuids)
                    {
                        sb.Append("'");
                        sb.Append(s.Replace("'", "''"));
                        sb.Append("',");
                    }

                    if (sb.Length > 0)
                    {
                        sb.Remove(sb.Length - 1, 1);
                    }
                }

                string sql;
                if (sb.Length > 0)
                {
                    // The guid list is formatted in first, and GenerateGetSql then replaces the
                    // tokens.
                    sql = string.Format(GET_BY_TYPE_BOX_INTERNAL_TYPE, sb);
                }
                else
                { 
                    sql = GET_BY_TYPE_BOX_INTERNAL;
                }

                sql = GenerateGetSql(sql, _getType);

                pl.Add("@DataObjectType", 255, XmlSerializationHelper.GetPortableTypeName(typeof(U)));
                pl.Add("@MinLat", DataType.Double, geoBox.minLatitude);
            	pl.Add("@MaxLat", DataType.Double, geoBox.maxLatitude);
		        pl.Add("@MinLon", DataType.Double, geoBox.minLongitude);
                pl.Add("@MaxLon", DataType.Double, geoBox.maxLongitude);

                List<DataObject> dos = GetList(sql, pl);
                // Distances are measured from the box centre as GeoBox reports it.
                Position center = geoBox.Center;

                foreach (DataObject dataObject in dos)
                {
					if (dataObject.Latitude.HasValue && dataObject.Longitude.HasValue)
					{
						QueryResult qr = new QueryResult(dataObject);

						double latValue = (double)dataObject.Latitude.Value;
						double lonValue = (double)dataObject.Longitude.Value;

						Position currentPosition = new Position (latValue, lonValue);

						qr.Distance = GPSHelper.GetDistance(center, currentPosition);

						dataObjects.Add(qr);
					}
                }

				// Sorts by Distance in ascending order through Distance.CompareTo.
				dataObjects.Sort (
					delegate (QueryResult _d1, QueryResult _d2) 
                    {
                        return _d1.Distance.CompareTo(_d2.Distance);
                    });

                // An equal count does not set the flag: with exactly _maxRows results, all are
                // returned and _additionalResults stays false.
                if (_maxRows > 0 &&_maxRows < dataObjects.Count)
                {
                    _additionalResults = true;
                    return dataObjects.GetRange(0, _maxRows);
                }

                _additionalResults = false;
                return dataObjects;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        public List<QueryResult> GetDataObjectsInSquare<U>(Position _position, Distance _distance, string[] _internalObjectGuids, DataObjectGetType _getType)
            where U : AbstractObject
        {
            bool b;
            // Passes -1 as the limit, so every result is returned, and discards the flag.
            return GetDataObjectsInSquare<U>(_position, _distance, _internalObjectGuids, -1, out b, _getType);
        }

        /// <summary>
        /// Counts rows of type U on one tile, optionally limited to the quoted guid list. The count
        /// templates hold no tokens, so GenerateGetSql returns them unchanged, though it still
        /// throws for a get type it does not handle.
        /// </summary>
        public int GetCountDataObjectsOnTile<U>(string _tileID, string[] _internalObjectGuids, DataObjectGetType _type)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                StringBuilder sb = new StringBuilder();

                if (_internalObjectGuids != null)
                {
                    foreach (string s in _internalObjectGuids)
                    {
                        sb.Append("'");
                        sb.Append(s.Replace("'", "''"));
                        sb.Append("',");
                    }

                    if (sb.Length > 0)
                    {
                        sb.Remove(sb.Length - 1, 1);
                    }
                }

                string sql;
                if (sb.Length > 0)
                {
                    sql = string.Format(GET_COUNT_BY_TILE_INTERNAL_TYPE, sb);
                }
                else
                {
                    sql = GET_COUNT_BY_TILE_INTERNAL;
                }

                sql = GenerateGetSql(sql, _type);

                pl.Add("@DataObjectType", 255, XmlSerializationHelper.GetPortableTypeName(typeof(U)));
                pl.Add("@TileID", 20, _tileID);

                // The scalar is converted to int.
                return Convert.ToInt32(DataLayer.GetScalarValue(sql, pl));
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// Reads rows of type U on one tile and keeps those that have both coordinates. Each result
        /// gets a Distance of -1 kilometres, since there is no centre to measure from. Results keep
        /// the order the database returns them in.
        /// </summary>
        public List<QueryResult> GetDataObjectsOnTile<U>(string _tileID, string[] _internalObjectGuids, DataObjectGetType _getType)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                List<QueryResult> dataObjects = new List<QueryResult>();

                StringBuilder sb = new StringBuilder();

                if (_internalObjectGuids != null)
                {
                    foreach (string s in _internalObjectGuids)
                    {
                        sb.Append("'");
                        sb.Append(s.Replace("'", "''"));
                        sb.Append("',");
                    }

                    if (sb.Length > 0)
                    {
                        sb.Remove(sb.Length - 1, 1);
                    }
                }

                string sql;
                if (sb.Length > 0)
                {
                    sql = string.Format(GET_BY_TILE_INTERNAL_TYPE, sb);
                }
                else
                {
                    sql = GET_BY_TILE_INTERNAL;
                }

                sql = GenerateGetSql(sql, _getType);

                pl.Add("@DataObjectType", 255, XmlSerializationHelper.GetPortableTypeName(typeof(U)));
                pl.Add("@TileID", 20, _tileID);

                List<DataObject> dos = GetList(sql, pl);

                foreach (DataObject dataObject in dos)
                {
                    // The tile SQL does not test coordinates, so a row with a TileID but no
                    // coordinates is fetched and then left out here. GetCountDataObjectsOnTile
                    // applies no such test, so its count includes such rows.
                    if (dataObject.Latitude.HasValue && dataObject.Longitude.HasValue)
                    {
                        QueryResult qr = new QueryResult(dataObject);
                        qr.Distance = new Distance(-1, DistanceUnits.Kilometers);
                        dataObjects.Add(qr);
                    }
                }

                return dataObjects;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }


        /// <summary>
        /// Counts rows of type U inside the GeoBox around the position. The count SQL is bound
        /// directly without a GenerateGetSql pass, and rows are counted by box bounds alone, with
        /// no distance test.
        /// </summary>
        public int GetCountDataObjectsInSquare<U>(Position _position, Distance _distance, string[] _internalObjectGuids)
            where U : AbstractObject
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                GeoBox geoBox = new GeoBox(_position, _distance);
                StringBuilder sb = new StringBuilder();

                if (_internalObjectGuids != null)
                {
                    foreach (string s in _internalObjectGuids)
                    {
                        sb.Append("'");
                        sb.Append(s.Replace("'", "''"));
                        sb.Append("',");
                    }

                    if (sb.Length > 0)
                    {
                        sb.Remove(sb.Length - 1, 1);
                    }
                }

                string sql;
                if (sb.Length > 0)
                {
                    sql = string.Format(GET_COUNT_BY_TYPE_BOX_INTERNAL_TYPE, sb);
                }
                else
                {
                    sql = GET_COUNT_BY_TYPE_BOX_INTERNAL;
                }

                pl.Add("@DataObjectType", 255, XmlSerializationHelper.GetPortableTypeName(typeof(U)));
                pl.Add("@MinLat", DataType.Double, geoBox.minLatitude);
                pl.Add("@MaxLat", DataType.Double, geoBox.maxLatitude);
                pl.Add("@MinLon", DataType.Double, geoBox.minLongitude);
                pl.Add("@MaxLon", DataType.Double, geoBox.maxLongitude);

                return Convert.ToInt32(DataLayer.GetScalarValue(sql, pl));
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// Chooses between two SQL shapes. With exactly one object type guid, and a table named by
        /// that guid, the per-type table is joined on DataObjectID and the query's WHERE is used as
        /// given. Otherwise the WHERE gains a DataObjectType test for Item, Inspection or Form,
        /// chosen by QueryType. GenerateGetSql fills the columns and source last.
        /// </summary>
        private string GetQueryResultsDocumentSql(Query _query, int _maxRows, bool _count, DataObjectGetType _getType)
        {
            string sql = null;

            //Create WHERE and ORDER BY clauses from the QueryCriterias and QueryOrders.
            string where = _query.GetWhere();
            string order = _query.GetOrder();
            string extendedSelect = _query.GetExtendedSelect();

            // Item is the default; an Inspection or Form QueryType replaces it.
            string docType = "'NorreRex.Objects.Item'";
            if (_query.QueryType == QueryTypes.Inspection)
            {
                docType = "'NorreRex.Objects.Inspection'";
            }
            else if (_query.QueryType == QueryTypes.Form)
            {
                docType = "'NorreRex.Objects.Form'";
            }

            string top = "";
            string limit = "";

            // Both clauses are filled only when _maxRows is above 0; zero or less leaves both
            // empty.
            if (_maxRows > 0)
            {
                top = DataLayer.GetTopStatement(_maxRows);
                limit = DataLayer.GetLimitStatement(_maxRows);
            }

            //If there is only one ObjectTypeGuid, this must be a userDefinedQuery.
            if (_query.ObjectTypeGuids.Count == 1)
            {
                string internalObjectGuid = _query.ObjectTypeGuids[0].ToString();
                if (DataLayer.TableExists(internalObjectGuid))
                {
                    if (_count == false)
                    {
                        // Arguments map to the slots in order: top, table name, where, order,
                        // extended select, limit.
                        sql = string.Format(GET_USER_DEFINED_DOC_QUERY_RESULT, top, internalObjectGuid, where, order, extendedSelect, limit);
                    }
                    else
                    {
                        sql = string.Format(GET_USER_DEFINED_DOC_QUERY_RESULT_COUNT, top, internalObjectGuid, where, order, extendedSelect, limit);
                    }
                }
            }
            else 
            {
                //If where is empty, start WHERE with [DataObjectType] using the document type.
                //If it contains something else, append AND [DataObjectType] using the document type.
                if (string.IsNullOrEmpty(where))
                {
                    where = "WHERE [DataObjectType] = " + docType;
                }
                else
                {
                    where = where + "AND [DataObjectType] = " + docType;
                }

                if (_count == false)
                {
                    // Static query slots, in order: top, where, order, extended select, limit.
                    sql = string.Format(GET_STATIC_DOC_QUERY_RESULT, top, where, order, extendedSelect, limit);
                }
                else
                {
                    sql = string.Format(GET_STATIC_DOC_QUERY_RESULT_COUNT, top, where, order, extendedSelect);
                }
            }

            // Columns and source follow the get type. With an Agg get type the source is a view,
            // which already limits rows to Item, Inspection and Form.
            sql = GenerateGetSql(sql, _getType);

            return sql;
        }

        /// <summary>
        /// Retrieves a list of flat objects satisfying the given query criterias, sorted by the queryorders.
        /// </summary>
        /// <param name="_query">The Query to execute.</param>
        /// <param name="_maxRows">This is the maximum number of results to retrieve. A value of 0 retrieves all results.</param>
        /// <param name="_getType">The columns and source to read from.</param>
        /// <returns>The list of query results retrieved.</returns>
        public List<QueryResult> GetQueryResultsDoc(Query _query, int _maxRows, DataObjectGetType _getType)
        {
            // Builds the SQL for the query and runs it without parameters. Each row is mapped
            // through PopulateQueryResult with the query's primary sort column and type. A null or
            // empty SQL string gives an empty list.
            List<QueryResult> queryResults = new List<QueryResult>();

            string sql = GetQueryResultsDocumentSql(_query, _maxRows, false, _getType);
            BiomeType primarySortType = _query.GetPrimarySortType();
            string primarySortColumn = _query.GetPrimarySortColumn();

            //If all went well,
            if (!string.IsNullOrEmpty(sql))
            {
                //Populate the list.
                DataSet ds = DataLayer.GetDataSet(sql);
                if (ds != null && ds.Tables.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        QueryResult qr = PopulateQueryResult(dr, primarySortColumn, primarySortType);
                        queryResults.Add(qr);
                    }
                }
            }

            return queryResults;
        }

        public List<DataObjectCount> GetCountQueryResultsDoc(Query _query, int _maxRows, DataObjectGetType _getType)
        {
            // Runs the count form of the same SQL; each result row is one type and type name with
            // its count. The count templates have no TOP or LIMIT slot, so _maxRows does not cap
            // the counts.
            string sql = GetQueryResultsDocumentSql(_query, _maxRows, true, _getType);
            return GetCount(sql);
        }

        /// <summary>
        /// Retrieves the system users as flat query results.
        /// </summary>
        /// <returns>The list of query results retrieved.</returns>
        public List<QueryResult> GetQueryResultsSystemUser()
        {
            // Reads all SystemUser rows as minimal QueryResults. The template has no format items,
            // so the three empty strings passed to Format leave it unchanged.
            List<QueryResult> queryResults = new List<QueryResult>();
			
            string where = "";
            string order = "";
            string extendedSelect = "";
            string sql = string.Format(GET_USER_DEFINED_SYSTEMUSER_QUERY_RESULT, extendedSelect, where, order);

            //Populate the list.
            DataSet ds = DataLayer.GetDataSet(sql);
            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    QueryResult qr = PopulateSystemUserQueryResult(dr, null, null);
                    queryResults.Add(qr);
                }
            }

            return queryResults;
        }

        /// <summary>
        /// Gets a collection of objects in the shell between an inner and an outer box around a center,
        /// sorted by distance.
        /// </summary>
        public List<QueryResult> GetDataObjectsInSquareShell<U>(Position _center, Distance _minDistance, Distance _maxDistance, string[] _internalObjectGuids, int _maxRows, out bool _additionalResults)
            where U : AbstractObject
        {
            // Returns rows of type U in the ring between two boxes around _center, nearest first;
            // both boxes use GeoBoxGeometry.Circumscribed. When _maxRows is above 0, the database
            // is asked for _maxRows + 1 rows, and the flag is set when more than _maxRows arrive.
            _additionalResults = false;

            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                // Distances are compared with Distance's > operator. Equal distances pass this
                // check and build both boxes from the same arguments.
                if (_minDistance > _maxDistance)
                {
                    throw new Exception("Minimum distance greater than maximum distance");
                }

                GeoBox innerGeoBox = new GeoBox(_center, _minDistance, GeoBoxGeometry.Circumscribed);
                GeoBox outerGeoBox = new GeoBox(_center, _maxDistance, GeoBoxGeometry.Circumscribed);
                List<QueryResult> dataObjects = new List<QueryResult>();

                StringBuilder sb = new StringBuilder();

                if (_internalObjectGuids != null)
                {
                    foreach (string s in _internalObjectGuids)
                    {
                        sb.Append("'");
                        sb.Append(s.Replace("'", "''"));
                        sb.Append("',");
                    }

                    if (sb.Length > 0)
                    {
                        sb.Remove(sb.Length - 1, 1);
                    }
                }


                string top = "";
                string limit = "";

                if (_maxRows > 0)
                {
                    //Get an additional result in order to see whether there are more results.
                    top = DataLayer.GetTopStatement(_maxRows+1);
                    limit = DataLayer.GetLimitStatement(_maxRows+1);
                }

                string sql;
                if (sb.Length > 0)
                {
                    // With a guid list, the list is {0}, the top clause {1} and the limit clause
                    // {2}. Without one, top is {0} and limit is {1}, matching the two templates.
                    sql = string.Format(GET_BY_TYPE_SHELL_INTERNAL_TYPE, sb, top, limit);
                }
                else
                {
                    sql = string.Format(GET_BY_TYPE_SHELL_INTERNAL, top, limit);
                }

                pl.Add("@DataObjectType", 255, XmlSerializationHelper.GetPortableTypeName(typeof(U)));
                pl.Add("@OuterMinLat", DataType.Double, outerGeoBox.minLatitude);
                pl.Add("@OuterMaxLat", DataType.Double, outerGeoBox.maxLatitude);
                pl.Add("@OuterMinLon", DataType.Double, outerGeoBox.minLongitude);
                pl.Add("@OuterMaxLon", DataType.Double, outerGeoBox.maxLongitude);
                pl.Add("@InnerMinLat", DataType.Double, innerGeoBox.minLatitude);
                pl.Add("@InnerMaxLat", DataType.Double, innerGeoBox.maxLatitude);
                pl.Add("@InnerMinLon", DataType.Double, innerGeoBox.minLongitude);
                pl.Add("@InnerMaxLon", DataType.Double, innerGeoBox.maxLongitude);

                List<DataObject> dos = GetList(sql, pl);

                foreach (DataObject dataObject in dos)
                {
					if (dataObject.Latitude.HasValue && dataObject.Longitude.HasValue)
					{
						QueryResult qr = new QueryResult(dataObject);

						double latValue = (double)dataObject.Latitude.Value;
						double lonValue = (double)dataObject.Longitude.Value;
						Position center = new Position(latValue, lonValue);

						// The distance runs from _center to the row's own position.
						qr.Distance = GPSHelper.GetDistance(_center, center);

						dataObjects.Add(qr);
					}
                }

				dataObjects.Sort(
					delegate(QueryResult _d1, QueryResult _d2)
					{
						return _d1.Distance.CompareTo(_d2.Distance);
					});

                // With _maxRows 10 and 11 rows fetched, the flag is true; with 10 or fewer rows,
                // it is false.
                if (_maxRows > 0 && _maxRows < dataObjects.Count)
                {
                    _additionalResults = true;
                }
                else
                {
                    _additionalResults = false;
                }

                return dataObjects;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }


        /// <summary>
        /// Provides counts of items per item type.
        /// </summary>
        /// <returns>List of DataObjectCounts.</returns>
        public List<DataObjectCount> GetCountItemType()
        {
            // Runs the Item count grouped by type name and type guid.
            return GetCount(GET_ITEM_TYPE_COUNT); 
        }

        /// <summary>
        /// Provides the count of a single item type.
        /// </summary>
        /// <returns>The DataObjectCount, or null when there are none.</returns>
        public DataObjectCount GetSingleItemTypeCount(string _itemTypeName)
        {
            // Returns null when no Item has this type name.
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                pl.Add("@InternalObjectTypeName", 255, _itemTypeName);
                return GetSingleItemCount(GET_SINGLE_ITEM_TYPE_COUNT, pl);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        public List<DataObjectCount> GetCountInspection()
        {
            // Runs the per-name Inspection count.
            return GetCount(GET_INSPECTION_TYPE_COUNT);
        }

        /// <summary>
        /// Returns 0 or 1, because the Guid column is UNIQUE.
        /// </summary>
        public int GetCount(Guid _guid)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);
            

            pl.Add("@Guid", 50, _guid.ToString());
            return Convert.ToInt32(DataLayer.GetScalarValue(GET_COUNT, pl));
        }

        /// <summary>
        /// Counts the direct children of one DataObjectType, using the portable type name form.
        /// </summary>
        public int GetCountByParentAndType(Guid _parentGuid, Type _dataObjectType)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            pl.Add("@ParentGuid", 50, _parentGuid.ToString());
            pl.Add("@DataObjectType", 255, XmlSerializationHelper.GetPortableTypeName(_dataObjectType));

            return Convert.ToInt32(DataLayer.GetScalarValue(GET_COUNT_BY_PARENT_AND_TYPE, pl));
        }
        
        /// <summary>
        /// Counts the direct children that have the given InternalObjectTypeGuid.
        /// </summary>
        public int GetCountByParentAndTypeGuid(Guid _parentGuid, Guid _typeGuid)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            pl.Add("@ParentGuid", 50, _parentGuid.ToString());
            pl.Add("@InternalObjectTypeGuid", 50, _typeGuid.ToString());

            return Convert.ToInt32(DataLayer.GetScalarValue(GET_COUNT_BY_PARENT_AND_TYPE_GUID, pl));
        }

        /// <summary>
        /// Counts the rows of one InternalObjectTypeGuid across the whole table.
        /// </summary>
        public int GetCountByTypeGuid(Guid _typeGuid)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            pl.Add("@InternalObjectTypeGuid", 50, _typeGuid.ToString());

            return Convert.ToInt32(DataLayer.GetScalarValue(GET_COUNT_BY_TYPE_GUID, pl));
        }

        /// <summary>
        /// Counts the direct children of any type.
        /// </summary>
        public int GetCountByParent(Guid _parentGuid)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            pl.Add("@ParentGuid", 50, _parentGuid.ToString());

            return Convert.ToInt32(DataLayer.GetScalarValue(GET_COUNT_BY_PARENT, pl));
        }

        /// <summary>
        /// Provides counts of forms.
        /// </summary>
        /// <returns>List of DataObjectCounts.</returns>
        public List<DataObjectCount> GetCountForm()
        {
            // Runs the per-name Form count.
            return GetCount(GET_FORM_TYPE_COUNT); 
        }

        /// <summary>
        /// Runs a grouping query without parameters and maps each row's DataObjectType, CountVal
        /// and InternalObjectTypeName into a DataObjectCount, so the query must alias its columns
        /// with exactly those names. The DataSet is disposed in the finally block on every path.
        /// </summary>
        private List<DataObjectCount> GetCount(string _sql)
        {
            List<DataObjectCount> dataObjectCounts = new List<DataObjectCount>();

            DataSet ds = null;

            try
            {
                ds = DataLayer.GetDataSet(_sql);
                
                if (ds.Tables.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        RowHandler rh = new RowHandler(dr);

                        DataObjectCount doc = new DataObjectCount()
                        {
                            BiomeType = new BiomeType(rh.GetString("DataObjectType")),
                            Count = rh.GetInteger("CountVal"),
                            InternalObjectName = rh.GetString("InternalObjectTypeName")
                           
                        };

                        dataObjectCounts.Add(doc);
                    }
                }

                return dataObjectCounts;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                if (ds != null)
                {
                    ds.Dispose();
                }
            }
        }

        public int GetMaxDataObjectId()
        {
            return Convert.ToInt32(DataLayer.GetScalarValue(GET_MAX_DATA_OBJECT_ID));
        }

        /// <summary>
        /// Strictly greater than the given id: passing 10 returns rows from 11 upward. The
        /// parameter is added without the @ prefix.
        /// </summary>
        public List<Guid> GetDataObjectGuidsGreaterThanId(int _dataObjectId)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                pl.Add("DataObjectId", DataType.Int, _dataObjectId);

                List<Guid> dataObjectGuids = new List<Guid>();

                DataSet ds = DataLayer.GetDataSet(GET_GREATER_THAN_DATA_OBJECT_ID, pl);

                if (ds.Tables.Count > 0)
                {
                    foreach (DataRow _dr in ds.Tables[0].Rows)
                    {
                        Guid guid = StaticRowHandler.GetStringAsGuid(_dr, "Guid");
                        dataObjectGuids.Add(guid);
                    }
                }

                return dataObjectGuids;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// Reads only the first row of the first table and returns null when there is none. The
        /// parameter list belongs to the caller, who disposes it.
        /// </summary>
        private DataObjectCount GetSingleItemCount(string _sql, DBParameterList _pl)
        {
            DataSet ds = null;

            try
            {
                ds = DataLayer.GetDataSet(_sql, _pl);

                if (ds.Tables.Count > 0)
                {
                    DataTable dataTable = ds.Tables[0];

                    if (dataTable.Rows.Count > 0)
                    {
                        RowHandler rh = new RowHandler(dataTable.Rows[0]);

                        DataObjectCount doc = new DataObjectCount()
                        {
                            BiomeType = new BiomeType(rh.GetString("DataObjectType")),
                            Count = rh.GetInteger("CountVal"),
                            InternalObjectName = rh.GetString("InternalObjectTypeName")
                        };

                        return doc;
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                if (ds != null)
                {
                    ds.Dispose();
                }
            }
        }

        #endregion
    }
}
