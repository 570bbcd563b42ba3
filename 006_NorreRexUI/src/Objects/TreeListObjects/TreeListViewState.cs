using System.Collections.Generic;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace NorreRex.UI.Objects.TreeListObjects
{
    /// <summary>
    /// Keeps which nodes of a tree list are expanded and which one has the focus across a reload
    /// of its data. Nodes are known by the data record they show, so the records must survive the
    /// reload.
    /// </summary>
    public class TreeListViewState
    {
        private readonly TreeList m_treeList;
        private readonly List<object> m_expandedRecords = new List<object>();
        private object m_focusedRecord;

        public TreeListViewState(TreeList _treeList)
        {
            m_treeList = _treeList;
        }

        public void SaveState()
        {
            m_expandedRecords.Clear();
            m_treeList.NodesIterator.DoOperation(delegate(TreeListNode _node)
            {
                if (_node.Expanded)
                    m_expandedRecords.Add(m_treeList.GetDataRecordByNode(_node));
            });
            m_focusedRecord = m_treeList.GetDataRecordByNode(m_treeList.FocusedNode);
        }

        /// <summary>
        /// Parents are met before their children, so expanding as the walk goes reaches every
        /// saved node.
        /// </summary>
        public void LoadState()
        {
            m_treeList.NodesIterator.DoOperation(delegate(TreeListNode _node)
            {
                object record = m_treeList.GetDataRecordByNode(_node);
                if (record == null)
                    return;
                if (m_expandedRecords.Contains(record))
                    _node.Expanded = true;
                if (record == m_focusedRecord)
                    m_treeList.FocusedNode = _node;
            });
        }
    }
}
