/*
 * Defines an informational input method with subtype Text and short type Viewed. It declares no
 * state of its own, so copying creates a bare instance and queueing only records the type name.
 */
using System;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public class ViewedInformationalInputMethod : AbstractInformationalInputMethod
    {
        public override string AnswerSubType
        {
            get { return "Text"; }
        }

        public override AbstractInputMethod Copy()
        {
            // Nothing is carried over, as the class declares no per-object values.
            return new ViewedInformationalInputMethod();
        }

        public override string ShortAnswerType => "Viewed";

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject inputMethodQueueObject = base.GetQueuedObject();
            inputMethodQueueObject.SetTypeName(this.GetType());
            return inputMethodQueueObject;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
        }
    }
}
