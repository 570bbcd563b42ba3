/*
 * Describes a document type. It extends IDocumentTypeGroup as well as the question-type container,
 * so every document type can also hold child groups and child document types. Its own members add
 * document flows, push-pin blob pointers, geospatial and mobility types, and a reporting name. It
 * also carries display and indexing flags.
 */
using System;
using System.Collections.Generic;
using NorreRex.Enums;
using NorreRex.Objects;

namespace NorreRex.Interfaces
{
    public interface IDocumentType: IQuestionTypeContainer, IBiomeObject, IHasParent, IDocumentTypeGroup, INamedObject, IHeavyQueuedSerializable, IBonIdentified, IKeyedIdentifier
    {
        System.Guid? ToggleQuestionType { get; set; }
        System.Collections.Generic.List<DocumentFlow> DocumentFlows { get; set; }
        BlobPointerDictionary PushPinBlobPointers { get; set; }

        GeospatialTypes GeospatialType { get; set; }
        bool IsColocated { get; set; }

        MobilityTypes MobilityType { get; set; }

        string ReportingName { get; set; }

        bool HidePositionUI { get; set; }
        bool ServerIndexed { get; set; }
        bool AllowReferencePrimaryImage { get; set; }
        string ChildSortExpression { get; set; }
        bool IsPublic { get;set; }
    }
}
