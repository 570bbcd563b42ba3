using System;
using System.Xml.Serialization;
using NorreRex.Interfaces;
using NorreRex.Factories;
using NorreRex.Helpers;

namespace NorreRex.Objects
{
    /// <summary>
    /// A named type descriptor whose name and description are saved with its base fields.
    /// </summary>
    [Serializable]
    public class BiomeObjectType : AbstractObject, INamedObject
    {
        #region Constructor

        public BiomeObjectType()
            : base()
        {
        }

        #endregion

        #region INamedObject Members

        /// <summary>
        /// Name
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// the description of the field
        /// </summary>
        public String Description { get; set; }

        #endregion

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = base.GetQueuedObject();
            // The type name is recorded so a loader can create this subclass again.
            queuedObject.SetTypeName(this.GetType());
            queuedObject.Add("Name", Name);
            queuedObject.Add("Description", Description);
            return queuedObject;
        }

        /// <summary>
        /// Takes the given dictionary of name/value pairs and sets all the objects properties
        /// </summary>
        /// <param name="queuedObject"></param>
        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);

            // The keys must match the ones written in GetQueuedObject.
            this.Name = queuedObject.GetString("Name");
            this.Description = queuedObject.GetString("Description");
        }

    }
}
