/*
 * A three-way active-state choice; the zero default value is All.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum ActiveState
    {
        All = 0,
        Active = 1,
        Inactive = 2
    }
}
