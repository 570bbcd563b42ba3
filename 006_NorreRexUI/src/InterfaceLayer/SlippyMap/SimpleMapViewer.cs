/*
 * User control that hosts a SlippyMap tile view in a panel, together with a zoom bar, a zoom
 * label, coordinate labels and a grid check box. Construction creates the map only outside design
 * mode and starts it with the given store, or with a WebMapStore when none is given. Wheel and
 * double-click zoom the map and then copy its CurrentZoom into the zoom bar. The bar's
 * ValueChanged handler calls ZoomTo only when bar and map differ, so those copies do not zoom a
 * second time. Stop forwards to the map's Stop and is meant to be called on shutdown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using DevExpress.XtraEditors;

using NorreRex.Objects;
using NorreRex.LocalStorage.MapStore;
using NorreRex.Controllers;

namespace NorreRex.UI.InterfaceLayer.SlippyMap
{
    /// <summary>
    /// A simple slippy map viewer panel
    /// </summary>
    public class SimpleMapViewer : XtraUserControl
    {
        private SlippyMap m_smMap;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl m_pnlMap;
        private DevExpress.XtraEditors.LabelControl m_lblLat;
        private DevExpress.XtraEditors.LabelControl m_lblLong;
        private DevExpress.XtraEditors.ZoomTrackBarControl m_zbZoomBar;
        private System.Windows.Forms.Label m_lblZoom;
        private CheckEdit m_chkGrid;

        /// <summary>
        /// Creates a new SimpleMapViewer using web tiles
        /// </summary>
        public SimpleMapViewer()
            : base()
        {
            // Passing null makes Construct fall back to a WebMapStore.
            this.Construct(null);
        }

        /// <summary>
        /// Creates a new SimpleMapViewer with the store of your choice
        /// </summary>
        /// <param name="_msStore"></param>
        public SimpleMapViewer(AbstractMapStore _msStore)
        {
            this.Construct(_msStore);
        }

        /// <summary>
        /// Constructs the object
        /// </summary>
        private void Construct(AbstractMapStore _msStore)
        {
            this.InitializeComponent();

            // In the designer no map is created and m_smMap stays null; among the members here,
            // only Stop checks for that.
            if(!this.DesignMode)
            {
                if (_msStore == null) _msStore = new WebMapStore();

                this.m_smMap = new SlippyMap();
                this.m_smMap.Dock = System.Windows.Forms.DockStyle.Fill;
                // Starts at latitude 39.68, longitude -104.82 and zoom 1, which matches the zoom
                // bar's designer value of 1. The last argument is passed to SlippyMap as it
                // stands.
                this.m_smMap.Start(39.68, -104.82, 1, _msStore, 2);
                this.m_smMap.MouseMove += new MouseEventHandler(m_smMap_MouseMove);
                this.m_smMap.DoubleClick += new EventHandler(m_smMap_DoubleClick);
                this.m_smMap.MouseWheel += new MouseEventHandler(m_smMap_MouseWheel); 

                this.m_pnlMap.Controls.Add(this.m_smMap);
            }
        }

        /// <summary>
        /// Zooms first and then centers, so the center is applied at the new zoom level. This
        /// method does not update the zoom bar or the zoom label.
        /// </summary>
        public void SetCenterAndZoom(Position _posCenter, int _nZoom)
        {
            this.m_smMap.ZoomTo(_nZoom, true);
            this.m_smMap.CenterOn(_posCenter.Latitude, _posCenter.Longitude, false);
        }

        /// <summary>
        /// Event handler for mouse wheel, zoom in or zoom out on the map
        /// </summary>
        private void m_smMap_MouseWheel(object sender, MouseEventArgs e)
        {
            if (this.m_zbZoomBar.Enabled)
            {
                // Any positive Delta zooms in one level, and zero or negative zooms out one level,
                // however many wheel notches the Delta holds.
                if (e.Delta > 0)
                {
                    this.m_smMap.ZoomIn();
                }
                else
                {
                    this.m_smMap.ZoomOut();
                }

                // Copying CurrentZoom back fires ValueChanged whenever the value changes. That
                // handler then finds bar and map equal and only refreshes the zoom label.
                this.m_zbZoomBar.Value = this.m_smMap.CurrentZoom;
            }
        }

        /// <summary>
        /// A method for closing threads on shutdown. Make sure this gets called or strange things will happen.
        /// </summary>
        public void Stop()
        {
            if (this.m_smMap != null)
            {
                this.m_smMap.Stop();
            }
        }

        /// <summary>
        /// Event handler for DoubleClick, zoom in a level
        /// </summary>
        private void m_smMap_DoubleClick(object sender, EventArgs e)
        {
            MouseEventArgs eMouse = (MouseEventArgs)e;
            // Only a left-button double-click zooms, centered on the current cursor position
            // converted into map coordinates, and only while the zoom bar is enabled.
            if (eMouse.Button == MouseButtons.Left && this.m_zbZoomBar.Enabled)
            {
                this.m_smMap.ZoomIn(this.m_smMap.PointToClient(Control.MousePosition));
                this.m_zbZoomBar.Value = this.m_smMap.CurrentZoom;
            }
        }

        /// <summary>
        /// Event handler for MouseMove, updates the position label
        /// </summary>
        private void m_smMap_MouseMove(object sender, MouseEventArgs e)
        {
            Position p = new Position();
            // GetPosition fills the Position it is given rather than returning one, so a fresh
            // instance is made for each mouse move.
            this.m_smMap.GetPosition(e.Location, p);
            this.m_lblLat.Text = "Lat: " + p.Latitude;
            this.m_lblLong.Text = "Long: " + p.Longitude;
        }

        /// <summary>
        /// Event handler for resize, recenters the map
        /// </summary>
        private void MapTileRequestor_Resize(object sender, EventArgs e)
        {
            // The map panel is anchored on all four sides and grows with this control, so the map
            // is told to adjust after each resize.
            this.m_smMap.ResetForResize();
        }

        private void m_zbZoomBar_ValueChanged(object sender, EventArgs e)
        {
            // ZoomTo is skipped when the map already has this zoom, as after wheel or double-click
            // updates. Drags of the bar, which ranges from 1 to 16, drive the map.
            if (this.m_zbZoomBar.Value != this.m_smMap.CurrentZoom)
            {
                this.m_smMap.ZoomTo(this.m_zbZoomBar.Value, true);
            }

            this.m_lblZoom.Text = "Zoom: " + this.m_zbZoomBar.Value;
        }

        private void m_chkGrid_CheckedChanged(object sender, EventArgs e)
        {
            this.m_smMap.ShowGrid = this.m_chkGrid.Checked;
            // Refresh forces a repaint so the grid appears or disappears right away.
            this.m_smMap.Refresh();
        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_pnlMap = new DevExpress.XtraEditors.PanelControl();
            this.m_lblLat = new DevExpress.XtraEditors.LabelControl();
            this.m_lblLong = new DevExpress.XtraEditors.LabelControl();
            this.m_zbZoomBar = new DevExpress.XtraEditors.ZoomTrackBarControl();
            this.m_lblZoom = new System.Windows.Forms.Label();
            this.m_chkGrid = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlMap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_zbZoomBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_zbZoomBar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkGrid.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_pnlMap
            // 
            this.m_pnlMap.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pnlMap.Location = new System.Drawing.Point(3, 3);
            this.m_pnlMap.Name = "m_pnlMap";
            this.m_pnlMap.Size = new System.Drawing.Size(406, 384);
            this.m_pnlMap.TabIndex = 0;
            // 
            // m_lblLat
            // 
            this.m_lblLat.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.m_lblLat.Location = new System.Drawing.Point(3, 393);
            this.m_lblLat.Name = "m_lblLat";
            this.m_lblLat.Size = new System.Drawing.Size(19, 13);
            this.m_lblLat.TabIndex = 5;
            this.m_lblLat.Text = "Lat:";
            // 
            // m_lblLong
            // 
            this.m_lblLong.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.m_lblLong.Location = new System.Drawing.Point(130, 393);
            this.m_lblLong.Name = "m_lblLong";
            this.m_lblLong.Size = new System.Drawing.Size(27, 13);
            this.m_lblLong.TabIndex = 6;
            this.m_lblLong.Text = "Long:";
            // 
            // m_zbZoomBar
            // 
            this.m_zbZoomBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_zbZoomBar.EditValue = 1;
            this.m_zbZoomBar.Location = new System.Drawing.Point(421, 46);
            this.m_zbZoomBar.Name = "m_zbZoomBar";
            this.m_zbZoomBar.Properties.Maximum = 16;
            this.m_zbZoomBar.Properties.Minimum = 1;
            this.m_zbZoomBar.Properties.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.m_zbZoomBar.Properties.ScrollThumbStyle = DevExpress.XtraEditors.Repository.ScrollThumbStyle.ArrowDownRight;
            this.m_zbZoomBar.Properties.ShowValueToolTip = true;
            this.m_zbZoomBar.Size = new System.Drawing.Size(17, 125);
            this.m_zbZoomBar.TabIndex = 6;
            this.m_zbZoomBar.ToolTip = "Zoom In/Out";
            this.m_zbZoomBar.Value = 1;
            this.m_zbZoomBar.ValueChanged += new System.EventHandler(this.m_zbZoomBar_ValueChanged);
            // 
            // m_lblZoom
            // 
            this.m_lblZoom.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_lblZoom.Location = new System.Drawing.Point(412, 9);
            this.m_lblZoom.Name = "m_lblZoom";
            this.m_lblZoom.Size = new System.Drawing.Size(37, 39);
            this.m_lblZoom.TabIndex = 12;
            this.m_lblZoom.Text = "Zoom: 1";
            this.m_lblZoom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_chkGrid
            // 
            this.m_chkGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_chkGrid.Location = new System.Drawing.Point(334, 387);
            this.m_chkGrid.Name = "m_chkGrid";
            this.m_chkGrid.Properties.Caption = "Show Grid";
            this.m_chkGrid.Size = new System.Drawing.Size(75, 19);
            this.m_chkGrid.TabIndex = 1;
            this.m_chkGrid.ToolTip = "Show/Hide the map tile grid.";
            this.m_chkGrid.CheckedChanged += new EventHandler(m_chkGrid_CheckedChanged);
            // 
            // SimpleMapViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_chkGrid);
            this.Controls.Add(this.m_zbZoomBar);
            this.Controls.Add(this.m_lblLong);
            this.Controls.Add(this.m_lblLat);
            this.Controls.Add(this.m_pnlMap);
            this.Controls.Add(this.m_lblZoom);
            this.Name = "SimpleMapViewer";
            this.Size = new System.Drawing.Size(452, 409);
            this.Resize += new System.EventHandler(this.MapTileRequestor_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlMap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_zbZoomBar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_zbZoomBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkGrid.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
