using System;
using NorreRex.Enums;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// One ordering of a Query: the question type to sort on (SortOn), the direction and its place
    /// among the query's sorts. The column is the static property's column or the column named by
    /// the question type's Guid.
    /// </summary>
    [Serializable]
    public class Sort : IQueueSerializable, ISequenceObject
    {
        public QuestionType SortOn { get; set; }
        public SortOrder SortOrder { get; set; }
        public int SequenceNumber { get; set; }

        public bool IsStaticQuestionType
        {
            get { return SortOn is StaticQuestionType; }
        }

        /// <summary>
        /// The column, e.g. "[LastModifiedDateTime]"; null without a question type.
        /// </summary>
        public string GetSortColumn()
        {
            if (SortOn == null)
                return null;
            StaticQuestionType staticType = SortOn as StaticQuestionType;
            if (staticType != null && !String.IsNullOrEmpty(staticType.ColumnName))
                return "[" + staticType.ColumnName + "]";
            return "[" + SortOn.Guid + "]";
        }

        /// <summary>
        /// The ORDER BY piece, e.g. "[LastModifiedDateTime] DESC".
        /// </summary>
        public string GetSort()
        {
            string column = GetSortColumn();
            if (column == null)
                return null;
            return column + (SortOrder == SortOrder.Decending ? " DESC" : " ASC");
        }

        public QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = new QueuedObject();
            queuedObject.SetTypeName(GetType());
            queuedObject.Add("SortOn", SortOn);
            queuedObject.Add("SortOrder", SortOrder);
            queuedObject.Add("SequenceNumber", SequenceNumber);
            return queuedObject;
        }

        public void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            SortOn = _queuedObject.GetObject<QuestionType>("SortOn");
            SortOrder = _queuedObject.GetEnum<SortOrder>("SortOrder");
            SequenceNumber = _queuedObject.GetInt("SequenceNumber");
        }
    }
}
