/*
 * Supplies a boolean input method labelled Yes and No, with short type YN. Every member it
 * declares is a constant, so Copy returns a bare instance and the queued form gets only the type
 * name beyond the base data.
 */
using System;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public class YesNoInputMethod : AbstractBooleanInputMethod
    {
        public override string AnswerSubType
        {
            get { return "Yes/No"; }
        }

        public override AbstractInputMethod Copy()
        {
            // Nothing from this object is carried into the new one.
            return new YesNoInputMethod();
        }

        public override string TrueText { get { return "Yes"; } }
        public override string FalseText { get { return "No"; } }
        public override string ShortAnswerType => "YN";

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
