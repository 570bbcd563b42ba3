using System;

namespace NorreRex.Objects.Constants
{
    /// <summary>
    /// The Guids the applications log in with (ValidationInfo.AppGuid) and are told apart by.
    /// </summary>
    public static class BiomeApplicationIdentifier
    {
        public static readonly Guid DIT = new Guid("5B7E2C61-0D4A-4E8B-9F3C-1A2B3C4D5E01");
        public static readonly Guid WORKFLOW = new Guid("5B7E2C61-0D4A-4E8B-9F3C-1A2B3C4D5E02");
        /// <summary>
        /// The reporting application (the Guid the reporting parts know it by).
        /// </summary>
        public static readonly Guid REPORT_MANAGER = new Guid("{EC7F9769-46ED-4B2B-B9C7-5C23F6520995}");
        public static readonly Guid TOUCH_MOBILE_LAUNCHER = new Guid("5B7E2C61-0D4A-4E8B-9F3C-1A2B3C4D5E04");
        public static readonly Guid DALVITOR_ANDROID = new Guid("5B7E2C61-0D4A-4E8B-9F3C-1A2B3C4D5E05");
        public static readonly Guid WEB_SERVICE_KIT = new Guid("5B7E2C61-0D4A-4E8B-9F3C-1A2B3C4D5E06");
    }
}
