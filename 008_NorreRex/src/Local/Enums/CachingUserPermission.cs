/*
 * Serializable caching permission states; Unknown is 0, the default value of an unset field.
 */
using System;

namespace NorreRex.Local.Enums
{
    [Serializable]
    public enum CachingUserPermission
    {
        Unknown = 0,
        Granted = 1,
        Deferred = 2,
        Denied = 3,
    }
}
