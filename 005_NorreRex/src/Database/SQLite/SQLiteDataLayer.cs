#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using NorreRex.Database.Configuration;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using Mono.Data.Sqlite;

#endregion

namespace NorreRex.Database.SQLite
{
    public class SQLiteDataLayer : AbstractDataLayer
    {
        /// <summary>
        /// SQLite tracks last_insert_rowid() per connection, so this gives the right ID only when
        /// it runs on the connection that did the insert.
        /// </summary>
        private const string GetLastIDSQL = "SELECT last_insert_rowid() AS RowId;";
        /// <summary>
        /// sqlite_master lists tables, views, indexes and triggers by name, so a count above zero
        /// means some object of that name exists, whatever its kind.
        /// </summary>
        private const string OBJECT_EXISTS = @"
			SELECT Count(*)
			FROM sqlite_master 
			WHERE name = @ObjectName;";
        private const string GET_TABLE_COLUMNS = @"
             PRAGMA table_info( ""{0}"" );";
        private const string GET_VIEW_COLUMNS = @"
            SELECT Column_Name as name
            FROM GetViewColumns(@TableName)";
        /// <summary>
        /// The index and ANALYZE targets are inserted exactly as given, without quotes.
        /// </summary>
        private const string DROP_INDEX = @"DROP INDEX IF EXISTS {0} ";
        private const string UPDATE_STATISTICS = @"ANALYZE {0} ";
        private const string DROP_FUNCTION = @"DROP FUNCTION {0}";
        private const string DROP_TABLE = @"DROP TABLE IF EXISTS ""{0}"" ";
        private const string DROP_VIEW = @"DROP VIEW IF EXISTS ""{0}"" ";

        #region Constructors
        public override DataLayerTypes DBType
        {
            get { return DataLayerTypes.SQLite; }
        }

        /// <summary>
        /// Each of the first three constructors creates its own SQLiteConnectionManager.
        /// ParameterManager has to be built after that line, because it is handed that manager.
        /// </summary>
        public SQLiteDataLayer()
        {
            ConnectionManager = new SQLiteConnectionManager();
            ParameterManager = new ParameterManager(ConnectionManager);
        }
        public SQLiteDataLayer(string dbName, string tableName)
            : base(dbName, tableName)
        {
            ConnectionManager = new SQLiteConnectionManager();
            ParameterManager = new ParameterManager(ConnectionManager);
        }
        public SQLiteDataLayer(DatabaseConfig dbConfig, string tableName)
            : base(dbConfig, tableName)
        {
            ConnectionManager = new SQLiteConnectionManager();
            ParameterManager = new ParameterManager(ConnectionManager);
        }
        /// <summary>
        /// Here the connection manager comes from the caller through the base constructor, and
        /// ParameterManager is built from whatever ConnectionManager holds once the base
        /// constructor has run.
        /// </summary>
        public SQLiteDataLayer(AbstractConnectionManager _connManager, DatabaseConfig _dbConfig, string _tableName)
            : base(_connManager, _dbConfig, _tableName)
        {
            ParameterManager = new ParameterManager(ConnectionManager);
        }
        #endregion

        /// <summary>
        /// ANALYZE gathers SQLite's query-planner statistics for the current TableName.
        /// </summary>
        public override void UpdateStatistics()
        {
            var SQL = string.Format(UPDATE_STATISTICS, TableName);
            ExecuteSQL(SQL);
        }

        /// <summary>
        /// SQLite restricts row counts with a trailing LIMIT clause from GetLimitStatement, so
        /// there is no leading fragment and an empty string is returned.
        /// </summary>
        public override string GetTopStatement(int _limit)
        {
            return "";
        }

        /// <summary>
        /// WAL lets readers go on while a writer appends to a separate log file. DELETE returns to
        /// the rollback-journal mode, in which the journal is deleted after each transaction.
        /// </summary>
        public void ToggleWALMode(bool _on)
        {
            var args = _on ? "PRAGMA journal_mode=WAL;" : "PRAGMA journal_mode=DELETE;";
            ExecuteSQL(args);
        }

        /// <summary>
        /// Only the index name is used, because SQLite index names are unique within a database and
        /// DROP INDEX takes no table.
        /// </summary>
        public override void DropIndex(string _tableName, string _indexName)
        {
            ExecuteSQL(string.Format(DROP_INDEX, _indexName));
        }

        /// <summary>
        /// For example, a limit of 10 yields "LIMIT 10", which callers place at the end of the
        /// query.
        /// </summary>
        public override string GetLimitStatement(int _limit)
        {
            return string.Format("LIMIT {0}", _limit);
        }

        public override string GetTinyInt()
        {
            return "INTEGER";
        }

        /// <summary>
        /// The same clause is returned whatever the flags. In SQLite an INTEGER PRIMARY KEY column
        /// is an alias for the rowid, and AUTOINCREMENT keeps rowids of deleted rows from being
        /// reused.
        /// </summary>
        public override string GetIdentityDataType(bool _nullable, bool _primaryKey)
        {
            var builder = new StringBuilder();
            builder.Append("INTEGER ");
            builder.Append("PRIMARY KEY ");
            builder.Append("AUTOINCREMENT");
            return builder.ToString();
        }

        /// <summary>
        /// The scalar is converted to Int32, so a rowid above Int32.MaxValue makes Convert.ToInt32
        /// throw an OverflowException.
        /// </summary>
        public override int GetLastID(IDbTransaction transaction)
        {
            try
            {
                return Convert.ToInt32(GetScalarValue(transaction, GetLastIDSQL));
            }
            catch (Exception)
            {
                throw;
            }
        }

        public override int GetLastID(IDbConnection connect)
        {
            try
            {
                return Convert.ToInt32(GetScalarValue(connect, GetLastIDSQL));
            }
            catch (Exception)
            {
                throw;
            }
        }

        public override DataLayerTypes DataLayerType
        {
            get { return DataLayerTypes.SQLite; }
        }


        /// <summary>
        /// All the existence checks share this method. A null name returns false without running a
        /// query, and a null transaction runs the count outside any transaction.
        /// </summary>
        private bool ObjectExists(IDbTransaction _transaction, string objectName)
        {
            if (objectName != null)
            {
                using (var sqlParams = new DBParameterList(ParameterManager))
                {
                    sqlParams.AddNullableString("@ObjectName", objectName);
                    int count = (
                        _transaction != null ?
                        Convert.ToInt32(GetScalarValue(_transaction, OBJECT_EXISTS, sqlParams)) :
                        Convert.ToInt32(GetScalarValue(OBJECT_EXISTS, sqlParams))
                        );
                    return count != 0;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true if the table exists in the database.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <returns></returns>
        public override bool TableExists(IDbTransaction _transaction, string _tableName)
        {
            return ObjectExists(_transaction, _tableName);
        }

        /// <summary>
        /// Returns true if the function exists in the database.
        /// </summary>
        /// <param name="functionName">Name of the function.</param>
        /// <returns></returns>
        public override bool FunctionExists(string functionName)
        {
            return ObjectExists(null, functionName);
        }

        public override bool ProcedureExists(string procedureName)
        {
            return ObjectExists(null, procedureName);
        }

        public override bool ViewExists(string viewName)
        {
            return ObjectExists(null, viewName);
        }

        /// <summary>
        /// Only tables are supported: when isTable is false, the method returns null rather than an
        /// empty list.
        /// </summary>
        public override List<string> GetColumns(bool isTable, string objectName)
        {
            if (isTable) return GetColumns(null, GET_TABLE_COLUMNS, objectName);
            return null;
        }

        public override List<string> GetColumns(IDbTransaction _transaction, bool _isTable, string _tableName)
        {
            if (_isTable) return GetColumns(_transaction, GET_TABLE_COLUMNS, _tableName);
            return null;
        }

        protected virtual List<string> GetColumns( IDbTransaction _transaction, string _SQL, string tableName)
        {
            if (tableName != null)
            {
                using (var parms = new DBParameterList(ParameterManager))
                {
                    try
                    {
                        var sql = string.Format(_SQL, tableName.Replace("\"", "\"\""));

                        DataSet Results;
                        if (_transaction != null) Results = GetDataSet(_transaction, sql);
                        else Results = GetDataSet(sql);
                        if (Results.Tables.Count > 0)
                        {
                            var table = Results.Tables[0];

                            var list = new List<string>();
                            foreach (DataRow row in table.Rows)
                            {
                                string ColumnName = StaticRowHandler.GetString(row, "name");
                                list.Add(ColumnName);
                            }
                            return list;
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns true if the table exists in the database.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <returns></returns>
        public override bool TableExists(string tableName)
        {
            return ObjectExists(null, tableName);
        }

        /// <summary>
        /// The name is checked against sqlite_master first, so the DROP runs only when an object of
        /// that name exists.
        /// </summary>
        public override void DropFunction(string functionName)
        {
            if (FunctionExists(functionName))
                ExecuteSQL(string.Format(DROP_FUNCTION, functionName));
        }

        /// <summary>
        /// Quoted as in GET_TABLE_COLUMNS: embedded double quotes are doubled.
        /// </summary>
        public override void DropTable(string tableName)
        {
            // Because of IF EXISTS, dropping a missing table does nothing instead of raising an
            // error.
            ExecuteSQL(string.Format(DROP_TABLE, tableName.Replace("\"", "\"\"")));
        }

        public override void DropView(string viewName)
        {
            ExecuteSQL(string.Format(DROP_VIEW, viewName.Replace("\"", "\"\"")));
        }

        /// <summary>
        /// SQLite has no stored procedures, so there is nothing to drop.
        /// </summary>
        public override void DropProcedure(string procedureName)
        {
        }

        /// <summary>
        /// The result table is built by hand: one column per reader field, typed from GetFieldType
        /// and with double quotes stripped from its name, then one row per record. Null fields, and
        /// fields whose type is not listed below, stay DBNull in the new row. Afterwards the reader
        /// is closed and the table named "results" is added to ds.
        /// </summary>
        protected override void FillAdapter(IDataAdapter adapter, DataSet ds)
        {
            SqliteDataReader reader = (adapter as SqliteDataAdapter).SelectCommand.ExecuteReader();
            DataTable table = new DataTable("results");

            //actual rowset schema is usually not equal to table schema...
            for (int i = 0; i < reader.FieldCount; i++)
            {

                DataColumn col = new DataColumn();
                col.DataType = reader.GetFieldType(i);
                col.ColumnName = reader.GetName(i).Replace("\"", string.Empty);
                table.Columns.Add(col);
            }

            while (reader.Read())
            {
                DataRow row = table.NewRow();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    if (!reader.IsDBNull(i))
                    {
                        // get value according to data type not value type!
                        Type fieldType = reader.GetFieldType(i);
                        // Each branch calls the typed getter that matches the field's declared
                        // type, so the stored value keeps that CLR type.
                        if (fieldType == typeof(string))
                        {
                            row[table.Columns[i].ColumnName] = reader.GetString(i);
                        }
                        else if (fieldType == typeof(Int16))
                        {
                            row[table.Columns[i].ColumnName] = reader.GetInt16(i);
                        }
                        else if (fieldType == typeof(Int32))
                        {
                            row[table.Columns[i].ColumnName] = reader.GetInt32(i);
                        }
                        else if (fieldType == typeof(Int64))
                        {
                            row[table.Columns[i].ColumnName] = reader.GetInt64(i);
                        }
                        else if (fieldType == typeof(bool))
                        {
                            row[table.Columns[i].ColumnName] = reader.GetBoolean(i);
                        }
                        else if (fieldType == typeof(byte))
                        {
                            row[table.Columns[i].ColumnName] = reader.GetByte(i);
                        }
                        else if (fieldType == typeof(char))
                        {
                            row[table.Columns[i].ColumnName] = reader.GetChar(i);
                        }
                        else if (fieldType == typeof(DateTime))
                        {
                            row[table.Columns[i].ColumnName] = reader.GetDateTime(i);
                        }
                        else if (fieldType == typeof(decimal))
                        {
                            row[table.Columns[i].ColumnName] = reader.GetDecimal(i);
                        }
                        else if (fieldType == typeof(double))
                        {
                            row[table.Columns[i].ColumnName] = reader.GetDouble(i);
                        }
                        else if (fieldType == typeof(float))
                        {
                            row[table.Columns[i].ColumnName] = reader.GetFloat(i);
                        }
                        else if (fieldType == typeof(Guid))
                        {
                            row[table.Columns[i].ColumnName] = reader.GetGuid(i);
                        }
                        else if (fieldType == typeof(byte[]))
                        {
                            long length = reader.GetBytes(i, 0L, null, i, i);
                            // The first GetBytes call is used only to learn the blob length. The
                            // second call copies that many bytes into the new array.
                            byte[] bytes = new byte[length];
                            reader.GetBytes(i, 0L, bytes, 0, Convert.ToInt32(length));
                            row[table.Columns[i].ColumnName] = bytes;
                        }

                    }
                }
                table.Rows.Add(row);
            }
            reader.Close();
            ds.Tables.Add(table);

        }

        public override void Initialize(string _configDBName, string _tableName)
        {
            BaseInitialize(_configDBName, _tableName);
        }

        /// <summary>
        /// A new list is built on every get, so callers can change it without affecting later
        /// calls.
        /// </summary>
        public override List<string> Keywords
        {
            get
            {
                List<string> Result = new List<string>();
                Result.Add("identity");

                return Result;
            }
        }


        /// <summary>
        /// The value is formatted to whole seconds inside single quotes, so fractional seconds are
        /// dropped. OverrideDateTime uses this text as the literal it writes into commands.
        /// </summary>
        public override string GetDateTimeString(DateTime _dateTime)
        {
            return "'" + _dateTime.ToString("yyyy-MM-dd HH:mm:ss") + "'";
        }

        /// <summary>
        /// SQLite gives a declared type containing CHAR TEXT affinity and does not enforce the
        /// length.
        /// </summary>
        public override string GetLargeStringDataType()
        {
            return "NVarChar(2000)";
        }

        /// <summary>
        /// SQLite doesn't have a DATETIME type!  So this was MY solution.  Not proud of it :(
        /// </summary>
        /// <param name="_command"></param>
        /// <returns></returns>
        protected override int CommandExecuteNonQuery(IDbCommand _command)
        {
            // DateTime parameters are rewritten into the text before the base call, so the command
            // it receives already carries the literals.
            OverrideDateTime(_command);
            return base.CommandExecuteNonQuery(_command);
        }

        /// <summary>
        /// SQLite doesn't have a DATETIME type!  So this was MY solution.  Not proud of it :(
        /// </summary>
        /// <param name="_command"></param>
        /// <returns></returns>
        protected override object CommandExecuteScalar(IDbCommand _command)
        {
            OverrideDateTime(_command);
            return base.CommandExecuteScalar(_command);
        }

        /// <summary>
        /// SQLite doesn't have a DATETIME type!  So this was MY solution.  Not proud of it :(
        /// </summary>
        /// <param name="_command"></param>
        private void OverrideDateTime(IDbCommand _command)
        {
            // Stored-procedure and table-direct commands are left unchanged; only text commands
            // are rewritten.
            if (_command.CommandType != CommandType.Text) return;

            var sql = _command.CommandText;

            // For each DateTime parameter whose value is not null, every occurrence of its name in
            // the text is replaced by the quoted literal from GetDateTimeString. The parameter
            // itself stays in the collection.
            foreach (var parm in _command.Parameters.Cast<IDataParameter>().Where(parm => parm.DbType == DbType.DateTime && parm.Value != DBNull.Value && parm.Value != null))
            {
                var rep = GetDateTimeString((DateTime)parm.Value);
                sql = sql.Replace(((IDataParameter)parm).ParameterName, rep);
            }
            _command.CommandText = sql;
        }
    }
}
