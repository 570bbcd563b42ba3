/*
 * Carries a persist-log record and converts it to and from a QueuedObject key/value map.
 * GetQueuedObject adds this class's six fields to the map the base class builds.
 * LoadFromQueuedObject reads only those keys and leaves any property whose key is absent
 * unchanged.
 */
namespace NorreRex.ServerData.Objects
{
    using System;

    using NorreRex.Objects;

    [Serializable]
    public class PersistLogEntry : AbstractTrackedObject
    {
        public string Identifier1 { get; set; }
        public string Identifier2 { get; set; }
        public Guid KeysetGuid { get; set; }
        public Guid UserGuid { get; set; }
        public Guid PartyGuid { get; set; }
        public string Type { get; set; }

        public override QueuedObject GetQueuedObject()
        {
            // Built on the base map first so the inherited tracked fields travel with the entry.
            QueuedObject obj = base.GetQueuedObject();
            obj.Add("Identifier1", Identifier1);
            obj.Add("Identifier2", Identifier2);
            obj.Add("KeysetGuid", KeysetGuid);
            obj.Add("UserGuid", UserGuid);
            obj.Add("PartyGuid", PartyGuid);
            obj.Add("Type", Type);

            return obj;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            if (queuedObject.ContainsKey("Identifier1")) this.Identifier1 = queuedObject.GetString("Identifier1");
            if (queuedObject.ContainsKey("Identifier2")) this.Identifier2 = queuedObject.GetString("Identifier2");

            // "ClientGuid" is checked first and wins when both keys are present, although
            // GetQueuedObject writes only "KeysetGuid".
            if (queuedObject.ContainsKey("ClientGuid")) this.KeysetGuid = queuedObject.GetGuid("ClientGuid");
            else if (queuedObject.ContainsKey("KeysetGuid")) this.KeysetGuid = queuedObject.GetGuid("KeysetGuid");
            if (queuedObject.ContainsKey("UserGuid")) this.UserGuid = queuedObject.GetGuid("UserGuid");
            if (queuedObject.ContainsKey("PartyGuid")) this.PartyGuid = queuedObject.GetGuid("PartyGuid");
            if (queuedObject.ContainsKey("Type")) this.Type = queuedObject.GetString("Type");
        }
    }
}
