/*
 * Refresh outcome codes; the zero default means Success.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum RefreshResult
    {
        Success = 0,
        Failure = 1,
        NoConnectionAvailable = 2,
        CachingNotActive = 3
    }
}
