using System;

namespace NorreRex.Objects.InputMethods
{
    /// <summary>
    /// Single photo answer. The camera starts automatically by default, and automatic accept is off
    /// by default.
    /// </summary>
    [Serializable]
    public class SinglePhotoInputMethod : AbstractPhotoInputMethod
    {
        #region Constructors

        /// <summary>
        /// The constructor default makes the camera start automatically. A load from a queued
        /// object without this key sets it back to false.
        /// </summary>
        public SinglePhotoInputMethod()
        {
            // By default, auto the camera
            AutoStartCamera = true;
        }
        #endregion

        /// <summary>
        /// Answer Sub Type
        /// </summary>
        public override string AnswerSubType
        {
            get { return "Single"; }
        }

        /// <summary>
        /// A shortened version of this input method's name
        /// </summary>
        public override string ShortAnswerType
        {
            get { return "Photo"; }
        }

        #region autostartcamera
        private bool m_autoStartCamera;
        /// <summary>
        /// Flag to indicate whether the camera should autostart
        /// </summary>
        public bool AutoStartCamera
        {
            get { return m_autoStartCamera; }
            set { m_autoStartCamera = value; }
        }
        #endregion

        #region autoacceptphoto

        private bool m_autoAcceptPhoto;
        /// <summary>
        /// Flag to indicate whether the picture should automatically be accepted
        /// </summary>
        public bool AutoAcceptPhoto
        {
            get { return m_autoAcceptPhoto; }
            set { m_autoAcceptPhoto = value; }
        }

        #endregion

        #region Utility Functions

        #region Overrides of AbstractInputMethod

        public override SerializableDictionary<string, string> GetSpecificProperties()
        {
            var specificProperties = base.GetSpecificProperties();
            // bool.ToString gives "True" or "False". These editor keys contain spaces, unlike the
            // queued keys.
            specificProperties.Add("Auto Start Camera", AutoStartCamera.ToString());
            specificProperties.Add("Auto Accept Photo", AutoAcceptPhoto.ToString());

            return specificProperties;
        }

        public override void SetSpecificProperties(System.Collections.Generic.IDictionary<string, string> _specificPropeties)
        {
            base.SetSpecificProperties(_specificPropeties);

            SetSpecificProperty(ref m_autoStartCamera, "Auto Start Camera", _specificPropeties);
            SetSpecificProperty(ref m_autoAcceptPhoto, "Auto Accept Photo", _specificPropeties);
        }

        public override AbstractInputMethod Copy()
        {
            // The copy is a fresh instance, so the copy gets AutoStartCamera true and
            // AutoAcceptPhoto false, whatever the source held.
            return new SinglePhotoInputMethod();
        }

        public override QueuedObject GetQueuedObject()
        {
            var queuedObject = base.GetQueuedObject();

            // Set the type
            queuedObject.SetTypeName(GetType());

            // These queued keys have no spaces and must match the ones read in the load.
            queuedObject.Add("AutoStartCamera", AutoStartCamera);
            queuedObject.Add("AutoAcceptPhoto", AutoAcceptPhoto);

            // Return
            return queuedObject;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            // Call the base implementation
            base.LoadFromQueuedObject(queuedObject);

            // set the new values if they were in the queued object.
            // These may not be in there for backwards compatibility,
            // so we need to check.

            AutoStartCamera = queuedObject.GetBool("AutoStartCamera", false);
            // A missing key gives false, so older data turns off the camera auto start that the
            // constructor enabled.
            AutoAcceptPhoto = queuedObject.GetBool("AutoAcceptPhoto", false);
        }

        #endregion

        #endregion
    }
}
