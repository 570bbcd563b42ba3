/*
 * Sorts input methods into two groups by type checks. IsBinaryInputType covers file, photo,
 * signature, drawing, video and audio inputs. IsMultiInputType covers inputs that hold several
 * values, including multi pick lists, multi users and multi related documents. File bucket and the
 * multi media inputs belong to both groups.
 */
using NorreRex.Objects.InputMethods;


namespace NorreRex.Reporting.Helpers
{
    public static class TypeHelper
    {
        /// <summary>
        /// Because it uses is, a subclass of any listed type also counts as binary. Any other
        /// method, and null, returns false.
        /// </summary>
        public static bool IsBinaryInputType(AbstractInputMethod method)
        {
            if (method is FileBucketInputMethod)
            { return true; } 
            if (method is SinglePhotoInputMethod)
            { return true; }
            if (method is MultiPhotoInputMethod)
            { return true; }
            if (method is SingleSignatureInputMethod)
            { return true; }
            if (method is SingleSignatureOnGraphicInputMethod)
            { return true; }
            if (method is MultiSignatureInputMethod)
            { return true; }
            if (method is MultiSignatureOnGraphicInputMethod)
            { return true; }
            if (method is FreeDrawInputMethod)
            { return true; }
            if (method is FreeDrawOnGraphicInputMethod)
            { return true; }
            if (method is MultiVideoInputMethod)
            { return true; }
            if (method is SingleVideoInputMethod)
            { return true; }
            if (method is SingleAudioInputMethod)
            { return true; }
            if (method is MultiAudioInputMethod)
            { return true; }
            return false;
        }

        /// <summary>
        /// Single photo, signature, video and audio inputs are binary but not multi. Like the
        /// method above, it returns false for null or for unlisted types.
        /// </summary>
        public static bool IsMultiInputType(AbstractInputMethod method)
        {
            if (method is FileBucketInputMethod)
            { return true; }
            if (method is MultiPhotoInputMethod)
            { return true; }
            if (method is MultiSignatureInputMethod)
            { return true; }
            if (method is MultiSignatureOnGraphicInputMethod)
            { return true; }
            if (method is MultiVideoInputMethod)
            { return true; }
            if (method is MultiAudioInputMethod)
            { return true; }
            if (method is MultiPickListInputMethod)
            { return true; }
            if (method is MultiUserInputMethod)
            { return true; }
            if (method is MultiRelatedDocumentInputMethod)
            { return true; }
            return false;
        }
    }
}
