/*
 * Password record linked to one system user through SystemUserGuid, which is saved to and loaded
 * from a QueuedObject under that key, next to the AbstractPassword fields.
 */
using System;

namespace NorreRex.Objects
{
  [Serializable]
  public class SystemUserPassword : AbstractPassword
  {
    public Guid SystemUserGuid { get; set; }

    #region IQueueSerializable Members

    public override QueuedObject GetQueuedObject()
    {
      QueuedObject queuedObject = base.GetQueuedObject();
      queuedObject.SetTypeName(GetType());
      queuedObject.Add("SystemUserGuid", SystemUserGuid);
      return queuedObject;
    }

    public override void LoadFromQueuedObject(QueuedObject queuedObject)
    {
      base.LoadFromQueuedObject(queuedObject);
      SystemUserGuid = queuedObject.GetGuid("SystemUserGuid");
    }

    #endregion IQueueSerializable Members
  }
}
