/*
 * Screen entry holding a list of queries, queued as a list under "Queries" together with the
 * runtime type name.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NorreRex.Objects.ScreenEntries
{
	[Serializable]
	[XmlRoot(Namespace = "http://fieldforms.example/")]
	public class ScreenEntryQuery : ScreenEntry
	{
		public List<Query> Queries {get;set;}

        public override QueuedObject GetQueuedObject()
		{
			var qo = base.GetQueuedObject ();
			qo.SetTypeName(this.GetType());
			qo.AddList("Queries", Queries);
			return qo;
		}

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
		{
			base.LoadFromQueuedObject(queuedObject);
			// A single "Query" value, if present, is appended after the loaded list, and the list
			// is created when none was queued. For example, one queued Query and no list gives a
			// list of one.
			var query = queuedObject.GetObject<Query>("Query");
			Queries = queuedObject.GetList<Query>("Queries");
			if (query != null)
			{
				if (Queries == null)
					Queries = new List<Query>();
				Queries.Add(query);
			}
		}
	}
}
