namespace NorreRex.UI.InterfaceLayer.MarqueeCircles
{
    partial class meLightning
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(meLightning));
            this.imlAnimations = new System.Windows.Forms.ImageList(this.components);
            this.tmrMain = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // imlAnimations
            // 
            this.imlAnimations.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlAnimations.ImageStream")));
            this.imlAnimations.TransparentColor = System.Drawing.Color.FromArgb(255, 0, 255);
            this.imlAnimations.Images.SetKeyName(0, "me_0001.png");
            this.imlAnimations.Images.SetKeyName(1, "me_0002.png");
            this.imlAnimations.Images.SetKeyName(2, "me_0003.png");
            this.imlAnimations.Images.SetKeyName(3, "me_0004.png");
            this.imlAnimations.Images.SetKeyName(4, "me_0005.png");
            this.imlAnimations.Images.SetKeyName(5, "me_0006.png");
            this.imlAnimations.Images.SetKeyName(6, "me_0007.png");
            this.imlAnimations.Images.SetKeyName(7, "me_0008.png");
            this.imlAnimations.Images.SetKeyName(8, "me_0009.png");
            this.imlAnimations.Images.SetKeyName(9, "me_0010.png");
            this.imlAnimations.Images.SetKeyName(10, "me_0011.png");
            this.imlAnimations.Images.SetKeyName(11, "me_0012.png");
            this.imlAnimations.Images.SetKeyName(12, "me_0013.png");
            this.imlAnimations.Images.SetKeyName(13, "me_0014.png");
            this.imlAnimations.Images.SetKeyName(14, "me_0015.png");
            this.imlAnimations.Images.SetKeyName(15, "me_0016.png");
            this.imlAnimations.Images.SetKeyName(16, "me_0017.png");
            this.imlAnimations.Images.SetKeyName(17, "me_0018.png");
            this.imlAnimations.Images.SetKeyName(18, "me_0019.png");
            this.imlAnimations.Images.SetKeyName(19, "me_0020.png");
            this.imlAnimations.Images.SetKeyName(20, "me_0021.png");
            this.imlAnimations.Images.SetKeyName(21, "me_0022.png");
            this.imlAnimations.Images.SetKeyName(22, "me_0023.png");
            this.imlAnimations.Images.SetKeyName(23, "me_0024.png");
            this.imlAnimations.Images.SetKeyName(24, "me_0025.png");
            this.imlAnimations.Images.SetKeyName(25, "me_0026.png");
            this.imlAnimations.Images.SetKeyName(26, "me_0027.png");
            this.imlAnimations.Images.SetKeyName(27, "me_0028.png");
            this.imlAnimations.Images.SetKeyName(28, "me_0029.png");
            this.imlAnimations.Images.SetKeyName(29, "me_0030.png");
            this.imlAnimations.Images.SetKeyName(30, "me_0031.png");
            this.imlAnimations.Images.SetKeyName(31, "me_0032.png");
            this.imlAnimations.Images.SetKeyName(32, "me_0033.png");
            this.imlAnimations.Images.SetKeyName(33, "me_0034.png");
            this.imlAnimations.Images.SetKeyName(34, "me_0035.png");
            this.imlAnimations.Images.SetKeyName(35, "me_0036.png");
            this.imlAnimations.Images.SetKeyName(36, "me_0037.png");
            this.imlAnimations.Images.SetKeyName(37, "me_0038.png");
            this.imlAnimations.Images.SetKeyName(38, "me_0039.png");
            this.imlAnimations.Images.SetKeyName(39, "me_0040.png");
            this.imlAnimations.Images.SetKeyName(40, "me_0041.png");
            this.imlAnimations.Images.SetKeyName(41, "me_0042.png");
            this.imlAnimations.Images.SetKeyName(42, "me_0043.png");
            this.imlAnimations.Images.SetKeyName(43, "me_0044.png");
            this.imlAnimations.Images.SetKeyName(44, "me_0045.png");
            this.imlAnimations.Images.SetKeyName(45, "me_0046.png");
            this.imlAnimations.Images.SetKeyName(46, "me_0047.png");
            this.imlAnimations.Images.SetKeyName(47, "me_0048.png");
            this.imlAnimations.Images.SetKeyName(48, "me_0049.png");
            this.imlAnimations.Images.SetKeyName(49, "me_0050.png");
            this.imlAnimations.Images.SetKeyName(50, "me_0051.png");
            this.imlAnimations.Images.SetKeyName(51, "me_0052.png");
            this.imlAnimations.Images.SetKeyName(52, "me_0053.png");
            this.imlAnimations.Images.SetKeyName(53, "me_0054.png");
            this.imlAnimations.Images.SetKeyName(54, "me_0055.png");
            this.imlAnimations.Images.SetKeyName(55, "me_0056.png");
            this.imlAnimations.Images.SetKeyName(56, "me_0057.png");
            this.imlAnimations.Images.SetKeyName(57, "me_0058.png");
            this.imlAnimations.Images.SetKeyName(58, "me_0059.png");
            this.imlAnimations.Images.SetKeyName(59, "me_0060.png");
            this.imlAnimations.Images.SetKeyName(60, "me_0001.png");
            this.imlAnimations.Images.SetKeyName(61, "me_0001.png");
            this.imlAnimations.Images.SetKeyName(62, "me_0001.png");
            this.imlAnimations.Images.SetKeyName(63, "me_0001.png");
            this.imlAnimations.Images.SetKeyName(64, "me_0001.png");
            this.imlAnimations.Images.SetKeyName(65, "me_0001.png");
            this.imlAnimations.Images.SetKeyName(66, "me_0001.png");
            this.imlAnimations.Images.SetKeyName(67, "me_0001.png");
            this.imlAnimations.Images.SetKeyName(68, "me_0001.png");
            this.imlAnimations.Images.SetKeyName(69, "me_0001.png");
            // 
            // tmrMain
            // 
            this.tmrMain.Interval = 30;
            this.tmrMain.Tick += new System.EventHandler(this.tmrMain_Tick);
            // 
            // meLightning
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.DoubleBuffered = true;
            this.Name = "meLightning";
            this.Size = new System.Drawing.Size(100, 100);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ImageList imlAnimations;
        private System.Windows.Forms.Timer tmrMain;
    }
}
