/*
 * Defines a named document flow that holds a list of question-type entries, plus a small class
 * that tallies answer counts. DocumentFlow and DocumentFlowEntity each extend the base queued
 * object with their own keyed values and read them back under the same keys, so the key strings in
 * GetQueuedObject and LoadFromQueuedObject must stay identical. GetEntitiesByQuestionTypeGuid
 * turns the flow's list into a lookup keyed by question type. DocumentProcessResult decides
 * completeness from the required counts alone.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace NorreRex.Objects
 {
    [Serializable]
    public class DocumentFlow : AbstractObject, NorreRex.Interfaces.INamedObject
    {
        public DocumentFlow()
        {
            // Starts with an empty list so a newly built flow can be enumerated before anything is
            // loaded.
            FlowEntities = new List<DocumentFlowEntity>();
        }

        public bool ShowInDocumentAction { get; set; }
        public bool ShowOnDocumentDetails { get; set; }
        public bool ShowOnDocumentQueryResults { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public List<DocumentFlowEntity> FlowEntities { get; set; }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject _queuedObject = base.GetQueuedObject();
            _queuedObject.SetTypeName(GetType());
            _queuedObject.Add("ShowInDocumentAction", ShowInDocumentAction);
            _queuedObject.Add("ShowOnDocumentDetails", ShowOnDocumentDetails);
            _queuedObject.Add("ShowOnDocumentQueryResults", ShowOnDocumentQueryResults);
            _queuedObject.Add("Name", Name);
            _queuedObject.Add("Description", Description);
            // The entities go under one key as a list and come back through GetList in
            // LoadFromQueuedObject.
            _queuedObject.AddList<DocumentFlowEntity>("FlowEntities", FlowEntities);
            return _queuedObject;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            // Each value is fetched by key, so the read order here does not have to follow the
            // write order.
            ShowOnDocumentDetails = queuedObject.GetBool("ShowOnDocumentDetails");
            ShowInDocumentAction = queuedObject.GetBool("ShowInDocumentAction");
            ShowOnDocumentQueryResults = queuedObject.GetBool("ShowOnDocumentQueryResults");
            Name = queuedObject.GetString("Name");
            Description = queuedObject.GetString("Description");
            // Replaces the constructor's empty list with whatever list the queued object holds.
            FlowEntities = queuedObject.GetList<DocumentFlowEntity>("FlowEntities");
        }

        /// <summary>
        /// Builds a new dictionary on each call, so changes to the result do not touch
        /// FlowEntities. Dictionary.Add throws ArgumentException on a repeated key, so if two
        /// entities share a QuestionTypeGuid this method throws when it reaches the second one.
        /// </summary>
        public Dictionary<Guid, DocumentFlowEntity> GetEntitiesByQuestionTypeGuid()
        {
            Dictionary<Guid, DocumentFlowEntity> _flowEntities = new Dictionary<Guid, DocumentFlowEntity>();

            foreach (DocumentFlowEntity _flowEntity in FlowEntities)
            {
                _flowEntities.Add(_flowEntity.QuestionTypeGuid, _flowEntity);
            }

            return _flowEntities;
        }
    }

    /// <summary>
    /// One step of a flow: a question type plus a SequenceNumber; nothing here reorders
    /// FlowEntities by that number.
    /// </summary>
    [Serializable]
    public class DocumentFlowEntity : AbstractObject, NorreRex.Interfaces.ISequenceObject
    {
        public DocumentFlowEntity()
        { 
        }

        public Guid QuestionTypeGuid { get; set; }
        
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject _queuedObject = base.GetQueuedObject();
            _queuedObject.SetTypeName(GetType());
            _queuedObject.Add("QuestionTypeGuid", QuestionTypeGuid);
            // SequenceNumber is declared further down, but it is saved and loaded together with
            // QuestionTypeGuid.
            _queuedObject.Add("SequenceNumber", SequenceNumber);
            return _queuedObject;

        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            QuestionTypeGuid = queuedObject.GetGuid("QuestionTypeGuid");
            SequenceNumber = queuedObject.GetInt("SequenceNumber");
        }

        public int SequenceNumber { get; set; }
        
    }

    /// <summary>
    /// The public counters start at zero and are set by code outside this class.
    /// </summary>
    public class DocumentProcessResult
    { 
        public int RequiredTotal = 0;
        public int NonRequiredTotal = 0;
        public int RequiredAnswered = 0;
        public int NonRequiredAnswered = 0;

        public bool Complete
        {
            get
            {
                // Only required questions count. RequiredTotal 3 with RequiredAnswered 3 is
                // complete whatever the non-required numbers are, and 0 required of 0 is also
                // complete.
                return (this.RequiredTotal == this.RequiredAnswered);
            }
        }
        
        
        public bool SomethingChanged { get; set; }
        public bool Processed { get; set; }
        public bool Exception { get; set; }

    }
}
