/*
 * Screen entry that extends the Guid entry with a Rapid flag. Its queued form sets the type name
 * from the runtime type and adds Rapid after the base fields, and loading reads Rapid back by the
 * same key.
 */
using System;
using System.Xml.Serialization;

namespace NorreRex.Objects.ScreenEntries
{
	[Serializable]
	[XmlRoot(Namespace = "http://fieldforms.example/")]
	public class ScreenEntryCreateAsset : ScreenEntryGuid
	{
		public bool Rapid { get; set; }

		public ScreenEntryCreateAsset () : base()
		{ }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = base.GetQueuedObject();
            queuedObject.SetTypeName(this.GetType());
            queuedObject.Add("Rapid", this.Rapid);
            return queuedObject;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            this.Rapid = queuedObject.GetBool("Rapid");
        }
    }
}
