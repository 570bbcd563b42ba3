/*
 * Adds GetDeepQueuedObject to queue serialization as a second QueuedObject producer.
 */
using NorreRex.Objects;

namespace NorreRex.Interfaces
{
    public interface IDeepQueueSerializable: IQueueSerializable
    {
        QueuedObject GetDeepQueuedObject();

    }
}
