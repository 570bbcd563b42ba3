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

        /// <summary>
        /// Rows and columns the cell covers in its grid (1: just its own).
        /// </summary>
        public int RowSpan { get; set; } = 1;
        public int ColSpan { get; set; } = 1;

        /// <summary>
        /// The answer in this cell cannot be changed on the device.
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// The width and height of a spanning cell, summed from the columns and rows it covers when
        /// the grid is laid out.
        /// </summary>
        [XmlIgnore]
        public int SpanWidth { get; set; }
        [XmlIgnore]
        public int SpanHeight { get; set; }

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
            queuedObject.Add("RowSpan", RowSpan);
            queuedObject.Add("ColSpan", ColSpan);
            queuedObject.Add("ReadOnly", ReadOnly);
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
            RowSpan = _queuedObject.GetInt("RowSpan", 1);
            ColSpan = _queuedObject.GetInt("ColSpan", 1);
            ReadOnly = _queuedObject.GetBool("ReadOnly", false);
        }
    }
}
