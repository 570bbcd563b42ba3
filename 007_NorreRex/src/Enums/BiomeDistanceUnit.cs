/*
 * Implicitly numbered in alphabetical order, so Centimeters is zero, unlike the DistanceUnits
 * codes.
 */
namespace NorreRex.Enums
{
    public enum BiomeDistanceUnit
    {
        Centimeters,
        Feet,
        Inches,
        Kilometers,
        Meters,
        NauticalMiles,
        StatuteMiles
    }
}
