using System;
using System.Data;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.Reporting.Enums;
using NorreRex.Reporting.Managers;

namespace NorreRex.Reporting.DAOs
{
    /// <summary>
    /// Item, inspection and form types share the DocumentType table, told apart by
    /// InternalTypeName (SingleObjectName). A row keeps the whole type definition, so a document
    /// persisted later can find its question types; the question types also get rows of their own.
    /// </summary>
    internal abstract class AbstractDocumentTypeDAO : AbstractReportingDAO<AbstractDocumentType>
    {
        #region Constants...

        private const string CREATE_TABLE = @"
            CREATE TABLE [DocumentType] (
                [DocumentTypeID] {0},
                [Guid] uniqueidentifier NOT NULL,
                [RowVer] bigint NULL,
                [Active] bit,
                [Name] nvarchar(255),
                [ReportingName] nvarchar(255),
                [Description] {1},
                [ParentGuid] uniqueidentifier,
                [InternalTypeName] varchar(32),
                [CreatedDateTime] DateTime,
                [LastModifiedDateTime] DateTime,
                [Definition] {2})";

        private const string INSERT = @"
            INSERT INTO [DocumentType] ([Guid], [RowVer], [Active], [Name], [ReportingName], [Description], [ParentGuid],
                   [InternalTypeName], [CreatedDateTime], [LastModifiedDateTime], [Definition])
            VALUES (@Guid, @RowVer, @Active, @Name, @ReportingName, @Description, @ParentGuid,
                   @InternalTypeName, @CreatedDateTime, @LastModifiedDateTime, @Definition)";

        private const string UPDATE = @"
            UPDATE [DocumentType]
            SET [RowVer] = @RowVer,
                [Active] = @Active,
                [Name] = @Name,
                [ReportingName] = @ReportingName,
                [Description] = @Description,
                [ParentGuid] = @ParentGuid,
                [InternalTypeName] = @InternalTypeName,
                [CreatedDateTime] = @CreatedDateTime,
                [LastModifiedDateTime] = @LastModifiedDateTime,
                [Definition] = @Definition
            WHERE [Guid] = @Guid";

        private const string GET_BY_GUID = @"
            SELECT *
            FROM [DocumentType]
            WHERE [Guid] = @Guid";

        private const string DROP_VIEW = @"
            DROP VIEW IF EXISTS [{0}]";

        #endregion

        protected AbstractDocumentTypeDAO(ReportManager _manager, AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, string _tableName)
            : base(_manager, _connectionManager, _dbConfig, _tableName)
        {
            // A type's persist writes its question types inside its transaction; SQLite takes one
            // writer at a time, so the QuestionType table is made here, beforehand.
            m_questionTypeDAO = m_manager.DAOCache.GetDAO<QuestionTypeDAO>();
        }

        private QuestionTypeDAO m_questionTypeDAO;

        /// <summary>
        /// "AssetType", "InspectionType" or "FormType": stored as InternalTypeName.
        /// </summary>
        protected abstract string SingleObjectName { get; }

        public override AbstractDocumentType GetNewItem()
        {
            switch (SingleObjectName)
            {
                case "AssetType":
                    return new ItemType();
                case "InspectionType":
                    return new InspectionType();
                default:
                    return new FormType();
            }
        }

        /// <summary>
        /// The type comes back from its stored definition; a row without one gives a bare type of
        /// this DAO's kind.
        /// </summary>
        public override AbstractDocumentType Populate(DataRow _dr)
        {
            AbstractDocumentType docType;
            if (_dr.IsNull("Definition"))
            {
                docType = GetNewItem();
                docType.Name = StaticRowHandler.GetString(_dr, "Name");
                docType.ReportingName = StaticRowHandler.GetString(_dr, "ReportingName");
            }
            else
            {
                docType = QueuedObject.DeserializeAndGetObject<AbstractDocumentType>((byte[])_dr["Definition"], true);
            }
            PopulateBase(docType, _dr);
            return docType;
        }

        public AbstractDocumentType GetByGuid(IDbTransaction _transaction, Guid _guid)
        {
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                p.Add("@Guid", 50, _guid.ToString());
                return GetItem(_transaction, GET_BY_GUID, p);
            }
        }

        public override PersistResult PersistWithResult(IDbTransaction _transaction, AbstractDocumentType _entity)
        {
            PersistResult result;
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                p.Add("@Guid", 50, _entity.Guid.ToString());
                p.Add("@RowVer", DataType.BigInt, (long)_entity.RowVersion);
                p.Add("@Active", DataType.Boolean, _entity.Active);
                p.Add("@Name", DataType.NVarChar, 255, _entity.Name);
                p.Add("@ReportingName", DataType.NVarChar, 255, _entity.ReportingName);
                p.AddNullableString("@Description", _entity.Description);
                p.AddNullableGuid("@ParentGuid", _entity.ParentObjectGuid);
                p.Add("@InternalTypeName", DataType.NVarChar, 32, SingleObjectName);
                p.Add("@CreatedDateTime", DataType.DateTime, GetQueryDate(_entity.CreatedDateTime));
                p.Add("@LastModifiedDateTime", DataType.DateTime, GetQueryDate(_entity.LastModifiedDateTime));
                p.AddNullableBinary("@Definition", _entity.GetQueuedObject().SerializeToBytes(true));
                result = InsertOrUpdate(_transaction, _entity, INSERT, UPDATE, p);
            }

            // The type's question types are rewritten with it, so a question type that left the
            // type stays inactive.
            m_questionTypeDAO.SetActiveByDocType(_transaction, _entity.Guid, false);
            foreach (QuestionType questionType in QuestionHelper.GetAllQuestionTypes(_entity).Values)
            {
                m_questionTypeDAO.PersistWithResult(_transaction, questionType, _entity.Guid);
            }
            return result;
        }

        /// <summary>
        /// Drops the type's view, named as its table; a null type is ignored.
        /// </summary>
        public void DropView(AbstractDocumentType _docType)
        {
            if (_docType != null)
            {
                string viewName = m_manager.DAOCache.GetDAO<NonTableFunctionsDAO>().GetTableName(null, _docType);
                ExecuteSQL(string.Format(DROP_VIEW, viewName));
            }
        }

        protected override string GetTableSql()
        {
            return string.Format(CREATE_TABLE, DataLayer.GetIdentityDataType(false, true), DataLayer.GetLargeStringDataType(), DataLayer.GetLargeBinaryDataType());
        }
    }
}
