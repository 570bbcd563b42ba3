/*
 * Records a deleted object's type id on top of the base fields and serializes it through
 * QueuedObject.
 */
using System;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects.Constants;

namespace NorreRex.Objects
{
    [Serializable]
    public class DeletedObject : AbstractObject, IQueueSerializable
    {

        public DeletedObject()
        {
        }

        public BiomeObjectTypeID ObjectTypeID { get; set; }


        /// <summary>
        /// Declared with new rather than override. Calls through an AbstractObject reference run
        /// the base method and skip ObjectTypeID. Calls through DeletedObject, or through the
        /// re-implemented IQueueSerializable, reach this method.
        /// </summary>
        public new QueuedObject GetQueuedObject()
        {
            var qo = base.GetQueuedObject();
            qo.SetTypeName(GetType());

            qo.Add("ObjectTypeID", ObjectTypeID);

            return qo;
        }

        public new void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            ObjectTypeID = _queuedObject.GetEnum<BiomeObjectTypeID>("ObjectTypeID");
        }
    }
}
