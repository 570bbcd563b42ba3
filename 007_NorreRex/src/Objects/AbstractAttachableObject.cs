/*
 * Adds a collection of blob pointers to a tracked object and carries it through the queued form
 * under the BlobPointers key.
 */
using System;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// A tracked object that carries attachments (images, files) as blob pointers.
    /// </summary>
    [Serializable]
    public abstract class AbstractAttachableObject : AbstractTrackedObject, IAttachableObject
    {
        protected AbstractAttachableObject()
            : base()
        {
            // Starts empty rather than null, so attachments can be added at once.
            BlobPointers = new BlobPointerDictionary();
        }

        public BlobPointerDictionary BlobPointers { get; set; }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = base.GetQueuedObject();
            queuedObject.AddDictionary("BlobPointers", BlobPointers);
            return queuedObject;
        }

        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            // Without the key the current collection is kept; on a new instance that is the empty
            // one from the constructor.
            if (_queuedObject.ContainsKey("BlobPointers"))
            {
                BlobPointers = _queuedObject.GetBlobPointerDictionary("BlobPointers");
            }
        }
    }
}
