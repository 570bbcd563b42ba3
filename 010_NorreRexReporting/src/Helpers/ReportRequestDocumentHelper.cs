/*
 * Turns a report render request into a form definition that collects the report's parameters. Each
 * visible parameter becomes a question, and parameters whose lists depend on another answer are
 * hung off their parent question as trigger actions. A read-only summary grid question can be
 * added as well. GenerateDocType drives the build: it sorts the parameters, creates the questions,
 * wires the dependants, then adds the grid. FillDynamicParameters should run first so that
 * top-level dynamic lists are filled from the web service before questions are built from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorreRex.Enums;
using NorreRex.Interfaces.Actions;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;

using NorreRex.Controllers;
using NorreRex.Helpers;

namespace NorreRex.Reporting.Helpers
{
    public class ReportRequestDocumentHelper
    {
        #region STATIC METHODS

        /// <summary>
        /// Refills the list values of each dynamic parameter that has no parent parameter.
        /// Dependant dynamic parameters are skipped because their lists are fetched later, once the
        /// parent question has an answer. Any exception from the web call, such as the
        /// not-connected case, stops the loop and propagates to the caller.
        /// </summary>
        public static void FillDynamicParameters(ReportRenderRequest _request)
        {
            foreach (ReportRequestParameter param in _request.Parameters)
            {
                if (param.IsDynamicParam && !param.IsDynamicDependantParam)
                {
                    // Cleared first so that if the web call throws, the parameter is not left
                    // holding an earlier list.
                    param.ListValues = null;
                    param.ListValues = GetDynamicParamFromWebService(param.DynamicParameter);
                }
            }
        }

        /// <summary>
        /// Fetches one dynamic parameter's list from the server through the shared controller. It
        /// throws OperationCanceledException when there is no connection. It returns null when the
        /// reply is null or empty. Otherwise it returns the "VALUE" dictionary of the deserialized
        /// reply. It is also passed as the web-call delegate to dependant list actions.
        /// </summary>
        public static BiomeDictionary<ListValue> GetDynamicParamFromWebService(ReportDynamicParameter _parameter)
        {
            MobileCoreController _controller = MobileCoreController.GetInstance();
            BiomeDictionary<ListValue> _values = null;

            if (_controller.Connection.isConnected)
            {
                byte[] replyBytes = _controller.AppCommAgent.GetReportDynamicParamBytes(_parameter);

                if (replyBytes != null && replyBytes.Length > 0)
                {
                    QueuedObject qObject = QueuedObject.DeserializeFromBytes(replyBytes, true);
                    _values = qObject.GetDictionary<ListValue>("VALUE");
                }
            }
            else
            {
                throw new OperationCanceledException(
                    "Unable to connect to the web server to request dynamic reporting parameter.");
            }
            return _values;
        }

        /// <summary>
        /// Parameters are sorted in place by SequenceNumber, so the caller's list keeps the new
        /// order. Parameters flagged as doc instance, local time offset, user guid or device id get
        /// no question. Dependant dynamic parameters are queued and attached after all top-level
        /// questions exist, because their parent must already be in the form.
        /// </summary>
        public static FormType GenerateDocType(ReportRenderRequest _request, bool _bAddGridQuestion)
        {
            // NOTE: We are only handling dynamic params at the highest level. 
            // If a dynamic parameter requires one parent, it should work OK as I have it 
            // Multiple level dependent params are untested

            //Sort by sequence
            _request.Parameters.Sort((x, y) => x.SequenceNumber.CompareTo(y.SequenceNumber));

            FormType _docType = new FormType();
            _docType.Guid = _request.Guid;
            _docType.BonIdentifier = "PARAM_DOC_TYPE";
            _docType.Name = _request.ReportName;

            _docType.GeospatialType = GeospatialTypes.NotGeospatial;
            _docType.MobilityType = MobilityTypes.Fixed;

            Queue<ReportRequestParameter> dependantParams = new Queue<ReportRequestParameter>();

            foreach (ReportRequestParameter _param in _request.Parameters)
            {
                if (_param.IsDocInstanceParam || _param.IsLocalTimeOffsetParam || _param.IsUserGuidParam ||
                    _param.IsDeviceIdParam)
                {
                    //No UI
                    continue;
                }

                if (_param.IsDynamicDependantParam)
                {
                    //No need to add a UI element for this parameter
                    //This will be handled via dynamically adding and building templates
                    dependantParams.Enqueue(_param);
                    continue;
                }

                // Each top-level question is parented directly to the form, whose Guid is the
                // request Guid.
                QuestionType questionType = GetQuestionTypeFromParam(_param, _docType.Guid);
                _docType.QuestionTypes.Add(questionType);
            }

            // This must run after the loop, because parents are looked up among the questions
            // added above.
            SetupDependantParameters(dependantParams, _docType);

            //If there is a question we will make a 'parameters' question
            //Used for letting the user know what parameters are being set
            if (_bAddGridQuestion && _docType.QuestionTypes.Count > 0)
            {
                AddGrid(_request, _docType);
            }

            return _docType;
        }

        /// <summary>
        /// Resolves queued dependant parameters against questions already in the form by matching
        /// the parent parameter name to a question's BonIdentifier. Each pass looks only at the
        /// head of the queue and removes it only when a parent is found. If the head's parent is
        /// never found, it stays at the head, the loop keeps counting until 500 passes, and then an
        /// exception is thrown.
        /// </summary>
        private static void SetupDependantParameters(Queue<ReportRequestParameter> _params, FormType _docType)
        {
            // Can create lists of parameters that depend on this parameter.

            int iMaxCount = 0;
            for (; _params.Count > 0 && iMaxCount < 500; iMaxCount++)
            {
                ReportRequestParameter nextParam = _params.Peek();
                foreach (QuestionType potParentQuestion in _docType.AllQuestionTypes.Values)
                {
                    if (potParentQuestion.BonIdentifier == nextParam.DynamicParameter.ParentParameterName)
                    {
                        AddDependantQuestion(potParentQuestion, nextParam);
                        _params.Dequeue();
                        break;
                    }
                }
            }
            if (iMaxCount == 500)
            {
                throw new Exception("Failed to set up dependant report params.");
            }
        }

        /// <summary>
        /// Builds the structure that shows a dependant question. A trigger on the parent question
        /// fires when the parent's answer is not null. Its first action holds the dependant
        /// question. Its second action carries the web-call delegate, both question Guids and the
        /// dynamic parameter, so the dependant list can be refilled from the parent's answer.
        /// </summary>
        private static void AddDependantQuestion(QuestionType _parentQuestionType, ReportRequestParameter _parameter)
        {
            // Much of this based off of "BiomeFormApi.BiomeFormTool.FormEditor.cs - AddDynamicQTAction"

            BiomeTrigger trigger = new BiomeTrigger();
            _parentQuestionType.Triggers.Add(trigger);
            trigger.ParentObjectGuid = _parentQuestionType.Guid;

            BiomeCondition<string> condition = new BiomeCondition<string>();
            trigger.Conditions.Add(condition);
            condition.ConditionTarget = typeof(Question);
            condition.ConditionTargetGuid = _parentQuestionType.Guid;
            condition.Operator = FilterOperator.NotNull;

            QuestionAction action = new QuestionAction();
            action.ParentObjectGuid = trigger.Guid;
            trigger.Actions.Add(action);

            // The dependant question is parented to the action rather than to the form, so it
            // belongs to the trigger instead of the form's top level.
            QuestionType targetQuestion = GetQuestionTypeFromParam(_parameter, action.Guid);
            action.QuestionTypes.Add(targetQuestion);

            FillDependantReportListAction filterAction = new FillDependantReportListAction();
            filterAction.ParentObjectGuid = trigger.Guid;
            filterAction.WebCallDelegate = GetDynamicParamFromWebService;
            filterAction.ParentQuestionTypeGuid = _parentQuestionType.Guid;
            filterAction.TargetQuestionTypeGuid = targetQuestion.Guid;
            filterAction.ReportParam = _parameter.DynamicParameter;

            trigger.Actions.Add(filterAction); 
        }

        /// <summary>
        /// Builds one question from a parameter. The input method comes from ParamToBDT. The label
        /// is the description, or the name when the description is empty. BonIdentifier is the
        /// parameter name, which is the key that dependant lookups and the grid tags use. The
        /// question is required only when the parameter allows neither blanks nor null.
        /// </summary>
        private static QuestionType GetQuestionTypeFromParam(ReportRequestParameter _requestParam, Guid _parentGuid)
        {
            QuestionType questionType = new QuestionType();
            questionType.ParentObjectGuid = _parentGuid;
            questionType.BiomeDataType = ParamToBDT(_requestParam);

            if (string.IsNullOrEmpty(_requestParam.Description))
            {
                questionType.Name = _requestParam.Name;
            }
            else
            {
                questionType.Name = _requestParam.Description;
            }

            questionType.Description = "Report Parameters";
            // The number is shifted up by one so that the summary grid question, which has
            // SequenceNumber 0, sorts first. For example, a parameter with sequence 0 becomes
            // question 1.
            questionType.SequenceNumber = _requestParam.SequenceNumber + 1; // See GenerateDocType

            questionType.BonIdentifier = _requestParam.Name;
            questionType.SkipInNextEntryMode = true; // We will add a 'Other Params' summary later
            questionType.ListTypeGuid = Guid.Empty;
            
            questionType.Required = false;
            if (!_requestParam.AllowBlank && !_requestParam.IsNullable)
            {
                questionType.Required = true;
            }

            // ParamToBDT picks a pick-list input method whenever ListValues is non-empty, so this
            // cast matches. The first list value by sequence becomes the default answer.
            // SetDefaults may replace it afterwards.
            if (_requestParam.ListValues != null && _requestParam.ListValues.Count > 0)
            {
                ((AbstractPickListInputMethod) questionType.BiomeDataType.InputMethod).StaticListValues =
                    _requestParam.ListValues;

                Answer listAnswer = ListHelper.GetListSortedBySequence(_requestParam.ListValues).First();

                // Set question back reference
                listAnswer.QuestionGuid = questionType.Guid;
                listAnswer.QuestionTypeGuid = questionType.Guid;
                questionType.DefaultAnswers.Add(listAnswer);
            }
            else if (_requestParam.IsDynamicDependantParam)
            {
                ((AbstractPickListInputMethod) questionType.BiomeDataType.InputMethod).StaticListValues =
                    new BiomeDictionary<ListValue>();
            }
            SetDefaults(questionType, _requestParam);
            return questionType;
        }

        /// <summary>
        /// Converts the parameter's default strings according to DataType. Only "String",
        /// "Boolean", "DateTime", "Integer" and "Float" are handled, and values that fail to parse
        /// are dropped. Any other DataType, such as "Date" or "Time", adds no defaults. When at
        /// least one value survives, DefaultAnswers is replaced with a new dictionary. That drops
        /// the first-list-value default set earlier, even if no list value matches afterwards.
        /// </summary>
        private static void SetDefaults(QuestionType _qt, ReportRequestParameter _requestParam)
        {
            if (_requestParam.DefaultValues == null || _requestParam.DefaultValues.Count == 0)
                return;

            List<object> _defaults = new List<object>();
            switch (_requestParam.DataType)
            {
                case "String":
                    foreach (string str in _requestParam.DefaultValues)
                    {
                        _defaults.Add(str);
                    }
                    break;
                case "Boolean":
                    foreach (string str in _requestParam.DefaultValues)
                    {
                        // Strings that do not convert to a Tristate value are skipped.
                        Tristate? tri = NorreRex.Helpers.TypeHelper.ConvertStringToTristate(str);
                        if (tri.HasValue)
                            _defaults.Add(tri.Value);
                    }
                    break;
                case "DateTime":
                    foreach (string str in _requestParam.DefaultValues)
                    {
                        DateTime dt;
                        if (DateTime.TryParse(str, out dt))
                            _defaults.Add(dt);
                    }
                    break;
                case "Integer":
                    foreach (string str in _requestParam.DefaultValues)
                    {
                        int i;
                        if (int.TryParse(str, out i))
                            _defaults.Add(i);
                    }
                    break;
                case "Float":
                    foreach (string str in _requestParam.DefaultValues)
                    {
                        double dbl;
                        if (double.TryParse(str, out dbl))
                            _defaults.Add(dbl);
                    }
                    break;
            }
            if (_defaults.Count > 0)
            {
                _qt.DefaultAnswers = new BiomeDictionary<Answer>();
                foreach (object value in _defaults)
                {
                    if (value == null)
                        continue;

                    // Picklist handling
                    if (_qt.BiomeDataType.InputMethod is AbstractPickListInputMethod)
                    {
                        AbstractPickListInputMethod im = ((AbstractPickListInputMethod) _qt.BiomeDataType.InputMethod);
                        if (im.StaticListValues != null)
                        {
                            KeyValuePair<Guid, ListValue> match = ((AbstractPickListInputMethod) _qt.BiomeDataType.InputMethod).StaticListValues.FirstOrDefault(
                                lv => lv.Value.Value.ToString() == value.ToString());

                            if (match.Value == null)
                            {
                                match = ((AbstractPickListInputMethod) _qt.BiomeDataType.InputMethod).StaticListValues.FirstOrDefault(
                                    lv => lv.Value.ExtendedValue.ToString() == value.ToString());
                            }

                            if (match.Value != null)
                                _qt.DefaultAnswers.Add(match.Value);
                        }
                    }
                    else // Non Picklist handing
                    {
                        // Non-pick-list defaults get a new answer that points back to this
                        // question.
                        Answer _answer = QuestionAnswerHelper.CreateAnswer(value);
                        _answer.QuestionGuid = _qt.Guid;
                        _answer.QuestionTypeGuid = _qt.Guid;
                        _qt.DefaultAnswers.Add(_answer);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a summary grid question with four columns: 10-wide padding, parameter name, set
        /// value, and 10-wide padding. It has a header row, one row per question already in the
        /// form in sequence order, and a final 10-high padding row. The grid question itself is
        /// added last with SequenceNumber 0, so it has no row of its own.
        /// </summary>
        private static void AddGrid(ReportRenderRequest _request, AbstractDocumentType _docType)
        {
            // Based on the test page "Report Parameter Test Documents - The Big Test / Q4"

            SummaryInputMethod imtd = new SummaryInputMethod();
            imtd.DynamicTable = new BiomeTable();

            // Columns
            imtd.DynamicTable.Columns.Add(new BiomeColumn()
                {ColumnIdentifier = Guid.NewGuid(), SequenceNumber = 0, Name = "Padding Left", Width = 10});
            imtd.DynamicTable.Columns.Add(new BiomeColumn()
                {ColumnIdentifier = Guid.NewGuid(), SequenceNumber = 1, Name = "Parameter Name", Width = 384});
            imtd.DynamicTable.Columns.Add(new BiomeColumn()
                {ColumnIdentifier = Guid.NewGuid(), SequenceNumber = 2, Name = "Set Value", Width = 384});
            imtd.DynamicTable.Columns.Add(new BiomeColumn()
                {ColumnIdentifier = Guid.NewGuid(), SequenceNumber = 3, Name = "Padding Right", Width = 10});

            // Rows
            imtd.DynamicTable.Rows.Add(new BiomeRow() {SequenceNumber = 0, Height = 90});
            // Every row must have one cell per column, with the cell tied to its column by
            // ColumnIdentifier.
            imtd.DynamicTable.Rows[0].Cells.Add(CreatePaddingCell(imtd.DynamicTable.Columns[0].ColumnIdentifier));
            imtd.DynamicTable.Rows[0].Cells.Add(new BiomeCell()
            {
                CellValue = "Parameter Name", SequenceNumber = 0, Format = GetTopCellFormat(),
                ColumnIdentifier = imtd.DynamicTable.Columns[1].ColumnIdentifier
            });
            imtd.DynamicTable.Rows[0].Cells.Add(new BiomeCell()
            {
                CellValue = "Set Value", SequenceNumber = 1, Format = GetTopCellFormat(),
                ColumnIdentifier = imtd.DynamicTable.Columns[2].ColumnIdentifier
            });
            imtd.DynamicTable.Rows[0].Cells.Add(CreatePaddingCell(imtd.DynamicTable.Columns[3].ColumnIdentifier));

            // Param Rows
            IOrderedEnumerable<QuestionType> _ordered = ListHelper.GetListSortedBySequence(_docType.AllQuestionTypes);
            int iIndex = 2;
            foreach (QuestionType _qt in _ordered)
            {
                // Each row's SequenceNumber is the row count before it is added. The header is 0,
                // the first parameter row is 1, and so on.
                BiomeRow _row = new BiomeRow() {SequenceNumber = imtd.DynamicTable.Rows.Count, Height = 90};
                imtd.DynamicTable.Rows.Add(_row);

                _row.Cells.Add(CreatePaddingCell(imtd.DynamicTable.Columns[0].ColumnIdentifier));
                _row.Cells.Add(new BiomeCell()
                {
                    CellValue = _qt.Name, SequenceNumber = 0, Format = GetLeftCellFormat(_qt.Required),
                    ColumnIdentifier = imtd.DynamicTable.Columns[1].ColumnIdentifier
                });
                // The value cell holds a tag built from the question's BonIdentifier. For example,
                // "StartDate" gives "@Doc.Q[StartDate].Answer.Value", which is meant to show that
                // question's current answer.
                string tag = string.Format("@Doc.Q[{0}].Answer.Value", _qt.BonIdentifier);
                _row.Cells.Add(new BiomeCell()
                {
                    CellValue = tag, SequenceNumber = 1, Format = GetRightCellFormat(),
                    ColumnIdentifier = imtd.DynamicTable.Columns[2].ColumnIdentifier
                });
                _row.Cells.Add(CreatePaddingCell(imtd.DynamicTable.Columns[3].ColumnIdentifier));
                iIndex++;
            }

            // Last Buffer Row
            BiomeRow _lastRow = new BiomeRow() {SequenceNumber = imtd.DynamicTable.Rows.Count, Height = 10};
            imtd.DynamicTable.Rows.Add(_lastRow);
            _lastRow.Cells.Add(CreatePaddingCell(imtd.DynamicTable.Columns[0].ColumnIdentifier));
            _lastRow.Cells.Add(CreatePaddingCell(imtd.DynamicTable.Columns[1].ColumnIdentifier));
            _lastRow.Cells.Add(CreatePaddingCell(imtd.DynamicTable.Columns[2].ColumnIdentifier));
            _lastRow.Cells.Add(CreatePaddingCell(imtd.DynamicTable.Columns[3].ColumnIdentifier));

            // Make it a Question yo
            BiomeDataType bdt = new BiomeDataType(imtd);
            QuestionType qt = new QuestionType();
            qt.ParentObjectGuid = _docType.Guid;
            qt.BiomeDataType = bdt;
            qt.Name = "Set Parameters";
            qt.Description = "Parameters";
            qt.SequenceNumber = 0;
            _docType.QuestionTypes.Add(qt);
        }

        /// <summary>
        /// Padding cells have no value and use the padding format, which has no border.
        /// </summary>
        private static BiomeCell CreatePaddingCell(Guid _columnId)
        {
            return new BiomeCell()
            {
                SequenceNumber = 1, Format = GetPaddingCellFormat(), ColumnIdentifier = _columnId
            };
        }

        private static BiomeCellFormat GetPaddingCellFormat()
        {
            // The colour constants are parsed from hex strings into Int32 values on each call.
            var _white = Int32.Parse("FFFFFFFF", System.Globalization.NumberStyles.HexNumber);
            var _blue = Int32.Parse("FF0033FF", System.Globalization.NumberStyles.HexNumber);
            var _blueBorder = Int32.Parse("FF0033FF", System.Globalization.NumberStyles.HexNumber);

            return new BiomeCellFormat()
            {
                Bold = true,
                FontSize = 12.0f,
                Border = false,
                BorderColor = _blueBorder,
                BorderWidth = 1,
                BackgroundColor = _blue,
                ForeColor = _white,
                CellAlignment = BiomeCellFormat.Alignment.MiddleLeft
            };
        }


        private static BiomeCellFormat GetTopCellFormat()
        {
            var _white = Int32.Parse("FFFFFFFF", System.Globalization.NumberStyles.HexNumber);
            var _blue = Int32.Parse("FF0033FF", System.Globalization.NumberStyles.HexNumber);
            var _blue2 = Int32.Parse("FF000000", System.Globalization.NumberStyles.HexNumber);

            return new BiomeCellFormat()
            {
                Bold = true,
                FontSize = 12.0f,
                Border = true,
                BorderColor = _blue2,
                BorderWidth = 1,
                BackgroundColor = _blue,
                ForeColor = _white,
                CellAlignment = BiomeCellFormat.Alignment.MiddleLeft
            };
        }

        /// <summary>
        /// Required parameters get a flagged name cell, using the red flag colour. Optional ones
        /// keep flag colour 0 and no flag.
        /// </summary>
        private static BiomeCellFormat GetLeftCellFormat(bool _bRequired)
        {
            var _white = Int32.Parse("FFFFFFFF", System.Globalization.NumberStyles.HexNumber);
            bool _bFlagCell = false;
            var _flagColor = 0;
            if (_bRequired)
            {
                _bFlagCell = true;
                _flagColor = Int32.Parse("FFFF0000", System.Globalization.NumberStyles.HexNumber); // Red
            }

            var _black = Int32.Parse("FF000000", System.Globalization.NumberStyles.HexNumber);

            var _grey = Int32.Parse("FF444444", System.Globalization.NumberStyles.HexNumber);

            return new BiomeCellFormat()
            {
                Bold = false,
                FontSize = 12.0f,
                Border = true,
                BorderColor = _grey,
                BorderWidth = 3,
                BackgroundColor = _black,
                ForeColor = _white,
                CellAlignment = BiomeCellFormat.Alignment.MiddleLeft,
                FlagCell = _bFlagCell,
                FlagCellColor = _flagColor
            };
        }

        private static BiomeCellFormat GetRightCellFormat()
        {
            var _black = Int32.Parse("FF000000", System.Globalization.NumberStyles.HexNumber);
            var _white = Int32.Parse("FFFFFFFF", System.Globalization.NumberStyles.HexNumber);
            var _black2 = Int32.Parse("FF000000", System.Globalization.NumberStyles.HexNumber);

            return new BiomeCellFormat()
            {
                Bold = false,
                FontSize = 12.0f,
                Border = true,
                BorderColor = _black2,
                BorderWidth = 3,
                BackgroundColor = _white,
                ForeColor = _black,
                CellAlignment = BiomeCellFormat.Alignment.MiddleLeft
            };
        }

        /// <summary>
        /// Adds each list value directly as a default answer, relying on ListValue being usable as
        /// an Answer.
        /// </summary>
        private static void ConvertValuesToDefaultAnswers(BiomeDictionary<ListValue> _values, QuestionType _qt)
        {
            foreach (ListValue lv in _values.Values)
            {
                // Pick lists should just be added as the list value
                _qt.DefaultAnswers.Add(lv);
            }
        }

        /// <summary>
        /// Each string goes through StringToAnswer, so a value that fails to parse for a Boolean,
        /// decimal or integer question becomes a null answer value.
        /// </summary>
        private static void ConvertValuesToDefaultAnswers(List<string> _values, QuestionType _qt)
        {
            foreach (string val in _values)
            {
                Answer answer = new Answer();
                answer.Value = StringToAnswer(val, _qt.BiomeDataType.InputMethod);
                _qt.DefaultAnswers.Add(answer);
            }
        }

        /// <summary>
        /// Any dependant parameter, or any parameter with list values, gets a pick list:
        /// multi-select when MultiValue is set, single otherwise. Other parameters are mapped by
        /// their DataType string. A DataType of "list" gives a multi pick list, and an unknown
        /// DataType falls back to text input. Float input allows 10 decimal places.
        /// </summary>
        private static BiomeDataType ParamToBDT(ReportRequestParameter _requestParam)
        {
            AbstractInputMethod _method = null;
            if (_requestParam.IsDynamicDependantParam || (_requestParam.ListValues != null && _requestParam.ListValues.Count > 0))
            {
                if (_requestParam.MultiValue)
                {
                    _method = new MultiPickListInputMethod();
                }
                else
                {
                    _method = new SinglePickListInputMethod();
                }
            }
            else
            {
                switch (_requestParam.DataType)
                {
                    case "Boolean":
                        _method = new TrueFalseInputMethod();
                        break;
                    case "Float":
                        _method = new DecimalInputMethod();
                        ((DecimalInputMethod) _method).NumberOfDecimalPlaces = 10;
                        break;
                    case "Integer":
                        _method = new IntegerInputMethod();
                        break;
                    case "list":
                        _method = new MultiPickListInputMethod();
                        break;
                    case "DateTime":
                        _method = new DateTimeInputMethod();
                        break;
                    case "Time":
                        _method = new TimeInputMethod();
                        break;
                    case "Date":
                        _method = new DateInputMethod();
                        break;
                    default:
                        _method = new TextInputMethod();
                        break;
                }
            }

            return new BiomeDataType(_method);
        }

        /// <summary>
        /// Parses the string according to the exact runtime type of the input method, so subclasses
        /// of these methods fall through to the plain string branch. A failed Boolean, decimal or
        /// integer parse returns null. Decimal results are wrapped in a ListValue. Every other
        /// result becomes a plain Answer.
        /// </summary>
        private static Answer StringToAnswer(string val, AbstractInputMethod _method)
        {
            object _realValue = null;
            if (_method.GetType() == typeof(TrueFalseInputMethod))
            {
                bool _bResult = false;
                if (bool.TryParse(val, out _bResult))
                {
                    _realValue = _bResult;
                }
                else
                {
                    return null;
                }
            }
            else if (_method.GetType() == typeof(DecimalInputMethod))
            {
                double _dbl = 0;
                if (double.TryParse(val, out _dbl))
                {
                    _realValue = _dbl;
                }
                else
                {
                    return null;
                }
            }
            else if (_method.GetType() == typeof(IntegerInputMethod))
            {
                int _iRes = 0;
                if (int.TryParse(val, out _iRes))
                {
                    _realValue = _iRes;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                _realValue = val;
            }

            if (_realValue == null) return null;

            if (_method.GetType() == typeof(DecimalInputMethod))
            {
                return new ListValue() {Value = _realValue};
            }
            return new Answer() {Value = _realValue};
        }

        #endregion STATIC METHODS
    }
}
