/*
 * Date-only input method with the short tag Date, built on AbstractDateTimeInputMethod and adding
 * a DateEntryFormat. Copy goes through a copy constructor that hands the source to the base. The
 * format is stored as an enum entry, and on load it is read only when its key is present.
 */
using System;
using NorreRex.Enums;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public class DateInputMethod : AbstractDateTimeInputMethod
    {
        public DateInputMethod()
        {
        }

        public DateInputMethod(DateInputMethod source) : base(source)
        {
        }

        #region Properties

        public override String AnswerType
        {
            get { return "Date\\Time"; }
        }

        public override String AnswerSubType
        {
            get { return "Date only"; }
        }

        public override String ShortAnswerType
        {
            get { return "Date"; }
        }

        public DateEntryFormat DateEntryFormat { get; set; }

        #endregion Properties

        #region Methods

        public override AbstractInputMethod Copy()
        {
            return new DateInputMethod(this);
        }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            qo.SetTypeName(base.GetType());
            qo.Add("DateEntryFormat", this.DateEntryFormat);
            return qo;
        }

        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            // GetEnum is called only when the entry exists. If it is missing, the format keeps its
            // current value, which is default(DateEntryFormat) on a freshly built instance.
            if (_queuedObject.ContainsKey("DateEntryFormat"))
            {
                this.DateEntryFormat = _queuedObject.GetEnum<DateEntryFormat>("DateEntryFormat");
            }
        }

        #endregion Methods
    }
}
