/*
 * Provides the SQLite side of the connection manager, built on Mono.Data.Sqlite. Connection
 * strings come from LocalDatabaseCache. Connections come from the base pool, which calls
 * ConstructConnection; that method moves any password out of the string and applies it through
 * SetPassword. Commands are built after preprocessSQL strips SQL Server syntax, with a timeout
 * applied. The name-based overloads first resolve a DatabaseConfig through GetConfiguration, and
 * the config's DBName is treated as a file path for creating and checking database files.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using NorreRex.Database.Configuration;
using NorreRex.Helpers;
using Mono.Data.Sqlite;

namespace NorreRex.Database.SQLite
{
    internal class SQLiteConnectionManager : AbstractConnectionManager
    {
        /// <summary>
        /// Both formats feed the static GetConnectionString. The trailing ';' after the password
        /// matters, because the ConstructConnection regex only matches "Password=...;".
        /// </summary>
        private const string CONNECTION_STRING = "Data Source={0}";
        private const string CONNECTION_STRING_ENCRYPTED = "Data Source={0};Password={1};";

        /// <summary>
        /// Timeout in seconds for commands built without a timeout or with a negative one. It is
        /// public and static, so a change applies to every later command.
        /// </summary>
        public static int DEFAULT_TIMEOUT = 120;
        protected object m_sqlLiteLock = new object();
        private const string CREATE_DATABASE = "CREATE DATABASE '{0}', PAGE SIZE 8, LCID 1033, CASE SENSITIVE FALSE;";

        #region Public Properties

        public SQLiteLocalDatabaseCache LocalDatabaseCache { get; internal set; }

        public override DataLayerTypes DBType {
            get { return DataLayerTypes.SQLite; }
        }

        #endregion

        #region Construction

        /// <summary>
        /// Only this constructor turns off UseConfigSection; the cache-taking constructor keeps
        /// whatever value the base sets.
        /// </summary>
        public SQLiteConnectionManager()
        {
            UseConfigSection = false;

            LocalDatabaseCache = new SQLiteLocalDatabaseCache();
        }

        /// <summary>
        /// The given cache serves every GetConnectionString call, so it must not be null.
        /// </summary>
        public SQLiteConnectionManager(SQLiteLocalDatabaseCache _localDatabaseCache)
        {
            LocalDatabaseCache = _localDatabaseCache;
        }

        #endregion


        #region Overridden Implementation

        public override IDbDataAdapter GetDataAdapter(IDbConnection _connection, String _sql)
        {
            return new SqliteDataAdapter(_sql, (SqliteConnection) _connection);
        }

        /// <summary>
        /// The connection string is taken from the cache entry for the config's DBName and
        /// DBPassword.
        /// </summary>
        public override string GetConnectionString(DatabaseConfig _dbConfig)
        {
            if( _dbConfig == null)
                TraceFileHelper.Warning( "null config" );
            return LocalDatabaseCache.GetDatabase(_dbConfig.DBName, _dbConfig.DBPassword).ConnectionString;
        }

		/// <summary>
		/// GetConnectionString runs outside the try, so its exceptions reach the caller unchanged.
		/// Pool failures are written to the trace file and replaced by a generic "Connection Error"
		/// exception.
		/// </summary>
		public override IDbConnection GetConnection(DatabaseConfig _dbConfig)
        {
            var _connectionString = GetConnectionString(_dbConfig);
            
            try
            {
                return GetConnectionFromPool(_connectionString);
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
                throw new Exception("Connection Error");
            }
        }

        /// <summary>
        /// For "Data Source=a.db;Password=xyz;" the match starts at "Password", so the connection
        /// opens with "Data Source=a.db;" and then SetPassword("xyz") is called. Anything after the
        /// password is dropped. A password with no trailing ';' does not match, and the whole
        /// string is passed through unchanged.
        /// </summary>
        protected override IDbConnection ConstructConnection(String _connectionString)
        {
            var _pwdRegex = new Regex("Password=(?<pwd>[^;]+);", RegexOptions.None);
            Match _pwdMatch = _pwdRegex.Match(_connectionString);
            if (_pwdMatch.Success)
            {
                var _sqlCon = new SqliteConnection(_connectionString.Substring(0, _pwdMatch.Index));
                _sqlCon.SetPassword(_pwdMatch.Result("${pwd}"));
                return _sqlCon;
            }
            return new SqliteConnection(_connectionString);
        }

        /// <summary>
        /// Every slot starts out null; callers must fill each one, for example through
        /// GetParameter.
        /// </summary>
        public override IDbDataParameter[] GetParameterArray(int count)
        {
            IDbDataParameter[] parameters = new SqliteParameter[count];

            return parameters;
        }

        public override IDbDataParameter GetParameter()
        {
            return new SqliteParameter();
        }

        /// <summary>
        /// chBoolean maps to Int16, so booleans travel as integers. chDate and chDateTime both map
        /// to DateTime, and any unlisted type falls back to String.
        /// </summary>
        public override IDbDataParameter GetParameter(string name, DataType dt)
        {
            DbType dbType;

            switch (dt)
            {
                case DataType.chBoolean:
                    dbType = DbType.Int16;
                    break;
                case DataType.chDate:
                    dbType = DbType.DateTime;
                    break;
                case DataType.chDateTime:
                    dbType = DbType.DateTime;
                    break;
                case DataType.chDouble:
                    dbType = DbType.Double;
                    break;
                case DataType.chInteger:
                    dbType = DbType.Int32;
                    break;
                case DataType.chLong:
                    dbType = DbType.Int64;
                    break;
                case DataType.chULong:
                    dbType = DbType.UInt64;
                    break;
                    
                case DataType.chMemo:
                    dbType = DbType.String;
                    break;
                case DataType.chString:
                    dbType = DbType.String;
                    break;
                case DataType.chBinary:
                    dbType = DbType.Binary;
                    break;
                default:
                    dbType = DbType.String;
                    break;
            }

            return new SqliteParameter(name, dbType);
        }

        public override IDbCommand GetCommand(String _sql, IDbConnection _connect)
        {
            return GetCommand(_sql, _connect, DEFAULT_TIMEOUT);
        }

		/// <summary>
		/// Only negative timeouts are replaced, so 0 is passed to CommandTimeout unchanged. The
		/// connection must be a SqliteConnection, or the cast throws.
		/// </summary>
		public override IDbCommand GetCommand(String _sql, IDbConnection _connect, int _timeout) {
			String processedSQL = preprocessSQL(_sql);

			if (_timeout < 0) {
				_timeout = DEFAULT_TIMEOUT;
			}

			var _command = new SqliteCommand(processedSQL, (SqliteConnection) _connect);
			_command.CommandTimeout = _timeout;
			return _command;
		}

		/// <summary>
		/// Drops every "[dbo]." so that SQL Server-style names work in SQLite: "[dbo].Users"
		/// becomes "Users". SQL Server-only clauses go too: NONCLUSTERED/CLUSTERED, "WITH (...)"
		/// options and hints, "ON [PRIMARY]"; CREATE STATISTICS becomes ANALYZE of its table.
		/// </summary>
		private static String preprocessSQL(String sql) {
            sql = sql.Replace("[dbo].", "");
            // The order is needed because "[dbo]." is removed first. For example, "CREATE
            // STATISTICS st ON [dbo].Users (Id)" becomes "...ON Users (Id)"; this line leaves it
            // alone because it is not "ON [PRIMARY]"; the next step gives "ANALYZE Users". The
            // "[dbo]." removal is case-sensitive.
            sql = SQL_SERVER_ONLY.Replace(sql, "");
            return CREATE_STATISTICS.Replace(sql, "ANALYZE $1");
        }

        /// <summary>
        /// Case-insensitive and applied anywhere in the statement text. "WITH (...)" is only
        /// removed when the parentheses contain no nested parentheses.
        /// </summary>
        private static readonly Regex SQL_SERVER_ONLY = new Regex(@"\b(NON)?CLUSTERED\b|\bWITH\s*\([^()]*\)|\bON\s+\[PRIMARY\]", RegexOptions.IgnoreCase);
        /// <summary>
        /// Captures the table name up to whitespace or '('. The column list must not contain nested
        /// parentheses, or nothing matches.
        /// </summary>
        private static readonly Regex CREATE_STATISTICS = new Regex(@"\bCREATE\s+STATISTICS\s+\S+\s+ON\s+([^\s(]+)\s*\([^()]*\)", RegexOptions.IgnoreCase);

        public override IDbCommand GetCommand()
        {
            return new SqliteCommand();
        }

        /// <summary>
        /// The command must be a SqliteCommand, or the cast throws.
        /// </summary>
        public override IDbDataAdapter GetDataAdapter(ref IDbCommand command)
        {
            return new SqliteDataAdapter((SqliteCommand) command);
        }

        public override IDbConnection GetConnection(String _configDBName)
        {
            return GetConnection(GetConfiguration(_configDBName));
        }

        public override Boolean IsDBPresent(String _configDBName)
        {
            return IsDBPresent(GetConfiguration(_configDBName));
        }

        public override void BuildDatabase(String _configDBName)
        {
            BuildDatabase(GetConfiguration(_configDBName));
        }

        public override void CheckAndBuildDatabase(String _configDBName)
        {
            CheckAndBuildDatabase(GetConfiguration(_configDBName));
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// A null config or a null DBName does nothing. Otherwise the file's directory is created
        /// if missing, then an empty database file is created if none exists, so repeated calls
        /// leave an existing file alone.
        /// </summary>
        public void BuildDatabase(DatabaseConfig _dbConfig)
        {
            if (_dbConfig != null && _dbConfig.DBName != null)
            {
				//Create the folders if they do not exist
				string path = System.IO.Path.GetDirectoryName(_dbConfig.DBName);//Remove the filename, leaving the directory
				if( !System.IO.Directory.Exists( path ) )
					System.IO.Directory.CreateDirectory( path );//Make the directory if it doesn't exist
				
				if ( !System.IO.File.Exists(_dbConfig.DBName)) {
					SqliteConnection.CreateFile(_dbConfig.DBName);
				}
			}
        }

        /// <summary>
        /// Returns false for a null config or a null DBName; otherwise it reports whether the file
        /// exists.
        /// </summary>
        public Boolean IsDBPresent(DatabaseConfig _dbConfig)
        {
            Boolean _return = false;

            if (_dbConfig != null && _dbConfig.DBName != null)
            {
                String _filename = _dbConfig.DBName;
                if (_filename != null)
                {
                    if (System.IO.File.Exists(_filename)) _return = true;
                    else _return = false;
                }
            }

            return _return;
        }

        /// <summary>
        /// Builds only when the file is missing; BuildDatabase checks the directory and file again
        /// itself.
        /// </summary>
        public void CheckAndBuildDatabase(DatabaseConfig _dbConfig)
        {
            if (_dbConfig != null)
            {
                if (System.IO.File.Exists(_dbConfig.DBName) == false)
                {
                    BuildDatabase(_dbConfig);
                }
            }
        }

        #endregion

        #region Factory Methods

        /// <summary>
        /// The file name is logged to the trace file. A null or empty password gives "Data
        /// Source=db.sqlite" for "db.sqlite". Any other password is written as
        /// EncryptionHelper.Get64KeyHash of it, so the connection string carries the hash, not the
        /// password typed in.
        /// </summary>
        public static String GetConnectionString(String _fileName, String _password)
        {
            TraceFileHelper.Info(_fileName);

            if (String.IsNullOrEmpty(_password))
            {
                return String.Format(CONNECTION_STRING, _fileName);
            }

            return String.Format(CONNECTION_STRING_ENCRYPTED, _fileName, EncryptionHelper.Get64KeyHash(_password));
        }

		protected override IDbConnection GetConnectionFromPool(string _connectionString) {
			return base.GetConnectionFromPool(_connectionString);
		}

		public override void ReleaseConnection(IDbConnection _connection) {
			base.ReleaseConnection(_connection);
		}

		#endregion
	}
}
