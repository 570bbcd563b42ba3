/*
 * Extends the viewed informational method with a Photo subtype and a BlobPointer. The BlobPointer
 * is the only value carried into copies and the only entry added to the queued form.
 */
using System;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public class ViewedSinglePhotoInputMethod : ViewedInformationalInputMethod
    {
        #region Public Members

        public NorreRex.Objects.BlobPointer Blob { get; set; }

        #endregion

        #region Overrides
        public override string AnswerSubType
        {
            get { return "Photo"; }
        }

        public override AbstractInputMethod Copy()
        {
            // Only Blob is set on the copy; other inherited state starts from the defaults of a
            // new object.
            return new ViewedSinglePhotoInputMethod { Blob = this.Blob };
        }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject inputMethodQueueObject = base.GetQueuedObject();
            // The base already set the name; GetType yields the same runtime type both times.
            inputMethodQueueObject.SetTypeName(this.GetType());
            inputMethodQueueObject.Add("Blob", this.Blob);
            return inputMethodQueueObject;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            // Read with no ContainsKey check, unlike the optional keys in several other input
            // methods.
            this.Blob = queuedObject.GetObject<BlobPointer>("Blob");
        }
        #endregion
    }
}
