/*
 * Fills a list view with one row per question present in a document, ordered by the sequence of
 * the document type's question types. PopulateQuestionList walks the sorted question types and
 * looks up the document's question for each active type through an index keyed on
 * QuestionTypeGuid. It builds each row with PopulateQuestionRow and remembers the position of the
 * selected question, so that after the adapter is attached to the current page it can scroll the
 * view to that row. PopulateQuestionRow stores the question, its type, number and entry date, plus
 * either a photo blob or an answer text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.BiomeListViews.Adapters;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.PresentationLayer;

namespace DalviTor.PresentationLayer
{
    public static class plDRQuestions
    {
        #region question list

        /// <summary>
        /// Short overload that loads images and sets the selection.
        /// </summary>
        public static void PopulateQuestionList<T>(BiomeListView _listView, Guid? _selectedQuestion, IDocument _document, IDocumentType _documentType, string _emptyListMessage) where T : brvQuestion
        {
            PopulateQuestionList<T>(_listView, _selectedQuestion, _document, _documentType, _emptyListMessage, true, true);
        }
        public static void PopulateQuestionList<T>(BiomeListView _listView, Guid? _selectedQuestion, IDocument _document, IDocumentType _documentType, string _emptyListMessage, bool _bLoadImages, bool _setSelection = true) where T : brvQuestion
        {
            List<BiomeDataRow> dataRows = new List<BiomeDataRow>();

            int groupCount = 0;
            BiomeDataRow grpDataRow = null;

            BiomeDictionary<QuestionType> questionTypes = QuestionHelper.GetAllQuestionTypes(_documentType, null);

            BiomeDictionary<Question> allQuestions = _document.AllQuestions;
            // The alternative-key index on QuestionTypeGuid must be set before
            // ContainsAlternativeKey and GetByAlternativeKey are used below.
            allQuestions.SetAlternativeKeyIndex("QuestionTypeGuid", false);

            IOrderedEnumerable<QuestionType> oQuestionTypes = ListHelper.GetListSortedBySequence(questionTypes);

            int selectedDataRowPosition = 0;
            foreach(QuestionType qType in oQuestionTypes)
            {
                if(qType.Active)
                {
                    Question question = null;
                    // An active question type with no question in the document gets no row.
                    if(allQuestions.ContainsAlternativeKey(qType.Guid))
                    {
                        question = allQuestions.GetByAlternativeKey(qType.Guid);
                    }

                    if ((question != null))
                    {
                        BiomeDataRow curDataRow;
                        if (_selectedQuestion != null && _selectedQuestion == question.Guid)
                        {
                            curDataRow = PopulateQuestionRow(question, qType, _documentType, groupCount, _bLoadImages, true);
                            // The position is taken before the row is added, so it equals the
                            // row's index: with types T1, T2, T3 in sequence, T2 inactive and the
                            // selected question under T3, the rows are T1 and T3 and the position
                            // is 1. Without a match it stays 0, the first row.
                            selectedDataRowPosition = dataRows.Count;
                        }
                        else
                        {
                            curDataRow = PopulateQuestionRow(question, qType, _documentType, groupCount, _bLoadImages, false);
                        }

                        if (grpDataRow == null)
                        {
                            dataRows.Add(curDataRow);
                        }
                    }
                }
            }

            BiomeListAdapter<T> questionListAdapter = new BiomeListAdapter<T>(dataRows);
            questionListAdapter.DisableImageThreading = false;

            if (dataRows.Count == 0)
            {
                _listView.AddEmptyListMessage(_emptyListMessage);
            }

            try
            {
                plListViews.Attach(questionListAdapter, _listView, PageController.Instance.CurrentPage);
                // Selection is applied after Attach so that the position refers to the rows now in
                // the view, and any exception here is only traced.
                if (_setSelection)
                {
                    _listView.SetSelection(selectedDataRowPosition);
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
        }

        #endregion

        #region Row Population

        private static BiomeDataRow PopulateGroupRow(QuestionTypeGroup _grp)
        {
            BiomeDataRow dataRow = new BiomeDataRow();
            dataRow.Cells.Add("COL_QUESTION_GROUP_NAME", _grp.Name);
            dataRow.Cells.Add("COL_QUESTION_GROUP", _grp);
            dataRow.Cells.Add("COL_QUESTION_GROUP_GUID", _grp.Guid);

            return dataRow;
        }

        /// <summary>
        /// A photo row gets image cells only when _bLoadImage is true; otherwise a photo question
        /// gets no blob, image or answer-text cells at all.
        /// </summary>
        private static BiomeDataRow PopulateQuestionRow(Question _question, QuestionType _questionType, IDocumentType _docType, int _nCurGroupCount, bool _bLoadImage, bool _selectedQuestion)
        {
            BiomeDataRow dataRow = new BiomeDataRow();
            var blobManager = MobileCoreController.GetInstance().BlobManager;
            AbstractInputMethod inputMethod = _questionType.BiomeDataType.InputMethod;

            dataRow.Cells.Add("COL_QUESTION", _question);
            dataRow.Cells.Add("COL_QUESTION_TYPE", _questionType);
            dataRow.Cells.Add("COL_NUMBER", _question.QuestionNumber);
            dataRow.Cells.Add("COL_ENTERED_DATE", _question.EnteredDateTime);
            dataRow.Cells.Add("COL_QUESTION_NAME", _questionType.Name);
            dataRow.Cells.Add("COL_QUESTION_SELECTED", _selectedQuestion);
            // check and see if para was filled in...
            if ((QuestionHelper.HasAnswer(_question)) || _questionType.BiomeDataType.InputMethod is ViewedSinglePhotoInputMethod)
            {
                // A viewed single photo input method reaches this point even without an answer,
                // because its picture comes from the input method itself.
                if (QuestionHelper.IsPhotoQuestion(_questionType, true))
                {
                    if (_bLoadImage)
                    {
                        BlobPointer blob = null;
                        // A viewed single photo takes its blob from the input method, while any
                        // other photo question uses its first answer value as the blob pointer.
                        if(inputMethod is ViewedSinglePhotoInputMethod)
                        {
                            blob = ((ViewedSinglePhotoInputMethod)inputMethod).Blob;
                        }
                        else
                        {
                            blob = (BlobPointer)QuestionHelper.GetFirstQuestionAnswerValue(_question);
                        }

                        dataRow.Cells.Add("COL_BLOB", blob);
                        // COL_BLOB is always added here, possibly as null, but the image Guid is
                        // added only when a blob was found.
                        if (blob != null)
                        {
                            dataRow.Cells.Add("COL_ANSWER_IMG_GUID", blob.FileBlobGuid);
                        }
                    }
                }
                else
                {
                    // A non-photo answer is rendered as one string, with a newline passed as the
                    // separator argument.
                    string sAll = QuestionHelper.QuestionToString(_questionType, _question, "\n");
                    dataRow.Cells.Add("COL_ANSWER_STRING", sAll);
                }
            }
            else
            {
                // An unanswered question still gets all three answer cells, each set to null.
                dataRow.Cells.Add("COL_BLOB", null);
                dataRow.Cells.Add("COL_ANSWER_IMG_GUID", null);
                dataRow.Cells.Add("COL_ANSWER_STRING", null);
            }

            return dataRow;
        }
        #endregion
    }
}
