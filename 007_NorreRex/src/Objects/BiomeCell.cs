using System;
using System.Xml.Serialization;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// One cell of a BiomeRow: its expression (CellValue), the value that expression gave
    /// (CellValueEvaluated, not queued), its format, the column it belongs to and the question type
    /// the value came from.
    /// </summary>
    [Serializable]
    public class BiomeCell : IQueueSerializable, ISequenceObject
    {
        public string CellValue { get; set; }
        [XmlIgnore]
        public object CellValueEvaluated { get; set; }
        public BiomeCellFormat Format { get; set; }
        public Guid ColumnIdentifier { get; set; }
        public int SequenceNumber { get; set; }
        public Guid RelatedQuestionTypeGuid { get; set; }
        /// <summary>
        /// The question type an older grid expression was keyed on, kept for converting it.
        /// </summary>
        public Guid OldForeignKeyGuid { get; set; }

        public QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = new QueuedObject();
            queuedObject.SetTypeName(GetType());
            queuedObject.Add("CellValue", CellValue);
            queuedObject.Add("Format", Format);
            queuedObject.Add("ColumnIdentifier", ColumnIdentifier);
            queuedObject.Add("SequenceNumber", SequenceNumber);
            queuedObject.Add("RelatedQuestionTypeGuid", RelatedQuestionTypeGuid);
            queuedObject.Add("OldForeignKeyGuid", OldForeignKeyGuid);
            return queuedObject;
        }

        public void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            CellValue = _queuedObject.GetString("CellValue");
            Format = _queuedObject.GetObject<BiomeCellFormat>("Format");
            ColumnIdentifier = _queuedObject.GetGuid("ColumnIdentifier");
            SequenceNumber = _queuedObject.GetInt("SequenceNumber");
            RelatedQuestionTypeGuid = _queuedObject.GetGuid("RelatedQuestionTypeGuid");
            OldForeignKeyGuid = _queuedObject.GetGuid("OldForeignKeyGuid");
        }
    }
}
