/*
 * Edits a copy of a blob-pointer dictionary and writes it back only when a change was reported.
 * Load builds a working dictionary for the embedded manager. The manager's events set a change
 * flag and collect new pointers in AddedBlobs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using NorreRex.Objects;
using NorreRex.Helpers;

namespace NorreRex.UI.InterfaceLayer
{
    public partial class MediaManagerDlg : DevExpress.XtraEditors.XtraForm
    {
        private BiomeDictionary<BlobPointer> m_dicOrig;
        private BiomeDictionary<BlobPointer> m_dicNew;

        /// <summary>
        /// If this flag is not set, pressing OK is treated as Cancel.
        /// </summary>
        private bool m_bSomethingChanged;
        public List<BlobPointer> AddedBlobs { get; set; }

        public MediaManagerDlg()
        {
            InitializeComponent();

            AddedBlobs = new List<BlobPointer>();
            m_bSomethingChanged = false;

            m_mmManager.OnSomethingChanged += new UI.InterfaceLayer.MediaManager.MediaManager.SomethingChangedDelegate(m_mmManager_OnSomethingChanged);
            m_mmManager.OnBlobPointerCreated += new UI.InterfaceLayer.MediaManager.MediaManager.BlobPointerCreatedDelegate(m_mmManager_OnBlobPointerCreated);
        }

        void m_mmManager_OnBlobPointerCreated(BlobPointer bp)
        {
            AddedBlobs.Add(bp);
        }

        void m_mmManager_OnSomethingChanged()
        {
            m_bSomethingChanged = true;
        }

        public void Load(BiomeDictionary<BlobPointer> _dicPointers)
        {
            m_dicOrig = _dicPointers;

            m_dicNew = new BiomeDictionary<BlobPointer>();
            foreach (BlobPointer bp in m_dicOrig.Values)
            {
                // Entries come from Copy() and are not the same objects as the originals, which
                // change only in the OK handler.
                m_dicNew.Add(bp.Copy());
            }

            m_mmManager.Load(m_dicNew);
        }

        private void m_btnOk_Click(object sender, EventArgs e)
        {
            if (!m_bSomethingChanged)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
                return;
            }

            this.DialogResult = DialogResult.OK;

            // Clears and refills the same instance, so the caller's reference holds the edited
            // entries.
            m_dicOrig.Clear();
            foreach (BlobPointer bp in m_dicNew.Values)
            {
                m_dicOrig.Add(bp);
            }

            this.Close();
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            // AddedBlobs is not cleared here.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
