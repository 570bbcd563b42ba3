/*
 * Holds the fields of a REST login request and copies each of them, one to one, into and out of a
 * QueuedObject under a key equal to the property name.
 */
using System;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// The body of a REST login: who logs in to which client, from which device and application
    /// version, and which data layer the device uses.
    /// </summary>
    [Serializable]
    public class RestLogin : IQueueSerializable
    {
        public string ClientName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string LoginProvider { get; set; }
        public string DeviceID { get; set; }
        public string VersionNumber { get; set; }
        public Guid AppGuid { get; set; }
        public string DeviceDescription { get; set; }
        public string OSVersion { get; set; }
        public DataLayerTypes DataLayerType { get; set; }

        /// <summary>
        /// SetTypeName records the runtime type, so a subclass is queued under its own type name.
        /// </summary>
        public QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = new QueuedObject();
            queuedObject.SetTypeName(GetType());
            queuedObject.Add("ClientName", ClientName);
            queuedObject.Add("UserName", UserName);
            queuedObject.Add("Password", Password);
            queuedObject.Add("LoginProvider", LoginProvider);
            queuedObject.Add("DeviceID", DeviceID);
            queuedObject.Add("VersionNumber", VersionNumber);
            // AppGuid and DataLayerType are stored as a Guid and an enum and are read back with
            // GetGuid and GetEnum, not as strings.
            queuedObject.Add("AppGuid", AppGuid);
            queuedObject.Add("DeviceDescription", DeviceDescription);
            queuedObject.Add("OSVersion", OSVersion);
            queuedObject.Add("DataLayerType", DataLayerType);
            return queuedObject;
        }

        /// <summary>
        /// Each key read here must match a key written in GetQueuedObject, so adding a property
        /// means changing both methods together.
        /// </summary>
        public void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            ClientName = _queuedObject.GetString("ClientName");
            UserName = _queuedObject.GetString("UserName");
            Password = _queuedObject.GetString("Password");
            LoginProvider = _queuedObject.GetString("LoginProvider");
            DeviceID = _queuedObject.GetString("DeviceID");
            VersionNumber = _queuedObject.GetString("VersionNumber");
            AppGuid = _queuedObject.GetGuid("AppGuid");
            DeviceDescription = _queuedObject.GetString("DeviceDescription");
            OSVersion = _queuedObject.GetString("OSVersion");
            DataLayerType = _queuedObject.GetEnum<DataLayerTypes>("DataLayerType");
        }
    }
}
