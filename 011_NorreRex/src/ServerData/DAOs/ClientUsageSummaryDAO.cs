/*
 * Reads per-keyset usage summaries from the ClientUsageSummary table and turns each row into a
 * ClientUsageSummary object. The constructor picks a connection manager from the configured
 * database type, and GetDataLayer builds a fresh data layer over that manager and table for each
 * query. GetSummaries builds an IN list from the keyset guids, runs the select and passes each
 * returned row to Populate. Dispose releases the connection manager that every data layer from
 * this instance is built on.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NorreRex.Database;
using NorreRex.Objects;
using System.Data;
using NorreRex.Database.Configuration;

namespace NorreRex.ServerData.DAOs
{
    /// <summary>
    /// One connection manager is held for the lifetime of an instance; disposing the instance
    /// releases it.
    /// </summary>
    public class ClientUsageSummaryDAO : IDisposable
    {
        /// <summary>
        /// Shared by every data layer that GetDataLayer creates, and set to null by Dispose.
        /// </summary>
        private AbstractConnectionManager m_connectionManager;
        /// <summary>
        /// Kept from the constructor so each new data layer gets the same configuration.
        /// </summary>
        DatabaseConfig m_DatabaseConfig;

        /// <summary>
        /// Base SQL for selecting a ClientUsageSummary.
        /// </summary>
        private const string BASE_SELECT = @"
                                SELECT [KeysetGuid]
                                      ,[ClientName]
                                      ,[ItemCount]
                                      ,[InspectionCount]
                                      ,[FormCount]
                                      ,[BlobCount]
                                      ,[BlobSize]
                                      ,[ItemTypeCount]
                                      ,[InspectionTypeCount]
                                      ,[FormTypeCount]
                                      ,[PartyCount]
                                      ,[SystemUserCount]
                                      ,[ListTypeCount]
                                      ,[ListValueCount]
                                  FROM ClientUsageSummary";

        /// <summary>
        /// Table name handed to the data layer factory; the SQL strings name the table themselves.
        /// </summary>
        private const string TABLE_NAME = "ClientUsageSummary";

        /// <summary>
        /// Select ClientUsageSummaries for a list of keysets.
        /// </summary>
        private const string GET_BY_KEYSETS = @"
                                SELECT [KeysetGuid]
                                      ,[ClientName]
                                      ,[ItemCount]
                                      ,[InspectionCount]
                                      ,[FormCount]
                                      ,[BlobCount]
                                      ,[BlobSize]
                                      ,[ItemTypeCount]
                                      ,[InspectionTypeCount]
                                      ,[FormTypeCount]
                                      ,[PartyCount]
                                      ,[SystemUserCount]
                                      ,[ListTypeCount]
                                      ,[ListValueCount]
                                  FROM ClientUsageSummary WHERE [KeysetGuid] IN ({0})";

        public ClientUsageSummaryDAO(DatabaseConfig _databaseConfig)
        {
            // The numeric DBType in the config is cast to DataLayerTypes, which decides which
            // connection manager implementation the factory returns.
            this.m_connectionManager = DBFactory.GetConnectionManager((DataLayerTypes)_databaseConfig.DBType);
            m_DatabaseConfig = _databaseConfig;
        }

        public AbstractDataLayer GetDataLayer()
        {
            // A new data layer is returned on each call, so callers wrap it in using and dispose
            // it after one operation.
            return DBFactory.GetDataLayer(m_connectionManager, m_DatabaseConfig, TABLE_NAME);
        }

        ///<Summary>
        /// Get the summaries for the list of keyset guids that are passed in.
        /// <param name="_keysetGuids">List of Guids to get summaries for.</param>
        /// <returns>List of ClientUsageSummaries.</returns>
        ///</Summary>
        public List<ClientUsageSummary> GetSummaries(List<Guid> _keysetGuids)
        {
            List<ClientUsageSummary> summaries = new List<ClientUsageSummary>();

            // The data layer is opened before the guid list is checked, and the using block
            // disposes it even when the exception below is thrown.
            using (var dataLayer = this.GetDataLayer())
            {
                StringBuilder keysetList = new StringBuilder();
                // Each guid is written in quotes followed by a comma, so guids a and b give
                // 'a','b', with each guid in its hyphenated string form; a null list throws here.
                foreach (Guid keysetGuid in _keysetGuids)
                {
                    keysetList.Append("'");
                    keysetList.Append(keysetGuid);
                    keysetList.Append("',");
                }
                // An empty list leaves the builder empty, and throwing here also keeps Length - 1
                // below from going to -1.
                if (keysetList.Length == 0)
                    throw new Exception("Failed to pass keyset guids into ClientUsageSummaryDAO.GetSummaries()");

                // ToString(0, Length - 1) drops the trailing comma, so 'a','b', becomes 'a','b'
                // inside the IN (...) clause.
                string sql = string.Format(GET_BY_KEYSETS, keysetList.ToString(0, keysetList.Length - 1));

                using (DataSet ds = dataLayer.GetDataSet(sql))
                {
                    // Only the first table is read; a data set with no tables, or no matching
                    // rows, gives an empty list.
                    if (ds.Tables.Count > 0)
                    {
                        using (DataTable dt = ds.Tables[0])
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                summaries.Add(this.Populate(dr));
                            }
                        }
                    }
                }
            }

            return summaries;
        }

        public ClientUsageSummary Populate(DataRow _dataRow)
        {
            // Maps one row to a summary: the keyset guid is converted through its string form,
            // BlobSize is read as a long, and every other count is read as an integer.
            ClientUsageSummary summary = new ClientUsageSummary();

            summary.Guid = StaticRowHandler.GetStringAsGuid(_dataRow, "KeysetGuid");
            summary.Name = StaticRowHandler.GetString(_dataRow, "ClientName");
            summary.ItemCount = StaticRowHandler.GetInteger(_dataRow, "ItemCount");
            summary.InspectionCount = StaticRowHandler.GetInteger(_dataRow, "InspectionCount");
            summary.FormCount = StaticRowHandler.GetInteger(_dataRow, "FormCount");
            summary.BlobCount = StaticRowHandler.GetInteger(_dataRow, "BlobCount");
            summary.BlobSize = StaticRowHandler.GetLong(_dataRow, "BlobSize");
            summary.ItemTypeCount = StaticRowHandler.GetInteger(_dataRow, "ItemTypeCount");
            summary.InspectionTypeCount = StaticRowHandler.GetInteger(_dataRow, "InspectionTypeCount");
            summary.FormTypeCount = StaticRowHandler.GetInteger(_dataRow, "FormTypeCount");
            summary.PartyCount = StaticRowHandler.GetInteger(_dataRow, "PartyCount");
            summary.SystemUserCount = StaticRowHandler.GetInteger(_dataRow, "SystemUserCount");
            summary.ListTypeCount = StaticRowHandler.GetInteger(_dataRow, "ListTypeCount");
            summary.ListValueCount = StaticRowHandler.GetInteger(_dataRow, "ListValueCount");

            return summary;
        }

        public void Dispose()
        {
            // Clearing the field after disposing makes a second call to Dispose do nothing.
            if (m_connectionManager != null)
            {
                m_connectionManager.Dispose();
                m_connectionManager = null;
            }
        }
    }
}
