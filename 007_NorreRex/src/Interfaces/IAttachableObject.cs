/*
 * Contract for objects that carry a settable set of blob pointers.
 */
using NorreRex.Objects;
using NorreRex.Enums;

namespace NorreRex.Interfaces
{
    public interface IAttachableObject
    {
        BlobPointerDictionary BlobPointers { get; set; }
    }
}
