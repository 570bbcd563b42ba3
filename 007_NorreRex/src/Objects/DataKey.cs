/*
 * A keyed value attached to a data object. It points to its owner through DataObjectGuid and
 * stores a string value tagged with a key type. All three round-trip through QueuedObject under
 * their property names, on top of the base fields.
 */
using System;
using NorreRex.Helpers;

namespace NorreRex.Objects
{
    
    [Serializable]
    public class DataKey : AbstractObject
    {
        public Guid DataObjectGuid { get; set; }


        public string Value { get; set; }

        public string DataKeyType { get; set; }

        public override QueuedObject GetQueuedObject()
        {
            var qo = base.GetQueuedObject();
            qo.SetTypeName(GetType());

            qo.Add("DataObjectGuid", DataObjectGuid);
            qo.Add("Value", Value);
            qo.Add("DataKeyType", DataKeyType);

            return qo;
        }

        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            Value = _queuedObject.GetString("Value");
            DataObjectGuid = _queuedObject.GetGuid("DataObjectGuid");
            DataKeyType = _queuedObject.GetString("DataKeyType");
        }
    }
}
