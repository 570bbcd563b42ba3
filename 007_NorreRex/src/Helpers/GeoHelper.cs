using System;
using System.Text;
using System.Linq;

using NorreRex.Enums;
using NorreRex.Objects;
using NorreRex.Interfaces;

namespace NorreRex.Helpers;

/// <summary>
/// Helper lib to support common functions with the map, tile and pixel data.
/// </summary>
public static class GeoHelper
{
	/// <summary>
	/// SRID 4326 tells SQL Server to read the point text as WGS 84 latitude and longitude.
	/// </summary>
	private const string GEOM_TEXT = "geography::STGeomFromText('{0}', 4326)";

	public const double EARTH_RADIUS = 6378137d;
	public const double MIN_LATITUDE = -90d;
	public const double MAX_LATITUDE = 90d;
	public const double MIN_LONGITUDE = -180d;
	public const double MAX_LONGITUDE = 180d;

	/// <summary>
	/// Read from config once on first use and cached for the life of the process, so later config
	/// changes have no effect.
	/// </summary>
	private static int? m_tileWidth;

	/// <summary>
	/// Gets the static Tile width.
	/// </summary>
	/// <value>The width of the tile.</value>
	public static int TILE_WIDTH
	{
		get
		{
			if (!m_tileWidth.HasValue)
				m_tileWidth = Config.GetIntegerValue("MapResolution", 200);

			return m_tileWidth.Value;
		}
	}

	/// <summary>
	/// Uses the same "MapResolution" key as the width, so tiles stay square unless this key is
	/// changed.
	/// </summary>
	private static int? m_tileHeight;

	/// <summary>
	/// Gets the static Tile Height.
	/// </summary>
	/// <value>The height of the tile.</value>
	public static int TILE_HEIGHT
	{
		get
		{
			if (!m_tileHeight.HasValue)
				m_tileHeight = Config.GetIntegerValue("MapResolution", 200);

			return m_tileHeight.Value;
		}
	}

	/// <summary>
	/// Creates the SQL geographic command from latitude and longitude.
	/// </summary>
	/// <param name="_position">Position.</param>
	/// <returns>The sql geographic command.</returns>
	public static string GetSqlGeographyText(Position _position)
	{
		return string.Format(GEOM_TEXT, _position.GetGeometryText());
	}

	/// <summary>
	/// Returns the size in pixels, based on zoom level.
	/// </summary>
	/// <returns>The size.</returns>
	/// <param name="_zoomLevel">Zoom level.</param>
	/// <param name="_width">Width.</param>
	/// <param name="_height">Height.</param>
	public static void MapSize(int _zoomLevel, out long _width, out long _height)
	{
		// The world map is twice as wide as it is tall: 2^(z+1) tiles across and 2^z tiles down.
		// For example, zoom 1 with 200-pixel tiles gives 800 x 400 pixels.
		_width = Convert.ToInt64((2 * Math.Pow(2, _zoomLevel)) * TILE_WIDTH);
		_height = Convert.ToInt64(Math.Pow(2, _zoomLevel) * TILE_HEIGHT);
	}

	/// <summary>
	/// Converts latitude and longitude with zoom to pixel location.
	/// </summary>
	/// <param name="_latitude">Latitude.</param>
	/// <param name="_longitude">Longitude.</param>
	/// <param name="_zoomLevel">Zoom level.</param>
	/// <param name="_tileX">Tile x.</param>
	/// <param name="_tileY">Tile y.</param>
	public static void LatLongToTileXY(double _latitude, double _longitude, int _zoomLevel, out int _tileX, out int _tileY)
	{
		long pixelX, pixelY;

		//Covert latitude and letitude to pixel location
		GeoHelper.LatLongToPixelXY(_latitude, _longitude, _zoomLevel, out pixelX, out pixelY);

        //Convert pixel location to tile location
		GeoHelper.PixelXYToTileXY(pixelX, pixelY, out _tileX, out _tileY);

	}

	/// <summary>
	/// Converts latitude and longitude with zoom to pixel location.
	/// </summary>
	/// <param name="_position">Position.</param>
	/// <param name="_zoomLevel">Zoom level.</param>
	/// <param name="_tileX">Tile x.</param>
	/// <param name="_tileY">Tile y.</param>
	public static void LatLongToTileXY(Position _position, int _zoomLevel, out int _tileX, out int _tileY)
	{
		GeoHelper.LatLongToTileXY(_position.Latitude, _position.Longitude, _zoomLevel, out _tileX, out _tileY);
	}

	/// <summary>
	/// Returns the Bing QuadKey needed for tile lookup with a latitude and a longitude at a specific zoom level.
	/// </summary>
	/// <returns>The bing quad key.</returns>
	/// <param name="_latitude">Latitude.</param>
	/// <param name="_longitude">Longitude.</param>
	/// <param name="_zoomLevel">Zoom level.</param>
	public static string LatLongToQuadKey(double _latitude, double _longitude, int _zoomLevel)
	{
		long pixelX;
		long pixelY;
		GeoHelper.LatLongToPixelXY(_latitude, _longitude, _zoomLevel, out pixelX, out pixelY);

		int tileX;
		int tileY;
		GeoHelper.PixelXYToTileXY(pixelX, pixelY, out tileX, out tileY);

		return GeoHelper.TileXYToQuadKey(tileX, tileY, _zoomLevel);
	}

	/// <summary>
	/// Returns the Bing QuadKey needed for tile lookup with a latitude and a longitude at a specific zoom level.
	/// </summary>
	/// <returns>The bing quad key.</returns>
	/// <param name="_position">Position.</param>
	/// <param name="_zoomLevel">Zoom level.</param>
	public static string LatLongToQuadKey(Position _position, int _zoomLevel)
	{
		long pixelX;
		long pixelY;
		GeoHelper.LatLongToPixelXY(_position.Latitude, _position.Longitude, _zoomLevel, out pixelX, out pixelY);

		int tileX;
		int tileY;
		GeoHelper.PixelXYToTileXY(pixelX, pixelY, out tileX, out tileY);

		string qkey = GeoHelper.TileXYToQuadKey(tileX, tileY, _zoomLevel);
		
		TraceFileHelper.Verbose(string.Format("Retrieved QuadKey - Lat - {0}, Lon - {1}, Zoom - {2}, Tile - {3}",
                                              _position.Latitude, _position.Longitude, _zoomLevel, qkey));

		return qkey;
	}

	/// <summary>
	/// Returns a new QuadKey in the direction provided from the provided QuadKey.
	/// </summary>
	/// <returns>The adjacent quad key.</returns>
    /// <param name="_quadKey">Quad key.</param>
	/// <param name="_direction">Direction.</param>
	public static string GetAdjacentQuadKey(string _quadKey, MapDirection _direction)
	{
    	int tileX;
	    int tileY;
        // The key length is the zoom level, so the neighbour key is built with the same length.
        int length = _quadKey.Length;
		GeoHelper.QuadKeyToTileXY(_quadKey, out tileX, out tileY);

		// Only negative indices are wrapped, by one map span, in TileXYToQuadKey. Stepping past
		// the east or south edge is not wrapped there.
		switch (_direction)
		{
			case MapDirection.North:
				tileY--;
				break;
			case MapDirection.NorthEast:
				tileX++;
				tileY--;
				break;
			case MapDirection.East:
				tileX++;
				break;
			case MapDirection.SouthEast:
				tileX++;
				tileY++;
				break;
			case MapDirection.South:
				tileY++;
				break;
			case MapDirection.SouthWest:
				tileX--;
				tileY++;
				break;
			case MapDirection.West:
				tileX--;
				break;
			case MapDirection.NorthWest:
				tileX--;
				tileY--;
				break;
		}

        return GeoHelper.TileXYToQuadKey(tileX, tileY, length);
	}

	/// <summary>
	/// Convert latitude and longitude values to pixel values based on a zoom level.
	/// </summary>
	/// <param name="_latitude">Latitude.</param>
	/// <param name="_longitude">Longitude.</param>
	/// <param name="_zoomLevel">Zoom level.</param>
	/// <param name="_pixelX">Pixel x.</param>
	/// <param name="_pixelY">Pixel y.</param>
	public static void LatLongToPixelXY(double _latitude, double _longitude, int _zoomLevel, out long _pixelX, out long _pixelY)
	{
		// Out-of-range input is clamped to the map edge rather than rejected.
		_latitude = GeoHelper.Clip(_latitude, GeoHelper.MIN_LATITUDE, GeoHelper.MAX_LATITUDE);
		_longitude = GeoHelper.Clip(_longitude, GeoHelper.MIN_LONGITUDE, GeoHelper.MAX_LONGITUDE);

		// This is a linear (equirectangular) mapping, not Web Mercator. x runs from 0 at -180 to 1
		// at 180, and y runs from 0 at the north pole to 1 at the south pole.
		double x = (_longitude + GeoHelper.MAX_LONGITUDE) / 360;
		double y = 1 - (_latitude + GeoHelper.MAX_LATITUDE) / GeoHelper.MAX_LONGITUDE;

		long mapSizeX, mapSizeY;
		GeoHelper.MapSize(_zoomLevel, out mapSizeX, out mapSizeY);

		// Adding 0.5 before truncating rounds to the nearest pixel, and the clip keeps the pole
		// and antimeridian on the last pixel. For example, 0,0 at zoom 1 gives x = 0.5*800+0.5 =
		// 400 and y = 0.5*400+0.5 = 200.
		_pixelX = (long)GeoHelper.Clip((x * mapSizeX) + 0.5, 0, mapSizeX - 1);
		_pixelY = (long)GeoHelper.Clip((y * mapSizeY) + 0.5, 0, mapSizeY - 1);
	}

	/// <summary>
	/// Converts a pixle XY coordinate at a specified zoom level into a Latitude and Longitude.
	/// </summary>
	/// <param name="_pixelX">Pixel x.</param>
	/// <param name="_pixelY">Pixel y.</param>
	/// <param name="_zoomLevel">Zoom level.</param>
	/// <param name="_latitude">Latitude.</param>
	/// <param name="_longitude">Longitude.</param>
	public static void PixelXYToLatLong(long _pixelX, long _pixelY, int _zoomLevel, out double _latitude, out double _longitude)
	{
		long mapSizeX, mapSizeY;
		GeoHelper.MapSize(_zoomLevel, out mapSizeX, out mapSizeY);

		// This is the inverse of LatLongToPixelXY without the half-pixel rounding, so it returns
		// the coordinate of the pixel's top-left edge.
		double x = Convert.ToDouble(_pixelX) / Convert.ToDouble(mapSizeX);
		double y = Convert.ToDouble(_pixelY) / Convert.ToDouble(mapSizeY);

		_longitude = (x * 360) - GeoHelper.MAX_LONGITUDE;
		// Latitude falls as y grows, because pixel row 0 is at 90 degrees.
		_latitude = (GeoHelper.MAX_LATITUDE) - (y * GeoHelper.MAX_LONGITUDE);
	}

	/// <summary>
	/// Check to see if a number if between the 2 values, clips it to the min or max if not
	/// </summary>
	/// <returns>The clip.</returns>
	/// <param name="_number">Number.</param>
	/// <param name="_minValue">Minimum value.</param>
	/// <param name="_maxValue">Max value.</param>
	private static double Clip(double _number, double _minValue, double _maxValue)
	{
		return Math.Min(Math.Max(_number, _minValue), _maxValue);
	}

	/// <summary>
	/// Converts a pixel XY coordinate into a tile XY coordinate.
	/// </summary>
	/// <param name="_pixelX">Pixel x.</param>
	/// <param name="_pixelY">Pixel y.</param>
	/// <param name="_tileX">Tile x.</param>
	/// <param name="_tileY">Tile y.</param>
	public static void PixelXYToTileXY(long _pixelX, long _pixelY, out int _tileX, out int _tileY)
	{
		// Integer division gives the tile index. Pixel 450 with 200-pixel tiles is in tile 2.
		_tileX = Convert.ToInt32(_pixelX / GeoHelper.TILE_WIDTH);
		_tileY = Convert.ToInt32(_pixelY / GeoHelper.TILE_HEIGHT);
	}

    /// <summary>
    /// Returns a GeoBox object for a provided Quadkey reference.
    /// </summary>
    /// <returns>The geo box from quad key.</returns>
    /// <param name="_quadKey">Quad key.</param>
    public static GeoBox GetGeoBoxFromQuadKey(string _quadKey)
    {
        double minLatitude;
        double minLongitude;
        double maxLatitude;
        double maxLongitude;
        // Pixel (0,0) is the tile's north-west corner, so it gives the maximum latitude and
        // minimum longitude. The last pixel gives the opposite corner.
        GeoHelper.TilePixelXYToLatLong(_quadKey, 0, 0, out maxLatitude, out minLongitude);
		GeoHelper.TilePixelXYToLatLong(_quadKey, GeoHelper.TILE_WIDTH - 1, GeoHelper.TILE_HEIGHT - 1, out minLatitude, out maxLongitude);

        return new GeoBox(minLatitude, maxLatitude, minLongitude, maxLongitude);
    }

	/// <summary>
	/// Converts a Bing based QuadKey to Tile XY coordinates.
	/// </summary>
	/// <param name="_quadKey">Quad key.</param>
	/// <param name="_x">The x coordinate.</param>
	/// <param name="_y">The y coordinate.</param>
	public static void QuadKeyToTileXY(string _quadKey, out int _x, out int _y)
	{
		// Each character is one zoom level, most significant first, so character i carries weight
		// 2^(length-i-1).
		int length = _quadKey.Length;
		char[] keyChars = _quadKey.ToCharArray();

		_x = 0;
		_y = 0;

		for (int i = 0; i < length; i++)
		{
			int bitPosition = Convert.ToInt32(Math.Pow(2, length - (i + 1)));

			// A digit is an x code plus 2 when the row bit is set. The x codes are 0, 1, 4 and 5,
			// which add 0, 1, 2 and 3 times the weight. Because the map is two tiles wide at the
			// top level, only the first digit can use 4 to 7. Other characters are skipped and add
			// nothing.
			switch (keyChars[i])
			{
				case '0':
					break;
				case '1':
					_x = _x + bitPosition;
					break;
				case '2':
					_y = _y + bitPosition;
					break;
				case '3':
					_x = _x + bitPosition;
					_y = _y + bitPosition;
					break;
				case '4':
					_x = _x + (2 * bitPosition);
					break;
				case '5':
					_x = _x + (3 * bitPosition);
					break;
				case '6':
					_x = _x + (2 * bitPosition);
					_y = _y + bitPosition;
					break;
				case '7':
					_x = _x + (3 * bitPosition);
					_y = _y + bitPosition;
					break;
			}
		}
	}

	/// <summary>
	/// Converts a XY tile coordinate with a zoom to a Bing based QuadKey.
	/// </summary>
	/// <returns>The quad key.</returns>
	/// <param name="_tileX">Tile x.</param>
	/// <param name="_tileY">Tile y.</param>
	/// <param name="_zoomLevel">Zoom level.</param>
	public static string TileXYToQuadKey(int _tileX, int _tileY, int _zoomLevel)
	{
		StringBuilder quadKey = new StringBuilder();

		// There are twice as many tiles across as down, matching MapSize.
		int numTilesX = Convert.ToInt32(2 * Math.Pow(2, _zoomLevel));
		int numTilesY = Convert.ToInt32(Math.Pow(2, _zoomLevel));

		//Get all the tiles but everything MOD the range in X
		int tileX = _tileX;
		// Only indices from -span to -1 are brought into range. Values further out are not
		// reduced.
		if (tileX < 0)
			tileX = tileX + numTilesX;

		//Get all the tiles but everything MOD the range in Y
		int tileY = _tileY;
		if (tileY < 0)
			tileY = tileY + numTilesY;

		// Each loop produces one digit, so the key has _zoomLevel characters, and zoom 0 gives an
		// empty key. For example, zoom 2 with tile (5,2): level 1 gives x 2 and y 1, so digit 6,
		// leaving (1,0); level 2 gives digit 1. The key is "61", and QuadKeyToTileXY turns it back
		// into (5,2).
		for (int i = 1; i <= _zoomLevel; i++)
		{
			int xBit;
			int yBit;

			//Get the quad key id
			if (i == _zoomLevel)
			{
				// At the last level the remainder is the bit itself, with no division needed.
				xBit = tileX;
				yBit = tileY;
			}
			else
			{
				double xModifier = Math.Pow(2, _zoomLevel - i);
				double yModifier = Math.Pow(2, _zoomLevel - i);

				xBit = Convert.ToInt32(Math.Floor(tileX / xModifier));
				yBit = Convert.ToInt32(Math.Floor(tileY / yModifier));

				tileX -= Convert.ToInt32(xBit * xModifier);
				tileY -= Convert.ToInt32(yBit * yModifier);
			}

			//Build the quad key
			int quadKeyID = 0;
			// At level 1, xBit can be 0 to 3 because the map is twice as wide. At deeper levels it
			// is 0 or 1.
			if (xBit == 0)
				quadKeyID = 0;
			else if (xBit == 1)
				quadKeyID = 1;
			else if (xBit == 2)
				quadKeyID = 4;
			else if (xBit == 3)
				quadKeyID = 5;

			if (yBit == 1)
				quadKeyID = quadKeyID + 2;

			quadKey.Append(quadKeyID);
		}

		return quadKey.ToString();
	}

	/// <summary>
	/// Coverts a provided Quad Key and Tile XY coordinate to a Latitude and Longitude.
	/// </summary>
	/// <param name="_quadKey">Quad key.</param>
	/// <param name="_tilePixelX">Tile pixel x.</param>
	/// <param name="_tilePixelY">Tile pixel y.</param>
	/// <param name="_latitude">Latitude.</param>
	/// <param name="_longitude">Longitude.</param>
	public static void TilePixelXYToLatLong(string _quadKey, long _tilePixelX, long _tilePixelY, out double _latitude, out double _longitude)
	{
		long pixelX;
		long pixelY;
		// The zoom level is taken from the key length.
		int length = _quadKey.Length;
		GeoHelper.TilePixelXYToPixelXY(_quadKey, _tilePixelX, _tilePixelY, out pixelX, out pixelY);
		GeoHelper.PixelXYToLatLong(pixelX, pixelY, length, out _latitude, out _longitude);
	}

	/// <summary>
	/// Ties the pixel XY to lat long.
	/// </summary>
	/// <returns>The pixel XY to lat long.</returns>
	/// <param name="_quadKey">Quad key.</param>
	/// <param name="_tilePixelX">Tile pixel x.</param>
	/// <param name="_tilePixelY">Tile pixel y.</param>
	public static Position TilePixelXYToLatLong(string _quadKey, long _tilePixelX, long _tilePixelY)
	{
		long pixelX;
		long pixelY;
		double latitude;
		double longitude;
		int length = _quadKey.Length;
		GeoHelper.TilePixelXYToPixelXY(_quadKey, _tilePixelX, _tilePixelY, out pixelX, out pixelY);
		GeoHelper.PixelXYToLatLong(pixelX, pixelY, length, out latitude, out longitude);

		return new Position(latitude, longitude);
	}

	/// <summary>
	/// Convert the Tile XY coordinate and Quad Key to an equivalent Pixel XY coordinate.
	/// </summary>
	/// <param name="_quadKey">Quad key.</param>
	/// <param name="_tilePixelX">Tile pixel x.</param>
	/// <param name="_tilePixelY">Tile pixel y.</param>
	/// <param name="_pixelX">Pixel x.</param>
	/// <param name="_pixelY">Pixel y.</param>
	public static void TilePixelXYToPixelXY(string _quadKey, long _tilePixelX, long _tilePixelY, out long _pixelX, out long _pixelY)
	{
		int tileX;
		int tileY;
		GeoHelper.QuadKeyToTileXY(_quadKey, out tileX, out tileY);

		// Tile-local offsets are not limited to the tile size, so values outside 0 to TILE_WIDTH-1
		// land in neighbouring tiles.
		_pixelX = (tileX * GeoHelper.TILE_WIDTH) + _tilePixelX;
		_pixelY = (tileY * GeoHelper.TILE_HEIGHT) + _tilePixelY;
	}

	/// <summary>
	/// Converts a Latitude and Longitude coordinates into a Tile XY coordinate.
	/// </summary>
	/// <param name="_latitude">Latitude.</param>
	/// <param name="_longitude">Longitude.</param>
	/// <param name="_zoomLevel">Zoom level.</param>
	/// <param name="_tilePixelX">Tile pixel x.</param>
	/// <param name="_tilePixelY">Tile pixel y.</param>
	public static void LatLongToTilePixelXY(double _latitude, double _longitude, int _zoomLevel, out long _tilePixelX, out long _tilePixelY)
	{
		long pixelX;
		long pixelY;
		GeoHelper.LatLongToPixelXY(_latitude, _longitude, _zoomLevel, out pixelX, out pixelY);

		// The remainder is the pixel's offset inside its tile. Pixel 450 with 200-pixel tiles
		// gives 50.
		_tilePixelX = pixelX % GeoHelper.TILE_WIDTH;
		_tilePixelY = pixelY % GeoHelper.TILE_HEIGHT;
	}

	/// <summary>
	/// Converts a Latitude and Longitude coordinates into a Tile XY coordinate.
	/// </summary>
	/// <param name="_position">Position.</param>
	/// <param name="_zoomLevel">Zoom level.</param>
	/// <param name="_tilePixelX">Tile pixel x.</param>
	/// <param name="_tilePixelY">Tile pixel y.</param>
	public static void LatLongToTilePixelXY(Position _position, int _zoomLevel, out long _tilePixelX, out long _tilePixelY)
	{
		GeoHelper.LatLongToTilePixelXY(_position.Latitude, _position.Longitude, _zoomLevel, out _tilePixelX, out _tilePixelY);
	}

	public static int EstimateNextZoom(int _currentZoomLevel, double _scale)
	{
		// Each doubling of scale is one zoom level, and the exponent is rounded to the nearest
		// level. Scale 2 gives +1, 0.5 gives -1, and 3 (log2 1.58) gives +2. Math.Round rounds
		// halves to even, so scale 2.83 (log2 1.5) also gives +2.
		int logValue = (int)Math.Round(Math.Log(_scale) / Math.Log(2));
		int z = _currentZoomLevel + logValue;

		return z;
	}

	public static int EstimateNextZoomCeilinged(int _currentZoomLevel, double _scale)
	{
		// Same as EstimateNextZoom, but the exponent is always rounded up. Scale 1.1 gives +1.
		int logValue = (int)Math.Ceiling(Math.Log(_scale) / Math.Log(2));
		int z = _currentZoomLevel + logValue;

		return z;
	}
}
