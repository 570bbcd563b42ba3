/*
 * Trace levels rise with severity, from Debug at zero to Off at five.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum BiomeTraceLevel
    {
        Debug = 0,
        Verbose = 1,
        Info = 2,
        Warning = 3,
        Error = 4,
        Off = 5
    }
}
