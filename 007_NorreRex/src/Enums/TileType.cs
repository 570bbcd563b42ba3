/*
 * Map tile kinds; the zero default is RasterizedVector.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum TileType
    {
        RasterizedVector = 0,
        AerialImagery = 1,
        Topographic = 2
    }
}
