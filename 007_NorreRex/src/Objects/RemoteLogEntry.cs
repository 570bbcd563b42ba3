/*
 * Log message from a device, holding who sent it, the device and server timestamps and the text.
 * It extends AbstractObject and adds six keyed entries on top of the base ones when converted to
 * or from a QueuedObject.
 */
using System;
using NorreRex.Interfaces;
using System.Text;

namespace NorreRex.Objects
{
	[Serializable]
	public class RemoteLogEntry : AbstractObject
	{
		public RemoteLogEntry ()
		{
		}

		public RemoteLogEntry(Guid systemUserGuid, DateTime deviceDateTime, string message)
		{
			// Each entry built with this constructor gets a fresh Guid. PartyGuid, DeviceID and
			// ServerDateTimeStamp keep their defaults (Guid.Empty, null and DateTime.MinValue)
			// until they are set.
			this.Guid = System.Guid.NewGuid();
			this.SystemUserGuid = systemUserGuid;
			this.DeviceDateTimeStamp = deviceDateTime;
			this.Message = message;
		}

		public Guid PartyGuid { get; set; }
		public Guid SystemUserGuid { get; set; }
		public string DeviceID { get; set; }
		public DateTime DeviceDateTimeStamp { get; set; }
		public DateTime ServerDateTimeStamp { get ; set; }
		public string Message { get; set; }


		#region IQueueSerializable implementation

		public override NorreRex.Objects.QueuedObject GetQueuedObject ()
		{
			NorreRex.Objects.QueuedObject _queuedObject = base.GetQueuedObject();

			_queuedObject.SetTypeName(this.GetType());

			_queuedObject.Add("PartyGuid", this.PartyGuid);
			_queuedObject.Add("SystemUserGuid", this.SystemUserGuid);
			_queuedObject.Add("DeviceID", this.DeviceID);
			_queuedObject.Add("DeviceDateTimeStamp", this.DeviceDateTimeStamp);
			_queuedObject.Add("ServerDateTimeStamp", this.ServerDateTimeStamp);
			_queuedObject.Add("Message", this.Message);

			return _queuedObject;
		}

		public override void LoadFromQueuedObject (NorreRex.Objects.QueuedObject _queuedObject)
		{
			// Base fields are read first, matching the order in which GetQueuedObject adds them.
			base.LoadFromQueuedObject(_queuedObject);

			PartyGuid = _queuedObject.GetGuid("PartyGuid");
			SystemUserGuid = _queuedObject.GetGuid("SystemUserGuid");
			DeviceID = _queuedObject.GetString("DeviceID");
			DeviceDateTimeStamp = _queuedObject.GetDate("DeviceDateTimeStamp");
			ServerDateTimeStamp = _queuedObject.GetDate("ServerDateTimeStamp");
			Message = _queuedObject.GetString("Message");
		}

		#endregion
	}
}
