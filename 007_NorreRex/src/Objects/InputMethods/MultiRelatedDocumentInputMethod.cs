using System;
using System.Linq;

namespace NorreRex.Objects.InputMethods
{
    /// <summary>
    /// Multiple Related Document input method.  Can attach many documents of various types
    /// </summary>
    [Serializable]
    public class MultiRelatedDocumentInputMethod : AbstractRelatedDocumentQueryInputMethod
    {
        /// <summary>
        /// Answer Sub Type
        /// </summary>
        public override string AnswerSubType
        {
            // "Multiple" lets many documents be attached, while the single variant allows one.
            get { return "Multiple"; }
        }

        /// <summary>
        /// A shortened version of this input method's name
        /// </summary>
        public override string ShortAnswerType
        {
            // This short name must stay unique, since it names this query type.
            get { return "MultiRelatedDocQuery"; }
        }

        #region Overrides of AbstractInputMethod

        /// <summary>
        /// Copy this instance of <see cref="AbstractInputMethod"/>
        /// </summary>
        /// <returns>Copy of this input method</returns>
        public override AbstractInputMethod Copy()
        {
            // The copy is a fresh instance, so the query settings held by the base are not copied.
            return new MultiRelatedDocumentInputMethod();
        }

        /// <summary>
        /// Gets a queued object representation of this input method
        /// </summary>
        /// <returns>Queued Object</returns>
        public override QueuedObject GetQueuedObject()
        {
            // The base queues the query. The type name set next makes the object reload as the
            // multi variant.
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
