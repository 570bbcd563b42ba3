using System.Data.Sql;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Helpers;
using NorreRex.Reporting;
using NorreRex.Reporting.Managers;
using NorreRex.Reporting.Objects;

namespace NorreRex.Reporting.DAOs
{
    /// <summary>
    /// This DAO extends AbstractDocumentTypeDAO, supplying the SingleObjectName used to fill in type name sql.
    /// </summary>
    internal class ItemTypeDAO : AbstractDocumentTypeDAO
    {
        /// <summary>
        /// The table name comes from the caller. Only the object name used in the type SQL is fixed
        /// here.
        /// </summary>
        public ItemTypeDAO(ReportManager _manager, AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, string _tableName)
            : base(_manager, _connectionManager, _dbConfig, _tableName) { }

        /// <summary>
        /// This name is placed into the base class's type-name SQL. Changing it changes the SQL
        /// that the base class builds.
        /// </summary>
        protected override string SingleObjectName
        {
            get { return "AssetType"; }
        }
    }
}
