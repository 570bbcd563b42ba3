/*
 * Supplies a three-state boolean input method labelled Yes, No and N/A, with short type YNN. Its
 * own members are constants, so Copy returns a bare instance and queueing adds only the type name
 * to the base data.
 */
using System;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public class YesNoNAInputMethod : AbstractBooleanNAInputMethod
    {
        public override string AnswerSubType
        {
            get { return "Yes/No/NA"; }
        }

        public override AbstractInputMethod Copy()
        {
            // A fresh instance is enough, since no value declared here varies per object.
            return new YesNoNAInputMethod();
        }

        public override string TrueText { get { return "Yes"; } }
        public override string FalseText { get { return "No"; } }
        public override string NAText { get { return "N/A"; } }
        public override string ShortAnswerType => "YNN";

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
