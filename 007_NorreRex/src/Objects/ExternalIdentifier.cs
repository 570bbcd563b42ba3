using System;

namespace NorreRex.Objects
{
    /// <summary>
    /// The identifier an object has in an outside system (BiomeObjectTypeID.ExternalIdentifier).
    /// </summary>
    [Serializable]
    public class ExternalIdentifier : AbstractObject
    {
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = base.GetQueuedObject();
            queuedObject.SetTypeName(GetType());
            return queuedObject;
        }
    }
}
