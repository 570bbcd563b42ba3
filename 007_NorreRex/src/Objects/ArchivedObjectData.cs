using System;
using NorreRex.Factories;
using NorreRex.Helpers;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// An object kept in its archived form: the Guid and type of the object it describes and its
    /// compressed QueuedObject bytes (QueuedObject.DeserializeFromBytes(Data, true) restores it).
    /// </summary>
    [Serializable]
    public class ArchivedObjectData : IQueueSerializable
    {
        public Guid Guid { get; set; }
        public Type Type { get; set; }
        public byte[] Data { get; set; }

        public QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = new QueuedObject();
            queuedObject.SetTypeName(GetType());
            queuedObject.Add("Guid", Guid);
            queuedObject.Add("Type", Type == null ? null : XmlSerializationHelper.GetPortableTypeName(Type));
            queuedObject.Add("Data", Data);
            return queuedObject;
        }

        public void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            Guid = queuedObject.GetGuid("Guid");
            string typeName = queuedObject.GetString("Type");
            Type = typeName == null ? null : TypeFactory.GetType(typeName);
            Data = queuedObject.GetByteArray("Data");
        }
    }
}
