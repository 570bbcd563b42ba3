/*
 * Plain free-draw input method with the short tag FreeDraw and sub-type "Simple". It has no fields
 * of its own. Copy builds a new instance, and the queued object gets only the type name on top of
 * what AbstractFreeDrawInputMethod writes.
 */
using System;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public class FreeDrawInputMethod : AbstractFreeDrawInputMethod
    {
        #region Properties

        public override String AnswerSubType
        {
            get { return "Simple"; }
        }

        public override String ShortAnswerType
        {
            get { return "FreeDraw"; }
        }

        #endregion Properties

        #region Methods

        public override AbstractInputMethod Copy()
        {
            return new FreeDrawInputMethod();
        }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            // GetType is non-virtual, so base.GetType() yields the runtime type and the stored
            // name is FreeDrawInputMethod.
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
