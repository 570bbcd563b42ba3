/*
 * Area units with fixed int codes; SquareMeters is zero, so a default value means square meters.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum AreaUnits : int
    {
        SquareMeters = 0,
        SquareCentimeters = 1,
        SquareKilometers = 2,
        SquareInches = 3,
        SquareFeet = 4,
        SquareStatuteMiles = 5,
        SquareNauticalMiles = 6,
        Acre = 7
    }
}
