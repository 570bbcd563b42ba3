/*
 * Tests each query in a list when the dialog loads, then shows a result count per query and the
 * total of those counts. The caller sets Queries before the form is shown. The Load handler builds
 * one query manager per query and runs its test. It lists each count beside the query name and
 * adds it to the total label. The OK button only closes the form.
 */
namespace NorreRex.UI.InterfaceLayer.QueryCreation
{
    using DevExpress.XtraEditors;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using NorreRex.Helpers;
    using NorreRex.Objects;
    using NorreRex.UI.PresentationLayer.Queries;
    using NorreRex.UI.ControlLayer.Queries;

    public class TestQueryDialog : XtraForm
    {
        private IContainer components;
        private ListBoxControl m_lbCounts;
        private SimpleButton m_btnOk;
        private LabelControl labelControl1;
        private LabelControl m_lblDescription;
        private LabelControl m_lblCount;
        private Label label1;

        /// <summary>
        /// Must be set before the form loads; if it is null the Load handler does nothing and both
        /// count displays stay empty.
        /// </summary>
        public List<NorreRex.Objects.Query> Queries { get; set; }

        public TestQueryDialog()
        {
            this.InitializeComponent();
        }

        private void m_btnOk_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void TestQueryDialog_Load(object sender, EventArgs e)
        {
            if (this.Queries != null)
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    int num = 0;
                    QueryManager manager;
                    foreach (NorreRex.Objects.Query query in this.Queries)
                    {
                        // Only the runner argument is supplied; the finally block below disposes
                        // the manager even when Test throws.
                        manager = new QueryManager(null, null, null, null, null, plQueryRunnerCreator.GenerateCustom(query), null);
                        try
                        {
                            int resultCount = manager.Test();
                            string str = resultCount.ToString();
                            // PadRight adds spaces up to six characters, so a count of 42 becomes
                            // "42" plus four spaces, followed by the query name.
                            str = str.PadRight(6) + query.Name;
                            this.m_lbCounts.Items.Add(str);
                            num += resultCount;
                        }
                        finally
                        {
                            if (manager != null)
                            {
                                manager.Dispose();
                            }
                        }
                    }
                    this.m_lblCount.Text = num.ToString();
                }
                catch (InvalidOperationException exception)
                {
                    // Any exception ends the loop, so later queries are not tested and the total
                    // label is never set. An invalid-operation failure is listed as "0"; any other
                    // exception is listed as an error line.
                    TraceFileHelper.Exception(exception);
                    this.m_lbCounts.Items.Add("0");
                }
                catch (Exception exception2)
                {
                    TraceFileHelper.Exception(exception2);
                    this.m_lbCounts.Items.Add("Error running test.");
                }
                Cursor.Current = Cursors.Default;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_lbCounts = new DevExpress.XtraEditors.ListBoxControl();
            this.m_btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.m_lblDescription = new DevExpress.XtraEditors.LabelControl();
            this.m_lblCount = new DevExpress.XtraEditors.LabelControl();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_lbCounts)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lbCounts
            // 
            this.m_lbCounts.ColumnWidth = 20;
            this.m_lbCounts.HorizontalScrollbar = true;
            this.m_lbCounts.Location = new System.Drawing.Point(12, 116);
            this.m_lbCounts.Name = "m_lbCounts";
            this.m_lbCounts.Size = new System.Drawing.Size(268, 107);
            this.m_lbCounts.TabIndex = 0;
            // 
            // m_btnOk
            // 
            this.m_btnOk.Location = new System.Drawing.Point(109, 238);
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.Size = new System.Drawing.Size(75, 23);
            this.m_btnOk.TabIndex = 1;
            this.m_btnOk.Text = "OK";
            this.m_btnOk.Click += new System.EventHandler(this.m_btnOk_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 97);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(107, 13);
            this.labelControl1.TabIndex = 2;
            this.labelControl1.Text = "Query-Specific Counts";
            // 
            // m_lblDescription
            // 
            this.m_lblDescription.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.m_lblDescription.Appearance.Options.UseFont = true;
            this.m_lblDescription.Location = new System.Drawing.Point(12, 12);
            this.m_lblDescription.Name = "m_lblDescription";
            this.m_lblDescription.Size = new System.Drawing.Size(135, 13);
            this.m_lblDescription.TabIndex = 3;
            this.m_lblDescription.Text = "Total number of results:";
            // 
            // m_lblCount
            // 
            this.m_lblCount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.m_lblCount.LineLocation = DevExpress.XtraEditors.LineLocation.Bottom;
            this.m_lblCount.Location = new System.Drawing.Point(153, 12);
            this.m_lblCount.Name = "m_lblCount";
            this.m_lblCount.Size = new System.Drawing.Size(130, 13);
            this.m_lblCount.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(39, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(210, 30);
            this.label1.TabIndex = 6;
            this.label1.Text = "Test results do not reflect server-side position calculations.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TestQueryDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 269);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_lblCount);
            this.Controls.Add(this.m_lblDescription);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.m_lbCounts);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "TestQueryDialog";
            this.Text = "Test Queries";
            this.Load += new System.EventHandler(this.TestQueryDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_lbCounts)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
