using System;
using System.Linq;

namespace NorreRex.Objects.InputMethods
{
    /// <summary>
    /// Multi Signature input method
    /// </summary>
    [Serializable]
    public class MultiSignatureInputMethod: AbstractSignatureInputMethod
    {
        #region Overrides of AbstractInputMethod

        /// <summary>
        /// Answer Sub Type
        /// </summary>
        public override string AnswerSubType
        {
            // "Multiple" separates this from the single signature type, which uses "Single".
            get { return "Multiple";}
        }

        /// <summary>
        /// A shortened version of this input method's name
        /// </summary>
        public override string ShortAnswerType
        {
            // This short name must stay unique among the signature types.
            get { return "MultiSig"; }
        }

        /// <summary>
        /// Copy this instance of <see cref="AbstractInputMethod"/>
        /// </summary>
        /// <returns>Copy of this input method</returns>
        public override AbstractInputMethod Copy()
        {
            // The copy is a fresh instance, so any signature settings held by the base are not
            // carried over.
            return new MultiSignatureInputMethod();
        }

        /// <summary>
        /// Gets a queued object representation of this input method
        /// </summary>
        /// <returns>Queued Object</returns>
        public override QueuedObject GetQueuedObject()
        {
            // The base fills in the shared settings. The type name set next makes the object
            // reload as this class.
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
