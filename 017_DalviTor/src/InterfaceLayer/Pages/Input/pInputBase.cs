/*
 * Base for pages that collect one answer on a four-button page. Initialize reads the field
 * settings from page parameters, builds the header and the button bottle, and subclasses supply
 * the answer through FormulateOutput. Next, Previous, Accept and Commit first run ValidateEntry
 * (range checks, then double entry). They then write the answer into the input bank membership
 * through AppendValueToParams and hand navigation to the bank or to PageController. A non-empty
 * cul-de-sac return guid sends Next, Previous and Cancel back to a stored input instead of moving
 * through the bank.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Local.Enums;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Pages.Animations;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.InterfaceLayer.Pages;
using NorreRex.UI.PresentationLayer;
using com.dalvitor.InterfaceLayer.Pages;
using Android.OS;
using System.Collections.Generic;
using DalviTor.InterfaceLayer.Dialogs;
using DalviTor.PresentationLayer;

namespace DalviTor.InterfaceLayer.Pages.Input
{
	/// <summary>
	/// Subclasses must implement FormulateOutput and SetForReentry, and may override DisableEditing
	/// and EnableEditing to lock their controls while navigation runs.
	/// </summary>
	public abstract class pInputBase : FourButtonPage
	{
		protected bool m_bDoubleEntry;
		protected bool m_bDoubleEntryModeStarted;
		/// <summary>
		/// Output of the first entry while double entry is in progress; the second entry is
		/// compared against it.
		/// </summary>
		protected PageParameterDictionary m_ppdDoubleEntryVerification;
		/// <summary>
		/// Initial value from USER_INPUT_VALUE; VerifyDoubleEntry accepts a new value equal to it
		/// without asking for a second entry.
		/// </summary>
		protected object m_objValue;
		protected bool m_bRequired;
		protected BiomeDataType m_bdtType;
		protected bool m_bPersist;
		protected Guid? m_nUnitOfMeasureGuid;
		/// <summary>
		/// Set by ClearClick; once true, VerifyDoubleEntry skips the double entry check.
		/// </summary>
		protected bool m_bIsCleared;
		protected BiomeDictionary<BlobPointer> m_dicRefMedia;
		protected QuestionType m_aqtQuestionType;
		protected bool m_bContinueSequence;
		protected bool m_bRapid;
		protected bool m_bIsDefaulted;
		/// <summary>
		/// True when the document type's BonIdentifier is "PARAM_DOC_TYPE"; SetupBottle then offers
		/// only Cancel.
		/// </summary>
		protected bool m_bReportParam;
		/// <summary>
		/// Key of the answer in FormulateOutput's dictionary, and prefix for the unit, position and
		/// time keys.
		/// </summary>
		protected string m_strFieldName = "";
		protected string m_strFieldDesc = "";
		protected string m_strFieldLongDesc = "";
		protected string m_strNote = "";
		protected Guid m_nListGuid = Guid.Empty;
		/// <summary>
		/// A non-empty value puts the page in cul-de-sac mode (see IsCulDeSac); ReturnCulDeSac
		/// clears it after a successful return.
		/// </summary>
		protected Guid m_culDeSacReturnGuid = Guid.Empty;

		/// <summary>
		/// Guid.Empty unless USER_INPUT_JUMP_BACK_PAGE_GUID is given; passed to the bank's Quit,
		/// Next and Previous.
		/// </summary>
		private Guid m_nJumpBackTargetPage = Guid.Empty;
		/// <summary>
		/// Used only by Accept when there is no bank membership: the output is appended to these
		/// before going back to the jump-back page.
		/// </summary>
		private PageParameterDictionary m_ppdJumpBackParams = new PageParameterDictionary();

		#region Constructors

		public pInputBase()
		{ }

		public pInputBase(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{ }
		#endregion

		#region CreateLayout
		protected override void CreateLayout()
		{
			base.CreateLayout();
		}
		#endregion

		#region OnDispose
		protected override void Dispose(bool _disposing)
		{
			// The header press handler is added in Initialize only when reference media exists;
			// removing it here is harmless when it was never added.
			base.Dispose(_disposing);

			if (m_pageHeader != null){
                m_pageHeader.OnPress -= this.PageHeaderOnPress;
			}
		}
		#endregion

		#region SetupBottle
		/// <summary>
		/// With a report parameter document the bottle holds only Cancel. Otherwise it holds three
		/// entries: Cancel, Accept and question jump. Accept opens a nested bottle with Finish
		/// Later and Save Now, both kept out of the "more" list.
		/// </summary>
		protected virtual void SetupBottle()
		{
			if (m_bReportParam)
			{
				m_btn2.UseBottle(1, BiomeButton.BottleDirection.VERTICAL, this, GravityFlags.Bottom);
				m_btn2.Bottle[0].Skin("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\btn_Cancel");
				m_btn2.Bottle[0].Click += CancelClick;
			}
			else
			{
				m_btn2.UseBottle(3, BiomeButton.BottleDirection.VERTICAL, this, GravityFlags.Bottom);
				m_btn2.Bottle[0].Skin("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\btn_Cancel");
				m_btn2.Bottle[0].Click += CancelClick;
				m_btn2.Bottle[1].Skin("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\btn_Accept");
				m_btn2.Bottle[1].Click += AcceptClick;
				m_btn2.Bottle[1].UseBottle(2, BiomeButton.BottleDirection.VERTICAL, this, GravityFlags.Bottom);
				m_btn2.Bottle[1].Bottle[0].Skin("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\btn_FinishLater");
				m_btn2.Bottle[1].Bottle[0].IsAllowedInMore = false;
				m_btn2.Bottle[1].Bottle[0].Click += FinishLaterClick;
				m_btn2.Bottle[1].Bottle[1].Skin("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\btn_SaveNow");
				m_btn2.Bottle[1].Bottle[1].IsAllowedInMore = false;
				m_btn2.Bottle[1].Bottle[1].Click += SaveNowClick;
				m_btn2.Bottle[2].Skin("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\btn_QuestionJump");
				m_btn2.Bottle[2].Click += JumpClick;
			}
		}
		/// <summary>
		/// Opens the question list for the current question's guid; does nothing without a bank
		/// membership.
		/// </summary>
		private void JumpClick(object sender, EventArgs e)
		{
			if (CurrentState.InputBankMembership != null){
				Guid questionGuid = CurrentState.InputBankMembership.CurrentInput.Question.Guid;
				BiomeQuestionsDialog.Show(DocController.Document, DocController.DocumentType, questionGuid, this);
			}
		}
		#endregion

		#region CancelClick
		protected void CancelClick(object sender, EventArgs e)
		{
			Cancel();
		}
		#endregion

		#region SaveNowClick
		/// <summary>
		/// Asks for confirmation; OK calls Accept(false), which saves without forcing the document
		/// incomplete.
		/// </summary>
		protected void SaveNowClick(object sender, EventArgs e){
			string captionText = (string)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\Text\\txt_SaveCaption");
			BiomeMessageDialog.Show((string)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\Text\\txt_SaveMessage"), captionText, BiomeMessageDialog.Buttons.OkayCancel, this).PositiveEvent += SaveNow_PositiveEvent;
		}
		#endregion

		#region FinishLater_Click
		/// <summary>
		/// Asks for confirmation; OK calls Accept(true), so the bank's Quit is told to force the
		/// document incomplete.
		/// </summary>
		protected void FinishLaterClick(object sender, EventArgs e){
			string captionText = (string)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\Text\\txt_ForceIncompleteCaption");
			BiomeMessageDialog.Show((string)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\Text\\txt_ForceIncompleteMessage"), captionText, BiomeMessageDialog.Buttons.OkayCancel, this).PositiveEvent += FinishLater_PositiveEvent;
		}
		#endregion

		#region AcceptClick
		/// <summary>
		/// In cul-de-sac mode Accept saves at once. Otherwise the tap only opens or closes the
		/// nested Finish Later / Save Now bottle.
		/// </summary>
		protected void AcceptClick(object sender, EventArgs e){
			if (IsCulDeSac()){
				Accept(false);
			}
			else{
				(sender as BiomeButton).ToggleBottle();
			}
		}
		#endregion

		#region SaveNow_PositiveEvent
		private void SaveNow_PositiveEvent(){
			Accept(false);
		}
		#endregion

		#region FinishLater_PositiveEvent
		private void FinishLater_PositiveEvent(){
			Accept(true);
		}
		#endregion

		#region ClearClick
		/// <summary>
		/// Virtual so subclasses can also clear their controls; the flag turns off double entry
		/// verification.
		/// </summary>
		protected virtual void ClearClick(object sender, EventArgs e){
			m_bIsCleared = true;
		}
		#endregion

		#region NextButtonClick
		protected override void NextButtonClick(object _sender, EventArgs _e)
		{
			Next();
		}
		#endregion

		#region PreviousButtonClick
		protected override void PreviousButtonClick(object _sender, EventArgs _e)
		{
			// On the first input the previous button acts as Cancel, matching the cancel skin set
			// in Initialize.
			if (CurrentState != null && CurrentState.InputBankMembership!= null && CurrentState.InputBankMembership.IsOnFirstInput)
				Cancel();
			else
				Previous();
		}
		#endregion

		/// <summary>
		/// Each accessor returns null when the state, the bank membership or its controller is
		/// missing.
		/// </summary>
		public DocumentController DocController{
			get {
				return CurrentState != null && CurrentState.InputBankMembership != null ? CurrentState.InputBankMembership.DocController : null;
			}
		}
		public NorreRex.Interfaces.IDocument Document{
			get { return (CurrentState != null && CurrentState.InputBankMembership != null && CurrentState.InputBankMembership.DocController != null) ? CurrentState.InputBankMembership.DocController.Document : null; }
		}
		public NorreRex.Interfaces.IDocumentType DocumentType{
			get { return (CurrentState != null && CurrentState.InputBankMembership != null && CurrentState.InputBankMembership.DocController != null) ? CurrentState.InputBankMembership.DocController.DocumentType : null; }
		}

		#region Inherited Methods
		/// <summary>
		/// The order matters: m_bReportParam must be set before SetupBottle builds the bottle. Any
		/// exception is logged and swallowed, so the remaining steps for this page are skipped.
		/// </summary>
		protected override void Initialize(PageState _psState)
		{
			base.Initialize(_psState);

			try
			{
				// Jump-back parameters are read only when a jump-back target page guid was
				// supplied.
				if (GetPageParam(ref m_nJumpBackTargetPage, "USER_INPUT_JUMP_BACK_PAGE_GUID"))
					GetPageParam(ref m_ppdJumpBackParams, "USER_INPUT_JUMP_BACK_PAGE_PARAMS");

				//Get page parameters
				GetPageParam(ref m_bdtType, "USER_INPUT_BIOME_DATA_TYPE");
				GetPageParam(ref m_strFieldDesc, "USER_INPUT_FIELD_DESC");
				GetPageParam(ref m_strFieldLongDesc, "USER_INPUT_FIELD_LONG_DESC");
				GetPageParam(ref m_strNote, "USER_INPUT_FIELD_NOTE");
				GetPageParam(ref m_objValue, "USER_INPUT_VALUE");
				GetPageParam(ref m_strFieldName, "USER_INPUT_FIELD_NAME");
				GetPageParam(ref m_bRequired, "USER_INPUT_REQUIRED");
				GetPageParam(ref m_bContinueSequence, "USER_INPUT_CONTINUE_SEQUENCE");
				GetPageParam(ref m_bPersist, "USER_INPUT_PERSIST");
				GetPageParam(ref m_nUnitOfMeasureGuid, "USER_INPUT_UNIT_OF_MEASURE");
				GetPageParam(ref m_bDoubleEntry, "USER_INPUT_DOUBLE_ENTRY_REQUIRED");
				GetPageParam(ref m_aqtQuestionType, "QUESTION_TYPE");
				GetPageParam(ref m_bRapid, "RAPID_DOC_ADD");
				// A page parameter takes precedence; the sequence parameter is the fallback.
				if (!GetPageParam(ref m_culDeSacReturnGuid, "USER_INPUT_CULDESAC_GUID"))
					GetSequenceParam(ref m_culDeSacReturnGuid, "USER_INPUT_CULDESAC_GUID");

				if (GetPageParam(ref m_dicRefMedia, "USER_INPUT_REF_MEDIA")){
					// Reference media is enabled only when the dictionary has an active value; a
					// dictionary with only inactive entries leaves the icon hidden.
					if (DictionaryHelper.GetFirstActiveValue(m_dicRefMedia) != null){
						m_bSupportRefMedia = true;
						m_pageHeader.ShowRefMediaIcon = true;
                        m_pageHeader.OnPress += this.PageHeaderOnPress;
					}
				}
				if (CurrentState.InputBankMembership != null){
					m_bReportParam = ((AbstractDocumentType)CurrentState.InputBankMembership.DocController.DocumentType).BonIdentifier == "PARAM_DOC_TYPE";
					if (QuestionHelper.HasDefaultAnswer(CurrentState.InputBankMembership.CurrentInput.Question))
						m_bIsDefaulted = true;
				}

				PopulateHeader();

				SetupBottle();

				// The first and last inputs get cancel and accept skins on the bottom buttons in
				// place of previous and next.
				if (CurrentState != null && CurrentState.InputBankMembership != null){
					if (CurrentState.InputBankMembership.IsOnFirstInput)
						SetPreviousButtonSkin("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\btn_CancelBottomButton");
					if (CurrentState.InputBankMembership.IsOnLastInput)
						SetNextButtonSkin("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\btn_AcceptBottomButton");
				}
			}
			catch (Exception e){
				TraceFileHelper.Exception(e);
			}
		}

		protected bool IsCulDeSac(){
			return (CurrentState.InputBankMembership != null && m_culDeSacReturnGuid != Guid.Empty);
		}
		/// <summary>
		/// The current answer is saved before jumping. The overload map passes true for the bool
		/// argument. When the return input is not found, the guid is kept, so the page stays in
		/// cul-de-sac mode.
		/// </summary>
		private void ReturnCulDeSac(bool _performNavActions){
			AppendValueToParams();
			int idx = CurrentState.InputBankMembership.FindInputIndex(m_culDeSacReturnGuid);
			if (idx >= 0){
				Dictionary<Type, Object> overloadValues = new Dictionary<Type, Object>();
				overloadValues[typeof(bool)] = (object)true;
				CurrentState.InputBankMembership.GoToCulDeSac(idx, null, overloadValues, Guid.Empty, _performNavActions);
				m_culDeSacReturnGuid = Guid.Empty;
			}
		}
		/// <summary>
		/// Shorthand that always asks the bank to save.
		/// </summary>
		protected void Accept(bool _bForceIncomplete){
			Accept(_bForceIncomplete, true);
		}
		/// <summary>
		/// Nothing happens when validation fails. With a bank, the answer is stored and the bank
		/// quits toward the jump-back target. Without a bank, the output, stamped with time and
		/// position, goes back either to the jump-back page or, in a sequence, forward to the next
		/// page.
		/// </summary>
		public void Accept(bool _bForceIncomplete, bool _bPerformSave){
			if (ValidateEntry()){
				DisableEditing();

				if (CurrentState.InputBankMembership != null){
					AppendValueToParams();
					CurrentState.InputBankMembership.Quit(m_nJumpBackTargetPage, false, _bForceIncomplete, _bPerformSave);
				}
				else if (m_nJumpBackTargetPage != Guid.Empty){
					PageParameterDictionary ppdRequestFinish = FormulateOutputWithTimeAndPos();
					m_ppdJumpBackParams.Append(ppdRequestFinish);
					PageController.Instance.Previous(m_ppdJumpBackParams, m_nJumpBackTargetPage);
				}
				else {
					// Continuing a sequence slides right to the next page with the output;
					// otherwise the output returns to the previous page.
					if (m_bContinueSequence && Sequence != null){
						PageState ps = new PageState();
						ps.AnimationType = typeof(paSlide);
						ps.AnimationConfigurationParams.Add(typeof(paSlide.Direction), paSlide.Direction.RIGHT);
						ps.PageParameters.Append(FormulateOutputWithTimeAndPos());
						PageController.Instance.Next(ps, true);
					}
					else{
						PageController.Instance.Previous(FormulateOutputWithTimeAndPos());
					}
				}
			}
		}
		/// <summary>
		/// Stores a valid answer and commits the bank without leaving the page; this expects a bank
		/// membership.
		/// </summary>
		protected void Commit(){
			if (ValidateEntry()){
				DisableEditing();
				AppendValueToParams();
				CurrentState.InputBankMembership.Commit();
			}
		}
		/// <summary>
		/// Cancel skips validation and does not append the answer. In cul-de-sac mode it returns
		/// without navigation actions. Without a bank it simply goes back; otherwise the bank quits
		/// with the cancel flag set.
		/// </summary>
		protected void Cancel(){
			DisableEditing();

			if (IsCulDeSac())
				ReturnCulDeSac(false);
			else if (CurrentState.InputBankMembership == null)
				PageController.Instance.Previous();
			else
				CurrentState.InputBankMembership.Quit(m_nJumpBackTargetPage, true, false, false);
		}
		/// <summary>
		/// PreventNext stops repeated taps from starting two navigations. It is cleared only when
		/// validation fails so the user can retry. After a successful move it stays set.
		/// </summary>
		protected void Next(){
			if (!PreventNext){
				PreventNext = true;
				DisableEditing();

				if (ValidateEntry()){
					if (IsCulDeSac())
						ReturnCulDeSac(true);
					else{
						if (CurrentState.InputBankMembership == null)
							EnableEditing();
						else{
							AppendValueToParams();
							CurrentState.InputBankMembership.Next(m_nJumpBackTargetPage);
						}
					}
				}
				else{
					PreventNext = false;
					EnableEditing();
				}
			}
		}
		protected override void SetNextButtonSkin(){
			SetNextButtonSkin("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\btn_NextEntry");
		}
		protected override void SetPreviousButtonSkin(){
			SetPreviousButtonSkin("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\btn_PrevEntry");
		}
		/// <summary>
		/// Unlike Cancel, Previous requires a valid entry; an invalid one keeps the user on the
		/// page.
		/// </summary>
		protected void Previous(){
			if (ValidateEntry()){
				DisableEditing();

				if (IsCulDeSac())
					ReturnCulDeSac(false);
				else if (CurrentState.InputBankMembership == null)
					EnableEditing();
				else{
					AppendValueToParams();
					CurrentState.InputBankMembership.Previous(m_nJumpBackTargetPage);
				}
			}
		}
		#endregion

		/// <summary>
		/// Pushes the current answer into the page state so it is present when the page is rebuilt.
		/// </summary>
		protected override void OnSaveInstanceState(Bundle outState){
			base.OnSaveInstanceState(outState);
			AppendValueToParams();
		}

		/// <summary>
		/// Example with double entry on and the initial value 5: entering 5 returns true at once.
		/// Entering 7 stores that output, shows the notice, calls SetForReentry and returns false.
		/// Entering 7 again returns true. Entering 8 resets the mode, shows the re-enter message
		/// and returns false, so the next attempt counts as a new first entry.
		/// </summary>
		protected virtual bool VerifyDoubleEntry(PageParameterDictionary _ppdNewOutput){
			bool bVerified = true;

			if (m_bDoubleEntry && !m_bIsCleared){
				bVerified = false;
				object objNew = _ppdNewOutput.GetInputParameter(m_strFieldName);
				if (m_objValue != null && objNew != null && m_objValue.Equals(objNew))
					return true;

				if (!m_bDoubleEntryModeStarted){
					m_ppdDoubleEntryVerification = _ppdNewOutput;
					m_bDoubleEntryModeStarted = true;
					BiomeMessageDialog.Show((string)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\Validation\\txt_Message"), (string)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\Validation\\txt_Caption"), BiomeMessageDialog.Buttons.Okay, BiomeBaseDialog.Mode.INFORMATION, this);
					SetForReentry();
				}
				else{
					if (VerifyDoubleEntryAnswers(_ppdNewOutput))
						bVerified = true;
					else{
						m_bDoubleEntryModeStarted = false;
						BiomeMessageDialog.Show((string)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\Validation\\txt_Reenter"), (string)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\Validation\\txt_Caption"), BiomeMessageDialog.Buttons.Okay, BiomeMessageDialog.Mode.NOTIFICATION, this);
						SetForReentry();
					}
				}
			}
			return bVerified;
		}
		/// <summary>
		/// Returns true when either output lacks the field key, and false when only one value is
		/// null. Lists of equal length are compared element by element on Value. Lists of different
		/// length fall through to a whole-object ValuesEqual. Any cast failure is logged and counts
		/// as a mismatch.
		/// </summary>
		protected virtual bool VerifyDoubleEntryAnswers(PageParameterDictionary _ppdNewOutput){
			bool bIsSame = true;

			if (m_ppdDoubleEntryVerification.ContainsInputParameter(m_strFieldName) && _ppdNewOutput.ContainsInputParameter(m_strFieldName)){
				object value1 = m_ppdDoubleEntryVerification.GetInputParameter(m_strFieldName);
				object value2 = _ppdNewOutput.GetInputParameter(m_strFieldName);
				if (value1 != null && value2 == null || value1 == null && value2 != null)
					return false;
				try{
					if (value1 != null && value2 != null){
						if (value2 is List<Answer> && ((List<Answer>)value1).Count == ((List<Answer>)value2).Count){
							for (int i = 0; i < ((List<Answer>)value1).Count; i++){
								if (!QuestionAnswerHelper.ValuesEqual(((List<Answer>)value1)[i].Value, ((List<Answer>)value2)[i].Value)){
									bIsSame = false;
									break;
								}
							}
						}
						else if (value2 is Answer){
							if (!QuestionAnswerHelper.ValuesEqual(((Answer)value1).Value, ((Answer)value2).Value))
								bIsSame = false;
						}
						else
							bIsSame = QuestionAnswerHelper.ValuesEqual(value1, value2);
					}
				}
				catch (Exception e){
					TraceFileHelper.Exception(e);
					bIsSame = false;
				}
			}
			return bIsSame;
		}

		/// <summary>
		/// ValidateAnswer returns the violated bound through objBoundValue, and that bound is
		/// formatted into the message. Example: a maximum of 100 with an entry of 120 gives High
		/// and a message quoting 100. A null data type or value, or any other result, counts as
		/// valid.
		/// </summary>
		protected bool ValidateRanges(PageParameterDictionary _ppdNewOutput)
		{
			object objValue = _ppdNewOutput.GetInputParameter(m_strFieldName);
			Object objBoundValue = null;
			bool bValidated = true;

			if (m_bdtType != null && objValue != null){
				switch (QuestionAnswerHelper.ValidateAnswer(m_bdtType.InputMethod, objValue, ref objBoundValue)){
					case AnswerValidationResult.High:
						BiomeMessageDialog.Show(string.Format((string)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\Validation\\txt_MessageMax"), QuestionAnswerHelper.GetAnswerString(m_bdtType, objBoundValue)), (string)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\Validation\\txt_CaptionHigh"), BiomeMessageDialog.Buttons.Okay, BiomeMessageDialog.Mode.NOTIFICATION, this);
						bValidated = false;
						break;
					case AnswerValidationResult.Low:
						BiomeMessageDialog.Show(string.Format((string)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\Validation\\txt_MessageMin"), QuestionAnswerHelper.GetAnswerString(m_bdtType, objBoundValue)), (string)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\Validation\\txt_CaptionLow"), BiomeMessageDialog.Buttons.Okay, BiomeMessageDialog.Mode.NOTIFICATION, this);
						bValidated = false;
						break;
					case AnswerValidationResult.TooManyCharacters:
						BiomeMessageDialog.Show(string.Format((string)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\Validation\\txt_MessageMaxTxtLength"), QuestionAnswerHelper.GetAnswerString(m_bdtType, objBoundValue)), (string)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\Validation\\txt_CaptionMaxTxtLength"), BiomeMessageDialog.Buttons.Okay, BiomeMessageDialog.Mode.NOTIFICATION, this);
						bValidated = false;
						break;
					case AnswerValidationResult.TooFewCharacters:
						BiomeMessageDialog.Show(string.Format((string)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\Validation\\txt_MessageMinTxtLength"), QuestionAnswerHelper.GetAnswerString(m_bdtType, objBoundValue)), (string)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\Validation\\txt_CaptionMinTxtLength"), BiomeMessageDialog.Buttons.Okay, BiomeMessageDialog.Mode.NOTIFICATION, this);
						bValidated = false;
						break;
				}
			}

			return bValidated;
		}
		/// <summary>
		/// A null output fails without a message, and an empty output passes with no checks.
		/// Because of the &amp;&amp; order, an out-of-range value never starts double entry mode.
		/// An exception, for example one thrown while FormulateOutput reads a control, shows the
		/// invalid-format dialog and returns false.
		/// </summary>
		protected bool ValidateEntry()
		{
			try
			{
				PageParameterDictionary ppdNewOutput = FormulateOutput();
				if (ppdNewOutput != null)
				{
					if (ppdNewOutput.Count == 0 || (ValidateRanges(ppdNewOutput) && VerifyDoubleEntry(ppdNewOutput)))
						return true;
				}
			}
			catch
			{
				BiomeMessageDialog.Show((string)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\Validation\\txt_MessageInvalidInput"), (string)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\Validation\\txt_CaptionInvalidFormat"), BiomeMessageDialog.Buttons.Okay, BiomeMessageDialog.Mode.ERROR, this);
			}

			return false;
		}

		protected virtual void AppendValueToParams()
		{
			// Only an output that contains the field key updates the bank parameters, the stored
			// value, the unit and the Answered flag. A null value marks the input unanswered.
			PageParameterDictionary ppdOutput = FormulateOutputWithTimeAndPos();

			if (ppdOutput.ContainsInputParameter(m_strFieldName)){
				CurrentState.InputBankMembership.InputParams.Append(ppdOutput);

				CurrentState.PageParameters["USER_INPUT_VALUE"] = ppdOutput.GetInputParameter(m_strFieldName);
				if (ppdOutput.ContainsInputParameter(m_strFieldName + "USER_INPUT_UNIT_OF_MEASURE"))
					CurrentState.PageParameters["USER_INPUT_UNIT_OF_MEASURE"] = ppdOutput.GetInputParameter(m_strFieldName + "USER_INPUT_UNIT_OF_MEASURE");

				if (CurrentState.PageParameters["USER_INPUT_VALUE"] != null)
					CurrentState.InputBankMembership.CurrentInput.Answered = true;
				else
					CurrentState.InputBankMembership.CurrentInput.Answered = false;
			}
			// The question is rebuilt from the output even when the field key is missing.
			if (CurrentState != null && CurrentState.InputBankMembership != null)
				CurrentState.InputBankMembership.CurrentInput.Question = plDocument.ConvertParamsToQuestion(ppdOutput, this.m_aqtQuestionType.Guid, Document);
		}
		/// <summary>
		/// Keys are the field name plus a suffix; for the field "Weight" they are
		/// "WeightUSER_INPUT_GEO_POS" and "WeightUSER_INPUT_DATE_TIME". The time is UTC.
		/// </summary>
		private PageParameterDictionary FormulateOutputWithTimeAndPos()
		{
			PageParameterDictionary ppdOutput = FormulateOutput();
			ppdOutput.Add(m_strFieldName + "USER_INPUT_GEO_POS", plCore.GetGeoPosition());
			ppdOutput.Add(m_strFieldName + "USER_INPUT_DATE_TIME", DateTime.UtcNow);
			return ppdOutput;
		}
		/// <summary>
		/// Must return the answer keyed by m_strFieldName; it may throw on bad input, which
		/// ValidateEntry reports.
		/// </summary>
		protected abstract PageParameterDictionary FormulateOutput();
		/// <summary>
		/// Called after a double entry prompt so the user can enter the value again.
		/// </summary>
		protected abstract void SetForReentry();
		/// <summary>
		/// When the file is not yet stored, the blob is loaded through the overload with the extra
		/// flags true and false; otherwise the shorter overload is used.
		/// </summary>
		protected bool CheckBlob(BlobManager _bm, BlobPointer _bp, ImageStoreFileType _imageType, MediaReferenceType _refType)
		{
			if (!_bm.FileExsits(_bp, _imageType))
				return _bm.LoadBlob(_bp, _imageType, _refType, true, false);
			return _bm.LoadBlob(_bp, _imageType, _refType);
		}
		protected Bitmap LoadDefaultImage(string _path)
		{
			// The skin component at the path must be a Bitmap, or the cast throws.
			return (Bitmap)LoadComponent(_path);
		}
		/// <summary>
		/// The current answer is saved before the bank moves to the row.
		/// </summary>
		public void GoToQuestion(int _nRowIndex)
		{
			AppendValueToParams();
			CurrentState.InputBankMembership.GoTo(_nRowIndex);
		}
		/// <summary>
		/// The current answer is always saved. When the target input is found, editing is locked
		/// and PreventNext is set before the jump; otherwise nothing else happens.
		/// </summary>
		public void GoToQuestion(Guid _questionTypeGuid, Guid _culDeSacReturnGuid, bool _performControlleraNav){
			AppendValueToParams();
			int idx = CurrentState.InputBankMembership.FindInputIndex(_questionTypeGuid);
			if (idx >= 0){
				PreventNext = true;
				DisableEditing();
				CurrentState.InputBankMembership.GoToCulDeSac(idx, _culDeSacReturnGuid, _performControlleraNav);
			}
		}
		/// <summary>
		/// The header is refilled after the base reloads skin components.
		/// </summary>
		protected override void LoadSkinComponents(){
			base.LoadSkinComponents();
			PopulateHeader();
		}
		public void GoToQuestion(Guid _questionTypeGuid, Guid _culDeSacReturnGuid){
			GoToQuestion(_questionTypeGuid, _culDeSacReturnGuid, true);
		}
		/// <summary>
		/// The page name is taken from the header's top text after it is set. A required question
		/// type makes the header red; a missing type leaves it gray.
		/// </summary>
		protected virtual void PopulateHeader(){
			SetTopHeaderText(m_strFieldLongDesc);
			SetLowerHeaderText(m_strFieldDesc);

			this.PageName = m_pageHeader.TextTop;

			if (m_aqtQuestionType != null && m_aqtQuestionType.Required)
				SetHeaderColor(PageHeader.Mode.RED);
			else
				SetHeaderColor(PageHeader.Mode.GRAY);
		}
		/// <summary>
		/// The question jump button is the default button for this page.
		/// </summary>
		protected override string GetLastUsedDefaultButtonName()
		{
			return "PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\btn_QuestionJump";
		}
		#region PageHeaderOnPress
        /// <summary>
        /// Commits the answer first so it is not lost when the reference media page opens.
        /// </summary>
        protected void PageHeaderOnPress(object sender, EventArgs e)
		{
			if (m_bSupportRefMedia){
				Commit();
				ShowRefMedia();
			}
		}
		#endregion

		#region ShowRefMedia
		/// <summary>
		/// The media dictionary is passed only when it has entries. The media page slides in from
		/// the right.
		/// </summary>
		public override void ShowRefMedia(){
			if (m_bSupportRefMedia){
				base.ShowRefMedia();
				PageState psNext = new PageState();
				psNext.PageType = typeof(pRefMedia);
				if (m_dicRefMedia.Count > 0)
					psNext.PageParameters.Add("USER_INPUT_REF_MEDIA", m_dicRefMedia);
				psNext.AnimationType = typeof(paSlide);
				psNext.AnimationConfigurationParams.Add(typeof(paSlide.Direction), paSlide.Direction.RIGHT);
				PageController.Instance.Next(psNext);
			}
		}
		#endregion

		/// <summary>
		/// Empty hooks; subclasses lock and unlock their controls here around navigation and
		/// validation.
		/// </summary>
		protected virtual void DisableEditing(){}
		protected virtual void EnableEditing(){}
	}
}
