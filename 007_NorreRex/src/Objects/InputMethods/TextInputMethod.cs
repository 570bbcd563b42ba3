using System;

namespace NorreRex.Objects.InputMethods
{
    /// <summary>
    /// Free text entry ("Text Entry").
    /// </summary>
    [Serializable]
    public class TextInputMethod : AbstractTextInputMethod
    {
        public TextInputMethod()
        {
        }

        public TextInputMethod(TextInputMethod source)
        {
            this.RoamingDefault = source.RoamingDefault;
        }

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
            return queuedObject;
        }
    }
}
