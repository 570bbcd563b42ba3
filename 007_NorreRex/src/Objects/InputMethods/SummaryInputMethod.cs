using System;
using System.Linq;

namespace NorreRex.Objects.InputMethods
{
    /// <summary>
    /// Viewed/NotViewed (aka Summary) input method
    /// </summary>
    [Serializable]
    public class SummaryInputMethod: ViewedInformationalInputMethod
    {
        /// <summary>
        /// The table to be viewed
        /// </summary>
        [Obsolete("Use DynamicTable, which is more efficient.") ]
        public BiomeTable LegacyTable { get; set; }

        /// <summary>
        /// Dynamic Table
        /// </summary>
        public BiomeTable DynamicTable { get; set; }

        /// <summary>
        /// BlobPointer
        /// </summary>
        public BlobPointer TableBlobPointer { get; set; }

        #region Overrides of AbstractInputMethod

        /// <summary>
        /// Answer Type
        /// </summary>
        public override string AnswerType
        {
            // Summary answer that shows a table, either held inline (LegacyTable) or referenced
            // through a blob pointer.
            get { return "Summary"; }
        }

        /// <summary>
        /// Answer Sub Type
        /// </summary>
        public override string AnswerSubType
        {
            get { return "Viewed/Not Viewed"; }
        }

        /// <summary>
        /// Copy this instance of <see cref="AbstractInputMethod"/>
        /// </summary>
        /// <returns>Copy of this input method</returns>
        public override AbstractInputMethod Copy()
        {
            // The copy is a fresh instance, so the tables and the blob pointer are not carried
            // over to it.
            return new SummaryInputMethod();
        }

        /// <summary>
        /// Gets a queued object representation of this input method
        /// </summary>
        /// <returns>Queued Object</returns>
        public override QueuedObject GetQueuedObject()
        {
            var queuedObject = base.GetQueuedObject();

            // Set the type
            queuedObject.SetTypeName(GetType());

            // The legacy table is queued only when there is no blob pointer, so the blob pointer
            // takes precedence and the table is not sent twice.
            if (LegacyTable != null && TableBlobPointer == null)
            {
                queuedObject.Add("Table", LegacyTable);
            }

            // The blob pointer is always queued, even when it is null.
            queuedObject.Add("TableBlobPointer", TableBlobPointer);

            // Return
            return queuedObject;
        }

        /// <summary>
        /// Loads this input method from a queued object
        /// </summary>
        /// <param name="queuedObject">Queued Object</param>
        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            // Call the base implementation
            base.LoadFromQueuedObject(queuedObject);

            // The legacy table is read from the key "Table". DynamicTable is never queued or
            // loaded here.
            LegacyTable = queuedObject.GetObject<BiomeTable>("Table");
            TableBlobPointer = queuedObject.GetObject<BlobPointer>("TableBlobPointer");
        }

        #endregion
    }
}
