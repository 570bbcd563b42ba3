/*
 * Maps SettingItem objects, each holding an owner Guid, a setting type Guid and a value, to the
 * Setting table. Populate reads a row back through PopulateBase plus these three columns.
 * PersistWithResult binds the fields to one parameter list shared by the INSERT and the Guid-keyed
 * UPDATE passed to the base InsertOrUpdate. GetTableSql supplies the key column type and a
 * large-string type for the value.
 */
using System;
using System.Data;
using System.Globalization;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Reporting.Enums;
using NorreRex.Reporting.Managers;
using NorreRex.Reporting.Objects;

namespace NorreRex.Reporting.DAOs
{
    /// <summary>
    /// The Setting table: one value per setting, with its owner and setting type.
    /// </summary>
    internal class SettingDAO : AbstractReportingDAO<SettingItem>
    {
        #region Constants...

        /// <summary>
        /// SettingValue takes the large-string type in {1}, so values carry no nvarchar length cap;
        /// {0} is the key column type.
        /// </summary>
        private const string CREATE_TABLE = @"
            CREATE TABLE [Setting] (
                [SettingID] {0},
                [Guid] uniqueidentifier NOT NULL,
                [RowVer] bigint NULL,
                [Active] bit,
                [OwnerGuid] uniqueidentifier,
                [SettingTypeGuid] uniqueidentifier,
                [SettingValue] {1})";

        private const string INSERT = @"
            INSERT INTO [Setting] ([Guid], [RowVer], [Active], [OwnerGuid], [SettingTypeGuid], [SettingValue])
            VALUES (@Guid, @RowVer, @Active, @OwnerGuid, @SettingTypeGuid, @SettingValue)";

        /// <summary>
        /// Rows are matched on Guid, so the owner and setting type of an existing setting can
        /// change without adding a new row.
        /// </summary>
        private const string UPDATE = @"
            UPDATE [Setting]
            SET [RowVer] = @RowVer,
                [Active] = @Active,
                [OwnerGuid] = @OwnerGuid,
                [SettingTypeGuid] = @SettingTypeGuid,
                [SettingValue] = @SettingValue
            WHERE [Guid] = @Guid";

        #endregion

        public SettingDAO(ReportManager _manager, AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, string _tableName)
            : base(_manager, _connectionManager, _dbConfig, _tableName) { }

        public override SettingItem GetNewItem()
        {
            return new SettingItem();
        }

        public override SettingItem Populate(DataRow _dr)
        {
            SettingItem setting = GetNewItem();
            PopulateBase(setting, _dr);
            setting.OwnerGuid = StaticRowHandler.GetStringAsGuid(_dr, "OwnerGuid");
            setting.SettingTypeGuid = StaticRowHandler.GetStringAsGuid(_dr, "SettingTypeGuid");
            setting.SettingValue = StaticRowHandler.GetNullableString(_dr, "SettingValue");
            return setting;
        }

        public override PersistResult PersistWithResult(IDbTransaction _transaction, SettingItem _entity)
        {
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                // Guids are bound as size-50 strings and RowVersion is cast to long for the bigint
                // column, as in the other reporting DAOs.
                p.Add("@Guid", 50, _entity.Guid.ToString());
                p.Add("@RowVer", DataType.BigInt, (long)_entity.RowVersion);
                p.Add("@Active", DataType.Boolean, _entity.Active);
                p.AddNullableGuid("@OwnerGuid", _entity.OwnerGuid);
                p.AddNullableGuid("@SettingTypeGuid", _entity.SettingTypeGuid);
                // SettingValue goes through Convert.ToString with the invariant culture, so a
                // number such as 0.25 is stored as "0.25" under any current culture.
                p.AddNullableString("@SettingValue", Convert.ToString(_entity.SettingValue, CultureInfo.InvariantCulture));
                // The return sits inside the using block, so the parameter list stays alive until
                // InsertOrUpdate has returned.
                return InsertOrUpdate(_transaction, _entity, INSERT, UPDATE, p);
            }
        }

        protected override string GetTableSql()
        {
            return string.Format(CREATE_TABLE, DataLayer.GetIdentityDataType(false, true), DataLayer.GetLargeStringDataType());
        }
    }
}
