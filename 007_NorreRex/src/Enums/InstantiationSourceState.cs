/*
 * Flags with no zero member; New combined with Update equals 3.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    [Flags]
    public enum InstantiationSourceState
    {
        New = 1,
        Update = 2,
    }
}
