/*
 * Named application record with a description, creation time and optional parent application GUID.
 * GetQueuedObject writes these four fields after the base fields and tags the entry with the
 * runtime type; LoadFromQueuedObject lets the base load first and then reads them back under the
 * same keys.
 */
using System;
using System.Text;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    [Serializable]
    public class BiomeApplication: AbstractObject, INamedObject
    {
        public BiomeApplication()
            : base()
        {
        }


        public String Name { get; set; }

        public String Description { get; set; }

        public DateTime CreatedDateTime { get; set; }

        public Guid? ParentBiomeApplicationGuid { get; set; }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject retval = base.GetQueuedObject();
            retval.SetTypeName(this.GetType());
            retval.Add("Name", Name);
            retval.Add("Description", Description);
            retval.Add("CreatedDateTime", CreatedDateTime);
            retval.Add("ParentBiomeApplicationGuid", ParentBiomeApplicationGuid);
            return retval;
        }

        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            Name = _queuedObject.GetString("Name");
            Description = _queuedObject.GetString("Description");
            CreatedDateTime = _queuedObject.GetDate("CreatedDateTime");
            ParentBiomeApplicationGuid = _queuedObject.GetNullableGuid("ParentBiomeApplicationGuid");
        }
    }
}
