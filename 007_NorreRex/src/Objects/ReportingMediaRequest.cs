/*
 * Work item that pairs a log guid and a keyset guid with a stored blob, a blob pointer and a retry
 * count. It converts to and from a QueuedObject on top of the AbstractObject base entries.
 */
using System;
using NorreRex.Managers;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
	public class ReportingMediaRequest : AbstractObject
	{
		public Guid LogGuid { get; set; }
        public Guid KeysetGuid { get; set; }

		/// <summary>
		/// Both blob references start null and are set through the properties below.
		/// </summary>
		private DBBlob dbBlob = null;
        public DBBlob DBBlob { get { return this.dbBlob; } set { this.dbBlob = value; } }

        private BlobPointer blobPointer = null;
		public BlobPointer BlobPointer { get { return this.blobPointer; } set { this.blobPointer = value; } }

		public int Retries { get; set; }

		public ReportingMediaRequest ()
		{
		}

        #region IQueueSerializable implementation

		public override NorreRex.Objects.QueuedObject GetQueuedObject ()
		{
			NorreRex.Objects.QueuedObject _queuedObject = base.GetQueuedObject();

			_queuedObject.SetTypeName(this.GetType());

            _queuedObject.Add("LogGuid", this.LogGuid);
            _queuedObject.Add("KeysetGuid", this.KeysetGuid);
            // The blob and the pointer are stored as nested objects and are read back through
            // GetObject<T> in LoadFromQueuedObject.
            _queuedObject.Add("DBBlob", this.DBBlob);
            _queuedObject.Add("BlobPointer", this.BlobPointer);
			_queuedObject.Add("Retries", this.Retries);

			return _queuedObject;
		}

		public override void LoadFromQueuedObject (NorreRex.Objects.QueuedObject _queuedObject)
		{
			base.LoadFromQueuedObject(_queuedObject);

            this.LogGuid = _queuedObject.GetGuid("LogGuid");
            this.KeysetGuid = _queuedObject.GetGuid("KeysetGuid");
            this.DBBlob = _queuedObject.GetObject<DBBlob>("DBBlob");			
			this.BlobPointer = _queuedObject.GetObject<BlobPointer>("BlobPointer");
			this.Retries = _queuedObject.GetInt("Retries");
		}

		#endregion



	}
}
