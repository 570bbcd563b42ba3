/*
 * Carries one chunk of a blob's bytes, together with the blob and party it belongs to, its file
 * type, its position and whether it completes the message. It is moved as a QueuedObject, and
 * loading accepts payloads that lack the party, length or completion fields.
 */
using System;
using NorreRex.Interfaces;
using NorreRex.Enums;
using System.Xml.Serialization;

namespace NorreRex.Objects
{
    [Serializable]
    public class BlobChunk : IQueueSerializable
    {
        #region Properties

        public Guid PartyGuid { get; set; }
        public Guid BlobGuid { get; set; }
        public ImageStoreFileType ImageStoreFileType { get; set; }
        /// <summary>
        /// Nullable, so a chunk may carry no position.
        /// </summary>
        public Int32? ChunkNumber { get; set; }
        public Byte[] ChunkData { get; set; }
        /// <summary>
        /// Set independently of ChunkData and not derived from it.
        /// </summary>
        public Int64 ChunkLength { get; set; }
        public bool CompleteMessage { get; set; }

        #endregion Properties

        #region IUtilitySerializable Members

        /// <summary>
        /// Returns the current object's values as a dictionary of name/value pairs
        /// </summary>
        /// <returns>the object in the form of name/value pairs</returns>			
        public QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = new QueuedObject();
            queuedObject.SetTypeName(this.GetType());
            queuedObject.Add("PartyGuid", this.PartyGuid);
            queuedObject.Add("BlobGuid", this.BlobGuid);
            queuedObject.Add("ImageStoreFileType", this.ImageStoreFileType);
            queuedObject.Add("ChunkNumber", this.ChunkNumber);
            queuedObject.Add("ChunkData", this.ChunkData);
            queuedObject.Add("ChunkLength", this.ChunkLength);
            queuedObject.Add("CompleteMessage", this.CompleteMessage);
            return queuedObject;
        }

        /// <summary>
        /// Takes the given dictionary of name/value pairs and sets all the objects properties
        /// </summary>
        /// <param name="_queuedObject"></param>
        public void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            // PartyGuid, ChunkLength and CompleteMessage are optional. When they are missing, the
            // properties keep their current values, which on a new instance are Guid.Empty, 0 and
            // false. BlobGuid, ImageStoreFileType, ChunkNumber and ChunkData are read
            // unconditionally.
            if (_queuedObject.ContainsKey("PartyGuid"))
            {
                this.PartyGuid = _queuedObject.GetGuid("PartyGuid");
            }
            this.BlobGuid = _queuedObject.GetGuid("BlobGuid");
            this.ImageStoreFileType = _queuedObject.GetEnum<ImageStoreFileType>("ImageStoreFileType");
            this.ChunkNumber = _queuedObject.GetNullableInt("ChunkNumber");
            this.ChunkData = _queuedObject.GetByteArray("ChunkData");
            // A null result leaves ChunkLength unchanged.
            Int64? lngVal = _queuedObject.GetNullableLong("ChunkLength");
            if (lngVal.HasValue)
            {
                ChunkLength = lngVal.Value;
            }
            if (_queuedObject.ContainsKey("CompleteMessage"))
            {
                this.CompleteMessage = _queuedObject.GetBool("CompleteMessage");
            }
        }
        #endregion
    }
}
