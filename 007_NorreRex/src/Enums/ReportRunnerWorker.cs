/*
 * Two unrelated enums: report runner choices numbered from one, and outcome codes for sending a
 * log, where zero means Success.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum ReportRunnerWorker
    {
        MicrosoftSqlServerReportServicesRunnerWorker = 1,
        MicrosoftReportRunnerWorker = 2
    }

    public enum SendLogResult
    {
        Success = 0,
        FailedToWriteLog = 1,
        FailedNoConnection = 2,
        FailedToEmail = 3,
        FailedToRemoveLog = 4,
        FailedOther = 5,
    }
}
