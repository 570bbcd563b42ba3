/*
 * Plain data holder for one map tile: its bounds, center, tile X and Y, zoom level and raw tile
 * bytes.
 */
namespace NorreRex.Objects
{
	public class BulkLoadTile
	{
		public int TileSetID { get; set; }

		public string TileName { get; set; }

		public double MinimumLatitude { get; set; }

		public double MaximumLatitude { get; set; }

		public double MinimumLongitude { get; set; }

		public double MaximumLongitude { get; set; }

		public long TileX { get; set; }

		public long TileY { get; set; }

		public long ZoomLevel { get; set; }

		public double CenterLatitude { get; set; }

		public double CenterLongitude { get; set; }

		public byte[] TileData { get; set; }

		public BulkLoadTile()
		{
		}

	}
}
