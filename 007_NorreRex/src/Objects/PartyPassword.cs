using System;

namespace NorreRex.Objects
{
  /// <summary>
  /// The cache password of a party (the key its cached and archived data are encrypted with).
  /// </summary>
  [Serializable]
  public class PartyPassword : AbstractPassword
  {
    public Guid PartyGuid { get; set; }

    #region IQueueSerializable Members

    public override QueuedObject GetQueuedObject()
    {
      QueuedObject queuedObject = base.GetQueuedObject();
      queuedObject.SetTypeName(GetType());
      queuedObject.Add("PartyGuid", PartyGuid);
      return queuedObject;
    }

    public override void LoadFromQueuedObject(QueuedObject queuedObject)
    {
      base.LoadFromQueuedObject(queuedObject);
      PartyGuid = queuedObject.GetGuid("PartyGuid");
    }

    #endregion IQueueSerializable Members
  }
}
