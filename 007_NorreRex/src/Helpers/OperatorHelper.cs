/*
 * Turns boolean and filter operator enum values into display text. ToString gives short symbols or
 * words. ToLongString spells out the comparisons. Each switch ends in a default, so any value not
 * listed still returns text.
 */
using NorreRex.Enums;

namespace NorreRex.Helpers
{
	public static class OperatorHelper
	{
		public static string ToString(BooleanOperators _operator)
		{
			switch (_operator)
			{
				case BooleanOperators.And:
					return "And";
				case BooleanOperators.Nand:
					return "Nand";
				case BooleanOperators.Nor:
					return "Nor";
				// Or, and any value not matched above, renders as "Or".
				default:
					return "Or";
			}
		}

		public static string ToString(FilterOperator _operator)
		{
			switch (_operator)
			{
				case FilterOperator.Equals:
					return "=";
				case FilterOperator.GreaterThan:
					return ">";
				case FilterOperator.GreaterThanOrEqual:
					return ">=";
				case FilterOperator.In:
					return "In";
				case FilterOperator.LessThan:
					return "<";
				case FilterOperator.LessThanOrEqual:
					return "<=";
				case FilterOperator.ContainsText:
					return "Contains";
				case FilterOperator.NotEquals:
					return "!=";
				case FilterOperator.NotIn:
					return "Not In";
				case FilterOperator.NotContainsText:
					return "Does Not Contain";
				case FilterOperator.NotNull:
					return "Is Answered";
				case FilterOperator.IncludesAll:
					return "Includes(All)";
				case FilterOperator.IncludesAny:
					return "Includes(Any)";
				// Any filter operator not listed above, including one added later to the enum,
				// renders as "Is Not Answered".
				default:
					return "Is Not Answered";
			}
		}

		/// <summary>
		/// This differs from ToString only for the equality and ordering operators, which add a
		/// word form. The ordering symbols here read "=&gt;" and "=&lt;".
		/// </summary>
		public static string ToLongString(FilterOperator _operator)
		{
			switch (_operator)
			{
				case FilterOperator.Equals:
					return "Equals (=)";
				case FilterOperator.GreaterThan:
					return "Greater Than (>)";
				case FilterOperator.GreaterThanOrEqual:
					return "Greater Than or Equal To (=>)";
				case FilterOperator.In:
					return "In";
				case FilterOperator.LessThan:
					return "Less Than (<)";
				case FilterOperator.LessThanOrEqual:
					return "Less Than or Equal To (=<)";
				case FilterOperator.ContainsText:
					return "Contains";
				case FilterOperator.NotEquals:
					return "Not Equal (!=)";
				case FilterOperator.NotIn:
					return "Not In";
				case FilterOperator.NotContainsText:
					return "Does Not Contain";
				case FilterOperator.NotNull:
					return "Is Answered";
				case FilterOperator.IncludesAll:
					return "Includes(All)";
				case FilterOperator.IncludesAny:
					return "Includes(Any)";
				default:
					return "Is Not Answered";
			}
		}
	}
}
