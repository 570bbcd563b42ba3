using System;
using System.Linq;

namespace NorreRex.Objects.InputMethods
{
    /// <summary>
    /// Manual Position Selection
    /// </summary>
    [Serializable]
    public class ManualPositionInputMethod : AbstractPositionInputMethod
    {
        #region Overrides of AbstractInputMethod

        /// <summary>
        /// Answer Sub Type
        /// </summary>
        public override string AnswerSubType
        {
            // This sub type text identifies the variant and may appear in the form designer.
            get { return "Manual Position Selection"; }
        }

        /// <summary>
        /// A short version of this Answer Type
        /// </summary>
        public override string ShortAnswerType
        {
            // This short name must stay unique among the input methods, because it abbreviates the
            // answer type.
            get { return "ManPos"; }
        }

        /// <summary>
        /// Copy this instance of <see cref="AbstractInputMethod"/>
        /// </summary>
        /// <returns>Copy of this input method</returns>
        public override AbstractInputMethod Copy()
        {
            // The copy is a fresh instance, so no position settings held by the base are carried
            // over to it.
            return new ManualPositionInputMethod();
        }

        /// <summary>
        /// Gets a queued object representation of this input method
        /// </summary>
        /// <returns>Queued Object</returns>
        public override QueuedObject GetQueuedObject()
        {
            // The base queues the shared position settings. The type name set next makes the
            // object reload as this class.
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
