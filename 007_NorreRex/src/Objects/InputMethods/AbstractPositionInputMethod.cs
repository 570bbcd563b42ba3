/*
 * Abstract base for position answers: it shares the "GPS Location" answer type with the GPS base
 * but has no range bounds. It stores a Position, supports roaming defaults and queues only the
 * base fields.
 */
using System;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public abstract class AbstractPositionInputMethod : AbstractInputMethod
    {
        public override string AnswerType { get { return "GPS Location"; } }
        public override bool DesignerSupportRoamingDefault { get { return true; } }

        public override QueuedObject GetQueuedObject()
        {
            return base.GetQueuedObject();
        }
        public override BiomeType DataType
        {
            get { return new BiomeType(typeof(Position)); }
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
        }
    }
}
