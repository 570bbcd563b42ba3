/*
 * Holds a tree of instantiation groups, in which each group owns child groups and instantiation
 * maps and carries a sequence number and an optional parent Guid. GetQueuedObject adds these four
 * values to the base object's queued form under named keys. LoadFromQueuedObject reads the same
 * keys back, replacing the lists made by the constructor.
 */
using System;
using System.Collections.Generic;

using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    public class InstantiationGroup : AbstractNamedObject, 
        ISequenceObject, 
        IHasParent
    {
        public List<InstantiationGroup> ChildGroups { get; set; }
        public List<InstantiationMap> ChildMaps { get; set; }

        /// <summary>
        /// Both child lists start empty rather than null, so a new group can take children at once
        /// without a null check.
        /// </summary>
        public InstantiationGroup():base()
        {
            this.ChildGroups = new List<InstantiationGroup>();
            this.ChildMaps = new List<InstantiationMap>();
        }

        #region IQueueSerializable Interface
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject _qo = base.GetQueuedObject();
            _qo.SetTypeName(this.GetType());

            // These key strings must match the ones read in LoadFromQueuedObject, or previously
            // queued groups will no longer load their values.
            _qo.Add("SequenceNumber", this.SequenceNumber);
            _qo.Add("ParentObjectGuid", this.ParentObjectGuid);
            _qo.AddList<InstantiationGroup>("ChildGroups", this.ChildGroups);
            _qo.AddList<InstantiationMap>("ChildMaps", this.ChildMaps);
            return _qo;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            this.SequenceNumber = queuedObject.GetInt("SequenceNumber");
            // ParentObjectGuid is read as nullable, so a top-level group can load with no parent.
            this.ParentObjectGuid = queuedObject.GetNullableGuid("ParentObjectGuid");
            this.ChildGroups = queuedObject.GetList<InstantiationGroup>("ChildGroups");
            this.ChildMaps = queuedObject.GetList<InstantiationMap>("ChildMaps");
        }
        #endregion IQueueSerializable Interface

        #region ISequenceObject Interface
        public int SequenceNumber { get; set; }
        #endregion ISequenceObject Interface

        #region IHasParent Interface
        public Nullable<Guid> ParentObjectGuid { get; set; }
        #endregion IHasParent Interface
    }
}
