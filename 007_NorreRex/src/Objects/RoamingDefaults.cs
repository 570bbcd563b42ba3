/*
 * Keeps the user's last answers in three levels: a document type Guid maps to question type Guids,
 * and each of those maps to a dictionary of Answer objects. Each level writes itself to a
 * QueuedObject under a single key. Loading clears the level and copies in the queued entries, so
 * it replaces existing data rather than merging with it. The protected constructors let the
 * Dictionary subclasses take part in runtime serialization.
 */
using System;
using System.Collections.Generic;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// The answers a user last gave, kept per document type and question type so the next
    /// document of that type starts with them.
    /// </summary>
    [Serializable]
    public class RoamingDefaults : Dictionary<Guid, RoamingDefaultDocType>, IQueueSerializable
    {
        public RoamingDefaults()
        {
        }

        /// <summary>
        /// Dictionary implements ISerializable, so a [Serializable] subclass needs this constructor
        /// passing the info to the base class, or deserialization cannot rebuild it.
        /// </summary>
        protected RoamingDefaults(System.Runtime.Serialization.SerializationInfo _info, System.Runtime.Serialization.StreamingContext _context)
            : base(_info, _context)
        {
        }

        /// <summary>
        /// Drops the default of one question type of one document type.
        /// </summary>
        public bool Remove(Guid _docTypeGuid, Guid _questionTypeGuid)
        {
            RoamingDefaultDocType docType;
            // Returns false when the document type is absent, maps to null, or lacks the question
            // type; a document type left with no entries stays in the dictionary.
            return TryGetValue(_docTypeGuid, out docType) && docType != null && docType.Remove(_questionTypeGuid);
        }

        public QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = new QueuedObject();
            queuedObject.SetTypeName(GetType());
            queuedObject.AddDictionary<Guid, RoamingDefaultDocType>("DocTypes", this);
            return queuedObject;
        }

        public void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            // Clearing first drops entries missing from the queued data, and the indexer
            // assignment overwrites duplicate keys instead of throwing as Add would.
            Clear();
            foreach (KeyValuePair<Guid, RoamingDefaultDocType> kvp in _queuedObject.GetDictionary<Guid, RoamingDefaultDocType>("DocTypes"))
                this[kvp.Key] = kvp.Value;
        }
    }

    /// <summary>
    /// The defaults of one document type, per question type.
    /// </summary>
    [Serializable]
    public class RoamingDefaultDocType : Dictionary<Guid, RoamingDefaultQuestionType>, IQueueSerializable
    {
        public RoamingDefaultDocType()
        {
        }

        protected RoamingDefaultDocType(System.Runtime.Serialization.SerializationInfo _info, System.Runtime.Serialization.StreamingContext _context)
            : base(_info, _context)
        {
        }

        public QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = new QueuedObject();
            queuedObject.SetTypeName(GetType());
            queuedObject.AddDictionary<Guid, RoamingDefaultQuestionType>("QuestionTypes", this);
            return queuedObject;
        }

        public void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            Clear();
            foreach (KeyValuePair<Guid, RoamingDefaultQuestionType> kvp in _queuedObject.GetDictionary<Guid, RoamingDefaultQuestionType>("QuestionTypes"))
                this[kvp.Key] = kvp.Value;
        }
    }

    /// <summary>
    /// The default answers of one question type.
    /// </summary>
    [Serializable]
    public class RoamingDefaultQuestionType : IQueueSerializable
    {
        public RoamingDefaultQuestionType()
        {
            // The parameterless constructor starts with no answers, while the other constructor
            // stores the caller's dictionary reference as given, including null.
            Answers = new BiomeDictionary<Answer>();
        }

        public RoamingDefaultQuestionType(BiomeDictionary<Answer> _answers)
        {
            Answers = _answers;
        }

        public BiomeDictionary<Answer> Answers { get; set; }

        public QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = new QueuedObject();
            queuedObject.SetTypeName(GetType());
            queuedObject.AddDictionary("Answers", Answers);
            return queuedObject;
        }

        public void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            // The loaded dictionary replaces Answers wholesale, so answers not in the queued data
            // are dropped.
            Answers = _queuedObject.GetDictionary<Answer>("Answers");
        }
    }
}
