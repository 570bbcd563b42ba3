namespace NorreRex.DAOs
{
    using System.Collections.Generic;
    using System.Data;
    using NorreRex.Database;
    using NorreRex.Local.Objects;
    using NorreRex.Helpers;

    /// <summary>
    /// Database Access Object for LoginClients
    /// </summary>
    internal class LoginClientDAO : AbstractPluggableDAO<LoginClient>
    {
        #region Member Variables
        /// <summary>
        /// {0} is filled with the data layer's identity column type. Latest and Demo hold 'Y'/'N'
        /// flags.
        /// </summary>
        private const string CREATE_TABLE = @"
            CREATE TABLE LoginClient(
	            LoginClientID {0},
	            Guid uniqueidentifier NOT NULL,
                ChandelierIdentifier nvarchar(255) NOT NULL,
                Name nvarchar(255) NOT NULL,
                ServerURL nvarchar(255) NOT NULL,
                Latest nchar(1) NOT NULL, 
                Demo nvarchar(20) )";

        /// <summary>
        /// Starts with no SELECT and ends at FROM, so it can only be used after a SELECT prefix.
        /// </summary>
        private const string BASE_COLUMNS = @"
            LoginClientID, Guid, Name, ServerURL, Latest, Demo, ChandelierIdentifier
            FROM LoginClient";

        private const string GET = @"
            SELECT 
            LoginClientID, Guid, Name, ServerURL, Latest, Demo, ChandelierIdentifier
            FROM LoginClient 
            WHERE LoginClientID = @LoginClientID";

        private const string GET_BY_NAME = @"
            SELECT 
            LoginClientID, Guid, Name, ServerURL, Latest, Demo, ChandelierIdentifier
            FROM LoginClient  
            WHERE Name = @ClientName";

        private const string GET_ALL = @"
            SELECT 
            LoginClientID, Guid, Name, ServerURL, Latest, Demo, ChandelierIdentifier
            FROM LoginClient ";

        private const string GET_ALL_NON_DEMO = @"
            SELECT 
            LoginClientID, Guid, Name, ServerURL, Latest, Demo, ChandelierIdentifier
            FROM LoginClient
            WHERE Demo = 'N'";

        private const string GET_LATEST = @"
            SELECT 
            LoginClientID, Guid, Name, ServerURL, Latest, Demo, ChandelierIdentifier
            FROM LoginClient 
            WHERE Latest = 'Y'";

        /// <summary>
        /// New rows are never marked latest. SetLatest is the only way to set the flag.
        /// </summary>
        private const string INSERT = @"
            INSERT INTO LoginClient(Guid, Name, ServerURL, Latest, Demo, ChandelierIdentifier)
            VALUES (@Guid, @Name, @ServerURL, 'N', @Demo, @ChandelierIdentifier)";

        /// <summary>
        /// Any update clears the Latest flag, so saving the current latest client removes its
        /// latest status.
        /// </summary>
        private const string UPDATE = @"
            UPDATE LoginClient
            Set Guid = @Guid,
                Name = @Name,
                ServerURL = @ServerURL,
                Latest = 'N',
                Demo = @Demo,
                ChandelierIdentifier = @ChandelierIdentifier
            WHERE LoginClientID = @ID";

        private const string CLEAR_LATEST = @"
            UPDATE LoginClient
            SET Latest = 'N'
            WHERE Latest = 'Y'";

        private const string SET_LATEST = @"
            UPDATE LoginClient
            SET Latest = 'Y'
            WHERE LoginClientID = @LoginClientID";

        private const string SET_NOT_DEMO = @"
            UPDATE LoginClient
            SET Demo = 'N'
            WHERE LoginClientID = @LoginClientID";

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="LoginClientDAO"/> class.
        /// </summary>
        /// <param name="_connectionManager">The connection Manager.</param>
        /// <param name="_dbConfig">The db configuration.</param>
        public LoginClientDAO(
            AbstractConnectionManager _connectionManager,
            Database.Configuration.DatabaseConfig _dbConfig)
            : base(_connectionManager, _dbConfig, "LoginClient", true)
        {

        }

        /// <summary>
        /// Not used.
        /// </summary>
        public override void CreateIndexes()
        {
        }

        /// <summary>
        /// Not used.
        /// </summary>
        public override void DropIndexes()
        {
        }

        /// <summary>
        /// Constructs and returns the sql required to create the LoginClient database table.
        /// </summary>
        /// <returns>Returns the table's SQL.</returns>
        protected override string GetTableSql()
        {
            return string.Format(CREATE_TABLE, DataLayer.GetIdentityDataType(false, true));
        }

        /// <summary>
        /// Creates a LoginClient using the supplied database row.
        /// </summary>
        /// <param name="_dr">The database Row to create the object from</param>
        /// <returns>Returns the created object.</returns>
        public override LoginClient Populate(DataRow _dr)
        {
            // Latest and Demo are selected but never read here, so the loaded object keeps the
            // defaults that GetNewItem gives it.
            LoginClient _result = GetNewItem();

            _result.ID = StaticRowHandler.GetInteger(_dr, "LoginClientID");
            _result.Guid = StaticRowHandler.GetStringAsGuid(_dr, "Guid");
            _result.Name = StaticRowHandler.GetString(_dr, "Name");
            _result.ServerURL = StaticRowHandler.GetString(_dr, "ServerURL");
            _result.ChandelierIdentifier = StaticRowHandler.GetString(_dr, "ChandelierIdentifier");

            return _result;
        }
        
        /// <summary>
        /// Persists the login client to the login client database table
        /// </summary>
        /// <param name="_transaction">Current transaction</param>
        /// <param name="_entity">The login client to persist</param>
        public override int Persist(IDbTransaction _transaction, LoginClient _entity)
        {
            DBParameterList _parms = new DBParameterList(ParameterManager);
            try
            {
                // Every public method locks on this instance, so calls on one DAO never overlap.
                System.Threading.Monitor.Enter(this);

                _parms.Add("@Guid", 50, _entity.Guid.ToString());
                _parms.Add("@Name", 255, _entity.Name);
                _parms.Add("@ServerURL", 255, _entity.ServerURL);
                _parms.Add("@ChandelierIdentifier", 255, _entity.ChandelierIdentifier);
                _parms.AddBooleanAsString("@Demo", _entity.IsDemo);

                // An ID of 0 means the row is new. The generated ID is written back to the entity.
                if (_entity.ID == 0)
                {
                    _entity.ID = ExecuteSQLGetID(_transaction, INSERT, _parms);
                    return _entity.ID;
                }
                else
                {
                    // The name "@id" differs in case from "@ID" in UPDATE. Matching depends on how
                    // the data layer compares parameter names.
                    _parms.Add("@id", DataType.Numeric, _entity.ID);

                    return ExecuteSQL(_transaction, UPDATE, _parms); ;
                }
            }
            catch (System.Exception e)
            {
                TraceFileHelper.Exception(e);
                throw;
            }
            finally
            {
                _parms.Dispose();
                System.Threading.Monitor.Exit(this);
            }

        }

        /// <summary>
        /// Gets a LoginClient from the login client table that matches the specified login client ID.
        /// </summary>
        /// <param name="_id">The login client ID to retrieve the login client by.</param>
        /// <returns>Returns the LoginClient.</returns>
        public override LoginClient Get(int _id)
        {
            return Get(null, _id);
        }

        public override LoginClient Get(IDbTransaction _transaction, int _id)
        {
            DBParameterList _parms = new DBParameterList(ParameterManager);
            try
            {
                System.Threading.Monitor.Enter(this);

                // An ID of 0 never matches a stored row, so it returns null without querying.
                if (_id == 0)
                {
                    return null;
                }

                _parms.Add("@LoginClientID", DataType.Numeric, _id);

                return GetItem(_transaction, GET, _parms);
            }
            catch (System.Exception e)
            {
                TraceFileHelper.Exception(e);
                throw;
            }
            finally
            {
                _parms.Dispose();
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Gets all login clients from the database that are not demo clients.
        /// </summary>
        /// <returns>Returns the LoginClients.</returns>
        public List<LoginClient> GetLoginClients()
        {
            try
            {
                System.Threading.Monitor.Enter(this);

                return GetList(GET_ALL_NON_DEMO);
            }
            catch(System.Exception e)
            {
                TraceFileHelper.Exception(e);
                throw;
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Gets the login client from the database that match the specified client name.
        /// </summary>
        /// <param name="_clientName">The client name to get the login client by.</param>
        /// <returns>Returns the LoginClient.</returns>
        public List<LoginClient> GetLoginClients(string _clientName)
        {
            DBParameterList _parms = new DBParameterList(ParameterManager);
            try
            {
                System.Threading.Monitor.Enter(this);

                _parms.Add("@ClientName", 255, _clientName);

                return GetList(GET_BY_NAME, _parms);
            }
            catch (System.Exception e)
            {
                TraceFileHelper.Exception(e);
                // Unlike the other readers, this one returns null on error, so callers must handle
                // null as well as an empty list.
                return null;
            }
            finally
            {
                _parms.Dispose();
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Creates a new instance of type LoginClient
        /// </summary>
        /// <returns>The created object</returns>
        public override LoginClient GetNewItem()
        {
            return new LoginClient();
        }

        /// <summary>
        /// Stores the specified LoginClient as the latest login client in the login client table.
        /// </summary>
        /// <param name="_clientId">The client ID of the login client to set as the latest login client.</param>
        internal void SetLatest(int _clientId, bool _isDemo)
        {
            // A demo client never becomes latest, and the existing latest flag is left in place.
            if (!_isDemo)
            {
                DBParameterList _parms = new DBParameterList(ParameterManager);
                try
                {
                    System.Threading.Monitor.Enter(this);

                    // Clearing first leaves at most one latest row. The two statements run without
                    // a transaction, so a failure between them leaves none marked.
                    ExecuteSQL(CLEAR_LATEST, _parms);

                    _parms.Add("@LoginClientID", DataType.Numeric, _clientId);
                    ExecuteSQL(SET_LATEST, _parms);
                }
                finally
                {
                    // The lock is released before the parameters are disposed, unlike in the other
                    // methods.
                    System.Threading.Monitor.Exit(this);
                    _parms.Dispose();
                }
            }
        }

        /// <summary>
        /// Gets the latest login client from the database
        /// </summary>
        /// <returns>Returns the Login Client with the latest value set to true.</returns>
        public LoginClient GetLatest()
        {
            try
            {
                System.Threading.Monitor.Enter(this);

                // If several rows were marked 'Y', which one is returned depends on GetItem.
                return GetItem(GET_LATEST);
            }
            catch (System.Exception e)
            {
                TraceFileHelper.Exception(e);
                throw;
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Despite the name, this clears the demo flag and makes the client appear in
        /// GetLoginClients().
        /// </summary>
        public void SetDemo(int _id)
        {
            DBParameterList _parms = new DBParameterList(ParameterManager);
            try
            {
                System.Threading.Monitor.Enter(this);

                _parms.Add("@LoginClientID", DataType.Numeric, _id);
                ExecuteSQL(SET_NOT_DEMO, _parms);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
                _parms.Dispose();
            }
        }
    }
}
