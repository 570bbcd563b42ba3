using System;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// Which question types an expression uses: each question type Guid maps to the token
    /// ("@Q&lt;identifier&gt;") that stands for its answer in the expression.
    /// </summary>
    [Serializable]
    public class PropertyUsage : SerializableDictionary<Guid, string>, IQueueSerializable
    {
        public PropertyUsage()
        {
        }

        protected PropertyUsage(System.Runtime.Serialization.SerializationInfo _info, System.Runtime.Serialization.StreamingContext _context)
            : base(_info, _context)
        {
        }

        /// <summary>
        /// True when a token the expression resolved to (a value here) holds the given text, for
        /// example the "d&lt;guid&gt;" or "Q5" part of ".d&lt;guid&gt;.Q5".
        /// </summary>
        public bool ContainsToken(string _token)
        {
            foreach (string token in Values)
            {
                if (token != null && token.Contains(_token))
                    return true;
            }
            return false;
        }

        public QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = new QueuedObject();
            queuedObject.SetTypeName(GetType());
            queuedObject.AddDictionary<Guid, string>("Usages", this);
            return queuedObject;
        }

        public void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            Clear();
            foreach (var kvp in _queuedObject.GetDictionary<Guid, string>("Usages"))
            {
                this[kvp.Key] = kvp.Value;
            }
        }
    }
}
