/*
 * Maps ListValue objects to the ListValues table. Populate reads a row through PopulateBase and
 * then the list, parent, column, text and order columns. PersistWithResult binds an object's
 * fields to one parameter list that serves both the INSERT and the Guid-keyed UPDATE passed to the
 * base InsertOrUpdate. SetActiveByListTypeGuid switches the Active flag of all values of one list
 * type in a single statement that takes no caller transaction. GetTableSql fills in the key column
 * type and the large-string type used for the text columns.
 */
using System;
using System.Data;
using System.Globalization;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Objects;
using NorreRex.Reporting.Enums;
using NorreRex.Reporting.Managers;

namespace NorreRex.Reporting.DAOs
{
    /// <summary>
    /// The ListValues table: the values of every list type.
    /// </summary>
    internal class ReportingListValueDAO : AbstractReportingDAO<ListValue>
    {
        #region Constants...

        /// <summary>
        /// Value, Description and Path all take the large-string type filled into {1}, so they
        /// carry no nvarchar length cap.
        /// </summary>
        private const string CREATE_TABLE = @"
            CREATE TABLE [ListValues] (
                [ListValuesID] {0},
                [Guid] uniqueidentifier NOT NULL,
                [RowVer] bigint NULL,
                [Active] bit,
                [ListTypeGuid] uniqueidentifier,
                [ParentGuid] uniqueidentifier,
                [ListColumnGuid] uniqueidentifier,
                [Value] {1},
                [Description] {1},
                [Path] {1},
                [SequenceNumber] int,
                [HasChildren] bit)";

        private const string INSERT = @"
            INSERT INTO [ListValues] ([Guid], [RowVer], [Active], [ListTypeGuid], [ParentGuid], [ListColumnGuid], [Value], [Description],
                   [Path], [SequenceNumber], [HasChildren])
            VALUES (@Guid, @RowVer, @Active, @ListTypeGuid, @ParentGuid, @ListColumnGuid, @Value, @Description,
                   @Path, @SequenceNumber, @HasChildren)";

        /// <summary>
        /// Matches on Guid and rewrites every column except the key, so each parameter in the list
        /// has to be set even when only one field changed.
        /// </summary>
        private const string UPDATE = @"
            UPDATE [ListValues]
            SET [RowVer] = @RowVer,
                [Active] = @Active,
                [ListTypeGuid] = @ListTypeGuid,
                [ParentGuid] = @ParentGuid,
                [ListColumnGuid] = @ListColumnGuid,
                [Value] = @Value,
                [Description] = @Description,
                [Path] = @Path,
                [SequenceNumber] = @SequenceNumber,
                [HasChildren] = @HasChildren
            WHERE [Guid] = @Guid";

        /// <summary>
        /// Changes only Active on the matched rows; RowVer is untouched, and a child value is
        /// affected only when it carries the same ListTypeGuid, since ParentGuid is not part of the
        /// filter.
        /// </summary>
        private const string SET_ACTIVE_BY_LISTTYPE = @"
            UPDATE [ListValues]
            SET [Active] = @Active
            WHERE [ListTypeGuid] = @ListTypeGuid";

        #endregion

        public ReportingListValueDAO(ReportManager _manager, AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, string _tableName)
            : base(_manager, _connectionManager, _dbConfig, _tableName) { }

        public override ListValue GetNewItem()
        {
            return new ListValue();
        }

        public override ListValue Populate(DataRow _dr)
        {
            ListValue listValue = GetNewItem();
            PopulateBase(listValue, _dr);
            listValue.ListTypeGuid = StaticRowHandler.GetNullableStringAsGuid(_dr, "ListTypeGuid");
            // The ParentGuid column is read into ParentObjectGuid; PersistWithResult writes the
            // same property back to @ParentGuid.
            listValue.ParentObjectGuid = StaticRowHandler.GetNullableStringAsGuid(_dr, "ParentGuid");
            listValue.ListColumnGuid = StaticRowHandler.GetNullableStringAsGuid(_dr, "ListColumnGuid");
            listValue.Value = StaticRowHandler.GetNullableString(_dr, "Value");
            listValue.Description = StaticRowHandler.GetNullableString(_dr, "Description");
            listValue.Path = StaticRowHandler.GetNullableString(_dr, "Path");
            listValue.SequenceNumber = StaticRowHandler.GetInteger(_dr, "SequenceNumber");
            return listValue;
        }

        public override PersistResult PersistWithResult(IDbTransaction _transaction, ListValue _entity)
        {
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                p.Add("@Guid", 50, _entity.Guid.ToString());
                p.Add("@RowVer", DataType.BigInt, (long)_entity.RowVersion);
                p.Add("@Active", DataType.Boolean, _entity.Active);
                p.AddNullableGuid("@ListTypeGuid", _entity.ListTypeGuid);
                p.AddNullableGuid("@ParentGuid", _entity.ParentObjectGuid);
                p.AddNullableGuid("@ListColumnGuid", _entity.ListColumnGuid);
                // Value is converted with Convert.ToString under the invariant culture, so a
                // numeric value such as 1.5 is stored as "1.5" whatever the current culture.
                p.AddNullableString("@Value", Convert.ToString(_entity.Value, CultureInfo.InvariantCulture));
                p.AddNullableString("@Description", _entity.Description);
                p.AddNullableString("@Path", _entity.Path);
                p.Add("@SequenceNumber", DataType.Integer, _entity.SequenceNumber);
                p.Add("@HasChildren", DataType.Boolean, _entity.HasChildren);
                return InsertOrUpdate(_transaction, _entity, INSERT, UPDATE, p);
            }
        }

        /// <summary>
        /// Sets every value of the list type active or inactive.
        /// </summary>
        public void SetActiveByListTypeGuid(Guid _listTypeGuid, bool _active)
        {
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                p.Add("@Active", DataType.Boolean, _active);
                p.Add("@ListTypeGuid", 50, _listTypeGuid.ToString());
                // This ExecuteSQL overload takes no transaction, unlike the one QuestionTypeDAO's
                // SetActiveByDocType can pass a transaction to.
                ExecuteSQL(SET_ACTIVE_BY_LISTTYPE, p);
            }
        }

        protected override string GetTableSql()
        {
            // The same large-string argument fills all three {1} slots, since string.Format reuses
            // an argument for every placeholder carrying its index.
            return string.Format(CREATE_TABLE, DataLayer.GetIdentityDataType(false, true), DataLayer.GetLargeStringDataType());
        }
    }
}
