using System;
using System.Collections.Generic;

using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using NorreRex;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;
using DalviTor.PresentationLayer;

namespace DalviTor.InterfaceLayer.Pages.Input
{
	/// <summary>
	/// Related document page for one document: picking a row answers with it and moves on.
	/// </summary>
	[Activity(Label = "Touch Mobile",
		ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation |
							   ConfigChanges.ScreenLayout | ConfigChanges.ScreenSize,
		MainLauncher = false)]
	public class pInputRelatedListQuerySingle : pInputRelatedListQueryBase
	{
		public pInputRelatedListQuerySingle() : base() { }

		/// <summary>
		/// The query's documents, the picked ones marked selected.
		/// </summary>
		public override void PopulateResults()
		{
			plDRDocument.PopulateSelectedQueryResults<brvSingleDocInstance>(m_listView, m_SelectedAnswers, m_lQueryResult ?? new List<QueryResult>(), GetBRVTextColors(), null);
		}

		/// <summary>
		/// Only one row is selected at a time; tapping the selected row clears the answer.
		/// </summary>
		protected override void m_listView_OnRowClick(View _clickedView, int _rowPos)
		{
			BiomeDataRow row = m_listView.BiomeAdapter.GetDataRow(_rowPos);
			Guid docGuid = (Guid)row.Cells["COL_DOCUMENT_GUID"];
			bool wasSelected = (bool)row.Cells["COL_DOCUMENT_SELECTED"];

			// Only one document can be picked: every row is cleared first.
			for (int i = 0; i < m_listView.BiomeAdapter.Count; i++)
			{
				m_listView.BiomeAdapter.GetDataRow(i).Cells["COL_DOCUMENT_SELECTED"] = false;
			}
			m_SelectedAnswers.Clear();

			if (!wasSelected)
			{
				row.Cells["COL_DOCUMENT_SELECTED"] = true;
				SetSelectedAnswer(docGuid);
			}
			else
			{
				m_bIsCleared = true;
				ShowSelection();
			}
			m_listView.InvalidateViews();

			// Picking a row moves straight to the next page.
			if (!wasSelected)
			{
				Next();
			}
		}

		protected override void PopulateDialog(List<QueryResult> _selected)
		{
			base.PopulateDialog(_selected);

			plDRDocument.PopulateQueryResults<brvStandard>(m_ListViewDialog.ListView, _selected, GetBRVTextColors(), null);
			m_ListViewDialog.Title = (string)this.LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputHListBase\\txt_DialogTitle");
			m_ListViewDialog.Show(null, 0.9f, 0.9f);
		}

		protected override PageParameterDictionary FormulateOutput()
		{
			PageParameterDictionary ppdOutput = new PageParameterDictionary();
			ppdOutput.AddInputParameter(m_strFieldName, m_SelectedAnswers.Count > 0 ? m_SelectedAnswers[0] : null);
			return ppdOutput;
		}
	}
}
