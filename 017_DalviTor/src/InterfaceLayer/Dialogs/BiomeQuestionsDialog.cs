/*
 * Shows a list of the current document's questions so the user can jump straight to one. The
 * static Show method creates the dialog, stores the document, document type and selected question,
 * then builds the views and displays the dialog. CreateViews sets up the padded vertical panel.
 * CreateListLayout adds the title, list and cancel button, then fills the list from the stored
 * fields, so those fields must be set before CreateViews runs. A row click sends the current input
 * page to that question and closes the dialog, and detaching from the window disposes the dialog
 * and its list.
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
using DalviTor.PresentationLayer;
using DalviTor.InterfaceLayer.Pages.Input;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;
using NorreRex.Interfaces;
using NorreRex.UI.ControlLayer.BiomeListViews;
using LayoutParams = Android.Views.ViewGroup.LayoutParams;

namespace DalviTor.InterfaceLayer.Dialogs
{
	public class BiomeQuestionsDialog : BiomeBaseDialog
	{
#region Constants
		protected static int TEXT_SPACE = 30;
		/// <summary>
		/// Computed once from TEXT_SPACE: (int)(30 * .9) gives 27, and the title then uses (int)(27
		/// * .9) = 24 pixels.
		/// </summary>
		protected static int TEXT_HEIGHT = (int)(TEXT_SPACE * .9);
#endregion
#region Members
		protected Android.Widget.LinearLayout.LayoutParams m_paramFillParent;
		protected BiomeListView m_listView;
		protected BiomeButton m_btnCancel;

		protected TextView m_tvTitle;

		protected AbstractDocument m_document;
		protected AbstractDocumentType m_documentType;

		protected Guid m_selectedQuestion;
#endregion
#region Constructor
		public BiomeQuestionsDialog(Context context) : base(context)
		{
			Initialize();
		}
		public BiomeQuestionsDialog(Context context, int _theme) : base(context, _theme)
		{
			Initialize();
		}

		protected virtual void Initialize()
		{
			DialogMode = Mode.QuestionTransistions;
		}

		protected virtual void CreateListLayout()
		{
			m_tvTitle = new TextView(Context);
			m_tvTitle.Text = SkinManager.Instance["Dialog\\QuestionJump\\txt_Title"] as String;
			m_tvTitle.SetBackgroundColor(Color.Transparent);
			m_tvTitle.SetTextColor(Color.White);
			m_tvTitle.Gravity = GravityFlags.Center;
			m_tvTitle.SetTextSize(ComplexUnitType.Px, (int)(TEXT_HEIGHT * .9));
			m_tvTitle.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);

			// Each child gets height 0 plus a weight, so title, list and button split the padded
			// height 8%, 82% and 10% (.08 + .82 + .1 = 1).
			var tvParam = new Android.Widget.LinearLayout.LayoutParams(LayoutParams.MatchParent, 0, .08f);

			m_mainLayout.AddView(m_tvTitle, tvParam);

			m_listView = new BiomeListView(Context, Context as Activity);
			m_listView.OnRowClick += m_listView_OnRowClick;

			var listParams = new Android.Widget.LinearLayout.LayoutParams(LayoutParams.WrapContent, 0, .82f);
			m_mainLayout.AddView(m_listView, listParams);
			

			m_btnCancel = new BiomeButton(Context);
			m_btnCancel.Click += m_btnCancel_Click;
			m_btnCancel.Skin("Dialog\\QuestionJump\\btn_Cancel");
			var butParams = new Android.Widget.LinearLayout.LayoutParams(LayoutParams.MatchParent, 0, .1f);
			butParams.TopMargin = 10;
			
			m_mainLayout.AddView(m_btnCancel, butParams);

			// Runs only after the list view exists and reads the fields that Show set in its
			// initializer; each row carries its Question under the COL_QUESTION cell key that the
			// click handler looks up.
			plDRQuestions.PopulateQuestionList<brvQuestion>(m_listView, m_selectedQuestion, m_document, m_documentType, "", false, true);
		}

		void m_listView_OnRowClick (View _clickedView, int _rowPos)
		{
			pInputBase page = PageController.Instance.CurrentPage as pInputBase;
			BiomeDataRow _row = m_listView.BiomeAdapter.DataRows[_rowPos];

			// A row without a COL_QUESTION cell is ignored, and the dialog stays open.
			if (_row.Cells.ContainsKey("COL_QUESTION"))
			{
				Question q = _row.Cells["COL_QUESTION"] as Question;
				// The jump goes through whichever page PageController currently shows, cast to
				// pInputBase; the dialog is dismissed only after that call returns.
				page.GoToQuestion(q.QuestionTypeGuid, Guid.Empty, false);
				Dismiss();
			}
		}

		void m_btnCancel_Click (object sender, EventArgs e)
		{
			Dismiss();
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
			// The list view is released before the base dialog; this runs on every detach from the
			// window.
			m_listView.Dispose();
			base.Dispose(_disposing);
		}

		/// <summary>
		/// The base is not called, so the back key does nothing here; the dialog closes through the
		/// cancel button or a question row.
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
		public static BiomeQuestionsDialog Show(IDocument _document, IDocumentType _documentType, Guid _selectedQuestionGuid, Context _context)
		{
			BiomeQuestionsDialog customDialog = new BiomeQuestionsDialog(_context)
			{
				m_document = _document as AbstractDocument,
				m_documentType = _documentType as AbstractDocumentType,
				m_selectedQuestion = _selectedQuestionGuid
			};
			customDialog.CreateViews();
			customDialog.Show(0, .9f);

			
			return customDialog;
		}

#endregion
		public delegate void MethodInvoker();
		public override void OnDetachedFromWindow ()
		{
			Dispose(true);
			base.OnDetachedFromWindow ();
		}
	}
}
