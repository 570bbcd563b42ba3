/*
 * Supplies the rows for a single-pick level. pnListViewBase calls PopulateList once loading is
 * done, and this passes the values, the current answers and the skin colours to
 * plDRPickList.PopulateListValues, using brvListValueHSP rows in Answer_Picker mode.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using NorreRex.Objects;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;
using DalviTor.PresentationLayer;

namespace DalviTor.InterfaceLayer.Panes
{
	/// <summary>
	/// Single-pick level of the hierarchical list: rows of the stopping column open no further level.
	/// </summary>
	public class pnListViewSP : pnListViewBase
	{
		public pnListViewSP(IntPtr _ptr, JniHandleOwnership _handle) : base(_ptr, _handle)
		{
		}

		public pnListViewSP(Activity _activity, Context _context) : base(_activity, _context)
		{
		}

		public pnListViewSP(Activity _activity, Context _context, IAttributeSet attrs) : base(_activity, _context, attrs)
		{
		}

		protected override void PopulateList(IEnumerable<ListValue> _listValues, Color[] _textColors)
		{
			// m_stopColumnGuid comes from the fourth SwapIn slot and stays null when that slot is
			// null or SwapIn got fewer than nine values.
			plDRPickList.PopulateListValues<brvListValueHSP>(m_listView, _listValues, m_selectedAnswers, _textColors, null, m_stopColumnGuid, BiomeActionDialogEnum.Mode.Answer_Picker);
		}
	}
}
