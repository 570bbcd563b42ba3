/*
 * Reads and writes CacheTask rows through the pluggable DAO base class, turning database rows into
 * CacheTask objects and back. Persist chooses between insert and update by the entity's ID. Bulk
 * UPDATEs keyed by keyset mark tasks Failed, clear their times or toggle their Active flag, and
 * stored procedures hand out work, repair tasks and regenerate them. Guids travel as strings and
 * the Active flag as 'Y' or 'N', in both directions. Many calls take an optional transaction and
 * run a standalone command when it is null. Every method that builds a parameter list logs and
 * rethrows any exception, then disposes the list in its finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using NorreRex.Database;
using NorreRex.Enums;
using NorreRex.Factories;
using NorreRex.Helpers;
using NorreRex.Objects;
using Constants = NorreRex.Objects.Constants;


namespace NorreRex.ServerCacheBuilder.DAOs
{
    /// <summary>
    /// CacheTask-specific SQL texts and row mapping layered on AbstractPluggableDAO; each public
    /// method binds its parameters and then picks the transactional or the plain execute overload.
    /// </summary>
    public class CacheTaskDAO : AbstractPluggableDAO<CacheTask>
    {
        /// <summary>
        /// Column list that the filtered selects below repeat word for word; Populate reads exactly
        /// these column names, so adding a column means changing every copy and Populate together.
        /// </summary>
        private const string BASE_SELECT = @"
            SELECT [CacheTaskID],[Guid]
                  ,[ScheduledTime]
                  ,[StartTime], [PreviousStartTime], [CompletionTime]
                  ,[RecipientGuid],[RecipientType]
                  ,[Frequency],[Active]
                  ,[Status],[Operation]
                  ,[KeysetGuid]
                  ,[Retries]
              FROM [CacheTask]";
        private const string GET_BY_ID = @"
            SELECT * 
            FROM (
            SELECT [CacheTaskID],[Guid]
                  ,[ScheduledTime]
                  ,[StartTime], [PreviousStartTime], [CompletionTime]
                  ,[RecipientGuid],[RecipientType]
                  ,[Frequency],[Active]
                  ,[Status],[Operation]
                  ,[KeysetGuid]
                  ,[Retries]
              FROM [CacheTask]) base
            WHERE CacheTaskID = @CacheTaskID";
        /// <summary>
        /// Recipient and keyset must both match, so the same recipient under another keyset is not
        /// returned.
        /// </summary>
        private const string GET_BY_RECIPIENT_GUID = @"
            SELECT * 
            FROM (
            SELECT [CacheTaskID],[Guid]
                  ,[ScheduledTime]
                  ,[StartTime], [PreviousStartTime], [CompletionTime]
                  ,[RecipientGuid],[RecipientType]
                  ,[Frequency],[Active]
                  ,[Status],[Operation]
                  ,[KeysetGuid]
                  ,[Retries]
              FROM [CacheTask]) base
            WHERE RecipientGuid = @RecipientGuid AND
                KeysetGuid = @KeysetGuid";
        private const string GET_BY_CLIENT_GUID = @"
            SELECT * 
            FROM (
            SELECT [CacheTaskID],[Guid]
                  ,[ScheduledTime]
                  ,[StartTime], [PreviousStartTime], [CompletionTime]
                  ,[RecipientGuid],[RecipientType]
                  ,[Frequency],[Active]
                  ,[Status],[Operation]
                  ,[KeysetGuid]
                  ,[Retries]
              FROM [CacheTask]) base
            WHERE KeysetGuid = @KeysetGuid";

        /// <summary>
        /// Built by concatenating the integer value of Status.Failed, which is why it is a readonly
        /// field rather than a const; it sets one task, matched by Guid, to Failed and leaves its
        /// times and Retries unchanged.
        /// </summary>
        private readonly string RESET_STATUS_BY_GUID = @"
            UPDATE CacheTask
               SET [Status] = " + (int)NorreRex.Objects.Constants.Status.Failed + @"                    
             WHERE Guid = @Guid";

        /// <summary>
        /// Sets every task of a keyset to Failed, clears CompletionTime and PreviousStartTime and
        /// zeroes Retries, while ScheduledTime, StartTime and Active are kept.
        /// </summary>
        private readonly string REBUILD_BY_CLIENT = @"
            UPDATE CacheTask
               SET [Status] = " + (int)NorreRex.Objects.Constants.Status.Failed + @",
                    [CompletionTime] = null,
                    [PreviousStartTime] = null,
                    [Retries] = 0
             WHERE [KeysetGuid] = @KeysetGuid";

        /// <summary>
        /// Same reset as REBUILD_BY_CLIENT, narrowed to tasks that also carry the given Operation
        /// code.
        /// </summary>
        private readonly string REBUILD_BY_CLIENT_AND_OPERATION = @"
            UPDATE CacheTask
               SET [Status] = " + (int)NorreRex.Objects.Constants.Status.Failed + @",
                    [CompletionTime] = null,
                    [PreviousStartTime] = null,
                    [Retries] = 0
             WHERE [KeysetGuid] = @KeysetGuid AND [Operation] = @Operation";

        /// <summary>
        /// Counts tasks that match both recipient and keyset; the result is read as a scalar.
        /// </summary>
        private const string GET_COUNT_BY_KEYSET_RECIPIENT_GUID = @"
            SELECT COUNT(*)
            FROM CacheTask
            WHERE RecipientGuid = @RecipientGuid AND
            KeysetGuid = @KeysetGuid";

        private const string GET_COUNT_BY_OPERATION = @"
            SELECT COUNT(*)
            FROM CacheTask
            WHERE Operation = @Operation";

        /// <summary>
        /// Summarises the keyset's active 'PBC' tasks as lowest status, latest start, latest
        /// completion and a Queued flag. Queued is 1 when any such task still has a null
        /// CompletionTime. For example, two active PBC tasks, one completed and one with
        /// CompletionTime null, give Queued 1 and MaxCompletion equal to the completed task's time.
        /// With no matching tasks, the aggregates are NULL and Queued is 0.
        /// </summary>
        private const string GET_AGGREGATE_STATUS = @"
            SELECT 
                 MIN(status) AS MinStatus
                ,MAX(StartTime) AS MaxStart
                ,MAX(CompletionTime) as MaxCompletion
                ,CASE WHEN EXISTS(SELECT NULL FROM CacheTask WHERE KeysetGuid = @KeysetGuid AND Operation = 'PBC' AND CompletionTime IS NULL AND Active = 'Y') THEN
	                1
	             ELSE
		            0
	             END AS Queued
            FROM CacheTask
            WHERE KeysetGuid = @KeysetGuid AND Operation = 'PBC' AND Active = 'Y'";

        /// <summary>
        /// CacheTaskID is not inserted; Insert stores the value returned by ExecuteSQLGetID as the
        /// entity's ID. Retries is not in the column list either, so a new row gets whatever the
        /// table supplies for it, not _entity.Retries.
        /// </summary>
        private const string INSERT  = @"
            INSERT INTO CacheTask ([Guid]
                  ,[ScheduledTime]
                  ,[StartTime]
                  ,[PreviousStartTime]
                  ,[CompletionTime]
                  ,[RecipientGuid],[RecipientType]
                  ,[Frequency],[Active]
                  ,[Status],[Operation]
                  ,[KeysetGuid])
            VALUES (@Guid,@ScheduledTime
                  ,@StartTime
                  ,@PreviousStartTime
                  ,@CompletionTime
                  ,@RecipientGuid,@RecipientType
                  ,@Frequency,@Active
                  ,@Status,@Operation
                  ,@KeysetGuid)";

        /// <summary>
        /// Deletes the single task whose Guid matches.
        /// </summary>
        private const string DELETE = @"
            DELETE FROM CacheTask 
            WHERE Guid = @Guid";

        /// <summary>
        /// No KeysetGuid filter, so the recipient's tasks are removed from every keyset.
        /// </summary>
        private const string DELETE_BY_RECIPIENT = @"
            DELETE FROM CacheTask 
            WHERE RecipientGuid = @RecipientGuid";

        /// <summary>
        /// Matches on Guid, not CacheTaskID, and rewrites every other column from the entity, so an
        /// entity must keep its Guid between load and update.
        /// </summary>
        private const string UPDATE = @"
            UPDATE CacheTask
               SET [ScheduledTime] = @ScheduledTime,
                    [StartTime] = @StartTime,
                    [PreviousStartTime] = @PreviousStartTime,
                    [CompletionTime] = @CompletionTime,
                    [RecipientGuid] = @RecipientGuid,
                    [RecipientType] = @RecipientType,
                    [Frequency] = @Frequency,
                    [Active] = @Active,
                    [Status] = @Status,
                    [Operation] = @Operation,
                    [KeysetGuid] = @KeysetGuid,
                    [Retries] = @Retries
             WHERE Guid = @Guid";

        /// <summary>
        /// Switches the Active flag for all of a keyset's tasks at once.
        /// </summary>
        private const string SET_ACTIVE_BY_KEYSET = @"
            UPDATE CacheTask
               SET [Active] = @Active
             WHERE [KeysetGuid] = @KeysetGuid";

        /// <summary>
        /// Stored procedure called with an operation code and an old and a new status; GetWork
        /// turns its result into one CacheTask through GetItem.
        /// </summary>
        private const string GET_WORK = @"exec dbo.p_GetCacheBuilderWork @operation, @statusOld, @statusNew";

        /// <summary>
        /// Stored procedure called with an operation code; FixStuckTasks returns whatever rows it
        /// selects as CacheTasks.
        /// </summary>
        private const string FIX_STUCK_TASKS = @"exec dbo.p_FixStuckTasks @Operation";

        /// <summary>
        /// Stored procedure called with keyset, recipient and operation; RegenTasks fills defaults
        /// for any missing argument before calling it.
        /// </summary>
        private const string REGEN_CACHE = @"exec dbo.p_RegenCache @KeysetGuid, @RecipientGuid, @Operation";

        /// <summary>
        /// Hands the connection manager, database config and the CacheTask table name to the base
        /// class.
        /// </summary>
        public CacheTaskDAO(AbstractConnectionManager _connectionManager, Database.Configuration.DatabaseConfig _dbConfig)
            : base(_connectionManager, _dbConfig, "CacheTask", true)
        {
        }

        /// <summary>
        /// string.Format puts DataLayer.TableName in place of any {0} in the SQL; text without
        /// braces comes back as written, while a stray brace in SQL would raise a FormatException.
        /// </summary>
        private string FillInTableName(string _sql)
        {
            return string.Format(_sql, DataLayer.TableName);
        }

        /// <summary>
        /// Maps one result row to a CacheTask by column name. RecipientType and Status are cast
        /// from their stored integers, Active comes from its 'Y'/'N' character, and the Guid
        /// columns are parsed from strings. The three run times and Frequency may be null.
        /// </summary>
        public override CacheTask Populate(DataRow _dr)
        {
            return new CacheTask()
            {
                ID = StaticRowHandler.GetInteger(_dr, "CacheTaskID"),
                Guid = StaticRowHandler.GetStringAsGuid(_dr, "Guid"),
                ScheduledTime = StaticRowHandler.GetDate(_dr, "ScheduledTime"),
                StartTime = StaticRowHandler.GetNullableDate(_dr, "StartTime"),
                PreviousStartTime = StaticRowHandler.GetNullableDate(_dr, "PreviousStartTime"),
                CompletionTime = StaticRowHandler.GetNullableDate(_dr, "CompletionTime"),
                RecipientGuid = StaticRowHandler.GetStringAsGuid(_dr, "RecipientGuid"),
                RecipientType = (CacheRecipientType)StaticRowHandler.GetInteger(_dr, "RecipientType"),
                Frequency = StaticRowHandler.GetNullableInteger(_dr, "Frequency"),
                Active = StaticRowHandler.GetCharAsBool(_dr, "Active"),
                Status = (NorreRex.Objects.Constants.Status)StaticRowHandler.GetInteger(_dr, "Status"),
                Operation = StaticRowHandler.GetString(_dr, "Operation"),
                KeysetGuid = StaticRowHandler.GetStringAsGuid(_dr, "KeysetGuid"),
                Retries = StaticRowHandler.GetInteger(_dr, "Retries")
            };
        }
        
        /// <summary>
        /// Returns the row count from Update, or 1 from Insert.
        /// </summary>
        public override int  Persist(IDbTransaction _transaction, CacheTask _entity)
        {
            // Runs before the ID test, so whatever it sets on the entity decides whether the task
            // is inserted or updated.
            PopulateIDForPersist(_transaction, _entity);
            // An ID of 0 means the task has no row yet, so it is inserted.
            if (_entity.ID == 0)
            {
                return Insert(_transaction, _entity);
            }
            return Update(_transaction, _entity);
        }

        /// <summary>
        /// Writes every column of the task found by its Guid and returns ExecuteSQL's result.
        /// </summary>
        private int Update(IDbTransaction _transaction, CacheTask _entity)
        {
            DBParameterList DBParams = new DBParameterList(ParameterManager);
            try
            {
                DBParams.Add("@ScheduledTime", DataType.Date, (object)GetQueryDate(_entity.ScheduledTime));
                DBParams.Add("@StartTime", DataType.Date, (object)GetQueryDate(_entity.StartTime));
                DBParams.Add("@PreviousStartTime", DataType.Date, (object)GetQueryDate(_entity.PreviousStartTime));
                DBParams.Add("@CompletionTime", DataType.Date, (object)GetQueryDate(_entity.CompletionTime));
                // Guids are bound as their 36-character string form inside a 50-character
                // parameter, matching the string columns Populate parses back.
                DBParams.Add("@RecipientGuid", 50, _entity.RecipientGuid.ToString());
                DBParams.Add("@RecipientType", DataType.Int, (object)_entity.RecipientType);
                DBParams.Add("@Frequency", DataType.Int, (object)_entity.Frequency);
                // Active is stored as the character 'Y' or 'N' rather than a bit, and
                // GetCharAsBool reads it back.
                if (_entity.Active)
                {
                    DBParams.Add("@Active", DataType.Char, 'Y');
                }
                else
                {
                    DBParams.Add("@Active", DataType.Char, 'N');
                }
                DBParams.Add("@Status", DataType.Int, (object)_entity.Status);
                DBParams.Add("@Operation", DataType.Char, _entity.Operation);
                DBParams.Add("@Guid", 50, _entity.Guid.ToString());
                DBParams.Add("@KeysetGuid", 50, _entity.KeysetGuid.ToString());
                DBParams.Add("@Retries", DataType.Int, (object)_entity.Retries);
                // A null transaction runs the update as its own command; otherwise it joins the
                // caller's transaction.
                return _transaction == null ? ExecuteSQL(UPDATE, DBParams) : ExecuteSQL(_transaction, UPDATE, DBParams);
            }
            catch (Exception ex)
            {
                // Logs to the trace file, then the bare throw rethrows the same exception with its
                // stack trace intact.
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                // Runs after success and failure alike, so the parameter list is released even
                // when the SQL throws.
                DBParams.Dispose();
            }
        }

        /// <summary>
        /// Adds a new row and writes the generated key back into _entity.ID, so the caller's object
        /// can be updated later.
        /// </summary>
        private int Insert(IDbTransaction _transaction, CacheTask _entity)
        {
            DBParameterList DBParams = new DBParameterList(ParameterManager);
            try
            {
                DBParams.Add("@Guid", 50, _entity.Guid.ToString());
                DBParams.Add("@ScheduledTime", DataType.Date, (object)GetQueryDate(_entity.ScheduledTime));
                DBParams.Add("@StartTime", DataType.Date, (object)GetQueryDate(_entity.StartTime));
                DBParams.Add("@PreviousStartTime", DataType.Date, (object)GetQueryDate(_entity.PreviousStartTime));
                DBParams.Add("@CompletionTime", DataType.Date, (object)GetQueryDate(_entity.CompletionTime));
                DBParams.Add("@RecipientGuid", 50, _entity.RecipientGuid.ToString());
                DBParams.Add("@RecipientType", DataType.Int, (object)(int)_entity.RecipientType);
                DBParams.Add("@Frequency", DataType.Int, (object)_entity.Frequency);
                if (_entity.Active)
                {
                    DBParams.Add("@Active", DataType.Char, 'Y');
                }
                else
                {
                    DBParams.Add("@Active", DataType.Char, 'N');
                }
                DBParams.Add("@Status", DataType.Int, (object)(int)_entity.Status);
                DBParams.Add("@Operation", DataType.Char, _entity.Operation);
                DBParams.Add("@KeysetGuid", 50, _entity.KeysetGuid.ToString());
                if (_transaction == null)
                {
                    // The value ExecuteSQLGetID returns becomes the entity's key; later Persist
                    // calls will see a non-zero ID and update.
                    _entity.ID = ExecuteSQLGetID(INSERT, DBParams);
                }
                else
                {
                    _entity.ID = ExecuteSQLGetID(_transaction, INSERT, DBParams);
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                DBParams.Dispose();
            }
            // Always reports 1 once the insert has succeeded; a failure never gets here because
            // the catch rethrows.
            return 1;
        }

        /// <summary>
        /// Deletes by the entity's Guid, so its ID plays no part.
        /// </summary>
        public override void Delete(IDbTransaction _transaction, CacheTask _entity)
        {
            DBParameterList DBParams = new DBParameterList(ParameterManager);
            try
            {
                DBParams.Add("@Guid", 50, _entity.Guid.ToString());
                if (_transaction == null)
                {
                    ExecuteSQL(DELETE, DBParams);
                }
                else
                {
                    ExecuteSQL(_transaction, DELETE, DBParams);
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                DBParams.Dispose();
            }
        }

        /// <summary>
        /// Removes all tasks for one recipient across every keyset, inside the caller's transaction
        /// when one is given.
        /// </summary>
        public void DeleteByRecipient(IDbTransaction _transaction, Guid _recipientGuid)
        {
            DBParameterList DBParams = new DBParameterList(ParameterManager);
            try
            {
                DBParams.Add("@RecipientGuid", 50, _recipientGuid.ToString());
                if (_transaction == null)
                {
                    ExecuteSQL(DELETE_BY_RECIPIENT, DBParams);
                }
                else
                {
                    ExecuteSQL(_transaction, DELETE_BY_RECIPIENT, DBParams);
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                DBParams.Dispose();
            }
        }

        /// <summary>
        /// Same lookup without a transaction.
        /// </summary>
        public override CacheTask Get(int _id)
        {
            return Get(null, _id);
        }

        /// <summary>
        /// Looks up one task by its integer primary key and returns whatever GetItem yields for
        /// GET_BY_ID.
        /// </summary>
        public override CacheTask Get(IDbTransaction _transaction, int _id)
        {
            DBParameterList DBParams = new DBParameterList(ParameterManager);
            try
            {
                DBParams.Add("@CacheTaskID", DataType.Int, (object)_id);
                return _transaction == null ? GetItem(GET_BY_ID, DBParams) : GetItem(_transaction, GET_BY_ID, DBParams);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                DBParams.Dispose();
            }
        }

        /// <summary>
        /// Returns the tasks for one recipient within one keyset; an empty list comes back when
        /// none match.
        /// </summary>
        public List<CacheTask> GetByRecipientGuid(IDbTransaction _transaction, Guid _keysetGuid, Guid _recipientGuid)
        {
            DBParameterList DBParams = new DBParameterList(ParameterManager);
            try
            {
                DBParams.Add("@KeysetGuid", 50, _keysetGuid.ToString());
                DBParams.Add("@RecipientGuid", 50, _recipientGuid.ToString());
                return _transaction == null ? GetList(GET_BY_RECIPIENT_GUID, DBParams) : GetList(_transaction, GET_BY_RECIPIENT_GUID, DBParams);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                DBParams.Dispose();
            }
        }

        /// <summary>
        /// Returns every task whose KeysetGuid equals the given client guid.
        /// </summary>
        public List<CacheTask> GetByCliendGuid(IDbTransaction _transaction, Guid _clientGuid)
        {
            DBParameterList DBParams = new DBParameterList(ParameterManager);
            try
            {
                DBParams.Add("@KeysetGuid", 50, _clientGuid.ToString());
                return _transaction == null ? GetList(GET_BY_CLIENT_GUID, DBParams) : GetList(_transaction, GET_BY_CLIENT_GUID, DBParams);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                DBParams.Dispose();
            }
        }

        /// <summary>
        /// Puts a single task, found by Guid, into the Failed status and changes nothing else.
        /// </summary>
        public void ResetStatus(IDbTransaction _transaction, Guid _taskGuid)
        {
            DBParameterList DBParams = new DBParameterList(ParameterManager);
            try
            {
                DBParams.Add("@Guid", 50, _taskGuid.ToString());
                if (_transaction == null)
                {
                    ExecuteSQL(RESET_STATUS_BY_GUID, DBParams);
                }
                else
                {
                    ExecuteSQL(_transaction, RESET_STATUS_BY_GUID, DBParams);
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                DBParams.Dispose();
            }
        }

        /// <summary>
        /// Puts every task of the keyset into Failed with cleared CompletionTime and
        /// PreviousStartTime and Retries back at 0.
        /// </summary>
        public void ForceRebuildByClient(IDbTransaction _transaction, Guid _clientGuid)
        {
            DBParameterList DBParams = new DBParameterList(ParameterManager);
            try
            {
                DBParams.Add("@KeysetGuid", 50, _clientGuid.ToString());
                if (_transaction == null)
                {
                    ExecuteSQL(REBUILD_BY_CLIENT, DBParams);
                }
                else
                {
                    ExecuteSQL(_transaction, REBUILD_BY_CLIENT, DBParams);
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                DBParams.Dispose();
            }
        }

        /// <summary>
        /// Same as ForceRebuildByClient, limited to tasks with the given operation code.
        /// </summary>
        public void ForceRebuildByClientAndOperation(IDbTransaction _transaction, Guid _clientGuid, string _operation)
        {
            DBParameterList DBParams = new DBParameterList(ParameterManager);
            try
            {
                DBParams.Add("@KeysetGuid", 50, _clientGuid.ToString());
                DBParams.Add("@Operation", DataType.Char, _operation);
                if (_transaction == null)
                {
                    ExecuteSQL(REBUILD_BY_CLIENT_AND_OPERATION, DBParams);
                }
                else
                {
                    ExecuteSQL(_transaction, REBUILD_BY_CLIENT_AND_OPERATION, DBParams);
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                DBParams.Dispose();
            }
        }

        /// <summary>
        /// Counts the recipient's tasks in one keyset, always without a transaction; the (int) cast
        /// unboxes the integer that COUNT(*) returns.
        /// </summary>
        public int GetCountByRecipientGuid(Guid _keysetGuid, Guid _recipientGuid)
        {
            DBParameterList DBParams = new DBParameterList(ParameterManager);
            try
            {
                DBParams.Add("@RecipientGuid", 50, _recipientGuid.ToString());
                DBParams.Add("@KeysetGuid", 50, _keysetGuid);
                return (int)DataLayer.GetScalarValue(FillInTableName(GET_COUNT_BY_KEYSET_RECIPIENT_GUID), DBParams);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                DBParams.Dispose();
            }
        }

        /// <summary>
        /// Counts the tasks with a given operation code across all keysets and recipients.
        /// </summary>
        public int GetCountByOperation(string _operation)
        {
            DBParameterList DBParams = new DBParameterList(ParameterManager);
            try
            {
                DBParams.Add("@Operation", DataType.Char, _operation);
                return (int)DataLayer.GetScalarValue(FillInTableName(GET_COUNT_BY_OPERATION), DBParams);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                DBParams.Dispose();
            }
        }

        /// <summary>
        /// Returns the aggregate summary under the keys MinStatus, MaxStart, MaxCompletion and
        /// Queued. The dictionary stays empty only if no result table comes back.
        /// </summary>
        public Dictionary<string, object> GetAggregateStatus(Guid _clientGuid)
        {
            DBParameterList DBParams = new DBParameterList(ParameterManager);
            try
            {
                DBParams.Add("@KeysetGuid", 50, _clientGuid.ToString());
                Dictionary<string, object> retValue = new Dictionary<string, object>();
                using (DataSet rsSet = DataLayer.GetDataSet(GET_AGGREGATE_STATUS, DBParams))
                {
                    if (rsSet.Tables.Count > 0)
                    {
                        using (DataTable rs = rsSet.Tables[0])
                        {
                            foreach (DataRow dr in rs.Rows)
                            {
                                // An aggregate with no GROUP BY yields exactly one row, so each
                                // key is added once; Dictionary.Add would throw on a second row.
                                retValue.Add("MinStatus", (NorreRex.Objects.Constants.Status)StaticRowHandler.GetInteger(dr, "MinStatus"));
                                // Read as nullable dates, so a keyset with no started or completed
                                // PBC task gives null here.
                                retValue.Add("MaxStart", StaticRowHandler.GetNullableDate(dr, "MaxStart"));
                                retValue.Add("MaxCompletion", StaticRowHandler.GetNullableDate(dr, "MaxCompletion"));
                                // The SQL CASE yields 1 or 0, which is read as true or false.
                                retValue.Add("Queued", StaticRowHandler.GetBoolean(dr, "Queued"));
                            }
                        }
                    }
                }
                return retValue;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                DBParams.Dispose();
            }
        }

        /// <summary>
        /// Runs the repair procedure for one operation code outside any transaction and returns the
        /// tasks it reports.
        /// </summary>
        public List<CacheTask> FixStuckTasks(string _operation)
        {
            DBParameterList DBParams = new DBParameterList(ParameterManager);
            try
            {
                DBParams.Add("@Operation", DataType.Char, _operation);
                return GetList(FIX_STUCK_TASKS, DBParams);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                DBParams.Dispose();
            }
        }

        /// <summary>
        /// Sets Active to 'Y' for true and 'N' for false on all of the keyset's tasks.
        /// </summary>
        public void SetActiveByKeyset(IDbTransaction _transaction, bool _bActive, Guid _clientGuid)
        {
            DBParameterList DBParams = new DBParameterList(ParameterManager);
            try
            {
                DBParams.Add("@KeysetGuid", 50, _clientGuid.ToString());
                if (_bActive)
                {
                    DBParams.Add("@Active", DataType.Char, 'Y');
                }
                else
                {
                    DBParams.Add("@Active", DataType.Char, 'N');
                }
                if (_transaction == null)
                {
                    ExecuteSQL(SET_ACTIVE_BY_KEYSET, DBParams);
                }
                else
                {
                    ExecuteSQL(_transaction, SET_ACTIVE_BY_KEYSET, DBParams);
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                DBParams.Dispose();
            }
        }

        /// <summary>
        /// Calls the work procedure with an operation code and the two statuses, bound as Int
        /// parameters; the outcome is whatever GetItem makes of the procedure's result.
        /// </summary>
        public CacheTask GetWork(String _operation, NorreRex.Objects.Constants.Status _statusOld, NorreRex.Objects.Constants.Status _statusNew)
        {
            DBParameterList DBParams = new DBParameterList(ParameterManager);
            try
            {
                DBParams.Add("@operation", DataType.Char, _operation);
                DBParams.Add("@statusOld", DataType.Int, _statusOld);
                DBParams.Add("@statusNew", DataType.Int, _statusNew);
                return GetItem(FillInTableName(GET_WORK), DBParams);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                DBParams.Dispose();
            }
        }

        /// <summary>
        /// Calls the regeneration procedure, always outside any transaction. Missing arguments are
        /// replaced by defaults first.
        /// </summary>
        public void RegenTasks(Guid? _clientGuid, Guid? _recipientGuid, String _operation)
        {
            DBParameterList DBParams = new DBParameterList(ParameterManager);
            try
            {
                // A null keyset is replaced by Guid.Empty, so the bound value is always a guid
                // string.
                if (_clientGuid == null)
                {
                    _clientGuid = Guid.Empty;
                }
                DBParams.Add("@KeysetGuid", 50, _clientGuid.ToString());

                // The recipient gets the same treatment as the keyset above.
                if (_recipientGuid == null)
                {
                    _recipientGuid = Guid.Empty;
                }
                DBParams.Add("@RecipientGuid", 50, _recipientGuid.ToString());
                
                // Both null and "" become "All".
                if (String.IsNullOrEmpty(_operation))
                {
                    _operation = "All";
                }
                DBParams.Add("@Operation", DataType.Char, _operation);
                // Goes directly to DataLayer rather than through the base class's ExecuteSQL
                // wrappers.
                DataLayer.ExecuteSQL(REGEN_CACHE, DBParams);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                DBParams.Dispose();
            }
        }

        /// <summary>
        /// Returns a task with default values, whose ID starts at 0.
        /// </summary>
        public override CacheTask GetNewItem()
        {
            return new CacheTask();
        }

        /// <summary>
        /// Left empty, so this DAO creates no indexes.
        /// </summary>
        public override void CreateIndexes()
        {
        }

        /// <summary>
        /// Left empty, so this DAO drops no indexes.
        /// </summary>
        public override void DropIndexes()
        {
        }
        
    }
}
