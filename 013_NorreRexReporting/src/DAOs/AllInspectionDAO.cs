using System.Data;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Objects;
using NorreRex.Reporting.Managers;

namespace NorreRex.Reporting.DAOs
{
    /// <summary>
    /// Every inspection in the shared Document table, marked with InternalTypeName "Inspection".
    /// </summary>
    internal class AllInspectionDAO : AbstractDocumentInstanceDAO<Inspection>
    {
        public AllInspectionDAO(ReportManager _manager, AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, string _tableName)
            : base(_manager, _connectionManager, _dbConfig, _tableName)
        {
            // A document's persist writes media rows inside its transaction; SQLite takes one
            // writer at a time, so the Media (and ObjectTag) tables are made here, beforehand.
            m_manager.DAOCache.GetDAO<MediaDAO>();
        }

        protected override string SingleObjectName
        {
            get { return "Inspection"; }
        }

        public override Inspection GetNewItem()
        {
            return new Inspection();
        }

        public override Inspection Populate(DataRow _dr)
        {
            Inspection document = GetNewItem();
            PopulateDocument(document, _dr);
            return document;
        }
    }
}
