/*
 * Maps ListType objects to and from the ListTypes reporting table. The base DAO uses three pieces
 * from this class: GetTableSql supplies the CREATE statement, Populate turns a fetched DataRow
 * into a ListType, and PersistWithResult binds one entity's fields to parameters and passes the
 * INSERT and UPDATE texts to InsertOrUpdate. Rows are found by the Guid column, which is what
 * UPDATE matches on; the identity column is never written or read here.
 */
using System.Data;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Objects;
using NorreRex.Reporting.Enums;
using NorreRex.Reporting.Managers;

namespace NorreRex.Reporting.DAOs
{
    /// <summary>
    /// The ListTypes table: the pick lists whose values the ListValues table holds.
    /// </summary>
    internal class ListTypeDAO : AbstractReportingDAO<ListType>
    {
        #region Constants...

        /// <summary>
        /// The text is a template: {0} receives the database's identity column type and {1} its
        /// large-string type, both filled in by GetTableSql, so it cannot be run as it stands.
        /// </summary>
        private const string CREATE_TABLE = @"
            CREATE TABLE [ListTypes] (
                [ListTypesID] {0},
                [Guid] uniqueidentifier NOT NULL,
                [RowVer] bigint NULL,
                [Active] bit,
                [Name] nvarchar(255),
                [Description] {1},
                [ParentGuid] uniqueidentifier,
                [PartyGuid] uniqueidentifier,
                [SequenceNumber] int,
                [BonIdentifier] nvarchar(255))";

        private const string INSERT = @"
            INSERT INTO [ListTypes] ([Guid], [RowVer], [Active], [Name], [Description], [ParentGuid], [PartyGuid], [SequenceNumber], [BonIdentifier])
            VALUES (@Guid, @RowVer, @Active, @Name, @Description, @ParentGuid, @PartyGuid, @SequenceNumber, @BonIdentifier)";

        /// <summary>
        /// Matches on Guid, not on the identity column, and uses the same parameter names as
        /// INSERT, so one parameter list can serve either statement.
        /// </summary>
        private const string UPDATE = @"
            UPDATE [ListTypes]
            SET [RowVer] = @RowVer,
                [Active] = @Active,
                [Name] = @Name,
                [Description] = @Description,
                [ParentGuid] = @ParentGuid,
                [PartyGuid] = @PartyGuid,
                [SequenceNumber] = @SequenceNumber,
                [BonIdentifier] = @BonIdentifier
            WHERE [Guid] = @Guid";

        #endregion

        public ListTypeDAO(ReportManager _manager, AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, string _tableName)
            : base(_manager, _connectionManager, _dbConfig, _tableName) { }

        public override ListType GetNewItem()
        {
            return new ListType();
        }

        public override ListType Populate(DataRow _dr)
        {
            ListType listType = GetNewItem();
            // Guid, RowVer and Active are not read below; the call to PopulateBase comes before
            // the type's own columns.
            PopulateBase(listType, _dr);
            listType.Name = StaticRowHandler.GetString(_dr, "Name");
            listType.Description = StaticRowHandler.GetString(_dr, "Description");
            // ParentGuid is read with the nullable helper, matching its nullable property;
            // PartyGuid on the next line is read with the non-nullable one.
            listType.ParentObjectGuid = StaticRowHandler.GetNullableStringAsGuid(_dr, "ParentGuid");
            listType.PartyGuid = StaticRowHandler.GetStringAsGuid(_dr, "PartyGuid");
            listType.SequenceNumber = StaticRowHandler.GetInteger(_dr, "SequenceNumber");
            listType.BonIdentifier = StaticRowHandler.GetString(_dr, "BonIdentifier");
            return listType;
        }

        public override PersistResult PersistWithResult(IDbTransaction _transaction, ListType _entity)
        {
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                // The Guid is bound as a string capped at 50 characters; its standard text form is
                // 36 characters, so it fits.
                p.Add("@Guid", 50, _entity.Guid.ToString());
                p.Add("@RowVer", DataType.BigInt, (long)_entity.RowVersion);
                p.Add("@Active", DataType.Boolean, _entity.Active);
                p.Add("@Name", DataType.NVarChar, 255, _entity.Name);
                p.AddNullableString("@Description", _entity.Description);
                p.AddNullableGuid("@ParentGuid", _entity.ParentObjectGuid);
                p.AddNullableGuid("@PartyGuid", _entity.PartyGuid);
                p.Add("@SequenceNumber", DataType.Integer, _entity.SequenceNumber);
                p.Add("@BonIdentifier", DataType.NVarChar, 255, _entity.BonIdentifier);
                return InsertOrUpdate(_transaction, _entity, INSERT, UPDATE, p);
            }
        }

        protected override string GetTableSql()
        {
            return string.Format(CREATE_TABLE, DataLayer.GetIdentityDataType(false, true), DataLayer.GetLargeStringDataType());
        }
    }
}
