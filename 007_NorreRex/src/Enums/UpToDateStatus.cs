/*
 * Result of an up-to-date check; the zero default claims UpToDate, not Unknown.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum UpToDateStatus
    {
        UpToDate = 0,
        NotUpToDate = 1,
        Unknown = 2
    }
}
