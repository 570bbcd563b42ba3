namespace NorreRex.UI.InterfaceLayer.QueryCreation
{
    partial class frmFilterRule
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.LabelControl lcProperty;
        private DevExpress.XtraEditors.PanelControl pnlPropertyName;
        private DevExpress.XtraEditors.PanelControl pnlOperator;
        private DevExpress.XtraEditors.PanelControl PnlEnterControl;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton m_btnOk;
        private DevExpress.XtraEditors.ComboBoxEdit cbOperator;
        private DevExpress.XtraEditors.CheckEdit m_chkUseBon;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFilterRule));
            this.lcProperty = new DevExpress.XtraEditors.LabelControl();
            this.pnlPropertyName = new DevExpress.XtraEditors.PanelControl();
            this.pnlOperator = new DevExpress.XtraEditors.PanelControl();
            this.cbOperator = new DevExpress.XtraEditors.ComboBoxEdit();
            this.PnlEnterControl = new DevExpress.XtraEditors.PanelControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.m_chkUseBon = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlPropertyName)).BeginInit();
            this.pnlPropertyName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlOperator)).BeginInit();
            this.pnlOperator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbOperator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PnlEnterControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkUseBon.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lcProperty
            // 
            this.lcProperty.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.lcProperty.Location = new System.Drawing.Point(8, 7);
            this.lcProperty.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lcProperty.Name = "lcProperty";
            this.lcProperty.Size = new System.Drawing.Size(109, 19);
            this.lcProperty.TabIndex = 0;
            this.lcProperty.Text = "Question Name";
            // 
            // pnlPropertyName
            // 
            this.pnlPropertyName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlPropertyName.Controls.Add(this.lcProperty);
            this.pnlPropertyName.Location = new System.Drawing.Point(20, 19);
            this.pnlPropertyName.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pnlPropertyName.Name = "pnlPropertyName";
            this.pnlPropertyName.Size = new System.Drawing.Size(368, 38);
            this.pnlPropertyName.TabIndex = 1;
            // 
            // pnlOperator
            // 
            this.pnlOperator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlOperator.Controls.Add(this.cbOperator);
            this.pnlOperator.Location = new System.Drawing.Point(20, 66);
            this.pnlOperator.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pnlOperator.Name = "pnlOperator";
            this.pnlOperator.Size = new System.Drawing.Size(368, 44);
            this.pnlOperator.TabIndex = 2;
            // 
            // cbOperator
            // 
            this.cbOperator.AllowDrop = true;
            this.cbOperator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cbOperator.EditValue = "Select operator";
            this.cbOperator.Location = new System.Drawing.Point(8, 7);
            this.cbOperator.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cbOperator.Name = "cbOperator";
            this.cbOperator.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbOperator.Properties.Items.AddRange(new object[] {
            "=",
            ">",
            ">=",
            "<",
            "<="});
            this.cbOperator.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbOperator.Size = new System.Drawing.Size(352, 26);
            this.cbOperator.TabIndex = 0;
            // 
            // PnlEnterControl
            // 
            this.PnlEnterControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.PnlEnterControl.Location = new System.Drawing.Point(20, 118);
            this.PnlEnterControl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.PnlEnterControl.Name = "PnlEnterControl";
            this.PnlEnterControl.Size = new System.Drawing.Size(368, 360);
            this.PnlEnterControl.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.Location = new System.Drawing.Point(20, 523);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(112, 34);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // m_btnOk
            // 
            this.m_btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOk.Image = ((System.Drawing.Image)(resources.GetObject("m_btnOk.Image")));
            this.m_btnOk.Location = new System.Drawing.Point(274, 523);
            this.m_btnOk.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.Size = new System.Drawing.Size(112, 34);
            this.m_btnOk.TabIndex = 4;
            this.m_btnOk.Text = "OK";
            this.m_btnOk.Click += new System.EventHandler(this.m_btnOk_Click);
            // 
            // m_chkUseBon
            // 
            this.m_chkUseBon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_chkUseBon.Location = new System.Drawing.Point(118, 487);
            this.m_chkUseBon.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.m_chkUseBon.Name = "m_chkUseBon";
            this.m_chkUseBon.Properties.Caption = "Use Bon Expression";
            this.m_chkUseBon.Size = new System.Drawing.Size(178, 23);
            this.m_chkUseBon.TabIndex = 5;
            this.m_chkUseBon.CheckedChanged += new System.EventHandler(this.m_chkUseBon_CheckedChanged);
            // 
            // frmFilterRule
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(414, 574);
            this.ControlBox = false;
            this.Controls.Add(this.m_chkUseBon);
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.PnlEnterControl);
            this.Controls.Add(this.pnlOperator);
            this.Controls.Add(this.pnlPropertyName);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.MinimumSize = new System.Drawing.Size(215, 291);
            this.Name = "frmFilterRule";
            this.ShowInTaskbar = false;
            this.Text = "Add Filter Rule";
            ((System.ComponentModel.ISupportInitialize)(this.pnlPropertyName)).EndInit();
            this.pnlPropertyName.ResumeLayout(false);
            this.pnlPropertyName.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlOperator)).EndInit();
            this.pnlOperator.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbOperator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PnlEnterControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkUseBon.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
