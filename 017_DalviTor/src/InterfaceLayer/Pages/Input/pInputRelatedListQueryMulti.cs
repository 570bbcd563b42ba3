/*
 * Lets the user pick any number of related documents from a query result list. A row tap toggles
 * that document's Guid in the selection kept by the base page and copies the result into the row's
 * selected cell. The footer dialog lists the current selection, and the output passes on the whole
 * answer list.
 */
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
	/// Related document page for several documents: each tap adds the row to the selection or takes it out.
	/// </summary>
	[Activity(Label = "Touch Mobile",
		ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation |
							   ConfigChanges.ScreenLayout | ConfigChanges.ScreenSize,
		MainLauncher = false)]
	public class pInputRelatedListQueryMulti : pInputRelatedListQueryBase
	{
		public pInputRelatedListQueryMulti() : base() { }

		/// <summary>
		/// The query's documents, the picked ones marked selected.
		/// </summary>
		public override void PopulateResults()
		{
			// A query result that is still null is passed as an empty list, so the page shows no
			// rows.
			plDRDocument.PopulateSelectedQueryResults<brvMultiDocInstance>(m_listView, m_SelectedAnswers, m_lQueryResult ?? new List<QueryResult>(), GetBRVTextColors(), null);
		}

		/// <summary>
		/// Each tap toggles the row in the selection.
		/// </summary>
		protected override void m_listView_OnRowClick(View _clickedView, int _rowPos)
		{
			BiomeDataRow row = m_listView.BiomeAdapter.GetDataRow(_rowPos);
			Guid docGuid = (Guid)row.Cells["COL_DOCUMENT_GUID"];
			// SetSelectedAnswer returns true only when the Guid was just added, so the row flag
			// matches the selection. InvalidateViews redraws the rows to show the change.
			row.Cells["COL_DOCUMENT_SELECTED"] = SetSelectedAnswer(docGuid);
			m_listView.InvalidateViews();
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
			// An empty selection is output as null rather than an empty list, so the field reads
			// as unanswered.
			ppdOutput.AddInputParameter(m_strFieldName, m_SelectedAnswers.Count > 0 ? m_SelectedAnswers : null);
			return ppdOutput;
		}
	}
}
