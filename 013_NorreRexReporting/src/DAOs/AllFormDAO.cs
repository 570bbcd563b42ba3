using System.Data;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Objects;
using NorreRex.Reporting.Managers;

namespace NorreRex.Reporting.DAOs
{
    /// <summary>
    /// Every form in the shared Document table, marked with InternalTypeName "Form".
    /// </summary>
    internal class AllFormDAO : AbstractDocumentInstanceDAO<Form>
    {
        public AllFormDAO(ReportManager _manager, AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, string _tableName)
            : base(_manager, _connectionManager, _dbConfig, _tableName)
        {
            // A document's persist writes media rows inside its transaction; SQLite takes one
            // writer at a time, so the Media (and ObjectTag) tables are made here, beforehand.
            m_manager.DAOCache.GetDAO<MediaDAO>();
        }

        protected override string SingleObjectName
        {
            get { return "Form"; }
        }

        public override Form GetNewItem()
        {
            return new Form();
        }

        public override Form Populate(DataRow _dr)
        {
            Form document = GetNewItem();
            PopulateDocument(document, _dr);
            return document;
        }
    }
}
