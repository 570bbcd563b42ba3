/*
 * Stores answers in the Answer table, one row per answer with its parent document, question,
 * question type, sequence number, value, description, list value and unit of measure. Populate
 * reads a row back. PersistWithResult binds every column and lets InsertOrUpdate choose between
 * insert and update by the answer's Guid. GetValueString turns the value into text first: a blob
 * pointer becomes its file blob Guid, and any other value becomes an invariant-culture string.
 * DeleteByDocument removes all of a document's answers inside the caller's transaction.
 * CreateIndexes adds an index on ParentDocumentGuid beside the base class's unique Guid index.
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
    /// The Answer table: the answers of every document's questions, rewritten whole with their
    /// document. A blob answer stores its file blob Guid, the key of its Media row.
    /// </summary>
    internal class AnswerDAO : AbstractReportingDAO<Answer>
    {
        #region Constants...

        /// <summary>
        /// {0} is the identity type and {1} the large string type, used for Value and Description
        /// so long text answers fit.
        /// </summary>
        private const string CREATE_TABLE = @"
            CREATE TABLE [Answer] (
                [AnswerID] {0},
                [Guid] uniqueidentifier NOT NULL,
                [RowVer] bigint NULL,
                [Active] bit,
                [ParentDocumentGuid] uniqueidentifier,
                [QuestionGuid] uniqueidentifier,
                [QuestionTypeGuid] uniqueidentifier,
                [SequenceNumber] int,
                [Value] {1},
                [Description] {1},
                [ListValueGuid] uniqueidentifier,
                [UnitOfMeasureValue] nvarchar(255))";

        /// <summary>
        /// Serves lookups by document, such as the filter in DeleteByDocument.
        /// </summary>
        private const string CREATE_DOCUMENT_INDEX = @"
            CREATE NONCLUSTERED INDEX IX_Answer_ParentDocumentGuid ON [Answer] ([ParentDocumentGuid])";

        /// <summary>
        /// AnswerID is omitted and filled by the identity column.
        /// </summary>
        private const string INSERT = @"
            INSERT INTO [Answer] ([Guid], [RowVer], [Active], [ParentDocumentGuid], [QuestionGuid], [QuestionTypeGuid],
                   [SequenceNumber], [Value], [Description], [ListValueGuid], [UnitOfMeasureValue])
            VALUES (@Guid, @RowVer, @Active, @ParentDocumentGuid, @QuestionGuid, @QuestionTypeGuid,
                   @SequenceNumber, @Value, @Description, @ListValueGuid, @UnitOfMeasureValue)";

        private const string UPDATE = @"
            UPDATE [Answer]
            SET [RowVer] = @RowVer,
                [Active] = @Active,
                [ParentDocumentGuid] = @ParentDocumentGuid,
                [QuestionGuid] = @QuestionGuid,
                [QuestionTypeGuid] = @QuestionTypeGuid,
                [SequenceNumber] = @SequenceNumber,
                [Value] = @Value,
                [Description] = @Description,
                [ListValueGuid] = @ListValueGuid,
                [UnitOfMeasureValue] = @UnitOfMeasureValue
            WHERE [Guid] = @Guid";

        /// <summary>
        /// Deletes every answer of the document, active or not.
        /// </summary>
        private const string DELETE_BY_DOCUMENT = @"
            DELETE FROM [Answer]
            WHERE [ParentDocumentGuid] = @ParentDocumentGuid";

        #endregion

        public AnswerDAO(ReportManager _manager, AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, string _tableName)
            : base(_manager, _connectionManager, _dbConfig, _tableName) { }

        public override Answer GetNewItem()
        {
            return new Answer();
        }

        public override Answer Populate(DataRow _dr)
        {
            Answer answer = GetNewItem();
            PopulateBase(answer, _dr);
            answer.ParentDocumentGuid = StaticRowHandler.GetNullableStringAsGuid(_dr, "ParentDocumentGuid");
            answer.QuestionGuid = StaticRowHandler.GetNullableStringAsGuid(_dr, "QuestionGuid");
            answer.QuestionTypeGuid = StaticRowHandler.GetStringAsGuid(_dr, "QuestionTypeGuid");
            answer.SequenceNumber = StaticRowHandler.GetInteger(_dr, "SequenceNumber");
            answer.Value = StaticRowHandler.GetNullableString(_dr, "Value");
            answer.Description = StaticRowHandler.GetNullableString(_dr, "Description");
            answer.ListValueGuid = StaticRowHandler.GetNullableStringAsGuid(_dr, "ListValueGuid");
            return answer;
        }

        public override PersistResult PersistWithResult(IDbTransaction _transaction, Answer _entity)
        {
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                // The Guid is passed as a string of up to 50 characters, the same form
                // GetIdAndRowVer uses to look the row up.
                p.Add("@Guid", 50, _entity.Guid.ToString());
                p.Add("@RowVer", DataType.BigInt, (long)_entity.RowVersion);
                p.Add("@Active", DataType.Boolean, _entity.Active);
                p.AddNullableGuid("@ParentDocumentGuid", _entity.ParentDocumentGuid);
                p.AddNullableGuid("@QuestionGuid", _entity.QuestionGuid);
                p.AddNullableGuid("@QuestionTypeGuid", _entity.QuestionTypeGuid);
                p.Add("@SequenceNumber", DataType.Integer, _entity.SequenceNumber);
                // For example, a decimal 3.5 is stored as "3.5" whatever the machine's culture; a
                // null value becomes an empty string, because Convert.ToString returns one for
                // null.
                p.AddNullableString("@Value", GetValueString(_entity.Value));
                p.AddNullableString("@Description", _entity.Description);
                p.AddNullableGuid("@ListValueGuid", _entity.ListValueGuid);
                p.Add("@UnitOfMeasureValue", DataType.NVarChar, 255, _entity.UnitOfMeasureValue);
                // The table name is fixed, so these statements need no formatting, unlike in the
                // dynamic DAOs.
                return InsertOrUpdate(_transaction, _entity, INSERT, UPDATE, p);
            }
        }

        private static string GetValueString(object _value)
        {
            // Checked first, because Convert.ToString would otherwise store the pointer object's
            // ToString text instead of its Guid.
            if (_value is BlobPointer)
            {
                return ((BlobPointer)_value).FileBlobGuid.ToString();
            }
            return Convert.ToString(_value, CultureInfo.InvariantCulture);
        }

        public void DeleteByDocument(IDbTransaction _transaction, Guid _documentGuid)
        {
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                p.Add("@ParentDocumentGuid", 50, _documentGuid.ToString());
                // Runs in the caller's transaction, so the delete commits or rolls back together
                // with the document's other writes.
                ExecuteSQL(_transaction, DELETE_BY_DOCUMENT, p);
            }
        }

        protected override string GetTableSql()
        {
            // Fills both placeholders of CREATE_TABLE, in order: the identity type, then the large
            // string type.
            return string.Format(CREATE_TABLE, DataLayer.GetIdentityDataType(false, true), DataLayer.GetLargeStringDataType());
        }

        public override void CreateIndexes()
        {
            // The base creates the unique Guid index first; the document index is then added on
            // top of it.
            base.CreateIndexes();
            ExecuteSQL(CREATE_DOCUMENT_INDEX);
        }
    }
}
