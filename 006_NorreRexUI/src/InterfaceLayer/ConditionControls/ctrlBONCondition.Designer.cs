namespace NorreRex.UI.InterfaceLayer.ConditionControls
{
    partial class ctrlBONCondition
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
            this.andOrListBox = new NorreRex.UI.InterfaceLayer.AndOr.AndOrListBox();
            this.lblAny = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // andOrListBox
            // 
            this.andOrListBox.AutoScroll = true;
            this.andOrListBox.BackColor = System.Drawing.Color.Gray;
            this.andOrListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.andOrListBox.Location = new System.Drawing.Point(0, 0);
            this.andOrListBox.Name = "andOrListBox";
            this.andOrListBox.Removable = true;
            this.andOrListBox.Size = new System.Drawing.Size(640, 451);
            this.andOrListBox.TabIndex = 7;
            // 
            // lblAny
            // 
            this.lblAny.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblAny.BackColor = System.Drawing.Color.Gray;
            this.lblAny.Font = new System.Drawing.Font("Microsoft Sans Serif", 30F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAny.ForeColor = System.Drawing.Color.DarkGray;
            this.lblAny.Location = new System.Drawing.Point(3, 178);
            this.lblAny.Name = "lblAny";
            this.lblAny.Size = new System.Drawing.Size(634, 83);
            this.lblAny.TabIndex = 8;
            this.lblAny.Text = "Any";
            this.lblAny.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ctrlBONCondition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblAny);
            this.Controls.Add(this.andOrListBox);
            this.Name = "ctrlBONCondition";
            this.Size = new System.Drawing.Size(640, 451);
            this.ResumeLayout(false);

        }

        #endregion

        private NorreRex.UI.InterfaceLayer.AndOr.AndOrListBox andOrListBox;
        private System.Windows.Forms.Label lblAny;



    }
}
