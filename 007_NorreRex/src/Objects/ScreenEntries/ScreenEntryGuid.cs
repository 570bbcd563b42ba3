/*
 * Screen entry holding a single Guid, queued under "GuidValue" with the runtime type name and read
 * back with GetGuid; the asset-creation entry builds on it.
 */
using System;
using System.Xml.Serialization;

namespace NorreRex.Objects.ScreenEntries
{
	[Serializable]
	[XmlRoot (Namespace = "http://fieldforms.example/")]
	public class ScreenEntryGuid : ScreenEntry
	{
		public Guid GuidValue { get; set; }

        public override QueuedObject GetQueuedObject()
		{
			var qo = base.GetQueuedObject ();
			qo.SetTypeName(this.GetType());
			qo.Add("GuidValue", GuidValue);
			return qo;
		}

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
		{
			base.LoadFromQueuedObject(queuedObject);
			GuidValue = queuedObject.GetGuid("GuidValue");
		}
	}
}
