/*
 * Stores the groups that document types are filed in. Each row holds a name, a description, a
 * parent group Guid and a sequence number. Populate maps a row back to a group; the ParentGuid
 * column fills ParentObjectGuid. PersistWithResult binds the same fields and hands INSERT and
 * UPDATE to InsertOrUpdate, which updates the row with the group's Guid or inserts one when none
 * exists. Because a group points to its parent only by Guid, a group can be stored before or after
 * its parent.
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
    /// The DocumentTypeGroup table: the folders document types are grouped in.
    /// </summary>
    internal class DocumentTypeGroupDAO : AbstractReportingDAO<DocumentTypeGroup>
    {
        #region Constants...

        /// <summary>
        /// {0} is the identity type for DocumentTypeGroupID and {1} the large string type for
        /// Description.
        /// </summary>
        private const string CREATE_TABLE = @"
            CREATE TABLE [DocumentTypeGroup] (
                [DocumentTypeGroupID] {0},
                [Guid] uniqueidentifier NOT NULL,
                [RowVer] bigint NULL,
                [Active] bit,
                [Name] nvarchar(255),
                [Description] {1},
                [ParentGuid] uniqueidentifier,
                [SequenceNumber] int)";

        /// <summary>
        /// DocumentTypeGroupID is left out so the identity column assigns it.
        /// </summary>
        private const string INSERT = @"
            INSERT INTO [DocumentTypeGroup] ([Guid], [RowVer], [Active], [Name], [Description], [ParentGuid], [SequenceNumber])
            VALUES (@Guid, @RowVer, @Active, @Name, @Description, @ParentGuid, @SequenceNumber)";

        /// <summary>
        /// Guid identifies the row and is never changed; every other column is overwritten.
        /// </summary>
        private const string UPDATE = @"
            UPDATE [DocumentTypeGroup]
            SET [RowVer] = @RowVer,
                [Active] = @Active,
                [Name] = @Name,
                [Description] = @Description,
                [ParentGuid] = @ParentGuid,
                [SequenceNumber] = @SequenceNumber
            WHERE [Guid] = @Guid";

        #endregion

        public DocumentTypeGroupDAO(ReportManager _manager, AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, string _tableName)
            : base(_manager, _connectionManager, _dbConfig, _tableName) { }

        public override DocumentTypeGroup GetNewItem()
        {
            return new DocumentTypeGroup();
        }

        public override DocumentTypeGroup Populate(DataRow _dr)
        {
            DocumentTypeGroup group = GetNewItem();
            PopulateBase(group, _dr);
            group.Name = StaticRowHandler.GetString(_dr, "Name");
            group.Description = StaticRowHandler.GetString(_dr, "Description");
            // The column is named ParentGuid in the table, but the object property is
            // ParentObjectGuid.
            group.ParentObjectGuid = StaticRowHandler.GetNullableStringAsGuid(_dr, "ParentGuid");
            group.SequenceNumber = StaticRowHandler.GetInteger(_dr, "SequenceNumber");
            return group;
        }

        public override PersistResult PersistWithResult(IDbTransaction _transaction, DocumentTypeGroup _entity)
        {
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                p.Add("@Guid", 50, _entity.Guid.ToString());
                p.Add("@RowVer", DataType.BigInt, (long)_entity.RowVersion);
                p.Add("@Active", DataType.Boolean, _entity.Active);
                // The length 255 matches the nvarchar(255) Name column.
                p.Add("@Name", DataType.NVarChar, 255, _entity.Name);
                p.AddNullableString("@Description", _entity.Description);
                // Bound as nullable, so a group without a parent stores NULL here.
                p.AddNullableGuid("@ParentGuid", _entity.ParentObjectGuid);
                p.Add("@SequenceNumber", DataType.Integer, _entity.SequenceNumber);
                return InsertOrUpdate(_transaction, _entity, INSERT, UPDATE, p);
            }
        }

        protected override string GetTableSql()
        {
            // Fills the identity type and the large string type, in the order the placeholders
            // appear in CREATE_TABLE.
            return string.Format(CREATE_TABLE, DataLayer.GetIdentityDataType(false, true), DataLayer.GetLargeStringDataType());
        }
    }
}
