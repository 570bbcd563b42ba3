/*
 * Abstract base for numeric answers that adds an optional unit-of-measure list type and answer.
 * Both are nullable Guids, queued and restored under their property names, and roaming defaults
 * are supported.
 */
using System;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public abstract class AbstractNumericInputMethod : AbstractInputMethod
    {
        public override string AnswerType { get { return "Numerical Value Entry"; } }
        public override bool DesignerSupportRoamingDefault { get { return true; } }

        /// <summary>
        /// Both Guids stay null until they are set or loaded; GetNullableGuid is used so they can
        /// round-trip as null.
        /// </summary>
        public Guid? UnitOfMeasureListTypeGuid { get; set; }
        public Guid? UnitOfMeasureAnswerGuid { get; set; }

        public override QueuedObject GetQueuedObject()
        {
            var qo = base.GetQueuedObject();
            qo.Add("UnitOfMeasureListTypeGuid", UnitOfMeasureListTypeGuid);
            qo.Add("UnitOfMeasureAnswerGuid", UnitOfMeasureAnswerGuid);

            return qo;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            UnitOfMeasureListTypeGuid = queuedObject.GetNullableGuid("UnitOfMeasureListTypeGuid");
            UnitOfMeasureAnswerGuid = queuedObject.GetNullableGuid("UnitOfMeasureAnswerGuid");
        }
    }
}
