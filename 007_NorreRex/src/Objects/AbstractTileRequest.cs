using NorreRex.Interfaces;
using NorreRex.Exceptions;
using NorreRex.Objects;


namespace NorreRex.Objects
{
    public class AbstractTileRequest:AbstractRequest
    {

        /// <summary>
        /// The minimum zoom level to download tiles for. (Inclusive)
        /// </summary>
        /// <value>The min zoom level.</value>
        [System.Xml.Serialization.XmlAttribute]
        public int MinZoomLevel { get; set; }

        /// <summary>
        /// The maximum zoom level to download tiles for. (Inclusive)
        /// </summary>
        /// <value>The max zoom level.</value>
        [System.Xml.Serialization.XmlAttribute]
        public int MaxZoomLevel { get; set; }

        #region IQueueSerializable Overrides
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject queueObject = base.GetQueuedObject();

            queueObject.Add("MinZoomLevel", this.MinZoomLevel);
            queueObject.Add("MaxZoomLevel", this.MaxZoomLevel);

            return queueObject;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            
            // Zoom bounds are both inclusive and nothing here checks that Min does not exceed Max.
            this.MinZoomLevel = queuedObject.GetInt("MinZoomLevel");
            this.MaxZoomLevel = queuedObject.GetInt("MaxZoomLevel");
        }
        #endregion //IQueueSerializable Overrides
    }
}
