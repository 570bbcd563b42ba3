/*
 * Describes a document type group that holds child groups and child document types, a nullable
 * parent type ID and a child type flag. It also carries naming, ordering, tracking and deep
 * serialization.
 */
using NorreRex.Enums;
using NorreRex.Objects;
using NorreRex.Objects.Constants;

namespace NorreRex.Interfaces
{
    public interface IDocumentTypeGroup: INamedObject, IBiomeObject, IDeepQueueSerializable, ISequenceObject, ITrackedObject, IActive, IHasParent
    {
        BiomeObjectTypeID? ParentObjectTypeID { get; set; }
        BiomeDictionary<IDocumentTypeGroup> ChildDocumentGroups { get; set; }
        BiomeDictionary<IDocumentType>      ChildDocumentTypes { get; set; } 
        BiomeObjectTypeFlags ChildObjectFlag { get; set; }
    }
}
