using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlServerCe;
using System.IO;
using NorreRex.Database.Configuration;
using NorreRex.Helpers;

namespace NorreRex.Database.SQLServerCe
{
    /// <summary>
    /// The SQLServerCe Data Layer drives a SQL Server Compact Data Base.
    /// </summary>
    public class SQLServerCeDataLayer : AbstractDataLayer
    {
        private const string GET_LAST_ID_SQL = @"SELECT @@Identity";

        /// <summary>
        /// Parameterised name lookup; a null name never reaches this query because TableExists
        /// returns early.
        /// </summary>
        private const string TABLE_EXISTS = @"
			SELECT	COUNT(*) 
			FROM	[INFORMATION_SCHEMA].[TABLES] 
			WHERE	[TABLE_NAME] = @TableName";
        
        private const string GET_TABLE_COLUMNS = @"
            SELECT COLUMN_NAME as name
            FROM INFORMATION_SCHEMA.TABLES AS t 
                 INNER JOIN INFORMATION_SCHEMA.COLUMNS AS c ON c.TABLE_NAME = t.TABLE_NAME
            WHERE t.TABLE_NAME = @TableName";

        /// <summary>
        /// Unlike the table query, the column is not aliased to name, and the view name is
        /// formatted in between quotes.
        /// </summary>
        private const string GET_VIEW_COLUMNS = @"
            SELECT COLUMN_NAME
            FROM INFORMATION_SCHEMA.VIEWS AS v
            INNER JOIN INFORMATION_SCHEMA.COLUMNS AS c ON c.TABLE_NAME = v.TABLE_NAME
            WHERE v.TABLE_NAME = '{0}'
            ORDER BY c.ORDINAL_POSITION";

        private const string DROP_FUNCTION = @"
            IF  EXISTS (SELECT * 
                    FROM sys.objects 
                    WHERE object_id = OBJECT_ID(N'[dbo].[{0}]') AND
                type in (N'FN', N'IF', N'TF', N'FS', N'FT'))
            
            DROP FUNCTION [dbo].[{1}]";

        /// <summary>
        /// Runs against the layer's default TableName, so that must be set before UpdateStatistics
        /// is called.
        /// </summary>
        private const string UPDATE_STATISTICS = "UPDATE STATISTICS ON {0} WITH FULLSCAN ";

        /// <summary>
        /// Both names are formatted in exactly as passed, with no brackets or escaping.
        /// </summary>
        private const string DROP_INDEX = "DROP INDEX {0}.{1} ";

        /// <summary>
        /// {0} is the name with ']' doubled so it stays inside the brackets.
        /// </summary>
        private const string DROP_TABLE = "DROP TABLE [{0}]";

        /// <summary>
        /// Returns the SQLServerCe Type
        /// </summary>
        public override DataLayerTypes DBType
        {
            get { return DataLayerTypes.SQLServerCe; }
        }

        /// <summary>
        /// <see cref="AbstractDataLayer.DropIndex"/>
        /// </summary>
        /// <param name="_tableName"></param>
        /// <param name="_indexName"></param>
        public override void DropIndex(string _tableName, string _indexName)
        {
            ExecuteSQL(string.Format(DROP_INDEX, _tableName, _indexName));
        }

        /// <summary>
        /// Updates the database statistics.
        /// </summary>
        public override void UpdateStatistics()
        {
            // A null or empty TableName leaves a statement with no table name, which the database
            // will reject.
            var sql = string.Format(UPDATE_STATISTICS, TableName);

            ExecuteSQL(sql);
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public SQLServerCeDataLayer()
        {
        }

        /// <summary>
        /// <see cref="AbstractDataLayer.Initialize"/>
        /// </summary>
        public override void Initialize(string _configDBName, string _tableName)
        {
            BaseInitialize(_configDBName, _tableName);

            // The manager is built after base setup and before the parameter manager, which
            // depends on it.
            ConnectionManager = new SQLServerCeConnectionManager();
            ParameterManager = new ParameterManager(ConnectionManager);
        }

        /// <summary>
        /// Constructor that takes in the name of the DataBase
        /// </summary>
        /// <param name="_dbName">The name of the DataBase</param>
        /// <param name="_tableName">The name of the default Table</param>
        public SQLServerCeDataLayer(string _dbName, string _tableName) : base(_dbName, _tableName)
        {
            ConnectionManager = new SQLServerCeConnectionManager();
            ParameterManager = new ParameterManager(ConnectionManager);
        }

        /// <summary>
        /// Constructor that takes in the name of the DataBase
        /// </summary>
        /// <param name="_dbConfig">The DataBase Configuration</param>
        /// <param name="_tableName">The name of the default Table</param>
        public SQLServerCeDataLayer(DatabaseConfig _dbConfig, string _tableName) : base(_dbConfig, _tableName)
        {
            ConnectionManager = new SQLServerCeConnectionManager();
            ParameterManager = new ParameterManager(ConnectionManager);
        }

        /// <summary>
        /// Constructor that takes in the name of the DataBase.
        /// Used for testing purposes.
        /// </summary>
        /// <param name="_connManager">The Test Connection Manager</param>
        /// <param name="_dbConfig">The DataBase Configuration</param>
        /// <param name="_tableName">The name of the default Table</param>
        public SQLServerCeDataLayer(AbstractConnectionManager _connManager, DatabaseConfig _dbConfig, string _tableName)
            : base(_connManager, _dbConfig, _tableName)
        {
            // Keeps the injected connection manager from the base, so tests can supply their own.
            ParameterManager = new ParameterManager(ConnectionManager);
        }

        /// <summary>
        /// Gets the LastID generated by the last creation (only accurate if a transaction
        /// occurs)
        /// </summary>
        /// <returns>Last ID</returns>
        public override int GetLastID(IDbTransaction _transaction)
        {
            try
            {
                return Convert.ToInt32(GetScalarValue(_transaction, GET_LAST_ID_SQL));
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the LastID generated by the last creation (only accurate if a transaction
        /// occurs)
        /// </summary>
        /// <returns>Last ID</returns>
        public override int GetLastID(IDbConnection _connect)
        {
            try
            {
                return Convert.ToInt32(GetScalarValue(_connect, GET_LAST_ID_SQL));
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the data layer DBType. This is what we are.
        /// </summary>
        public override DataLayerTypes DataLayerType
        {
            get { return DataLayerTypes.SQLServerCe; }
        }

        /// <summary>
        /// Whether or not the Table if defined Is found in this Data Base
        /// </summary>
        /// <param name="_tableName">The Name of the Table</param>
        /// <returns>
        /// True if found, False if not
        /// </returns>
        public override bool TableExists(string _tableName)
        {
            // Passing a null transaction makes the overload run the query without one.
            return TableExists(null, _tableName);
        }

        /// <summary>
        /// Whether or not the Table if defined Is found in this Data Base
        /// </summary>
        /// <param name="_transaction">The Transaction that may or may not be in process.</param>
        /// <param name="_tableName">The Name of the Table</param>
        /// <returns>
        /// True if found, False if not
        /// </returns>
        public override bool TableExists(IDbTransaction _transaction, string _tableName)
        {
            // A null table name skips the query and is reported as present.
            if (_tableName != null)
            {
                var parmList = new DBParameterList(ParameterManager);

                try
                {
                    parmList.Add("@TableName", DataType.chString, _tableName);

                    int result;

                    // If a transaction is present we would want to use that to query the database.
                    if (_transaction != null)
                    {
                        // COUNT(*) returns an int, so the unboxing cast is exact.
                        result = (int) GetScalarValue(_transaction, TABLE_EXISTS, parmList);
                    }
                    else
                    {
                        result = (int) GetScalarValue(TABLE_EXISTS, parmList);
                    }

                    return result != 0;
                }
                catch (Exception _ex)
                {
                    TraceFileHelper.Exception(_ex);
                    throw;
                }
                finally
                {
                    // Clear out all of the parameters
                    parmList.Dispose();
                }
            }

            // If the Tablename is null
            return true;
        }

        /// <summary>
        /// Gets the list of columns of a given table or view 
        /// the order is the same as they are defined in DataBase 
        /// It is assumed that the given '_tableName' is in the database
        /// </summary>
        /// <param name="_isTable">true if '_TableName' is a table name, false if it is a view name</param>
        /// <param name="_tableName">The name of a table or view to get the columns from</param>
        /// <returns>The columns list</returns>
        public override List<string> GetColumns(bool _isTable, string _tableName)
        {
            // The view branch uses the formatted query and the table branch the parameterised one.
            if (_isTable)
                return GetColumns(GET_TABLE_COLUMNS, _tableName);

            return GetColumns(GET_VIEW_COLUMNS, _tableName);
        }

        /// <summary>
        /// Gets the list of columns of a given table or view 
        /// the order is the same as they are defined in DataBase 
        /// It is assumed that the given '_tableName' is in the database
        /// </summary>
        /// <param name="_transaction"> data transaction </param>
        /// <param name="_isTable">true if '_TableName' is a table name, false if it is a view name</param>
        /// <param name="_tableName">The name of a table or view to get the columns from</param>
        /// <returns>The columns list</returns>
        public override List<string> GetColumns(IDbTransaction _transaction, bool _isTable, string _tableName)
        {
            if (_isTable)
                return GetColumns(_transaction, GET_TABLE_COLUMNS, _tableName);

            return GetColumns(_transaction, GET_VIEW_COLUMNS, _tableName);
        }

        /// <summary>
        /// Drops the function.
        /// </summary>
        /// <param name="_functionName">Name of the function.</param>
        public override void DropFunction(string _functionName)
        {
            // Doubling ']' keeps the name inside its brackets, e.g. x]y becomes x]]y.
            var bracketedName = (_functionName ?? string.Empty).Replace("]", "]]");
            // The literal slot also doubles single quotes so the N'' string stays closed.
            ExecuteSQL(string.Format(DROP_FUNCTION, bracketedName.Replace("'", "''"), bracketedName));
        }

        /// <summary>
        /// SQL Server Compact has no functions, procedures or views, so none exists.
        /// </summary>
        public override bool FunctionExists(string _functionName)
        {
            return false;
        }

        public override bool ProcedureExists(string _procedureName)
        {
            return false;
        }

        public override bool ViewExists(string _viewName)
        {
            return false;
        }

        /// <summary>
        /// Drops the table if it exists; Compact has no DROP TABLE IF EXISTS.
        /// </summary>
        /// <param name="_tableName">Name of the table.</param>
        public override void DropTable(string _tableName)
        {
            if (TableExists(_tableName))
                ExecuteSQL(string.Format(DROP_TABLE, (_tableName ?? string.Empty).Replace("]", "]]")));
        }

        /// <summary>
        /// Compact has no views or procedures, so there is nothing to drop.
        /// </summary>
        public override void DropView(string _viewName)
        {
        }

        public override void DropProcedure(string _procedureName)
        {
        }

        /// <summary>
        /// This will return a list of key words to identify invalid keywords
        /// </summary>
        public override List<string> Keywords
        {
            get { return new List<string>(); }
        }

        /// <summary>
        /// Overrides verification of DB.
        /// </summary>
        /// <param name="_command">IDbCommand</param>
        protected override int CommandExecuteNonQuery(IDbCommand _command)
        {
            try
            {
                // After any exception, Verify marks the file for repair and the command runs once
                // more; a second failure goes to the caller.
                return base.CommandExecuteNonQuery(_command);
            }
            catch (Exception _ex)
            {
                // If this statement succeeds then we are held for a double insert statement
                // Work-around for the batch of inserts issue.
                Verify(_ex);

                // This retry can run the statement twice, so a non-idempotent command such as an
                // insert may be applied twice.
                return base.CommandExecuteNonQuery(_command);
            }
        }

        /// <summary>
        /// Overrides verification of Db.
        /// </summary>
        /// <param name="_adapter">IDataAdapter</param>
        /// <param name="_ds">DataSet</param>
        protected override void FillAdapter(IDataAdapter _adapter, DataSet _ds)
        {
            try
            {
                base.FillAdapter(_adapter, _ds);
            }
            catch (Exception _ex)
            {
                // Same single retry as for non-queries: mark the file, then fill once more.
                Verify(_ex);

                base.FillAdapter(_adapter, _ds);
            }
        }

        /// <summary>
        /// Overrides verification of Db.
        /// </summary>
        /// <param name="_command">IDbCommand</param>
        protected override object CommandExecuteScalar(IDbCommand _command)
        {
            try
            {
                return base.CommandExecuteScalar(_command);
            }
            catch (Exception _ex)
            {
                // The same single retry for scalar queries; a second failure is thrown unchanged.
                Verify(_ex);

                return base.CommandExecuteScalar(_command);
            }
        }

        /// <summary>
        /// Verifies the DB.
        /// </summary>
        /// <param name="_ex">The _ex</param>
        protected override void Verify(Exception _ex)
        {
            IDbConnection connect = null;

            try
            {
                // Opens a fresh connection only to learn the database name; if opening fails here,
                // the exception escapes from Verify.
                connect = GetConnection();

                if (connect != null)
                {
                    TraceFileHelper.Verbose("Attempting to verify DB due to exception.");

                    // The marker is named after connect.Database plus ".error", and is created
                    // relative to the working directory when that name is not a full path.
                    var errorFile = connect.Database + ".error";

                    // An existing marker is kept, so repeated failures do not recreate it.
                    if (!File.Exists(errorFile))
                    {
                        using (File.Create(errorFile))
                        {
                        }
                    }
                }
            }
            finally
            {
                // Closes the connection in finally even when creating the marker throws.
                CloseConnectionIfOpen(connect);
            }
        }

        /// <summary>
        /// Gets the date time string to be inserted to database.
        /// </summary>
        public override string GetDateTimeString(DateTime _dateTime)
        {
            DateTime dateTime = _dateTime;

            // DateTime.MinValue (year 1) is outside the SQL datetime range, so it is replaced by
            // SqlDateTime.MinValue, 1753-01-01.
            if (dateTime == DateTime.MinValue)
            {
                SqlDateTime smallDateTime = SqlDateTime.MinValue;
                // The value round-trips through a culture-formatted string, so this parse relies
                // on the current culture reading back its own format.
                dateTime = DateTime.Parse(smallDateTime.ToString());

            }

            // Same format as the server layer, e.g. 'Jan 01 1753 00:00:00.000' for the replaced
            // minimum.
            return "'" + dateTime.ToString("MMM dd yyyy HH:mm:ss.fff") + "'";
        }
    }
}
