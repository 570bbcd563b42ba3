namespace NorreRex.UI.InterfaceLayer.ProgressBar
{
    partial class BiomeProgressBar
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
            this.m_progressBar = new DevExpress.XtraEditors.ProgressBarControl();
            this.m_progressSpinner = new DevExpress.XtraWaitForm.ProgressPanel();
            this.m_picEditStopSpinner = new DevExpress.XtraEditors.PictureEdit();
            ((System.ComponentModel.ISupportInitialize)(this.m_progressBar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picEditStopSpinner.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_progressBar
            // 
            this.m_progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_progressBar.EditValue = 50;
            this.m_progressBar.Location = new System.Drawing.Point(43, 0);
            this.m_progressBar.Margin = new System.Windows.Forms.Padding(0);
            this.m_progressBar.MinimumSize = new System.Drawing.Size(0, 24);
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.Properties.Appearance.BorderColor = System.Drawing.Color.White;
            this.m_progressBar.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            this.m_progressBar.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
            this.m_progressBar.Properties.Appearance.ForeColor2 = System.Drawing.Color.Black;
            this.m_progressBar.Properties.AppearanceFocused.BorderColor = System.Drawing.Color.White;
            this.m_progressBar.Properties.AppearanceReadOnly.BorderColor = System.Drawing.Color.White;
            this.m_progressBar.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.m_progressBar.Properties.EndColor = System.Drawing.Color.Lime;
            this.m_progressBar.Properties.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.m_progressBar.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.m_progressBar.Properties.PercentView = false;
            this.m_progressBar.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Solid;
            this.m_progressBar.Properties.ReadOnly = true;
            this.m_progressBar.Properties.ShowTitle = true;
            this.m_progressBar.Properties.StartColor = System.Drawing.Color.Lime;
            this.m_progressBar.Properties.TextOrientation = DevExpress.Utils.Drawing.TextOrientation.Horizontal;
            this.m_progressBar.Size = new System.Drawing.Size(518, 24);
            this.m_progressBar.TabIndex = 0;
            // 
            // m_progressSpinner
            // 
            this.m_progressSpinner.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.m_progressSpinner.Appearance.Options.UseBackColor = true;
            this.m_progressSpinner.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 12F);
            this.m_progressSpinner.AppearanceCaption.Options.UseFont = true;
            this.m_progressSpinner.AppearanceDescription.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_progressSpinner.AppearanceDescription.Options.UseFont = true;
            this.m_progressSpinner.Caption = "";
            this.m_progressSpinner.Description = "";
            this.m_progressSpinner.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_progressSpinner.Location = new System.Drawing.Point(0, 0);
            this.m_progressSpinner.LookAndFeel.SkinName = "Office 2013";
            this.m_progressSpinner.LookAndFeel.UseDefaultLookAndFeel = false;
            this.m_progressSpinner.Margin = new System.Windows.Forms.Padding(0);
            this.m_progressSpinner.Name = "m_progressSpinner";
            this.m_progressSpinner.ShowCaption = false;
            this.m_progressSpinner.ShowDescription = false;
            this.m_progressSpinner.Size = new System.Drawing.Size(40, 24);
            this.m_progressSpinner.TabIndex = 2;
            this.m_progressSpinner.Text = "Progress";
            this.m_progressSpinner.TextHorzOffset = 0;
            // 
            // m_picEditStopSpinner
            // 
            this.m_picEditStopSpinner.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.m_picEditStopSpinner.Location = new System.Drawing.Point(0, 0);
            this.m_picEditStopSpinner.Name = "m_picEditStopSpinner";
            this.m_picEditStopSpinner.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.m_picEditStopSpinner.Properties.Appearance.Options.UseBackColor = true;
            this.m_picEditStopSpinner.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.m_picEditStopSpinner.Properties.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.m_picEditStopSpinner.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.m_picEditStopSpinner.Size = new System.Drawing.Size(40, 24);
            this.m_picEditStopSpinner.TabIndex = 3;
            this.m_picEditStopSpinner.Visible = false;
            // 
            // BiomeProgressBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_picEditStopSpinner);
            this.Controls.Add(this.m_progressBar);
            this.Controls.Add(this.m_progressSpinner);
            this.MinimumSize = new System.Drawing.Size(0, 24);
            this.Name = "BiomeProgressBar";
            this.Size = new System.Drawing.Size(561, 24);
            ((System.ComponentModel.ISupportInitialize)(this.m_progressBar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picEditStopSpinner.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.ProgressBarControl m_progressBar;
        private DevExpress.XtraWaitForm.ProgressPanel m_progressSpinner;
        private DevExpress.XtraEditors.PictureEdit m_picEditStopSpinner;
    }
}
