/*
 * Shows one blob's image in a read-only dialog with a transparent window background. The static
 * Show asks the controller's blob manager to load the blob's mini image by path. Only if that load
 * succeeds does it create the dialog, store the pointer, build the views and show it. CreateViews
 * must run after the pointer is set, because CreateImageLayout takes the bitmap out of the
 * pointer's in-memory media reference. Any touch or Back dismisses the dialog, and detaching from
 * the window disposes it.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Widget;
using Java.Lang;
using NorreRex.Objects;
using Android.Views;
using Android.Content.Res;
using Android.Runtime;
using NorreRex.Controllers;

namespace NorreRex.UI.InterfaceLayer.Dialogs
{
    public class BiomeMediaDialog : BiomeBaseDialog
    {

        protected LinearLayout.LayoutParams m_paramFillParent;
        protected ImageView m_ivMedia;
        protected BlobPointer m_blobPointer;

        /// <summary>
        /// Set on the first Dispose call, so the image view is disposed at most once even when
        /// Dispose runs again, for example from OnDetachedFromWindow and then from a caller.
        /// </summary>
        private bool m_bDisposed;

        public BiomeMediaDialog(Context context) : base(context)
        {
            Initialize();
        }

        public BiomeMediaDialog(Context context, int _theme) : base(context, _theme)
        {
            Initialize();
        }

        /// <summary>
        /// Runs from both constructors, before any views exist.
        /// </summary>
        protected virtual void Initialize()
        {
            DialogMode = Mode.ReadOnly;

            ColorDrawable dialogColor = new ColorDrawable(Android.Graphics.Color.Transparent);
            Window.SetBackgroundDrawable(dialogColor);
        }

        protected virtual void CreateImageLayout()
        {

            m_ivMedia = new ImageView(Context);
            m_ivMedia.SetBackgroundColor(Android.Graphics.Color.Transparent);


            // The bitmap is moved out of the media reference: the reference is cleared whatever it
            // held. If it held no Bitmap, the cast gives null and the view is still added, just
            // empty.
            Android.Graphics.Bitmap resizedBitmap = m_blobPointer.DrawingMediaReference.InMemoryObject as Android.Graphics.Bitmap;
            m_blobPointer.DrawingMediaReference.InMemoryObject = null;
            if(resizedBitmap != null)
            {
                // The using block disposes the managed Bitmap wrapper once SetImageBitmap has
                // handed the image to the view.
                using (resizedBitmap)
                {
                    m_ivMedia.SetAdjustViewBounds(true);
                    m_ivMedia.SetScaleType(ImageView.ScaleType.FitCenter);
                    m_ivMedia.SetImageBitmap(resizedBitmap);                    
                }
            }
            // MatchParent in both directions, together with FitCenter and adjusted view bounds,
            // scales the image to fit inside the padded layout while keeping its aspect ratio.
            LinearLayout.LayoutParams paramImage = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            m_mainLayout.AddView(m_ivMedia, paramImage);

        }

        protected virtual void CreateViews()
        {

            
            m_mainLayout.Orientation = Orientation.Vertical;
            m_mainLayout.SetHorizontalGravity(GravityFlags.Center);
            m_mainLayout.SetPadding(Helpers.GuiUtility.ScaledInt(10, Context), Helpers.GuiUtility.ScaledInt(10, Context), Helpers.GuiUtility.ScaledInt(10, Context), Helpers.GuiUtility.ScaledInt(10, Context));

            // Despite the field's name, these parameters wrap content in both directions rather
            // than filling the parent.
            m_paramFillParent = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);

            CreateImageLayout();
        }

        protected override void Dispose(bool _disposing)
        {

            if (!m_bDisposed)
            {
                m_bDisposed = true;

                m_ivMedia.Dispose();

            }

            base.Dispose(_disposing);
        }

        public override void OnBackPressed()
        {
            this.Dismiss();
        }

        public new void AddView(View view)
        {
            m_mainLayout.AddView(view);
        }

        public static BiomeMediaDialog Show(BlobPointer _blobPointer, Context _context)
        {
            // A null pointer or a failed load returns null, and no dialog is created.
            if ((_blobPointer != null) && MobileCoreController.GetInstance().BlobManager.LoadBlob(_blobPointer, Enums.ImageStoreFileType.Mini, Enums.MediaReferenceType.Path))
            {
                BiomeMediaDialog dialog = new BiomeMediaDialog(_context);
                dialog.m_blobPointer = _blobPointer;

                dialog.CreateViews();

                dialog.Show(1, 1);
                return dialog;
            }
            return null;
        }

        /// <summary>
        /// A touch anywhere that reaches the dialog closes it, and the event is reported as
        /// handled.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            Dismiss();
            return true;
        }

        /// <summary>
        /// Disposes the image view before the base detach runs.
        /// </summary>
        public override void OnDetachedFromWindow()
        {
            Dispose(true);
            base.OnDetachedFromWindow();
        }

        public delegate void MethodInvoker();
    }
}
