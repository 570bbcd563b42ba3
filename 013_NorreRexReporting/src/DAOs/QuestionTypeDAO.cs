/*
 * Maps QuestionType objects to the QuestionType table. Populate reads a row back through
 * PopulateBase and the name, description, order and list columns. Writing goes through a
 * PersistWithResult overload that takes the document type Guid as a separate argument instead of
 * from the object, and the one-argument override passes null for it. Inserts and updates share one
 * parameter list and match rows on Guid. SetActiveByDocType flips the Active flag of every
 * question type of one document type in a single statement, with or without a caller's
 * transaction.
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
    /// The QuestionType table: every question type of every document type, keyed to its type by
    /// DocumentTypeGuid.
    /// </summary>
    internal class QuestionTypeDAO : AbstractReportingDAO<QuestionType>
    {
        #region Constants...

        /// <summary>
        /// {0} is the key column type and {1} the large-string type for Description, both supplied
        /// by DataLayer in GetTableSql.
        /// </summary>
        private const string CREATE_TABLE = @"
            CREATE TABLE [QuestionType] (
                [QuestionTypeID] {0},
                [Guid] uniqueidentifier NOT NULL,
                [RowVer] bigint NULL,
                [Active] bit,
                [DocumentTypeGuid] uniqueidentifier,
                [Name] nvarchar(255),
                [ReportingName] nvarchar(255),
                [Description] {1},
                [SequenceNumber] int,
                [Required] bit,
                [ListTypeGuid] uniqueidentifier)";

        private const string INSERT = @"
            INSERT INTO [QuestionType] ([Guid], [RowVer], [Active], [DocumentTypeGuid], [Name], [ReportingName], [Description],
                   [SequenceNumber], [Required], [ListTypeGuid])
            VALUES (@Guid, @RowVer, @Active, @DocumentTypeGuid, @Name, @ReportingName, @Description,
                   @SequenceNumber, @Required, @ListTypeGuid)";

        /// <summary>
        /// DocumentTypeGuid is rewritten on every update, so the value passed to PersistWithResult
        /// replaces the stored one on updates as well as on inserts.
        /// </summary>
        private const string UPDATE = @"
            UPDATE [QuestionType]
            SET [RowVer] = @RowVer,
                [Active] = @Active,
                [DocumentTypeGuid] = @DocumentTypeGuid,
                [Name] = @Name,
                [ReportingName] = @ReportingName,
                [Description] = @Description,
                [SequenceNumber] = @SequenceNumber,
                [Required] = @Required,
                [ListTypeGuid] = @ListTypeGuid
            WHERE [Guid] = @Guid";

        /// <summary>
        /// Touches only Active; RowVer and the other columns of the matched rows stay as they were,
        /// and a document type with no question types changes nothing.
        /// </summary>
        private const string SET_ACTIVE_BY_DOCTYPE = @"
            UPDATE [QuestionType]
            SET [Active] = @Active
            WHERE [DocumentTypeGuid] = @DocumentTypeGuid";

        #endregion

        public QuestionTypeDAO(ReportManager _manager, AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, string _tableName)
            : base(_manager, _connectionManager, _dbConfig, _tableName) { }

        public override QuestionType GetNewItem()
        {
            return new QuestionType();
        }

        public override QuestionType Populate(DataRow _dr)
        {
            QuestionType questionType = GetNewItem();
            PopulateBase(questionType, _dr);
            questionType.Name = StaticRowHandler.GetString(_dr, "Name");
            questionType.ReportingName = StaticRowHandler.GetString(_dr, "ReportingName");
            questionType.Description = StaticRowHandler.GetString(_dr, "Description");
            questionType.SequenceNumber = StaticRowHandler.GetInteger(_dr, "SequenceNumber");
            // ListTypeGuid uses the nullable reader, so a question type that is not tied to a list
            // can come back without a list Guid.
            questionType.ListTypeGuid = StaticRowHandler.GetNullableStringAsGuid(_dr, "ListTypeGuid");
            return questionType;
        }

        /// <summary>
        /// A question type persisted on its own has no document type.
        /// </summary>
        public override PersistResult PersistWithResult(IDbTransaction _transaction, QuestionType _entity)
        {
            return PersistWithResult(_transaction, _entity, null);
        }

        /// <summary>
        /// The document type comes from _documentTypeGuid, not from the entity, so a caller
        /// persisting the question types of a document type passes that type's Guid here.
        /// </summary>
        public PersistResult PersistWithResult(IDbTransaction _transaction, QuestionType _entity, Guid? _documentTypeGuid)
        {
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                p.Add("@Guid", 50, _entity.Guid.ToString());
                p.Add("@RowVer", DataType.BigInt, (long)_entity.RowVersion);
                p.Add("@Active", DataType.Boolean, _entity.Active);
                p.AddNullableGuid("@DocumentTypeGuid", _documentTypeGuid);
                p.Add("@Name", DataType.NVarChar, 255, _entity.Name);
                p.Add("@ReportingName", DataType.NVarChar, 255, _entity.ReportingName);
                // Description is bound through AddNullableString with no length, matching its
                // large-string column, while Name and ReportingName are capped at 255 like their
                // nvarchar(255) columns.
                p.AddNullableString("@Description", _entity.Description);
                p.Add("@SequenceNumber", DataType.Integer, _entity.SequenceNumber);
                p.Add("@Required", DataType.Boolean, _entity.Required);
                p.AddNullableGuid("@ListTypeGuid", _entity.ListTypeGuid);
                return InsertOrUpdate(_transaction, _entity, INSERT, UPDATE, p);
            }
        }

        public void SetActiveByDocType(Guid _documentTypeGuid, bool _active)
        {
            // Passes null as the transaction to the three-argument overload.
            SetActiveByDocType(null, _documentTypeGuid, _active);
        }

        public void SetActiveByDocType(IDbTransaction _transaction, Guid _documentTypeGuid, bool _active)
        {
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                p.Add("@Active", DataType.Boolean, _active);
                // The document type Guid is bound as a size-50 string, like the other Guid keys in
                // these DAOs.
                p.Add("@DocumentTypeGuid", 50, _documentTypeGuid.ToString());
                ExecuteSQL(_transaction, SET_ACTIVE_BY_DOCTYPE, p);
            }
        }

        protected override string GetTableSql()
        {
            return string.Format(CREATE_TABLE, DataLayer.GetIdentityDataType(false, true), DataLayer.GetLargeStringDataType());
        }
    }
}
