using System;
using NorreRex.Helpers;
using NorreRex.Exceptions;
using NorreRex.Controllers;
using System.Xml.Serialization;

namespace NorreRex.Objects
{
    /// <summary>
    /// Saves a document to the database
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://melvedex.com/")]
    public class SaveAction : AbstractAction
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SaveAction()
            : base()
        {
            // The save itself is handled outside DoAction.
            SupportsDoAction = false;
        }

        /// <summary>
        /// Returns a QueuedObject representation of this instance.
        /// </summary>
        /// <returns></returns>
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            // Only the type name is added, so a save action round-trips through its base fields
            // alone.
            qo.SetTypeName(this.GetType());
            return qo;
        }

        /// <summary>
        /// Populates this instance with data contained in a QueuedObject
        /// </summary>
        /// <param name="_queuedObject"></param>
        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
        }
    }
}
