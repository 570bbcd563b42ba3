using System;
using System.Windows.Forms;

using NorreRex.Objects;
using NorreRex.LocalStorage.MapStore;

namespace NorreRex.UI.InterfaceLayer.SlippyMap
{
    /// <summary>
    /// A slippy map on which the user picks an area: by dragging a box, or by entering a centre and
    /// a radius (RadiusDialog). SelectionStart and SelectionEnd hold the corners of the area.
    /// </summary>
    public class MapAreaSelector : UserControl
    {
        public delegate void ClearHandler();

        /// <summary>
        /// How the area is picked when the selection is cleared.
        /// </summary>
        public enum SelectMode
        {
            Area,
            Radius
        }

        /// <summary>
        /// Statute miles in one degree of latitude.
        /// </summary>
        private const double MILES_PER_DEGREE = 69.0;

        private SlippyMap m_smMap;
        private ToolStrip m_tsTools;
        private ToolStripButton m_btnArea;
        private ToolStripButton m_btnRadius;
        private ToolStripButton m_btnClear;

        public event SlippyMap.BoxSelectionHandler OnBoxSelection;
        public event SlippyMap.BoxSelectionHandler OnRadiusSelection;
        public event ClearHandler OnClear;

        public SelectMode Mode { get; set; }

        public Position SelectionStart
        {
            get { return m_smMap == null ? null : m_smMap.SelectionStart; }
        }

        public Position SelectionEnd
        {
            get { return m_smMap == null ? null : m_smMap.SelectionEnd; }
        }

        public MapAreaSelector()
            : this(null)
        {
        }

        /// <summary>
        /// Uses web tiles when no store is given.
        /// </summary>
        public MapAreaSelector(AbstractMapStore _msStore)
        {
            this.InitializeComponent();
            Mode = SelectMode.Area;

            // In design mode no map is created and m_smMap stays null.
            if (!this.DesignMode)
            {
                if (_msStore == null) _msStore = new WebMapStore();

                this.m_smMap = new SlippyMap();
                this.m_smMap.Dock = DockStyle.Fill;
                // Paired with Stop, which the owner calls before closing.
                this.m_smMap.Start(39.68, -104.82, 1, _msStore, 2);
                this.m_smMap.OnBoxSelection += new SlippyMap.BoxSelectionHandler(m_smMap_OnBoxSelection);
                this.Controls.Add(this.m_smMap);
                this.m_smMap.BringToFront();
            }
        }

        /// <summary>
        /// Drops the selection and waits for a new one in the current Mode.
        /// </summary>
        public void Clear()
        {
            if (m_smMap != null)
            {
                m_smMap.Reset();
                if (Mode == SelectMode.Area)
                    m_smMap.MapMode = MapMode.Select;
            }
            if (OnClear != null)
                OnClear();
            if (Mode == SelectMode.Radius && m_smMap != null && this.IsHandleCreated)
                SelectRadius();
        }

        public void Stop()
        {
            if (m_smMap != null)
                m_smMap.Stop();
        }

        private void m_smMap_OnBoxSelection(Position _posStart, Position _posEnd, Position _posViewCenter, int _nZoomLevel)
        {
            if (OnBoxSelection != null)
                OnBoxSelection(_posStart, _posEnd, _posViewCenter, _nZoomLevel);
        }

        /// <summary>
        /// Asks for a centre and a radius and selects the square that holds that circle.
        /// </summary>
        private void SelectRadius()
        {
            using (RadiusDialog x_dialog = new RadiusDialog())
            {
                if (x_dialog.ShowDialog(this) != DialogResult.OK)
                    return;

                double x_nMiles = x_dialog.Radius.ToStatuteMiles();
                double x_nLatDelta = x_nMiles / MILES_PER_DEGREE;
                double x_nLongDelta = x_nMiles / (MILES_PER_DEGREE * Math.Max(Math.Cos(x_dialog.Position.Latitude * Math.PI / 180.0), 0.01));
                Position x_posStart = new Position(x_dialog.Position.Latitude + x_nLatDelta, x_dialog.Position.Longitude - x_nLongDelta);
                Position x_posEnd = new Position(x_dialog.Position.Latitude - x_nLatDelta, x_dialog.Position.Longitude + x_nLongDelta);

                // SetSelection raises the map's box selection, which is passed on as OnBoxSelection;
                // OnRadiusSelection follows so owners can tell the two apart.
                m_smMap.CenterOn(x_dialog.Position.Latitude, x_dialog.Position.Longitude);
                m_smMap.SetSelection(x_posStart, x_posEnd);
                if (OnRadiusSelection != null)
                    OnRadiusSelection(x_posStart, x_posEnd, x_dialog.Position, m_smMap.CurrentZoom);
            }
        }

        private void m_btnArea_Click(object sender, EventArgs e)
        {
            Mode = SelectMode.Area;
            Clear();
        }

        private void m_btnRadius_Click(object sender, EventArgs e)
        {
            Mode = SelectMode.Radius;
            Clear();
        }

        private void m_btnClear_Click(object sender, EventArgs e)
        {
            Clear();
        }

        private void InitializeComponent()
        {
            this.m_tsTools = new ToolStrip();
            this.m_btnArea = new ToolStripButton();
            this.m_btnRadius = new ToolStripButton();
            this.m_btnClear = new ToolStripButton();
            this.m_tsTools.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tsTools
            // 
            this.m_tsTools.Items.AddRange(new ToolStripItem[] { this.m_btnArea, this.m_btnRadius, this.m_btnClear });
            this.m_tsTools.Name = "m_tsTools";
            this.m_tsTools.Dock = DockStyle.Top;
            // 
            // m_btnArea
            // 
            this.m_btnArea.Name = "m_btnArea";
            this.m_btnArea.Text = "Drag Area";
            this.m_btnArea.Click += new EventHandler(this.m_btnArea_Click);
            // 
            // m_btnRadius
            // 
            this.m_btnRadius.Name = "m_btnRadius";
            this.m_btnRadius.Text = "Radius...";
            this.m_btnRadius.Click += new EventHandler(this.m_btnRadius_Click);
            // 
            // m_btnClear
            // 
            this.m_btnClear.Name = "m_btnClear";
            this.m_btnClear.Text = "Clear";
            this.m_btnClear.Click += new EventHandler(this.m_btnClear_Click);
            // 
            // MapAreaSelector
            // 
            this.Controls.Add(this.m_tsTools);
            this.Name = "MapAreaSelector";
            this.Size = new System.Drawing.Size(580, 409);
            this.m_tsTools.ResumeLayout(false);
            this.m_tsTools.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
