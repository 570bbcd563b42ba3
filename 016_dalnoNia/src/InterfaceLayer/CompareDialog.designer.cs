using System.ComponentModel;

using DevExpress.XtraEditors;

namespace dalnoNia.InterfaceLayer
{
	public partial class CompareDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private DevExpress.XtraGrid.GridControl m_gcComparison;
		private DevExpress.XtraGrid.Views.Grid.GridView m_gvComparison;
		private System.Windows.Forms.BindingSource compareItemBindingSource;
		private DevExpress.XtraGrid.Columns.GridColumn colSkinPartA;
		private DevExpress.XtraGrid.Columns.GridColumn colSkinPartB;
		
		
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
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
			this.components = new System.ComponentModel.Container();
			this.m_gcComparison = new DevExpress.XtraGrid.GridControl();
			this.compareItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.m_gvComparison = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colSkinPartA = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colSkinPartB = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_beSkinA = new DevExpress.XtraEditors.ButtonEdit();
			this.m_beSkinB = new DevExpress.XtraEditors.ButtonEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.m_btnCompare = new DevExpress.XtraEditors.SimpleButton();
			this.m_ofdSkinA = new System.Windows.Forms.OpenFileDialog();
			this.m_ofdSkinB = new System.Windows.Forms.OpenFileDialog();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.m_lblDifferences = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)(this.m_gcComparison)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.compareItemBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gvComparison)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_beSkinA.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_beSkinB.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// m_gcComparison
			// 
			this.m_gcComparison.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_gcComparison.Cursor = System.Windows.Forms.Cursors.Default;
			this.m_gcComparison.DataSource = this.compareItemBindingSource;
			this.m_gcComparison.Location = new System.Drawing.Point(12, 128);
			this.m_gcComparison.MainView = this.m_gvComparison;
			this.m_gcComparison.Name = "m_gcComparison";
			this.m_gcComparison.Size = new System.Drawing.Size(649, 373);
			this.m_gcComparison.TabIndex = 0;
			this.m_gcComparison.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
									this.m_gvComparison});
			// 
			// compareItemBindingSource
			// 
			this.compareItemBindingSource.DataSource = typeof(dalnoNia.Objects.CompareItem);
			// 
			// m_gvComparison
			// 
			this.m_gvComparison.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
									this.colSkinPartA,
									this.colSkinPartB});
			this.m_gvComparison.GridControl = this.m_gcComparison;
			this.m_gvComparison.Name = "m_gvComparison";
			this.m_gvComparison.OptionsCustomization.AllowGroup = false;
			this.m_gvComparison.OptionsView.ShowGroupPanel = false;
			this.m_gvComparison.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.m_gvComparison_RowStyle);
			// 
			// colSkinPartA
			// 
			this.colSkinPartA.Caption = "Skin A";
			this.colSkinPartA.FieldName = "SkinPartA";
			this.colSkinPartA.Name = "colSkinPartA";
			this.colSkinPartA.Visible = true;
			this.colSkinPartA.VisibleIndex = 0;
			// 
			// colSkinPartB
			// 
			this.colSkinPartB.Caption = "Skin B";
			this.colSkinPartB.FieldName = "SkinPartB";
			this.colSkinPartB.Name = "colSkinPartB";
			this.colSkinPartB.Visible = true;
			this.colSkinPartB.VisibleIndex = 1;
			// 
			// m_beSkinA
			// 
			this.m_beSkinA.Location = new System.Drawing.Point(12, 26);
			this.m_beSkinA.Name = "m_beSkinA";
			this.m_beSkinA.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
									new DevExpress.XtraEditors.Controls.EditorButton()});
			this.m_beSkinA.Size = new System.Drawing.Size(500, 20);
			this.m_beSkinA.TabIndex = 1;
			this.m_beSkinA.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.m_beSkinA_ButtonClick);
			// 
			// m_beSkinB
			// 
			this.m_beSkinB.Location = new System.Drawing.Point(12, 71);
			this.m_beSkinB.Name = "m_beSkinB";
			this.m_beSkinB.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
									new DevExpress.XtraEditors.Controls.EditorButton()});
			this.m_beSkinB.Size = new System.Drawing.Size(500, 20);
			this.m_beSkinB.TabIndex = 2;
			this.m_beSkinB.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.m_beSkinB_ButtonClick);
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(12, 7);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(120, 13);
			this.labelControl1.TabIndex = 3;
			this.labelControl1.Text = "Skin File A (Default Skin):";
			// 
			// labelControl2
			// 
			this.labelControl2.Location = new System.Drawing.Point(12, 52);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(120, 13);
			this.labelControl2.TabIndex = 4;
			this.labelControl2.Text = "Skin File B (Custom Skin):";
			// 
			// m_btnCompare
			// 
			this.m_btnCompare.Location = new System.Drawing.Point(518, 72);
			this.m_btnCompare.Name = "m_btnCompare";
			this.m_btnCompare.Size = new System.Drawing.Size(75, 23);
			this.m_btnCompare.TabIndex = 5;
			this.m_btnCompare.Text = "Compare!";
			this.m_btnCompare.Click += new System.EventHandler(this.m_btnCompare_Click);
			// 
			// m_ofdSkinA
			// 
			this.m_ofdSkinA.FileName = "skin.fat";
			this.m_ofdSkinA.Filter = "Skin File|*.fat";
			// 
			// m_ofdSkinB
			// 
			this.m_ofdSkinB.FileName = "skin.fat";
			this.m_ofdSkinB.Filter = "Skin File|*.fat";
			// 
			// labelControl3
			// 
			this.labelControl3.Location = new System.Drawing.Point(12, 97);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Size = new System.Drawing.Size(59, 13);
			this.labelControl3.TabIndex = 6;
			this.labelControl3.Text = "Differences:";
			// 
			// m_lblDifferences
			// 
			this.m_lblDifferences.Location = new System.Drawing.Point(77, 97);
			this.m_lblDifferences.Name = "m_lblDifferences";
			this.m_lblDifferences.Size = new System.Drawing.Size(6, 13);
			this.m_lblDifferences.TabIndex = 7;
			this.m_lblDifferences.Text = "0";
			// 
			// CompareDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(673, 513);
			this.Controls.Add(this.m_lblDifferences);
			this.Controls.Add(this.labelControl3);
			this.Controls.Add(this.m_btnCompare);
			this.Controls.Add(this.labelControl2);
			this.Controls.Add(this.labelControl1);
			this.Controls.Add(this.m_beSkinB);
			this.Controls.Add(this.m_beSkinA);
			this.Controls.Add(this.m_gcComparison);
			this.Name = "CompareDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Compare Skins";
			((System.ComponentModel.ISupportInitialize)(this.m_gcComparison)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.compareItemBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gvComparison)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_beSkinA.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_beSkinB.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
        }
        private DevExpress.XtraEditors.ButtonEdit m_beSkinA;
        private DevExpress.XtraEditors.ButtonEdit m_beSkinB;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.SimpleButton m_btnCompare;
        private System.Windows.Forms.OpenFileDialog m_ofdSkinA;
        private System.Windows.Forms.OpenFileDialog m_ofdSkinB;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl m_lblDifferences;
    }
}
