using System;
using System.IO;
using NorreRex.Objects;
using NorreRex.Helpers;
using NorreRex.Enums;

namespace NorreRex.Reporting.Helpers
{
    public static class ReportRequestHelper
    {
        /// <summary>
        /// This format is day-before-month with a 12-hour clock, so parsing must use exactly this
        /// pattern.
        /// </summary>
        public const string DATE_TIME_PARAM_FORMAT = "yyyy-dd-MM hh:mm:ss";

        public const string PARAMETER_EMPTY = "<[PARAMETER_EMPTY]>";
        /// <summary>
        /// Stands in for an empty date parameter. It is the lowest date many SQL date ranges
        /// accept.
        /// </summary>
        public const string DATE_PARAMETER_EMPTY = "1/1/1753"; //many SQL DB's time ranges are: 1753 - 9998. And there's this: http://support.microsoft.com/kb/109831. So don't set this anymore to something like 1/1/1970, as if someone somewhere casts from datetime to int you get a full second rather than 1/300's second(about)

        /// <summary>
        /// Creates a request with no parameters for a report blob. The file extension is stripped
        /// from the report name, so report.rdl becomes report. Created and modified stamps are in
        /// UTC.
        /// </summary>
        public static ReportRenderRequest GenerateEmptyRequest(BlobPointer _reportPtr, MIMETypes _mimeType, Guid _userGuid, Guid _partyGuid)
        {
            string reportName = _reportPtr.Name;
            if (Path.HasExtension(reportName))
            { reportName = Path.GetFileNameWithoutExtension(reportName); }
            ReportRenderRequest request = new ReportRenderRequest
            {
                CreatedByDeviceId = DeviceHelper.GetDeviceID(),
                CreatedBySystemUserGuid = _userGuid,
                CreatedDateTime = DateTime.UtcNow,
                LastModifiedByDeviceId = DeviceHelper.GetDeviceID(),
                LastModifiedBySystemUserGuid = _userGuid,
                LastModifiedDateTime = DateTime.UtcNow,
                ReportMimeType = _mimeType,
                ReportName = reportName,
                ReportBlobGuid = _reportPtr.Guid,
                ParentObjectGuid = _partyGuid
            };

            return request;
        }
    }
}
