using System;

namespace NorreRex.Objects.InputMethods
{
    /// <summary>
    /// Free text entry ("Text Entry").
    /// </summary>
    [Serializable]
    public class TextInputMethod : AbstractTextInputMethod
    {
        /// <summary>
        /// What tapping the answer offers on a device: dial it, show it on a map, mail it.
        /// </summary>
        public enum TextInteractiveOptions
        {
            None = 0,
            Phone = 1,
            Address = 2,
            MapIt = 3,
            Email = 4,
            PhoneDialer = 5
        }

        public TextInputMethod()
        {
        }

        public TextInputMethod(TextInputMethod source)
        {
            this.RoamingDefault = source.RoamingDefault;
            this.InteractiveOption = source.InteractiveOption;
            this.DisableKeyboard = source.DisableKeyboard;
            this.NextEntryAfterScan = source.NextEntryAfterScan;
        }

        public TextInteractiveOptions InteractiveOption { get; set; }

        /// <summary>
        /// The device keeps its soft keyboard closed for this answer (a scanner types it in).
        /// </summary>
        public bool DisableKeyboard { get; set; }

        /// <summary>
        /// A barcode scan fills the answer and moves on to the next question.
        /// </summary>
        public bool NextEntryAfterScan { get; set; }

        public override string AnswerType { get { return "Text Entry"; } }
        public override string AnswerSubType
        {
            get { return "Text"; }
        }

        public override string ShortAnswerType => "Text";

        public override AbstractInputMethod Copy()
        {
            return new TextInputMethod(this);
        }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = base.GetQueuedObject();
            queuedObject.SetTypeName(this.GetType());
            queuedObject.Add("InteractiveOption", InteractiveOption);
            queuedObject.Add("DisableKeyboard", DisableKeyboard);
            queuedObject.Add("NextEntryAfterScan", NextEntryAfterScan);
            return queuedObject;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            InteractiveOption = queuedObject.GetEnum<TextInteractiveOptions>("InteractiveOption");
            DisableKeyboard = queuedObject.GetBool("DisableKeyboard");
            NextEntryAfterScan = queuedObject.GetBool("NextEntryAfterScan");
        }
    }
}
