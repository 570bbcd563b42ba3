/*
 * Links two data objects as parent and child by their Guids, and round-trips both Guids through
 * QueuedObject on top of the base fields.
 */
using System;
using NorreRex.Helpers;


namespace NorreRex.Objects
{
    [Serializable]
    public class DataRelationship : AbstractObject
    {
        /// <summary>
        /// Gives every new relationship a fresh Guid, so one created in code has an identity from
        /// the start.
        /// </summary>
        public DataRelationship()
        {
            Guid = Guid.NewGuid();
        }

        /// <summary>
        /// Guid of the parent data object; ChildDataObjectGuid holds the child's.
        /// </summary>
        public Guid ParentDataObjectGuid { get; set; }

        public Guid ChildDataObjectGuid { get; set; }

        public override QueuedObject GetQueuedObject()
        {
            var qo = base.GetQueuedObject();
            qo.SetTypeName(GetType());

            qo.Add("ParentDataObjectGuid", ParentDataObjectGuid);
            qo.Add("ChildDataObjectGuid", ChildDataObjectGuid);

            return qo;
        }

        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            ParentDataObjectGuid = _queuedObject.GetGuid("ParentDataObjectGuid");
            ChildDataObjectGuid = _queuedObject.GetGuid("ChildDataObjectGuid");
        }
    }
}
