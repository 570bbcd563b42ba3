using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Bestcode.MathParser;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;

namespace NorreRex.Solvers
{
    /// <summary>
    /// IMathSolver on the bcParser MathParser: each value becomes a variable of the expression
    /// (numbers, dates and text as BONHelper narrows them), then the expression is evaluated and
    /// the result converted to the asked type. A failed evaluation gives the type's empty result
    /// and leaves its message in ParserException (syntax) or GeneralException (anything else).
    /// </summary>
    internal class BcParserMathSolver : IMathSolver
    {
        private IClientDataProvider m_dataProvider;

        public string ParserException { get; private set; } = string.Empty;

        public string GeneralException { get; private set; } = string.Empty;

        public void SetDataProvider(IClientDataProvider _provider)
        {
            m_dataProvider = _provider;
        }

        public int GetMathValueInt(string _equation, Dictionary<string, object> _values, Type _typeof)
        {
            object result = Evaluate(_equation, _values);
            return result == null ? 0 : Convert.ToInt32(result is double ? Math.Round((double)result) : result, CultureInfo.InvariantCulture);
        }

        public double? GetMathValueDouble(string _equation, Dictionary<string, object> _values, Type _typeof)
        {
            object result = Evaluate(_equation, _values);
            if (result == null) return null;
            double value;
            return double.TryParse(Convert.ToString(result, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out value)
                ? value : (double?)null;
        }

        public DateTime? GetMathValueDateTime(string _equation, Dictionary<string, object> _values, Type _typeof)
        {
            object result = Evaluate(_equation, _values);
            if (result is DateTime) return (DateTime)result;
            DateTime value;
            return result != null && DateTimeHelper.TryParse(result.ToString(), out value) ? value : (DateTime?)null;
        }

        public string GetMathValueString(string _equation, Dictionary<string, object> _values, Type _typeof)
        {
            object result = Evaluate(_equation, _values);
            return result == null ? null : Convert.ToString(result, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The result as the value of a new answer; null when the evaluation failed.
        /// </summary>
        public Answer GetMathValueAnswer(string _equation, Dictionary<string, object> _values, Type _typeof)
        {
            object result = Evaluate(_equation, _values);
            return result == null ? null : new Answer { Value = result };
        }

        public bool Parse(string _equation)
        {
            ParserException = string.Empty;
            try
            {
                new MathParser { Expression = _equation }.Parse();
                return true;
            }
            catch (Bestcode.MathParser.ParserException ex)
            {
                ParserException = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Each function the parser knows: its name, and the text that starts a call of it.
        /// </summary>
        public List<NameValueParameter<string>> GetMathFunctions()
        {
            return GetAllFunctionNames().Select(n => new NameValueParameter<string>(n, n + "(")).ToList();
        }

        public string[] GetAllFunctionNames()
        {
            return new MathParser().GetFunctions();
        }

        private object Evaluate(string _equation, Dictionary<string, object> _values)
        {
            ParserException = string.Empty;
            GeneralException = string.Empty;
            try
            {
                var parser = new MathParser();
                if (_values != null)
                {
                    foreach (KeyValuePair<string, object> value in _values)
                    {
                        parser.CreateVar(value.Key, BONHelper.GetMostUsefulTypeObject(value.Value));
                    }
                }
                parser.Expression = _equation;
                return parser.EvaluateValue();
            }
            catch (Bestcode.MathParser.ParserException ex)
            {
                ParserException = ex.Message;
                TraceFileHelper.Warning("Cannot evaluate '{0}': {1}", _equation, ex.Message);
            }
            catch (Exception ex)
            {
                GeneralException = ex.Message;
                TraceFileHelper.Exception(ex);
            }
            return null;
        }
    }
}
