using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.Input;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.PresentationLayer;
using DalviTor.ControlLayer;
using DalviTor.InterfaceLayer.Pages;
using DalviTor.InterfaceLayer.Pages.Input;
using pDocLoad = DalviTor.InterfaceLayer.Pages.pDocLoad;

namespace DalviTor.PresentationLayer
{
    /// <summary>
    /// Biome Input Page function library.
    /// </summary>
    /// <remarks>Date: 09/12/11.</remarks>
    public static class plInput
    {
        /// <summary>
        /// Gets the type of the input page from the supplied BDT, and sets it in the PageState object.
        /// </summary>
        /// <param name="_bdtInputType">The BDT of the property.</param>
        /// <param name="_psTarget">PageState to set the next page to.</param>
        /// <param name="_bTreatSPLLikeMPL">Treat a single pick list like a multi pick list</param>
        public static void SetTargetInputPage(BiomeDataType _bdtInputType, PageState _psTarget, bool _bTreatSPLLikeMPL)
        {
            string sAnswerType = _bdtInputType.InputMethod.AnswerType;
            string sAnswerSubType = _bdtInputType.InputMethod.AnswerSubType;

            //Take care of edge case
            if (_bTreatSPLLikeMPL && sAnswerType == "Single Pick List")
            {
                // A single pick list can be shown on the multi-pick page. Because of this swap,
                // its hierarchical subtype then opens pInputHListMP rather than pInputHListSP.
                sAnswerType = "Multi-Pick List";
            }

            //Handle input page setting
            switch (sAnswerType)
            {
                case "User":
                    _psTarget.PageType = typeof(pInputUser);
                    break;
                case "Single Pick List":
                    if (sAnswerSubType == "Hierarchical List")
                    {
                        _psTarget.PageType = typeof(pInputHListSP);
                    }
                    else
                    {
                        _psTarget.PageType = typeof(pInputListSinglePick);
                    }
                    break;
                case "Multi-Pick List":
                    if (sAnswerSubType == "Hierarchical List")
                    {
                        _psTarget.PageType = typeof(pInputHListMP);
                    }
                    else
                    {
                        _psTarget.PageType = typeof(pInputListMultiPick);
                    }
                    break;
                case "Photograph":
                    _psTarget.PageType = typeof(pInputPhoto);
                    break;
                case "Date\\Time":
                    // Any subtype other than "Time only" or "Date only" gets the combined date and
                    // time page.
                    if (sAnswerSubType == "Time only")
                    {
                        _psTarget.PageType = typeof(pInputTime);
                    }
                    else if (sAnswerSubType == "Date only")
                    {
                        _psTarget.PageType = typeof(pInputDate);
                    }
                    else
                    {
                        _psTarget.PageType = typeof(pInputDateTime);
                    }
                    break;
                case "Numerical Value Entry":
                    _psTarget.PageType = typeof(pInputNumber);
                    break;
                case "GPS Location":
                    _psTarget.PageType = typeof(pInputMapTouch);
                    break;
                case "Signature":
                    _psTarget.PageType = typeof(pInputSignatureText);
                    break;
                case "Summary":
                    _psTarget.PageType = typeof(pInputSummary);
                    break;
                case "Math":
                    _psTarget.PageType = typeof(pInputMathResult);
                    break;
                case "Boolean":
                    if (sAnswerSubType == "Yes/No")
                    {
                        _psTarget.PageType = typeof(pInputTristate);
                    }
                    else
                    {
                        _psTarget.PageType = typeof(pInputTristate);
                    }
                    break;
                case "Boolean_NA":
                    if (sAnswerSubType == "Yes/No/NA")
                    {
                        _psTarget.PageType = typeof(pInputTristateNA);
                    }
                    else
                    {
                        _psTarget.PageType = typeof(pInputTristateNA);
                    }
                    break;
                case "Informational":
                    if (sAnswerSubType == "Text")
                    {
                        _psTarget.PageType = typeof(pInputInstruction);
                    }
                    else
                    {
                        _psTarget.PageType = typeof(pInputViewPhoto);
                    }
                    break;
                case "File":
                    // A File answer with any subtype other than "Bucket" leaves PageType
                    // unchanged.
                    switch (sAnswerSubType)
                    {
                        case "Bucket":
                            _psTarget.PageType = typeof(pInputFileBucket);
                            break;
                    }
                    break;
                case "Related Document by Query":
                    // Only the exact subtype "Multiple" gets the multi-select page. Any other
                    // subtype gets single selection.
                    if (sAnswerSubType == "Multiple")
                    {
                        _psTarget.PageType = typeof(pInputRelatedListQueryMulti);
                    }
                    else
                    {
                        _psTarget.PageType = typeof(pInputRelatedListQuerySingle);
                    }
                    break;
                // Any answer type not listed here, including null, opens the text input page.
                default:
                    if (_bdtInputType.InputMethod is TextInputMethod && ((TextInputMethod)_bdtInputType.InputMethod).DisableKeyboard)
                    {
                        _psTarget.PageType = typeof(pInputText); 
                        break;
                    }
                    _psTarget.PageType = typeof(pInputText);
                    break;
            }
        }

        /// <summary>
        /// Gets the input sequence that handles the supplied BDT, if any.
        /// </summary>
        /// <param name="_bdtInputType">The BDT of the input type.</param>
        /// <returns>A Navigation sequence that should be used to get the supplied input, or null if one doesnt exist.</returns>
        public static NavSequenceBase GetInputSequence(BiomeDataType _bdtInputType)
        {
            return null;
        }

        /// <summary>
        /// Set up and navigate to the first icon, from the doc controller given
        /// </summary>
        public static void NavToStartOfInputSequence(DocumentController _docCtrl, bool _bRapid)
        {
            TraceFileHelper.Info("NavToStartOfInputSequence");
            // This entry point uses no jump-back page and always replaces the current page.
            NavToStartOfInputSequence(_docCtrl, _bRapid, Guid.Empty, true);
        }

        /// <summary>
        /// Set up and navigate to the first icon, from the doc controller given
        /// </summary>
        public static void NavToStartOfInputSequence(DocumentController _docCtrl, bool _bRapid, Guid _jumpBackGuid, bool _bReplace, Guid? _questionTypeGuid = null)
        {
            TraceFileHelper.Info("NavToStartOfInputSequenceActual");

            // An empty list is allowed: the user can still save a document with no questions.
            List<Question> lQuestions = _docCtrl.CalculateSortedViewableQuestions();
            //there are no questions to input - the user needs to have the ability to save an empty document
            if (lQuestions.Count == 0)
            {
                // store document, then navigate to next
                CreateDocument(_docCtrl);
                return;
            }
            bool bNavigated = false;
            foreach (var question in lQuestions)
            {
                QuestionType questionType = _docCtrl.ViewableQuestionTypes[question.QuestionTypeGuid];
                // When a specific question type is requested, every other question is skipped.
                // When none is requested, only questions whose type is flagged SkipInNextEntryMode
                // are skipped, because comparing null with a real Guid never matches. The first
                // question that passes is the only one navigated to.
                if (!GuidHelper.IsNullOrEmpty(_questionTypeGuid) || questionType.SkipInNextEntryMode)
                {
                    if (_questionTypeGuid != questionType.Guid)
                    {
                        continue;
                    }
                }
                NavToInputPageOrSequence(questionType, question, questionType.Guid, _docCtrl, true, _jumpBackGuid, null, false, null, _bRapid, _bReplace);
                bNavigated = true;
                break;
            }
            // Every question was skipped, so the document is saved as-is, just as it is when there
            // are no viewable questions at all.
            if (!bNavigated)
            {
                CreateDocument(_docCtrl);
            }
        }

        /// <summary>
        /// Persists this document, then takes the user to the next page.
        /// </summary>
        private static void CreateDocument(DocumentController _docCtrl)
        {
            IDocument doc = _docCtrl.Document;
            var docType = _docCtrl.DocumentType;

            // Update runs before Persist so the recalculated properties are the ones written.
            _docCtrl.Update(); // This forces a recalc of the document's properties.
            // This save runs synchronously on the calling thread, unlike the background save used
            // after an input bank completes.
            MobileCoreController.GetInstance().DocInstanceManager.Persist((AbstractDocument)doc, (AbstractDocumentType)docType);

            // Item is checked before Inspection. Any other document type falls through to the Form
            // details page.
            if (doc is Item)
            {
                plNavigation.NavToDetails(doc.ParentObjectGuid, doc.Guid, docType.Guid, DocTypeEnum.Asset, true);
            }
            else if (doc is Inspection)
            {
                // An Inspection goes to form creation instead of its details page.
                // ParentObjectGuid is read with .Value, so an Inspection must have a parent here.
                plNavigation.NavToCreateForm(NorreRex.UI.ControlLayer.Pages.Animations.paSlide.Direction.Forwards, doc.ParentObjectGuid.Value, doc.Guid, docType.Guid);
            }
            else
            {
                plNavigation.NavToDetails(doc.ParentObjectGuid, doc.Guid, docType.Guid, DocTypeEnum.Form, true);
            }
        }
        
        /// <summary>
        /// Navigate to an input page using the question type to determine which page or sequence to load, as apoosed to BiomeDataType
        /// </summary>
        public static void NavToInputPageOrSequence(QuestionType _questionType, Question _question, Guid _nCurrentRowGuid, DocumentController _docCtrl, bool _bPersist, Guid _nTargetReturnPageGuid, PageParameterDictionary _ppdExtraReturnParams, bool _bTreatSPLLikeMPL, PageParameterDictionary _ppdContextInfo, bool _bRapid)
        {
            // This overload never replaces the current page.
            NavToInputPageOrSequence(_questionType, _question, _nCurrentRowGuid, _docCtrl, _bPersist, _nTargetReturnPageGuid, _ppdExtraReturnParams, _bTreatSPLLikeMPL, _ppdContextInfo, _bRapid, false);
        }

        /// <param name="_replace">Instead of going to a new page, replace the current page</param>
        public static void NavToInputPageOrSequence(QuestionType _questionType, Question _question, Guid _nCurrentRowGuid, DocumentController _docCtrl, bool _bPersist, Guid _nTargetReturnPageGuid, PageParameterDictionary _ppdExtraReturnParams, bool _bTreatSPLLikeMPL, PageParameterDictionary _ppdContextInfo, bool _bRapid, bool _replace)
        {
            // Both start as null so that GenerateInputPageAndSequence has no previous state to
            // dispose.
            PageState nextState=null;
            NavSequenceBase _nsSequence=null;

            //fill out all the data we need to load the page sequence
            GenerateInputPageAndSequence(_questionType, _question, _docCtrl, _bPersist, ref nextState, ref _nsSequence, _bTreatSPLLikeMPL, _bRapid);
            
            // Setup the jump back if one has been supplied
            if (_nTargetReturnPageGuid != Guid.Empty)
            {
                // This uses Add, not the indexer. It assumes these keys are not already present in
                // a freshly generated state.
                nextState.PageParameters.Add("USER_INPUT_JUMP_BACK_PAGE_GUID", _nTargetReturnPageGuid);
                if (_ppdExtraReturnParams != null)
                    nextState.PageParameters.Add("USER_INPUT_JUMP_BACK_PAGE_PARAMS", _ppdExtraReturnParams);
            }

            if (_docCtrl != null)
            {
                // Setup the input bank membership
                nextState.InputBankMembership = new InputBank(_docCtrl, _nCurrentRowGuid, nextState, _nsSequence, GenerateInputPageAndSequence, OnInputBankComplete, OnDataEntryCancelVerification, PerformDocControllerNav, _ppdContextInfo, _bRapid);
            }

            if (_nsSequence != null)
            {
                // use the "Page.Replace()" method to return to the start of the nav sequence, then consume the current page.
                if (_replace)
                {
                    PageController.Instance.Replace(nextState, _nsSequence, 1);
                }
                else
                {
                    PageController.Instance.Next(nextState, _nsSequence);
                }
            }
            else
            {
                if (_replace)
                {
                    PageController.Instance.Replace(nextState);
                }
                else
                {
                    PageController.Instance.Next(nextState);
                }
            }
        }
        
        private static void NavToDetailsAfterCreate(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!(e.Result is Exception))
            {
                //persits all went ok - can carry on with the rest.
                object[] p = e.Result as object[];
                // Both the document and its type are read from the array, so a shorter result
                // skips navigation without any error.
                if (p != null && p.Length > 1)
                {
                    IDocumentType documentType = p[1] as IDocumentType;
                    IDocument document = p[0] as IDocument;
                    
                    // These page types are passed to the details navigation as return pages.
                    Type[] _tReturnPages = { typeof(DalviTor.InterfaceLayer.Pages.Input.pInputBase), typeof(DalviTor.InterfaceLayer.Pages.pDocLoad), typeof(DalviTor.InterfaceLayer.Pages.pDocTypeDDBase) };

                    // if it is a form, load the details page of the inspection it belongs to.
                    if (document is Form)
                    {
                        // A form's details are shown through its parent inspection. The parent is
                        // loaded only to find its object type Guid, which the details page needs.
                        DataObject form = MobileCoreController.GetInstance().DocInstanceManager.GetDocumentUltraLite((Guid)document.ParentObjectGuid);
                        plNavigation.NavToDetails((Guid?)null, (Guid)document.ParentObjectGuid, (Guid)form.InternalObjectTypeGuid, DocTypeEnum.Inspection, _tReturnPages);
                    }
                    else
                    {
                        plNavigation.NavToDetails(document.ParentObjectGuid, document.Guid, documentType.Guid, DocumentTypeHelper.GetDocTypeEnum(documentType), _tReturnPages);
                    }
                }
            }
            else
            {
                HandleException((Exception)e.Result);
            }
        }

        private static void NavToPreviousAfterEdit(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!(e.Result is Exception))
            {
                // After an edit the user returns to the previous page instead of opening details.
                PageController.Instance.Previous(true);
            }
            else
            {
                HandleException((Exception)e.Result);
            }
        }
        
        private static void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] arguments = e.Argument as object[];
            if (arguments != null)
            {
                // An array with fewer than two elements leaves e.Result unset, so the completion
                // handler gets null. That is not an Exception, so handlers treat it as success,
                // and their length checks skip the navigation that depends on the array.
                if (arguments.Length > 1)
                {
                    System.Diagnostics.Stopwatch saveStopwatch = new System.Diagnostics.Stopwatch();
                    saveStopwatch.Start();
                    TraceFileHelper.Exception("=================== Starting Persist ===================");
                    try
                    {
                        MobileCoreController.GetInstance().DocInstanceManager.Persist((AbstractDocument)arguments[0], (AbstractDocumentType)arguments[1]);
                        saveStopwatch.Stop();
                        TraceFileHelper.Exception("=================== Persist Complete in {0} ===================", saveStopwatch.Elapsed.TotalSeconds);
                        // On success the argument array becomes the result, so completion handlers
                        // can read the document and its type from e.Result. On failure the
                        // exception becomes the result, and each handler checks for it before
                        // casting.
                        e.Result = arguments;
                    }
                    catch (Exception ex)
                    {
                        // The exception is stored rather than rethrown, so it reaches the
                        // completion handler on the worker's completion side, where
                        // HandleException can show a dialog.
                        e.Result = ex;
                    }
                }
            }
        }

        /// <summary>
        /// Generate an input page, given a Question Type, and the intended Question (answer).
        /// </summary>
        /// <param name="_aqtQuestionType">A QuestionType object whose BDT contains the InputMethod object that is required for setting up data.</param>
        /// <param name="_aqQuestion">Question to load</param>
        /// <param name="_docCtrl">Document controller that is basing this on.</param>
        /// <param name="_bPersist">Whether or not to persist on finish, or just go back one page.</param>
        /// <param name="_psState">Pagestate object that will be populated with the page and its data</param>
        /// <param name="_nsSequence">Sequence object that will be populated with the nav sequence.</param>
        /// <param name="_bTreatSPLLikeMPL">Treat the SPL as if it was a MPL</param>
        /// <param name="_bRapid">Rapid doc add.</param>
        public static void GenerateInputPageAndSequence(QuestionType _aqtQuestionType, Question _aqQuestion, DocumentController _docCtrl, bool _bPersist, ref PageState _psState, ref NavSequenceBase _nsSequence, bool _bTreatSPLLikeMPL, bool _bRapid)
        {
            // The state is passed by ref, so a previous state is disposed before being replaced.
            // The InputBank callback can call this repeatedly on the same state.
            if (_psState != null)
            {
                _psState.Dispose();
            }
            _psState = new PageState();
            BiomeDataType _bdtInputType = (BiomeDataType)_aqtQuestionType.BiomeDataType;
            // PageType is set before the parameters are filled in. The two steps are independent,
            // but both write to the same new state.
            SetTargetInputPage(_bdtInputType, _psState, _bTreatSPLLikeMPL);
            // This currently always returns null, so navigation below always takes the plain page
            // path without a sequence.
            _nsSequence = GetInputSequence(_bdtInputType);
            SetupNavToStandardInputPage(_psState, _aqtQuestionType, _aqQuestion, _bPersist, _aqtQuestionType.Name, _docCtrl, _bRapid);
        }

        /// <summary>
        /// DocController's doPendingNav method
        /// </summary>
        public static bool PerformDocControllerNav(DocumentController _docController, bool _performNav, out string _navType)
        {
            _navType = null;

            TIDocumentController _docCtrl = (TIDocumentController)_docController;

            // Returns false without touching the controller when there is no pending navigation.
            // This assumes the controller is a TIDocumentController and throws otherwise.
            if (_docCtrl.HasPendingNav)
            {
                return _docCtrl.DoPendingNav(_performNav, out _navType);
            }

            return false;
        }

        /// <summary>
        /// Populate the PageState object with data.
        /// </summary>
        /// <param name="_psNextState">The next page's PageState object</param>
        /// <param name="_aqtQuestionType">The question Type</param>
        /// <param name="_bPersist">Wheter to persist the data</param>
        /// <param name="_strFieldDesc">The field description (question or property name)</param>
        /// <param name="_docCtrl">The DocumentController</param>
        /// <param name="_bRapid">Rapid doc add.</param>
        private static void SetupNavToStandardInputPage(PageState _psNextState, NorreRex.Objects.QuestionType _aqtQuestionType, NorreRex.Objects.Question _aqQuestion, bool _bPersist, string _strFieldDesc, DocumentController _docCtrl, bool _bRapid)
        {
            // Add is safe here because the PageState was newly created by
            // GenerateInputPageAndSequence. The remaining keys use the indexer.
            _psNextState.PageParameters.Add("RAPID_DOC_ADD", _bRapid);

            if (_docCtrl != null)
            {
                _psNextState.PageParameters["DOCUMENT_CONTROLLER"] = _docCtrl;
            }

            _psNextState.PageParameters["USER_INPUT_PERSIST"] = _bPersist;
            _psNextState.PageParameters["USER_INPUT_FIELD_NOTE"] = _aqtQuestionType.Note;

            _psNextState.PageParameters["USER_INPUT_REQUIRED"] = _aqtQuestionType.Required;

            _psNextState.PageParameters["USER_INPUT_FIELD_NAME"] = _aqtQuestionType.Guid.ToString();
            _psNextState.PageParameters["QUESTION_TYPE"] = _aqtQuestionType;
            _psNextState.PageParameters["USER_INPUT_BIOME_DATA_TYPE"] = _aqtQuestionType.BiomeDataType;

            if (_aqtQuestionType.ListTypeGuid != null)
            {
                _psNextState.PageParameters["USER_INPUT_LIST_GUID"] = _aqtQuestionType.ListTypeGuid;
            }

            _psNextState.PageParameters["USER_INPUT_FIELD_LONG_DESC"] = _aqtQuestionType.Description;
            _psNextState.PageParameters["USER_INPUT_FIELD_DESC"] = _strFieldDesc;

            _psNextState.PageParameters["USER_INPUT_DOUBLE_ENTRY_REQUIRED"] = _aqtQuestionType.BiomeDataType.InputMethod.RequireDualEntry;

            // Have to special-case MPLs here, as their single value must be stored in a
            // KeyedValueCollection, but otherwise we must pass in a single item to the page params
            // if there is no data for it on the Question, we have to set to null (otherwise the
            // pages won't load the option as there is not a key in the PageParameterDictionary.
            if ((_aqtQuestionType.BiomeDataType.InputMethod.AnswerType == "Multi-Pick List" && QuestionHelper.HasAnswer(_aqQuestion)) ||
                QuestionHelper.HasAnswers(_aqQuestion) ||
                (_aqtQuestionType.BiomeDataType.InputMethod.AnswerType == "File" && _aqtQuestionType.BiomeDataType.InputMethod.AnswerSubType == "Bucket" && QuestionHelper.HasAnswers(_aqQuestion, 1))) // Bucket has list multi, e.g. excel record allows files.
            {
                _psNextState.PageParameters["USER_INPUT_VALUE"] = QuestionAnswerHelper.CreateValueList(_aqQuestion.Answers);
            }
            else if (QuestionHelper.HasAnswer(_aqQuestion) && _aqtQuestionType.BiomeDataType.InputMethod.AnswerType == "Single Pick List")
            {
                // A single pick list passes the whole answer value object, not just its inner
                // Value.
                _psNextState.PageParameters["USER_INPUT_VALUE"] = _aqQuestion.Answers.First().Value;
            }
            else if (QuestionHelper.HasAnswer(_aqQuestion))
            {
                // Other single answers pass the raw value, and the unit of measure is passed
                // separately.
                _psNextState.PageParameters["USER_INPUT_VALUE"] = _aqQuestion.Answers.First().Value.Value;
                _psNextState.PageParameters["USER_INPUT_UNIT_OF_MEASURE"] = _aqQuestion.Answers.First().Value.UnitOfMeasureValueGuid;
            }
            else
            {
                // The key must exist even when empty, because pages only load the option when the
                // key is present.
                _psNextState.PageParameters["USER_INPUT_VALUE"] = null;
            }

            // Reference media is added only when there are blob pointers. Otherwise the key is
            // left absent.
            if (_aqtQuestionType.BlobPointers != null && _aqtQuestionType.BlobPointers.Count > 0)
            {
                _psNextState.PageParameters["USER_INPUT_REF_MEDIA"] = _aqtQuestionType.BlobPointers;
            }
        }

        /// <summary>
        /// Navigate to an input page using the question type to determine which page to load
        /// </summary>
        public static void NavToInputPageOrSequence(BiomeRowView _rowView, DocumentController _docCtrl, bool _bRapid)
        {
            NavToInputPageOrSequence(_rowView, _docCtrl, true, _bRapid);
        }

        /// <summary>
        /// Navigate to an input page using the question type to determine which page to load
        /// </summary>
        public static void NavToInputPageOrSequence(BiomeRowView _rowView, DocumentController _docCtrl, bool _bPersist, bool _bRapid)
        {
            // The row must carry both the question type and the question under these column keys.
            // The question type's own Guid is used as the current row Guid.
            QuestionType questionType = (QuestionType)_rowView.DataRow["COL_QUESTION_TYPE"];
            Question question = (Question)_rowView.DataRow["COL_QUESTION"];
            NavToInputPageOrSequence(questionType, question, questionType.Guid, _docCtrl, _bPersist, Guid.Empty, null, false, null, _bRapid);
        }

        /// <summary>
        /// Navigate to an input page using the question type to determine which page to load
        /// </summary>
        public static void NavToInputPageOrSequence(BiomeDataRow _row, DocumentController _docCtrl, bool _bPersist, bool _bRapid)
        {
            QuestionType questionType = (QuestionType)_row["COL_QUESTION_TYPE"];
            Question question = (Question)_row["COL_QUESTION"];
            NavToInputPageOrSequence(questionType, question, questionType.Guid, _docCtrl, _bPersist, Guid.Empty, null, false, null, _bRapid);
        }

        /// <summary>
        /// Navigate to an input page using the question type to determine which page to load
        /// </summary>
        /// <param name="_bRapid">Rapid doc add.</param>
        public static void NavToInputPageOrSequence(BiomeDataRow _row, DocumentController _docCtrl, bool _bPersist, Guid _nTargetReturnPageGuid, PageParameterDictionary _ppdExtraReturnParams, bool _bTreatSPLLikeMPL, PageParameterDictionary _ppdContextInfo, bool _bRapid)
        {
            QuestionType questionType = (QuestionType)_row["COL_QUESTION_TYPE"];
            Question question = (Question)_row["COL_QUESTION"];
            NavToInputPageOrSequence(questionType, question, questionType.Guid, _docCtrl, _bPersist, _nTargetReturnPageGuid, _ppdExtraReturnParams, _bTreatSPLLikeMPL, _ppdContextInfo, _bRapid);
        }

        private static void OnInputBankComplete(DocumentController _docController, bool _bRapid, bool _bPerformSave)
        {
            // The document is added to the recent cache before the save starts, so it is listed
            // even if the save later fails.
            plRecentCache.AddRecentDocument(_docController.Document);

            RunWorkerCompletedEventHandler handler = null;

            // Rapid add takes priority over edit mode. Edit mode is only detected on a
            // TIDocumentController.
            if (_bRapid)
            {
                handler = new RunWorkerCompletedEventHandler(RapidAdd);
            }
            else if (_docController is TIDocumentController && ((TIDocumentController)_docController).EditMode)
            {
                handler = NavToPreviousAfterEdit;
            }
            else
            {
                handler = new RunWorkerCompletedEventHandler(NavToDetailsAfterCreate);
            }

            // The order matters: backgroundWorker_DoWork casts element 0 to AbstractDocument and
            // element 1 to AbstractDocumentType, and the completion handlers read them at the same
            // positions.
            object[] args = new object[2] { _docController.Document, _docController.DocumentType };

            if (_bPerformSave)
            {
                //We've got some saving to do, which requires a bit of lag time, so set up a loading message
                Activity _saveTarget = PageController.Instance.CurrentPage;
                NormelorLoadingDialog.Show(SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\Text\\txt_Saving") as string, _saveTarget);

                meAndroidPagedGui.ControlLayer.AsyncWorkers.PagedBiomeBackgroundWorker bw = new meAndroidPagedGui.ControlLayer.AsyncWorkers.PagedBiomeBackgroundWorker(_saveTarget);
                bw.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
                bw.RunWorkerCompleted += handler;
                bw.RunWorkerAsync(args);
            }
            else
            {//Dont perform a save, just call the handler directly to perform the next lot of work needed.
                // With no save to run, the handler gets the same result shape a successful
                // background save would produce, the document and its type in a two-element array,
                // so every completion handler follows its success path.
                RunWorkerCompletedEventArgs fakeArgs = new RunWorkerCompletedEventArgs(args, null, false);
                handler(null, fakeArgs);
            }
        }

        /// <summary>
        /// Notifies the user of the created document after it has been persisted, then takes the user back to the correct point.
        /// </summary>
        private static void RapidAdd(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!(e.Result is Exception))
            {//No exception, assume that the save went as planned.
                object[] p = e.Result as object[];
                if ((p != null) && (p.Length > 0))
                {
                    //Toast the created - this should use the doc type which will actually be the right one in rapid adding.
                    IDocumentType iDocType = p[1] as IDocumentType;
                    string created = SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\Text\\txt_Created") as string;
                    // The created message uses the document type's name, appended directly to the
                    // skin text.
                    Toast.MakeText(PageController.Instance.CurrentPage, created + iDocType.Name, ToastLength.Short).Show();
                }
                // After a rapid add the user returns to the previous page so the next document can
                // be added.
                PageController.Instance.Previous();
            }
            else
            {//An exception occurred during the save - notify the user.
                HandleException((Exception)e.Result);
            }
        }

        /// <summary>
        /// Handle the error, and provide a notication dialog.
        /// </summary>
        /// <param name="ex">The exception that occurred.</param>
        private static void HandleException(Exception ex)
        {
            // The loading dialog is hidden first, so the error dialog is not covered by the saving
            // message.
            NormelorLoadingDialog.Hide();
            BiomeMessageDialog.Show(SkinManager.Instance.LoadComponentValue("Dialog\\Message\\ImageScaling\\txt_ErrorImageToLarge") as string,
                SkinManager.Instance.LoadComponentValue("Dialog\\Message\\ImageScaling\\txt_ErrorImageToLargeCaption") as string,
                BiomeMessageDialog.Buttons.Ok, BiomeMessageDialog.Mode.Error, PageController.Instance.CurrentPage);
        }

        /// <summary>
        /// Handle the cancel when the back button is pressed once data has been entered on the page.
        /// </summary>
        private static void OnDataEntryCancelVerification(PageParameterDictionary _ppd, Guid _jumpBackGuid)
        {
            // Confirming the cancel dialog disposes the input bank and leaves the page. The
            // handler is attached each time this verification runs.
            BackPath.GetCancelDialog().PositiveEvent += new BiomeMessageDialog.MethodInvoker(mb_PositiveEvent);
        }

        /// <summary>
        /// Input handler for the "Confirm cancel" event on the cancel dialog, which resets the cache so no data remains in it when the user
        /// leaves the page.
        /// </summary>
        private static void mb_PositiveEvent()
        {
            // Disposing the current page's input bank clears its cached entries before leaving, so
            // no entered data survives the cancel.
            if (PageController.Instance.CurrentPageState.InputBankMembership != null)
                PageController.Instance.CurrentPageState.InputBankMembership.Dispose();
            PageController.Instance.Previous();
        }
    }
}
