using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Reporting.Managers;

namespace NorreRex.Reporting.DAOs
{
    /// <summary>
    /// Supplies the SingleObjectName under which InspectionType rows are stored in DocumentType.
    /// </summary>
    internal class InspectionTypeDAO : AbstractDocumentTypeDAO
    {
        public InspectionTypeDAO(ReportManager _manager, AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, string _tableName)
            : base(_manager, _connectionManager, _dbConfig, _tableName) { }

        protected override string SingleObjectName
        {
            get { return "InspectionType"; }
        }
    }
}
