/*
 * Builds connection settings for a per-keyset cloud reporting database. Credentials come from the
 * "Reporting" configuration entry, and the system name and host come from the data database's
 * system info. These three values are held in static fields, so they are read once and then reused
 * for every later call, whatever data config is passed.
 */
using NorreRex.Configuration;
using NorreRex.Database.Configuration;
using NorreRex.Enums;
using NorreRex.Objects;
using NorreRex.ServerData.Managers;
using System;
using System.Collections.Generic;
namespace NorreRex.Reporting.Helpers
{
    public static class CloudReportingHelper
    {
        private static DatabaseConfig m_reportingConfigTemplate;
        private static string m_chandName;
        private static string m_host;

        public static DatabaseConfig GetDBConfig(Guid _keysetGuid, DatabaseConfig _dataDBConfig)
        {
            if (m_reportingConfigTemplate == null)
            {
                m_reportingConfigTemplate = ConfigurationManager.GetDatabaseConfig("Reporting");

                if (m_reportingConfigTemplate == null)
                {
                    // With no "Reporting" entry, a fallback template with platform authentication
                    // switched on is used instead.
                    m_reportingConfigTemplate = new DatabaseConfig("", "", 0, "", "", "", "", true);
                }
            }

            SystemManager _sysManager = new SystemManager(_dataDBConfig);
            BiomeSystem _system = _sysManager.GetSystem();

            if (string.IsNullOrEmpty(m_chandName))
            {
                KeyValuePair<Guid, string> _chandInfo = _sysManager.GetSysInfo(_system.Guid, GuidConstants.SYS_INFO_PRIVENEX_NAME);

                // A null value throws. An empty one is stored but read again on the next call,
                // because of the IsNullOrEmpty check.
                if (_chandInfo.Value == null)
                {
                    throw new Exception("Unable to find system info for SYS_INFO_CHAND_NAME.");
                }

                m_chandName = _chandInfo.Value;
            }

            // Example: name "North" and keyset 12345678-9abc-def0-1234-56789abcdef0 give
            // "CR_North_123456789abcdef0123456789abcdef0", since the "N" format drops the hyphens.
            string _dbName = string.Format("CR_{0}_{1}", m_chandName, _keysetGuid.ToString("N"));

            if (string.IsNullOrEmpty(m_host))
            {
                KeyValuePair<Guid, string> _chandInfo = _sysManager.GetSysInfo(_system.Guid, GuidConstants.SYS_INFO_CLOUD_REPORTING_HOST);

                if (_chandInfo.Value == null)
                {
                    throw new Exception("Unable to find system info for SYS_INFO_CLOUD_REPORTING_HOST.");
                }

                m_host = _chandInfo.Value;
            }


            DatabaseConfig _config = new DatabaseConfig("", _dbName, 0, m_host, m_reportingConfigTemplate.DBUser,
                                                          m_reportingConfigTemplate.DBPassword,
                                                          "", m_reportingConfigTemplate.UsePlatformAuthentication);

            return _config;
        }
    }
}
