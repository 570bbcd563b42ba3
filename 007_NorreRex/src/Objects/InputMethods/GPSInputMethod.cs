/*
 * Simple GPS input method with the short tag GPS, adding no state to AbstractGPSInputMethod. Copy
 * builds a new instance. Serialization writes the base entries plus the type name, and loading
 * only calls the base.
 */
using System;
using NorreRex.Interfaces;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public class GPSInputMethod : AbstractGPSInputMethod
    {
        #region Properties

        public override String AnswerSubType
        {
            get { return "Simple"; }
        }

        public override String ShortAnswerType
        {
            get { return "GPS"; }
        }

        #endregion Properties

        #region Methods

        public override AbstractInputMethod Copy()
        {
            return new GPSInputMethod();
        }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            // base.GetType() returns the runtime type, so the stored name is GPSInputMethod or a
            // type derived from it.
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
