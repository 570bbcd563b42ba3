/*
 * A reporting engine whose reporting database config is derived by CloudReportingHelper from the
 * keyset and the given config, while the given config is kept as the data database config.
 */
using NorreRex.Database.Configuration;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Reporting.Helpers;
using System;

namespace NorreRex.Reporting.Controllers
{
    public class CloudReportingEngine : AbstractReportingEngine
    {
        protected DatabaseConfig m_dataDBConfig;

        #region Constructors

        public CloudReportingEngine(DatabaseConfig _dbConfig, Guid _keysetGuid)
            : base(CloudReportingHelper
                .GetDBConfig(_keysetGuid, _dbConfig), _keysetGuid)
        {
            m_dataDBConfig = _dbConfig;
        }

        #endregion

        /// <summary>
        /// Delegates straight to the report manager.
        /// </summary>
        public BiomeDictionary<ListValue> GetDynamicParam(ReportDynamicParameter _param)
        {
            return m_reportManager.GetDynamicParam(_param);
        }
    }
}
