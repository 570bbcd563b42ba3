using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Reporting.Managers;

namespace NorreRex.Reporting.DAOs
{
    /// <summary>
    /// Supplies the SingleObjectName under which FormType rows are stored in DocumentType.
    /// </summary>
    internal class FormTypeDAO : AbstractDocumentTypeDAO
    {
        public FormTypeDAO(ReportManager _manager, AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, string _tableName)
            : base(_manager, _connectionManager, _dbConfig, _tableName) { }

        protected override string SingleObjectName
        {
            get { return "FormType"; }
        }
    }
}
