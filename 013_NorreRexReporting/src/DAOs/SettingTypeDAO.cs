/*
 * Maps SettingType objects, carrying a name, description and group name, to the SettingType table,
 * and answers whether a setting type Guid is stored. Reads go through Populate and PopulateBase.
 * Writes bind one parameter list to both the INSERT and the Guid-keyed UPDATE given to
 * InsertOrUpdate. Exists relies on the base GetID lookup with no transaction.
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
    /// The SettingType table; a setting is stored only when its type is here.
    /// </summary>
    internal class SettingTypeDAO : AbstractReportingDAO<SettingType>
    {
        #region Constants...

        /// <summary>
        /// Name and GroupName are nvarchar(255), matching the 255 sizes bound in PersistWithResult;
        /// Description takes the large-string type in {1}.
        /// </summary>
        private const string CREATE_TABLE = @"
            CREATE TABLE [SettingType] (
                [SettingTypeID] {0},
                [Guid] uniqueidentifier NOT NULL,
                [RowVer] bigint NULL,
                [Active] bit,
                [Name] nvarchar(255),
                [Description] {1},
                [GroupName] nvarchar(255))";

        private const string INSERT = @"
            INSERT INTO [SettingType] ([Guid], [RowVer], [Active], [Name], [Description], [GroupName])
            VALUES (@Guid, @RowVer, @Active, @Name, @Description, @GroupName)";

        /// <summary>
        /// Rows are found by Guid, so a setting type keeps its row and SettingTypeID across
        /// updates.
        /// </summary>
        private const string UPDATE = @"
            UPDATE [SettingType]
            SET [RowVer] = @RowVer,
                [Active] = @Active,
                [Name] = @Name,
                [Description] = @Description,
                [GroupName] = @GroupName
            WHERE [Guid] = @Guid";

        #endregion

        public SettingTypeDAO(ReportManager _manager, AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, string _tableName)
            : base(_manager, _connectionManager, _dbConfig, _tableName) { }

        public override SettingType GetNewItem()
        {
            return new SettingType();
        }

        public override SettingType Populate(DataRow _dr)
        {
            SettingType settingType = GetNewItem();
            PopulateBase(settingType, _dr);
            settingType.Name = StaticRowHandler.GetString(_dr, "Name");
            settingType.Description = StaticRowHandler.GetString(_dr, "Description");
            settingType.GroupName = StaticRowHandler.GetString(_dr, "GroupName");
            return settingType;
        }

        public override PersistResult PersistWithResult(IDbTransaction _transaction, SettingType _entity)
        {
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                p.Add("@Guid", 50, _entity.Guid.ToString());
                p.Add("@RowVer", DataType.BigInt, (long)_entity.RowVersion);
                p.Add("@Active", DataType.Boolean, _entity.Active);
                p.Add("@Name", DataType.NVarChar, 255, _entity.Name);
                // Description is bound with no length, since its column has the large-string type.
                p.AddNullableString("@Description", _entity.Description);
                p.Add("@GroupName", DataType.NVarChar, 255, _entity.GroupName);
                return InsertOrUpdate(_transaction, _entity, INSERT, UPDATE, p);
            }
        }

        public bool Exists(Guid _settingTypeGuid)
        {
            // Any nonzero ID from the base GetID lookup counts as present, the same test
            // ReportingPersistLogDAO applies before a forced update.
            return GetID(_settingTypeGuid) != 0;
        }

        protected override string GetTableSql()
        {
            // {0} gets the key column type from GetIdentityDataType(false, true) and {1} the
            // large-string type for Description.
            return string.Format(CREATE_TABLE, DataLayer.GetIdentityDataType(false, true), DataLayer.GetLargeStringDataType());
        }
    }
}
