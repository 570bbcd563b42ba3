/*
 * Elapsed-time input method layered on LongInputMethod, adding an ElapsedTimeEntryFormat. The
 * format is appended to the queued object after the base entries and the type name, and is read
 * back with GetEnum under the same key. Copy returns a new instance.
 */
using System;
using NorreRex.Enums;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public class ElapsedTimeInputMethod : LongInputMethod
    {
        #region Properties

        public override String AnswerSubType
        {
            get { return "Long"; }
        }

        public override AbstractInputMethod Copy()
        {
            return new ElapsedTimeInputMethod();
        }

        public ElapsedTimeEntryFormat ElapsedTimeEntryFormat { get; set; }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            qo.SetTypeName(base.GetType());
            qo.Add("ElapsedTimeEntryFormat", this.ElapsedTimeEntryFormat);
            return qo;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            // The format is read without a ContainsKey check, unlike the date input methods.
            this.ElapsedTimeEntryFormat = queuedObject.GetEnum<ElapsedTimeEntryFormat>("ElapsedTimeEntryFormat");
        }
        #endregion Properties
    }
}
