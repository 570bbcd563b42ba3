/*
 * Base data-access class that runs table-level SQL for the table named by a subclass's TableName,
 * through a DataSetManager. Lookups fill quoted SQL templates with TableName. The subclass
 * supplies TableName, GetLastID and GetObject. Every ExecuteSQL and ExecuteSQLGetID overload goes
 * through GetDataSetManager, which creates DSM on first use from DatabaseName and
 * ConnectionManager, so both must be set before that call. GetCount, GetID and GetGuid read DSM
 * directly, so they need DSM to have been assigned or created by an earlier call.
 */
using System;
using System.Data;
using NorreRex.Helpers;

namespace NorreRex.Database
{
    [Obsolete]
    public abstract class AbstractBaseDAO
    {
        /// <summary>
        /// {0} is replaced by TableName for both the table and the ID column, so TableName "Order"
        /// selects "OrderID" from "Order"; the double quotes keep the names case-sensitive.
        /// </summary>
        const string GET_ID_FROM_GUID = @"
            SELECT ""{0}ID"" 
            FROM ""{0}""
            WHERE GUID = @GUID;";
        const string GET_GUID_FROM_ID = @"
            SELECT Guid 
            FROM ""{0}""
            WHERE ""{0}ID"" = @ID;";
        const string GET_COUNT = @"
            SELECT Count(*) 
            FROM ""{0}""";

        /// <summary>
        /// Property for table name.  Must be implemented for children.
        /// </summary>
        public abstract string TableName
        { get; }

        /// <summary>
        /// Parameter manager to use for building parameters.
        /// </summary>
		protected ParameterManager ParameterManager { get; set; }


        /// <summary>
        /// The database name to use in this DAO
        /// </summary>
        public string DatabaseName { get; set; }

        /// <summary>
        /// Data Set Manager for the DAO, responsible for interacting with the DB.
        /// </summary>
        public DataSetManager DSM { get; set; }

        /// <summary>
        /// Return the last ID inserted into the database in this connection, transaction.  Used after an insert.
        /// </summary>
        public abstract int GetLastID(IDbConnection _connect);
        /// <summary>
        /// Return the last ID inserted into the database in this connection, transaction.  Used after an insert.
        /// </summary>
        public abstract int GetLastID(IDbTransaction _transaction);

        public virtual int GetCount()
        {
            string strSQL = string.Format(GET_COUNT, TableName);
            // The unboxing cast succeeds only if the provider returns Count(*) as a boxed Int32;
            // any other numeric type throws InvalidCastException.
            int count = (int)DSM.GetScalarValue(strSQL);
            return count;
        }

        public virtual int GetID(Guid _guid)
        {
            string strSQL = string.Format(GET_ID_FROM_GUID, TableName);
            // The Guid is sent as its string form in a 40-character string parameter;
            // Convert.ToInt32 turns a null scalar (no matching row) into 0.
            return Convert.ToInt32(DSM.GetScalarValue(strSQL, ParameterManager.GetStringParameter("@GUID", 40, _guid.ToString())));
        }
        public virtual int GetID(IDbTransaction _transaction, Guid _guid)
        {
            string strSQL = string.Format(GET_ID_FROM_GUID, TableName);
            // Running on the caller's transaction lets the lookup see rows that the transaction
            // has inserted but not yet committed.
            return Convert.ToInt32(DSM.GetScalarValue(_transaction, strSQL, ParameterManager.GetStringParameter("@GUID", 40, _guid.ToString())));
        }

        public abstract object GetObject(Guid _guid);
        public abstract object GetObject(int _id);

        public virtual Guid GetGuid(int _id)
        {
            string strSQL = string.Format(GET_GUID_FROM_ID, TableName);
            // Convert.ToString maps a null or DBNull scalar to an empty string, which the next
            // line turns into Guid.Empty; any other text must parse as a Guid or the constructor
            // throws.
            string retVal = Convert.ToString(DSM.GetScalarValue(strSQL, ParameterManager.GetParameter("@ID", DataType.chInteger, _id)));
            return String.IsNullOrEmpty(retVal) ? Guid.Empty : new Guid(retVal);
        }
        public virtual Guid GetGuid(IDbTransaction _transaction, int _id)
        {
            string strSQL = string.Format(GET_GUID_FROM_ID, TableName);
            // Same lookup on the caller's transaction, so uncommitted rows are visible; the
            // empty-to-Guid.Empty rule applies here too.
            string retVal = Convert.ToString(DSM.GetScalarValue(_transaction, strSQL, ParameterManager.GetParameter("@ID", DataType.chInteger, _id)));
            return String.IsNullOrEmpty(retVal) ? Guid.Empty : new Guid(retVal);
        }

        #region Executing SQL
        // base executes

        protected void ExecuteSQL(IDbTransaction _transaction, string _sql, IDataParameter _param)
        {
            // Each ExecuteSQL overload only forwards to the matching DataSetManager call, after
            // making sure DSM exists.
            GetDataSetManager().ExecuteSQL(_transaction, _sql, _param);
        }

        protected void ExecuteSQL(IDbTransaction _transaction, string _sql)
        {
            GetDataSetManager().ExecuteSQL(_transaction, _sql);
        }

        protected void ExecuteSQL(IDbTransaction _transaction, string _sql, DBParameterList _pl)
        {
            GetDataSetManager().ExecuteSQL(_transaction, _sql, _pl);
        }

        protected void ExecuteSQL(IDbConnection _connection, string _sql, DBParameterList _pl)
        {
            GetDataSetManager().ExecuteSQL(_connection, _sql, _pl);
        }

        protected void ExecuteSQL(IDbConnection _connection, string _sql, IDataParameter _param)
        {
            GetDataSetManager().ExecuteSQL(_connection, _sql, _param);
        }

        protected void ExecuteSQL(IDbConnection _connection, string _sql)
        {
            GetDataSetManager().ExecuteSQL(_connection, _sql);
        }

        protected void ExecuteSQL(string _sql, DBParameterList _pl)
        {
            GetDataSetManager().ExecuteSQL(_sql, _pl);
        }

        protected void ExecuteSQL(string _sql, IDataParameter _param)
        {
            GetDataSetManager().ExecuteSQL(_sql, _param);
        }

        protected void ExecuteSQL(string _sql)
        {
            GetDataSetManager().ExecuteSQL(_sql);
        }

        // id executes

        protected int ExecuteSQLGetID(IDbTransaction _transaction, string _sql, DBParameterList _arr)
        {
            // The statement and the following GetLastID use the same transaction, which is what
            // lets the subclass return the ID just inserted.
            GetDataSetManager().ExecuteSQL(_transaction, _sql, _arr);
            return GetLastID(_transaction);
        }

        protected int ExecuteSQLGetID(IDbConnection _connection, string _sql, DBParameterList _arr)
        {
            GetDataSetManager().ExecuteSQL(_connection, _sql, _arr);
            // The caller owns this connection; it is neither closed nor disposed here.
            return GetLastID(_connection);
        }

        protected int ExecuteSQLGetID(string _sql, DBParameterList _arr)
        {
            DataSetManager dsm = GetDataSetManager();
            // The connection is created here, so the insert and the ID read share it before it is
            // closed and disposed.
            IDbConnection connection = dsm.GetConnection();
            dsm.ExecuteSQL(connection, _sql, _arr);
            int retVal = GetLastID(connection);
            connection.Close();
            connection.Dispose();
            return retVal;
        }


        protected int ExecuteSQLGetID(IDbTransaction _transaction, string _sql, IDataParameter _param)
        {
            GetDataSetManager().ExecuteSQL(_transaction, _sql, _param);
            return GetLastID(_transaction);
        }

        protected int ExecuteSQLGetID(IDbConnection _connection, string _sql, IDataParameter _param)
        {
            GetDataSetManager().ExecuteSQL(_connection, _sql, _param);
            return GetLastID(_connection);
        }

        protected int ExecuteSQLGetID(string _sql, IDataParameter _param)
        {
            DataSetManager dsm = GetDataSetManager();
            // The using block disposes the connection even if ExecuteSQL or GetLastID throws;
            // Close runs only on the normal path.
            using (IDbConnection connection = dsm.GetConnection())
            {
                dsm.ExecuteSQL(connection, _sql, _param);
                int retVal = GetLastID(connection);
                connection.Close();
                return retVal;
            }
        }
        #endregion

        /// <summary>
        /// The connection manager for this class.
        /// </summary>
        protected AbstractConnectionManager ConnectionManager { get; set; }

        /// <summary>
        /// Returns the dataset manager, if it doesn't exist, builds it 
        /// using the Manager
        /// </summary>
        /// <returns></returns>
        protected virtual DataSetManager GetDataSetManager()
        {
            
            // Only the first call builds DSM, from the DatabaseName and ConnectionManager current
            // at that moment; changing those properties afterwards does not affect an existing
            // DSM.
            if (DSM == null)
                DSM = new DataSetManager(this.DatabaseName, this.ConnectionManager);

            return DSM;
        }

        /// <summary>
        /// Close the connection if open.
        /// </summary>
        protected static void CloseConnectionIfOpen(IDbConnection _connection)
        {
            // A null connection, or one in any state other than Open, is left untouched.
            if (_connection != null && _connection.State == ConnectionState.Open)
            {
                _connection.Close();
            }
        }
        
    }

}
