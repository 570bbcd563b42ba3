/*
 * Edits a single ListValue in a vertical property grid with rows for value, report info, extended
 * value and an image. UpdateListValue copies the object into the grid, loading a thumbnail image
 * through the blob manager, and clears both change flags. Grid edits, the image button and
 * UpdateValueText set those flags, and SaveListValue writes the grid back to the object, stores
 * any new image as a blob, and hands the object to the presentation layer to save. A static
 * presentation-layer event refreshes the grid whenever another part of the program updates the
 * same ListValue.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.XtraEditors.Repository;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.EventArgs;
using NorreRex.Managers;


namespace NorreRex.UI.InterfaceLayer.HeirarchicalList
{
    public class ctrlListValue : UserControl
    {
        private ListValue m_listValue;
        
        /// <summary>
        /// Set by any edit and cleared each time a value is loaded; SaveListValue does not read it.
        /// </summary>
        private bool m_valueChanged;
        /// <summary>
        /// Tells SaveListValue whether to replace the stored image blobs.
        /// </summary>
        private bool m_imageChanged;
        
        private BlobManager m_BlobManager;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraVerticalGrid.VGridControl m_vGrid;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow m_rowValue;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow m_rowReportInfo;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow m_rowImage;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow m_rowExtendedValue;
        private DevExpress.XtraVerticalGrid.Rows.EditorRow m_rowIdentifier;
        private DevExpress.XtraVerticalGrid.Rows.CategoryRow categoryRow1;
        private DevExpress.XtraEditors.SimpleButton cmdChangeImage;

        /// <summary>
        /// Fetches the blob manager from the controller singleton on first use and caches it.
        /// </summary>
        private BlobManager BlobManager
        {
            get
            {
                if (m_BlobManager == null)
                {
                    m_BlobManager = Controllers.MobileCoreController.GetInstance().BlobManager;
                }
                return m_BlobManager;
            }
        }

        public ctrlListValue()
        {
            InitializeComponent();
            m_valueChanged = false;
            m_imageChanged = false;

            // Subscribes to a static event, so this control is notified of every ListValue update,
            // not only those for the value it shows.
            UI.PresentationLayer.plList.ListValueUpdated += new EventHandler<ListValueUpdatedEventArgs>(plList_ListValueUpdated);
        }

        public ListValue ListValue
        {
            get
            {
                return m_listValue;
            }
            set
            {
                // UpdateListValue resets both flags in every case, including null.
                if (m_valueChanged && value != null)
                {
                    m_valueChanged = false;
                }
                UpdateListValue(value);
            }
        }

        /// <summary>
        /// Requires a ListValue to be loaded first, because m_listValue is dereferenced without a
        /// check; rows are looked up by the names set in InitializeComponent.
        /// </summary>
        public void SaveListValue()
        {
            m_listValue.Value = m_vGrid.Rows["m_rowValue"].Properties.Value;
            m_listValue.ReportInfo = m_vGrid.Rows["m_rowReportInfo"].Properties.Value as string;
            m_listValue.ExtendedValue = m_vGrid.Rows["m_rowExtendedValue"].Properties.Value;


            if (m_imageChanged)
            {
                // Existing pointers are marked inactive rather than removed, so after a new image
                // is saved the newly added pointer is the one UpdateListValue will find through
                // GetFirstActiveValue.
                foreach (BlobPointer bp in m_listValue.BlobPointers.Values)
                {
                    bp.Active = false;
                }
                // The picture editor stores its value as a byte array; a null result means the
                // image was cleared, and only the deactivation above applies.
                byte[] b = m_vGrid.Rows["m_rowImage"].Properties.Value as byte[];
                if (b != null)
                {
                    BlobPointer bp = new BlobPointer(NorreRex.Enums.MIMETypes.APPBIN);
                    bp.OriginalMediaReference.InMemoryObject = b; 
                    // The blob is persisted before CleanMediaReferences and before the pointer is
                    // added to the collection.
                    BlobManager.Persist(bp, m_listValue, null);
                    bp.CleanMediaReferences();
                    m_listValue.BlobPointers.Add(bp);
                }
            }

            PresentationLayer.plList.SaveListValue(
                m_listValue);
        }

        public void UpdateListValue(ListValue _listValue)
        {
            m_listValue = _listValue;
            if (m_listValue!= null)
            {
                m_vGrid.Rows["m_rowValue"].Properties.Value = m_listValue.Value;
                m_vGrid.Rows["m_rowReportInfo"].Properties.Value = m_listValue.ReportInfo;

                // Only the first active pointer is shown; without one, the image row is set to
                // null.
                BlobPointer bp = NorreRex.Helpers.DictionaryHelper.GetFirstActiveValue<Guid, BlobPointer>(m_listValue.BlobPointers);
                Image im = null;
                if (bp != null && BlobManager.LoadBlob(bp, NorreRex.Enums.ImageStoreFileType.Mini, NorreRex.Enums.MediaReferenceType.Path))
                {
                    im = bp.DrawingMediaReference.InMemoryObject as System.Drawing.Bitmap;
                    // The bitmap is taken out of the pointer and the pointer's reference is
                    // cleared, so only the grid holds the loaded image.
                    bp.DrawingMediaReference.InMemoryObject = null;
                }
                m_vGrid.Rows["m_rowImage"].Properties.Value = im;
                m_vGrid.Rows["m_rowExtendedValue"].Properties.Value = m_listValue.ExtendedValue;
            }
            else
            {
                m_vGrid.Rows["m_rowValue"].Properties.Value = null;
                m_vGrid.Rows["m_rowReportInfo"].Properties.Value = null;
                m_vGrid.Rows["m_rowImage"].Properties.Value = null;
                m_vGrid.Rows["m_rowExtendedValue"].Properties.Value = null;
            }
            m_valueChanged = false;
            m_imageChanged = false;
        }

        private void m_vGrid_CellValueChanged(object sender, DevExpress.XtraVerticalGrid.Events.CellValueChangedEventArgs e)
        {
            m_valueChanged = true;
            // The row is matched by name, so an edit in the image row sets both flags.
            if (e.Row.Name == m_rowImage.Name)
            {
                m_imageChanged = true;
            }
        }

        /// <summary>
        /// Ignored when no ListValue is loaded; the object itself changes only when SaveListValue
        /// runs.
        /// </summary>
        public void UpdateValueText(string _text)
        {
            if (m_listValue != null)
            {
                m_vGrid.Rows["m_rowValue"].Properties.Value = _text; 
                m_valueChanged = true;
            }
        }

        private void plList_ListValueUpdated(object sender, ListValueUpdatedEventArgs e)
        {
            // Refreshes only when the update is for the value on display, matched by Guid, and any
            // unsaved grid edits are then overwritten.
            if (m_listValue != null && e.ListValue.Guid == m_listValue.Guid)
            {
                UpdateListValue(e.ListValue);
            }
        }

        private void cmdChangeImage_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    System.Drawing.Bitmap b = new Bitmap(dlg.FileName);
                    // The file is re-encoded as BMP bytes to match the byte-array store mode of
                    // the image row, and the flags are set directly here.
                    m_vGrid.Rows["m_rowImage"].Properties.Value = NorreRex.Helpers.ImageHelper.GetBytes(b, ImageFormat.Bmp);
                    m_imageChanged = true;
                    m_valueChanged = true;
                }
                catch (Exception)
                {
                    // Any failure while loading or converting the file leaves the image row and
                    // both flags unchanged.
                    DevExpress.XtraEditors.XtraMessageBox.Show("Unable to open Image File.");
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// PictureStoreMode.ByteArray is what allows SaveListValue to read the image row as byte[].
        /// </summary>
        private void InitializeComponent()
        {
            this.m_vGrid = new DevExpress.XtraVerticalGrid.VGridControl();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.categoryRow1 = new DevExpress.XtraVerticalGrid.Rows.CategoryRow();
            this.m_rowValue = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.m_rowReportInfo = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.m_rowExtendedValue = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.m_rowIdentifier = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.m_rowImage = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            this.cmdChangeImage = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_vGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_vGrid
            // 
            this.m_vGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_vGrid.LayoutStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.SingleRecordView;
            this.m_vGrid.Location = new System.Drawing.Point(0, 0);
            this.m_vGrid.Name = "m_vGrid";
            this.m_vGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemPictureEdit1});
            this.m_vGrid.Rows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] {
            this.categoryRow1});
            this.m_vGrid.Size = new System.Drawing.Size(245, 422);
            this.m_vGrid.TabIndex = 0;
            this.m_vGrid.CellValueChanged += new DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler(this.m_vGrid_CellValueChanged);
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.CustomHeight = 100;
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            this.repositoryItemPictureEdit1.PictureStoreMode = DevExpress.XtraEditors.Controls.PictureStoreMode.ByteArray;
            this.repositoryItemPictureEdit1.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            // 
            // categoryRow1
            // 
            this.categoryRow1.ChildRows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] {
            this.m_rowValue,
            this.m_rowReportInfo,
            this.m_rowExtendedValue,
            this.m_rowIdentifier,
            this.m_rowImage});
            this.categoryRow1.Name = "categoryRow1";
            this.categoryRow1.Properties.Caption = "Val1";
            // 
            // m_rowValue
            // 
            this.m_rowValue.Name = "m_rowValue";
            this.m_rowValue.Properties.Caption = "Value";
            // 
            // m_rowReportInfo
            // 
            this.m_rowReportInfo.Name = "m_rowReportInfo";
            this.m_rowReportInfo.Properties.Caption = "Report Info";
            // 
            // m_rowExtendedValue
            // 
            this.m_rowExtendedValue.Name = "m_rowExtendedValue";
            this.m_rowExtendedValue.Properties.Caption = "Extended Value";
            // 
            // m_rowIdentifier
            // 
            this.m_rowIdentifier.Name = "m_rowIdentifier";
            this.m_rowIdentifier.Properties.Caption = "Identifier";
            // 
            // m_rowImage
            // 
            this.m_rowImage.Name = "m_rowImage";
            this.m_rowImage.Properties.Caption = "Image";
            this.m_rowImage.Properties.RowEdit = this.repositoryItemPictureEdit1;
            // 
            // cmdChangeImage
            // 
            this.cmdChangeImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdChangeImage.Location = new System.Drawing.Point(137, 396);
            this.cmdChangeImage.Name = "cmdChangeImage";
            this.cmdChangeImage.Size = new System.Drawing.Size(105, 23);
            this.cmdChangeImage.TabIndex = 1;
            this.cmdChangeImage.Text = "Change Image";
            this.cmdChangeImage.Click += new System.EventHandler(this.cmdChangeImage_Click);
            // 
            // ctrlListValue
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmdChangeImage);
            this.Controls.Add(this.m_vGrid);
            this.Name = "ctrlListValue";
            this.Size = new System.Drawing.Size(245, 422);
            ((System.ComponentModel.ISupportInitialize)(this.m_vGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
