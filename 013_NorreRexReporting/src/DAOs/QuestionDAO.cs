/*
 * Maps Question objects to and from the Question table of the reporting database. Populate builds
 * an object from a DataRow through PopulateBase and then the question columns. PersistWithResult
 * binds the object's fields to one parameter list and hands both the INSERT and UPDATE text to the
 * base InsertOrUpdate. Rows are matched on Guid rather than on the generated QuestionID.
 * DeleteByDocument clears a document's questions by ParentDocumentGuid inside the caller's
 * transaction, and the extra index from CreateIndexes covers that column.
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
    /// The Question table: the questions of every document, rewritten whole with their document.
    /// </summary>
    internal class QuestionDAO : AbstractReportingDAO<Question>
    {
        #region Constants...

        /// <summary>
        /// The {0} placeholder takes the key column's type, which GetTableSql gets from
        /// DataLayer.GetIdentityDataType(false, true); QuestionID is the only column named in
        /// neither INSERT nor UPDATE, so its value comes from that column definition rather than
        /// from code.
        /// </summary>
        private const string CREATE_TABLE = @"
            CREATE TABLE [Question] (
                [QuestionID] {0},
                [Guid] uniqueidentifier NOT NULL,
                [RowVer] bigint NULL,
                [Active] bit,
                [ParentDocumentGuid] uniqueidentifier,
                [ParentQuestionGuid] uniqueidentifier,
                [QuestionTypeGuid] uniqueidentifier,
                [QuestionNumber] nvarchar(64),
                [AnswerSource] nvarchar(64),
                [EnteredDateTime] DateTime,
                [CreatedDateTime] DateTime,
                [LastModifiedDateTime] DateTime)";

        /// <summary>
        /// Supports DeleteByDocument, whose WHERE clause filters on ParentDocumentGuid alone.
        /// </summary>
        private const string CREATE_DOCUMENT_INDEX = @"
            CREATE NONCLUSTERED INDEX IX_Question_ParentDocumentGuid ON [Question] ([ParentDocumentGuid])";

        private const string INSERT = @"
            INSERT INTO [Question] ([Guid], [RowVer], [Active], [ParentDocumentGuid], [ParentQuestionGuid], [QuestionTypeGuid],
                   [QuestionNumber], [AnswerSource], [EnteredDateTime], [CreatedDateTime], [LastModifiedDateTime])
            VALUES (@Guid, @RowVer, @Active, @ParentDocumentGuid, @ParentQuestionGuid, @QuestionTypeGuid,
                   @QuestionNumber, @AnswerSource, @EnteredDateTime, @CreatedDateTime, @LastModifiedDateTime)";

        /// <summary>
        /// Rows are found by Guid, so a question keeps its row and QuestionID across updates; every
        /// parameter named here is also named in INSERT, which lets one parameter list serve both
        /// statements.
        /// </summary>
        private const string UPDATE = @"
            UPDATE [Question]
            SET [RowVer] = @RowVer,
                [Active] = @Active,
                [ParentDocumentGuid] = @ParentDocumentGuid,
                [ParentQuestionGuid] = @ParentQuestionGuid,
                [QuestionTypeGuid] = @QuestionTypeGuid,
                [QuestionNumber] = @QuestionNumber,
                [AnswerSource] = @AnswerSource,
                [EnteredDateTime] = @EnteredDateTime,
                [CreatedDateTime] = @CreatedDateTime,
                [LastModifiedDateTime] = @LastModifiedDateTime
            WHERE [Guid] = @Guid";

        private const string DELETE_BY_DOCUMENT = @"
            DELETE FROM [Question]
            WHERE [ParentDocumentGuid] = @ParentDocumentGuid";

        #endregion

        public QuestionDAO(ReportManager _manager, AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, string _tableName)
            : base(_manager, _connectionManager, _dbConfig, _tableName) { }

        public override Question GetNewItem()
        {
            return new Question();
        }

        public override Question Populate(DataRow _dr)
        {
            Question question = GetNewItem();
            PopulateBase(question, _dr);
            question.ParentDocumentGuid = StaticRowHandler.GetStringAsGuid(_dr, "ParentDocumentGuid");
            // ParentQuestionGuid is the only Guid read through the nullable helper, so a question
            // with no parent question can come back without one, while the document and type Guids
            // use the non-nullable reader.
            question.ParentQuestionGuid = StaticRowHandler.GetNullableStringAsGuid(_dr, "ParentQuestionGuid");
            question.QuestionTypeGuid = StaticRowHandler.GetStringAsGuid(_dr, "QuestionTypeGuid");
            question.QuestionNumber = StaticRowHandler.GetString(_dr, "QuestionNumber");
            question.EnteredDateTime = StaticRowHandler.GetDate(_dr, "EnteredDateTime");
            return question;
        }

        public override PersistResult PersistWithResult(IDbTransaction _transaction, Question _entity)
        {
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                // Guid keys are bound as their string form with size 50; RowVersion is cast to
                // long for the bigint column, and in C#'s default unchecked context a value above
                // long.MaxValue wraps, e.g. 9223372036854775808 becomes -9223372036854775808.
                p.Add("@Guid", 50, _entity.Guid.ToString());
                p.Add("@RowVer", DataType.BigInt, (long)_entity.RowVersion);
                p.Add("@Active", DataType.Boolean, _entity.Active);
                p.AddNullableGuid("@ParentDocumentGuid", _entity.ParentDocumentGuid);
                p.AddNullableGuid("@ParentQuestionGuid", _entity.ParentQuestionGuid);
                p.AddNullableGuid("@QuestionTypeGuid", _entity.QuestionTypeGuid);
                p.Add("@QuestionNumber", DataType.NVarChar, 64, _entity.QuestionNumber);
                // AnswerSource is stored as its ToString() text in a 64-character column.
                p.Add("@AnswerSource", DataType.NVarChar, 64, _entity.AnswerSource.ToString());
                // Each date passes through the base GetQueryDate before it is bound.
                p.Add("@EnteredDateTime", DataType.DateTime, GetQueryDate(_entity.EnteredDateTime));
                p.Add("@CreatedDateTime", DataType.DateTime, GetQueryDate(_entity.CreatedDateTime));
                p.Add("@LastModifiedDateTime", DataType.DateTime, GetQueryDate(_entity.LastModifiedDateTime));
                // The return sits inside the using block, so the parameter list is not disposed
                // until InsertOrUpdate, which receives both statement texts, has returned.
                return InsertOrUpdate(_transaction, _entity, INSERT, UPDATE, p);
            }
        }

        public void DeleteByDocument(IDbTransaction _transaction, Guid _documentGuid)
        {
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                // Binds the document Guid as a size-50 string, the same way PersistWithResult
                // binds it, so the WHERE comparison matches what was written.
                p.Add("@ParentDocumentGuid", 50, _documentGuid.ToString());
                // Runs on the caller's transaction, so the delete commits or rolls back with the
                // rest of that transaction's work; a document with no questions simply deletes
                // zero rows.
                ExecuteSQL(_transaction, DELETE_BY_DOCUMENT, p);
            }
        }

        protected override string GetTableSql()
        {
            return string.Format(CREATE_TABLE, DataLayer.GetIdentityDataType(false, true));
        }

        public override void CreateIndexes()
        {
            // The base indexes are created before the ParentDocumentGuid index.
            base.CreateIndexes();
            ExecuteSQL(CREATE_DOCUMENT_INDEX);
        }
    }
}
