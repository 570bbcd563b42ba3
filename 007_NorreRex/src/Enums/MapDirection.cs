/*
 * Eight compass points numbered clockwise from North at zero; the opposite direction is (value +
 * 4) % 8.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum MapDirection
    {
        North = 0,
        NorthEast = 1,
        East = 2,
        SouthEast = 3,
        South = 4,
        SouthWest = 5,
        West = 6,
        NorthWest = 7
    }
}
