/*
 * Shows a query's results in a read-only grid as a dialog and lets the caller read back the chosen
 * row. When given a query runner, the form runs it on Load and binds the returned list to the
 * grid; Select and Cancel set DialogResult to OK or Cancel and close, so callers check
 * DialogResult before reading SelectedResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NorreRex.LocalStorage.Query;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace NorreRex.UI.InterfaceLayer.DialogBoxes
{
    public partial class frmQueryResultSelect : Form
    {
        private AbstractQueryRunner m_queryRunner;

        public frmQueryResultSelect()
        {
            InitializeComponent();
        }

        public frmQueryResultSelect(AbstractQueryRunner queryRunner)
            :this()
        {
            m_queryRunner = queryRunner;
            // The query runs when the form loads, not at construction; the parameterless
            // constructor never runs one.
            this.Load +=OnLoad;
        }

        private void OnLoad(object sender, EventArgs eventArgs)
        {
            if (m_queryRunner != null)
            {
                List<QueryResult> results = m_queryRunner.Run();
                // A null runner or null list leaves the grid with no rows.
                if (results != null)
                {
                    this.PopulateGrid(results);
                }
            }
        }

        private void PopulateGrid(List<QueryResult> results)
        {
            this.m_grid.DataSource = results;
        }

        public QueryResult SelectedResult
        {
            get
            {
                // No selected row gives null; with several selected, only the first is returned.
                if (!this.m_gridView.GetSelectedRows().Any())
                {
                    return null;
                }

                return this.m_gridView.GetRow(this.m_gridView.GetSelectedRows().First()) as QueryResult;
            }
        }

        private void m_cmdCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void m_cmdSelect_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }
    }
}
