using System;

namespace NorreRex.Objects
{
    /// <summary>
    /// A named outside system that objects are exchanged with
    /// (BiomeObjectTypeID.ExternalEndpointProvider).
    /// </summary>
    [Serializable]
    public class ExternalEndpointProvider : AbstractNamedObject
    {
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = base.GetQueuedObject();
            queuedObject.SetTypeName(GetType());
            return queuedObject;
        }
    }
}
