using System;

using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Widget;

namespace NorreRex.UI.InterfaceLayer
{
    /// <summary>
    /// A plain ImageView that carries the Guid of its file blob, so a background image load can
    /// tell whether the view still shows the row it was started for.
    /// </summary>
    public class SimpleImageView : ImageView, ISimpleImageView
    {
        #region Properties

        #region public bool DisposeOnSet { get; set; }

        /// <summary>
        /// When true, setting a new image disposes the drawable the view held before.
        /// </summary>
        public bool DisposeOnSet { get; set; }

        #endregion

        #region public System.Guid FileBlobGuid { get; set; }

        public Guid FileBlobGuid { get; set; }

        #endregion

        #region public Android.Graphics.Drawables.Drawable Image

        public Drawable Image
        {
            get { return Drawable; }
            set { SetImageDrawable(value); }
        }

        #endregion

        #endregion

        #region Constructors

        public SimpleImageView(Context _context) : base(_context)
        {
        }

        public SimpleImageView(Context _context, IAttributeSet _attrs) : base(_context, _attrs)
        {
        }

        #endregion

        #region Overrides

        public override void SetImageDrawable(Drawable _drawable)
        {
            Drawable old = Drawable;
            base.SetImageDrawable(_drawable);
            DisposeOld(old, _drawable);
        }

        public override void SetImageBitmap(Bitmap _bitmap)
        {
            Drawable old = Drawable;
            base.SetImageBitmap(_bitmap);
            DisposeOld(old, Drawable);
        }

        #endregion

        #region private void DisposeOld(Drawable _old, Drawable _new)

        private void DisposeOld(Drawable _old, Drawable _new)
        {
            if (DisposeOnSet && _old != null && _old != _new)
            {
                _old.Dispose();
            }
        }

        #endregion
    }
}
