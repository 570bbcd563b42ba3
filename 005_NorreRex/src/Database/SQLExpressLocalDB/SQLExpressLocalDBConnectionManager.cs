using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Text;
using System.Threading;

using NorreRex.Database.Configuration;
using NorreRex.Helpers;
using Microsoft.Win32;

namespace NorreRex.Database.SQLExpressLocalDB
{
    #region Class Definition

    /// <summary>
    /// Connection manager for the LocalDB v11.0 instance; every connection string it builds targets
    /// that instance with Windows integrated security.
    /// </summary>
    public class SQLExpressLocalDBConnectionManager : AbstractConnectionManager
    {
        #region Constants

        public const string NAMED_PIPES_LIBRARY = "dbnmpntw";
        public const string TCPIP_LIBRARY = "dbmssocn";
        /// <summary>
        /// Registry path checked by IsLocalDBInstalled to tell whether LocalDB 11.0 is present on
        /// the machine.
        /// </summary>
        public const string LOCAL_DB_REGISTRY_KEY = @"SOFTWARE\Microsoft\Microsoft SQL Server Local DB\Installed Versions\11.0";

        /// <summary>
        /// Command timeout in seconds, used when a caller passes none or passes a negative value.
        /// </summary>
        public const int DEFAULT_TIMEOUT = 120;
        private const string CHECK = @"
                SELECT db_id(@DatabaseName)";
        private const string CHECK_AND_CREATE = @"
                IF db_id(@DatabaseName) is null 
                    CREATE DATABASE [{0}]";

        #endregion

        #region properties

        //the datalayer type associated with this connection manager
        public override DataLayerTypes DBType => default(DataLayerTypes);

        #endregion

        #region Constructor

        public SQLExpressLocalDBConnectionManager()
        {
            // With the config section off, GetConnection reads flat settings named from the key
            // plus suffixes such as _DBNAME.
            UseConfigSection = false;
        }
        public SQLExpressLocalDBConnectionManager(bool _useConfigSection)
        {
            UseConfigSection = _useConfigSection;
        }

        #endregion

        #region Connection Handling

        /// <summary>
        /// Provides a connection object based on configuration key
        /// </summary>
        /// <param name="_configDBName"> Configuration name of the DB to connect to</param>
        /// <returns>An open connection</returns>
        public override IDbConnection GetConnection(string _configDBName)
        {
            DatabaseConfig config = null;

            if( UseConfigSection)
            {
                config = GetConfiguration(_configDBName);
            }
            else
            {
                string name = Config.GetSettingValue(_configDBName + "_DBNAME");
                string host = Config.GetSettingValue(_configDBName + "_DBHOST");
                string userName = Config.GetSettingValue(_configDBName + "_DBUSER");
                string password = Config.GetSettingValue(_configDBName + "_DBPASSWORD");
                bool platformAuthenticate = Config.GetBoolean(_configDBName + "_DBPLATFORMAUTHENTICATE");
                // Only the name is used later by GetConnectionString; host, user, password and
                // platform authentication are stored but the connection string never reads them.
                config = new DatabaseConfig("", name, 0, host, userName, password, "", platformAuthenticate);
            }
            // GetConfiguration may return null, in which case the caller gets null rather than an
            // exception.
            return config != null ? GetConnection(config) : null;
        }
        /// <summary>
        /// Provides the SQL connection string based on configuration information
        /// </summary>
        /// <param name="_dbConfig">Config Info</param>
        /// <returns>Propertly formatted ConnString</returns>
        public override string GetConnectionString(DatabaseConfig _dbConfig)
        {
            var sb = new StringBuilder();
            // Server and security are fixed, so whatever the config holds only the catalog name
            // comes from it.
            sb.Append(@"Server=(localdb)\v11.0;");
            sb.Append(@"Integrated Security=SSPI;");
            // The catalog name is appended as it stands; a name holding a semicolon or equals sign
            // would change the meaning of the string.
            sb.Append(@"Initial Catalog=" + _dbConfig.DBName);

            return sb.ToString();
        }

        /// <summary>
        /// Returns a DataAdapter fill on the Sql
        /// </summary>
        /// <param name="_connection">The Connection</param>
        /// <param name="_sql">The query</param>
        /// <returns>A SQL ADO.Net Valid DataAdapter</returns>
        public override IDbDataAdapter GetDataAdapter(
        IDbConnection _connection,
        string _sql)
        {
            return new SqlDataAdapter(_sql, (SqlConnection)_connection);
        }

        /// <summary>
        /// Escapes a value for use inside a bracketed identifier
        /// </summary>
        /// <param name="_value">The raw value</param>
        /// <returns>The escaped value</returns>
        internal static string EscapeIdentifier(string _value) => _value?.Replace("]", "]]");

        /// <summary>
        /// Escapes a value for use inside a quoted string literal
        /// </summary>
        /// <param name="_value">The raw value</param>
        /// <returns>The escaped value</returns>
        internal static string EscapeLiteral(string _value) => _value?.Replace("'", "''");

        /// <summary>
        /// Attempts to create a database with the given name
        /// </summary>
        /// <param name="dbName">Name of the database</param>
        /// <param name="dbFileName">File name of the mdf</param>
        /// <returns>True if the database is created</returns>
        public static bool CreateDatabase(string dbName, string dbFileName)
        {
            // create connection and command objects
            string connStr = @"Data Source=(LocalDB)\v11.0;Initial Catalog=master;Integrated Security=True";
            // Connects to master because the target database may not exist yet.
            using (SqlConnection conn = new SqlConnection(connStr))
            {
                conn.Open();
                SqlCommand cmd = conn.CreateCommand();

                // detach existing database
                DetachDatabase(dbName);

                // create new database
                cmd.CommandText = $"CREATE DATABASE [{EscapeIdentifier(dbName)}] ON (NAME = N'{EscapeLiteral(dbName)}', FILENAME = '{EscapeLiteral(dbFileName)}')";
                cmd.ExecuteNonQuery();
            }

            // check if we successfully created a valid file
            return System.IO.File.Exists(dbFileName);
        }

        /// <summary>
        /// Attempts to detatch a LocalDB database
        /// </summary>
        /// <param name="dbName">Database name</param>
        /// <returns>True if succeeded</returns>
        public static bool DetachDatabase(string dbName)
        {
            try
            {
                // create connection and command objects
                string connStr = $@"Data Source=(LocalDB)\v11.0;Initial Catalog=master;Integrated Security=True";
                using (SqlConnection conn = new SqlConnection(connStr))
                {
                    conn.Open();
                    SqlCommand cmd = conn.CreateCommand();

                    // detach database
                    cmd.CommandText = "exec sp_detach_db @dbname";
                    // Passed as a parameter, so the name needs no escaping here.
                    cmd.Parameters.AddWithValue("@dbname", dbName);
                    cmd.ExecuteNonQuery();
                    return true;
                }
            }
            catch
            {
            }
            // Any failure, including a missing database or no LocalDB, is reported only as false.
            return false;
        }

        /// <summary>
        /// Provides a connection object based on configuration object. This method handles two different scenarios, "normal" DB access 
        /// in which we assume the database is alwyas there, and a developer one which may require a build.
        /// </summary>
        /// <param name="_dbConfig">Configuration object</param>
        /// <returns>IDbConnection</returns>
        public override IDbConnection GetConnection(DatabaseConfig _dbConfig)
        {
            // First attempt assumes the database exists; only if it fails is the database checked
            // and built.
            try
            {
                // attempt connection with the database
                string database = GetConnectionString(_dbConfig);
                return GetConnectionFromPool(database);     // allocate new connection
            }
            catch (Exception exception)
            {
                // if connection fails, try checking the database and then re-open connection
                TraceFileHelper.Warning("Failed to create connection checking to make sure database exists then trying connection again.");
                try
                {
                    // This passes Name, not DBName, so CheckAndBuildDatabase looks up the
                    // configuration under that key.
                    CheckAndBuildDatabase(_dbConfig.Name);
                    // Waits five seconds after the build before retrying the connection.
                    Thread.Sleep(5000);

                    string database = GetConnectionString(_dbConfig);
                    return GetConnectionFromPool(database);     // allocate new connection
                }
                catch (Exception)
                {
                    // The exception logged is the first failure, not the retry's, and the caller
                    // gets a generic exception without an inner one.
                    TraceFileHelper.Exception(exception);
                    throw new Exception("Connection Error");
                }
            }
        }

        /// <summary>
        /// Get a connection to a SQL Server database hosting numerous DBs
        /// </summary>
        /// <param name="_configDBName">The database Name to configure</param>
        /// <returns>A valid SQL Connection</returns>
        public IDbConnection GetConnectionWithoutCatalog(string _configDBName)
        {
            DatabaseConfig config = null;

            if( UseConfigSection)
            {
                config = GetConfiguration(_configDBName);
            }
            else
            {
                string name = Config.GetSettingValue(_configDBName + "_DBNAME");
                string host = Config.GetSettingValue(_configDBName + "_DBHOST");
                string userName = Config.GetSettingValue(_configDBName + "_DBUSER");
                string password = Config.GetSettingValue(_configDBName + "_DBPASSWORD");
                bool platformAuthenticate = Config.GetBoolean(_configDBName + "_DBPLATFORMAUTHENTICATE");
                config = new DatabaseConfig("", name, 0, host, userName, password, "", platformAuthenticate);
            }
            return config != null ? GetConnectionWithoutCatalog(config) : null;
        }

        /// <summary>
        /// Get a connection to a SQL Server database hosting numerous DBs
        /// </summary>
        /// <param name="_dbConfig">The database configuration object</param>
        /// <returns>A valid SQL Connection</returns>
        public IDbConnection GetConnectionWithoutCatalog(DatabaseConfig _dbConfig)
        {
            var database = new StringBuilder();
            // No Initial Catalog, so the connection lands in the login's default database; used
            // for work against master.
            database.Append(@"Server=(localdb)\v11.0;");
            IDbConnection sqlConnection = new SqlConnection(database.ToString());

            try
            {
                sqlConnection.Open();
                return sqlConnection;
            }
            catch (Exception e)
            {
                Trace.WriteLine(e);
                // A second Open is attempted once; if it also fails, that exception goes to the
                // caller.
                sqlConnection.Open();
                return sqlConnection;
            }
        }

        #endregion

        #region DB Specific Handling

        public override IDbDataParameter[] GetParameterArray(int _count)
        {
            // Returns an array of nulls; callers must fill each slot.
            SqlParameter[] result = new SqlParameter[_count];
            return result;
        }

        public override IDbDataParameter GetParameter()
        {
            return new SqlParameter();
        }

        /// <summary>
        /// Determines if the LocalDB registry key is present on the machine
        /// </summary>
        /// <returns>True if registry key is present</returns>
        public static bool IsLocalDBInstalled()
        {
            // Catalog-level check only; it does not confirm the instance starts.
            return RegistryHelper.IsSoftwareKeyPresent(LOCAL_DB_REGISTRY_KEY) ? true : false;
        }
        #endregion

        #region Parameter Handling

        /// <summary>
        /// Handles creating DB parameters
        /// </summary>
        /// <param name="_name">Name of parameter</param>
        /// <param name="_dt">Datatype of parameter</param>
        /// <returns>SqlParameter</returns>
        public override IDbDataParameter GetParameter(string _name, DataType _dt)
        {
            SqlDbType dbType;
            switch (_dt)
            {
                case DataType.chBoolean:
                    // Booleans travel as Int, so callers pass 0 or 1 rather than a bool.
                    dbType = SqlDbType.Int;
                    break;
                case DataType.chDate:
                    dbType = SqlDbType.DateTime;
                    break;
                case DataType.chDateTime:
                    dbType = SqlDbType.DateTime;
                    break;
                case DataType.chDouble:
                    dbType = SqlDbType.Float;
                    break;
                case DataType.chInteger:
                    dbType = SqlDbType.Int;
                    break;
                case DataType.chLong:
                    dbType = SqlDbType.BigInt;
                    break;
                case DataType.chULong:
                    // ULong maps to signed BigInt; values above long.MaxValue cannot be carried.
                    dbType = SqlDbType.BigInt;
                    break;
                case DataType.chMemo:
                    dbType = SqlDbType.VarChar;
                    break;
                case DataType.chString:
                    dbType = SqlDbType.VarChar;
                    break;
                case DataType.chBinary:
                    dbType = SqlDbType.Binary;
                    break;
                default:
                    // Unlisted types fall back to VarChar.
                    dbType = SqlDbType.VarChar;
                    break;
            }
            return new SqlParameter(_name, dbType);
        }

        #endregion

        #region Command Helpers

        public override IDbCommand GetCommand(string _sql, IDbConnection _connect)
        {
            return GetCommand( _sql, _connect, DEFAULT_TIMEOUT);

        }

        public override IDbCommand GetCommand( string _sql, IDbConnection _connect, int _timeout)
        {
            if( _timeout < 0)
            {
                // Zero is kept as given, which ADO.NET treats as no time limit; only negatives
                // fall back to the default.
                _timeout = DEFAULT_TIMEOUT;
            }
            IDbCommand command = new SqlCommand(_sql, (SqlConnection)_connect) { CommandTimeout = _timeout };

            return command;
        }

        public override IDbCommand GetCommand()
        {
            return new SqlCommand();
        }

        public override IDbDataAdapter GetDataAdapter( ref IDbCommand _command)
        {

            return new SqlDataAdapter((SqlCommand)_command);
        }


        #endregion

        #region AbstractConnectionManager implementation

        protected override IDbConnection ConstructConnection( string _connectionString)
        {
            return new SqlConnection(_connectionString);
        }

        public override bool IsDBPresent(string _configDBName)
        {
            DatabaseConfig config = GetConfiguration(_configDBName);

            // A Master data layer is made only to supply a parameter manager and the scalar
            // helper.
            var dl = new SQLExpressLocalDBDataLayer("Master", null);  // used for connection and parameter manager

            using (DBParameterList plist = new DBParameterList(dl.ParameterManager))
            {
                using (IDbConnection connection = GetConnectionWithoutCatalog(config))
                {
                    plist.Add("@DatabaseName", 500, config.DBName);

                    if (connection != null)
                    {
                        try
                        {
                            // db_id gives NULL when the database is missing; Convert turns that
                            // into 0, which means not present.
                            int count = Convert.ToInt32(dl.GetScalarValue(connection, CHECK, plist));
                            if (count > 0)
                            {
                                return true;
                            }
                        }
                        catch (Exception)
                        {
                            // Query failure is read as absence and only logged at info level.
                            TraceFileHelper.Info("Database {0} is not present", config.DBName);
                            return false;
                        }
                    }
                }
            }
            return false;
        }

        public override void BuildDatabase(string _configDBName)
        {
            DatabaseConfig config = GetConfiguration(_configDBName);

            // use the master db to create the new one.
            using (IDbConnection connection = GetConnectionWithoutCatalog(config))
            {
                if (connection != null)
                {
                    var dl = new SQLExpressLocalDBDataLayer("Master", null);  // used for connection and parameter manager
                    using (DBParameterList parameters = new DBParameterList(dl.ParameterManager))
                    {
                        // The name is put into the SQL text for CREATE, while the IF check uses
                        // the parameter.
                        string configured = string.Format(CHECK_AND_CREATE, EscapeIdentifier(config.DBName));
                        // Parameter size here is 50 against 500 in IsDBPresent; longer names would
                        // be cut in the check.
                        parameters.Add("@DatabaseName", 50, config.DBName);
                        dl.ExecuteSQL(connection, configured, parameters);
                    }
                }
            }
        }

        public override void CheckAndBuildDatabase(string _dbName)
        {
            try
            {
                if (!IsDBPresent(_dbName))
                {
                    BuildDatabase(_dbName);
                }
            }
            catch (Exception)
            {
                // If the presence check throws, the build is tried anyway; a build failure then
                // reaches the caller.
                BuildDatabase(_dbName);
            }
        }

        #endregion
    }

    #endregion
}
