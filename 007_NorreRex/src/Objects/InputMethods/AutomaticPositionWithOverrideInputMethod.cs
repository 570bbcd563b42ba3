/*
 * Concrete position input method for automatic GPS assignment that allows the position to be
 * revised, with the short tag APWO. It holds no state of its own. Copy returns a new instance, and
 * GetQueuedObject only stamps the type name on top of the base entries.
 */
using System;
using NorreRex.Enums;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public class AutomaticPositionWithOverrideInputMethod : AbstractPositionInputMethod
    {
        #region Properties

        public override String AnswerSubType
        {
            get { return "Automatic GPS Position Assignment with position revision"; }
        }

        public override String ShortAnswerType
        {
            get { return "APWO"; }
        }

        #endregion Properties

        #region Methods

        public override AbstractInputMethod Copy()
        {
            return new AutomaticPositionWithOverrideInputMethod();
        }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            // GetType is not virtual, so base.GetType() still returns the runtime type, here
            // AutomaticPositionWithOverrideInputMethod.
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
