/*
 * Modal form that collects a center latitude, longitude and a radius in statute miles, and hands
 * them to the caller through Position and Radius. The constructor builds the controls and then
 * refills the three text boxes from values RegistryHelper stored under the "RadiusDialog" key on
 * an earlier use. OK parses the boxes and closes only if parsing succeeds. Cancel clears both
 * properties. Both buttons write the current box text back before closing, so the next dialog
 * reopens with the last typed text, including text left when cancelling.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using DevExpress.XtraEditors;

using NorreRex.Objects;
using NorreRex.LocalStorage.MapStore;
using NorreRex.Controllers;
using NorreRex.Helpers;

namespace NorreRex.UI.InterfaceLayer.SlippyMap
{
    /// <summary>
    /// A dialog box to enter a center and a radius to enable for radial display
    /// </summary>
    public class RadiusDialog : XtraForm
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton m_btnOk;
        private DevExpress.XtraEditors.SimpleButton m_btnCancel;
        private DevExpress.XtraEditors.TextEdit m_tbLat;
        private DevExpress.XtraEditors.TextEdit m_tbLong;
        private DevExpress.XtraEditors.TextEdit m_tbRadius;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl5;

        /// <summary>
        /// Gets the position of the center of the radius
        /// </summary>
        public Position Position { get; private set; }

        /// <summary>
        /// Gets the distance of the radius
        /// </summary>
        public Distance Radius { get; private set; }

        /// <summary>
        /// Creates a new RadiusDialog
        /// </summary>
        public RadiusDialog()
        {
            // InitializeComponent must run before LoadValues, because LoadValues writes into the
            // text boxes it creates.
            this.InitializeComponent();

            this.LoadValues();
        }

        private void m_btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception from parsing or from these constructors goes to the catch below,
                // which leaves the dialog open for correction. If only the radius fails to parse,
                // Position has already been replaced, but DialogResult stays unset.
                this.Position = new Position(double.Parse(this.m_tbLat.Text), double.Parse(this.m_tbLong.Text));
                this.Position.DataSource = NorreRex.Enums.PositionDataSource.HandEntered;
                // Math.Abs turns a negative entry into a positive distance: "-5" becomes 5 statute
                // miles, matching the Miles label beside the box.
                this.Radius = new Distance(Math.Abs(double.Parse(this.m_tbRadius.Text)), NorreRex.Enums.DistanceUnits.StatuteMiles);

                // DialogResult is set before saving and closing, so a caller using ShowDialog gets
                // OK back. A failure inside SaveValues is swallowed and cannot stop the close.
                this.DialogResult = DialogResult.OK;
                this.SaveValues();
                this.Close();
            }
            catch
            {
                MessageBox.Show("Error parsing input. Please verify your values", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            // Nulling both properties means a caller that checks them sees no selection, even
            // after a failed OK attempt had already set Position.
            this.Position = null;
            this.Radius = null;
            this.DialogResult = DialogResult.Cancel;
            this.SaveValues();
            this.Close();
        }

        /// <summary>
        /// Save values to registry
        /// </summary>
        private void SaveValues()
        {
            // Errors from RegistryHelper are swallowed, so a storage failure never blocks closing
            // the dialog.
            try
            {
                RegistryHelper.Save("RadiusDialog", "Lat", this.m_tbLat.Text);
                RegistryHelper.Save("RadiusDialog", "Long", this.m_tbLong.Text);
                RegistryHelper.Save("RadiusDialog", "Radius", this.m_tbRadius.Text);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Load values from registry
        /// </summary>
        private void LoadValues()
        {
            try
            {
                // Storage is read only when DesignMode reports the form is not being designed.
                if (!this.DesignMode)
                {
                    object lat = RegistryHelper.Load("RadiusDialog", "Lat");
                    object lng = RegistryHelper.Load("RadiusDialog", "Long");
                    object rad = RegistryHelper.Load("RadiusDialog", "Radius");

                    // Each missing stored value leaves its box at the designer default, which sets
                    // no text, so first use shows blank fields.
                    if (lat != null) this.m_tbLat.Text = lat.ToString();
                    if (lng != null) this.m_tbLong.Text = lng.ToString();
                    if (rad != null) this.m_tbRadius.Text = rad.ToString();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.m_tbLat = new DevExpress.XtraEditors.TextEdit();
            this.m_tbLong = new DevExpress.XtraEditors.TextEdit();
            this.m_tbRadius = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();

            ((System.ComponentModel.ISupportInitialize)(this.m_tbLat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_tbLong.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_tbRadius.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_btnOk
            // 
            this.m_btnOk.Location = new System.Drawing.Point(83, 210);
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.Size = new System.Drawing.Size(75, 23);
            this.m_btnOk.TabIndex = 3;
            this.m_btnOk.Text = "OK";
            this.m_btnOk.Click += new System.EventHandler(this.m_btnOk_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Location = new System.Drawing.Point(196, 210);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 4;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_tbLat
            // 
            this.m_tbLat.Location = new System.Drawing.Point(57, 70);
            this.m_tbLat.Name = "m_tbLat";
            this.m_tbLat.Size = new System.Drawing.Size(100, 20);
            this.m_tbLat.TabIndex = 0;
            // 
            // m_tbLong
            // 
            this.m_tbLong.Location = new System.Drawing.Point(58, 111);
            this.m_tbLong.Name = "m_tbLong";
            this.m_tbLong.Size = new System.Drawing.Size(100, 20);
            this.m_tbLong.TabIndex = 1;
            // 
            // m_tbRadius
            // 
            this.m_tbRadius.Location = new System.Drawing.Point(58, 163);
            this.m_tbRadius.Name = "m_tbRadius";
            this.m_tbRadius.Size = new System.Drawing.Size(100, 20);
            this.m_tbRadius.TabIndex = 2;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(58, 144);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(86, 13);
            this.labelControl1.TabIndex = 5;
            this.labelControl1.Text = "Radius of Square:";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(57, 96);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(27, 13);
            this.labelControl2.TabIndex = 6;
            this.labelControl2.Text = "Long:";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(57, 51);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(19, 13);
            this.labelControl3.TabIndex = 7;
            this.labelControl3.Text = "Lat:";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(164, 166);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(23, 13);
            this.labelControl4.TabIndex = 8;
            this.labelControl4.Text = "Miles";
            // 
            // labelControl5
            // 
            this.labelControl5.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl5.Location = new System.Drawing.Point(12, 12);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(290, 26);
            this.labelControl5.TabIndex = 9;
            this.labelControl5.Text = "Please enter the exact lat, long, and radius values to create a radial selection " +
                "of the map.";


            // 
            // RadiusDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(355, 248);
            this.ControlBox = false;
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.m_tbRadius);
            this.Controls.Add(this.m_tbLong);
            this.Controls.Add(this.m_tbLat);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "RadiusDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Geo Radius";

            ((System.ComponentModel.ISupportInitialize)(this.m_tbLat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_tbLong.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_tbRadius.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
