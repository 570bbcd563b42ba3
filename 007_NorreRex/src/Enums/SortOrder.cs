/*
 * Sort direction; the zero default is Ascending.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum SortOrder
    {
        Ascending = 0,
        Decending = 1
    }
}
