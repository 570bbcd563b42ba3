using System.Data;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Objects;
using NorreRex.Reporting.Managers;

namespace NorreRex.Reporting.DAOs
{
    /// <summary>
    /// Every asset in the shared Document table, marked with InternalTypeName "Asset".
    /// </summary>
    internal class AllAssetDAO : AbstractDocumentInstanceDAO<Item>
    {
        public AllAssetDAO(ReportManager _manager, AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, string _tableName)
            : base(_manager, _connectionManager, _dbConfig, _tableName)
        {
            // A document's persist writes media rows inside its transaction; SQLite takes one
            // writer at a time, so the Media (and ObjectTag) tables are made here, beforehand.
            m_manager.DAOCache.GetDAO<MediaDAO>();
        }

        protected override string SingleObjectName
        {
            get { return "Asset"; }
        }

        public override Item GetNewItem()
        {
            return new Item();
        }

        public override Item Populate(DataRow _dr)
        {
            Item document = GetNewItem();
            PopulateDocument(document, _dr);
            return document;
        }

        /// <summary>
        /// Removes every asset row; returns how many rows went.
        /// </summary>
        public int ClearAllData()
        {
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                p.Add("@InternalTypeName", DataType.NVarChar, 32, SingleObjectName);
                return ExecuteSQL("DELETE FROM [Document] WHERE [InternalTypeName] = @InternalTypeName", p);
            }
        }
    }
}
