/*
 * Represents a blob being uploaded, extending DBBlob with a start time. It can be built empty,
 * from one upload chunk, or by copying another DBBlob, and getDBBlob turns it back into a plain
 * DBBlob. The start time is the only value it adds to the queued form.
 */
using System;

namespace NorreRex.Objects
{
    public class FileUpload : DBBlob
    {
        /// <summary>
        /// Of the three constructors, only this one sets IsPublic to false explicitly.
        /// </summary>
        public FileUpload()
            : base()
        {
            IsPublic = false;
        }

        /// <summary>
        /// Takes the identity, file type and client from the chunk; size, name and the other blob
        /// fields keep their defaults.
        /// </summary>
        public FileUpload(BlobChunk _chunk) 
        {
            Guid = _chunk.BlobGuid;
            FileType = _chunk.ImageStoreFileType;
			ClientGuid = _chunk.PartyGuid;
        }

		/// <summary>
		/// Copies the blob's fields one by one; StartDateTime is left at default(DateTime).
		/// </summary>
		public FileUpload(DBBlob blob) 
		{
			this.BlobSize = blob.BlobSize;
			this.CreatedDateTime = blob.CreatedDateTime;
			this.LastModifiedDateTime = blob.LastModifiedDateTime;
			this.LastModifiedByDeviceId = blob.LastModifiedByDeviceId;
			this.CreatedByDeviceId = blob.CreatedByDeviceId;
			this.Extension = blob.Extension;
			this.FileType = blob.FileType;
			this.Guid = blob.Guid;
			this.IsPublic = blob.IsPublic;
			this.Name = blob.Name;
			this.PersistSourceGuid = blob.PersistSourceGuid;
			this.PersistSourceTypeId = blob.PersistSourceTypeId;
            this.ClientGuid = blob.ClientGuid;
            this.MIMEType = blob.MIMEType;
		}
		public DateTime StartDateTime { get; set; }
		/// <summary>
		/// Builds a new DBBlob from this upload's values; StartDateTime is not carried over.
		/// </summary>
		public DBBlob getDBBlob()
		{
            return new DBBlob
            {
                BlobSize = this.BlobSize,
                CreatedByDeviceId = this.CreatedByDeviceId,
                CreatedDateTime = this.CreatedDateTime,
                LastModifiedByDeviceId = this.LastModifiedByDeviceId,
                Extension = this.Extension,
                FileType = this.FileType,
                Guid = this.Guid,
                IsPublic = this.IsPublic,
                Name = this.Name,
                PersistSourceGuid = this.PersistSourceGuid,
                PersistSourceTypeId = this.PersistSourceTypeId,
                ClientGuid = this.ClientGuid,
                MIMEType = this.MIMEType
            };
        }

		public override QueuedObject GetQueuedObject()
		{

			QueuedObject queuedObject = base.GetQueuedObject();

			queuedObject.SetTypeName(this.GetType());

			// Stored under a key that LoadFromQueuedObject reads back with GetDate.
			queuedObject.Add("StartDateTime", StartDateTime);

			return queuedObject;

		}

		public override void LoadFromQueuedObject(QueuedObject queuedObject)
		{
			base.LoadFromQueuedObject(queuedObject);
			this.StartDateTime = queuedObject.GetDate("StartDateTime");
		}
    }
}
