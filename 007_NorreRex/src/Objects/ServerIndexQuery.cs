using System;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// A query run against the server's index (the body POSTed to filtersortquery): its name for
    /// the logs, the query text, whether whole objects come back, and how many at most (0: no
    /// limit).
    /// </summary>
    [Serializable]
    public class ServerIndexQuery : IQueueSerializable
    {
        public string Name { get; set; }
        public string Query { get; set; }
        public bool ReturnAbstractObjects { get; set; }
        public int MaxResults { get; set; }

        public QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = new QueuedObject();
            queuedObject.SetTypeName(GetType());
            queuedObject.Add("Name", Name);
            queuedObject.Add("Query", Query);
            queuedObject.Add("ReturnAbstractObjects", ReturnAbstractObjects);
            queuedObject.Add("MaxResults", MaxResults);
            return queuedObject;
        }

        public void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            Name = _queuedObject.GetString("Name");
            Query = _queuedObject.GetString("Query");
            ReturnAbstractObjects = _queuedObject.GetBool("ReturnAbstractObjects");
            MaxResults = _queuedObject.GetInt("MaxResults");
        }
    }
}
