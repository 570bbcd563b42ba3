/*
 * Adds a caching status to ValidationInfo and fills in device and version details when it is
 * built.
 */
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Local.Enums;
using NorreRex.Objects;

namespace NorreRex.Local.Objects
{
    public class ValidationInfoWithStatus : ValidationInfo, IBiomeCopy<ValidationInfoWithStatus>
    {
        public ValidationInfoWithStatus()
        {
            DeviceID = DeviceHelper.GetDeviceID();
            DeviceDescription = LoginHelper.GetDeviceDescription();
            VersionNumber = LoginHelper.GetVersion();
            OSVersion = LoginHelper.GetOSVersion();
        }

        public CachingStatus CachingStatus { get; set; }

        /// <summary>
        /// Hides the base Copy, so a call made through a ValidationInfo reference runs the base
        /// version instead. Credentials must be non-null.
        /// </summary>
        public new ValidationInfoWithStatus Copy()
        {
            // The constructor first reads device details from the helpers, and the initializer
            // then overwrites them with this object's values. CachingStatus is shared by reference
            // while Credentials get their own copy.
            return new ValidationInfoWithStatus
            {
                Credentials = Credentials.Copy(),
                DBPath = DBPath,
                DepartmentName = DepartmentName,
                DeviceID = DeviceID,
                Name = Name,
                PrecachingRequired = PrecachingRequired,
                URL = URL,
                DBType = DBType,
                AppGuid = AppGuid,
                PasswordChanged = PasswordChanged,
                VersionNumber = VersionNumber,
                DeviceDescription = DeviceDescription,
                OSVersion = OSVersion,
                CachingStatus = CachingStatus
            };
        }
    }
}
