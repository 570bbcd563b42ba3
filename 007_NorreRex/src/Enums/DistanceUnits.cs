/*
 * Distance unit int codes starting with Meters at zero, in a different order from
 * BiomeDistanceUnit.
 */
using System;


namespace NorreRex.Enums
{
    [Serializable]
    public enum DistanceUnits : int
    {
        Meters = 0,
        Centimeters = 1,
        Kilometers = 2,
        Inches = 3,
        Feet = 4,
        StatuteMiles = 5,
        NauticalMiles = 6,
    }
}
