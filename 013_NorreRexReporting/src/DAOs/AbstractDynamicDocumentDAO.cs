/*
 * Maps the own table of one document type: one row per document holding Guid, RowVer, Active and
 * the two timestamps, plus an identity ID column named after the table. Populate builds a document
 * from a row and takes TypeGuid from the document type given at construction, because the row has
 * no type column. PersistWithResult binds the entity's fields and passes both INSERT and UPDATE to
 * InsertOrUpdate, which picks one by whether a row with the Guid already exists. Subclasses supply
 * GetNewItem, which chooses the document class.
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
    /// The own table of one item or form type (named by NonTableFunctionsDAO.GetTableName): one row
    /// per document of that type, keyed by the document's Guid like its Document row; the answers
    /// stay in the Answer table.
    /// </summary>
    internal abstract class AbstractDynamicDocumentDAO<T> : AbstractReportingDAO<T> where T : AbstractDocument
    {
        #region Constants...

        /// <summary>
        /// {0} is the table name and also the prefix of the ID column, so table "Pump" gets column
        /// "PumpID"; {1} is the identity type the data layer returns.
        /// </summary>
        private const string CREATE_TABLE = @"
            CREATE TABLE [{0}] (
                [{0}ID] {1},
                [Guid] uniqueidentifier NOT NULL,
                [RowVer] bigint NULL,
                [Active] bit,
                [CreatedDateTime] DateTime,
                [LastModifiedDateTime] DateTime)";

        /// <summary>
        /// The ID column is left out so that the identity fills it.
        /// </summary>
        private const string INSERT = @"
            INSERT INTO [{0}] ([Guid], [RowVer], [Active], [CreatedDateTime], [LastModifiedDateTime])
            VALUES (@Guid, @RowVer, @Active, @CreatedDateTime, @LastModifiedDateTime)";

        /// <summary>
        /// Guid is the key and is never changed; CreatedDateTime is rewritten on every update.
        /// </summary>
        private const string UPDATE = @"
            UPDATE [{0}]
            SET [RowVer] = @RowVer,
                [Active] = @Active,
                [CreatedDateTime] = @CreatedDateTime,
                [LastModifiedDateTime] = @LastModifiedDateTime
            WHERE [Guid] = @Guid";

        #endregion

        protected AbstractDocumentType m_documentType;

        protected AbstractDynamicDocumentDAO(AbstractDocumentType _documentType, ReportManager _manager, AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, string _tableName)
            : base(_manager, _connectionManager, _dbConfig, _tableName)
        {
            m_documentType = _documentType;
        }

        public override T Populate(DataRow _dr)
        {
            T document = GetNewItem();
            PopulateBase(document, _dr);
            // The row holds no type, so every document read here gets the Guid of this DAO's type.
            document.TypeGuid = m_documentType.Guid;
            document.CreatedDateTime = StaticRowHandler.GetDate(_dr, "CreatedDateTime");
            document.LastModifiedDateTime = StaticRowHandler.GetDate(_dr, "LastModifiedDateTime");
            return document;
        }

        public override PersistResult PersistWithResult(IDbTransaction _transaction, T _entity)
        {
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                p.Add("@Guid", 50, _entity.Guid.ToString());
                // The column is a signed bigint, so the unsigned row version is cast to long.
                p.Add("@RowVer", DataType.BigInt, (long)_entity.RowVersion);
                p.Add("@Active", DataType.Boolean, _entity.Active);
                p.Add("@CreatedDateTime", DataType.DateTime, GetQueryDate(_entity.CreatedDateTime));
                p.Add("@LastModifiedDateTime", DataType.DateTime, GetQueryDate(_entity.LastModifiedDateTime));
                // Both statements share one parameter list, so INSERT and UPDATE must use the same
                // parameter names.
                return InsertOrUpdate(_transaction, _entity, string.Format(INSERT, TableName), string.Format(UPDATE, TableName), p);
            }
        }

        protected override string GetTableSql()
        {
            return string.Format(CREATE_TABLE, TableName, DataLayer.GetIdentityDataType(false, true));
        }
    }
}
