/*
 * Shows a map area selector in a modal dialog and returns the chosen rectangle to the caller
 * through Box. The selector's selection, radius and clear events all refresh the area and
 * dimension labels from its current start and end points. OK accepts only when both points exist;
 * it then builds the box, stops the selector and closes with DialogResult.OK. Cancel stops the
 * selector, sets Box to null and closes with DialogResult.Cancel.
 */
namespace NorreRex.UI.InterfaceLayer.SlippyMap {
    using DevExpress.XtraEditors;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using NorreRex.Objects;

    public class MapAreaSelectorDialog : XtraForm {
        private IContainer components;
        private MapAreaSelector m_mapAreaSelector;
        private SimpleButton m_btnOk;
        private SimpleButton m_btnCancel;
        private LabelControl labelControl1;
        private LabelControl m_lblArea;
        private LabelControl labelControl3;
        private LabelControl m_lblDimensions;

        /// <summary>
        /// Read by the caller after the dialog closes: null after Cancel, or a box spanning the
        /// selection start and end after OK.
        /// </summary>
        public GeoBox Box { get; private set; }

        public MapAreaSelectorDialog() {
            this.InitializeComponent();
            this.m_mapAreaSelector.OnBoxSelection += new SlippyMap.BoxSelectionHandler(this.m_mapAreaSelector_OnBoxSelection);
            this.m_mapAreaSelector.OnRadiusSelection += new SlippyMap.BoxSelectionHandler(this.m_mapAreaSelector_OnRadiusSelection);
            this.m_mapAreaSelector.OnClear += new MapAreaSelector.ClearHandler(this.m_mapAreaSelector_OnClear);
            // Clear runs only at run time, not in the designer.
            if(!base.DesignMode) {
                this.m_mapAreaSelector.Clear();
            }
        }

        private void m_mapAreaSelector_OnClear() {
            this.PopulateInfo();
        }

        private void m_mapAreaSelector_OnRadiusSelection(Position _posStart, Position _posEnd, Position _posViewCenter, int _nZoomLevel) {
            this.PopulateInfo();
        }

        private void m_mapAreaSelector_OnBoxSelection(Position _posStart, Position _posEnd, Position _posViewCenter, int _nZoomLevel) {
            this.PopulateInfo();
        }

        /// <summary>
        /// Ignores the event arguments and reads SelectionStart and SelectionEnd directly, so a
        /// radius selection is also shown as the box between those two points. If either point is
        /// missing, both labels are blanked.
        /// </summary>
        private void PopulateInfo() {
            if((this.m_mapAreaSelector.SelectionStart != null) && (this.m_mapAreaSelector.SelectionEnd != null)) {
                GeoBox box = new GeoBox(this.m_mapAreaSelector.SelectionStart, this.m_mapAreaSelector.SelectionEnd);
                // Both figures use two decimals, so an area of 3.456 shows as "3.46 sq. miles".
                this.m_lblArea.Text = box.Area.ToSquareStatuteMiles().ToString("0.00") + " sq. miles";
                this.m_lblDimensions.Text = box.Width.ToStatuteMiles().ToString("0.00") + " mi. x " + box.Height.ToStatuteMiles().ToString("0.00") + " mi.";
            }
            else {
                this.m_lblArea.Text = "";
                this.m_lblDimensions.Text = "";
            }
        }

        private void m_btnCancel_Click(object sender, EventArgs e) {
            this.m_mapAreaSelector.Stop();
            base.DialogResult = DialogResult.Cancel;
            this.Box = null;
            base.Close();
        }

        private void m_btnOk_Click(object sender, EventArgs e) {
            if((this.m_mapAreaSelector.SelectionStart != null) && (this.m_mapAreaSelector.SelectionEnd != null)) {
                base.DialogResult = DialogResult.OK;
                this.Box = new GeoBox(this.m_mapAreaSelector.SelectionStart, this.m_mapAreaSelector.SelectionEnd);
                this.m_mapAreaSelector.Stop();
                base.Close();
            }
            else {
                // Without a complete selection the dialog stays open and DialogResult is not set.
                MessageBox.Show("Please select an area of the map.", "Area Required", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        protected override void Dispose(bool disposing) {
            if(disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.m_mapAreaSelector = new MapAreaSelector();
            this.m_btnOk = new SimpleButton();
            this.m_btnCancel = new SimpleButton();
            this.labelControl1 = new LabelControl();
            this.m_lblArea = new LabelControl();
            this.labelControl3 = new LabelControl();
            this.m_lblDimensions = new LabelControl();
            base.SuspendLayout();
            // 
            // m_mapAreaSelector
            // 
            this.m_mapAreaSelector.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_mapAreaSelector.Location = new System.Drawing.Point(3, 2);
            this.m_mapAreaSelector.Mode = MapAreaSelector.SelectMode.Area;
            this.m_mapAreaSelector.Name = "m_mapAreaSelector";
            this.m_mapAreaSelector.Size = new System.Drawing.Size(580, 0x199);
            this.m_mapAreaSelector.TabIndex = 0;
            // 
            // m_btnOk
            // 
            this.m_btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.m_btnOk.Location = new System.Drawing.Point(188, 0x1c8);
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.Size = new System.Drawing.Size(0x4b, 0x17);
            this.m_btnOk.TabIndex = 1;
            this.m_btnOk.Text = "OK";
            this.m_btnOk.Click += new EventHandler(this.m_btnOk_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.m_btnCancel.Location = new System.Drawing.Point(0x141, 0x1c8);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(0x4b, 0x17);
            this.m_btnCancel.TabIndex = 2;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.Click += new EventHandler(this.m_btnCancel_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.labelControl1.Location = new System.Drawing.Point(3, 0x1aa);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(0x1b, 13);
            this.labelControl1.TabIndex = 3;
            this.labelControl1.Text = "Area:";
            // 
            // m_lblArea
            // 
            this.m_lblArea.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.m_lblArea.Location = new System.Drawing.Point(0x24, 0x1aa);
            this.m_lblArea.Name = "m_lblArea";
            this.m_lblArea.Size = new System.Drawing.Size(0x4a, 13);
            this.m_lblArea.TabIndex = 4;
            this.m_lblArea.Text = "44 square miles";
            // 
            // labelControl3
            // 
            this.labelControl3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.labelControl3.Location = new System.Drawing.Point(150, 0x1aa);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(0x56, 13);
            this.labelControl3.TabIndex = 5;
            this.labelControl3.Text = "Dimensions (w,h):";
            // 
            // m_lblDimensions
            // 
            this.m_lblDimensions.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.m_lblDimensions.Location = new System.Drawing.Point(0xf2, 0x1aa);
            this.m_lblDimensions.Name = "m_lblDimensions";
            this.m_lblDimensions.Size = new System.Drawing.Size(0x60, 13);
            this.m_lblDimensions.TabIndex = 6;
            this.m_lblDimensions.Text = "9000 mi x 123.99 mi";
            // 
            // MapAreaSelectorDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(0x249, 0x1eb);
            this.ControlBox = false;
            this.Controls.Add(this.m_lblDimensions);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.m_lblArea);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.m_mapAreaSelector);
            this.Name = "MapAreaSelectorDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Select an Area";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
