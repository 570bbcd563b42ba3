/*
 * String screen entry that adds a MIME type, queued under "MimeType" after the string fields and
 * read back as the MIMETypes enum with GetEnum.
 */
using System;

namespace NorreRex.Objects.ScreenEntries
{
    [Serializable]
    public class ScreenEntryFilteredReport : ScreenEntryString
	{
		public Enums.MIMETypes MimeType;

        public override QueuedObject GetQueuedObject()
		{
			var qo = base.GetQueuedObject ();
			qo.SetTypeName(this.GetType());
			qo.Add("MimeType", MimeType);
			return qo;
		}
        public override void LoadFromQueuedObject(QueuedObject queuedObject)
		{
			base.LoadFromQueuedObject(queuedObject);
			MimeType = queuedObject.GetEnum<NorreRex.Enums.MIMETypes>("MimeType");
		}
	}
}
