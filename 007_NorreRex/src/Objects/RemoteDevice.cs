/*
 * Device record built on AbstractObject that adds a device id and a party guid to the base fields
 * when converted to or from a QueuedObject.
 */
using System;
using NorreRex.Interfaces;
using System.Text;

namespace NorreRex.Objects
{
	[Serializable]
	public class RemoteDevice : AbstractObject
	{
		public string DeviceID { get; set; }
		public Guid PartyGuid { get; set; }
		
		public RemoteDevice ()
		{
		}

		#region IQueueSerializable implementation
		public override QueuedObject GetQueuedObject ()
		{
			QueuedObject _queuedObject = base.GetQueuedObject();
			// This runs after the base has filled in its entries, so the stored type name reflects
			// this runtime type.
			_queuedObject.SetTypeName (this.GetType ());

			_queuedObject.Add("DeviceID", this.DeviceID);
			_queuedObject.Add("PartyGuid", this.PartyGuid);

			return _queuedObject;
		}
		
		public override void LoadFromQueuedObject (QueuedObject _queuedObject)
		{
			base.LoadFromQueuedObject(_queuedObject);
			DeviceID = _queuedObject.GetString("DeviceID");
			PartyGuid = _queuedObject.GetGuid("PartyGuid");
		}
		#endregion

	}
}
