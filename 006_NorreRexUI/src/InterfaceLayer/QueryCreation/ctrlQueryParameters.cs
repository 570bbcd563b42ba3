/*
 * Lists the question types a query can filter on, in a read-only grid filled by
 * plCreateDocQueries. A custom row filter hides aggregate question types unless ShowAggregate is
 * set. Changing that property refreshes the grid so the filter runs again.
 */
using System;
using System.Data;
using System.Windows.Forms;

using DevExpress.XtraGrid.Views.Grid;
using NorreRex.Objects;
using NorreRex.UI.PresentationLayer;
using NorreRex.Factories;
using Biome.meDataManager.PresentationLayer;

namespace NorreRex.UI.InterfaceLayer.QueryCreation
{
    public partial class ctrlQueryParameters : UserControl
    {
        private bool m_bShowAggregate;
        public bool ShowAggregate
        {
            get { return m_bShowAggregate; }
            // RefreshData makes the grid run m_gcParams_CustomRowFilter again, so the new value
            // takes effect at once.
            set
            {
                m_bShowAggregate = value;
                DevExpress.XtraGrid.Views.Grid.GridView gv = (DevExpress.XtraGrid.Views.Grid.GridView)m_gcParams.MainView;
                gv.RefreshData();
            }
        }
         
        public ctrlQueryParameters()
        {
            InitializeComponent();

            ((DevExpress.XtraGrid.Views.Grid.GridView)m_gcParams.MainView).OptionsView.ShowGroupPanel = false;
            ((DevExpress.XtraGrid.Views.Grid.GridView)m_gcParams.MainView).OptionsView.ShowColumnHeaders = true;
            ((DevExpress.XtraGrid.Views.Grid.GridView)m_gcParams.MainView).IndicatorWidth = 0;
            ((DevExpress.XtraGrid.Views.Grid.GridView)m_gcParams.MainView).OptionsBehavior.Editable = false;

            this.Dock = DockStyle.Fill;

            DevExpress.XtraGrid.Views.Grid.GridView gv = (DevExpress.XtraGrid.Views.Grid.GridView)m_gcParams.MainView;
            gv.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(m_gcParams_CustomRowFilter);
        }

        private void m_gcParams_CustomRowFilter(object sender, DevExpress.XtraGrid.Views.Base.RowFilterEventArgs e)
        {
            // Handled set to true makes this handler decide each row's visibility in place of the
            // grid's own filtering.
            e.Handled = true;

            if (m_bShowAggregate)
            {
                e.Visible = true;
                return;
            }

            DevExpress.XtraGrid.Views.Grid.GridView gv = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            DataRow dr = gv.GetDataRow(e.ListSourceRow);

            // Every row's TAG is expected to hold a QuestionType. A null there makes the Guid
            // lookup throw.
            QuestionType qt = dr["TAG"] as QuestionType;
            if (StaticQuestionTypeHelper.IsAggregate(qt.Guid))
            {
                e.Visible = false;
                return;
            }

            e.Visible = true;
        }

        /// <summary>
        /// Passes all three flags straight through, so the populating method decides which question
        /// types reach the grid.
        /// </summary>
        public void InitializeDocument(AbstractDocumentType _itItemType, bool _bShowDynamicProps, bool _bShowPosition, bool _showMultipick)
        {
            plCreateDocQueries plCDocQueries = new plCreateDocQueries();
            plCDocQueries.PopulateFilterableQuestionTypes(m_gcParams, _itItemType, _bShowDynamicProps, _bShowPosition, _showMultipick);
        }
    }
}
