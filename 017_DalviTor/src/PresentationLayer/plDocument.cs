/*
 * Prepares documents for create and edit workflows and turns page parameters into answered
 * questions on them. The create path builds the document, resolves its type group, records the
 * current position, and may add a synthetic location question. It then hands the document to the
 * controller and applies the flow's skip rules. Last, it applies any user-input page parameters as
 * question updates. The edit path does the same steps without creating the document or capturing a
 * position. Further helpers decide which document types a drilldown offers and whether a party's
 * assignments allow a document type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorreRex.Enums;
using NorreRex.Factories;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.Constants;
using NorreRex.UI.PresentationLayer;
using NorreRex.Controllers;

namespace DalviTor.PresentationLayer
{
    /// <summary>
    /// TI specific subclass of PresentationLayerBase that contains DocumentBase logic for some of our workflows.
    /// </summary>
    public class plDocument : PresentationLayerBase
    {
        /// <summary>
        /// Every member is static, so the private constructor keeps the class from being
        /// instantiated.
        /// </summary>
        private plDocument() { }
                
        /// <summary>
        /// Method for adding a "Tap Map" question to the doc and document type
        /// </summary>
        public static void AddFakeGeoQuestion(BiomeDictionary<QuestionType> _dicQuestionTypes, BiomeDictionary<Question> _dicQuestions, IDocument _doc)
        {
            // The question type gets a fixed well-known Guid so callers can detect it with
            // ContainsKey and skip adding it a second time.
            QuestionType qtFakeGeo = new QuestionType();
            qtFakeGeo.Guid = NorreRex.Enums.GuidConstants.DOC_FAKE_LOC_QUESTION_TYPE;
            AutomaticPositionWithOverrideInputMethod inpGeo = new AutomaticPositionWithOverrideInputMethod();
            qtFakeGeo.BiomeDataType = new BiomeDataType(inpGeo);

            // In every branch, name and description come from skin resources, so the displayed
            // text follows the active skin rather than the document data.
            if (_doc is Item)
            {
                qtFakeGeo.Name = SkinManager.Instance["PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputMapTouch\\txt_QuestionName"] as string;
                qtFakeGeo.Description = SkinManager.Instance["PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputMapTouch\\txt_QuestionDesc"] as string;
            }
            else if (_doc is Inspection)
            {
                qtFakeGeo.Name = SkinManager.Instance["PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputMapTouch\\txt_QuestionName"] as string;
                qtFakeGeo.Description = SkinManager.Instance["PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputMapTouch\\txt_QuestionDesc"] as string;
            }
            else
            {
                qtFakeGeo.Name = SkinManager.Instance["PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputMapTouch\\txt_QuestionName"] as string;
                qtFakeGeo.Description = SkinManager.Instance["PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputMapTouch\\txt_QuestionDesc"] as string;
            }

            //make sure it gets added to the bottom of the list
            //norrerex assigns the SequenceNumber
            qtFakeGeo.SequenceNumber = -1;
            (qtFakeGeo as AbstractObject).Active = true;

            // The question type is always added to the type dictionary, even when no answer can be
            // built below, so the document type shows the location prompt either way.
            qtFakeGeo.Required = true;

            _dicQuestionTypes.Add(qtFakeGeo);

            // A question is only created when the document already carries a Position, because the
            // answer's value is that position; with no position only the question type exists.
            Position geoPosition = _doc.SpatialObject as Position;
            if (geoPosition != null)
            {
                Answer geoAnswer = new Answer();
                geoAnswer.Value = geoPosition;

                Question geoQuestion = new Question(qtFakeGeo);
                geoQuestion.Answers.Add(geoAnswer);
                // Entered, created and last-modified times are all copied from the document's
                // creation time, so the synthetic answer looks as old as the document rather than
                // as old as this call.
                geoQuestion.EnteredDateTime = _doc.CreatedDateTime;

                (geoQuestion as AbstractTrackedObject).CreatedDateTime = _doc.CreatedDateTime;
                (geoQuestion as AbstractTrackedObject).LastModifiedDateTime = _doc.CreatedDateTime;

                _dicQuestions.Add(geoQuestion);
            }
        }


        /// <summary>
        /// Sets up the document in the presentation layer for a create.
        /// </summary>
        /// <param name="_parentGuid">The parent guid of this document.</param>
        /// <param name="_documentType">The document type to be created.</param>
        /// <param name="_controller">The document controller.</param>
        /// <param name="_pageParameterDictionary">The page parameter dictionary containing values to be set for the create.</param>
        /// <returns>A reference to the newly created document.</returns>
        public static IDocument SetDocumentControllerForCreate(Guid _parentGuid, IDocumentType _documentType, DocumentController _controller,
            PageParameterDictionary _pageParameterDictionary, Guid _flowGuid)
        {
            // The document is built from the original type, but later steps use the type group
            // returned by GetDocType, falling back to the original type when no group is found.
            IDocument document = DocumentFactory.CreateDocument(_parentGuid, _documentType);
            IDocumentType dTypeGroup = GetDocType(_documentType);
            DocumentProcessResult result;

            // The position must be stored before AddFakeGeoQuestion runs, because that method
            // reads SpatialObject to build the question's answer. A co-located document takes no
            // position of its own.
            if (plDocument.IsGeoSpatial(dTypeGroup) && !IsCoLocated(dTypeGroup, document))
            {
                // If no position is available, SpatialObject is left as the factory set it, and
                // the synthetic question below gets a type but no answered question.
                Position geoPosition = plCore.GetGeoPosition();
                if (geoPosition != null)
                {
                    document.SpatialObject = geoPosition;
                }
            }

            // Note: This cannot be done for DocumentTypes or DocumentTypeGroups.
            if (!(dTypeGroup is FormType) && !(dTypeGroup is InspectionType) &&
                    !dTypeGroup.QuestionTypes.ContainsKey(GuidConstants.DOC_FAKE_LOC_QUESTION_TYPE) &&
                    plDocument.IsGeoSpatial(dTypeGroup) && !plDocument.IsCoLocated(dTypeGroup, document) && !dTypeGroup.HidePositionUI)
            {
                plDocument.AddFakeGeoQuestion(dTypeGroup.QuestionTypes, document.Questions, document);
            }

            // The state must be Creating before Update so the controller processes this as a new
            // document; the returned result feeds UpdateDocumentQAPs.
            document.ModifyState = NorreRex.Enums.ObjectState.Creating;
            result = _controller.Update(document, dTypeGroup);

            // Flow skip rules are applied to the type that was passed in, not to the resolved
            // group.
            SetupDocFlow(_flowGuid, _documentType);
            UpdateDocumentQAPs(_controller, _pageParameterDictionary, ref result);

            return document;
        }

        /// <summary>
        /// Sets up the document in the presentation layer for an edit.
        /// </summary>
        /// <param name="_document">The document object to set in the document controller.</param>
        /// <param name="_documentType">The document type to be set for the document controller.</param>
        /// <param name="_documentController">The document controller to be set.</param>
        /// <param name="_pageParameterDictionary">The page parameter dictionary containing values to be set for the edit</param>
        public static void SetDocumentControllerForEdit( IDocument _document, IDocumentType _documentType, DocumentController _documentController, PageParameterDictionary _pageParameterDictionary, Guid _flowGuid)
        {
            // Note: This cannot be done for DocumentTypes or DocumentTypeGroups.
            if (!(_documentType is FormType) && !(_documentType is InspectionType) &&
                    !_documentType.QuestionTypes.ContainsKey(GuidConstants.DOC_FAKE_LOC_QUESTION_TYPE) &&
                    plDocument.IsGeoSpatial(_documentType) && !plDocument.IsCoLocated(_documentType, _document) && !_documentType.HidePositionUI)
            {
                // Unlike create, edit does not capture a fresh position here, so the question is
                // only answered if the stored document already has a Position.
                plDocument.AddFakeGeoQuestion(_documentType.QuestionTypes, _document.Questions, _document);
            }

            // Setting Editing before Update tells the controller this is an existing document, and
            // the result decides whether UpdateDocumentQAPs makes one more plain Update.
            _document.ModifyState = NorreRex.Enums.ObjectState.Editing;
            DocumentProcessResult result = _documentController.Update(_document, _documentType);

            SetupDocFlow(_flowGuid, _documentType);
            UpdateDocumentQAPs(_documentController, _pageParameterDictionary, ref result);
        }


        /// <summary>
        /// Flags each question type for next-entry mode against the chosen flow: types the flow
        /// lists are kept, and all others are skipped.
        /// </summary>
        private static void SetupDocFlow(Guid _flowGuid, IDocumentType _documentType)
        {
            // AllQuestionTypes is reached through IQuestionTypeContainer, so the document type
            // must implement that interface or this line fails.
            BiomeDictionary<QuestionType> allQTypes = (_documentType as IQuestionTypeContainer).AllQuestionTypes;

            // Determine if we should skip inactive question types for a flow.
            if (_flowGuid != System.Guid.Empty)
            {
                foreach (DocumentFlow flow in _documentType.DocumentFlows)
                {
                    if (flow.Guid == _flowGuid)
                    {
                        // Lookup is by question type Guid. For example, a flow listing only type A
                        // sets A's flag to false and every other type's flag to true.
                        System.Collections.Generic.Dictionary<System.Guid, DocumentFlowEntity> entitiesByQGuid = flow.GetEntitiesByQuestionTypeGuid();
                        foreach (QuestionType qType in allQTypes.Values)
                        {
                            if (entitiesByQGuid.ContainsKey(qType.Guid))
                            {
                                qType.SkipInNextEntryMode = false;
                            }
                            else
                            {
                                qType.SkipInNextEntryMode = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks the doc type manager for the group that matches the concrete type, keyed by the
        /// type's Guid, and returns the passed type when no group comes back.
        /// </summary>
        private static IDocumentType GetDocType(IDocumentType _documentType)
        {
            DocTypeManager mgr = NorreRex.Controllers.MobileCoreController.GetInstance().DocTypeManager;
            IDocumentType dcGrp = null;

            // The checks are independent ifs rather than else-ifs, so if an object matched more
            // than one type, the last matching lookup would win.
            if (_documentType is ItemType)
            {
                dcGrp = mgr.GetDocTypeGroup<ItemType>(_documentType.Guid);
            }
            if (_documentType is InspectionType)
            {
                dcGrp = mgr.GetDocTypeGroup<InspectionType>(_documentType.Guid);
            }
            if (_documentType is FormType)
            {
                dcGrp = mgr.GetDocTypeGroup<FormType>(_documentType.Guid);
            }

            if (dcGrp != null)
            {
                return dcGrp;
            }

            return _documentType;

        }

        public static bool IsGeoSpatial(IDocumentType _docType)
        {
            return _docType.GeospatialType != GeospatialTypes.NotGeospatial;
        }

        /// <summary>
        /// Returns false when the type is not co-located. Otherwise it returns true when the parent
        /// Guid is null or non-empty, and false only when it is Guid.Empty.
        /// </summary>
        public static bool IsCoLocated(IDocumentType _docType, IDocument _doc)
        {
            if (_docType.IsColocated)
            {
                // For example, a co-located type whose document has ParentObjectGuid equal to
                // Guid.Empty yields false, so create still captures a position for it.
                Guid? docGuid = _doc.ParentObjectGuid;

                if (!docGuid.HasValue)
                {
                    return true;
                }
                return (docGuid.GetValueOrDefault() != Guid.Empty);
            }

            return false;
        }

        /// <summary>
        /// Update the Document using a set of QAP params, key'd by the QT GUID only. Removes processed params.
        /// </summary>
        public static void UpdateDocumentQAPs(DocumentController _docCtrl, PageParameterDictionary _ppdParams, ref DocumentProcessResult _result)
        {
            // Keys are collected and removed after the loop, because removing entries from the
            // dictionary while enumerating it would invalidate the enumerator.
            List<string> lstToRemove = new List<string>();
            foreach (KeyValuePair<string, object> kvp in _ppdParams)
            {
                // Each matching key becomes its own Update, and _result is overwritten each time,
                // so only the last question update's result survives.
                if (MIConstants.PageParam.UserInput.IsFieldValueName(kvp.Key) || kvp.Value is Answer)
                {
                    // The question type Guid is parsed from the key even when the entry was
                    // selected only because its value is an Answer.
                    Guid nValueGuid = MIConstants.PageParam.UserInput.GetFieldValueGuid(kvp.Key);
                    Question q = ConvertParamsToQuestion(_ppdParams, nValueGuid, _docCtrl.Document);
                    lstToRemove.Add(kvp.Key);
                    _result = _docCtrl.Update(q);
                }
            }

            // Remove the QAP's that were just processed.
            foreach (string sKey in lstToRemove)
            {
                _ppdParams.RemoveParameter(sKey);
            }

            // Update Document.
            if (!_result.Processed)
            {
                _result = _docCtrl.Update();
            }

        }

        /// <summary>
        /// Method to take Answers found inside of a PageParamaterDictionary, and convert to a Question on the Document
        /// </summary>
        /// <param name="_dic">The passed in list of Answers and their Guids</param>
        /// <param name="_nQuestionType">The Guid of the questiontype</param>
        public static Question ConvertParamsToQuestion(PageParameterDictionary _dic, Guid _nQuestionType, IDocument _doc)
        {
            // The question is stamped as user-set and attributed to the current system user before
            // any answer is attached.
            Question q = QuestionHelper.CreateQuestion(_doc, _nQuestionType);
            q.AnswerSource = AnswerSource.SetByUser;

            q.LastModifiedBySystemUserGuid = MobileCoreController.GetInstance().MemoryCachedObjects.CurrentSystemUser.Guid;

            // The value is looked up by the question type Guid's string form, the same key format
            // UpdateDocumentQAPs parses.
            object oParam = _dic.GetInputParameter(_nQuestionType.ToString());

            // CreateQuestion leaves a placeholder answer, so clearing it keeps the question from
            // holding both the placeholder and the supplied answers.
            q.Answers.Clear(); // Remove the empty answer created when we set the QuestionType using CreateQuestion.

            if (oParam != null)
            {
                // The exact type is compared, so only a List<Answer> takes this branch; any other
                // collection falls through to the generic helper.
                if (oParam.GetType() == typeof(List<Answer>))
                {
                    foreach (Answer answer in (List<Answer>)oParam)
                    {
                        q.Answers.Add(answer);
                    }
                }
                else if (oParam is Answer)
                {
                    q.Answers.Add((Answer)oParam);
                }
                else
                {
                    QuestionAnswerHelper.CreateAnswerAndAddtoQuestion(q, oParam);
                }

                // The unit of measure is attached through the first answer only, and only when it
                // has a non-null Value.
                if (q.Answers.Count > 0)
                {
                    if (q.Answers.First().Value != null)
                    {
                        AddUnitOfMeasureToAnswer(_dic, _nQuestionType, q.Answers.First().Value);
                    }
                }
            }
            else
            {
                // With no parameter, the helper still receives null, so the question may end up
                // with an answer built from a null value.
                QuestionAnswerHelper.CreateAnswerAndAddtoQuestion(q, oParam);
            }
            return q;
        }

        private static Position GetUserInputGeoPos(PageParameterDictionary _ppdParams, Guid _nQuestionTypeGuid)
        {
            // Keys join the question type Guid's default string form with a suffix, such as the
            // Guid's text followed by USER_INPUT_GEO_POS. An absent key gives null.
            string sGeoPosKey = _nQuestionTypeGuid + "USER_INPUT_GEO_POS";

            if (_ppdParams.ContainsKey(sGeoPosKey))
                return (Position)_ppdParams[sGeoPosKey];
            else
                return null;
        }

        private static DateTime GetUserInputDateTime(PageParameterDictionary _ppdParams, Guid _nQuestionTypeGuid)
        {
            // The same key scheme with a date-time suffix is used, and DateTime.MinValue means no
            // value was supplied.
            string sGeoPosKey = _nQuestionTypeGuid + "USER_INPUT_DATE_TIME";

            if (_ppdParams.ContainsKey(sGeoPosKey))
                return (DateTime)_ppdParams[sGeoPosKey];
            else
                return DateTime.MinValue;
        }

        /// <summary>
        /// Method to add a UnitOfMeasure Guid to an Answer
        /// </summary>
        /// <param name="_ppdParams">The PageParameterDictionary holding all the data</param>
        /// <param name="_nQuestionTypeGuid">The questiontype Guid</param>
        /// <param name="_aAnswer">The answer you wish to give the Guid to</param>
        public static void AddUnitOfMeasureToAnswer(PageParameterDictionary _ppdParams, Guid _nQuestionTypeGuid, Answer _aAnswer)
        {
            Guid uomValueGuid = Guid.Empty;

            // The unit-of-measure key follows the same Guid-plus-suffix scheme as the position and
            // date-time keys.
            String sUOMKey = _nQuestionTypeGuid + "USER_INPUT_UNIT_OF_MEASURE";

            // The input-parameter store is checked first. The plain dictionary entry is used only
            // if that left the Guid empty, so an input parameter wins when both exist.
            if (_ppdParams.ContainsInputParameter(sUOMKey))
                uomValueGuid = (Guid)_ppdParams.GetInputParameter(sUOMKey);

            if (uomValueGuid == Guid.Empty && _ppdParams.ContainsKey(sUOMKey))
                uomValueGuid = (Guid)_ppdParams[sUOMKey];

            // If neither source gives a non-empty Guid, the answer keeps whatever unit of measure
            // it had.
            if (uomValueGuid != Guid.Empty)
            {
                ListManager lmTemp = MobileCoreController.GetInstance().ListManager;
                _aAnswer.UnitOfMeasureValueGuid = uomValueGuid;
                // The display text is read from the list value found by the Guid, and becomes null
                // if that value is not a string.
                _aAnswer.UnitOfMeasureValue = ((Answer)lmTemp.GetListValueByGuid(uomValueGuid)).Value as string;
            }
        }

        /// <summary>
        /// Picks which document types a drilldown offers, based on the root type and whether the
        /// drilldown flags contain Item. The result may be null.
        /// </summary>
        public static BiomeDictionary<IDocumentType> GetDocTypesForDrilldown(Type _rootDocType, Guid _curDocGroupGuid, BiomeObjectTypeFlags _drilldownType)
        {
            BiomeDictionary<IDocumentType> dic  = null;

            DocTypeManager dtMgr = PresentationLayerBase.Core.DocTypeManager;
            if (_rootDocType == typeof(Client))
            {
                // Under a client root, the group's item types are merged with item types from the
                // Guid.Empty group, which the code below calls unassigned.
                dic =  dtMgr.GetDocTypesLite<ItemType>(_curDocGroupGuid);

                // Add in "Unassigned" doc types.
                BiomeDictionary<IDocumentType> unassignedDic = dtMgr.GetDocTypesLite<ItemType>(System.Guid.Empty);
                // The unassigned types are merged only when both lookups return a dictionary. If
                // the group lookup returns null, null is returned even when unassigned types
                // exist.
                if (unassignedDic != null && dic != null)
                {
                    dic.AddRange(unassignedDic);
                }
            }
            else if (_rootDocType == typeof(ItemType))
            {
                // Under an item-type root, the Item flag keeps the drilldown at item types, and
                // otherwise it steps down to inspection types.
                if(_drilldownType.TypeFlagContains( BiomeObjectTypeFlags.Item) == true)
                {
                    dic = dtMgr.GetDocTypesLite<ItemType>(_curDocGroupGuid);
                }
                else
                {
                    dic = dtMgr.GetDocTypesLite<InspectionType>(_curDocGroupGuid);
                }
            }
            else if (_rootDocType == typeof(InspectionType))
            {
                // Under an inspection-type root, the Item flag gives inspection types, and
                // otherwise form types.
                if (_drilldownType.TypeFlagContains( BiomeObjectTypeFlags.Item ) == true)
                {
                    dic = dtMgr.GetDocTypesLite<InspectionType>(_curDocGroupGuid);
                }
                else
                {
                    dic = dtMgr.GetDocTypesLite<FormType>(_curDocGroupGuid);
                }
            }
            else
            {
                // Any other root type, including form types, falls back to form types.
                dic = dtMgr.GetDocTypesLite<FormType>(_curDocGroupGuid);
            }

            return dic;
        }

        /// <summary>
        /// Returns true for anything that is not an IDocumentType, and for every type when
        /// enforcement is off or the type is a form type.
        /// </summary>
        public static bool IsAllowedByA2E(IDocumentTypeGroup _docType, Party _parentParty)
        {
            if (_docType is IDocumentType)
            {
                // Don't check A2E if we are entering pure data.
                if (PresentationLayerBase.Core.MemoryCachedObjects.EnforceA2E == false || 
                    _docType is FormType )
                {
                    return true;
                }

                // Scans the parent party's assignments, checking each assignment's query directly
                // and then each child assignment. It returns true on the first match and false
                // when none match.
                foreach (ItemInstanceAssignment itmAssign in _parentParty.ItemInstanceAssignments.Values)
                {
                    if (itmAssign.Query.ObjectTypeGuids.Contains(_docType.Guid))
                    {
                        return true;
                    }

                    foreach (ItemInstanceAssignment itmChildAssign in itmAssign.ChildAssignments)
                    {
                        if(PartyHelper.AssignemntContainsObjectTypeGuid(itmChildAssign,_docType.Guid))
                            return true;
                    }
                }

                return false;
            }

            return true;
        }
    }
}
