/*
 * Shows a client's queries as a tree under an enterprise root node, and keeps query order in step
 * with stored sequence numbers. Loading and refreshing build the nodes from a client fetched
 * through the party manager. The ViewOnly methods narrow the visible node types through the
 * inherited filter calls. CreateQuery and MoveSelectedItem write sequence numbers back with
 * Persist.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using NorreRex.Objects;
using NorreRex.Managers;
using NorreRex.Controllers;
using NorreRex.UI.ControlLayer.TreeNodes.QueryTree;
using NorreRex.UI.InterfaceLayer.QueryCreation;
using NorreRex.UI.ControlLayer.TreeNodes;

namespace NorreRex.UI.InterfaceLayer.Trees
{
	public class QueryTree : AbstractTree
	{   
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Holds the client's LastModifiedDateTime as of the last RefreshTree; the constructors and
		/// loadClient leave it unset.
		/// </summary>
		public DateTime DateTimeLoadedClientUpdate { get; set; }
		public QueryTree()
		{
			InitializeComponent();
		}

		public QueryTree(Client client)
			: this()
		{
			loadClient(client);
		}

		public void loadClient(Client client)
		{ loadClient(client, true); }

		/// <summary>
		/// Appends rather than replaces, so nodes already in the tree stay; this is why RefreshTree
		/// clears the tree first. The new root ends up selected and fully expanded.
		/// </summary>
		public void loadClient(Client client, bool loadGroupsAndChildren) {
            
			EnterpriseQueryNode eqn = new EnterpriseQueryNode(client, loadGroupsAndChildren);

			eqn.NodeTextColor = Color.White;

				this.Nodes.Add(eqn);

			eqn.Selected = true;
            eqn.ExpandAll();
		}

		/// <summary>
		/// Only inspection and asset query nodes yield a query; any other selection, including form
		/// query nodes, groups or no selection, returns null.
		/// </summary>
		public NorreRex.Objects.Query GetSelectedQuery()
		{
			if (this.SelectedNode is InspectionQueryNode)
			{
				InspectionQueryNode selectedQueryNode = (InspectionQueryNode)this.SelectedNode;
				return selectedQueryNode.Query;
			}
			else if (this.SelectedNode is AssetQueryNode)
			{
				AssetQueryNode selectedQueryNode = (AssetQueryNode)this.SelectedNode;
				return selectedQueryNode.Query;
			}
			else
			{
				return null;
			}
		}
        /// <summary>
        /// Collects the query of every selected node that is a QueryNode, in SelectedNodes order,
        /// and returns an empty list when there are none.
        /// </summary>
        public List<NorreRex.Objects.Query> GetSelectedQueries() {
            List<NorreRex.Objects.Query> selectedQueries = new List<NorreRex.Objects.Query>();
           
            foreach (Telerik.WinControls.UI.RadTreeNode q in this.SelectedNodes) {
                if (q is QueryNode) {
                    selectedQueries.Add(((QueryNode)q).Query);
                }
            }
            return selectedQueries;
        }
		/// <summary>
		/// Each ViewOnly method starts here, so filters from an earlier view are cleared and the
		/// enterprise, destination and group node types are switched on again before one query node
		/// type is added.
		/// </summary>
		private void setupBaseFilters()
		{
			this.clearFilters();
			this.setFilter(typeof(EnterpriseQueryNode), true);
			this.setFilter(typeof(QueryDestinationNode), true);
			this.setFilter(typeof(QueryGroupNode), true);
		}

		public void ViewOnlyAssetQueries()
		{
			this.setupBaseFilters();
			this.setFilter(typeof(AssetQueryNode), true);
			this.applyFilter();
		}

		public void ViewOnlyInspectionQueries()
		{
			this.setupBaseFilters();
			this.setFilter(typeof(InspectionQueryNode), true);
			this.applyFilter();
		}
        public void ViewOnlyFormQueries() {
			this.setupBaseFilters();
			this.setFilter(typeof(FormQueryNode), true);
			this.applyFilter();
        }
		public void RefreshTree()
		{
			RefreshTree(true);
		}

		/// <summary>
		/// Replaces the whole tree with a freshly fetched client, then records that client's
		/// modification time.
		/// </summary>
		public void RefreshTree(bool loadGroupsAndChildren)
		{
			this.Nodes.Clear();

			Client currentClient = MobileCoreController.GetInstance().PartyManager.GetClientLite();
            loadClient(currentClient, loadGroupsAndChildren);
			DateTimeLoadedClientUpdate = currentClient.LastModifiedDateTime;
		}

		/// <summary>
		/// Only a SaveQuery result is persisted and reloaded; any other non-Cancel result returns
		/// the query unsaved, and Cancel returns null.
		/// </summary>
		public NorreRex.Objects.Query CreateQuery()
		{
			frmSelectType formSelectType = new frmSelectType();
			formSelectType.ShowDialog(this);

			if (formSelectType.Result == CreateQueryDialogResult.SaveQuery)
			{
				Cursor.Current = Cursors.WaitCursor;

				PartyManager pm = MobileCoreController.GetInstance().PartyManager;
				//We're keeping track of the sequence numbers of queries so we can move them
				//around in the UI.
				formSelectType.Query.SequenceNumber = pm.GetQueries().Count;
                // The number is the stored query count, so with four queries the new one is saved
                // with 4.
                pm.Persist(formSelectType.Query);

				Cursor.Current = Cursors.Default;

				RefreshTree();
			}
            

			if (formSelectType.Result != CreateQueryDialogResult.Cancel)
				return formSelectType.Query;
			else
				return null;
		}

        
		/// <summary>
		/// Swaps the selected node with its sibling neighbour. Each query takes the other's index
		/// as its sequence number and is persisted, then the nodes are moved. At index 2 going Up,
		/// the node at 1 gets 2, the selected node gets 1, and Move(2, 1) reorders them. At index 0
		/// going Up, the target is -1, the bounds check fails and nothing changes.
		/// </summary>
		public void MoveSelectedItem(Telerik.WinControls.UI.Direction _direction) {
			int currentSequenceNumber = this.SelectedNode.Index;
			int newSequenceNumber = currentSequenceNumber;
			switch (_direction) {
				case Telerik.WinControls.UI.Direction.Down:
                    newSequenceNumber++;
                    break;
                case Telerik.WinControls.UI.Direction.Up:
                    newSequenceNumber--;
                    break;

			}

            if (this.SelectedNode.Parent.Nodes.Count > newSequenceNumber && newSequenceNumber >= 0) {

				Cursor.Current = Cursors.WaitCursor;

				PartyManager pm = MobileCoreController.GetInstance().PartyManager;

                QueryNode currentNode = this.SelectedNode.Parent.Nodes[newSequenceNumber] as QueryNode;
				if (currentNode != null)
				{
					currentNode.Query.SequenceNumber = currentSequenceNumber;
					pm.Persist(currentNode.Query);
				}

                QueryNode movingNode = this.SelectedNode as QueryNode;
                if (movingNode != null)
                {
                    movingNode.Query.SequenceNumber = newSequenceNumber;
					pm.Persist(movingNode.Query);
                }

                this.SelectedNode.Parent.Nodes.Move(currentSequenceNumber, newSequenceNumber);

				Cursor.Current = Cursors.Default;
			}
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
