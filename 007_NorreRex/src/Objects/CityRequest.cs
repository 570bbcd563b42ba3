/*
 * Carries a city request as XML attributes: country, state and city, centred on a latitude and
 * longitude with a radius. It converts these location fields to and from a QueuedObject on top of
 * AbstractRequest.
 */
using System;
using System.Xml.Serialization;

namespace NorreRex.Objects
{
	[Serializable()]
	[XmlRootAttribute(Namespace = "http://biome.example/")]
	public class CityRequest : AbstractRequest
	{
		[XmlAttribute]
		public bool RunExtract { get; set; }
		[XmlAttribute]
		public bool ZipExtract { get; set; }
		[XmlAttribute]
		public string Country { get; set; }
		[XmlAttribute]
		public string State { get; set; }
		[XmlAttribute]
		public string City { get; set; }
		[XmlAttribute]
		public double CenterLatitude { get; set; }
		[XmlAttribute]
		public double CenterLongitude { get; set; }
		[XmlAttribute]
		public double Radius { get; set; }

		public override QueuedObject GetQueuedObject()
		{
			// Base request fields go first, then this type's name and the location values under
			// keys matched in LoadFromQueuedObject.
			QueuedObject r = base.GetQueuedObject();
			r.SetTypeName(GetType());
			r.Add("Country", Country);
			r.Add("State", State);
			r.Add("City", City);
			r.Add("CenterLatitude", CenterLatitude);
			r.Add("CenterLongitude", CenterLongitude);
			r.Add("Radius", Radius);
			return r;
		}

		public override void LoadFromQueuedObject(QueuedObject _queuedObject)
		{
			// After the base request is restored, the same six keys are read back.
			base.LoadFromQueuedObject(_queuedObject);
			Country = _queuedObject.GetString("Country");
			State = _queuedObject.GetString("State");
			City = _queuedObject.GetString("City");
			CenterLatitude = _queuedObject.GetDouble("CenterLatitude");
			CenterLongitude = _queuedObject.GetDouble("CenterLongitude");
			Radius = _queuedObject.GetDouble("Radius");

		}
	}
}
