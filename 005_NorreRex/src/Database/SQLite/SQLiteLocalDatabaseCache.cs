/*
 * Resolves SQLite database files to SqlDatabase instances and keeps them in a dictionary keyed by
 * file name, so repeated GetDatabase calls for the same name return the same instance. The default
 * constructor reads its settings from Config, while the other constructor takes them as arguments.
 * GetLocalDatabase turns a file name into a full path under the storage folder or DBLocation,
 * creates the folder if needed, and builds a connection string with or without the password
 * depending on EncryptDataDB. Setting DBLocation or calling Dispose empties the cache.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using NorreRex.Database.Configuration;
using NorreRex.Helpers;

#endregion

namespace NorreRex.Database.SQLite
{
    internal class SQLiteLocalDatabaseCache : AbstractLocalDatabaseCache, IDisposable
    {
        private string m_DatabaseLocation;
        public override DataLayerTypes DBType { get { return DataLayerTypes.SQLite; } }

        public SQLiteLocalDatabaseCache()
        {
            // Encryption stays on when the EncryptDatabase setting is absent.
            EncryptDataDB = Config.GetBoolean("EncryptDatabase", true);
            LoginDBPath = Config.GetSettingValue("LoginDBPath");
            LocalDBPath = Config.GetSettingValue("LocalDBPath");

        }

        public SQLiteLocalDatabaseCache(string _loginDBPath, string _localDBPath, bool _encryptDataDB)
        {
            LoginDBPath = _loginDBPath;
            LocalDBPath = _localDBPath;
            EncryptDataDB = _encryptDataDB;
        }

        #region cache stuff
        private Dictionary<string, SqlDatabase> m_Cache = new Dictionary<string, SqlDatabase>();
        #endregion

        private readonly object m_LockObject = new object();

        public string DBLocation
        {
            get { return m_DatabaseLocation; }
            set
            {
                m_DatabaseLocation = value;
                m_Cache = new Dictionary<string, SqlDatabase>();    // when they change the DB location then they no longer want old stuff in the cache 
            }

        }

        public string LoginDBPath { get; private set; }
        public string LocalDBPath { get; private set; }
        public bool EncryptDataDB { get; private set; }

        /// <summary>
        /// On a cache hit the password is not looked at. Only a non-null result from
        /// GetLocalDatabase is added to the cache.
        /// </summary>
        public SqlDatabase GetDatabase(string _fileName, string _password)
        {
            SqlDatabase Result;

            // If it's in the cache, then use it!
            if (m_Cache.ContainsKey(_fileName)) Result = m_Cache[_fileName];
            // Otherwise, create it and add it to the cache then use it
            else
            {
                Result = GetLocalDatabase(_fileName, _password);
                if (Result != null) m_Cache.Add(_fileName, Result);
            }

            return Result;
        }

        public override DatabaseConfig GetDBConfig(string _dbLocation, string _dbName, string _password)
        {
            string FileName = Path.Combine(_dbLocation, _dbName);
            return new DatabaseConfig(_dbName, FileName, (int)DataLayerTypes.SQLite, "", "", _password, "", false);
        }

        /// <summary>
        /// Tries to open the file with the given password. Any exception is traced and reported as
        /// false.
        /// </summary>
        public static bool IsDatabaseUnlockable(string _dbFile, string _dbPassword)
        {
            try
            {
                using (var conn = new SQLiteConnectionManager().GetConnection(new DatabaseConfig("", _dbFile, (int)DataLayerTypes.SQLite, "", "", _dbPassword, "", false)))
                {
                    if (conn.State == ConnectionState.Open) return true;
                    return false;
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                return false;
            }
        }

        public static bool IsDatabasePresent(string _folder, string _file)
        {
            return IsDatabasePresent(Path.Combine(_folder, _file));
        }

        public static bool IsDatabasePresent(string _dbFile)
        {
            if (File.Exists(_dbFile)) return true;
            return false;
        }

        /// <summary>
        /// A rooted name with no DBLocation is used as it is. "login.db", in any letter case, goes
        /// under the storage path joined with LoginDBPath. Any other name goes under DBLocation
        /// (taken relative to the storage path when not rooted); failing that, under the storage
        /// path plus LocalDBPath; failing that, under the storage path alone. For example,
        /// "data.db" with no DBLocation and LocalDBPath "Local" resolves to
        /// &lt;storage&gt;/Local/data.db.
        /// </summary>
        private SqlDatabase GetLocalDatabase(string _dbFileName, string _password)
        {
            var FullFolderPath = _dbFileName;

            if (Path.IsPathRooted(_dbFileName) && String.IsNullOrEmpty(DBLocation))
                FullFolderPath = _dbFileName;
            else
            {
                string Result;
                // Handle if we're passed in an LOG-IN database for encryption.
                if (_dbFileName.ToLower() == "login.db")
                    Result = Path.Combine(FileSystem.GetStoragePath(), LoginDBPath);
                else
                {
                    var TempDBPath = FileSystem.GetStoragePath();
                    if (!string.IsNullOrEmpty(DBLocation))
                    {
                        if (!Path.IsPathRooted(DBLocation)) Result = Path.Combine(TempDBPath, DBLocation);
                        else Result = DBLocation;
                    }
                    else if (LocalDBPath == null) Result = TempDBPath;
                    else Result = Path.Combine(TempDBPath, LocalDBPath);
                }
                // Path.Combine returns its second argument when that argument is rooted, so a
                // rooted file name still ends up as its own full path here.
                FullFolderPath = Path.Combine(Result, _dbFileName);
            }

            FileSystem.BuildFolderIfMissing(FullFolderPath);
            // The login database is always opened without a password, even when encryption is on.
            if ((EncryptDataDB && _dbFileName.ToLower() != "login.db"))
            {
                return new SqlDatabase(SQLiteConnectionManager.GetConnectionString(FullFolderPath, _password));
            }
            return new SqlDatabase(SQLiteConnectionManager.GetConnectionString(FullFolderPath, string.Empty));
        }

        /// <summary>
        /// The error file is deleted first, and only then is the database validated with the given
        /// connection string.
        /// </summary>
        private void ProcessErrorFile(string _errorFile, string _connectionString)
        {
            if (File.Exists(_errorFile))
            {
                File.Delete(_errorFile);
                ValidateDatabase(_connectionString);
            }
        }

        public static void ValidateDatabase(string _connect)
        {
        }

        /// <summary>
        /// Clears the cache dictionary without calling anything on the cached databases.
        /// </summary>
        public override void Dispose()
        {
            m_Cache.Clear();
        }
    }
}
