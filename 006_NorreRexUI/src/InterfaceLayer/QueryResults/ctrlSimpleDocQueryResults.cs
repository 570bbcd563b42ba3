/*
 * Shows QueryResult rows in a DevExpress grid: the constructor builds the designer columns, then,
 * outside the designer, rebinds the grid from the designer's binding source to the public
 * m_results list.
 */
using System;
using System.Collections.Generic;

namespace NorreRex.UI.InterfaceLayer.QueryResults
{
   public partial class ctrlSimpleDocQueryResults : DevExpress.XtraEditors.XtraUserControl
   {
      #region "Constructor"

      /// <summary>
      /// A plain List raises no change events, so rows added after binding may not appear until the
      /// grid is refreshed.
      /// </summary>
      public List<QueryResult> m_results = new List<QueryResult>();

      public ctrlSimpleDocQueryResults()
      {
         this.InitializeComponent();

         if (!this.DesignMode)
         {
            this.m_gcResults.DataSource = this.m_results;

            this.Load += new EventHandler(this.ctrlSimpleDocQueryResults_Load);
         }
      }

      private void ctrlSimpleDocQueryResults_Load(object sender, EventArgs e)
      {
      }

      #endregion
             
   }
}
