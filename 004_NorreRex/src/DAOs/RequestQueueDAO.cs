/*
 * Persists queued outbound requests for a disconnected agent in a database table, one row per
 * request, and reads them back in priority order for dispatch. Insert and Populate mirror each
 * other: Insert flattens a request's behaviour, callback target types and JSON call parameters
 * (stored as UTF-8 bytes) into columns, and Populate rebuilds a request from a row. Each row
 * carries a DispatchState string ('Undispatched', 'Dispatched', 'Failed' and 'Complete' appear in
 * the SQL), and the reset and purge statements change or delete rows by that state in bulk. For
 * the ImageRequest table, dispatch-state changes are held in an in-memory queue and written in one
 * transaction by a timer, by the undispatched-list queries and by Dispose. Other tables write each
 * change immediately, with retries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using System.Collections.Concurrent;

using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Helpers;
using NorreRex.RestAgents;
using System.Threading;
using NorreRex.Application;
using System.Timers;

namespace NorreRex.DAOs
{
    /// <summary>
    /// Data access object for one request table. The table name passed to the constructor decides
    /// whether dispatch-state changes are deferred (ImageRequest) or written immediately.
    /// </summary>
    public class RequestQueueDAO : AbstractPluggableDAO<NorreRex.DisconnectedAgent.Request>
    {
        /// <summary>
        /// These table names are compared against TableName, and only TABLE_DOWNLOAD turns on the
        /// deferred state queue and its flush timer.
        /// </summary>
        public const string TABLE_UPLOAD = "Request";
        public const string TABLE_DOWNLOAD = "ImageRequest";

        #region CommandText SQL
        /// <summary>
        /// Table template: {0} is the table name, {1} is the provider's large binary type for
        /// CallParameters and {2} is the provider's identity type for RequestId, all filled by
        /// GetTableSql. The callback, tag and expiration columns are nullable because a request may
        /// have none.
        /// </summary>
        private const string CREATE_TABLE = @"
                    CREATE TABLE {0} (
				     RequestId {2},
                     Priority int NOT NULL,
                     Guid NVARCHAR(50) NOT NULL,
				     Endpoint NVARCHAR(300) NOT NULL,
				     OnlineProxyType NVARCHAR(1000) NOT NULL,
				     MethodName NVARCHAR(200) NOT NULL,
				     Tag NVARCHAR(300),
				     Stamps int NOT NULL,
				     ReturnTargetType NVARCHAR(1000), 
				     ReturnMethodName NVARCHAR(200), 
				     ExceptionTargetType NVARCHAR(1000), 
				     ExceptionMethodName NVARCHAR(200),
				     MaxRetries int NOT NULL,
				     CallParameters {1} NULL,
				     QueuedDate DATETIME NOT NULL,
                     ObjectGuid NVARCHAR(50) NOT NULL,
				     MessageID NVARCHAR(50) NULL,
				     Expiration DATETIME NULL,
                     DispatchState NVARCHAR(20) NULL,
                     ExceptionMessage NVARCHAR(1000) NULL)";

        /// <summary>
        /// Index templates each take the table name as {0} and are created one by one in
        /// CreateIndexes. INDEX_2 matches the ordering of GET_UNDISPATCHED_LIST and INDEX_4 matches
        /// that of GET_UNDISPATCHED_LIST_DESC.
        /// </summary>
        private const string INDEX_1 = @"
                CREATE INDEX request_asc ON {0} (RequestId)";
        private const string INDEX_2 = @"
			    CREATE INDEX request_desc ON {0} (Priority desc, RequestId asc)";
        private const string INDEX_3 = @"
			    CREATE INDEX request_guid ON {0} (Guid)";
        private const string INDEX_4 = @"
			    CREATE INDEX request_priority ON {0} (Priority desc, RequestId desc)";
	
        /// <summary>
        /// The column list matches the @-parameters added in Insert. RequestId is left out so the
        /// database assigns it and ExecuteSQLGetID returns it.
        /// </summary>
        private const string INSERT = @"
            INSERT INTO {0}(Priority, Guid, Endpoint, OnlineProxyType, MethodName,
                Tag, Stamps, ReturnTargetType, ReturnMethodName, ExceptionTargetType,
				ExceptionMethodName, MaxRetries, QueuedDate, MessageID, Expiration,
                DispatchState, ObjectGuid, CallParameters)
			VALUES(@Priority, @Guid, @Endpoint, @OnlineProxyType, @MethodName,
                @Tag, @Stamps, @ReturnTargetType, @ReturnMethodName, @ExceptionTargetType,
				@ExceptionMethodName, @MaxRetries, @QueuedDate, @MessageID, @Expiration,
                @DispatchState, @ObjectGuid, @CallParameters)";
	
        /// <summary>
        /// Used by both InternalSetDispatchState overloads; the table comes from the request's own
        /// TableName when that is set.
        /// </summary>
        private const string UPDATE_DISPATCH_STATE = @"
            UPDATE {0}
            SET DispatchState = @DispatchState
            WHERE RequestID = @RequestID";
	
        private const string UPDATE_EXCEPTION_MESSAGE = @"
            UPDATE {0}
            SET ExceptionMessage = @ExceptionMessage
            WHERE RequestID = @RequestID";

        /// <summary>
        /// Returns requests left in 'Dispatched' to 'Undispatched' so the undispatched-list queries
        /// pick them up again.
        /// </summary>
        private const string RESET_DISPATCHED_DISPATCH_STATE = @"
            UPDATE {0}
            SET DispatchState = 'Undispatched'
            WHERE DispatchState = 'Dispatched'";

        /// <summary>
        /// Requeues failed requests and raises MaxRetries by one on each call; for example, a
        /// failed row with MaxRetries 3 becomes undispatched with 4.
        /// </summary>
        private const string RESET_FAILED_DISPATCH_STATE = @"
            UPDATE {0}
            SET DispatchState = 'Undispatched',
                MaxRetries = MaxRetries + 1
            WHERE DispatchState = 'Failed'";

        /// <summary>
        /// Requeues failed requests like RESET_FAILED_DISPATCH_STATE, but sets MaxRetries to 0
        /// instead of incrementing it.
        /// </summary>
        private const string RESET_ALL_FAILED_DISPATCH_STATE = @"
            UPDATE {0} 
            SET DispatchState = 'Undispatched', 
                MaxRetries = 0
            WHERE DispatchState = 'Failed'";

        /// <summary>
        /// Deletes every row in 'Complete' state; rows in any other state remain.
        /// </summary>
        private const string PURGE_COMPLETE_REQUESTS = @"
            DELETE FROM {0}
            WHERE DispatchState = 'Complete'";

        private const string GET_CALL_PARAMETERS = @"
            SELECT CallParameters
            FROM {0}
            WHERE RequestID = @RequestID";

        private const string SELECT_COLUMNS = @"
                Priority, RequestID, Guid, Endpoint, OnlineProxyType, MethodName,
                Tag, Stamps, ReturnTargetType, ReturnMethodName, ExceptionTargetType,
				ExceptionMethodName, MaxRetries, QueuedDate, MessageID, Expiration,
                DispatchState, ObjectGuid, ExceptionMessage, CallParameters
            FROM {0} ";
        /// <summary>
        /// Unfiltered, unordered select of every row, used by GetAllRequests.
        /// </summary>
        private const string SIMPLE_SELECT = @"
            SELECT 
                Priority, RequestID, Guid, Endpoint, OnlineProxyType, MethodName,
                Tag, Stamps, ReturnTargetType, ReturnMethodName, ExceptionTargetType,
				ExceptionMethodName, MaxRetries, QueuedDate, MessageID, Expiration,
                DispatchState, ObjectGuid, ExceptionMessage, CallParameters
            FROM {0} ";

	    /// <summary>
	    /// Single-row lookup by RequestID, read through GetItem in Get.
	    /// </summary>
	    private const string GET = @"
            SELECT 
                Priority, RequestID, Guid, Endpoint, OnlineProxyType, MethodName,
                Tag, Stamps, ReturnTargetType, ReturnMethodName, ExceptionTargetType,
				ExceptionMethodName, MaxRetries, QueuedDate, MessageID, Expiration,
                DispatchState, ObjectGuid, ExceptionMessage, CallParameters
            FROM {0} WHERE RequestID = @RequestID";

        private const string GET_FIRST = @"
            SELECT 
                Priority, RequestID, Guid, Endpoint, OnlineProxyType, MethodName,
                Tag, Stamps, ReturnTargetType, ReturnMethodName, ExceptionTargetType,
				ExceptionMethodName, MaxRetries, QueuedDate, MessageID, Expiration,
                DispatchState, ObjectGuid, ExceptionMessage, CallParameters
            FROM {0} WHERE RequestID = (SELECT Min(RequestID)
                        FROM Request)";

        /// <summary>
        /// Returns all undispatched rows, highest Priority first and lowest RequestID first within
        /// a priority. For example, rows (priority 5, id 9), (5, 4) and (1, 2) come back in the id
        /// order 4, 9, 2.
        /// </summary>
        private const string GET_ALL_UNDISPATCHED_LIST = @"
            SELECT 
                Priority, RequestID, Guid, Endpoint, OnlineProxyType, MethodName,
                Tag, Stamps, ReturnTargetType, ReturnMethodName, ExceptionTargetType,
				ExceptionMethodName, MaxRetries, QueuedDate, MessageID, Expiration,
                DispatchState, ObjectGuid, ExceptionMessage, CallParameters
            FROM {0} WHERE DispatchState = 'Undispatched'
            ORDER BY Priority DESC, RequestID ASC";

        /// <summary>
        /// Same order as GET_ALL_UNDISPATCHED_LIST, plus a row cap: {1} takes
        /// DataLayer.GetTopStatement right after SELECT and {2} takes DataLayer.GetLimitStatement
        /// after ORDER BY, so the provider can place its limit syntax in either spot.
        /// </summary>
        private const string GET_UNDISPATCHED_LIST = @"
            SELECT {1} 
                Priority, RequestID, Guid, Endpoint, OnlineProxyType, MethodName,
                Tag, Stamps, ReturnTargetType, ReturnMethodName, ExceptionTargetType,
				ExceptionMethodName, MaxRetries, QueuedDate, MessageID, Expiration,
                DispatchState, ObjectGuid, ExceptionMessage, CallParameters
            FROM {0} WHERE DispatchState = 'Undispatched'
            ORDER BY Priority DESC, RequestID ASC
            {2}";

        /// <summary>
        /// Like GET_UNDISPATCHED_LIST, but with the highest RequestID first within each priority;
        /// used by GetRequestsReverse.
        /// </summary>
        private const string GET_UNDISPATCHED_LIST_DESC = @"
            SELECT {1} 
                Priority, RequestID, Guid, Endpoint, OnlineProxyType, MethodName,
                Tag, Stamps, ReturnTargetType, ReturnMethodName, ExceptionTargetType,
				ExceptionMethodName, MaxRetries, QueuedDate, MessageID, Expiration,
                DispatchState, ObjectGuid, ExceptionMessage, CallParameters
            FROM {0} WHERE DispatchState = 'Undispatched'
            ORDER BY Priority DESC, RequestID DESC
            {2}";

        /// <summary>
        /// Rows whose Stamps is at least the given value, in any dispatch state, ordered by
        /// insertion.
        /// </summary>
        private const string GET_LIST_BY_PRICE = @"
            SELECT 
                Priority, RequestID, Guid, Endpoint, OnlineProxyType, MethodName,
                Tag, Stamps, ReturnTargetType, ReturnMethodName, ExceptionTargetType,
				ExceptionMethodName, MaxRetries, QueuedDate, MessageID, Expiration,
                DispatchState, ObjectGuid, ExceptionMessage, CallParameters
            FROM {0} WHERE Stamps >= @Stamps
            ORDER BY RequestID ASC";

        /// <summary>
        /// Counts undispatched rows for one ObjectGuid; any count above zero means the object is
        /// still waiting to be sent.
        /// </summary>
        private const string IS_ITEM_REQUESTED_BUT_NOT_DISPATCHED = @"
            SELECT COUNT(*) AS RequestCount
            FROM   {0}
            WHERE  DispatchState = 'Undispatched'
            AND    ObjectGuid = @ObjectGuid";

        private const string DELETE = @"
            DELETE FROM {0}
            WHERE RequestID = @RequestID";

        private const string GET_ID_FROM_GUID = @"
            SELECT RequestID 
            FROM {0}
            WHERE GUID = @GUID;";

        private const string GET_GUID_FROM_ID = @"
            SELECT Guid 
            FROM {0}
            WHERE RequestID = @ID;";

        /// <summary>
        /// These counts read the table as stored, so dispatch-state changes still waiting in
        /// qStateQueue are not reflected.
        /// </summary>
        private const string GET_COUNT_UNDISPATCHED = @"
            SELECT COUNT(*)
            FROM {0}
            WHERE DispatchState = 'Undispatched'";

        private const string GET_COUNT_FAILED = @"
            SELECT COUNT(*)
            FROM {0}
            WHERE DispatchState = 'Failed'";

        private const string GET_COUNT_TOTAL = @"
            SELECT COUNT(*)
            FROM {0}
            ";
        #endregion

        private static object mm_object = new object();

        private static object m_lockObject
        {
            get { return mm_object; }
        }

        private static Object m_downloadLock = new Object();

        /// <summary>
        /// Number of dispatch-state changes waiting in memory for PersistStateChanges. It stays 0
        /// for tables other than ImageRequest, because only that table enqueues changes.
        /// </summary>
        public int PendingStateChangeCount
        {
            get
            {
                return qStateQueue != null ? qStateQueue.Count : 0;
            }
        }

        /// <summary>
        /// Raised by Persist after every call, whether or not a new row was inserted.
        /// </summary>
        public event EventHandler RequestEnqueued;

        /// <summary>
        /// Creates the DAO with index creation requested; Initialize then uses the table name to
        /// decide on deferred state handling.
        /// </summary>
        public RequestQueueDAO(AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, string _tableName)
            : this(_connectionManager, _dbConfig, _tableName, true)
        {
        }

        /// <summary>
        /// Pending dispatch-state changes for the ImageRequest table, filled by SetDispatchState
        /// and drained by PersistStateChanges. The ConcurrentQueue lets the timer callback drain
        /// the queue while other threads enqueue.
        /// </summary>
        ConcurrentQueue<RequestStateChange> qStateQueue = new ConcurrentQueue<RequestStateChange>();

        /// <summary>
        /// Flush timer, created only for the ImageRequest table. It stays null otherwise, which
        /// Dispose checks.
        /// </summary>
        BiomeTimer m_queueTimer = null;
        /// <summary>
        /// Set at the start of Dispose so a timer tick that checks it afterwards does no flush.
        /// </summary>
        bool m_bDisposed = false;
        /// <summary>
        /// Time of the last PersistStateChanges run; starting at MinValue makes the first timer
        /// tick flush.
        /// </summary>
        DateTime m_lastQueueCheck = DateTime.MinValue;

        public RequestQueueDAO(AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, string _tableName, bool _createIndexes)
            : base(_connectionManager, _dbConfig, _tableName, _createIndexes)
        {
            Initialize();
        }

        /// <summary>
        /// Only the ImageRequest table gets a timer. Its interval is QueueStatusPurgeInterval
        /// minutes converted to milliseconds, so the default of 10 gives 10 × 60 × 1000 = 600000
        /// ms, and AutoReset keeps the timer firing repeatedly.
        /// </summary>
        private void Initialize()
        {
            if (TableName == TABLE_DOWNLOAD)
            {
                m_queueTimer = new BiomeTimer();
                m_queueTimer.AutoReset = true;
                m_queueTimer.Interval = Config.GetIntegerValue("QueueStatusPurgeInterval", 10) * 60 * 1000;
                m_queueTimer.Elapsed += QueueTimerTick;
                m_queueTimer.Start();
            }
        }

        /// <summary>
        /// Returns the CREATE TABLE text with the table name, the provider's large binary type and
        /// the identity column type filled into CREATE_TABLE.
        /// </summary>
        protected override string GetTableSql()
        {
            return FillInTableName(string.Format(CREATE_TABLE,
                DataLayer.TableName, 
                DataLayer.GetLargeBinaryDataType(),
                DataLayer.GetIdentityDataType(false, true)));
        }

        /// <summary>
        /// Creates the four indexes one at a time. A failure on any index is logged as a warning
        /// and the remaining ones are still attempted.
        /// </summary>
        public override void CreateIndexes()
        {
            TraceFileHelper.Verbose("Creating Indexes");

            try
            {
                DataLayer.ExecuteSQL(FillInTableName(INDEX_1));
            }
            catch (Exception)
            {
                TraceFileHelper.Warning("Index was not created {0}", INDEX_1);
            }
            try
            {
                DataLayer.ExecuteSQL(FillInTableName(INDEX_2));
            }
            catch (Exception)
            {
                TraceFileHelper.Warning("Index was not created {0}", INDEX_2);
            }
            try
            {
                DataLayer.ExecuteSQL(FillInTableName(INDEX_3));
            }
            catch (Exception)
            {
                TraceFileHelper.Warning("Index was not created {0}", INDEX_3);
            }
            try
            {
                DataLayer.ExecuteSQL(FillInTableName(INDEX_4));
            }
            catch (Exception)
            {
                TraceFileHelper.Warning("Index was not created {0}", INDEX_4);
            }
        }

        /// <summary>
        /// Intentionally empty: indexes are left in place.
        /// </summary>
        public override void DropIndexes()
        {
        }

        /// <summary>
        /// Returns the data layer this DAO runs all its SQL through.
        /// </summary>
        public AbstractDataLayer GetDataLayer()
        {
            return DataLayer;
        }

        /// <summary>
        /// Opens a transaction directly on the given connection; PersistStateChanges pairs it with
        /// CommitTransaction or RollbackTransaction.
        /// </summary>
        public override IDbTransaction BeginTransaction(IDbConnection _connection)
        {
            return _connection.BeginTransaction();
        }

        public override void CommitTransaction(IDbTransaction _transaction)
        {
            _transaction.Commit();
        }

        public override void RollbackTransaction(IDbTransaction _transaction)
        {
            _transaction.Rollback();
        }

        /// <summary>
        /// Substitutes DataLayer.TableName for {0} only. Templates that also use {1} or {2} must be
        /// formatted with all their arguments, as GetRequests does, or string.Format throws
        /// FormatException.
        /// </summary>
        private string FillInTableName(string _sql)
        {
            return string.Format(_sql, DataLayer.TableName);
        }

        /// <summary>
        /// Uses the given table name (in this class, a request's own TableName) and falls back to
        /// this DAO's table when it is null.
        /// </summary>
        private string FillInTableName(string _sql, string _tableName)
        {
            return _tableName != null ? string.Format(_sql, _tableName) : FillInTableName(_sql);
        }

        public int GetUndispatchedRequestCount()
        {
            return Convert.ToInt32(DataLayer.GetScalarValue(FillInTableName(GET_COUNT_UNDISPATCHED)));
        }

        /// <summary>
        /// Counted under a lock on this instance, unlike the other count methods.
        /// </summary>
        public int GetTotalRequestCount()
        {
            lock (this)
            {
                return Convert.ToInt32(DataLayer.GetScalarValue(FillInTableName(GET_COUNT_TOTAL)));
            }
        }

        /// <summary>
        /// Returns true when at least one undispatched row references the object. Errors are logged
        /// and rethrown, and the parameter list is disposed in every case.
        /// </summary>
        public bool IsObjectRequestedButUndispatched(Guid _objectGuid)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);
            try
            {
                pl.Add("@ObjectGuid", 50, _objectGuid.ToString());

                if (Convert.ToInt32(DataLayer.GetScalarValue(FillInTableName(IS_ITEM_REQUESTED_BUT_NOT_DISPATCHED), pl)) > 0)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        public int GetFailedRequestCount()
        {
            return Convert.ToInt32(DataLayer.GetScalarValue(FillInTableName(GET_COUNT_FAILED)));
        }

        /// <summary>
        /// Every request read back gets AppCommAgent as its proxy type; the stored OnlineProxyType
        /// column is not read.
        /// </summary>
        private Type GetProxyType()
        {
            return typeof(AppCommAgent);
        }

        #region Base abstract implementation

        /// <summary>
        /// Rebuilds a request from one row, the reverse of Insert. Each request gets a new
        /// OfflineBehavior that the optional columns fill only when they hold values.
        /// </summary>
        public override NorreRex.DisconnectedAgent.Request Populate(DataRow _dr)
        {
            NorreRex.DisconnectedAgent.Request item = GetNewItem();
            item.Behavior = new NorreRex.DisconnectedAgent.OfflineBehavior();
            item.QueuePriority = StaticRowHandler.GetInteger(_dr, "Priority");
            item.ID = StaticRowHandler.GetInteger(_dr, "RequestID");
            item.Guid = StaticRowHandler.GetStringAsGuid(_dr, "Guid");
            item.ObjectGuid = StaticRowHandler.GetStringAsGuid(_dr, "ObjectGuid");
            item.Endpoint = StaticRowHandler.GetString(_dr, "Endpoint");
            item.MethodName = StaticRowHandler.GetString(_dr, "MethodName");
            item.OnlineProxyType = GetProxyType();
            // Recording the source table lets SetDispatchState, SetExceptionMessage and Delete aim
            // their SQL at the same table later.
            item.TableName = DataLayer.TableName;
            // Stamps is stored as an int; the cast keeps only the low 16 bits in an unchecked
            // context, so 70000 would become 4464.
            item.Behavior.Stamps = (ushort)StaticRowHandler.GetInteger(_dr, "Stamps");

            String tag = StaticRowHandler.GetNullableString(_dr, "Tag");
            if (tag != null)
            {
                item.Behavior.Tag = tag;
            }

            // A callback is rebuilt only when its target type column is set, and its method name
            // is then read as a required string. CallbackHelper turns the pair back into a
            // callback.
            String returnTargetType = StaticRowHandler.GetNullableString(_dr, "ReturnTargetType");
            if (returnTargetType != null)
            {
                String returnMethodName = StaticRowHandler.GetString(_dr, "ReturnMethodName");
                item.Behavior.ReturnCallback = CallbackHelper.GetCallbackFrom(returnTargetType, returnMethodName);
            }

            String exceptionTargetType = StaticRowHandler.GetNullableString(_dr, "ExceptionTargetType");
            if (exceptionTargetType != null)
            {
                String exceptionMethodName = StaticRowHandler.GetString(_dr, "ExceptionMethodName");
                item.Behavior.ExceptionCallback = CallbackHelper.GetCallbackFrom(exceptionTargetType, exceptionMethodName);
            }

            // MaxRetries is read as text and parsed with the invariant culture into an unsigned
            // value, so a negative stored value would make Convert.ToUInt32 throw
            // OverflowException.
            String maxRetries = StaticRowHandler.GetNullableString(_dr, "MaxRetries");
            if (maxRetries != null)
            {
                item.Behavior.MaxRetries = Convert.ToUInt32(maxRetries, CultureInfo.InvariantCulture);
            }

            item.Behavior.QueuedDate = StaticRowHandler.GetDate(_dr, "QueuedDate");

            // Expiration is assigned only when present, so rows with NULL keep the behaviour's own
            // default.
            DateTime? expiration = StaticRowHandler.GetNullableDate(_dr, "Expiration");
            if (expiration.HasValue)
            {
                item.Behavior.Expiration = expiration;
            }

            item.DispatchState = StaticRowHandler.GetString(_dr, "DispatchState");

            // CallParameters holds the UTF-8 bytes of the JSON that Insert produced with
            // CallParametersSerializer; decoding and deserializing reverses that.
            byte[] b = StaticRowHandler.GetBinary(_dr, "CallParameters");
            String json = System.Text.Encoding.UTF8.GetString(b, 0, b.Length);
            item.CallParameters = NorreRex.DisconnectedAgent.CallParametersSerializer.Deserialize(json);

            return item;
        }

        /// <summary>
        /// Both GetID overloads look up the row by its Guid string in this DAO's table. The
        /// transaction overload lets Persist see rows inserted earlier in the same transaction.
        /// </summary>
        public override int GetID(Guid _guid)
        {
            String sql = String.Format(GET_ID_FROM_GUID, DataLayer.TableName);
            return Convert.ToInt32(DataLayer.GetScalarValue(sql, ParameterManager.GetStringParameter("@GUID", 40, _guid.ToString())));
        }

        public override int GetID(IDbTransaction _transaction, Guid _guid)
        {
            String sql = String.Format(GET_ID_FROM_GUID, DataLayer.TableName);
            return Convert.ToInt32(DataLayer.GetScalarValue(_transaction, sql, ParameterManager.GetStringParameter("@GUID", 40, _guid.ToString())));
        }

        /// <summary>
        /// Both GetGuid overloads return Guid.Empty when the lookup yields nothing or an empty
        /// value. Otherwise the text must parse as a Guid, or the constructor throws
        /// FormatException.
        /// </summary>
        public override Guid GetGuid(int _id)
        {
            String sql = String.Format(GET_GUID_FROM_ID, DataLayer.TableName);
            String result = Convert.ToString(DataLayer.GetScalarValue(sql, ParameterManager.GetParameter("@ID", DataType.Integer, _id)));
            return (!string.IsNullOrEmpty(result) ? new Guid(result) : Guid.Empty);
        }

        public override Guid GetGuid(IDbTransaction _transaction, int _id)
        {
            String sql = String.Format(GET_GUID_FROM_ID, DataLayer.TableName);
            String result = Convert.ToString(DataLayer.GetScalarValue(_transaction, sql, ParameterManager.GetParameter("@ID", DataType.Integer, _id)));
            return (!string.IsNullOrEmpty(result) ? new Guid(result) : Guid.Empty);
        }

        /// <summary>
        /// Inserts the request unless it is already stored. With InsertOnly every call inserts.
        /// Otherwise the ID is looked up by Guid: an ID of 0 means no row, so an insert follows,
        /// while a found row only sets _entity.ID and leaves the stored columns unchanged.
        /// RequestEnqueued fires in both cases, and the method always returns 1.
        /// </summary>
        public override int Persist(IDbTransaction _transaction, NorreRex.DisconnectedAgent.Request _entity)
        {
            if (InsertOnly)
            {
                Insert(_transaction, _entity);
            }
            else
            {
                // Using the caller's transaction for the lookup keeps it on the same transaction
                // as the insert that may follow.
                if (_transaction != null)
                {
                    _entity.ID = GetID(_transaction, _entity.Guid);
                }
                else
                {
                    _entity.ID = GetID(_entity.Guid);
                }

                if (_entity.ID == 0)
                {
                    Insert(_transaction, _entity);
                }
            }

            if (RequestEnqueued != null)
            {
                EventArgs args = new EventArgs();
                RequestEnqueued(this, args);
            }

            return 1;
        }
      
        /// <summary>
        /// Resolves the ID from the Guid first, overwriting _entity.ID, then deletes by that ID.
        /// The lookup uses this DAO's table, while the DELETE uses _entity.TableName when that is
        /// set.
        /// </summary>
        public override void Delete(NorreRex.DisconnectedAgent.Request _entity)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);
            try
            {
                _entity.ID = GetID(_entity.Guid);
                pl.Add("@RequestID", DataType.Integer, _entity.ID);
                ExecuteSQL(FillInTableName(DELETE, _entity.TableName), pl);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }
        #endregion

        #region Queue State handling

        /// <summary>
        /// Timer callback that does nothing after Dispose and when a flush ran within the last two
        /// minutes. For example, with the default 10-minute interval, a tick one minute after a
        /// GetRequests flush does nothing, and the pending changes wait for the next tick or query.
        /// </summary>
        private void QueueTimerTick(Object _obj)
        {
            if (!m_bDisposed)
            {
                if ((DateTime.Now - m_lastQueueCheck).TotalMinutes > 2)
                {
                    PersistStateChanges();
                }
            }
        }

        /// <summary>
        /// Writes all queued dispatch-state changes in one transaction on a newly obtained
        /// connection and commits once. No connection is opened when the queue is empty, which
        /// keeps the call at the start of each undispatched-list query cheap. Changes that other
        /// threads enqueue while the loop runs are drained too, because it loops until Count
        /// reaches 0.
        /// </summary>
        public void PersistStateChanges()
        {
            IDbConnection conn = null;
            IDbTransaction trans = null;
            RequestStateChange requestState = null;

            try
            {
                // Stamped before the work, so QueueTimerTick's two-minute check counts from this
                // attempt even if the attempt fails.
                m_lastQueueCheck = DateTime.Now;

                if (qStateQueue.Count > 0)
                {
                    conn = DataLayer.GetConnection();
                    trans = BeginTransaction(conn);

                    while (qStateQueue.Count > 0)
                    {
                        // TryDequeue can fail if another thread emptied the queue between the
                        // Count check and the dequeue; the loop then re-checks Count.
                        if (qStateQueue.TryDequeue(out requestState))
                        {
                            // The transactional overload makes a single attempt, so any failure
                            // aborts the whole batch.
                            InternalSetDispatchState(trans, requestState.Request, requestState.State);
                        }
                    }

                    CommitTransaction(trans);
                }
            }
            catch
            {
                // On failure the transaction is rolled back, and the change that was being handled
                // last goes back at the tail of the queue before the exception is rethrown.
                if (trans != null)
                {
                    RollbackTransaction(trans);
                }

                if (requestState != null)
                {
                    qStateQueue.Enqueue(requestState);
                }

                throw;
            }
            finally
            {
                // The transaction and connection are released whether or not the flush succeeded.
                if (trans != null)
                {
                    trans.Dispose();
                }

                if (conn != null)
                {
                    DataLayer.CloseConnectionIfOpen(conn);
                }
            }
        }

        #endregion

        /// <summary>
        /// For ImageRequest, the change is only queued here and reaches the database on the next
        /// flush (a timer tick, an undispatched-list query or Dispose). Other tables are updated
        /// before this returns.
        /// </summary>
        public void SetDispatchState(NorreRex.DisconnectedAgent.Request _entity, string _dispatchState)
        {
            if (TableName == TABLE_DOWNLOAD)
            {
                InternalEnqueueDispatchState(_entity, _dispatchState);
            }
            else
            {
                InternalSetDispatchState(_entity, _dispatchState);
            }
        }

        /// <summary>
        /// Pairs a request with the state it should get. Changes are applied in FIFO order, so a
        /// later change for the same request overwrites an earlier one when flushed.
        /// </summary>
        class RequestStateChange
        {
            public NorreRex.DisconnectedAgent.Request Request { get; set; }
            public string State { get; set; }
        }

        private void InternalEnqueueDispatchState(NorreRex.DisconnectedAgent.Request _entity, string _dispatchState)
        {
            qStateQueue.Enqueue(new RequestStateChange() { Request = _entity, State = _dispatchState });
        }

        /// <summary>
        /// Immediate update with up to 50 attempts and a 100 ms sleep after each failed one. An
        /// update that keeps failing therefore blocks for about 5 seconds before the last error is
        /// thrown.
        /// </summary>
        private void InternalSetDispatchState(NorreRex.DisconnectedAgent.Request _entity, string _dispatchState)
        {
            int maxRetry = 50;

            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                pl.Add("@RequestID", DataType.Integer, _entity.ID);
                pl.Add("@DispatchState", 20, _dispatchState);

                string sql = FillInTableName(UPDATE_DISPATCH_STATE, _entity.TableName);

                // caughtEx is cleared at the top of each attempt, so after the loop it is non-null
                // only when the final attempt failed. For example, if attempts 0 to 2 fail and
                // attempt 3 succeeds, the loop breaks with caughtEx null and logs success with
                // attemptCount 3.
                Exception caughtEx = null;
                for (int attemptCount = 0; attemptCount < maxRetry; attemptCount++)
                {
                    caughtEx = null;
                    try
                    {
                        ExecuteSQL(sql, pl);
                        if (attemptCount > 0)
                        {
                            TraceFileHelper.Info("Successfully set queue item status after {0} attempts. Request ID {1}, State {2}. Attempt #{2}.",
                                attemptCount, _entity.ID, _dispatchState);
                        }
                        break;
                    } 
                    catch (Exception ex)
                    {
                        caughtEx = ex;
                        Thread.Sleep(100);
                        }
                    // Reached only after a failed attempt, because a success breaks out of the
                    // loop first.
                    TraceFileHelper.Info("Failed to set queue item status. Request ID {0}, State {1}. Attempt #{2}.",
                    _entity.ID, _dispatchState, attemptCount);
                    }

                if (caughtEx != null)
                {
                    throw caughtEx;
                }
            }
            catch (Exception ex)
            {
                // Logs the state and request ID along with the exception, including one rethrown
                // from the retry loop, then rethrows.
                TraceFileHelper.Exception("Failed to set state {0} on Request {1}. Request will be retried and work may be done twice.",
                    _dispatchState, _entity.ID);
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// Transactional variant used by PersistStateChanges. It makes one attempt with no sleep,
        /// so the caller's transaction decides whether the batch commits.
        /// </summary>
        private void InternalSetDispatchState(IDbTransaction _trans, NorreRex.DisconnectedAgent.Request _entity, string _dispatchState)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                pl.Add("@RequestID", DataType.Integer, _entity.ID);
                pl.Add("@DispatchState", 20, _dispatchState);

                string sql = FillInTableName(UPDATE_DISPATCH_STATE, _entity.TableName);
                ExecuteSQL(_trans, sql, pl);
}
            catch (Exception ex)
            {
                TraceFileHelper.Exception("Failed to set state {0} on Request {1}. Request will be retried and work may be done twice.",
                    _dispatchState, _entity.ID);
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        private void AtteptSetDispatchState(string _sql, DBParameterList _pl)
        {
            ExecuteSQL(_sql, _pl);
        }

        /// <summary>
        /// Writes the message to the request's table at once, with neither the retry loop nor the
        /// deferred queue. The parameter is declared with length 1000 to match the column.
        /// </summary>
        public void SetExceptionMessage(NorreRex.DisconnectedAgent.Request _entity, string _messageException)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);
            try
            {
                pl.Add("@RequestID", DataType.Integer, _entity.ID);
                pl.Add("@ExceptionMessage", 1000, _messageException);
                ExecuteSQL(FillInTableName(UPDATE_EXCEPTION_MESSAGE, _entity.TableName), pl);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// This and the other bulk statements below run directly on the table without flushing
        /// qStateQueue. Call PersistStateChanges first if queued changes must be applied before
        /// them, because a later flush writes its states over theirs.
        /// </summary>
        public void ResetDispatchedDispatchState()
        {
            DataLayer.ExecuteSQL(FillInTableName(RESET_DISPATCHED_DISPATCH_STATE));
        }

        public void ResetFailedDispatchState()
        {
            DataLayer.ExecuteSQL(FillInTableName(RESET_FAILED_DISPATCH_STATE));
        }

        public void ResetAllFailedDispatchState()
        {
            DataLayer.ExecuteSQL(FillInTableName(RESET_ALL_FAILED_DISPATCH_STATE));
        }

        public void PurgeCompleteRequests()
        {
            DataLayer.ExecuteSQL(FillInTableName(PURGE_COMPLETE_REQUESTS));
        }

        #region Private methods

        /// <summary>
        /// Each callback is stored as its target type's full name plus its method name, the form
        /// that Populate hands back to CallbackHelper. An absent callback leaves both columns NULL.
        /// </summary>
        private void Insert(IDbTransaction _transaction, NorreRex.DisconnectedAgent.Request _entity)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);

            try
            {
                string returnTargetType = null;
                string returnTargetMethodName = null;
                string exceptionTargetType = null;
                string exceptionTargetMethodName = null;

                if (_entity.Behavior.ReturnCallback != null)
                {
                    returnTargetType = _entity.Behavior.ReturnCallback.TargetType.FullName;
                    returnTargetMethodName = _entity.Behavior.ReturnCallback.TargetMethodName;
                }

                if (_entity.Behavior.ExceptionCallback != null)
                {
                    exceptionTargetType = _entity.Behavior.ExceptionCallback.TargetType.FullName;
                    exceptionTargetMethodName = _entity.Behavior.ExceptionCallback.TargetMethodName;
                }

                pl.Add("@Priority", DataType.Integer, _entity.QueuePriority);
                pl.Add("@Guid", 50, _entity.Guid);
                pl.Add("@Endpoint", 300, _entity.Endpoint);
                pl.Add("@OnlineProxyType", 1000, _entity.OnlineProxyType.FullName);
                pl.Add("@MethodName", 200, _entity.MethodName);
                pl.Add("@Tag", 300, _entity.Behavior.Tag);
                pl.Add("@Stamps", DataType.Integer, _entity.Behavior.Stamps);
                pl.Add("@ReturnTargetType", 1000, returnTargetType);
                pl.Add("@ReturnMethodName", 200, returnTargetMethodName);
                pl.Add("@ExceptionTargetType", 1000, exceptionTargetType);
                pl.Add("@ExceptionMethodName", 200, exceptionTargetMethodName);
                pl.Add("@MaxRetries", DataType.Integer, _entity.Behavior.MaxRetries);
                pl.Add("@QueuedDate", DataType.DateTime, GetQueryDate(_entity.Behavior.QueuedDate));
                pl.Add("@MessageID", 50, _entity.Behavior.MessageId);
                pl.Add("@Expiration", DataType.DateTime, GetQueryDate(_entity.Behavior.Expiration));
                pl.Add("@ObjectGuid", 50, _entity.ObjectGuid);
                pl.Add("@DispatchState", 20, _entity.DispatchState);

                // Call parameters are serialized to JSON and stored as UTF-8 bytes in the large
                // binary column.
                string json = NorreRex.DisconnectedAgent.CallParametersSerializer.Serialize(_entity.CallParameters);
                byte[] bytes = System.Text.UTF8Encoding.UTF8.GetBytes(json);
                pl.Add("@CallParameters", DataType.LargeBinary, bytes);

                // Both branches set _entity.ID to the identity value returned for the new row; the
                // first keeps the insert inside the caller's transaction.
                if (_transaction != null)
                {
                    _entity.ID = ExecuteSQLGetID(_transaction, FillInTableName(INSERT, _entity.TableName), pl);
                }
                else
                {
                    _entity.ID = ExecuteSQLGetID(FillInTableName(INSERT, _entity.TableName), pl);
                }
            }
            catch (Exception exc)
            {
                TraceFileHelper.Exception(exc);
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        #endregion

        #region Random queries

        /// <summary>
        /// Delegates to the transactional overload with a null transaction.
        /// </summary>
        public override NorreRex.DisconnectedAgent.Request Get(int _id)
        {
            return Get(null, _id);
        }

        /// <summary>
        /// Reads one row by ID through GetItem; errors are logged in full and rethrown.
        /// </summary>
        public override NorreRex.DisconnectedAgent.Request Get(IDbTransaction _transaction, int _id)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);
            try
            {
                pl.Add("@RequestID", DataType.Integer, _id);
                return GetItem(_transaction, FillInTableName(GET), pl);
            }
            catch (Exception exc)
            {
                TraceFileHelper.Exception(exc.ToString());
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        /// <summary>
        /// Creates the empty request that Populate fills.
        /// </summary>
        public override NorreRex.DisconnectedAgent.Request GetNewItem()
        {
            return new NorreRex.DisconnectedAgent.Request();
        }
        #endregion

        #region Queue List Retrievers

        /// <summary>
        /// Flushes deferred state changes first, so requests already moved out of 'Undispatched' in
        /// memory are not returned again. It then reads at most _maxCount undispatched rows in
        /// priority order.
        /// </summary>
        public List<NorreRex.DisconnectedAgent.Request> GetRequests(int _maxCount)
        {
            PersistStateChanges();

            string sql = string.Format(GET_UNDISPATCHED_LIST,
                DataLayer.TableName,
                DataLayer.GetTopStatement(_maxCount),
                DataLayer.GetLimitStatement(_maxCount));

            return GetList(sql);
        }

        /// <summary>
        /// Same as GetRequests(int), but with the highest RequestID first within each priority.
        /// </summary>
        public List<NorreRex.DisconnectedAgent.Request> GetRequestsReverse(int _maxCount)
        {
            PersistStateChanges();

            string sql = string.Format(GET_UNDISPATCHED_LIST_DESC,
                DataLayer.TableName,
                DataLayer.GetTopStatement(_maxCount),
                DataLayer.GetLimitStatement(_maxCount));

            return GetList(sql);
        }

        /// <summary>
        /// Flushes, then returns every undispatched row with no cap.
        /// </summary>
        public List<NorreRex.DisconnectedAgent.Request> GetRequests()
        {
            PersistStateChanges();

            string sql = FillInTableName(GET_ALL_UNDISPATCHED_LIST);

            return GetList(sql);
        }

        /// <summary>
        /// Returns every row in any state without flushing, so ImageRequest dispatch states may lag
        /// behind SetDispatchState calls.
        /// </summary>
        public List<NorreRex.DisconnectedAgent.Request> GetAllRequests()
        {
            string sql = FillInTableName(SIMPLE_SELECT);

            return GetList(sql);
        }

        /// <summary>
        /// Returns rows whose Stamps is at or above _stamps, with no flush and no state filter. For
        /// example, a value of 3 matches rows with 3 or 5 stamps but not 2.
        /// </summary>
        public List<NorreRex.DisconnectedAgent.Request> GetRequestsForCurrentConnectionPrice(int _stamps)
        {
            DBParameterList pl = new DBParameterList(ParameterManager);
            try
            {
                pl.Add("@Stamps", DataType.Integer, _stamps);

                string sql = FillInTableName(GET_LIST_BY_PRICE);

                return GetList(sql, pl);
            }
            catch (Exception exc)
            {
                TraceFileHelper.Exception(exc.ToString());
                throw;
            }
            finally
            {
                pl.Dispose();
            }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Runs once. The disposed flag is set before the timer stops, so a tick that checks it
        /// afterwards skips its flush, and a final PersistStateChanges then writes whatever is
        /// still queued. That final flush happens only when a timer exists, which is exactly the
        /// ImageRequest case where changes are queued.
        /// </summary>
        public override void Dispose()
        {
            if (!m_bDisposed)
            {
                m_bDisposed = true;
                if (m_queueTimer != null)
                {
                    m_queueTimer.Enabled = false;
                    m_queueTimer.Stop();
                    m_queueTimer.Dispose();
                    m_queueTimer = null;
                    PersistStateChanges();
                }
                base.Dispose();
            }
        }
        #endregion
    }
}
