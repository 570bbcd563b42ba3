/*
 * Session record for a remote client, holding ids, expiry and last-access times, device and
 * version details, an activity counter and an impersonation flag. GetQueuedObject writes these as
 * named entries after the base AbstractTrackedObject fields. LoadFromQueuedObject reads them back
 * and copes with payloads that lack some keys: it falls back to a second key name for the keyset
 * guid and keeps current values for absent optional entries.
 */
using System;
using NorreRex.Interfaces;
using NorreRex.Managers;
using System.Text;

namespace NorreRex.Objects
{
	public class RemoteSession : AbstractTrackedObject
	{

		
		public Guid KeysetGuid { get; set; }
		public Guid PartyGuid { get; set; }
		public Guid SystemUserGuid { get; set; }

		public DateTime ExpirationDateTime { get; set; }

		public DateTime LastAccessDateTime { get; set; }

		public Guid ApplicationGuid { get; set; }

		public string DeviceID { get; set; }

		public int ActivityCount { get; set; }
		
		public string LastIPAddress { get; set; }

		public string VersionNumber { get; set; }

        public string DeviceDescription { get; set; }

		public string OSVersion {get; set;}

        public bool Impersonating { get; set; }

		#region IQueueSerializable implementation
		public override QueuedObject GetQueuedObject ()
		{
			QueuedObject _queuedObject = base.GetQueuedObject();

			// This runs after base.GetQueuedObject, so the type name set there is replaced by this
			// class's runtime type.
			_queuedObject.SetTypeName(this.GetType());

			_queuedObject.Add("KeysetGuid", KeysetGuid);
			_queuedObject.Add("PartyGuid", PartyGuid);
			_queuedObject.Add("SystemUserGuid", SystemUserGuid);
			_queuedObject.Add("ExpirationDateTime", ExpirationDateTime);
			_queuedObject.Add("LastAccessDateTime", LastAccessDateTime);
			_queuedObject.Add("DeviceID", DeviceID);
			_queuedObject.Add("ActivityCount", ActivityCount);
			_queuedObject.Add("LastIPAddress", LastIPAddress);
			_queuedObject.Add("VersionNumber", VersionNumber);
			_queuedObject.Add("ApplicationGuid", ApplicationGuid);
            _queuedObject.Add("DeviceDescription", DeviceDescription);
			_queuedObject.Add("OSVersion", OSVersion);
            _queuedObject.Add("Impersonating", Impersonating);
			return _queuedObject;
		}

		public override void LoadFromQueuedObject (QueuedObject _queuedObject)
		{
			base.LoadFromQueuedObject(_queuedObject);
			
			// A payload carrying ClientGuid supplies KeysetGuid from that key, even if a
			// KeysetGuid entry also exists. GetQueuedObject itself writes only KeysetGuid.
			if (_queuedObject.ContainsKey("ClientGuid"))
			{
				this.KeysetGuid = _queuedObject.GetGuid("ClientGuid");
			}
			else
			{
				this.KeysetGuid = _queuedObject.GetGuid("KeysetGuid");
			}
			
			this.PartyGuid = _queuedObject.GetGuid("PartyGuid");
			this.SystemUserGuid = _queuedObject.GetGuid("SystemUserGuid");
			this.ExpirationDateTime = _queuedObject.GetDate("ExpirationDateTime");
			this.LastAccessDateTime = _queuedObject.GetDate("LastAccessDateTime");			
			this.DeviceID = _queuedObject.GetString("DeviceID");
			this.ActivityCount = _queuedObject.GetInt("ActivityCount");
			this.LastIPAddress = _queuedObject.GetString("LastIPAddress");
			// VersionNumber and ApplicationGuid are read only when present. Otherwise these
			// properties keep whatever value they had before loading.
			if (_queuedObject.ContainsKey("VersionNumber"))
			{
				this.VersionNumber = _queuedObject.GetString("VersionNumber");
			}
            if (_queuedObject.ContainsKey("ApplicationGuid"))
            {
                this.ApplicationGuid = _queuedObject.GetGuid("ApplicationGuid");
            }
            this.DeviceDescription = _queuedObject.GetString("DeviceDescription");
			this.OSVersion = _queuedObject.GetString("OSVersion");
            // Passes false as the fallback for a missing Impersonating entry.
            this.Impersonating = _queuedObject.GetBool("Impersonating", false);
		}
		#endregion


	}

}
