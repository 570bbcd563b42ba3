/*
 * Shows media items in a horizontal Gallery through an ImageAdapter, optionally keeping an add
 * button as the first item. The button is an ordinary wrapper inserted at index 0 and recognised
 * only by the Guid stored in m_buttonGuid, so adding or removing it leaves other items alone. An
 * Ok camera result loads the blob's drawing thumbnail into memory and appends a wrapped copy at
 * the end. Dispose unhooks the camera handler, detaches the adapter and releases every item's
 * media references.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.Views;
using Android.Views.Animations;
using Android.Graphics;
using NorreRex.Objects;
using NorreRex.Enums;
using NorreRex.UI.ControlLayer.Managers;
using NorreRex.UI.ControlLayer.Skinning;


namespace NorreRex.UI.InterfaceLayer.MediaBar
{
    /// <summary>
    /// Handles cached display of BlobPointerWrappers and their drawing thumbnail image
    /// </summary>
    public class ImageBar : Gallery
    {
        private int m_SpacingWidth;

        private ImageAdapter m_imageAdapter;
        private CameraManager m_camera;

        bool m_bPerformAddMedia;

        /// <summary>
        /// Setting true inserts the button at index 0 if it is missing, and setting false removes
        /// it. Repeating the same value changes nothing, because both methods first check the first
        /// item's Guid.
        /// </summary>
        public bool PerformAddMedia 
        {
            get
            {
                return this.m_bPerformAddMedia;
            }
            set
            {
                this.m_bPerformAddMedia = value;
                if (this.m_bPerformAddMedia)
                {
                    this.AddButton();
                }
                else
                {
                    this.RemoveButton();
                }
            }
        }

        #region WRAPPERS

        public int SpacingWidth 
        {
            get
            {
                return this.m_SpacingWidth;
            }
            set
            {
                this.m_SpacingWidth = value;
            }
        }

        /// <summary>
        /// The count includes the add button while it is shown.
        /// </summary>
        public int Count
        {
            get
            {
                return this.m_imageAdapter.Count;
            }
        }

        #endregion

        Guid m_buttonGuid = Guid.Empty;
        Context context;
        Activity m_CurrentActivity;

        public ImageBar(Context context, Activity _currentActivity)
            : base(context)
        {
            this.m_CurrentActivity = _currentActivity;
            this.context = context;
            this.Initialize();
        }

        void ImageBar_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Shrinks the tapped view to half size around its centre over 150 ms. With one
            // reversed repeat it grows back, giving a 300 ms pulse.
            ScaleAnimation anim = new ScaleAnimation(1f, 0.5f, 1f, 0.5f, e.View.Width / 2, e.View.Height / 2);
            anim.Interpolator = new AccelerateDecelerateInterpolator();
            anim.Duration = 150;
            anim.RepeatMode = RepeatMode.Reverse;
            anim.RepeatCount = 1;
            e.View.StartAnimation(anim);
            // Position 0 counts as the add button only while PerformAddMedia is true; otherwise it
            // is an ordinary item.
            if (this.PerformAddMedia && e.Position == 0)
            {
                this.AddMedia();                
            }
        }

        private void AddMedia()
        {
        }

        /// <summary>
        /// Handles the result of the camera
        /// </summary>
        /// <param name="_result"></param>
        private void m_camera_CameraResult(Android.App.Result _result, BlobPointer _resultBlob)
        {
            if (_result == Android.App.Result.Ok)
            {
                // The drawing thumbnail is loaded into memory first, because ImageAdapter.GetView
                // reads that reference's InMemoryObject.
                Controllers.MobileCoreController.GetInstance().BlobManager.LoadBlob(_resultBlob, ImageStoreFileType.DrawingThumbnail, MediaReferenceType.InMemory);

                BlobPointerWrapper _bpw = new BlobPointerWrapper(_resultBlob);
                // The new item is appended at the end, so it follows the add button.
                this.Add(_bpw);
            }
        }

        bool ImageBar_ItemLongClick(AdapterView _adapterView, View _view, int _position, long _long)
        {
            ((ViewGroup)_adapterView).RemoveView(_view);
            return true;
        }

        /// <summary>
        /// Initialize
        /// </summary>
        void Initialize()
        {
            this.m_camera = new CameraManager();
            this.m_camera.CameraResult += new CameraManager.CameraResultDelegate(m_camera_CameraResult);

            this.m_imageAdapter = new ImageAdapter(this.context);
            // The adapter must be assigned before PerformAddMedia is set below, because AddButton
            // returns without inserting anything while Adapter is null.
            this.Adapter = this.m_imageAdapter;

            this.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(ImageBar_ItemClick);
            this.PerformAddMedia = true;
        }

        void AddButton()
        {
            if (this.Adapter == null)
            {
                return;
            }
            //Check if we already have button or the first item is not it.
            if (this.Adapter.Count == 0 || this.m_imageAdapter.BlobPointers[0].Guid != m_buttonGuid)
            {
                // The button is inserted when the bar is empty or its first item is not the
                // tracked button. Each insert creates a fresh Guid, which replaces the tracked
                // one.
                Android.Graphics.Bitmap bmp = (Android.Graphics.Bitmap)SkinManager.Instance["Common\\Buttons\\Images\\img_X"];
                BlobPointerWrapper btn = new BlobPointerWrapper();
                btn.DrawingThumbnailMediaReference = new MediaReference(Enums.MIMETypes.JPEG);
                btn.DrawingThumbnailMediaReference.InMemoryObject = bmp;

                btn.IsButton = true;
                btn.Guid = Guid.NewGuid();
                m_buttonGuid = btn.Guid;

                this.m_imageAdapter.Insert(0, btn);
            }
        }

        void RemoveButton()
        {
            if (this.Adapter == null)
                return;
            //Check if we already have button or the first item is not it.
            if (this.Adapter.Count > 0 && this.m_imageAdapter.BlobPointers[0].Guid == m_buttonGuid)
            {
                // Only index 0 is removed, and only when its Guid matches, so a bar whose first
                // item is a regular blob is left unchanged.
                this.m_imageAdapter.Remove(0);
            }
        }

        /// <summary>
        /// Public access to adding a blobpointerwrapper.
        /// </summary>
        /// <returns></returns>
        public void Add(BlobPointerWrapper _blobPointerWraper)
        {
            this.m_imageAdapter.Add(_blobPointerWraper);
        }
        /// <summary>
        /// Public access to adding a range of blobpointerwrappers
        /// </summary>
        /// <returns></returns>
        public void AddRange(BlobPointerWrapper[] _blobPointerWrapers)
        {
            this.m_imageAdapter.AddRange(_blobPointerWrapers);
        }

        /// <summary>
        /// Remove a specific blobpointerwrapper
        /// </summary>
        /// <returns></returns>
        public void Remove(BlobPointerWrapper _blobPointerWraper)
        {
            this.m_imageAdapter.Remove(_blobPointerWraper);
        }

        /// <summary>
        /// REmove pointerwrapper at specified Index
        /// </summary>
        /// <returns></returns>
        public void Remove(int Index)
        {
            this.m_imageAdapter.Remove(Index);
        }

        /// <summary>
        /// Get item at index.
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        public BlobPointerWrapper Get(int Index)
        {
            return this.m_imageAdapter.Get(Index);
        }

        protected override void Dispose(bool _disposing)
        {
            base.Dispose(_disposing);
            // Unsubscribing with a new delegate instance works because delegates compare equal
            // when their target and method match.
            this.m_camera.CameraResult -= new CameraManager.CameraResultDelegate(m_camera_CameraResult);

            // The adapter is detached from the gallery before its items release their media
            // references.
            this.Adapter = null;
            foreach (BlobPointerWrapper bpw in m_imageAdapter.BlobPointers)
            {
                bpw.CleanMediaReferences();
            }
            m_imageAdapter.Dispose();
            m_imageAdapter = null;
        }
    }
}
