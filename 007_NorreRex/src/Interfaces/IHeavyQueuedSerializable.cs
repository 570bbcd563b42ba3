/*
 * Separate writes two QueuedObjects through ref parameters, and Merge takes a heavy one back.
 */
using NorreRex.Objects;

namespace NorreRex.Interfaces
{
    public interface IHeavyQueuedSerializable
    {
        void Merge(QueuedObject _heavyQObject);
        void Separate(ref QueuedObject _queuedObject, ref QueuedObject _heavyQObject);
        bool IsPartialyLoaded { get; set; }
    }
}
