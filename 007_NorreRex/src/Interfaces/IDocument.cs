/*
 * Contract for a filled-in document, combining the question container, queue serialization,
 * tracking, location, attachment and identifier contracts with the document's own state. Start and
 * end times and positions are kept twice: once for the document as a whole and once for its
 * current version.
 */
using System;
using NorreRex.Objects;
using NorreRex.Objects.Constants;

namespace NorreRex.Interfaces
{
    /// <summary>
    /// A filled-in document (item, inspection or form): its questions, where and when it was
    /// filled in, its version and the party it belongs to.
    /// </summary>
    public interface IDocument : IQuestionContainer, IQueueSerializable, ITrackedObject, ISpatiallyLocated, IAttachableObject, IBonIdentified
    {
        string TypeName { get; set; }
        Status Status { get; set; }
        Guid PartyGuid { get; set; }
        Guid RootPartyGuid { get; set; }
        Guid SystemUserGuid { get; set; }
        DateTime StartDateTime { get; set; }
        DateTime EndDateTime { get; set; }
        Position StartPosition { get; set; }
        Position EndPosition { get; set; }
        int VersionNumber { get; set; }
        DateTime VersionStartTime { get; set; }
        DateTime VersionEndTime { get; set; }
        Position VersionStartPosition { get; set; }
        Position VersionEndPosition { get; set; }
        Guid? SourceDocumentGuid { get; set; }
        /// <summary>
        /// Child documents are themselves IDocument, so documents can nest.
        /// </summary>
        BiomeDictionary<IDocument> ChildDocuments { get; set; }
        bool IsPartialyLoaded { get; set; }
        Guid? CurrentQuestionTypeGuid { get; set; }
        Guid? CurrentCulDeSacQuestionTypeGuid { get; set; }
        bool IncrementalPerist { get; set; }
        bool Active { get; set; }
        UInt64 RowVersion { get; set; }

        /// <summary>
        /// AbstractDocument implements this by indexing Questions on each question's
        /// QuestionTypeGuid.
        /// </summary>
        void IndexQuestionsByQuestionType();
    }
}
