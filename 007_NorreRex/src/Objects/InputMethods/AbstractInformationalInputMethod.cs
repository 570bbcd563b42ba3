/*
 * Abstract base for informational entries: it reports the "Informational" answer type with a
 * Tristate data type and queues nothing beyond the base fields.
 */
using System;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public abstract class AbstractInformationalInputMethod : AbstractInputMethod
    {
        public override string AnswerType { get { return "Informational"; } }
        public override BiomeType DataType { get { return new BiomeType(typeof(Enums.Tristate)); } }
        /// <summary>
        /// Because this returns false, the base RoamingDefault setter drops every assignment,
        /// including one coming from a queued object.
        /// </summary>
        public override bool DesignerSupportRoamingDefault { get { return false; } }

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
