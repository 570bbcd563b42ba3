/*
 * Screen entry carrying a single Path string. Its queued form sets the type name from the runtime
 * type and adds Path after the base fields, and loading reads Path back by the same key.
 */
using System;
using System.Text;
using System.Xml.Serialization;

namespace NorreRex.Objects.ScreenEntries
{
	[Serializable]
	[XmlRoot (Namespace = "http://fieldforms.example/")]
	public class ScreenEntryExecutable : ScreenEntry
	{
		public string Path { get; set; }

        public override QueuedObject GetQueuedObject()
		{
			var qo = base.GetQueuedObject ();
			qo.SetTypeName(this.GetType());
			qo.Add("Path", Path);
			return qo;
		}

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
		{
			base.LoadFromQueuedObject(queuedObject);
			Path = queuedObject.GetString("Path");
		}
	}
}
