using System;
using System.Xml.Serialization;

namespace NorreRex.Objects
{
    /// <summary>
    /// A tile request for one point, the sibling of AreaRequest in a Job's request list.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://melvedex.com/")]
    public class PointRequest : AbstractTileRequest
    {
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = base.GetQueuedObject();
            queuedObject.SetTypeName(GetType());
            return queuedObject;
        }
    }
}
