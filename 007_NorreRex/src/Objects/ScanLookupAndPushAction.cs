using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Text;
using NorreRex.Helpers;
using NorreRex.Exceptions;
using NorreRex.Controllers;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// Performs a lookup of a value and pushes related values to other questions.  For example, lookup a serial number and push the product name
    /// and version to a different questions.
    /// </summary>
    [Serializable]
    public class ScanLookupAndPushAction : AbstractAction
    {
        /// <summary>
        /// Written object of intermediate results for push objects.
        /// </summary>
        public class PushResultToQuestion : IQueueSerializable, ISequenceObject
        {
            /// <summary>
            /// A key or keys (ordered using SequenceNumber) that correlates to a part (or parts) of a lookup result (
            /// right now a XML document as a string is returned by Vulcan.  
            /// </summary>
            public String ResultPartToPush { get; set; }

            /// <summary>
            /// Question type guid destination field for the value from ResultPartToPush.
            /// </summary>
            public String DestinationQuestionTypeIdentifier { get; set; }

            /// <summary>
            /// Optional value for R=resulting part to append to the question label
            /// </summary>
            public String ResultPartToAppendToQuestionText { get; set; }

            /// <summary>
            /// Number used to determining associational order (multiple keys are combined). Sequence numbers may not be unique in this case.
            /// </summary>
            public int SequenceNumber { get; set; }

            /// <summary>
            /// Returns a QueuedObject representation of this instance.
            /// </summary>
            /// <returns></returns>
            public QueuedObject GetQueuedObject()
            {
                // This nested class starts a new queued object instead of calling a base, so its
                // four fields are the whole record.
                QueuedObject qo = new QueuedObject();
                qo.SetTypeName(this.GetType());
                qo.Add("ResultPartToPush", this.ResultPartToPush);
                qo.Add("DestinationQuestionTypeIdentifier", this.DestinationQuestionTypeIdentifier);
                qo.Add("ResultPartToAppendToQuestionText", this.ResultPartToAppendToQuestionText);
                // Several pushes may share one SequenceNumber, and their keys are then combined in
                // that order.
                qo.Add("SequenceNumber", this.SequenceNumber);
                return qo;
            }

            /// <summary>
            /// Populates this instance with data contained in a QueuedObject
            /// </summary>
            /// <param name="queuedObject"></param>
            public void LoadFromQueuedObject(QueuedObject queuedObject)
            {
                this.ResultPartToPush = queuedObject.GetString("ResultPartToPush");
                this.DestinationQuestionTypeIdentifier = queuedObject.GetString("DestinationQuestionTypeIdentifier");
                this.ResultPartToAppendToQuestionText = queuedObject.GetString("ResultPartToAppendToQuestionText");
                this.SequenceNumber = queuedObject.GetInt("SequenceNumber");
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ScanLookupAndPushAction()
            : base()
        {
            // The lookup and the pushes are run outside DoAction.
            SupportsDoAction = false;
        }

        /// <summary>
        /// The GUID of the question type that will hold the lookup value e.g the scan field question.
        /// </summary>
        public Guid ScanQuestionTypeGuid { get; set; }

        /// <summary>
        /// The GUID of the document type that will hold a look up for the scan and result pushes (may be multiple
        /// records in the target document.  All data is stored in the target)
        /// </summary>
        public Guid LookupDocumentTypeGuid { get; set; }

        /// <summary>
        /// The GUID of the question type that will hold the value for the scan lookup.
        /// </summary>
        public Guid LookupQuestionTypeGuid { get; set; }

        /// <summary>
        /// A list of Xml fragments and their associated destination GUIDs, sequence numbers, etc
        /// </summary>
        public List<PushResultToQuestion> Pushes { get; set; }

        /// <summary>
        /// Returns a QueuedObject representation of this instance.
        /// </summary>
        /// <returns></returns>
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            qo.SetTypeName(this.GetType());            
            // Pushes is never set in the constructor, so it may be queued as null.
            qo.AddList<PushResultToQuestion>("Pushes", this.Pushes);
            qo.Add("ScanQuestionTypeGuid", ScanQuestionTypeGuid);
            qo.Add("LookupDocumentTypeGuid", LookupDocumentTypeGuid);
            qo.Add("LookupQuestionTypeGuid", LookupQuestionTypeGuid);
            return qo;
        }

        /// <summary>
        /// Populates this instance with data contained in a QueuedObject
        /// </summary>
        /// <param name="_queuedObject"></param>
        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            this.Pushes = _queuedObject.GetList<PushResultToQuestion>("Pushes");
            this.ScanQuestionTypeGuid = _queuedObject.GetGuid("ScanQuestionTypeGuid");
            this.LookupDocumentTypeGuid = _queuedObject.GetGuid("LookupDocumentTypeGuid");
            this.LookupQuestionTypeGuid = _queuedObject.GetGuid("LookupQuestionTypeGuid");
        }      
    }
}
