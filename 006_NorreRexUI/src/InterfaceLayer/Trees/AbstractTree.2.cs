using System.Windows.Forms;

using NorreRex.UI.ControlLayer.TreeNodes;

using Telerik.WinControls.UI;
namespace NorreRex.UI.InterfaceLayer.Trees
{
	public partial class AbstractTree : RadTreeView
	{
		/// <summary>
		/// Gets/sets if the menu is shown on a drop-target, this will hide all the "Create" options
		/// </summary>
		public bool isTarget { get; set; }

		/// <summary>
		/// Shared look for every tree: 50-pixel rows and the library's own expand, collapse and
		/// check images.
		/// </summary>
		public AbstractTree()
		{
			InitializeComponent();
			this.ItemHeight = 50;
            
            this.ExpandedImage = NorreRex.UI.Properties.Resources.Expanded;
            this.CollapsedImage = NorreRex.UI.Properties.Resources.Collapsed;
            this.NodeCheckedImage = NorreRex.UI.Properties.Resources.Checked;
            this.NodeIndeterminateCheckedImage = NorreRex.UI.Properties.Resources.Indeterminate;
            // Copies the element's colour so the control's background matches the drawn tree.
            this.BackColor = this.TreeViewElement.BackColor;
		}
	}
}
