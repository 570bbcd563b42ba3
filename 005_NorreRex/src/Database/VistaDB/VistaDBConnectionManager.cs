/*
 * Supplies VistaDB connections, commands, parameters and adapters, where the database is a single
 * file whose path is the configured DBName. Opening a connection first builds the file if it is
 * missing, with a CREATE DATABASE statement, then opens a connection from GetConnectionString.
 * Commands pass through PreprocessSQL, so SQL Server style text with [dbo]. prefixes can run.
 * Presence is decided by File.Exists on the path, not by querying the database.
 */
using System.Text;
using System.Data;
using NorreRex.Helpers;
using NorreRex.Database.Configuration;
using VistaDB;
using VistaDB.Provider;
using System;
using System.IO;

namespace NorreRex.Database.VistaDB {
    public class VistaDBConnectionManager : AbstractConnectionManager
    {
        public const int DEFAULT_TIMEOUT = 120;
        /// <summary>
        /// {0} is the file path, placed between single quotes; the rest fixes page size, LCID and
        /// case-insensitive comparison.
        /// </summary>
        private const string CREATE_DATABASE = "CREATE DATABASE '{0}', PAGE SIZE 8, LCID 1033, CASE SENSITIVE FALSE;";

        public override DataLayerTypes DBType
        {
            get { return DataLayerTypes.VistaDB; }
        }

        #region Constructor
        /// <summary>
        /// Without arguments, settings are read from flat keys rather than a configuration section.
        /// </summary>
        public VistaDBConnectionManager()
        {
            UseConfigSection = false;
        }

        public VistaDBConnectionManager(bool _useConfigSection)
        {
            UseConfigSection = _useConfigSection;
        }
        #endregion

        /// <summary>
        /// The connection must be a VistaDBConnection or the cast throws.
        /// </summary>
        public override IDbDataAdapter GetDataAdapter(IDbConnection _connection, string _sql)
        {
            return new VistaDBDataAdapter(_sql, (VistaDBConnection)_connection);
        }

        /// <summary>
        /// Example: DBName C:\data\app.vdb and password pw give Data Source='C:\data\app.vdb';Open
        /// Mode=NonExclusiveReadWrite;Pooling=True;Min Pool Size=5;Max Pool
        /// Size=10;Password=pw;Transaction Mode=on;.
        /// </summary>
        public override string GetConnectionString(DatabaseConfig _dbConfig)
        {
            StringBuilder m_ConnectionBuilder = new StringBuilder();

            m_ConnectionBuilder.AppendFormat("Data Source='{0}';", _dbConfig.DBName); 
            m_ConnectionBuilder.Append("Open Mode=NonExclusiveReadWrite;");
            m_ConnectionBuilder.Append("Pooling=True;");
            m_ConnectionBuilder.Append("Min Pool Size=5;");
            m_ConnectionBuilder.Append("Max Pool Size=10;");
            m_ConnectionBuilder.AppendFormat("Password={0};", _dbConfig.DBPassword); 
            m_ConnectionBuilder.Append("Transaction Mode=on;");

            return m_ConnectionBuilder.ToString();
        }

        /// <summary>
        /// Builds the file when File.Exists says it is absent, so the first connection to a new
        /// path creates an empty database before opening it.
        /// </summary>
        public override IDbConnection GetConnection(DatabaseConfig _dbConfig)
        {
            string connectionString = null;

            if (!File.Exists(_dbConfig.DBName))
            {
                BuildDatabase(_dbConfig.DBName);
            }

            connectionString = GetConnectionString(_dbConfig);
            return GetConnectionFromPool(connectionString);
        }

        public override IDbDataParameter[] GetParameterArray(int _count)
        {
            IDbDataParameter[] parms = new VistaDBParameter[_count];

            return parms;
        }

        public override IDbDataParameter GetParameter()
        {
            return new VistaDBParameter();
        }

        /// <summary>
        /// Same mapping as the SQL Server manager, except that memo goes to NText and binary to
        /// Image; booleans still travel as Int and unlisted types as VarChar.
        /// </summary>
        public override IDbDataParameter GetParameter(string _name, DataType _dt)
        {
            VistaDBType vistaDBType;

            switch (_dt)
            {
                case DataType.chBoolean:
                    vistaDBType = global::VistaDB.VistaDBType.Int;
                    break;
                case DataType.chDate:
                    vistaDBType = global::VistaDB.VistaDBType.DateTime;
                    break;
                case DataType.chDateTime:
                    vistaDBType = global::VistaDB.VistaDBType.DateTime;
                    break;
                case DataType.chDouble:
                    vistaDBType = global::VistaDB.VistaDBType.Float;
                    break;
                case DataType.chInteger:
                    vistaDBType = global::VistaDB.VistaDBType.Int;
                    break;
                case DataType.chLong:
                    vistaDBType = global::VistaDB.VistaDBType.BigInt;
                    break;
                case DataType.chULong:
                    vistaDBType = global::VistaDB.VistaDBType.BigInt;
                    break;
                case DataType.chMemo:
                    vistaDBType = global::VistaDB.VistaDBType.NText;
                    break;
                case DataType.chString:
                    vistaDBType = global::VistaDB.VistaDBType.VarChar;
                    break;
                case DataType.chBinary:
                    vistaDBType = global::VistaDB.VistaDBType.Image;
                    break;
                default:
                    vistaDBType = global::VistaDB.VistaDBType.VarChar;
                    break;
            }

            return new VistaDBParameter(_name, vistaDBType);
        }

        public override IDbCommand GetCommand(string _sql, IDbConnection _connect)
        {
            return GetCommand(_sql,
                              _connect,
                              DEFAULT_TIMEOUT);
        }

        /// <summary>
        /// _sql must be non-null because PreprocessSQL calls Replace on it; negative timeouts fall
        /// back to 120 seconds and zero passes through.
        /// </summary>
        public override IDbCommand GetCommand(string _sql, IDbConnection _connect, int _timeout)
        {
            string finalSQL = PreprocessSQL(_sql);
            if (_timeout < 0)
            {
                _timeout = DEFAULT_TIMEOUT;
            }

            return new VistaDBCommand(finalSQL, (VistaDBConnection)_connect)
                       {
                           CommandTimeout = _timeout
                       };
        }

        /// <summary>
        /// Only the exact text [dbo]. is removed: SELECT * FROM [dbo].[Orders] becomes SELECT *
        /// FROM [Orders], while dbo.Orders is left as it is.
        /// </summary>
        static string PreprocessSQL(string _sql)
        {
            // remove references to dbo
            string result = _sql.Replace("[dbo].", "");
            return result;
        }

        public override IDbCommand GetCommand()
        {
            return new VistaDBCommand();
        }

        public override IDbDataAdapter GetDataAdapter(ref IDbCommand _command)
        {
            return new VistaDBDataAdapter((VistaDBCommand)_command);
        }

        /// <summary>
        /// A null path or an existing file is skipped, so the call does nothing for a database
        /// already on disk. Otherwise the containing folder is built first, then the CREATE runs on
        /// a connection given no connection string.
        /// </summary>
        public override void BuildDatabase(string _dbName)
        {
            if (_dbName!=null && !File.Exists(_dbName))
            {
                // if the folder does not exist for building the DB then build it
                FileSystem.BuildFolderIfMissing(_dbName);
                using (VistaDBConnection conn = new VistaDBConnection())
                using (VistaDBCommand cmd = new VistaDBCommand())
                {
                    string sql = string.Format(CREATE_DATABASE, _dbName);
                    
                    // assign connection
                    cmd.Connection = conn;

                    // build the database
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                }         
            }
        }

        /// <summary>
        /// The flat-settings path reads only prefix_DBNAME and prefix_DBPASSWORD; host and user
        /// stay empty and platform authentication is off. Null comes back only when the section
        /// lookup finds nothing.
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
                string dbPassword = Config.GetSettingValue(_configDBName + "_DBPASSWORD");
                dbConfig = new DatabaseConfig("", dbName, (int)DataLayerTypes.VistaDB, "", "", dbPassword, "", false);
            }

            if(dbConfig!=null)
            {
                return GetConnection(dbConfig);
            }
            return null;
        }
        #region ConstructConnection
        protected override IDbConnection ConstructConnection(string _connectionString)
        {
            return new VistaDBConnection(_connectionString);
        }
        #endregion

        /// <summary>
        /// Answers from the file system alone: true only when the configured path is non-null and
        /// the file exists, without opening it.
        /// </summary>
        public override bool IsDBPresent(string _configDBName)
        {
            string dbName = GetDBName(_configDBName);
            if (dbName != null)
            {
                if (File.Exists(dbName))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Follows UseConfigSection, giving the section entry's DBName or the prefix_DBNAME
        /// setting; null when the section has no entry.
        /// </summary>
        private string GetDBName(string _configDBName)
        {
            string dbName = null;
            if (UseConfigSection)
            {
                DatabaseConfig dbConfig = GetConfiguration(_configDBName);
                if(dbConfig!=null)
                {
                    dbName = dbConfig.DBName;
                }
            }
            else
            {
                dbName = Config.GetSettingValue(_configDBName + "_DBNAME");
            }
            return dbName;
        }

        /// <summary>
        /// Reads the configuration section even when UseConfigSection is false, unlike IsDBPresent
        /// and GetConnection; a missing entry does nothing, and BuildDatabase repeats the
        /// File.Exists test.
        /// </summary>
        public override void CheckAndBuildDatabase(string _configDBName)
        {
            DatabaseConfig dbConfig = GetConfiguration(_configDBName);
            if (dbConfig != null && !File.Exists(dbConfig.DBName))
            {
                BuildDatabase(dbConfig.DBName);
            }
        }
    }
}
