/*
 * Free-draw input method that draws over a base graphic, with the short tag FreeDrawOn. The
 * graphic is a BlobPointer. It is appended to the queued object after the base entries and type
 * name, and read back with GetObject under the same key. Copy returns a new instance.
 */
using System;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public class FreeDrawOnGraphicInputMethod : AbstractFreeDrawInputMethod
    {
        #region Properties

        public override String AnswerSubType
        {
            get { return "On Graphic"; }
        }

        public override String ShortAnswerType
        {
            get { return "FreeDrawOn"; }
        }

        #endregion Properties

        #region Methods

        public override AbstractInputMethod Copy()
        {
            return new FreeDrawOnGraphicInputMethod();
        }

        public BlobPointer BaseGraphic { get; set; }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            qo.SetTypeName(base.GetType());
            qo.Add("BaseGraphic", this.BaseGraphic);
            return qo;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            // The base load runs first; the graphic is then read from the key that GetQueuedObject
            // wrote.
            this.BaseGraphic = queuedObject.GetObject<BlobPointer>("BaseGraphic");
        }

        #endregion Methods
    }
}
