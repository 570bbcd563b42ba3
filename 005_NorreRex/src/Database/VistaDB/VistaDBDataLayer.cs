using System;
using System.Data;
using System.Collections.Generic;
using System.Globalization;
using NorreRex.Helpers;
using NorreRex.Database.Configuration;


namespace NorreRex.Database.VistaDB {
    /// <summary>
    /// Data layer for the embedded file database. Existence checks query the [database schema]
    /// catalog by numeric type id.
    /// </summary>
    internal class VistaDBDataLayer : AbstractDataLayer
    {
        #region Queries

        private const string GET_LAST_ID_SQL = "SELECT @@Identity";

        /// <summary>
        /// Counts catalog rows that match a type id and a name. The callers here pass 1 for tables,
        /// 10 for views, 14 for procedures and 15 for functions.
        /// </summary>
        private const string OBJECT_EXISTS = @"
			    SELECT Count(*) 
                FROM [database schema] 
                WHERE typeid = @ObjectType
                AND name = @ObjectName";

        /// <summary>
        /// Finds the table's objectId among type 1 rows, then lists type 3 rows whose
        /// foreignReference points at it, ordered by objectId.
        /// </summary>
        private const string GET_TABLE_COLUMNS = @"
            DECLARE @fkref as NCHAR(50);

            SET @fkref = SELECT objectId 
                         FROM [database schema] 
                         WHERE  typeid = 1 
                         AND name = @TableName;

            SELECT name 
            FROM [database schema] 
            WHERE  typeid = 3 
            AND foreignReference = @fkref
            ORDER BY objectId;  ";

        /// <summary>
        /// View columns come from the GetViewColumns function rather than from the catalog.
        /// </summary>
        private const string GET_VIEW_COLUMNS = @"
            SELECT Column_Name as name
            FROM GetViewColumns(@TableName)";

        private const string DROP_FUNCTION = "DROP FUNCTION {0}";
        /// <summary>
        /// {0} is TABLE, VIEW or PROCEDURE and {1} the bracketed name, as in [database schema].
        /// </summary>
        private const string DROP_OBJECT = "DROP {0} [{1}]";
        private readonly string m_TableName;
        /// <summary>
        /// {0} is the table and {1} the index. Both are inserted as given, so names that need
        /// quoting must arrive already quoted.
        /// </summary>
        private const string DROP_INDEX = "DROP INDEX {0}.{1} ";
        #endregion

        #region constructors
        /// <summary>
        /// This constructor and the next always build their own connection manager that reads the
        /// config section.
        /// </summary>
        public VistaDBDataLayer(string _dbName, string _tableName)
            : base(_dbName, _tableName)
        {
            ConnectionManager = new VistaDBConnectionManager(true);
            ParameterManager = new ParameterManager(ConnectionManager);
        }

        public VistaDBDataLayer(DatabaseConfig _dbConfig, string _tableName)
            : base(_dbConfig, _tableName)
        {
            m_TableName = _tableName;
            ConnectionManager = new VistaDBConnectionManager(true);
            ParameterManager = new ParameterManager(ConnectionManager);
        }

        /// <summary>
        /// Keeps the connection manager passed to the base constructor and only builds a parameter
        /// manager over it.
        /// </summary>
        public VistaDBDataLayer(AbstractConnectionManager _connManager, DatabaseConfig _dbConfig, string _tableName)
            : base (_connManager, _dbConfig, _tableName)
        {
            ParameterManager = new ParameterManager(ConnectionManager);
        }

        /// <summary>
        /// Leaves both managers unset, so Initialize must run before any query.
        /// </summary>
        public VistaDBDataLayer()
        {
        }
        #endregion

        public override void DropIndex(string _tableName, string _indexName)
        {
            ExecuteSQL(string.Format(DROP_INDEX, _tableName, _indexName));
        }

        public override DataLayerTypes DBType
        {
            get
            {
                return DataLayerTypes.VistaDB;
            }
        }

        /// <summary>
        /// Tells the DB to update statistics
        /// </summary>
        public override void UpdateStatistics()
        {
            // VistaDB does not really have the concept of UPDATE STATISTICS
        }

        public override string GetLargeBinaryDataType()
        {
            return "VARBINARY(MAX)";
        }

        #region Overrides of AbstractDataLayer

        /// <summary>
        /// Initializes the specified config dB name.
        /// </summary>
        /// <param name="_configDBName">Name of the config DB.</param>
        /// <param name="_tableName"></param>
        public override void Initialize(string _configDBName, string _tableName)
        {
            // Base initialization runs first, then both managers are replaced, so BaseInitialize
            // cannot decide which managers are used.
            BaseInitialize(_configDBName, _tableName);
            ConnectionManager = new VistaDBConnectionManager(true);
            ParameterManager = new ParameterManager(ConnectionManager);
        }

        #region GetLastID
// ReSharper disable ReturnValueOfPureMethodIsNotUsed

        /// <summary>
        /// Gets the last ID.
        /// </summary>
        /// <returns></returns>
        public override int GetLastID(IDbTransaction _transaction)
        {
            // Exceptions are traced, then rethrown with their original stack.
            try
            {
                return Convert.ToInt32(GetScalarValue(_transaction, GET_LAST_ID_SQL));
            }
            catch(Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the last ID.
        /// </summary>
        /// <returns></returns>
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
// ReSharper restore ReturnValueOfPureMethodIsNotUsed
        #endregion

        #region Property DataLayerType
        /// <summary>
        /// Gets the type of the data layer.
        /// </summary>
        /// <value>The type of the data layer.</value>
        public override DataLayerTypes DataLayerType
        {
            get
            {
                return DataLayerTypes.VistaDB;
            }
        }
        #endregion

        #region ObjectExists
        private bool ObjectExists(IDbTransaction _transaction, int _objectType, string _objectName)
        {
            // A null name returns false without querying.
            if (_objectName != null)
            {
                DBParameterList parmList = new DBParameterList(ParameterManager);
                try
                {
                    parmList.Add("@ObjectType", DataType.chInteger, _objectType);
                    parmList.Add("@ObjectName", DataType.chString, _objectName);
                    int result = 0;

                    // When a transaction is given, the query runs inside it, so objects created
                    // earlier in that uncommitted transaction are seen.
                    if (_transaction != null)
                    {
                        // The direct int cast needs the provider to return Count(*) as Int32. Any
                        // other boxed type throws InvalidCastException.
                        result = (int)GetScalarValue(_transaction,
                                                        OBJECT_EXISTS,
                                                        parmList);
                    }
                    else
                    {
                        result = (int)GetScalarValue(OBJECT_EXISTS,
                                                     parmList);
                    }

                    return result != 0;
                }
                catch (Exception ex)
                {
                    TraceFileHelper.Exception(ex);
                    throw;
                }
                finally
                {
                    // Runs in finally so the parameters are disposed on both success and failure.
                    parmList.Dispose();
                }
            }
            return false;
        }
        #endregion

        #region FunctionExists
        /// <summary>
        /// Determines whether [is function present] [the specified _function name].
        /// </summary>
        /// <param name="_functionName">Name of the _function.</param>
        /// <returns>
        /// 	<c>true</c> if [is function present] [the specified _function name]; 
        /// otherwise, <c>false</c>.
        /// </returns>
        public override bool FunctionExists(string _functionName)
        {
            return ObjectExists(null, 15, _functionName);
        }
        #endregion

        #region ProcedureExists
        /// <summary>
        /// Determines whether [is procedure present] [the specified _procedure name].
        /// </summary>
        /// <param name="_procedureName">Name of the _procedure.</param>
        /// <returns>
        /// 	<c>true</c> if [is procedure present] [the specified _procedure name]; 
        /// otherwise, <c>false</c>.
        /// </returns>
        public override bool ProcedureExists(string _procedureName)
        {
            return ObjectExists(null, 14, _procedureName);
        }
        #endregion

        #region ViewExists
        /// <summary>
        /// Determines whether [is view present] [the specified _object name].
        /// </summary>
        /// <param name="_viewName">Name of the _object.</param>
        /// <returns>
        /// 	<c>true</c> if [is view present] [the specified _object name]; otherwise, <c>false</c>.
        /// </returns>
        public override bool ViewExists(string _viewName)
        {
            return ObjectExists(null, 10, _viewName);
        }
        #endregion

        #region GetColumns



        /// <summary>
        /// Gets the columns.
        /// </summary>
        /// <param name="_isTable">if set to <c>true</c> [_is table].</param>
        /// <param name="_objectName">Name of the _object.</param>
        /// <returns></returns>
        public override List<string> GetColumns(bool _isTable, string _objectName)
        {
            if (_isTable)
            {
                return GetColumns(GET_TABLE_COLUMNS, _objectName);
            }
            else
            {
                return GetColumns(GET_VIEW_COLUMNS, _objectName);
            }

        }

        /// <summary>
        /// Gets the columns.
        /// </summary>
        /// <param name="_transaction">The _transaction.</param>
        /// <param name="_isTable">if set to <c>true</c> [_is table].</param>
        /// <param name="_tableName">Name of the _table.</param>
        /// <returns></returns>
        public override List<string> GetColumns(IDbTransaction _transaction, bool _isTable, string _tableName)
        {
            if (_isTable)
            {
                return GetColumns(_transaction, GET_TABLE_COLUMNS, _tableName);
            }
            else
            {
                return GetColumns(_transaction, GET_VIEW_COLUMNS, _tableName);
            }
        }

        #endregion

        #region TableExists
        /// <summary>
        /// Determines whether [is table present] [the specified _object name].
        /// </summary>
        /// <param name="_tableName">Name of the _object.</param>
        /// <returns>
        /// 	<c>true</c> if [is table present] [the specified _object name]; otherwise, <c>false</c>.
        /// </returns>
        public override bool TableExists(string _tableName)
        {
            return ObjectExists(null, 1, _tableName);
        }

        /// <summary>
        /// Determines whether the specified _transaction is table present.
        /// </summary>
        /// <param name="_transaction">The _transaction.</param>
        /// <param name="_tableName">Name of the _table.</param>
        /// <returns>
        /// 	<c>true</c> if the specified _transaction is table present; otherwise, <c>false</c>.
        /// </returns>
        public override bool TableExists(IDbTransaction _transaction, string _tableName)
        {
            return ObjectExists(_transaction,
                                1,
                                _tableName);
        }
        #endregion

        #region DropFunction
        /// <summary>
        /// Drops the function.
        /// </summary>
        /// <param name="_functionName">Name of the _function.</param>
        public override void DropFunction(string _functionName)
        {

            // Checking first turns dropping an absent function into a no-op instead of an error.
            if (FunctionExists(_functionName))
            {
                ExecuteSQL(string.Format(DROP_FUNCTION, _functionName));
            }
        }
        #endregion

        #region DropTable, DropView, DropProcedure
        /// <summary>
        /// Like DropFunction, each checks first, so dropping an absent object is a no-op. The
        /// type ids are those of ObjectExists: 1 table, 10 view, 14 procedure.
        /// </summary>
        public override void DropTable(string _tableName)
        {
            DropObject(1, "TABLE", _tableName);
        }

        public override void DropView(string _viewName)
        {
            DropObject(10, "VIEW", _viewName);
        }

        public override void DropProcedure(string _procedureName)
        {
            DropObject(14, "PROCEDURE", _procedureName);
        }

        private void DropObject(int _objectType, string _kind, string _objectName)
        {
            if (ObjectExists(null, _objectType, _objectName))
            {
                ExecuteSQL(string.Format(DROP_OBJECT, _kind, _objectName.Replace("]", "]]")));
            }
        }
        #endregion

        #region Keywords
        /// <summary>
        /// Gets the keywords.
        /// </summary>
        /// <value>The keywords.</value>
        public override List<string> Keywords
        {
            get
            {
                // Words this engine treats as reserved. A new list is built on every read, so
                // callers may change it freely.
                return new List<string>() { "identity" };
            }
        }
        #endregion
        #endregion

        #region GetDateTimeString
        /// <summary>
        /// Generates a quoted date time string for use in SQL
        /// </summary>
        /// <param name="_dateTime">The _date time.</param>
        /// <returns></returns>
        public override string GetDateTimeString(DateTime _dateTime)
        {
            // The invariant culture keeps month abbreviations in English whatever the thread
            // culture is. The output is quoted as 'Mon dd yyyy HH:mm:ss.fff', with a 24-hour clock
            // and milliseconds.
            return "'" + _dateTime.ToString("MMM dd yyyy HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";
        }
        #endregion
    }
}
