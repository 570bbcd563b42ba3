/*
 * Tile sizes; OnDemandSuiteApplication returns Small by default.
 */
namespace NorreRex.Plugin
{
    public enum MetroTileSize
    {
        Large,
        Small
    }
}
