/*
 * Maps Party objects, which carry parent and root party Guids, to and from the Party reporting
 * table. It also runs the ad hoc queries behind a report's dynamic parameters. For the table,
 * GetTableSql builds the CREATE text, Populate fills a Party from a row, and PersistWithResult
 * binds every column and passes INSERT and UPDATE to InsertOrUpdate. GetDynamicParam stands apart:
 * it executes whatever SQL the parameter carries and turns each returned row into a ListValue
 * keyed by a new Guid.
 */
using System;
using System.Data;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Objects;
using NorreRex.Reporting.Enums;
using NorreRex.Reporting.Managers;

namespace NorreRex.Reporting.DAOs
{
    /// <summary>
    /// The Party table: clients and the other parties of the keyset.
    /// </summary>
    internal class PartyDAO : AbstractReportingDAO<Party>
    {
        #region Constants...

        /// <summary>
        /// {0} and {1} are the identity and large-string types supplied by GetTableSql; Description
        /// uses the large type, so it is the one text column with no fixed length.
        /// </summary>
        private const string CREATE_TABLE = @"
            CREATE TABLE [Party] (
                [PartyID] {0},
                [Guid] uniqueidentifier NOT NULL,
                [RowVer] bigint NULL,
                [Active] bit,
                [Name] nvarchar(255),
                [Description] {1},
                [ParentPartyGuid] uniqueidentifier,
                [RootPartyGuid] uniqueidentifier,
                [PartyRole] nvarchar(64),
                [BonIdentifier] nvarchar(255),
                [SequenceNumber] int,
                [CreatedDateTime] DateTime,
                [LastModifiedDateTime] DateTime)";

        private const string INSERT = @"
            INSERT INTO [Party] ([Guid], [RowVer], [Active], [Name], [Description], [ParentPartyGuid], [RootPartyGuid], [PartyRole],
                   [BonIdentifier], [SequenceNumber], [CreatedDateTime], [LastModifiedDateTime])
            VALUES (@Guid, @RowVer, @Active, @Name, @Description, @ParentPartyGuid, @RootPartyGuid, @PartyRole,
                   @BonIdentifier, @SequenceNumber, @CreatedDateTime, @LastModifiedDateTime)";

        private const string UPDATE = @"
            UPDATE [Party]
            SET [RowVer] = @RowVer,
                [Active] = @Active,
                [Name] = @Name,
                [Description] = @Description,
                [ParentPartyGuid] = @ParentPartyGuid,
                [RootPartyGuid] = @RootPartyGuid,
                [PartyRole] = @PartyRole,
                [BonIdentifier] = @BonIdentifier,
                [SequenceNumber] = @SequenceNumber,
                [CreatedDateTime] = @CreatedDateTime,
                [LastModifiedDateTime] = @LastModifiedDateTime
            WHERE [Guid] = @Guid";

        #endregion

        public PartyDAO(ReportManager _manager, AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, string _tableName)
            : base(_manager, _connectionManager, _dbConfig, _tableName) { }

        public override Party GetNewItem()
        {
            return new Party();
        }

        public override Party Populate(DataRow _dr)
        {
            Party party = GetNewItem();
            // PopulateBase runs first; the type's own columns are then read by the names used in
            // CREATE_TABLE, so renaming a column means changing both places.
            PopulateBase(party, _dr);
            party.Name = StaticRowHandler.GetString(_dr, "Name");
            party.Description = StaticRowHandler.GetString(_dr, "Description");
            party.ParentPartyGuid = StaticRowHandler.GetNullableStringAsGuid(_dr, "ParentPartyGuid");
            party.RootPartyGuid = StaticRowHandler.GetStringAsGuid(_dr, "RootPartyGuid");
            party.BonIdentifier = StaticRowHandler.GetString(_dr, "BonIdentifier");
            party.SequenceNumber = StaticRowHandler.GetInteger(_dr, "SequenceNumber");
            return party;
        }

        public override PersistResult PersistWithResult(IDbTransaction _transaction, Party _entity)
        {
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                p.Add("@Guid", 50, _entity.Guid.ToString());
                p.Add("@RowVer", DataType.BigInt, (long)_entity.RowVersion);
                p.Add("@Active", DataType.Boolean, _entity.Active);
                p.Add("@Name", DataType.NVarChar, 255, _entity.Name);
                p.AddNullableString("@Description", _entity.Description);
                p.AddNullableGuid("@ParentPartyGuid", _entity.ParentPartyGuid);
                p.AddNullableGuid("@RootPartyGuid", _entity.RootPartyGuid);
                // PartyRole is stored as the text that ToString gives, capped at 64 characters
                // like its column.
                p.Add("@PartyRole", DataType.NVarChar, 64, _entity.PartyRole.ToString());
                p.Add("@BonIdentifier", DataType.NVarChar, 255, _entity.BonIdentifier);
                p.Add("@SequenceNumber", DataType.Integer, _entity.SequenceNumber);
                p.Add("@CreatedDateTime", DataType.DateTime, GetQueryDate(_entity.CreatedDateTime));
                p.Add("@LastModifiedDateTime", DataType.DateTime, GetQueryDate(_entity.LastModifiedDateTime));
                return InsertOrUpdate(_transaction, _entity, INSERT, UPDATE, p);
            }
        }

        /// <summary>
        /// Runs a report's dynamic parameter query; each row becomes one list value whose Value is
        /// the value field and whose Description is the label field.
        /// </summary>
        public BiomeDictionary<ListValue> GetDynamicParam(IDbTransaction _transaction, ReportDynamicParameter _param)
        {
            BiomeDictionary<ListValue> values = new BiomeDictionary<ListValue>();
            // Without a transaction the query runs through the plain overload. With one, the null
            // is cast to DBParameterList so the compiler picks the overload taking transaction,
            // SQL and parameter list. RequestText is run as given, with no parameters bound.
            using (DataSet ds = _transaction != null ? DataLayer.GetDataSet(_transaction, _param.RequestText, (DBParameterList)null) : DataLayer.GetDataSet(_param.RequestText))
            {
                // A query that returns no result set yields an empty dictionary instead of failing
                // on Tables[0].
                if (ds.Tables.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        ListValue value = new ListValue();
                        // Each row gets a fresh Guid as its dictionary key, so duplicate values in
                        // the result never collide; the keys differ on every call.
                        value.Guid = Guid.NewGuid();
                        // The mapping name wins when set, and otherwise the plain field name is
                        // used: with ValueFieldMapping null and ValueField "Id", the value comes
                        // from column Id. Value keeps the column's object as returned, DBNull
                        // included.
                        value.Value = dr[_param.ValueFieldMapping ?? _param.ValueField];
                        // Convert.ToString turns a DBNull label into an empty string, so
                        // Description is never null here.
                        value.Description = Convert.ToString(dr[_param.NameFieldMapping ?? _param.NameField]);
                        values.Add(value.Guid, value);
                    }
                }
            }
            return values;
        }

        protected override string GetTableSql()
        {
            return string.Format(CREATE_TABLE, DataLayer.GetIdentityDataType(false, true), DataLayer.GetLargeStringDataType());
        }
    }
}
