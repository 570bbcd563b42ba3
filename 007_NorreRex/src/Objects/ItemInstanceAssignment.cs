/*
 * Builds a tree of query assignments, in which each node holds a Query, its child assignments and
 * a sequence number. Loading accepts two queued layouts. The older layout stores "AssetQuery" and
 * a flat "InspectionQueries" list, and these are rebuilt into the same tree the newer
 * "Query"/"ChildAssignments" keys give directly.
 */
using System;
using System.Collections.Generic;

using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    [Serializable]
    public class ItemInstanceAssignment : AbstractObject, ISequenceObject
    {
        #region Constructors
        public ItemInstanceAssignment() : base()
        {
            // The list starts empty rather than null, because the old-layout branch of
            // LoadFromQueuedObject adds to it instead of replacing it.
            ChildAssignments = new List<ItemInstanceAssignment>();
        }
        #endregion Constructors

        public Query Query { get; set; }
        public List<ItemInstanceAssignment> ChildAssignments { get; set; }
        private int m_sequence;
        public int SequenceNumber
        {
            get { return m_sequence; }
            set { m_sequence = value; }
        }

        #region IQueueSerializable Interface
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject _qo = base.GetQueuedObject();
            _qo.SetTypeName(GetType());

            _qo.Add("Query", Query);
            _qo.AddList<ItemInstanceAssignment>("ChildAssignments", ChildAssignments);
            _qo.Add("SequenceNumber", SequenceNumber);

            return _qo;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);

            // old construction
            if (queuedObject.ContainsKey("AssetQuery"))
            {
                Query = queuedObject.GetObject<Query>("AssetQuery");
            }
            else // new construction
            {
                Query = queuedObject.GetObject<Query>("Query");
            }
            
            // old construction
            if (queuedObject.ContainsKey("InspectionQueries"))
            {
                List<Query> _queries = queuedObject.GetList<Query>("InspectionQueries");

                foreach (Query _q in _queries)
                {
                    ItemInstanceAssignment _ia = new ItemInstanceAssignment();
                    // This line needs Query from the step above. Each old inspection query becomes
                    // a one-level child whose ParentQueryGuid points at the loaded parent query's
                    // Guid.
                    _q.ParentQueryGuid = Query.Guid;
                    _ia.Query = _q;
                    ChildAssignments.Add(_ia);
                }
            }
            else // new construction
            {
                // In the new layout the list is replaced outright, and children nest to any depth.
                ChildAssignments = queuedObject.GetList<ItemInstanceAssignment>("ChildAssignments");
            }

            if (queuedObject.ContainsKey("SequenceNumber"))
            {
               SequenceNumber = queuedObject.GetInt("SequenceNumber");
            }
            else
            {
                // Data without a SequenceNumber key loads with a sequence of 0.
                SequenceNumber = 0;
            }
        }
        #endregion IQueueSerializable Interface
    }
}
