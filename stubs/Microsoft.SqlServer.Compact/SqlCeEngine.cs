// Stand-in for System.Data.SqlServerCe.SqlCeEngine and RepairOption: creating or repairing a database file needs the engine, which is not here.
namespace System.Data.SqlServerCe
{
    public enum RepairOption
    {
        DeleteCorruptedRows,
        RecoverCorruptedRows,
        RecoverAllPossibleRows,
        RecoverAllOrFail
    }

    public class SqlCeEngine : IDisposable
    {
        public SqlCeEngine(string _connectionString)
        {
            LocalConnectionString = _connectionString;
        }

        public string LocalConnectionString { get; set; }

        public void CreateDatabase()
        {
            throw new NotSupportedException("The SQL Server Compact engine is not available on this machine.");
        }

        public void Repair(string _connectionString, RepairOption _options)
        {
            throw new NotSupportedException("The SQL Server Compact engine is not available on this machine.");
        }

        public void Dispose() { }
    }
}
