/*
 * One node of a DevExpress TreeList in virtual mode: the tree asks each node for its children and
 * cell values through the IVirtualTreeListData callbacks and writes edits back the same way.
 * Columns map by absolute index: 0 to Name, 1 to Value, 2 to Direct and 3 to TypeTag. InternalName
 * and InstanceTag are carried for code but never shown. The constructors that take a parent
 * register the new node in the parent's Children, so building a tree only needs the root kept.
 */
using System.Collections.Generic;
using DevExpress.XtraTreeList;

namespace NorreRex.UI.Objects
{
	public class SettingsTreeItem : TreeList.IVirtualTreeListData
	{

		// ------------------------------------------------------------------------
		#region	Properties
		// ------------------------------------------------------------------------
		public string          Name
		// ------------------------------------------------------------------------
		{
			get; set;

		}

		// ------------------------------------------------------------------------
		public object          Value
		// ------------------------------------------------------------------------
		{
			get; set;
		}

		// ------------------------------------------------------------------------
		public bool            Direct
		// ------------------------------------------------------------------------
		{
			get; set;
		}

		// ------------------------------------------------------------------------
		public string          InternalName
		// ------------------------------------------------------------------------
		{
			get; set;
		}

		// ------------------------------------------------------------------------
		public object          InstanceTag
		// ------------------------------------------------------------------------
		{
			get; set;
		}

		// ------------------------------------------------------------------------
		public object          TypeTag
		// ------------------------------------------------------------------------
		{
			get; set;
		}

		// ------------------------------------------------------------------------
		public List<SettingsTreeItem> Children
		// ------------------------------------------------------------------------
		{
			get;
			set;
		}
		// ------------------------------------------------------------------------
		public SettingsTreeItem Parent
		// ------------------------------------------------------------------------
		{
			get;
			set;
		}
		#endregion

		// ------------------------------------------------------------------------
		#region	Constructors
		// ------------------------------------------------------------------------
		public SettingsTreeItem()
		// ------------------------------------------------------------------------
		{
			// Children starts empty rather than null, which the child-node callback and the
			// pruning in plSettingsTree rely on.
			this.Children   = new List<SettingsTreeItem>();
			this.    Parent = null;
		}

		// ------------------------------------------------------------------------
		public SettingsTreeItem(SettingsTreeItem _parent)
		// ------------------------------------------------------------------------
		{
			Children   = new List<SettingsTreeItem>();
			   Parent   = _parent;
			if (this.Parent != null)
			{
				// Self-registration keeps Parent and Parent.Children consistent without a separate
				// add call.
				this.Parent.Children.Add(this);
			}
		}

		// ------------------------------------------------------------------------
		public SettingsTreeItem(SettingsTreeItem _parent, object[] _cells)
		// ------------------------------------------------------------------------
		{
			Children   = new List<SettingsTreeItem>();
			   Parent   = _parent;

			// Cells follow the column order. _cells needs at least four entries, a non-string at
			// index 0 gives a null Name, and index 2 must be a boxed bool or the unboxing cast
			// throws.
			Name      = _cells[0] as string;
			   Value   =_cells[1];
			   Direct  = (bool)_cells[2];
			   TypeTag =_cells[3];

			if (this.Parent != null)
			{
				this.Parent.Children.Add(this);
			}
		}
		#endregion

		// ------------------------------------------------------------------------
		#region	Virtual methods
		// ------------------------------------------------------------------------
		public void VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info)
		// ------------------------------------------------------------------------
		{
			// Hands the live list to the tree, not a copy, so nodes added or removed later show up
			// when the tree next asks.
			info.Children = Children;
		}

		// ------------------------------------------------------------------------
		public void VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info)
		// ------------------------------------------------------------------------
		{
			// Indexes outside 0 to 3 leave CellData unchanged.
			switch (info.Column.AbsoluteIndex)
			{
				case 0: info.CellData = Name; break;
				case 1: info.CellData = Value; break;
				case 2: info.CellData = Direct; break;
				case 3: info.CellData = TypeTag; break;
			}
		}

		// ------------------------------------------------------------------------
		public void VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info)
		// ------------------------------------------------------------------------
		{
			switch (info.Column.AbsoluteIndex)
			{
				case 0: Name    = info.NewCellData        as string; break;
				case 1: Value   = info.NewCellData                 ; break;
				// A NewCellData that is not a boxed bool throws InvalidCastException here. Indexes
				// outside 0 to 3 are ignored.
				case 2: Direct  = (bool)info.NewCellData           ; break;
				case 3: TypeTag = info.NewCellData                 ; break;
			}
		}
		#endregion
	}
}
