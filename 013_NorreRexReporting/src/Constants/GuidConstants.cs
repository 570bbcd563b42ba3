/*
 * Holds one static, assignable Guid for the reporting application.
 */
using System;

namespace NorreRex.Reporting.Constants
{
    public static class GuidConstants
    {
        public static Guid ReportingApplicationGuid = new Guid("{EC7F9769-46ED-4B2B-B9C7-5C23F6520995}");
    }
}
