/*
 * A stack of page states that keeps every state it pops in a queue until ClearPoppedStates runs.
 * Callers pop states, read PoppedStates, then clear it; states whose InputBankMembership is null
 * are disposed at that point.
 */
using System;
using System.Collections.Generic;

namespace NorreRex.UI.ControlLayer.Pages
{
	public class PageStateStack : Stack<PageState>
	{
		#region Public Methods

		/// <summary>
		/// This hides Stack.Pop with new, so only calls made through a PageStateStack reference
		/// queue the state and release its icon.
		/// </summary>
		public new PageState Pop()
		{
			PageState psPopped = base.Pop();
			m_qPoppedStates.Enqueue(psPopped);

			if (psPopped.PageIcon != null)
			{
				((Java.Lang.Object)psPopped.PageIcon).Dispose();
				psPopped.PageIcon = null;
			}

			return psPopped;
		}

		public new void Clear()
		{
			foreach (PageState psState in this)
			{
				psState.Dispose();
			}
			base.Clear();
			this.ClearPoppedStates();
		}
		/// <summary>
		/// The index counts from the bottom. With Count 3 and index 1, two states move aside, the
		/// new one goes in above the bottom one, and Count becomes 4. base.Pop is used so nothing
		/// is queued.
		/// </summary>
		public void Insert(PageState _psSate, int _nIndex)
		{
			if (_nIndex < 0 || _nIndex >= Count)
			{
				return;
			}

			Stack<PageState> stkTemp = new Stack<PageState>();

			while (Count > _nIndex)
			{
				stkTemp.Push(base.Pop());
			}

			Push(_psSate);

			while (stkTemp.Count > 0)
			{
				Push(stkTemp.Pop());
			}
		}

		public bool ContainsPageType(Type _tTarget)
		{
			Enumerator enm = this.GetEnumerator();

			while (enm.MoveNext() == true)
			{
				if (enm.Current.PageType == _tTarget)
				{
					return true;
				}
			}

			return false;
		}

		#endregion

		#region Member Data

		private Queue<PageState> m_qPoppedStates = new Queue<PageState>();

		#endregion

		#region Public Properties

		public Queue<PageState> PoppedStates
		{
			get
			{
				return m_qPoppedStates;
			}
		}

		#endregion

		#region Public Utility Methods

		public void ClearPoppedStates()
		{
			foreach (PageState psState in m_qPoppedStates)
			{
				if (psState.InputBankMembership == null)
				{
					psState.Dispose();
				}
			}
			m_qPoppedStates.Clear();
		}

		public int FirstIndexOf(Type _tTarget)
		{

			Enumerator enm = this.GetEnumerator();
			// Stack enumeration starts at the top, so 0 here means the top entry, unlike Insert.
			int nCurrent = -1;
			while (enm.MoveNext() == true)
			{
				nCurrent++;
				if (enm.Current.PageType == _tTarget)
				{
					return nCurrent;
				}
			}

			return -1;
		}
		#endregion
	}
}
