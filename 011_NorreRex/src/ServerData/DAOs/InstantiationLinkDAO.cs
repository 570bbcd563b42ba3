/*
 * Stores and fetches InstantiationLink records, each tying a source guid to a destination guid for
 * a keyset and workflow step, along with the object types of both ends. Every public operation
 * opens its own data layer from GetDataLayer and disposes it when done. Persist looks up the row's
 * identity ID by guid, then inserts when that ID is 0 and updates otherwise. Persist and both
 * GetLinks overloads react to a SqlException by creating the table when it does not exist and
 * calling themselves again, and rethrow otherwise. Populate turns each fetched row into an
 * InstantiationLink.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Objects;
using NorreRex.Objects.Constants;

namespace NorreRex.ServerData.DAOs
{
    /// <summary>
    /// Manages the management of data objects used for mapping inspection ItemGuid attributes
    /// to source item guid.
    /// </summary>
    public class InstantiationLinkDAO : IDisposable
    {
        /// <summary>
        /// Shared by every data layer this instance creates and released in Dispose.
        /// </summary>
        private AbstractConnectionManager m_connectionManager;
        /// <summary>
        /// Kept from the constructor so each new data layer gets the same configuration.
        /// </summary>
        DatabaseConfig m_DatabaseConfig;

        #region SQL strings
        #region Create
        /// <summary>
        /// Create the InstantiationLink table.
        /// </summary>
        private const string CREATE_TABLE = @"
            CREATE TABLE [InstantiationLinks] (
                [ID] bigint identity(1,1),
	            [RowVer] timestamp not null,
                [KeysetGuid] uniqueidentifier NOT NULL,
                [Guid] uniqueidentifier NOT NULL,
                [WorkflowStepGuid] uniqueidentifier not null,
                [SourceGuid] uniqueidentifier not null,
                [DestinationGuid] uniqueidentifier not null,
                [SourceObjectTypeID] int not null,
                [DestinationObjectTypeID] int not null)";
        #endregion

        #region Updata\Insert
        /// <summary>
        /// Insert a new Instantiation Link record.
        /// </summary>
        private const string INSERT = @"INSERT INTO [InstantiationLinks]
                ([KeysetGuid], [Guid], [WorkflowStepGuid], [SourceGuid], 
                   [DestinationGuid], [SourceObjectTypeID], [DestinationObjectTypeID])
                Values
                (@KeysetGuid, @Guid, @WorkflowStepGuid, @SourceGuid, 
                   @DestinationGuid, @SourceObjectTypeID, @DestinationObjectTypeID)";

        /// <summary>
        /// Update the Instantiation Link.
        /// </summary>
        private const string UPDATE = @"UPDATE [InstantiationLinks]
                SET [KeysetGuid] = @KeysetGuid,
                    [Guid] = @Guid,
                    [WorkflowStepGuid] = @WorkflowStepGuid,
                    [SourceGuid] = @SourceGuid,
                    [DestinationGuid] = @DestinationGuid,
                    [SourceObjectTypeID] = @SourceobjectTypeID,
                    [DestinationObjectTypeID] = @DestinationObjectTypeID
                WHERE [Guid] = @Guid";

        /// <summary>
        /// Returns the identity ID of the row with a given guid; GetID runs it before every save.
        /// </summary>
        private const string GET_ID_FROM_GUID = @"
            SELECT ""ID"" 
            FROM ""InstantiationLinks""
            WHERE GUID = @GUID;";
        #endregion

        #region Fetch
        private const string FIELDS = @"[KeysetGuid], [Guid], [WorkflowStepGuid], [SourceGuid],
                                            [DestinationGuid], [SourceobjectTypeID], [DestinationObjectTypeID]";

        /// <summary>
        /// Table name passed to the data layer factory with each new data layer.
        /// </summary>
        private const string m_tableName = "InstantiationLinks";

        /// <summary>
        /// Matches links on keyset, workflow step and source guid together; used by the
        /// three-argument GetLinks.
        /// </summary>
        private const string GET_BY_WORKFLOW_SOURCE = @"SELECT [KeysetGuid], [Guid], [WorkflowStepGuid], [SourceGuid],
                                            [DestinationGuid], [SourceobjectTypeID], [DestinationObjectTypeID]" +
                                        @"FROM InstantiationLinks WHERE [KeysetGuid] = @KeysetGuid AND
                                                        [WorkflowStepGuid] = @WorkflowStepGuid AND
                                                        [SourceGuid] = @SourceGuid";

        /// <summary>
        /// Matches links on keyset and source guid only, across all workflow steps; used by the
        /// two-argument GetLinks.
        /// </summary>
        private const string GET_BY_SOURCE = @"SELECT [KeysetGuid], [Guid], [WorkflowStepGuid], [SourceGuid],
                                            [DestinationGuid], [SourceobjectTypeID], [DestinationObjectTypeID]" +
                                        @"FROM InstantiationLinks WHERE [KeysetGuid] = @KeysetGuid AND
                                                        [SourceGuid] = @SourceGuid";
        #endregion Fetch

        /// <summary>
        /// Removes every row that carries the given guid.
        /// </summary>
        private const string DELETE = "DELETE FROM InstantiationLinks " +

                                        "WHERE GUID = @Guid";
        #endregion       
        #region Accessor methods
        public Guid KeysetGuid { get; set; }
        public Guid WorkflowStepGuid { get; set; }
        public Guid SourceGuid { get; set; }
        public Guid DestinationGuid { get; set; }
        public BiomeObjectTypeID SourceObjectTypeID { get; set; }
        public BiomeObjectTypeID DestinationObjectTypeID { get; set; }

        #endregion


        #region Instantiation
        public InstantiationLinkDAO(DatabaseConfig _databaseConfig)
        {
            // The numeric DBType in the config is cast to DataLayerTypes, which decides which
            // connection manager implementation the factory returns.
            this.m_connectionManager = DBFactory.GetConnectionManager((DataLayerTypes)_databaseConfig.DBType);
            m_DatabaseConfig = _databaseConfig;
        }
        #endregion Instantiation
        #region Interfaces
        public AbstractDataLayer GetDataLayer()
        {
            // A new data layer is returned on each call, so every method here wraps it in using.
            return DBFactory.GetDataLayer(m_connectionManager, m_DatabaseConfig, m_tableName);
        }

        /// <summary>
        /// Delete link.
        /// </summary>
        public void Delete(Guid _linkGuid)
        {
            using (AbstractDataLayer dataLayer = GetDataLayer())
            {
                using (DBParameterList parameters = new DBParameterList(dataLayer.ParameterManager))
                {
                    // A guid with no matching row deletes nothing and raises no error from the SQL
                    // itself.
                    parameters.Add("@Guid", 50, _linkGuid);
                    dataLayer.ExecuteSQL(DELETE, parameters);
                }
            }
        }

        /// <summary>
        /// Saves the link: it inserts when no row has its guid yet and updates in place when one
        /// does. If the first attempt fails because the table is missing, the table is created and
        /// the whole save runs again.
        /// </summary>
        public void Persist(InstantiationLink _entity)
        {
            using (AbstractDataLayer dataLayer = GetDataLayer())
            {
                try
                {
                    // The ID found for the guid decides between INSERT and UPDATE below, and 0 is
                    // taken to mean no row exists yet; a SqlException raised here also goes to the
                    // catch.
                    _entity.ID = GetID(dataLayer, _entity.Guid);
                    using (DBParameterList parameters = new DBParameterList(dataLayer.ParameterManager))
                    {
                        // The same seven parameters serve both INSERT and UPDATE; UPDATE matches
                        // on @Guid, so an update never changes the guid itself.
                        parameters.Add("@KeySetGuid", 50, _entity.KeysetGuid);
                        parameters.Add("@Guid", 50, _entity.Guid);
                        parameters.Add("@WorkflowStepGuid", 50, _entity.WorkflowStepGuid);
                        parameters.Add("@SourceGuid", 50, _entity.SourceGuid);
                        parameters.Add("@DestinationGuid", 50, _entity.DestinationGuid);
                        // The two object type enum values are sent as BIGINT parameters, and
                        // Populate reads them back as integers and casts them to
                        // BiomeObjectTypeID.
                        parameters.Add("@SourceObjectTypeID", DataType.BIGINT, _entity.SourceObjectTypeID);
                        parameters.Add("@DestinationObjectTypeID", DataType.BIGINT, _entity.DestinationObjectTypeID);
                        if (_entity.ID == 0)
                        {
                            dataLayer.ExecuteSQL(INSERT, parameters);
                        }
                        else
                        {
                            dataLayer.ExecuteSQL(UPDATE, parameters);
                        }
                    }
                }
                catch (System.Data.SqlClient.SqlException)
                {
                    // Any SqlException is treated as a possible missing table: if the table is
                    // absent it is created and the save is repeated; if the table exists the
                    // exception is passed on.
                    if (!dataLayer.TableExists())
                    {
                        CreateTable(dataLayer);
                        // The retry opens its own data layer and looks up the ID again; the new
                        // table is empty, so that lookup finds nothing and the link is inserted.
                        Persist(_entity);
                    }
                    else
                    {
                        // throw; rethrows the original exception with its stack trace intact.
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Get links for a given source GUID.
        /// </summary>
        public List<InstantiationLink> GetLinks(Guid _keysetGuid, Guid _workflowGuid, Guid _sourceGuid)
        {
            // Filled from the query below and returned empty when no rows match.
            List<InstantiationLink> links = new List<InstantiationLink>();
            using (AbstractDataLayer dataLayer = GetDataLayer())
            {
                using (DBParameterList parameters = new DBParameterList(dataLayer.ParameterManager))
                {
                    // The try covers both adding the parameters and running the query, so a
                    // SqlException from either lands in the catch below.
                    try
                    {
                        parameters.Add("@KeysetGuid", 50, _keysetGuid);
                        parameters.Add("@WorkflowStepGuid", 50, _workflowGuid);
                        parameters.Add("@SourceGuid", 50, _sourceGuid);
                        using (DataSet ds = dataLayer.GetDataSet(GET_BY_WORKFLOW_SOURCE, parameters))
                        {
                            // Only the first result table is read.
                            if (ds.Tables.Count > 0)
                            {
                                using (DataTable dt = ds.Tables[0])
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        links.Add(Populate(dr));
                                    }
                                }
                            }
                        }
                    }
                    catch (System.Data.SqlClient.SqlException)
                    {
                        // On a SqlException the table is created if it does not exist and the
                        // method is called again; if the table is present, the exception is
                        // rethrown.
                        if (!dataLayer.TableExists())
                        {
                            CreateTable(dataLayer);
                            GetLinks(_keysetGuid, _workflowGuid, _sourceGuid);
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
            }
            return links;
        }

        /// <summary>
        /// Get links for a given source guid.
        /// </summary>
        public List<InstantiationLink> GetLinks(Guid _keysetGuid, Guid _sourceGuid)
        {
            // Filled from the query below and returned empty when no rows match.
            List<InstantiationLink> links = new List<InstantiationLink>();
            using (AbstractDataLayer dataLayer = GetDataLayer())
            {
                using (DBParameterList parameters = new DBParameterList(dataLayer.ParameterManager))
                {
                    try
                    {
                        parameters.Add("@KeysetGuid", 50, _keysetGuid);
                        parameters.Add("@SourceGuid", 50, _sourceGuid);
                        // Unlike the three-argument overload, this matches rows from every
                        // workflow step for the keyset and source guid.
                        using (DataSet ds = dataLayer.GetDataSet(GET_BY_SOURCE, parameters))
                        {
                            if (ds.Tables.Count > 0)
                            {
                                using (DataTable dt = ds.Tables[0])
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        links.Add(Populate(dr));
                                    }
                                }
                            }
                        }
                    }
                    catch (System.Data.SqlClient.SqlException)
                    {
                        // Handles a missing table the same way as the three-argument overload: it
                        // creates the table and calls itself again, and rethrows when the table
                        // already exists.
                        if (!dataLayer.TableExists())
                        {
                            CreateTable(dataLayer);
                            GetLinks(_keysetGuid, _sourceGuid);
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
            }
            return links;
        }

        /// <summary>
        /// Get data row.
        /// </summary>
        public InstantiationLink Populate(DataRow _dataRow)
        {
            // Builds a link from one row: the guid columns are converted through their string
            // form, and the two type columns are read as integers and cast to BiomeObjectTypeID.
            InstantiationLink link = new InstantiationLink();

            link.Guid = StaticRowHandler.GetStringAsGuid(_dataRow, "Guid");
            link.KeysetGuid = StaticRowHandler.GetStringAsGuid(_dataRow, "KeysetGuid");
            link.WorkflowStepGuid = StaticRowHandler.GetStringAsGuid(_dataRow, "WorkflowStepGuid");
            link.SourceGuid = StaticRowHandler.GetStringAsGuid(_dataRow, "SourceGuid");
            link.DestinationGuid = StaticRowHandler.GetStringAsGuid(_dataRow, "DestinationGuid");
            // C# enum casts do not check the value, so an integer with no matching
            // BiomeObjectTypeID member is still stored without error.
            link.SourceObjectTypeID = (BiomeObjectTypeID)StaticRowHandler.GetInteger(_dataRow, "SourceObjectTypeID");
            link.DestinationObjectTypeID = (BiomeObjectTypeID)StaticRowHandler.GetInteger(_dataRow, "DestinationObjectTypeID");
            return link;
        }
        #endregion Interfaces
        #region Private utils
        private static void CreateTable(AbstractDataLayer _dataLayer)
        {
            // Called only from the SqlException handlers, and only after TableExists reports that
            // the table is absent.
            _dataLayer.ExecuteSQL(CREATE_TABLE);
        }

        private int GetID(AbstractDataLayer _dataLayer, Guid _guid)
        {
            string outputSQL = GET_ID_FROM_GUID;
            // The guid is sent as a string parameter of size 40, which fits the 36-character
            // hyphenated form; Convert.ToInt32 turns a null scalar into 0, which Persist reads as
            // no existing row.
            return Convert.ToInt32(_dataLayer.GetScalarValue(outputSQL,
                _dataLayer.ParameterManager.GetStringParameter("@GUID", 40, _guid.ToString())));
        }
        #endregion Private utils
        #region IDisposable Members
        public void Dispose()
        {
            // Releases the connection manager shared by all data layers from this instance.
            m_connectionManager.Dispose();
        }

        #endregion
    }
}
