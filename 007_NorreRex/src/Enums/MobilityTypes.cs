/*
 * Fixed or mobile; the zero default is Fixed.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum MobilityTypes
    {
        Fixed = 0,
        Mobile = 1,
    }
}
