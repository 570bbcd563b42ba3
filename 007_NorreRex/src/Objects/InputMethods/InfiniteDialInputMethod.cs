/*
 * Infinite dial input method, built on DecimalInputMethod, with answer type "Dial" and sub-type
 * "Infinite". It keeps all the decimal settings and their serialization. It adds only its type
 * name to the queued object. Copy returns a new instance.
 */
using System;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public class InfiniteDialInputMethod : DecimalInputMethod
    {
        public override String AnswerType
        {
            get { return "Dial"; }
        }

        public override String AnswerSubType
        {
            get { return "Infinite"; }
        }

        public override AbstractInputMethod Copy()
        {
            return new InfiniteDialInputMethod();
        }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            qo.SetTypeName(base.GetType());
            return qo;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
        }
    }
}
