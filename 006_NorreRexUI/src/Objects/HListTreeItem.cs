/*
 * A node for a DevExpress virtual tree list that shows a hierarchy of list values. A node built
 * from a ListType alone carries no value, while value nodes wrap one ListValue. LoadChildren
 * builds the subtree recursively from a ListManager, sorted by sequence and limited to active
 * values. The grid reads and writes cells through the IVirtualTreeListData callbacks by column
 * index, and every write raises the static ListValueUpdated event.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using NorreRex.UI.PresentationLayer;
using NorreRex.UI.ControlLayer.EventArgs;
using NorreRex.Plugin;
using NorreRex.Objects;
using NorreRex.Enums;
using NorreRex.Exceptions;
using NorreRex.Helpers;
using NorreRex.Interfaces;

namespace NorreRex.UI.Objects
{
  public class HListTreeItem : TreeList.IVirtualTreeListData, ISequenceObject
  {
    #region eventArgs

    /// <summary>
    /// The event is static, so one subscription receives updates from every node, with the changed
    /// node as sender.
    /// </summary>
    public static event EventHandler<ListValueUpdatedEventArgs> ListValueUpdated;

    #endregion

    #region properties

    private ListType m_listType;
    private ListValue m_listValue;
    /// <summary>
    /// Captured from the ListType so ListTypeGuid can still answer when no value is wrapped.
    /// </summary>
    private Guid? m_listTypeGuid;

    public ListValue ListValue
    {
      get { return m_listValue; }
      set { m_listValue = value; }
    }

    public List<HListTreeItem> Children { get; set; }

    public HListTreeItem Parent { get; set; }

    public Guid? Guid
    {
      get
      {
        // A type-only node has no value and reports a null Guid.
        if (m_listValue != null)
        {
          return this.m_listValue.Guid;
        }
        return null;
      }
      set
      {
        this.m_listValue.Guid = value.Value;
      }
    }

    public Guid? ListTypeGuid
    {
      get
      {
        if (m_listValue != null)
        {
          return this.m_listValue.ListTypeGuid;
        }
        return m_listTypeGuid;
      }
    }

    #endregion

    #region constructors

    public HListTreeItem()
    {
      this.Children = new List<HListTreeItem>();
    }

    public HListTreeItem(ListType _listType)
      : this()
    {
      m_listType = _listType;
      m_listTypeGuid = _listType.Guid;
      m_listValue = null;
    }

    public HListTreeItem(ListType _listType, ListValue _listValue)
      : this(_listType)
    {
      this.m_listValue = _listValue;
    }

    #endregion

    #region methods

    public void LoadChildren(System.ComponentModel.BackgroundWorker _bgWorker, NorreRex.Managers.ListManager _listManager)
    {
      // Children are queried by this value's guid as parent together with its list type guid.
      BiomeDictionary<ListValue> childListValues = _listManager.GetListValuesByParentAndType(m_listValue.Guid, m_listValue.ListTypeGuid.Value);

      foreach (NorreRex.Objects.ListValue childListValue in NorreRex.Helpers.ListHelper.GetListSortedBySequence<ListValue>(childListValues))
      {
        // Cancellation is checked before each child. Returning leaves Children partly filled with
        // the nodes already added, and each nested call stops the same way.
        if (_bgWorker.CancellationPending)
        {
          return;
        }

        // An inactive value is skipped together with its whole subtree, because the recursive load
        // is never entered for it.
        if (childListValue.Active)
        {
          // Children share the parent's ListType, so the Columns cell can resolve names at every
          // depth.
          HListTreeItem childNode = new HListTreeItem(m_listType, childListValue);
          childNode.Parent = this;
          Children.Add(childNode);

          childNode.LoadChildren(_bgWorker, _listManager);
        }
      }
    }

    public void ReorderChildren()
    {
      // A new sorted list replaces Children rather than sorting in place, so references to the old
      // list keep the old order.
      Children = NorreRex.Helpers.ListHelper.GetListSortedBySequence<HListTreeItem>(Children).ToList<HListTreeItem>();
    }


    #endregion
        
    #region IVirtualTreeListData Members

    public void VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info)
    {
        // The tree receives the live Children list, not a copy.
        info.Children = Children;
    }

    public void VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info)
    {
      // AbsoluteIndex is compared with ListTableColumns values cast to int. An index not listed
      // leaves CellData unset.
      switch (info.Column.AbsoluteIndex)
      {
        case (int) ListTableColumns.ListValue:
          info.CellData = m_listValue.Value;
          break;
        case (int)ListTableColumns.ReportInfo:
          info.CellData = m_listValue.ReportInfo;
          break;
        case (int)ListTableColumns.Color:
          info.CellData = m_listValue.ExtendedValue;
          break;
        case (int) ListTableColumns.ExternalIdentifier:
          info.CellData = m_listValue.ExternalIdentifier;
          break;
        case (int) ListTableColumns.Columns:
          // The cell shows the name of the type's column that matches the value's ListColumnGuid,
          // or an empty string when the type has no such column.
          if (m_listType.Columns.ContainsKey(m_listValue.ListColumnGuid))
            info.CellData = m_listType.Columns[m_listValue.ListColumnGuid].Name;
          else
            info.CellData = string.Empty;
          break;
        case (int) ListTableColumns.SequenceNumber:
          info.CellData = m_listValue.SequenceNumber;
          break;
        case (int)ListTableColumns.Guid:
          info.CellData = m_listValue.Guid;
          break;
        case (int) ListTableColumns.BonIdentifier:
          info.CellData = m_listValue.BonIdentifier;
          break;
      }
    }

    public void VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info)
    {
      // Only five columns are written here. Columns, SequenceNumber and Guid are read-only through
      // this path, and as string stores null when new data is not a string.
      switch (info.Column.AbsoluteIndex)
      {
        case (int) ListTableColumns.ListValue:
          m_listValue.Value = info.NewCellData;
          break;
        case (int) ListTableColumns.ReportInfo:
          m_listValue.ReportInfo = info.NewCellData as string;
          break;
        case (int) ListTableColumns.Color:
          m_listValue.ExtendedValue = info.NewCellData;
          break;
        case (int) ListTableColumns.ExternalIdentifier:
          m_listValue.ExternalIdentifier = info.NewCellData as string;
          break;
        case (int) ListTableColumns.BonIdentifier:
          m_listValue.BonIdentifier = info.NewCellData as string;
          break;
      }

      // The event fires after any edit call, even one whose column matched no case.
      OnListValueUpdated();
    }

    #endregion

    #region EventHandlers

    private void OnListValueUpdated()
    {
      if (ListValueUpdated != null)
      {
        ListValueUpdated(this, new ListValueUpdatedEventArgs(this.m_listValue));
      }
    }

    #endregion
        
    #region ISequenceObject Members

    /// <summary>
    /// Sequence reads and writes go straight to the wrapped value, so ReorderChildren and
    /// ListHelper sorting act on ListValue.SequenceNumber.
    /// </summary>
    public int SequenceNumber
    {
      get
      {
        return m_listValue.SequenceNumber;
      }
      set
      {
        m_listValue.SequenceNumber = value;
      }
    }

    #endregion
  }
}
