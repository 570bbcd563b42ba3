/*
 * Tile request that adds a tile name, written as an XML attribute instead of a child element.
 */
using System;
using System.Xml.Serialization;

namespace NorreRex.Objects
{
  [Serializable]
  [XmlRoot(Namespace = "http://melvedex.com/")]
  public class TileRequest : AbstractTileRequest
  {
    [XmlAttribute]
    public string TileName
    {
      get;
      set;
    }
  }
}
