using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using NorreRex.Enums;
using NorreRex.Interfaces;
using NorreRex.Local.Enums;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;

namespace NorreRex.Helpers
{
    /// <summary>
    /// Answers as text (for display, reports and queries), answers compared, created and copied,
    /// and evaluated values turned into the data type of a question type.
    /// </summary>
    public static class QuestionAnswerHelper
    {
        private const string SEPARATOR = ", ";

        #region Text
        public static string NamedPropertyValueToString(NamedPropertyValues _value)
        {
            switch (_value)
            {
                case NamedPropertyValues.TodayEndOfDay: return "Today (End of Day)";
                case NamedPropertyValues.TomorrowEndOfDay: return "Tomorrow (End of Day)";
                case NamedPropertyValues.YesterdayEndOfDay: return "Yesterday (End of Day)";
                default: return _value.ToString();
            }
        }

        public static string GetAnswerString(BiomeDataType _dataType, Answer _answer)
        {
            return GetAnswerString(_dataType, _answer, AnswerValueTypes.Value);
        }

        /// <summary>
        /// One part of an answer as text; the value is formatted for its input method (dates as
        /// date or time only, decimals to their places).
        /// </summary>
        public static string GetAnswerString(BiomeDataType _dataType, Answer _answer, AnswerValueTypes _valueType)
        {
            if (_answer == null)
                return string.Empty;
            switch (_valueType)
            {
                case AnswerValueTypes.ExtendedValue:
                    return _answer.ExtendedValue == null ? string.Empty : Convert.ToString(_answer.ExtendedValue, CultureInfo.CurrentCulture);
                case AnswerValueTypes.ExternalIdentifier:
                    return _answer.ExternalIdentifier ?? string.Empty;
                case AnswerValueTypes.Description:
                    return _answer.Description ?? string.Empty;
                case AnswerValueTypes.ReportInfo:
                    return _answer.ReportInfo ?? string.Empty;
                default:
                    return GetAnswerString(_dataType, _answer.Value);
            }
        }

        public static string GetAnswerString(BiomeDataType _dataType, object _value)
        {
            if (_value is Answer)
                return GetAnswerString(_dataType, (Answer) _value);
            if (_value == null)
                return string.Empty;
            AbstractInputMethod inputMethod = _dataType == null ? null : _dataType.InputMethod;
            if (_value is NamedPropertyValues)
                return NamedPropertyValueToString((NamedPropertyValues) _value);
            if (_value is DateTime)
            {
                DateTime date = (DateTime) _value;
                if (inputMethod is DateInputMethod)
                    return date.ToShortDateString();
                if (inputMethod is TimeInputMethod)
                    return date.ToShortTimeString();
                return date.ToShortDateString() + " " + date.ToShortTimeString();
            }
            if (_value is double && inputMethod is DecimalInputMethod)
                return ((double) _value).ToString("F" + ((DecimalInputMethod) inputMethod).NumberOfDecimalPlaces, CultureInfo.CurrentCulture);
            if (_value is Position)
                return ((Position) _value).ToString(false);
            if (_value is INamedObject)
                return ((INamedObject) _value).Name ?? string.Empty;
            return Convert.ToString(_value, CultureInfo.CurrentCulture);
        }

        public static string AnswersToString(BiomeDictionary<Answer> _answers, BiomeDataType _dataType)
        {
            return AnswersToString(_answers, _dataType, SEPARATOR, string.Empty, AnswerValueTypes.Value);
        }

        /// <summary>
        /// The active answers in sequence order, each as text (put into _formatString when one is
        /// given), joined by _separator.
        /// </summary>
        public static string AnswersToString(BiomeDictionary<Answer> _answers, BiomeDataType _dataType, string _separator, string _formatString, AnswerValueTypes _valueType)
        {
            if (_answers == null)
                return string.Empty;
            IEnumerable<string> texts = ActiveAnswers(_answers)
                .Select(a => GetAnswerString(_dataType, a, _valueType))
                .Where(t => !String.IsNullOrEmpty(t))
                .Select(t => String.IsNullOrEmpty(_formatString) ? t : string.Format(_formatString, t));
            return string.Join(_separator ?? SEPARATOR, texts);
        }

        public static string GetExtendedValuesToString(BiomeDictionary<Answer> _answers)
        {
            return GetExtendedValuesToString(_answers, "{0}" + SEPARATOR, SEPARATOR, null);
        }

        /// <summary>
        /// Each active answer's extended value (its value when it has none), with the
        /// replacements applied, put into _format one after another; the trailing _separator is
        /// cut off. E.g. format "'{0}', " and separator ", " give "'a', 'b'".
        /// </summary>
        public static string GetExtendedValuesToString(BiomeDictionary<Answer> _answers, string _format, string _separator, List<KeyValuePair<string, string>> _replacements)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Answer answer in ActiveAnswers(_answers))
            {
                object value = answer.ExtendedValue ?? answer.Value;
                if (value == null)
                    continue;
                string text = Convert.ToString(value, CultureInfo.InvariantCulture);
                if (_replacements != null)
                {
                    foreach (KeyValuePair<string, string> replacement in _replacements)
                        text = text.Replace(replacement.Key, replacement.Value);
                }
                sb.Append(string.Format(_format, text));
            }
            string result = sb.ToString();
            if (!String.IsNullOrEmpty(_separator) && result.EndsWith(_separator))
                result = result.Substring(0, result.Length - _separator.Length);
            return result;
        }

        public static string GetReportInformationToString(BiomeDictionary<Answer> _answers)
        {
            return string.Join(SEPARATOR, ActiveAnswers(_answers).Select(a => a.ReportInfo).Where(t => !String.IsNullOrEmpty(t)));
        }

        public static string GetIdentifiersToString(BiomeDictionary<Answer> _answers)
        {
            return string.Join(SEPARATOR, ActiveAnswers(_answers).Select(a => a.ExternalIdentifier).Where(t => !String.IsNullOrEmpty(t)));
        }

        private static IEnumerable<Answer> ActiveAnswers(BiomeDictionary<Answer> _answers)
        {
            if (_answers == null)
                return Enumerable.Empty<Answer>();
            return _answers.Values.Where(a => a != null && a.Active).OrderBy(a => a.SequenceNumber);
        }
        #endregion

        #region Comparing
        /// <summary>
        /// Values are equal when both are missing, when they stand for the same object (Guid), when
        /// they compare equal (numbers of different types as numbers), or when they are Equal.
        /// </summary>
        public static bool ValuesEqual(object _value1, object _value2)
        {
            if (_value1 == null || _value2 == null)
                return _value1 == null && _value2 == null;
            if (_value1 is IBiomeObject && _value2 is IBiomeObject)
                return ((IBiomeObject) _value1).Guid == ((IBiomeObject) _value2).Guid;
            if (_value1.GetType() == _value2.GetType() && _value1 is IComparable)
                return ((IComparable) _value1).CompareTo(_value2) == 0;
            if (IsNumber(_value1) && IsNumber(_value2))
                return Convert.ToDouble(_value1, CultureInfo.InvariantCulture) == Convert.ToDouble(_value2, CultureInfo.InvariantCulture);
            return _value1.Equals(_value2);
        }

        private static bool IsNumber(object _o)
        {
            return _o is int || _o is long || _o is short || _o is double || _o is float || _o is decimal;
        }

        /// <summary>
        /// With _bValueOnly only the values are compared; otherwise the extended value, list value
        /// and unit of measure must match as well.
        /// </summary>
        public static bool AnswerValuesEqual(Answer _answer1, Answer _answer2, bool _bValueOnly)
        {
            if (_answer1 == null || _answer2 == null)
                return _answer1 == null && _answer2 == null;
            if (!ValuesEqual(_answer1.Value, _answer2.Value))
                return false;
            if (_bValueOnly)
                return true;
            return ValuesEqual(_answer1.ExtendedValue, _answer2.ExtendedValue)
                && _answer1.ListValueGuid == _answer2.ListValueGuid
                && _answer1.UnitOfMeasureValueGuid == _answer2.UnitOfMeasureValueGuid;
        }
        #endregion

        #region Creating
        public static Answer CreateAnswer(object _value)
        {
            Answer answer = new Answer();
            answer.Value = _value;
            return answer;
        }

        /// <summary>
        /// A new answer holding the value, added after the question's answers.
        /// </summary>
        public static Answer CreateAnswerAndAddtoQuestion(Question _question, object _value)
        {
            Answer answer = CreateAnswer(_value);
            answer.QuestionGuid = _question.Guid;
            answer.QuestionTypeGuid = _question.QuestionTypeGuid;
            answer.SequenceNumber = _question.Answers.Count;
            _question.Answers.Add(answer);
            return answer;
        }

        /// <summary>
        /// Replaces the destination's answers with copies (new Guids) of the source's.
        /// </summary>
        public static void CopyAnswers(BiomeDictionary<Answer> _source, BiomeDictionary<Answer> _destination)
        {
            _destination.Clear();
            foreach (Answer answer in _source.Values)
            {
                Answer copy = (Answer) answer.Clone();
                copy.Guid = Guid.NewGuid();
                _destination.Add(copy);
            }
        }

        /// <summary>
        /// A named value as what it stands for now: "Myself" as the user's Guid, the named days as
        /// dates (moved by the hours in the extended value).
        /// </summary>
        public static object GetRelativeAnswerValue(Answer _answer, Guid _currentUserGuid)
        {
            if (!(_answer.Value is NamedPropertyValues))
                return _answer.Value;
            NamedPropertyValues named = (NamedPropertyValues) _answer.Value;
            if (named == NamedPropertyValues.Myself)
                return _currentUserGuid;
            double hours = _answer.ExtendedValue is double ? (double) _answer.ExtendedValue : 0;
            return DateTimeHelper.GetRelativeValue(named, hours);
        }

        /// <summary>
        /// Ties the answers to their question and type; with _bRemoveEmpty, answers without a
        /// value are dropped.
        /// </summary>
        public static void SanitizeQuestionAnswerValues(Guid _documentGuid, Guid _documentTypeGuid, Question _question, QuestionType _questionType, bool _bRemoveEmpty)
        {
            if (_question == null || _question.Answers == null)
                return;
            foreach (Answer answer in _question.Answers.Values.ToList())
            {
                if (_bRemoveEmpty && answer.Value == null)
                {
                    _question.Answers.Remove(answer);
                    continue;
                }
                answer.QuestionGuid = _question.Guid;
                answer.QuestionTypeGuid = _questionType != null ? _questionType.Guid : _question.QuestionTypeGuid;
            }
        }
        #endregion

        #region Data types
        /// <summary>
        /// An evaluated value in the question type's data type: answers give their value, lists
        /// their first item, text is parsed into numbers, dates, Guids and enums.
        /// </summary>
        public static object GetBestDataType(QuestionType _questionType, object _value)
        {
            if (_value is Answer)
                _value = ((Answer) _value).Value;
            if (_value is BiomeDictionary<Answer>)
            {
                Answer first = ActiveAnswers((BiomeDictionary<Answer>) _value).FirstOrDefault();
                _value = first == null ? null : first.Value;
            }
            if (_value == null || _questionType == null || _questionType.BiomeDataType == null || _questionType.BiomeDataType.DataType == null)
                return _value;
            Type target = _questionType.BiomeDataType.DataType.Type;
            if (target == null || target.IsInstanceOfType(_value))
                return _value;
            try
            {
                if (target == typeof(Guid))
                    return _value is IBiomeObject ? ((IBiomeObject) _value).Guid : new Guid(_value.ToString());
                if (target.IsEnum)
                    return _value is string ? Enum.Parse(target, (string) _value, true) : Enum.ToObject(target, _value);
                if (target == typeof(string))
                    return Convert.ToString(_value, CultureInfo.InvariantCulture);
                if (_value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
                    return Convert.ChangeType(_value, target, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
            }
            return _value;
        }

        /// <summary>
        /// An evaluated value as answers: one per item of a list, each in the question type's data
        /// type.
        /// </summary>
        public static BiomeDictionary<Answer> GetBestDataTypeAnswerDictionary(QuestionType _questionType, object _value)
        {
            BiomeDictionary<Answer> answers = new BiomeDictionary<Answer>();
            if (_value is BiomeDictionary<Answer>)
            {
                foreach (Answer answer in ((BiomeDictionary<Answer>) _value).Values)
                    answers.Add(CreateAnswer(GetBestDataType(_questionType, answer.Value)));
            }
            else if (_value is IEnumerable && !(_value is string))
            {
                foreach (object item in (IEnumerable) _value)
                    answers.Add(CreateAnswer(GetBestDataType(_questionType, item)));
            }
            else if (_value != null)
            {
                answers.Add(CreateAnswer(GetBestDataType(_questionType, _value)));
            }
            int sequence = 0;
            foreach (Answer answer in answers.Values)
                answer.SequenceNumber = sequence++;
            return answers;
        }
        #endregion

        #region Input pages

        /// <summary>
        /// The question's answers as the list an input page edits: active ones, in sequence order.
        /// </summary>
        public static List<Answer> CreateValueList(BiomeDictionary<Answer> _answers)
        {
            if (_answers == null) return new List<Answer>();
            return _answers.Values.Where(a => a.Active).OrderBy(a => a.SequenceNumber).ToList();
        }

        /// <summary>
        /// Checks an entered value against the input method's limits. On a failure _boundValue is
        /// the limit that was passed (the minimum or maximum), for the message.
        /// </summary>
        public static AnswerValidationResult ValidateAnswer(AbstractInputMethod _inputMethod, object _value, ref object _boundValue)
        {
            if (_value == null) return AnswerValidationResult.Valid;

            IntegerInputMethod integer = _inputMethod as IntegerInputMethod;
            if (integer != null && _value is int)
                return Compare((int)_value, integer.MinimumValue, integer.MaximumValue, ref _boundValue);

            LongInputMethod longInput = _inputMethod as LongInputMethod;
            if (longInput != null && (_value is long || _value is int))
                return Compare(Convert.ToInt64(_value), longInput.MinimumValue, longInput.MaximumValue, ref _boundValue);

            DecimalInputMethod decimalInput = _inputMethod as DecimalInputMethod;
            if (decimalInput != null && (_value is double || _value is int))
                return Compare(Convert.ToDouble(_value), decimalInput.MinimumValue, decimalInput.MaximumValue, ref _boundValue);

            AbstractDateTimeInputMethod dateTime = _inputMethod as AbstractDateTimeInputMethod;
            if (dateTime != null && _value is DateTime)
                return Compare((DateTime)_value, dateTime.MinimumValue, dateTime.MaximumValue, ref _boundValue);

            return AnswerValidationResult.Valid;
        }

        private static AnswerValidationResult Compare<T>(T _value, T? _minimum, T? _maximum, ref object _boundValue) where T : struct, IComparable<T>
        {
            if (_minimum.HasValue && _value.CompareTo(_minimum.Value) < 0)
            {
                _boundValue = _minimum.Value;
                return AnswerValidationResult.Low;
            }
            if (_maximum.HasValue && _value.CompareTo(_maximum.Value) > 0)
            {
                _boundValue = _maximum.Value;
                return AnswerValidationResult.High;
            }
            return AnswerValidationResult.Valid;
        }

        #endregion
    }
}
