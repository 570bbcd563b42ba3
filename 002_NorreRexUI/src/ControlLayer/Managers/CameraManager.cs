using System;

using NorreRex.Objects;

namespace NorreRex.UI.ControlLayer.Managers
{
    /// <summary>
    /// Hands the outcome of a photo (the result code and the blob the photo was stored in) to
    /// whoever listens on CameraResult.
    /// </summary>
    public class CameraManager
    {
        public delegate void CameraResultDelegate(Android.App.Result _result, BlobPointer _resultBlob);

        public event CameraResultDelegate CameraResult;
    }
}
