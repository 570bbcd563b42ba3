namespace NorreRex.UI.InterfaceLayer.AndOr
{
    partial class AndOrInteriorBox<T>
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
            this.cmdAddOr = new DevExpress.XtraEditors.SimpleButton();
            this.andOrListBox1 = new AndOrListBox();
            this.cmdAnd = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // cmdAddOr
            // 
            this.cmdAddOr.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cmdAddOr.Appearance.BackColor = System.Drawing.Color.Honeydew;
            this.cmdAddOr.Appearance.Options.UseBackColor = true;
            this.cmdAddOr.Location = new System.Drawing.Point(275, 112);
            this.cmdAddOr.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;
            this.cmdAddOr.LookAndFeel.UseDefaultLookAndFeel = false;
            this.cmdAddOr.Name = "cmdAddOr";
            this.cmdAddOr.Size = new System.Drawing.Size(50, 23);
            this.cmdAddOr.TabIndex = 0;
            this.cmdAddOr.Text = "OR";
            this.cmdAddOr.Click += new System.EventHandler(this.cmdAddOr_Click);
            // 
            // andOrListBox1
            // 
            this.andOrListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.andOrListBox1.BackColor = System.Drawing.Color.Transparent;
            this.andOrListBox1.Location = new System.Drawing.Point(13, 9);
            this.andOrListBox1.Name = "andOrListBox1";
            this.andOrListBox1.Removable = true;
            this.andOrListBox1.Size = new System.Drawing.Size(493, 97);
            this.andOrListBox1.TabIndex = 1;
            // 
            // cmdAnd
            // 
            this.cmdAnd.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cmdAnd.Appearance.BackColor = System.Drawing.Color.AntiqueWhite;
            this.cmdAnd.Appearance.Options.UseBackColor = true;
            this.cmdAnd.Location = new System.Drawing.Point(202, 112);
            this.cmdAnd.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;
            this.cmdAnd.LookAndFeel.UseDefaultLookAndFeel = false;
            this.cmdAnd.Name = "cmdAnd";
            this.cmdAnd.Size = new System.Drawing.Size(50, 23);
            this.cmdAnd.TabIndex = 2;
            this.cmdAnd.Text = "AND";
            this.cmdAnd.Click += new System.EventHandler(this.cmdAnd_Click);
            // 
            // AndOrInteriorBox
            // 
            this.Appearance.BackColor = System.Drawing.Color.Gray;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmdAnd);
            this.Controls.Add(this.andOrListBox1);
            this.Controls.Add(this.cmdAddOr);
            this.Name = "AndOrInteriorBox";
            this.Size = new System.Drawing.Size(514, 142);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton cmdAddOr;
        private AndOrListBox andOrListBox1;
        private DevExpress.XtraEditors.SimpleButton cmdAnd;
    }
}
