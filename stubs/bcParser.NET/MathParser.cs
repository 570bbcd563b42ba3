// Stand-in for Bestcode.MathParser (bcParser.NET): MathParser evaluates an expression with named variables and functions; IParameter is one function argument.
namespace Bestcode.MathParser
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    /// <summary>One argument handed to a function: a number, text, date or boolean.</summary>
    public interface IParameter
    {
        object GetValue();
        string GetValueAsString();
        double GetValueAsDouble();
    }

    /// <summary>A function's body: the evaluated arguments in, a number/text/date/boolean out.</summary>
    public delegate object FunctionDelegate(IList<IParameter> _parameters);

    public class ParserException : Exception
    {
        public ParserException(string _message, int _position) : base(_message) { Position = _position; }

        /// <summary>Where in the expression the error was found.</summary>
        public int Position { get; private set; }
    }

    internal class Parameter : IParameter
    {
        readonly object m_value;

        internal Parameter(object _value) { m_value = _value; }

        public object GetValue() { return m_value; }

        public string GetValueAsString() { return MathParser.ToText(m_value); }

        public double GetValueAsDouble() { return MathParser.ToNumber(m_value); }
    }

    /// <summary>
    /// Evaluates Expression. Operators, loosest first: || (or), &amp;&amp; (and), comparisons
    /// (= == != &lt;&gt; &lt; &lt;= &gt; &gt;=), + -, * / %, ^ (power, right to left), unary - + !.
    /// Text literals are in double or single quotes; + joins text when either side is text; a
    /// date plus or minus a number moves it by days, and date minus date gives days. Names are
    /// case-insensitive.
    /// </summary>
    public class MathParser
    {
        class Function
        {
            internal int ParamCount;
            internal FunctionDelegate Body;
        }

        readonly Dictionary<string, object> m_variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Function> m_functions = new Dictionary<string, Function>(StringComparer.OrdinalIgnoreCase);
        string m_text;
        int m_pos;
        object m_value;

        public MathParser()
        {
            m_variables["pi"] = Math.PI;
            m_variables["e"] = Math.E;
            Number1("abs", Math.Abs); Number1("sqrt", Math.Sqrt); Number1("exp", Math.Exp);
            Number1("ln", Math.Log); Number1("log", Math.Log10); Number1("log10", Math.Log10);
            Number1("sin", Math.Sin); Number1("cos", Math.Cos); Number1("tan", Math.Tan);
            Number1("asin", Math.Asin); Number1("acos", Math.Acos); Number1("atan", Math.Atan);
            Number1("floor", Math.Floor); Number1("ceil", Math.Ceiling); Number1("trunc", Math.Truncate);
            Number1("sign", x => Math.Sign(x));
            CreateFunc("pow", 2, p => Math.Pow(p[0].GetValueAsDouble(), p[1].GetValueAsDouble()));
            CreateFunc("round", -1, p => Math.Round(p[0].GetValueAsDouble(), p.Count > 1 ? (int)p[1].GetValueAsDouble() : 0, MidpointRounding.AwayFromZero));
            CreateFunc("min", -1, p => p.Min(x => x.GetValueAsDouble()));
            CreateFunc("max", -1, p => p.Max(x => x.GetValueAsDouble()));
            CreateFunc("sum", -1, p => p.Sum(x => x.GetValueAsDouble()));
            CreateFunc("avg", -1, p => p.Average(x => x.GetValueAsDouble()));
            CreateFunc("if", 3, p => ToBool(p[0].GetValue()) ? p[1].GetValue() : p[2].GetValue());
        }

        public string Expression
        {
            get { return m_text; }
            set { m_text = value; m_value = null; }
        }

        /// <summary>The last result, as text.</summary>
        public string ValueAsString => ToText(m_value);

        public void CreateVar(string _name, object _value) { m_variables[_name] = Normalize(_value); }

        public void SetVariable(string _name, object _value) { m_variables[_name] = Normalize(_value); }

        public bool VariableExists(string _name) { return m_variables.ContainsKey(_name); }

        public void DeleteVar(string _name) { m_variables.Remove(_name); }

        /// <summary>Adds or replaces a function; -1 parameters means any number (at least one).</summary>
        public void CreateFunc(string _name, int _paramCount, FunctionDelegate _body)
        {
            m_functions[_name] = new Function { ParamCount = _paramCount, Body = _body };
        }

        public bool FunctionExists(string _name) { return m_functions.ContainsKey(_name); }

        public string[] GetFunctions() { return m_functions.Keys.OrderBy(k => k, StringComparer.OrdinalIgnoreCase).ToArray(); }

        /// <summary>Checks the syntax only (names need not be known yet); throws ParserException.</summary>
        public void Parse()
        {
            Run(false);
        }

        /// <summary>Evaluates the expression; the result as a number.</summary>
        public double Evaluate()
        {
            return ToNumber(EvaluateValue());
        }

        /// <summary>Evaluates the expression; the result as it came: double, string, DateTime or bool.</summary>
        public object EvaluateValue()
        {
            m_value = Run(true);
            return m_value;
        }

        object Run(bool _evaluate)
        {
            if (string.IsNullOrWhiteSpace(m_text))
                throw new ParserException("The expression is empty.", 0);
            m_pos = 0;
            object result = ParseOr(_evaluate);
            SkipSpace();
            if (m_pos < m_text.Length)
                throw new ParserException("Unexpected '" + m_text[m_pos] + "'.", m_pos);
            return result;
        }

        object ParseOr(bool ev)
        {
            object left = ParseAnd(ev);
            while (Take("||") || TakeWord("or"))
            {
                object right = ParseAnd(ev);
                left = ev ? (object)(ToBool(left) || ToBool(right)) : null;
            }
            return left;
        }

        object ParseAnd(bool ev)
        {
            object left = ParseCompare(ev);
            while (Take("&&") || TakeWord("and"))
            {
                object right = ParseCompare(ev);
                left = ev ? (object)(ToBool(left) && ToBool(right)) : null;
            }
            return left;
        }

        object ParseCompare(bool ev)
        {
            object left = ParseAdditive(ev);
            while (true)
            {
                string op = new[] { "==", "!=", "<>", "<=", ">=", "=", "<", ">" }.FirstOrDefault(Take);
                if (op == null)
                    return left;
                object right = ParseAdditive(ev);
                if (!ev)
                    continue;
                int c = Compare(left, right);
                switch (op)
                {
                    case "=": case "==": left = c == 0; break;
                    case "!=": case "<>": left = c != 0; break;
                    case "<": left = c < 0; break;
                    case "<=": left = c <= 0; break;
                    case ">": left = c > 0; break;
                    default: left = c >= 0; break;
                }
            }
        }

        object ParseAdditive(bool ev)
        {
            object left = ParseMultiplicative(ev);
            while (true)
            {
                if (Take("+"))
                {
                    object right = ParseMultiplicative(ev);
                    if (!ev) continue;
                    if (left is string || right is string) left = ToText(left) + ToText(right);
                    else if (left is DateTime) left = ((DateTime)left).AddDays(ToNumber(right));
                    else if (right is DateTime) left = ((DateTime)right).AddDays(ToNumber(left));
                    else left = ToNumber(left) + ToNumber(right);
                }
                else if (Take("-"))
                {
                    object right = ParseMultiplicative(ev);
                    if (!ev) continue;
                    if (left is DateTime && right is DateTime) left = ((DateTime)left - (DateTime)right).TotalDays;
                    else if (left is DateTime) left = ((DateTime)left).AddDays(-ToNumber(right));
                    else left = ToNumber(left) - ToNumber(right);
                }
                else
                    return left;
            }
        }

        object ParseMultiplicative(bool ev)
        {
            object left = ParsePower(ev);
            while (true)
            {
                char op = Peek();
                if (op != '*' && op != '/' && op != '%')
                    return left;
                m_pos++;
                object right = ParsePower(ev);
                if (!ev) continue;
                double a = ToNumber(left), b = ToNumber(right);
                left = op == '*' ? a * b : op == '/' ? a / b : a % b;
            }
        }

        object ParsePower(bool ev)
        {
            object left = ParseUnary(ev);
            if (Take("^"))
            {
                object right = ParsePower(ev);
                return ev ? (object)Math.Pow(ToNumber(left), ToNumber(right)) : null;
            }
            return left;
        }

        object ParseUnary(bool ev)
        {
            if (Take("-")) { object v = ParseUnary(ev); return ev ? (object)(-ToNumber(v)) : null; }
            if (Take("+")) { object v = ParseUnary(ev); return ev ? (object)ToNumber(v) : null; }
            if (Peek() == '!' && !Ahead("!=")) { m_pos++; object v = ParseUnary(ev); return ev ? (object)!ToBool(v) : null; }
            return ParsePrimary(ev);
        }

        object ParsePrimary(bool ev)
        {
            SkipSpace();
            if (m_pos >= m_text.Length)
                throw new ParserException("The expression ends too early.", m_pos);
            char c = m_text[m_pos];
            if (c == '(')
            {
                m_pos++;
                object v = ParseOr(ev);
                Expect(')');
                return v;
            }
            if (c == '"' || c == '\'')
                return ReadString(c);
            if (char.IsDigit(c) || c == '.')
                return ReadNumber();
            if (char.IsLetter(c) || c == '_' || c == '[')
                return ReadName(ev);
            throw new ParserException("Unexpected '" + c + "'.", m_pos);
        }

        object ReadName(bool ev)
        {
            int start = m_pos;
            string name;
            if (m_text[m_pos] == '[')
            {
                int end = m_text.IndexOf(']', m_pos);
                if (end < 0)
                    throw new ParserException("Missing ']'.", m_pos);
                name = m_text.Substring(m_pos + 1, end - m_pos - 1);
                m_pos = end + 1;
            }
            else
            {
                while (m_pos < m_text.Length && (char.IsLetterOrDigit(m_text[m_pos]) || m_text[m_pos] == '_' || m_text[m_pos] == '.'))
                    m_pos++;
                name = m_text.Substring(start, m_pos - start);
            }

            if (Take("("))
            {
                var args = new List<object>();
                if (!Take(")"))
                {
                    do { args.Add(ParseOr(ev)); } while (Take(","));
                    Expect(')');
                }
                if (!ev)
                    return null;
                Function f;
                if (!m_functions.TryGetValue(name, out f))
                    throw new ParserException("Unknown function '" + name + "'.", start);
                if (f.ParamCount >= 0 ? args.Count != f.ParamCount : args.Count == 0)
                    throw new ParserException(string.Format("Function '{0}' takes {1} parameter(s), not {2}.", name, f.ParamCount < 0 ? "one or more" : f.ParamCount.ToString(), args.Count), start);
                return Normalize(f.Body(args.Select(a => (IParameter)new Parameter(a)).ToList()));
            }

            if (string.Equals(name, "true", StringComparison.OrdinalIgnoreCase)) return true;
            if (string.Equals(name, "false", StringComparison.OrdinalIgnoreCase)) return false;
            if (!ev)
                return null;
            object value;
            if (!m_variables.TryGetValue(name, out value))
                throw new ParserException("Unknown variable '" + name + "'.", start);
            return value;
        }

        string ReadString(char _quote)
        {
            var sb = new StringBuilder();
            m_pos++;
            while (true)
            {
                if (m_pos >= m_text.Length)
                    throw new ParserException("Missing closing quote.", m_pos);
                char c = m_text[m_pos++];
                if (c == _quote)
                {
                    if (m_pos < m_text.Length && m_text[m_pos] == _quote) { sb.Append(c); m_pos++; continue; }
                    return sb.ToString();
                }
                sb.Append(c);
            }
        }

        double ReadNumber()
        {
            int start = m_pos;
            while (m_pos < m_text.Length && (char.IsDigit(m_text[m_pos]) || m_text[m_pos] == '.'))
                m_pos++;
            if (m_pos < m_text.Length && (m_text[m_pos] == 'e' || m_text[m_pos] == 'E') && m_pos + 1 < m_text.Length
                && (char.IsDigit(m_text[m_pos + 1]) || ((m_text[m_pos + 1] == '-' || m_text[m_pos + 1] == '+') && m_pos + 2 < m_text.Length && char.IsDigit(m_text[m_pos + 2]))))
            {
                m_pos += 2;
                while (m_pos < m_text.Length && char.IsDigit(m_text[m_pos]))
                    m_pos++;
            }
            double v;
            if (!double.TryParse(m_text.Substring(start, m_pos - start), NumberStyles.Float, CultureInfo.InvariantCulture, out v))
                throw new ParserException("Bad number.", start);
            return v;
        }

        void SkipSpace()
        {
            while (m_pos < m_text.Length && char.IsWhiteSpace(m_text[m_pos]))
                m_pos++;
        }

        char Peek()
        {
            SkipSpace();
            return m_pos < m_text.Length ? m_text[m_pos] : '\0';
        }

        bool Ahead(string _s)
        {
            SkipSpace();
            return string.CompareOrdinal(m_text, m_pos, _s, 0, _s.Length) == 0;
        }

        bool Take(string _s)
        {
            if (!Ahead(_s))
                return false;
            m_pos += _s.Length;
            return true;
        }

        bool TakeWord(string _word)
        {
            SkipSpace();
            int end = m_pos + _word.Length;
            if (end > m_text.Length || string.Compare(m_text, m_pos, _word, 0, _word.Length, StringComparison.OrdinalIgnoreCase) != 0
                || (end < m_text.Length && (char.IsLetterOrDigit(m_text[end]) || m_text[end] == '_')))
                return false;
            m_pos = end;
            return true;
        }

        void Expect(char _c)
        {
            if (Peek() != _c)
                throw new ParserException("Expected '" + _c + "'.", m_pos);
            m_pos++;
        }

        void Number1(string _name, Func<double, double> _f)
        {
            CreateFunc(_name, 1, p => _f(p[0].GetValueAsDouble()));
        }

        /// <summary>Integers and other numbers become double; null stays null.</summary>
        static object Normalize(object _value)
        {
            if (_value == null || _value is string || _value is DateTime || _value is bool || _value is double)
                return _value;
            if (_value is IConvertible && !(_value is char))
                return Convert.ToDouble(_value, CultureInfo.InvariantCulture);
            return _value.ToString();
        }

        static int Compare(object _a, object _b)
        {
            if (_a is DateTime && _b is DateTime)
                return ((DateTime)_a).CompareTo((DateTime)_b);
            if ((_a is string || _a == null) && (_b is string || _b == null))
                return string.Compare((string)_a ?? string.Empty, (string)_b ?? string.Empty, StringComparison.OrdinalIgnoreCase);
            if (_a is bool && _b is bool)
                return ((bool)_a).CompareTo((bool)_b);
            return ToNumber(_a).CompareTo(ToNumber(_b));
        }

        internal static double ToNumber(object _value)
        {
            if (_value == null) return 0;
            if (_value is double) return (double)_value;
            if (_value is bool) return (bool)_value ? 1 : 0;
            if (_value is DateTime) return ((DateTime)_value).ToOADate();
            double d;
            if (double.TryParse(_value.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                return d;
            throw new InvalidCastException("'" + _value + "' is not a number.");
        }

        internal static string ToText(object _value)
        {
            if (_value == null) return string.Empty;
            if (_value is double) return ((double)_value).ToString(CultureInfo.InvariantCulture);
            if (_value is DateTime) return ((DateTime)_value).ToString("o", CultureInfo.InvariantCulture);
            return _value.ToString();
        }

        static bool ToBool(object _value)
        {
            if (_value is bool) return (bool)_value;
            if (_value is string)
            {
                bool b;
                if (bool.TryParse((string)_value, out b)) return b;
                return ((string)_value).Length > 0;
            }
            return _value != null && ToNumber(_value) != 0;
        }
    }
}
