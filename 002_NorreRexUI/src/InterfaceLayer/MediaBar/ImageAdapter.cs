/*
 * Backs the media bar Gallery with a list of BlobPointerWrapper items, producing one fixed-size
 * ImageView per item. GetView shows the drawing thumbnail when present, otherwise the original
 * thumbnail, and frames it with the wrapper's border color and width. Every mutating wrapper
 * method calls NotifyDataSetChanged so the gallery re-reads Count and rebuilds its views.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using NorreRex.UI.ControlLayer.Skinning;

namespace NorreRex.UI.InterfaceLayer.MediaBar
{
    /// <summary>
    /// Adapter that provides for the actual operation of the operation of the ImageBar
    /// </summary>
    public class ImageAdapter : BaseAdapter
    {
        private Context context;
        private List<BlobPointerWrapper> m_blobPointers = new List<BlobPointerWrapper>();

        /// <summary>
        /// ctor. Requires context
        /// </summary>
        /// <param name="c"></param>
        public ImageAdapter(Context c)
        {
            context = c;
        }

        /// <summary>
        /// ctor. Requires context
        /// </summary>
        /// <param name="c"></param>
        public ImageAdapter(Context c, List<BlobPointerWrapper> l_bpw)
        {
            context = c;
            // The caller's list is stored as is, so changes made through either reference affect
            // the other. Changes made outside the adapter are not announced to the gallery.
            this.m_blobPointers = l_bpw;
        }

        protected override void Dispose(bool _disposing)
        {
            foreach (BlobPointerWrapper bpw in this.m_blobPointers)
            {
                // Each wrapper releases its media references when the adapter is disposed.
                bpw.CleanMediaReferences();
            }
            base.Dispose(_disposing);
        }
        public override int Count
        {
            // Returns 0 for a null list, which the second constructor or the BlobPointers setter
            // could store.
            get { if (this.m_blobPointers != null)
                return this.m_blobPointers.Count;
            else
                return 0; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // Always returns null, so callers that need the typed item use Get instead.
            return null;
        }

        /// <summary>
        /// Wrapper
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public BlobPointerWrapper Get(int position)
        {
            return this.m_blobPointers[position];
        }
        public override long GetItemId(int position)
        {
            // The position doubles as the id, so ids shift whenever items are inserted or removed.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ImageView i;
            // Only newly created views get the 150 by 100 pixel layout and FitXy scaling; recycled
            // views already carry them from their first creation.
            if (convertView == null)
            {  // if it's not recycled, initialize some attributes
                i = new ImageView(context);
                i.LayoutParameters = new Gallery.LayoutParams(150, 100);
                i.SetScaleType(ImageView.ScaleType.FitXy);
            }
            else
            {
                i = convertView as ImageView;
            }

            if (m_blobPointers[position].DrawingThumbnailMediaReference != null)
            {
                BlobPointerWrapper _blob = m_blobPointers[position];
                // The as cast yields null when InMemoryObject is not a Bitmap, which leaves the
                // view empty.
                i.SetImageBitmap(_blob.DrawingThumbnailMediaReference.InMemoryObject as Android.Graphics.Bitmap);
            }
            else if (m_blobPointers[position].OriginalThumbnailMediaReference != null)
            {
                BlobPointerWrapper _blob = m_blobPointers[position];
                i.SetImageBitmap(_blob.OriginalThumbnailMediaReference.InMemoryObject as Android.Graphics.Bitmap);
            }
            else
            {
                // Clearing the bitmap keeps a recycled view from still showing the previous item's
                // image.
                i.SetImageBitmap(null);
            }

            i.SetBackgroundColor(m_blobPointers[position].BorderColor);

            int nBW = m_blobPointers[position].BorderWidth;
            // The background color fills the padding, so a BorderWidth of 3 draws a 3 px frame of
            // BorderColor around the image.
            i.SetPadding(nBW, nBW, nBW, nBW);
            
            return i;
        }

        #region Wrappers

        /// <summary>
        /// Wrapper
        /// </summary>
        public void Clear()
        {
            this.m_blobPointers.Clear();
            this.NotifyDataSetChanged();
        }

        public void Add(BlobPointerWrapper _bpw)
        {
            this.m_blobPointers.Add(_bpw);
            this.NotifyDataSetChanged();
        }

        public void Insert(int _index, BlobPointerWrapper _bpw)
        {
            this.m_blobPointers.Insert(_index, _bpw);
            this.NotifyDataSetChanged();
        }

        public void AddRange(BlobPointerWrapper[] _bpws)
        {
            this.m_blobPointers.AddRange(_bpws);
            this.NotifyDataSetChanged();
        }

        public void Remove(BlobPointerWrapper _bpw)
        {
            // IndexOf returns -1 for a wrapper that is not in the list, and RemoveAt then throws
            // ArgumentOutOfRangeException.
            this.m_blobPointers.RemoveAt(this.m_blobPointers.IndexOf(_bpw));
            this.NotifyDataSetChanged();
        }

        public void Remove(int index)
        {
            this.m_blobPointers.RemoveAt(index);
            this.NotifyDataSetChanged();
        }

        /// <summary>
        /// Replacing the list through the setter also notifies the gallery, unlike changes made to
        /// the list object directly.
        /// </summary>
        public List<BlobPointerWrapper> BlobPointers { get { return this.m_blobPointers; } protected set { this.m_blobPointers = value; this.NotifyDataSetChanged(); } }

        #endregion
    }
}
