namespace NorreRex.UI.InterfaceLayer.ConditionControls
{
    partial class ctrlInnerCondition
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlInnerCondition));
            this.m_txtCondition = new DevExpress.XtraEditors.MemoEdit();
            this.cmdEdit = new DevExpress.XtraEditors.SimpleButton();
            this.cmdDelete = new DXImageButton();
            this.chkNot = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtCondition.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNot.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_txtCondition
            // 
            this.m_txtCondition.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtCondition.EditValue = "";
            this.m_txtCondition.Location = new System.Drawing.Point(51, 4);
            this.m_txtCondition.Name = "m_txtCondition";
            this.m_txtCondition.Properties.ReadOnly = true;
            this.m_txtCondition.Size = new System.Drawing.Size(339, 47);
            this.m_txtCondition.TabIndex = 0;
            // 
            // cmdEdit
            // 
            this.cmdEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdEdit.Location = new System.Drawing.Point(395, 27);
            this.cmdEdit.Name = "cmdEdit";
            this.cmdEdit.Size = new System.Drawing.Size(41, 23);
            this.cmdEdit.TabIndex = 12;
            this.cmdEdit.Text = "Edit";
            this.cmdEdit.Click += new System.EventHandler(this.cmdEdit_Click);
            // 
            // cmdDelete
            // 
            this.cmdDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdDelete.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.cmdDelete.Appearance.Options.UseBackColor = true;
            this.cmdDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdDelete.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.cmdDelete.Image = ((System.Drawing.Image)(resources.GetObject("cmdDelete.Image")));
            this.cmdDelete.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopLeft;
            this.cmdDelete.Location = new System.Drawing.Point(415, 4);
            this.cmdDelete.Name = "cmdDelete";
            this.cmdDelete.Size = new System.Drawing.Size(20, 20);
            this.cmdDelete.TabIndex = 11;
            this.cmdDelete.ToolTip = "Delete Condition";
            this.cmdDelete.Click += new System.EventHandler(this.cmdDelete_Click);
            // 
            // chkNot
            // 
            this.chkNot.Location = new System.Drawing.Point(4, 15);
            this.chkNot.Name = "chkNot";
            this.chkNot.Properties.Caption = "NOT";
            this.chkNot.Size = new System.Drawing.Size(50, 19);
            this.chkNot.TabIndex = 13;
            this.chkNot.CheckedChanged += new System.EventHandler(this.chkNot_CheckedChanged_1);
            // 
            // ctrlInnerCondition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.Controls.Add(this.cmdEdit);
            this.Controls.Add(this.cmdDelete);
            this.Controls.Add(this.m_txtCondition);
            this.Controls.Add(this.chkNot);
            this.Name = "ctrlInnerCondition";
            this.Size = new System.Drawing.Size(438, 54);
            ((System.ComponentModel.ISupportInitialize)(this.m_txtCondition.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNot.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.MemoEdit m_txtCondition;
        private DXImageButton cmdDelete;
        private DevExpress.XtraEditors.SimpleButton cmdEdit;
        private DevExpress.XtraEditors.CheckEdit chkNot;
    }
}
