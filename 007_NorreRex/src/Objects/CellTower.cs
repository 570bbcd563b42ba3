/*
 * Describes a cell tower as XML-serializable properties: its network identifiers, signal strength,
 * range, timestamps, Position and a sample count, with no behaviour beyond AbstractObject.
 */
using System;
using System.Xml.Serialization;

namespace NorreRex.Objects
{
	[Serializable()]
	[XmlRootAttribute(Namespace = "http://biome.example/")]
	public class CellTower : AbstractObject
	{
		public int TowerID { get; set; }
		public int LocationAreaCode { get; set; }
		public int MobileCountryCode { get; set; }
		public int MobileNetworkCode { get; set; }
		public int SignalStrength { get; set; }
		public int CellID { get; set; }
		public double Range { get; set; }
		public DateTime CreatedAt { get; set; }
		public DateTime UpdatedAt { get; set; }
		public Position Position { get; set; }

		public int NumberOfSamples { get; set; }
	}
}
