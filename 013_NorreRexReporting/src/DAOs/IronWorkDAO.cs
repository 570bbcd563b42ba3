/*
 * Stores and reads IronTracking records in one SQL Server table through the base pluggable DAO.
 * Most operations build a DBParameterList and run one of the SQL constants below, either inside
 * the caller's transaction or, when that is null, on its own. Any exception is logged to the trace
 * file and rethrown, and the parameter list is disposed in a finally block. Reads go through
 * GetItem or GetList, which turn rows into entities via Populate. Persist upserts: it first looks
 * a record up by target document, site and event type, then either inserts or updates. Table and
 * index creation come from GetTableSql and CreateIndexes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Helpers;
using NorreRex.Reporting;
using NorreRex.Reporting.Objects;

namespace NorreRex.Reporting.DAOs
{
    /// <summary>
    /// Maps IronTracking entities to rows of the IronWork table. The SQL text is held in constants,
    /// and each method pairs one constant with a matching set of parameters.
    /// </summary>
    public class IronWorkDAO : AbstractPluggableDAO<IronTracking>
    {
        #region Sql Methods
        /// <summary>
        /// Column list for the fifteen fields that Populate reads; InsertDateTime is left out.
        /// </summary>
        private const string BASE_COLUMNS = @"
            [ID]
            ,[ExternalID]
            ,[KeysetGuid]
            ,[SourceDocumentGuid]
            ,[SourceDocumentTypeGuid]
            ,[TargetDocumentGuid]
            ,[TargetDocumentTypeGuid]
            ,[TargetQuestionTypeGuid]
            ,[EventType]
            ,[EventDate]
            ,[CrewGuid]
            ,[CrewName]
            ,[SiteGuid]
            ,[SiteName]
            ,[RowState] ";
        
        /// <summary>
        /// The same column list wrapped in an unfiltered SELECT over IronWork; the GET_ constants
        /// below repeat this list and add a WHERE clause.
        /// </summary>
        private const string BASE_SELECT = @"
            SELECT 
            [ID]
            ,[ExternalID]
            ,[KeysetGuid]
            ,[SourceDocumentGuid]
            ,[SourceDocumentTypeGuid]
            ,[TargetDocumentGuid]
            ,[TargetDocumentTypeGuid]
            ,[TargetQuestionTypeGuid]
            ,[EventType]
            ,[EventDate]
            ,[CrewGuid]
            ,[CrewName]
            ,[SiteGuid]
            ,[SiteName]
            ,[RowState] 
              FROM [IronWork] ";

        /// <summary>
        /// ID is omitted because it is an IDENTITY column. InsertDateTime is omitted so that the
        /// DF_IronWork_InsertDateTime default fills it with the UTC time of the insert.
        /// </summary>
        private const string INSERT = @"
            INSERT INTO IronWork (
                [ExternalID]
                ,[KeysetGuid]
                ,[SourceDocumentGuid]
                ,[SourceDocumentTypeGuid]
                ,[TargetDocumentGuid]
                ,[TargetDocumentTypeGuid]
                ,[TargetQuestionTypeGuid]
                ,[EventType]
                ,[EventDate]
                ,[CrewGuid]
                ,[CrewName]
                ,[SiteGuid]
                ,[SiteName]
                ,[RowState])
            VALUES (
                @ExternalID
                ,@KeysetGuid
                ,@SourceDocumentGuid
                ,@SourceDocumentTypeGuid
                ,@TargetDocumentGuid
                ,@TargetDocumentTypeGuid
                ,@TargetQuestionTypeGuid
                ,@EventType
                ,@EventDate
                ,@CrewGuid
                ,@CrewName
                ,@SiteGuid
                ,@SiteName
                ,@RowState)";

        /// <summary>
        /// Removes at most one row, since ID is the primary key.
        /// </summary>
        private const string DELETE = @"
            DELETE FROM IronWork 
            WHERE ID = @ID";

        /// <summary>
        /// Matches on SiteGuid alone, so it removes rows of every keyset and crew at that site.
        /// </summary>
        private const string DELETE_SITE = @"
            DELETE FROM IronWork
            WHERE [SiteGuid] = @SiteGuid";
        
        /// <summary>
        /// Moves the rows of one crew to a new site. There is no keyset or document filter, so all
        /// of that crew's rows change in one statement.
        /// </summary>
        private const string UPDATE_SITE = @"
            UPDATE IronWork 
            SET
                [SiteGuid] = @SiteGuid,
                [SiteName] = @SiteName
            WHERE 
                CrewGuid = @CrewGuid";

        /// <summary>
        /// Removes no rows. For rows matching both the target document and the crew, it overwrites
        /// CrewGuid and CrewName with fixed constants and sets the site columns to the supplied
        /// values.
        /// </summary>
        private const string DELETE_IRON = @"
            UPDATE IronWork
            SET
                [CrewGuid] = '00000000-0000-0000-0000-000000000000',
                [CrewName] = '', 
                [SiteGuid] = @SiteGuid,
                [SiteName] = @SiteName
            WHERE 
                [TargetDocumentGuid] = @TargetDocumentGuid AND
                [CrewGuid] = @CrewGuid";

        private const string DELETE_BY_DOCUMENT = @"
            DELETE FROM IronWork
            WHERE [SourceDocumentGuid] = @Guid";
        
        /// <summary>
        /// Overwrites every column except ID and InsertDateTime, so the row keeps its identity and
        /// its original insert time. Fields the caller left at their defaults are written as those
        /// defaults.
        /// </summary>
        private const string UPDATE = @"
            UPDATE IronWork
               SET  
                [ExternalID] = @ExternalID
                ,[KeysetGuid] = @KeysetGuid
                ,[SourceDocumentGuid] = @SourceDocumentGuid
                ,[SourceDocumentTypeGuid] = @SourceDocumentTypeGuid
                ,[TargetDocumentGuid] = @TargetDocumentGuid
                ,[TargetDocumentTypeGuid] = @TargetDocumentTypeGuid
                ,[TargetQuestionTypeGuid] = @TargetQuestionTypeGuid
                ,[EventType] = @EventType
                ,[EventDate] = @EventDate
                ,[CrewGuid] = @CrewGuid
                ,[CrewName] = @CrewName
                ,[SiteGuid] = @SiteGuid
                ,[SiteName] = @SiteName
                ,[RowState] = @RowState
             WHERE ID = @ID";

        /// <summary>
        /// GetTableSql replaces {0} with the table name. TargetDocumentGuid is the only column that
        /// allows NULL. InsertDateTime gets its getutcdate() default through the ALTER TABLE that
        /// follows, which names [dbo].[IronWork] directly.
        /// </summary>
        private const string CREATE_TABLE = @"CREATE TABLE [{0}](
	            [ID] [int] IDENTITY(1,1) NOT NULL,
	            [ExternalID] [nvarchar](255) NOT NULL,
	            [KeysetGuid] [uniqueidentifier] NOT NULL,
	            [SourceDocumentGuid] [uniqueidentifier] NOT NULL,
	            [SourceDocumentTypeGuid] [uniqueidentifier] NOT NULL,
                [TargetDocumentGuid] [uniqueidentifier],
	            [TargetDocumentTypeGuid] [uniqueidentifier] NOT NULL,
	            [TargetQuestionTypeGuid] [uniqueidentifier] NOT NULL,
	            [EventType] [nvarchar](32) NOT NULL,
                [EventDate] [datetime] NOT NULL,
                [CrewGuid] [uniqueidentifier] NOT NULL,
                [CrewName] [nvarchar](255) NOT NULL,
	            [InsertDateTime] [datetime] NOT NULL,
	            [SiteGuid] [uniqueidentifier] NOT NULL,
                [SiteName] [nvarchar](255) NOT NULL,
                [RowState] [integer] NOT NULL,
                CONSTRAINT [PK_IronWork] PRIMARY KEY CLUSTERED ( [ID] ASC ) WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON)
            );
            

            ALTER TABLE [dbo].[IronWork] ADD  CONSTRAINT [DF_IronWork_InsertDateTime]  DEFAULT (getutcdate()) FOR [InsertDateTime];
            
            ";

        /// <summary>
        /// Non-clustered composite index led by ExternalID. With row and page locks both OFF, SQL
        /// Server can only take table-level locks on this index.
        /// </summary>
        private const string CREATE_INDEX1 = @"
            CREATE NONCLUSTERED INDEX [IX_IronWork_ExternalID_SiteGuid_EventType_KeysetGuid] ON [dbo].[IronWork]
            (
	            [ExternalID] ASC,
	            [SiteGuid] ASC,
	            [EventType] ASC,
	            [KeysetGuid] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = OFF, ALLOW_PAGE_LOCKS = OFF) ON [PRIMARY]
        ";

        /// <summary>
        /// Second composite index, over ExternalID, EventType and RowState. With DROP_EXISTING =
        /// OFF, the CREATE fails if an index of this name already exists, so CreateIndexes can run
        /// only once per table.
        /// </summary>
        private const string CREATE_INDEX2 = @"
            CREATE NONCLUSTERED INDEX [IX_IronWork_ExternalID_EventType_RowState] ON [dbo].[IronWork]
            (
	            [ExternalID] ASC,
	            [EventType] ASC,
	            [RowState] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = OFF, ALLOW_PAGE_LOCKS = OFF) ON [PRIMARY]
        ";

        /// <summary>
        /// Returns at most one row because ID is the primary key.
        /// </summary>
        private const string GET_BY_ID = @"
            SELECT 
            [ID]
            ,[ExternalID]
            ,[KeysetGuid]
            ,[SourceDocumentGuid]
            ,[SourceDocumentTypeGuid]
            ,[TargetDocumentGuid]
            ,[TargetDocumentTypeGuid]
            ,[TargetQuestionTypeGuid]
            ,[EventType]
            ,[EventDate]
            ,[CrewGuid]
            ,[CrewName]
            ,[SiteGuid]
            ,[SiteName]
            ,[RowState] 
              FROM [IronWork] WHERE ID = @ID";

        /// <summary>
        /// Filters on TargetDocumentGuid only, so several rows can match across sites and event
        /// types.
        /// </summary>
        private const string GET_BY_IRONGUID = @"
            SELECT 
            [ID]
            ,[ExternalID]
            ,[KeysetGuid]
            ,[SourceDocumentGuid]
            ,[SourceDocumentTypeGuid]
            ,[TargetDocumentGuid]
            ,[TargetDocumentTypeGuid]
            ,[TargetQuestionTypeGuid]
            ,[EventType]
            ,[EventDate]
            ,[CrewGuid]
            ,[CrewName]
            ,[SiteGuid]
            ,[SiteName]
            ,[RowState] 
              FROM [IronWork] WHERE TargetDocumentGuid = @TargetDocumentGuid";

        /// <summary>
        /// The lookup key Persist uses to choose between insert and update: target document, site
        /// and event type together.
        /// </summary>
        private const string GET_BY_ID_TYPE_AND_SITE = @"
            SELECT 
            [ID]
            ,[ExternalID]
            ,[KeysetGuid]
            ,[SourceDocumentGuid]
            ,[SourceDocumentTypeGuid]
            ,[TargetDocumentGuid]
            ,[TargetDocumentTypeGuid]
            ,[TargetQuestionTypeGuid]
            ,[EventType]
            ,[EventDate]
            ,[CrewGuid]
            ,[CrewName]
            ,[SiteGuid]
            ,[SiteName]
            ,[RowState] 
              FROM [IronWork] WHERE
                [TargetDocumentGuid] = @TargetDocumentGuid AND
                [SiteGuid] = @SiteGuid AND
                [EventType] = @EventType
            ";

        /// <summary>
        /// All rows of one keyset at one site; used by GetIronBySite.
        /// </summary>
        private const string GET_IRON_BY_SITE = @"
            SELECT 
            [ID]
            ,[ExternalID]
            ,[KeysetGuid]
            ,[SourceDocumentGuid]
            ,[SourceDocumentTypeGuid]
            ,[TargetDocumentGuid]
            ,[TargetDocumentTypeGuid]
            ,[TargetQuestionTypeGuid]
            ,[EventType]
            ,[EventDate]
            ,[CrewGuid]
            ,[CrewName]
            ,[SiteGuid]
            ,[SiteName]
            ,[RowState] 
              FROM [IronWork] WHERE 
                [KeysetGuid] = @KeysetGuid AND
                [SiteGuid] = @SiteGuid
            ";

        /// <summary>
        /// All rows of one keyset for one crew; used by GetIronByCrew.
        /// </summary>
        private const string GET_IRON_BY_CREW = @"
            SELECT 
            [ID]
            ,[ExternalID]
            ,[KeysetGuid]
            ,[SourceDocumentGuid]
            ,[SourceDocumentTypeGuid]
            ,[TargetDocumentGuid]
            ,[TargetDocumentTypeGuid]
            ,[TargetQuestionTypeGuid]
            ,[EventType]
            ,[EventDate]
            ,[CrewGuid]
            ,[CrewName]
            ,[SiteGuid]
            ,[SiteName]
            ,[RowState] 
              FROM [IronWork] WHERE 
                [KeysetGuid] = @KeysetGuid AND
                [CrewGuid] = @CrewGuid
            ";

        /// <summary>
        /// All rows of one keyset with one event type; used by GetShopReceivedIron with
        /// "ShopReceived".
        /// </summary>
        private const string GET_IRON_BY_EVENT = @"
            SELECT 
            [ID]
            ,[ExternalID]
            ,[KeysetGuid]
            ,[SourceDocumentGuid]
            ,[SourceDocumentTypeGuid]
            ,[TargetDocumentGuid]
            ,[TargetDocumentTypeGuid]
            ,[TargetQuestionTypeGuid]
            ,[EventType]
            ,[EventDate]
            ,[CrewGuid]
            ,[CrewName]
            ,[SiteGuid]
            ,[SiteName]
            ,[RowState] 
              FROM [IronWork] WHERE 
                [KeysetGuid] = @KeysetGuid AND
                [EventType] = @EventType 
            ";

        /// <summary>
        /// Picks a single row of the given event type whose RowState is 0. SELECT * also returns
        /// InsertDateTime, which Populate does not read.
        /// </summary>
        private const string GET_WORK = @"SELECT TOP 1 *
              FROM [IronWork]
              WHERE 
                [EventType] = @EventType AND
                [RowState] = 0
            ";

        /// <summary>
        /// Matches source document, target document and event type together; TOP 1 limits the
        /// result to one row even when several match.
        /// </summary>
        private const string GET_JOB_ASSET = @"SELECT TOP 1 *
              FROM [IronWork]
              WHERE 
                [SourceDocumentGuid] = @SourceDocumentGuid AND
                [TargetDocumentGuid] = @TargetDocumentGuid AND
                [EventType] = @EventType
            ";
        #endregion

        #region PluggabaleDAO Overloads

        /// <summary>
        /// Passes the table name IronWork and a flag to the base DAO. DataLayer, ParameterManager
        /// and the ExecuteSQL, GetItem and GetList helpers used below come from that base.
        /// </summary>
        public IronWorkDAO(AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig)
            : base(_connectionManager, _dbConfig, "IronWork", true) { }

        /// <summary>
        /// Builds an entity from one result row, reading each GUID column through GetStringAsGuid.
        /// RowState is cast from its stored integer to IronTrackingState. C# accepts any integer in
        /// that cast, so an unknown stored value comes back as an undefined enum value rather than
        /// an error.
        /// </summary>
        public override IronTracking Populate(DataRow _dr)
        {
            return new IronTracking
            {
                ID = StaticRowHandler.GetInteger(_dr, "ID"),
                ExternalID = StaticRowHandler.GetString(_dr, "ExternalID"),
                KeysetGuid = StaticRowHandler.GetStringAsGuid(_dr, "KeysetGuid"),
                SourceDocumentGuid = StaticRowHandler.GetStringAsGuid(_dr, "SourceDocumentGuid"),
                SourceDocumentTypeGuid = StaticRowHandler.GetStringAsGuid(_dr, "SourceDocumentTypeGuid"),
                EventType = StaticRowHandler.GetString(_dr, "EventType"),
                EventDate = StaticRowHandler.GetDate(_dr, "EventDate"),
                CrewGuid = StaticRowHandler.GetStringAsGuid(_dr, "CrewGuid"),
                CrewName = StaticRowHandler.GetString(_dr, "CrewName"),
                TargetDocumentGuid = StaticRowHandler.GetStringAsGuid(_dr, "TargetDocumentGuid"),
                TargetDocumentTypeGuid = StaticRowHandler.GetStringAsGuid(_dr, "TargetDocumentTypeGuid"),
                TargetQuestionTypeGuid = StaticRowHandler.GetStringAsGuid(_dr, "TargetQuestionTypeGuid"),
                SiteGuid = StaticRowHandler.GetStringAsGuid(_dr, "SiteGuid"),
                SiteName = StaticRowHandler.GetString(_dr, "SiteName"),
                RowState = (IronTrackingState)StaticRowHandler.GetInteger(_dr, "RowState")
            };
        }

        public override int Persist(IDbTransaction _transaction, IronTracking _entity)
        {
            // Looks up an existing row by target document, site and event type. The same
            // transaction, or null, is passed to the lookup and to the write that follows.
            IronTracking info = Get(_transaction, _entity.TargetDocumentGuid, _entity.SiteGuid, _entity.EventType);
            // No match, or a match without an ID, counts as new. Example: no row exists for
            // document A, site S and "ShopReceived", so Insert runs and the entity receives the
            // new ID.
            if (info == null || info.ID == 0) 
            {
                return Insert(_transaction, _entity);
            }
            // Copies the found row's ID onto the entity because UPDATE targets WHERE ID = @ID.
            // Without this step the update would use whatever ID the caller set. Example: the
            // found row has ID 42, so the entity becomes ID 42 and that row is overwritten.
            _entity.ID = info.ID;
            // Returns ExecuteSQL's result for the update, whereas the insert branch always returns
            // 1.
            return Update(_transaction, _entity);
        }
        
        /// <summary>
        /// Exposes the base DataLayer so callers can run SQL against the same table outside these
        /// methods.
        /// </summary>
        public AbstractDataLayer GetDataLayer() 
        {
            return DataLayer;
        }
        
        #endregion

        #region Private Methods

        /// <summary>
        /// Binds every field of the entity, with each GUID in its 36-character string form, and
        /// runs UPDATE keyed on the entity's ID. It depends on Persist having set that ID to an
        /// existing row.
        /// </summary>
        private int Update(IDbTransaction _transaction, IronTracking _entity)
        {
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                parms.Add("@ID", 255, _entity.ID);
                parms.Add("@ExternalID", 255, _entity.ExternalID);
                parms.Add("@KeysetGuid", 50, _entity.KeysetGuid.ToString());
                parms.Add("@SourceDocumentGuid", 50, _entity.SourceDocumentGuid.ToString());
                parms.Add("@SourceDocumentTypeGuid", 50, _entity.SourceDocumentTypeGuid.ToString());
                parms.Add("@EventType", 32, _entity.EventType);
                parms.Add("@EventDate", DataType.DateTime, _entity.EventDate);
                parms.Add("@CrewGuid", 50, _entity.CrewGuid.ToString());
                parms.Add("@CrewName", 255, _entity.CrewName);
                parms.Add("@TargetDocumentGuid", 50, _entity.TargetDocumentGuid.ToString());
                parms.Add("@TargetDocumentTypeGuid", 50, _entity.TargetDocumentTypeGuid.ToString());
                parms.Add("@TargetQuestionTypeGuid", 50, _entity.TargetQuestionTypeGuid.ToString());
                parms.Add("@SiteGuid", 50, _entity.SiteGuid.ToString());
                parms.Add("@SiteName", 255, _entity.SiteName);
                parms.Add("@RowState", DataType.Integer, _entity.RowState);

                // Uses the caller's transaction when one is given; otherwise the statement runs
                // without one.
                return (_transaction != null) ? ExecuteSQL(_transaction, UPDATE, parms) : ExecuteSQL(UPDATE, parms);
            }
            catch (Exception _exc) 
            {
                // Logs the exception, then the bare throw rethrows it with its original stack
                // trace, so the caller still sees the failure.
                TraceFileHelper.Exception(_exc);
                throw;
            }
            finally
            {
                // Runs on success and failure alike, releasing the parameter list.
                parms.Dispose();
            }
        }

        /// <summary>
        /// Binds the same fields as Update except ID, which the IDENTITY column assigns.
        /// </summary>
        private int Insert(IDbTransaction _transaction, IronTracking _entity)
        {
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                parms.Add("@ExternalID", 255, _entity.ExternalID);
                parms.Add("@KeysetGuid", 50, _entity.KeysetGuid.ToString());
                parms.Add("@SourceDocumentGuid", 50, _entity.SourceDocumentGuid.ToString());
                parms.Add("@SourceDocumentTypeGuid", 50, _entity.SourceDocumentTypeGuid.ToString());
                parms.Add("@EventType", 32, _entity.EventType);
                parms.Add("@EventDate", DataType.DateTime, _entity.EventDate);
                parms.Add("@CrewGuid", 50, _entity.CrewGuid.ToString());
                parms.Add("@CrewName", 255, _entity.CrewName);
                parms.Add("@TargetDocumentGuid", 50, _entity.TargetDocumentGuid.ToString());
                parms.Add("@TargetDocumentTypeGuid", 50, _entity.TargetDocumentTypeGuid.ToString());
                parms.Add("@TargetQuestionTypeGuid", 50, _entity.TargetQuestionTypeGuid.ToString());
                parms.Add("@SiteGuid", 50, _entity.SiteGuid.ToString());
                parms.Add("@SiteName", 255, _entity.SiteName);
                parms.Add("@RowState", DataType.Integer, _entity.RowState);

                // The value ExecuteSQLGetID returns is stored as the entity's ID, so the caller's
                // object carries the identity assigned by the insert.
                _entity.ID = (_transaction != null) ? ExecuteSQLGetID(_transaction, INSERT, parms) : ExecuteSQLGetID(INSERT, parms);

                // Reports one row written, whatever the insert call returned.
                return 1;
            }
            catch (Exception _exc)
            {
                TraceFileHelper.Exception(_exc);
                throw;
            }
            finally 
            {
                parms.Dispose();
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Removes the row whose ID matches the entity. An entity with ID 0 matches nothing,
        /// because IDENTITY(1,1) values start at 1.
        /// </summary>
        public override void Delete(IDbTransaction _transaction, IronTracking _entity)
        {
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                parms.Add("@ID", DataType.Integer, _entity.ID);
                if (_transaction != null)
                {
                    ExecuteSQL(_transaction, DELETE, parms);
                }
                else
                {
                    ExecuteSQL(DELETE, parms);
                }
            }
            catch (Exception _exc)
            {
                TraceFileHelper.Exception(_exc);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        /// <summary>
        /// Reassigns all rows of a crew to a new site and site name; the site name is bound with
        /// the column's 255-character size.
        /// </summary>
        public void UpdateSite(IDbTransaction _transaction, Guid _crewGuid, Guid _siteGuid, string _siteName) 
        {
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                parms.Add("@CrewGuid", 50, _crewGuid.ToString());
                parms.Add("@SiteGuid", 50, _siteGuid.ToString());
                parms.Add("@SiteName", 255, _siteName);
                if (_transaction != null)
                {
                    ExecuteSQL(_transaction, UPDATE_SITE, parms);
                }
                else
                {
                    ExecuteSQL(UPDATE_SITE, parms);
                }
            }
            catch (Exception _exc)
            {
                TraceFileHelper.Exception(_exc);
                throw;
            }
            finally
            {
                parms.Dispose();
            }            
        }

        /// <summary>
        /// Clears the crew from rows that match both the entity's target document and its crew, and
        /// writes the entity's shop values into the site columns.
        /// </summary>
        public void DeleteIron(IDbTransaction _transaction, IronTracking _entity)
        {
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                parms.Add("@TargetDocumentGuid", 50, _entity.TargetDocumentGuid.ToString());
                parms.Add("@CrewGuid", 50, _entity.CrewGuid.ToString());
                // The site parameters are filled from ShopGuid and ShopName, not from SiteGuid and
                // SiteName.
                parms.Add("@SiteGuid", 50, _entity.ShopGuid.ToString());
                parms.Add("@SiteName", 50, _entity.ShopName);

                if (_transaction != null)
                {
                    ExecuteSQL(_transaction, DELETE_IRON, parms);
                }
                else
                {
                    ExecuteSQL(DELETE_IRON, parms);
                }
            }
            catch (Exception _exc)
            {
                TraceFileHelper.Exception(_exc);
                throw;
            }
            finally
            {
                parms.Dispose();
            }             
        }

        /// <summary>
        /// Only the entity's SiteGuid is read, and every row at that site is removed.
        /// </summary>
        public void DeleteSite(IDbTransaction _transaction, IronTracking _entity)
        {
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                parms.Add("@SiteGuid", 50, _entity.SiteGuid.ToString());
                if (_transaction != null)
                {
                    ExecuteSQL(_transaction, DELETE_SITE, parms);
                }
                else
                {
                    ExecuteSQL(DELETE_SITE, parms);
                }
            }
            catch (Exception _exc)
            {
                TraceFileHelper.Exception(_exc);
                throw;
            }
            finally
            {
                parms.Dispose();
            }            
        }

        /// <summary>
        /// Only SourceDocumentGuid is read from the entity, and all rows from that source document
        /// are removed.
        /// </summary>
        public void DeleteByDocument(IDbTransaction _transaction, IronTracking _entity)
        {
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                parms.Add("@Guid", 50, _entity.SourceDocumentGuid.ToString());
                if (_transaction != null)
                {
                    ExecuteSQL(_transaction, DELETE_BY_DOCUMENT, parms);
                }
                else
                {
                    ExecuteSQL(DELETE_BY_DOCUMENT, parms);
                }
            }
            catch (Exception _exc)
            {
                TraceFileHelper.Exception(_exc);
                throw;
            }
            finally
            {
                parms.Dispose();
            }            
        }

        /// <summary>
        /// Runs the ID lookup without a transaction.
        /// </summary>
        public override IronTracking Get(int _id)
        {
            return Get(null, _id);
        }
        
        /// <summary>
        /// Looks a row up by primary key, inside the transaction when one is given, and returns
        /// whatever GetItem yields for GET_BY_ID.
        /// </summary>
        public override IronTracking Get(IDbTransaction _transaction, int _id)
        {
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                parms.Add("@ID", DataType.Integer, _id);
                return _transaction != null ? GetItem(_transaction, GET_BY_ID, parms) : GetItem(GET_BY_ID, parms);
            }
            catch (Exception _exc)
            {
                TraceFileHelper.Exception(_exc);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        /// <summary>
        /// Used by Persist. All three values are bound as strings and compared with the
        /// uniqueidentifier and nvarchar columns, so SQL Server converts the GUID strings.
        /// </summary>
        public IronTracking Get(IDbTransaction _transaction, Guid _ironGuid, Guid _siteGuid, string _eventType)
        {
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                parms.Add("@TargetDocumentGuid", DataType.String, _ironGuid.ToString());
                parms.Add("@SiteGuid", DataType.String, _siteGuid.ToString());
                parms.Add("@EventType", DataType.String, _eventType);
                return _transaction != null ? GetItem(_transaction, GET_BY_ID_TYPE_AND_SITE, parms) : GetItem(GET_BY_ID_TYPE_AND_SITE, parms);
            }
            catch (Exception _exc)
            {
                TraceFileHelper.Exception(_exc);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        /// <summary>
        /// Shortcut that runs the lookup without a transaction.
        /// </summary>
        public IronTracking GetNextCompleteSite()
        {
            return GetNextCompleteSite(null);
        }

        /// <summary>
        /// Fetches one row with EventType "SiteComplete" and RowState 0 through GET_WORK.
        /// </summary>
        public IronTracking GetNextCompleteSite(IDbTransaction _transaction)
        {
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                parms.Add("@EventType", DataType.String, "SiteComplete");
                return _transaction != null ? GetItem(_transaction, GET_WORK, parms) : GetItem(GET_WORK, parms);
            }
            catch (Exception _exc)
            {
                TraceFileHelper.Exception(_exc);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        /// <summary>
        /// Takes the target (iron) GUID first and the source GUID second, and runs without a
        /// transaction.
        /// </summary>
        public IronTracking GetJobAsset(Guid _ironGuid, Guid _sourceGuid)
        {
            return GetJobAsset(null, _ironGuid, _sourceGuid);
        }

        /// <summary>
        /// Finds the "Job" row that links the given source document to the given target document.
        /// </summary>
        public IronTracking GetJobAsset(IDbTransaction _transaction, Guid _ironGuid, Guid _sourceGuid)
        {
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                parms.Add("@SourceDocumentGuid", 50, _sourceGuid.ToString());
                parms.Add("@TargetDocumentGuid", 50, _ironGuid.ToString());
                parms.Add("@EventType", DataType.String, "Job");
                return _transaction != null ? GetItem(_transaction, GET_JOB_ASSET, parms) : GetItem(GET_JOB_ASSET, parms);
            }
            catch (Exception _exc)
            {
                TraceFileHelper.Exception(_exc);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        /// <summary>
        /// Returns GetList's result for one keyset and site. The local starts as null and is always
        /// assigned by one of the two branches.
        /// </summary>
        public List<IronTracking> GetIronBySite(IDbTransaction _transaction, Guid _keysetGuid, Guid _siteGuid)
        {
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                List<IronTracking> info = null;
                parms.Add("@KeysetGuid", 50, _keysetGuid.ToString());
                parms.Add("@SiteGuid", 50, _siteGuid.ToString());
                if (_transaction != null)
                {
                    info = GetList(_transaction, GET_IRON_BY_SITE, parms);
                }
                else
                {
                    info = GetList(GET_IRON_BY_SITE, parms);
                }
                return info;
            }
            catch (Exception _exc)
            {
                TraceFileHelper.Exception(_exc);
                throw;
            }
            finally
            {
                parms.Dispose();
            }            
        }

        /// <summary>
        /// Same pattern as GetIronBySite, filtered by keyset and crew instead of site.
        /// </summary>
        public List<IronTracking> GetIronByCrew(IDbTransaction _transaction, Guid _keysetGuid, Guid _crewGuid)
        {
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                List<IronTracking> info = null;
                parms.Add("@KeysetGuid", 50, _keysetGuid.ToString());
                parms.Add("@CrewGuid", 50, _crewGuid.ToString());
                if (_transaction != null)
                {
                    info = GetList(_transaction, GET_IRON_BY_CREW, parms);
                }
                else
                {
                    info = GetList(GET_IRON_BY_CREW, parms);
                }
                return info;
            }
            catch (Exception _exc)
            {
                TraceFileHelper.Exception(_exc);
                throw;
            }
            finally
            {
                parms.Dispose();
            }            
        }

        /// <summary>
        /// Lists all "ShopReceived" rows of a keyset, whatever their site or crew.
        /// </summary>
        public List<IronTracking> GetShopReceivedIron(IDbTransaction _transaction, Guid _keysetGuid)
        {
            DBParameterList parms = new DBParameterList(ParameterManager);
            try
            {
                List<IronTracking> info = null;
                parms.Add("@KeysetGuid", 50, _keysetGuid.ToString());
                parms.Add("@EventType", 50, "ShopReceived");
                if (_transaction != null)
                {
                    info = GetList(_transaction, GET_IRON_BY_EVENT, parms);
                }
                else
                {
                    info = GetList(GET_IRON_BY_EVENT, parms);
                }
                return info;
            }
            catch (Exception _exc)
            {
                TraceFileHelper.Exception(_exc);
                throw;
            }
            finally
            {
                parms.Dispose();
            }            
        }

        /// <summary>
        /// Substitutes DataLayer.TableName for {0} in the given SQL.
        /// </summary>
        private string FillInTableName(string _sql)
        {
            return string.Format(_sql, DataLayer.TableName);
        }

        /// <summary>
        /// Supplies the base class with a blank entity whose fields hold their default values.
        /// </summary>
        public override IronTracking GetNewItem()
        {
            return new IronTracking();
        }

        #endregion

        #region AbstractPluggableDAO overloads
        /// <summary>
        /// Produces the CREATE TABLE script with {0} filled in from DataLayer.TableName.
        /// </summary>
        protected override string GetTableSql()
        {
            return FillInTableName(string.Format(CREATE_TABLE, DataLayer.TableName));
        }

        /// <summary>
        /// Runs both index scripts directly on DataLayer with no transaction, INDEX1 first and then
        /// INDEX2. Both scripts name [dbo].[IronWork], so that table must already exist.
        /// </summary>
        public override void CreateIndexes()
        {
            DataLayer.ExecuteSQL(CREATE_INDEX1);
            DataLayer.ExecuteSQL(CREATE_INDEX2);
        }

        /// <summary>
        /// Does nothing when called.
        /// </summary>
        public override void DropIndexes()
        {
        }
        #endregion
    }
}
