/*
 * Stores LookUp records in the LookUp table, each tying a parent object by ParentGuid to a
 * reporting table name, column name and column number. Populate and PersistWithResult convert
 * between rows and objects for the base DAO. GetCountByName counts how many entries under one
 * parent already hold a given column name. ParentGuid is always written as a Guid string, so a
 * lookup without a parent is stored as Guid.Empty rather than NULL.
 */
using System;
using System.Data;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Reporting.Enums;
using NorreRex.Reporting.Managers;
using NorreRex.Reporting.Objects;

namespace NorreRex.Reporting.DAOs
{
    /// <summary>
    /// The LookUp table: which reporting table and column a question or document type maps to.
    /// </summary>
    internal class LookUpDAO : AbstractReportingDAO<LookUp>
    {
        #region Constants...

        private const string CREATE_TABLE = @"
            CREATE TABLE [LookUp] (
                [LookUpID] {0},
                [Guid] uniqueidentifier NOT NULL,
                [RowVer] bigint NULL,
                [Active] bit,
                [TableName] nvarchar(255),
                [ColumnName] nvarchar(255),
                [ColumnNumber] int,
                [ParentGuid] uniqueidentifier)";

        private const string INSERT = @"
            INSERT INTO [LookUp] ([Guid], [RowVer], [Active], [TableName], [ColumnName], [ColumnNumber], [ParentGuid])
            VALUES (@Guid, @RowVer, @Active, @TableName, @ColumnName, @ColumnNumber, @ParentGuid)";

        private const string UPDATE = @"
            UPDATE [LookUp]
            SET [RowVer] = @RowVer,
                [Active] = @Active,
                [TableName] = @TableName,
                [ColumnName] = @ColumnName,
                [ColumnNumber] = @ColumnNumber,
                [ParentGuid] = @ParentGuid
            WHERE [Guid] = @Guid";

        /// <summary>
        /// Both conditions are plain equality tests, so a row whose ParentGuid is NULL in the
        /// database is never counted; rows this class wrote without a parent hold Guid.Empty and
        /// match only when Guid.Empty is passed.
        /// </summary>
        private const string COUNT_BY_NAME = @"
            SELECT COUNT(*)
            FROM [LookUp]
            WHERE [ColumnName] = @ColumnName AND [ParentGuid] = @ParentGuid";

        #endregion

        public LookUpDAO(ReportManager _manager, AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, string _tableName)
            : base(_manager, _connectionManager, _dbConfig, _tableName) { }

        public override LookUp GetNewItem()
        {
            return new LookUp();
        }

        public override LookUp Populate(DataRow _dr)
        {
            LookUp lookUp = GetNewItem();
            PopulateBase(lookUp, _dr);
            lookUp.TableName = StaticRowHandler.GetString(_dr, "TableName");
            lookUp.ColumnName = StaticRowHandler.GetString(_dr, "ColumnName");
            lookUp.ColumnNumber = StaticRowHandler.GetInteger(_dr, "ColumnNumber");
            // Read back with the nullable helper, although PersistWithResult never writes NULL
            // into this column.
            lookUp.ParentObjectGuid = StaticRowHandler.GetNullableStringAsGuid(_dr, "ParentGuid");
            return lookUp;
        }

        public override PersistResult PersistWithResult(IDbTransaction _transaction, LookUp _entity)
        {
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                p.Add("@Guid", 50, _entity.Guid.ToString());
                p.Add("@RowVer", DataType.BigInt, (long)_entity.RowVersion);
                p.Add("@Active", DataType.Boolean, _entity.Active);
                p.Add("@TableName", DataType.NVarChar, 255, _entity.TableName);
                p.Add("@ColumnName", DataType.NVarChar, 255, _entity.ColumnName);
                p.Add("@ColumnNumber", DataType.Integer, _entity.ColumnNumber);
                // GetValueOrDefault turns a null parent into Guid.Empty before formatting, so the
                // column always receives a Guid string from this method.
                p.Add("@ParentGuid", 50, _entity.ParentObjectGuid.GetValueOrDefault().ToString());
                return InsertOrUpdate(_transaction, _entity, INSERT, UPDATE, p);
            }
        }

        /// <summary>
        /// How many look-ups under the parent already use the column name.
        /// </summary>
        public int GetCountByName(IDbTransaction _transaction, string _name, Guid _parentGuid)
        {
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                p.Add("@ColumnName", DataType.NVarChar, 255, _name);
                p.Add("@ParentGuid", 50, _parentGuid.ToString());
                // With a null transaction the query runs through the non-transactional overload;
                // passing the caller's transaction lets the count see rows that transaction has
                // inserted but not yet committed.
                object count = _transaction != null ? DataLayer.GetScalarValue(_transaction, COUNT_BY_NAME, p) : DataLayer.GetScalarValue(COUNT_BY_NAME, p);
                // COUNT(*) comes back boxed, and its exact numeric type depends on the provider;
                // Convert.ToInt32 accepts any of them. With two rows named Colour under the
                // parent, the result is 2.
                return Convert.ToInt32(count);
            }
        }

        protected override string GetTableSql()
        {
            return string.Format(CREATE_TABLE, DataLayer.GetIdentityDataType(false, true));
        }
    }
}
