/*
 * GPS input method for manual position selection, with the short tag GPSR. Apart from its labels
 * it is the same as the simple GPS method. It has no fields, Copy returns a new instance, and
 * serialization adds only the type name.
 */
using System;
using NorreRex.Interfaces;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public class GPSWithRefinementInputMethod : AbstractGPSInputMethod
    {
        #region Properties

        public override String AnswerSubType
        {
            get { return "Manual Position Selection"; }
        }

        public override String ShortAnswerType
        {
            get { return "GPSR"; }
        }

        #endregion Properties

        #region Methods

        public override AbstractInputMethod Copy()
        {
            return new GPSWithRefinementInputMethod();
        }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            // Because GetType is not virtual, the type name recorded here is that of the actual
            // object.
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
