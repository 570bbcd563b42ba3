/*
 * Records which client and system user a cache belongs to, the index and data file sizes, and IV
 * and Key strings. The values are exposed as XML attributes and also written into a QueuedObject
 * on top of the base object's fields.
 */
using System;
using NorreRex.Factories;
using System.Xml.Serialization;
using NorreRex.Interfaces;
using System.Data;
using System.Text;

namespace NorreRex.Objects
{
	[Serializable]
    public class CacheFileInfo : AbstractObject
    {
		/// <summary>
		/// XmlAttribute makes each property serialize as an attribute of the element instead of a
		/// child element.
		/// </summary>
		[XmlAttribute]
		public Guid ClientGuid { get; set; }

		[XmlAttribute]
        public Guid SystemUserGuid { get; set; }

        [XmlAttribute]
        public long IndexFileSize { get; set; }

        [XmlAttribute]
        public long DataFileSize { get; set; }

		[XmlAttribute]
        public string IV { get; set; }

		[XmlAttribute]
        public string Key { get; set; }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject CacheFileInfoQueuedObject = base.GetQueuedObject();
            CacheFileInfoQueuedObject.SetTypeName(this.GetType());
         
            CacheFileInfoQueuedObject.Add("ClientGuid", this.ClientGuid);

            CacheFileInfoQueuedObject.Add("SystemUserGuid", this.SystemUserGuid);

            CacheFileInfoQueuedObject.Add("IndexFileSize", this.IndexFileSize);

            CacheFileInfoQueuedObject.Add("DataFileSize", this.DataFileSize);

            CacheFileInfoQueuedObject.Add("IV", this.IV);

            CacheFileInfoQueuedObject.Add("Key", this.Key);

            return CacheFileInfoQueuedObject;
        }

        /// <summary>
        /// Reads its own six fields first and calls the base loader last, the reverse of
        /// GetQueuedObject, which builds on the base object before adding them.
        /// </summary>
        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            this.ClientGuid = _queuedObject.GetGuid("ClientGuid");

            this.SystemUserGuid = _queuedObject.GetGuid("SystemUserGuid");

            this.IndexFileSize = _queuedObject.GetLong("IndexFileSize");

            this.DataFileSize = _queuedObject.GetLong("DataFileSize");

            this.IV = _queuedObject.GetString("IV");

            this.Key = _queuedObject.GetString("Key");
         
            base.LoadFromQueuedObject(_queuedObject);
        }
    }
}
