using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.Helpers;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.BiomeListViews.Dialogs;
using NorreRex.UI.InterfaceLayer.Dialogs;

namespace DalviTor.InterfaceLayer.Pages.Input
{
	/// <summary>
	/// Base of the related-document pages: a list of documents to pick from and a footer with the
	/// current selection; tapping the footer lists the selection in a dialog, where a row can be
	/// removed. The answers hold the picked documents' Guids.
	/// </summary>
	[Activity(Label = "Touch Mobile",
		ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation |
							   ConfigChanges.ScreenLayout | ConfigChanges.ScreenSize,
		MainLauncher = false)]
	public abstract class pInputRelatedListBase : pInputBase
	{
		private const float LARGE_TEXT = 10.0f;
		private const string SKIN_PATH = "PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputHListBase\\";

		protected BiomeListView m_listView;
		protected List<Answer> m_SelectedAnswers = new List<Answer>();
		protected TextView m_tvSelection;
		protected TextView m_tvCurrentSelection;
		protected ListViewDialog m_ListViewDialog;
		protected int m_lastClickedDialogRowPosition;

		public pInputRelatedListBase() : base() { }
		public pInputRelatedListBase(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		/// <summary>
		/// A row of the document list was tapped.
		/// </summary>
		protected abstract void m_listView_OnRowClick(View _clickedView, int _rowPos);

		protected override void CreateLayout()
		{
			base.CreateLayout();

			m_listView = new BiomeListView(this, this);
			m_listView.AllowLongClick = false;
			m_listView.OnRowClick += m_listView_OnRowClick;
			// The list and the selection footer split the content height 0.8 to 0.2.
			m_content.AddView(m_listView, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 0.8f));

			LinearLayout lay = new LinearLayout(this) { Orientation = Orientation.Vertical };
			lay.Click += m_tvSelection_Click;
			m_content.AddView(lay, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 0.2f));

			m_tvCurrentSelection = new TextView(this) { Text = (string)LoadComponent(SKIN_PATH + "txt_CurrentSelection") };
			m_tvCurrentSelection.SetTextColor((Color)LoadComponent(SKIN_PATH + "color_SelectedItemText"));
			m_tvCurrentSelection.SetBackgroundColor((Color)LoadComponent(SKIN_PATH + "color_CurrentSelectionBackground"));
			m_tvCurrentSelection.Click += m_tvSelection_Click;
			lay.AddView(m_tvCurrentSelection, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));

			m_tvSelection = new TextView(this);
			m_tvSelection.SetHorizontallyScrolling(true);
			m_tvSelection.SetTextColor((Color)LoadComponent(SKIN_PATH + "color_SelectedItemText"));
			m_tvSelection.SetBackgroundColor((Color)LoadComponent(SKIN_PATH + "color_SelectionBackground"));
			m_tvSelection.Clickable = true;
			m_tvSelection.Click += m_tvSelection_Click;
			m_tvSelection.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(LARGE_TEXT, this));
			lay.AddView(m_tvSelection, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
		}

		protected override void Initialize(PageState _psState)
		{
			base.Initialize(_psState);

			// A stored multiple answer is a list of answers, a single one an answer.
			m_SelectedAnswers = new List<Answer>();
			if (m_objValue is List<Answer>)
			{
				m_SelectedAnswers.AddRange((List<Answer>)m_objValue);
			}
			else if (m_objValue is Answer)
			{
				m_SelectedAnswers.Add((Answer)m_objValue);
			}
			m_bIsCleared = m_SelectedAnswers.Count == 0;
			ShowSelection();
		}

		/// <summary>
		/// The footer was tapped; the query pages open the selection dialog after this.
		/// </summary>
		protected virtual void m_tvSelection_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// A row of the selection dialog was tapped: asks whether to remove it from the selection.
		/// </summary>
		protected void ListView_OnRowClick(View _clickedView, int _rowPos)
		{
			if (m_ListViewDialog != null && m_ListViewDialog.ListView != null)
			{
				string title = (string)LoadComponent(SKIN_PATH + "txt_DeleteListValueCaption");
				string name = Convert.ToString(m_ListViewDialog.ListView.BiomeAdapter.GetDataRow(_rowPos).Cells["COL_STANDARD_TEXT_1"]);

				BiomeMessageDialog mb = BiomeMessageDialog.Show(string.Format((string)LoadComponent(SKIN_PATH + "txt_DeleteListValueMessage"), name), title, BiomeMessageDialog.Buttons.YesNo, this);

				// The Yes handler gets no arguments, so the row is remembered.
				m_lastClickedDialogRowPosition = _rowPos;
				mb.PositiveEvent += DeleteClickedRow;
			}
		}

		/// <summary>
		/// The removal was confirmed; the query pages take the row out of both lists.
		/// </summary>
		protected virtual void DeleteClickedRow()
		{
		}

		/// <summary>
		/// Adds the document to the selection, or takes it out when it is there; returns whether it
		/// is selected now.
		/// </summary>
		protected virtual bool SetSelectedAnswer(Guid _documentGuid)
		{
			Answer existing = m_SelectedAnswers.FirstOrDefault(a => a.Value is Guid && (Guid)a.Value == _documentGuid);
			if (existing != null)
			{
				m_SelectedAnswers.Remove(existing);
			}
			else
			{
				m_SelectedAnswers.Add(new Answer { Value = _documentGuid });
			}

			m_bIsCleared = m_SelectedAnswers.Count == 0;
			ShowSelection();
			return existing == null;
		}

		/// <summary>
		/// The footer tells how many documents are picked.
		/// </summary>
		protected void ShowSelection()
		{
			if (m_tvSelection != null)
			{
				m_tvSelection.Text = m_SelectedAnswers.Count == 0 ? "" : m_SelectedAnswers.Count + " Selected";
			}
		}

		protected virtual Color[] GetBRVTextColors()
		{
			Color[] Text = new Color[8];
			for (int i = 0; i < Text.Length; i++)
			{
				Text[i] = this.GetSkinColorFromString(SKIN_PATH + "Colors\\Default\\color_Text" + (i + 1));
			}
			return Text;
		}

		protected override void ClearClick(object sender, EventArgs e)
		{
			base.ClearClick(sender, e);
			m_SelectedAnswers.Clear();
			ShowSelection();
		}

		protected override void SetForReentry()
		{
			//do nothing
		}

		protected override void Dispose(bool _disposing)
		{
			base.Dispose(_disposing);

			if (m_listView != null)
			{
				m_listView.Dispose();
				m_listView = null;
			}
		}
	}
}
