/*
 * Concrete position input method for automatic GPS assignment without position revision, with the
 * short tag APWOO. It has no fields of its own, so Copy builds a new instance. Serialization adds
 * only the type name to what AbstractPositionInputMethod writes.
 */
using System;
using NorreRex.Enums;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public class AutomaticPositionWithoutOverrideInputMethod : AbstractPositionInputMethod
    {
        #region Properties

        public override String AnswerSubType
        {
            get { return "Automatic GPS Position Assignment without position revision"; }
        }

        public override String ShortAnswerType
        {
            get { return "APWOO"; }
        }

        #endregion Properties

        #region Methods

        public override AbstractInputMethod Copy()
        {
            return new AutomaticPositionWithoutOverrideInputMethod();
        }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            // base.GetType() and this.GetType() return the same runtime Type, so the name recorded
            // here is that of the actual object.
            qo.SetTypeName(base.GetType());
            return qo;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
        }

        #endregion Methods
    }
}
