/*
 * Abstract base for free-draw answers: it names the "Free Draw" answer type, stores data as a
 * BlobPointer, refuses roaming defaults and queues nothing beyond the base fields.
 */
using System;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public abstract class AbstractFreeDrawInputMethod : AbstractInputMethod
    {
        public override string AnswerType { get { return "Free Draw"; } }
        public override bool DesignerSupportRoamingDefault { get { return false; } }
        public override BiomeType DataType { get { return new BiomeType(typeof(BlobPointer)); } }

        public override QueuedObject GetQueuedObject()
        {
            return base.GetQueuedObject();
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
        }
    }
}
