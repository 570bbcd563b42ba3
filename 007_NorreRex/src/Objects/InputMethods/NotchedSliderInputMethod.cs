using System;
using System.Linq;
using System.Xml.Serialization;

namespace NorreRex.Objects.InputMethods
{
    /// <summary>
    /// Slider with notches. It holds the same notch settings as the notched dial but reports the
    /// answer type "Slider".
    /// </summary>
    [Serializable]
    public class NotchedSliderInputMethod : DecimalInputMethod
    {
        #region Overrides of AbstractInputMethod

        /// <summary>
        /// Answer Type
        /// </summary>
        public override string AnswerType
        {
            get { return "Slider"; } 
        }

        /// <summary>
        /// Answer Sub Type
        /// </summary>
        public override string AnswerSubType
        {
            get { return "Notched"; }
        }

        /// <summary>
        /// Copy this instance of <see cref="AbstractInputMethod"/>
        /// </summary>
        /// <returns>Copy of this input method</returns>
        public override AbstractInputMethod Copy()
        {
            // The copy is a fresh instance, so the notch settings reset to 0 in the copy.
            return new NotchedSliderInputMethod();
        }

        /// <summary>
        /// Number of predefined notches in this notched input method
        /// </summary>
        public int NotchCount { get; set; }

        /// <summary>
        /// Difference between, or the distance between, each notch
        /// </summary>
        public double NotchDifference { get; set; }

        /// <summary>
        /// Gets a queued object representation of this input method
        /// </summary>
        /// <returns>Queued Object</returns>
        public override QueuedObject GetQueuedObject()
        {
            var queuedObject = base.GetQueuedObject();

            // Set the type
            queuedObject.SetTypeName(GetType());

            // These keys must match the ones read in LoadFromQueuedObject.
            queuedObject.Add("NotchCount", NotchCount);
            queuedObject.Add("NotchDifference", NotchDifference);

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


            // The notch values are read as plain int and double rather than nullable types.
            NotchCount = queuedObject.GetInt("NotchCount");
            NotchDifference = queuedObject.GetDouble("NotchDifference");
        }

        #endregion
    }
}
