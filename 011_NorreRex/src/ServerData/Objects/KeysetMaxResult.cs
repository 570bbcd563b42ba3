/*
 * Holds a guid, an optional latest date-time and a library guid, where a null library guid passed
 * to the constructor is stored as Guid.Empty.
 */
using System;

namespace NorreRex.ServerData.Objects
{
    public struct KeysetMaxResult
    {
        public Guid Guid;
        public DateTime? MaxDateTime;
        public Guid LibraryGuid;

        public KeysetMaxResult(Guid _guid, DateTime? _maxDateTime, Guid? _libraryGuid)
        {
            Guid = _guid;
            MaxDateTime = _maxDateTime;
            LibraryGuid = (_libraryGuid == null ? Guid.Empty : (Guid)_libraryGuid);
        }
    }
}
