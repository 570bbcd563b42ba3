/*
 * Turns question answers into named values, evaluates an expression with them, and converts the
 * result to the requested numeric type. EvaluateInput finds the question for each property used by
 * the expression, reduces its answers to one value, and stores it under "@Q" plus the usage value.
 * It then hands the expression and these values to the subclass's Evaluate. FillParameterList lets
 * a subclass turn the same kind of dictionary into typed database parameters.
 */
#region Using Statements

using System;
using NorreRex.Database;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;

#endregion

namespace NorreRex.Persist.Plugins.Managers
{
	#region Class - AbstractMathManager
	/// <summary>
	/// Summary description for AbstractMathManager.
	/// </summary>
	public abstract class AbstractMathManager
	{
		#region Methods
		public abstract object Evaluate<T>(string _strExpression, System.Collections.Generic.Dictionary<string, T> _replaceValues);

		/// <summary>
		/// DateTime values become DateTime parameters, strings become nullable string parameters,
		/// and every other value, including null, is sent as Decimal.
		/// </summary>
		public void FillParameterList<T>(DBParameterList _pl, System.Collections.Generic.Dictionary<string, T> _values)
		{
			foreach (System.Collections.Generic.KeyValuePair<string, T> kvp in _values)
			{
				// If the value is a DateTime then output it explicitly.
				if (kvp.Value is DateTime)
				{
					_pl.Add(kvp.Key, DataType.DateTime, kvp.Value);

					continue;
				}

				if (kvp.Value is String)
				{
					_pl.AddNullableString(kvp.Key, kvp.Value as String);

					continue;
				}

				// Everything is Decimal now.
				_pl.Add(kvp.Key, DataType.Decimal, kvp.Value);
			}
		}

		/// <summary>
		/// Sets the question collection's alternative key to QuestionTypeGuid when none is set,
		/// which changes the caller's collection, so the usage keys are matched against question
		/// type GUIDs.
		/// </summary>
		public T EvaluateInput<T>(IExpression _input, BiomeDictionary<Question> _questions)
		{
			if (_questions.AlternativeGuidIndexProperty == null)
			{
				var qtProp = typeof(Question).GetProperty("QuestionTypeGuid");
				_questions.AlternativeGuidIndexProperty = qtProp;
			}

			var replaceValues = new System.Collections.Generic.Dictionary<string, object>(_input.PropertyUsage.Count);

			foreach (var kvp in _input.PropertyUsage)
			{
				object value = null;
				Question question = null;
				if (_questions.ContainsAlternativeKey(kvp.Key))
					question = _questions.GetByAlternativeKey(kvp.Key);

				// Determine if we have questions to work with.
				if (question != null && question.Answers.Count > 0)
				{
					var questionValue = 0.0D;
					var answers = question.Answers;

					// Simple case constant.
					if (answers.Count == 1)
					{
						// this assume the collection one and only has one item in the collection.
						var answer = DictionaryHelper.GetFirstActiveValue(answers);
						if (answer.ExtendedValue != null)
						{
							value = GetMostUsefulTypeObject(answer.ExtendedValue);
						}
						else
						{
							value = GetMostUsefulTypeObject(answer.Value);
						}
					}
					else
					{
						// With several answers, each answer's ExtendedValue (or Value when that is
						// null) is parsed as a double and summed, so answers "2" and "3.5" give
						// 5.5.
						foreach (var answer in answers.Values)
						{
							object baseValue;
							if (answer.ExtendedValue != null)
								baseValue = answer.ExtendedValue;
							else
								baseValue = answer.Value;

							questionValue += Double.Parse(baseValue.ToString());
						}

						value = questionValue;
					}
				}

				replaceValues.Add("@Q" + kvp.Value, value);
			}

			var result = Evaluate(_input.Expression, replaceValues);

			// Check if we are going to need to convert.
			if (result is double && typeof(T) == typeof(Int32))
			{
				// Convert.ToInt32 rounds to the nearest integer and sends halves to even, so 2.5
				// becomes 2 and 3.5 becomes 4.
				result = Convert.ToInt32((double)result);
			}
			else if (result is int && typeof(T) == typeof(double))
			{
				result = Convert.ToDouble((int)result);
			}
			else if (result is string && typeof(T) == typeof(int))
			{
				// A string result is parsed as a double first, so "4.6" can become the int 5
				// instead of failing an integer parse.
				result = Convert.ToDouble(result);
				result = Convert.ToInt32(result);
			}
			else if (result is string && typeof(T) == typeof(double))
			{
				result = Convert.ToDouble(result);
			}

			return (T)result;
		}

		/// <summary>
		/// Tries an integer parse before a double parse, so a string both accept becomes an int; a
		/// string neither accepts is returned as a string, and a non-string input is returned
		/// unchanged.
		/// </summary>
		private static object GetMostUsefulTypeObject(object _input)
		{
			// Check if we are going to need to convert.
			if (_input is string)
			{
				string s = _input as string;
				Int32 i;
				if (NumericHelper.Integer_TryParse(s, out i))
				{
					return i;
				}

				double d;
				if (NumericHelper.Double_TryParse(s, out d))
				{
					return d;
				}

				return s;
			}

			return _input;
		}

		/// <summary>
		/// Typed entry points that fix T for each input method kind, so callers get an int or a
		/// double without naming the type.
		/// </summary>
		public int EvaluateIntInput(IntegerMathInputMethod _input, BiomeDictionary<Question> _questions)
		{
			return EvaluateInput<int>(_input, _questions);
		}

		public double EvaluateDoubleInput(DecimalMathInputMethod _input, BiomeDictionary<Question> _questions)
		{
			return EvaluateInput<double>(_input, _questions);
		}
		#endregion
	}
	#endregion
}
