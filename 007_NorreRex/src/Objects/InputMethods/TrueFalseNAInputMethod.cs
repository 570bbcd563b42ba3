/*
 * Supplies a three-state boolean input method labelled True, False and N/A, with short type TFN.
 * All its own members are constants, so copying and queueing add nothing beyond the base class and
 * the type name.
 */
using System;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public class TrueFalseNAInputMethod : AbstractBooleanNAInputMethod
    {
        public override string AnswerSubType
        {
            get { return "True/False/NA"; }
        }

        public override AbstractInputMethod Copy()
        {
            // A bare new instance is enough, because nothing declared here varies per object.
            return new TrueFalseNAInputMethod();
        }

        public override string TrueText { get { return "True"; } }
        public override string FalseText { get { return "False"; } }
        public override string NAText { get { return "N/A"; } }
        public override string ShortAnswerType => "TFN";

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
