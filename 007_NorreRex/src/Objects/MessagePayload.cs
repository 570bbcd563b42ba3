using System;
using System.Text;
using System.Xml.Serialization;
using NorreRex.Enums;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// Class used for serializing MessageObjects into Web Requests.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://melvedex.com/")]
	public class MessagePayload : IMessagePayload, IQueueSerializable
	{
        /// <summary>
        /// Identifies the actual object this payload is carrying.
        /// </summary>
		public IQueueSerializable MessageObject { get; set; }

        /// <summary>
        /// Identifies the instance of the DBTransactionManager object that is doing the unpacking
        /// of this message.  This is used for batch processing and reporting.
        /// </summary>
		public String PayloadIdentifier { get; set; }

        /// <summary>
        /// Session Guid of the user associated with the Payload
        /// </summary>
		public Guid SessionGuid { get; set; }

        /// <summary>
        /// System User Guid of the user associated with the Payload.
        /// </summary>
        public Guid SystemUserGuid { get; set; }

        /// <summary>
        /// Party Guid of the user associated with the Payload.
        /// </summary>
		public Guid PartyGuid { get; set; }

        /// <summary>
        /// Client Guid of the user associated with the Paylaod.
        /// </summary>
		public Guid ClientGuid { get; set; }

        /// <summary>
        /// The date and time the payload was accepted by the server.
        /// </summary>
		public DateTime DateTimeStamp { get; set; }

        /// <summary>
        /// The Source server if the payload has been accepted from another server (rare).
        /// </summary>
		public String SourceServer { get; set; }

		public String DeviceID { get; set; }

		public String IPAddress { get; set; }

		/// <summary>
        /// Version Number for this message payload.  This is checked for version comparison between the Client and the Server.
		/// </summary>
		public String VersionNumber { get; set; }


        /// <summary>
        /// Returns the Message object of the payload, which is the contained
        /// object within the MessagePayload object.
        /// </summary>
        /// <returns>Object</returns>
        public object GetMessageObject()
        {
            return this.MessageObject;
        }

        /// <summary>
        /// Unlike the other objects there is no base record, so every field is written here;
        /// PayloadIdentifier is never written to the record.
        /// </summary>
        public QueuedObject GetQueuedObject()
        {
            QueuedObject returnObj = new QueuedObject();

            returnObj.SetTypeName(this.GetType());

            returnObj.Add("MessageObject", MessageObject);
            returnObj.Add("SessionGuid", SessionGuid);
            returnObj.Add("SystemUserGuid", SystemUserGuid);
            returnObj.Add("PartyGuid", PartyGuid);
            returnObj.Add("ClientGuid", ClientGuid);
            returnObj.Add("DateTimeStamp", DateTimeStamp);
            returnObj.Add("SourceServer", SourceServer);


            returnObj.Add("DeviceID", DeviceID);
            returnObj.Add("IPAddress", IPAddress);
            returnObj.Add("VersionNumber", VersionNumber);

            return returnObj;
        }

        /// <summary>
        /// Inflate the object from a queued object.
        /// </summary>
        /// <param name="_queuedObject"></param>
        public void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            // The carried object is rebuilt from its own queued record and cast; a record of a
            // type that is not IQueueSerializable makes the cast throw.
            this.MessageObject = (IQueueSerializable)_queuedObject.GetObject("MessageObject");
            this.SessionGuid = _queuedObject.GetGuid("SessionGuid");
            this.SystemUserGuid = _queuedObject.GetGuid("SystemUserGuid");
            this.PartyGuid = _queuedObject.GetGuid("PartyGuid");
            this.ClientGuid = _queuedObject.GetGuid("ClientGuid");
            this.DateTimeStamp = _queuedObject.GetDate("DateTimeStamp");
            this.SourceServer = _queuedObject.GetString("SourceServer");
            this.DeviceID = _queuedObject.GetString("DeviceID");
            this.IPAddress = _queuedObject.GetString("IPAddress");
            // Records from older clients lack this key, so VersionNumber then keeps its current
            // value, null on a fresh instance.
            if (_queuedObject.ContainsKey("VersionNumber")) //set condition in place.  Existing payloads may not have this attribute.
              this.VersionNumber = _queuedObject.GetString("VersionNumber");
        }
    }

    /// <summary>
    /// Base class used for Batching SyncObjects.  The MessagePayload has a
    /// property that get set to this enum.  This enum identifies the payload
    /// as a SyncObject or a conversion.  Any time the payload contains a conversion
    /// it needs to end the batch immediately.
    /// </summary>
    [Serializable]
    public class MessagePayloadType
    {
        /// <summary>
        /// Identifies the payload to only be a conversion.
        /// </summary>
        public const String Conversion = "conversion";
        /// <summary>
        /// Identifies the payload as a persist. These should all be Instantiations or Synchronization.
        /// </summary>
        public const String Persist = "persist";
        /// <summary>
        /// Identifies the payload as a start message.
        /// </summary>
        public const String Start = "start";
        /// <summary>
        /// Identifies the payload as a complete message.
        /// </summary>
        public const String Complete = "complete";
        /// <summary>
        /// Identifies the payload as a delete message.
        /// </summary>
        public const String Delete = "delete";
        /// <summary>
        /// Identifies the payload as an instantiation message.
        /// </summary>
        public const String Instantiation = "instantiation";
    }
}
