/*
 * Fills the designer's grid with a fixed in-memory list of asset inspections when the control is
 * built. The view groups rows by Asset Type in ascending order and greys any row whose selected
 * value is false.
 */
using System.Collections.Generic;


using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;

namespace NorreRex.UI.InterfaceLayer.GridView
{
    public partial class AssetInspectionSelection : DevExpress.XtraEditors.XtraUserControl
    {
        public AssetInspectionSelection()
        {
            // This must run first because it creates gridControl1 and gridView1, which the later
            // lines use.
            InitializeComponent();

            List<flatData> data = new List<flatData>();
            // Only the Telephone Pole rows set selected to true, so the designer's format
            // condition leaves them unshaded.
            flatData f = new flatData() { AssetType="Telephone Pole", inspectionName="Select all inspections for Telephone Pole", selected=true};
            data.Add(f);

            flatData f0 = new flatData() { AssetType = "Telephone Pole", inspectionName = "Pole Condition", selected = true };
            data.Add(f0);

            flatData f1 = new flatData() { AssetType = "Telephone Pole", inspectionName = "Pole Footing", selected = true };
            data.Add(f1);

            flatData f2 = new flatData() { AssetType = "Telephone Pole", inspectionName = "Overall Look", selected = true };
            data.Add(f2);

            flatData g0 = new flatData() { AssetType = "Generator", inspectionName = "Wattage Reading" };
            data.Add(g0);

            flatData g1 = new flatData() { AssetType = "Generator", inspectionName = "Visual Inspection" };
            data.Add(g1);

            flatData g2 = new flatData() { AssetType = "Generator", inspectionName = "Connection check" };
            data.Add(g2);

            flatData t0 = new flatData("Telephone Pole") { AssetType = "Transformer", inspectionName = "Check for damage" };
            data.Add(t0);

            // Binding the list places the eight rows into their Asset Type groups.
            this.gridControl1.DataSource =data;

            // This runs after binding because the groups exist only once the data is attached.
            this.gridView1.ExpandAllGroups();
        }

        
    }
}
