using System;

namespace NorreRex.Objects
{
    /// <summary>
    /// A named kind of object known to the system (BiomeObjectTypeID.ObjectType).
    /// </summary>
    [Serializable]
    public class ObjectType : AbstractNamedObject
    {
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = base.GetQueuedObject();
            queuedObject.SetTypeName(GetType());
            return queuedObject;
        }
    }
}
