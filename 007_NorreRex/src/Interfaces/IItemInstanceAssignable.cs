/*
 * Adds item instance assignments and a DisableA2E flag to queue-serializable objects.
 */
using NorreRex.Objects;

namespace NorreRex.Interfaces
{
    public interface IItemInstanceAssignable : IQueueSerializable
    {
        BiomeDictionary<ItemInstanceAssignment> ItemInstanceAssignments { get; set; }
        bool DisableA2E { get; set; }
    }
}
