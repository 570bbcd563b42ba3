using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using NorreRex.Exceptions;
using NorreRex.Helpers;
using NorreRex.Controllers;

namespace NorreRex.Objects
{
    /// <summary>
    /// Copy a question from a parent document to a child document.  A document is a parent document if it
    /// is part of the chain of ancestors.  Ancestors are determined by a document link.
    /// </summary>
    [Serializable]
    public class PullFromParentAction : AbstractAction
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PullFromParentAction()
            : base()
        {
            // The copy from the parent is done outside DoAction, so DoAction is not run for this
            // action.
            SupportsDoAction = false;
            // A deep copy is the default, both here and when reading a queued object.
            this.DeepCopy = true;
        }

        /// <summary>
        /// The GUID of the document type for the answer being requested.
        /// </summary>
        public Guid SourceDocumentTypeGuid { get; set; }

        /// <summary>
        /// The GUID of the question for the answer being requested.
        /// </summary>
        public Guid SourceQuestionTypeGuid { get; set; }

        /// <summary>
        /// The GUIDs of the destination questions.
        /// </summary>
        public List<Guid> DestQuestionTypeGuids { get; set; }

        /// <summary>
        /// Indicates whether the question is deep copied.  Default is true.
        /// </summary>
        public bool DeepCopy { get; set; }

        /// <summary>
        /// Returns a QueuedObject representation of this instance.
        /// </summary>
        /// <returns></returns>
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            qo.SetTypeName(this.GetType());
            qo.Add("SourceDocumentTypeGuid", this.SourceDocumentTypeGuid);
            qo.Add("SourceQuestionTypeGuid", this.SourceQuestionTypeGuid);
            // DestQuestionTypeGuids is never set in the constructor, so it may be queued as null.
            qo.AddList<Guid>("DestQuestionTypeGuids", this.DestQuestionTypeGuids);
            qo.Add("DeepCopy", this.DeepCopy);
            return qo;
        }

        /// <summary>
        /// Populates this instance with data contained in a QueuedObject
        /// </summary>
        /// <param name="_queuedObject"></param>
        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            this.SourceDocumentTypeGuid = _queuedObject.GetGuid("SourceDocumentTypeGuid");
            this.SourceQuestionTypeGuid = _queuedObject.GetGuid("SourceQuestionTypeGuid");
            this.DestQuestionTypeGuids = _queuedObject.GetList<Guid>("DestQuestionTypeGuids");
            // If the key is missing from the queued object, it reads as true, which matches the
            // constructor default.
            this.DeepCopy = _queuedObject.GetBool("DeepCopy", true);
        }
    }
}
