/*
 * Comparison operators for filters, numbered 0 to 19, many of them in positive and negated pairs
 * such as Equals and NotEquals or In and NotIn; Equals is the zero default.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum FilterOperator
    {
        Equals = 0,
        NotEquals = 1,
        GreaterThan = 2,
        GreaterThanOrEqual = 3,
        LessThan = 4,
        LessThanOrEqual = 5,
        In = 6,
        NotIn = 7,
        ContainsText = 8,
        NotContainsText = 9,
        Null = 10,
        NotNull = 11,
        IncludesAny = 12,
        IncludesAll = 13,
        Like = 14,
        NotLike = 15,
        IsContainedWithin = 16,
        IsNotContainedWithin = 17,
        DoesNotInclude = 18,
        CannedListNotIn = 19,
    }
}
