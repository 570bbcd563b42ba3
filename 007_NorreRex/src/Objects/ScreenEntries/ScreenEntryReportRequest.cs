/*
 * Screen entry holding a list of report render requests, queued as a list under "Requests"
 * together with the runtime type name.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NorreRex.Objects.ScreenEntries
{
	[Serializable]
	[XmlRoot (Namespace = "http://fieldforms.example/")]
	public class ScreenEntryReportRequest : ScreenEntry
	{
		public List<ReportRenderRequest> Requests {get;set;}

        public override QueuedObject GetQueuedObject()
		{
			var qo = base.GetQueuedObject ();
			qo.SetTypeName(this.GetType());
			qo.AddList("Requests", Requests);
			return qo;
		}

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
		{
			base.LoadFromQueuedObject(queuedObject);
			// A single "Request" value is also accepted: it is appended after any queued list, or
			// it becomes a one-item list when no list was queued. Saving writes only the list form
			// under "Requests".
			var request = queuedObject.GetObject<ReportRenderRequest>("Request");
			Requests = queuedObject.GetList<ReportRenderRequest>("Requests");
			if (request != null)
			{
				if (Requests == null)
					Requests = new List<ReportRenderRequest>();
				Requests.Add(request);
			}
		}
	}
}
