/*
 * Stores and reads ListValue records in a single relational table, mapping each row to a ListValue
 * entity and back through named SQL parameters. Every lookup binds its arguments into a
 * DBParameterList, runs one of the SQL constants through the base class's GetItem or GetList, and
 * each returned row is turned into an entity by Populate. Writes go through Persist, which looks
 * up the row's numeric ID by Guid and then inserts, fully updates, or conditionally updates, with
 * SetUpParameterList feeding all three. Every insert or update marks the row as not yet updated in
 * reporting ('N'), and a separate set of methods reads and flips that flag. AlterTable and
 * ResetUpdatedInReportingStatus lock on the DAO instance, so the two do not run at the same time.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using NorreRex.Database;
using NorreRex.Objects;
using NorreRex.Database.Configuration;
using NorreRex.Helpers;

namespace NorreRex.LocalStorage.DAOs
{
    /// <summary>
    /// Data access object for the ListValue table. It plugs into AbstractPluggableDAO, which
    /// supplies DataLayer, ParameterManager, TableName, InsertOnly, GetID and the
    /// ExecuteSQL/GetItem/GetList helpers used here.
    /// </summary>
    public class ListValueDAO : AbstractPluggableDAO<ListValue>
    {
        #region SQL Statements

        #region Table and Index definition

        /// <summary>
        /// The {0} placeholder takes the identity column type, which GetTableSql gets from the data
        /// layer so that one definition works on different database engines. ParentObjectGuid,
        /// ListTypeGuid and LastCacheIdentifier are NOT NULL, so SetUpParameterList always writes a
        /// text value for them, falling back to Guid.Empty when the entity holds null.
        /// </summary>
        private const string CREATE_TABLE = @"
            CREATE TABLE ListValue(
	            ListValueID {0},
                Guid nvarchar(50) NOT NULL,
                Active int NOT NULL,	            
                ParentObjectGuid nvarchar(50) NOT NULL,
                Value nvarchar(255) NULL,
                ExtendedValue nvarchar(255) NULL,
                ReportInfo nvarchar(4000) NULL,
                Description nvarchar(4000) NULL,
                ListTypeGuid nvarchar(50) NOT NULL,
                ImageGuid nvarchar(50) NULL,
                SequenceNumber int NOT NULL,
                ListColumnGuid nvarchar(50) NULL,
                UnitOfMeasureValue nvarchar(255) NULL,
                UnitOfMeasureValueGuid nvarchar(50) NULL,
                ListValueGuid nvarchar(50) NULL,
                ExternalIdentifier nvarchar(255) NULL,
                HasChildren int NOT NULL,
                UpdatedInReporting nvarchar(50) NULL,
                Path nvarchar(4000) NULL,
                LastCacheIdentifier nvarchar(50) NOT NULL,
                LocalRowVer bigint NULL,
                BonIdentifier nvarchar(255) NULL)";

        /// <summary>
        /// Serves the parent-plus-type lookup (GET_VALUES_BY_PARENT_AND_TYPE), and its leading
        /// column also serves lookups by parent alone.
        /// </summary>
        private const string CREATE_INDEX1 = @"
            CREATE INDEX IX1_ListValue ON ListValue 
                (ParentObjectGuid ASC, ListTypeGuid ASC)"; 

        /// <summary>
        /// Index on Guid, the column that Get(Guid), the IN-list queries and the reporting-flag
        /// updates filter on. No DROP_INDEX constant names IX2, so DropIndexes leaves this index in
        /// place.
        /// </summary>
        private const string CREATE_INDEX_GUID = @"
            CREATE INDEX IX2_ListValue ON ListValue 
                ([Guid] ASC)";

        /// <summary>
        /// Serves GetListValuesByExternalIdentifier.
        /// </summary>
        private const string CREATE_INDEX3 = @"
            CREATE INDEX IX3_ListValue ON ListValue 
                (ExternalIdentifier ASC)";

        /// <summary>
        /// Serves the stop-column search, which filters on ListTypeGuid and ListColumnGuid
        /// together.
        /// </summary>
        private const string CREATE_INDEX4 = @"
            CREATE INDEX IX4_ListValue ON ListValue 
                (ListTypeGuid ASC, ListColumnGuid ASC)";

        /// <summary>
        /// Covers the ListTypeGuid-plus-Value filter in GET_VALUES_BY_VALUE and, through its
        /// leading column, the filters by type alone.
        /// </summary>
        private const string CREATE_INDEX5 = @"
            CREATE INDEX IX5_ListValue ON ListValue 
                (ListTypeGuid ASC, Value ASC, ExtendedValue ASC)";

        /// <summary>
        /// Covers ListValueID together with the two columns INC_UPDATE compares, so the conditional
        /// update can check the cache identifier and row version from the index.
        /// </summary>
        private const string CREATE_INDEX6 = @"
                CREATE INDEX IX6_ListValue ON ListValue
                (ListValueID ASC, LastCacheIdentifier ASC, LocalRowVer ASC)";

        /// <summary>
        /// The DROP_INDEX constants hold bare index names, not SQL; DataLayer.DropIndex receives
        /// them together with the table name.
        /// </summary>
        private const string DROP_INDEX1 = @"IX1_ListValue";

        private const string DROP_INDEX3 = @"IX3_ListValue";

        private const string DROP_INDEX4 = @"IX4_ListValue";

        private const string DROP_INDEX5 = @"IX5_ListValue";

        private const string DROP_INDEX6 = @"IX6_ListValue";
       
        #endregion

        /// <summary>
        /// The same column list every full-row SELECT below repeats. Populate reads these column
        /// names, so any column added to a SELECT must also be read there.
        /// </summary>
        private const string BASE_SELECT_COLUMNS = @"
                   ListValueID, Guid, ParentObjectGuid, Active, Value, ExtendedValue, ReportInfo,
                   Description, ListTypeGuid, ImageGuid, ListColumnGuid, UnitOfMeasureValue, SequenceNumber,
                   UnitOfMeasureValueGuid, ListValueGuid, ExternalIdentifier, HasChildren, Path, LastCacheIdentifier,
                   LocalRowVer, BonIdentifier";

        /// <summary>
        /// Selects one row by its Guid. The text is identical to GET_VALUE_BY_GUID.
        /// </summary>
        private const string GET_DATA_BY_GUID = @"
            SELECT 
                   ListValueID, Guid, ParentObjectGuid, Active, Value, ExtendedValue, ReportInfo,
                   Description, ListTypeGuid, ImageGuid, ListColumnGuid, UnitOfMeasureValue, SequenceNumber,
                   UnitOfMeasureValueGuid, ListValueGuid, ExternalIdentifier, HasChildren, Path, LastCacheIdentifier,
                   LocalRowVer, BonIdentifier
            FROM ListValue
            WHERE Guid = @Guid";

        /// <summary>
        /// Selects by the numeric identity key, for Get(int) and Get(transaction, int).
        /// </summary>
        private const string GET_LIST_VALUE = @"
            SELECT 
                   ListValueID, Guid, ParentObjectGuid, Active, Value, ExtendedValue, ReportInfo,
                   Description, ListTypeGuid, ImageGuid, ListColumnGuid, UnitOfMeasureValue, SequenceNumber,
                   UnitOfMeasureValueGuid, ListValueGuid, ExternalIdentifier, HasChildren, Path, LastCacheIdentifier,
                   LocalRowVer, BonIdentifier
            FROM ListValue
            WHERE ListValueID = @ListValueID";

        /// <summary>
        /// All rows of one list type, for GetListValuesByType.
        /// </summary>
        private const string GET_VALUES_BY_TYPE = @"
            SELECT 
                   ListValueID, Guid, ParentObjectGuid, Active, Value, ExtendedValue, ReportInfo,
                   Description, ListTypeGuid, ImageGuid, ListColumnGuid, UnitOfMeasureValue, SequenceNumber,
                   UnitOfMeasureValueGuid, ListValueGuid, ExternalIdentifier, HasChildren, Path, LastCacheIdentifier,
                   LocalRowVer, BonIdentifier
            FROM ListValue
            WHERE ListTypeGuid = @ListTypeGuid";

        /// <summary>
        /// {0} receives a comma-separated list of quoted GUID strings built in
        /// GetListValuesByGuidIn. Because the values go into the SQL text and not into parameters,
        /// each distinct list count produces a different statement.
        /// </summary>
        private const string GET_VALUES_BY_GUID_IN = @"
            SELECT 
                   ListValueID, Guid, ParentObjectGuid, Active, Value, ExtendedValue, ReportInfo,
                   Description, ListTypeGuid, ImageGuid, ListColumnGuid, UnitOfMeasureValue, SequenceNumber,
                   UnitOfMeasureValueGuid, ListValueGuid, ExternalIdentifier, HasChildren, Path, LastCacheIdentifier,
                   LocalRowVer, BonIdentifier
            FROM ListValue
            WHERE Guid IN ({0})";

        private const string GET_VALUES_BY_GUID_IN_AND_TYPE = @"
            SELECT 
                   ListValueID, Guid, ParentObjectGuid, Active, Value, ExtendedValue, ReportInfo,
                   Description, ListTypeGuid, ImageGuid, ListColumnGuid, UnitOfMeasureValue, SequenceNumber,
                   UnitOfMeasureValueGuid, ListValueGuid, ExternalIdentifier, HasChildren, Path, LastCacheIdentifier,
                   LocalRowVer, BonIdentifier
            FROM ListValue
            WHERE Guid IN ({0}) AND ListTypeGuid = @ListTypeGuid";

        /// <summary>
        /// All rows under one parent object, for GetListValuesByParent.
        /// </summary>
        private const string GET_VALUES_BY_PARENT = @"
            SELECT 
                   ListValueID, Guid, ParentObjectGuid, Active, Value, ExtendedValue, ReportInfo,
                   Description, ListTypeGuid, ImageGuid, ListColumnGuid, UnitOfMeasureValue, SequenceNumber,
                   UnitOfMeasureValueGuid, ListValueGuid, ExternalIdentifier, HasChildren, Path, LastCacheIdentifier,
                   LocalRowVer, BonIdentifier
            FROM ListValue
            WHERE ParentObjectGuid = @ParentObjectGuid";

        /// <summary>
        /// Returns only the Guid column, which GetGuidList turns into a List&lt;Guid&gt; without
        /// building full entities.
        /// </summary>
        private const string GET_VALUES_GUIDS_PARENT = @"
            SELECT Guid
            FROM ListValue
            WHERE ParentObjectGuid = @ParentObjectGuid";

        /// <summary>
        /// Used with Guid.Empty as the parent when the caller passes no parent, which matches the
        /// rows that SetUpParameterList stored without a parent.
        /// </summary>
        private const string GET_VALUES_BY_PARENT_AND_TYPE = @"
            SELECT 
                   ListValueID, Guid, ParentObjectGuid, Active, Value, ExtendedValue, ReportInfo,
                   Description, ListTypeGuid, ImageGuid, ListColumnGuid, UnitOfMeasureValue, SequenceNumber,
                   UnitOfMeasureValueGuid, ListValueGuid, ExternalIdentifier, HasChildren, Path, LastCacheIdentifier,
                   LocalRowVer, BonIdentifier
            FROM ListValue
            WHERE ParentObjectGuid = @ParentObjectGuid
            AND ListTypeGuid = @ListTypeGuid";

        /// <summary>
        /// All rows of one list column, for GetListValuesByColumn.
        /// </summary>
        private const string GET_VALUES_BY_COLUMN = @"
            SELECT 
                   ListValueID, Guid, ParentObjectGuid, Active, Value, ExtendedValue, ReportInfo,
                   Description, ListTypeGuid, ImageGuid, ListColumnGuid, UnitOfMeasureValue, SequenceNumber,
                   UnitOfMeasureValueGuid, ListValueGuid, ExternalIdentifier, HasChildren, Path, LastCacheIdentifier,
                   LocalRowVer, BonIdentifier
            FROM ListValue
            WHERE ListColumnGuid = @ListColumnGuid";

        /// <summary>
        /// Rows of one list column under one parent; GetListValuesByColumnAndParent rejects an
        /// empty value for either key.
        /// </summary>
        private const string GET_VALUES_BY_COLUMN_AND_PARENT = @"
            SELECT 
                   ListValueID, Guid, ParentObjectGuid, Active, Value, ExtendedValue, ReportInfo,
                   Description, ListTypeGuid, ImageGuid, ListColumnGuid, UnitOfMeasureValue, SequenceNumber,
                   UnitOfMeasureValueGuid, ListValueGuid, ExternalIdentifier, HasChildren, Path, LastCacheIdentifier,
                   LocalRowVer, BonIdentifier
            FROM ListValue
            WHERE ListColumnGuid = @ListColumnGuid
            AND ParentObjectGuid = @ParentObjectGuid";

        /// <summary>
        /// Single-row lookup by Guid used by Get(Guid). GetItem receives this query, so the Guid is
        /// treated as a single-row key.
        /// </summary>
        private const string GET_VALUE_BY_GUID = @"
            SELECT 
                   ListValueID, Guid, ParentObjectGuid, Active, Value, ExtendedValue, ReportInfo,
                   Description, ListTypeGuid, ImageGuid, ListColumnGuid, UnitOfMeasureValue, SequenceNumber,
                   UnitOfMeasureValueGuid, ListValueGuid, ExternalIdentifier, HasChildren, Path, LastCacheIdentifier,
                   LocalRowVer, BonIdentifier
            FROM ListValue
            WHERE Guid = @Guid";

        /// <summary>
        /// Exact match on ExternalIdentifier, not restricted by list type, so rows of several list
        /// types can come back.
        /// </summary>
        private const string GET_VALUES_BY_EXT_ID = @"
            SELECT 
                   ListValueID, Guid, ParentObjectGuid, Active, Value, ExtendedValue, ReportInfo,
                   Description, ListTypeGuid, ImageGuid, ListColumnGuid, UnitOfMeasureValue, SequenceNumber,
                   UnitOfMeasureValueGuid, ListValueGuid, ExternalIdentifier, HasChildren, Path, LastCacheIdentifier,
                   LocalRowVer, BonIdentifier
            FROM ListValue
            WHERE ExternalIdentifier = @ExternalIdentifier";

        /// <summary>
        /// Exact match on Value within one list type; IX5 covers both columns.
        /// </summary>
        private const string GET_VALUES_BY_VALUE = @"
            SELECT 
                   ListValueID, Guid, ParentObjectGuid, Active, Value, ExtendedValue, ReportInfo,
                   Description, ListTypeGuid, ImageGuid, ListColumnGuid, UnitOfMeasureValue, SequenceNumber,
                   UnitOfMeasureValueGuid, ListValueGuid, ExternalIdentifier, HasChildren, Path, LastCacheIdentifier,
                   LocalRowVer, BonIdentifier
            FROM ListValue
            WHERE Value = @Value 
            AND ListTypeGuid = @ListTypeGuid";

        /// <summary>
        /// Exact match on BonIdentifier within one list type; the rows are gathered into a
        /// BiomeDictionary by GetListValuesByBonId.
        /// </summary>
        private const string GET_VALUES_BY_BONID = @"
            SELECT 
                   ListValueID, Guid, ParentObjectGuid, Active, Value, ExtendedValue, ReportInfo,
                   Description, ListTypeGuid, ImageGuid, ListColumnGuid, UnitOfMeasureValue, SequenceNumber,
                   UnitOfMeasureValueGuid, ListValueGuid, ExternalIdentifier, HasChildren, Path, LastCacheIdentifier,
                   LocalRowVer, BonIdentifier
            FROM ListValue
            WHERE BonIdentifier = @BonIdentifier 
            AND ListTypeGuid = @ListTypeGuid";

        /// <summary>
        /// Exact match on ExtendedValue across all list types.
        /// </summary>
        private const string GET_VALUES_BY_EXT_VALUE = @"
            SELECT 
                   ListValueID, Guid, ParentObjectGuid, Active, Value, ExtendedValue, ReportInfo,
                   Description, ListTypeGuid, ImageGuid, ListColumnGuid, UnitOfMeasureValue, SequenceNumber,
                   UnitOfMeasureValueGuid, ListValueGuid, ExternalIdentifier, HasChildren, Path, LastCacheIdentifier,
                   LocalRowVer, BonIdentifier
            FROM ListValue
            WHERE ExtendedValue = @ExtendedValue";

        private const string GET_VALUES_BY_SEARCH = @"
            SELECT {0} 
                   ListValueID, Guid, ParentObjectGuid, Active, Value, ExtendedValue, ReportInfo,
                   Description, ListTypeGuid, ImageGuid, ListColumnGuid, UnitOfMeasureValue, SequenceNumber,
                   UnitOfMeasureValueGuid, ListValueGuid, ExternalIdentifier, HasChildren, Path, LastCacheIdentifier,
                   LocalRowVer, BonIdentifier
            FROM ListValue
            WHERE ListTypeGuid = @ListTypeGuid
            AND (Value like @Value
            OR ExtendedValue like @Value
            OR ReportInfo like @Value
            OR ExternalIdentifier like @Value)
            {1}";

        /// <summary>
        /// The same search as GET_VALUES_BY_SEARCH with one more condition: the row must belong to
        /// the list column given as the stop column.
        /// </summary>
        private const string GET_VALUES_BY_SEARCH_STOP_COLUMN = @"
            SELECT {0} 
                   ListValueID, Guid, ParentObjectGuid, Active, Value, ExtendedValue, ReportInfo,
                   Description, ListTypeGuid, ImageGuid, ListColumnGuid, UnitOfMeasureValue, SequenceNumber,
                   UnitOfMeasureValueGuid, ListValueGuid, ExternalIdentifier, HasChildren, Path, LastCacheIdentifier,
                   LocalRowVer, BonIdentifier
            FROM ListValue
            WHERE ListTypeGuid = @ListTypeGuid
			AND ListColumnGuid = @ListColumnGuid
            AND (Value like @Value
            OR ExtendedValue like @Value
            OR ReportInfo like @Value
            OR ExternalIdentifier like @Value)
            {1}";

        /// <summary>
        /// Rows of one list type whose HasChildren flag is 0, that is, entries with no child
        /// values.
        /// </summary>
        private const string GET_VALUES_BY_TYPE_WITH_NO_CHILDREN = @"
            SELECT 
                   ListValueID, Guid, ParentObjectGuid, Active, Value, ExtendedValue, ReportInfo,
                   Description, ListTypeGuid, ImageGuid, ListColumnGuid, UnitOfMeasureValue, SequenceNumber,
                   UnitOfMeasureValueGuid, ListValueGuid, ExternalIdentifier, HasChildren, Path, LastCacheIdentifier,
                   LocalRowVer, BonIdentifier
            FROM ListValue
            WHERE ListTypeGuid = @ListTypeGuid 
            AND HasChildren = 0";

        /// <summary>
        /// ListValueID is not listed because the column is an identity; Insert reads the generated
        /// value back with ExecuteSQLGetID. UpdatedInReporting is written as the literal 'N', so
        /// every new row shows up in GetGuidsNotUpdatedInReportingByObjectType until the flag is
        /// set to 'Y'.
        /// </summary>
        private const string INSERT = @"
            INSERT INTO ListValue(Guid, ParentObjectGuid, Value, Active,
                                        ExtendedValue, ReportInfo, Description, SequenceNumber,
                                        ListTypeGuid, ImageGuid, ListColumnGuid, 
                                        UnitOfMeasureValue, UnitOfMeasureValueGuid,
                                        ListValueGuid,
                                        ExternalIdentifier, HasChildren,  Path, UpdatedInReporting, LastCacheIdentifier,
                                        LocalRowVer, BonIdentifier)
            VALUES (@Guid, @ParentObjectGuid, @Value, @Active,
                                        @ExtendedValue, @ReportInfo, @Description, @SequenceNumber,
                                        @ListTypeGuid, @ImageGuid, @ListColumnGuid, 
                                        @UnitOfMeasureValue, @UnitOfMeasureValueGuid,
                                        @ListValueGuid,
                                        @ExternalIdentifier, @HasChildren,  @Path, 'N', @LastCacheIdentifier,
                                        @LocalRowVer, @BonIdentifier)";

        /// <summary>
        /// Unconditional full overwrite of a row found by ListValueID. It also resets
        /// UpdatedInReporting to 'N', so every rewrite makes the row pending for reporting again.
        /// </summary>
        private const string UPDATE = @"
            UPDATE ListValue
            SET Value = @Value,
            ParentObjectGuid = @ParentObjectGuid,
            Active = @Active,
            ExtendedValue = @ExtendedValue,
            ReportInfo = @ReportInfo,
            Description = @Description,
            SequenceNumber = @SequenceNumber, 
            ListTypeGuid = @ListTypeGuid,
            ImageGuid = @ImageGuid, 
            ListColumnGuid = @ListColumnGuid, 
            UnitOfMeasureValue = @UnitOfMeasureValue, 
            UnitOfMeasureValueGuid = @UnitOfMeasureValueGuid,
            ListValueGuid = @ListValueGuid,
            ExternalIdentifier = @ExternalIdentifier, 
            HasChildren = @HasChildren,            
            Path = @Path,
            UpdatedInReporting = 'N',
            LastCacheIdentifier = @LastCacheIdentifier,
            LocalRowVer = @LocalRowVer,
            BonIdentifier = @BonIdentifier
            WHERE ListValueID = @ListValueID";

        /// <summary>
        /// Conditional form of UPDATE. The row is written only when the supplied
        /// LastCacheIdentifier is the all-zero GUID or differs from the stored one, and only when
        /// the supplied LocalRowVer is 0 or greater than the stored one. For example, stored
        /// LocalRowVer 7 with incoming 5 changes nothing and ExecuteSQL reports 0 rows, while
        /// incoming 9 overwrites the row. A stored NULL LocalRowVer never satisfies the "&lt;"
        /// comparison, so such a row is changed only when the incoming version is 0.
        /// </summary>
        private const string INC_UPDATE = @"
            UPDATE ListValue
            SET Value = @Value,
            ParentObjectGuid = @ParentObjectGuid,
            Active = @Active,
            ExtendedValue = @ExtendedValue,
            ReportInfo = @ReportInfo,
            Description = @Description,
            SequenceNumber = @SequenceNumber, 
            ListTypeGuid = @ListTypeGuid,
            ImageGuid = @ImageGuid, 
            ListColumnGuid = @ListColumnGuid, 
            UnitOfMeasureValue = @UnitOfMeasureValue, 
            UnitOfMeasureValueGuid = @UnitOfMeasureValueGuid,
            ListValueGuid = @ListValueGuid,
            ExternalIdentifier = @ExternalIdentifier, 
            HasChildren = @HasChildren,            
            Path = @Path,
            UpdatedInReporting = 'N',
            LastCacheIdentifier = @LastCacheIdentifier,
            LocalRowVer = @LocalRowVer,
            BonIdentifier = @BonIdentifier
            WHERE ListValueID = @ListValueID 
            AND (@LastCacheIdentifier = '00000000-0000-0000-0000-000000000000' OR LastCacheIdentifier != @LastCacheIdentifier)
            AND (@LocalRowVer = 0 OR LocalRowVer < @LocalRowVer)";

        /// <summary>
        /// Removes every row of one list type.
        /// </summary>
        private const string DELETE_BY_TYPE = @"
            DELETE FROM ListValue
            WHERE ListTypeGuid = @ListTypeGuid";

        /// <summary>
        /// The filter is on the ListValueGuid column, not on the row's own Guid, so Delete(Guid)
        /// removes the rows whose ListValueGuid matches the argument.
        /// </summary>
        private const string DELETE_BY_GUID = @"
            DELETE FROM ListValue
            WHERE ListValueGuid = @ListValueGuid";

        /// <summary>
        /// Adds the reporting flag column to tables that lack it; AlterTable runs this only after
        /// checking the column list.
        /// </summary>
        private const string ADD_UPDATED_IN_REPORTING_COLUMN = @"
            ALTER TABLE ListValue
            ADD UpdatedInReporting nvarchar(50) NULL";

        /// <summary>
        /// Rows whose reporting flag is 'N' or NULL; NULL covers rows that existed before the
        /// column was added by ALTER TABLE.
        /// </summary>
        private const string GET_NOT_UPDATED_IN_REPORTING = @"
            SELECT Guid
            FROM ListValue
            Where (UpdatedInReporting = 'N' OR UpdatedInReporting is NULL)";

        /// <summary>
        /// Marks one row, found by its Guid, as updated in reporting.
        /// </summary>
        private const string SET_UPDATED_IN_REPORTING_BY_GUID = @"UPDATE ListValue
                Set UpdatedInReporting = 'Y'
                WHERE Guid = @Guid";

        /// <summary>
        /// Marks one row, found by its Guid, as pending for reporting again.
        /// </summary>
        private const string SET_NOT_UPDATED_IN_REPORTING_BY_GUID = @"UPDATE ListValue
                Set UpdatedInReporting = 'N'
                WHERE Guid = @Guid";

        /// <summary>
        /// Has no WHERE clause, so it marks every row in the table as pending for reporting.
        /// </summary>
        private const string SET_ALL_NOT_UPDATED_IN_REPORTING = @"UPDATE ListValue
                Set UpdatedInReporting = 'N'";
        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Convenience constructor that asks the base class to create indexes.
        /// </summary>
        public ListValueDAO(AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig)
            : this(_connectionManager, _dbConfig, true)
        {
        }

        /// <summary>
        /// Passes the fixed table name "ListValue" to the base class; _createIndexes is handed on
        /// unchanged, and what the base class does with it is decided there.
        /// </summary>
        public ListValueDAO(AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, bool _createIndexes)
            : base(_connectionManager, _dbConfig, "ListValue", _createIndexes)
        {
        }

        /// <summary>
        /// Brings an older table up to date by adding UpdatedInReporting when it is missing.
        /// </summary>
        private void AlterTable()
        {
            // The lock covers both the column check and the ALTER, so two callers sharing this
            // instance cannot both see the column missing and both try to add it.
            // ResetUpdatedInReportingStatus takes the same lock.
            lock (this)
            {
                // Reads the current column names of this table from the database, so the check
                // below sees the live schema.
                List<string> columns = base.DataLayer.GetColumns(true, this.TableName);

                // The Contains check is an exact, case-sensitive string match against the names
                // the data layer returns.
                if (!columns.Contains("UpdatedInReporting"))
                {
                    base.DataLayer.ExecuteSQL(ListValueDAO.ADD_UPDATED_IN_REPORTING_COLUMN);
                }
            }
        }

        /// <summary>
        /// Fills the {0} placeholder of CREATE_TABLE with the engine-specific identity type for
        /// ListValueID.
        /// </summary>
        protected override string GetTableSql()
        {
            return String.Format(CREATE_TABLE, base.DataLayer.GetIdentityDataType());
        }

        /// <summary>
        /// Creates all six indexes, IX2 on Guid included, in the order shown.
        /// </summary>
        public override void CreateIndexes()
        {
            // Recreate ALL indexes, some might have been dropped during sync
            base.DataLayer.ExecuteSQL(CREATE_INDEX_GUID);
            // The remaining indexes are created after the Guid index.
            base.DataLayer.ExecuteSQL(CREATE_INDEX1);
            base.DataLayer.ExecuteSQL(CREATE_INDEX3);
            base.DataLayer.ExecuteSQL(CREATE_INDEX4);
            base.DataLayer.ExecuteSQL(CREATE_INDEX5);
            base.DataLayer.ExecuteSQL(CREATE_INDEX6);
        }

        /// <summary>
        /// Drops IX1 and IX3 to IX6. IX2 on Guid has no drop constant and stays in place, so Guid
        /// lookups keep their index while the others are gone.
        /// </summary>
        public override void DropIndexes()
        {
            // Each call passes the table name together with the bare index name.
            base.DataLayer.DropIndex(this.TableName, DROP_INDEX1);         
            base.DataLayer.DropIndex(this.TableName, DROP_INDEX3);         
            base.DataLayer.DropIndex(this.TableName, DROP_INDEX4);         
            base.DataLayer.DropIndex(this.TableName, DROP_INDEX5);
            base.DataLayer.DropIndex(this.TableName, DROP_INDEX6);
        }

        /// <summary>
        /// Maps one result row to a new ListValue. Each column read here must appear in the SELECT
        /// that produced the row; GET_VALUES_GUIDS_PARENT returns only Guid and is read through
        /// GetGuidList instead.
        /// </summary>
        public override ListValue Populate(DataRow _dr)
        {
            ListValue entity = null;
            // Goes through GetNewItem, so the entity is built by that overridable method instead
            // of a direct constructor call.
            entity = GetNewItem();

            // ListValueID carries the database identity; Persist later compares this ID with 0 to
            // decide between insert and update.
            entity.ID = StaticRowHandler.GetInteger(_dr, "ListValueID");
            entity.Guid = StaticRowHandler.GetStringAsGuid(_dr, "Guid");
            // ParentObjectGuid is read with the nullable reader, so the entity can hold null for
            // it.
            entity.ParentObjectGuid = StaticRowHandler.GetNullableStringAsGuid(_dr, "ParentObjectGuid");
            entity.Active = StaticRowHandler.GetBoolean(_dr, "Active");
            entity.Value = StaticRowHandler.GetString(_dr, "Value");
            entity.ExtendedValue = StaticRowHandler.GetString(_dr, "ExtendedValue");
            entity.ReportInfo = StaticRowHandler.GetString(_dr, "ReportInfo");
            entity.Description = StaticRowHandler.GetString(_dr, "Description");
            entity.SequenceNumber = StaticRowHandler.GetInteger(_dr, "SequenceNumber");
            // ListTypeGuid is stored NOT NULL, with Guid.Empty written by SetUpParameterList when
            // the entity had none.
            entity.ListTypeGuid = StaticRowHandler.GetStringAsGuid(_dr, "ListTypeGuid");

            // Turns that stored Guid.Empty back into null, so an entity without a list type reads
            // back as null just as it was saved.
            if (entity.ListTypeGuid == Guid.Empty)
                entity.ListTypeGuid = null;

            // ImageGuid and UnitOfMeasureValueGuid use the non-nullable reader even though their
            // columns allow NULL; what that reader returns for a NULL cell is decided in
            // StaticRowHandler.
            entity.ImageGuid = StaticRowHandler.GetStringAsGuid(_dr, "ImageGuid");
            entity.ListColumnGuid = StaticRowHandler.GetNullableStringAsGuid(_dr, "ListColumnGuid");
            entity.UnitOfMeasureValue = StaticRowHandler.GetString(_dr, "UnitOfMeasureValue");
            entity.UnitOfMeasureValueGuid = StaticRowHandler.GetStringAsGuid(_dr, "UnitOfMeasureValueGuid");
            entity.ListValueGuid = StaticRowHandler.GetNullableStringAsGuid(_dr, "ListValueGuid");
            entity.ExternalIdentifier = StaticRowHandler.GetString(_dr, "ExternalIdentifier");
            entity.HasChildren = StaticRowHandler.GetBoolean(_dr, "HasChildren");
            entity.Path = StaticRowHandler.GetString(_dr, "Path");

            // LastCacheIdentifier, together with RowVersion below, is what INC_UPDATE compares
            // against the stored row.
            entity.LastCacheIdentifier = StaticRowHandler.GetStringAsGuid(_dr, "LastCacheIdentifier");
            // LocalRowVer is read as a signed long and cast to ulong, so a negative stored value
            // would come out as a very large unsigned version.
            entity.RowVersion = (ulong)StaticRowHandler.GetLong(_dr, "LocalRowVer");
            entity.BonIdentifier = StaticRowHandler.GetString(_dr, "BonIdentifier");
 
            return entity;
        }

        /// <summary>
        /// Saves one entity and returns a count of rows: 1 for an insert, or the count ExecuteSQL
        /// reports for an update.
        /// </summary>
        public override int Persist(IDbTransaction _transaction, ListValue _entity)
        {
            // In insert-only mode the ID lookup is skipped and every call inserts a new row,
            // whether or not a row with the same Guid already exists.
            if (this.InsertOnly)
            {
                return this.Insert(_transaction, _entity);
            }
            else
            {
                // Looks up the numeric ID of an existing row with the same Guid and overwrites the
                // entity's ID with it, so any ID the caller set is replaced.
                _entity.ID = this.GetID(_transaction, _entity.Guid);

                // ID 0 means no row with this Guid was found.
                if (_entity.ID == 0)
                    return this.Insert(_transaction, _entity);
                else if (_entity.IncrementalPerist)
                {
                    // With IncrementalPerist set the conditional INC_UPDATE is used, so a row that
                    // is not older than the entity is left as it is and the result can be 0.
                    return this.Update(_transaction, _entity, INC_UPDATE);
                }
                else
                {
                    // Otherwise the row is overwritten whatever its stored cache identifier or row
                    // version.
                    return this.Update(_transaction, _entity, UPDATE);
                }
            }
        }

        private int Update(IDbTransaction _transaction, ListValue _entity, string _sql)
        {
            DBParameterList parameterList = new DBParameterList(base.ParameterManager);
            try
            {
                // The key parameter is added before the shared field parameters; Persist has
                // already filled _entity.ID by this point.
                parameterList.Add("@ListValueID", DataType.Numeric, _entity.ID);

                SetUpParameterList(parameterList, _entity);
 
                // A null transaction runs the statement on the base class's own connection
                // handling; otherwise it runs inside the caller's transaction.
                if (_transaction == null)
                {
                    return base.ExecuteSQL(_sql, parameterList);
                }
                else
                {
                    return base.ExecuteSQL(_transaction, _sql, parameterList);
                }
            }
            catch (Exception exc)
            {
                // The exception is written to the trace file and then rethrown with its original
                // stack, so callers still see the failure.
                TraceFileHelper.Exception(exc);
                throw;
            }
            finally
            {
                // The parameter list is disposed on every path, including the early returns and
                // rethrows.
                parameterList.Dispose();
            }
        }

        /// <summary>
        /// Binds every field shared by INSERT, UPDATE and INC_UPDATE. It also changes the entity
        /// itself: a ParentObjectGuid equal to ListTypeGuid is replaced before it is bound.
        /// </summary>
        private void SetUpParameterList(DBParameterList pl, ListValue _entity)
        {
            // A parent equal to the list type is stored as no parent. For example, ListTypeGuid X
            // with ParentObjectGuid X saves Guid.Empty as the parent, so
            // GetListValuesByParentAndType(null, X) finds the row. Two nulls also compare equal
            // here, and the parent then becomes Guid.Empty.
            if (_entity.ParentObjectGuid == _entity.ListTypeGuid)
            {
                _entity.ParentObjectGuid = Guid.Empty;
            }

            // ParentObjectGuid is NOT NULL in the table, so a null parent is written as the
            // Guid.Empty string.
            if (_entity.ParentObjectGuid != null)
                pl.AddNullableString("@ParentObjectGuid", _entity.ParentObjectGuid.ToString());
            else
                pl.AddNullableString("@ParentObjectGuid", Guid.Empty.ToString());

            // Value, ExtendedValue, UnitOfMeasureValue and ExternalIdentifier are bound with
            // length 255, matching their nvarchar(255) columns; a null is passed as a database
            // null.
            if (_entity.Value != null)
            {
                // Value is already a string, so ToString only returns it again.
                pl.AddNullableString("@Value", 255, _entity.Value.ToString());
            }
            else
            {
                pl.AddNullableString("@Value", null);
            }
            if (_entity.ExtendedValue != null)
            {
                pl.AddNullableString("@ExtendedValue", 255, _entity.ExtendedValue.ToString());
            }
            else
            {
                pl.AddNullableString("@ExtendedValue", null);
            }
            // ReportInfo, Description and Path are bound without an explicit length; their columns
            // are nvarchar(4000).
            pl.AddNullableString("@ReportInfo", _entity.ReportInfo);
            pl.AddNullableString("@Description", _entity.Description);
            pl.Add("@SequenceNumber", DataType.Numeric, _entity.SequenceNumber);

            // Active and HasChildren are int columns, so the booleans are stored as 1 or 0, and
            // Populate reads them back with GetBoolean.
            if (_entity.Active)
            {
                pl.Add("@Active", DataType.Numeric, 1);
            }
            else
            {
                pl.Add("@Active", DataType.Numeric, 0);
            }

            // ListTypeGuid is NOT NULL, so null becomes the Guid.Empty string, which Populate maps
            // back to null.
            if (_entity.ListTypeGuid != null)
                pl.AddNullableString("@ListTypeGuid", _entity.ListTypeGuid.ToString());
            else
                pl.AddNullableString("@ListTypeGuid", Guid.Empty.ToString());

            // Optional GUID references are stored as NULL when absent, not as Guid.Empty.
            if (_entity.ImageGuid != null)
                pl.AddNullableString("@ImageGuid", _entity.ImageGuid.ToString());
            else
                pl.AddNullableString("@ImageGuid", null);

            if (_entity.ListColumnGuid != null)
                pl.AddNullableString("@ListColumnGuid", _entity.ListColumnGuid.ToString());            
            else
                pl.AddNullableString("@ListColumnGuid", null);

            if (_entity.UnitOfMeasureValue != null)
            {
                pl.AddNullableString("@UnitOfMeasureValue", 255, _entity.UnitOfMeasureValue);
            }
            else
            {
                pl.AddNullableString("@UnitOfMeasureValue", null);
            }
            if (_entity.UnitOfMeasureValueGuid != null)
                pl.AddNullableString("@UnitOfMeasureValueGuid", _entity.UnitOfMeasureValueGuid.ToString());
            else
                pl.AddNullableString("@UnitOfMeasureValueGuid", null);

            // The nullable GUID helper binds ListValueGuid, the column that DELETE_BY_GUID filters
            // on.
            pl.AddNullableGuid("ListValueGuid", _entity.ListValueGuid);

            if (_entity.ExternalIdentifier != null)
            {
                pl.AddNullableString("@ExternalIdentifier", 255, _entity.ExternalIdentifier);
            }
            else
            {
                pl.AddNullableString("@ExternalIdentifier", null);
            }
            // Persisted as 1 or 0; GET_VALUES_BY_TYPE_WITH_NO_CHILDREN selects the rows stored
            // with 0.
            if (_entity.HasChildren)
            {
                pl.Add("HasChildren", DataType.Numeric, 1);
            }
            else
            {
                pl.Add("HasChildren", DataType.Numeric, 0);
            }
            pl.AddNullableString("@Path", _entity.Path);

            // The cache identifier is always written as text because the column is NOT NULL;
            // INC_UPDATE compares this same parameter with the stored value.
            pl.AddNullableString("@LastCacheIdentifier", _entity.LastCacheIdentifier.ToString());
            // RowVersion becomes LocalRowVer, which INC_UPDATE requires to be greater than the
            // stored value unless it is 0.
            pl.Add("@LocalRowVer", DataType.BigInt, _entity.RowVersion);
            // BonIdentifier is bound with length 255 through the plain Add overload.
            pl.Add("@BonIdentifier", 255, _entity.BonIdentifier);
        }

        /// <summary>
        /// Inserts one new row and writes the database-generated identity back into _entity.ID, so
        /// the entity can be updated by ID afterwards.
        /// </summary>
        private int Insert(IDbTransaction _transaction, ListValue _entity)
        {
            DBParameterList parameterList = new DBParameterList(base.ParameterManager);
            try
            {
                // The row's own Guid is bound only for the insert; the update statements leave the
                // Guid column unchanged.
                parameterList.Add("@Guid", 50, _entity.Guid.ToString());
                parameterList.Add("@ListValueID", DataType.Numeric, _entity.ID);

                SetUpParameterList(parameterList, _entity);

                if (_transaction == null)
                {
                    // ExecuteSQLGetID runs INSERT and returns the new ListValueID, which replaces
                    // whatever ID the entity held.
                    _entity.ID = base.ExecuteSQLGetID(INSERT, parameterList);
                }
                else
                {
                    _entity.ID = base.ExecuteSQLGetID(_transaction, INSERT, parameterList);
                }

                // Reports one inserted row; a failed insert throws instead of returning.
                return 1;
            }
            catch (Exception exc)
            {
                TraceFileHelper.Exception(exc);
                throw;
            }
            finally
            {
                parameterList.Dispose();
            }
        }

        /// <summary>
        /// Looks up by numeric ID without a transaction.
        /// </summary>
        public override ListValue Get(int _id)
        {
            return Get(null, _id);
        }

        /// <summary>
        /// Returns null for ID 0 without querying, since 0 is the ID Persist treats as not yet
        /// stored.
        /// </summary>
        public override ListValue Get(IDbTransaction _transaction, int _id)
        {
            DBParameterList parameterList = new DBParameterList(base.ParameterManager);
            try
            {
                // This return happens inside try, so the finally block still disposes the
                // parameter list.
                if (_id == 0)
                    return null;

                parameterList.Add("@ListValueID", DataType.Numeric, _id);

                if (_transaction == null)
                {
                    return base.GetItem(GET_LIST_VALUE, parameterList);
                }
                else
                {
                    return base.GetItem(_transaction, GET_LIST_VALUE, parameterList);
                }
            }
            catch (Exception exc)
            {
                TraceFileHelper.Exception(exc);
                throw;
            }
            finally
            {
                parameterList.Dispose();
            }
        }

        /// <summary>
        /// Returns every value of one list type, or null for an empty type Guid, so callers must
        /// handle null as well as an empty list.
        /// </summary>
        public List<ListValue> GetListValuesByType(Guid _nListTypeGuid)
        {
            DBParameterList parameterList = new DBParameterList(base.ParameterManager);
            try
            {
                // Guid.Empty is rejected before any query runs.
                if (_nListTypeGuid == Guid.Empty)
                    return null;

                parameterList.Add("@ListTypeGuid", 50, _nListTypeGuid.ToString());

                return base.GetList(GET_VALUES_BY_TYPE, parameterList);
            }
            catch (Exception exc)
            {
                TraceFileHelper.Exception(exc);
                throw;
            }
            finally
            {
                parameterList.Dispose();
            }
        }

        /// <summary>
        /// Returns the rows whose Guid is in _guids and whose list type matches. An empty list or
        /// an empty type returns null, and a null list throws when Count is read, which is traced
        /// and rethrown.
        /// </summary>
        public List<ListValue> GetListValuesByGuidInAndType(List<Guid> _guids, Guid _nListTypeGuid)
        {
            DBParameterList parameterList = new DBParameterList(base.ParameterManager);
            try
            {
                // The Count check has to come before the string building: with no items, Length -
                // 1 below would be -1 and ToString would throw.
                if (_nListTypeGuid == Guid.Empty || _guids.Count == 0)
                    return null;

                parameterList.Add("@ListTypeGuid", 50, _nListTypeGuid.ToString());

                // Builds the IN list as quoted GUID strings. For two GUIDs a and b the builder
                // holds 'a','b', with one trailing comma.
                StringBuilder stringGuids = new StringBuilder();
                foreach (Guid g in _guids)
                {
                    stringGuids.Append("'");
                    stringGuids.Append(g.ToString());
                    stringGuids.Append("',");
                }
                // ToString(0, Length - 1) drops that trailing comma before the list is put into
                // {0}.
                string sql = String.Format(GET_VALUES_BY_GUID_IN_AND_TYPE, stringGuids.ToString(0, stringGuids.Length - 1));

                return base.GetList(sql, parameterList);
            }
            catch (Exception exc)
            {
                TraceFileHelper.Exception(exc);
                throw;
            }
            finally
            {
                parameterList.Dispose();
            }
        }
        
        /// <summary>
        /// Has no empty-Guid check, so Guid.Empty is bound and queried like any other type.
        /// </summary>
        public List<ListValue> GetListValuesByTypeWithNoChildren(Guid _listTypeGuid)
        {
            DBParameterList parameterList = new DBParameterList(base.ParameterManager);
            try
            {
                // The parameter name is given without '@'; AddNullableGuid receives it as written.
                parameterList.AddNullableGuid("ListTypeGuid", _listTypeGuid);

                return base.GetList(GET_VALUES_BY_TYPE_WITH_NO_CHILDREN, parameterList);
            }
            catch (Exception exc)
            {
                TraceFileHelper.Exception(exc);
                throw;
            }
            finally
            {
                parameterList.Dispose();
            }
        }

        /// <summary>
        /// Same IN-list building as GetListValuesByGuidInAndType, with no list-type filter and so
        /// no bound parameters.
        /// </summary>
        public List<ListValue> GetListValuesByGuidIn(List<Guid> _guids)
        {
            DBParameterList parameterList = new DBParameterList(base.ParameterManager);
            try
            {
                // Returns null for an empty list, which also keeps the trailing-comma trim below
                // from running on an empty builder.
                if (_guids.Count == 0)
                    return null;

                StringBuilder stringGuids = new StringBuilder();
                foreach (Guid g in _guids)
                {
                    stringGuids.Append("'");
                    stringGuids.Append(g.ToString());
                    stringGuids.Append("',");
                }
                string sql = String.Format(GET_VALUES_BY_GUID_IN, stringGuids.ToString(0, stringGuids.Length - 1));

                return base.GetList(sql, parameterList);
            }
            catch (Exception exc)
            {
                TraceFileHelper.Exception(exc);
                throw;
            }
            finally
            {
                parameterList.Dispose();
            }
        }

        /// <summary>
        /// Exact match on the external identifier; a null identifier returns null without querying.
        /// </summary>
        public List<ListValue> GetListValuesByExternalIdentifier(String _id)
        {
            DBParameterList parameterList = new DBParameterList(base.ParameterManager);
            try
            {
                // Only null is rejected; an empty string is still sent as a query value.
                if (_id == null)
                    return null;

                parameterList.Add("@ExternalIdentifier", 255, _id);

                return base.GetList(GET_VALUES_BY_EXT_ID, parameterList);

            }
            catch (Exception exc)
            {
                TraceFileHelper.Exception(exc);
                throw;
            }
            finally
            {
                parameterList.Dispose();
            }
        }

        /// <summary>
        /// Exact match on Value within one list type; a null value returns null, while Guid.Empty
        /// as the type is bound and queried.
        /// </summary>
        public List<ListValue> GetListValuesByValue(string _value, Guid _listTypeGuid)
        {
            DBParameterList parameterList = new DBParameterList(base.ParameterManager);
            try
            {
                if (_value == null)
                    return null;

                parameterList.Add("@Value", 255, _value);
                parameterList.AddNullableGuid("@ListTypeGuid", _listTypeGuid);

                return base.GetList(GET_VALUES_BY_VALUE, parameterList);
            }
            catch (Exception exc)
            {
                TraceFileHelper.Exception(exc);
                throw;
            }
            finally
            {
                parameterList.Dispose();
            }
        }

        /// <summary>
        /// Finds rows by BonIdentifier within one list type and returns them as a BiomeDictionary
        /// instead of a list.
        /// </summary>
        public BiomeDictionary<ListValue> GetListValuesByBonId(string _bonId, Guid _listTypeGuid)
        {
            DBParameterList parameterList = new DBParameterList(base.ParameterManager);
            try
            {
                // A null identifier returns null; once the query runs, the result is always a
                // dictionary, possibly empty.
                if (_bonId == null)
                    return null;

                parameterList.Add("@BonIdentifier", 255, _bonId);
                parameterList.AddNullableGuid("@ListTypeGuid", _listTypeGuid);

                // The results are collected into a dictionary. Whatever keying BiomeDictionary
                // applies decides how duplicates are handled.
                BiomeDictionary<ListValue> results = new BiomeDictionary<ListValue>();
                // GetList may return null, so the loop is guarded and an empty dictionary is
                // returned in that case.
                List<ListValue> tempResults = base.GetList(GET_VALUES_BY_BONID, parameterList);
                if (tempResults != null)
                {
                    foreach (ListValue lv in tempResults)
                    {
                        results.Add(lv);
                    }
                }
                // Rows are added in the order GetList returned them.
                return results;
            }
            catch (Exception exc)
            {
                TraceFileHelper.Exception(exc);
                throw;
            }
            finally
            {
                parameterList.Dispose();
            }
        }


        /// <summary>
        /// Text search within one list type, capped at _maxRows and, when _stopColumn is set,
        /// restricted to that list column.
        /// </summary>
        public List<ListValue> GetListValuesBySearch(string _value, Guid _nListTypeGuid, int _maxRows, Guid? _stopColumn)
        {
            DBParameterList parameterList = new DBParameterList(base.ParameterManager);
            try
            {
                // A null search text or an empty type returns null without querying.
                if (_value == null || _nListTypeGuid == Guid.Empty)
                    return null;

                string sql = null;
                parameterList.Add("@ListTypeGuid", 50, _nListTypeGuid.ToString());
                parameterList.Add("@Value", 255, _value);

                // A null or empty stop column chooses the unrestricted search; any other value
                // adds the ListColumnGuid filter and its parameter.
                if (GuidHelper.IsNullOrEmpty(_stopColumn))
                {
                    sql = GET_VALUES_BY_SEARCH;
                }
                else
                {
                    sql = GET_VALUES_BY_SEARCH_STOP_COLUMN;
                    parameterList.Add("@ListColumnGuid", 50, _stopColumn.Value.ToString());
                }

                // Inserts the engine's TOP and LIMIT fragments for the row cap into the two
                // placeholders.
                sql = String.Format(sql, base.DataLayer.GetTopStatement(_maxRows), base.DataLayer.GetLimitStatement(_maxRows));

                return base.GetList(sql, parameterList);
            }
            catch (Exception exc)
            {
                TraceFileHelper.Exception(exc);
                throw;
            }
            finally
            {
                parameterList.Dispose();
            }
        }


        /// <summary>
        /// Exact match on ExtendedValue across all list types; a null value returns null.
        /// </summary>
        public List<ListValue> GetListValuesByExtendedValue(String _value)
        {
            DBParameterList parameterList = new DBParameterList(base.ParameterManager);
            try
            {
                if (_value == null)
                    return null;

                parameterList.Add("@ExtendedValue", 255, _value);

                return base.GetList(GET_VALUES_BY_EXT_VALUE, parameterList);
            }
            catch (Exception exc)
            {
                TraceFileHelper.Exception(exc);
                throw;
            }
            finally
            {
                parameterList.Dispose();
            }
        }

        /// <summary>
        /// Returns every row under one parent; an empty parent Guid returns null instead of the
        /// rows stored with Guid.Empty as their parent.
        /// </summary>
        public List<ListValue> GetListValuesByParent(Guid _nParentGuid)
        {
            DBParameterList parameterList = new DBParameterList(base.ParameterManager);
            try
            {
                if (_nParentGuid == Guid.Empty)
                    return null;

                parameterList.Add("@ParentObjectGuid", 50, _nParentGuid.ToString());

                return base.GetList(GET_VALUES_BY_PARENT, parameterList);
            }
            catch (Exception exc)
            {
                TraceFileHelper.Exception(exc);
                throw;
            }
            finally
            {
                parameterList.Dispose();
            }
        }

        /// <summary>
        /// Guids of the children of one parent, read without a transaction.
        /// </summary>
        public List<Guid> GetListValueGuidsByParent(Guid _nParentGuid)
        {
            return GetListValueGuidsByParent(null, _nParentGuid);
        }

        /// <summary>
        /// Returns just the Guid column for rows under the parent, optionally inside the caller's
        /// transaction; an empty parent returns null.
        /// </summary>
        public List<Guid> GetListValueGuidsByParent(IDbTransaction _transaction, Guid _nParentGuid)
        {
            DBParameterList parameterList = new DBParameterList(base.ParameterManager);
            try
            {
                if (_nParentGuid == Guid.Empty)
                    return null;

                parameterList.Add("@ParentObjectGuid", 50, _nParentGuid.ToString());

                if (_transaction == null)
                {
                    return base.GetGuidList(GET_VALUES_GUIDS_PARENT, parameterList);
                }
                else
                {
                    return base.GetGuidList(_transaction, GET_VALUES_GUIDS_PARENT, parameterList);
                }
            }
            catch (Exception exc)
            {
                TraceFileHelper.Exception(exc);
                throw;
            }
            finally
            {
                parameterList.Dispose();
            }
        }

        /// <summary>
        /// Looks up rows by parent and list type. The parent may be null, in which case the rows
        /// stored without a parent are matched.
        /// </summary>
        public List<ListValue> GetListValuesByParentAndType(Guid? _nParentGuid, Guid _nListTypeGuid)
        {
            DBParameterList parameterList = new DBParameterList(base.ParameterManager);
            try
            {
                if (_nListTypeGuid == Guid.Empty)
                    return null;

                // Null and Guid.Empty both bind Guid.Empty, the value SetUpParameterList stores
                // for a missing parent or for a parent equal to the list type.
                if (GuidHelper.IsNullOrEmpty(_nParentGuid))
                {
                    parameterList.Add("@ParentObjectGuid", 50, Guid.Empty.ToString());
                }
                else
                {
                    parameterList.Add("@ParentObjectGuid", 50, _nParentGuid.ToString());
                }

                parameterList.Add("@ListTypeGuid", 50, _nListTypeGuid.ToString());

                return base.GetList(GET_VALUES_BY_PARENT_AND_TYPE, parameterList);
            }
            catch (Exception exc)
            {
                TraceFileHelper.Exception(exc);
                throw;
            }
            finally
            {
                parameterList.Dispose();
            }
        }

        /// <summary>
        /// Returns every row of one list column; an empty column Guid returns null.
        /// </summary>
        public List<ListValue> GetListValuesByColumn(Guid _nColumnGuid)
        {
            DBParameterList parameterList = new DBParameterList(base.ParameterManager);
            try
            {
                if (_nColumnGuid == Guid.Empty)
                    return null;

                parameterList.Add("@ListColumnGuid", 50, _nColumnGuid.ToString());

                return base.GetList(GET_VALUES_BY_COLUMN, parameterList);
            }
            catch (Exception exc)
            {
                TraceFileHelper.Exception(exc);
                throw;
            }
            finally
            {
                parameterList.Dispose();
            }
        }

        /// <summary>
        /// Rows of one list column under one parent.
        /// </summary>
        public List<ListValue> GetListValuesByColumnAndParent(Guid _nColumnGuid, Guid _nParentGuid)
        {
            DBParameterList parameterList = new DBParameterList(base.ParameterManager);
            try
            {
                // Both keys must be non-empty; if either is empty, the method returns null without
                // querying.
                if (_nColumnGuid == Guid.Empty || _nParentGuid == Guid.Empty)
                    return null;

                parameterList.Add("@ListColumnGuid", 50, _nColumnGuid.ToString());
                parameterList.Add("@ParentObjectGuid", 50, _nParentGuid.ToString());

                return base.GetList(GET_VALUES_BY_COLUMN_AND_PARENT, parameterList);
            }
            catch (Exception exc)
            {
                TraceFileHelper.Exception(exc);
                throw;
            }
            finally
            {
                parameterList.Dispose();
            }
        }

        /// <summary>
        /// Single row by its own Guid through GetItem; Guid.Empty returns null without querying.
        /// </summary>
        public ListValue Get(Guid _nGuid)
        {
            DBParameterList parameterList = new DBParameterList(base.ParameterManager);
            try
            {
                if (_nGuid == Guid.Empty)
                    return null;

                parameterList.Add("@Guid", 50, _nGuid.ToString());

                return base.GetItem(GET_VALUE_BY_GUID, parameterList);
            }
            catch (Exception exc)
            {
                TraceFileHelper.Exception(exc);
                throw;
            }
            finally
            {
                parameterList.Dispose();
            }
        }

        /// <summary>
        /// Deletes all rows of a list type without a transaction.
        /// </summary>
        public void DeleteByListTypeGuid(Guid _guid)
        {
            DeleteByListTypeGuid(null, _guid);
        }

        /// <summary>
        /// Has no empty check, so passing Guid.Empty deletes the rows stored with no list type.
        /// </summary>
        public void DeleteByListTypeGuid(IDbTransaction _transaction, Guid _guid)
        {
            DBParameterList parameterList = new DBParameterList(base.ParameterManager);
            try
            {
                parameterList.Add("@ListTypeGuid", 50, _guid.ToString());

                if (_transaction != null)
                {
                    base.ExecuteSQL(_transaction, DELETE_BY_TYPE, parameterList);
                }
                else
                {
                    base.ExecuteSQL(DELETE_BY_TYPE, parameterList);
                }
            }
            catch (Exception exc)
            {
                TraceFileHelper.Exception(exc);
                throw;
            }
            finally
            {
                parameterList.Dispose();
            }
        }

        /// <summary>
        /// Deletes by ListValueGuid without a transaction.
        /// </summary>
        public void Delete(Guid _guid)
        {
            Delete(null, _guid);
        }

        /// <summary>
        /// Deletes the rows whose ListValueGuid column equals _guid, inside the caller's
        /// transaction when one is given.
        /// </summary>
        public void Delete(IDbTransaction _transaction, Guid _guid)
        {
            DBParameterList parameterList = new DBParameterList(base.ParameterManager);
            try
            {
                // Bound as a 50-character string, the width of the ListValueGuid column.
                parameterList.Add("@ListValueGuid", 50, _guid.ToString());

                if (_transaction != null)
                {
                    base.ExecuteSQL(_transaction, DELETE_BY_GUID, parameterList);
                }
                else
                {
                    base.ExecuteSQL(DELETE_BY_GUID, parameterList);
                }
            }
            catch (Exception exc)
            {
                TraceFileHelper.Exception(exc);
                throw;
            }
            finally
            {
                parameterList.Dispose();
            }
        }

        /// <summary>
        /// Factory used by Populate for every row read.
        /// </summary>
        public override ListValue GetNewItem()
        {
            return new ListValue();
        }

        /// <summary>
        /// This retrieves Guids of ListValue having the property UpdatedInReporting set 
        /// to 'N' or is Null
        /// </summary>
        public List<Guid> GetGuidsNotUpdatedInReportingByObjectType()
        {
            // Unlike the other read methods, this one has no catch block, so a failure reaches the
            // caller without being written to the trace file.
            DBParameterList pl = new DBParameterList(base.ParameterManager);

            try
            {
                List<Guid> results = new List<Guid>();

                // Runs through DataLayer directly, not through the base class's list helpers,
                // because only the Guid column is read.
                DataSet ds = base.DataLayer.GetDataSet(GET_NOT_UPDATED_IN_REPORTING);

                // If no table comes back, the empty list is returned, not null.
                if (ds.Tables.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        Guid g = StaticRowHandler.GetStringAsGuid(dr, "Guid");
                        results.Add(g);
                    }
                }

                return results;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// This sets the property UpdatedInReporting for a ListValue 
        /// </summary>
        public void SetUpdatedInReportingStatus(bool _status, Guid _listValueGuid)
        {
            // Whatever the status, the change is applied to the row whose own Guid matches, not to
            // its ListValueGuid.
            DBParameterList pl = new DBParameterList(base.ParameterManager);

            try
            {
                pl.AddNullableGuid("@Guid", _listValueGuid);

                // true writes 'Y'; false writes 'N', after which the row is returned again by
                // GetGuidsNotUpdatedInReportingByObjectType.
                if (_status)
                {
                    base.DataLayer.ExecuteSQL(SET_UPDATED_IN_REPORTING_BY_GUID, pl);
                }
                else
                {
                    base.DataLayer.ExecuteSQL(SET_NOT_UPDATED_IN_REPORTING_BY_GUID, pl);
                }
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// This sets to 'N' the property UpdatedInReporting for all ListValue 
        /// </summary>
        public void ResetUpdatedInReportingStatus()
        {
            // Shares the instance lock with AlterTable, so the table-wide reset and the column
            // check-and-add run one after the other.
            lock (this)
            {
                base.DataLayer.ExecuteSQL(SET_ALL_NOT_UPDATED_IN_REPORTING);
            }
        }

        #endregion
    }
}
