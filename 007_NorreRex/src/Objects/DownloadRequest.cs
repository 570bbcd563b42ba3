/*
 * Describes a download by its URL. The URL is written as an XML attribute when the object is
 * XML-serialized.
 */
using System;
using System.Text;
using System.Xml.Serialization;

namespace NorreRex.Objects
{
    [Serializable()]
    public class DownloadRequest : AbstractRequest
    {
                [XmlAttribute()] 
                public string URL {
                    get ;
                    set ;
                }

        public override QueuedObject GetQueuedObject()
                {
                     QueuedObject queuedObject= base.GetQueuedObject();

                   queuedObject.SetTypeName(this.GetType());

                   // The URL is stored under the key "URL", the same key LoadFromQueuedObject
                   // reads back after the base values are restored.
                   queuedObject.Add("URL", URL);

                   return queuedObject;

                }

                public override void LoadFromQueuedObject(QueuedObject queuedObject)
                {
                    

                    base.LoadFromQueuedObject(queuedObject);

                    this.URL = queuedObject.GetString("URL");
                }
    }
}
