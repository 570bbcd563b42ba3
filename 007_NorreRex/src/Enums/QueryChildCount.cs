/*
 * Placement of a child count: hidden by default, or shown left or right.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum QueryChildCount
    {
        Hidden = 0,
        ShowLeft = 1,
        ShowRight = 2
    }
}
