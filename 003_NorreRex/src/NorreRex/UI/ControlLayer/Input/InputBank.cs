/*
 * Keeps an ordered list of InputNav rows, one per viewable question that the DocumentController
 * reports, and an index naming the current row. Next, Previous, GoTo and GoToCulDeSac each run
 * AdjustBankByDocController on a BiomeBackgroundWorker. That handler commits the current question
 * to the controller and rebuilds the list. The matching completion handler then first lets the
 * controller take a conditional jump. If it does not, the handler moves the index, builds a new
 * page state and nav sequence through the supplied delegate, and hands them to
 * PageController.Replace. Quit commits and ends entry through the completion, cancel or jump-back
 * route, then disposes the bank and with it the DocumentController.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Android.App;
using System.Linq;
using NorreRex.Application;
using NorreRex.Controllers;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Pages.Animations;
using NorreRex.UI.Constants;
using NorreRex.UI.InterfaceLayer.Dialogs;

namespace NorreRex.UI.ControlLayer.Input
{
	/// <summary>
	/// The bank takes ownership of the DocumentController it receives. It subscribes to
	/// OnProgressionQuestionRemove in the constructor, unsubscribes in Quit, and disposes the
	/// controller in Dispose, so the caller must not use the controller after Quit.
	/// </summary>
	public class InputBank : IDisposable
	{
		/// <summary>
		/// GenerateNextPageStateAndSequence calls this with _bPersist and _bTreatSPLLikeMPL both
		/// false. The delegate must assign a non-null page state, because the caller writes
		/// InputBankMembership on it straight afterwards.
		/// </summary>
		public delegate void GenerateInputPageAndSequence(QuestionType _aqtQuestionType, Question _aqQuestion, DocumentController _docCtrl, bool _bPersist,
		                                                  ref PageState _psState, ref NavSequenceBase _nsSequence, bool _bTreatSPLLikeMPL, bool _bRapid);
		/// <summary>
		/// Quit invokes this when there is no jump-back target and the document was not cancelled.
		/// </summary>
		public delegate void InputBankComplete(DocumentController _docController, bool _bRapid, bool _bPerformSave) ;
		/// <summary>
		/// Quit invokes this on cancel with no jump-back target, and CompletePrevious invokes it
		/// when stepping back past the first row.
		/// </summary>
		public delegate void CancelDataEntry(PageParameterDictionary _pageParameterDictionary, Guid _jumpBackGuid) ;

		/// <summary>
		/// Returning true means the controller handled the move itself, and the bank then leaves
		/// its index alone. A navType of "LeaveDocument" on a performed forward move makes the bank
		/// dispose itself.
		/// </summary>
		public delegate bool DocControllerNavDelegate(DocumentController _docController, bool _performNav, out string _navType);

		#region " Variables & Properties "
		private Dictionary<Guid, DocumentFlowEntity> questionTypeGuids;
		/// <summary>
		/// Order follows CalculateSortedViewableQuestions. SetupNav rebuilds the list and
		/// QuestionRemoved trims it.
		/// </summary>
		List<InputNav> m_lInputs;
		public List<InputNav> Inputs { get { return m_lInputs; } }

		PageParameterDictionary m_ppdInputParams;
		public PageParameterDictionary InputParams { get { return m_ppdInputParams; } }

		/// <summary>
		/// Starts at 0 and is set by SetupNav to the row matching the requested question type.
		/// </summary>
		int m_nCurrentInputIndex;
		public int CurrentInputIndex { get { return m_nCurrentInputIndex; } }

		/// <summary>
		/// Indexes the list directly, so it throws when the list is empty.
		/// </summary>
		public InputNav CurrentInput { get { return m_lInputs[m_nCurrentInputIndex]; } }

		/// <summary>
		/// Wraps around: with three rows and index 0 this returns row 2.
		/// </summary>
		public InputNav PrevInput
		{
			get
			{
				if (m_nCurrentInputIndex == 0)
				{
					return m_lInputs.Last();
				}
				return m_lInputs[m_nCurrentInputIndex - 1];
			}
		}

		/// <summary>
		/// True when every earlier row has SkipInNextEntryMode set. For example, at index 2 with
		/// rows 0 and 1 both skipped, the result is true. This matches the point at which
		/// CompletePrevious runs out of rows.
		/// </summary>
		public bool IsOnFirstInput
		{
			get
			{
				bool isFirst = true;
				// flip the condition so it becomes true if no questions to back through allow the task to exit
				if (m_nCurrentInputIndex > 0)
				{
					for (int i = m_nCurrentInputIndex - 1; i >= 0; i--)
					{
						if (!m_lInputs[i].QuestionType.SkipInNextEntryMode)
						{
							isFirst = false;
							break;
						}
					}
				}
				return isFirst;
			}
		}

		/// <summary>
		/// True when every later row is skipped, which matches the point at which CompleteNext runs
		/// past the end and quits.
		/// </summary>
		public bool IsOnLastInput
		{
			get
			{
				bool isLast = true;
				// flip the condition so its true if no questions are left to be shown.
				if (m_nCurrentInputIndex < m_lInputs.Count - 1)
				{
					for (int i = m_nCurrentInputIndex + 1; i < m_lInputs.Count; i++)
					{
						if (!m_lInputs[i].QuestionType.SkipInNextEntryMode)
						{
							isLast = false;
							break;
						}
					}
				}
				return isLast;
			}
		}

		/// <summary>
		/// Wraps around to the first row when the current row is the last one.
		/// </summary>
		public InputNav NextInput
		{
			get
			{
				if (m_nCurrentInputIndex == m_lInputs.Count - 1)
				{
					return m_lInputs.First();
				}
				return m_lInputs[m_nCurrentInputIndex + 1];
			}
		}

		/// <summary>
		/// Set to null by Dispose after being disposed.
		/// </summary>
		private DocumentController m_docCtrl;
		public DocumentController DocController { get { return m_docCtrl; } }

		IDocument m_doc;
		IDocumentType m_docType;

		public PageParameterDictionary ContextInfo
		{ get; set; }

		/// <summary>
		/// Makes a second Dispose call a no-op.
		/// </summary>
		private bool m_bDisposed;

		/// <summary>
		/// Passed on to page generation and to the completion callback.
		/// </summary>
		private bool m_bRapid;

		/// <summary>
		/// Both fields are replaced on every move by GenerateNextPageStateAndSequence and cleared
		/// by Dispose.
		/// </summary>
		private NavSequenceBase m_curNavSequence;
		private PageState m_curPageState;
		private GenerateInputPageAndSequence m_GenerateInputPageAndSequenceProc;
		private DocControllerNavDelegate m_performDocControllerNav;
		private InputBankComplete m_InputBankCompleteProc;
		private CancelDataEntry m_CancelDataEntryProc;

		#endregion

		#region " Constructor(s) "
		/// <summary>
		/// Keeps callers from creating a bank without its controller and callbacks.
		/// </summary>
		private InputBank() { }

		/// <summary>
		/// m_doc and m_docType are assigned before SetupNav because SetupNav may call Update with
		/// them.
		/// </summary>
		public InputBank(DocumentController _docCtrl,
		                 Guid _nCurrentRow,
		                 PageState _psCurrent,
		                 NavSequenceBase _nsCurrent,
		                 GenerateInputPageAndSequence _GenerateInputPageAndSequenceProc,
		                 InputBankComplete _inputBankComplete,
		                 CancelDataEntry _cancelDataEntry,
		                 DocControllerNavDelegate _performDocControllerNav,
		                 PageParameterDictionary _ppdContextInfo,
		                 bool _bRapid
		    )
		{

			m_docCtrl = _docCtrl;
			m_docCtrl.OnProgressionQuestionRemove += QuestionRemoved;
			m_CancelDataEntryProc = _cancelDataEntry;
			m_GenerateInputPageAndSequenceProc = _GenerateInputPageAndSequenceProc;
			m_InputBankCompleteProc = _inputBankComplete;
			m_lInputs = new List<InputNav>();
			m_ppdInputParams = new PageParameterDictionary();
			m_performDocControllerNav = _performDocControllerNav;
			m_doc = m_docCtrl.Document;
			m_docType = m_docCtrl.DocumentType;
			this.m_bRapid = _bRapid;
			this.ContextInfo = _ppdContextInfo;

			// Runs last because it needs the controller, document and list set above.
			SetupNav(_nCurrentRow
			         , _psCurrent
			         , _nsCurrent);
		}
		#endregion

		/// <summary>
		/// Rebuilds m_lInputs from the controller's sorted viewable questions. It reuses the
		/// existing InputNav whose question type matches, so each row's NavParams carry over. If
		/// _nCurrentRow matches no viewable question type, the current index stays 0.
		/// </summary>
		private void SetupNav(Guid _nCurrentRow, PageState _psCurrent, NavSequenceBase _nsCurrent)
		{
			// Allow passed items to be set even if empty

			if (m_docCtrl.ViewableQuestions == null)
			{
				// Viewable questions are computed once, with a null question, when the controller
				// has none yet.
				m_docCtrl.Update(m_doc, m_docType, null);
			}

			m_curPageState = _psCurrent;
			m_curNavSequence = _nsCurrent;
			m_nCurrentInputIndex = 0;
			int inputIndex = 0;
			// Takes a copy of the old rows before Clear, so they can still be found and reused.
			var currentInputs = new List<InputNav>(m_lInputs);
			m_lInputs.Clear();

			var sortedViewableQuestions = m_docCtrl.CalculateSortedViewableQuestions();

			// For each question we calculate above, if it is viewable, then add it to our task navigation bar.
			for (int i = 0; i < sortedViewableQuestions.Count; i++)
			{
				Question q = sortedViewableQuestions[i];
				QuestionType qt = m_docCtrl.ViewableQuestionTypes[q.QuestionTypeGuid]; 

				InputNav nav = FindNavByQuestionType(qt.Guid, currentInputs);

				// if this question type is the item we were told to set as current, set it as current
				if (qt.Guid == _nCurrentRow)
				{
					// i equals the new row's position because every iteration appends exactly one
					// row at the end.
					m_nCurrentInputIndex = i;

					if (nav == null)
					{
						nav = new InputNav();
					}
					m_lInputs.Add(nav);
					nav.Question = q;
					nav.QuestionType = qt;
					nav.Number = q.QuestionNumber;
					// On this branch a row with a default answer is left unanswered. AddToNavList,
					// used for every other row, counts a default as answered.
					if (QuestionHelper.HasDefaultAnswer(q))
					{
						nav.HasDefault = true;
					}

					if (!nav.HasDefault && QuestionHelper.HasAnswer(q))
					{
						nav.Answered = true;
					}
					else
					{
						nav.Answered = false;
					}
					nav.Required = qt.Required;

				}
				else
				{
					// if there is no question type row in the task area, create it and set its state to undone
					AddToNavList(ref nav, qt, q);
				}

				// Matches the row's position in the list; for example, the third question gets
				// RowIndex 2.
				m_lInputs.Last().RowIndex = inputIndex;
				inputIndex++;
			}
		}

		InputNav FindNavByQuestionType(Guid _nQuestionTypeGuid)
		{
			return FindNavByQuestionType(_nQuestionTypeGuid, m_lInputs);
		}

		/// <summary>
		/// Returns the first row with a matching question type, or null when none matches. Rows
		/// without a QuestionType are passed over.
		/// </summary>
		InputNav FindNavByQuestionType(Guid _nQuestionTypeGuid, List<InputNav> _navs)
		{
			foreach (InputNav nav in _navs)
			{
				if (nav.QuestionType != null && nav.QuestionType.Guid == _nQuestionTypeGuid)
				{
					return nav;
				}
			}
			return null;
		}

		/// <summary>
		/// Builds a fresh page state and nav sequence for CurrentInput, so m_nCurrentInputIndex
		/// must already point at the target row. The jump-back page guid and parameters are copied
		/// from the previous page state, so the exit target set when entry began survives each
		/// move.
		/// </summary>
		private void GenerateNextPageStateAndSequence()
		{
			PageState psOldState = m_curPageState;

			// Cleared first so the delegate receives null refs and builds new objects.
			m_curPageState = null;
			m_curNavSequence = null;
			m_GenerateInputPageAndSequenceProc(CurrentInput.QuestionType, CurrentInput.Question, m_docCtrl, false, ref m_curPageState, ref m_curNavSequence, false, m_bRapid);
			m_curPageState.InputBankMembership = this;

			if (psOldState != null)
			{
				if (psOldState.PageParameters.ContainsKey("USER_INPUT_JUMP_BACK_PAGE_GUID"))
				{
					m_curPageState.PageParameters.Add("USER_INPUT_JUMP_BACK_PAGE_GUID", psOldState.PageParameters["USER_INPUT_JUMP_BACK_PAGE_GUID"]);
				}
				if (psOldState.PageParameters.ContainsKey("USER_INPUT_JUMP_BACK_PAGE_PARAMS"))
				{
					m_curPageState.PageParameters.Add("USER_INPUT_JUMP_BACK_PAGE_PARAMS", psOldState.PageParameters["USER_INPUT_JUMP_BACK_PAGE_PARAMS"]);
				}
			}
		}

		#region " Event Handlers "
		public event EventHandler ConfirmIncomplete;

		/// <summary>
		/// Quits without cancelling, without forcing Incomplete, and with saving.
		/// </summary>
		public void Quit(Guid _nJumpBackTargetGuid)
		{
			Quit(_nJumpBackTargetGuid, false, false, true);
		}

		/// <summary>
		/// Commits the current question unless cancelled. A PARAM_DOC_TYPE document that is still
		/// incomplete stops here. Otherwise entry ends through the cancel callback, the completion
		/// callback or PageController.Previous, and the bank is then disposed.
		/// </summary>
		public void Quit(Guid _nJumpBackTargetGuid, bool _bCancelDoc, bool _forceIncomplete, bool _bPerformSave)
		{
			// stop the increment save while doing the FINAL save.
			// this must be false, otherwise CalculateSortedViewableQuestions will not be able to 'increment'
			// move stack will end up being completely wrong...
			bool orig = m_docCtrl.EnableIncrementalSave;
			// The previous flag is restored straight after the Update.
			m_docCtrl.EnableIncrementalSave = false;

			// Don't decrement the doc controller if we cancelled
			if (_bCancelDoc == false)
			{
				// A cancelled document skips this, so the current answers are not committed.
				m_docCtrl.Update(m_doc, m_docType, m_lInputs[m_nCurrentInputIndex].Question);
			}
			// Put the doc ctrl back
			m_docCtrl.EnableIncrementalSave = orig;

			if (_forceIncomplete)
			{
				m_doc.Status = NorreRex.Objects.Constants.Status.Incomplete;
			}

			// Returns before unsubscribing or disposing, so the bank stays live and the user stays
			// on the page after the dialog.
			if (!_bCancelDoc && !_forceIncomplete && m_doc.Status == NorreRex.Objects.Constants.Status.Incomplete)
			{
				if (((AbstractDocumentType)m_docType).BonIdentifier == "PARAM_DOC_TYPE")
				{
					BiomeMessageDialog.Show("Please enter all required (red) report parameters.",
											"Required Parameters",
											BiomeMessageDialog.Buttons.OK,
											PageController.Instance.CurrentPage);
					return;
				}
			}

			PreQuitLogic();

			// Unsubscribed here so removals after the bank ends no longer reach QuestionRemoved.
			m_docCtrl.OnProgressionQuestionRemove -= QuestionRemoved;
			if (m_curPageState != null)
			{
				m_curPageState.AnimationType = typeof(paExplode);
			}
			// Guid.Empty means there is no page to jump back to, so one of the callbacks decides
			// what follows. When the cancel callback runs, the method returns here before Dispose.
			if (_nJumpBackTargetGuid == Guid.Empty)
			{
				if (_bCancelDoc)
				{
					if (m_CancelDataEntryProc != null)
					{
						m_CancelDataEntryProc(m_ppdInputParams, _nJumpBackTargetGuid);
						return;
					}
				}
				else
				{
					if (m_InputBankCompleteProc != null)
					{
						m_InputBankCompleteProc(m_docCtrl, m_bRapid, _bPerformSave);
					}
				}

			}
			else
			{
				// The flag is true unless the document was cancelled, and goes with the parameters
				// handed to the jump-back page.
				m_ppdInputParams.Add("DOCUMENT_CHANGED_FLAG", !_bCancelDoc);
				PageController.Instance.Previous(m_ppdInputParams, _nJumpBackTargetGuid);
			}
			Dispose();
		}

		#endregion

		/// <summary>
		/// Pushes the current question to the controller without moving or rebuilding the list.
		/// </summary>
		public void Commit()
		{
			m_docCtrl.Update(m_doc, m_docType, m_lInputs[m_nCurrentInputIndex].Question);
		}

		/// <summary>
		/// hasNavSequence is recorded before the worker starts because the move replaces
		/// m_curNavSequence. The array passes unchanged through AdjustBankByDocController to
		/// CompleteNext via e.Result.
		/// </summary>
		public void Next(Guid _nJumpBackTarget)
		{
			bool hasNavSequence = false;
			if (m_curNavSequence != null)
			{
				hasNavSequence = true;
			}

			BiomeBackgroundWorker nextBGW = new BiomeBackgroundWorker(PageController.Instance.CurrentPage);
			nextBGW.DoWork +=
				new DoWorkEventHandler(AdjustBankByDocController);

			nextBGW.RunWorkerCompleted +=
				new RunWorkerCompletedEventHandler(CompleteNext);

			nextBGW.RunWorkerAsync(new object[] { hasNavSequence, _nJumpBackTarget});
		}

		/// <summary>
		/// Returns false when the last controller process failed, so the caller behaves as if no
		/// conditional jump happened.
		/// </summary>
		private bool PerformDocControllerNav(bool _performNav)
		{
			// Catch failed save of data
			if (m_docCtrl.LastProcessResult.Exception)
			{
				return false;
			}

			string navType = null;
			bool bConditionalJump = m_performDocControllerNav(m_docCtrl, _performNav, out navType);

			// The only time we dispose is on forward movement
			if (bConditionalJump && _performNav && navType != null && navType.Equals("LeaveDocument"))
			{
				Dispose();
			}
			return bConditionalJump;
		}

		/// <summary>
		/// Runs after AdjustBankByDocController and moves to the next row that is not skipped,
		/// unless the controller jumps or the rows run out.
		/// </summary>
		void CompleteNext(object sender, RunWorkerCompletedEventArgs e)
		{
			try
			{
				//If there was an exception - bale out.
				if (m_docCtrl.LastProcessResult.Exception)
				{
					return;
				}

				// Set back to false so the new page can accept Next again.
				PageController.Instance.CurrentPage.PreventNext = false;
				
				object[] args = e.Result as object[];
				bool hasNavSequence = (bool)args[0];
				Guid jumpTarget = (Guid)args[1];

				// A conditional jump from the controller takes priority over the bank's own
				// sequential move.
				bool bConditionalJump = PerformDocControllerNav(true);
				if (!bConditionalJump)
				{
					// #151 add some additional code to detect when no more pages for the next direction so 
					// that the page controller can tell the user they have reach the last page instead of crashing
					int oldInputIndex = m_nCurrentInputIndex;
					// Skips rows marked SkipInNextEntryMode. For rows [A, B skipped, C] at index
					// 0, the index goes to 1, then 2, and stops on C. Running past the end
					// restores the old index and quits with the jump target.
					do
					{
						// increment to get the next input
						m_nCurrentInputIndex++;
						if (m_nCurrentInputIndex >= m_lInputs.Count)
						{
							// move to next prompt which will take us to the result page and the proper inputbank.
							m_nCurrentInputIndex = oldInputIndex;
							Quit(jumpTarget);
							return;
						}
					}
					while (CurrentInput.QuestionType.SkipInNextEntryMode);

					// The old sequence is reset before it is replaced.
					if (m_curNavSequence != null)
					{
						m_curNavSequence.Reset();
					}

					GenerateNextPageStateAndSequence();

					m_curPageState.AnimationType = typeof(paSlide);
					m_curPageState.AnimationConfigurationParams[typeof(paSlide.Direction)] = paSlide.Direction.Up;

					// An ordinary move leaves any cul-de-sac, so the document's cul-de-sac marker
					// is cleared.
					m_doc.CurrentCulDeSacQuestionTypeGuid = null;
					PageController.Instance.Replace(hasNavSequence,
													m_curPageState,
													m_curNavSequence);

					PageController.Instance.Direction = PageControllerDirection.Forward;
				}
			}
			catch (Exception ex)
			{
				// Errors are logged and the loading dialog is hidden; the index may already have
				// moved.
				TraceFileHelper.Exception("Inputbank CompleteNext " + ex);
				NormelorLoadingDialog.Hide();
				TraceFileHelper.Exception("Error trying to complete action.");
				TraceFileHelper.Exception(ex);
			}
		}

		/// <summary>
		/// Shared DoWork step for all four moves. It copies the argument to e.Result so the
		/// completion handler gets it, commits the current question, and rebuilds the list with the
		/// current question type kept current. If that type is no longer viewable, SetupNav leaves
		/// the index at 0.
		/// </summary>
		void AdjustBankByDocController(object sender, DoWorkEventArgs e)
		{
			e.Result = e.Argument;

			// Re-create this input bank with all of our new goodness.
			InputNav nav = m_lInputs[m_nCurrentInputIndex];
			m_docCtrl.Update(m_doc, m_docType, nav.Question);

			SetupNav(nav.QuestionType.Guid, m_curPageState, m_curNavSequence);
		}

		/// <summary>
		/// Mirrors Next, but completes in CompletePrevious.
		/// </summary>
		public void Previous(Guid _nJumpBackTarget)
		{
			bool hasNavSequence = false;
			if (m_curNavSequence != null)
			{
				hasNavSequence = true;
			}

			BiomeBackgroundWorker prevBGW = new BiomeBackgroundWorker(PageController.Instance.CurrentPage);
			prevBGW.DoWork +=
				new DoWorkEventHandler(AdjustBankByDocController);

			prevBGW.RunWorkerCompleted +=
				new RunWorkerCompletedEventHandler(CompletePrevious);

			prevBGW.RunWorkerAsync(new object[] { hasNavSequence, _nJumpBackTarget });
		}

		void CompletePrevious(object sender, RunWorkerCompletedEventArgs e)
		{
			try
			{
				//If there was an exception - bale out.
				if (m_docCtrl.LastProcessResult.Exception)
				{
					return;
				}

				object[] args = e.Result as object[];
				bool hasNavSequence = (bool)args[0];
				Guid jumpTarget = (Guid)args[1];

				// The controller is asked with the perform flag false, so this path never disposes
				// the bank.
				bool bConditionalJump = PerformDocControllerNav(false);
				if (!bConditionalJump)
				{
					// #151 add some additional code to detect when no more pages for the next direction so 
					// that the page controller can tell the user they have reach the last page instead of crashing
					do
					{
						// decrement to get the previous input
						m_nCurrentInputIndex--;
						// Past the first row the index is set back to 0 and data entry is
						// cancelled with the jump target. The bank itself is not disposed here.
						if (m_nCurrentInputIndex < 0)
						{
							// incrementing the current input index here, will leave it at zero and let us
							// release the loading dialog.
							m_nCurrentInputIndex++;
							m_CancelDataEntryProc(m_ppdInputParams, jumpTarget);
							return;
						}
					}
					while (CurrentInput.QuestionType.SkipInNextEntryMode);

					if (m_curNavSequence != null)
					{
						m_curNavSequence.Reset();
					}

					GenerateNextPageStateAndSequence();

					m_curPageState.AnimationType = typeof(paSlide);
					m_curPageState.AnimationConfigurationParams[typeof(paSlide.Direction)] = paSlide.Direction.Down;

					m_doc.CurrentCulDeSacQuestionTypeGuid = null;
					PageController.Instance.Replace(hasNavSequence,
						m_curPageState,
						m_curNavSequence);
					PageController.Instance.Direction = PageControllerDirection.Backward;
				}

			}
			catch (Exception ex)
			{
				TraceFileHelper.Exception("Inputbank CompletePrevious" + ex);
				NormelorLoadingDialog.Hide();
				TraceFileHelper.Exception("Error trying to complete action.");
				TraceFileHelper.Exception(ex);
			}
		}

		/// <summary>
		/// Ignores out-of-range indexes and the current index. The target's Number is captured
		/// because the rebuild can shift positions, and CompleteGoTo relocates the row by that
		/// number.
		/// </summary>
		public void GoTo(int _nInputIndex)
		{
			if (_nInputIndex < 0 || _nInputIndex >= m_lInputs.Count || _nInputIndex == m_nCurrentInputIndex)
			{
				return;
			}

			bool hasNavSequence = false;
			if (m_curNavSequence != null)
			{
				hasNavSequence = true;
			}

			string str_inputNumber = m_lInputs[_nInputIndex].Number.ToString();

			BiomeBackgroundWorker gotoBGW = new BiomeBackgroundWorker(PageController.Instance.CurrentPage);
			gotoBGW.DoWork +=
				new DoWorkEventHandler(AdjustBankByDocController);

			gotoBGW.RunWorkerCompleted +=
				new RunWorkerCompletedEventHandler(CompleteGoTo);

			// Array order [hasNavSequence, index, number string] is what CompleteGoTo reads.
			gotoBGW.RunWorkerAsync(new object[] { hasNavSequence, _nInputIndex, str_inputNumber });
		}

		void CompleteGoTo(object sender, RunWorkerCompletedEventArgs e)
		{
			try
			{
				//If there was an exception - bale out.
				if (m_docCtrl.LastProcessResult.Exception)
				{
					return;
				}

				object[] args = e.Result as object[];
				bool hasNavSequence = (bool)args[0];
				int nInputIndex = (int)args[1];
				string str_inputNumber = (string)args[2];

				// Relocates to the first row with the same Number and returns silently if none is
				// left. For example, if the target was index 4 numbered "5" and the rebuild
				// removed an earlier row, "5" is now found at index 3.
				if (!AdjustTargetInputToNumberString(ref nInputIndex, str_inputNumber, Guid.Empty, false))
				{
					return;
				}

				paSlide.Direction direction;
				// The slide direction comes from comparing the relocated target with the current
				// index after the rebuild.
				if (nInputIndex < m_nCurrentInputIndex)
				{
					direction = paSlide.Direction.Down;
				}
				else
				{
					direction = paSlide.Direction.Up;
				}
				m_nCurrentInputIndex = nInputIndex;
				GenerateNextPageStateAndSequence();

				m_curPageState.AnimationConfigurationParams[typeof(paSlide.Direction)] = direction;
				m_curPageState.AnimationType = typeof(paSlide);

				m_doc.CurrentCulDeSacQuestionTypeGuid = null;
				PageController.Instance.Replace(hasNavSequence,
												m_curPageState,
												m_curNavSequence);
				NormelorLoadingDialog.Hide();
			}
			catch (Exception ex)
			{
				TraceFileHelper.Exception("InputBank GoTo " + ex);
				NormelorLoadingDialog.Hide();
				TraceFileHelper.Exception("Error trying to complete action.");
				TraceFileHelper.Exception(ex);
			}
		}

		/// <summary>
		/// Adjust target input matches number string
		/// </summary>
		/// <param name="_nTargetIndex">Target index adjusted to approach saught result by the str_inputNumber or QuestionType guid</param>
		/// <param name="_strTargetNumber">m_lImputs number string to match.</param>
		/// <param name="_returnGuid">Question type guid to return to, or Guid.Empty.</param>
		/// <param name="_performNav">Whether a navigation is being performed.</param>
		bool AdjustTargetInputToNumberString(ref int _nTargetIndex, string _strTargetNumber, Guid _returnGuid, bool _performNav)
		{
			// Because culdesaccs can place items that aren't the closest for standard nav
			//   we have to press on until we pass the cds that the cud is bound to.
			//   OR the return question type is the one we are looking for.
			for (int i = 0; i < this.m_lInputs.Count; i++)
			{
				// When not navigating, or when no return guid is given, the first row whose Number
				// matches wins. Otherwise number matches are passed over, and only the row whose
				// question type equals _returnGuid is chosen. _nTargetIndex is left unchanged when
				// the method returns false.
				if (m_lInputs[i].Number.ToString() == _strTargetNumber)
				{
					if (!_performNav || _returnGuid == Guid.Empty)
					{
						_nTargetIndex = i;
						return true;
					}
				}
				
				if (_returnGuid != Guid.Empty && _performNav && m_lInputs[i].QuestionType.Guid == _returnGuid)
				{
					_nTargetIndex = i;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Appends at the end; both branches pass m_lInputs.Count, which is 0 for an empty list.
		/// </summary>
		public void AddToNavList(ref InputNav _newNav, QuestionType _aqtQuestionType, Question _aqQuestion)
		{
			if (m_lInputs.Count > 0)
			{
				AddToNavList(ref _newNav, _aqtQuestionType, _aqQuestion, m_lInputs.Count);
				return;
			}
			AddToNavList(ref _newNav, _aqtQuestionType, _aqQuestion, 0);
		}

		/// <summary>
		/// Creates the row when _newNav is null and hands it back through the ref. Here a default
		/// answer counts as answered.
		/// </summary>
		public void AddToNavList(ref InputNav _newNav, QuestionType _aqtQuestionType, Question _aqQuestion, int _nListIndex)
		{
			if (_newNav == null)
			{
				_newNav = new InputNav();
			}
			m_lInputs.Insert(_nListIndex, _newNav);
			_newNav.Question = _aqQuestion;
			_newNav.QuestionType = _aqtQuestionType;
			_newNav.Number = _aqQuestion.QuestionNumber;
			if (QuestionHelper.HasDefaultAnswer(_aqQuestion))
			{
				_newNav.HasDefault = true;
			}

			if (_newNav.HasDefault || QuestionHelper.HasAnswer(_aqQuestion))
			{
				_newNav.Answered = true;
			}
			else
			{
				_newNav.Answered = false;
			}
			_newNav.Required = _aqtQuestionType.Required;
		}

		/// <summary>
		/// Uses no animation type and an empty animation configuration.
		/// </summary>
		public void GoToCulDeSac(int _nInputIndex, Guid _culDeSacReturnGuid, bool _performControllerNav)
		{
			Dictionary<Type, object> dict = new Dictionary<Type, object>();
			GoToCulDeSac(_nInputIndex, null, dict, _culDeSacReturnGuid, _performControllerNav);
		}

		/// <summary>
		/// Validates the target as GoTo does and packs seven arguments, which CompleteGoToCulDeSac
		/// unpacks by position.
		/// </summary>
		public void GoToCulDeSac(int _nInputIndex, Type _animationType, Dictionary<Type, object> _animConfigParams, Guid _culDeSacReturnGuid, bool _performControllerNav)
		{
			if (_nInputIndex < 0 || _nInputIndex >= m_lInputs.Count || _nInputIndex == m_nCurrentInputIndex)
			{
				return;
			}

			bool hasNavSequence = false;
			if (m_curNavSequence != null)
			{
				hasNavSequence = true;
			}

			string str_inputNumber = m_lInputs[_nInputIndex].Number.ToString();

			BiomeBackgroundWorker culBGW = new BiomeBackgroundWorker(PageController.Instance.CurrentPage);
			culBGW.DoWork +=
				new DoWorkEventHandler(AdjustBankByDocController);

			culBGW.RunWorkerCompleted +=
				new RunWorkerCompletedEventHandler(CompleteGoToCulDeSac);

			culBGW.RunWorkerAsync(new object[] {
				hasNavSequence, _nInputIndex, str_inputNumber, _animationType,
				_animConfigParams, _culDeSacReturnGuid, _performControllerNav
			});
		}

		/// <summary>
		/// Moves into a cul-de-sac row after the rebuild and records the return question type, so
		/// later moves can find the way back.
		/// </summary>
		void CompleteGoToCulDeSac(object sender, RunWorkerCompletedEventArgs e)
		{
			try
			{
				//If there was an exception - bale out.
				if (m_docCtrl.LastProcessResult.Exception)
				{
					return;
				}

				object[] args = e.Result as object[];
				bool hasNavSequence = (bool)args[0];
				int nInputIndex = (int)args[1];
				string str_inputNumber = (string)args[2];
				Type animationType = (Type)args[3];
				Dictionary<Type, object> dict = (Dictionary<Type, object>)args[4];
				Guid culDeSacReturnGuid = (Guid)args[5];
				bool performControllerNav = (bool)args[6];

				// Don't actually run this section if its instructed to run in the referenced method.
				bool bConditionalJump = PerformDocControllerNav(performControllerNav);
				if (!bConditionalJump)
				{
					// If we have been instructed to perform a nav and 
					// there is an existing cudesac guid in the pp&pv
					// then take know of it. Current guid is the one 
					// we are on NOW.
					Guid retGuid = culDeSacReturnGuid;
					// When navigating without an explicit return guid, the return guid stored on
					// the current page is used. Guid.Parse throws if that value is not a guid
					// string.
					if (culDeSacReturnGuid == Guid.Empty &&
					    m_curPageState.PageParameters.ContainsKey("USER_INPUT_CULDESAC_GUID")
					    &&
					    performControllerNav
						)
					{
						retGuid = Guid.Parse(m_curPageState.PageParameters["USER_INPUT_CULDESAC_GUID"].ToString());
					}

					if (!AdjustTargetInputToNumberString(ref nInputIndex, str_inputNumber, retGuid, performControllerNav))
					{
						return;
					}

					m_nCurrentInputIndex = nInputIndex;
					GenerateNextPageStateAndSequence();
					// The caller's dictionary replaces the configuration wholesale. The animation
					// type is null when the short overload was used.
					m_curPageState.AnimationConfigurationParams = dict;
					m_curPageState.AnimationType = animationType;
					// The return guid is stored on the page, on the nav sequence and on the
					// document. Next, Previous and GoTo clear only the document's copy.
					if (culDeSacReturnGuid != Guid.Empty)
					{
						m_curPageState.PageParameters.Add("USER_INPUT_CULDESAC_GUID", culDeSacReturnGuid);
						if (m_curNavSequence != null)
						{
							m_curNavSequence.AddParam(ref culDeSacReturnGuid, "USER_INPUT_CULDESAC_GUID");
						}
						m_doc.CurrentCulDeSacQuestionTypeGuid = culDeSacReturnGuid;
					}
					PageController.Instance.Replace(hasNavSequence,
													m_curPageState,
													m_curNavSequence);
				}
			}
			catch (Exception ex)
			{
				TraceFileHelper.Exception("Inputbank GoToCulDeSac  " + ex);
				NormelorLoadingDialog.Hide();
				TraceFileHelper.Exception("Error trying to complete action.");
				TraceFileHelper.Exception(ex);
			}
		}

		/// <summary>
		/// Handles OnProgressionQuestionRemove by removing only rows after the current one, so
		/// m_nCurrentInputIndex stays valid. The i-- rechecks the row that shifted into the freed
		/// slot; for example, with matches at 3 and 4, both are removed.
		/// </summary>
		void QuestionRemoved(QuestionType _questionType, Question _question)
		{
			// skip 1 because we need to go past the current item first
			for (int i = m_nCurrentInputIndex + 1; i < m_lInputs.Count; i++)
			{
				if (_questionType.Guid == m_lInputs[i].QuestionType.Guid)
				{
					m_lInputs.RemoveAt(i);
					i--;
				}
			}
		}

		#region " IDisposable Support "
		/// <summary>
		/// Disposes the DocumentController as well. A second call does nothing.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		private void Dispose(bool _disposing)
		{
			if (!m_bDisposed)
			{
				if (_disposing)
				{
					m_curPageState = null;
					m_curNavSequence = null;
					m_docCtrl.Dispose();
					m_docCtrl = null;
				}
				m_bDisposed = true;
			}
		}

		#endregion

		#region " State Information "
		/// <summary>
		/// One row of the navigation list. It is reused across rebuilds when its question type is
		/// still viewable.
		/// </summary>
		public class InputNav
		{
			public InputNav()
			{
				Required = false;
				Answered = false;
				Number = "";
				HasDefault = false;
				NavParams = new PageParameterDictionary();
			}
			public bool Required
			{ get; set; }

			public bool Answered
			{ get; set; }

			public Question Question
			{ get; set; }

			public QuestionType QuestionType
			{ get; set; }

			/// <summary>
			/// Set by SetupNav to the row's position.
			/// </summary>
			public int RowIndex
			{ get; set; }

			/// <summary>
			/// Compared as text by AdjustTargetInputToNumberString to find a row again after a
			/// rebuild.
			/// </summary>
			public String Number
			{ get; set; }

			public bool HasDefault
			{ get; set; }

			public PageParameterDictionary NavParams
			{ get; set; }

		}
		#endregion

		/// <summary>
		/// Returns the position of the first row with the question type, or -1. Unlike
		/// FindNavByQuestionType, it reads QuestionType on every row without a null check.
		/// </summary>
		public int FindInputIndex(Guid _questionTypeGuid)
		{
			int index = 0;
			foreach (InputNav nav in this.Inputs)
			{
				if (nav.QuestionType.Guid == _questionTypeGuid)
				{
					return index;
				}
				index++;
			}
			return -1;
		}

		/// <summary>
		/// Quit calls this after the incomplete-document check and before unsubscribing and ending
		/// entry.
		/// </summary>
		public void PreQuitLogic()
		{
		}
	}


}
