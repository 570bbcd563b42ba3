namespace NorreRex.UI.InterfaceLayer.MediaManager
{
    partial class MediaResolutionDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton m_btnCancel;
        private DevExpress.XtraEditors.SimpleButton m_btnHighRes;
        private DevExpress.XtraEditors.SimpleButton m_btnLowRes;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnHighRes = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnLowRes = new DevExpress.XtraEditors.SimpleButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(279, 103);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 2;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_btnHighRes
            // 
            this.m_btnHighRes.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnHighRes.Location = new System.Drawing.Point(156, 103);
            this.m_btnHighRes.Name = "m_btnHighRes";
            this.m_btnHighRes.Size = new System.Drawing.Size(75, 23);
            this.m_btnHighRes.TabIndex = 1;
            this.m_btnHighRes.Text = "High-Res";
            this.m_btnHighRes.Click += new System.EventHandler(this.m_btnHighRes_Click);
            // 
            // m_btnLowRes
            // 
            this.m_btnLowRes.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnLowRes.Location = new System.Drawing.Point(33, 103);
            this.m_btnLowRes.Name = "m_btnLowRes";
            this.m_btnLowRes.Size = new System.Drawing.Size(75, 23);
            this.m_btnLowRes.TabIndex = 0;
            this.m_btnLowRes.Text = "Low-Res";
            this.m_btnLowRes.Click += new System.EventHandler(this.m_btnLowRes_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(41, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(281, 63);
            this.label1.TabIndex = 4;
            this.label1.Text = "Would you like to load this photo at full resolution or downscaled for mobile devices? Unscaled, high-resultion imagery will not be viewable on handheld mobile devices.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(18, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(209, 17);
            this.label2.TabIndex = 5;
            this.label2.Text = "Choose Photo Scaling Option";
            // 
            // MediaResolutionDialog
            // 
            this.AcceptButton = this.m_btnLowRes;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new System.Drawing.Size(382, 144);
            this.ControlBox = false;
            this.Controls.Add(this.m_btnLowRes);
            this.Controls.Add(this.m_btnHighRes);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "MediaResolutionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Photo Scaling";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
