using System;
using System.Collections.Generic;
using System.Data;

using NorreRex.Database.Configuration;
using NorreRex.Helpers;

namespace NorreRex.Database.SQLExpressLocalDB
{
    #region Class Definition

    /// <summary>
    /// LocalDB data layer; every constructor except the one given a connection manager creates a
    /// config-section connection manager plus a parameter manager.
    /// </summary>
    internal class SQLExpressLocalDBDataLayer : AbstractDataLayer
    {
        #region Class Constants

        private const string GET_LAST_ID_SQL = "SELECT @@Identity";

        /// <summary>
        /// Matches on name only, so a table of that name in any schema counts.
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

        private const string GET_TABLE_COLUMNS = @"
            SELECT COLUMN_NAME as name
            FROM INFORMATION_SCHEMA.TABLES AS t 
                 INNER JOIN INFORMATION_SCHEMA.COLUMNS AS c ON c.TABLE_NAME = t.TABLE_NAME
            WHERE t.TABLE_NAME = @TableName";

        private const string GET_VIEW_COLUMNS = @"
            SELECT COLUMN_NAME as name
            FROM INFORMATION_SCHEMA.VIEWS AS v
            INNER JOIN INFORMATION_SCHEMA.COLUMNS AS c ON c.TABLE_NAME = v.TABLE_NAME
            WHERE v.TABLE_NAME = '{0}'
            ORDER BY c.ORDINAL_POSITION";

        /// <summary>
        /// {0} sits inside both an N'' literal and a bracketed identifier; DropFunction escapes for
        /// both.
        /// </summary>
        private const string DROP_FUNCTION = @"
        IF  EXISTS (SELECT * 
                    FROM sys.objects 
                    WHERE object_id = OBJECT_ID(N'[dbo].[{0}]') AND
            type in (N'FN', N'IF', N'TF', N'FS', N'FT'))
            
            DROP FUNCTION [dbo].[{0}]";

        #endregion

        #region Constructors

        public SQLExpressLocalDBDataLayer()
        {
        }

        /// <summary>
        /// Does nothing for this data layer.
        /// </summary>
        public override void DropIndex(string _tableName, string _indexName)
        {
            
        }


        public override void Initialize( string _configDBName, string _tableName)
        {
            BaseInitialize(_configDBName, _tableName);

            ConnectionManager = new SQLExpressLocalDBConnectionManager(true);
            ParameterManager = new ParameterManager(ConnectionManager);
        }

        /// <summary>
        /// Type of Data layer
        /// </summary>
        public override DataLayerTypes DBType
        {
            get { return DataLayerTypes.SQLExpressLocalDB; }
        }

        /// <summary>
        /// Update the tables statistics.
        /// </summary>
        public override void UpdateStatistics()
        {
            
        }

        public SQLExpressLocalDBDataLayer(string _dbName, string _tableName) : base( _dbName, _tableName)
        {
            ConnectionManager = new SQLExpressLocalDBConnectionManager(true);
            ParameterManager = new ParameterManager(ConnectionManager);
        }

        public SQLExpressLocalDBDataLayer(DatabaseConfig _dbConfig, string _tableName) : base(_dbConfig, _tableName)
        {
            ConnectionManager = new SQLExpressLocalDBConnectionManager(true);
            ParameterManager = new ParameterManager(ConnectionManager);
        }

        public SQLExpressLocalDBDataLayer(AbstractConnectionManager _connManager, DatabaseConfig _dbConfig, string _tableName)
            : base(_connManager, _dbConfig, _tableName)
        {
            // Uses the given manager, so the base constructor must already have set
            // ConnectionManager.
            ParameterManager = new ParameterManager(ConnectionManager);
        }
        #endregion

        #region DB Specific handling

        public override int GetLastID(IDbTransaction _transaction)
        {
            try
            {
                return Convert.ToInt32(GetScalarValue(_transaction, GET_LAST_ID_SQL));
            }
            catch (Exception _e)
            {
                TraceFileHelper.Exception(_e);
                throw;
            }
        }

        public override int GetLastID(IDbConnection _connect)
        {
            try
            {
                return Convert.ToInt32(GetScalarValue(_connect, GET_LAST_ID_SQL));
            }
            catch (Exception _e)
            {
                TraceFileHelper.Exception(_e);
                throw;
            }
        }

        /// <summary>
        /// Gets the type of this DataLayer
        /// </summary>
        public override DataLayerTypes DataLayerType { get { return DataLayerTypes.SQLExpressLocalDB; } }

        #endregion

        #region Schema information methods

        /// <summary>
        /// Determines whether the specified table exists in reference 
        /// to this connection object.
        /// </summary>
        /// <remarks>
        /// Override this method to provide schema specific subclass.
        /// </remarks>
        /// <param name="_tableName">The table which existance is to be verified</param>
        /// <returns>True if the specified table exists</returns>
        public override bool TableExists(String _tableName)
        {
            return TableExists(null, _tableName);
        }

        public override bool TableExists(IDbTransaction _transaction, string _tableName)
        {
            if (_tableName != null)
            {
                DBParameterList pList = new DBParameterList(ParameterManager);
                try
                {
                    pList.Add("@TableName", 521, _tableName);

                    int count;
                    if (_transaction != null)
                    {
                        // A direct cast assumes COUNT(*) comes back as a boxed int.
                        count = (int)GetScalarValue(_transaction, TABLE_EXISTS, pList);
                    }
                    else
                    {
                        count = (int)GetScalarValue(TABLE_EXISTS, pList);
                    }

                    return !(count == 0);
                }
                catch (Exception _e)
                {
                    TraceFileHelper.Exception(_e);
                    throw;
                }
                finally
                {
                    pList.Dispose();
                }
            }
            // A null name returns true, as though the object existed, without querying.
            return true;
        }


        /// <summary>
        /// Determines whether the specified function exists in reference 
        /// to this connection object.
        /// </summary>
        /// <remarks>
        /// Override this method to provide schema specific subclass.
        /// </remarks>
        /// <param name="_functionName">The function which existance is to be verified</param>
        /// <returns>True if the specified function exists</returns>
        public override bool FunctionExists(String _functionName)
        {
            if (_functionName != null)
            {
                DBParameterList pList = new DBParameterList(ParameterManager);
                try
                {
                    pList.Add("@RoutineName", 521, _functionName);

                    int count = (int)GetScalarValue(ROUTINE_EXISTS, pList);

                    return !(count == 0);
                }
                catch (Exception _e)
                {
                    TraceFileHelper.Exception(_e);
                    throw;
                }
                finally
                {
                    pList.Dispose();
                }
            }
            return true;
        }

        /// <summary>
        /// Determines whether the specified procedure exists in reference 
        /// to this connection object.
        /// </summary>
        /// <remarks>
        /// Override this method to provide schema specific subclass.
        /// </remarks>
        /// <param name="_procedureName">The procedure which existance is to be verified</param>
        /// <returns>True if the specified procedure exists</returns>
        public override bool ProcedureExists(String _procedureName)
        {
            // ROUTINES holds procedures and functions alike, so the function check also covers
            // procedures.
            return FunctionExists(_procedureName);
        }

        /// <summary>
        /// Determines whether the specified View exists in reference 
        /// to this connection object.
        /// </summary>
        /// <remarks>
        /// Override this method to provide schema specific subclass.
        /// </remarks>
        /// <param name="_viewName">The View which existance is to be verified</param>
        /// <returns>True if the specified View exists</returns>
        public override bool ViewExists(String _viewName)
        {
            if (_viewName != null)
            {
                DBParameterList pList = new DBParameterList(ParameterManager);
                try
                {
                    pList.Add("@ViewName", 521, _viewName);

                    int count = (int)GetScalarValue(VIEW_EXISTS, pList);

                    return !(count == 0);
                }
                catch (Exception _e)
                {
                    TraceFileHelper.Exception(_e);
                    throw;
                }
                finally
                {
                    pList.Dispose();
                }
            }
            return true;
        }


        /// <summary>
        /// Determines the columns that are part of the table schema
        /// </summary>
        /// <param name="_isTable">True if a table, false if a view</param>
        /// <param name="_tableName">Name of the table whose columns are sought</param>
        /// <returns>A List of the column name</returns>
        public override List<string> GetColumns( bool _isTable, string _tableName )
        {
            if( _isTable)
            {
                return GetColumns( GET_TABLE_COLUMNS, _tableName);
            }
            return GetColumns( GET_VIEW_COLUMNS, _tableName);
        }


        public override List<string> GetColumns(IDbTransaction _transaction, bool _isTable, string _tableName)
        {
            if (_isTable)
            {
                return GetColumns(_transaction, GET_TABLE_COLUMNS, _tableName);
            }
            return GetColumns(_transaction, GET_VIEW_COLUMNS, _tableName);
        }
        #endregion
        #region DDL Statement Helpers

        public override void DropFunction(string _functionName)
        {
            // Identifier escaping runs first, then literal escaping, so the one value fits both
            // places in DROP_FUNCTION: a ] in the name becomes ]] and a ' becomes ''.
            ExecuteSQL(string.Format(DROP_FUNCTION, SQLExpressLocalDBConnectionManager.EscapeLiteral(SQLExpressLocalDBConnectionManager.EscapeIdentifier(_functionName))));
        }

        public override void DropTable(string _tableName)
        {
            throw new NotSupportedException();
        }

        public override void DropView(string _viewName)
        {
            throw new NotSupportedException();
        }

        public override void DropProcedure(string _procedureName)
        {
            throw new NotSupportedException();
        }
        #endregion
        #region Keyword and datatype handling

        /// <summary>
        /// List the response keywords for this type of Data Layer
        /// </summary>
        public override List<string> Keywords { get { return new List<string>(); } }
        
        /// <summary>
        /// Provides the Specific DBMS string for a date given the .NET DateTime
        /// </summary>
        /// <param name="_dateTime">The .NET DateTimeo structure</param>
        /// <returns>The SQL Appropriate String</returns>
        public override string GetDateTimeString(DateTime _dateTime)
        {
            // Month names depend on the current culture, so the literal can change with locale.
            return "'" + _dateTime.ToString("MMM dd yyyy HH:mm:ss.fff") + "'";
        }

        #endregion
    }

    #endregion
}
