/*
 * Two small records serialized through QueuedObject: DiscoveryAppURL pairs an app name with a URL,
 * and DiscoveryURL holds a URL alone.
 */
using NorreRex.Helpers;

namespace NorreRex.Objects
{
    /// <summary>
    /// Stores AppName and URL under their own names, on top of the base fields.
    /// </summary>
    public class DiscoveryAppURL : AbstractObject
    {
        public string AppName { get; set; }
        public string URL { get; set; }

        public override QueuedObject GetQueuedObject()
        {
            var qo = base.GetQueuedObject();
            qo.SetTypeName(GetType());

            qo.Add("AppName", AppName);
            qo.Add("URL", URL);

            return qo;
        }
        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            AppName   = _queuedObject.GetString("AppName");
            URL       = _queuedObject.GetString("URL");
        }
    }
    
    
    
    /// <summary>
    /// Same pattern as DiscoveryAppURL, carrying only the URL.
    /// </summary>
    public class DiscoveryURL : AbstractObject
    {
        public string URL { get; set; }

        public override QueuedObject GetQueuedObject()
        {
            var qo = base.GetQueuedObject();
            qo.SetTypeName(GetType());

            qo.Add("URL", URL);

            return qo;
        }
        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            URL       = _queuedObject.GetString("URL");
        }
    }
}
