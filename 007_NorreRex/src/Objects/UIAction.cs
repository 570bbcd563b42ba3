using System;
using NorreRex.Helpers;
using NorreRex.Interfaces.Actions;
using NorreRex.Exceptions;
using NorreRex.Controllers;

namespace NorreRex.Objects
{
    /// <summary>
    /// Provides the skeleton for actions affecting a UI.
    /// </summary>
    [Serializable]
    public class UIAction : AbstractAction
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UIAction()
            : base()
        {
            // UI actions do not run through DoAction by default; subclasses that do work set this
            // to true.
            SupportsDoAction = false;
        }

        /// <summary>
        /// Returns a QueuedObject representation of this instance.
        /// </summary>
        /// <returns></returns>
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            // The runtime type is recorded again, so subclasses rebuild as themselves.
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
