/*
 * Maps the own table of one asset type to Item objects; the constructor takes an ItemType, and
 * reading and writing are done by the generic base.
 */
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Objects;
using NorreRex.Reporting.Managers;

namespace NorreRex.Reporting.DAOs
{
    /// <summary>
    /// The own table of one asset type.
    /// </summary>
    internal class DynamicAssetDAO : AbstractDynamicDocumentDAO<Item>
    {
        public DynamicAssetDAO(ItemType _documentType, ReportManager _manager, AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, string _tableName)
            : base(_documentType, _manager, _connectionManager, _dbConfig, _tableName) { }

        public override Item GetNewItem()
        {
            return new Item();
        }
    }
}
