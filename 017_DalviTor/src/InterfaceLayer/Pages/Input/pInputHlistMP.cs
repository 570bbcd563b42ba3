/*
 * Implements the multi-pick variant. Tapping a parent row pushes a child pane named by that
 * child's GUID, while tapping a leaf toggles both its row flag and its membership in
 * m_SelectedAnswers. Membership is decided by whether the value's GUID is already in the list, and
 * the selection strip is refreshed after each change. FormulateOutput returns the whole list, or
 * null when nothing is picked.
 */
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.Pages;
using Android.Runtime;
using Android.App;
using Android.Views;
using Android.Widget;
using DalviTor.InterfaceLayer.Panes;
using NorreRex.UI.InterfaceLayer.BiomeListViews.Dialogs;
using NorreRex.UI.InterfaceLayer.Dialogs;
using DalviTor.PresentationLayer;
using System.Collections.Generic;
using System;
using NorreRex.UI.ControlLayer.Skinning;
using Android.Content.PM;

namespace DalviTor.InterfaceLayer.Pages.Input
{
	[Activity(Label = "Touch Mobile",
		MainLauncher = false,
		ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation)]
	public class pInputHListMP : pInputHListBase
	{
		public pInputHListMP() : base() { }
		public pInputHListMP(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		/// <summary>
		/// An empty selection is reported as null under the field name.
		/// </summary>
		protected override NorreRex.UI.ControlLayer.Pages.PageParameterDictionary FormulateOutput()
		{
			PageParameterDictionary ppdOutput = new PageParameterDictionary();

			if (m_SelectedAnswers.Count > 0)
			{
				ppdOutput.AddInputParameter(m_strFieldName, m_SelectedAnswers);
			}
			else
			{
				ppdOutput.AddInputParameter(m_strFieldName, null);
			}

			return ppdOutput;
		}

		protected override void SetForReentry()
		{
		}

		protected override Type GetPaneType()
		{
			return typeof(pnListViewMP);
		}

		/// <summary>
		/// Returns null when the stored value is not a List&lt;Answer&gt;; the base
		/// SetSelectedAnswer then replaces the null list with an empty one.
		/// </summary>
		protected override List<Answer> GetSelectedAnswers()
		{
			return m_objValue as List<Answer>;
		}

		protected override void m_BiomeListView_OnRowClick(View _clickedView, int _rowPos)
		{
			pnListViewBase pn = m_SlidingPane.CurrentView as pnListViewBase;

			ListValue lv = pn.ListView.BiomeAdapter.GetDataRow(_rowPos).Cells["COL_LISTVALUE"] as ListValue;

			// Parent rows drill down a level; only leaf rows change the selection.
			if (lv.HasChildren)
			{
				object[] parameters = GetParameters(lv.Guid, false);
				m_SlidingPane.AddPane(GetPaneType(), lv.Guid.ToString(), parameters);
				m_SlidingPane.ShowNext();
				SetupListView();
			}
			else
			{
				bool isSelected = (bool)pn.ListView.BiomeAdapter.GetDataRow(_rowPos).Cells["COL_LIST_SELECTED"];

				if (isSelected)
				{
					pn.ListView.BiomeAdapter.GetDataRow(_rowPos).Cells["COL_LIST_SELECTED"] = false;
					(_clickedView as brvListValueHMP).UnSelect();
					SetSelectedAnswer(pn, lv);
				}
				else
				{
					pn.ListView.BiomeAdapter.GetDataRow(_rowPos).Cells["COL_LIST_SELECTED"] = true;
					(_clickedView as brvListValueHMP).Select();
					SetSelectedAnswer(pn, lv);

					m_bIsCleared = false;
				}
			}
		}

		/// <summary>
		/// Toggles by GUID: adds the value when no answer shares its GUID, otherwise removes the
		/// match, then refreshes the strip. Returns true when the value was added.
		/// </summary>
		protected override bool SetSelectedAnswer(pnListViewBase _pn, ListValue _lv)
		{
			Answer asw = null;

			foreach (Answer A in m_SelectedAnswers)
			{
				if (A.Guid == _lv.Guid)
				{
					asw = A;
					break;
				}
			}

			if (asw == null)
			{
				m_SelectedAnswers.Add(_lv);
			}
			else
			{
				m_SelectedAnswers.Remove(asw);
			}

			base.SetSelectedAnswer(_pn, _lv);

			return asw == null;
		}

		protected override void PopulateDialog(List<ListValue> listValues)
		{
			base.PopulateDialog(listValues);

			// Dialog rows use brvListValueHMP in SelectList mode with the eight text colours, and
			// the dialog is shown with 0.9 size factors.
			plDRPickList.PopulateListValues<brvListValueHMP>(this.m_ListViewDialog.ListView, listValues, this.m_SelectedAnswers,
				this.GetBRVTextColors(), null, BiomeActionDialogEnum.Mode.SelectList);

			this.m_ListViewDialog.Title = (string)this.LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputHListBase\\txt_DialogTitle");
			this.m_ListViewDialog.Show(null, 0.9f, 0.9f);
		}
	}
}
