using System;
using System.Data;

using NorreRex.Database.Configuration;
using NorreRex.Helpers;

using TraceFileHelper = NorreRex.Helpers.TraceFileHelper;

namespace NorreRex.Database
{
	/// <summary>
	///		Manager class for common database interactions
	/// </summary>
    [Obsolete]
	public class DataSetManager
	{
		private readonly object m_LockObject = new object();

		/// <summary>
		///		Constructor with parameters
		/// </summary>
        public DataSetManager(AbstractConnectionManager _connectionManager)
		{
			// With this constructor ConfigDBName stays null, so the setting keys below reduce to
			// the bare suffix, for example "_DBHOST".
			ConnectionManager = _connectionManager;
		}

		/// <summary>
		/// Prefix for every setting key this class reads. For example, "Main" makes HostName read
		/// "Main_DBHOST".
		/// </summary>
		public string ConfigDBName { get; private set; }

		/// <summary>
		///		Constructor with parameters
		/// </summary>
		public DataSetManager(string _db, AbstractConnectionManager _connectionManager)
		{
            ConfigDBName = _db;
			ConnectionManager = _connectionManager;
		}

		/// <summary>
		///		Gets or sets the connection manager.
		/// </summary>
		/// <value>The connection manager.</value>
		internal AbstractConnectionManager ConnectionManager { get; private set; }
		/// <summary>
		///		Method to return a database connection
		/// </summary>        
		/// <returns>IDbConnection</returns>
		public virtual IDbConnection GetConnection()
		{
            // Each property reads Config again on every access, so a changed setting takes effect
            // on the next connection.
            var _dbConfig = new DatabaseConfig("",DatabaseName, DBType, HostName, UserName, Password, "", PlatformAuthenticate);


            // The caller owns the returned connection and must dispose it.
            return ConnectionManager.GetConnection(_dbConfig);
		}


		#region Settings access
		/// <summary>
		///		Gets the DB host.
		/// </summary>
		/// <value>The name of the DB host.</value>
		public string HostName
		{
			get
			{
                return Config.GetSettingValue(ConfigDBName + "_DBHOST");
			}
		}

		/// <summary>
		///		Gets the name of the DB.
		/// </summary>
		/// <value>The name of the DB name.</value>
		public string DatabaseName
		{
			get
			{
                return Config.GetSettingValue(ConfigDBName + "_DBNAME");
			}               
		}

		/// <summary>
		///		Gets the name of the user.
		/// </summary>
		/// <value>The name of the user name.</value>
		public string UserName
		{
			get
			{
                return Config.GetSettingValue(ConfigDBName + "_DBUSER");
			}
		}

		/// <summary>
		///		Gets the password.
		/// </summary>
		/// <value>The password.</value>
		internal string Password
		{
			get
			{
                return Config.GetSettingValue(ConfigDBName + "_DBPASSWORD");
			}
		}

		/// <summary>
		///		Gets a value indicating whether [platform authenticate].
		/// </summary>
		/// <value>
		///		<c>true</c> if [platform authenticate]; otherwise, <c>false</c>.
		/// </value>
		internal bool PlatformAuthenticate
		{
			get
			{
                return Config.GetBoolean(ConfigDBName + "_DBPLATFORMAUTHENTICATE");
			}
		}

		/// <summary>
		///		Gets the type of the DB.
		/// </summary>
		/// <value>The type of the DB.</value>
		internal int DBType
		{
			get
			{
                return Config.GetIntegerValue(ConfigDBName + "_DBTYPE");
                
			}
		}
		#endregion // settings access

		/// <summary>
		///		Returns an IDBConnection for the database
		/// </summary>
		/// <param name="_database">Database name to connect to</param>
		/// <returns>IDbConnection</returns>
		public virtual IDbConnection GetConnection(string _database)
		{
			// Note - need to return the correct type of 
			// connection object (i.e. sql, Oracle, OleDB, MySQL, etc.)

		    var _dbConfig = new DatabaseConfig("", _database, DBType, HostName, UserName, Password, "",
		        PlatformAuthenticate);


			// Only the database name is overridden here. Host, user, password, type and
			// authentication still come from the ConfigDBName settings.
			return ConnectionManager.GetConnection(_dbConfig);
		}

		/// <summary>
		///		Passes in a sql statement and returns a single scalar value
		/// </summary>
		/// <param name="_connect">Active connection to a db</param>
		/// <param name="_sql">SQL scalar statement to execute</param>
		/// <returns>Object</returns>
		public object GetScalarValue(IDbConnection _connect, string _sql)
		{
			IDbCommand comm = null;
			try
			{
				comm = ConnectionManager.GetCommand(_sql, _connect);

				return comm.ExecuteScalar();
			}
			finally
			{
				if (comm != null)
				{
					// Detach the caller's connection before disposing the command. The connection
					// stays owned by the caller and is still usable afterwards.
					comm.Connection = null;
					comm.Dispose();
				}
			}
		}

		/// <summary>
		///		Passes in a SQL statement and returns a single scalar value
		/// </summary>
		/// <param name="_transaction"></param>
		/// <param name="_sql">SQL scalar statement to execute</param>
		/// <returns>Object</returns>
		public object GetScalarValue(IDbTransaction _transaction, string _sql)
		{
			IDbCommand comm = null;
			try
			{
				IDbConnection connection = _transaction.Connection;

				// A null result means either there is no connection manager or the scalar itself
				// was null. Callers cannot tell the two apart.
				if (ConnectionManager != null)
				{
					comm = ConnectionManager.GetCommand(_sql, connection);
					// The command must join the caller's transaction so it runs inside that unit
					// of work and sees its uncommitted changes.
					comm.Transaction = _transaction;

					return comm.ExecuteScalar();
				}
				else
				{
					return null;
				}
			}
			finally
			{
				if (comm != null)
				{
					comm.Dispose();
				}
			}
		}

		/// <summary>
		///		Passes in a sql statement and returns a single scalar value
		/// </summary>
		/// <param name="_connect">Active connection to a db</param>
		/// <param name="_sql">SQL scalar statement to execute</param>
		/// <param name="_param">Parameter to limit the sql</param>
		/// <returns>Object</returns>
		public object GetScalarValue(IDbConnection _connect, string _sql, IDataParameter _param)
		{
			IDbCommand comm = null;
			try
			{
				comm = ConnectionManager.GetCommand(_sql, _connect);
				// The parameter object is attached to this command as-is. It is not copied here.
				comm.Parameters.Add(_param);

				return comm.ExecuteScalar();
			}
			finally
			{
				if (comm != null)
				{
					comm.Connection = null;
					comm.Dispose();
				}

			}
		}

		/// <summary>
		///		Passes in a sql statement and returns a single scalar value
		/// </summary>
		/// <param name="_transaction">Transaction.</param>
		/// <param name="_sql">SQL scalar statement to execute</param>
		/// <param name="_param">Parameter to limit the sql</param>
		/// <returns>Object</returns>
		public object GetScalarValue(IDbTransaction _transaction, string _sql, IDataParameter _param)
		{
			IDbCommand comm = null;
			try
			{
				IDbConnection connection = _transaction.Connection;

				comm = ConnectionManager.GetCommand(_sql, connection);
				comm.Transaction = _transaction;
				comm.Parameters.Add(_param);

				return comm.ExecuteScalar();
			}
			finally
			{
				if (comm != null)
				{
					comm.Dispose();
				}
			}
		}

		/// <summary>
		///		Passes in a sql statement and returns a single scalar value
		/// </summary>
		/// <param name="_connect">Active connection to a db</param>
		/// <param name="_sql">SQL scalar statement to execute</param>
		/// <param name="_arr">Parameters array to limit the sql</param>
		/// <returns>Object</returns>
		public object GetScalarValue(IDbConnection _connect, string _sql, DBParameterList _arr)
		{
			IDbCommand comm = null;
			try
			{
				// A null _arr throws in the foreach below. The GetDataSet and ExecuteSQL list
				// overloads skip a null list instead.
				using (comm = ConnectionManager.GetCommand(_sql, _connect))
				{
					foreach (IDataParameter t in _arr)
					{
						comm.Parameters.Add(t);
					}

					return comm.ExecuteScalar();
				}
			}
			finally
			{
				if (comm != null)
				{
					comm.Connection = null;
					comm.Dispose();
				}
			}
		}

		/// <summary>
		///		Passes in a sql statement and returns a single scalar value
		/// </summary>
		/// <param name="_transaction">Transaction.</param>
		/// <param name="_sql">SQL scalar statement to execute</param>
		/// <param name="_arr">Parameters array to limit the sql</param>
		/// <returns>Object</returns>
		public object GetScalarValue(IDbTransaction _transaction, string _sql, DBParameterList _arr)
		{
			IDbCommand comm = null;
			try
			{
				IDbConnection connection = _transaction.Connection;

				comm = ConnectionManager.GetCommand(_sql, connection);
				comm.Transaction = _transaction;

				foreach (IDataParameter t in _arr)
				{
					comm.Parameters.Add(t);
				}

				return comm.ExecuteScalar();
			}
			finally
			{
				if (comm != null)
				{
					comm.Connection = null;
					comm.Transaction = null;
					comm.Dispose();
				}
			}
		}

		/// <summary>
		///		GetScalarValue
		/// </summary>
		/// <param name="_sql">SQL scalar statement to execute</param>
		/// <returns>Object</returns>
		public object GetScalarValue(string _sql)
		{
			IDbConnection cn = null;
			try
			{
				// Each call opens and disposes its own connection, so these convenience overloads
				// cannot share one transaction across calls.
				cn = GetConnection();
				return GetScalarValue(cn, _sql);

			}
			finally // Cleanup
			{
				if (cn != null)
				{
					cn.Dispose();
				}
			}
		}

		/// <summary>
		///		GetScalarValue
		/// </summary>
		/// <param name="_sql">SQL scalar statement to execute</param>
		/// <param name="_arr">Parameters for file a name</param>
		/// <returns>Object</returns>
		public object GetScalarValue(string _sql, DBParameterList _arr)
		{
			IDbConnection cn = null;
			try
			{
				cn = GetConnection();
				return GetScalarValue(cn, _sql, _arr);

			}
			finally  // Cleanup
			{
				if (cn != null)
				{
					cn.Dispose();
				}
			}
		}

		/// <summary>
		///		GetScalarValue
		/// </summary>
		/// <param name="_sql">SQL statement to execute</param>
		/// <param name="_param">Parameter object for the col to limit</param>
		/// <returns>Object</returns>
		public object GetScalarValue(string _sql, IDataParameter _param)
		{
			IDbConnection cn = null;
			try
			{
				cn = GetConnection();
				return GetScalarValue(cn, _sql, _param);
			}
			finally // Cleanup
			{
				if (cn != null)
				{
					cn.Dispose();
				}
			}
		}

		/// <summary>
		///		Pass in a connection and SQL statement and this function will
		///		fill the DS from the sql statement given
		/// </summary>
		/// <param name="_connect">An active connection</param>
		/// <param name="_sql">Sql statement to fill a dataset</param>
		/// <returns>DataSet</returns>
		public DataSet GetDataSet(IDbConnection _connect, string _sql)
		{
			IDbCommand comm = null;
			try
			{
				comm = ConnectionManager.GetCommand(_sql, _connect);
				// Passed by ref, so the adapter may replace comm. The finally block cleans up
				// whatever comm refers to after this call.
				IDbDataAdapter da = ConnectionManager.GetDataAdapter(ref comm);

				var ds = new DataSet();
				// Fill adds the result tables to a new DataSet. An empty result still returns a
				// DataSet rather than null.
				da.Fill(ds);

				return ds;
			}
			finally
			{
				if (comm != null)
				{
					comm.Connection = null;
					comm.Dispose();
				}
			}
		}

		/// <summary>
		///		GetDataSet
		/// </summary>
		/// <param name="_tranaction"></param>
		/// <param name="_sql">A SQL statement to fill the data set</param>
		/// <returns>DataSet</returns>
		public DataSet GetDataSet(IDbTransaction _tranaction, string _sql)
		{
			IDbCommand comm = null;
			try
			{
				IDbConnection connection = _tranaction.Connection;

				comm = ConnectionManager.GetCommand(_sql, connection);
				// The transaction must be set before the adapter takes the command, so the fill
				// reads within the transaction.
				comm.Transaction = _tranaction;

				IDbDataAdapter da = ConnectionManager.GetDataAdapter(ref comm);

				var ds = new DataSet();
				da.Fill(ds);

				return ds;
			}
			finally
			{
				if (comm != null)
				{
					comm.Connection = null;
					comm.Transaction = null;
					comm.Dispose();
				}
			}
		}

		/// <summary>
		///		Pass in SQL statement and this function will fill the DS from the sql 
		///		statement given
		/// </summary>
		/// <param name="_sql">Sql statement to fill a dataset</param>
		/// <returns>DataSet</returns>
		public DataSet GetDataSet(string _sql)
		{
			IDbConnection cn = null;
			try
			{
				cn = GetConnection();
				return GetDataSet(cn, _sql);

			}
			finally
			{
				if (cn != null)
				{
					cn.Dispose();
				}
			}

		}

		/// <summary>
		///		Pass in a SQL statement and this function will fill the DS from the sql 
		///		statement given
		/// </summary>
		/// <param name="_sql">Sql statement to fill a dataset</param>
		/// <param name="_param">Parameter to limit the return SQL</param>
		/// <returns>DataSet</returns>
		public DataSet GetDataSet(string _sql, IDataParameter _param)
		{
			IDbConnection cn = null;
			try
			{
				cn = GetConnection();
				return GetDataSet(cn, _sql, _param);

			}
			finally //cleanup
			{
				if (cn != null)
				{
					cn.Dispose();
				}
			}
		}

		/// <summary>
		///		Pass in SQL statement and this function will fill the DS from the sql 
		///		statement given
		/// </summary>
		/// <param name="_transaction"></param>
		/// <param name="_sql">Sql statement to fill a dataset</param>
		/// <param name="_param">Parameter to limit the return SQL</param>
		/// <returns>DataSet</returns>
		public DataSet GetDataSet(IDbTransaction _transaction, string _sql, IDataParameter _param)
		{
			IDbCommand comm = null;
			try
			{
				IDbConnection connection = _transaction.Connection;
				var ds = new DataSet();

				comm = ConnectionManager.GetCommand(_sql, connection);
				comm.Transaction = _transaction;
				comm.Parameters.Add(_param);

				ConnectionManager.GetDataAdapter(ref comm).Fill(ds);
				return ds;
			}
			finally
			{
				if (comm != null)
				{
					comm.Connection = null;
					comm.Transaction = null;
					comm.Dispose();
				}
			}
		}



		/// <summary>
		///		Pass in a connection and SQL statement and this function will
		///		fill the DS from the sql statement given
		/// </summary>
		/// <param name="_connect">An active connection</param>
		/// <param name="_sql">Sql statement to fill a dataset</param>
		/// <param name="_param">Parameter to limit the return SQL</param>
		/// <returns>DataSet</returns>
		public DataSet GetDataSet(IDbConnection _connect, string _sql, IDataParameter _param)
		{
			IDbCommand comm = null;
			try
			{
				var ds = new DataSet();

				comm = ConnectionManager.GetCommand(_sql, _connect);
				comm.Parameters.Add(_param);

				ConnectionManager.GetDataAdapter(ref comm).Fill(ds);

				return ds;

			}
			finally
			{
				if (comm != null)
				{
					comm.Connection = null;
					comm.Dispose();
				}
			}
		}

		/// <summary>
		///		Pass in a connection and SQL statement and this function will
		///		fill the DS from the sql statement given
		/// </summary>
		/// <param name="_connect">An active connection</param>
		/// <param name="_sql">Sql statement to fill a dataset</param>
		/// <param name="_arr">Parameters array to limit the SQL</param>
		/// <returns>DataSet</returns>
		public DataSet GetDataSet(IDbConnection _connect, string _sql, DBParameterList _arr)
		{
			IDbCommand comm = null;
			try
			{
				var ds = new DataSet();

				comm = ConnectionManager.GetCommand(_sql, _connect);

				// A null list means the SQL runs with no parameters.
				if (_arr != null)
				{
					foreach (IDataParameter t in _arr)
					{
						comm.Parameters.Add(t);
					}
				}

				ConnectionManager.GetDataAdapter(ref comm).Fill(ds);

				return ds;

			}
			finally
			{
				if (comm != null)
				{
					comm.Connection = null;
					comm.Dispose();
				}
			}
		}

		/// <summary>
		///		GetDataSet
		/// </summary>
		/// <param name="_transaction"></param>
		/// <param name="_sql">Sql statement to fill a dataset</param>
		/// <param name="_arr">Parameters array to limit the SQL</param>
		/// <returns>DataSet</returns>
		public DataSet GetDataSet(IDbTransaction _transaction, string _sql, DBParameterList _arr)
		{
			IDbCommand comm = null;
			try
			{
				IDbConnection connection = _transaction.Connection;
				var ds = new DataSet();

				comm = ConnectionManager.GetCommand(_sql, connection);
				comm.Transaction = _transaction;

				if (_arr != null)
				{
					foreach (IDataParameter arr in _arr)
					{
						comm.Parameters.Add(arr);
					}
				}

				ConnectionManager.GetDataAdapter(ref comm).Fill(ds);

				return ds;

			}
			finally
			{
				if (comm != null)
				{
					comm.Transaction = null;
					comm.Connection = null;
					comm.Dispose();
				}
			}
		}



		/// <summary>
		///		Pass in SQL statement and this function will fill the DS from the sql 
		///		statement given
		/// </summary>
		/// <param name="_sql">Sql statement to fill a dataset</param>
		/// <param name="_arr">Parameters array to limit the SQL</param>        
		/// <returns>DataSet</returns>
		public DataSet GetDataSet(string _sql, DBParameterList _arr)
		{
			IDbConnection cn = null;
			try
			{
				cn = GetConnection();
				DataSet ds = GetDataSet(cn, _sql, _arr);

				return ds;
			}
			finally
			{
				if (cn != null)
				{
					cn.Dispose();
				}
			}
		}

		/// <summary>
		///		ExecuteSQL
		/// </summary>
		/// <param name="_transaction"></param>
		/// <param name="_sql">SQL statement to execute</param>
		public void ExecuteSQL(IDbTransaction _transaction, string _sql)
		{
			IDbCommand comm = null;
			try
			{
				IDbConnection connection = _transaction.Connection;

				comm = ConnectionManager.GetCommand(_sql, connection);
				comm.Transaction = _transaction;
				comm.ExecuteNonQuery();
			}
			finally
			{
				if (comm != null)
				{
					comm.Transaction = null;
					comm.Connection = null;
					comm.Dispose();
				}
			}
		}

		/// <summary>
		///		ExecuteSQL
		/// </summary>
		/// <param name="_connection">An active connection</param>
		/// <param name="_sql">Sql statement to fill a dataset</param>
		public void ExecuteSQL(IDbConnection _connection, string _sql)
		{
			IDbCommand comm = null;
			try
			{
				comm = ConnectionManager.GetCommand(_sql, _connection);
				// A timeout of 0 means no time limit in ADO.NET. Only this overload and the
				// connection-less overloads routed through it set it.
				comm.CommandTimeout = 0;
				comm.ExecuteNonQuery();

			}
			finally
			{
				if (comm != null)
				{
					comm.Connection = null;
					comm.Dispose();
				}
			}
		}

		/// <summary>
		///		ExecuteSQL
		/// </summary>
		/// <param name="_sql">SQL statement to execute</param>
		public void ExecuteSQL(string _sql)
		{
			IDbConnection cn = null;
			try
			{
				cn = GetConnection();
				// This goes through the connection overload, so it also runs with no command
				// timeout.
				ExecuteSQL(cn, _sql);


			}
			finally
			{
				if (cn != null)
				{
					cn.Dispose();
				}
			}
		}

		/// <summary>
		///		ExecuteSQL
		/// </summary>
		/// <param name="_sql">Sql statement to fill a dataset</param>
		/// <param name="_param">Paprameter for spl to limit</param>
		public void ExecuteSQL(string _sql, IDataParameter _param)
		{
			IDbConnection cn = null;
			try
			{
				cn = GetConnection();
				ExecuteSQL(cn, _sql, _param);

			}

			finally
			{
				if (cn != null)
				{
					cn.Dispose();
				}
			}
		}

		/// <summary>
		///		ExecuteSQL
		/// </summary>
		/// <param name="_sql"></param>
		/// <param name="_arr">Parameter array for sql to limit</param>
		public void ExecuteSQL(string _sql, DBParameterList _arr)
		{
			IDbConnection cn = null;
			try
			{
				cn = GetConnection();
				ExecuteSQL(cn, _sql, _arr);

			}
			finally
			{
				if (cn != null)
				{
					cn.Dispose();
				}

			}
		}

		/// <summary>
		///		ExecuteSQL
		/// </summary>
		/// <param name="_transaction"></param>
		/// <param name="_sql">SQL to execute</param>
		/// <param name="_param">Parameter object for SQL to limit on</param>
		public void ExecuteSQL(IDbTransaction _transaction, string _sql, IDataParameter _param)
		{
			IDbCommand comm = null;
			try
			{
				IDbConnection connection = _transaction.Connection;

				comm = ConnectionManager.GetCommand(_sql, connection);
				comm.Transaction = _transaction;
				comm.Parameters.Add(_param);
				comm.ExecuteNonQuery();
			}
			finally
			{
				if (comm != null)
				{
					comm.Transaction = null;
					comm.Connection = null;
					comm.Dispose();
				}
			}
		}


		/// <summary>
		///		ExecuteSQL
		/// </summary>
		/// <param name="_connection">An active connection</param>
		/// <param name="_sql">Sql statement to fill a dataset</param>
		/// <param name="_param">Parameter to limit the return SQL</param>
		public void ExecuteSQL(IDbConnection _connection, string _sql, IDataParameter _param)
		{
			IDbCommand comm = null;
			try
			{
				comm = ConnectionManager.GetCommand(_sql, _connection);
				comm.Parameters.Add(_param);
				comm.ExecuteNonQuery();

			}
			finally
			{
				if (comm != null)
				{
					comm.Connection = null;
					comm.Dispose();
				}
			}
		}

		/// <summary>
		///		ExecuteSQL
		/// </summary>
		/// <param name="_connection">An active connection</param>
		/// <param name="_sql">Sql to execute</param>
		/// <param name="_parArray">Paramter array to limit the SQL</param>
		public void ExecuteSQL(IDbConnection _connection, string _sql, DBParameterList _parArray)
		{
			IDbCommand comm = null;
			try
			{
				comm = ConnectionManager.GetCommand(_sql, _connection);
				if (_parArray != null)
				{
					foreach (IDataParameter t in _parArray)
					{
						comm.Parameters.Add(t);
					}
				}

				comm.ExecuteNonQuery();
			}
			finally
			{
				if (comm != null)
				{
					comm.Connection = null;
					comm.Dispose();
				}
			}
		}

		/// <summary>
		///		ExecuteSQL
		/// </summary>
		/// <param name="_transaction"></param>
		/// <param name="_sql">Sql to execute</param>
		/// <param name="_parArray">Paramter array to limit the SQL</param>
		public void ExecuteSQL(IDbTransaction _transaction, string _sql, DBParameterList _parArray)
		{
			IDbCommand comm = null;
			try
			{
				IDbConnection connection = _transaction.Connection;

				comm = ConnectionManager.GetCommand(_sql, connection);
				comm.Transaction = _transaction;
				if (_parArray != null)
				{
					foreach (IDataParameter t in _parArray)
					{
						comm.Parameters.Add(t);
					}
				}

				comm.ExecuteNonQuery();
			}
			finally
			{
				if (comm != null)
				{
					comm.Dispose();
				}
			}
		}
	}
}
