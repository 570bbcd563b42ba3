using System.ComponentModel;
using System.Windows.Forms;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.TreeNodes;

namespace NorreRex.UI.InterfaceLayer.Trees {
	/// <summary>
	/// Tree holding a single client node.
	/// </summary>
	public class SystemUserTree : AbstractTree {

		private System.ComponentModel.IContainer components;

		public SystemUserTree() {
			InitializeComponent();
		}


		/// <summary>
		/// Clears the tree on every call so repeated calls do not pile up nodes. The client must be
		/// non-null because its Name is read.
		/// </summary>
		public void populateTree(Client client) {
			this.Nodes.Clear();
			this.ShowItemToolTips = true;
			this.ShowExpandCollapse = true;
			this.ShowLines = true;

			// Create client node
			ClientNode cn = new ClientNode();
			// Load node
			cn.Text = client.Name;
			// Add to tree
			this.Nodes.Add(cn);

			
		}

		protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
	}
}
