using System;
using System.Linq;

namespace NorreRex.Objects.InputMethods
{
    /// <summary>
    /// Single Signature on graphic input method
    /// </summary>
    [Serializable]
    public class SingleSignatureOnGraphicInputMethod : AbstractSignatureInputMethod
    {
        #region Overrides of AbstractInputMethod

        /// <summary>
        /// Answer Sub Type
        /// </summary>
        public override string AnswerSubType
        {
            // "On Graphic" is shared with the multi on-graphic variant, so the short names are
            // what tell the two apart.
            get { return "On Graphic"; }
        }

        /// <summary>
        /// A shortened version of this input method's name
        /// </summary>
        public override string ShortAnswerType
        {
            // This short name tells it apart from "MultiSigOn".
            get { return "SigOn"; }
        }

        /// <summary>
        /// Copy this instance of <see cref="AbstractInputMethod"/>
        /// </summary>
        /// <returns>Copy of this input method</returns>
        public override AbstractInputMethod Copy()
        {
            // The copy is a fresh instance, so any base graphic held by the base is not carried
            // over.
            return new SingleSignatureOnGraphicInputMethod();
        }

        /// <summary>
        /// Gets a queued object representation of this input method
        /// </summary>
        /// <returns>Queued Object</returns>
        public override QueuedObject GetQueuedObject()
        {
            // Unlike the multi on-graphic variant, this load does not read BaseGraphic back
            // explicitly.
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
        }

        #endregion
    }
}
