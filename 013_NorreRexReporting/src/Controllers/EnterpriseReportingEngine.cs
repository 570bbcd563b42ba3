/*
 * A reporting engine that passes the given config straight to the base as the reporting database
 * and adds no behaviour, unlike the cloud engine, which derives that config from the keyset.
 */
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Database.SQLServer;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.Reporting.Controllers.EventArgs;
using NorreRex.Reporting.DAOs;
using NorreRex.Reporting.Enums;
using NorreRex.Reporting.Helpers;
using NorreRex.Reporting.Managers;
using System;

namespace NorreRex.Reporting.Controllers
{
    public class EnterpriseReportingEngine : AbstractReportingEngine
    {
        #region Constructors
        public EnterpriseReportingEngine(DatabaseConfig _reportingDBConfig, Guid _keysetGuid)
            : base(_reportingDBConfig, _keysetGuid)
        {
        }
        #endregion
    }
}
