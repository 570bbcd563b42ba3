using System;
using System.Text;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// An AbstractTrackedObject keeps track of created and last modified information.
    /// This includes dates and users.
    /// </summary>
    [Serializable]
    public abstract class AbstractTrackedObject : AbstractObject, ITrackedObject
    {
        /// <summary>
        /// Constructor
        /// </summary>
        protected AbstractTrackedObject()
            : base()
        {
            // Creator and modifier start as Guid.Empty, so an empty Guid here means no user has
            // been recorded yet.
            CreatedBySystemUserGuid = Guid.Empty;
            // Both timestamps come from the same construction, so a fresh instance has created and
            // modified times only ticks apart, both in UTC.
            CreatedDateTime = DateTime.UtcNow;

            LastModifiedBySystemUserGuid = Guid.Empty;
            LastModifiedDateTime = DateTime.UtcNow;

            // Null device ids mean the object was not stamped by any device.
            CreatedByDeviceId = null;
            LastModifiedByDeviceId = null;
        }

        /// <summary>
        /// DateTime the object was created.
        /// </summary>
        public System.DateTime CreatedDateTime { get; set; }

        /// <summary>
        /// DateTime the last time the object was modified.
        /// </summary>
        public System.DateTime LastModifiedDateTime { get; set; }

        /// <summary>
        /// GUID of the SystemUser which created the object.
        /// </summary>
        public System.Guid CreatedBySystemUserGuid { get; set; }

        /// <summary>
        /// GUID of the SystemUser which last modified the object.
        /// </summary>
        public System.Guid LastModifiedBySystemUserGuid { get; set; }

        /// <summary>
        /// Device Id of the device which created the object
        /// </summary>
        public string CreatedByDeviceId { get; set; }

        /// <summary>
        /// Device Id of the device which last modified the object
        /// </summary>
        public string LastModifiedByDeviceId { get; set; }

        /// <summary>
        /// Returns a QueuedObject representation of this instance.
        /// </summary>
        /// <returns></returns>
        public override QueuedObject GetQueuedObject()
        {
            // The base entries come first, and each key name here must match the one read back in
            // LoadFromQueuedObject.
            QueuedObject qo = base.GetQueuedObject();
            qo.Add("CreatedDateTime", CreatedDateTime);
            qo.Add("LastModifiedDateTime", LastModifiedDateTime);
            qo.Add("CreatedBySystemUserGuid", CreatedBySystemUserGuid);
            qo.Add("LastModifiedBySystemUserGuid", LastModifiedBySystemUserGuid);
            qo.Add("CreatedByDeviceId", CreatedByDeviceId);
            qo.Add("LastModifiedByDeviceId", LastModifiedByDeviceId);
            return qo;
        }

        /// <summary>
        /// Populates this instance with data contained in a QueuedObject
        /// </summary>
        /// <param name="queuedObject"></param>
        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            // The base is loaded first, so these tracked fields overwrite any entry of the same
            // name that the base may have set.
            base.LoadFromQueuedObject(queuedObject);
            this.CreatedDateTime = queuedObject.GetDate("CreatedDateTime");
            this.LastModifiedDateTime = queuedObject.GetDate("LastModifiedDateTime");
            this.CreatedBySystemUserGuid = queuedObject.GetGuid("CreatedBySystemUserGuid");
            this.LastModifiedBySystemUserGuid = queuedObject.GetGuid("LastModifiedBySystemUserGuid");
            this.CreatedByDeviceId = queuedObject.GetString("CreatedByDeviceId");
            this.LastModifiedByDeviceId = queuedObject.GetString("LastModifiedByDeviceId");
        }
    }
}
