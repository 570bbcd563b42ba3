/*
 * Records one signal reading linked to a tower by CellTowerGuid, and extends AbstractObject's
 * queue conversion with the sample's own fields.
 */
using System;
using NorreRex.Interfaces;
using System.Xml.Serialization;

namespace NorreRex.Objects
{
	[Serializable]
	[XmlRootAttribute(Namespace = "http://biome.example/")]
	public class CellTowerSample : AbstractObject
	{
		public Guid CellTowerGuid { get; set; }
		public DateTime SampleDateTime { get; set; }
		public Position Position { get; set; }
		public double SignalStrength { get; set; }
		#region IQueueSerializable Members

		public override QueuedObject GetQueuedObject()
		{
			// SetTypeName runs after the base call so that the recorded type is this runtime type.
			QueuedObject r = base.GetQueuedObject();
			r.SetTypeName(GetType());

			// add all CellTowerSamples properties to the queueable object here.
			r.Add("CellTowerGuid", CellTowerGuid);
			r.Add("SampleDateTime", SampleDateTime);
			// The cast selects the Add overload that takes IQueueSerializable.
			r.Add("Position", (IQueueSerializable)Position);
			r.Add("SignalStrength", SignalStrength);

			return r;
		}

		public override void LoadFromQueuedObject(QueuedObject _queuedObject)
		{
			// Base fields are restored before the sample's own.
			base.LoadFromQueuedObject(_queuedObject);

			CellTowerGuid = _queuedObject.GetGuid("CellTowerGuid");
			SampleDateTime = _queuedObject.GetDate("SampleDateTime");
			SignalStrength = _queuedObject.GetDouble("SignalStrength");
		}

		#endregion
	}
}
