/*
 * Front end for expression evaluation that forwards parsing, function lists and typed evaluation
 * to a BcParserMathSolver it creates itself. Callers either pass a name-to-value dictionary
 * directly, or pass an IExpression with questions and an optional document, in which case
 * BONHelper.GetValues builds the dictionary first. The Evaluate overloads pick a typed path by
 * exact match on the expression's ExpectedDataType. When no typed branch matches, they fall back
 * to a lookup that returns one supplied value without calling the solver. Answer results are
 * cloned and given fresh Guids before they are returned.
 */
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Solvers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace NorreRex.Managers
{
    internal class MathManager
    {
        /// <summary>
        /// Always a BcParserMathSolver, since it is readonly and set only in the constructor; the
        /// two exception properties rely on that concrete type.
        /// </summary>
        readonly IMathSolver m_solver;

        public MathManager()
        {
            m_solver = new BcParserMathSolver();
        }

        /// <summary>
        /// Passes the provider straight to the solver; nothing is kept in this class.
        /// </summary>
        public void SetDataProvider(IClientDataProvider _provider)
        {
            m_solver.SetDataProvider(_provider);
        }

		public string[] GetAllFunctionNames()
		{
			return m_solver.GetAllFunctionNames();
		}

		/// <summary>
		/// Reads the parser error text from the concrete solver; the empty-string branch is reached
		/// only if m_solver is not a BcParserMathSolver.
		/// </summary>
		public String ParserException
		{
			get
			{
				if (m_solver as BcParserMathSolver != null)
				{
					var pSolver = m_solver as BcParserMathSolver;
					return pSolver.ParserException;
				}

				return String.Empty;
			}
		}

		/// <summary>
		/// Same pattern as ParserException, for the solver's general error text.
		/// </summary>
		public String GeneralException
		{
			get
			{
				if (m_solver as BcParserMathSolver != null)
				{
					BcParserMathSolver pSolver = m_solver as BcParserMathSolver;
					return pSolver.GeneralException;
				}
				return String.Empty;
			}
		}

		public object EvaluateAnswers(string _strExpression, Dictionary<string, object> _replaceValues)
		{
            // With exactly one replacement value, the expression text is not evaluated: a single
            // Answer comes back as a clone, and a list comes back as a BiomeDictionary of clones.
            // Any other single value, and any dictionary with zero or two or more entries, goes to
            // the solver instead.
            object retVal;
            if (_replaceValues.Keys.Count == 1)
            {
                var answer = _replaceValues.First().Value as Answer;
                if (answer != null)
                {
                    // The clone gets a new Guid, so the returned Answer does not share its Guid
                    // with the source Answer.
                    retVal = (Answer)(answer)?.Clone();
                    if (retVal != null)
                    {
                        ((Answer)retVal).Guid = Guid.NewGuid();
                    }
                    return retVal;
                }

                // Example: values {"q": [a, 5, b]} yields a dictionary holding clones of a and b;
                // the 5 is skipped because it is not an Answer. An empty list yields an empty
                // dictionary.
                var answers = _replaceValues.First().Value as IList;
                if (answers != null)
                {
                    retVal = new BiomeDictionary<Answer>();
                    foreach (var item in answers)
                    {
                        var value = item as Answer;
                        if (value != null)
                        {
                            var answerToAdd = (Answer)(value)?.Clone();
                            answerToAdd.Guid = Guid.NewGuid();
                            ((BiomeDictionary<Answer>)retVal).Add(answerToAdd);
                        }
                    }
                    return retVal;
                }
            }

            // The solver is asked for an Answer; a null result passes through as null, otherwise
            // the clone gets a new Guid.
            retVal = (Answer)m_solver.GetMathValueAnswer(_strExpression, _replaceValues, typeof(Answer))?.Clone();
            if (retVal != null)
            {
                ((Answer)retVal).Guid = Guid.NewGuid();
            }
            return retVal;
        }

        public bool Parse(string _expression)
        {
            return m_solver.Parse(_expression);
        }

        public double? EvaluateDouble(string _strExpression, Dictionary<string, object> _replaceValues)
        {
            // Nullable cast, so a null from the solver comes back as null rather than throwing.
            return (double?)m_solver.GetMathValueDouble(_strExpression, _replaceValues, typeof(double));
        }

        public int EvaluateInt(string _strExpression, Dictionary<string, object> _replaceValues)
        {
            // The solver result is unboxed straight to int, so it must be a boxed int; a null or a
            // boxed value of another type throws here.
            return (int)m_solver.GetMathValueInt(_strExpression, _replaceValues, typeof(int));
        }

        public DateTime? EvaluateDateTime(string _strExpression, Dictionary<string, object> _replaceValues)
        {
            return (DateTime?)m_solver.GetMathValueDateTime(_strExpression, _replaceValues, typeof(DateTime));
        }

        public string EvaluateString(string _strExpression, Dictionary<string, object> _replaceValues)
        {
            return (string)m_solver.GetMathValueString(_strExpression, _replaceValues, typeof(string));
        }

        public List<NameValueParameter<string>> GetMathFunctions()
        {
            return m_solver.GetMathFunctions();
        }

		/// <summary>
		/// <para>Evaluates the expression and returns a typed value as best as possible according to the IExpression's ExpectedDataType and OptionalExpectedTypes.</para>
		/// <para>If the IExpression has no expectations before evaluation, this object is returned for the consumer to cast as needed.</para>
		/// </summary>
		/// <param name="_input"></param>
		/// <param name="_questions"></param>
		/// <returns></returns>
		public object Evaluate(IExpression _input, BiomeDictionary<Question> _questions)
		{
			// Same as the three-argument overload with no document.
			return Evaluate(_input, _questions, null);
		}

        /// <summary>
        /// <para>Evaluates the expression and returns a typed value as best as possible according to the IExpression's ExpectedDataType and OptionalExpectedTypes.</para>
        /// <para>If the IExpression has no expectations before evaluation, this object is returned for the consumer to cast as needed.</para>
        /// </summary>
        /// <param name="_input"></param>
        /// <param name="_questions"></param>
        /// <param name="_document"></param>
        /// <returns>The evaluated result of the expression</returns>
		public object Evaluate(IExpression _input, BiomeDictionary<Question> _questions, IDocument _document)
		{
			// Checks run in this order and use exact type equality, so a nullable type such as
			// double? or a subclass does not match and falls to the non-type-specific path.
			// BiomeDictionary<Answer> has no branch here, unlike the dictionary overload.
			if (_input.ExpectedDataType == typeof(double))
				return EvaluateInputDouble(_input, _questions, _document);
			if (_input.ExpectedDataType == typeof(int))
				return EvaluateInputInt(_input, _questions, _document);
			if (_input.ExpectedDataType == typeof(string))
				return EvaluateInputString(_input, _questions, _document);
			if (_input.ExpectedDataType == typeof(DateTime))
				return EvaluateInputDateTime(_input, _questions, _document);

			return EvaluateInputNonTypeSpecific(_input, _questions, _document);
		}

        /// <summary>
        /// <para>Evaluates the expression and returns a typed value as best as possible according to the IExpression's ExpectedDataType and OptionalExpectedTypes.</para>
        /// <para>If the IExpression has no expectations before evaluation, this object is returned for the consumer to cast as needed.</para>
        /// </summary>
        /// <param name="_input"></param>
        /// <param name="_values"></param>
        /// <returns>The evaluated result of the expression</returns>
        public object Evaluate(IExpression _input, Dictionary<string, object> _values)
		{
			// Unlike the question-based overload, this one also routes BiomeDictionary<Answer> to
			// EvaluateAnswers.
			if (_input.ExpectedDataType == typeof(double))
				return EvaluateDouble(_input.Expression, _values);
			if (_input.ExpectedDataType == typeof(int))
				return EvaluateInt(_input.Expression, _values);
			if (_input.ExpectedDataType == typeof(string))
				return EvaluateString(_input.Expression, _values);
			if (_input.ExpectedDataType == typeof(DateTime))
				return EvaluateDateTime(_input.Expression, _values);
			if (_input.ExpectedDataType == typeof(BiomeDictionary<Answer>))
				return EvaluateAnswers(_input.Expression, _values);

			return EvaluateNonTypeSpecific(_input, _values);
		}

		public object EvaluateInputNonTypeSpecific(IExpression _input, BiomeDictionary<Question> _questions, IDocument _document)
		{
			// Passes no target type, unlike the typed EvaluateInput methods below.
			var values = Helpers.BONHelper.GetValues(_input, _questions, _document, null);
            return EvaluateNonTypeSpecific(_input, values);
		}

		private object EvaluateNonTypeSpecific(IExpression _input, Dictionary<string, object> values)
		{
			// Does not call the solver. It returns the value of the first key found anywhere in
			// the expression text, trying shorter keys first. Example: with keys "A" and "AB" and
			// expression "AB*2", "A" is tried first and matches as a substring, so A's value is
			// returned. Returns null when no key occurs.
			foreach (var item in values.OrderBy(s => s.Key.Length))
			{
				if (_input.Expression.Contains(item.Key))
				{
					// A null value, an exact ExpectedDataType match, or a type listed in
					// OptionalExpectedTypes is returned unchanged; anything else is converted to
					// ExpectedDataType.
					if (item.Value == null || item.Value.GetType() == _input.ExpectedDataType || _input.OptionalExpectedTypes.Contains(item.Value.GetType()))
						return item.Value;

					return TypeHelper.ConvertToType(item.Value, _input.ExpectedDataType, null);
				}
			}

			return null;
		}

		public double? EvaluateInputDouble(IExpression _input, BiomeDictionary<Question> _questions, IDocument _document)
		{
			// Each typed wrapper gathers values for its target type, then evaluates through the
			// matching typed method above.
			var values = Helpers.BONHelper.GetValues(_input, _questions, _document, typeof(double));
            return EvaluateDouble(_input.Expression, values);
		}

		public int EvaluateInputInt(IExpression _input, BiomeDictionary<Question> _questions, IDocument _document)
		{
			var values = Helpers.BONHelper.GetValues(_input, _questions, _document, typeof(int));
            return EvaluateInt(_input.Expression, values);
		}

		public DateTime? EvaluateInputDateTime(IExpression _input, BiomeDictionary<Question> _questions, IDocument _document)
		{
			var values = Helpers.BONHelper.GetValues(_input, _questions, _document, typeof(DateTime));
            return EvaluateDateTime(_input.Expression, values);
		}

		public string EvaluateInputString(IExpression _input, BiomeDictionary<Question> _questions, IDocument _document)
		{
			var values = Helpers.BONHelper.GetValues(_input, _questions, _document, typeof(string));
            return EvaluateString(_input.Expression, values);
		}
    }
}
