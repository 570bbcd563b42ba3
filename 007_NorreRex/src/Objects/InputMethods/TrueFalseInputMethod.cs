/*
 * Supplies a boolean input method labelled True and False, with short type TF, whose own members
 * are all constants.
 */
using System;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public class TrueFalseInputMethod : AbstractBooleanInputMethod
    {
        public override string AnswerSubType
        {
            get { return "True/False"; }
        }

        public override AbstractInputMethod Copy()
        {
            // Returns a new instance without carrying any state across, since nothing declared
            // here varies per object.
            return new TrueFalseInputMethod();
        }

        public override string TrueText { get { return "True"; } }
        public override string FalseText { get { return "False"; } }
        public override string ShortAnswerType => "TF";

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject inputMethodQueueObject = base.GetQueuedObject();
            // Writes the runtime type name into the queued form after the base data.
            inputMethodQueueObject.SetTypeName(this.GetType());
            return inputMethodQueueObject;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
        }
    }
}
