/*
 * Abstract base for yes/no answers stored as a Tristate. Subclasses supply the true and false
 * captions, and the queue overrides only defer to the base.
 */
using System;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public abstract class AbstractBooleanInputMethod : AbstractInputMethod
	{
		public abstract string TrueText { get; }
		public abstract string FalseText { get; }

		public override string AnswerType { get { return "Boolean"; } }
        public override BiomeType DataType { get { return new BiomeType(typeof(Enums.Tristate)); } }
        /// <summary>
        /// Returning true lets the base RoamingDefault setter store values for this answer type.
        /// </summary>
        public override bool DesignerSupportRoamingDefault { get { return true; } }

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
