/*
 * Screen entry carrying one string, queued under "String" with the runtime type name and read back
 * with GetString; the filtered-report entry extends it.
 */
using System;
using System.Text;
using System.Xml.Serialization;

namespace NorreRex.Objects.ScreenEntries
{
    [Serializable]
    public class ScreenEntryString : ScreenEntry
	{
		public string String { get; set;}

        public override QueuedObject GetQueuedObject()
		{
			var qo = base.GetQueuedObject ();
			qo.SetTypeName(this.GetType());
			qo.Add("String", String);
			return qo;
		}

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
		{
			base.LoadFromQueuedObject(queuedObject);
			String = queuedObject.GetString("String");
		}
	}
}
