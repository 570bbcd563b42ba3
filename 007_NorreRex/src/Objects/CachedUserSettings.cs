/*
 * Holds a user's guid, company name, user name and password, and copies the four values into and
 * out of a QueuedObject under keys named after the properties.
 */
using System;
using System.Data;
using System.Text;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    [Serializable]
    public class CachedUserSettings : IQueueSerializable
    {
        public Guid UserGuid { get; set; }

        public string CompanyName { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public CachedUserSettings()
        {
            // Marks the instance as having no user until a guid is assigned or loaded.
            this.UserGuid = Guid.Empty;
        }

        #region IQueueSerilizable Members

        /// <summary>
        /// Starts from a new queued object, since this class has no base object to extend.
        /// </summary>
        public QueuedObject GetQueuedObject()
        {
            QueuedObject CachedUserSettingsQueuedObject = new QueuedObject();
            CachedUserSettingsQueuedObject.SetTypeName(this.GetType());
            CachedUserSettingsQueuedObject.Add("UserGuid", this.UserGuid);
            CachedUserSettingsQueuedObject.Add("CompanyName", this.CompanyName);
            CachedUserSettingsQueuedObject.Add("UserName", this.UserName);
            CachedUserSettingsQueuedObject.Add("Password", this.Password);

            return CachedUserSettingsQueuedObject;
        }

        public void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            this.UserGuid = queuedObject.GetGuid("UserGuid");
            this.CompanyName = queuedObject.GetString("CompanyName");
            this.UserName = queuedObject.GetString("UserName");
            this.Password = queuedObject.GetString("Password");
        }
        #endregion

    }
}
