/*
 * Extends the boolean base with a caption for a third choice and reports the "Boolean_NA" answer
 * type. The data stays a Tristate, and nothing extra is queued.
 */
using System;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public abstract class AbstractBooleanNAInputMethod : AbstractBooleanInputMethod
	{
		/// <summary>
		/// Caption for the third choice, supplied by each concrete subclass.
		/// </summary>
		public abstract string NAText { get; }

		public override string AnswerType { get { return "Boolean_NA"; } }
        public override BiomeType DataType { get { return new BiomeType(typeof(Enums.Tristate)); } }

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
