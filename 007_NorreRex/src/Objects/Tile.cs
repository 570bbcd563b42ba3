/*
 * Map tile that stores its geographic bounds and centre, its X/Y grid position and zoom level, a
 * name, the tile's raw bytes and the tile set it belongs to. Every property goes to a QueuedObject
 * after the AbstractObject fields and is read back under the same key with the matching typed
 * getter.
 */
using System;
using System.Xml.Serialization;

namespace NorreRex.Objects
{
  [Serializable]
  [XmlRoot(Namespace = "http://melvedex.com/")]
  public class Tile : AbstractObject
  {
    /// <summary>
    /// Centre point and the minimum and maximum latitude and longitude that bound the tile.
    /// </summary>
    public double CenterLatitude { get; set; }
    public double CenterLongitude { get; set; }
    public double MinimumLatitude { get; set; }
    public double MaximumLatitude { get; set; }
    public double MinimumLongitude { get; set; }
    public double MaximumLongitude { get; set; }
    public string TileName { get; set; }

    /// <summary>
    /// Column, row and zoom level of the tile in its tile set's grid.
    /// </summary>
    public int TileX { get; set; }
    public int TileY { get; set; }
    public int ZoomLevel { get; set; }

    /// <summary>
    /// Raw tile content, kept as bytes and stored in the queued object as a byte array.
    /// </summary>
    public byte[] TileData { get; set; }

    /// <summary>
    /// Links the tile to the TileSet it belongs to.
    /// </summary>
    public Guid TileSetGuid { get; set; }

    #region IQueueSerializable Members

    public override QueuedObject GetQueuedObject()
    {
      QueuedObject queuedObject = base.GetQueuedObject();
      queuedObject.SetTypeName(GetType());
      queuedObject.Add("CenterLatitude", CenterLatitude);
      queuedObject.Add("CenterLongitude", CenterLongitude);
      queuedObject.Add("MinimumLatitude", MinimumLatitude);
      queuedObject.Add("MaximumLatitude", MaximumLatitude);
      queuedObject.Add("MinimumLongitude", MinimumLongitude);
      queuedObject.Add("MaximumLongitude", MaximumLongitude);
      queuedObject.Add("TileName", TileName);
      queuedObject.Add("TileX", TileX);
      queuedObject.Add("TileY", TileY);
      queuedObject.Add("ZoomLevel", ZoomLevel);
      queuedObject.Add("TileData", TileData);
      queuedObject.Add("TileSetGuid", TileSetGuid);
      return queuedObject;
    }

    /// <summary>
    /// Reads each key with the getter that matches the type it was written with: double for
    /// coordinates, int for grid values, bytes for TileData.
    /// </summary>
    public override void LoadFromQueuedObject(QueuedObject _queuedObject)
    {
      base.LoadFromQueuedObject(_queuedObject);
      CenterLatitude = _queuedObject.GetDouble("CenterLatitude");
      CenterLongitude = _queuedObject.GetDouble("CenterLongitude");
      MinimumLatitude = _queuedObject.GetDouble("MinimumLatitude");
      MaximumLatitude = _queuedObject.GetDouble("MaximumLatitude");
      MinimumLongitude = _queuedObject.GetDouble("MinimumLongitude");
      MaximumLongitude = _queuedObject.GetDouble("MaximumLongitude");
      TileName = _queuedObject.GetString("TileName");
      TileX = _queuedObject.GetInt("TileX");
      TileY = _queuedObject.GetInt("TileY");
      ZoomLevel = _queuedObject.GetInt("ZoomLevel");
      TileData = _queuedObject.GetByteArray("TileData");
      TileSetGuid = _queuedObject.GetGuid("TileSetGuid");
    }

    #endregion IQueueSerializable Members
  }
}
