using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NorreRex.UI.InterfaceLayer.SlipPanel
{
	public class SlipControl : SlipPanel
	{
		private System.Windows.Forms.Control slipObject;
		private System.ComponentModel.IContainer components;

		public SlipControl()
		{
			InitializeComponent();
		}

		public void setControl(Control _slipObject)
		{
			// Blocks until a left slide ends, as setImage does. Unlike setImage, the previous
			// image is not kept to be pushed out.
			while(slippingLeft)
			{
				System.Threading.Thread.Sleep(10); //wait for animation complete, warning
				System.Windows.Forms.Application.DoEvents();
			}
			slipObject = _slipObject;
			// Placed above and left of the panel, so adding it shows nothing while the snapshot is
			// taken.
			slipObject.Location = new Point(1-slipObject.Size.Width,-slipObject.Size.Height);
			slippingImage = new Bitmap(slipObject.Size.Width,slipObject.Size.Height);
			this.Controls.Add(slipObject);
			// The snapshot becomes the image that slides in. The control itself stays hidden at
			// the origin.
			slipObject.DrawToBitmap(slippingImage as Bitmap,slipObject.ClientRectangle);
			slipObject.Visible = false;
			slipObject.Location = new Point(0,0);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
