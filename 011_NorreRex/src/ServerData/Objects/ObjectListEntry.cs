using System;
using NorreRex.Objects;

namespace NorreRex.ServerData.Objects
{
    /// <summary>
    /// Light entry of an object list: the object's Guid, name, description and active flag, without
    /// its payload.
    /// </summary>
    [Serializable]
    public class ObjectListEntry : AbstractObject
    {
        public string Name { get; set; }
        public string Description { get; set; }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = base.GetQueuedObject();
            queuedObject.SetTypeName(GetType());
            queuedObject.Add("Name", Name);
            queuedObject.Add("Description", Description);
            return queuedObject;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            Name = queuedObject.GetString("Name");
            Description = queuedObject.GetString("Description");
        }
    }
}
