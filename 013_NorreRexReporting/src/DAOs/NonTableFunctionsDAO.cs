using System;
using System.Collections.Generic;
using System.Data;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Reporting.Enums;
using NorreRex.Reporting.Managers;
using NorreRex.Reporting.Objects;

namespace NorreRex.Reporting.DAOs
{
    /// <summary>
    /// Work on the reporting database as a whole rather than on one table: table names of the
    /// document types, database functions and clearing every table. It has no table of its own.
    /// </summary>
    internal class NonTableFunctionsDAO : AbstractReportingDAO<AbstractObject>
    {
        #region Constants...

        private const string GET_TYPE_NAMES = @"
            SELECT [Name], [ReportingName]
            FROM [DocumentType]
            WHERE [InternalTypeName] = @InternalTypeName AND [Active] = 1
            ORDER BY [Name]";

        private const string CLEAR_TABLE = @"
            DELETE FROM [{0}]";

        /// <summary>
        /// Every fixed reporting table, children before the tables they point to.
        /// </summary>
        private static readonly string[] REPORTING_TABLES =
        {
            "Answer", "Question", "ObjectTag", "Media", "Document", "QuestionType", "LookUp", "DocumentType",
            "DocumentTypeGroup", "ListValues", "ListTypes", "Setting", "SettingType", "Position", "Person", "Party",
            "ReportingPersistLog"
        };

        #endregion

        public NonTableFunctionsDAO(ReportManager _manager, AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, string _tableName)
            : base(_manager, _connectionManager, _dbConfig, _tableName) { }

        public override AbstractObject GetNewItem()
        {
            throw new NotSupportedException("NonTableFunctions holds no rows.");
        }

        public override AbstractObject Populate(DataRow _dr)
        {
            throw new NotSupportedException("NonTableFunctions holds no rows.");
        }

        public override PersistResult PersistWithResult(IDbTransaction _transaction, AbstractObject _entity)
        {
            throw new NotSupportedException("NonTableFunctions holds no rows.");
        }

        /// <summary>
        /// The name of a document type's own table (and view): its reporting name, else its name.
        /// </summary>
        public string GetTableName(IDbTransaction _transaction, IDocumentType _documentType)
        {
            return string.IsNullOrEmpty(_documentType.ReportingName) ? _documentType.Name : _documentType.ReportingName;
        }

        public List<TableAndReferences> GetAssetTableNames()
        {
            return GetTypeTableNames("AssetType");
        }

        public List<TableAndReferences> GetFormTableNames()
        {
            return GetTypeTableNames("FormType");
        }

        /// <summary>
        /// One entry per active type of the kind, related to its Document rows by Guid.
        /// </summary>
        private List<TableAndReferences> GetTypeTableNames(string _internalTypeName)
        {
            List<TableAndReferences> tables = new List<TableAndReferences>();
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                p.Add("@InternalTypeName", DataType.NVarChar, 32, _internalTypeName);
                using (DataSet ds = DataLayer.GetDataSet(GET_TYPE_NAMES, p))
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        string reportingName = StaticRowHandler.GetString(dr, "ReportingName");
                        TableAndReferences table = new TableAndReferences(string.IsNullOrEmpty(reportingName) ? StaticRowHandler.GetString(dr, "Name") : reportingName);
                        table.AddBiDirectionalRelation("Document", table.TableName, "Guid", "Guid");
                        tables.Add(table);
                    }
                }
            }
            return tables;
        }

        /// <summary>
        /// The reporting schema built by these DAOs is plain tables and views; it needs no database
        /// functions, so there is nothing to create.
        /// </summary>
        public void CreateFunctions()
        {
        }

        /// <summary>
        /// Empties every reporting table that exists; the tables themselves stay.
        /// </summary>
        public void CleanDatabase()
        {
            foreach (string table in REPORTING_TABLES)
            {
                if (DataLayer.TableExists(table))
                {
                    ExecuteSQL(string.Format(CLEAR_TABLE, table));
                }
            }
        }
    }
}
