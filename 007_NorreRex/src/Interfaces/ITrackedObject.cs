/*
 * Records creation and last modification, each with a timestamp, system user Guid and device ID.
 */
using System;

namespace NorreRex.Interfaces
{
    public interface ITrackedObject
    {
        DateTime CreatedDateTime { get; set; }
        DateTime LastModifiedDateTime { get; set; }

        Guid CreatedBySystemUserGuid { get; set; }
        Guid LastModifiedBySystemUserGuid { get; set; }

        String CreatedByDeviceId { get; set; }
        String LastModifiedByDeviceId { get; set; }
    }
}
