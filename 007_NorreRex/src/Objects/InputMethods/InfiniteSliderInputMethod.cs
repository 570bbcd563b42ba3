using System;
using System.Linq;
using System.Xml.Serialization;

namespace NorreRex.Objects.InputMethods
{
    /// <summary>
    /// Infinite slider input method
    /// </summary>
    [Serializable]
    public class InfiniteSliderInputMethod : DecimalInputMethod
    {
        #region Overrides of AbstractInputMethod

        /// <summary>
        /// Answer Type
        /// </summary>
        public override string AnswerType
        {
            // Slider answers share this type name, so the "Infinite" sub type is what tells this
            // variant apart from the notched slider.
            get { return "Slider"; } 
        }

        /// <summary>
        /// Answer Sub Type
        /// </summary>
        public override string AnswerSubType
        {
            get { return "Infinite"; }
        }

        /// <summary>
        /// Copy this instance of <see cref="AbstractInputMethod"/>
        /// </summary>
        /// <returns>Copy of this input method</returns>
        public override AbstractInputMethod Copy()
        {
            // The copy gets a fresh default instance, so any decimal settings held by the base
            // class are not carried over to it.
            return new InfiniteSliderInputMethod();
        }

        /// <summary>
        /// Gets a queued object representation of this input method
        /// </summary>
        /// <returns>Queued Object</returns>
        public override QueuedObject GetQueuedObject()
        {
            // The base fills in the shared settings first; the type name set next replaces
            // whatever type name the base wrote, so the object reloads as this class.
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
