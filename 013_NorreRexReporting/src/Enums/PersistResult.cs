using System;

namespace NorreRex.Reporting.Enums
{
    /// <summary>
    /// Outcome of persisting one object into the reporting database. Flags, so a DAO can report
    /// Success together with what it did (Insert or Update) and whether the stored row changed.
    /// </summary>
    [Flags]
    public enum PersistResult
    {
        Success = 1,
        Failure = 2,
        Insert = 4,
        Update = 8,
        ObjectChanged = 16
    }
}
