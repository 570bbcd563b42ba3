using System;
using NorreRex.Helpers;
using NorreRex.Exceptions;
using NorreRex.Controllers;
using System.Xml.Serialization;
using NorreRex.Objects.Constants;

namespace NorreRex.Objects
{
    /// <summary>
    /// Sets the document status
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://melvedex.com/")]
    public class StatusAction : AbstractAction
    {
        /// <summary>
        /// The status to set on the document.
        /// </summary>
        public Status Status { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public StatusAction()
            : base()
        {
            // The status is applied outside DoAction.
            SupportsDoAction = false;
        }

        /// <summary>
        /// Returns a QueuedObject representation of this instance.
        /// </summary>
        /// <returns></returns>
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            qo.SetTypeName(this.GetType());
            qo.Add("Status", this.Status);
            return qo;
        }

        /// <summary>
        /// Populates this instance with data contained in a QueuedObject
        /// </summary>
        /// <param name="_queuedObject"></param>
        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            // The status is read back as an enum, so renaming or removing a Status value breaks
            // reading of queued objects that still hold it.
            this.Status = _queuedObject.GetEnum<Status>("Status");
        }
    }
}
