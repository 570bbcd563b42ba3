/*
 * Provides the shared page for hierarchical pick-list questions: a SlidingPane of list panes on
 * top and a strip showing the current selections below. Initialize loads any stored answers and
 * adds the root pane. Tapping a parent row, running a search or tapping a pane header pushes or
 * pops panes, and each move re-runs SetupListView so the current pane's row and header clicks are
 * wired. m_SelectedAnswers is shared with every pane through GetParameters and with the selection
 * dialog, where confirming a delete drops a value from it. Subclasses supply the pane type, how
 * stored answers are read, row click handling and dialog contents.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using NorreRex.Controllers;
using NorreRex.Helpers;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.BiomeListViews.Dialogs;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.InterfaceLayer.SlidingPane;
using NorreRex.UI.Helpers;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Panes;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DalviTor.ControlLayer.Factories;
using DalviTor.InterfaceLayer.Panes;
using DalviTor.PresentationLayer;

namespace DalviTor.InterfaceLayer.Pages.Input
{
	// This is the base class for single pick and multi-pick list questions. 
	[Activity(Label = "Touch Mobile",
		MainLauncher = false,
		ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation)]
	public abstract class pInputHListBase : pInputBase
	{
		/// <summary>
		/// Sizes passed to GuiUtility.GetFontSizeAsDP; the selection line uses the large size and
		/// the caption the small one, in both orientations.
		/// </summary>
		private const float LARGE_TEXT = 10.0f;
		private const float SMALL_TEXT = 8.0f;
		private const float LARGE_TEXT_LAND = 10.0f;
		private const float SMALL_TEXT_LAND = 8.0f;

		/// <summary>
		/// Name given to the search results pane; m_SlidingPane_PaneChanged compares against it to
		/// hide the search and third buttons.
		/// </summary>
		private const string SEARCH_PANE_NAME = "SearchPane";

		protected SlidingPane m_SlidingPane;
		private BiomeButton m_searchBtn;
		/// <summary>
		/// The same list object is placed in slot 2 by GetParameters, so panes and this page work
		/// on one shared set of answers.
		/// </summary>
		protected List<Answer> m_SelectedAnswers;
		protected TextView m_tvSelection;
		protected TextView m_tvCurrentSelection;
		protected ListViewDialog m_ListViewDialog;
		/// <summary>
		/// Set by GetParentListValue from the parent question's answer when a list is resumed.
		/// </summary>
		protected Guid? m_listTypeGuid;

		protected LinearLayout.LayoutParams m_scrollViewParams;
		protected LinearLayout.LayoutParams m_layCurrentSelection;

		private const string SEARCH_ANSWERS_BTN = "PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\btn_SearchAnswer";
		/// <summary>
		/// Set to true by GetParentListValue when the input method asks to resume; nothing in this
		/// class resets it.
		/// </summary>
		protected bool m_resumeList;
		/// <summary>
		/// Saved when the delete confirmation opens, because DeleteClickedRow receives no arguments
		/// and needs the row position.
		/// </summary>
		private int m_lastClickedDialogRowPosition;

		protected abstract Type GetPaneType();
		protected abstract List<Answer> GetSelectedAnswers();
		protected abstract void m_BiomeListView_OnRowClick(View _clickedView, int _rowPos);

		public pInputHListBase() : base() { }
		public pInputHListBase(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		/// <summary>
		/// Uses m_tvSelection and m_SlidingPane, which are created in CreateLayout, so CreateLayout
		/// must run first.
		/// </summary>
		protected override void Initialize(PageState _psState)
		{
			base.Initialize(_psState);
			
			m_SelectedAnswers = new List<Answer>();

			if (!m_aqtQuestionType.ListTypeGuid.HasValue)
				TraceFileHelper.Exception("List Question: Missing List GUID");
			
			// A non-null stored value means the question was answered before: the subclass
			// converts it to answers and the selection strip is filled from them.
			if (m_objValue != null)
			{
				m_bIsCleared = false;
				List<Answer> answers = GetSelectedAnswers();
				m_SelectedAnswers = answers;
				SetSelectedAnswer();
			}
			else
			{
				m_bIsCleared = true;
			}

			// GetParentListValue must run before GetParameters because it may set m_resumeList,
			// which is passed as the resume flag.
			var lv = GetParentListValue();

			Guid? pguid = null;

			if (lv != null)
			{
				pguid = lv.ListValueGuid;
			}

			object[] parameters = GetParameters(pguid, m_resumeList);
			m_SlidingPane.AddPane(GetPaneType(), Guid.Empty.ToString(), parameters);
		}

		// Returns a skin color based on the path.
		protected Android.Graphics.Color GetSkinColorFromString(string _colorPath)
		{
			// The cast fails if the skin entry is not a Color.
			object obj = SkinManager.Instance.LoadComponentValue(_colorPath);

			return (Android.Graphics.Color)obj;
		}

		/// <summary>
		/// Returns the parent question's first answer only for hierarchical single or multi pick
		/// methods with ResumeList set, and only when that answer is a ListValue; every other case
		/// returns null. On the way it sets m_resumeList and records the parent's list type GUID.
		/// </summary>
		private ListValue GetParentListValue()
		{
			if (m_bdtType.InputMethod is HeirarchicalSinglePickListInputMethod || m_bdtType.InputMethod is HeirarchicalMultiPickListInputMethod)
			{
				bool resume = false;
				if (m_bdtType.InputMethod is HeirarchicalSinglePickListInputMethod)
				{
					resume = ((HeirarchicalSinglePickListInputMethod)m_bdtType.InputMethod).ResumeList;
				}
				else
				{
					resume = ((HeirarchicalMultiPickListInputMethod)m_bdtType.InputMethod).ResumeList;
				}

				if (resume)
				{
					m_resumeList = true;
					Question parentQuestion = null;
					QuestionType questionType = null;

					CurrentState.InputBankMembership.DocController.GetParentQuestion(m_aqtQuestionType, ref parentQuestion, ref questionType);

					if (QuestionHelper.HasAnswer(parentQuestion))
					{
						if (parentQuestion.Answers.First().Value is ListValue)
						{
							m_listTypeGuid = (parentQuestion.Answers.First().Value as ListValue).ListTypeGuid;
							return parentQuestion.Answers.First().Value as ListValue;
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Splits m_content by weight, 0.8 to the sliding pane and 0.2 to a vertical strip holding
		/// the caption above a horizontally scrolling selection line.
		/// </summary>
		protected override void CreateLayout()
		{
			base.CreateLayout();

			OnSizeChanged += pInputHListBase_OnSizeChanged;

			m_SlidingPane = new SlidingPane(new PaneFactory(), this);
			m_SlidingPane.PaneChanged += m_SlidingPane_PaneChanged;
			m_content.AddView(m_SlidingPane, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 0.8f));

			LinearLayout lay = new LinearLayout(this)
			{
				Orientation = Orientation.Vertical
			};
			m_content.AddView(lay, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 0.2f));

			m_tvCurrentSelection = new TextView(this)
			{
				Text = (string)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputHListBase\\txt_CurrentSelection")
			};
			m_tvCurrentSelection.SetTextColor((Android.Graphics.Color)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputHListBase\\color_SelectedItemText"));
			m_tvCurrentSelection.SetBackgroundColor((Android.Graphics.Color)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputHListBase\\color_CurrentSelectionBackground"));
			// The caption, the selection text and its scroll view all open the selection dialog
			// through m_tvSelection_Click.
			m_tvCurrentSelection.Click += m_tvSelection_Click;

			m_tvSelection = new TextView(this);
			m_tvSelection.SetHorizontallyScrolling(true);
			m_tvSelection.SetTextColor((Android.Graphics.Color)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputHListBase\\color_SelectedItemText"));
			m_tvSelection.SetBackgroundColor((Android.Graphics.Color)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputHListBase\\color_SelectionBackground"));
			m_tvSelection.Clickable = true;
			m_tvSelection.Click += m_tvSelection_Click;

			var lay2 = new HorizontalScrollView(this);

			if (m_bPortrait)
			{
				m_tvSelection.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(LARGE_TEXT, this));
				m_tvCurrentSelection.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(SMALL_TEXT, this));
				m_layCurrentSelection = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 0.3f);
				m_scrollViewParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 0.7f);
			}
			else
			{
				m_tvSelection.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(LARGE_TEXT, this));
				m_tvCurrentSelection.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(SMALL_TEXT, this));
				m_layCurrentSelection = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 0.5f);
				m_scrollViewParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 0.5f);
			}

			// FillViewport lets the selection text fill the scroll view even when the text is
			// short.
			lay2.FillViewport = true;
			lay2.Click += m_tvSelection_Click;
			lay2.SetBackgroundColor(Color.Transparent);
			lay2.AddView(m_tvSelection, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));

			lay.AddView(m_tvCurrentSelection, m_layCurrentSelection);
			lay.AddView(lay2, m_scrollViewParams);
		}

		/// <summary>
		/// Receives the name of the pane that became current. The search results pane hides the
		/// search button and m_btn3 and shows the search header; any other pane restores them and
		/// shows the question name.
		/// </summary>
		void m_SlidingPane_PaneChanged(string _name)
		{
			if (_name == SEARCH_PANE_NAME)
			{
				m_searchBtn.Enabled = false;
				m_searchBtn.Visibility = ViewStates.Invisible;
				m_btn3.Enabled = false;
				m_btn3.Visibility = ViewStates.Invisible;

				this.SetLowerHeaderText((string)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputHListBase\\txt_SearchHeader"));
			}
			else
			{
				m_searchBtn.Enabled = true;
				m_searchBtn.Visibility = ViewStates.Visible;
				m_btn3.Enabled = true;
				m_btn3.Visibility = ViewStates.Visible;

				this.SetLowerHeaderText(m_aqtQuestionType.Name);
			}
		}

		/// <summary>
		/// Repeats the orientation choice made in CreateLayout whenever the page size changes,
		/// storing the new orientation flag first.
		/// </summary>
		void pInputHListBase_OnSizeChanged(int _w, int _h, int _oldw, int _oldh, bool _bPortrait)
		{
			m_bPortrait = _bPortrait;
			if (m_bPortrait)
			{
				m_tvSelection.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(LARGE_TEXT, this));
				m_tvCurrentSelection.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(SMALL_TEXT, this));
				m_layCurrentSelection = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 0.3f);
				m_scrollViewParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 0.7f);
			}
			else
			{
				m_tvSelection.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(LARGE_TEXT, this));
				m_tvCurrentSelection.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(SMALL_TEXT, this));
				m_layCurrentSelection = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 0.5f);
				m_scrollViewParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 0.5f);
			}
		}

		protected override void SetupBottle()
		{
			base.SetupBottle();

			// Add the search button
			var index = m_btn2.Bottle.Count;
			// The count read before AddButton is the new button's index: with two buttons already
			// present, the search button lands at index 2.
			m_btn2.Bottle.AddButton(this);
			m_btn2.Bottle[index].Skin(SEARCH_ANSWERS_BTN);
			m_btn2.Bottle[index].Click += SearchListAnswers_Click;
			m_searchBtn = m_btn2.Bottle[index];
		}

		/// <summary>
		/// Opens a text input dialog; only its accept event goes on to SearchAnswers.
		/// </summary>
		private void SearchListAnswers_Click(object sender, EventArgs e)
		{
			BiomeInputMessageDialog mb = BiomeInputMessageDialog.Show(this, "PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\txt_search", "PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\txt_EnterSearchTxt");

			mb.AcceptEvent += mb_AcceptEvent;
		}

		void mb_AcceptEvent(object sender, EventArgs e)
		{
			// The sender is the dialog, and its Value holds the typed search text.
			BiomeInputMessageDialog inputMessageDialog = sender as BiomeInputMessageDialog;
			SearchAnswers(inputMessageDialog.Value);
		}

		/// <summary>
		/// Search panes get no parent GUID and no resume flag, only the text in slot 8. ShowNext
		/// must come before SetupListView, which wires whatever pane is current.
		/// </summary>
		private void SearchAnswers(string value)
		{
			object[] parameters = GetParameters(value, false);

			m_SlidingPane.AddPane(GetPaneType(), SEARCH_PANE_NAME, parameters);
			m_SlidingPane.ShowNext();
			SetupListView();
		}

		/// <summary>
		/// Builds a fresh dialog on each tap. The foreach casts each answer to ListValue, so an
		/// answer of another type throws InvalidCastException.
		/// </summary>
		protected void m_tvSelection_Click(object sender, EventArgs e)
		{
			m_ListViewDialog = new ListViewDialog(this, this);
			List<ListValue> selectedList = new List<ListValue>();

			if (m_SelectedAnswers != null)
			{
				foreach (ListValue lv in m_SelectedAnswers)
				{
					selectedList.Add(lv);
				}
			}

			m_ListViewDialog.ListView.OnRowClick += ListView_OnRowClick;
			PopulateDialog(selectedList);
		}

		// This populates the dialog box - different depending on the single vs multipick.
		protected virtual void PopulateDialog(List<ListValue> _listValues)
		{
		}

		/// <summary>
		/// Loads eight skin colours, color_Text1 to color_Text8 under the default colour path, into
		/// indexes 0 to 7.
		/// </summary>
		protected virtual Android.Graphics.Color[] GetBRVTextColors()
		{
			Android.Graphics.Color[] colors = new Android.Graphics.Color[8];

			String colorBase = "PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputHListBase\\Colors\\Default\\";
			colors.SetValue(GetSkinColorFromString(colorBase + "color_Text1"), 0);
			colors.SetValue(GetSkinColorFromString(colorBase + "color_Text2"), 1);
			colors.SetValue(GetSkinColorFromString(colorBase + "color_Text3"), 2);
			colors.SetValue(GetSkinColorFromString(colorBase + "color_Text4"), 3);
			colors.SetValue(GetSkinColorFromString(colorBase + "color_Text5"), 4);
			colors.SetValue(GetSkinColorFromString(colorBase + "color_Text6"), 5);
			colors.SetValue(GetSkinColorFromString(colorBase + "color_Text7"), 6);
			colors.SetValue(GetSkinColorFromString(colorBase + "color_Text8"), 7);

			return colors;
		}

		/// <summary>
		/// Handles taps in the selection dialog by asking for confirmation before removing that
		/// value; the value's text fills the placeholder in the message.
		/// </summary>
		internal void ListView_OnRowClick(View _clickedView, int _rowPos)
		{
			if (m_ListViewDialog != null)
			{
				if (m_ListViewDialog.ListView != null)
				{
					ListValue lv = m_ListViewDialog.ListView.BiomeAdapter.GetDataRow(_rowPos).Cells["COL_LISTVALUE"] as ListValue;

					string title = (string)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputHListBase\\txt_DeleteListValueCaption");

					BiomeMessageDialog mb = BiomeMessageDialog.Show(string.Format((string)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputHListBase\\txt_DeleteListValueMessage"), lv.Value), title, BiomeMessageDialog.Buttons.YesNo, this);

					m_lastClickedDialogRowPosition = _rowPos;
					mb.PositiveEvent += DeleteClickedRow;
				}
			}
		}

		/// <summary>
		/// Runs when the user answers Yes. It removes the saved row from the dialog and passes its
		/// value to SetSelectedAnswer; the multi-pick page drops it there because it is already
		/// selected. It then clears the selected flag on the row with the same GUID in the current
		/// pane, skipping rows whose GUID cell is not a Guid.
		/// </summary>
		private void DeleteClickedRow()
		{
			BiomeDataRow bdr = m_ListViewDialog.ListView.BiomeAdapter.RemoveRow(m_lastClickedDialogRowPosition);
			ListValue lv = bdr.Cells["COL_LISTVALUE"] as ListValue;

			pnListViewBase pn = m_SlidingPane.CurrentView as pnListViewBase;
			SetSelectedAnswer(pn, lv);

			for (int i = 0; i < pn.ListView.BiomeAdapter.Count; i++)
			{
				BiomeDataRow dataRow = pn.ListView.BiomeAdapter.GetDataRow(i);
				if (dataRow.Cells["COL_LISTVALUE_GUID"] is Guid)
				{
					Guid lvGuid = (Guid)dataRow.Cells["COL_LISTVALUE_GUID"];
					if (lv.Guid == lvGuid)
					{
						dataRow.Cells["COL_LIST_SELECTED"] = false;
					}
				}
			}

			// Both lists are redrawn so the dialog and the pane reflect the removal.
			m_ListViewDialog.ListView.InvalidateViews();
			pn.ListView.InvalidateViews();

			Toast.MakeText(this, (string)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputHListBase\\txt_Removed") + " " + lv.Value, ToastLength.Short).Show();
		}

		/// <summary>
		/// Moves back before removing the last pane, then wires the pane that is now current.
		/// </summary>
		private void GoUpOneLevel()
		{
			m_SlidingPane.ShowPrevious();
			m_SlidingPane.RemoveLast();
			SetupListView();
		}

		/// <summary>
		/// The search overload always passes a null parent; the parent overload passes an empty
		/// search string.
		/// </summary>
		protected object[] GetParameters(string _searchString, bool _resumeList)
		{
			return GetParameters(null, _resumeList, _searchString);
		}

		protected object[] GetParameters(Guid? _parentGuid, bool _resumeList)
		{
			return GetParameters(_parentGuid, _resumeList, "");
		}

		/// <summary>
		/// Slot layout: 0 list type GUID, 1 parent GUID, 2 the shared selection list, 3 stopping
		/// column (hierarchical single pick only, otherwise null), 4 resume flag, 5 doc controller,
		/// 6 and 7 depletion settings, 8 search string. Slots 6 and 7 stay null unless the input
		/// method is an AbstractPickListInputMethod.
		/// </summary>
		protected object[] GetParameters(Guid? _parentGuid, bool _resumeList, string _searchString)
		{
			object[] parameters = new object[9];

			parameters[0] = m_aqtQuestionType.ListTypeGuid;
			parameters[1] = _parentGuid;
			parameters[2] = m_SelectedAnswers;
			if (m_bdtType.InputMethod is HeirarchicalSinglePickListInputMethod)
			{
				parameters[3] = (m_bdtType.InputMethod as HeirarchicalSinglePickListInputMethod).StoppingColumnGuid;
			}
			else
			{
				parameters[3] = null;
			}

			parameters[4] = _resumeList;
			parameters[5] = this.DocController;
			var abstractPickListIm = m_bdtType.InputMethod as AbstractPickListInputMethod;
			if (abstractPickListIm != null)
			{
				parameters[6] = abstractPickListIm.Depleting;
				parameters[7] = abstractPickListIm.DepletionID;
			}
			parameters[8] = _searchString;

			return parameters;
		}

		protected virtual void SetupListView(BiomeListView _listView)
		{
			_listView.OnRowClick += m_BiomeListView_OnRowClick;
		}
	
		/// <summary>
		/// Rewires the current pane each time the page is swapped in.
		/// </summary>
		protected override void SwappingIn_proc()
		{
			base.SwappingIn_proc();

			SetupListView();
		}

		/// <summary>
		/// The current pane must be a pnListViewBase. Its header click goes up one level, and its
		/// list's row clicks go to the subclass handler.
		/// </summary>
		protected void SetupListView()
		{
			pnListViewBase pn = m_SlidingPane.CurrentView as pnListViewBase;
			pn.HeaderClicked += pn_HeaderClicked;

			SetupListView(pn.ListView);
		}

		private void pn_HeaderClicked(object sender, EventArgs e)
		{
			GoUpOneLevel();
		}

		/// <summary>
		/// The base version ignores its arguments and only refreshes the strip text.
		/// </summary>
		protected virtual bool SetSelectedAnswer(pnListViewBase pn, ListValue _lv)
		{
			return SetSelectedAnswer();
		}

		/// <summary>
		/// Replaces a null list first. With no answers it empties the strip and returns false.
		/// Otherwise it joins each Value with "; " and trims the trailing separator: answers A and
		/// B give "A; B; ", then "A; B".
		/// </summary>
		protected virtual bool SetSelectedAnswer()
		{
			if (m_SelectedAnswers == null)
			{
				m_SelectedAnswers = new List<Answer>();
			}

			if (this.m_SelectedAnswers.Count == 0)
			{
				this.m_tvSelection.Text = "";
				return false;
			}

			var buffer = new StringBuilder();

			foreach (Answer A in m_SelectedAnswers)
			{
				buffer.AppendFormat("{0}; ", A.Value);
			}

			if (buffer.Length > 2)
				buffer.Remove(buffer.Length - 2, 2);

			this.m_tvSelection.Text = buffer.ToString();
			return true;
		}

		/// <summary>
		/// After the base, disposes the current pane and then the sliding pane, and nulls the field
		/// so a second call skips this block.
		/// </summary>
		protected override void Dispose(bool _disposing)
		{
			base.Dispose(_disposing);

			if (m_SlidingPane != null)
			{
				pnListViewBase pnbase = m_SlidingPane.CurrentView as pnListViewBase;
				if (pnbase != null)
				{
					pnbase.Dispose();
				}

				m_SlidingPane.Dispose();
				m_SlidingPane = null;
			}
        }
    }
}
