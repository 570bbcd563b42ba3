/*
 * Two detail-page activities built on pDocDetailsBase, one for forms and one for inspections, each
 * filling in the base class's hooks for header colour, page name and which child panes and header
 * texts to offer. Both take the page name from header text set by the base Initialize, or else
 * from a skin component. The inspection page adds a press-and-hold gesture on the header: a timer
 * starts on touch down and stops on touch up, and if it runs 5 seconds it offers to re-save the
 * inspection with its questions cleared. It also adds created-by and date questions to the
 * document before base processing, and shows a skinned create-child-form next button only when the
 * document type allows same-level children.
 */
using Android.App;
using Android.Views;
using NorreRex.Controllers;
using NorreRex.Data;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.PresentationLayer;
using Java.Util;
using System;
using DalviTor.InterfaceLayer.Panes;
using DalviTor.PresentationLayer;
using Timer = System.Timers.Timer;

namespace DalviTor.InterfaceLayer.Pages
{
	/// <summary>
	/// Listing these configuration changes tells Android the activity handles keyboard, orientation
	/// and screen-size changes itself instead of being destroyed and recreated.
	/// </summary>
	[Activity(Label = "Touch Mobile", MainLauncher = false,
		ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation |
							   Android.Content.PM.ConfigChanges.ScreenSize)]
	public class pDocDetailsForm : pDocDetailsBase
	{
		public pDocDetailsForm() { }

		public pDocDetailsForm(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) :
			base(javaReference, transfer) { }

		protected override void CreateLayout()
		{
			base.CreateLayout();
			SetHeaderColor(PageHeader.Mode.Form);
			// Form pages hide the tab button row entirely, since neither child pane type is
			// supplied below.
			m_buttonTabLayout.Visibility = ViewStates.Gone;
		}

		protected override void Initialize(PageState _psState)
		{
			base.Initialize(_psState);

			// Non-empty header text from the base Initialize wins and becomes both the top header
			// and the page name; otherwise only the page name is loaded from the skin.
			if (!String.IsNullOrEmpty(m_pageHeader.TextTop))
			{
				SetTopHeaderText(m_pageHeader.TextTop);
				PageName = m_pageHeader.TextTop;
			}
			else
			{
				PageName = (string)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pDocDetailsBase\\pDocDetailsForm\\txt_PageName");
			}
		}

		protected override void SwappingIn_proc()
		{
			base.SwappingIn_proc();
			// Runs after the base swap-in so the next button stays hidden even if the base made it
			// visible.
			SetNextButtonVisibility(ViewStates.Invisible);
		}

		protected override string GetSameChildHeaderText()
		{
			return "Child Forms";
		}

		protected override Type GetSameChildPaneType()
		{
			return null;
		}

		protected override string GetDiffChildHeaderText()
		{
			return "Doesn't Exist Yet";
		}

		protected override Type GetDiffChildPaneType()
		{
			return null;
		}
	}

	[Activity(Label = "Touch Mobile", MainLauncher = false,
		ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation |
							   Android.Content.PM.ConfigChanges.ScreenSize)]
	public class pDocDetailsInspection : pDocDetailsBase
	{
		/// <summary>
		/// Used both as the lookup key into a document type's custom buttons and as the fallback
		/// skin path for the next button.
		/// </summary>
		private const string CREATE_CHILD_FORM_KEY = "PageBase\\TwoButtonPage\\FourButtonPage\\pDocDetailsBase\\pDocDetailsInspection\\btn_CreateChildForm";

		/// <summary>
		/// Shared by the header touch handler and the elapsed handler; disposed and nulled in
		/// Dispose.
		/// </summary>
		private Timer m_timer = new Timer();

		public pDocDetailsInspection() { }

		public pDocDetailsInspection(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) :
			base(javaReference, transfer) { }

		protected override void Initialize(PageState _psState)
		{
			base.Initialize(_psState);

			if (!String.IsNullOrEmpty(m_pageHeader.TextTop))
			{
				SetTopHeaderText(m_pageHeader.TextTop);
				PageName = m_pageHeader.TextTop;
			}
			else
			{
				PageName = (string)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pDocDetailsBase\\pDocDetailsInspection\\txt_PageName");
			}
		}

		protected override void CreateLayout()
		{
			base.CreateLayout();
			SetHeaderColor(PageHeader.Mode.Inspection);

			// 5000 ms hold before the re-save prompt; AutoReset is on, but the elapsed handler
			// stops the timer first, so one hold gives one prompt.
			m_timer.Interval = 5000;
			m_timer.AutoReset = true;
			m_timer.Elapsed += m_timer_Elapsed;

			// Unsubscribed in Dispose before the base disposal.
			m_pageHeader.Touch += m_pageHeader_Touch;
		}

		private void m_pageHeader_Touch(object sender, View.TouchEventArgs e)
		{
			// Only Down and Up change the timer; other actions such as Move leave it in its
			// current state, so lifting the finger before 5 seconds cancels the prompt.
			switch (e.Event.Action)
			{
				case MotionEventActions.Down:
					m_timer.Start();
					break;

				case MotionEventActions.Up:
					m_timer.Stop();
					break;
			}
		}

		/// <summary>
		/// System.Timers.Timer raises Elapsed on a thread-pool thread, which is why the dialog is
		/// shown through RunOnUiThread.
		/// </summary>
		private void m_timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			m_timer.Stop();

			// The prompt is skipped when the screen is off.
			if (((Android.OS.PowerManager)GetSystemService(PowerService)).IsScreenOn)
			{
				RunOnUiThread(() =>
				{
					// ResaveDoc runs only when the user confirms with the positive button; cancel
					// does nothing.
					BiomeMessageDialog.Show("Re-save this Inspection?", "Save Inspection", BiomeMessageDialog.Buttons.OkCancel, BiomeMessageDialog.Mode.Informational, this).PositiveEvent += () =>
					{
						ResaveDoc();
					};
				});
			}
		}

		private void ResaveDoc()
		{
			try
			{
				// Rebuilds an Inspection from the document's queued-object form, clears its
				// questions, then persists it under the page's document type cast to
				// InspectionType.
				Inspection doc = QueuedObject.GetObject<Inspection>(((IQueueSerializable)m_document).GetQueuedObject());
				doc.Questions.Clear();
				MobileCoreController.GetInstance().DocInstanceManager.Persist<Inspection, InspectionType>(doc, (InspectionType)m_documentType);
				BiomeMessageDialog.Show("Inspection successfully re-saved.", "Success", BiomeMessageDialog.Buttons.Ok, BiomeMessageDialog.Mode.Informational, this);
			}
			catch (Exception ex)
			{
				NorreRex.Helpers.TraceFileHelper.Exception("Failed to re-save inspection {0}.", m_documentGuid);
				NorreRex.Helpers.TraceFileHelper.Exception(ex);
				BiomeMessageDialog.Show("Failed to save Inspection.", "Failure", BiomeMessageDialog.Buttons.Ok, BiomeMessageDialog.Mode.Fault, this);
			}
		}

		/// <summary>
		/// This parameterless override only hides the button; SetupButtons later shows it and skins
		/// it through the overload that takes a skin.
		/// </summary>
		protected override void SetNextButtonSkin()
		{
			SetNextButtonVisibility(ViewStates.Invisible);
		}

		protected override void NextButtonClick(object _sender, EventArgs _e)
		{
			// Opens the create-form page with the parent, current document and document type
			// guids.
			plNavigation.NavToCreateForm(NorreRex.UI.ControlLayer.Pages.Animations.paSlide.Direction.Decending, m_parentDocGuid, m_documentGuid, m_documentTypeGuid);
		}

		protected override void SwappingIn_proc()
		{
			base.SwappingIn_proc();
			m_btn2.Visibility = ViewStates.Invisible;
            m_btn3.Visibility = ViewStates.Invisible;
		}

		/// <summary>
		/// Loading runs as a BackgroundWorker DoWork handler off the UI thread, so button setup is
		/// marshalled back to it.
		/// </summary>
		protected override void Loading(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			base.Loading(sender, e);

			RunOnUiThread(() => SetupButtons());
		}

		private void SetupButtons()
		{
			// With no document type loaded, no tab buttons or next button are set up.
			if (m_documentType == null)
				return;

			AddTabButtons();

			// Only when the child flag contains SameLevel: the next button is shown, the
			// different-type child tab is skinned, and a custom skin defined on the type under
			// CREATE_CHILD_FORM_KEY takes precedence over the default key.
			if (m_documentType.ChildObjectFlag.TypeFlagContains(BiomeObjectTypeFlags.SameLevel))
			{
				SetNextButtonVisibility(ViewStates.Visible);
				SetupTabButton(m_childDiffTypeTabButton, "PageBase\\TwoButtonPage\\FourButtonPage\\pDocDetailsBase\\pDocDetailsInspection\\btn_ChildFormsTab", "PageBase\\TwoButtonPage\\FourButtonPage\\pDocDetailsBase\\pDocDetailsInspection\\btn_ChildFormsTabSelected", CHILD_DIFF_TYPE_PANE);

				if (m_documentType is AbstractDocumentType abstractDocType
					&& abstractDocType.DicButtonsCustom != null && abstractDocType.DicButtonsCustom.ContainsKey(CREATE_CHILD_FORM_KEY))
				{
					ButtonCustom buttonCustom = abstractDocType.DicButtonsCustom[CREATE_CHILD_FORM_KEY];
					SetNextButtonSkin(GetButtonSkin(buttonCustom));
				}
				else
				{
					SetNextButtonSkin(CREATE_CHILD_FORM_KEY);
				}
			}
		}

		/// <summary>
		/// Adds metadata questions with sequence numbers 1 and 2, plus 4 and 5 when the aggregate
		/// times have values; times are converted to local time. An exception stops the remaining
		/// additions but is only traced, and the base method still runs.
		/// </summary>
		protected override void AddFakeQuestions()
		{
			try
			{
				var createdBy = NorreRex.Factories.StaticQuestionTypeHelper.GetInstance(GuidConstants.DOC_SP_CREATED_BY);
				createdBy.SequenceNumber = 1;

				Question createQuestion3 = new Question();
				NorreRex.Helpers.QuestionHelper.CreateQuestion(createdBy.Guid, plLogin.CurrentUser.Guid, null, ref createQuestion3);
				// The answer is the creator's full name, while the question itself is created
				// under the current user's guid.
				NorreRex.Helpers.QuestionAnswerHelper.CreateAnswerAndAddtoQuestion(createQuestion3, plUsers.GetUserFullName(m_document.CreatedBySystemUserGuid));
				AddQuestion(createQuestion3, createdBy);

				var createdDateTime = NorreRex.Factories.StaticQuestionTypeHelper.GetInstance(GuidConstants.DOC_SP_CREATED_DATE_TIME);
				createdDateTime.SequenceNumber = 2;

				Question createQuestion4 = new Question();
				NorreRex.Helpers.QuestionHelper.CreateQuestion(createdDateTime.Guid, plLogin.CurrentUser.Guid, null, ref createQuestion4);
				NorreRex.Helpers.QuestionAnswerHelper.CreateAnswerAndAddtoQuestion(createQuestion4, m_document.CreatedDateTime.ToLocalTime());
				AddQuestion(createQuestion4, createdDateTime);

				if (((AbstractDocument)m_document).AggregateCreatedDateTime.HasValue)
				{
					var aggCreatedDateTime = NorreRex.Factories.StaticQuestionTypeHelper.GetInstance(GuidConstants.DOC_SP_AGG_CREATED_DATE_TIME);
					aggCreatedDateTime.SequenceNumber = 4;

					Question createQuestion6 = new Question();
					NorreRex.Helpers.QuestionHelper.CreateQuestion(aggCreatedDateTime.Guid, plLogin.CurrentUser.Guid, null, ref createQuestion6);
					NorreRex.Helpers.QuestionAnswerHelper.CreateAnswerAndAddtoQuestion(createQuestion6, ((AbstractDocument)m_document).AggregateCreatedDateTime.Value.ToLocalTime());
					AddQuestion(createQuestion6, aggCreatedDateTime);
				}

				if (((AbstractDocument)m_document).AggregateLastModifiedDateTime.HasValue)
				{
					var aggModifiedDateTime = NorreRex.Factories.StaticQuestionTypeHelper.GetInstance(GuidConstants.DOC_SP_AGG_LAST_MODIFIED_DATE_TIME);
					aggModifiedDateTime.SequenceNumber = 5;

					Question createQuestion7 = new Question();
					NorreRex.Helpers.QuestionHelper.CreateQuestion(aggModifiedDateTime.Guid, plLogin.CurrentUser.Guid, null, ref createQuestion7);
					NorreRex.Helpers.QuestionAnswerHelper.CreateAnswerAndAddtoQuestion(createQuestion7, ((AbstractDocument)m_document).AggregateLastModifiedDateTime.Value.ToLocalTime());
					AddQuestion(createQuestion7, aggModifiedDateTime);
				}
			}
			catch (Exception ex)
			{
				NorreRex.Helpers.TraceFileHelper.Exception(ex);
			}

			base.AddFakeQuestions();
		}

		private void AddQuestion(Question _question, QuestionType _questionType)
		{
			// Adds the question type to the document type and the question to the document as a
			// pair.
			m_documentType.QuestionTypes.Add(_questionType);
			m_document.Questions.Add(_question);
		}

		protected override string GetSameChildHeaderText()
		{
			return (string)SkinManager.Instance["PageBase\\TwoButtonPage\\FourButtonPage\\pDocDetailsBase\\pDocDetailsInspection\\txt_ChildInspections"];
		}

		protected override Type GetSameChildPaneType()
		{
			return typeof(pnDocChildrenInspections);
		}

		protected override string GetDiffChildHeaderText()
		{
			return (string)SkinManager.Instance["PageBase\\TwoButtonPage\\FourButtonPage\\pDocDetailsBase\\pDocDetailsInspection\\txt_ChildForms"];
		}

		protected override Type GetDiffChildPaneType()
		{
			return typeof(pnDocChildrenForms);
		}

		protected override void SetupBottle()
		{
			// The report bottle on button 2 appears only when both cloud reporting and the local
			// reporting setting are enabled.
			if (MobileCoreController.GetInstance().MemoryCachedObjects.CloudReportingEnabled && plSettings.ReportingEnabled)
			{
				m_btn2.UseBottle(1, BiomeButton.BottleDirection.RightUp, this, GravityFlags.Bottom);
				m_btn2.Bottle[0].Skin(REQUEST_REPORT_BUTTON_SKIN);
				m_btn2.Bottle[0].Click += RequestReport_Click;
			}
		}

		protected override string GetLastUsedDefaultButtonName()
		{
			return REQUEST_REPORT_BUTTON_SKIN;
		}

		protected override string GetDefaultPaneName()
		{
			return CHILD_DIFF_TYPE_PANE;
		}

		/// <summary>
		/// The header handler is removed before base disposal; the timer is detached and disposed
		/// after it, and nulling it makes a second Dispose skip that step.
		/// </summary>
		protected override void Dispose(bool _disposing)
		{
			if (m_pageHeader != null)
				m_pageHeader.Touch -= m_pageHeader_Touch;

			base.Dispose(_disposing);

			if (m_timer != null)
			{
				m_timer.Elapsed -= m_timer_Elapsed;

				m_timer.Dispose();
				m_timer = null;
			}
		}
	}
}
