using System;
using System.Linq;

namespace NorreRex.Objects.InputMethods
{
    /// <summary>
    /// Pick List input method
    /// </summary>
    [Serializable]
    public class MultiPickListInputMethod: AbstractPickListInputMethod
    {
        #region Overrides of AbstractInputMethod

        /// <summary>
        /// Answer Type
        /// </summary>
        public override string AnswerType
        {
            // The answer type itself marks the list as multi pick, and the sub type stays
            // "Simple".
            get { return "Multi-Pick List";}
        }

        /// <summary>
        /// Answer Sub Type
        /// </summary>
        public override string AnswerSubType
        {
            get { return "Simple";}
        }

        /// <summary>
        /// A shortened version of this input method's name
        /// </summary>
        public override string ShortAnswerType
        {
            // This short name tells it apart from the single pick list ("SPL").
            get { return "MPL"; }
        }

        /// <summary>
        /// Copy this instance of <see cref="AbstractInputMethod"/>
        /// </summary>
        /// <returns>Copy of this input method</returns>
        public override AbstractInputMethod Copy()
        {
            // The copy is a fresh instance, so the list settings held by the base, including its
            // choices, are not carried over.
            return new MultiPickListInputMethod();
        }

        /// <summary>
        /// Gets a queued object representation of this input method
        /// </summary>
        /// <returns>Queued Object</returns>
        public override QueuedObject GetQueuedObject()
        {
            // The base queues the list settings. The type name must be this class for the object
            // to reload correctly.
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
