/*
 * A user control that lists media blobs as cards in a carousel and previews the focused card's
 * working and original images side by side. The list m_lBlobs is the grid's data source, and
 * SetFocusedImage keeps m_nSelectedBlobIndex and the two preview boxes in step with the visible
 * card. The handlers use that index to zoom, remove or append camera photos. New blobs also go
 * into m_dicOrigBlobs. Hosts learn of changes through OnSomethingChanged and OnBlobPointerCreated.
 * On dispose, each listed blob is cut back to its file location.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using NorreRex.Objects;
using NorreRex.Handlers;
using NorreRex.Managers;
using NorreRex.Helpers;
using NorreRex.Enums;
using NorreRex.Controllers;

using NorreRex.UI.PresentationLayer;
using NorreRex.UI.Objects;

namespace NorreRex.UI.InterfaceLayer.MediaManager
{
    public partial class MediaManager : UserControl
    {
        /// <summary>
        /// Returns the live list bound to the grid; Load swaps in a new list, so a reference taken
        /// earlier no longer matches what is shown.
        /// </summary>
        public List<BlobWrapper> BlobWrappers
        {
            get { return m_lBlobs; }
        }

        plCamera m_plCamera;
        /// <summary>
        /// Index into m_lBlobs of the card shown in the previews, or -1 for none; only
        /// SetFocusedImage sets it, and handlers recheck it against Count before indexing.
        /// </summary>
        int m_nSelectedBlobIndex;
        public delegate void BlobPointerCreatedDelegate(BlobPointer bp);
        public event BlobPointerCreatedDelegate OnBlobPointerCreated;
        public delegate void SomethingChangedDelegate();
        public event SomethingChangedDelegate OnSomethingChanged;

        public MediaManager()
        {
            InitializeComponent();

            m_nSelectedBlobIndex = -1;

            m_plCamera = new plCamera();
            Disposed += new EventHandler(MediaManager_Disposed);
            
            m_lBlobs = new List<BlobWrapper>();
            m_gcMedia.DataSource = m_lBlobs;
        }

        private void MediaManager_Disposed(object sender, EventArgs e)
        {
            // Runs RemoveAllButFileLocation on every blob still in the list; removed blobs are no
            // longer in it and are not touched.
            foreach (BlobWrapper blob in m_lBlobs)
            {
                blob.Blob.RemoveAllButFileLocation();
            }
        }

        #region Methods

        /// <summary>
        /// Only Active pointers become cards: a dictionary of three entries with one inactive shows
        /// two cards.
        /// </summary>
        public void Load(BiomeDictionary<BlobPointer> _dicBlobs)
        {
            List<BlobWrapper> lBlobWrappers = new List<BlobWrapper>();

            foreach (BlobPointer ptrBlob in _dicBlobs.Values)
            {
                if (ptrBlob.Active == true)
                {
                    lBlobWrappers.Add(BlobWrapper.Build(ptrBlob));
                }
            }
            Load(lBlobWrappers);

            // Assigned after the list overload because that overload sets m_dicOrigBlobs to null.
            m_dicOrigBlobs = _dicBlobs;
        }

        public void Load(List<BlobWrapper> _lBlobs)
        {
            // Clears both previews and the dictionary before rebinding, so nothing from the
            // previous load stays visible if the new list is empty.
            m_picDrawing.Image = null;
            m_picOrig.Image = null;
            m_dicOrigBlobs = null;

            m_lBlobs = _lBlobs;
            m_gcMedia.RefreshDataSource();
            m_gcMedia.DataSource = m_lBlobs;
            m_lvView.RefreshData();
            
            if (m_lBlobs.Count >= 0)
            {
                // With an empty list, index 0 is not below Count, so SetFocusedImage takes its
                // reset branch and leaves the selection at -1.
                SetFocusedImage(0);
            }           
        }

        #endregion
        #region Event Handlers

        /// <summary>
        /// Nothing happens unless both the resolution dialog and the camera return OK. The photo
        /// then becomes a JPG BlobPointer whose original reference points at the photo path. It is
        /// prepared, wrapped, appended and focused, then reported to the host.
        /// </summary>
        private void m_btnAddMedia_Click(object sender, EventArgs e)
        {
            BlobManager bm = MobileCoreController.GetInstance().BlobManager;

            MediaResolutionDialog mrd = new MediaResolutionDialog();
            if (mrd.ShowDialog(this) == DialogResult.OK)
            {
                if (m_plCamera.TakePhoto(this,true) == plCamera.CameraResult.OK)
                {
                    Cursor.Current = Cursors.WaitCursor;

                    BlobPointer bp = new BlobPointer(MIMETypes.JPG);

                    // The low-resolution choice sets DownscaleSize to 800; the other choice sets
                    // -2.
                    if (mrd.LowRes)
                    {
                        bp.DownscaleSize = 800;
                    }
                    else
                    {
                        bp.DownscaleSize = -2;
                    }

                    bp.OriginalMediaReference.FileLocation = plCamera.PhotoPath;

                    bm.PrepBlob(bp, true);

                    BlobWrapper bw = BlobWrapper.Build(bp);
                   
                    if (mrd.LowRes)
                    {
                        bw.Blob.DownscaleSize = 800;
                    }
                    else
                    {
                        bp.DownscaleSize = -2;
                    }

                    bw.Blob.MediaSource = MediaSource.Camera;

                    m_lBlobs.Add(bw);
                    m_lvView.RefreshData();
                    // The new card is last: with three cards the count becomes four and the view
                    // jumps to index 3.
                    m_lvView.VisibleRecordIndex = m_lBlobs.Count - 1;
                    SetFocusedImage(m_lBlobs.Count - 1);

                    m_dicOrigBlobs.Add(bw.Blob);

                    Cursor.Current = Cursors.Default;

                    // OnSomethingChanged is raised before OnBlobPointerCreated, and each only when
                    // something is subscribed.
                    if (OnSomethingChanged != null)
                    {
                        OnSomethingChanged();
                    }

                    if (OnBlobPointerCreated != null)
                    {
                        OnBlobPointerCreated(bw.Blob);
                    }
                }
            }
        }

        private void m_btnZoomDrawing_Click(object sender, EventArgs e)
        {
            // Zooms only when a valid card is selected and its preview holds an image.
            if ((m_nSelectedBlobIndex >= 0) && (m_lBlobs.Count > m_nSelectedBlobIndex) && (m_picDrawing.Image != null))
            {
                BlobPointer ptrBlob = m_lBlobs[m_nSelectedBlobIndex].Blob;
                ZoomImage(ImageStoreFileType.Drawing, ptrBlob);
            }
        }
        private void m_btnZoomOrig_Click(object sender, EventArgs e)
        {
            if ((m_nSelectedBlobIndex >= 0) && (m_lBlobs.Count > m_nSelectedBlobIndex) && (m_picOrig.Image != null))
            {
                BlobPointer ptrBlob = m_lBlobs[m_nSelectedBlobIndex].Blob;
                ZoomImage(ImageStoreFileType.Original, ptrBlob);
            }
        }
        /// <summary>
        /// Any failure while casting the in-memory object or showing the viewer is shown as an
        /// error box and traced, not passed to the caller.
        /// </summary>
        private void ZoomImage(ImageStoreFileType _ftImageType, BlobPointer _ptrBlob)
        {
            ImageViewer iv;

            try
            {
                iv = new ImageViewer();

                iv.Image = (Bitmap)_ptrBlob.DrawingMediaReference.InMemoryObject;

                iv.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error loading image.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                TraceFileHelper.Exception(ex);
            }
        }

        private void m_lvView_VisibleRecordIndexChanged(object sender, DevExpress.XtraGrid.Views.Layout.Events.LayoutViewVisibleRecordIndexChangedEventArgs e)
        {
            SetFocusedImage(e.VisibleRecordIndex);
        }

        /// <summary>
        /// Any index at or above Count resets the selection to -1 and clears both previews. A
        /// negative index passes the check, throws on the indexer, and is caught and traced.
        /// </summary>
        private void SetFocusedImage(int _nIndex)
        {
            try
            {
                if (m_lBlobs.Count > _nIndex)
                {
                    m_nSelectedBlobIndex = _nIndex;
                    BlobWrapper fBlob = m_lBlobs[_nIndex];

                    if ((fBlob.ImageOriginal != null))
                    {
                        // Each preview gets its own Bitmap copy rather than the wrapper's image
                        // object.
                        m_picOrig.Image = new Bitmap((Image)fBlob.ImageOriginal);
                    }
                    else
                    {
                        m_picOrig.Image = null;
                    }

                    if (fBlob.Image != null)
                    {
                        m_picDrawing.Image = new Bitmap((Image)fBlob.Image);
                    }
                    else
                    {
                        m_picDrawing.Image = null;
                    }
                }
                else
                {
                    m_nSelectedBlobIndex = -1;
                    m_picOrig.Image = null;
                    m_picDrawing.Image = null;
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
        }

        private void m_btnRemoveMedia_Click(object sender, EventArgs e)
        {
            if ((m_nSelectedBlobIndex >= 0) && (m_lBlobs.Count > m_nSelectedBlobIndex))
            {
                if (MessageBox.Show("Are you sure you want to remove this media?",
                    "Remove Media", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // The pointer is marked inactive before it leaves the list, so a later Load
                    // from a dictionary that still holds it skips it.
                    m_lBlobs[m_nSelectedBlobIndex].Blob.Active = false;
                    m_lBlobs.RemoveAt(m_nSelectedBlobIndex);
                    m_lvView.RefreshData();
                    if (m_lBlobs.Count >= 0)
                    {
                        // After a removal the view and previews go back to the first card.
                        m_lvView.VisibleRecordIndex = 0;
                        SetFocusedImage(0);
                    }
                    Cursor.Current = Cursors.Default;

                    if (OnSomethingChanged != null)
                    {
                        OnSomethingChanged();
                    }
                }
            }
        }

        private void m_lvView_CustomDrawEmptyForeground(object sender, DevExpress.XtraGrid.Views.Base.CustomDrawEventArgs e)
        {
            using (var format = new StringFormat())
            using (var brush = new SolidBrush(ForeColor))
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;

                // Draws a centred prompt that quotes the add button's caption, so changing that
                // caption changes the prompt too.
                e.Graphics.DrawString("Click \"" + m_btnAddMedia.Text + "\" to Add new media.", Font, brush, e.Bounds, format);
            }
        }
        #endregion

    }
}
