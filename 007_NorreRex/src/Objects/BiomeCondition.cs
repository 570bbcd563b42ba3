/*
 * Evaluates a one-question trigger. The values come either from the caller or from the active
 * answers to the target question in a document, with nulls and empty strings dropped. The operator
 * then decides how those values must meet the constant list. Constants are converted to T when
 * set. When compared, each answer is converted to the constant's runtime type; Guids and Biome
 * objects are compared by Guid, and strings ignoring case. The condition round-trips through a
 * QueuedObject, and ToConditionString renders it for display.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// A simple trigger condition: the answers of one question type (ConditionTargetGuid) compared
    /// with constant values of type T by an operator. Null and NotNull look only at whether the
    /// question is answered; the negated operators are the negation of their positive form.
    /// </summary>
    [Serializable]
    public class BiomeCondition<T> : ICondition, ICondition<T>, IQueueSerializable
    {
        public BiomeCondition()
        {
            ConstantValues = new List<T>();
        }

        public Type ConditionTarget { get; set; }
        public Guid? ConditionTargetGuid { get; set; }
        public FilterOperator Operator { get; set; }
        public string Format { get; set; }
        public List<T> ConstantValues { get; set; }

        #region Constants
        public void SetConstantValues(object _o)
        {
            ConstantValues = new List<T>();
            // A string is itself IEnumerable, so it is excluded here and added as one constant
            // rather than one per character; a null argument leaves the list empty.
            if (_o is IEnumerable && !(_o is string))
            {
                foreach (object o in (IEnumerable) _o)
                    AddConstantValue(o);
            }
            else if (_o != null)
            {
                AddConstantValue(_o);
            }
        }

        public void SetConstantValues(List<T> _o)
        {
            ConstantValues = _o ?? new List<T>();
        }

        public void AddConstantValue(object _o)
        {
            // ToTarget returns the input unchanged when it cannot convert it, so the cast throws
            // InvalidCastException for a value of the wrong kind, such as "abc" with T as int.
            ConstantValues.Add((T) ToTarget(_o, typeof(T)));
        }

        public List<object> GetConstantValues()
        {
            return ConstantValues.Cast<object>().ToList();
        }
        #endregion

        #region Evaluation
        public bool IsConditionSatisfied(IList<T> _values, IDocument _document)
        {
            // A null list stays null and so falls back to the document's answers in the other
            // overload.
            return IsConditionSatisfied((IList) (_values == null ? null : _values.ToList()), _document);
        }

        /// <summary>
        /// Null values mean the condition is checked against the document's own answers to the
        /// target question type.
        /// </summary>
        public bool IsConditionSatisfied(IList _values, IDocument _document)
        {
            if (_values == null)
                _values = GetDocumentValues(_document);
            return Evaluate(_values);
        }

        /// <summary>
        /// The document type argument is not used; the values always come from the document.
        /// </summary>
        public bool IsConditionSatisfied(IDocumentType _documentType, IDocument _document)
        {
            return Evaluate(GetDocumentValues(_document));
        }

        private IList GetDocumentValues(IDocument _document)
        {
            List<object> values = new List<object>();
            // With no document or no target there are no values: Null and NotEquals hold, while
            // NotNull and Equals do not.
            if (_document == null || !ConditionTargetGuid.HasValue)
                return values;
            foreach (Question question in _document.AllQuestions.Values)
            {
                if (question.Active && question.QuestionTypeGuid == ConditionTargetGuid.Value)
                {
                    foreach (Answer answer in question.Answers.Values)
                    {
                        if (answer.Active)
                            values.Add(answer.Value);
                    }
                }
            }
            return values;
        }

        private bool Evaluate(IList _values)
        {
            List<object> values = new List<object>();
            foreach (object value in _values)
            {
                // Null and empty-string answers count as unanswered, so a single answer of ""
                // leaves the list empty and satisfies Null.
                if (value != null && !(value is string && ((string) value).Length == 0))
                    values.Add(value);
            }

            switch (Operator)
            {
                case FilterOperator.Null:
                    return values.Count == 0;
                case FilterOperator.NotNull:
                    return values.Count > 0;
                case FilterOperator.Equals:
                case FilterOperator.In:
                case FilterOperator.IncludesAny:
                    // These hold when at least one answer matches at least one constant, so with
                    // no constants they are false and their negations true.
                    return values.Any(v => ConstantValues.Any(c => AreEqual(v, c)));
                case FilterOperator.NotEquals:
                case FilterOperator.NotIn:
                    return !values.Any(v => ConstantValues.Any(c => AreEqual(v, c)));
                case FilterOperator.IncludesAll:
                    // Each constant must be matched by some answer; with an empty constant list
                    // this is true even when nothing is answered.
                    return ConstantValues.All(c => values.Any(v => AreEqual(v, c)));
                case FilterOperator.GreaterThan:
                    // Only the first constant is used, and one satisfying answer is enough: with
                    // constant 5 and answers 3 and 7, both GreaterThan and LessThan are true.
                    // Compare gives 0 on failure, so an answer that cannot be compared makes >=
                    // and <= true.
                    return values.Any(v => Compare(v) > 0);
                case FilterOperator.GreaterThanOrEqual:
                    return values.Any(v => Compare(v) >= 0);
                case FilterOperator.LessThan:
                    return values.Any(v => Compare(v) < 0);
                case FilterOperator.LessThanOrEqual:
                    return values.Any(v => Compare(v) <= 0);
                case FilterOperator.ContainsText:
                    return values.Any(v => ConstantValues.Any(c => Text(v).IndexOf(Text(c), StringComparison.CurrentCultureIgnoreCase) >= 0));
                case FilterOperator.NotContainsText:
                    return !values.Any(v => ConstantValues.Any(c => Text(v).IndexOf(Text(c), StringComparison.CurrentCultureIgnoreCase) >= 0));
                case FilterOperator.Like:
                    return values.Any(v => ConstantValues.Any(c => IsLike(v, c)));
                case FilterOperator.NotLike:
                    return !values.Any(v => ConstantValues.Any(c => IsLike(v, c)));
            }
            // Any operator not handled above evaluates to false.
            return false;
        }

        private static string Text(object _o)
        {
            return _o == null ? string.Empty : Convert.ToString(_o, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// SQL LIKE: % for any run of characters, _ for one.
        /// </summary>
        private static bool IsLike(object _value, object _pattern)
        {
            // Regex.Escape leaves % and _ as they are, so only they become wildcards; the anchors
            // make it a whole-text match, so "ab%" matches "ABc" but not "xab".
            string pattern = "^" + Regex.Escape(Text(_pattern)).Replace("%", ".*").Replace("_", ".") + "$";
            return Regex.IsMatch(Text(_value), pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        private static Guid? GuidOf(object _o)
        {
            if (_o is Guid) return (Guid) _o;
            if (_o is IBiomeObject) return ((IBiomeObject) _o).Guid;
            return null;
        }

        private static bool AreEqual(object _value, object _constant)
        {
            Guid? valueGuid = GuidOf(_value), constantGuid = GuidOf(_constant);
            // When either side is a Guid or a Biome object, the Guids are compared, and failing
            // that the two texts, ignoring case; so a Guid still matches its own string form.
            if (valueGuid.HasValue || constantGuid.HasValue)
                return valueGuid == constantGuid || Text(_value).Equals(Text(_constant), StringComparison.OrdinalIgnoreCase);
            if (_value is string || _constant is string)
                return Text(_value).Equals(Text(_constant), StringComparison.CurrentCultureIgnoreCase);
            // The answer is converted to the constant's runtime type, or to T for a null constant,
            // so a long 5 equals an int constant 5.
            object value = ToTarget(_value, _constant == null ? typeof(T) : _constant.GetType());
            return Equals(value, _constant);
        }

        /// <summary>
        /// The value compared with the first constant; 0 when either is missing or they cannot be
        /// compared.
        /// </summary>
        private int Compare(object _value)
        {
            if (ConstantValues.Count == 0 || ConstantValues[0] == null)
                return 0;
            object constant = ConstantValues[0];
            try
            {
                // The conversion does not throw, but CompareTo can on an unconverted value of
                // another type; that exception is caught and turned into 0.
                object value = ToTarget(_value, constant.GetType());
                return value is IComparable ? ((IComparable) value).CompareTo(constant) : 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        private static object ToTarget(object _o, Type _type)
        {
            // Conversion failures are caught and the original object is returned, so callers must
            // cope with an unconverted value.
            if (_o == null || _type.IsInstanceOfType(_o))
                return _o;
            Type target = Nullable.GetUnderlyingType(_type) ?? _type;
            try
            {
                if (target.IsEnum)
                    return _o is string ? Enum.Parse(target, (string) _o, true) : Enum.ToObject(target, _o);
                if (target == typeof(Guid))
                    return _o is IBiomeObject ? ((IBiomeObject) _o).Guid : new Guid(Text(_o));
                if (target == typeof(DateTime) && _o is string)
                    return DateTime.Parse((string) _o, CultureInfo.InvariantCulture);
                if (_o is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
                    return Convert.ChangeType(_o, target, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
            }
            return _o;
        }
        #endregion

        /// <summary>
        /// "Name = a, b" with the question type's name, or its Guid when it is not in the list.
        /// </summary>
        public string ToConditionString(BiomeDictionary<QuestionType> _variableName)
        {
            string name = ConditionTargetGuid.HasValue ? ConditionTargetGuid.Value.ToString() : string.Empty;
            if (ConditionTargetGuid.HasValue && _variableName != null && _variableName.ContainsKey(ConditionTargetGuid.Value))
                name = _variableName[ConditionTargetGuid.Value].Name;
            StringBuilder sb = new StringBuilder();
            sb.Append(name).Append(' ').Append(OperatorHelper.ToString(Operator));
            // Null and NotNull have no constants to show; for the others, constants 1 and 2 follow
            // the operator as "1, 2".
            if (Operator != FilterOperator.Null && Operator != FilterOperator.NotNull && ConstantValues.Count > 0)
            {
                sb.Append(' ');
                // Format is placed inside a composite format item, so "N2" turns 3 into "3.00" in
                // the current culture.
                sb.Append(string.Join(", ", ConstantValues.Select(c => string.IsNullOrEmpty(Format) ? Text(c) : string.Format("{0:" + Format + "}", c))));
            }
            return sb.ToString();
        }

        #region IQueueSerializable
        public QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = new QueuedObject();
            queuedObject.SetTypeName(GetType());
            queuedObject.Add("ConditionTarget", ConditionTarget == null ? null : TypeHelper.GetPortableTypeName(ConditionTarget));
            queuedObject.Add("ConditionTargetGuid", ConditionTargetGuid);
            queuedObject.Add("Operator", Operator);
            queuedObject.Add("Format", Format);
            queuedObject.AddList("ConstantValues", ConstantValues);
            return queuedObject;
        }

        public void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            string target = _queuedObject.GetString("ConditionTarget");
            // A missing or empty type name leaves ConditionTarget null.
            ConditionTarget = string.IsNullOrEmpty(target) ? null : NorreRex.Factories.TypeFactory.GetType(target);
            ConditionTargetGuid = _queuedObject.GetNullableGuid("ConditionTargetGuid");
            Operator = _queuedObject.GetEnum<FilterOperator>("Operator");
            Format = _queuedObject.GetString("Format");
            ConstantValues = _queuedObject.GetList<T>("ConstantValues");
        }
        #endregion
    }
}
