using System;
using System.Linq;

namespace NorreRex.Objects.InputMethods
{
    /// <summary>
    /// A "Notched Dial".  Can snap to a certain number of defined settings 
    /// </summary>
    [Serializable]
    public class NotchedDialInputMethod : DecimalInputMethod
    {
        #region Overrides of AbstractInputMethod

        /// <summary>
        /// Answer Type
        /// </summary>
        public override string AnswerType
        {
            // Dial answers share this type name, and "Notched" tells this variant apart.
            get { return "Dial"; }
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
            // The copy is a fresh instance, so NotchCount and NotchDifference fall back to 0 and
            // are not carried over to it.
            return new NotchedDialInputMethod();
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

            // The notch settings are queued after the base settings under their own keys. The load
            // must read back the same keys.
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

            // GetInt and GetDouble are not nullable, unlike the bounds, which are read as nullable
            // elsewhere.
            NotchCount = queuedObject.GetInt("NotchCount");
            NotchDifference = queuedObject.GetDouble("NotchDifference");
        }

        #endregion
    }
}
