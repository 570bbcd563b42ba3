/*
 * Evaluates one comparison between two BON expressions. A BONHandler resolves both operands
 * against the memory references, Evaluate unwraps dictionaries and dispatches on Operator to a
 * private test, and the tests call back into testEquals so collections are compared item by item.
 * Any exception during resolution or comparison is logged and the condition counts as not
 * satisfied. The class also round-trips itself through a QueuedObject and renders itself as
 * readable text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using NorreRex.Interfaces;
using NorreRex.Enums;
using NorreRex.Factories;
using NorreRex.Helpers;
using NorreRex.Handlers;

namespace NorreRex.Objects
{
	[Serializable]
	public class BonCondition : AbstractObject, ISequenceObject
	{
		/// <summary>
		/// Gets or sets the BON left expression.
		/// </summary>
		/// <value>The BON left expression.</value>
		public BonExpression LeftExpression { get; set; }

		/// <summary>
		/// Gets or sets the BON right expression.
		/// </summary>
		/// <value>The BON right expression.</value>
		public BonExpression RightExpression { get; set; }

		/// <summary>
		/// Gets or sets the operator.
		/// </summary>
		/// <value>The operator.</value>
		public FilterOperator Operator { get; set; }

		/// <summary>
		/// Builds a fresh BONHandler over the provider and hands off to the virtual handler
		/// overload, so a BonConditionCollection called here still runs its own grouped evaluation.
		/// </summary>
		public virtual bool IsConditionSatisfied(IClientDataProvider _dataProvider, Dictionary<string, IBiomeObject> _memoryReferences)
		{
			// Create a helper object
			BONHandler bonHandler = new BONHandler(_dataProvider);

			// Call the helper
			return this.IsConditionSatisfied(bonHandler, _memoryReferences);
		}

		public virtual bool IsConditionSatisfied(BONHandler _bonHandler, Dictionary<string, IBiomeObject> _memoryReferences)
		{
			// Any exception from resolving either operand or from a test, such as Equals on a null
			// left operand or Int32.CompareTo given a string, lands in the catch and yields false.
			try
			{
				// Grab our two operands
				object left = _bonHandler.Evaluate(this.LeftExpression, _memoryReferences, false);
				object right = _bonHandler.Evaluate(this.RightExpression, _memoryReferences, false);

				// Evaluate them               
				return this.Evaluate(left, right);
			}
			catch (Exception ex)
			{
				TraceFileHelper.Verbose("Unable to parse BON Condition {0} \n with Condition text {1} \n Error Message {2}", this.Guid, ToConditionString(), ex.Message);
			}

			// Assume not satisfied
			return false;
		}

		protected bool Evaluate(object _left, object _right)
		{
			// A dictionary is replaced by its Values collection, so keys are ignored; Values is
			// itself an ICollection, so the equality test then compares it as a collection.
			if (_left is IDictionary)
			{
				// Use the VALUES of any dictionary objects
				_left = ((IDictionary)_left).Values;
			}

			if (_right is IDictionary)
			{
				// Use the VALUES of any dictionary objects
				_right = ((IDictionary)_right).Values;
			}

			// Evaluate based on the operator
			switch (this.Operator)
			{
				case FilterOperator.Equals: return testEquals(_left, _right);
				case FilterOperator.NotEquals: return testNotEquals(_left, _right);
				case FilterOperator.GreaterThan: return testGreaterThan(_left, _right);
				case FilterOperator.GreaterThanOrEqual: return testGreaterThanEqual(_left, _right);
				case FilterOperator.LessThan: return testLessThan(_left, _right);
				case FilterOperator.LessThanOrEqual: return testLessThanEqual(_left, _right);
				case FilterOperator.ContainsText: return testContainsText(_left, _right);
				case FilterOperator.NotContainsText: return testNotContainsText(_left, _right);
				case FilterOperator.In: return testIn(_left, _right);
				case FilterOperator.NotIn: return testNotIn(_left, _right);
				case FilterOperator.IncludesAll: return testIncludesAll(_left, _right);
				case FilterOperator.IncludesAny: return testIncludesAny(_left, _right);
				// Null and NotNull look only at the left operand; the right one is resolved but
				// ignored.
				case FilterOperator.Null: return testNull(_left);
				case FilterOperator.NotNull: return testNotNull(_left);
			}

			return false;
		}

		private bool testEquals(object _left, object _right)
		{
			if (_left is Answer && _right is Answer)
			{
				// Use our normal answer evaluation
				return QuestionAnswerHelper.AnswerValuesEqual((Answer)_left, (Answer)_right, true);
			}
			
			// Counts must match and every right item must occur in the left, without checking how
			// often: left [1,1,2] and right [1,2,2] both have three items, so they compare equal.
			if (_left is ICollection && _right is ICollection)
			{
				// Start with a count check and if that passes verify they contain all the same elements
				return ((ICollection)_left).Count == ((ICollection)_right).Count
					&& testIncludesAll(_left, _right);
			}

			// object.Equals on boxed numbers also requires the same type, so int 1 and long 1 are
			// unequal; a null left throws here.
			return _left.Equals(_right);
		}

		/// <summary>
		/// Every right item must equal some left item, through testEquals so nested collections
		/// recurse; an empty right gives true, a non-enumerable operand false. Strings are
		/// enumerable, so "abc" includes all of "ca" by characters.
		/// </summary>
		private bool testIncludesAll(object _left, object _right)
		{
			if (_left is IEnumerable && _right is IEnumerable)
			{
				foreach (object objRight in ((IEnumerable)_right))
				{
					bool match = false;

					foreach (object objLeft in ((IEnumerable)_left))
					{
						if (testEquals(objLeft, objRight))
						{
							match = true;
							break;
						}
					}

					if (match == false)
					{
						// We haven't found one of our right items in our left... no match
						return false;
					}
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// True at the first left item that equals any right item; an empty or non-enumerable
		/// operand gives false.
		/// </summary>
		private bool testIncludesAny(object _left, object _right)
		{
			if (_left is IEnumerable && _right is IEnumerable)
			{
				foreach (object objLeft in ((IEnumerable)_left))
				{
					foreach (object objRight in ((IEnumerable)_right))
					{
						if (testEquals(objRight, objLeft))
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		private bool testNotEquals(object _left, object _right)
		{
			return !testEquals(_left, _right);
		}

		private static bool testNull(object _left)
		{
			if (_left == null)
			{
				return true;
			}

			return false;
		}

		private static bool testNotNull(object _left)
		{
			if (_left != null)
			{
				return true;
			}

			return false;
		}

		private bool testNotContainsText(object _left, object _right)
		{
			return !testContainsText(_left, _right);
		}

		/// <summary>
		/// Uses String.Contains, which is ordinal and case-sensitive; a null on either side gives
		/// false, so NotContainsText returns true for it.
		/// </summary>
		private bool testContainsText(object _left, object _right)
		{
			return _left != null && _right != null && _left.ToString().Contains(_right.ToString());
		}

		/// <summary>
		/// The ordering tests need both operands to be IComparable and use the left's CompareTo;
		/// otherwise they give false. Example: 7 &gt; 5 holds because 7.CompareTo(5) is positive.
		/// </summary>
		private bool testGreaterThan(object _left, object _right)
		{
			if (_left is IComparable && _right is IComparable)
			{
				if (((IComparable)_left).CompareTo(_right) > 0)
				{
					return true;
				}
			}

			return false;
		}

		private bool testGreaterThanEqual(object _left, object _right)
		{
			if (_left is IComparable && _right is IComparable)
			{
				if (((IComparable)_left).CompareTo(_right) >= 0)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// True when the left value equals any item of the right; a non-enumerable right gives
		/// false, so NotIn then gives true.
		/// </summary>
		private bool testIn(object _left, object _right)
		{
			if (_right is IEnumerable)
			{
				foreach (object item in ((IEnumerable)_right))
				{
					if (testEquals(item, _left))
					{
						return true;
					}
				}
			}

			return false;
		}

		private bool testNotIn(object _left, object _right)
		{
			return !testIn(_left, _right);
		}

		private bool testLessThan(object _left, object _right)
		{
			if (_left is IComparable && _right is IComparable)
			{
				if (((IComparable)_left).CompareTo(_right) < 0)
				{
					return true;
				}
			}

			return false;
		}

		private bool testLessThanEqual(object _left, object _right)
		{
			if (_left is IComparable && _right is IComparable)
			{
				if (((IComparable)_left).CompareTo(_right) <= 0)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Starts from the base queued object, stamps the runtime type, then adds the keys
		/// LoadFromQueuedObject reads back.
		/// </summary>
		public override QueuedObject GetQueuedObject()
		{
			QueuedObject BonConditionQueuedObject = base.GetQueuedObject();
			BonConditionQueuedObject.SetTypeName(this.GetType());

			BonConditionQueuedObject.Add("Operator", this.Operator);

			BonConditionQueuedObject.Add("SequenceNumber", this.SequenceNumber);

			BonConditionQueuedObject.Add("LeftExpression", this.LeftExpression);

			BonConditionQueuedObject.Add("RightExpression", this.RightExpression);
			
			return BonConditionQueuedObject;
		}

		public override void LoadFromQueuedObject(QueuedObject _queuedObject)
		{
			base.LoadFromQueuedObject(_queuedObject);

			// Each key is applied only when present, so an absent key keeps the current value.
			if (_queuedObject.ContainsKey("Operator"))
			{
				this.Operator = _queuedObject.GetEnum<FilterOperator>("Operator");
			}

			if (_queuedObject.ContainsKey("SequenceNumber"))
			{
				this.SequenceNumber = _queuedObject.GetInt("SequenceNumber");
			}

			if (_queuedObject.ContainsKey("LeftExpression"))
			{
				this.LeftExpression = (BonExpression)_queuedObject.GetObject("LeftExpression");
			}

			if (_queuedObject.ContainsKey("RightExpression"))
			{
				this.RightExpression = (BonExpression)_queuedObject.GetObject("RightExpression");
			}
		}

		#region ISequenceObject Members

		public int SequenceNumber { get; set; }

		#endregion
		#region ToString Methods

		/// <summary>
		/// Converts this BON Condition into a human-readable string
		/// </summary>
		/// <returns></returns>
		public virtual string ToConditionString()
		{
			StringBuilder builder = new StringBuilder();

			// Start with left expression
			builder.Append(this.LeftExpression.ToString());
			builder.Append(" ");

			// Append our operator
			builder.Append(OperatorHelper.ToString(this.Operator));

			// Null and NotNull render without a right operand; other operators render left,
			// operator and right separated by spaces.
			if (this.Operator != FilterOperator.NotNull &&
				this.Operator != FilterOperator.Null)
			{
				builder.Append(" ");
				builder.Append(this.RightExpression.ToString());
			}

			return builder.ToString();
		}
		#endregion
	}
}
