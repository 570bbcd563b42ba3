/*
 * Stores and looks up remote sessions in the RemoteSession table through the pluggable DAO base
 * class. Lookups by numeric ID, by session guid, or by guid plus device ID all select the same
 * thirteen columns that Populate reads. Persist requires an application guid and asks the base
 * class to populate the ID. It then updates when the ID is positive and inserts otherwise; the
 * update only refreshes access data and slides the expiry forward. CloseSessions ends every
 * still-open session of a user by moving its expiry to the current database time.
 */
using System;
using System.Data;

using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Objects;

namespace NorreRex.ServerSession.DAOs
{
    /// <summary>
    /// Queries that report failure log the exception to the trace file and rethrow it, so callers
    /// still see the error.
    /// </summary>
    public class RemoteSessionDAO : AbstractPluggableDAO<RemoteSession>
    {
        #region SQL Strings
        /// <summary>
        /// Column list shared by the filtered queries below, with no WHERE clause.
        /// </summary>
        private const string BASE_SELECT = @"
            SELECT RemoteSessionID, Guid, CreatedDateTime, ExpirationDateTime, 
	               LastAccessDateTime, SystemUserGuid, DeviceID, ActivityCount, 
	               LastIPAddress, KeysetGuid, PartyGuid, VersionNumber, ApplicationGuid             
            FROM RemoteSession";

        /// <summary>
        /// Filters on the integer primary key; Get(int) binds the parameter as an Integer.
        /// </summary>
        private const string GET_REMOTE_SESSION = @"
            SELECT RemoteSessionID, Guid, CreatedDateTime, ExpirationDateTime, 
	               LastAccessDateTime, SystemUserGuid, DeviceID, ActivityCount, 
	               LastIPAddress, KeysetGuid, PartyGuid, VersionNumber, ApplicationGuid             
            FROM RemoteSession  
            WHERE RemoteSessionID = @RemoteSessionID";

        /// <summary>
        /// Both the guid and the device ID must match, so a known session guid presented from
        /// another device finds nothing.
        /// </summary>
        private const string GET_REMOTE_SESSION_BY_GUID_DEVICE = @"
            SELECT RemoteSessionID, Guid, CreatedDateTime, ExpirationDateTime, 
	               LastAccessDateTime, SystemUserGuid, DeviceID, ActivityCount, 
	               LastIPAddress, KeysetGuid, PartyGuid, VersionNumber, ApplicationGuid             
            FROM RemoteSession  
            WHERE Guid = @Guid
            AND DeviceID = @DeviceID";

        /// <summary>
        /// Matches on the guid alone, ignoring which device the session belongs to.
        /// </summary>
        private const string GET_REMOTE_SESSION_BY_GUID = @"
            SELECT RemoteSessionID, Guid, CreatedDateTime, ExpirationDateTime, 
	               LastAccessDateTime, SystemUserGuid, DeviceID, ActivityCount, 
	               LastIPAddress, KeysetGuid, PartyGuid, VersionNumber, ApplicationGuid             
            FROM RemoteSession  
            WHERE Guid = @Guid";

        /// <summary>
        /// DeviceDescription and OSVersion are written here but are in none of the SELECT lists, so
        /// they are never read back by this class.
        /// </summary>
        private const string INSERT_REMOTE_SESSION = @"
            INSERT INTO RemoteSession (Guid, CreatedDateTime, ExpirationDateTime, 
                   LastAccessDateTime, SystemUserGuid, PartyGuid, KeysetGuid,
                   DeviceID, ActivityCount, LastIPAddress, VersionNumber, ApplicationGuid,
                   DeviceDescription, OSVersion)
            VALUES (@Guid, @CreatedDateTime, @ExpirationDateTime, @LastAccessDateTime, 
                    @SystemUserGuid, @PartyGuid, @KeysetGuid, 
                    @DeviceID, @ActivityCount, @LastIPAddress, @VersionNumber, @ApplicationGuid,
                    @DeviceDescription, @OSVersion)";

        /// <summary>
        /// The expiry is recomputed from the new access time rather than taken from the object,
        /// always 8 hours later: a LastAccessDateTime of 09:15 gives an ExpirationDateTime of
        /// 17:15.
        /// </summary>
        private const string UPDATE_REMOTE_SESSION = @"
            UPDATE RemoteSession 
            SET LastAccessDateTime = @LastAccessDateTime,
                ActivityCount = @ActivityCount,
                LastIPAddress = @LastIPAddress,
                ExpirationDateTime = DATEADD(hh, 8, @LastAccessDateTime)
            WHERE RemoteSessionID = @RemoteSessionID";

        /// <summary>
        /// Only sessions whose expiry is still in the future are touched, so already-expired rows
        /// keep their original expiry time.
        /// </summary>
        private const string CLOSE_REMOTE_SESSION_BY_USER = @"
            UPDATE RemoteSession
            SET ExpirationDateTime = GETDATE()
            WHERE SystemUserGuid = @SystemUserGuid
            AND ExpirationDateTime > GETDATE()";
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_connectionManager"></param>
        /// <param name="_dbConfig"></param>
        public RemoteSessionDAO(AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig)
            : base(_connectionManager, _dbConfig, "RemoteSession", true)
        {}

        #region Data goodness
        #region Retrieval from db
        #region Get
        /// <summary>
        /// Gets the object by remoteSessionID
        /// </summary>
        /// <param name="_remoteSessionID"></param>
        /// <returns></returns>
        public override RemoteSession Get(int _remoteSessionID)
        {
            // A single parameter is passed straight to GetItem, so no parameter list needs
            // disposing here.
            IDataParameter parameter = base.ParameterManager.GetParameter("@RemoteSessionID", DataType.Integer, _remoteSessionID);
            return base.GetItem(GET_REMOTE_SESSION, parameter);
        }
        #endregion

        #region Get by session guid and Device ID
        /// <summary>
        /// Gets the remote session object using the session guid and Device ID 
        /// </summary>
        /// <param name="_sessionGuid"></param>
        /// <returns></returns>
        public RemoteSession Get(Guid _sessionGuid, string _deviceID)
        {
            DBParameterList parameters = new DBParameterList(base.ParameterManager);

            try
            {
                // The guid is bound as its 36-character string form, matching how Insert writes
                // it.
                parameters.Add("@Guid", 50, _sessionGuid.ToString());
                parameters.Add("@DeviceID", 50, _deviceID);

                return base.GetItem(GET_REMOTE_SESSION_BY_GUID_DEVICE, parameters);
            }
            catch (Exception ex)
            {
                // The exception is traced and then rethrown with its original stack, while finally
                // still disposes the parameters.
                NorreRex.Helpers.TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parameters.Dispose();
            }
        }
        #endregion

        /// <summary>
        /// Unlike the overload above, any device is accepted, so this is the lookup to use when
        /// only the session guid is known.
        /// </summary>
        public RemoteSession Get(Guid _sessionGuid)
        {
            DBParameterList parameters = new DBParameterList(base.ParameterManager);

            try
            {
	            parameters.Add("@Guid", 50, _sessionGuid.ToString());

                return base.GetItem(GET_REMOTE_SESSION_BY_GUID, parameters);
            }
            catch (Exception ex)
            {
                NorreRex.Helpers.TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parameters.Dispose();
            }
        }
        #endregion

        #region Update things in the db
        #region Close sessions
        /// <summary>
        /// Closes the sessions by system user guid
        /// </summary>
        /// <param name="_systemUserGuid"></param>
        public void CloseSessions(Guid _systemUserGuid)
        {
            DBParameterList parameters = new DBParameterList(base.ParameterManager);

            try
            {
                parameters.Add("@SystemUserGuid", 50, _systemUserGuid.ToString());

                // Runs outside any transaction, because this overload of ExecuteSQL is given no
                // transaction.
                base.ExecuteSQL(CLOSE_REMOTE_SESSION_BY_USER, parameters);
            }
            catch (Exception ex)
            {
                NorreRex.Helpers.TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parameters.Dispose();
            }
        }
        #endregion
        #endregion
        #endregion

        #region Data persistence
        #region Abstract method overrides
        /// <summary>
        /// Persists the item
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="entity"></param>
        /// <returns></returns>
        public override int Persist(IDbTransaction _transaction, RemoteSession _remoteSession)
        {
            // Critical, can't have a null app
            if (_remoteSession.ApplicationGuid == Guid.Empty)
            {
                // Checked before any database work, so a session without an application guid is
                // neither inserted nor updated.
                throw new Exception("Remote session requires an application guid.");
            }

            // Populate the id in the function
            base.PopulateIDForPersist(_transaction, _remoteSession);

            // The ID after PopulateIDForPersist picks the path: 0 or any negative value leads to
            // an insert, 1 or more to an update.
            if (_remoteSession.ID > 0)
            {
                // The result here is whatever ExecuteSQL returns, while the insert path always
                // returns 1.
                return Update(_transaction, _remoteSession);
            }
            else
            {
                return Insert(_transaction, _remoteSession);
            }
        }
        #endregion

        #region Insert 
        /// <summary>
        /// Inserts a new object 
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="_domain"></param>
        /// <returns></returns>
        private int Insert(IDbTransaction _transaction, RemoteSession _remoteSession)
        {
            DBParameterList parameters = new DBParameterList(base.ParameterManager);

            try
            {
                // Set the query parameter values
                parameters.Add("@Guid", 40, _remoteSession.Guid.ToString());
                parameters.Add("@SystemUserGuid", 50, _remoteSession.SystemUserGuid.ToString());
                parameters.Add("@PartyGuid", 50, _remoteSession.PartyGuid.ToString());
                parameters.Add("@KeysetGuid", 50, _remoteSession.KeysetGuid.ToString());
                // Date fields go through GetQueryDate before binding, and Update binds
                // LastAccessDateTime the same way.
                parameters.Add("@CreatedDateTime", DataType.DateTime, base.GetQueryDate(_remoteSession.CreatedDateTime));
                parameters.Add("@LastAccessDateTime", DataType.DateTime, base.GetQueryDate(_remoteSession.LastAccessDateTime));
                parameters.Add("@ExpirationDateTime", DataType.DateTime, base.GetQueryDate(_remoteSession.ExpirationDateTime));
                parameters.Add("@ActivityCount", DataType.Integer, _remoteSession.ActivityCount);
                // LastIPAddress is bound with a length of 24, which is also used in Update.
                parameters.Add("@LastIPAddress", 24, _remoteSession.LastIPAddress);
                parameters.Add("@DeviceID", 50, _remoteSession.DeviceID);
                parameters.Add("@VersionNumber", 24, _remoteSession.VersionNumber);
                parameters.Add("@ApplicationGuid", 50, _remoteSession.ApplicationGuid.ToString());
                parameters.Add("@DeviceDescription", 50, _remoteSession.DeviceDescription);
                // After this list is bound, ExecuteSQLGetID runs the insert and its result is
                // written into the session's ID, so the same object is updated on its next
                // Persist.
                parameters.Add("@OSVersion", 50, _remoteSession.OSVersion);

                // Execute the insert, selecting the identity of the created record
                _remoteSession.ID = base.ExecuteSQLGetID(_transaction, INSERT_REMOTE_SESSION, parameters);
            }
            catch (Exception ex)
            {
                NorreRex.Helpers.TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                // Reached after both a successful insert and a rethrown failure, so the list is
                // always released.
                parameters.Dispose();
            }

            // Return the count
            return 1;
        }
        #endregion

        #region Update
        /// <summary>
        /// Updates the remote session object
        /// </summary>
        /// <param name="_remoteSession"></param>
        /// <returns></returns>
        private int Update(IDbTransaction _transaction, RemoteSession _remoteSession)
        {
            DBParameterList parameters = new DBParameterList(base.ParameterManager);

            try
            {
                // Only these three fields come from the object; guids, device, version and
                // creation time stay as they were first inserted.
                parameters.Add("@LastAccessDateTime", DataType.DateTime, base.GetQueryDate(_remoteSession.LastAccessDateTime));
                parameters.Add("@ActivityCount", DataType.Integer, _remoteSession.ActivityCount);
                parameters.Add("@LastIPAddress", 24, _remoteSession.LastIPAddress);
                // RemoteSessionID selects the row, so this relies on the ID set by the earlier
                // insert or by PopulateIDForPersist.
                parameters.Add("@RemoteSessionID", DataType.Integer, _remoteSession.ID);

                return base.ExecuteSQL(_transaction, UPDATE_REMOTE_SESSION, parameters);
            }
            catch (Exception ex)
            {
                NorreRex.Helpers.TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parameters.Dispose();
            }
        }
        #endregion
        #endregion

        #region Data retrieval
        #region Abstract overrides
        /// <summary>
        /// Returns a new remote session
        /// </summary>
        /// <returns></returns>
        public override RemoteSession GetNewItem()
        {
            // Populate starts from this object, so any field not read from the row keeps the value
            // the constructor gives it.
            return new RemoteSession();
        }

        /// <summary>
        /// Populates the remote session object
        /// </summary>
        /// <param name="_dataRow"></param>
        /// <returns></returns>
        public override RemoteSession Populate(DataRow _dr)
        {
            // Each row gets its own RowHandler, and every read below names a column from the
            // SELECT lists above.
            RowHandler rowHandler = new RowHandler(_dr);

            RemoteSession remoteSession = GetNewItem();
            remoteSession.ID = rowHandler.GetInteger("RemoteSessionID");
            remoteSession.Guid = rowHandler.GetStringAsGuid("Guid");
            remoteSession.SystemUserGuid = rowHandler.GetStringAsGuid("SystemUserGuid");
            remoteSession.CreatedDateTime = rowHandler.GetDate("CreatedDateTime");
            remoteSession.LastAccessDateTime = rowHandler.GetDate("LastAccessDateTime");
            remoteSession.ExpirationDateTime = rowHandler.GetDate("ExpirationDateTime");
            remoteSession.ActivityCount = rowHandler.GetInteger("ActivityCount");
            remoteSession.LastIPAddress = rowHandler.GetString("LastIPAddress");
            remoteSession.DeviceID = rowHandler.GetString("DeviceID");
            remoteSession.KeysetGuid = rowHandler.GetStringAsGuid("KeysetGuid");
            remoteSession.PartyGuid = rowHandler.GetStringAsGuid("PartyGuid");
            remoteSession.VersionNumber = rowHandler.GetString("VersionNumber");
            // DeviceDescription and OSVersion are not read because the queries do not select them.
            remoteSession.ApplicationGuid = rowHandler.GetStringAsGuid("ApplicationGuid");

            // The base post-populate hook runs only after all fields are set, so it sees a
            // complete session.
            base.HandlePostPopulate(remoteSession);

            return remoteSession;
        }
        #endregion
        #endregion

        #region Database structure queries
        #region Create indexes
        /// <summary>
        /// No indexes are created, so guid and user lookups depend on any indexes the table already
        /// has.
        /// </summary>
        public override void CreateIndexes()
        {
        }
        #endregion

        #region Drop indexes
        public override void DropIndexes()
        {
        }
        #endregion

        #region Get
        /// <summary>
        /// Retrieval within a transaction is not supported
        /// </summary>
        /// <param name="_transaction"></param>
        /// <param name="_id"></param>
        /// <returns></returns>
        public override RemoteSession Get(IDbTransaction _transaction, int _id)
        {
            // Only the transactionless Get(int) is supported for lookup by id.
            throw new NotSupportedException();
        }
        #endregion
        #endregion
    }
}
