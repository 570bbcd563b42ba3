/*
 * Shape kinds; the zero default means NotGeospatial rather than a shape.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum GeospatialTypes
    {
        NotGeospatial = 0,
        SinglePoint = 1,
        Polyline = 2,
        Polygon = 3,
    }
}
