/*
 * Date-and-time input method with the short tag DateTime. It adds a date entry format and a time
 * entry format to AbstractDateTimeInputMethod. Both formats are written to the queued object as
 * enum entries after the type name. Each one is restored independently, only if its own key is
 * present, so one key can be missing without affecting the other.
 */
using System;
using NorreRex.Enums;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public class DateTimeInputMethod : AbstractDateTimeInputMethod
    {
        public DateTimeInputMethod()
        {
        }

        public DateTimeInputMethod(DateTimeInputMethod source) : base(source)
        {
        }

        #region Properties

        public override String AnswerType
        {
            get { return "Date\\Time"; }
        }

        public override String AnswerSubType
        {
            get { return "Date and Time"; }
        }

        public override String ShortAnswerType
        {
            get { return "DateTime"; }
        }

        #endregion Properties

        #region Methods

        public override AbstractInputMethod Copy()
        {
            return new DateTimeInputMethod(this);
        }

        public DateEntryFormat DateEntryFormat { get; set; }

        public TimeEntryFormat TimeEntryFormat { get; set; }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            qo.SetTypeName(base.GetType());
            qo.Add("DateEntryFormat", this.DateEntryFormat);
            qo.Add("TimeEntryFormat", this.TimeEntryFormat);
            return qo;
        }

        /// <summary>
        /// Each format is guarded separately. For example, a queued object holding only
        /// DateEntryFormat sets that property and leaves TimeEntryFormat unchanged.
        /// </summary>
        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            if (_queuedObject.ContainsKey("DateEntryFormat"))
            {
                this.DateEntryFormat = _queuedObject.GetEnum<DateEntryFormat>("DateEntryFormat");
            }
            if (_queuedObject.ContainsKey("TimeEntryFormat"))
            {
                this.TimeEntryFormat = _queuedObject.GetEnum<TimeEntryFormat>("TimeEntryFormat");
            }
        }

        #endregion Methods
    }
}
