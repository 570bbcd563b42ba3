using System;
using System.Collections.Generic;
using System.ComponentModel;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

using NorreRex.Controllers;
using NorreRex.Helpers;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.SlidingPane;

using DalviTor.PresentationLayer;

namespace DalviTor.InterfaceLayer.Panes
{
	/// <summary>
	/// One level of a hierarchical pick list: the values under one parent (or the values matching
	/// a search), with a header row that takes the page one level up.
	/// </summary>
	public abstract class pnListViewBase : PaneBase
	{
		#region Fields
		private const int MAX_SEARCH_ROWS = 200;
		private const string SKIN_PATH = "PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputHListBase\\";

		protected BiomeListView m_listView;
		private TextView m_tvHeader;

		protected Guid? m_listTypeGuid;
		protected Guid? m_parentGuid;
		protected List<Answer> m_selectedAnswers;
		protected Guid? m_stopColumnGuid;
		protected DocumentController m_docController;
		protected bool m_bDepleting;
		protected string m_depletionId;
		protected string m_searchString;
		private IEnumerable<ListValue> m_listValues;
		#endregion

		/// <summary>
		/// Raised when the header row is tapped (the page goes one level up).
		/// </summary>
		public event EventHandler HeaderClicked;

		public BiomeListView ListView
		{
			get { return m_listView; }
		}

		#region Constructor
		public pnListViewBase(IntPtr _ptr, Android.Runtime.JniHandleOwnership _handle) : base(_ptr, _handle)
		{
		}

		public pnListViewBase(Activity _activity, Context _context) : base(_activity, _context)
		{
		}

		public pnListViewBase(Activity _activity, Context _context, IAttributeSet attrs) : base(_activity, _context, attrs)
		{
		}
		#endregion

		/// <summary>
		/// Fills the list with the level's values, marked selected from the current answers.
		/// </summary>
		protected abstract void PopulateList(IEnumerable<ListValue> _listValues, Color[] _textColors);

		#region Dispose pattern
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (m_listView != null)
			{
				base.RemoveView(m_listView);
				m_listView.Dispose();
				m_listView = null;
			}
		}
		#endregion

		#region PaneBase callbacks
		protected override void Initialize()
		{
			Orientation = Orientation.Vertical;

			m_tvHeader = new TextView(Context);
			m_tvHeader.SetTextColor((Color)SkinManager.Instance.LoadComponentValue(SKIN_PATH + "color_SelectedItemText", true, null));
			m_tvHeader.SetBackgroundColor((Color)SkinManager.Instance.LoadComponentValue(SKIN_PATH + "color_CurrentSelectionBackground", true, null));
			m_tvHeader.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
			m_tvHeader.Clickable = true;
			m_tvHeader.Click += m_tvHeader_Click;
			m_tvHeader.Visibility = ViewStates.Gone;
			AddView(m_tvHeader, LayoutParams.MatchParent, LayoutParams.WrapContent);

			m_listView = new BiomeListView(Context, m_Activity);
			m_listView.AllowLongClick = false;
			AddView(m_listView, LayoutParams.MatchParent, LayoutParams.MatchParent);
		}

		/// <param name="_param">The page's nine slots: list type, parent Guid, selected answers, stopping column,
		/// resume flag, document controller, depleting flag, depletion ID, search text.</param>
		public override void SwapIn(object _param)
		{
			object[] paramArray = _param as object[];

			if (paramArray != null && paramArray.Length >= 9)
			{
				m_listTypeGuid = (Guid?)paramArray[0];
				m_parentGuid = (Guid?)paramArray[1];
				m_selectedAnswers = paramArray[2] as List<Answer>;
				m_stopColumnGuid = (Guid?)paramArray[3];
				m_docController = paramArray[5] as DocumentController;
				m_bDepleting = (paramArray[6] as bool?) ?? false;
				m_depletionId = paramArray[7] as string;
				m_searchString = paramArray[8] as string;
			}

			base.SwapIn(_param);
		}

		/// <summary>
		/// Runs on the pane's worker: the values under the parent, or the search matches, less the
		/// depleted ones.
		/// </summary>
		protected override void Loading(object sender, DoWorkEventArgs e)
		{
			base.Loading(sender, e);

			m_listValues = new List<ListValue>();
			if (!m_listTypeGuid.HasValue)
			{
				return;
			}

			try
			{
				ListManager listManager = MobileCoreController.GetInstance().ListManager;
				BiomeDictionary<ListValue> values = string.IsNullOrEmpty(m_searchString)
					? listManager.GetListValuesByParentAndType(m_parentGuid, m_listTypeGuid.Value)
					: listManager.GetListValuesBySearch(m_searchString, m_listTypeGuid.Value, MAX_SEARCH_ROWS, m_stopColumnGuid);

				m_listValues = plDRPickList.GetListValues(m_selectedAnswers, values, m_docController, m_listTypeGuid.Value, m_bDepleting, m_depletionId);
			}
			catch (Exception ex)
			{
				TraceFileHelper.Exception(ex);
			}
		}

		protected override void DoneLoading(object sender, RunWorkerCompletedEventArgs e)
		{
			base.DoneLoading(sender, e);

			ShowHeader();
			PopulateList(m_listValues, GetBRVTextColors());
		}

		public override void SwapOut()
		{
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Marks every row unselected and redraws the rows on screen.
		/// </summary>
		public void UnselectAll()
		{
			if (m_listView == null || m_listView.BiomeAdapter == null)
			{
				return;
			}

			for (int i = 0; i < m_listView.BiomeAdapter.Count; i++)
			{
				m_listView.BiomeAdapter.GetDataRow(i).Cells["COL_LIST_SELECTED"] = false;
			}
			m_listView.InvalidateViews();
		}
		#endregion

		#region Private methods
		/// <summary>
		/// The top level has no header; a child level shows its parent's value, a search its text.
		/// </summary>
		private void ShowHeader()
		{
			string text = null;
			if (!string.IsNullOrEmpty(m_searchString))
			{
				text = m_searchString;
			}
			else if (m_parentGuid.HasValue && m_parentGuid.Value != Guid.Empty)
			{
				ListValue parent = MobileCoreController.GetInstance().ListManager.GetListValueByGuid(m_parentGuid.Value);
				text = parent == null ? null : Convert.ToString(parent.Value);
			}

			if (text != null)
			{
				m_tvHeader.Text = "< " + text;
				m_tvHeader.Visibility = ViewStates.Visible;
			}
		}

		private Color[] GetBRVTextColors()
		{
			Color[] colors = new Color[8];
			for (int i = 0; i < colors.Length; i++)
			{
				colors[i] = (Color)SkinManager.Instance.LoadComponentValue(SKIN_PATH + "Colors\\Default\\color_Text" + (i + 1), true, null);
			}
			return colors;
		}

		private void m_tvHeader_Click(object sender, EventArgs e)
		{
			if (HeaderClicked != null)
			{
				HeaderClicked(this, e);
			}
		}
		#endregion
	}
}
