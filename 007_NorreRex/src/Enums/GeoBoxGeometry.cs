/*
 * Two ways of fitting a box, inscribed or circumscribed; the zero default is Inscribed.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum GeoBoxGeometry
    {
        Inscribed = 0,
        Circumscribed = 1
    }
}
