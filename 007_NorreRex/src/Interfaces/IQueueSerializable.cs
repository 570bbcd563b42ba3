/*
 * Converts an object to a QueuedObject and loads it back from one.
 */
using NorreRex.Objects;

namespace NorreRex.Interfaces
{
    public interface IQueueSerializable
    {
        NorreRex.Objects.QueuedObject GetQueuedObject();

        void LoadFromQueuedObject(QueuedObject queuedObject);
    }
}
