/*
 * Shows one image, taken from the question's input method, in a view that fills the page, and
 * records a fixed TRUE as the answer. Loading runs off the UI thread. It takes the bitmap out of
 * the blob's in-memory reference, uses a skin placeholder when that fails, and hands the result to
 * the view through RunOnUiThread. The bitmap is kept in a field so that Dispose can detach it from
 * the view and then release it.
 */
using System;
using System.ComponentModel;

using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Runtime;
using Android.Widget;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using NorreRex.UI.ControlLayer.Pages;

namespace DalviTor.InterfaceLayer.Pages.Input
{
    /// <summary>
    /// Informational photo page: shows the photo the question carries (its input method's blob);
    /// there is nothing to enter, so viewing it records TRUE like the instruction page.
    /// </summary>
    [Activity(Label = "Touch Mobile", MainLauncher = false, ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class pInputViewPhoto : pInputBase
    {
        private ImageView m_ivPhoto;
        /// <summary>
        /// Holds the displayed bitmap, blob image or placeholder, so Dispose can release it.
        /// </summary>
        private Bitmap m_bmpPhoto;

        public pInputViewPhoto() : base() { }

        public pInputViewPhoto(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override void CreateLayout()
        {
            base.CreateLayout();

            m_ivPhoto = new ImageView(this);
            // FitCenter scales the whole image into the view while keeping its aspect ratio.
            m_ivPhoto.SetScaleType(ImageView.ScaleType.FitCenter);
            m_ivPhoto.SetBackgroundColor(Color.Transparent);
            m_content.AddView(m_ivPhoto, new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent));
        }

        /// <summary>
        /// Runs on the loading worker: the blob is fetched (downloaded when not on the device yet);
        /// without one the placeholder image is shown.
        /// </summary>
        protected override void Loading(object sender, DoWorkEventArgs e)
        {
            base.Loading(sender, e);

            Bitmap bmp = null;
            try
            {
                // A missing question type, or an input method of another type, leaves im null, and
                // the placeholder is shown.
                ViewedSinglePhotoInputMethod im = m_bdtType == null ? null : m_bdtType.InputMethod as ViewedSinglePhotoInputMethod;
                BlobManager bm = MobileCoreController.GetInstance().BlobManager;
                // The in-memory object is read only when CheckBlob reports success for a drawing
                // held in memory.
                if (im != null && im.Blob != null && CheckBlob(bm, im.Blob, ImageStoreFileType.Drawing, MediaReferenceType.InMemory))
                {
                    bmp = im.Blob.DrawingMediaReference.InMemoryObject as Bitmap;
                    // The blob's reference is cleared once the bitmap is taken, so the page's
                    // field becomes its holder and Dispose releases it.
                    im.Blob.DrawingMediaReference.InMemoryObject = null;
                }
            }
            catch (Exception ex)
            {
                // A failure while fetching is logged, not rethrown; with bmp still null, the
                // placeholder follows.
                TraceFileHelper.Exception(ex);
            }

            // This also covers an in-memory object that is not a Bitmap, since the "as" cast then
            // gives null.
            if (bmp == null)
            {
                bmp = LoadDefaultImage("Misc\\MediaFile\\img_PhotoPlaceholder");
            }

            m_bmpPhoto = bmp;
            // The ImageView may only be touched on the UI thread, and Loading runs on a worker.
            RunOnUiThread(() => m_ivPhoto.SetImageBitmap(m_bmpPhoto));
        }

        protected override PageParameterDictionary FormulateOutput()
        {
            PageParameterDictionary ppd = new PageParameterDictionary();
            ppd.AddInputParameter(m_strFieldName, Tristate.True);
            return ppd;
        }

        protected override void SetForReentry()
        {
            //do nothing
        }

        protected override void Dispose(bool _disposing)
        {
            base.Dispose(_disposing);
            if (m_ivPhoto != null)
            {
                // The view lets go of the image first, so it is no longer showing the bitmap when
                // the bitmap is disposed below.
                m_ivPhoto.SetImageBitmap(null);
                m_ivPhoto.Dispose();
                m_ivPhoto = null;
            }
            if (m_bmpPhoto != null)
            {
                m_bmpPhoto.Dispose();
                m_bmpPhoto = null;
            }
        }
    }
}
