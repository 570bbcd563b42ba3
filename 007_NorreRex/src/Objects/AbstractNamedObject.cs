/*
 * Adds a name and a description to the attachable-object base and writes them to and from a
 * QueuedObject after the base class fields. The name has two layers: a temporary TempName that
 * overrides the stored name while it is non-empty, and the stored value itself. Both serialization
 * directions clear TempName first, so only the stored name is written or kept.
 */
using System;
using System.Text;

namespace NorreRex.Objects
{
    [Serializable]
    public abstract class AbstractNamedObject : AbstractAttachableObject, NorreRex.Interfaces.INamedObject
    {
        #region Overrides
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = base.GetQueuedObject();

            // Clearing TempName here makes the Name getter below return the stored name, so a
            // temporary display name is never written to the queue.
            TempName = null;

            queuedObject.Add("Name", this.Name);
            queuedObject.Add("Description", this.Description);
            return queuedObject;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);

            TempName = null;

            this.Name = queuedObject.GetString("Name");
            this.Description = queuedObject.GetString("Description");
        }
        #endregion //Overrides

        #region IBiomeObject Implementation
        string m_strName;

        public virtual string Name
        { 
            get {
                // A null or empty TempName falls through to the stored name.
                if(string.IsNullOrEmpty(TempName) == false)
                {
                    return TempName;
                }
                else
                {
                    return m_strName;
                }
            }
            set {
                m_strName = value;    
            } 
        }

        /// <summary>
        /// Kept out of XML serialization, so TempName exists only in memory.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public virtual string TempName { get; set; }

        public string Description { get; set; }


        #endregion //IBiomeObject Implementation

    }
}
