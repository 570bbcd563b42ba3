using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Data.SqlServerCe;
using NorreRex.Database.Configuration;
using NorreRex.Helpers;

namespace NorreRex.Database.SQLServerCe
{
    /// <summary>
    /// Database client for a local database.
    /// </summary>
    internal class SQLServerCeLocalDatabaseCache : AbstractLocalDatabaseCache
    {
        /// <summary>
        /// Set through DBLocation, which also empties the cache.
        /// </summary>
        private string m_DatabaseLocation;
        /// <summary>
        /// Gets the DB type.
        /// </summary>
        /// <value>The DB type.</value>
        public override DataLayerTypes DBType
        {
            get { return DataLayerTypes.SQLServerCe; }
        }
        /// <summary>
        /// Contains the databases that are open.
        /// </summary>
        private Dictionary<string, SqlDatabase> m_Cache = new Dictionary<string, SqlDatabase>();
        /// <summary>
        /// Lock object.
        /// </summary>
        private readonly Object m_LockObject = new Object();

        /// <summary>
        /// Default Constructor
        /// </summary>
        public SQLServerCeLocalDatabaseCache()
        {
            // Encryption is on by default when the setting is missing.
            EncryptDataDB = Config.GetBoolean("EncryptDatabase", true);    
            LoginDBPath = Config.GetSettingValue("LoginDBPath");
            LocalDBPath = Config.GetSettingValue("LocalDBPath");
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public SQLServerCeLocalDatabaseCache(string _loginDBPath, string _localDBPath, bool _encryptDataDB)
        {
            EncryptDataDB = _encryptDataDB;
            LoginDBPath = _loginDBPath;
            LocalDBPath = _localDBPath;
        }

        /// <summary>
        /// DBLocation to store the database file in.
        /// </summary>
        public string DBLocation
        {
            get { return m_DatabaseLocation; }
            set
            {
                m_DatabaseLocation = value;
                // A new location makes the cached entries point to old paths, so the cache is
                // replaced.
                m_Cache = new Dictionary<string, SqlDatabase>();
            }
        }

        /// <summary>
        /// Gets the login DB path.
        /// </summary>
        /// <value>The login DB path.</value>
        public string LoginDBPath { get; private set; }
        /// <summary>
        /// Gets the local DB path.
        /// </summary>
        /// <value>The local DB path.</value>
        public string LocalDBPath { get; private set; }

        /// <summary>
        /// When true, every file except login.sdf gets a connection string that carries the
        /// password.
        /// </summary>
        public bool EncryptDataDB { get; private set; }

        /// <summary>
        /// Returns a local database.
        /// </summary>
        /// <param name="_fileName"></param>
        /// <param name="_password"></param>
        /// <returns></returns>
        public SqlDatabase GetDatabase(string _fileName, string _password)
        {
            SqlDatabase result;
            // Keyed by the file name as given, so a different password for a cached name still
            // returns the first entry; m_LockObject is not taken here.
            if (m_Cache.ContainsKey(_fileName))
            {
                result = m_Cache[_fileName];
            }
            else
            {
                result = GetLocalDatabase(_fileName, _password);
                if (result != null)
                {
                    // Only non-null results are cached.
                    m_Cache.Add(_fileName, result);
                }
            }

            return result;
        }

        /// <summary>
        /// Determines whether [is database present] [the specified _folder].
        /// </summary>
        /// <param name="_dbFile">The db file.</param>
        /// <param name="_dbPassword">The DB password.</param>
        /// <returns>
        /// 	<c>true</c> if [is database unlockable] [the specified _DB file]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsDatabaseUnlockable(string _dbFile, string _dbPassword)
        {
            try
            {
                var connManager = new SQLServerCeConnectionManager();
                using (var connect =
                    connManager.GetConnection(new DatabaseConfig(String.Empty, _dbFile, (int)DataLayerTypes.SQLServerCe, String.Empty, String.Empty, _dbPassword, String.Empty, false)))
                {
                    // Returns true only if the pool hands back an open connection; any failure to
                    // open, including a wrong password, is logged and returns false.
                    if (connect.State == ConnectionState.Open)
                    {
                        return true;
                    }

                    return false;
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// Determines whether [is database present] [the specified _folder].
        /// </summary>
        /// <param name="_folder">The _folder.</param>
        /// <param name="_file">The _file.</param>
        /// <returns>
        /// 	<c>true</c> if [is database present] [the specified _folder]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsDatabasePresent(string _folder, string _file)
        {
            return IsDatabasePresent(Path.Combine(_folder, _file));
        }

        /// <summary>
        /// Determines whether [is database present] [the specified _DB file].
        /// </summary>
        /// <param name="_dbFile">The _DB file.</param>
        /// <returns>
        /// 	<c>true</c> if [is database present] [the specified _DB file]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsDatabasePresent(string _dbFile)
        {
            if (File.Exists(_dbFile))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// If DB is not present, create a new one.
        /// </summary>
        /// <param name="_dbFileName">Name of the _DB file.</param>
        /// <param name="_password">The _password.</param>
        /// <returns></returns>
        private SqlDatabase GetLocalDatabase(string _dbFileName, string _password)
        {
            string dbFile, errorFile, dbDir;

            // A full path is used as it is only when no DBLocation is set; otherwise it goes
            // through the folder rules below.
            if (Path.IsPathRooted(_dbFileName) && String.IsNullOrEmpty(DBLocation))
            {
                dbFile = _dbFileName;
            } 
            else 
            {
                // The login file is matched in any case and always sits under LoginDBPath in
                // storage.
                if (_dbFileName.ToLower() == "login.sdf")
                {
                    dbDir = Path.Combine(FileSystem.GetStoragePath(), LoginDBPath);
                }
                else
                {
                    var baseDBPath = FileSystem.GetStoragePath();

                    if (!String.IsNullOrEmpty(DBLocation))
                    {
                        // A relative DBLocation is resolved under the storage path, e.g. "data"
                        // becomes storage\data.
                        if (!Path.IsPathRooted(DBLocation))
                        {
                            dbDir = Path.Combine(baseDBPath, DBLocation);
                        }
                        else
                        {
                            dbDir = DBLocation;
                        }
                    }
                    else
                    {
                        // With no LocalDBPath setting, files go straight into the storage root.
                        if (LocalDBPath == null)
                        {
                            dbDir = baseDBPath;
                        }
                        else
                        {
                            dbDir = Path.Combine(baseDBPath, LocalDBPath);
                        }
                    }
                }

                // Path.Combine keeps a rooted _dbFileName as it is and ignores dbDir.
                dbFile = Path.Combine(dbDir, _dbFileName);
            }

            // Build a folder for this if it does not already Exist
            FileSystem.BuildFolderIfMissing(dbFile);

            // Build the DB if it does not exist.
            if (!File.Exists(dbFile))
            {
                string connectionString;
                if (_dbFileName.ToLower() == @"login.sdf")
                {
                    // The login file is created without a password or encryption, and failures
                    // here are not caught.
                    var engine = new SqlCeEngine(string.Format("Data Source =\"{0}\"; LCID=1033;", dbFile));
                    engine.CreateDatabase();
                    engine.Dispose();
                }
                else
                {
                    // A password makes the new file encrypted; without one it is created in plain
                    // form.
                    if (_password != null)
                    {
                        connectionString = @"Data Source = ""{0}""; LCID=1033; Password = {1}; encrypt database=TRUE";
                        connectionString = string.Format(connectionString, dbFile, _password);
                    }
                    else
                    {
                        connectionString = @"Data Source =""{0}""; LCID=1033;";
                        connectionString = string.Format(connectionString, dbFile);
                    }

                    try
                    {
                        var engine = new SqlCeEngine(connectionString);
                        engine.CreateDatabase();
                        engine.Dispose();
                    }
                    catch (Exception _ex)
                    {
                        // Creation errors are only logged, so a later open of the missing file is
                        // where the failure shows.
                        TraceFileHelper.Exception(_ex);
                    }
                }
            }

            // Test for Extra's
            errorFile = _dbFileName.ToLower() + ".error";

            // Login.sdf is never encrypted.
            if (EncryptDataDB && _dbFileName.ToLower() != @"login.sdf")
            {
                // Encrypt database 
                var connectionString = string.Format("Data Source=\"{0}\"; LCID=1033;Max Database Size=2048; password={1}",
                                                 dbFile, _password);

                // Any pending repair runs before the database object is handed out.
                ProcessErrorFile(errorFile, connectionString);

                return new SqlDatabase(connectionString);
            }

            // We are not encrypting
            var nonEncryptedConnectionString = string.Format("Data Source=\"{0}\"; LCID=1033;Max Database Size=2048",
                                                       dbFile);

            ProcessErrorFile(errorFile, nonEncryptedConnectionString);

            return new SqlDatabase(nonEncryptedConnectionString);
        }

        /// <summary>
        /// Processes the error file.
        /// </summary>
        /// <param name="_errorFile">The _error file.</param>
        /// <param name="_connectionString">The _connection string.</param>
        private void ProcessErrorFile(string _errorFile, string _connectionString)
        {
            if (File.Exists(_errorFile))
            {
                // The marker is deleted before the repair, so a failed repair is not tried again
                // on the next open.
                File.Delete(_errorFile);
                ValidateDatabase(_connectionString);
            }
        }

        /// <summary>
        /// Validates the locally stored database
        /// </summary>
        /// <param name="_connect"></param>
        public static void ValidateDatabase(string _connect)
        {
            try
            {
                using (var engine = new SqlCeEngine(_connect))
                {
                    // RecoverCorruptedRows keeps what can be read; failures are only logged.
                    engine.Repair(null, RepairOption.RecoverCorruptedRows);
                }

            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
        }

        /// <summary>
        /// Gets the DB config.
        /// </summary>
        /// <param name="_dbLocation">The _DB location.</param>
        /// <param name="_dbName">Name of the _DB.</param>
        /// <param name="_password">The _password.</param>
        /// <returns></returns>
        public override DatabaseConfig GetDBConfig(String _dbLocation, String _dbName, String _password)
        {
           var dbFile = Path.Combine(_dbLocation, _dbName);
           return new DatabaseConfig(_dbName, dbFile, (int)DataLayerTypes.SQLServerCe, String.Empty, String.Empty, _password, String.Empty, false);
        }

        /// <summary>
        /// Closes all cached connections.
        /// </summary>
        public override void Dispose()
        {
            // Only the cached entries are dropped; whether their connections close depends on
            // SqlDatabase, which this method does not call.
            m_Cache.Clear();
        }
    }
}
