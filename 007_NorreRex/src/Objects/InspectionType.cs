using System.Linq;

using NorreRex.Helpers;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// Represents a collection of QuestionTypes that as a group may
    /// be performed as a collection of repetitive questions.  This 
    /// defines the format and validation of an inspection.
    /// </summary>
    public class InspectionType : AbstractDocumentType,
        IDocumentType,
        IQuestionTypeContainer,
        IBiomeCopy<InspectionType>
    {
        #region Constructors
        /// <summary>
        /// Generic Constructor for InspectionType.
        /// </summary>
        public InspectionType()
            : base()
        {
        }

        /// <summary>
        /// Copy Constructor for InspectionType that takes an InspectionType as its source
        /// parameter.
        /// </summary>
        /// <param name="_source">InspectionType to copy from.</param>
        public InspectionType(InspectionType _source)
            : base(_source)
        {
        }
        #endregion Constructors

        #region IQueueSerializable interface
        /// <summary>
        /// Returns the queued object version of this InspectionType class.
        /// </summary>
        /// <returns>QueuedObject -- Queued version of InspectionType object.</returns>
        public override QueuedObject GetQueuedObject()
        {
            // The base class writes the shared document-type fields; SetTypeName then overrides
            // the stored type name so the record reloads as an InspectionType rather than the base
            // type.
            QueuedObject _queuedObject = base.GetQueuedObject();
            _queuedObject.SetTypeName(this.GetType());
            return _queuedObject;
        }

        /// <summary>
        /// Populates this InspectionType class based on its queued version.
        /// </summary>
        /// <param name="_queuedObject">QueuedObject -- Queued version of InspectionType object.</param>
        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            // No fields of its own are stored, so loading is left entirely to the base class.
            base.LoadFromQueuedObject(_queuedObject);
        }
        #endregion IQueueSerializable interface

        #region IBiomeCopy Interface
        /// <summary>
        /// Copies by writing this object to its queued form and reading it back, so only fields
        /// that round-trip through GetQueuedObject survive the copy.
        /// </summary>
        public InspectionType Copy()
        {
            return QueuedObjectHelper.CopyObject<InspectionType>(this);
        }
        #endregion IBiomeCopy Interface
    }
}
