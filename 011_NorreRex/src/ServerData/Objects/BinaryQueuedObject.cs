/*
 * Wraps an object's queued form as a serializable byte array: GetBinaryQueuedObject asks the
 * IQueueSerializable for its QueuedObject and stores SerializeToBytes(true) in Data, the class's
 * only state.
 */
using System;
using NorreRex.Interfaces;
using NorreRex.Objects;

namespace NorreRex.ServerData.Objects
{
    [Serializable]
    [Obsolete]
    public class BinaryQueuedObject
    {
        public byte[] Data { get; set; }

        public static BinaryQueuedObject GetBinaryQueuedObject(IQueueSerializable _queueSerializable)
        {
            QueuedObject queuedObject = _queueSerializable.GetQueuedObject();
            BinaryQueuedObject retVal = new BinaryQueuedObject()
            {
                Data = queuedObject.SerializeToBytes(true)
            };

            return retVal;
        }
    }
}
