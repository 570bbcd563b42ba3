/*
 * Holds a password plus creator and last-modifier user Guids, timestamps and device ids on top of
 * AbstractObject. It writes these fields to a QueuedObject after the base keys and reads them back
 * after the base has handled versioning and the common fields.
 */
using System;
using System.Text;
using NorreRex.Objects;
using NorreRex.Interfaces;
using NorreRex.Exceptions;

namespace NorreRex.Objects
{
    [Serializable]
    public class AbstractPassword:AbstractObject, ITrackedObject
    {
        #region ITrackedObject Members

        public string Password { get; set; }

        #endregion

        #region ITrackedObject Members

        public Guid CreatedBySystemUserGuid { get; set; }

        public DateTime CreatedDateTime { get; set; }

        public Guid LastModifiedBySystemUserGuid { get; set; }

        public DateTime LastModifiedDateTime { get; set; }

        public string CreatedByDeviceId { get; set; }

        public string LastModifiedByDeviceId { get; set; }

        #endregion

        #region AbstractObject Overrides
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject queueObject = base.GetQueuedObject();

            // Stamps the runtime type, so a subclass instance is recorded under its own type name
            // rather than this one.
            queueObject.SetTypeName(this.GetType());

            queueObject.Add("Password", Password);
            queueObject.Add("CreatedBySystemUserGuid", CreatedBySystemUserGuid);
            queueObject.Add("CreatedDateTime", CreatedDateTime);
            queueObject.Add("LastModifiedBySystemUserGuid", LastModifiedBySystemUserGuid);
            queueObject.Add("LastModifiedDateTime", LastModifiedDateTime);
            queueObject.Add("LastModifiedByDeviceId", LastModifiedByDeviceId);
            queueObject.Add("CreatedByDeviceId", CreatedByDeviceId);

            return queueObject;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            // Base runs first so version migration and the shared keys are applied before these
            // fields are read.
            base.LoadFromQueuedObject(queuedObject);

            // These reads have no ContainsKey checks, unlike the optional keys in the base class.
            Password = queuedObject.GetString("Password");
            CreatedBySystemUserGuid = queuedObject.GetGuid("CreatedBySystemUserGuid");
            CreatedDateTime = queuedObject.GetDate("CreatedDateTime");
            LastModifiedBySystemUserGuid = queuedObject.GetGuid("LastModifiedBySystemUserGuid");
            LastModifiedDateTime = queuedObject.GetDate("LastModifiedDateTime");
            LastModifiedByDeviceId = queuedObject.GetString("LastModifiedByDeviceId");
            CreatedByDeviceId = queuedObject.GetString("CreatedByDeviceId");
        }
        #endregion //AbstractObject Overrides


    }
}
