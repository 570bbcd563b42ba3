/*
 * Stores and reads iron-tracking rows in one SQL Server table through the pluggable DAO base
 * class, using parameterised SQL kept in constant strings. Most methods follow one pattern: build
 * a DBParameterList, fill it from an IronTracking entity or from arguments, run the SQL on the
 * given transaction when there is one and without one otherwise, log any exception through
 * TraceFileHelper and rethrow it, then dispose the list in finally. Persist is the save entry
 * point: it looks up an existing row by target document guid and then calls Insert or Update. Crew
 * and site methods rewrite EventType or site columns across many rows at once, and the getters
 * turn result rows into entities through Populate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Helpers;
using NorreRex.Reporting.Objects;

namespace NorreRex.Reporting.DAOs
{
    #region Class [IronTrackingDAO]

    /// <summary>
    /// Binds the generic DAO base to IronTracking, supplying the SQL, the row-to-entity mapping and
    /// the table and index creation statements.
    /// </summary>
    public class IronTrackingDAO : AbstractPluggableDAO<IronTracking>
    {
        #region Constant Strings

        /// <summary>
        /// Shared column list for the SELECT constants, so every query returns the columns Populate
        /// reads; InsertDateTime is left out, and Populate never reads it.
        /// </summary>
        private const string BASE_COLUMNS =
            @"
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
        /// Plain select over the whole table using the shared column list, with no filter.
        /// </summary>
        private const string BASE_SELECT = @"
            SELECT " + BASE_COLUMNS + @"
              FROM [IronTracking] ";

        /// <summary>
        /// ID is left out because the table declares it IDENTITY, and InsertDateTime is left out so
        /// its getutcdate() default fills it on insert.
        /// </summary>
        private const string INSERT = @"
            INSERT INTO IronTracking (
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
        /// Removes one row, matched only by its identity ID.
        /// </summary>
        private const string DELETE = @"
            DELETE FROM IronTracking 
            WHERE ID = @ID";

        /// <summary>
        /// Moves every row of a crew to the given site, whatever its EventType.
        /// </summary>
        private const string UPDATE_SITE = @"
            UPDATE IronTracking 
            SET
                [SiteGuid] = @SiteGuid,
                [SiteName] = @SiteName
            WHERE 
                CrewGuid = @CrewGuid";
        /// <summary>
        /// Sets every row of the crew to 'InTransit' with no EventType condition, so 'Stored' and
        /// 'Shipped' rows change too.
        /// </summary>
        private const string RESET_FLEET_IRON = @"
            UPDATE IronTracking 
            SET
                [EventType] = 'InTransit'
            WHERE 
                CrewGuid = @CrewGuid";

        private const string ASSUME_RIGUP = @"
            UPDATE IronTracking 
            SET
                [EventType] = 'AssumedOnRigUp'
            WHERE 
                CrewGuid = @CrewGuid
                AND [EventType] != 'Stored'";

        /// <summary>
        /// Marks a crew's rows 'AssumedOnRigUp' but leaves 'Stored' rows as they are; both
        /// AssumeRiggedUp and RiggedUp run this text.
        /// </summary>
        private const string RIGUP = @"
            UPDATE IronTracking 
            SET
                [EventType] = 'AssumedOnRigUp'
            WHERE 
                CrewGuid = @CrewGuid
                AND [EventType] != 'Stored'";
        /// <summary>
        /// Deletes a site's rows but keeps any row whose EventType is 'Shipped'.
        /// </summary>
        private const string DELETE_SITE = @"
            DELETE FROM IronTracking
            WHERE [SiteGuid] = @SiteGuid AND [EventType] != 'Shipped'";
        /// <summary>
        /// Despite the name this is an UPDATE: the row for one target document and crew loses its
        /// crew (all-zero guid and empty name) and is moved to the supplied site.
        /// </summary>
        private const string DELETE_IRON = @"
            UPDATE IronTracking
            SET
                [CrewGuid] = '00000000-0000-0000-0000-000000000000',
                [CrewName] = '', 
                [SiteGuid] = @SiteGuid,
                [SiteName] = @SiteName
            WHERE 
                [TargetDocumentGuid] = @TargetDocumentGuid AND
                [CrewGuid] = @CrewGuid";
        /// <summary>
        /// Removes every row created from one source document, matched on SourceDocumentGuid.
        /// </summary>
        private const string DELETE_BY_DOCUMENT = @"
            DELETE FROM IronTracking
            WHERE [SourceDocumentGuid] = @Guid";
        /// <summary>
        /// Rewrites every data column of the row with the given ID; InsertDateTime is not in the
        /// SET list, so it keeps its value from insert.
        /// </summary>
        private const string UPDATE = @"
            UPDATE IronTracking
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
        /// {0} is filled with DataLayer.TableName by GetTableSql. ID starts at 1 and rises by 1, so
        /// no stored row has ID 0, which Persist uses to mean "not found". TargetDocumentGuid is
        /// the only column allowed to be NULL.
        /// </summary>
        private const string CREATE_TABLE =
            @"CREATE TABLE [{0}](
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
                CONSTRAINT [PK_IronTracking] PRIMARY KEY CLUSTERED ( [ID] ASC ) WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON)
            );
            

            ALTER TABLE [dbo].[IronTracking] ADD  CONSTRAINT [DF_IronTracking_InsertDateTime]  DEFAULT (getutcdate()) FOR [InsertDateTime];
            
            ";

        /// <summary>
        /// Nonclustered index on ExternalID, SiteGuid, EventType and KeysetGuid, created by
        /// CreateIndexes after the table exists.
        /// </summary>
        private const string CREATE_INDEX1 = @"
            CREATE NONCLUSTERED INDEX [IX_IronTracking_ExternalID_SiteGuid_EventType_KeysetGuid] ON [dbo].[IronTracking]
            (
	            [ExternalID] ASC,
	            [SiteGuid] ASC,
	            [EventType] ASC,
	            [KeysetGuid] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = OFF, ALLOW_PAGE_LOCKS = OFF) ON [PRIMARY]
        ";
        /// <summary>
        /// Second nonclustered index on ExternalID, EventType and RowState, also created by
        /// CreateIndexes.
        /// </summary>
        private const string CREATE_INDEX2 = @"
            CREATE NONCLUSTERED INDEX [IX_IronTracking_ExternalID_EventType_RowState] ON [dbo].[IronTracking]
            (
	            [ExternalID] ASC,
	            [EventType] ASC,
	            [RowState] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = OFF, ALLOW_PAGE_LOCKS = OFF) ON [PRIMARY]
        ";

        /// <summary>
        /// Single-row lookup by identity ID, used by both Get(int) overloads.
        /// </summary>
        private const string GET_BY_ID = @"
            SELECT " + BASE_COLUMNS + @"
              FROM [IronTracking] WHERE ID = @ID";

        /// <summary>
        /// Filters on TargetDocumentGuid alone; if several rows share that guid, GetItem decides
        /// which one the caller receives.
        /// </summary>
        private const string GET_BY_IRONGUID = @"
            SELECT " + BASE_COLUMNS + @"
              FROM [IronTracking] WHERE TargetDocumentGuid = @TargetDocumentGuid";

        /// <summary>
        /// Both filters apply, so rows in the same site but under another keyset are not returned.
        /// </summary>
        private const string GET_IRON_BY_SITE = @"
            SELECT " + BASE_COLUMNS + @"
              FROM [IronTracking] WHERE 
                [KeysetGuid] = @KeysetGuid AND
                [SiteGuid] = @SiteGuid
            ";
        /// <summary>
        /// Same keyset scoping as the site query, keyed by crew instead.
        /// </summary>
        private const string GET_IRON_BY_CREW = @"
            SELECT " + BASE_COLUMNS + @"
              FROM [IronTracking] WHERE 
                [KeysetGuid] = @KeysetGuid AND
                [CrewGuid] = @CrewGuid
            ";
        /// <summary>
        /// The CrewName != '' filter drops rows that DeleteIron has stripped of their crew, since
        /// DELETE_IRON sets CrewName to ''.
        /// </summary>
        private const string GET_IRON_BY_EVENT = @"
            SELECT " + BASE_COLUMNS + @"
              FROM [IronTracking] WHERE 
                [KeysetGuid] = @KeysetGuid AND
                [EventType] = @EventType AND
                [CrewName] != ''
            ";
        /// <summary>
        /// Uses SELECT * rather than the shared column list; Populate reads the columns by name, so
        /// the extra InsertDateTime column is ignored. TOP 1 has no ORDER BY, so any one matching
        /// row can come back.
        /// </summary>
        private const string GET_WORK = @"SELECT TOP 1 *
              FROM [IronTracking]
              WHERE 
                [EventType] = @EventType AND
                [RowState] = 0
            ";
        #endregion

        #region Constructors

        /// <summary>
        /// Passes the table name "IronTracking" and a flag through to the base class together with
        /// the connection manager and configuration.
        /// </summary>
        public IronTrackingDAO(
            AbstractConnectionManager _connectionManager,
            DatabaseConfig _dbConfig)
            : base(_connectionManager, _dbConfig, "IronTracking", true)
        {
        }
        #endregion

        #region PObject Accessors

        /// <summary>
        /// Builds a fresh entity from one result row, reading each column by name through
        /// StaticRowHandler; the row must contain every column in BASE_COLUMNS.
        /// </summary>
        public override IronTracking Populate(DataRow _dr)
        {
            IronTracking iron = new IronTracking();
            iron.ID = StaticRowHandler.GetInteger(_dr, "ID");
            iron.ExternalID = StaticRowHandler.GetString(_dr, "ExternalID");
            // Guid columns are read with GetStringAsGuid, matching the way the write methods send
            // guids as strings.
            iron.KeysetGuid = StaticRowHandler.GetStringAsGuid(_dr, "KeysetGuid");
            iron.SourceDocumentGuid = StaticRowHandler.GetStringAsGuid(_dr, "SourceDocumentGuid");
            iron.SourceDocumentTypeGuid = StaticRowHandler.GetStringAsGuid(_dr,
                "SourceDocumentTypeGuid");
            iron.EventType = StaticRowHandler.GetString(_dr, "EventType");
            iron.EventDate = StaticRowHandler.GetDate(_dr, "EventDate");
            iron.CrewGuid = StaticRowHandler.GetStringAsGuid(_dr, "CrewGuid");
            iron.CrewName = StaticRowHandler.GetString(_dr, "CrewName");
            iron.TargetDocumentGuid = StaticRowHandler.GetStringAsGuid(_dr, "TargetDocumentGuid");
            iron.TargetDocumentTypeGuid = StaticRowHandler.GetStringAsGuid(_dr, "TargetDocumentTypeGuid");
            iron.TargetQuestionTypeGuid = StaticRowHandler.GetStringAsGuid(_dr, "TargetQuestionTypeGuid");
            iron.SiteGuid = StaticRowHandler.GetStringAsGuid(_dr, "SiteGuid");
            iron.SiteName = StaticRowHandler.GetString(_dr, "SiteName");
            // The stored integer is cast straight to IronTrackingState, so a number with no
            // matching enum member still produces a value and raises no error.
            iron.RowState = (IronTrackingState)StaticRowHandler.GetInteger(_dr, "RowState");
            return iron;
        }

        /// <summary>
        /// Upsert keyed on the target document: an existing row for the entity's TargetDocumentGuid
        /// is overwritten, and otherwise a new row is inserted. It returns whatever Insert or
        /// Update returns.
        /// </summary>
        public override int Persist(
            IDbTransaction _transaction,
            IronTracking _entity)
        {
            // The lookup runs inside the same transaction so it can see rows written earlier in
            // that transaction; the GET_BY_IRONGUID query it runs matches on TargetDocumentGuid
            // only.
            IronTracking foundIron = Get(_transaction, _entity.TargetDocumentGuid, _entity.EventType);

            // ID 0 is treated the same as null because identity IDs start at 1; for example, a
            // returned entity whose ID was never set (0) leads to an insert, not an update.
            if (foundIron == null || foundIron.ID == 0)
            {
                return Insert(_transaction, _entity);
            }

            // Copying the found ID onto the caller's entity is what aims UPDATE's WHERE ID = @ID
            // at the existing row; the caller's object keeps that ID afterwards.
            _entity.ID = foundIron.ID;
            return Update(_transaction, _entity);
        }

        /// <summary>
        /// Gives callers direct access to the base data layer, for example to run SQL this class
        /// does not wrap.
        /// </summary>
        public AbstractDataLayer GetDataLayer()
        {
            return base.DataLayer;
        }

        #endregion

        #region Modification Methods

        /// <summary>
        /// Writes all columns of the entity to the row with its ID and returns ExecuteSQL's result.
        /// Persist calls it only after setting the ID.
        /// </summary>
        private int Update(
            IDbTransaction _transaction,
            IronTracking _entity)
        {
            DBParameterList myParameters = new DBParameterList(this.ParameterManager);
            try
            {
                myParameters.Add("@ID", 255,
                    _entity.ID);
                myParameters.Add("@ExternalID", 255,
                    _entity.ExternalID);
                // Guid.ToString() gives the 36-character hyphenated form, for example 8-4-4-4-12
                // hex digits plus four hyphens, which fits the declared size of 50.
                myParameters.Add("@KeysetGuid", 50,
                    _entity.KeysetGuid.ToString());
                myParameters.Add("@SourceDocumentGuid", 50,
                    _entity.SourceDocumentGuid.ToString());
                myParameters.Add("@SourceDocumentTypeGuid", 50,
                    _entity.SourceDocumentTypeGuid.ToString());
                // Size 32 matches the nvarchar(32) EventType column.
                myParameters.Add("@EventType", 32,
                    _entity.EventType);
                myParameters.Add("@EventDate", DataType.DateTime,
                    _entity.EventDate);
                myParameters.Add("@CrewGuid", 50,
                    _entity.CrewGuid.ToString());
                myParameters.Add("@CrewName", 255,
                    _entity.CrewName);
                myParameters.Add("@TargetDocumentGuid", 50,
                    _entity.TargetDocumentGuid.ToString());
                myParameters.Add("@TargetDocumentTypeGuid", 50,
                    _entity.TargetDocumentTypeGuid.ToString());
                myParameters.Add("@TargetQuestionTypeGuid", 50,
                    _entity.TargetQuestionTypeGuid.ToString());
                myParameters.Add("@SiteGuid", 50,
                    _entity.SiteGuid.ToString());
                myParameters.Add("@SiteName", 255,
                    _entity.SiteName);
                // RowState goes in as the enum value under DataType.Integer, matching the integer
                // column that Populate casts back.
                myParameters.Add("@RowState", DataType.Integer,
                    _entity.RowState);
                // With a transaction the command joins it; without one, the base class runs it on
                // its own.
                if ((_transaction != null))
                {
                    return ExecuteSQL
                        (_transaction,
                        UPDATE,
                        myParameters);
                }

                return ExecuteSQL
                    (UPDATE,
                     myParameters);
            }
            catch (Exception ex)
            {
                // The exception is logged and rethrown with a bare throw, so callers see the
                // original exception and stack trace.
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                // Runs on success and on failure alike, so the parameter list is released even
                // when ExecuteSQL throws.
                myParameters.Dispose();
            }
        }

        /// <summary>
        /// Inserts the entity and writes the new identity value back into _entity.ID, so the caller
        /// can refer to the row right away.
        /// </summary>
        private int Insert(
            IDbTransaction _transaction, 
            IronTracking _entity)
        {
            DBParameterList myParameters = new DBParameterList(this.ParameterManager);
            try
            {
                myParameters.Add("@ExternalID", 255,
                    _entity.ExternalID);
                myParameters.Add("@KeysetGuid", 50,
                    _entity.KeysetGuid.ToString());
                myParameters.Add("@SourceDocumentGuid", 50,
                    _entity.SourceDocumentGuid.ToString());
                myParameters.Add("@SourceDocumentTypeGuid", 50,
                    _entity.SourceDocumentTypeGuid.ToString());
                myParameters.Add("@EventType", 32,
                    _entity.EventType);
                myParameters.Add("@EventDate", DataType.DateTime,
                    _entity.EventDate);
                myParameters.Add("@CrewGuid", 50,
                    _entity.CrewGuid.ToString());
                myParameters.Add("@CrewName", 255,
                    _entity.CrewName);
                myParameters.Add("@TargetDocumentGuid", 50,
                    _entity.TargetDocumentGuid.ToString());
                myParameters.Add("@TargetDocumentTypeGuid", 50,
                    _entity.TargetDocumentTypeGuid.ToString());
                myParameters.Add("@TargetQuestionTypeGuid", 50,
                    _entity.TargetQuestionTypeGuid.ToString());
                myParameters.Add("@SiteGuid", 50,
                    _entity.SiteGuid.ToString());
                myParameters.Add("@SiteName", 255,
                    _entity.SiteName);
                myParameters.Add("@RowState", DataType.Integer,
                    _entity.RowState);

                if (_transaction != null)
                {
                    // ExecuteSQLGetID returns the new row's ID, which overwrites whatever ID the
                    // entity carried before.
                    _entity.ID = ExecuteSQLGetID
                        (_transaction,
                         INSERT,
                         myParameters);
                }
                else
                {
                    _entity.ID = ExecuteSQLGetID
                        (INSERT,
                         myParameters);
                }
                // Returns 1 on every successful insert, not a count reported by the database;
                // failures reach the caller as exceptions.
                return 1;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                myParameters.Dispose();
            }
        }

        /// <summary>
        /// Only _entity.ID is used; all other fields of the entity are ignored, and an ID that
        /// matches no row deletes nothing.
        /// </summary>
        public override void Delete(
            IDbTransaction _transaction, 
            IronTracking _entity)
        {
            DBParameterList myParameters = new DBParameterList(this.ParameterManager);
            try
            {
                myParameters.Add("@ID", DataType.Integer,
                    _entity.ID);

                if ((_transaction != null))
                {
                    ExecuteSQL(_transaction, DELETE, myParameters);
                }
                else
                {
                    ExecuteSQL(DELETE, myParameters);
                }
                return;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                myParameters.Dispose();
            }
        }

        /// <summary>
        /// Puts all of a crew's rows into 'InTransit' in one statement; the crew guid is the only
        /// input.
        /// </summary>
        public void ResetFleetIron(
            IDbTransaction _transaction,
            Guid _crewGuid)
        {
            DBParameterList myParameters = new DBParameterList(this.ParameterManager);
            try
            {
                myParameters.Add("@CrewGuid", 50,
                    _crewGuid.ToString());

                if ((_transaction != null))
                {
                    ExecuteSQL(_transaction, RESET_FLEET_IRON, myParameters);
                }
                else
                {
                    ExecuteSQL(RESET_FLEET_IRON, myParameters);
                }
                return;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                myParameters.Dispose();
            }
        }
        /// <summary>
        /// Runs the RIGUP text, so its effect is the same as RiggedUp: the crew's non-'Stored' rows
        /// become 'AssumedOnRigUp'.
        /// </summary>
        public void AssumeRiggedUp(
            IDbTransaction _transaction,
            Guid _crewGuid)
        {
            DBParameterList myParameters = new DBParameterList(this.ParameterManager);
            try
            {
                myParameters.Add("@CrewGuid", 50,
                    _crewGuid.ToString());

                if ((_transaction != null))
                {
                    ExecuteSQL(_transaction, RIGUP, myParameters);
                }
                else
                {
                    ExecuteSQL(RIGUP, myParameters);
                }
                return;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                myParameters.Dispose();
            }
        }
        /// <summary>
        /// Same statement and parameters as AssumeRiggedUp, so either method can be called for this
        /// change.
        /// </summary>
        public void RiggedUp(
            IDbTransaction _transaction,
            Guid _crewGuid
            )
        {
            DBParameterList myParameters = new DBParameterList(this.ParameterManager);
            try
            {
                myParameters.Add("@CrewGuid", 50,
                    _crewGuid.ToString());

                if ((_transaction != null))
                {
                    ExecuteSQL(_transaction, RIGUP, myParameters);
                }
                else
                {
                    ExecuteSQL(RIGUP, myParameters);
                }
                return;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                myParameters.Dispose();
            }
        }
        /// <summary>
        /// Moves all rows of the crew to the given site in one UPDATE; the site name goes in with
        /// size 255 to match the SiteName column.
        /// </summary>
        public void UpdateSite(
            IDbTransaction _transaction,
            Guid _crewGuid,
            Guid _siteGuid,
            string _siteName
            )
        {
            DBParameterList myParameters = new DBParameterList(this.ParameterManager);
            try
            {
                myParameters.Add("@CrewGuid", 50,
                    _crewGuid.ToString());
                myParameters.Add("@SiteGuid", 50,
                    _siteGuid.ToString());
                myParameters.Add("@SiteName", 255,
                    _siteName);

                if ((_transaction != null))
                {
                    ExecuteSQL(_transaction, UPDATE_SITE, myParameters);
                }
                else
                {
                    ExecuteSQL(UPDATE_SITE, myParameters);
                }
                return;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                myParameters.Dispose();
            }
        }

        /// <summary>
        /// Detaches one target document's row from its crew and reassigns it to the entity's shop.
        /// Both TargetDocumentGuid and CrewGuid must match, so the entity must still carry the crew
        /// the row is currently under.
        /// </summary>
        public void DeleteIron(
            IDbTransaction _transaction,
            IronTracking _entity)
        {
            DBParameterList myParameters = new DBParameterList(this.ParameterManager);
            try
            {
                myParameters.Add("@TargetDocumentGuid", 50,
                    _entity.TargetDocumentGuid.ToString());
                myParameters.Add("@CrewGuid", 50,
                    _entity.CrewGuid.ToString());
                // The site parameters come from the entity's ShopGuid and ShopName rather than its
                // SiteGuid and SiteName, so the row ends up under the shop.
                myParameters.Add("@SiteGuid", 50,
                    _entity.ShopGuid.ToString());
                myParameters.Add("@SiteName", 50,
                    _entity.ShopName);
 
                if ((_transaction != null))
                {
                    ExecuteSQL(_transaction, DELETE_IRON, myParameters);
                }
                else
                {
                    ExecuteSQL(DELETE_IRON, myParameters);
                }
                return;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                myParameters.Dispose();
            }
        }
        /// <summary>
        /// Only _entity.SiteGuid is used; every row for that site except 'Shipped' ones is removed,
        /// across all keysets and crews.
        /// </summary>
        public void DeleteSite(
            IDbTransaction _transaction,
            IronTracking _entity)
        {
            DBParameterList myParameters = new DBParameterList(this.ParameterManager);
            try
            {
                myParameters.Add("@SiteGuid", 50,
                    _entity.SiteGuid.ToString());

                if ((_transaction != null))
                {
                    ExecuteSQL(_transaction, DELETE_SITE, myParameters);
                }
                else
                {
                    ExecuteSQL(DELETE_SITE, myParameters);
                }
                return;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                myParameters.Dispose();
            }
        }

        /// <summary>
        /// Removes all rows produced by the entity's source document, for example before that
        /// document's rows are written again.
        /// </summary>
        public void DeleteByDocument(
            IDbTransaction _transaction,
            IronTracking _entity)
        {
            DBParameterList myParameters = new DBParameterList(this.ParameterManager);
            try
            {
                // The parameter name @Guid must match the placeholder in DELETE_BY_DOCUMENT, which
                // differs from the column name.
                myParameters.Add("@Guid", 50,
                    _entity.SourceDocumentGuid.ToString());

                if ((_transaction != null))
                {
                    ExecuteSQL(_transaction, DELETE_BY_DOCUMENT, myParameters);
                }
                else
                {
                    ExecuteSQL(DELETE_BY_DOCUMENT, myParameters);
                }
                return;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                myParameters.Dispose();
            }
        }
        #endregion

        #region Getters

        /// <summary>
        /// Delegates with a null transaction, which sends the lookup down the non-transactional
        /// branch.
        /// </summary>
        public override IronTracking Get(int _id)
        {
            return Get(null, _id);
        }

        /// <summary>
        /// Returns whatever GetItem yields for GET_BY_ID, run inside the transaction when one is
        /// given.
        /// </summary>
        public override IronTracking Get(IDbTransaction _transaction, int _id)
        {
            DBParameterList myParameters = new DBParameterList(this.ParameterManager);
            try
            {
                myParameters.Add("@ID", DataType.Integer,
                    _id);

                if (_transaction != null)
                {
                    return GetItem(_transaction,
                            GET_BY_ID,
                            myParameters);
                }

                return GetItem(
                        GET_BY_ID,
                        myParameters);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                myParameters.Dispose();
            }
        }

        /// <summary>
        /// Looks up the row for a target document guid; Persist relies on it to decide between
        /// insert and update. The query uses only the guid.
        /// </summary>
        public IronTracking Get(IDbTransaction _transaction,
            Guid _ironGuid, 
            string _eventType)
        {
            DBParameterList myParameters = new DBParameterList(this.ParameterManager);
            try
            {
                // Declared with DataType.String instead of a length, unlike the other guid
                // parameters in this class.
                myParameters.Add("@TargetDocumentGuid", DataType.String,
                    _ironGuid.ToString());

                if (_transaction != null)
                {
                    return GetItem(_transaction,
                            GET_BY_IRONGUID,
                            myParameters);
                }

                return GetItem(
                        GET_BY_IRONGUID,
                        myParameters);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                myParameters.Dispose();
            }
        }
        /// <summary>
        /// Overload with no transaction for polling callers.
        /// </summary>
        public IronTracking GetNextCompleteSite()
        {
            return GetNextCompleteSite(null);
        }

        /// <summary>
        /// Fetches one row whose EventType is 'SiteComplete' and whose RowState is 0, or whatever
        /// GetItem yields when none match.
        /// </summary>
        public IronTracking GetNextCompleteSite(
            IDbTransaction _transaction)
        {
            DBParameterList myParameters = new DBParameterList(this.ParameterManager);
            try
            {
                // The event type is fixed here rather than passed in, so this method only ever
                // fetches 'SiteComplete' rows.
                myParameters.Add("@EventType", DataType.String,
                    "SiteComplete");

                if (_transaction != null)
                {
                    return GetItem(_transaction,
                            GET_WORK,
                            myParameters);
                }

                return GetItem(
                        GET_WORK,
                        myParameters);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                myParameters.Dispose();
            }
        }
        /// <summary>
        /// Lists every row in one site and keyset, whatever its EventType, including rows with no
        /// crew.
        /// </summary>
        public List<IronTracking> GetIronBySite(
            IDbTransaction _transaction, 
            Guid _keysetGuid,
            Guid _siteGuid)
        {
            DBParameterList myParameters = new DBParameterList(this.ParameterManager);
            try
            {
                // Starts as null but is always assigned by one of the two branches before it is
                // returned.
                List<IronTracking> entities = null;

                myParameters.Add("@KeysetGuid", 50,
                    _keysetGuid.ToString());
                myParameters.Add("@SiteGuid", 50,
                    _siteGuid.ToString());

                if (_transaction != null)
                {
                    entities = GetList(_transaction,
                            GET_IRON_BY_SITE,
                            myParameters);
                }
                else
                {
                    entities = GetList(
                            GET_IRON_BY_SITE,
                            myParameters);
                }
                return entities;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                myParameters.Dispose();
            }
        }
        /// <summary>
        /// Lists every row in one crew and keyset, whatever its EventType or site.
        /// </summary>
        public List<IronTracking> GetIronByCrew(
            IDbTransaction _transaction, 
            Guid _keysetGuid,
            Guid _crewGuid)
        {
            DBParameterList myParameters = new DBParameterList(this.ParameterManager);
            try
            {
                List<IronTracking> entities = null;

                myParameters.Add("@KeysetGuid", 50,
                    _keysetGuid.ToString());
                myParameters.Add("@CrewGuid", 50,
                    _crewGuid.ToString());

                if (_transaction != null)
                {
                    entities = GetList(_transaction,
                            GET_IRON_BY_CREW,
                            myParameters);
                }
                else
                {
                    entities = GetList(
                            GET_IRON_BY_CREW,
                            myParameters);
                }
                return entities;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                myParameters.Dispose();
            }
        }
        /// <summary>
        /// Lists the keyset's 'ShopReceived' rows that still have a crew name, through
        /// GET_IRON_BY_EVENT.
        /// </summary>
        public List<IronTracking> GetShopReceivedIron(
            IDbTransaction _transaction,
            Guid _keysetGuid)
        {
            DBParameterList myParameters = new DBParameterList(this.ParameterManager);
            try
            {
                List<IronTracking> entities = null;

                myParameters.Add("@KeysetGuid", 50,
                    _keysetGuid.ToString());
                // The event type is fixed here rather than passed in, so GET_IRON_BY_EVENT serves
                // only this one state.
                myParameters.Add("@EventType", 50,
                    "ShopReceived");

                if (_transaction != null)
                {
                    entities = GetList(_transaction,
                            GET_IRON_BY_EVENT,
                            myParameters);
                }
                else
                {
                    entities = GetList(
                            GET_IRON_BY_EVENT,
                            myParameters);
                }
                return entities;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                myParameters.Dispose();
            }
        }
        #endregion

        #region Table Related Methods

        /// <summary>
        /// Replaces {0} in the given SQL with the data layer's table name through string.Format.
        /// </summary>
        private string FillInTableName(string _sql)
        {
            return string.Format(_sql, DataLayer.TableName);
        }

        /// <summary>
        /// This gives us an empty object to work with
        /// </summary>
        public override IronTracking GetNewItem()
        {
            return new IronTracking();
        }

        /// <summary>
        /// Builds the CREATE TABLE text with DataLayer.TableName in place of {0}; the ALTER TABLE
        /// part of the text names its table directly.
        /// </summary>
        protected override string GetTableSql()
        {
            return FillInTableName(string.Format(CREATE_TABLE, DataLayer.TableName));
        }
        
        /// <summary>
        /// Runs the two index statements one after the other through the data layer, outside any
        /// transaction; the table must already exist.
        /// </summary>
        public override void CreateIndexes()
        {
            DataLayer.ExecuteSQL(CREATE_INDEX1);
            DataLayer.ExecuteSQL(CREATE_INDEX2);
        }
        public override void DropIndexes()
        {
        }
        #endregion

    }
    #endregion
}
