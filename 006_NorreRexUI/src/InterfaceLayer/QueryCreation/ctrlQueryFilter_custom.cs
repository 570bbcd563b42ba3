using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraGrid.Views.Grid;

using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using Constants = NorreRex.Objects.Constants;

using Resco.Controls.AdvancedList;
using Resco.Controls.SmartGrid;


namespace NorreRex.UI.InterfaceLayer.QueryCreation
{

    /// <summary>
    /// The <code>ctrlQueryFilter</code> class is the control which represents the new
    /// filter interface for the mobile data object query system.
    /// </summary>
    public partial class ctrlQueryFilter : UserControl
    {
        /// <summary>
        /// The standard constructor for the <code>ctrlQueryFilter</code> class.
        /// </summary>
        public ctrlQueryFilter()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disables the selected row on inherited filters.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The event data.</param>
        private void gvFilter_RowStyle(object sender, RowStyleEventArgs e)
        {
            try
            {
                System.Data.DataRow dr = gvFilter.GetDataRow(e.RowHandle);

                // INHERITED must hold a bool. A null or other type makes the cast throw, and the
                // catch then leaves the focus options unchanged.
                if (dr != null && (bool)dr["INHERITED"] == true)
                {
                    e.Appearance.BackColor = Color.White;
                    e.Appearance.BackColor2 = Color.LightGray;
                    e.Appearance.GradientMode = LinearGradientMode.Vertical;

                    // The focus highlight options apply to the whole view, not to one row. They
                    // are switched off while an inherited row has focus. The return stops the
                    // lines below from turning them back on, and any other styled row re-enables
                    // them.
                    if (gvFilter.FocusedRowHandle == e.RowHandle)
                    {
                        gvFilter.OptionsSelection.EnableAppearanceFocusedCell = false;
                        gvFilter.OptionsSelection.EnableAppearanceFocusedRow = false;
                        gvFilter.OptionsSelection.EnableAppearanceFocusedRow = false;
                        return;
                    }
                }

                gvFilter.OptionsSelection.EnableAppearanceFocusedCell = true;
                gvFilter.OptionsSelection.EnableAppearanceFocusedRow = true;
                gvFilter.OptionsSelection.EnableAppearanceFocusedRow = true;
            }
            catch { }
        }

        /// <summary>
        /// Handles the CustomColumnDisplayText event of the gvFilter control for display text conversion.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The event data.</param>
        private void gvFilter_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column == m_gcValue)
            {
                System.Data.DataRow dr = gvFilter.GetDataRow(e.ListSourceRowIndex);

                if (dr != null)
                {
                    if (dr["TAG"] is Filter)
                    {
                        Filter filter = dr["TAG"] as Filter;

                        // Date filters store an hour offset in the first value. For example, -2.5
                        // next to "Today" shows "Today - 2.5 hours". A zero offset or an empty
                        // value list leaves the text as it is.
                        if (filter.FilterOn != null && filter.Values.Count > 0 &&
                                filter.FilterOn.BiomeDataType.InputMethod is AbstractDateTimeInputMethod &&
                                filter.Values[0].ExtendedValue is double &&
                                (double)filter.Values[0].ExtendedValue != 0)
                        {

                            double dblHours = Math.Abs((double)filter.Values[0].ExtendedValue);

                            if ((double)filter.Values[0].ExtendedValue > 0)
                            {
                                e.DisplayText = e.Value + " + " + dblHours + " hours";
                            }
                            else
                            {
                                e.DisplayText = e.Value + " - " + dblHours + " hours";
                            }
                        }
                    }

                    // Status values are numeric strings, so "3" shows the NorreRex.Objects.Constants.Status name
                    // for 3, or "3" if no member has that value. Text that does not parse keeps
                    // its earlier display.
                    if ((string)dr["Question Name"] == "Document Status" ||
                            (string)dr["Question Name"] == "Calculated Child Status")
                    {
                        try
                        {
                            e.DisplayText = ((NorreRex.Objects.Constants.Status)int.Parse((string)e.Value)).ToString();
                        }
                        catch
                        { }
                    }
                }
            }
        }
    }
}
