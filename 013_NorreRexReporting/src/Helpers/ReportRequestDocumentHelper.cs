/*
 * Turns a report render request into a form definition that asks the user for the report's
 * parameters. GenerateDocType sorts the parameters and makes one top-level question per
 * user-facing parameter. It holds dynamic dependant parameters back until every top-level question
 * exists, then attaches each one under its parent question through a trigger. It can also add a
 * summary grid question that lists every question with its current answer. ParamToBDT picks each
 * question's input method, and the pick-list casts and default matching in
 * GetQuestionTypeFromParam and SetDefaults depend on that choice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using NorreRex.Enums;
using NorreRex.Helpers;

namespace NorreRex.Reporting.Helpers
{
    public class ReportRequestDocumentHelper
    {
        /// <summary>
        /// Returns a new FormType whose Guid and Name come from the request. When _bAddGridQuestion
        /// is true and at least one top-level question was made, it also holds a grid question.
        /// Dependant questions sit under trigger actions rather than in docType.QuestionTypes, so
        /// they do not count toward that check.
        /// </summary>
        public static FormType GenerateDocType(ReportRenderRequest _request, bool _bAddGridQuestion)
        {
            // Sorts the caller's Parameters list in place by SequenceNumber. Questions are
            // therefore created in sequence order, and dependants are queued in that same order.
            _request.Parameters.Sort(delegate(ReportRequestParameter x, ReportRequestParameter y)
            {
                return x.SequenceNumber.CompareTo(y.SequenceNumber);
            });
            FormType docType = new FormType();
            docType.Guid = _request.Guid;
            docType.BonIdentifier = "PARAM_DOC_TYPE";
            docType.Name = _request.ReportName;
            docType.GeospatialType = GeospatialTypes.Qty0;
            docType.MobilityType = MobilityTypes.Qty0;
            // Dependants wait here until the loop below has made every parent question, so their
            // parent lookup can succeed no matter where the parent sits in the sequence.
            Queue<ReportRequestParameter> dependantQueue = new Queue<ReportRequestParameter>();
            foreach (ReportRequestParameter param in _request.Parameters)
            {
                if (param.IsDocInstanceParam || param.IsLocalTimeOffsetParam || param.IsUserGuidParam || param.IsDeviceIdParam)
                { continue; } //docInst, localTimeOffset and userGuid are all set by the writeback manager so don't need a question for it. Everything else that comes in does.
                // A dependant parameter gets no top-level question. SetupDependantParameters later
                // nests it under its parent's trigger.
                if (param.IsDynamicDependantParam)
                {
                    dependantQueue.Enqueue(param);
                }
                else
                {
                    // Top-level questions take the form's Guid as their parent.
                    QuestionType qt = GetQuestionTypeFromParam(param, docType.Guid);
                    docType.QuestionTypes.Add(qt);
                }
            }

            //now deal with all the dependants...
            SetupDependantParameters(dependantQueue, docType);

            // A request whose parameters are all skipped or all dependant gets no grid.
            if (_bAddGridQuestion && docType.QuestionTypes.Count > 0)
            {
                AddGrid(_request, docType);
            }
            return docType;
        }

        /// <summary>
        /// Drains the queue in FIFO order and attaches each dependant to the question whose
        /// BonIdentifier equals its ParentParameterName. Only the head is ever examined, so a head
        /// whose parent is never found stays put and blocks every entry behind it. After 500 passes
        /// the loop stops and the method throws.
        /// </summary>
        private static void SetupDependantParameters(Queue<ReportRequestParameter> _params, FormType _docType)
        {
            int checker = 0;
            // Each pass handles at most one entry, so checker counts passes, not entries.
            while (_params.Count > 0 && checker < 500)
            {
                checker++;
                // Peek, not Dequeue: the entry leaves the queue only after its parent is found, so
                // an unmatched head is retried on the next pass.
                ReportRequestParameter param = _params.Peek();
                foreach (QuestionType qt in _docType.AllQuestionTypes.Values)
                {
                    // BonIdentifier is set from the parameter Name in GetQuestionTypeFromParam,
                    // which is why it can be compared with the parent parameter's name.
                    if (qt.BonIdentifier == param.DynamicParameter.ParentParameterName)
                    {
                        AddDependantQuestion(qt, param);
                        _params.Dequeue();
                        // The break stops the search at the first match. The queue was just
                        // modified, and any later question with the same BonIdentifier is ignored.
                        break;
                    }
                }
            }
            if (checker == 500)
            {
                throw new Exception("Failed to set up dependant report params.");
            }
        }

        /// <summary>
        /// Builds a trigger on the parent question that carries two actions. The first is a
        /// QuestionAction that owns the dependant question. The second is a
        /// FillDependantReportListAction that links the parent and dependant question Guids and
        /// carries the dynamic parameter definition.
        /// </summary>
        private static void AddDependantQuestion(QuestionType _parentQuestionType, ReportRequestParameter _parameter)
        {
            //first we need a trigger that has a condition to test against the parent question
            //and an action that modified the dependant param with the right query bits and an action that move the info from the parent question to the temp question
            BiomeTrigger trigger = new BiomeTrigger();
            // The trigger belongs to the parent question, so it hangs off that question's Triggers
            // and not off the form.
            _parentQuestionType.Triggers.Add(trigger);
            trigger.ParentObjectGuid = _parentQuestionType.Guid;

            // The condition targets the parent question by its Guid, with operator Qty11.
            BiomeCondition<string> condition = new BiomeCondition<string>();
            trigger.Conditions.Add(condition);
            condition.ConditionTarget = typeof(Question);
            condition.ConditionTargetGuid = _parentQuestionType.Guid;
            condition.Operator = FilterOperator.Qty11;

            // This action owns the dependant question, and the trigger owns the action through its
            // Guid.
            QuestionAction action = new QuestionAction();
            action.ParentObjectGuid = trigger.Guid;
            trigger.Actions.Add(action);

            // The dependant question's parent Guid is the action's Guid, not the form's. Because
            // IsDynamicDependantParam is true, ParamToBDT gives it a pick list, and it starts with
            // an empty static list.
            QuestionType depQuestionType = GetQuestionTypeFromParam(_parameter, action.Guid);
            action.QuestionTypes.Add(depQuestionType);

            // Added after the QuestionAction, so the target question Guid it stores already
            // exists.
            FillDependantReportListAction action2 = new FillDependantReportListAction();
            action2.ParentObjectGuid = trigger.Guid;
            action2.ParentQuestionTypeGuid = _parentQuestionType.Guid;
            action2.TargetQuestionTypeGuid = depQuestionType.Guid;
            action2.ReportParam = _parameter.DynamicParameter;
            trigger.Actions.Add(action2);
        }

        /// <summary>
        /// Builds one question from a parameter. Its parent Guid is either the form's or an
        /// action's, depending on the caller.
        /// </summary>
        private static QuestionType GetQuestionTypeFromParam(ReportRequestParameter _requestParam, Guid _parentGuid)
        {
            QuestionType qt = new QuestionType();
            qt.ParentObjectGuid = _parentGuid;
            qt.BiomeDataType = ParamToBDT(_requestParam);
            // The display name prefers the description and falls back to the parameter name when
            // the description is null or empty.
            if (string.IsNullOrEmpty(_requestParam.Description))
            { qt.Name = _requestParam.Name; }
            else
            { qt.Name = _requestParam.Description; }
            qt.Description = "Report Parameters";
            // The +1 shift turns sequence 0 into 1, so no parameter question shares sequence 0
            // with the grid question that AddGrid creates.
            qt.SequenceNumber = _requestParam.SequenceNumber + 1;
            // BonIdentifier is the key used both by the dependant parent lookup and by the grid's
            // "@Doc.Q[...]" value expression.
            qt.BonIdentifier = _requestParam.Name;
            qt.SkipInNextEntryMode = true;
            qt.ListTypeGuid = Guid.Empty;
            qt.Required = false;
            // A question is required only when the parameter allows neither blank nor null.
            if (!_requestParam.AllowBlank && !_requestParam.IsNullable)
            { qt.Required = true; }
            // These casts hold because ParamToBDT chose a single or multi pick list for every
            // parameter that has list values or is a dynamic dependant. A dynamic dependant
            // without list values gets an empty, non-null list in the branch below.
            if (_requestParam.ListValues != null && _requestParam.ListValues.Count > 0)
            {
                ((AbstractPickListInputMethod)qt.BiomeDataType.InputMethod).StaticListValues = _requestParam.ListValues;
                // The first list value by sequence becomes the default answer. SetDefaults
                // replaces the whole DefaultAnswers collection whenever it parses any default, so
                // this default survives only if no default values parse.
                Answer firstListValue = ListHelper.GetListSortedBySequence<ListValue>(_requestParam.ListValues).First();
                firstListValue.QuestionGuid = qt.Guid;
                firstListValue.QuestionTypeGuid = qt.Guid;
                qt.DefaultAnswers.Add(firstListValue);
            }
            else if (_requestParam.IsDynamicDependantParam)
            {
                ((AbstractPickListInputMethod)qt.BiomeDataType.InputMethod).StaticListValues = new BiomeDictionary<ListValue>();
            }
            // Runs last so that the pick-list values are already in place for default matching.
            SetDefaults(qt, _requestParam);
            return qt;
        }

        /// <summary>
        /// Parses the parameter's default value strings according to DataType. The strings are
        /// matched case-sensitively, and only "String", "Boolean", "DateTime", "Integer" and
        /// "Float" are handled, so types such as "Date", "Time" or "list" yield nothing. Strings
        /// that fail to parse are dropped. If none survive, the question's existing defaults are
        /// left untouched.
        /// </summary>
        private static void SetDefaults(QuestionType _qt, ReportRequestParameter _requestParam)
        {
            // With no default values, the first-list-value default set earlier is kept.
            if (_requestParam.DefaultValues == null || _requestParam.DefaultValues.Count == 0)
            { return; }
            //put in default answers
            List<object> defaults = new List<object>();
            // For example, DataType "Integer" with defaults {"5", "x"} yields {5}, because "x"
            // fails int.TryParse.
            switch (_requestParam.DataType)
            {
                case "String":
                    foreach (string s in _requestParam.DefaultValues)
                    { defaults.Add(s); }
                    break;
                case "Boolean":
                    foreach (string s in _requestParam.DefaultValues)
                    { 
                        // Fully qualified because the enclosing namespace has its own TypeHelper,
                        // which would otherwise bind first. Strings that give no tristate are
                        // skipped.
                        Tristate? val = NorreRex.Helpers.TypeHelper.ConvertStringToTristate(s);
                        if (val.HasValue)
                        { defaults.Add(val.Value); }
                    }
                    break;
                case "DateTime":
                    foreach (string s in _requestParam.DefaultValues)
                    {
                        DateTime val;
                        // Parsed with the current culture's rules, so the same string can yield a
                        // different date or fail on another machine.
                        if (DateTime.TryParse(s, out val))
                        { defaults.Add(val); }
                    }
                    break;
                case "Integer":
                    foreach (string s in _requestParam.DefaultValues)
                    {
                        int val;
                        if (int.TryParse(s, out val))
                        { defaults.Add(val); }
                    }
                    break;
                case "Float":
                    foreach (string s in _requestParam.DefaultValues)
                    {
                        double val;
                        if (double.TryParse(s, out val))
                        { defaults.Add(val); }
                    }
                    break;
            }
            // Only now is DefaultAnswers replaced with a new dictionary, which discards the
            // first-list-value default added in GetQuestionTypeFromParam.
            if (defaults.Count > 0)
            {
                _qt.DefaultAnswers = new BiomeDictionary<Answer>();
                foreach (object val in defaults)
                {
                    if (val == null)
                    { continue; }
                    // A pick-list default must be one of the list's own values. Other input
                    // methods get a freshly created answer.
                    if (_qt.BiomeDataType.InputMethod is AbstractPickListInputMethod)
                    {
                        // A pick list with no static list cannot match anything, so its defaults
                        // are skipped.
                        if (((AbstractPickListInputMethod)_qt.BiomeDataType.InputMethod).StaticListValues == null)
                        { continue; }
                        // Compares by ToString, so the int default 3 matches a list value whose
                        // Value is the int 3 or the string "3". FirstOrDefault on a dictionary
                        // returns a default pair whose Value is null when nothing matches.
                        KeyValuePair<Guid, ListValue> match = ((AbstractPickListInputMethod)_qt.BiomeDataType.InputMethod).StaticListValues.FirstOrDefault(delegate(KeyValuePair<Guid, ListValue> lv)
                        {
                            return lv.Value.Value.ToString() == val.ToString();
                        });
                        // Only when no Value matches is ExtendedValue tried.
                        if (match.Value == null)
                        {
                            match = ((AbstractPickListInputMethod)_qt.BiomeDataType.InputMethod).StaticListValues.FirstOrDefault(delegate(KeyValuePair<Guid, ListValue> lv)
                            { //use the extended value?
                                return lv.Value.ExtendedValue.ToString() == val.ToString();
                            });
                        }
                        // Defaults that match neither Value nor ExtendedValue are dropped
                        // silently, which can leave DefaultAnswers empty.
                        if (match.Value != null)
                        { _qt.DefaultAnswers.Add(match.Value); }
                    }
                    else
                    {
                        // Both the question and question-type Guids are set to the question type's
                        // Guid, as in GetQuestionTypeFromParam.
                        Answer a = QuestionAnswerHelper.CreateAnswer(val);
                        a.QuestionGuid = _qt.Guid;
                        a.QuestionTypeGuid = _qt.Guid;
                        _qt.DefaultAnswers.Add(a);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a 4-column table: two padding columns, 10 wide, around a name column and a value
        /// column, each 384 wide. It has a header row, one 90-high row per question, and a 10-high
        /// padding row at the bottom. The table is wrapped in a question with sequence 0.
        /// </summary>
        private static void AddGrid(ReportRenderRequest _request, AbstractDocumentType _docType)
        {
            SummaryInputMethod grid = new SummaryInputMethod();
            grid.DynamicTable = new BiomeTable();
            grid.DynamicTable.Columns.Add(new BiomeColumn() { ColumnIdentifier = Guid.NewGuid(), SequenceNumber = 0, Name = "Padding Left", Width = 10 });
            grid.DynamicTable.Columns.Add(new BiomeColumn() { ColumnIdentifier = Guid.NewGuid(), SequenceNumber = 1, Name = "Parameter Name", Width = 384 });
            grid.DynamicTable.Columns.Add(new BiomeColumn() { ColumnIdentifier = Guid.NewGuid(), SequenceNumber = 2, Name = "Set Value", Width = 384 });
            grid.DynamicTable.Columns.Add(new BiomeColumn() { ColumnIdentifier = Guid.NewGuid(), SequenceNumber = 3, Name = "Padding Right", Width = 10 });
            // Header row 0 is added by hand, so the first question row takes SequenceNumber 1 from
            // the row count.
            grid.DynamicTable.Rows.Add(new BiomeRow() { SequenceNumber = 0, Height = 90 });
            grid.DynamicTable.Rows[0].Cells.Add(CreatePaddingCell(grid.DynamicTable.Columns[0].ColumnIdentifier));
            grid.DynamicTable.Rows[0].Cells.Add(new BiomeCell() { CellValue = "Parameter Name", SequenceNumber = 0, Format = GetTopCellFormat(), ColumnIdentifier = grid.DynamicTable.Columns[1].ColumnIdentifier });
            grid.DynamicTable.Rows[0].Cells.Add(new BiomeCell() { CellValue = "Set Value", SequenceNumber = 1, Format = GetTopCellFormat(), ColumnIdentifier = grid.DynamicTable.Columns[2].ColumnIdentifier });
            grid.DynamicTable.Rows[0].Cells.Add(CreatePaddingCell(grid.DynamicTable.Columns[3].ColumnIdentifier));
            // The question list is read before docGrid is added, so the grid never lists itself.
            IOrderedEnumerable<QuestionType> sorted = ListHelper.GetListSortedBySequence<QuestionType>(_docType.AllQuestionTypes);
            int seqNum = 2;
            foreach (QuestionType qt in sorted)
            {
                // The row's SequenceNumber equals the row count before it is added. With 3
                // questions, the rows are numbered 1, 2 and 3, and the bottom row is 4.
                BiomeRow row = new BiomeRow() { SequenceNumber = grid.DynamicTable.Rows.Count, Height = 90 };
                grid.DynamicTable.Rows.Add(row);
                row.Cells.Add(CreatePaddingCell(grid.DynamicTable.Columns[0].ColumnIdentifier));
                row.Cells.Add(new BiomeCell() { CellValue = qt.Name, SequenceNumber = 0, Format = GetLeftCellFormat(qt.Required), ColumnIdentifier = grid.DynamicTable.Columns[1].ColumnIdentifier });
                // The value cell holds an expression, not a value. A question whose BonIdentifier
                // is "StartDate" gives "@Doc.Q[StartDate].Answer.Value".
                string cellval = string.Format("@Doc.Q[{0}].Answer.Value", qt.BonIdentifier);
                row.Cells.Add(new BiomeCell() { CellValue = cellval, SequenceNumber = 1, Format = GetRightCellFormat(), ColumnIdentifier = grid.DynamicTable.Columns[2].ColumnIdentifier });
                row.Cells.Add(CreatePaddingCell(grid.DynamicTable.Columns[3].ColumnIdentifier));
                seqNum++;
            }
            BiomeRow bottomRow = new BiomeRow() { SequenceNumber = grid.DynamicTable.Rows.Count, Height = 10 };
            grid.DynamicTable.Rows.Add(bottomRow);
            bottomRow.Cells.Add(CreatePaddingCell(grid.DynamicTable.Columns[0].ColumnIdentifier));
            bottomRow.Cells.Add(CreatePaddingCell(grid.DynamicTable.Columns[1].ColumnIdentifier));
            bottomRow.Cells.Add(CreatePaddingCell(grid.DynamicTable.Columns[2].ColumnIdentifier));
            bottomRow.Cells.Add(CreatePaddingCell(grid.DynamicTable.Columns[3].ColumnIdentifier));
            // The table becomes the question's data type through a SummaryInputMethod.
            BiomeDataType bdt = new BiomeDataType(grid);
            QuestionType docGrid = new QuestionType();
            docGrid.ParentObjectGuid = _docType.Guid;
            docGrid.BiomeDataType = bdt;
            docGrid.Name = "Set Parameters";
            docGrid.Description = "Parameters";
            docGrid.SequenceNumber = 0;

            // Added last, but its sequence 0 places it before the parameter questions, which start
            // at 1.
            _docType.QuestionTypes.Add(docGrid);
        }

        /// <summary>
        /// Padding cells have no value and are told apart only by their column.
        /// </summary>
        private static BiomeCell CreatePaddingCell(Guid _columnId)
        {
            return new BiomeCell() { SequenceNumber = 1, Format = GetPaddingCellFormat(), ColumnIdentifier = _columnId };
        }

        private static BiomeCellFormat GetPaddingCellFormat()
        {
            // HexNumber reads all eight digits as a 32-bit pattern, so any string starting "FF"
            // gives a negative int; "FFFFFFFF" becomes -1.
            int foreColor = Int32.Parse("FFFFFFFF", System.Globalization.NumberStyles.HexNumber);
            int backColor = Int32.Parse("FF0033FF", System.Globalization.NumberStyles.HexNumber);
            int borderColor = Int32.Parse("FF0033FF", System.Globalization.NumberStyles.HexNumber);
            return new BiomeCellFormat()
            {
                Bold = true,
                FontSize = 12.0f,
                Border = false,
                BorderColor = borderColor,
                BorderWidth = 1,
                BackgroundColor = backColor,
                ForeColor = foreColor,
                CellAlignment = BiomeCellFormat.Alignment.Default
            };
        }

        private static BiomeCellFormat GetTopCellFormat()
        {
            int foreColor = Int32.Parse("FFFFFFFF", System.Globalization.NumberStyles.HexNumber);
            int backColor = Int32.Parse("FF0033FF", System.Globalization.NumberStyles.HexNumber);
            int borderColor = Int32.Parse("FF000000", System.Globalization.NumberStyles.HexNumber);
            return new BiomeCellFormat()
            {
                Bold = true,
                FontSize = 12.0f,
                Border = true,
                BorderColor = borderColor,
                BorderWidth = 1,
                BackgroundColor = backColor,
                ForeColor = foreColor,
                CellAlignment = BiomeCellFormat.Alignment.Default
            };
        }

        /// <summary>
        /// The name-cell style. Required questions get a flagged cell, and optional ones keep flag
        /// false with flag colour 0.
        /// </summary>
        private static BiomeCellFormat GetLeftCellFormat(bool _bRequired)
        {
            int foreColor = Int32.Parse("FFFFFFFF", System.Globalization.NumberStyles.HexNumber);
            bool flag = false;
            int flagColor = 0;
            if (_bRequired)
            {
                flag = true;
                flagColor = Int32.Parse("FFFF0000", System.Globalization.NumberStyles.HexNumber); //red!
            }
            int backColor = Int32.Parse("FF000000", System.Globalization.NumberStyles.HexNumber);
            int borderColor = Int32.Parse("FF444444", System.Globalization.NumberStyles.HexNumber);

            return new BiomeCellFormat()
            {
                Bold = false,
                FontSize = 12.0f,
                Border = true,
                BorderColor = borderColor,
                BorderWidth = 3,
                BackgroundColor = backColor,
                ForeColor = foreColor,
                CellAlignment = BiomeCellFormat.Alignment.Default,
                FlagCell = flag,
                FlagCellColor = flagColor
            };
        }

        private static BiomeCellFormat GetRightCellFormat()
        {
            int foreColor = Int32.Parse("FF000000", System.Globalization.NumberStyles.HexNumber);
            int backColor = Int32.Parse("FFFFFFFF", System.Globalization.NumberStyles.HexNumber);
            int borderColor = Int32.Parse("FF000000", System.Globalization.NumberStyles.HexNumber);
            return new BiomeCellFormat()
            {
                Bold = false,
                FontSize = 12.0f,
                Border = true,
                BorderColor = borderColor,
                BorderWidth = 3,
                BackgroundColor = backColor,
                ForeColor = foreColor,
                CellAlignment = BiomeCellFormat.Alignment.Default
            };
        }

        private static void ConvertValuesToDefaultAnswers(BiomeDictionary<ListValue> _values, QuestionType _qt)
        {
            foreach (ListValue li in _values.Values)
            {
                _qt.DefaultAnswers.Add(li);
            }
        }

        private static void ConvertValuesToDefaultAnswers(List<string> _values, QuestionType _qt)
        {
            foreach (string val in _values)
            {
                Answer a = new Answer();
                a.Value = StringToAnswer(val, _qt.BiomeDataType.InputMethod);
                _qt.DefaultAnswers.Add(a);
            }
        }

        /// <summary>
        /// Picks the input method. Any parameter with list values, or any dynamic dependant, gets a
        /// pick list whatever its DataType, and MultiValue chooses multi over single. Other
        /// parameters map by their exact, case-sensitive DataType string, and unrecognised types
        /// such as "String" fall back to text input.
        /// </summary>
        private static BiomeDataType ParamToBDT(ReportRequestParameter _requestParam)
        {
            AbstractInputMethod method = null;
            if (_requestParam.IsDynamicDependantParam || (_requestParam.ListValues != null && _requestParam.ListValues.Count > 0))
            {
                if (_requestParam.MultiValue)
                { method = new MultiPickListInputMethod(); }
                else
                { method = new SinglePickListInputMethod(); }
            }
            else
            {
                switch (_requestParam.DataType)
                {
                    case "Boolean":
                        method = new TrueFalseInputMethod();
                        break;
                    // Float parameters get 10 decimal places.
                    case "Float":
                        method = new DecimalInputMethod();
                        ((DecimalInputMethod)method).NumberOfDecimalPlaces = 10;
                        break;
                    case "Integer":
                        method = new IntegerInputMethod();
                        break;
                    // This case matches only lowercase "list" and only when the parameter has no
                    // list values. It gives a multi pick list with no static values.
                    case "list":
                        method = new MultiPickListInputMethod();
                        break;
                    case "DateTime":
                        method = new DateTimeInputMethod();
                        break;
                    case "Time":
                        method = new TimeInputMethod();
                        break;
                    case "Date":
                        method = new DateInputMethod();
                        break;
                    default:
                        method = new TextInputMethod();
                        break;
                }
            }
            return new BiomeDataType(method);
        }

        private static Answer StringToAnswer(string val, AbstractInputMethod _method)
        {
            object value = null;
            if (_method.GetType() == typeof(TrueFalseInputMethod))
            {
                bool bval;
                if (Boolean.TryParse(val, out bval))
                { value = bval; }
                else
                { return null; }
            }
            else if (_method.GetType() == typeof(DecimalInputMethod))
            {
                double fval;
                if (Double.TryParse(val, out fval))
                { value = fval; }
                else
                { return null; }
            }
            else if (_method.GetType() == typeof(IntegerInputMethod))
            {
                int ival;
                if (Int32.TryParse(val, out ival))
                { value = ival; }
                else
                { return null; }
            }
            else
            {
                value = val;
            }
            if (value == null)
            { return null; }
            if (_method.GetType() == typeof(DecimalInputMethod))
            {
                return new ListValue() { Value = value };
            }
            return new Answer() { Value = value };
        }
    }
}
