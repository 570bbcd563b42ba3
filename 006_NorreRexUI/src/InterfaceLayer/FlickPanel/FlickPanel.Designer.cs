namespace NorreRex.UI.InterfaceLayer.FlickPanel
{
    partial class FlickPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            this.SuspendLayout();
            //
            // FlickPanel
            //
            this.AutoScroll = true;
            this.AutoSize = true;
            this.Size = new System.Drawing.Size(366, 326);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FlickPanel_MouseDown);
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
}
