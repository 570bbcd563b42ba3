/*
 * Reads and writes Workflow entities against the Workflow table through parameterized SQL and
 * stored procedures, on top of the AbstractPluggableDAO base. Loading goes through Populate, which
 * rebuilds the object from its serialized Metadata blob and then overwrites its properties from
 * the row's flat columns. Saving goes through Persist, which routes to Insert or Update. The other
 * public calls move workflows through their lifecycle: a status update, archiving, touching a row
 * and fetching work from dedicated procedures. Each database method builds its own
 * DBParameterList, logs any exception through TraceFileHelper before rethrowing it, and disposes
 * the list in a finally block.
 */
using System;
using System.Data;
using System.Collections.Generic;
using NorreRex.Objects;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Helpers;
using NorreRex.Enums;

namespace NorreRex.ServerData.DAOs
{
    /// <summary>
    /// Stores the whole serialized Workflow in the Metadata column alongside flat columns used for
    /// querying. On load the flat columns take precedence, because Populate assigns them after
    /// deserialization.
    /// </summary>
    public class WorkflowDAO : AbstractPluggableDAO<Workflow>
    {
        #region Constants

        // This is the id of the workflow in the current table for the "non-delta database."
        private const string ROOT_HID = "'/' + cast(ident_current('Workflow') as nvarchar(max)) + '/'";

        private const string BASE_SELECT = @"
            SELECT [WorkflowID],[Guid],[KeysetGuid],[WorkflowTypeGuid]
                ,[WorkflowTypeName],[WorkflowStepGuid],[WorkflowStepName]
                ,[WorkflowProcess],[WorkflowStatus],[WorkflowStatusSetDate]
                ,[WorkflowStatusExpirationDateTime],[WorkflowStepStatus]
	            ,[WorkflowStepStatusExpirationDateTime],[WorkflowStepStatusSetDate]
                ,[MetadataType],[Metadata]
                ,[ParentWorkflowGuid],[TriggeringUserGuid], [ErrorRetryCount], [ExternalIdentifier]
                ,[OrderIdentifier],[HierarchicalOrderIdentifier]
                FROM [Workflow]";

        /// <summary>
        /// Returns the column set Populate reads. MetadataDescription is not selected because
        /// Populate regenerates the description from the entity itself.
        /// </summary>
        private const string GET_BY_ID = @"
            SELECT [WorkflowID],[Guid],[KeysetGuid],[WorkflowTypeGuid]
                ,[WorkflowTypeName],[WorkflowStepGuid],[WorkflowStepName]
                ,[WorkflowProcess],[WorkflowStatus],[WorkflowStatusSetDate]
                ,[WorkflowStatusExpirationDateTime],[WorkflowStepStatus]
	            ,[WorkflowStepStatusExpirationDateTime],[WorkflowStepStatusSetDate]
                ,[MetadataType],[Metadata]
                ,[ParentWorkflowGuid],[TriggeringUserGuid], [ErrorRetryCount], [ExternalIdentifier]
                ,[OrderIdentifier],[HierarchicalOrderIdentifier]
                FROM [Workflow] 
            WHERE WorkflowID = @WorkflowID";

        private const string GET_BY_GUID = @"
            SELECT [WorkflowID],[Guid],[KeysetGuid],[WorkflowTypeGuid]
                ,[WorkflowTypeName],[WorkflowStepGuid],[WorkflowStepName]
                ,[WorkflowProcess],[WorkflowStatus],[WorkflowStatusSetDate]
                ,[WorkflowStatusExpirationDateTime],[WorkflowStepStatus]
	            ,[WorkflowStepStatusExpirationDateTime],[WorkflowStepStatusSetDate]
                ,[MetadataType],[Metadata]
                ,[ParentWorkflowGuid],[TriggeringUserGuid], [ErrorRetryCount], [ExternalIdentifier]
                ,[OrderIdentifier],[HierarchicalOrderIdentifier]
                FROM [Workflow] 
            WHERE [Guid] = @WorkflowGuid";

        private const string INSERT = @"
            INSERT INTO Workflow ([Guid],[KeysetGuid],[WorkflowTypeGuid]
                ,[WorkflowTypeName],[WorkflowStepGuid],[WorkflowStepName]
                ,[WorkflowProcess],[WorkflowStatus],[WorkflowStatusSetDate]
                ,[WorkflowStatusExpirationDateTime],[WorkflowStepStatus]
	            ,[WorkflowStepStatusExpirationDateTime],[WorkflowStepStatusSetDate]
                ,[MetadataDescription],[MetadataType],[Metadata]
                ,[ParentWorkflowGuid],[TriggeringUserGuid],[ErrorRetryCount], [ExternalIdentifier]
                ,[OrderIdentifier],[HierarchicalOrderIdentifier])
            VALUES (@Guid,@KeysetGuid,@WorkflowTypeGuid
                ,@WorkflowTypeName,@WorkflowStepGuid,@WorkflowStepName
                ,@WorkflowProcess,@WorkflowStatus,@WorkflowStatusSetDate
                ,@WorkflowStatusExpirationDateTime,@WorkflowStepStatus
	            ,@WorkflowStepStatusExpirationDateTime,@WorkflowStepStatusSetDate
                ,@MetadataDescription, @MetadataType,@Metadata
                ,@ParentWorkflowGuid,@TriggeringUserGuid,@ErrorRetryCount, @ExternalIdentifier
                ,@OrderIdentifier,{0})";

        /// <summary>
        /// Deletes by Guid rather than WorkflowID, so Delete works on an entity whose ID was never
        /// loaded.
        /// </summary>
        private const string DELETE = @"
            DELETE FROM Workflow 
            WHERE GUID = @Guid";

        /// <summary>
        /// Update uses this when the entity's UpdateBytes is false, so MetadataDescription,
        /// MetadataType and Metadata keep their stored values. Rows are matched on WorkflowID, so
        /// the entity's ID must be set before this runs.
        /// </summary>
        private const string UPDATE_NO_META_DATA = @"
            UPDATE Workflow
               SET [Guid] = @Guid
                  ,[KeysetGuid] = @KeysetGuid
                  ,[WorkflowTypeGuid] = @WorkflowTypeGuid
                  ,[WorkflowTypeName] = @WorkflowTypeName
                  ,[WorkflowStepGuid] = @WorkflowStepGuid
                  ,[WorkflowStepName] = @WorkflowStepName
                  ,[WorkflowProcess] = @WorkflowProcess
                  ,[WorkflowStatus] = @WorkflowStatus
                  ,[WorkflowStatusSetDate] = @WorkflowStatusSetDate
                  ,[WorkflowStatusExpirationDateTime] = @WorkflowStatusExpirationDateTime
                  ,[WorkflowStepStatus] = @WorkflowStepStatus
                  ,[WorkflowStepStatusExpirationDateTime] = @WorkflowStepStatusExpirationDateTime
                  ,[WorkflowStepStatusSetDate] = @WorkflowStepStatusSetDate
                  ,[ParentWorkflowGuid] = @ParentWorkflowGuid
                  ,[TriggeringUserGuid] = @TriggeringUserGuid
                  ,[ErrorRetryCount] = @ErrorRetryCount
                  ,[ExternalIdentifier] = @ExternalIdentifier
                  ,[OrderIdentifier] = @OrderIdentifier
                  ,[HierarchicalOrderIdentifier] = @HierarchicalOrderIdentifier  
             WHERE WorkflowID = @WorkflowID";

        /// <summary>
        /// Full rewrite, including the serialized blob and its type name, used when UpdateBytes is
        /// true. It is also keyed on WorkflowID.
        /// </summary>
        private const string UPDATE = @"
            UPDATE Workflow
               SET [Guid] = @Guid
                  ,[KeysetGuid] = @KeysetGuid
                  ,[WorkflowTypeGuid] = @WorkflowTypeGuid
                  ,[WorkflowTypeName] = @WorkflowTypeName
                  ,[WorkflowStepGuid] = @WorkflowStepGuid
                  ,[WorkflowStepName] = @WorkflowStepName
                  ,[WorkflowProcess] = @WorkflowProcess
                  ,[WorkflowStatus] = @WorkflowStatus
                  ,[WorkflowStatusSetDate] = @WorkflowStatusSetDate
                  ,[WorkflowStatusExpirationDateTime] = @WorkflowStatusExpirationDateTime
                  ,[WorkflowStepStatus] = @WorkflowStepStatus
                  ,[WorkflowStepStatusExpirationDateTime] = @WorkflowStepStatusExpirationDateTime
                  ,[WorkflowStepStatusSetDate] = @WorkflowStepStatusSetDate
                  ,[MetadataDescription] = @MetadataDescription
                  ,[MetadataType] = @MetadataType
                  ,[Metadata] = @Metadata
                  ,[ParentWorkflowGuid] = @ParentWorkflowGuid
                  ,[TriggeringUserGuid] = @TriggeringUserGuid
                  ,[ErrorRetryCount] = @ErrorRetryCount
                  ,[ExternalIdentifier] = @ExternalIdentifier
                  ,[OrderIdentifier] = @OrderIdentifier
                  ,[HierarchicalOrderIdentifier] = @HierarchicalOrderIdentifier
             WHERE WorkflowID = @WorkflowID";

        /// <summary>
        /// Assigns KeysetGuid to itself, so no value changes. SQL Server still treats the matched
        /// row as updated and holds its write lock until the enclosing transaction ends.
        /// </summary>
        private const string TOUCH_ROW = @"
            UPDATE Workflow
               SET [KeysetGuid] = [KeysetGuid]
             WHERE Guid = @WorkflowGuid";

        private const string UPDATE_STATUS = @"
            UPDATE Workflow
               SET [WorkflowStatus] = @WorkflowStatus,
                   [TriggeringUserGuid] = @TriggeringUserGuid,
                   [WorkflowProcess] = @WorkflowProcess,
                   [WorkflowStatusSetDate] = @WorkflowStatusSetDate,
                   [WorkflowStatusExpirationDateTime] = @WorkflowStatusExpirationDateTime,
                   [WorkflowStepStatus] = @WorkflowStepStatus,
                   [WorkflowStepStatusSetDate] = @WorkflowStepStatusSetDate,
                   [WorkflowStepStatusExpirationDateTime] = @WorkflowStepStatusExpirationDateTime
             WHERE Guid = @Guid";

        /// <summary>
        /// Arguments are passed by position, so their order here must match the parameter order of
        /// dbo.p_UpdateWorkflowStatus. The order in which UpdateStatus adds them to the list does
        /// not matter, since the command binds them by name.
        /// </summary>
        private const string UPDATE_STATUS_SP = @"
            EXEC dbo.p_UpdateWorkflowStatus 
                        @WorkflowStatus,
                        @TriggeringUserGuid,
                        @WorkflowProcess,
                        @WorkflowStatusSetDate,
                        @WorkflowStatusExpirationDateTime,
                        @WorkflowStepStatus,
                        @WorkflowStepStatusSetDate,
                        @WorkflowStepStatusExpirationDateTime,
                        @Guid";

        /// <summary>
        /// GetItem turns the row this procedure returns into a Workflow, so its result set must
        /// carry the columns Populate reads, Metadata included.
        /// </summary>
        private const string GET_WORK = @"exec dbo.p_GetWork @keysetGuid, @WorkflowProcess, @WorkflowStatus, @NewWorkflowStatus";

        /// <summary>
        /// Takes no arguments. GetDirectorWork reads its result through GetGuidList as a list of
        /// workflow guids.
        /// </summary>
        private const string GET_DIRECTOR_WORK = @"exec dbo.p_GetDirectorWork";

        /// <summary>
        /// Takes the workflow guid as its only argument, which ArchiveWork binds as a string of
        /// size 50.
        /// </summary>
        private const string ARCHIVE_WORKFLOW = @"exec dbo.p_ArchiveWorkflow @WorkflowGuid";

        #endregion

        #region Constructoin

        /// <summary>
        /// Hands the base class the table name Workflow along with the connection manager and
        /// database configuration.
        /// </summary>
        public WorkflowDAO(Database.AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig)
            : base(_connectionManager, _dbConfig, "Workflow", true) { }

        #endregion

        #region Public

        /// <summary>
        /// Builds a Workflow from one row in two stages: first the Metadata blob is deserialized
        /// into the object, then each flat column overwrites the matching property.
        /// </summary>
        public override Workflow Populate(DataRow _dr)
        {
            Workflow entity = null;
            // Deserialization comes first because it creates the instance. Every assignment below
            // then replaces what the blob held, so a column changed without rewriting the blob, as
            // UpdateStatus does, wins over the serialized copy.
            entity = QueuedObject.GetObject<Workflow>(QueuedObject.DeserializeFromBytes(StaticRowHandler.GetBinary(_dr, "Metadata"), true));
            entity.ID = StaticRowHandler.GetInteger(_dr, "WorkflowID");
            entity.Guid = StaticRowHandler.GetStringAsGuid(_dr, "Guid");
            entity.RootPartyGuid = StaticRowHandler.GetStringAsGuid(_dr, "KeysetGuid");
            entity.TypeGuid = StaticRowHandler.GetStringAsGuid(_dr, "WorkflowTypeGuid");
            entity.TypeName = StaticRowHandler.GetString(_dr, "WorkflowTypeName");
            entity.CurrentQuestionTypeGuid = StaticRowHandler.GetStringAsGuid(_dr, "WorkflowStepGuid");
            entity.CurrentStepName = StaticRowHandler.GetString(_dr, "WorkflowStepName");
            // Process and the two status values are stored as integers and cast straight back to
            // their enums.
            entity.Process = (WorkflowProcess)StaticRowHandler.GetInteger(_dr, "WorkflowProcess");
            entity.Status = (NorreRex.Objects.Constants.Status)StaticRowHandler.GetInteger(_dr, "WorkflowStatus");
            entity.StatusSetDate = StaticRowHandler.GetDate(_dr, "WorkflowStatusSetDate");
            entity.StatusExpirationDateTime = StaticRowHandler.GetDate(_dr, "WorkflowStatusExpirationDateTime");
            entity.CurrentQuestionStatus = (NorreRex.Objects.Constants.Status)StaticRowHandler.GetInteger(_dr, "WorkflowStepStatus");
            entity.StepStatusExpirationDateTime = StaticRowHandler.GetDate(_dr, "WorkflowStepStatusExpirationDateTime");
            entity.StepStatusSetDate = StaticRowHandler.GetDate(_dr, "WorkflowStepStatusSetDate");
            entity.ParentObjectGuid = StaticRowHandler.GetStringAsGuid(_dr, "ParentWorkflowGuid");
            entity.LastModifiedBySystemUserGuid = StaticRowHandler.GetStringAsGuid(_dr, "TriggeringUserGuid");
            entity.ExternalIdentifier = StaticRowHandler.GetString(_dr, "ExternalIdentifier");
            entity.OrderIdentifier = StaticRowHandler.GetStringAsGuid(_dr, "OrderIdentifier");
            entity.HierarchicalOrderIdentifier = StaticRowHandler.GetHierarchicalIdAsNullableString(_dr, "HierarchicalOrderIdentifier");
            // Description is not read from a column. It is regenerated from the entity on every
            // load, the same way Insert and Update compute MetadataDescription.
            entity.Description = GenerateDescription(entity);
            int? retries = StaticRowHandler.GetNullableInteger(_dr, "ErrorRetryCount");
            // ErrorRetryCount can be null. In that case ErrorRetries keeps whatever value came out
            // of the deserialized blob instead of being reset to zero.
            if (retries.HasValue)
            {
                entity.ErrorRetries = retries.Value;
            }
            return entity;
        }

        /// <summary>
        /// Returns the affected-row count from Update, or 1 from Insert.
        /// </summary>
        public override int Persist(System.Data.IDbTransaction _transaction, Workflow _entity)
        {
            // With InsertOnly set, every call inserts a new row and no ID lookup is made.
            if(InsertOnly)
            {
                return Insert(_transaction, _entity);   
            }
            else
            { 
                // Called before the ID test, which reads whatever ID the entity holds afterwards.
                // A nonzero ID selects Update, whose SQL is keyed on WorkflowID. Zero selects
                // Insert, which writes the new identity back into the entity.
                PopulateIDForPersist(_transaction, _entity);
                if(_entity.ID != 0)
                {
                    return Update(_transaction, _entity);
                }
                else
                {
                    return Insert(_transaction, _entity);
                }
            }
        }
        
        /// <summary>
        /// Writes only the process, the workflow and step statuses with their set and expiration
        /// dates, and the triggering user, for the workflow with the given guid, through
        /// dbo.p_UpdateWorkflowStatus. The serialized Metadata is not passed to the procedure, so
        /// Populate relies on the columns for these values.
        /// </summary>
        public void UpdateStatus(System.Data.IDbTransaction _transaction, Guid _workflowGuid, Guid _userGuid,
                                 WorkflowProcess _process, NorreRex.Objects.Constants.Status _workflowStatus,
                                 DateTime _statusTime, DateTime _statusExpirationTime,
                                 NorreRex.Objects.Constants.Status _stepStatus, DateTime _stepStatusTime, DateTime _stepStatusExpirationTime)
        {
            DBParameterList parameters = new DBParameterList(ParameterManager);
            try
            {
                // Guids are bound as strings of size 50, the same encoding Insert and Update use
                // for the Guid column.
                parameters.Add("@Guid", 50, _workflowGuid.ToString());
                parameters.Add("@TriggeringUserGuid", 50, _userGuid.ToString());
                parameters.Add("@WorkflowProcess", DataType.Integer, _process);
                parameters.Add("@WorkflowStatus", DataType.Integer, _workflowStatus);
                // Every date goes through the base class's GetQueryDate before binding, as in
                // Update and Insert.
                parameters.Add("@WorkflowStatusSetDate", DataType.DateTime, GetQueryDate(_statusTime));
                parameters.Add("@WorkflowStatusExpirationDateTime", DataType.DateTime, GetQueryDate(_statusExpirationTime));
                parameters.Add("@WorkflowStepStatus", DataType.Integer, _stepStatus);
                parameters.Add("@WorkflowStepStatusSetDate", DataType.DateTime, GetQueryDate(_stepStatusTime));
                parameters.Add("@WorkflowStepStatusExpirationDateTime", DataType.DateTime, GetQueryDate(_stepStatusExpirationTime));
                // A null transaction runs the procedure through the standalone ExecuteSQL overload
                // instead of enlisting it in a caller's transaction.
                if(_transaction != null)
                {
                    ExecuteSQL(_transaction, UPDATE_STATUS_SP, parameters);
                }
                else
                {
                    ExecuteSQL(UPDATE_STATUS_SP, parameters);
                }
            }
            catch (Exception e)
            {
                // Logs, then rethrows with a bare throw, which keeps the original stack trace for
                // the caller.
                TraceFileHelper.Exception(e);
                throw;
            }
            finally
            {
                parameters.Dispose();
            }
        }


        #endregion

        #region Private

        /// <summary>
        /// Null-safe wrapper around Workflow.GenerateDescription: a null entity gives a null
        /// description instead of an exception.
        /// </summary>
        private string GenerateDescription(Workflow _entity)
        {
            string description = null;

            if (_entity != null)
            {

                description = _entity.GenerateDescription();

            }

            return description;
        }

        /// <summary>
        /// Rewrites the row whose WorkflowID equals the entity's ID and returns ExecuteSQL's
        /// result. The object is serialized only when UpdateBytes is true, so updates that change
        /// only columns skip that work.
        /// </summary>
        private int Update(IDbTransaction _transaction, Workflow _entity)
        {
            DBParameterList parameters = new DBParameterList(ParameterManager);

            try
            {
                // Guid and KeysetGuid are bound as plain strings and so always carry a value,
                // while the other guid columns go through AddNullableGuid.
                parameters.Add("@Guid", 50, _entity.Guid.ToString());
                parameters.Add("@KeysetGuid", 50, _entity.RootPartyGuid.ToString());
                parameters.AddNullableGuid("@WorkflowTypeGuid", _entity.TypeGuid);
                parameters.Add("@WorkflowTypeName", 255, _entity.TypeName);
                parameters.AddNullableGuid("@WorkflowStepGuid", _entity.CurrentQuestionTypeGuid);
                parameters.Add("@WorkflowStepName", 255, _entity.CurrentStepName);
                parameters.Add("@WorkflowProcess", DataType.Integer, _entity.Process);
                parameters.Add("@WorkflowStatus", DataType.Integer, _entity.Status);
                parameters.Add("@WorkflowStatusSetDate", DataType.DateTime, GetQueryDate(_entity.StatusSetDate));
                parameters.Add("@WorkflowStatusExpirationDateTime", DataType.DateTime, GetQueryDate(_entity.StatusExpirationDateTime));
                parameters.Add("@WorkflowStepStatus", DataType.Integer, _entity.CurrentQuestionStatus);
                parameters.Add("@WorkflowStepStatusExpirationDateTime", DataType.DateTime, GetQueryDate(_entity.StepStatusExpirationDateTime));
                parameters.Add("@WorkflowStepStatusSetDate", DataType.DateTime, GetQueryDate(_entity.StepStatusSetDate));
                parameters.AddNullableGuid("@ParentWorkflowGuid", _entity.ParentObjectGuid);
                parameters.AddNullableGuid("@TriggeringUserGuid", _entity.LastModifiedBySystemUserGuid);
                // This is the WHERE key that both UPDATE texts match rows on.
                parameters.Add("@WorkflowID", DataType.Integer, _entity.ID);
                parameters.Add("@ErrorRetryCount", DataType.Integer, _entity.ErrorRetries);
                parameters.Add("@ExternalIdentifier", 255, _entity.ExternalIdentifier);
                parameters.AddNullableGuid("@OrderIdentifier", _entity.OrderIdentifier);
                parameters.Add("@HierarchicalOrderIdentifier", 255, _entity.HierarchicalOrderIdentifier);
                // Only this branch adds @MetadataDescription, @MetadataType and @Metadata, and
                // only the UPDATE text references them.
                if (_entity.UpdateBytes)
                {
                    parameters.Add("@MetadataDescription", 255, GenerateDescription(_entity));

                    // When the entity has no TypeGuid but carries a primer object, the stored type
                    // name is the primer's runtime type; otherwise it is the Workflow's own type.
                    // Unlike Insert, an ArchivedObjectData primer is not unwrapped here, so its
                    // own class name is recorded.
                    if (GuidHelper.IsNullOrEmpty(_entity.TypeGuid) && _entity.WorkflowPrimerObject != null)
                    {
                        
                            string g_typeName = XmlSerializationHelper.GetPortableTypeName(_entity.WorkflowPrimerObject.GetType());
                            parameters.Add("@MetadataType", 255, g_typeName);
                        
                    }
                    else
                    {
                        string typeName = XmlSerializationHelper.GetPortableTypeName(_entity.GetType());
                        parameters.Add("@MetadataType", 255, typeName);
                    }
                    // The entity supplies its own QueuedObject wrapper. Populate later reads these
                    // bytes back with DeserializeFromBytes, and the true flag is passed on both
                    // sides.
                    QueuedObject ByteObject = _entity.GetQueuedObject();
                    Byte[] blobData = null;
                    blobData = ByteObject.SerializeToBytes(true);
                    parameters.Add("@Metadata", DataType.Binary, blobData);

                    return ExecuteSQL(_transaction, UPDATE, parameters);
                }

                return ExecuteSQL(_transaction, UPDATE_NO_META_DATA, parameters);
            }
            catch (Exception e)
            {
                TraceFileHelper.Exception(e);
                throw;
            }
            finally
            {
                parameters.Dispose();
            }
        }

        /// <summary>
        /// Inserts a new row and stores the identity returned by ExecuteSQLGetID into the entity's
        /// ID. It always returns 1 rather than an affected-row count.
        /// </summary>
        private int Insert(IDbTransaction _transaction, Workflow _entity)
        {
            DBParameterList parameters = new DBParameterList(ParameterManager);

            try
            {
                parameters.Add("@Guid", 50, _entity.Guid.ToString());
                parameters.Add("@KeysetGuid", 50, _entity.RootPartyGuid.ToString());
                parameters.AddNullableGuid("@WorkflowTypeGuid", _entity.TypeGuid);
                parameters.Add("@WorkflowTypeName", 255, _entity.TypeName);
                parameters.AddNullableGuid("@WorkflowStepGuid", _entity.CurrentQuestionTypeGuid);
                parameters.Add("@WorkflowStepName", 255, _entity.CurrentStepName);
                parameters.Add("@WorkflowProcess", DataType.Integer, _entity.Process);
                parameters.Add("@WorkflowStatus", DataType.Integer, _entity.Status);
                parameters.Add("@WorkflowStatusSetDate", DataType.DateTime, GetQueryDate(_entity.StatusSetDate));
                parameters.Add("@WorkflowStatusExpirationDateTime", DataType.DateTime, GetQueryDate(_entity.StatusExpirationDateTime));
                parameters.Add("@WorkflowStepStatus", DataType.Integer, _entity.CurrentQuestionStatus);
                parameters.Add("@WorkflowStepStatusExpirationDateTime", DataType.DateTime, GetQueryDate(_entity.StepStatusExpirationDateTime));
                parameters.Add("@WorkflowStepStatusSetDate", DataType.DateTime, GetQueryDate(_entity.StepStatusSetDate));
                parameters.Add("@MetadataDescription", 255, GenerateDescription(_entity));

                // Same type-name rule as Update, with one extra case: an ArchivedObjectData primer
                // records the type held in its Type property rather than its own class name.
                if (GuidHelper.IsNullOrEmpty(_entity.TypeGuid) && _entity.WorkflowPrimerObject != null)
                {
                    if(_entity.WorkflowPrimerObject is ArchivedObjectData)
                    {
                        string g_typeName = XmlSerializationHelper.GetPortableTypeName((_entity.WorkflowPrimerObject as ArchivedObjectData).Type);
                        parameters.Add("@MetadataType", 255, g_typeName);
                    }
                    else
                    {
                        string g_typeName = XmlSerializationHelper.GetPortableTypeName(_entity.WorkflowPrimerObject.GetType());
                        parameters.Add("@MetadataType", 255, g_typeName);
                    }
                }
                else
                {
                    string typeName = XmlSerializationHelper.GetPortableTypeName(_entity.GetType());
                    parameters.Add("@MetadataType", 255, typeName);
                }
                // The blob is always written on insert; UpdateBytes is not consulted here.
                QueuedObject ByteObject = _entity.GetQueuedObject();
                Byte[] blobData = ByteObject.SerializeToBytes(true);
                parameters.Add("@Metadata", DataType.Binary, blobData);
                parameters.AddNullableGuid("@ParentWorkflowGuid", _entity.ParentObjectGuid);
                parameters.AddNullableGuid("@TriggeringUserGuid", _entity.LastModifiedBySystemUserGuid);
                parameters.Add("@ErrorRetryCount", DataType.Integer, _entity.ErrorRetries);
                parameters.Add("@ExternalIdentifier", 255, _entity.ExternalIdentifier);
                parameters.AddNullableGuid("@OrderIdentifier", _entity.OrderIdentifier);

                //if we don't have an identifier or if we are writing root on a
                //non-delta database.
                string identifier;
                // An empty identifier or the literal /0/ takes the server-side ROOT_HID
                // expression. For example, if ident_current('Workflow') yields 41, that expression
                // evaluates to '/41/'. Any other value, such as /3/7/, is bound as a parameter. In
                // the first case @HierarchicalOrderIdentifier is never added, which is consistent
                // because the formatted INSERT then no longer names it.
                if(string.IsNullOrEmpty(_entity.HierarchicalOrderIdentifier) || _entity.HierarchicalOrderIdentifier == "/0/")
                {
                    identifier = ROOT_HID;
                }
                else
                {
                    parameters.Add("@HierarchicalOrderIdentifier", 255, _entity.HierarchicalOrderIdentifier);
                    identifier = "@HierarchicalOrderIdentifier";
                }
                // ROOT_HID is spliced into the SQL text as an expression rather than bound as a
                // value, so the server evaluates it while running the insert.
                _entity.ID = ExecuteSQLGetID(_transaction, string.Format(INSERT, identifier), parameters);

                return 1;
            }
            catch (Exception e)
            {
                TraceFileHelper.Exception(e);
                throw;
            }
            finally
            {
                parameters.Dispose();
            }
        }
        

        /// <summary>
        /// Runs dbo.p_GetDirectorWork and returns the guids it yields. The transaction is passed
        /// straight through, with no separate branch for null as ArchiveWork, TouchRow and Get
        /// have.
        /// </summary>
        public List<Guid> GetDirectorWork(IDbTransaction _transaction)
        {
            DBParameterList parameters = new DBParameterList(ParameterManager);

            try
            {
                return GetGuidList(_transaction, GET_DIRECTOR_WORK, parameters);
            }
            catch (Exception e)
            {
                TraceFileHelper.Exception(e);
                throw;
            }
            finally
            {
                parameters.Dispose();
            }
        }

        /// <summary>
        /// Hands the workflow guid to dbo.p_ArchiveWorkflow. With a null transaction it runs on its
        /// own.
        /// </summary>
        public void ArchiveWork(IDbTransaction _transaction, Guid _workflowGuid)
        {
            DBParameterList parameters = new DBParameterList(ParameterManager);

            try
            {
                parameters.Add("@WorkflowGuid", 50, _workflowGuid.ToString());
                if (_transaction != null)
                {
                    ExecuteSQL(_transaction, ARCHIVE_WORKFLOW, parameters);
                }
                else
                {
                    ExecuteSQL(ARCHIVE_WORKFLOW, parameters);
                }
            }
            catch (Exception e)
            {
                TraceFileHelper.Exception(e);
                throw;
            }
            finally
            {
                parameters.Dispose();
            }
        }
        /// <summary>
        /// Issues the no-op UPDATE in TOUCH_ROW against the workflow with this guid. Inside a
        /// transaction this takes the row's write lock without changing data, so other writers to
        /// that row wait until the transaction ends. With a null transaction the statement runs on
        /// its own, outside any caller transaction.
        /// </summary>
        public void TouchRow(IDbTransaction _transaction, Guid _workflowGuid)
        {
            DBParameterList parameters = new DBParameterList(ParameterManager);

            try
            {
                parameters.Add("@WorkflowGuid", 50, _workflowGuid.ToString());
                if (_transaction != null)
                {
                    ExecuteSQL(_transaction, TOUCH_ROW, parameters);
                }
                else
                {
                    ExecuteSQL(TOUCH_ROW, parameters);
                }
            }
            catch (Exception e)
            {
                TraceFileHelper.Exception(e);
                throw;
            }
            finally
            {
                parameters.Dispose();
            }
        }
        public Workflow GetWork(IDbTransaction _transaction, Guid? _keysetGuid, WorkflowProcess _process, NorreRex.Objects.Constants.Status _workflowStatus, NorreRex.Objects.Constants.Status _newWorkflowStatus)
        {
            DBParameterList parameters = new DBParameterList(ParameterManager);

            try
            {
                parameters.AddNullableGuid("@keysetGuid", _keysetGuid);
                parameters.Add("@WorkflowProcess", DataType.Integer, _process);
                parameters.Add("@WorkflowStatus", DataType.Integer, _workflowStatus);
                parameters.Add("@NewWorkflowStatus", DataType.Integer, _newWorkflowStatus);

                return GetItem(_transaction, GET_WORK, parameters);
            }
            catch (Exception e)
            {
                TraceFileHelper.Exception(e);
                throw;
            }
            finally
            {
                parameters.Dispose();
            }
        }
        /// <summary>
        /// Removes the row by the entity's Guid; the entity's ID is not used.
        /// </summary>
        public override void Delete(System.Data.IDbTransaction _transaction, Workflow _entity)
        {
            DBParameterList parameters = new DBParameterList(ParameterManager);

            try
            {
                parameters.Add("@Guid", 50, _entity.Guid.ToString());
                ExecuteSQL(_transaction, DELETE, parameters);
            }
            catch (Exception e)
            {
                TraceFileHelper.Exception(e);
                throw;
            }
            finally
            {
                parameters.Dispose();
            }
        }

        /// <summary>
        /// Delegates with a null transaction, which the overload below turns into a standalone
        /// query.
        /// </summary>
        public override Workflow Get(Guid _guid)
        {
            return Get(null, _guid);
        }

        public override Workflow Get(System.Data.IDbTransaction _transaction, Guid _guid)
        {
            DBParameterList parameters = new DBParameterList(ParameterManager);

            try
            {
                // The non-nullable guid converts implicitly to Guid? for AddNullableGuid and is
                // bound under @WorkflowGuid, as GET_BY_GUID expects.
                parameters.AddNullableGuid("@WorkflowGuid", _guid);
                if (_transaction != null)
                {
                    return GetItem(_transaction, GET_BY_GUID, parameters);
                }
                else
                {
                    return GetItem(GET_BY_GUID, parameters);
                }
            }
            catch (Exception e)
            {
                TraceFileHelper.Exception(e);
                throw;
            }
            finally
            {
                parameters.Dispose();
            }
        }

        /// <summary>
        /// Same null-transaction delegation as Get(Guid).
        /// </summary>
        public override Workflow Get(int _id)
        {
            return Get(null, _id);
        }

        public override Workflow Get(System.Data.IDbTransaction _transaction, int _id)
        {
            DBParameterList parameters = new DBParameterList(ParameterManager);

            try
            {
                // Looks the row up by its identity value through GET_BY_ID.
                parameters.Add("@WorkflowID", DataType.Integer, _id);
                if (_transaction != null)
                {
                    return GetItem(_transaction, GET_BY_ID, parameters);
                }
                else
                {
                    return GetItem(GET_BY_ID, parameters);
                }
            }
            catch (Exception e)
            {
                TraceFileHelper.Exception(e);
                throw;
            }
            finally
            {
                parameters.Dispose();
            }
        }

        /// <summary>
        /// Returns an empty Workflow. Populate does not use it, since it obtains its instance from
        /// the deserialized blob.
        /// </summary>
        public override Workflow GetNewItem()
        {
            return new Workflow();
        }

        /// <summary>
        /// Both index hooks are empty overrides, so calling CreateIndexes or DropIndexes leaves the
        /// Workflow table's indexes unchanged.
        /// </summary>
        public override void CreateIndexes()
        {
            
        }
        public override void DropIndexes()
        {
            
        }

        #endregion
    }
}
