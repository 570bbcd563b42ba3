/*
 * Generic base for data-access objects that each work on one database table and map its rows to
 * entities of type U. The constructor gets a data layer from DBFactory for the table name, then
 * creates the table (and, if asked, its indexes) when the table doesn't exist yet. Every later
 * query goes through that data layer. Subclasses supply row mapping (Populate), transactional
 * saving, lookups by ID and table/index DDL. The base adds Guid/ID lookups, list, dictionary and
 * single-item readers that run rows through Populate, transactional Persist/Delete wrappers,
 * column creation via ALTER TABLE, and date clamping; most helpers have overloads taking a
 * transaction, a connection or neither, each routed to the matching data-layer call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NorreRex.Database.Configuration;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;

namespace NorreRex.Database
{
    public abstract class AbstractPluggableDAO<U> : IPluggableDAO, IDisposable where U : AbstractObject
    {
        /// <summary>
        /// Static in a generic type, so there is one lock object per closed type: all DAOs for the
        /// same U share it, while DAOs for different U each get their own.
        /// </summary>
        protected static object m_staticLockObject = new object();
        public bool InsertOnly;
        /// <summary>
        /// Number of BeginTransaction attempts made by Persist(U); with the 2000 ms wait after each
        /// failure, five failed attempts spend about 10 seconds sleeping.
        /// </summary>
        public const int TRANSACTION_RETRY_COUNT = 5;
        public const int TRANSACTION_RETRY_WAIT_DURATION = 2000;
        /// <summary>
        /// Optional per-instance callback fired by HandlePostPopulate; when it is null nothing is
        /// invoked, and subclasses decide where in their Populate path to call it.
        /// </summary>
        public PostPopulateDelegate PostPopulate;
        /// <summary>
        /// {0} is the table name and is used twice, so for a table named Widget this selects
        /// "WidgetID" from "Widget"; it relies on the key column being named as the table plus ID,
        /// with identifiers double-quoted.
        /// </summary>
        private const string GET_ID_FROM_GUID = @"
            SELECT ""{0}ID"" 
            FROM ""{0}""
            WHERE GUID = @GUID;";
        private const string GET_GUID_FROM_ID = @"
            SELECT Guid 
            FROM ""{0}""
            WHERE ""{0}ID"" = @ID;";
        /// <summary>
        /// Counts every row of the table named in {0}; used by GetCountSql, which subclasses may
        /// override to change the query.
        /// </summary>
        private const string GET_COUNT = @"
            SELECT Count(*) 
            FROM ""{0}""";
        /// <summary>
        /// {0} is the table name in square brackets and {1} is a full column definition (name
        /// followed by type), e.g. "Notes nvarchar(255)".
        /// </summary>
        protected const string ALTER_ADD = @"
            ALTER TABLE [{0}] 
            Add {1}";
        /// <summary>
        /// {1} is only a column name, bracketed, with no type.
        /// </summary>
        protected const string ALTER_DROP = @"
            ALTER TABLE [{0}] 
            Drop COLUMN [{1}]";

        #region --- Abstract Functions ---

        /// <summary>
        /// Maps one result row to an entity; every GetList, GetItem and GetDictionary helper calls
        /// it once per row it keeps.
        /// </summary>
        public abstract U Populate(DataRow _dr);

        /// <summary>
        /// Writes the entity using the caller's transaction; Persist(U) wraps this with begin,
        /// commit and rollback, and subclasses can call PopulateIDForPersist first to settle ID and
        /// Guid.
        /// </summary>
        public abstract int Persist(IDbTransaction _transaction, U _entity);

        public abstract U Get(int _id);

        public abstract U Get(IDbTransaction _transaction, int _id);

        /// <summary>
        /// Supplies the default entity that GetItem(string) returns when its query yields no rows.
        /// </summary>
        public abstract U GetNewItem();

        /// <summary>
        /// Called by CreateDatabaseTable right after the table is created, and only when the index
        /// flag is true.
        /// </summary>
        public abstract void CreateIndexes();

        public abstract void DropIndexes();

        public delegate void PostPopulateDelegate(U _item);

        /// <summary>
        /// Default throws, so Delete(U) on a subclass that doesn't override this rolls back its
        /// transaction and rethrows the NotImplementedException.
        /// </summary>
        public virtual void Delete(IDbTransaction _transaction, U _entity)
        {
            throw new NotImplementedException("No Delete has been implemented.");
        }

        public void UpdateStatistics()
        {
            // TableName returns null when there is no data layer, but the DataLayer call below
            // still needs one.
            TraceFileHelper.Verbose("Updating Statistics on {0} Beginning", TableName);
            DataLayer.UpdateStatistics();
            TraceFileHelper.Verbose("Updating Statistics on {0} Complete", TableName);
        }

        /// <summary>
        /// Hands the text straight to the data layer with no parameters, so any values have to be
        /// embedded in _sql already; the data set comes back as returned.
        /// </summary>
        public DataSet RunUnsafeSQL(string _sql)
        {
            return DataLayer.GetDataSet(_sql);
        }

        /// <summary>
        /// Default throws, and GetLite(Guid) calls this overload, so both need an override before
        /// use.
        /// </summary>
        public virtual U GetLite(int _id)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region --- Properties ---

        /// <summary>
        /// Assigned only in the constructor and only when both a connection manager and a config
        /// were given; otherwise it stays null. TableName, DatabaseName, Initialize and Dispose
        /// check for null, but the query helpers do not.
        /// </summary>
        protected AbstractDataLayer DataLayer { get; set; }

        /// <summary>
        /// The constructor sets this to null; the _dbConfig argument goes to DBFactory and is not
        /// stored here.
        /// </summary>
        public DatabaseConfig DBConfig { get; private set; }

        #endregion

        #region --- Database Structure Queries ---

        /// <summary>
        /// Runs the text from GetCountSql and converts the single scalar to an int, so an override
        /// of GetCountSql must still return one numeric value.
        /// </summary>
        public virtual int GetCount()
        {
            string sql = GetCountSql();
            return Convert.ToInt32(DataLayer.GetScalarValue(sql));
        }

        /// <summary>
        /// Returns null rather than throwing when there is no data layer, so it can appear in log
        /// messages even on an instance built without a connection manager or config.
        /// </summary>
        public string TableName
        {
            get
            {
                if(DataLayer != null)
                {
                    return DataLayer.TableName;
                }
                return null;
            }
        }

        public string DatabaseName
        {
            get
            {
                if(DataLayer != null)
                {
                    return DataLayer.DatabaseName;
                }
                return null;
            }
        }

        /// <summary>
        /// An empty string makes CreateDatabaseTable do nothing, not even create indexes;
        /// subclasses return their CREATE TABLE text here.
        /// </summary>
        protected virtual string GetTableSql()
        {
            return string.Empty;
        }

        protected virtual string GetCountSql()
        {
            return string.Format(GET_COUNT, DataLayer.TableName);
        }

        #endregion

        #region --- Database Structure Build Functions ---

        /// <summary>
        /// Locks on this instance, so concurrent calls on the same DAO run one at a time; other
        /// instances for the same table are not covered by this lock. Any failure is logged and
        /// rethrown, so during construction it propagates out of the constructor.
        /// </summary>
        protected void CreateDatabaseTable(bool _createIndexes)
        {
            try
            {
                lock(this)
                {
                    string sql = GetTableSql();
                    // Returning here also skips CreateIndexes, so indexes are only built alongside
                    // a table that this method actually created.
                    if(string.IsNullOrEmpty(sql))
                    {
                        return;
                    }
                    DataLayer.ExecuteSQL(sql);
                    // Indexes are created after the table statement has run, because they need the
                    // table to exist.
                    if(_createIndexes)
                    {
                        CreateIndexes();
                    }
                }
            }
            catch(Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
        }

        #endregion

        public virtual int GetID(Guid _guid)
        {
            string sql = string.Format(GET_ID_FROM_GUID, DataLayer.TableName);
            // The Guid is passed as text in its default 36-character hyphenated form, inside a
            // string parameter of size 40.
            return Convert.ToInt32(DataLayer.GetScalarValue(sql, this.ParameterManager.GetStringParameter("@GUID", 40, _guid.ToString())));
        }

        public virtual int GetID(IDbTransaction _transaction, Guid _guid)
        {
            string sql = string.Format(GET_ID_FROM_GUID, DataLayer.TableName);
            // A null transaction falls back to the plain, non-transactional scalar query, so
            // callers such as PopulateIDForPersist may pass null.
            if(_transaction == null)
            {
                return Convert.ToInt32(DataLayer.GetScalarValue(sql, this.ParameterManager.GetStringParameter("@GUID", 40, _guid.ToString())));
            }
            return Convert.ToInt32(DataLayer.GetScalarValue(_transaction, sql, this.ParameterManager.GetStringParameter("@GUID", 40, _guid.ToString())));
        }

        public virtual Guid GetGuid(int _id)
        {
            string sql = string.Format(GET_GUID_FROM_ID, DataLayer.TableName);
            // Convert.ToString gives an empty string for both null and DBNull, so a missing row or
            // null Guid column yields Guid.Empty below; a non-empty value that isn't Guid text
            // makes new Guid throw a FormatException.
            string value = Convert.ToString(DataLayer.GetScalarValue(sql, this.ParameterManager.GetParameter("@ID", DataType.chInteger, _id)));
            if(!string.IsNullOrEmpty(value))
            {
                return new Guid(value);
            }
            return Guid.Empty;
        }

        public virtual Guid GetGuid(IDbTransaction _transaction, int _id)
        {
            string sql = string.Format(GET_GUID_FROM_ID, DataLayer.TableName);
            // The transaction is passed directly to the transactional GetScalarValue overload,
            // with no null fallback in this method.
            string value = Convert.ToString(DataLayer.GetScalarValue(_transaction, sql, this.ParameterManager.GetParameter("@ID", DataType.chInteger, _id)));
            if(!string.IsNullOrEmpty(value))
            {
                return new Guid(value);
            }
            return Guid.Empty;
        }

        public virtual Guid GetGuid(string _sql, DBParameterList _parameters)
        {
            // Passing null routes the query through the non-transactional branch of the overload
            // below.
            return GetGuid(null, _sql, _parameters);
        }

        public virtual Guid GetGuid(IDbTransaction _transaction, string _sql, DBParameterList _parameters)
        {
            // The caller's SQL must return a single value readable as Guid text; an empty or
            // missing value gives Guid.Empty, as in GetGuid(int).
            string value;
            if(_transaction != null)
            {
                value = Convert.ToString(DataLayer.GetScalarValue(_transaction, _sql, _parameters));
            }
            else
            {
                value = Convert.ToString(DataLayer.GetScalarValue(_sql, _parameters));
            }
            if(!string.IsNullOrEmpty(value))
            {
                return new Guid(value);
            }
            return Guid.Empty;
        }

        /// <summary>
        /// Untyped access for callers that only know IPluggableDAO; Get(Guid) costs two queries,
        /// one to turn the Guid into an ID and one to load the entity.
        /// </summary>
        public object GetObject(Guid _guid)
        {
            return Get(_guid);
        }

        public U GetByID(string _sql, int _id)
        {
            try
            {
                using(DBParameterList pl = new DBParameterList(this.ParameterManager))
                {
                    pl.Add("@ID", DataType.chInteger, _id);
                    return GetItem(_sql, pl);
                }
            }
            catch(Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// Untyped counterpart of Get(int), going straight to the subclass lookup by ID.
        /// </summary>
        public object GetObject(int _id)
        {
            return Get(_id);
        }

        /// <summary>
        /// Virtual so subclasses can change how transactions begin, commit and roll back;
        /// Persist(U) and Delete(U) use only these three hooks.
        /// </summary>
        public virtual IDbTransaction BeginTransaction(IDbConnection _connection)
        {
            return _connection.BeginTransaction();
        }

        public virtual void CommitTransaction(IDbTransaction _transaction)
        {
            _transaction.Commit();
        }

        public virtual void RollbackTransaction(IDbTransaction _transaction)
        {
            _transaction.Rollback();
        }

        /// <summary>
        /// Invokes the PostPopulate callback on an item once it has been populated; does nothing
        /// when no callback is attached.
        /// </summary>
        protected void HandlePostPopulate(U _item)
        {
            if(PostPopulate != null)
            {
                PostPopulate(_item);
            }
        }

        /// <summary>
        /// Wraps a name in double quotes, e.g. Widget becomes "Widget", matching the quoting used
        /// by the GET_ query templates.
        /// </summary>
        protected string AddIdentifierDelimiters(string _identifier)
        {
            return string.Format(@"""{0}""", _identifier);
        }

        public virtual U Get(Guid _guid)
        {
            // Two round trips: the Guid is resolved to an ID with GetID, then the subclass
            // Get(int) loads the entity.
            int id = GetID(_guid);
            return Get(id);
        }

        /// <summary>
        /// Get a business object given a transaction and unique global ID
        /// </summary>
        /// <param name="_transaction"></param>
        /// <param name="_guid"></param>
        /// <returns></returns>
        public virtual U Get(IDbTransaction _transaction, Guid _guid)
        {
            // Both steps use the same transaction, so the lookup can see rows written earlier in
            // that transaction.
            int id = GetID(_transaction, _guid);
            return Get(_transaction, id);
        }

        public virtual U GetLite(Guid _guid)
        {
            // Resolves the Guid outside any transaction, then defers to the subclass GetLite(int).
            int _id = GetID(_guid);
            return GetLite(_id);
        }

        /// <summary>
        /// Opens a connection, tries to begin a transaction, calls the subclass Persist with it and
        /// commits. On any failure it tries a rollback and rethrows the original exception; the
        /// finally block disposes the transaction and closes the connection on both paths.
        /// </summary>
        public void Persist(U _entity)
        {
            IDbConnection connection = null;
            IDbTransaction transaction = null;
            try
            {
                connection = DataLayer.GetConnection();
                // The loop stops at the first successful BeginTransaction; each failure is logged
                // at debug level and followed by a 2000 ms sleep before the next attempt.
                for(int attempt = 0; attempt < TRANSACTION_RETRY_COUNT; attempt++)
                {
                    try
                    {
                        transaction = BeginTransaction(connection);
                        break;
                    }
                    catch(Exception)
                    {
                        TraceFileHelper.Debug("Failed to get transaction waiting {0} attempt {1}", TRANSACTION_RETRY_WAIT_DURATION, attempt);
                        System.Threading.Thread.Sleep(TRANSACTION_RETRY_WAIT_DURATION);
                    }
                }
                Persist(transaction, _entity);
                CommitTransaction(transaction);
            }
            catch
            {
                // The rollback has its own try/catch so that a failing rollback is only logged and
                // the bare throw below still rethrows the exception that caused the rollback.
                try
                {
                    if(transaction != null)
                    {
                        RollbackTransaction(transaction);
                    }
                }
                catch(Exception ex)
                {
                    TraceFileHelper.Warning("Unable to Rollback transaction");
                    TraceFileHelper.Exception(ex);
                }
                throw;
            }
            finally
            {
                // Runs on success and failure alike; the transaction is disposed before the
                // connection is closed, which mirrors the order in which they were opened.
                if(transaction != null)
                    transaction.Dispose();

                DataLayer.CloseConnectionIfOpen(connection);
            }
        }

        /// <summary>
        /// Same shape as Persist(U), but it makes a single BeginTransaction attempt with no retry
        /// and has no separate try/catch around the rollback.
        /// </summary>
        public virtual void Delete(U _entity)
        {
            IDbConnection connection = null;
            IDbTransaction transaction = null;
            try
            {
                connection = DataLayer.GetConnection();
                transaction = BeginTransaction(connection);
                Delete(transaction, _entity);
                CommitTransaction(transaction);
            }
            catch(Exception)
            {
                if(transaction != null)
                {
                    RollbackTransaction(transaction);
                }
                throw;
            }
            finally
            {
                if(transaction != null)
                    transaction.Dispose();

                DataLayer.CloseConnectionIfOpen(connection);
            }
        }

        /// <summary>
        /// Every GetList overload starts from this empty list, so a query with no rows returns an
        /// empty list rather than null.
        /// </summary>
        protected List<U> BuildList()
        {
            return new List<U>();
        }

        /// <summary>
        /// Virtual so a subclass can supply its own dictionary instance for the GetDictionary
        /// helpers to fill.
        /// </summary>
        protected virtual BiomeDictionary<U> BuildDictionary()
        {
            return new BiomeDictionary<U>();
        }

        /// <summary>
        /// Read through the data layer on each access, so it needs DataLayer to be set; the Guid
        /// and ID lookups build their parameters with it.
        /// </summary>
        public ParameterManager ParameterManager
        {
            get { return DataLayer.ParameterManager; }
        }

        /// <summary>
        /// Both arguments must be non-null for the DAO to get a data layer and check its table.
        /// Initialize runs inside this constructor, so the virtual GetTableSql and CreateIndexes
        /// dispatch to the subclass overrides before the subclass constructor body has run.
        /// </summary>
        protected AbstractPluggableDAO(AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, string _tableName, bool _createIndexes)
        {
            this.DBConfig = null;
            if(_connectionManager != null && _dbConfig != null)
            {
                this.DataLayer = DBFactory.GetDataLayer(_connectionManager, _dbConfig, _tableName);
                Initialize(_createIndexes);
            }
        }

        private void Initialize(bool _createIndexes)
        {
            // The table is created only when TableExists reports it missing; an existing table is
            // left as is and CreateIndexes is not called for it.
            if(this.DataLayer != null && !this.DataLayer.TableExists())
            {
                CreateDatabaseTable(_createIndexes);
            }
        }

        #region --- Get List Functions ---

        /// <summary>
        /// Retrieves a list of type U given a SQL statement, returns type U's populated from the data rows returned
        /// </summary>
        /// <param name="_sql"></param>
        /// <param name="_parameters"></param>
        /// <returns></returns>
        protected List<U> GetList(string _sql, DBParameterList _parameters)
        {
            // Only the first table of the returned data set is read; each row goes through
            // Populate in result order, and both the data set and the table are disposed once
            // mapping is done.
            List<U> entityList = BuildList();

            using(var ds = DataLayer.GetDataSet(_sql, _parameters))
            {
                if(ds.Tables.Count > 0)
                {
                    using(DataTable dt = ds.Tables[0])
                    {
                        foreach(DataRow dr in dt.Rows)
                        {
                            entityList.Add(Populate(dr));
                        }
                    }
                }
            }
            return entityList;
        }

        /// <summary>
        /// Retrieves a list of type Guid given a SQL statement, read from the Guid column of the data rows returned
        /// </summary>
        /// <param name="_sql"></param>
        /// <param name="_parameters"></param>
        /// <returns></returns>
        protected List<Guid> GetGuidList(string _sql, DBParameterList _parameters)
        {
            // Passing null makes the overload below use the non-transactional GetDataSet.
            return GetGuidList(null, _sql, _parameters);
        }

        protected List<Guid> GetGuidList(IDbTransaction _transaction, string _sql, DBParameterList _parameters)
        {
            // Both branches fill this same list, so the result is an empty list, not null, when
            // the query returns no tables or no rows.
            List<Guid> guidlist = new List<Guid>();
            if(_transaction != null)
            {
                using(var ds = DataLayer.GetDataSet(_transaction, _sql, _parameters))
                {
                    PopulateListFromDataTable(ds, guidlist);
                }
            }
            else
            {
                using(var ds = DataLayer.GetDataSet(_sql, _parameters))
                {
                    PopulateListFromDataTable(ds, guidlist);
                }
            }
            return guidlist;
        }

        /// <summary>
        /// Appends to the caller's list, reading each row's "Guid" column through
        /// StaticRowHandler.GetStringAsGuid; the query must therefore return a column with that
        /// exact name.
        /// </summary>
        private void PopulateListFromDataTable(DataSet ds, List<Guid> list)
        {
            if(ds.Tables.Count > 0)
            {
                using(DataTable dt = ds.Tables[0])
                {
                    foreach(DataRow dr in dt.Rows)
                    {
                        list.Add(StaticRowHandler.GetStringAsGuid(dr, "Guid"));
                    }
                }
            }
        }

        /// <summary>
        /// Retrieves a list of type U given a SQL statement and transaction, returns type U's populated from the data rows returned
        /// </summary>
        /// <param name="_transaction"></param>
        /// <param name="_sql"></param>
        /// <param name="_parameters"></param>
        /// <returns></returns>
        protected List<U> GetList(IDbTransaction _transaction, string _sql, DBParameterList _parameters)
        {
            // Same mapping as GetList(string, DBParameterList), but the query runs on the caller's
            // transaction.
            List<U> entityList = BuildList();

            using(var ds = DataLayer.GetDataSet(_transaction, _sql, _parameters))
            {
                if(ds.Tables.Count > 0)
                {
                    using(DataTable dt = ds.Tables[0])
                    {
                        foreach(DataRow dr in dt.Rows)
                        {
                            entityList.Add(Populate(dr));
                        }
                    }
                }
            }
            return entityList;
        }

        protected List<U> GetList(IDbConnection _connection, string _sql, DBParameterList _parameters)
        {
            // Runs on the caller's open connection; this method does not close it.
            List<U> entityList = BuildList();

            using(var ds = DataLayer.GetDataSet(_connection, _sql, _parameters))
            {
                if(ds.Tables.Count > 0)
                {
                    using(DataTable dt = ds.Tables[0])
                    {
                        foreach(DataRow dr in dt.Rows)
                        {
                            entityList.Add(Populate(dr));
                        }
                    }
                }
            }
            return entityList;
        }

        protected List<U> GetList(IDbConnection _connection, string _sql, IDataParameter _param)
        {
            // Single-parameter variant of the connection overload above, with the same
            // first-table, every-row mapping.
            List<U> entityList = BuildList();

            using(var ds = DataLayer.GetDataSet(_connection, _sql, _param))
            {
                if(ds.Tables.Count > 0)
                {
                    using(DataTable dt = ds.Tables[0])
                    {
                        foreach(DataRow dr in dt.Rows)
                        {
                            entityList.Add(Populate(dr));
                        }
                    }
                }
            }
            return entityList;
        }

        protected List<U> GetList(string _sql)
        {
            // No parameters, so any values must already be written into _sql.
            List<U> entityList = BuildList();

            using(var ds = DataLayer.GetDataSet(_sql))
            {
                if(ds.Tables.Count > 0)
                {
                    using(DataTable dt = ds.Tables[0])
                    {
                        foreach(DataRow dr in dt.Rows)
                        {
                            entityList.Add(Populate(dr));
                        }
                    }
                }
            }
            return entityList;
        }

        protected BiomeDictionary<U> GetDictionary(string _sql)
        {
            // Each populated item is cast to IBiomeObject and keyed by its Guid, so U is expected
            // to implement that interface and the query to return the columns Populate needs to
            // fill the Guid.
            BiomeDictionary<U> list = BuildDictionary();

            using(var ds = DataLayer.GetDataSet(_sql))
            {
                if(ds.Tables.Count > 0)
                {
                    using(DataTable dt = ds.Tables[0])
                    {
                        foreach(DataRow dr in dt.Rows)
                        {
                            U item = Populate(dr);
                            IBiomeObject biomeItem = item as IBiomeObject;
                            list.Add(biomeItem.Guid, item);
                        }
                    }
                }
            }
            return list;
        }

        protected List<U> GetList(string _sql, IDataParameter _param)
        {
            // Same first-table, every-row mapping as the other GetList overloads, with a single
            // parameter and no transaction.
            List<U> entityList = BuildList();

            using(var ds = DataLayer.GetDataSet(_sql, _param))
            {
                if(ds.Tables.Count > 0)
                {
                    using(DataTable dt = ds.Tables[0])
                    {
                        foreach(DataRow dr in dt.Rows)
                        {
                            entityList.Add(Populate(dr));
                        }
                    }
                }
            }
            return entityList;
        }

        /// <summary>
        /// Virtual, unlike the other GetDictionary overloads, so subclasses can change how the
        /// parameterised dictionary is built.
        /// </summary>
        protected virtual BiomeDictionary<U> GetDictionary(string _sql, DBParameterList _parameters)
        {
            BiomeDictionary<U> list = BuildDictionary();

            using(DataSet ds = DataLayer.GetDataSet(_sql, _parameters))
            {
                if(ds.Tables.Count > 0)
                {
                    using(DataTable dt = ds.Tables[0])
                    {
                        foreach(DataRow dr in dt.Rows)
                        {
                            U item = Populate(dr);
                            IBiomeObject biomeItem = item as IBiomeObject;
                            list.Add(biomeItem.Guid, item);
                        }
                    }
                }
            }
            return list;
        }

        #endregion

        #region --- Get Item Functions (Used for retrieving a single BO) ---

        protected U GetItem(IDbTransaction _transaction, string _sql, DBParameterList _pl)
        {
            // A null transaction falls back to the non-transactional GetDataSet, which is how
            // GetItem(string, DBParameterList) reaches the plain query.
            if(_transaction != null)
            {
                using(var ds = DataLayer.GetDataSet(_transaction, _sql, _pl))
                {
                    return GetItemFromDataSet(ds);
                }
            }
            else
            {
                using(var ds = DataLayer.GetDataSet(_sql, _pl))
                {
                    return GetItemFromDataSet(ds);
                }
            }
        }

        private U GetItemFromDataSet(DataSet ds)
        {
            // Only the first row of the first table is mapped and any further rows are ignored;
            // with no tables or no rows the result is null.
            U entity = null;
            if(ds.Tables.Count > 0)
            {
                using(DataTable dt = ds.Tables[0])
                {
                    if(dt.Rows.Count > 0)
                    {
                        entity = Populate(dt.Rows[0]);
                    }
                }
            }
            return entity;
        }

        /// <summary>
        /// Clamps only the lower bound: a date earlier than NamedDateValues.MinDate becomes
        /// MinDate, and every later date is returned unchanged, however large.
        /// </summary>
        internal DateTime GetMinQueryDate(DateTime _dateTime)
        {
            if (_dateTime < NamedDateValues.MinDate)
                return NamedDateValues.MinDate;

            return _dateTime;
        }

        /// <summary>
        /// Upper-bound counterpart of GetMinQueryDate: only dates after NamedDateValues.MaxDate are
        /// replaced, with MaxDate.
        /// </summary>
        internal DateTime GetMaxQueryDate(DateTime _dateTime)
        {
            if (_dateTime > NamedDateValues.MaxDate)
                return NamedDateValues.MaxDate;

            return _dateTime;
        }

        protected U GetItem(IDbConnection _connection, string _sql, DBParameterList _pl)
        {
            // Uses the caller's connection and, like the other GetItem overloads, maps only the
            // first row, returning null when there is none.
            using(var ds = DataLayer.GetDataSet(_connection, _sql, _pl))
            {
                U entity = null;
                if(ds.Tables.Count > 0)
                {
                    using(DataTable dt = ds.Tables[0])
                    {
                        if(dt.Rows.Count > 0)
                        {
                            entity = Populate(dt.Rows[0]);
                        }
                    }
                }
                return entity;
            }
        }

        protected U GetItem(IDbConnection _connection, string _sql, IDataParameter _param)
        {
            // Single-parameter form of the connection overload above; it also returns null when
            // nothing matches.
            using(var ds = DataLayer.GetDataSet(_connection, _sql, _param))
            {
                U entity = null;
                if(ds.Tables.Count > 0)
                {
                    using(DataTable dt = ds.Tables[0])
                    {
                        if(dt.Rows.Count > 0)
                        {
                            entity = Populate(dt.Rows[0]);
                        }
                    }
                }
                return entity;
            }
        }

        protected U GetItem(IDbTransaction _transaction, string _sql, IDataParameter _param)
        {
            // The transaction is passed straight to the data layer here, with no null fallback as
            // in the DBParameterList overload.
            using(var ds = DataLayer.GetDataSet(_transaction, _sql, _param))
            {
                U entity = null;
                if(ds.Tables.Count > 0)
                {
                    using(DataTable dt = ds.Tables[0])
                    {
                        if(dt.Rows.Count > 0)
                        {
                            entity = Populate(dt.Rows[0]);
                        }
                    }
                }
                return entity;
            }
        }

        protected U GetItem(string _sql, DBParameterList _pl)
        {
            // The cast picks the transaction overload over the connection one, since a bare null
            // would be ambiguous; that overload's null branch then runs the plain query.
            return GetItem((IDbTransaction)null, _sql, _pl);
        }

        protected U GetItem(string _sql)
        {
            using(var ds = DataLayer.GetDataSet(_sql))
            {
                // Unlike the other GetItem overloads, a query with no rows returns whatever
                // GetNewItem supplies instead of null.
                U entity = GetNewItem();
                if(ds.Tables.Count > 0)
                {
                    using(DataTable dt = ds.Tables[0])
                    {
                        if(dt.Rows.Count > 0)
                        {
                            entity = Populate(dt.Rows[0]);
                        }
                    }
                }
                return entity;
            }
        }

        protected U GetItem(string _sql, IDataParameter _param)
        {
            // Single-parameter, non-transactional variant; it returns null when no row comes back.
            using(var ds = DataLayer.GetDataSet(_sql, _param))
            {
                U entity = null;
                if(ds.Tables.Count > 0)
                {
                    using(DataTable dt = ds.Tables[0])
                    {
                        if(dt.Rows.Count > 0)
                        {
                            entity = Populate(dt.Rows[0]);
                        }
                    }
                }
                return entity;
            }
        }

        protected BiomeDictionary<U> GetDictionary(string _sql, IDataParameter _param)
        {
            // Same Guid keying as the other GetDictionary overloads, with one parameter.
            BiomeDictionary<U> list = BuildDictionary();

            using(var ds = DataLayer.GetDataSet(_sql, _param))
            {
                if(ds.Tables.Count > 0)
                {
                    using(DataTable dt = ds.Tables[0])
                    {
                        foreach(DataRow dr in dt.Rows)
                        {
                            U item = Populate(dr);
                            IBiomeObject biomeItem = item as IBiomeObject;
                            list.Add(biomeItem.Guid, item);
                        }
                    }
                }
            }
            return list;
        }

        #endregion

        /// <summary>
        /// For an entity with ID 0 but a known Guid, it looks up the existing row ID by Guid inside
        /// the caller's transaction; for an entity with no Guid, it assigns a new one. The lookup
        /// runs first so that a freshly generated Guid is never searched for: ID 0 with Guid X gets
        /// ID = GetID(tx, X), while ID 0 with Guid.Empty keeps ID 0 and receives a new Guid.
        /// </summary>
        protected void PopulateIDForPersist(IDbTransaction _transaction, U _entity)
        {
            if(_entity.ID == 0 && _entity.Guid != Guid.Empty)
            {
                _entity.ID = GetID(_transaction, _entity.Guid);
            }

            if(_entity.Guid == Guid.Empty)
            {
                _entity.Guid = Guid.NewGuid();
            }
        }

        /// <summary>
        /// Limits DateTime's to no lower than the minimum query date
        /// and no higher than the maximum query date.
        /// </summary>
        /// <param name="_dateTime"></param>
        /// <returns></returns>
        protected DateTime GetQueryDate(DateTime _dateTime)
        {
            if(_dateTime < NamedDateValues.MinDate)
                return NamedDateValues.MinDate;

            if(_dateTime > NamedDateValues.MaxDate)
                return NamedDateValues.MaxDate;

            return _dateTime;
        }

        /// <summary>
        /// Limits DateTimes no lower than the minimum query date
        /// and no higher than the maximum query date.
        /// </summary>
        protected DateTime? GetQueryDate(DateTime? _dateTime)
        {
            // A null input stays null, so an absent filter remains absent instead of being clamped
            // to a bound.
            if(!_dateTime.HasValue)
                return null;

            // Lifted comparisons on DateTime? are false when a side is null, but null has already
            // returned above, so these behave as in the non-nullable overload.
            if(_dateTime < NamedDateValues.MinDate)
                return NamedDateValues.MinDate;

            if(_dateTime > NamedDateValues.MaxDate)
                return NamedDateValues.MaxDate;

            return _dateTime;
        }

        /// <summary>
        /// Thin forwarders to the data layer, one for each context (transaction, connection or
        /// none); the meaning of the returned int is set by DataLayer.ExecuteSQLGetID.
        /// </summary>
        protected int ExecuteSQLGetID(IDbTransaction _transaction, string _sql, DBParameterList _pl)
        {
            return DataLayer.ExecuteSQLGetID(_transaction, _sql, _pl);
        }

        protected int ExecuteSQLGetID(IDbConnection _connection, string _sql, DBParameterList _pl)
        {
            return DataLayer.ExecuteSQLGetID(_connection, _sql, _pl);
        }

        protected int ExecuteSQLGetID(string _sql, DBParameterList _pl)
        {
            return DataLayer.ExecuteSQLGetID(_sql, _pl);
        }

        /// <summary>
        /// The ExecuteSQL wrappers return whatever int the matching DataLayer.ExecuteSQL overload
        /// returns.
        /// </summary>
        protected int ExecuteSQL(IDbTransaction _transaction, string _sql, DBParameterList _pl)
        {
            return DataLayer.ExecuteSQL(_transaction, _sql, _pl);
        }

        protected int ExecuteSQL(IDbConnection _connection, string _sql, DBParameterList _pl)
        {
            return DataLayer.ExecuteSQL(_connection, _sql, _pl);
        }

        protected int ExecuteSQL(string _sql, DBParameterList _pl)
        {
            return DataLayer.ExecuteSQL(_sql, _pl);
        }

        protected int ExecuteSQL(string _sql, IDataParameter _parameter)
        {
            return DataLayer.ExecuteSQL(_sql, _parameter);
        }

        protected int ExecuteSQL(string _sql)
        {
            return DataLayer.ExecuteSQL(_sql);
        }

        protected void EnsureColumnExists(string _columnName, Type _dataType)
        {
            // Passing null runs both the column check and any ALTER outside a transaction.
            EnsureColumnExists(null, _columnName, _dataType);
        }

        protected void EnsureColumnExists(IDbTransaction _transaction, string _columnName, Type _dataType)
        {
            // The check and the ALTER are separate statements, so the column is added only when
            // CheckForColumn finds no exact name match.
            if(!CheckForColumn(_transaction, _columnName))
                AddColumn(_transaction, _columnName, _dataType);
        }

        protected bool CheckForColumn(IDbTransaction _transaction, string _columnName)
        {
            // The column names come from the data layer for this DAO's table, read in the caller's
            // transaction when one is given.
            List<string> columns;

            if(_transaction != null)
            {
                columns = DataLayer.GetColumns(_transaction, true, TableName);
            }
            else
            {
                columns = DataLayer.GetColumns(true, TableName);
            }

            foreach(string name in columns)
            {
                // String == is an ordinal, case-sensitive comparison, so "Notes" does not match
                // "notes" and EnsureColumnExists would go on to add the column.
                if(_columnName == name)
                {
                    return true;
                }
            }

            return false;
        }

        protected bool CheckForColumn(string _columnName)
        {
            return CheckForColumn(null, _columnName);
        }

        protected void AddColumn(IDbTransaction _transaction, string _columnName, string _type)
        {
            // The name and type are joined as given, with the column name unquoted, e.g. ("Notes",
            // "nvarchar(255)") becomes ALTER TABLE [Widget] Add Notes nvarchar(255).
            string column = _columnName + " " + _type;

            string sql = string.Format(ALTER_ADD, TableName, column);

            if(_transaction != null)
            {
                DataLayer.ExecuteSQL(_transaction, sql);
            }
            else
            {
                DataLayer.ExecuteSQL(sql);
            }
        }

        protected void AddColumn(string _columnName, string _type)
        {
            AddColumn(null, _columnName, _type);
        }

        protected void AddColumn(IDbTransaction _transaction, string _columnName, Type _dataType)
        {
            // The SQL type comes from GetSQLColumnDataType, so e.g. ("Count", typeof(int)) adds
            // "Count nvarchar(255)".
            string columnDefinition = string.Format(@"{0} {1}", _columnName, GetSQLColumnDataType(_dataType));
            string sql = string.Format(ALTER_ADD, TableName, columnDefinition);

            if(_transaction != null)
            {
                DataLayer.ExecuteSQL(_transaction, sql);
            }
            else
            {
                DataLayer.ExecuteSQL(sql);
            }
        }

        protected void AddColumn(string _columnName, Type _dataType)
        {
            // Non-transactional form of the Type-based AddColumn, passing null for the
            // transaction.
            AddColumn(null, _columnName, _dataType);
        }

        /// <summary>
        /// Maps a .NET type to a column type: Tristate and bool become nvarchar(20), while double,
        /// int and long become nvarchar(255), so these values are stored as text. string uses the
        /// data layer's large string type, DateTime uses datetime, BlobPointer uses the large
        /// binary type, and any other type, Guid included, becomes UniqueIdentifier.
        /// </summary>
        public string GetSQLColumnDataType(Type columnType)
        {
            // Read before the type checks, so the data layer is queried even when the type is not
            // string.
            string dataDefinition = DataLayer.GetLargeStringDataType();

            if(columnType == typeof(Tristate))
                return "nvarchar(20)";
            if(columnType == typeof(string))
                return dataDefinition;
            if(columnType == typeof(double))
                return "nvarchar(255)";
            // int and Int32 name the same type, so the second test never matches on its own.
            if(columnType == typeof(int) || columnType == typeof(Int32))
                return "nvarchar(255)";
            if(columnType == typeof(long))
                return "nvarchar(255)";
            if(columnType == typeof(DateTime))
                return "datetime";
            if(columnType == typeof(bool))
                return "nvarchar(20)";
            if(columnType == typeof(BlobPointer))
                return DataLayer.GetLargeBinaryDataType();
            return "UniqueIdentifier";
        }

        /// <summary>
        /// Releases only the data layer, which is absent when the DAO was constructed without a
        /// connection manager or config; connections opened by Persist and Delete are closed there.
        /// </summary>
        public virtual void Dispose()
        {
            if(this.DataLayer != null)
            {
                this.DataLayer.Dispose();
            }
        }
    }
}
