using System;
using System.Collections.Generic;
using System.Data;
using NorreRex.Database.Configuration;
using NorreRex.Helpers;

namespace NorreRex.Database.SQLServer
{
    /// <summary>
    /// The SQLServer Data Layer drives a SQL Server Data Base.
    /// </summary>
    public class SQLServerDataLayer : AbstractDataLayer
    {
        private const string GET_LAST_ID_SQL = @"SELECT @@Identity";

        /// <summary>
        /// Matches on table name only, with no schema filter, so a table of the same name in any
        /// schema counts as present.
        /// </summary>
        private const string TABLE_EXISTS = @"
			SELECT	COUNT(*) 
			FROM	[INFORMATION_SCHEMA].[TABLES] 
			WHERE	[TABLE_NAME] = @TableName";

        private const string ROUTINE_EXISTS = @"
            SELECT COUNT(*) 
            FROM [INFORMATION_SCHEMA].[ROUTINES]
            WHERE [ROUTINE_NAME] = @RoutineName";

        private const string VIEW_EXISTS = @"
            SELECT COUNT(*) 
            FROM [INFORMATION_SCHEMA].[VIEWS]
            WHERE TABLE_NAME = @ViewName";

        /// <summary>
        /// The join is on TABLE_NAME alone and has no ORDER BY, so same-named tables in other
        /// schemas add their columns and the order follows the server.
        /// </summary>
        private const string GET_TABLE_COLUMNS = @"
            SELECT COLUMN_NAME as name
            FROM INFORMATION_SCHEMA.TABLES AS t 
                 INNER JOIN INFORMATION_SCHEMA.COLUMNS AS c ON c.TABLE_NAME = t.TABLE_NAME
            WHERE t.TABLE_NAME = @TableName";

        /// <summary>
        /// The view name is formatted straight into the quotes here rather than bound as a
        /// parameter, unlike the table query above.
        /// </summary>
        private const string GET_VIEW_COLUMNS = @"
            SELECT COLUMN_NAME as name
            FROM INFORMATION_SCHEMA.VIEWS AS v
            INNER JOIN INFORMATION_SCHEMA.COLUMNS AS c ON c.TABLE_NAME = v.TABLE_NAME
            WHERE v.TABLE_NAME = '{0}'
            ORDER BY c.ORDINAL_POSITION";

        /// <summary>
        /// Placeholder {0} sits inside an N'' literal and {1} inside brackets, so DropFunction
        /// escapes each for its own context.
        /// </summary>
        private const string DROP_FUNCTION = @"
        IF  EXISTS (SELECT * 
                    FROM sys.objects 
                    WHERE object_id = OBJECT_ID(N'[dbo].[{0}]') AND
            type in (N'FN', N'IF', N'TF', N'FS', N'FT'))
            
            DROP FUNCTION [dbo].[{1}]";

        /// <summary>
        /// DROP_FUNCTION's form for other objects: {2} lists the sys.objects types and {3} is
        /// TABLE, VIEW or PROCEDURE.
        /// </summary>
        private const string DROP_OBJECT = @"
        IF  EXISTS (SELECT * 
                    FROM sys.objects 
                    WHERE object_id = OBJECT_ID(N'[dbo].[{0}]') AND
            type in ({2}))
            
            DROP {3} [dbo].[{1}]";

        /// <summary>
        /// Both names are formatted in as they are given, so the caller supplies any brackets or
        /// escaping they need.
        /// </summary>
        private const string DROP_INDEX = "DROP INDEX {0}.{1} ";

        /// <summary>
        /// Default Constructor
        /// </summary>
        public SQLServerDataLayer()
        {
        }

        /// <summary>
        /// Returns the SQLServer Type
        /// </summary>
        public override DataLayerTypes DBType
        {
            get { return DataLayerTypes.SQLServer; }
        }

        /// <summary>
        /// Intentionally empty for this server type; only the compact layer runs a statistics
        /// update.
        /// </summary>
        public override void UpdateStatistics()
        {
        }

        public override void DropIndex(string _tableName, string _indexName)
        {
            ExecuteSQL(string.Format(DROP_INDEX, _tableName, _indexName));
        }

        /// <summary>
        /// <see cref="AbstractDataLayer.Initialize"/>
        /// </summary>
        public override void Initialize(string _configDBName, string _tableName)
        {
            // Base setup runs first so the connection and parameter managers below start from the
            // configured database and table.
            BaseInitialize(_configDBName, _tableName);

            ConnectionManager = new SQLServerConnectionManager(true);
            // The parameter manager takes the connection manager, so the two must be set in this
            // order.
            ParameterManager = new ParameterManager(ConnectionManager);
        }

        /// <summary>
        /// Constructor that takes in the name of the DataBase
        /// </summary>
        /// <param name="_dbName">The name of the DataBase</param>
        /// <param name="_tableName">The name of the default Table</param>
        public SQLServerDataLayer(string _dbName, string _tableName) : base(_dbName, _tableName)
        {
            ConnectionManager = new SQLServerConnectionManager(true);
            ParameterManager = new ParameterManager(ConnectionManager);
        }

        /// <summary>
        /// Constructor that takes in the name of the DataBase
        /// </summary>
        /// <param name="_dbConfig">The DataBase Configuration</param>
        /// <param name="_tableName">The name of the default Table</param>
        public SQLServerDataLayer(DatabaseConfig _dbConfig, string _tableName) : base(_dbConfig, _tableName)
        {
            ConnectionManager = new SQLServerConnectionManager(true);
            ParameterManager = new ParameterManager(ConnectionManager);
        }

        /// <summary>
        /// Constructor that takes in the name of the DataBase
        /// </summary>
        /// <param name="_connManager"> The connection manager </param>
        /// <param name="_dbConfig">The DataBase Configuration</param>
        /// <param name="_tableName">The name of the default Table</param>
        public SQLServerDataLayer(AbstractConnectionManager _connManager, DatabaseConfig _dbConfig, string _tableName)
            : base(_connManager, _dbConfig, _tableName)
        {
            // This constructor keeps the connection manager given to the base, so only the
            // parameter manager is built here.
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
                // Convert.ToInt32 turns the numeric value from @@Identity into an int; a DBNull
                // from a connection with no insert will throw here.
                return Convert.ToInt32(GetScalarValue(_transaction, GET_LAST_ID_SQL));
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                // The error is logged and then rethrown with its stack intact, so callers still
                // see the failure.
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
            catch (Exception _ex)
            {
                TraceFileHelper.Exception(_ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the data layer DBTypes.  This is what we are.
        /// </summary>
        public override DataLayerTypes DataLayerType
        {
            get { return DataLayerTypes.SQLServer; }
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
            // A null transaction makes the overload below run the query without one.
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
            // A null name skips the query and reports the table as present.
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
                        // COUNT(*) comes back as a boxed int, so the direct cast works; a
                        // different scalar type would throw here.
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
                    // Disposed in finally so the parameters are released on both the success and
                    // the error path.
                    parmList.Dispose();
                }
            }

            // If the Tablename is null
            return true;
        }

        /// <summary>
        /// Whether or not the function exists in this data base currently
        /// </summary>
        /// <param name="_functionName">function name</param>
        /// <returns>True if found, False if not</returns>
        public override bool FunctionExists(string _functionName)
        {
            // As with tables, a null name is reported as present without querying.
            if (_functionName != null)
            {
                var parmList = new DBParameterList(ParameterManager);

                try
                {
                    parmList.Add("@RoutineName", DataType.chString, _functionName);

                    // ROUTINES covers both functions and procedures, which is why ProcedureExists
                    // can reuse this method.
                    var result = (int) GetScalarValue(ROUTINE_EXISTS, parmList);
                    return result != 0;
                }
                catch (Exception _ex)
                {
                    TraceFileHelper.Exception(_ex);
                    throw;
                }
                finally
                {
                    parmList.Dispose();
                }
            }
            return true;
        }

        /// <summary>
        /// Whether or not the procedure exists in this data base currently
        /// </summary>
        /// <param name="_procedureName">Procedure name</param>
        /// <returns>True if found, False if not</returns>
        public override bool ProcedureExists(string _procedureName)
        {
            // Shares the ROUTINES query, so a function with this name also makes this return true.
            return FunctionExists(_procedureName);
        }

        /// <summary>
        /// Whether or not the view exists in this data base currently
        /// </summary>
        /// <param name="_viewName">View name</param>
        /// <returns>True if found, False if not</returns>
        public override bool ViewExists(string _viewName)
        {
            if (_viewName != null)
            {
                var parmList = new DBParameterList(ParameterManager);

                try
                {
                    parmList.Add("@ViewName", DataType.chString, _viewName);

                    var result = (int) GetScalarValue(VIEW_EXISTS, parmList);
                    return result != 0;
                }
                catch (Exception _ex)
                {
                    TraceFileHelper.Exception(_ex);
                    throw;
                }
                finally
                {
                    parmList.Dispose();
                }
            }
            // A null view name counts as present.
            return true;
        }

        /// <summary>
        /// Gets the list of columns of a given table or view 
        /// the order is the same as they are defined in DataBase 
        /// It is assumed that the given '_tableName' is in the database
        /// </summary>
        /// <param name="_isTable">true if '_QueryName' is a table name, false if it is a view name</param>
        /// <param name="_tableName">The name of a table or view to get the columns from</param>
        /// <returns>The columns list</returns>
        public override List<string> GetColumns(bool _isTable, string _tableName)
        {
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
        /// <param name="_isTable">true if '_QueryName' is a table name, false if it is a view name</param>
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
            // Doubling ']' keeps the name inside the [dbo].[...] brackets; e.g. a]b becomes a]]b.
            var bracketedName = (_functionName ?? string.Empty).Replace("]", "]]");
            // The name used in the N'' literal also doubles single quotes, e.g. o'x becomes o''x;
            // the bracket slot takes only the ']' escaping.
            ExecuteSQL(string.Format(DROP_FUNCTION, bracketedName.Replace("'", "''"), bracketedName));
        }

        public override void DropTable(string _tableName)
        {
            DropObject(_tableName, "N'U'", "TABLE");
        }

        public override void DropView(string _viewName)
        {
            DropObject(_viewName, "N'V'", "VIEW");
        }

        public override void DropProcedure(string _procedureName)
        {
            DropObject(_procedureName, "N'P', N'PC'", "PROCEDURE");
        }

        /// <summary>
        /// Escapes the name as DropFunction does: ']' is doubled for the brackets, and single
        /// quotes are doubled as well for the N'' literal.
        /// </summary>
        private void DropObject(string _objectName, string _types, string _kind)
        {
            var bracketedName = (_objectName ?? string.Empty).Replace("]", "]]");
            ExecuteSQL(string.Format(DROP_OBJECT, bracketedName.Replace("'", "''"), bracketedName, _types, _kind));
        }

        /// <summary>
        /// This will return a list of key words to identify invalid keywords
        /// </summary>
        public override List<string> Keywords
        {
            // A new empty list on each call, so no names are ever flagged as reserved words.
            get { return new List<string>(); }
        }

        /// <summary>
        /// Gets the date time string to be inserted to database.
        /// </summary>
        public override string GetDateTimeString(DateTime _dateTime)
        {
            // Example: 5 Mar 2024 14:07:09.120 gives 'Mar 05 2024 14:07:09.120'. The month
            // abbreviation comes from the current culture.
            return "'" + _dateTime.ToString("MMM dd yyyy HH:mm:ss.fff") + "'";
        }
    }
}
