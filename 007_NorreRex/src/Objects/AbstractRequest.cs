using System;
using System.Text;
using NorreRex.Interfaces;
using NorreRex.Exceptions;

namespace NorreRex.Objects
{
    [Serializable]
    public class AbstractRequest : NorreRex.Interfaces.INamedObject, IQueueSerializable
    {

        #region IQueueSerializable Members

        /// <summary>
        /// Override as needed.
        /// </summary>
        /// <returns></returns>
        public virtual QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = new QueuedObject();
            queuedObject.Add("Name", this.Name);
            queuedObject.Add("Description", this.Description);
            return queuedObject;
        }

        /// <summary>
        /// Override as needed
        /// </summary>
        /// <param name="_queuedObject"></param>
        public virtual void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            // Not version-checked; a form from an older layout is read as is.
            this.Name = _queuedObject.GetString("Name");
            this.Description = _queuedObject.GetString("Description");
        }

        #endregion

        #region IBiomeObject Members
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [System.Xml.Serialization.XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [System.Xml.Serialization.XmlAttribute]
        public string Description { get; set; }

        #endregion

    }
}
