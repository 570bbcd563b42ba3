/*
 * Turns one query criterion into a SQL boolean expression, or into an in-memory trigger condition.
 * GetFilter picks the column through GetColumn, resolves each active answer through GetValue (BON
 * evaluation, the current user, relative and named dates, user list Guids), renders it with
 * ToLiteral or as escaped LIKE text, and builds the expression from Operator. The static
 * GetCurrentUser event is the only shared state, and it is read only for "Myself" answers. Queue
 * serialization stores FilterOn, Operator, Values and EvaluateBon under fixed keys.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using NorreRex.Enums;
using NorreRex.Handlers;
using NorreRex.Helpers;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// One criterion of a Query: a question type (FilterOn), an operator and the answers to compare
    /// with. GetFilter turns it into a SQL condition on the question type's column (the static
    /// property's column, or the column named by the question type's Guid in the type's table).
    /// </summary>
    [Serializable]
    public class Filter : IQueueSerializable
    {
        /// <summary>
        /// Supplies the logged-in user for filters on "Myself"; the application hooks it up.
        /// </summary>
        public static event Func<SystemUser> GetCurrentUser;

        public Filter()
        {
            // Values starts as an empty list, so GetFilter can loop over a new filter without a
            // null check.
            Values = new List<Answer>();
        }

        public QuestionType FilterOn { get; set; }
        public FilterOperator Operator { get; set; }
        public List<Answer> Values { get; set; }
        /// <summary>
        /// Set when the values are BON expressions to be evaluated when the filter is built.
        /// </summary>
        public bool EvaluateBon { get; set; }

        public bool IsStaticQuestionType
        {
            get { return FilterOn is StaticQuestionType; }
        }

        /// <summary>
        /// The column the filter looks at, e.g. "[CreatedDateTime]" or "[&lt;question type Guid&gt;]".
        /// </summary>
        public string GetColumn()
        {
            // A static question type whose ColumnName is empty falls back to the Guid column, just
            // like a normal question type.
            if (IsStaticQuestionType && !String.IsNullOrEmpty(((StaticQuestionType) FilterOn).ColumnName))
                return "[" + ((StaticQuestionType) FilterOn).ColumnName + "]";
            return "[" + FilterOn.Guid + "]";
        }

        /// <summary>
        /// The SQL condition, or null when the filter has nothing to compare with.
        /// </summary>
        public string GetFilter(BONHandler _bonHandler)
        {
            string column = GetColumn();
            switch (Operator)
            {
                // Null and NotNull ignore Values and treat an empty string the same as SQL NULL.
                case FilterOperator.Null:
                    return string.Format("({0} IS NULL OR {0} = '')", column);
                case FilterOperator.NotNull:
                    return string.Format("({0} IS NOT NULL AND {0} <> '')", column);
            }

            // Both lists get one entry per accepted answer, in the same order. literals holds
            // typed SQL values for comparisons; texts holds raw strings with quotes doubled, for
            // LIKE patterns.
            List<string> literals = new List<string>();
            List<string> texts = new List<string>();
            foreach (Answer answer in Values)
            {
                // Null and inactive answers are skipped, as are answers that GetValue cannot
                // resolve. If nothing is left, GetFilter returns null and the criterion adds no
                // condition.
                if (answer == null || !answer.Active)
                    continue;
                object value = GetValue(answer, _bonHandler);
                if (value == null)
                    continue;
                literals.Add(ToLiteral(value));
                texts.Add(Convert.ToString(value, CultureInfo.InvariantCulture).Replace("'", "''"));
            }
            if (literals.Count == 0)
                return null;

            switch (Operator)
            {
                case FilterOperator.Equals:
                    // Several values turn into IN. Answers 3 and 5 give "[col] IN (3, 5)"; one
                    // answer gives "[col] = 3".
                    return literals.Count == 1 ? column + " = " + literals[0] : column + " IN (" + string.Join(", ", literals) + ")";
                case FilterOperator.NotEquals:
                    // Negated operators also accept NULL rows, because a SQL comparison with NULL
                    // is unknown and would otherwise drop them.
                    return literals.Count == 1 ? "(" + column + " <> " + literals[0] + " OR " + column + " IS NULL)" : "(" + column + " NOT IN (" + string.Join(", ", literals) + ") OR " + column + " IS NULL)";
                case FilterOperator.In:
                    return column + " IN (" + string.Join(", ", literals) + ")";
                case FilterOperator.NotIn:
                    return "(" + column + " NOT IN (" + string.Join(", ", literals) + ") OR " + column + " IS NULL)";
                case FilterOperator.GreaterThan:
                    // The range operators use only the first accepted value and ignore the rest.
                    return column + " > " + literals[0];
                case FilterOperator.GreaterThanOrEqual:
                    return column + " >= " + literals[0];
                case FilterOperator.LessThan:
                    return column + " < " + literals[0];
                case FilterOperator.LessThanOrEqual:
                    return column + " <= " + literals[0];
                case FilterOperator.ContainsText:
                    // ContainsText and IncludesAny build the same SQL. Texts "ab" and "cd" give
                    // "([col] LIKE '%ab%' OR [col] LIKE '%cd%')".
                    return "(" + string.Join(" OR ", texts.Select(t => column + " LIKE '%" + t + "%'")) + ")";
                case FilterOperator.NotContainsText:
                    return "(" + column + " IS NULL OR (" + string.Join(" AND ", texts.Select(t => column + " NOT LIKE '%" + t + "%'")) + "))";
                case FilterOperator.IncludesAny:
                    return "(" + string.Join(" OR ", texts.Select(t => column + " LIKE '%" + t + "%'")) + ")";
                case FilterOperator.IncludesAll:
                    // IncludesAll requires every text to appear somewhere in the column.
                    return "(" + string.Join(" AND ", texts.Select(t => column + " LIKE '%" + t + "%'")) + ")";
                case FilterOperator.Like:
                    // Like and NotLike use each text as the whole pattern, so any % or _ wildcards
                    // must be in the answer itself.
                    return "(" + string.Join(" OR ", texts.Select(t => column + " LIKE '" + t + "'")) + ")";
                case FilterOperator.NotLike:
                    return "(" + column + " IS NULL OR (" + string.Join(" AND ", texts.Select(t => column + " NOT LIKE '" + t + "'")) + "))";
            }
            // Operators with no case here produce no condition.
            return null;
        }

        /// <summary>
        /// The value an answer stands for when filtering: BON expressions evaluated, "Myself" as
        /// the current user's Guid, named and relative dates as dates, a user list value as its
        /// Guid.
        /// </summary>
        private object GetValue(Answer _answer, BONHandler _bonHandler)
        {
            // The checks run in order: expressions, then Myself, then relative dates, then other
            // named values and dates, then user list answers, and finally the raw value.
            object value = _answer.Value;
            if (value is IExpression)
            {
                // An expression is skipped (null) unless EvaluateBon is set and a handler is
                // given.
                if (!EvaluateBon || _bonHandler == null)
                    return null;
                value = _bonHandler.Evaluate((IExpression) value, true);
                if (value is Answer)
                    value = ((Answer) value).Value;
                // An evaluated object is compared by its Guid, and an evaluated Answer by its
                // inner value.
                return value is IBiomeObject ? ((IBiomeObject) value).Guid : value;
            }
            if (value is NamedPropertyValues && (NamedPropertyValues) value == NamedPropertyValues.Myself)
            {
                // If no handler is attached to GetCurrentUser, or it returns no user, the "Myself"
                // answer is skipped.
                SystemUser user = GetCurrentUser != null ? GetCurrentUser() : null;
                return user == null ? (object) null : user.Guid;
            }
            if (value is RelativeDate)
                return ((RelativeDate) value).GetTypedCalculatedValue();
            // The input method is passed only when FilterOn and its data type exist; otherwise
            // null goes in.
            if (value is NamedPropertyValues || value is DateTime)
                return DateTimeHelper.ConvertAnswerToQueryFilterValue(_answer, IsStaticQuestionType, FilterOn == null || FilterOn.BiomeDataType == null ? null : FilterOn.BiomeDataType.InputMethod);
            // Answers from the user list are compared by the chosen list value's Guid, not by the
            // displayed value.
            if (FilterOn != null && FilterOn.ListTypeGuid == GuidConstants.USER_LIST_TYPE && _answer.ListValueGuid.HasValue)
                return _answer.ListValueGuid.Value;
            return value;
        }

        private static string ToLiteral(object _value)
        {
            // A DateTime becomes a quoted 'yyyy-MM-dd HH:mm:ss' string, bool becomes 1 or 0, and
            // an enum becomes its integer.
            if (_value is DateTime)
                return "'" + ((DateTime) _value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
            if (_value is bool)
                return (bool) _value ? "1" : "0";
            if (_value is Enum)
                return Convert.ToInt64(_value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            // Numbers are written unquoted in the invariant culture, so 2.5 stays 2.5.
            if (_value is int || _value is long || _value is short || _value is double || _value is float || _value is decimal)
                return Convert.ToString(_value, CultureInfo.InvariantCulture);
            // Anything else, a Guid or a string for example, is quoted with inner quotes doubled,
            // so it's becomes 'it''s'.
            return "'" + Convert.ToString(_value, CultureInfo.InvariantCulture).Replace("'", "''") + "'";
        }

        /// <summary>
        /// The same criterion as a trigger condition on the given question type, for testing a
        /// document in memory.
        /// </summary>
        public ICondition ConvertFilterToCondition(QuestionType _questionType)
        {
            // This path adds raw answer values without BON evaluation, "Myself" resolution or the
            // Active check that GetFilter applies. It may return null when the question type gets
            // no condition.
            ICondition condition = QuestionHelper.GetNewConditionFromQuestionType(_questionType, Operator);
            if (condition != null)
            {
                foreach (Answer answer in Values)
                {
                    if (answer != null && answer.Value != null)
                        condition.AddConstantValue(answer.Value);
                }
            }
            return condition;
        }

        public QueuedObject GetQueuedObject()
        {
            // These keys must match the ones LoadFromQueuedObject reads.
            QueuedObject queuedObject = new QueuedObject();
            queuedObject.SetTypeName(GetType());
            queuedObject.Add("FilterOn", FilterOn);
            queuedObject.Add("Operator", Operator);
            queuedObject.AddList("Values", Values);
            queuedObject.Add("EvaluateBon", EvaluateBon);
            return queuedObject;
        }

        public void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            FilterOn = _queuedObject.GetObject<QuestionType>("FilterOn");
            Operator = _queuedObject.GetEnum<FilterOperator>("Operator");
            Values = _queuedObject.GetList<Answer>("Values");
            EvaluateBon = _queuedObject.GetBool("EvaluateBon");
        }
    }
}
