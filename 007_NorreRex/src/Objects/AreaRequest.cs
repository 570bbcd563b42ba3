/*
 * Tile request for a rectangular region given by a top-left and a bottom-right Position. The queue
 * methods extend the base request's entry with both corners.
 */
using System;
using System.Collections.Concurrent;
using System.Xml.Serialization;

namespace NorreRex.Objects
{
    [Serializable]
    [XmlRoot(Namespace = "http://melvedex.com/")]
    public class AreaRequest : AbstractTileRequest
    {
        [XmlElement]
        public Position TopLeftPosition { get; set; }

        [XmlElement]
        public Position BottomRightPosition { get; set; }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject retval = base.GetQueuedObject();
            retval.SetTypeName(this.GetType());
            retval.Add("TopLeftPosition", TopLeftPosition);
            retval.Add("BottomRightPosition", BottomRightPosition);
            return retval;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            // Each corner is read by its key, so the read order need not match the write order in
            // GetQueuedObject.
            BottomRightPosition = queuedObject.GetObject<Position>("BottomRightPosition");
            TopLeftPosition = queuedObject.GetObject<Position>("TopLeftPosition");
        }
    }
}
