/*
 * Declares tile-map math that converts among latitude and longitude, global pixel coordinates,
 * tile X/Y, tile names and pixel offsets within a tile. The inputs are a zoom level or a tile
 * name. Several conversions come in pairs, one taking raw latitude and longitude and one taking a
 * Position. TilePixelXYToLatLong can return either out values or a Position. The earth radius,
 * coordinate bounds and tile size are read-only properties, and Clip limits a value to a range.
 */
using System;
using NorreRex.Enums;
using NorreRex.Objects;

namespace NorreRex.Interfaces
{
    public interface IMapMathProvider
    {
        double EarthRadius { get; }

        double MinimumX { get; }
        double MaximumX { get; }

        double MinimumY { get; }
        double MaximumY { get; }

        int TileWidth { get; }
        int TileHeight { get; }

        void MapSize(int zoomLevel, out long width, out long height);

        void LatLongToTileXY(double latitude, double longitude, int zoomLevel, out int tileX, out int tileY);
        void LatLongToTileXY(Position position, int zoomLevel, out int tileX, out int tileY);

        string LatLongToTileName(double latitude, double longitude, int zoomLevel);
        string LatLongToTileName(Position position, int zoomLevel);

        string GetAdjacentTileName(string tileName, MapDirection direction);

        void LatLongToPixelXY(double latitude, double longitude, int zoomLevel, out long pixelX, out long pixelY);

        void PixelXYToLatLong(long pixelX, long pixelY, int zoomLevel, out double latitude, out double longitude);

        double Clip(double n, double minValue, double maxValue);

        /// <summary>
        /// Takes no zoom level, so callers pass pixel coordinates already computed for the zoom
        /// they want.
        /// </summary>
        void PixelXYToTileXY(long pixelX, long pixelY, out Int32 tileX, out Int32 tileY);

        /// <summary>
        /// Takes only a tile name, so the name itself must carry what locates the tile;
        /// TileNameToTileXY and GetAdjacentTileName also work from the name alone.
        /// </summary>
        GeoBox GetGeoBoxFromTileName(string tileName);

        void TileNameToTileXY(string tileName, out int x, out int y);

        string TileXYToTileName(Int32 tileX, Int32 tileY, int zoomLevel);

        void TilePixelXYToLatLong(string tileName, long tilePixelX, long tilePixelY, out double latitude, out double longitude);
        Position TilePixelXYToLatLong(string tileName, long tilePixelX, long tilePixelY);
        void TilePixelXYToPixelXY(string tileName, long tilePixelX, long tilePixelY, out long pixelX, out long pixelY);

        void LatLongToTilePixelXY(double latitude, double longitude, int zoomLevel, out long tilePixelX, out long tilePixelY);
        void LatLongToTilePixelXY(Position position, int zoomLevel, out long tilePixelX, out long tilePixelY);
    }
}
