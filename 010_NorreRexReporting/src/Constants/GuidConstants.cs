using System;
namespace NorreRex.Reporting.Constants
{
    /**
     * These constants define reference guids for objects in the database.
     * They have been included in the code base because they are unlikely to change and to simplify queries
     * based on these protocols.
     */
    public static class GuidConstants
    {
        /// <summary>
        /// This is a fixed reference Guid for the reporting application, written into the code so
        /// queries need no lookup.
        /// </summary>
        public static Guid ReportingApplicationGuid = new Guid("{EC7F9769-46ED-4B2B-B9C7-5C23F6520995}");
    }
}
