using System;
using System.Linq;

namespace NorreRex.Objects.InputMethods
{
    /// <summary>
    /// Multi Signature on graphic input method
    /// </summary>
    [Serializable]
    public class MultiSignatureOnGraphicInputMethod : AbstractSignatureInputMethod
    {
        #region Overrides of AbstractInputMethod

        /// <summary>
        /// Answer Sub Type
        /// </summary>
        public override string AnswerSubType
        {
            // This sub type is the same as the single on-graphic variant's, so the short name is
            // what tells the two apart.
            get { return "On Graphic"; }
        }

        /// <summary>
        /// A shortened version of this input method's name
        /// </summary>
        public override string ShortAnswerType
        {
            // This short name tells it apart from the single variant, "SigOn".
            get { return "MultiSigOn"; }
        }

        /// <summary>
        /// Copy this instance of <see cref="AbstractInputMethod"/>
        /// </summary>
        /// <returns>Copy of this input method</returns>
        public override AbstractInputMethod Copy()
        {
            // The copy is a fresh instance, so BaseGraphic is not carried over.
            return new MultiSignatureOnGraphicInputMethod();
        }

        /// <summary>
        /// Gets a queued object representation of this input method
        /// </summary>
        /// <returns>Queued Object</returns>
        public override QueuedObject GetQueuedObject()
        {
            var queuedObject = base.GetQueuedObject();

            // Set the type
            queuedObject.SetTypeName(GetType());

            // Return
            return queuedObject;
        }

        /// <summary>
        /// Loads this input method from a queued object
        /// </summary>
        /// <param name="queuedObject">Queued Object</param>
        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            // Call the base implementation
            base.LoadFromQueuedObject(queuedObject);
            // BaseGraphic is read back explicitly after the base load, and this replaces whatever
            // the base load set for it.
            this.BaseGraphic = queuedObject.GetObject<BlobPointer>("BaseGraphic");
        }

        #endregion
    }
}
