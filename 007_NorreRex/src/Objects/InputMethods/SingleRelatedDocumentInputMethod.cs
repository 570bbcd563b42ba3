using System;
using System.Linq;

namespace NorreRex.Objects.InputMethods
{
    /// <summary>
    /// Single related document input method.  This input method allows you to attach a single related document to the answer
    /// </summary>
    public class SingleRelatedDocumentInputMethod : AbstractRelatedDocumentQueryInputMethod
    {
        /// <summary>
        /// Answer Sub Type
        /// </summary>
        public override string AnswerSubType
        {
            // "Single" allows one attached document, while the multi variant allows many.
            get { return "Single"; }
        }

        /// <summary>
        /// A shortened version of this input method's name
        /// </summary>
        public override string ShortAnswerType
        {
            // This short name must stay unique among the related document types.
            get { return "SingleRelatedDocQuery"; }
        }


        #region Overrides of AbstractInputMethod

        /// <summary>
        /// Copy this instance of <see cref="AbstractInputMethod"/>
        /// </summary>
        /// <returns>Copy of this input method</returns>
        public override AbstractInputMethod Copy()
        {
            // The copy is a fresh instance, so the query settings held by the base are not copied.
            return new SingleRelatedDocumentInputMethod();
        }

        /// <summary>
        /// Gets a queued object representation of this input method
        /// </summary>
        /// <returns>Queued Object</returns>
        public override QueuedObject GetQueuedObject()
        {
            // The base queues the query. The type name makes the object reload as the single
            // variant.
            var queuedObject = base.GetQueuedObject();

            // Set the type
            queuedObject.SetTypeName(GetType());

            return queuedObject;
        }

        /// <summary>
        /// Loads this input method from a queued object
        /// </summary>
        /// <param name="queuedObject">Queued Object</param>
        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
        }

        #endregion
    }
}
