/*
 * Two list dialogs for choosing report output: one lists MIME formats and records the choice in
 * SelectedFormat, the other lists reports and records the chosen BlobPointer in SelectedReport.
 * Both follow the same flow: a static Show builds the dialog, CreateViews pads the vertical panel,
 * and CreateListLayout adds a title, a weighted list and a cancel button before filling the list
 * through a presentation-layer populator. A row with a BLOB_POINTER cell stores the choice,
 * dismisses the dialog and raises PositiveEvent. Cancel dismisses and raises NegativeEvent. The
 * dialog is already showing when Show returns, so handlers are attached to the instance it
 * returns.
 */
using System;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.Helpers;
using NorreRex.UI.Helpers;
using NorreRex.Exceptions;
using NorreRex.UI.InterfaceLayer;
using NorreRex.Enums;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.ControlLayer.BiomeListViews;
using LayoutParams = Android.Views.ViewGroup.LayoutParams;
using DalviTor.PresentationLayer;
using DalviTor.InterfaceLayer.Pages.Input;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;

namespace DalviTor.InterfaceLayer.Dialogs
{
	/// <summary>
	/// Format picker. It derives from BiomeMessageDialog, unlike the report picker, and starts in
	/// ListWithButtons mode.
	/// </summary>
	public class BiomeReportMIMESelectionDialog : BiomeMessageDialog
	{
#region Constants
		protected static int TEXT_SPACE = 30;
		protected static int TEXT_HEIGHT = (int)(TEXT_SPACE * .9);
#endregion
#region Members
		protected Android.Widget.LinearLayout.LayoutParams m_paramFillParent;
		protected BiomeListView m_listView;
		protected BiomeButton m_btnCancel;

		protected TextView m_tvTitle;
#endregion
		/// <summary>
		/// Both events use the report dialog's parameterless MethodInvoker delegate, so one handler
		/// method can serve either picker.
		/// </summary>
		public event BiomeReportSelectionDialog.MethodInvoker PositiveEvent;
		public event BiomeReportSelectionDialog.MethodInvoker NegativeEvent;

		/// <summary>
		/// Stays at the default MIMETypes value until a BLOB_POINTER row is clicked; cancelling
		/// leaves it unchanged.
		/// </summary>
		public MIMETypes SelectedFormat { get; protected set; }
#region Constructor
		public BiomeReportMIMESelectionDialog(Context context) : base(context)
		{
			Initialize();
		}
		public BiomeReportMIMESelectionDialog(Context context, int _theme) : base(context, _theme)
		{
			Initialize();
		}

		protected virtual void Initialize()
		{
			DialogMode = Mode.ListWithButtons;
		}

		protected virtual void CreateListLayout()
		{
			m_tvTitle = new TextView(Context);
			m_tvTitle.Text = (string)SkinManager.Instance.LoadComponentValue("Dialog\\Reports\\txt_SelectFormat");
			m_tvTitle.SetBackgroundColor(Color.Transparent);
			m_tvTitle.SetTextColor(Color.White);
			m_tvTitle.Gravity = GravityFlags.Center;
			m_tvTitle.SetTextSize(ComplexUnitType.Px, (int)(TEXT_HEIGHT * .9));
			m_tvTitle.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);

			var tvParam = new Android.Widget.LinearLayout.LayoutParams(LayoutParams.MatchParent, 0, .08f);

			m_mainLayout.AddView(m_tvTitle, tvParam);

			m_listView = new BiomeListView(Context, Context as Activity);
			m_listView.OnRowClick += m_listView_OnRowClick;

			// The list is MatchParent wide here, while the questions dialog uses WrapContent; the
			// height split stays 8%, 82% and 10%.
			var listParams = new Android.Widget.LinearLayout.LayoutParams(LayoutParams.MatchParent, 0, .82f);
			m_mainLayout.AddView(m_listView, listParams);
			
			m_btnCancel = new BiomeButton(Context);

			m_btnCancel.Click += m_btnCancel_Click;
			m_btnCancel.Skin("Dialog\\QuestionJump\\btn_Cancel");
			var butParams = new Android.Widget.LinearLayout.LayoutParams(LayoutParams.MatchParent,0, .1f);
			butParams.TopMargin = 10;
			
			m_mainLayout.AddView(m_btnCancel, butParams);

			// Set up rows
			plDRReportMIMETypes.Populate<brvReportMIMEType>(m_listView);
		}

		void m_listView_OnRowClick (View _clickedView, int _rowPos)
		{
			BiomeDataRow _row = m_listView.BiomeAdapter.DataRows[_rowPos];

			if (_row.Cells.ContainsKey("BLOB_POINTER"))
			{
				// Only the MIME type of the row's BlobPointer is kept, and it is stored before
				// Dismiss and the event, so PositiveEvent handlers read the new value.
				SelectedFormat = ((BlobPointer)_row.Cells["BLOB_POINTER"]).MIMEType;
				Dismiss();
				// The null check skips raising when nothing is subscribed; the event fires after
				// Dismiss has been called.
				if (PositiveEvent != null) PositiveEvent();
			}
		}

		void m_btnCancel_Click (object sender, EventArgs e)
		{
			Dismiss();
			// Cancel raises NegativeEvent after dismissing and does not touch SelectedFormat.
			if (NegativeEvent != null) NegativeEvent();
		}

		protected virtual void CreateViews()
		{
			m_mainLayout.Orientation = Android.Widget.Orientation.Vertical;
			m_mainLayout.SetHorizontalGravity(GravityFlags.Center);

			m_mainLayout.SetPadding(GuiUtility.ScaledInt(10, Context),
										GuiUtility.ScaledInt(10, Context),
										GuiUtility.ScaledInt(10, Context),
										GuiUtility.ScaledInt(10, Context));

			m_paramFillParent = new Android.Widget.LinearLayout.LayoutParams(LayoutParams.WrapContent, 0, .6f);

			CreateListLayout();
		}

		protected override void Dispose(bool _disposing)
		{
			m_listView.Dispose();
			base.Dispose(_disposing);
		}

		/// <summary>
		/// The base is not called, so the back key neither closes the dialog nor raises
		/// NegativeEvent.
		/// </summary>
		public override void OnBackPressed()
		{
		}
#endregion
		public void AddView(Android.Views.View view)
		{
			m_mainLayout.AddView(view);
		}
#region Delegates
		public delegate void MethodInvoker();

		public static BiomeReportMIMESelectionDialog Show(Context _context)
		{
			// The initializer is empty because this picker needs no state before CreateViews; its
			// rows come from the populator alone.
			BiomeReportMIMESelectionDialog customDialog = new BiomeReportMIMESelectionDialog(_context)
			{

			};
			customDialog.CreateViews();
			customDialog.Show(0, .9f);

			return customDialog;
		}

#endregion
		public override void OnDetachedFromWindow ()
		{
			Dispose(true);
			base.OnDetachedFromWindow ();
		}
	}

	/// <summary>
	/// Report picker; a caller-supplied report dictionary, a filter string and a flag are all
	/// handed to plDRReportList.Populate to decide the rows.
	/// </summary>
	public class BiomeReportSelectionDialog : BiomeBaseDialog
	{
#region Constants
		protected static int TEXT_SPACE = 30;
		protected static int TEXT_HEIGHT = (int)(TEXT_SPACE * .9);
#endregion
#region Members
		protected Android.Widget.LinearLayout.LayoutParams m_paramFillParent;
		protected BiomeListView m_listView;
		protected BiomeButton m_btnCancel;

		protected TextView m_tvTitle;

		/// <summary>
		/// These two are set only through Show's object initializer, which can reach private fields
		/// because Show is a member of this class.
		/// </summary>
		private bool m_bShowDocInstanceReports;
		private string FilterString;
#endregion
		/// <summary>
		/// Null when the themed constructor is used or no dictionary is passed; it is forwarded
		/// unchanged to the populator.
		/// </summary>
		private BiomeDictionary<BlobPointer> m_reports;
		public event MethodInvoker PositiveEvent;
		public event MethodInvoker NegativeEvent;

		public BlobPointer SelectedReport { get; set; }
#region Constructor
		public BiomeReportSelectionDialog(Context context, BiomeDictionary<BlobPointer> _reports = null) : base(context)
		{
			Initialize();
			m_reports = _reports;
		}
		public BiomeReportSelectionDialog(Context context, int _theme) : base(context, _theme)
		{
			Initialize();
		}

		protected virtual void Initialize()
		{
			DialogMode = Mode.ListWithButtons;
		}

		protected virtual void CreateListLayout()
		{
			m_tvTitle = new TextView(Context);
			m_tvTitle.Text = (string)SkinManager.Instance.LoadComponentValue("Dialog\\Reports\\txt_SelectReport");
			m_tvTitle.SetBackgroundColor(Color.Transparent);
			m_tvTitle.SetTextColor(Color.White);
			m_tvTitle.Gravity = GravityFlags.Center;
			m_tvTitle.SetTextSize(ComplexUnitType.Px, (int)(TEXT_HEIGHT * .9));
			m_tvTitle.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);

			var tvParam = new Android.Widget.LinearLayout.LayoutParams(LayoutParams.MatchParent, 0, .08f);

			m_mainLayout.AddView(m_tvTitle, tvParam);

			m_listView = new BiomeListView(Context, Context as Activity);
			m_listView.OnRowClick += m_listView_OnRowClick;

			var listParams = new Android.Widget.LinearLayout.LayoutParams(LayoutParams.MatchParent, 0, .82f);
			m_mainLayout.AddView(m_listView, listParams);
			

			m_btnCancel = new BiomeButton(Context);
			m_btnCancel.Click += m_btnCancel_Click;
			m_btnCancel.Skin("Dialog\\QuestionJump\\btn_Cancel");
			var butParams = new Android.Widget.LinearLayout.LayoutParams(LayoutParams.MatchParent, 0, .1f);
			butParams.TopMargin = 10;
			
			m_mainLayout.AddView(m_btnCancel, butParams);

			// All filter inputs are read at this point, so Show must set them before CreateViews
			// runs; the second argument is always null here.
			plDRReportList.Populate<brvReport>(m_listView, null, m_bShowDocInstanceReports, FilterString, m_reports);
		}

		void m_listView_OnRowClick (View _clickedView, int _rowPos)
		{
			BiomeDataRow _row = m_listView.BiomeAdapter.DataRows[_rowPos];

			if (_row.Cells.ContainsKey("BLOB_POINTER"))
			{
				// The whole BlobPointer is kept, not only its MIME type as in the format picker;
				// it is set before the event so handlers see it.
				SelectedReport = (BlobPointer)_row.Cells["BLOB_POINTER"];
				Dismiss();
				if (PositiveEvent != null) PositiveEvent();
			}
		}

		void m_btnCancel_Click (object sender, EventArgs e)
		{
			Dismiss();
			if (NegativeEvent != null) NegativeEvent();
		}

		protected virtual void CreateViews()
		{
			m_mainLayout.Orientation = Android.Widget.Orientation.Vertical;
			m_mainLayout.SetHorizontalGravity(GravityFlags.Center);

			m_mainLayout.SetPadding(GuiUtility.ScaledInt(10, Context),
										GuiUtility.ScaledInt(10, Context),
										GuiUtility.ScaledInt(10, Context),
										GuiUtility.ScaledInt(10, Context));

			m_paramFillParent = new Android.Widget.LinearLayout.LayoutParams(LayoutParams.WrapContent, 0, .6f);

			CreateListLayout();
		}

		protected override void Dispose(bool _disposing)
		{
			m_listView.Dispose();
			base.Dispose(_disposing);
		}

		public override void OnBackPressed()
		{
		}
#endregion
		public void AddView(Android.Views.View view)
		{
			m_mainLayout.AddView(view);
		}
#region Delegates
		public delegate void MethodInvoker();

		public static BiomeReportSelectionDialog Show(Context _context, bool _bShowDocInstanceReports, string _filterString, BiomeDictionary<BlobPointer> _reports = null)
		{
			// The reports arrive through the constructor, and the flag and filter through the
			// initializer; both are in place before CreateViews reads them.
			BiomeReportSelectionDialog customDialog = new BiomeReportSelectionDialog(_context, _reports)
			{
                m_bShowDocInstanceReports = _bShowDocInstanceReports,
				FilterString = _filterString
			};

			// CreateViews builds the children before the dialog is shown.
			customDialog.CreateViews();
			customDialog.Show(0, .9f);


			return customDialog;
		}

#endregion
		public override void OnDetachedFromWindow ()
		{
			// Dispose runs each time the dialog leaves the window, so the instance should not be
			// reused after that.
			Dispose(true);
			base.OnDetachedFromWindow ();
		}
	}
}
