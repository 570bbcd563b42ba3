/*
 * Describes a time-only date/time input method with one extra setting, the TimeEntryFormat. That
 * setting is carried through copies and through the QueuedObject form, after whatever the
 * AbstractDateTimeInputMethod base writes or reads.
 */
using System;
using NorreRex.Enums;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public class TimeInputMethod : AbstractDateTimeInputMethod
    {
        #region ctor
        public TimeInputMethod()
        {
        }

        #endregion
        public TimeInputMethod(TimeInputMethod source)
            : base(source)
        {
            this.TimeEntryFormat = source.TimeEntryFormat;
        }

        /// <summary>
        /// The escaped backslash makes the stored text Date\Time, with a single backslash.
        /// </summary>
        public override string AnswerType { get { return "Date\\Time"; } }
        public override string AnswerSubType
        {
            get { return "Time only"; }
        }

        public override string ShortAnswerType => "Time";
        public TimeEntryFormat TimeEntryFormat { get; set; }


        public override AbstractInputMethod Copy()
        {
            return new TimeInputMethod(this);
        }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject dateInputMethodQueueObject = base.GetQueuedObject();
            dateInputMethodQueueObject.SetTypeName(this.GetType());
            dateInputMethodQueueObject.Add("TimeEntryFormat", this.TimeEntryFormat);
            return dateInputMethodQueueObject;
        }

        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);

            // Older queued data may lack the key; the format then keeps the value it had before
            // loading, such as one set by a subclass constructor.
            if (_queuedObject.ContainsKey("TimeEntryFormat"))
                this.TimeEntryFormat = _queuedObject.GetEnum<TimeEntryFormat>("TimeEntryFormat");
        }
    }
}
