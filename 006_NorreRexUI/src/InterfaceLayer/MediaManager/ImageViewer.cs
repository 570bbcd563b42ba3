using System.Drawing;
using System.Windows.Forms;

namespace NorreRex.UI.InterfaceLayer.MediaManager
{
	/// <summary>
	/// Shows one image at full size in a ctrlImageViewer, which pans and zooms it. Image is set
	/// before the dialog is shown.
	/// </summary>
	public class ImageViewer : Form
	{
		#region Variable Declarations

		private ctrlImageViewer m_ctrlImageViewer;
		private Image m_image;

		#endregion Variable Declarations

		#region Accessors

		public Image Image
		{
			get { return m_image; }
			set
			{
				m_image = value;
				m_ctrlImageViewer.Load(value);
			}
		}

		#endregion Accessors

		#region Constructor

		public ImageViewer()
		{
			m_ctrlImageViewer = new ctrlImageViewer();
			m_ctrlImageViewer.Dock = DockStyle.Fill;
			this.Controls.Add(m_ctrlImageViewer);
			this.ClientSize = new Size(640, 480);
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Image Viewer";
		}

		#endregion Constructor
	}
}
