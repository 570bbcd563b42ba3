/*
 * Records an AdvancedList's top row, scroll offset and active row so they can be restored later.
 * The constructor takes a snapshot, and SetListPosition writes it back, clamped to the rows the
 * list has at that time.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NorreRex.UI.Helpers
{
    /// <summary>
    /// Helper class used to store the position of an AdvancedList .
    /// </summary>
    public class AdvancedListPosition
    {
        public int TopRowIndex { get { return m_nTopRowIndex; } set { m_nTopRowIndex = value; } }
        public int Offset { get { return m_nOffset; } set { m_nOffset = value; } }
        public int ActiveRow { get { return m_nActiveRow; } set { m_nActiveRow = value; } }
        #region PrivateVariables
        int m_nTopRowIndex = -1;
        int m_nOffset = -1;
        int m_nActiveRow = -1;
        #endregion

        /// <summary>
        /// Construct and AdvancedListPosition using the given list.
        /// </summary>
        /// <param name="_alList">List to take stats from.</param>
        public AdvancedListPosition(Resco.Controls.AdvancedList.AdvancedList _alList)
        {
            m_nTopRowIndex = _alList.TopRowIndex;
            m_nOffset = _alList.TopRowOffset;
            m_nActiveRow = _alList.ActiveRowIndex;
        }
        public void SetListPosition(Resco.Controls.AdvancedList.AdvancedList _alList)
        {
            // A negative saved row leaves the active row unchanged; otherwise it is clamped, so a
            // saved row 12 in a list that now holds 5 rows becomes 4.
            if (m_nActiveRow >= 0)
                _alList.ActiveRowIndex = Math.Min(m_nActiveRow, _alList.DataRows.Count - 1);
            // The top row is clamped the same way before the saved pixel offset is reapplied.
            _alList.SetScrollPos(Math.Min(m_nTopRowIndex, _alList.DataRows.Count - 1), -1, m_nOffset);
            _alList.EnsureVisible(Math.Min(m_nActiveRow, _alList.DataRows.Count - 1));
        }
    }
}
