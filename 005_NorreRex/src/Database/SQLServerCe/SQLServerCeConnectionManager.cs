using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Diagnostics;
using NorreRex.Database.Configuration;
using NorreRex.Helpers;

namespace NorreRex.Database.SQLServerCe
{
    /// <summary>
    /// Used to attain connections to the particular Database Type. 
    /// </summary>
    internal class SQLServerCeConnectionManager : AbstractConnectionManager
    {
        // The Default command timeout for SQL Server CE
        public const int DEFAULT_TIMEOUT = 0;

        /// <summary>
        /// Returns the DataBase Type this Connection Manager Deals With  (SQLServerCe)
        /// </summary>
        public override DataLayerTypes DBType
        {
            // Reports the compact edition, which the cache and data layer also use for their own
            // DBType.
            get { return DataLayerTypes.SQLServerCe; }
        }

        /// <summary>
        /// Default Constructor for SQlServerCeConnectionManager
        /// </summary>
        public SQLServerCeConnectionManager()
        {
            // Each default instance gets its own cache, so databases it opens are not shared with
            // other managers.
            LocalDatabaseCache = new SQLServerCeLocalDatabaseCache();
        }

        /// <summary>
        /// Constructor for SQlServerCeConnectionManager
        /// </summary>
        public SQLServerCeConnectionManager(SQLServerCeLocalDatabaseCache _localDatabaseCache)
        {
            LocalDatabaseCache = _localDatabaseCache;
        }

        /// <summary>
        /// Attains the connection string from the database config 
        /// Database config can be of type '.sqlServerCE' or '.sqLiteDB'
        /// </summary>
        /// <param name="_dbConfig"></param>
        /// <returns></returns>
        public override string GetConnectionString(DatabaseConfig _dbConfig)
        {
            // The cache either opens the file or creates it, so asking for a connection string can
            // also create a database on disk.
            var cache = ((SQLServerCeLocalDatabaseCache)LocalDatabaseCache).GetDatabase(_dbConfig.DBName, _dbConfig.DBPassword);
            return cache.ConnectionString;
        }

        /// <summary> 
        /// <see cref="AbstractConnectionManager.GetConnection(DatabaseConfig)"/> 
        /// </summary>
        public override IDbConnection GetConnection(DatabaseConfig _dbConfig)
        {
            var connectionString = GetConnectionString(_dbConfig);

            try
            {
                // Pooled connections are keyed by connection string, so the same file and password
                // reuse a connection.
                return GetConnectionFromPool(connectionString);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                // The details go to Trace only; callers get a generic "Connection Error" without
                // the inner exception.
                throw new Exception(@"Connection Error");
            }
        }

        /// <summary> 
        /// <see cref="AbstractConnectionManager.GetParameterArray(int)"/> 
        /// </summary>
        public override IDbDataParameter[] GetParameterArray(int _count)
        {
            // The array elements are all null; callers fill each slot themselves.
            IDbDataParameter[] parameters = new SqlCeParameter[_count];
            return parameters;
        }

        /// <summary> 
        /// <see cref="AbstractConnectionManager.GetParameter()"/> 
        /// </summary>
        public override IDbDataParameter GetParameter()
        {
            return new SqlCeParameter();
        }

        /// <summary> 
        /// <see cref="AbstractConnectionManager.GetParameter(String, DataType)"/> 
        /// </summary>
        public override IDbDataParameter GetParameter(String _name, DataType _dt)
        {
            SqlDbType ttype;

            switch (_dt)
            {
                case DataType.chBoolean:
                    // Booleans are stored as Int, so true and false are written as 1 and 0.
                    ttype = SqlDbType.Int;
                    break;
                case DataType.chDate:
                    ttype = SqlDbType.DateTime;
                    break;
                case DataType.chDateTime:
                    ttype = SqlDbType.DateTime;
                    break;
                case DataType.chDouble:
                    ttype = SqlDbType.Float;
                    break;
                case DataType.chInteger:
                    ttype = SqlDbType.Int;
                    break;
                case DataType.chLong:
                    ttype = SqlDbType.BigInt;
                    break;
                case DataType.chULong:
                    // Unsigned longs map to signed BigInt, so values above long.MaxValue will not
                    // fit.
                    ttype = SqlDbType.BigInt;
                    break;
                case DataType.chMemo:
                    ttype = SqlDbType.Text;
                    break;
                case DataType.chString:
                    ttype = SqlDbType.NVarChar;
                    break;
                case DataType.chBinary:
                    ttype = SqlDbType.Image;
                    break;
                default:
                    // Any type not listed falls back to NVarChar.
                    ttype = SqlDbType.NVarChar;
                    break;
            } // end switch

            return new SqlCeParameter(_name, ttype);
        }

        /// <summary>
        /// Gets a new command of the particular Db Type attaches the sql, and new connection
        /// of the particular DB type
        /// </summary>
        /// <param name="_sql">The SQL that the command will execute</param>
        /// <param name="_connect">The connection to attach it to</param>
        /// <returns>A new IDbCommand</returns>
        public override IDbCommand GetCommand(String _sql, IDbConnection _connect)
        {
            // DEFAULT_TIMEOUT is 0, which ADO.NET treats as no time limit.
            return GetCommand(_sql, _connect, DEFAULT_TIMEOUT);
        }

        /// <summary>
        /// Gets a new command of the particular Db Type attaches the sql, and new connection
        /// of the particular DB type
        /// </summary>
        /// <param name="_sql">The SQL that the command will execute</param>
        /// <param name="_connect">The connection to attach it to</param>
        /// <param name="_timeout">The timeout to set to this connection</param>
        /// <returns>A new IDbCommand</returns>
        public override IDbCommand GetCommand(String _sql, IDbConnection _connect, int _timeout)
        {
            // A negative timeout would make CommandTimeout throw, so it is replaced by the default
            // of 0.
            if (_timeout < 0)
            {
                _timeout = DEFAULT_TIMEOUT;
            }

            // The cast requires a SqlCeConnection; any other IDbConnection throws
            // InvalidCastException.
            return new SqlCeCommand(_sql, (SqlCeConnection) _connect) {CommandTimeout = _timeout};
        }

        /// <summary>
        /// Retrieves an empty IDbCommand
        /// </summary>
        /// <returns>An empty IDbCommand</returns>
        public override IDbCommand GetCommand()
        {
            return new SqlCeCommand();
        }

        /// <summary>
        /// Retrieves and IDbTADataAdapter based on IDbCommand Type
        /// </summary>
        /// <param name="_command">A Command</param>
        /// <returns>A IDbTADataAdapter</returns>
        public override IDbDataAdapter GetDataAdapter(ref IDbCommand _command)
        {
            // The command must be a SqlCeCommand or the cast throws.
            return new SqlCeDataAdapter((SqlCeCommand) _command);
        }

        /// <summary>
        /// Retrieves and IDbTADataAdapter based on Connection Type and sql string
        /// </summary>
        /// <param name="_connection"></param>
        /// <param name="_sql">The sql for this adapter</param>
        /// <returns>A new IDbTADataAdapter</returns>
        public override IDbDataAdapter GetDataAdapter(IDbConnection _connection, String _sql)
        {
            return new SqlCeDataAdapter(_sql, (SqlCeConnection) _connection);
        }

        /// <summary>
        /// Gets the connection.
        /// </summary>
        /// <param name="_configDBName">Name of config DB.</param>
        /// <returns></returns>
        public override IDbConnection GetConnection(string _configDBName)
        {
            // A null password goes to the cache, which then creates any new non-login file
            // unencrypted.
            var connectionSring = ((SQLServerCeLocalDatabaseCache)LocalDatabaseCache).GetDatabase(_configDBName, null);
            try
            {
                return GetConnectionFromPool(connectionSring.ConnectionString);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                throw new Exception(@"Connection Error");
            }
        }

        /// <summary>
        /// The database is the file named by the configuration's DBName.
        /// </summary>
        public override bool IsDBPresent(string _configDBName)
        {
            var config = GetConfiguration(_configDBName);
            return config != null && SQLServerCeLocalDatabaseCache.IsDatabasePresent(config.DBName);
        }

        /// <summary>
        /// The cache creates the file, encrypted when a password is configured, when it is missing.
        /// </summary>
        public override void BuildDatabase(string _configDBName)
        {
            var config = GetConfiguration(_configDBName);
            ((SQLServerCeLocalDatabaseCache)LocalDatabaseCache).GetDatabase(config.DBName, config.DBPassword);
        }

        public override void CheckAndBuildDatabase(string _configDBName)
        {
            if (!IsDBPresent(_configDBName))
            {
                BuildDatabase(_configDBName);
            }
        }

        /// <summary>
        /// Constructs the connection.
        /// </summary>
        /// <param name="_connectionString">The _connection string.</param>
        /// <returns></returns>
        protected override IDbConnection ConstructConnection(string _connectionString)
        {
            return new SqlCeConnection(_connectionString);
        }
    }
}
