using System; 
using System.Collections.Generic;
using System.Linq;
using System.Data;
using NorreRex.Objects;
using NorreRex.Helpers;
using NorreRex.Enums;
using NorreRex.Interfaces;

namespace NorreRex.Database
{
    /// <summary>
    /// The abstract of the DAO pattern.  This abstraction is used to define
    /// a standard contract for all DAO classes to adhere to.  DAOs can then be
    /// dervied from this base class and designed any way the developer wants
    /// </summary>
    [Obsolete]
    public abstract class AbstractDAO<U> : AbstractBaseDAO where U : AbstractObject
    {
        /// <summary>
        /// The delegate to call  when a post_populate method is required for a DAO.
        /// </summary>
        /// <param name="item"></param>
        public delegate void PostPopulateDelegate(U item);
        /// <summary>
        /// The event to call on Post populate.
        /// </summary>
        public PostPopulateDelegate Post_Populate;

        #region Abstract methods.

        /// <summary>
        /// Populates the object from a data row
        /// </summary>
        public abstract U Populate(DataRow dr);
        /// <summary>
        /// Saves the object to a database
        /// </summary>
        public abstract void Persist(IDbTransaction transaction, U entity);
        /// <summary>
        /// Gets the block from the database
        /// </summary>
        public abstract U Get(int id);
        /// <summary>
        /// Gets a new data base object
        /// </summary>
        public abstract U GetNewItem();
        /// <summary>
        /// Returns true if the table that the DAO supports does indeed exist
        /// </summary>
        public abstract bool TableExists();
        /// <summary>
        /// Returns true if the specifed table exists.
        /// </summary>
        public abstract bool TableExists(string tableName);

        #endregion

        public override object GetObject(Guid guid)
        {
            // Looks the record up by guid: the guid is resolved to an id first, then loaded by id.
            lock (this)
                return Get(guid);
        }

        public U GetByID(string SQL, int id)
        {
            // The parameter list is disposed in the finally block whether or not the query
            // succeeds.
            DBParameterList pl = new DBParameterList(this.ParameterManager);
            try
            {
                lock (this)
                {
                    pl.Add("@ID", DataType.chInteger, id);
                    return GetItem(SQL, pl);
                }
            }
            catch (Exception e)
            {
                // Errors are traced and rethrown unchanged, so callers still see the original
                // exception.
                TraceFileHelper.Exception(e);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        public override object GetObject(int id)
        {
            lock (this)
                return Get(id);
        }


        #region post_populate
        /// <summary>
        /// Runs the optional post-populate hook for an item; nothing happens when no handler is
        /// attached.
        /// </summary>
        protected void PostPopulate(U item)
        {
            lock (this)
            {
                // call post-populate
                if (Post_Populate != null)
                    Post_Populate(item);
            }
        }
        #endregion

        #region Create objects
        public virtual U Get(Guid guid)
        {
            lock (this)
            {
                // An unknown guid gives no row, and Convert.ToInt32 of a null scalar gives 0, so
                // Get is then called with id 0.
                int id = GetID(guid);
                return Get(id);
            }
        }
        public void Persist(U entity)
        {
            IDbConnection connection = null;
            IDbTransaction transaction = null;
            try
            {
                lock (this)
                {
                    // The connection comes from the data set manager property directly, so DSM
                    // must already be set before Persist is called.
                    connection = DSM.GetConnection();
                    transaction = connection.BeginTransaction();

                    // The subclass writes the entity inside this transaction; the commit happens
                    // only if every write succeeds.
                    Persist(transaction, entity);

                    transaction.Commit();
                }
            }
            catch (Exception e)
            {
                // Any failure rolls back the transaction before tracing and rethrowing, so a
                // partial save is never committed.
                if (transaction != null)
                    transaction.Rollback();
                TraceFileHelper.Exception(e);
                throw;
            }
            finally
            {
                // The transaction is disposed before its connection is closed and disposed.
                if (transaction != null)
                    transaction.Dispose();
                if (connection != null)
                {
                    connection.Close();
                    connection.Dispose();
                }
            }
        }
        #endregion

        #region internal helpers
        /// <summary>
        /// Builds up a list for collection
        /// </summary>
        protected List<U> BuildList()
        {
            return new List<U>();
        }

        /// <summary>
        /// Builds up a list for dictionary
        /// </summary>
        protected virtual BiomeDictionary<U> buildDictionary()
        {
            return new BiomeDictionary<U>();
        }

        /// <summary>
        /// The constructor that takes a database as a parameter
        /// </summary>
        /// <param name="db">The name of the database to use in this DAO</param>
        protected AbstractDAO(string db)
        {
            this.DatabaseName = db;
        }


        /// <summary>
        /// Return a list of items used in a collection
        /// </summary>
        protected List<U> GetList(string sql, DBParameterList parameters)
        {
            lock (this)
            {
                // An empty result set or a query without tables returns an empty list, never null.
                List<U> list = BuildList();
                DataSet ds = GetDataSetManager().GetDataSet(sql, parameters);
                if (ds.Tables.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                        list.Add(Populate(row));
                }
                return list;
            }

        }

        /// <summary>
        /// Return a list of items used in a collection
        /// </summary>
        protected List<U> GetList(IDbTransaction transaction, string sql, DBParameterList parameters)
        {
            lock (this)
            {
                List<U> list = BuildList();
                DataSet ds = GetDataSetManager().GetDataSet(transaction, sql, parameters);
                if (ds.Tables.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                        list.Add(Populate(row));
                }
                return list;
            }

        }

        /// <summary>
        /// Return a list of items used in a collection
        /// </summary>
        protected List<U> GetList(IDbConnection connection, string sql, DBParameterList parameters)
        {
            lock (this)
            {
                List<U> list = BuildList();
                DataSet ds = GetDataSetManager().GetDataSet(connection, sql, parameters);
                if (ds.Tables.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                        list.Add(Populate(row));
                }
                return list;
            }

        }

        /// <summary>
        /// Return a list of items used in a collection
        /// </summary>
        protected List<U> GetList(IDbConnection connection, string sql, IDataParameter param)
        {
            lock (this)
            {
                List<U> list = BuildList();
                DataSet ds = GetDataSetManager().GetDataSet(connection, sql, param);
                if (ds.Tables.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                        list.Add(Populate(row));
                }
                return list;
            }

        }

        protected List<U> GetList(string sql)
        {
            lock (this)
            {
                List<U> list = BuildList();
                DataSet ds = GetDataSetManager().GetDataSet(sql);
                if (ds.Tables.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                        list.Add(Populate(row));
                }
                return list;
            }
        }

        protected BiomeDictionary<U> GetDictionary(string sql)
        {
            lock (this)
            {
                BiomeDictionary<U> dictionary = buildDictionary();
                DataSet ds = GetDataSetManager().GetDataSet(sql);
                if (ds.Tables.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        U adding = Populate(row);
                        // Every populated item must implement INormelorObject, since its Guid is
                        // the dictionary key; a failed cast throws.
                        IBiomeObject rowType = (IBiomeObject)adding;
                        // Whether a repeated guid throws or replaces the entry depends on
                        // NormelorDictionary.Add.
                        dictionary.Add(rowType.Guid, adding);
                    }
                }
                return dictionary;
            }
        }

        /// <summary>
        /// Return a list of items used in a collection
        /// </summary>
        protected List<U> GetList(string sql, IDataParameter param)
        {
            lock (this)
            {
                List<U> list = BuildList();
                DataSet ds = GetDataSetManager().GetDataSet(sql, param);
                if (ds.Tables.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                        list.Add(Populate(row));
                }
                return list;
            }
        }

        protected virtual BiomeDictionary<U> GetDictionary(string sql, DBParameterList parameters)
        {
            lock (this)
            {
                BiomeDictionary<U> dictionary = buildDictionary();
                DataSet ds = GetDataSetManager().GetDataSet(sql, parameters);
                if (ds.Tables.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        U adding = Populate(row);
                        IBiomeObject rowType = (IBiomeObject)adding;
                        dictionary.Add(rowType.Guid, adding);
                    }
                }
                return dictionary;
            }
        }


        /// <summary>
        /// Returns a single item from a database
        /// </summary>
        protected U GetItem(IDbTransaction transaction, string sql, DBParameterList pl)
        {
            lock (this)
            {
                DataSet ds = GetDataSetManager().GetDataSet(transaction, sql, pl);
                // With no matching row the default for U is returned, which is null for reference
                // types.
                U item = default(U);
                if (ds.Tables.Count > 0)
                {
                    DataTable dt = ds.Tables[0];
                    if (dt.Rows.Count > 0)
                        item = Populate(dt.Rows[0]);
                }
                return item;
            }
        }
        /// <summary>
        /// Adjusts the time portion based on max and min database values.
        /// </summary>
        /// <param name="dateTime"></param>
        internal DateTime GetQueryDate(DateTime dateTime)
        {
            lock (this)
            {
                // Dates are clamped into the range the database accepts; for example a date before
                // MinDate becomes MinDate.
                if (dateTime < NamedDateValues.MinDate) { return NamedDateValues.MinDate; }
                else if (dateTime > NorreRex.Enums.NamedDateValues.MaxDate) { return NamedDateValues.MaxDate; }
                return dateTime;
            }
        }
        /// <summary>
        /// Adjusts the time portion based on max and min database values.
        /// </summary>
        /// <param name="dateTime"></param>
        internal DateTime? GetQueryDate(DateTime? dateTime)
        {
            lock (this)
            {
                // A null date passes through as null rather than being clamped.
                if (dateTime == null) { return null; }
                else if (dateTime < NamedDateValues.MinDate) { return NamedDateValues.MinDate; }
                else if (dateTime > NorreRex.Enums.NamedDateValues.MaxDate) { return NamedDateValues.MaxDate; }
                return dateTime;
            }
        }

        /// <summary>
        /// Returns a single obeject from a database, given passed in parameters.
        /// </summary>
        /// <param name="sql">The SQL used to fill the parameters.</param>
        /// <param name="pl">The parameter list to use.</param>
        protected U GetItem(IDbConnection connection, string sql, DBParameterList pl)
        {
            lock (this)
            {
                DataSet ds = GetDataSetManager().GetDataSet(connection, sql, pl);
                U item = default(U);
                if (ds.Tables.Count > 0)
                {
                    DataTable dt = ds.Tables[0];
                    if (dt.Rows.Count > 0)
                        item = Populate(dt.Rows[0]);
                }
                return item;
            }
        }

        /// <summary>
        /// Returns a single object from a database, given passed in parameters.
        /// </summary>
        /// <param name="connection">The connection to use.</param>
        /// <param name="sql">The SQL used to fill the data adaptor.</param>
        /// <param name="param">The data paramater to use.</param>
        protected U GetItem(IDbConnection connection, string sql, IDataParameter param)
        {
            lock (this)
            {
                DataSet ds = GetDataSetManager().GetDataSet(connection, sql, param);
                U item = default(U);
                if (ds.Tables.Count > 0)
                {
                    DataTable dt = ds.Tables[0];
                    if (dt.Rows.Count > 0)
                        item = Populate(dt.Rows[0]);
                }
                return item;
            }
        }

        /// <summary>
        /// Returns a single object from a database, given passed in parameters.
        /// </summary>
        /// <param name="transaction">The transaction to use.</param>
        /// <param name="sql">The SQL used to fill the data adaptor.</param>
        /// <param name="param">The data paramater to use.</param>
        protected U GetItem(IDbTransaction transaction, string sql, IDataParameter param)
        {
            lock (this)
            {
                DataSet ds = GetDataSetManager().GetDataSet(transaction, sql, param);
                U item = default(U);
                if (ds.Tables.Count > 0)
                {
                    DataTable dt = ds.Tables[0];
                    if (dt.Rows.Count > 0)
                        item = Populate(dt.Rows[0]);
                }
                return item;
            }
        }


        /// <summary>
        /// Returns a single object from a database, given passed in parameters.
        /// </summary>
        /// <param name="sql">The SQL used to fill the parameters.</param>
        /// <param name="pl">The parameter list to use.</param>
        protected U GetItem(string sql, DBParameterList pl)
        {
            lock (this)
            {
                DataSet ds = GetDataSetManager().GetDataSet(sql, pl);
                U item = default(U);
                if (ds.Tables.Count > 0)
                {
                    DataTable dt = ds.Tables[0];
                    if (dt.Rows.Count > 0)
                        item = Populate(dt.Rows[0]);
                }
                return item;
            }
        }

        /// <summary>
        /// Returns a single item from a database, given the passed in sql
        /// </summary>
        /// <param name="sql">The sql that must be determined by the client.</param>
        protected U GetItem(string sql)
        {
            lock (this)
            {
                DataSet ds = GetDataSetManager().GetDataSet(sql);
                // Unlike the other GetItem overloads, no matching row gives a new empty item from
                // GetNewItem instead of null.
                U item = GetNewItem();
                if (ds.Tables.Count > 0)
                {
                    DataTable dt = ds.Tables[0];
                    if (dt.Rows.Count > 0)
                        item = Populate(dt.Rows[0]);
                }
                return item;
            }
        }

        /// <summary>
        /// Returns a single item from a database, given the passed in sql
        /// </summary>
        /// <param name="sql">The sql that must be determined by the client.</param>
        /// <param name="param">The parameter to use in the SQL </param>
        protected U GetItem(string sql, IDataParameter param)
        {
            lock (this)
            {
                DataSet ds = GetDataSetManager().GetDataSet(sql, param);
                U item = default(U);
                if (ds.Tables.Count > 0)
                {
                    DataTable dt = ds.Tables[0];
                    if (dt.Rows.Count > 0)
                        item = Populate(dt.Rows[0]);
                }
                return item;
            }
        }



        protected BiomeDictionary<U> GetDictionary(string sql, IDataParameter param)
        {
            lock (this)
            {
                BiomeDictionary<U> dictionary = buildDictionary();
                DataSet ds = GetDataSetManager().GetDataSet(sql, param);
                if (ds.Tables.Count > 0)
                {
                    foreach (System.Data.DataRow row in ds.Tables[0].Rows)
                    {
                        U adding = Populate(row);
                        IBiomeObject rowType = (IBiomeObject)adding;
                        dictionary.Add(rowType.Guid, adding);
                    }
                }
                return dictionary;
            }
        }


        /// <summary>
        /// Retrieve the data and overwrite ID fields.
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="entity"></param>
        protected void populateIDForPersist(IDbTransaction transaction, U entity)
        {
            // Prepares an entity for saving: a new entity with a known guid takes its existing id,
            // and one without a guid gets a new guid.
            lock (this)
            {
                // if it is a new id of 0 and a guid is set, look up the id
                if (entity.ID == 0 && entity.Guid != Guid.Empty)
                    entity.ID = GetID(transaction, entity.Guid);

                // The guid is generated after the id lookup, so a fresh guid is never searched for
                // in the table.
                if (entity.Guid == Guid.Empty)
                    entity.Guid = Guid.NewGuid();
            }
        }
        #endregion
    }
}
