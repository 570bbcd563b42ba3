/*
 * Combinable flags whose values are powers of two, so Exists combined with LimitToOne is 5.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    [Flags]
    public enum InstantiationDestinationState
    {
        None = 0,
        Exists = 1,
        NotExists = 2,
        LimitToOne = 4,
        UpdatesWhenMultipleDest = 8,
    }
}
