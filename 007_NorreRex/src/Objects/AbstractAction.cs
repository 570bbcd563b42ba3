using System;
using System.Xml.Serialization;
using NorreRex.Interfaces.Actions;
using NorreRex.Helpers;
using NorreRex.Exceptions;
using NorreRex.Controllers;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// Provides the skeleton for an 'Action'.  An action can be executed during document flow
    /// but is not guaranteed to be executed.  
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(UINavAction))]
    [XmlInclude(typeof(SaveAction))]
    [XmlInclude(typeof(StatusAction))]
    public abstract class AbstractAction : AbstractNamedObject, IAction, INamedObject
    {
        /// <summary>
        /// Constructor
        /// </summary>
        protected AbstractAction()
        { }

        /// <summary>
        /// Executes the actions. See child classes for specific implementation.
        /// </summary>
        /// <param name="_controller"></param>
        /// <param name="_result"></param>
        public virtual void DoAction(AbstractDocumentController _controller, DocumentProcessResult _result)
        { }

        /// <summary>
        /// Indicates whether an instance performs action
        /// </summary>
        public bool SupportsDoAction { get; set; }

        /// <summary>
        /// Returns a QueuedObject representation of this instance.
        /// </summary>
        /// <returns></returns>
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            // The runtime type is recorded, so a queued subclass can be rebuilt as that subclass;
            // each subclass sets it again after calling the base.
            qo.SetTypeName(this.GetType());
            qo.Add("SupportsDoAction", SupportsDoAction);
            qo.Add("SequenceNumber", SequenceNumber);
            // This property is declared separately from the one on AbstractVersionedObject, so
            // actions queue it here themselves.
            qo.Add("ParentObjectGuid", ParentObjectGuid);
            return qo;
        }

        /// <summary>
        /// Populates this instance with data contained in a QueuedObject
        /// </summary>
        /// <param name="_queuedObject"></param>
        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            this.SupportsDoAction = _queuedObject.GetBool("SupportsDoAction");
            // SequenceNumber sets the order when actions are sorted in a list.
            this.SequenceNumber = _queuedObject.GetInt("SequenceNumber");
            this.ParentObjectGuid = _queuedObject.GetNullableGuid("ParentObjectGuid");
        }

        /// <summary>
        /// Order/sequence number for an instance. May be use when a list
        /// of values should be sorted.
        /// </summary>
        public int SequenceNumber { get; set; }

        /// <summary>
        /// GUID of object's parent. This is used when creating multiple versions of an object.
        /// </summary>
        public Nullable<Guid> ParentObjectGuid { get; set; }
    }
}
