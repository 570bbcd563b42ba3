using System;
using System.Collections.Generic;
using System.Data;
using NorreRex.Objects.Constants;
using System.Text;
using NorreRex.Database.Configuration;
using NorreRex.Helpers;

namespace NorreRex.Database
{
    /// <summary>
    /// AbstractDataLayer
    /// </summary>
    public abstract class AbstractDataLayer : IDisposable
	{
		#region " Members "

		/// <summary>
		/// Supplies DBName and is handed to the connection manager each time GetConnection opens a
		/// connection.
		/// </summary>
		protected DatabaseConfig m_DataConfig;
		protected readonly object m_LockObject = new object();

		#endregion " Members "

		#region " Abstract Properties "

		public abstract DataLayerTypes DBType { get; }

		#endregion " Abstract Properties "

		#region " Abstract Methods "

		public abstract void UpdateStatistics();

		public abstract void DropIndex(string _tableName, string _indexName);

		public abstract int GetLastID(IDbConnection _connect);

		public abstract int GetLastID(IDbTransaction _transaction);

		public abstract DataLayerTypes DataLayerType { get; }

		public abstract bool TableExists(string _tableName);

		public abstract bool TableExists(IDbTransaction _transaction, string _tableName);

		public abstract bool FunctionExists(string _functionName);

		public abstract bool ProcedureExists(string _procedureName);

		public abstract bool ViewExists(string _viewName);

		public abstract List<string> GetColumns(bool _isTable, string _tableName);

		public abstract List<string> GetColumns(IDbTransaction _transaction, bool _isTable, string _tableName);

		public abstract void DropFunction(string _functionName);

		public abstract void DropTable(string _tableName);

		public abstract void DropView(string _viewName);

		public abstract void DropProcedure(string _procedureName);

		public abstract void Initialize(string _configDBName, string _tableName);

		/// <summary>
		/// Entries must be lower case, because IsDatabaseKeyword lowercases the value before the
		/// lookup.
		/// </summary>
		public abstract List<string> Keywords { get; }

		public abstract string GetDateTimeString(DateTime _dateTime);

		#endregion " Abstract Methods "

		#region " Constructors "

        protected AbstractDataLayer()
        {
        }

        /// <summary>
        /// For layers built with the parameterless constructor.
        /// </summary>
        protected void BaseInitialize(string _configDBName, string _tableName)
        {
            ConfigDatabaseName = _configDBName;
            m_DataConfig = AbstractConnectionManager.GetConfiguration( _configDBName);
            TableName = _tableName;
        }

        protected AbstractDataLayer( string _configDBName, string _tableName)
		{
			ConfigDatabaseName = _configDBName;
            m_DataConfig = AbstractConnectionManager.GetConfiguration( _configDBName);
			TableName = _tableName;
		}


		/// <summary>
		/// ConfigDatabaseName is not set here and stays null.
		/// </summary>
		protected AbstractDataLayer(AbstractConnectionManager _connManager, DatabaseConfig _dbConfig, string _tableName)
		{
			m_DataConfig = _dbConfig;
            ConnectionManager = _connManager;
			TableName = _tableName;
		}

        protected AbstractDataLayer(DatabaseConfig _dbConfig, string _tableName)
        {
            ConfigDatabaseName = _dbConfig.Name;
            m_DataConfig = _dbConfig;
            TableName = _tableName;
        }

        /// <summary>
        /// ConnectionManager must already be set, otherwise this throws NullReferenceException.
        /// </summary>
        public void SetLocalDatabaseCache(AbstractLocalDatabaseCache _localDatabaseCache)
        {
            ConnectionManager.LocalDatabaseCache = _localDatabaseCache;
        }

		#endregion " Constructors "

		#region " Database Stuff "
		#region " Data Types "

		/// <summary>
		/// Returns the string for an integer data type that will only store 
		/// 0 and 1
		/// </summary>
		/// <returns></returns>
		public virtual string GetTinyInt()
		{
			return "tinyint";
		}

		/// <summary>
		/// Returns the string for storing binary data in a table
		/// - can be an image or varbinary(Max) whatever that works best for the DB
		/// </summary>
		/// <returns></returns>
		public virtual string GetLargeBinaryDataType()
		{
			return "image";
		}

		/// <summary>
		/// Returns the string for storing text data in a table
		/// - can be a text/ntext field or varchar(max) whatever that works best for the DB
		/// </summary>
		/// <returns></returns>
		public virtual string GetLargeStringDataType()
		{
			return "nvarchar(Max)";
		}

		/// <summary>
		/// Returns an identity data type
		/// </summary>
		/// <returns></returns>
		public string GetIdentityDataType()
		{
			return GetIdentityDataType(false, true);
		}

		/// <summary>
		/// Returns an Identity Data Type
		/// </summary>
		/// <param name="_nullable"></param>
		/// <param name="_primaryKey"></param>
		/// <returns></returns>
		public virtual string GetIdentityDataType(bool _nullable, bool _primaryKey)
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("BIGINT IDENTITY(1,1) ");

			if (!_nullable)
				sb.Append("NOT ");
			sb.Append("NULL ");

			if (_primaryKey)
				sb.Append("PRIMARY KEY");

			return sb.ToString();
		}
		#endregion " Data Types "

		#region " Select Limits "

		/// <summary>
		/// For 10 this gives "TOP(10)", which goes right after SELECT.
		/// </summary>
		public virtual string GetTopStatement(int _limit)
		{
			return string.Format("TOP({0})", _limit);
		}

		/// <summary>
		/// Empty by default because the default engine limits rows through GetTopStatement.
		/// </summary>
		public virtual string GetLimitStatement(int _limit)
		{
			return "";
		}

		#endregion " Select Limits "


		#region " Table Name Handling "

		string m_TableName;
		/// <summary>
		/// Every value passes through GetSafeTableName, so the stored name never holds the raw
		/// input.
		/// </summary>
		public string TableName
		{
			get
			{
				return m_TableName;
			}
			private set
			{
				m_TableName = GetSafeTableName(value);
			}
		}

		public void SetTableName(string _tableName)
		{
			TableName = _tableName;
		}

        public bool TableExists()
        {
            return TableExists(TableName);
        }

        public bool TableExists(IDbTransaction _transaction)
        {
            return TableExists(_transaction, TableName);
        }

		#endregion " Table Name Handling "
		#region " Utilities "

		/// <summary>
		/// The keyword check runs on the raw name, before characters are replaced.
		/// </summary>
		public string GetSafeTableName(string _tableName)
		{
			string tn = GetSafeName(_tableName);

			//remove all the bad characters
			tn = ReplaceAllInvalidCharacters(tn);

			return tn;
		}


		/// <summary>
		/// Null passes through as null.
		/// </summary>
		public string GetSafeName(string _name)
		{
			if (_name == null)
				return null;

			string safeName = _name;

			if (IsDatabaseKeyword(safeName))
				safeName = safeName + "1";

			return safeName;
		}

		/// <summary>
		/// Quotes are doubled first, and the loop keeps quote characters, so each ' ends up as ''.
		/// </summary>
		protected virtual string ReplaceAllInvalidCharacters(string _startingText)
		{
			if (_startingText == null)
				return _startingText;

			//replace single quote with two single quotes
			_startingText = _startingText.Replace("'", "''");

			StringBuilder sb = new StringBuilder();
			foreach (char c in _startingText)
			{
				if (char.IsLetterOrDigit(c) || char.IsWhiteSpace(c) || c == '\'')
					sb.Append(c);
				else
					sb.Append(" ");
			}

			return sb.ToString().Trim();
		}

		#endregion " Utilities "
		#region " Database Name Handling "

		/// <summary>
		/// Null for layers built with the connection-manager constructor.
		/// </summary>
		public string ConfigDatabaseName { get; private set; }

		/// <summary>
		/// Null when no configuration was found or given.
		/// </summary>
		public string DatabaseName  
		{ 
			get
			{
				if (m_DataConfig != null)
					return m_DataConfig.DBName;
				else
					return null;
			} 
		}

		/// <summary>
		/// Throws on null input.
		/// </summary>
		public bool IsDatabaseKeyword(string _value)
		{
			if (Keywords.Contains(_value.ToLower()))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		#endregion " Database Name Handling "
		#region " GUID/ID Handling  "

		/// <summary>
		/// The direct (int) cast requires the provider to return a boxed Int32.
		/// </summary>
		public virtual int GetCount()
		{
			string sql = string.Format(GET_COUNT, TableName);

			return (int)GetScalarValue(sql);
		}

		/// <summary>
		/// The id column is the table name plus "ID", so table Customer is read from [CustomerID].
		/// </summary>
		public virtual int GetID(Guid _guid)
		{
			string sql = string.Format(GET_ID_FROM_GUID, TableName);

			return Convert.ToInt32(GetScalarValue(sql, ParameterManager.GetStringParameter("@GUID", 40, _guid.ToString())));
		}

		public virtual int GetID(IDbTransaction _transaction, Guid _guid)
		{
			string sql = string.Format(GET_ID_FROM_GUID, TableName);

			return Convert.ToInt32(GetScalarValue(_transaction, sql, ParameterManager.GetStringParameter("@GUID", 40, _guid.ToString())));
		}

		/// <summary>
		/// A missing row gives null and Convert.ToString makes that "", so the result is
		/// Guid.Empty.
		/// </summary>
		public virtual Guid GetGuid(int _id)
		{
			string sql = string.Format(GET_GUID_FROM_ID, TableName);

			string guid = Convert.ToString(GetScalarValue(sql, ParameterManager.GetParameter("@ID", DataType.chInteger, (object)_id)));
			if (!string.IsNullOrEmpty(guid))
			{
				return new Guid(guid);
			}
			else
			{
				return Guid.Empty;
			}
		}

		/// <summary>
		/// Same as GetGuid(int), but it runs inside the caller's transaction, so uncommitted rows
		/// are visible.
		/// </summary>
		public virtual Guid GetGuid(IDbTransaction _transaction, int _id)
		{
			string sql = string.Format(GET_GUID_FROM_ID, TableName);

			string guid = Convert.ToString(GetScalarValue(_transaction, sql, ParameterManager.GetParameter("@ID", DataType.chInteger, (object)_id)));
			if (!string.IsNullOrEmpty(guid))
			{
				return new Guid(guid);
			}
			else
			{
				return Guid.Empty;
			}
		}

		#endregion " GUID/ID Handling "
		#region " Parameters "
		/// <summary>
		/// The Parameter Manager
		/// </summary>
		public ParameterManager ParameterManager { get; protected set; }
		#endregion " Parameters "
		#region " Execute SQL "

		/// <summary>
		/// applies the sql statement in the Transaction, with the provided parameter. 
		/// 
		/// returns an integer indicating the number of rows comprimised by the 
		/// sql statement.
		/// 
		/// For use with Insert, Update, and Delete only, use ExecuteSelectSQL for Selects
		/// </summary>
		/// <param name="_transaction"></param>
		/// <param name="_sql"></param>
		/// <param name="_param"></param>
		/// <returns></returns>
		public int ExecuteSQL(IDbTransaction _transaction, string _sql, IDataParameter _param)
		{
			IDbConnection conn = _transaction.Connection;
			using (IDbCommand comm = ConnectionManager.GetCommand(_sql, conn))
			{
				comm.Transaction = _transaction;
				comm.Parameters.Add(_param);

				return CommandExecuteNonQuery(comm);
			}
		}

		/// <summary>
		/// Single hook for all non-query execution, so derived layers can wrap or log every write.
		/// </summary>
		protected virtual int CommandExecuteNonQuery(IDbCommand _command)
		{
			return _command.ExecuteNonQuery();
		}

		/// <summary>
		/// applies the sql statement in the Transaction. 
		/// 
		/// returns an integer indicating the number of rows comprimised by the 
		/// sql statement.
		/// </summary>
		/// <param name="_transaction"></param>
		/// <param name="_sql"></param>
		/// <returns></returns>
		public int ExecuteSQL(IDbTransaction _transaction, string _sql)
		{
			IDbConnection conn = _transaction.Connection;
			using (IDbCommand comm = ConnectionManager.GetCommand(_sql, conn))
			{
				comm.Transaction = _transaction;
				return CommandExecuteNonQuery(comm);
			}
		}

		/// <summary>
		/// applies the sql statement in the Transaction, with the provided array of  parameters. 
		/// 
		/// returns an integer indicating the number of rows comprimised by the 
		/// sql statement.
		/// 
		/// For use with Insert, Update, and Delete only, use ExecuteSelectSQL for Selects
		/// </summary>
		/// <param name="_transaction"></param>
		/// <param name="_sql"></param>
		/// <param name="_parameterList"></param>
		/// <returns></returns>
		public int ExecuteSQL(IDbTransaction _transaction, string _sql, DBParameterList _parameterList)
		{
			if (_transaction == null)
				return ExecuteSQL(_sql, _parameterList);

			IDbConnection conn = _transaction.Connection;
			using (IDbCommand comm = ConnectionManager.GetCommand(_sql, conn))
			{
				comm.Transaction = _transaction;

				if (_parameterList != null)
				{
					foreach (IDataParameter dataParam in _parameterList)
					{
						comm.Parameters.Add(dataParam);
					}
				}

				return CommandExecuteNonQuery(comm);
			}
		}

		/// <summary>
		/// applies the sql statement to the database, with the provided array of  parameters. 
		/// 
		/// returns an integer indicating the number of rows comprimised by the 
		/// sql statement.
		/// 
		/// For use with Insert, Update, and Delete only, use ExecuteSelectSQL for Selects
		/// </summary>
		/// <param name="_connection">The database connection to use</param>
		/// <param name="_sql">sql to execute</param>
		/// <param name="_parArray">the parameter Array</param>
		/// <param name="_timeout">The timeout in seconds of the connection</param>
		/// <returns></returns>
		public int ExecuteSQL(IDbConnection _connection, string _sql, DBParameterList _parArray, Int32 _timeout)
		{
			return ExecuteSQL(_connection, _sql, _parArray, _timeout, null);
		}

		/// <summary>
		/// applies the sql statement to the database, with the provided array of  parameters. 
		/// 
		/// returns an integer indicating the number of rows comprimised by the 
		/// sql statement.
		/// 
		/// For use with Insert, Update, and Delete only, use ExecuteSelectSQL for Selects
		/// </summary>
		/// <param name="_connection">The database connection to use</param>
		/// <param name="_sql">sql to execute</param>
		/// <param name="_parArray">the parameter Array</param>
		/// <param name="_timeout">The timeout in seconds of the connection</param>
		/// <param name="_transaction"></param>
		/// <returns></returns>
		public int ExecuteSQL(IDbConnection _connection, string _sql, DBParameterList _parArray, Int32 _timeout, IDbTransaction _transaction)
		{
			using (IDbCommand comm = ConnectionManager.GetCommand(_sql, _connection, _timeout))
			{
				if (_parArray != null)
				{
					foreach (IDataParameter dataParam in _parArray)
					{
						comm.Parameters.Add(dataParam);
					}
				}

				if (_transaction != null)
					comm.Transaction = _transaction;

				return CommandExecuteNonQuery(comm);
			}
		}

		/// <summary>
		/// applies the sql statement to the database, with the provided array of  parameters. 
		/// 
		/// returns an integer indicating the number of rows comprimised by the 
		/// sql statement.
		/// 
		/// For use with Insert, Update, and Delete only, use ExecuteSelectSQL for Selects
		/// </summary>
		/// <param name="_connection">The database connection to use</param>
		/// <param name="_sql">sql to execute</param>
		/// <param name="_parArray">the parameter Array</param>
		/// <returns></returns>
		public int ExecuteSQL(IDbConnection _connection, string _sql, DBParameterList _parArray)
		{
			return ExecuteSQL(_connection, _sql, _parArray, null);
		}

		/// <summary>
		/// applies the sql statement to the database, with the provided array of  parameters. 
		/// 
		/// returns an integer indicating the number of rows comprimised by the 
		/// sql statement.
		/// 
		/// For use with Insert, Update, and Delete only, use ExecuteSelectSQL for Selects
		/// </summary>
		/// <param name="_connection">The database connection to use</param>
		/// <param name="_sql">sql to execute</param>
		/// <param name="_parArray">the parameter Array</param>
		/// <param name="_transaction"></param>
		/// <returns></returns>
		public int ExecuteSQL(IDbConnection _connection, string _sql, DBParameterList _parArray, IDbTransaction _transaction)
		{
			return ExecuteSQL(_connection, _sql, _parArray, -1, _transaction);
		}

		/// <summary>
		/// Executes the specified SQL using the database connection specified
		/// </summary>
		/// <param name="_connection">The database connection to use</param>
		/// <param name="_sql">sql to execute</param>
		/// <param name="_param">The parameter to use</param>
		/// <returns></returns>
		public int ExecuteSQL(IDbConnection _connection, string _sql, IDataParameter _param)
		{
			using (IDbCommand comm = ConnectionManager.GetCommand(_sql, _connection))
			{
				comm.Parameters.Add(_param);
				return CommandExecuteNonQuery(comm);
			}
		}

		/// <summary>
		/// Executes the specified SQL using the database connection specified
		/// </summary>
		/// <param name="_connection">The database connection to use</param>
		/// <param name="_sql">sql to execute</param>
		/// <returns></returns>
		public int ExecuteSQL(IDbConnection _connection, string _sql)
		{
			using (IDbCommand comm = ConnectionManager.GetCommand( _sql, _connection))
			{
				return CommandExecuteNonQuery(comm);
			}
		}

		/// <summary>
		/// Executes the specified SQL using the database connection specified
		/// </summary>
		/// <param name="_sql">sql to execute</param>
		/// <param name="_parameterList">The parameters to use</param>
		/// <returns></returns>
		public int ExecuteSQL(string _sql, DBParameterList _parameterList)
		{
			IDbConnection connect = null;

			try
			{
				connect = GetConnection();

				return ExecuteSQL(connect, _sql, _parameterList);
			}
			finally
			{
				CloseConnectionIfOpen(connect);
			}
		}

		/// <summary>
		/// Executes the specified SQL using the database connection specified
		/// </summary>
		/// <param name="_sql">sql to execute</param>
		/// <param name="_param">The parameters to use</param>
		/// <returns></returns>
		public int ExecuteSQL(string _sql, IDataParameter _param)
		{
			IDbConnection connect = null;

			try
			{
				connect = GetConnection();

				return ExecuteSQL(connect, _sql, _param);
			}
			finally
			{
				CloseConnectionIfOpen(connect);
			}
		}

		/// <summary>
		/// Executes the specified SQL using the database connection specified
		/// </summary>
		/// <param name="_sql">sql to execute</param>
		/// <returns></returns>
		public int ExecuteSQL(string _sql)
		{
			IDbConnection connect = null;

			try
			{
				connect = GetConnection();

				return ExecuteSQL(connect, _sql);
			}
			finally
			{
				CloseConnectionIfOpen(connect);
			}
		}

		/// <summary>
		/// applies the sql statement to the database with the provided array of sqlparameters. 
		/// 
		/// returns an integer (the new table id)
		/// </summary>
		/// <param name="_transaction"></param>
		/// <param name="_sql"></param>
		/// <param name="_arr"></param>
		/// <returns></returns>
		public virtual int ExecuteSQLGetID(IDbTransaction _transaction, String _sql, DBParameterList _arr)
		{
			ExecuteSQL(_transaction, _sql, _arr);
            return GetLastID(_transaction);
		}

		/// <summary>
		/// applies the sql statement to the database with the provided array of sqlparameters. 
		/// 
		/// returns an integer (the new table id)
		/// </summary>
		/// <param name="_connection"></param>
		/// <param name="_sql"></param>
		/// <param name="_arr"></param>
		/// <returns></returns>
		public virtual int ExecuteSQLGetID(IDbConnection _connection, string _sql, DBParameterList _arr)
		{
			ExecuteSQL(_connection, _sql, _arr);
            return GetLastID(_connection);
		}

		/// <summary>
		/// applies the sql statement to the database with the provided array of sqlparameters. 
		/// 
		/// returns an integer (the new table id)
		/// </summary>
		/// <param name="_sql"></param>
		/// <param name="_arr"></param>
		/// <returns></returns>
		public virtual int ExecuteSQLGetID(string _sql, DBParameterList _arr)
		{
			return ExecuteSQLGetID(_sql, _arr, 0);
		}

		/// <summary>
		/// applies the sql statement to the database with the provided array of sqlparameters. 
		/// 
		/// returns an integer (the new table id)
		/// </summary>
		/// <param name="_sql"></param>
		/// <param name="_timeout"></param>
		/// <param name="_arr"></param>
		/// <returns></returns>
		public virtual int ExecuteSQLGetID(string _sql, DBParameterList _arr, int _timeout)
		{
            return ExecuteSQLGetID(_sql, _arr, _timeout, null);
        }

        /// <summary>
        /// applies the sql statement to the database with the provided array of sqlparameters. 
        /// 
        /// returns an integer (the new table id)
        /// </summary>
        /// <param name="_sql"></param>
        /// <param name="_arr"></param>
        /// <returns></returns>
        public virtual int ExecuteSQLGetID(string _sql, DBParameterList _arr, int _timeout, IDbTransaction _transaction)
        {
            IDbConnection connect = GetConnection();
            int id = 0;
            try
            {
                ExecuteSQL(connect, _sql, _arr, _transaction);
                id = GetLastID(connect);
            }
            finally
            {
                CloseConnectionIfOpen(connect);
            }
            return id;
        }

        /// <summary>
		/// applies the sql statement in the Transaction with the provided sqlparameter. 
		/// 
		/// returns an integer (the new table id)
		/// </summary>
		/// <param name="_transaction"></param>
		/// <param name="_sql"></param>
		/// <param name="_param"></param>
		/// <returns></returns>
        public int ExecuteSQLGetID(IDbTransaction _transaction, string _sql, IDataParameter _param)
        {
            ExecuteSQL(_transaction, _sql, _param);
            return GetLastID(_transaction);
        }

		/// <summary>
		/// applies the sql statement to the database with the provided sqlparameter. 
		/// 
		/// returns an integer (the new table id)
		/// </summary>
		/// <param name="_connection"></param>
		/// <param name="_sql"></param>
		/// <param name="_param"></param>
		/// <returns></returns>
        public int ExecuteSQLGetID(IDbConnection _connection, string _sql, IDataParameter _param)
        {
            ExecuteSQL(_connection, _sql, _param);
            return GetLastID(_connection);
        }

		/// <summary>
		/// applies the sql statement to the database with the provided sqlparameter. 
		/// 
		/// returns an integer (the new table id)
		/// </summary>
		/// <param name="_sql"></param>
		/// <param name="_param"></param>
		/// <returns></returns>
        public int ExecuteSQLGetID(string _sql, IDataParameter _param)
		{
            IDbConnection connect = GetConnection();
			int id = 0;
			try
			{
                ExecuteSQL(connect, _sql, _param);
				id = GetLastID(connect);
			}
			finally
			{
				CloseConnectionIfOpen(connect);
			}
				// Stays 0 only if execution throws, and then the exception propagates anyway.
				return id;
		}

		#endregion " Execute SQL "
		#region " Connection Handling "

        /// <summary>
        /// The Connection Manager
        /// </summary>
        public AbstractConnectionManager ConnectionManager { get; set; }

        /// <summary>
		/// Close the connection, used by derived classes
		/// </summary>
		/// <param name="_connection"></param>
		public virtual void CloseConnectionIfOpen(IDbConnection _connection)
		{
            ConnectionManager.ReleaseConnection(_connection);
		}

		#endregion " Connection Handling "
		#region " Retrive Single Value / Scalar "

		/// <summary>
		/// Get the scalar Value from the provided sql.  
		/// 
		/// Verifies that columns contains the object
		/// </summary>
		/// <param name="_sql"></param>
		/// <returns></returns>
		public object GetScalarValue(string _sql)
		{
			IDbConnection connect = null;

			try
			{
				connect = GetConnection();

				return GetScalarValue(connect, _sql);
			}
			finally
			{
				CloseConnectionIfOpen(connect);
			}
		}

		/// <summary>
		/// Executes the sql.  Not parameterized for use
		/// for prepreprepared sql strings. uses the Database
		/// Connect provided
		/// </summary>
		/// <param name="_connect"></param>
		/// <param name="_sql"></param>
		/// <returns></returns>
		public object GetScalarValue(IDbConnection _connect, String _sql)
		{
			using (IDbCommand command = ConnectionManager.GetCommand(_sql, _connect))
			{
				return CommandExecuteScalar(command);
			}
		}

		/// <summary>
		/// Single hook for all scalar reads.
		/// </summary>
		protected virtual object CommandExecuteScalar(IDbCommand _command)
		{
			return _command.ExecuteScalar();

		}

		/// <summary>
		/// Get the scalar Value from the provided sql. 
		/// uses parameters 
		/// 
		/// Verifies that columns contains the object
		/// </summary>
		/// <param name="_sql"></param>
		/// <param name="_param"></param>
		/// <returns></returns>
		public object GetScalarValue(string _sql, IDataParameter _param)
		{
			IDbConnection connect = null;
			try
			{
				connect = GetConnection();

                return GetScalarValue(connect, _sql, _param);
			}
			finally
			{
				CloseConnectionIfOpen(connect);
			}
		}

		/// <summary>
		/// Executes the sql with the parameter provided. uses the Database
		/// Connect provided
		/// </summary>
		/// <param name="_connect"></param>
		/// <param name="_sql"></param>
		/// <param name="_param"></param>
		/// <returns></returns>
		private object GetScalarValue(IDbConnection _connect, String _sql, IDataParameter _param)
		{
			using (IDbCommand command = ConnectionManager.GetCommand(_sql, _connect))
			{
				command.Parameters.Add(_param);

				return CommandExecuteScalar(command);
			}
		}

		/// <summary>
		/// Get the scalar Value from the provided sql. 
		/// uses parameters 
		/// 
		/// Verifies that columns contains the object
		/// </summary>
		/// <param name="_transaction"></param>
		/// <param name="_sql"></param>
		/// <param name="_param"></param>
		/// <returns></returns>
		public object GetScalarValue(IDbTransaction _transaction, string _sql, IDataParameter _param)
		{
			IDbConnection connect = _transaction.Connection;
			using (IDbCommand command = ConnectionManager.GetCommand( _sql, connect))
			{
				command.Transaction = _transaction;
				command.Parameters.Add(_param);

				return CommandExecuteScalar(command);
			}
		}

		/// <summary>
		/// Get the scalar Value from the provided sql. 
		/// uses parameters 
		/// 
		/// Verifies that columns contains the object
		/// </summary>
		/// <param name="_transaction"></param>
		/// <param name="_sql"></param>
		/// <param name="_parameterList"></param>
		/// <returns></returns>
		public object GetScalarValue(IDbTransaction _transaction, string _sql, DBParameterList _parameterList)
		{
			IDbConnection connect = _transaction.Connection;
			using (IDbCommand command = ConnectionManager.GetCommand( _sql, connect))
			{
				command.Transaction = _transaction;
				foreach (IDataParameter dataParam in _parameterList)
				{
					command.Parameters.Add(dataParam);
				}

				return CommandExecuteScalar(command);
			}
		}
		#endregion " Retrive Single Value / Scalar " 
		#region " Fill DataSet "

		public virtual IDbDataAdapter GetDataAdapter(string _sql, IDbConnection _connection)
		{
			return ConnectionManager.GetDataAdapter(_connection, _sql);
		}

		/// <summary>
		/// Each call asks the manager for a connection from the stored configuration.
		/// </summary>
		public virtual IDbConnection GetConnection()
		{
            return ConnectionManager.GetConnection(m_DataConfig);
		}

		/// <summary>
		/// Retrives a data set with the sql provided
		/// </summary>
		/// <param name="_sql"></param>
		/// <param name="_parameters"></param>
		/// <returns></returns>
		public DataSet GetDataSet(string _sql, DBParameterList _parameters)
		{
			IDbConnection connect = null;
			try
			{
				connect = GetConnection();

				return GetDataSet(connect, _sql, _parameters);
			}
			finally
			{
				CloseConnectionIfOpen(connect);
			}
		}

		/// <summary>
		/// Retrives a data set with the sql provided
		/// </summary>
		/// <param name="_transaction"></param>
		/// <param name="_sql"></param>
		/// <param name="_parameters"></param>
		/// <returns></returns>
		public DataSet GetDataSet(IDbTransaction _transaction, string _sql, DBParameterList _parameters)
		{
			IDbConnection _connection = _transaction.Connection;
			
			DataSet ds = new DataSet();

			IDbCommand comm;
			using (comm = ConnectionManager.GetCommand( _sql, _connection))
			{
				comm.Transaction = _transaction;
				if (_parameters != null)
				{
					foreach (IDataParameter dataParam in _parameters)
					{
						comm.Parameters.Add(dataParam);
					}
				}

				// Passed by ref so the manager can adapt or replace the command for the adapter.
				IDataAdapter adapter = ConnectionManager.GetDataAdapter(ref comm);

				FillAdapter(adapter, ds);

				return ds;
			}
		}

		/// <summary>
		/// Single hook for adapter filling, used by every GetDataSet overload.
		/// </summary>
		protected virtual void FillAdapter(IDataAdapter _adapter, DataSet _ds)
		{
			_adapter.Fill(_ds);
		}

		/// <summary>
		/// Retrives a data set with the sql provided
		/// </summary>
		/// <param name="_sql"></param>
		/// <param name="_parameters"></param>
		/// <returns></returns>
		public DataSet GetDataSet(IDbConnection _connection, string _sql, DBParameterList _parameters)
		{
			DataSet ds = new DataSet();
			IDbCommand comm;
			using (comm = ConnectionManager.GetCommand(_sql, _connection))
			{
				if (_parameters != null)
				{
					foreach (IDataParameter dataParam in _parameters)
					{
						comm.Parameters.Add(dataParam);
					}
				}

				IDataAdapter adapter = ConnectionManager.GetDataAdapter(ref comm);

				FillAdapter(adapter, ds);

				return ds;
			}
		}
		
		/// <summary>
		/// Retrives a data set with the sql provided
		/// </summary>
		/// <param name="_sql"></param>
		/// <param name="_param"></param>
		/// <returns></returns>
		public DataSet GetDataSet(IDbConnection _connection, string _sql, IDataParameter _param)
		{
			DataSet ds = new DataSet();
			IDbCommand comm;
			using (comm = ConnectionManager.GetCommand( _sql, _connection))
			{
				comm.Parameters.Add(_param);

				IDataAdapter adapter = ConnectionManager.GetDataAdapter(ref comm);

				FillAdapter(adapter, ds);

				return ds;
			}
		}

		/// <summary>
		/// Retrives a data set with the sql provided
		/// </summary>
		/// <param name="_sql"></param>
		/// <returns></returns>
		public DataSet GetDataSet(string _sql)
		{
			IDbConnection connect = null;
			try
			{
				connect = GetConnection();
				return GetDataSet(connect, _sql);
			}
			finally
			{
				CloseConnectionIfOpen(connect);
			}
		}

		/// <summary>
		/// Retrives a data set with the sql provided
		/// </summary>
		/// <param name="_connect"></param>
		/// <param name="_sql"></param>
		/// <returns></returns>
		public DataSet GetDataSet(IDbConnection _connect, string _sql)
		{
			IDbCommand command;
			using (command = ConnectionManager.GetCommand( _sql, _connect))
			{
				IDbDataAdapter adapter = ConnectionManager.GetDataAdapter(ref command);


				DataSet ds = new DataSet();
				FillAdapter(adapter, ds);
				
				return ds;
			}
		}

		/// <summary>
		/// Retrives a data set with the sql provided
		/// </summary>
		/// <param name="_sql"></param>
		/// <param name="_param"></param>
		/// <returns></returns>
		public DataSet GetDataSet(string _sql, IDataParameter _param)
		{
			IDbConnection connect = null;
			try
			{
				connect = GetConnection();
				return GetDataSet(connect, _sql, _param);
			}
			finally
			{
				CloseConnectionIfOpen(connect);
			}
		}

		/// <summary>
		/// Retrives a data set with the sql provided
		/// </summary>
		/// <param name="_transaction"></param>
		/// <param name="_sql"></param>
		/// <param name="_param"></param>
		/// <returns></returns>
		public DataSet GetDataSet(IDbTransaction _transaction, string _sql, IDataParameter _param)
		{
			IDbConnection _connection = _transaction.Connection;
		
			DataSet ds = new DataSet();
			IDbCommand comm;
			using (comm = ConnectionManager.GetCommand( _sql, _connection))
			{
				comm.Transaction = _transaction;
				if(_param != null)
					comm.Parameters.Add(_param);

				IDataAdapter adapter = ConnectionManager.GetDataAdapter(ref comm);

				FillAdapter(adapter, ds);



				return ds;
			}
		}

		/// <summary>
		/// Retrives a data set with the sql provided
		/// </summary>
		/// <param name="_transaction"></param>
		/// <param name="_sql"></param>
		/// <returns></returns>
		public DataSet GetDataSet(IDbTransaction _transaction, string _sql)
		{
			// The cast picks the single-parameter overload, because a bare null would be ambiguous
			// with the list overload.
			return GetDataSet(_transaction, _sql, (IDataParameter)null);
		}

		/// <summary>
		/// Get the scalar Value from the provided sql. 
		/// uses parameters 
		/// 
		/// Verifies that columns contains the object
		/// </summary>
		/// <param name="_sql"></param>
		/// <param name="_parameterList"></param>
		/// <returns></returns>
		public object GetScalarValue(string _sql, DBParameterList _parameterList)
		{
			IDbConnection connect = null;
			try
			{
				connect = GetConnection();

				return GetScalarValue(connect, _sql, _parameterList);
			}
			finally
			{
				CloseConnectionIfOpen(connect);
			}
		}

		/// <summary>
		/// Executes the sql.  uses the parameter list provided and the database connection
		/// </summary>
		/// <param name="_connection"></param>
		/// <param name="_sql"></param>
		/// <param name="_parameterList"></param>
		/// <returns></returns>
		public object GetScalarValue(IDbConnection _connection, String _sql, DBParameterList _parameterList)
		{
			using (IDbCommand command = ConnectionManager.GetCommand( _sql, _connection))
			{
				foreach (IDataParameter dataParam in _parameterList)
				{
					command.Parameters.Add(dataParam);
				}

				return CommandExecuteScalar(command);
				
			}
		}
		#endregion " Fill DataSet "
		#region " Column Retrival "

		protected List<string> GetColumns(string _sql, string _tableName)
		{
			return GetColumns((IDbTransaction)null, _sql, _tableName);
		}
		protected List<string> GetColumns(IDbTransaction _transaction, string _sql, string _tableName)
		{
            if (_tableName != null)
            {
                using (DBParameterList paramList = new DBParameterList(ParameterManager))
                {
                    try
                    {
                        paramList.Add("@TableName", DataType.chString, _tableName);

                        DataSet ds;
                        if (_transaction != null)
                            ds = GetDataSet(_transaction, _sql, paramList);
                        else
                            ds = GetDataSet(_sql, paramList);

                        if (ds.Tables.Count > 0)
                        {
                            DataTable dt = ds.Tables[0];

                            List<string> columns = new List<string>();

                            foreach (DataRow dr in dt.Rows)
                            {
                                string colName = StaticRowHandler.GetString(dr, "name");

                                columns.Add(colName);
                            }

                            return columns;
                        }

                    }
                    catch (Exception ex)
                    {
                        // The exception is logged, then rethrown with throw; so the original stack
                        // trace is kept.
                        TraceFileHelper.Exception(ex);
                        throw;
                    }
                }
            }

			return null;
		}

		/// <summary>
		/// Add a column to this object's definition table
		/// </summary>
		/// <param name="_transaction"></param>
		/// <param name="_columnName"></param>
		public virtual void AddColumn(IDbTransaction _transaction, string _columnName)
		{
			// does nothing by default
			// override in specific driver classes
			// if desired
		}

		/// <summary>
		/// A null transaction throws before the manager check.
		/// </summary>
		public object GetScalarValue(IDbTransaction _transaction, string _sql)
		{
			IDbConnection connect = _transaction.Connection;
			if (ConnectionManager == null)
				return null;

            using (IDbCommand comm = ConnectionManager.GetCommand(_sql, connect))
			{
				comm.Transaction = _transaction;

				return CommandExecuteScalar(comm);
			}
		}
		#endregion " Column Retrival "
		#endregion " Database Stuff "

		#region " View Methods "

		/// <summary>
		/// Table names match the enum member names.
		/// </summary>
		public static string GetTableName(BiomeObjectTypeID _objectTypeID)
		{
			return Enum.GetName(typeof(BiomeObjectTypeID), _objectTypeID);
		}

		#endregion " View Methods"

		#region " Verification "

		/// <summary>
		/// Always throws the given exception.
		/// </summary>
		protected virtual void Verify(Exception _ex)
		{
			throw _ex;
		}
        #endregion " Verification "

        #region " SQL "

        #region " constants "

        /// <summary>
        /// {0} is the cleaned table name and is inserted as text.
        /// </summary>
        private const string GET_ID_FROM_GUID =
            @"
            SELECT [{0}ID] 
            FROM [{0}]
            WHERE GUID = @GUID;";

        private const string GET_GUID_FROM_ID =
            @"
            SELECT Guid 
            FROM [{0}]
            WHERE [{0}ID] = @ID;";

        private const string GET_COUNT =
            @"
            SELECT Count(*) 
            FROM [{0}]";

        #endregion constants
        #endregion SQL

        #region " IDisposable Support "

        /// <summary>
        /// Only drops the manager reference and closes nothing itself.
        /// </summary>
        public void Dispose()
        {
            ConnectionManager = null;
        }

        #endregion " IDisposable Support "
    }
}
