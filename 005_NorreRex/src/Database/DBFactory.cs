using System;
using System.Data;
using System.IO;

using NorreRex.Database.Configuration;
using NorreRex.Database.SQLite;
using NorreRex.Helpers;

using Mono.Data.Sqlite;
using SQLiteConnection=Mono.Data.Sqlite.SqliteConnection;
using SQLiteCommand=Mono.Data.Sqlite.SqliteCommand;


namespace NorreRex.Database
{
	/// <summary>
	/// DBFactory is a static class for common database interactions.
	/// </summary>
	public static class DBFactory
	{

	    /// <summary>
	    /// The path is built without an extension. IsDatabasePresent, DeleteDatabase and the unlock
	    /// check append the type's extension themselves.
	    /// </summary>
	    public static DatabaseConfig GetDBConfig(
	       string _dbLocation, string _dbName,
	       string _password, DataLayerTypes _type)
	    {
	        var _dBFile = Path.Combine(_dbLocation, _dbName);


	        var dbConfig = new DatabaseConfig(
	           _dbName, _dBFile, (int) _type,
	           "", "", _password, "", false);

	        return dbConfig;

	    }


    

		/// <summary>
		///  Returns whether a database file 'type' can be opened with the password given.
		/// </summary>
		/// <param name="_connectionManager">Specified connection manager.</param>
		/// <param name="_type">Type of database file.</param>
		/// <param name="_dbFile">Database file to test</param>
		/// <param name="_dbPassword">The password to use to test</param>
        /// <returns>True if unlockable, false if not.</returns>
		public static bool IsDatabaseUnlockable(
            AbstractConnectionManager _connectionManager,
            DataLayerTypes _type, 
            string _dbFile, 
            string _dbPassword)
		{
            try
            {
                // password checking
                var dbConfig = new DatabaseConfig("", _dbFile, (int)_type, "", "", _dbPassword, "", false);

                // The result is true only when the manager hands back an open connection. Any
                // failure, such as a wrong password or an unreadable file, is logged and reported
                // as false rather than thrown.
                using (IDbConnection cn = _connectionManager.GetConnection(dbConfig))
                {
                    if (cn.State == ConnectionState.Open)
                        return true;
                    else
                        return false;
                }
            }
            catch (Exception _e)
            {
                TraceFileHelper.Exception(_e);
                return false;
            }
		}


		/// <summary>
		///	Generic database unlock check
		/// </summary>
		/// <param name="_type">Type of database file.</param>
		/// <param name="_dbFile">Database file to test</param>
		/// <param name="_dbPassword">The password to use to test</param>
		public static bool IsDatabaseUnlockable(DataLayerTypes _type, string _dbFile, string _dbPassword)
		{
            AbstractConnectionManager _connectionManager = null;

            try
			{
				// password checking
                using (_connectionManager = GetConnectionManager(_type))
                {
                    // The extension is appended here, so callers pass the path without it. The
                    // other overload expects the full file name.
                    _dbFile += DBFactory.GetDataLayerExtension(_type);
                    return IsDatabaseUnlockable(_connectionManager, _type, _dbFile, _dbPassword);
                }
			}
            finally
            {
                if (_connectionManager != null)
                {
                    _connectionManager.Dispose();
                }
            }
		}


		/// <summary>
		///		Returns whether or not a database should use full path for file name.
		/// </summary>
		/// <param name="_type">Type of database.</param>
		public static bool UseFullPathForDatabase(DataLayerTypes _type)
		{
			// Any type not listed here, such as SQLServerCE, falls through and keeps true.
			bool usefullpath = true;
			switch (_type)
			{
				case DataLayerTypes.Unknown:
					usefullpath = false;
					break;
				case DataLayerTypes.SQLite:
					usefullpath = true;
					break;
				case DataLayerTypes.SQLServer:
					usefullpath = false;
					break;
			}

			return usefullpath;
		}

		/// <summary>
		///		Returns whether or not a database needs to have additional information in the table.
		/// </summary>
		/// <param name="_type">Type of database.</param>
		public static bool AddAdditionalInformationToDatabase(DataLayerTypes _type)
		{
			switch (_type)
			{
                case DataLayerTypes.Unknown:
                    return false;
                case DataLayerTypes.SQLite:
                    return true;
                
                // Every type except Unknown returns true.
                default:
                    return true;
			}
		}

		/// <summary>
		///		Confirms the database is in local path
		/// </summary>
		/// <param name="_type">Type of database.</param>
        /// <param name="_folder">Folder of database.</param>
		/// <param name="_file">Name of database</param>
        public static bool IsDatabasePresent(DataLayerTypes _type, string _folder, string _file)
		{
            string db = Path.Combine(_folder, _file);
		    return IsDatabasePresent(_type, db);
		}


        /// <summary>
        ///     Confirms the database is in local path
        /// </summary>
        /// <param name="_type">Type of database.</param>
        /// <param name="_dbFile">Full path to database.</param>
        public static bool IsDatabasePresent(DataLayerTypes _type, string _dbFile)
        {
            // Unknown and other unlisted types get an empty extension, so the path is checked
            // exactly as given.
            string DBExtension = GetDataLayerExtension(_type);

            if (File.Exists(_dbFile + DBExtension))
                return true;
            return false;
        }

		/// <summary>
		///		Finds creation time of a database
		/// </summary>
		/// <param name="_type">Database type.</param>
		/// <param name="_dbFile"></param>
		public static DateTime? GetDatabaseCreatedDateTime(DataLayerTypes _type, string _dbFile)
		{
			string DBExtension = GetDataLayerExtension(_type);

			if (File.Exists(_dbFile + DBExtension))
            {
                // The creation time is returned in UTC. Null means the file does not exist.
                return new FileInfo(_dbFile + DBExtension).CreationTimeUtc;
            }

		    return null;
		}

		/// <summary>
		///		Delete Database
		/// </summary>
		/// <param name="_type">Database type.</param>
		/// <param name="_dbFile"></param>
		public static void DeleteDatabase(DataLayerTypes _type, string _dbFile)
		{
			// A missing file is silently ignored, so deleting twice is harmless.
			if (IsDatabasePresent(_type, _dbFile))
			{
				string dbExtension = DBFactory.GetDataLayerExtension(_type);
				File.Delete(_dbFile + dbExtension);
			}
		}

		/// <summary>
		/// Deletes the login database.
		/// </summary>
		public static void DeleteLoginDatabase()
		{
			string datapath = Config.GetSettingValue("LoginDBPath");
			datapath = Path.Combine(FileSystem.GetStoragePath(), datapath);
			// The login file name is fixed per type, for example "login.db" for SQLite. For any
			// other type datapath becomes null and nothing is deleted.
			var type = (DataLayerTypes)Config.GetIntegerValue("DBType");

			switch (type)
			{
				case DataLayerTypes.SQLServerCe:
					datapath = Path.Combine(datapath, "login.sdf");
					break;
				case DataLayerTypes.SQLite:
					datapath = Path.Combine(datapath, "login.db");
					break;
				default:
					datapath = null;
					break;
			}

			if (datapath != null && File.Exists(datapath))
			{
				File.Delete(datapath);
			}
		}

		/// <summary>
		/// Gets the connection manager.
		/// </summary>
		/// <param name="_mLocalDatabaseCache">The local database cache.</param>
		/// <returns>AbstractConnectionManager.</returns>
		public static AbstractConnectionManager GetConnectionManager(AbstractLocalDatabaseCache _mLocalDatabaseCache)
		{
		    if (_mLocalDatabaseCache == null)
		    {
		        TraceFileHelper.Exception("GetConnectionManager LocalDatabaseCache is null.");
		        return null;
		    }

            var type = _mLocalDatabaseCache.DBType;

			switch (type)
			{
				case DataLayerTypes.SQLite:

                    using (var connection = new SQLiteConnection("Data Source=:memory:"))
                    using (var command = connection.CreateCommand())
                    {
                        connection.Open();
                        command.CommandText = "PRAGMA cipher_license = '<CIPHER_LICENSE_KEY>';";
                        command.ExecuteNonQuery();
                        connection.Close();
                    }

                        // The `as` cast gives null when the cache is not a
                        // SQLiteLocalDatabaseCache.
                        var connectionManagerMono = new NorreRex.Database.SQLite.SQLiteConnectionManager(_mLocalDatabaseCache as NorreRex.Database.SQLite.SQLiteLocalDatabaseCache);

					return connectionManagerMono;

				default:
					return null;
			}
		}

		/// <summary>
		/// Gets the connection manager.
		/// </summary>
		/// <param name="_type">The type.</param>
		/// <returns>AbstractConnectionManager.</returns>
		public static AbstractConnectionManager GetConnectionManager(DataLayerTypes _type)
		{
			switch (_type)
			{

				case DataLayerTypes.SQLite:
					return new SQLiteConnectionManager();

                // Every type other than SQLite yields null, so callers must check for null before
                // use.
                default:
					return null;
			}
		}


		/// <summary>
		/// Gets the local database cache instance.
		/// </summary>
		/// <param name="_type">The type.</param>
		/// <returns>AbstractLocalDatabaseCache.</returns>
        public static AbstractLocalDatabaseCache GetLocalDatabaseCacheInstance(
            DataLayerTypes _type, 
            string _loginDBPath, 
            string _localDBPath,
            bool _encryptDataDB)
		{
			switch (_type)
			{
				case DataLayerTypes.SQLite:
				    return new SQLiteLocalDatabaseCache(_localDBPath, _localDBPath, _encryptDataDB);

                default:
					return null;


			}
		}

        /// <summary>
        /// Gets the local database cache instance.
        /// </summary>
        /// <returns>AbstractLocalDatabaseCache.</returns>
        public static AbstractLocalDatabaseCache GetLocalDatabaseCacheInstance()
        {
            bool encryptDataDB = Config.GetBoolean("EncryptDatabase");

            var loginDBPath = Config.GetSettingValue("LoginDBPath");
            var dBPath = Config.GetSettingValue("LocalDBPath");

            // A missing DBType setting defaults to -1. That matches no case, so the result is
            // null.
            return GetLocalDatabaseCacheInstance((DataLayerTypes)Config.GetIntegerValue("DBType", -1), loginDBPath, dBPath, encryptDataDB);
        }

		/// <summary>
		/// Gets the data layer extension (for example ".db".
		/// </summary>
		/// <param name="_dataLayerType">Type of the _data layer.</param>
		/// <returns>System.String.</returns>
		public static string GetDataLayerExtension(DataLayerTypes _dataLayerType)
		{
			switch (_dataLayerType)
			{
				case DataLayerTypes.EffiProz:
					return ".effi";
				case DataLayerTypes.SQLite:
					return ".db";
				case DataLayerTypes.SQLServerCe:
					return ".sdf";
				case DataLayerTypes.SQLServer:
					return ".mdf";
                default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Gets the data layer.
		/// </summary>
		/// <param name="_connManager">The _conn manager.</param>
		/// <param name="_dbConfig">The _db config.</param>
		/// <param name="_tableName">Name of the _table.</param>
		/// <returns>AbstractDataLayer.</returns>
		public static AbstractDataLayer GetDataLayer(AbstractConnectionManager _connManager, DatabaseConfig _dbConfig, string _tableName)
		{
			AbstractDataLayer adl = null;

            // Only SQLite configurations get a data layer. For any other DBType this returns null.
            if (_dbConfig.DBType == (int)DataLayerTypes.SQLite)
				adl = new NorreRex.Database.SQLite.SQLiteDataLayer(_connManager, _dbConfig, _tableName);


			return adl;
		}
	}
}
