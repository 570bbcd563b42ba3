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
        }

        public TextInteractiveOptions InteractiveOption { get; set; }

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
            return queuedObject;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            InteractiveOption = queuedObject.GetEnum<TextInteractiveOptions>("InteractiveOption");
        }
    }
}
