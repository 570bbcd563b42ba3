using System;
using NorreRex.Interfaces;
using System.Xml.Serialization;

namespace NorreRex.Objects
{
    /// <summary>
    /// An AbstractVersionedObject allows for a copy of the instant to be created and the new instances assigned
    /// to a new document.  Usually, this is accomplished by creating a deep copy of an instance and saving it,
    /// with a new Guid assigned, to the database.  A reference to the old Guid is called a 'parent Guid'.  
    /// 
    /// This allows for a version system to be created.  Which can be very useful.  For client based work, this has
    /// the added advantage of allowing multiple copies to exist that can then by synchronized in a meaningful way
    /// on a web server.  For times where a change is done and no version tracking is required an update (save old instance to the database and flag
    /// it as not current) can be performed instead of keeping track of old versions.
    /// </summary>
    [Serializable]
    public abstract class AbstractVersionedObject : AbstractAttachableObject,  IHasParent
    {
        /// <summary>
        /// Constructor
        /// </summary>
        protected AbstractVersionedObject()
            : base()
        {
            // The parent starts as Guid.Empty rather than null, so a new instance reports a parent
            // value even though it has not been copied from another.
            ParentObjectGuid = Guid.Empty;
        }

        /// <summary>
        /// GUID of the SystemUser which last modified the object.
        /// </summary>
        public Guid SystemUserGuid { get; set; }

        /// <summary>
        /// GUID of object's parent. This is used when creating multiple versions of an object.
        /// </summary>
        public Nullable<Guid> ParentObjectGuid { get; set; }

        /// <summary>
        /// Returns a QueuedObject representation of this instance.
        /// </summary>
        /// <returns></returns>
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            // SystemUserGuid is set only by the caller; the constructor leaves it as Guid.Empty.
            qo.Add("SystemUserGuid", SystemUserGuid);
            qo.Add("ParentObjectGuid", ParentObjectGuid);
            return qo;
        }

        /// <summary>
        /// Populates this instance with data contained in a QueuedObject.
        /// </summary>
        /// <param name="_queuedObject"></param>
        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            // The base is loaded first so the attachable and tracked fields are restored before
            // the version fields.
            base.LoadFromQueuedObject(_queuedObject);
            this.SystemUserGuid = _queuedObject.GetGuid("SystemUserGuid");
            // The nullable reader is used so that a queued null parent stays null instead of
            // becoming Guid.Empty.
            this.ParentObjectGuid = _queuedObject.GetNullableGuid("ParentObjectGuid");
        }
    }

}
