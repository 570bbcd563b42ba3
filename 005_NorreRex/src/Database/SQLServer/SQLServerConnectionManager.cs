/*
 * Supplies SQL Server connections, commands, parameters and adapters to the data layer, and
 * creates databases on demand. Settings come either from a configuration section or from flat
 * settings keyed by a name prefix; both paths end in a DatabaseConfig that GetConnectionString
 * turns into a SqlClient string, and GetConnectionFromPool opens a new SqlConnection on it. The
 * presence check and the create methods connect without naming a database, run their SQL through a
 * SQLServerDataLayer created for Master, and release the connection themselves. The CheckAndBuild
 * methods run the presence check first and build only when it answers false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using NorreRex.Database.Configuration;
using NorreRex.Helpers;
using NorreRex.Objects;

namespace NorreRex.Database.SQLServer {
    public class SQLServerConnectionManager : AbstractConnectionManager
    {
        #region Constants
        /// <summary>
        /// Values for the connection string's Network Library key, named pipes and TCP/IP;
        /// GetConnectionString falls back to the TCP/IP one.
        /// </summary>
        public const string NAMED_PIPES_LIBRARY = "dbnmpntw";
        public const string TCPIP_LIBRARY = "dbmssocn";

        /// <summary>
        /// Command timeout in seconds, used when a caller passes none or a negative one.
        /// </summary>
        public const int DEFAULT_TIMEOUT = 120;
        private const string CHECK = @"
                SELECT db_id(@DatabaseName)";

        /// <summary>
        /// {0} is the bracket-escaped name; the existence test takes the name as a parameter, while
        /// CREATE DATABASE needs it spliced in as an identifier.
        /// </summary>
        private const string CHECK_AND_CREATE = @"
                IF db_id(@DatabaseName) is null 
                    CREATE DATABASE [{0}]";

        /// <summary>
        /// {0} is the escaped identifier, {1} the escaped file path without extension and {2} the
        /// escaped logical name; for name Sales in directory D this makes D\Sales.mdf (256MB,
        /// growing by 128MB) and D\Sales_Log.ldf (20MB, growing by 20MB), then sets simple
        /// recovery.
        /// </summary>
        private const string CHECK_AND_CREATE_CR = @"
                IF db_id('{2}') is null 
                begin		
                CREATE DATABASE [{0}] ON  PRIMARY 
                ( NAME = N'{2}', FILENAME = N'{1}.mdf' , SIZE = 256MB , MAXSIZE = UNLIMITED, FILEGROWTH = 128MB )
                LOG ON 
                ( NAME = N'{2}_log', FILENAME = N'{1}_Log.ldf' , SIZE = 20MB , MAXSIZE = UNLIMITED , FILEGROWTH = 20MB)

                ALTER DATABASE [{0}] SET RECOVERY SIMPLE
                end";
        #endregion

        public override DataLayerTypes DBType
        {
            get
            {
                return DataLayerTypes.SQLServer;
            }
        }

        #region Constructor
        /// <summary>
        /// Without arguments, settings are read from flat keys rather than a configuration section.
        /// </summary>
        public SQLServerConnectionManager()
        {
            UseConfigSection = false;
        }

        public SQLServerConnectionManager(bool _useConfigSection)
        {
            UseConfigSection = _useConfigSection;
        }
        #endregion

        #region GetConnection
        /// <summary>
        /// _configDBName is a section entry name or the prefix of flat keys: for prefix Main it
        /// reads Main_DBNAME, Main_DBHOST, Main_DBUSER, Main_DBPASSWORD,
        /// Main_DBPLATFORMAUTHENTICATE and Main_DBFAILOVER. Null comes back only when the section
        /// lookup finds nothing; the flat path always builds a config and tries to connect.
        /// </summary>
        public override IDbConnection GetConnection(string _configDBName)
        {
            DatabaseConfig dbConfig = null;

            if (UseConfigSection)
            {
                dbConfig = GetConfiguration(_configDBName);
            }
            else
            {
                string dbName = Config.GetSettingValue(_configDBName + "_DBNAME");
                string dbHost = Config.GetSettingValue(_configDBName + "_DBHOST");
                string dbUser = Config.GetSettingValue(_configDBName + "_DBUSER");
                string dbPassword = Config.GetSettingValue(_configDBName + "_DBPASSWORD");
                bool platform = Config.GetBoolean(_configDBName + "_DBPLATFORMAUTHENTICATE");
                string failoverPartner = Config.GetSettingValue(_configDBName + "_DBFAILOVER");

                dbConfig = new DatabaseConfig("", dbName, (int)DataLayerTypes.SQLServer, dbHost, dbUser, dbPassword, "",
                                               platform, failoverPartner);
            }

            if (dbConfig != null)
            {
                return GetConnection(dbConfig);
            }
            return null;
        }
        #endregion

        #region Connection String
        /// <summary>
        /// Example: SQL authentication, user u, password p, host srv, database Sales and no
        /// DBLibrary setting give Integrated Security=false;User
        /// ID=u;Password=p;Server=srv;Database=Sales;Network Library=dbmssocn;.
        /// </summary>
        public override string GetConnectionString(DatabaseConfig _dbConfig)
        {
            string networkLibrary = Config.GetSettingValue("DBLibrary");
            if (string.IsNullOrEmpty(networkLibrary))
            {
                networkLibrary = TCPIP_LIBRARY;
            }

            StringBuilder connectionStringBuilder = new StringBuilder();

            // Platform authentication uses the Windows identity through SSPI, so user and password
            // are left out.
            if (_dbConfig.UsePlatformAuthentication)
            {
                connectionStringBuilder.Append("Integrated Security=SSPI;");
            }
            else
            {
                connectionStringBuilder.Append("Integrated Security=false;");
                connectionStringBuilder.Append("User ID=" + _dbConfig.DBUser + ";");
                connectionStringBuilder.Append("Password=" + _dbConfig.DBPassword + ";");
            }

            // Only null skips the partner; an empty string still appends Failover Partner= with no
            // value.
            if (_dbConfig.FailoverPartner != null)
            {
                connectionStringBuilder.Append("Failover Partner=" + _dbConfig.FailoverPartner + ";");
            }

            connectionStringBuilder.Append("Server=" + _dbConfig.DBHost + ";");
            // A null DBName appends an empty Database= value, which is how the presence and create
            // methods reach the server without naming the target database.
            connectionStringBuilder.Append("Database=" + _dbConfig.DBName + ";");
            connectionStringBuilder.Append("Network Library=" + networkLibrary + ";");
            return connectionStringBuilder.ToString();
        }

        /// <summary>
        /// Any failure, in building the string or opening the connection, is traced and replaced by
        /// a plain Exception with the message Connection Error, so the original details are only in
        /// the trace.
        /// </summary>
        public override IDbConnection GetConnection(DatabaseConfig _dbConfig)
        {
            try
            {
                string connectionString = GetConnectionString(_dbConfig);
                return GetConnectionFromPool(connectionString);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw new Exception("Connection Error");
            }
        }

        #endregion

        #region Parameter
        public override IDbDataParameter[] GetParameterArray(int _count)
        {
            IDbDataParameter[] parms = new SqlParameter[_count];

            return parms;
        }

        public override IDbDataParameter GetParameter()
        {
            return new SqlParameter();
        }

        /// <summary>
        /// Maps the neutral DataType to SqlDbType: booleans travel as Int, unsigned longs as
        /// BigInt, memo and string as VarChar, and any unlisted type also as VarChar.
        /// </summary>
        public override IDbDataParameter GetParameter(string _name, DataType _dt)
        {
            SqlDbType sqlDataType;

            switch (_dt)
            {
                case DataType.chBoolean:
                    sqlDataType = SqlDbType.Int;
                    break;
                case DataType.chDate:
                    sqlDataType = SqlDbType.DateTime;
                    break;
                case DataType.chDateTime:
                    sqlDataType = SqlDbType.DateTime;
                    break;
                case DataType.chDouble:
                    sqlDataType = SqlDbType.Float;
                    break;
                case DataType.chInteger:
                    sqlDataType = SqlDbType.Int;
                    break;
                case DataType.chLong:
                    sqlDataType = SqlDbType.BigInt;
                    break;
                case DataType.chULong:
                    sqlDataType = SqlDbType.BigInt;
                    break;
                case DataType.chMemo:
                    sqlDataType = SqlDbType.VarChar;
                    break;
                case DataType.chString:
                    sqlDataType = SqlDbType.VarChar;
                    break;
                case DataType.chBinary:
                    sqlDataType = SqlDbType.Binary;
                    break;
                default:
                    sqlDataType = SqlDbType.VarChar;
                    break;
            }

            return new SqlParameter(_name, sqlDataType);
        }
        #endregion

        #region GetCommand
        public override IDbCommand GetCommand(string _sql, IDbConnection _connect)
        {
            return GetCommand(_sql,
                              _connect,
                              DEFAULT_TIMEOUT);
        }

        public override IDbCommand GetCommand(string _sql, IDbConnection _connect, int _timeout)
        {
            // Negative timeouts fall back to 120 seconds; zero is passed through, which SqlCommand
            // treats as no limit.
            if (_timeout < 0)
            {
                _timeout = DEFAULT_TIMEOUT;
            }
            // The connection must be a SqlConnection or the cast throws.
            return new SqlCommand(_sql, (SqlConnection)_connect)
            {
                CommandTimeout = _timeout
            };
        }

        public override IDbCommand GetCommand()
        {
            return new SqlCommand();
        }

        /// <summary>
        /// The ref command is read but never replaced.
        /// </summary>
        public override IDbDataAdapter GetDataAdapter(ref IDbCommand _command)
        {
            return new SqlDataAdapter((SqlCommand)_command);
        }

        public override IDbDataAdapter GetDataAdapter(IDbConnection _connection, string _sql)
        {
            return new SqlDataAdapter(_sql, (SqlConnection)_connection);
        }

        #endregion

        #region ConstructConnection
        protected override IDbConnection ConstructConnection(string _connectionString)
        {
            return new SqlConnection(_connectionString);
        }
        #endregion

        #region IsDBPresent
        public override bool IsDBPresent(string _configDBName)
        {
            DatabaseConfig dbConfig = GetConfiguration(_configDBName);
            return IsDBPresent(dbConfig);
        }

        /// <summary>
        /// Works on the DatabaseConfig rebuilt through QueuedObject from _dbConfig's queued form
        /// and clears its DBName, so the login does not depend on the target database existing.
        /// </summary>
        public bool IsDBPresent(DatabaseConfig _dbConfig)
        {
            DatabaseConfig newConfig = QueuedObject.GetObject<DatabaseConfig>(_dbConfig.GetQueuedObject());
            newConfig.DBName = null;

            using (IDbConnection conn = GetConnection(newConfig))
            {
                if (conn != null)
                {
                    using (SQLServerDataLayer dal = new SQLServerDataLayer("Master", null))
                    using (DBParameterList parms = new DBParameterList(dal.ParameterManager))
                    {
                        parms.Add("@DatabaseName", DataType.chString, _dbConfig.DBName);
                        try
                        {
                            // db_id gives a positive id when the database exists; a NULL result,
                            // whether it arrives as 0 or as a conversion error, ends in false.
                            int result = Convert.ToInt32(dal.GetScalarValue(conn, CHECK, parms));

                            // Released here only on the success path; after an exception the using
                            // block still disposes the connection.
                            ReleaseConnection(conn);
                            if (result > 0)
                            {
                                return true;
                            }
                        }
                        catch (Exception)
                        {
                            // Any query error, including a failed conversion, is reported as the
                            // database being absent.
                            TraceFileHelper.Info("Database {0} is not present", _dbConfig.DBName);
                            return false;
                        }
                    }
                }
            }
            return false;
        }
        #endregion

        #region BuildDatabase
        public override void BuildDatabase(string _configDBName)
        {
            DatabaseConfig dbConfig = GetConfiguration(_configDBName);
            BuildDatabase(dbConfig);
        }

        /// <summary>
        /// Connects without a database name like IsDBPresent and runs the conditional CREATE, so
        /// calling it for an existing database changes nothing.
        /// </summary>
        public void BuildDatabase(DatabaseConfig _dbConfig)
        {
            DatabaseConfig newConfig = QueuedObject.GetObject<DatabaseConfig>(_dbConfig.GetQueuedObject());
            newConfig.DBName = null;

            using (IDbConnection conn = GetConnection(newConfig))
            {
                if (conn != null)
                {
                    using (SQLServerDataLayer dal = new SQLServerDataLayer("Master", null))
                    using (DBParameterList parms = new DBParameterList(dal.ParameterManager))
                    {
                        // Example: a name a]b becomes [a]]b] in the CREATE statement, while the IF
                        // test gets the raw name through @DatabaseName.
                        string sql = string.Format(CHECK_AND_CREATE, EscapeIdentifier(_dbConfig.DBName));
                        parms.Add("@DatabaseName", DataType.chString, _dbConfig.DBName);
                        dal.ExecuteSQL(conn, sql, parms);
                    }
                    ReleaseConnection(conn);
                }
            }
        }

        /// <summary>
        /// Places the files under the CloudReportingDBPath setting, or a fixed default directory,
        /// joined with the database name; the SQL does its own existence test on the literal name,
        /// so the parameter list stays empty.
        /// </summary>
        public void BuildReportingDatabase(DatabaseConfig _dbConfig)
        {
            string databaseDirectory = Config.GetSettingValue("CloudReportingDBPath", @"E:\MelveDex\Databases");
            databaseDirectory = Path.Combine(databaseDirectory, _dbConfig.DBName);
            DatabaseConfig newConfig = QueuedObject.GetObject<DatabaseConfig>(_dbConfig.GetQueuedObject());
            newConfig.DBName = null;

            using (IDbConnection conn = GetConnection(newConfig))
            {
                if (conn != null)
                {
                    using (SQLServerDataLayer dal = new SQLServerDataLayer("Master", null))
                    using (DBParameterList parms = new DBParameterList(dal.ParameterManager))
                    {
                        string sql = string.Format(CHECK_AND_CREATE_CR, EscapeIdentifier(_dbConfig.DBName),
                                                   EscapeLiteral(databaseDirectory), EscapeLiteral(_dbConfig.DBName));
                        dal.ExecuteSQL(conn, sql, parms);
                    }
                    ReleaseConnection(conn);
                }
            }
        }

        /// <summary>
        /// Doubles closing brackets so the name stays inside [..]; null stays null and formats as
        /// empty.
        /// </summary>
        private static string EscapeIdentifier(string _name)
        {
            return _name == null ? null : _name.Replace("]", "]]");
        }

        /// <summary>
        /// Doubles single quotes for use inside the N'..' literals.
        /// </summary>
        private static string EscapeLiteral(string _value)
        {
            return _value == null ? null : _value.Replace("'", "''");
        }

        #endregion

        #region CheckAndBuildDatabase
        /// <summary>
        /// The IF in the create SQL repeats the test on the server, so a database created between
        /// the two calls is not created twice.
        /// </summary>
        public override void CheckAndBuildDatabase(string _dbName)
        {
            if (!IsDBPresent(_dbName))
            {
                BuildDatabase(_dbName);
            }
        }

        public void CheckAndBuildDatabase(DatabaseConfig _dbConfig)
        {
            if (!IsDBPresent(_dbConfig))
            {
                BuildDatabase(_dbConfig);
            }
        }

        /// <summary>
        /// Uses the plain presence check, then the reporting layout with its file sizes and simple
        /// recovery.
        /// </summary>
        public void CheckAndBuildReportingDatabase(DatabaseConfig _dbConfig)
        {
            if (!IsDBPresent(_dbConfig))
            {
                BuildReportingDatabase(_dbConfig);
            }
        }

        #endregion

        #region GetConnectionFromPool
        /// <summary>
        /// Each call builds and opens a new connection; any reuse comes from the SqlClient pool,
        /// keyed by the connection string.
        /// </summary>
        protected override IDbConnection GetConnectionFromPool(string _connectionString)
        {
            IDbConnection conn = ConstructConnection(_connectionString);
            conn.Open();
            return conn;
        }
        #endregion

        #region ReleaseConnection
        /// <summary>
        /// Null is ignored; otherwise the connection is closed and disposed, so callers must not
        /// use it afterwards.
        /// </summary>
        public override void ReleaseConnection(IDbConnection _connection)
        {
            if (_connection == null)
            {
                return;
            }

            _connection.Close();
            _connection.Dispose();
            return;

        }
        #endregion

    }
}
