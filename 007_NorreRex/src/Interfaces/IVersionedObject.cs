/*
 * Holds user and version Guids, a superseded flag, a start time and an optional end time.
 */
using System;

namespace NorreRex.Interfaces
{
    public interface IVersionedObject
    {
        System.Guid SystemUserGuid { get; set; }
        System.Guid VersionGuid { get; set; }

        bool Superseded { get; set; }

        DateTime StartDateTime { get; set; }
        DateTime? EndDateTime { get; set; }
    }
}
