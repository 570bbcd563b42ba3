/*
 * Resolves BON expressions: text whose @-prefixed dotted paths, such as @Doc.Q[Height].AV, name
 * values on documents, questions, answers, users and other objects, and hands those values with
 * the text to a MathManager. Evaluate merges caller, expression and smart-cache references, then
 * either expands $[...]$ templates piece by piece or runs the whole text through EvaluateInternal.
 * That either converts a constant or calls GetValues, which swaps bracketed identifiers for
 * numbered placeholders and resolves each path with GetContextObject. GetContextObject walks the
 * path segment by segment through LoadContext, fans out over multi-item lists and fetches missing
 * objects from the client data provider. Static methods at the end rewrite older expression forms
 * into the current syntax.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.Objects.InputMethods;
using NorreRex.Serializer;
using System.Text.RegularExpressions;

namespace NorreRex.Handlers
{
   /// <summary>
   /// Instances carry state between calls. The placeholder mappings, the context and iteration
   /// stacks, CurrentTopStackDocGuid and the related question type are plain instance fields with
   /// no locking. A second evaluation on the same instance replaces the first one's state, so
   /// results such as the related question type must be read before the next call. The smart cache,
   /// and any references dictionary a caller keeps passing in, can grow from call to call.
   /// </summary>
   public class BONHandler
   {
       #region Constants

       /// <summary>
       /// Sentinel that LoadContext starts from and keeps only when no rule matched a segment. It
       /// is distinct from null, which is a valid resolved value. Checks use object == string,
       /// which compares references, so only this constant instance counts as no match. When it
       /// survives to the end of LoadContext, a parse exception is thrown.
       /// </summary>
       private const string NOTHING_FOUND = "__--[[NOTHING_FOUND]]--__342523456";
       /// <summary>
       /// Sentinel a LoadContext rule returns when a question or its answers are absent.
       /// GetContextObject then stops walking and yields null, so the remaining segments are never
       /// resolved against a missing object. That is where they would otherwise end in the no-match
       /// exception. It is also compared by reference.
       /// </summary>
       private const string FORCE_RETURN_NULL = "__--[[FORCE_RETURN_NULL]]--__342523456";

       #endregion

       #region Private Variables


       private BiomeDictionary<Question> m_questions;
       private int m_iterationIndex;
       /// <summary>
       /// The first question type matched by FindQuestionTypeByBID during the current evaluation,
       /// cleared at the start of each Evaluate call. EvaluateBiomeCell reads it to format answer
       /// dictionaries and to report RelatedQuestionTypeGuid. The Answer and Answers rules read its
       /// input method to treat empty related-document answers as null.
       /// </summary>
       private QuestionType m_relatedQuestionType;

       /// <summary>
       /// The path walked so far in GetContextObject, held as (segment, value) pairs with the most
       /// recent on top. Friendly-value lookups scan it top-down for the nearest Question, document
       /// and Answer. The iteration unwinding pops it to get back to a list level. It is cleared at
       /// the start of each path.
       /// </summary>
       private Stack<ContextStackObject> m_contextStack = new Stack<ContextStackObject>();
       /// <summary>
       /// One entry per list level currently being fanned out while a path is resolved. Nested
       /// lists stack on top of each other, and the innermost level is completed first.
       /// </summary>
       private Stack<IterationPlaceHolder> m_iterationPlaceHolders = new Stack<IterationPlaceHolder>();

       /// <summary>
       /// Maps each placeholder to the original bracket contents, for example "__QID_0__" to
       /// "Height", and is filled by the Process*Identifiers passes. Before each expression,
       /// GetValues replaces every map except the AS map with a fresh dictionary, so placeholder
       /// numbers restart at zero.
       /// </summary>
       private Dictionary<string, string> m_questionBIDMappings = new Dictionary<string, string>();
       private Dictionary<string, string> m_questionTypeBIDMappings = new Dictionary<string, string>();
       private Dictionary<string, string> m_docTypeBIDMappings = new Dictionary<string, string>();
       private Dictionary<string, string> m_listTypeBIDMappings = new Dictionary<string, string>();
       private Dictionary<string, string> m_listValueBIDMappings = new Dictionary<string, string>();
       private Dictionary<string, string> m_keyedIDBIDMappings = new Dictionary<string, string>();
       /// <summary>
       /// The AS placeholder map. GetValues does not reset it, so its Count, and with it the
       /// placeholder number, keeps growing across evaluations on the same instance, and
       /// placeholder names stay unique.
       /// </summary>
       private Dictionary<string, string> m_asBIDMappings = new Dictionary<string, string>();

       private readonly MathManager m_mathManager;
       private readonly IClientDataProvider m_clientDataProvider;

       /// <summary>
       /// Every math function name with "(" appended. It is built once under m_lockObject from the
       /// MathManager of whichever instance first needs it, then shared by all instances, and
       /// ExpressionContainsEvaluations scans it.
       /// </summary>
       private static string[] m_allFunctionNames = null;
       private static object m_lockObject = new object();

       /// <summary>
       /// Objects kept across evaluations when SmartCacheHeavyObjects is on, keyed by reference
       /// name ("Doc", "Primer", ...) or by Guid string for users and parties. BuildReferences
       /// copies its entries into references that lack the key, and FillSmartCache writes
       /// references back after each evaluation.
       /// </summary>
       private Dictionary<string, IBiomeObject> m_smartCache = new Dictionary<string, IBiomeObject>();

       /// <summary>
       /// Templates used by the conversion methods. The {0} is filled with a BON identifier by
       /// string.Format, so an expression built from them still carries {0} until that final format
       /// pass.
       /// </summary>
       private static readonly string CONVERT_QT_TEMPLATE = "@DocType.QT[{0}].";
       private static readonly string CONVERT_Q_TEMPLATE = "@Doc.Q[{0}].";

        #endregion

        #region Constructor


        /// <summary>
        /// The MathManager is given the same data provider, so function evaluation and path
        /// resolution read from one source. Smart caching starts off, and CacheRetrievedDocs keeps
        /// its default of false.
        /// </summary>
        public BONHandler(IClientDataProvider _clientDataProvider)
        {
            m_clientDataProvider = _clientDataProvider;
            m_mathManager = new MathManager();
            m_mathManager.SetDataProvider(_clientDataProvider);

            SmartCacheHeavyObjects = false;

            AddCustomMathFunctions();
        }

        private void AddCustomMathFunctions()
        {
        }

       /// <summary>
       /// Delegates to the MathManager, so the list reflects whatever functions it has registered.
       /// </summary>
       public List<NameValueParameter<string>> GetMathFunctions()
       {
           return m_mathManager.GetMathFunctions();
       }

        #endregion

        #region Public Properties
        /// <summary>
        /// Index When iterating hasmany/UL
        /// </summary>
        public int IterationIndex
        {
            get { return m_iterationIndex; }
            set { m_iterationIndex = value; }
        }

        /// <summary>
        /// Doc Guid iterating on
        /// </summary>
        public Guid IterateOnDocGuid { get; set; }

        /// <summary>
        /// True only while the document most recently reached on the current path is the one being
        /// iterated. FindQuestionTypeByBID then picks the IterationIndex-th question type with a
        /// matching identifier instead of the first. An empty CurrentTopStackDocGuid never matches,
        /// so expressions that reach no document are unaffected.
        /// </summary>
        private bool UseIterationIndex
        {
            get { return CurrentTopStackDocGuid != Guid.Empty && CurrentTopStackDocGuid == IterateOnDocGuid; }
        }

        /// <summary>
        /// Guid of currently retrieved doc (top of doc stack)
        /// </summary>
        public Guid CurrentTopStackDocGuid { get; set; }

        /// <summary>
        /// Whether or no objects referenced in the stack should be cached incase you need them again later in the recordset having them handy.
        /// </summary>
        public Boolean CacheRetrievedDocs { get; set; }

        /// <summary>
        /// Whether to cache certain heavy objects that have been loaded (i.e. Doc, Primer, systemuser, party)
        /// </summary>
        public Boolean SmartCacheHeavyObjects { get; set; }

        /// <summary>
        /// Any exceptions that happened while parsing.
        /// </summary>
        public string ParserException
        {
            get
            {
                return m_mathManager?.ParserException;
            }
        }

        /// <summary>
        /// Retrieve any general exceptions associated with the parse.
        /// </summary>
        public string GeneralException
        {
            // Joins this handler's message and the MathManager's with a CRLF when both are
            // present. When one is null or empty, the other is returned alone, which may itself be
            // null or empty.
            get
            {
                if (String.IsNullOrEmpty(m_generalException))
                    return m_mathManager?.GeneralException;

                if (String.IsNullOrEmpty(m_mathManager?.GeneralException))
                    return m_generalException;

                return m_generalException + "\r\n" + m_mathManager?.GeneralException;
            }
        }

        /// <summary>
        /// Set to empty at the start of each EvaluateInternal call, so it only describes the latest
        /// evaluation.
        /// </summary>
        private string m_generalException;

        #endregion

        #region Public Methods

        #region Smart Cache
        /// <summary>
        /// Stores the object under the given name, overwriting any entry, and mirrors the
        /// Doc/Primer pair. A Primer that is a document is also stored as Doc, and anything stored
        /// as Doc is also stored as Primer, so expressions using either root name find it.
        /// </summary>
        public void AddToSmartCache(string _identifier, IBiomeObject _biomeObject)
        {
            if (m_smartCache != null)
            {
                m_smartCache[_identifier] = _biomeObject;
                if (("Primer" == _identifier) && (_biomeObject is IDocument))
                {
                    m_smartCache["Doc"] = _biomeObject;
                }
                else if ("Doc" == _identifier)
                {
                    m_smartCache["Primer"] = _biomeObject;
                }
            }
        }

        #endregion

        #region Evaluation

        /// <summary>
        /// Evaluating an expression can have the following targets:
        /// - A defined expression
        /// - Ability to get to a guid
        /// 
        /// Function maintains memory references to objects but they are not used. pass in memory references for things that are going to be evaluated.
        /// </summary>
        /// <param name="_expression"></param>
        /// <returns></returns>
        public object Evaluate(IExpression _expression, bool _bIgnoreExceptions = false)
        {
            // Passes no references of its own; the expression's InMemoryReferences and, when
            // enabled, the smart cache still apply through BuildReferences.
            return Evaluate(_expression, (Dictionary<string, IBiomeObject>)null, _bIgnoreExceptions);
        }

        /// <summary>
        /// Wraps the objects under the fixed root names "Primer" and "Destination", leaving out any
        /// that are null. With both null, the call behaves like the overload without references. A
        /// Primer that is a document also becomes reachable as Doc, added later by BuildReferences.
        /// </summary>
        public object Evaluate(IExpression _expression, IBiomeObject _primerObject, IBiomeObject _destinationObject, bool _bIgnoreExceptions = false)
        {
            if (_primerObject == null && _destinationObject == null)
            {
                return Evaluate(_expression, (Dictionary<string, IBiomeObject>)null, _bIgnoreExceptions);
            }

            Dictionary<string, IBiomeObject> contexts = new Dictionary<string, IBiomeObject>();
            if (_primerObject != null)
                contexts.Add("Primer", _primerObject);

            if (_destinationObject != null)
                contexts.Add("Destination", _destinationObject);

            return Evaluate(_expression, contexts, _bIgnoreExceptions);
        }

        public object Evaluate(IExpression _expression, IBiomeObject _primerObject, bool _bIgnoreExceptions = false)
        {
            if (_primerObject == null)
            {
                return Evaluate(_expression, (Dictionary<string, IBiomeObject>)null, _bIgnoreExceptions);
            }

            Dictionary<string, IBiomeObject> contexts = new Dictionary<string, IBiomeObject>() { { "Primer", _primerObject } };
            return Evaluate(_expression, contexts, _bIgnoreExceptions);
        }

        /// <summary>
        /// Only a syntax check. The raw text goes straight to MathManager.Parse without templates
        /// being expanded or paths resolved, and a null expression counts as valid.
        /// </summary>
        public bool Parse(IExpression _expression)
        {
            if (_expression.Expression == null)
            {
                return true;
            }

            return m_mathManager.Parse(_expression.Expression);
        }
        /// <summary>
        /// Evaluating an expression can have the following targets:
        /// - A defined expression
        /// - Ability to get to a guid
        /// 
        /// Function maintains memory references to objects but they are not used. pass in memory references for things that are going to be evaluated.
        /// </summary>
        /// <param name="_expression"></param>
        /// <returns></returns>
        public object Evaluate(IExpression _expression, Dictionary<string, IBiomeObject> _memoryReferences, bool _bIgnoreExceptions = false)
        {
            // A null expression yields null before any state is touched, so m_relatedQuestionType
            // keeps its value from the previous call in that case.
            if (_expression.Expression == null)
            {
                return null;
            }

            // Reset so that the first question type matched during this call becomes the related
            // one.
            m_relatedQuestionType = null;
            // The returned dictionary may be the caller's own or the expression's
            // InMemoryReferences rather than a copy. Objects added during resolution therefore
            // land in it: the Doc alias, smart-cache entries, and documents fetched while
            // CacheRetrievedDocs is on.
            Dictionary<string, IBiomeObject> allReferences = BuildReferences(_expression, _memoryReferences);

            // Finds $[...]$ templates. The tempered group stops each capture at the first ]$, so
            // "$[@A]$ and $[@B]$" yields two pieces, @A and @B, rather than one long match.
            MatchCollection expressions = System.Text.RegularExpressions.Regex.Matches(_expression.Expression, @"\$\[(?<var>((?!\]\$).)*)\]\$");
            if (expressions.Count > 0)
            {
                string expressionString = _expression.Expression;

                // Each piece is evaluated on its own as a string-typed expression against the
                // already merged references. Its result replaces every copy of that $[piece]$ in
                // the text. A null result, or an ignored failure, leaves an empty string. Example:
                // "Total $[@Doc.Q[Qty].AV]$ pcs" with answer 5 becomes "Total 5 pcs". The caller's
                // ExpectedDataType plays no part, and a string is always returned.
                foreach (Match item in expressions)
                {
                    //sub expressions have the exact same functionality as a BonExpression
                    BonExpression subExpression = new BonExpression()
                    {
                        Expression = item.Groups["var"].Value,
                        PropertyUsage = _expression.PropertyUsage,
                        ExpectedDataType = typeof(System.String)
                    };

                    object result = null;

                    try
                    {
                        result = EvaluateInternal(subExpression, allReferences);
                    }
                    catch (Exception e)
                    {
                        // In the template branch a swallowed failure is traced as a full
                        // exception; the whole-expression branch below traces only its message.
                        if (_bIgnoreExceptions)
                        {
                            TraceFileHelper.Exception(e);
                        }
                        else
                        {
                            throw;
                        }
                    }

                    if (result != null)
                    {
                        expressionString = expressionString.Replace(String.Format("$[{0}]$", subExpression.Expression), result.ToString());
                    }
                    else
                    {
                        expressionString = expressionString.Replace(String.Format("$[{0}]$", subExpression.Expression), String.Empty);
                    }
                }

                return expressionString;
            }
            else
            {
                // Without templates, the expression is evaluated whole with its own
                // ExpectedDataType. When _bIgnoreExceptions is set, a failure is traced and null
                // is returned.
                try
                {
                    return EvaluateInternal(_expression, allReferences);
                }
                catch (Exception e)
                {
                    if (_bIgnoreExceptions)
                    {
                        TraceFileHelper.Info(e.Message);
                    }
                    else
                    {
                        throw;
                    }
                }
                return null;

            }

        }

        /// <summary>
        /// Chooses between the math path and a plain constant: ExpressionContainsEvaluations
        /// decides whether the text references anything. The smart cache is refilled from the
        /// references afterwards in both cases.
        /// </summary>
        private object EvaluateInternal(IExpression _expression, Dictionary<string, IBiomeObject> _memoryReferences)
        {
            object ret = null;
            m_generalException = string.Empty;

            if (ExpressionContainsEvaluations(_expression))
            {
                // use the c# multi-threaded parser
                Dictionary<string, object> values = new Dictionary<string, object>();
                // values maps each path exactly as written in the text, for example
                // "@Doc.Q[Qty].AV", to its resolved object, and MathManager.Evaluate receives the
                // dictionary keyed that way.
                GetValues(_memoryReferences, _expression, ref values);

                // Shortcut when exactly one distinct path was found and its value already has one
                // of the optional types. The object is returned as-is instead of going through the
                // MathManager, which keeps, for example, a BlobPointer intact for
                // EvaluateBiomeCell. A null value, any other type or more than one distinct path
                // falls through to normal evaluation.
                if (_expression.OptionalExpectedTypes != null && _expression.OptionalExpectedTypes != null && values != null && values.Count == 1)
                {
                    if (values.First().Value != null)
                    {
                        if (_expression.OptionalExpectedTypes.Contains(values.First().Value.GetType()))
                        {
                            ret = values.First().Value;
                        }
                        else
                            ret = m_mathManager.Evaluate(_expression, values);
                    }
                    else
                        ret = m_mathManager.Evaluate(_expression, values);
                }
                else
                {
                    ret = m_mathManager.Evaluate(_expression, values);
                }
            }
            else
            {
                // With no @ and no function call, the text is a literal handled by
                // ConvertConstantValue. For example, "42" with an int ExpectedDataType becomes 42.
                ret = ConvertConstantValue(_expression);
            }

            FillSmartCache(_memoryReferences);

            return ret;
        }

        /// <summary>
        /// Runs after every evaluation, but only when SmartCacheHeavyObjects is on. Each reference,
        /// including ones the caller passed for this call and ones fetched during it, overwrites
        /// the cached entry of the same key. QueryResult values are never cached.
        /// </summary>
        private void FillSmartCache(Dictionary<string, IBiomeObject> _memoryReferences)
        {
            if (SmartCacheHeavyObjects)
            {
                foreach (KeyValuePair<string, IBiomeObject> keyval in _memoryReferences)
                {
                    if (!(keyval.Value is QueryResult))
                    {
                        m_smartCache[keyval.Key] = keyval.Value;
                    }
                }
            }
        }

        /// <summary>
        /// An expression needs the MathManager when it holds an @ anywhere, or a known function
        /// name followed by "(". This is a plain substring test, so a name inside quoted text also
        /// counts. Null or empty text is treated as a constant.
        /// </summary>
        private bool ExpressionContainsEvaluations(IExpression _expression)
        {
            if (!String.IsNullOrEmpty(_expression.Expression))
            {
                if (_expression.Expression.Contains("@"))
                {
                    return true;
                }

                VerifyFunctionNames();
                foreach (string fnName in m_allFunctionNames)
                {
                    if (_expression.Expression.Contains(fnName))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Builds the static name list at most once. The lock keeps two instances from building it
        /// at the same time, and the list then comes from whichever instance got there first.
        /// Appending "(" means a function name only counts when written as a call.
        /// </summary>
        private void VerifyFunctionNames()
        {
            lock (m_lockObject)
            {
                if (m_allFunctionNames == null)
                {
                    string[] mathFunctions = m_mathManager.GetAllFunctionNames();
                    m_allFunctionNames = new string[mathFunctions.Length];
                    for (int i = 0; i < mathFunctions.Length; i++)
                    {
                        m_allFunctionNames[i] = mathFunctions[i] + "(";
                    }
                }
            }
        }

        /// <summary>
        /// Resolves a cell's text against one document and its type, and stores a display value.
        /// Both outputs are reset first. A failure, which is traced and swallowed, therefore leaves
        /// the cell with a null value and an empty related guid rather than stale data.
        /// </summary>
        public void EvaluateBiomeCell(BiomeCell _cell, IDocument _doc, IDocumentType _docType)
        {
            _cell.RelatedQuestionTypeGuid = Guid.Empty;
            _cell.CellValueEvaluated = null;

            // BlobPointer is listed as an optional expected type, so a cell that consists of one
            // image path keeps the pointer instead of its string form.
            BonExpression expression = new BonExpression()
            {
                Expression = _cell.CellValue,
                InMemoryReferences = new Dictionary<string, IBiomeObject>(),
                ExpectedDataType = typeof(string),
                OptionalExpectedTypes = new List<Type>() { typeof(BlobPointer) }
            };

            expression.InMemoryReferences["Doc"] = _doc;
            expression.InMemoryReferences["DocType"] = _docType;

            _cell.CellValueEvaluated = Evaluate(expression, true);

            if (_cell.CellValueEvaluated != null)
            {
                // An answer dictionary is formatted only when a question type was matched during
                // this evaluation, because the answers' data type comes from it. The cell's
                // separator is used when it is set, otherwise a newline.
                if (_cell.CellValueEvaluated is BiomeDictionary<Answer> && m_relatedQuestionType != null)
                {
                    string multiValueSeparator = "\n";
                    if (!string.IsNullOrEmpty(_cell.Format.MultiValueSeparator))
                    {
                        multiValueSeparator = _cell.Format.MultiValueSeparator;
                    }
                    _cell.CellValueEvaluated = QuestionAnswerHelper.AnswersToString(_cell.CellValueEvaluated as BiomeDictionary<Answer>, m_relatedQuestionType.BiomeDataType, multiValueSeparator, "", AnswerValueTypes.Value);
                }

                // Everything except strings and blob pointers is flattened with ToString, so dates
                // and numbers get their default formatting.
                if (!(_cell.CellValueEvaluated is string) && !(_cell.CellValueEvaluated is BlobPointer))
                    _cell.CellValueEvaluated = _cell.CellValueEvaluated.ToString();
            }
            else
                m_relatedQuestionType = null;

            // The type is only reported when the evaluation produced a value; a null result
            // cleared it above.
            if (m_relatedQuestionType != null)
            {
                _cell.RelatedQuestionTypeGuid = m_relatedQuestionType.Guid;
            }
        }

        /// <summary>
        /// Merges references with this precedence. The expression's InMemoryReferences overwrite
        /// caller entries of the same name. A Primer that is an AbstractDocument is aliased as Doc
        /// unless Doc already exists. Smart-cache entries only fill names still missing. A new
        /// empty dictionary is created only when neither the caller nor the expression supplied
        /// one.
        /// </summary>
        private Dictionary<string, IBiomeObject> BuildReferences(IExpression _expression, Dictionary<string, IBiomeObject> _memoryReferences)
        {
            Dictionary<string, IBiomeObject> allReferences = _memoryReferences;
            if (_expression is BonExpression && ((BonExpression)_expression).InMemoryReferences != null)
            {
                if (allReferences == null || allReferences.Count == 0)
                {
                    allReferences = ((BonExpression)_expression).InMemoryReferences;
                }
                else
                {
                    foreach (var keyval in ((BonExpression)_expression).InMemoryReferences)
                    {
                        allReferences[keyval.Key] = keyval.Value;
                    }
                }
            }

            if (allReferences == null)
            {
                allReferences = new Dictionary<string, IBiomeObject>();
            }

            // Example: Evaluate(expr, someDocument) supplies only Primer, yet @Doc.Name still
            // resolves through this alias.
            if (allReferences.ContainsKey("Primer") && allReferences["Primer"] is AbstractDocument && !allReferences.ContainsKey("Doc"))
            {
                allReferences.Add("Doc", allReferences["Primer"]);
            }

            if (SmartCacheHeavyObjects)
            {
                foreach (KeyValuePair<string, IBiomeObject> keyval in m_smartCache)
                {
                    if (!allReferences.ContainsKey(keyval.Key))
                    {
                        allReferences.Add(keyval.Key, keyval.Value);
                    }
                }
            }

            return allReferences;
        }

        /// <summary>
        /// Retrieve Value will examine the expression for relevant variables and retrieve the context from the memory references and referenced data.
        /// </summary>
        /// <returns></returns>
        private void GetValues(Dictionary<string, IBiomeObject> _memoryReferences, IExpression _expression, ref Dictionary<string, object> _values)
        {
            // Fresh maps for each expression, so placeholder numbers start again at __QID_0__ and
            // so on, and mappings from an earlier expression cannot leak into this one. The AS map
            // is left out of this reset.
            m_questionBIDMappings = new Dictionary<string, string>();
            m_questionTypeBIDMappings = new Dictionary<string, string>();
            m_docTypeBIDMappings = new Dictionary<string, string>();
            m_listTypeBIDMappings = new Dictionary<string, string>();
            m_listValueBIDMappings = new Dictionary<string, string>();
            m_keyedIDBIDMappings = new Dictionary<string, string>();


            if (_expression.Expression != null)
            {
                // Finds each @ reference outside double-quoted text: the lookbehind requires
                // balanced quotes before it, so an @ inside a string literal is skipped. A token
                // is @ plus one character other than Q, then word characters, dots, # and
                // bracketed [..] or <..> groups. So @Doc.Q[Size,Colour].AV is one match, while a
                // token starting @Q is not matched at all.
                MatchCollection matches = Regex.Matches(_expression.Expression.Trim(), "(?<=^([^\"]|\"[^\"]*\")*)@[^Q]([\\w\\.#]|\\[[^\\[]*\\]|<[^<]*>)*");
                foreach (Match expr in matches)
                {
                    // Bracketed identifiers are swapped for placeholders before the path is split
                    // on dots, so dots, commas or spaces inside brackets cannot break the path.
                    // Example: "@Doc.Q[Qty].AV" becomes "@Doc.__QID_0__.AV". Placeholders contain
                    // no brackets, so a later pass cannot match one again.
                    string processing = ProcessQuestionIdentifiers(expr.Value);

                    processing = ProcessKeyedIdIdentifiers(processing);

                    processing = ProcessQuestionTypeIdentifiers(processing);

                    processing = ProcessDocumentTypeIdentifiers(processing);

                    processing = ProcessListTypeIdentifiers(processing);

                    processing = ProcessListValueIdentifiers(processing);

                    processing = ProcessIdentifier(processing, @"AS\[[^\]]*\]", "__AS_{0}__", 3, 4, m_asBIDMappings);

                    // Resolution uses the placeholder form, but the value is stored under the
                    // original token text, which is what appears in the expression given to the
                    // MathManager. A token repeated in the text is resolved each time but stored
                    // once.
                    object target = GetContextObject(_memoryReferences, processing, _expression);
                    if (!_values.ContainsKey(expr.Value))
                    {
                        _values.Add(expr.Value, target);
                    }
                }
            }
        }

        /// <summary>
        /// Generic form of the passes below, used for AS[...]. _startReplace skips the prefix and
        /// opening bracket, and _endReplace removes those plus the closing bracket. So "AS[Doc]"
        /// (length 7) with 3 and 4 maps to Substring(3, 3) = "Doc". The placeholder number is the
        /// map's current Count.
        /// </summary>
        private string ProcessIdentifier(string _expressionString, string _regexBid, string _replace, int _startReplace, int _endReplace, Dictionary<string, string> _mappings)
        {
            string ret = _expressionString;

            MatchCollection functionMatches = Regex.Matches(_expressionString, _regexBid);
            if (functionMatches != null && functionMatches.Count > 0)
            {
                foreach (Match match in functionMatches)
                {
                    string replaceString = string.Format(_replace, _mappings.Count);
                    _mappings.Add(replaceString, match.Value.Substring(_startReplace, match.Value.Length - _endReplace));
                    // Replace swaps every copy of the matched text in the token, so an identifier
                    // written twice shares the first placeholder.
                    ret = ret.Replace(match.Value, replaceString);
                }
            }

            return ret;
        }

        /// <summary>
        /// Q[...] has a one-letter prefix, hence Substring(2, length - 3): "Q[Qty]" (length 6) maps
        /// __QID_n__ to "Qty". Commas are kept, and FindQuestionsByReplacement later splits them
        /// into several question identifiers.
        /// </summary>
        private string ProcessQuestionIdentifiers(string _expressionString)
        {
            string ret = _expressionString;

            MatchCollection qidMatches = Regex.Matches(_expressionString, @"Q\[[^\]]*\]");
            if (qidMatches != null && qidMatches.Count > 0)
            {
                foreach (Match match in qidMatches)
                {
                    string replaceString = string.Format("__QID_{0}__", m_questionBIDMappings.Count);
                    m_questionBIDMappings.Add(replaceString, match.Value.Substring(2, match.Value.Length - 3));
                    ret = ret.Replace(match.Value, replaceString);
                }
            }

            return ret;
        }

        /// <summary>
        /// LV[...] contents become __LISTVALUEID_n__. The placeholder only resolves after a list
        /// type, where LoadContext hands it to FindListValuesByReplacement.
        /// </summary>
        private string ProcessListValueIdentifiers(string _expressionString)
        {
            string ret = _expressionString;

            MatchCollection listValueMatches = Regex.Matches(_expressionString, @"LV\[[^\]]*\]");
            if (listValueMatches != null && listValueMatches.Count > 0)
            {
                foreach (Match match in listValueMatches)
                {
                    string replaceString = string.Format("__LISTVALUEID_{0}__", m_listValueBIDMappings.Count);
                    m_listValueBIDMappings.Add(replaceString, match.Value.Substring(3, match.Value.Length - 4));
                    ret = ret.Replace(match.Value, replaceString);
                }
            }

            return ret;
        }

        /// <summary>
        /// QT[...] contents become __QTID_n__ via Substring(3, length - 4), so "QT[Qty]" maps to
        /// "Qty". LoadContext resolves it against a document's type, a document type, or a document
        /// referenced by an answer.
        /// </summary>
        private string ProcessQuestionTypeIdentifiers(string _expressionString)
        {
            string ret = _expressionString;

            MatchCollection qtidMatches = Regex.Matches(_expressionString, @"QT\[[^\]]*\]");
            if (qtidMatches != null && qtidMatches.Count > 0)
            {
                foreach (Match match in qtidMatches)
                {
                    string replaceString = string.Format("__QTID_{0}__", m_questionTypeBIDMappings.Count);
                    m_questionTypeBIDMappings.Add(replaceString, match.Value.Substring(3, match.Value.Length - 4));
                    ret = ret.Replace(match.Value, replaceString);
                }
            }

            return ret;
        }

        /// <summary>
        /// DT[...] becomes __DTID_n__. As a root segment it is resolved by BON identifier; after a
        /// document, LoadContext returns that document's own type and ignores the identifier.
        /// </summary>
        private string ProcessDocumentTypeIdentifiers(string _expressionString)
        {
            string ret = _expressionString;

            MatchCollection dtidMatches = Regex.Matches(_expressionString, @"DT\[[^\]]*\]");
            if (dtidMatches != null && dtidMatches.Count > 0)
            {
                foreach (Match match in dtidMatches)
                {
                    string replaceString = string.Format("__DTID_{0}__", m_docTypeBIDMappings.Count);
                    m_docTypeBIDMappings.Add(replaceString, match.Value.Substring(3, match.Value.Length - 4));
                    ret = ret.Replace(match.Value, replaceString);
                }
            }

            return ret;
        }

        /// <summary>
        /// LT[...] becomes __LISTID_n__ and is resolved only as a root segment, by BON identifier
        /// through GetListTypeFromDataProvider.
        /// </summary>
        private string ProcessListTypeIdentifiers(string _expressionString)
        {
            string ret = _expressionString;

            MatchCollection ltidMatches = Regex.Matches(_expressionString, @"LT\[[^\]]*\]");
            if (ltidMatches != null && ltidMatches.Count > 0)
            {
                foreach (Match match in ltidMatches)
                {
                    string replaceString = string.Format("__LISTID_{0}__", m_listTypeBIDMappings.Count);
                    m_listTypeBIDMappings.Add(replaceString, match.Value.Substring(3, match.Value.Length - 4));
                    ret = ret.Replace(match.Value, replaceString);
                }
            }

            return ret;
        }

        /// <summary>
        /// ID[...] becomes __IDID_n__. It is looked up in the Identifiers map of a document type or
        /// question type that precedes it in the path.
        /// </summary>
        private string ProcessKeyedIdIdentifiers(string _expressionString)
        {
            string ret = _expressionString;

            MatchCollection idMatches = Regex.Matches(_expressionString, @"ID\[[^\]]*\]");
            if (idMatches != null && idMatches.Count > 0)
            {
                foreach (Match match in idMatches)
                {
                    string replaceString = string.Format("__IDID_{0}__", m_keyedIDBIDMappings.Count);
                    m_keyedIDBIDMappings.Add(replaceString, match.Value.Substring(3, match.Value.Length - 4));
                    ret = ret.Replace(match.Value, replaceString);
                }
            }

            return ret;
        }

        /// <summary>
        /// Turns a __QID_n__ placeholder into questions on the given document. Several
        /// comma-separated identifiers give a List&lt;Question&gt; holding the ones found, skipping
        /// any that are absent. A single identifier gives whatever FindQuestionByType returns,
        /// which LoadContext turns into FORCE_RETURN_NULL when null. It throws when the type has no
        /// question type with that identifier. A placeholder missing from the map gives null.
        /// </summary>
        private object FindQuestionsByReplacement(AbstractDocument _doc, AbstractDocumentType _docType, string _bonString)
        {
            if (m_questionBIDMappings.ContainsKey(_bonString))
            {
                string id = m_questionBIDMappings[_bonString];

                // Example: Q[Width,Height] on a document holding only a Width question returns a
                // one-element list.
                if (id.Contains(","))
                {
                    string[] ids = id.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    List<Question> ret = new List<Question>();
                    foreach (string tempId in ids)
                    {
                        QuestionType tempQt = FindQuestionTypeByBID(_docType, tempId);
                        if (tempQt != null)
                        {
                            Question tempQ = QuestionHelper.FindQuestionByType(_doc.Questions, tempQt.Guid);
                            if (tempQ != null)
                            {
                                ret.Add(tempQ);
                            }
                            else if (m_relatedQuestionType.Guid == tempQt.Guid)
                            {
                                m_relatedQuestionType = null;
                            }
                        }
                    }

                    return ret;
                }
                else
                {
                    QuestionType qt = FindQuestionTypeByBID(_docType, id);
                    if (qt != null)
                    {
                        return QuestionHelper.FindQuestionByType(_doc.Questions, qt.Guid);
                    }
                    else
                    {
                        throw new Exception(string.Format("BON Parser error, Unable to locate question with BonID {0}", id));
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Resolves LV[...] values within one list type. Comma-separated identifiers must all
        /// resolve, and the method throws naming the first missing one; otherwise they come back as
        /// a BiomeDictionary. A single identifier returns the value or null.
        /// </summary>
        private object FindListValuesByReplacement(Guid _listTypeGuid, string _bonString, Dictionary<string, IBiomeObject> _memoryReferences)
        {
            if (m_listValueBIDMappings.ContainsKey(_bonString))
            {
                string id = m_listValueBIDMappings[_bonString];

                if (id.Contains(","))
                {
                    string[] ids = id.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    BiomeDictionary<ListValue> ret = new BiomeDictionary<ListValue>();
                    foreach (string tempId in ids)
                    {
                        ListValue val = GetListValueFromDataProvider(_listTypeGuid, tempId, _memoryReferences);
                        if (val == null)
                        {
                            throw new Exception(string.Format("Unable to find list value with id {0}.", tempId));
                        }
                        else
                        {
                            ret.Add(val);
                        }
                    }

                    return ret;
                }
                else
                {
                    return GetListValueFromDataProvider(_listTypeGuid, id, _memoryReferences);
                }
            }

            return null;
        }

        /// <summary>
        /// Delegates to FindQuestionTypeByBID, so this lookup also records the related question
        /// type and honours the iteration index.
        /// </summary>
        private QuestionType FindQuestionTypeByReplacement(AbstractDocumentType _docType, string _bonString)
        {
            if (m_questionTypeBIDMappings.ContainsKey(_bonString))
            {
                string bid = m_questionTypeBIDMappings[_bonString];
                return FindQuestionTypeByBID(_docType, bid);
            }

            return null;
        }

        /// <summary>
        /// Scans the document type's sorted question types for a case-insensitive, current-culture
        /// match on BON identifier. Normally the first match wins. While UseIterationIndex holds,
        /// the zero-based match whose position equals IterationIndex is returned instead:
        /// IterationIndex 2 returns the third "Room" type, or null if there are only two. The first
        /// type returned in an evaluation becomes m_relatedQuestionType.
        /// </summary>
        private QuestionType FindQuestionTypeByBID(AbstractDocumentType _docType, string _bid)
        {
            int idIndex = 0;
            foreach (QuestionType qt in _docType.AllSortedQuestionTypesCached)
            {
                if (string.Equals(qt.BonIdentifier, _bid, StringComparison.CurrentCultureIgnoreCase))
                {
                    if (!UseIterationIndex || idIndex == this.IterationIndex)
                    {
                        if (m_relatedQuestionType == null)
                        {
                            m_relatedQuestionType = qt;
                        }
                        return qt;
                    }

                    idIndex++;
                }
            }

            return null;
        }

        private string FindKeyedIdByReplacement(IKeyedIdentifier _keyedObject, string _bonString)
        {
            if (m_keyedIDBIDMappings.ContainsKey(_bonString))
            {
                string id = m_keyedIDBIDMappings[_bonString];
                return FindKeyedIdByBID(_keyedObject, id);
            }

            return null;
        }

        /// <summary>
        /// A missing Identifiers map or key gives null, which flows on as a resolved value rather
        /// than as a parse failure.
        /// </summary>
        private string FindKeyedIdByBID(IKeyedIdentifier _keyedObject, string _kid)
        {
            if (_keyedObject.Identifiers != null && _keyedObject.Identifiers.ContainsKey(_kid))
            {
                return _keyedObject.Identifiers[_kid];
            }

            return null;
        }

        /// <summary>
        /// Maps the placeholder back to its identifier and fetches the type by BON identifier,
        /// checking the references first.
        /// </summary>
        private IDocumentType FindDocumentTypeByIdentifier(string _bonString, Dictionary<string, IBiomeObject> _memoryReferences)
        {
            if (m_docTypeBIDMappings.ContainsKey(_bonString))
            {
                string bid = m_docTypeBIDMappings[_bonString];
                return GetDocumentTypeFromDataProvider(bid, _memoryReferences);
            }

            return null;
        }

        private ListType FindListTypeByIdentifier(string _bonString, Dictionary<string, IBiomeObject> _memoryReferences)
        {
            if (m_listTypeBIDMappings.ContainsKey(_bonString))
            {
                string bid = m_listTypeBIDMappings[_bonString];
                return GetListTypeFromDataProvider(bid, _memoryReferences);
            }

            return null;
        }

        /// <summary>
        /// Converts literal text only for numeric, enum, DateTime and bool targets, using
        /// TypeHelper. Any other expected type, such as string, gets the text unchanged, and null
        /// text stays null.
        /// </summary>
        public object ConvertConstantValue(IExpression _input)
        {
            if (_input.Expression != null)
            {
                if (TypeHelper.IsNumericType(_input.ExpectedDataType) || _input.ExpectedDataType.IsEnum || _input.ExpectedDataType == typeof(DateTime) || _input.ExpectedDataType == typeof(bool))
                {
                    return TypeHelper.ConvertToType(_input.Expression, _input.ExpectedDataType, null);
                }
            }
            return _input.Expression;
        }

        private object GetContextObject(Dictionary<string, IBiomeObject> _memoryReferences, string _variable, IExpression _expression)
        {
            // Both stacks and the top document guid belong to a single path, so they are cleared
            // before each one.
            m_contextStack.Clear();
            m_iterationPlaceHolders.Clear();
            CurrentTopStackDocGuid = Guid.Empty;
            string foundVariable = _variable.Substring(1, _variable.Length - 1);
            if (foundVariable.Contains("#"))
            {
                foundVariable = foundVariable.Replace("#", ".");
            }
            // Segments are reversed into the stack so that Pop returns them in written order.
            // Empty segments, for example from doubled dots, are dropped.
            Stack<string> stack = new Stack<string>(Enumerable.Reverse(foundVariable.Split(new string[] { "."}, StringSplitOptions.RemoveEmptyEntries)));
        
            // m_contextStack is pusher, it's goal is to keep the doc and the question together, as we need to know what document we are going into.
            // for legacy reasons, this is top heavy where the last one is on the top of the stack.
            object returnObject = null;
            string descriptor = string.Empty;
            while (stack.Count > 0)
            {
                // The previous result is pushed with the segment that produced it before the next
                // one is loaded, so the stack holds every step up to the current context. Null
                // results are not pushed.
                if (returnObject != null)
                {
                    m_contextStack.Push(new ContextStackObject(descriptor, returnObject));
                }
                descriptor = stack.Pop();
                // The first segment is loaded with a null context, which LoadContext treats as a
                // root name.
                returnObject = LoadContext(_memoryReferences, returnObject, descriptor, _expression);
            
                // Remembers the most recent document on the path, for UseIterationIndex.
                if (returnObject is AbstractDocument)
                {
                    CurrentTopStackDocGuid = ((AbstractDocument)returnObject).Guid;
                }

                // Dictionaries are reduced to their values so the list handling below applies; the
                // keys are discarded.
                if (returnObject is IDictionary)
                {
                    returnObject = new ArrayList(((IDictionary)returnObject).Values);
                }

                // A one-item list is unwrapped to its item. A longer list fans out unless the next
                // segment is First or Last, or none follows (the empty string); then the whole
                // list is kept for that step or as the result. The placeholder records how many
                // segments remain after this level, which the unwinding below uses to find its way
                // back.
                if (returnObject is IList)
                {
                    IList values = returnObject as IList;
                    if (values.Count > 1)
                    {
                        string nextContext = string.Empty;
                        if (stack.Count > 0)
                        {
                            nextContext = stack.Peek();
                        }
                        if (!CheckForEnumerationTask(nextContext))
                        {
                            IterationPlaceHolder iplace = new IterationPlaceHolder(stack.Count, values);
                            m_iterationPlaceHolders.Push(iplace);
                            returnObject = iplace.GetNextSource();
                        }
                    }
                    else if (values.Count == 1)
                    {
                        returnObject = values[0];
                    }
                }

                // End of the path inside an iteration. The current item's result is added to the
                // innermost level, then context entries are popped and their segments pushed back
                // until the stack again holds exactly the segments that followed the list level.
                // Trace for A.B.C with B giving [b0, b1]: after C on b0, C is pushed back and B's
                // entry popped. The count 1 equals TasksRemaining, b1 becomes the context, and the
                // next pass runs C on b1.
                if (stack.Count == 0 && m_iterationPlaceHolders.Count > 0)
                {
                    IterationPlaceHolder placeHolder = m_iterationPlaceHolders.Pop();
                    placeHolder.AddValue(returnObject);

                    stack.Push(descriptor);
                    while (m_contextStack.Count > 0)
                    {
                        ContextStackObject searchCSO = m_contextStack.Pop();
                        if (stack.Count == placeHolder.TasksRemaining)
                        {
                            // When the level is exhausted, its collected values become the result.
                            // An outer level, if any, receives them as one more value and
                            // unwinding continues; otherwise the path is finished.
                            returnObject = placeHolder.GetNextSource();
                            if (returnObject == null)
                            {
                                returnObject = placeHolder.Values;
                                if (m_iterationPlaceHolders.Count > 0)
                                {
                                    placeHolder = m_iterationPlaceHolders.Pop();
                                    stack.Push(searchCSO.Descriptor);
                                    placeHolder.AddValue(returnObject);
                                    continue;
                                }
                                else
                                {
                                    stack.Clear();
                                    break; // must be done.
                                }
                            }

                            // The level still has items, so it goes back on the stack. descriptor
                            // is set to the list segment so that the next pass pushes the new item
                            // under that name.
                            m_iterationPlaceHolders.Push(placeHolder);
                            descriptor = searchCSO.Descriptor;
                            break;
                        }
                        stack.Push(searchCSO.Descriptor);
                    }
                }

                // Compared by reference. A rule asked to stop, so the remaining segments are
                // skipped and the path yields null.
                if (returnObject == FORCE_RETURN_NULL)
                {
                    returnObject = null;
                    break;
                }
            }

            return returnObject;
        }

        /// <summary>
        /// Tracks one fan-out level. Source is the list being iterated and CurrentPos the next item
        /// to hand out. Values gathers the results for the items so far, and TasksRemaining is the
        /// number of segments left on the path when the level was created.
        /// </summary>
        private class IterationPlaceHolder
        {
            public IterationPlaceHolder(int _tasksRemaining, IList _source)
            {
                TasksRemaining = _tasksRemaining;
                Values = new List<object>();
                Source = _source;
                CurrentPos = 0;
            }

            /// <summary>
            /// How many tasks have been loaded prior to the creation of this placeholder.
            /// </summary>
            public int TasksRemaining { get; set; }

            public List<object> Values { get; set; }

            public IList Source { get; set; }

            int CurrentPos;

            /// <summary>
            /// Results that are themselves collections, other than strings, are flattened into
            /// Values, so nested fan-outs produce one flat list. For example, items giving [x, y]
            /// and z yield [x, y, z].
            /// </summary>
            public void AddValue(object _value)
            {
                if (_value is IEnumerable && !(_value is string))
                {
                    foreach (var item in (_value as IEnumerable))
                    {
                        Values.Add(item);
                    }
                }
                else
                {
                    Values.Add(_value);
                }
            }

            /// <summary>
            /// Returns the next item and advances, or null once every item has been handed out; the
            /// caller treats null as the end of the level.
            /// </summary>
            public object GetNextSource()
            {
                if (Source.Count > CurrentPos)
                {
                    object ret = Source[CurrentPos];
                    CurrentPos++;
                    return ret;
                }

                return null;
            }
        }

        /// <summary>
        /// Segments that act on a list as a whole. The empty string stands for "no segment
        /// follows", so a multi-item list at the end of a path is returned whole instead of being
        /// fanned out.
        /// </summary>
        private bool CheckForEnumerationTask(string _nextCont)
        {
            switch (_nextCont)
            {
                case "First":
                case "Last":
                case "":
                    return true;
            }
            return false;
        }

        /// <summary>
        /// One step of the walked path: the segment text and the object it produced.
        /// </summary>
        private class ContextStackObject
        {
            public ContextStackObject(string _descriptor, object _value)
            {
                Descriptor = _descriptor;
                Value = _value;
            }

            public string Descriptor { get; set; }

            public object Value { get; set; }
        }

        /// <summary>
        /// Resolves one segment against the previous result. Rules are tried in order: first
        /// members shared by many types (Guid, Active, tracking fields, Name, Description,
        /// ObjectType, BonIdentifier, AS casts). If none matched, the segment is a root name when
        /// there is no previous context, or a member of its concrete type. Each rule sets ret only
        /// when it applies, so NOTHING_FOUND survives only when nothing matched and triggers the
        /// exception at the end. A legitimate null passes through.
        /// </summary>
        private object LoadContext(Dictionary<string, IBiomeObject> _memoryReferences, object _prevContext, string _target, IExpression _expression)
        {
            object ret = NOTHING_FOUND;

            // Guid and Active are checked first, so they win over any same-named member in the
            // type-specific rules below.
            if (_prevContext is IBiomeObject && _target == C.GUID)
            {
                ret = ((IBiomeObject)_prevContext).Guid;
            }

            if (_prevContext is IActive && _target == C.ACTIVE)
            {
                if (ret == NOTHING_FOUND)
                {
                    ret = ((IActive)_prevContext).Active;
                }
            }


            // Tracking members are skipped once an earlier rule matched. The user segments load
            // the user through the data provider, while the Guid variants return the raw guid.
            if (_prevContext is AbstractTrackedObject && ret == NOTHING_FOUND)
            {
                AbstractTrackedObject tracked = ((AbstractTrackedObject)_prevContext);
                switch (_target)
                {
                    case C.CREATED_BY_SYSTEM_USER:
                    {
                        ret = GetFromDataProvider(BiomeObjectTypeID.SystemUser, tracked.CreatedBySystemUserGuid, _memoryReferences);
                        break;
                    }
                    case C.LAST_MODIFIED_BY_SYSTEM_USER:
                    {
                        ret = GetFromDataProvider(BiomeObjectTypeID.SystemUser, tracked.LastModifiedBySystemUserGuid, _memoryReferences);
                        break;
                    }
                    case C.CREATED_BY_SYSTEM_USER_GUID:
                    {
                        ret = tracked.CreatedBySystemUserGuid;
                        break;
                    }
                    case C.LAST_MODIFIED_BY_SYSTEM_USER_GUID:
                    {
                        ret = tracked.LastModifiedBySystemUserGuid;
                        break;
                    }
                    case C.CREATED_BY_DEVICE_ID:
                    {
                        ret = tracked.CreatedByDeviceId;
                        break;
                    }
                    case C.LAST_MODIFIED_BY_DEVICE_ID:
                    {
                        ret = tracked.LastModifiedByDeviceId;
                        break;
                    }
                    case C.CreatedDateTime:
                    {
                        ret = tracked.CreatedDateTime;
                        break;
                    }
                    case C.LastModifiedDateTime:
                    {
                        ret = tracked.LastModifiedDateTime;
                        break;
                    }

                }
            }

            if (_prevContext is AbstractNamedObject && ret == NOTHING_FOUND)
            {
                AbstractNamedObject namedObject = ((AbstractNamedObject)_prevContext);
                switch (_target)
                {
                    case C.NAME:
                    {
                        ret = namedObject.Name;
                        break;
                    }
                    case C.DESCRIPTION:
                    {
                        ret = namedObject.Description;
                        break;
                    }
                }
            }

            // ObjectType is not guarded by NOTHING_FOUND. It applies to any previous context and
            // overrides an earlier match, and Item-family type ids are reported under their Asset
            // names.
            if (_target == C.OBJECT_TYPE)
            {
                ret = GetBiomeObjectTypIDString(BiomeTypeHelper.GetBiomeObjectTypeID(_prevContext.GetType()));
            }

            // BonIdentifier applies to any object carrying one, but only when no earlier rule
            // matched.
            if (_prevContext is IBonIdentified && _target == C.BON_IDENTIFIER && ret == NOTHING_FOUND)
            {
                ret = ((IBonIdentified)_prevContext).BonIdentifier;
            }

            // An __AS_n__ placeholder casts the previous value through ProcessAs, overriding any
            // earlier match.
            if (Regex.Match(_target, @"__AS_\d*__").Success)
            {
                ret = ProcessAs(_target, _prevContext);
            }

            // With no previous context the segment is a root. A name present in the references is
            // checked before the built-in roots below, so a reference with the same name as a
            // built-in root shadows it.
            if (ret == NOTHING_FOUND)
            {
                if (_prevContext == null)
                {
                    if (_memoryReferences.ContainsKey(_target))
                    {
                        ret = _memoryReferences[_target];
                    }
                    else if (_target == C.CURRENT_LOGGED_IN_USER)
                    {
                        // The current user and party come from the client data provider on every
                        // use and are not cached here.
                        ret = m_clientDataProvider.GetCurrentLoggedInUser();
                    }
                    else if (_target == C.CURRENT_LOGGED_IN_PARTY)
                    {
                        ret = m_clientDataProvider.GetCurrentParty();
                    }
                    else if (_target == C.CURRENT_DATE_TIME_UTC)
                    {
                        // The current time is read at resolution time, so two paths in one
                        // expression can see slightly different times.
                        ret = DateTime.UtcNow;
                    }
                    else if (_target == C.CURRENT_DATE_TIME_LOCAL)
                    {
                        ret = DateTime.Now;
                    }
                    else if (_target == C.CURRENT_DATE_TIME_EOD_UTC)
                    {
                        // End of day is midnight of the next day minus one second, so any time on
                        // a given day gives 23:59:59 of that day. This branch uses UTC, and the
                        // next one uses local time.
                        DateTime utcNow = DateTime.UtcNow;
                        utcNow = utcNow.Date;
                        utcNow = utcNow.AddDays(1);
                        ret = utcNow.Subtract(new TimeSpan(0, 0, 0, 1));
                    }
                    else if (_target == C.CURRENT_DATE_TIME_EOD_LOCAL)
                    {
                        DateTime utcNow = DateTime.Now;
                        utcNow = utcNow.Date;
                        utcNow = utcNow.AddDays(1);
                        ret = utcNow.Subtract(new TimeSpan(0, 0, 0, 1));
                    }
                    else if (_target == C.CURRENT_DATE_TIME_BOD_UTC)
                    {
                        // Beginning of day is the date part, that is, midnight.
                        DateTime utcNow = DateTime.UtcNow;
                        ret = utcNow.Date;
                    }
                    else if (_target == C.CURRENT_DATE_TIME_BOD_LOCAL)
                    {
                        DateTime utcNow = DateTime.Now;
                        ret = utcNow.Date;
                    }
                    else if (Regex.Match(_target, @"__DTID_\d*__").Success)
                    {
                        // As roots, DT and list type placeholders are resolved by BON identifier,
                        // checking references before the data provider.
                        ret = FindDocumentTypeByIdentifier(_target, _memoryReferences);
                    }
                    else if (Regex.Match(_target, @"__LISTID_\d*__").Success)
                    {
                        ret = FindListTypeByIdentifier(_target, _memoryReferences);
                    }
                }
                else
                {
                    // DateTime members. SpecifyUtc and SpecifyLocal only relabel the Kind without
                    // shifting the clock, while Utc and Local convert the time. A value already of
                    // the target kind is returned unchanged.
                    if (_prevContext is DateTime)
                    {
                        DateTime dtContext = (DateTime)_prevContext;
                        switch (_target)
                        {
                            case C.OFFSET_DATE_TIME_STRING:
                                {
                                    // Round-trip "O" format; whether an offset or Z is written
                                    // depends on the value's Kind.
                                    ret = ((DateTime)_prevContext).ToString("O");
                                    break;
                                }
                            case C.DATE:
                                {
                                    ret = dtContext.Date;
                                    break;
                                }
                            case C.TIME:
                                {
                                    ret = dtContext.TimeOfDay;
                                    break;
                                }
                            case C.DAY:
                                {
                                    ret = dtContext.Day;
                                    break;
                                }
                            case C.DAY_OF_WEEK:
                                {
                                    ret = dtContext.DayOfWeek;
                                    break;
                                }
                            case C.DAY_OF_YEAR:
                                {
                                    ret = dtContext.DayOfYear;
                                    break;
                                }
                            case C.MONTH:
                                {
                                    ret = dtContext.Month;
                                    break;
                                }
                            case C.YEAR:
                                {
                                    ret = dtContext.Year;
                                    break;
                                }
                            case C.HOUR:
                                {
                                    ret = dtContext.Hour;
                                    break;
                                }
                            case C.MINUTE:
                                {
                                    ret = dtContext.Minute;
                                    break;
                                }
                            case C.SECOND:
                                {
                                    ret = dtContext.Second;
                                    break;
                                }
                            case C.SPECIFYUTC:
                                {
                                    if (dtContext.Kind != DateTimeKind.Utc)
                                    {
                                        ret = DateTime.SpecifyKind(dtContext, DateTimeKind.Utc);
                                    }
                                    else
                                    {
                                        ret = dtContext;
                                    }

                                    break;
                                }

                            case C.SPECIFYLOCAL:
                                {
                                    if (dtContext.Kind != DateTimeKind.Local)
                                    {
                                        ret = DateTime.SpecifyKind(dtContext, DateTimeKind.Local);
                                    }
                                    else
                                    {
                                        ret = dtContext;
                                    }

                                    break;
                                }

                            case C.UTC:
                                {
                                    if (dtContext.Kind != DateTimeKind.Utc)
                                    {
                                        ret = dtContext.ToUniversalTime();
                                    }
                                    else
                                    {
                                        ret = dtContext;
                                    }

                                    break;
                                }

                            case C.LOCAL:
                                {
                                    if (dtContext.Kind != DateTimeKind.Local)
                                    {
                                        ret = dtContext.ToLocalTime();
                                    }
                                    else
                                    {
                                        ret = dtContext;
                                    }

                                    break;
                                }
                            case C.TIME_ONLY_FORMAT:
                                {
                                    ret = DateTimeHelper.GetTimeOnlyFormatted(dtContext);
                                    break;
                                }
                            case C.DATE_ONLY_FORMAT:
                                {
                                    ret = DateTimeHelper.GetDateOnlyFormatted(dtContext);
                                    break;
                                }
                            case C.TRIM_MILLISECONDS:
                                {
                                    ret = DateTimeHelper.TrimMilliseconds(dtContext);
                                    break;
                                }
                        }
                    }
                    else if (_prevContext is QueryResult)
                    {
                        // Query result rows answer the 24 field names handled in
                        // GetContextFromQueryResult; any other name leaves ret as NOTHING_FOUND.
                        QueryResult queryResult = _prevContext as QueryResult;
                        ret = GetContextFromQueryResult(_memoryReferences, _target, queryResult, ret);
                    }
                    else if (_prevContext is AbstractDocument)
                    {
                        // For a document, QT and Q placeholders are resolved against the
                        // document's type, fetched by TypeGuid. A question that is absent returns
                        // FORCE_RETURN_NULL, so the rest of the path is skipped and the result is
                        // null. An identifier with no matching question type still throws inside
                        // FindQuestionsByReplacement.
                        AbstractDocument document = (AbstractDocument)_prevContext;

                        if (Regex.Match(_target, @"__QTID_\d*__").Success)
                        {
                            ret = FindQuestionTypeByReplacement((AbstractDocumentType)GetDocumentTypeFromDataProvider(document.TypeGuid, _memoryReferences), _target);
                        }
                        else if (Regex.Match(_target, @"__QID_\d*__").Success)
                        {
                            ret = FindQuestionsByReplacement(document, (AbstractDocumentType)GetDocumentTypeFromDataProvider(document.TypeGuid, _memoryReferences), _target);
                            if (ret == null)
                            {
                                ret = FORCE_RETURN_NULL;
                            }
                        }
                        else if (Regex.Match(_target, @"__DTID_\d*__").Success)
                        {
                            ret = GetDocumentTypeFromDataProvider(document.TypeGuid, _memoryReferences);
                        }
                        else 
                        {
                            switch (_target)
                            {
                                case C.TYPE_NAME:
                                {
                                    ret = document.TypeName;
                                    break;
                                }
                                case C.TYPE_GUID:
                                {
                                    ret = document.TypeGuid;
                                    break;
                                }
                                case C.END_DATE_TIME:
                                {
                                    ret = document.EndDateTime;
                                    break;
                                }
                                case C.PARTY_GUID:
                                {
                                    ret = document.PartyGuid;
                                    break;
                                }
                                case C.START_DATE_TIME:
                                {
                                    ret = document.StartDateTime;
                                    break;
                                }
                                case C.VERSION_START_TIME:
                                {
                                    ret = document.VersionStartTime;
                                    break;
                                }
                                case C.VERSION_END_TIME:
                                {
                                    ret = document.VersionStartTime;
                                    break;
                                }
                                case C.STATUS:
                                {
                                    ret = document.Status;
                                    break;
                                }
                                case C.SPATIAL_OBJECT:
                                {
                                    ret = document.SpatialObject;
                                    break;
                                }
                                case C.START_POSITION:
                                {
                                    ret = document.StartPosition;
                                    break;
                                }
                                case C.END_POSITION:
                                {
                                    ret = document.EndPosition;
                                    break;
                                }
                                case C.VERSION_START_POSITION:
                                {
                                    ret = document.VersionStartPosition;
                                    break;
                                }
                                case C.VERSION_END_POSITION:
                                {
                                    ret = document.VersionEndPosition;
                                    break;
                                }
                                case C.VERSION_NUMBER:
                                {
                                    ret = document.VersionNumber;
                                    break;
                                }
                                case C.PARENT:
                                {
                                    // Parent and Party load objects through the data provider,
                                    // references first, so the path can continue into them.
                                    ret = GetDocumentFromDataProvider(document.ParentObjectGuid, _memoryReferences);
                                    break;
                                }
                                case C.PARTY:
                                {
                                    ret = GetFromDataProvider(BiomeObjectTypeID.Party, document.PartyGuid, _memoryReferences);
                                    break;
                                }
                                case C.DOCUMENT_TYPE:
                                {
                                    ret = GetDocumentTypeFromDataProvider(document.TypeGuid, _memoryReferences);
                                    break;
                                }
                                case C.KEYSET_GUID:
                                {
                                    ret = document.RootPartyGuid;
                                    break;
                                }
                            }
                        }
                    }
                    else if (_prevContext is AbstractDocumentType)
                    {
                        // For a document type, QT placeholders search its own question types and
                        // ID placeholders its keyed identifiers; Parent loads the parent type.
                        if (Regex.Match(_target, @"__QTID_\d*__").Success)
                        {
                            ret = FindQuestionTypeByReplacement(_prevContext as AbstractDocumentType, _target);
                        }
                        else if (Regex.Match(_target, @"__IDID_\d*__").Success)
                        {
                            ret = FindKeyedIdByReplacement(_prevContext as IKeyedIdentifier, _target);
                        }
                        else
                        {
                            AbstractDocumentType cDocType = (AbstractDocumentType)_prevContext;
                            switch (_target)
                            {
                                case C.REPORT_NAME:
                                {
                                    ret = cDocType.ReportingName;
                                    break;
                                }
                                case C.PARENT:
                                {
                                    ret = GetDocumentTypeFromDataProvider(cDocType.ParentObjectGuid, _memoryReferences);
                                    break;
                                }
                                case C.TOGGLE_QUESTION_TYPE:
                                {
                                    ret = cDocType.ToggleQuestionType;
                                    break;
                                }
                                case C.SERVER_INDEXED:
                                {
                                    ret = cDocType.ServerIndexed;
                                    break;
                                }
                            }
                        }
                    }
                    else if (_prevContext is IQuestionType)
                    {
                        // Question type members. ListType loads a list only when ListTypeGuid has
                        // a value, and InformationalPhoto only applies to a viewed-photo input
                        // method; otherwise either segment stays unmatched.
                        if (Regex.Match(_target, @"__IDID_\d*__").Success)
                        {
                            ret = FindKeyedIdByReplacement(_prevContext as IKeyedIdentifier, _target);
                        }
                        else
                        {
                            IQuestionType cQuestionType = (IQuestionType)_prevContext;
                            switch (_target)
                            {
                                case C.REPORT_NAME:
                                {
                                    ret = cQuestionType.ReportingName;
                                    break;
                                }
                                case C.NOTE:
                                {
                                    ret = cQuestionType.Note;
                                    break;
                                }
                                case C.INFORMATIONAL_PHOTO:
                                {
                                    if (cQuestionType.BiomeDataType.InputMethod is ViewedSinglePhotoInputMethod)
                                    {
                                        ret = ((ViewedSinglePhotoInputMethod)cQuestionType.BiomeDataType.InputMethod).Blob;
                                    }
                                    break;
                                }
                                case C.REQUIRED:
                                {
                                    ret = cQuestionType.Required;
                                    break;
                                }
                                case C.LIST_TYPE_GUID:
                                {
                                    ret = cQuestionType.ListTypeGuid;
                                    break;
                                }
                                case C.LIST_TYPE:
                                {
                                    if (cQuestionType.ListTypeGuid != null)
                                        ret = GetListTypeFromDataProvider(cQuestionType.ListTypeGuid.Value, _memoryReferences);
                                    break;
                                }
                                case C.REPORT_INFO:
                                {
                                    ret = cQuestionType.ReportingInformation;
                                    break;
                                }
                                case C.SEARCHABLE:
                                {
                                    ret = cQuestionType.Searchable;
                                    break;
                                }
                                case C.QUERYABLE:
                                {
                                    ret = cQuestionType.Queryable;
                                    break;
                                }
                                case C.SERVER_INDEXED:
                                {
                                    ret = cQuestionType.ServerIndexed;
                                    break;
                                }
                            }
                        }
                    }
                    else if (_prevContext is Question)
                    {
                        // Question members. The answer-based segments read the first active answer
                        // via DictionaryHelper and give null when there is none.
                        Question cQuestion = _prevContext as Question;
                        switch (_target)
                        {
                            case C.CREATED_POSITION:
                            {
                                ret = cQuestion.CreatedPosition;
                                break;
                            }
                            case C.LAST_MODIFIED_POSITION:
                            {
                                ret = cQuestion.LastModifiedPosition;
                                break;
                            }
                            case C.ENTERED_DATETIME:
                            {
                                ret = cQuestion.EnteredDateTime;
                                break;
                            }
                            case C.ANSWER:
                            {
                                // When the question is related to a document, the expression is told not to evaluate any answers
                                // that have no value. Specifically when using the older version of
                                // the List doc.Q[@BONID].Answers <> null instead of the .Answered property.
                                ret = DictionaryHelper.GetFirstActiveValue<Guid, Answer>(cQuestion.Answers);
                                if (ret != null && m_relatedQuestionType?.BiomeDataType.InputMethod is AbstractRelatedDocumentInputMethod && (ret as Answer)?.Value == null)
                                    ret = FORCE_RETURN_NULL;

                                break;
                            }
                            case C.ANSWERS:
                            {
                                // Answers ends the path with null when there are no answers, or,
                                // for related-document questions, when the first active answer has
                                // no value. Otherwise the answers dictionary itself is returned.
                                if (m_relatedQuestionType?.BiomeDataType.InputMethod is AbstractRelatedDocumentInputMethod)
                                {
                                    if (cQuestion.Answers == null || cQuestion.Answers.Count == 0 || DictionaryHelper.GetFirstActiveValue<Guid, Answer>(cQuestion.Answers).Value == null)
                                    {
                                        ret = FORCE_RETURN_NULL;
                                        break;
                                    }
                                }
                                if (!QuestionHelper.HasAnswer(cQuestion))
                                {
                                    ret = FORCE_RETURN_NULL;
                                }
                                else
                                {
                                    ret = cQuestion.Answers;
                                }



                                if (ret == null)
                                {
                                    ret = FORCE_RETURN_NULL;
                                }
                                break;
                            }
                            case C.ANSWERED:
                            {
                                ret = QuestionHelper.HasAnswer(cQuestion);
                                break;
                            }
                            case C.ANSWER_VALUE:
                            case C.SHORT_ANSWER_VALUE:
                            {
                                if (DictionaryHelper.GetFirstActiveValue<Guid, Answer>(cQuestion.Answers) != null)
                                {
                                    ret = DictionaryHelper.GetFirstActiveValue<Guid, Answer>(cQuestion.Answers).Value;
                                }
                                else
                                {
                                    ret = null;
                                }
                                break;
                            }
                            case C.FRIENDLY_VALUE:
                            case C.SHORT_FRIENDLY_VALUE:
                            {
                                // Friendly values need the question type's data type, found
                                // through the document on the context stack.
                                ret = GetFriendlyQuestionValue(cQuestion, m_contextStack, _memoryReferences, _expression);
                                break;
                            }
                            case C.ANSWER_EXTENDED_VALUE:
                            case C.SHORT_ANSWER_EXTENDED_VALUE:
                            {
                                if (DictionaryHelper.GetFirstActiveValue<Guid, Answer>(cQuestion.Answers) != null)
                                {
                                    ret = DictionaryHelper.GetFirstActiveValue<Guid, Answer>(cQuestion.Answers).ExtendedValue;
                                }
                                else
                                {
                                    ret = null;
                                }
                                break;
                            }
                            case C.ANSWER_EXTERNAL_IDENTIFIER:
                            case C.SHORT_ANSWER_EXTERNAL_IDENTIFIER:
                            {
                                if (DictionaryHelper.GetFirstActiveValue<Guid, Answer>(cQuestion.Answers) != null)
                                {
                                    ret = DictionaryHelper.GetFirstActiveValue<Guid, Answer>(cQuestion.Answers).ExternalIdentifier;
                                }
                                else
                                {
                                    ret = null;
                                }
                                break;
                            }
                            case C.ANSWER_REPORT_INFO:
                            case C.SHORT_ANSWER_REPORT_INFO:
                            {
                                if (DictionaryHelper.GetFirstActiveValue<Guid, Answer>(cQuestion.Answers) != null)
                                {
                                    ret = DictionaryHelper.GetFirstActiveValue<Guid, Answer>(cQuestion.Answers).ReportInfo;
                                }
                                else
                                {
                                    ret = null;
                                }
                                break;
                            }
                            // Sums the extended values of all answers rather than using only the
                            // first.
                            case C.ANSWER_EXTENDED_VALUES_SUM:
                            {
                                if (DictionaryHelper.GetFirstActiveValue<Guid, Answer>(cQuestion.Answers) != null)
                                {
                                    ret = QuestionHelper.SumAnswerValues(cQuestion, AnswerValueTypes.ExtendedValue);
                                }
                                else
                                {
                                    ret = null;
                                }
                                break;
                            }
                            case C.ANSWER_SOURCETYPE:
                            {
                                ret = cQuestion.AnswerSource;
                                break;
                            }
                        }
                    }
                    else if (_prevContext is Answer)
                    {
                        // Answer members. The default branch follows the answer's value as a
                        // document Guid. Q and QT placeholders resolve against that document and
                        // its type, and RelatedDocType records the type so a later friendly value
                        // uses it. Known query-result field names are read from a query result
                        // built for that Guid. Document lookups here pass the smart cache as
                        // references.
                        Answer cAnswer = _prevContext as Answer;
                        switch (_target)
                        {
                            case C.VALUE:
                            {
                                ret = cAnswer.Value;
                                break;
                            }
                            case C.FRIENDLY_VALUE:
                            case C.SHORT_FRIENDLY_VALUE:
                            {
                                ret = GetFriendlyAnswerValue(cAnswer, m_contextStack, _memoryReferences, _expression.ExpectedDataType);
                                break;
                            }
                            case C.EXTENDED_VALUE:
                            {
                                ret = cAnswer.ExtendedValue;
                                break;
                            }
                            case C.REPORT_INFO:
                            {
                                ret = cAnswer.ReportInfo;
                                break;
                            }
                            case C.EXTERNAL_IDENTIFIER:
                            {
                                ret = cAnswer.ExternalIdentifier;
                                break;
                            }
                            // ListImage builds a JPEG blob pointer from a list value's image guid.
                            case C.LIST_IMAGE:
                            {
                                if (cAnswer is ListValue)
                                {
                                    if (((ListValue)cAnswer).ImageGuid != null)
                                    {
                                        ret = new BlobPointer(MIMETypes.JPG)
                                        {
                                            FileBlobGuid = (Guid)((ListValue)cAnswer).ImageGuid
                                        };
                                    }
                                }
                                else
                                {
                                    ret = null;
                                }
                                break;
                            }
                            default:
                            {
                                if (Regex.Match(_target, @"__QID_\d*__").Success)
                                {
                                    Guid guid = (Guid)TypeHelper.ConvertToType(cAnswer.Value, typeof(Guid), Guid.Empty);
                                    // An empty Guid skips the lookup and leaves the segment
                                    // unmatched.
                                    if (guid != Guid.Empty)
                                    {
                                        IDocument doc = GetDocumentFromDataProvider(guid, m_smartCache);
                                        AbstractDocumentType docType = (AbstractDocumentType)GetDocumentTypeFromDataProvider(doc.TypeGuid, _memoryReferences);

                                        ret = FindQuestionsByReplacement(doc as AbstractDocument, docType, _target);
                                        cAnswer.RelatedDocType = doc.TypeGuid;
                                    }
                                }
                                else if (Regex.Match(_target, @"__QTID_\d*__").Success)
                                {
                                    Guid guid = (Guid)TypeHelper.ConvertToType(cAnswer.Value, typeof(Guid), Guid.Empty);
                                    if (guid != Guid.Empty)
                                    {
                                        IDocument doc = GetDocumentFromDataProvider(guid, m_smartCache);
                                        AbstractDocumentType docType = (AbstractDocumentType)GetDocumentTypeFromDataProvider(doc.TypeGuid, _memoryReferences);

                                        ret = FindQuestionTypeByReplacement(docType, _target);
                                        cAnswer.RelatedDocType = doc.TypeGuid;
                                    }
                                }
                                else if (CheckForQueryResultContext(_target))
                                {
                                    Guid guid = (Guid)TypeHelper.ConvertToType(cAnswer.Value, typeof(Guid), Guid.Empty);
                                    if (guid != Guid.Empty)
                                    {
                                        QueryResult qr = GetQueryResultFromDataProvider(guid);
                                        ret = GetContextFromQueryResult(_memoryReferences, _target, qr, ret);
                                    }
                                }
                                break;
                            }
                        }
                    }
                    else if (_prevContext is Position)
                    {
                        // Position members. Any other segment returns the position itself rather
                        // than failing.
                        Position cPosition = (Position)_prevContext;
                        switch (_target)
                        {
                            case C.LATITUDE:
                            {
                                ret = cPosition.Latitude;
                                break;
                            }
                            case C.LONGITUDE:
                            {
                                ret = cPosition.Longitude;
                                break;
                            }
                            case C.ELEVATION:
                            {
                                ret = cPosition.Elevation;
                                break;
                            }
                            case C.TDOP:
                            {
                                ret = cPosition.TimeDilutionOfPrecision;
                                break;
                            }
                            case C.HDOP:
                            {
                                ret = cPosition.HorizontalDilutionOfPrecision;
                                break;
                            }
                            case C.VDOP:
                            {
                                ret = cPosition.VerticalDilutionOfPrecision;
                                break;
                            }
                            case C.PDOP:
                            {
                                ret = cPosition.PositionDilutionOfPrecision;
                                break;
                            }
                            case C.UTCDateTime:
                            {
                                ret = cPosition.UTCDateTime;
                                break;
                            }
                            case C.SATELLITES:
                            {
                                ret = cPosition.NumberOfSatellites;
                                break;
                            }
                            case C.DATA_SOURCE:
                            {
                                ret = cPosition.DataSource;
                                break;
                            }
                            case C.HEADING:
                            {
                                ret = cPosition.Heading;
                                break;
                            }
                            default:
                            {
                                ret = cPosition;
                                break;
                            }
                        }
                    }
                    else if (_prevContext is SystemUser)
                    {
                        // SystemUser members; Party loads the user's party through the data
                        // provider.
                        SystemUser cSystemUser = (SystemUser)_prevContext;
                        switch (_target)
                        {
                            case C.EMAIL_ADDRESS:
                            {
                                ret = cSystemUser.EmailAddress;
                                break;
                            }
                            case C.FAMILY_NAME:
                            {
                                ret = cSystemUser.FamilyName;
                                break;
                            }
                            case C.FULL_NAME:
                            {
                                ret = cSystemUser.FullName;
                                break;
                            }
                            case C.FULL_NAMEFIRSTLAST:
                            {
                                ret = cSystemUser.FullNameFirstLast;
                                break;
                            }
                            case C.GIVEN_NAME:
                            {
                                ret = cSystemUser.GivenName;
                                break;
                            }
                            case C.JOB_TITLE:
                            {
                                ret = cSystemUser.JobTitle;
                                break;
                            }
                            case C.MIDDLE_NAME:
                            {
                                ret = cSystemUser.MiddleName;
                                break;
                            }
                            case C.NAME:
                            {
                                ret = cSystemUser.Name;
                                break;
                            }
                            case C.PARTY_GUID:
                            {
                                ret = cSystemUser.PartyGuid;
                                break;
                            }
                            case C.USERNAME:
                            {
                                ret = cSystemUser.Username;
                                break;
                            }
                            case C.NOTE:
                            {
                                ret = cSystemUser.Note;
                                break;
                            }
                            case C.NAME_PREFIX:
                            {
                                ret = cSystemUser.NamePrefix;
                                break;
                            }
                            case C.NAME_SUFFIX:
                            {
                                ret = cSystemUser.NameSuffix;
                                break;
                            }
                            case C.SAAS_MANAGER_ACCOUNT:
                            {
                                ret = cSystemUser.SaasManagerAccount;
                                break;
                            }
                            case C.FULLNAME_REVERSE:
                            {
                                ret = cSystemUser.GetFullNameReverse();
                                break;
                            }
                            case C.PARTY:
                            {
                                ret = GetFromDataProvider(BiomeObjectTypeID.Party, cSystemUser.PartyGuid, _memoryReferences);
                                break;
                            }
                        }
                    }
                    else if (_prevContext is Client)
                    {
                    }
                    else if (_prevContext is Party)
                    {
                        // In this branch a party answers CreatedDateTime, and Parent, which loads
                        // the parent party.
                        Party cParty = (Party)_prevContext;
                        switch (_target)
                        {
                            case C.CreatedDateTime:
                            {
                                ret = cParty.CreatedDateTime;
                                break;
                            }
                            case C.PARENT:
                            {
                                ret = GetFromDataProvider(BiomeObjectTypeID.Party, cParty.ParentPartyGuid, _memoryReferences);
                                break;
                            }
                        }
                    }
                    else if (_prevContext is DBBlob)
                    {
                        // Blob records and blob pointers share the persist-source and MIME type
                        // segments, and each adds its own.
                        DBBlob cBlob = (DBBlob)_prevContext;
                        switch (_target)
                        {
                            case C.PERSIST_SOURCE_GUID:
                            {
                                ret = cBlob.PersistSourceGuid;
                                break;
                            }
                            case C.PERSIST_SOURCE_TYPE_ID:
                            {
                                ret = cBlob.PersistSourceTypeId;
                                break;
                            }
                            case C.SECONDARY_PERSIST_SOURCE_GUID:
                            {
                                ret = cBlob.SecondaryPersistSourceGuid;
                                break;
                            }
                            case C.SECONDARY_PERSIST_SOURCE_TYPE_ID:
                            {
                                ret = cBlob.SecondaryPersistSourceTypeId;
                                break;
                            }
                            case C.MIME_TYPE:
                            {
                                ret = cBlob.MIMEType;
                                break;
                            }
                            case C.BLOB_SIZE:
                            {
                                ret = cBlob.BlobSize;
                                break;
                            }
                            case C.EXTENSION:
                            {
                                ret = cBlob.Extension;
                                break;
                            }
                        }
                    }
                    else if (_prevContext is BlobPointer)
                    {
                        BlobPointer cPointer = (BlobPointer)_prevContext;
                        switch (_target)
                        {
                            case C.PERSIST_SOURCE_GUID:
                            {
                                ret = cPointer.PersistSourceGuid;
                                break;
                            }
                            case C.PERSIST_SOURCE_TYPE_ID:
                            {
                                ret = cPointer.PersistSourceTypeId;
                                break;
                            }
                            case C.SECONDARY_PERSIST_SOURCE_GUID:
                            {
                                ret = cPointer.SecondaryPersistSourceGuid;
                                break;
                            }
                            case C.SECONDARY_PERSIST_SOURCE_TYPE_ID:
                            {
                                ret = cPointer.SecondaryPersistSourceTypeId;
                                break;
                            }
                            case C.EXIF_DATE_TIME:
                            {
                                ret = cPointer.ExifDateTime;
                                break;
                            }
                            case C.EXIF_POSITION:
                            {
                                ret = cPointer.ExifPosition;
                                break;
                            }
                            case C.MIME_TYPE:
                            {
                                ret = cPointer.MIMEType;
                                break;
                            }
                            case C.EXIF_POSITION_SOURCE:
                            {
                                ret = cPointer.ExifPositionSource;
                                break;
                            }
                            case C.DOWNSCALE_SIZE:
                            {
                                ret = cPointer.DownscaleSize;
                                break;
                            }
                            case C.COMPRESSION_QUALITY:
                            {
                                ret = cPointer.CompressedQuality;
                                break;
                            }
                            case C.SIZE:
                            {
                                ret = cPointer.Size;
                                break;
                            }
                            case C.MEDIASOURCE:
                            {
                                ret = cPointer.MediaSource;
                                break;
                            }
                        }
                    }
                    else if (_prevContext is ListType)
                    {
                        // A list type only resolves LV placeholders, using its own Guid to scope
                        // the lookup, so LT[...].LV[...] finds values of that list.
                        if (Regex.Match(_target, @"__LISTVALUEID_\d*__").Success)
                        {
                            ret = FindListValuesByReplacement(((ListType)_prevContext).Guid, _target, _memoryReferences);
                        }
                    }
                    else if (_prevContext is IEnumerable)
                    {
                        // Remaining collections, including collected iteration results, support
                        // First and Last. An empty collection leaves the segment unmatched.
                        IEnumerator enumerator = (_prevContext as IEnumerable).GetEnumerator();
                        switch (_target)
                        {
                            case C.FIRST:
                            {
                                if (enumerator.MoveNext())
                                {
                                    ret = enumerator.Current;
                                }
                                break;
                            }
                            case C.LAST:
                            {
                                while (enumerator.MoveNext())
                                {
                                    ret = enumerator.Current;
                                }
                                break;
                            }
                        }
                    }
                }
            }

            // Reaching here with the sentinel means no rule recognised the segment for this
            // context. The message names the expression, the context and the segment.
            if (ret == NOTHING_FOUND)
            {
                throw new Exception(string.Format("Unable to parse BON expression {0}. Can't match the context {1} to {2}", _expression == null ? string.Empty : _expression.Expression, _prevContext, _target));
            }

            return ret;
        }

        /// <summary>
        /// Holds the same 24 names as the switch in GetContextFromQueryResult. The Answer default
        /// branch loads a query result only when the segment is one of them, so the two lists must
        /// change together.
        /// </summary>
        private bool CheckForQueryResultContext(string _target)
        {
            switch (_target)
            {
                case "CreatedDateTime":
                case "LastModifiedDateTime":
                case "CreatedBySystemUserGuid":
                case "LastModifiedBySystemUserGuid":
                case "CreatedBySystemUser":
                case "LastModifiedBySystemUser":
                case "ResultGuid":
                case "TypeGuid":
                case "ObjectDescriptor1":
                case "ObjectDescriptor2":
                case "ObjectDescriptor3":
                case "ObjectDescriptor4":
                case "ObjectDescriptor5":
                case "ObjectDescriptor6":
                case "ObjectDescriptor7":
                case "ObjectDescriptor8":
                case "Status":
                case "Distance":
                case "SpatialObject":
                case "Parent":
                case "DocumentType":
                case "Document":
                case "PrimaryImage":
                case "SecondaryImage":
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Maps a field name to a query result member. ret carries the caller's value,
        /// NOTHING_FOUND from LoadContext, and is returned unchanged for an unknown name or a
        /// missing image guid.
        /// </summary>
        private object GetContextFromQueryResult(Dictionary<string, IBiomeObject> _memoryReferences, string _target, QueryResult qr, object ret)
        {
            switch (_target)
            {
                case "LastModifiedBySystemUserGuid":
                {
                    ret = qr.LastModifiedBySystemUserGuid;
                    break;
                }
                case "CreatedBySystemUserGuid":
                {
                    ret = qr.CreatedBySystemUserGuid;
                    break;
                }
                case "LastModifiedBySystemUser":
                {
                    ret = GetFromDataProvider(BiomeObjectTypeID.SystemUser, qr.LastModifiedBySystemUserGuid, _memoryReferences);
                    break;
                }
                case "CreatedBySystemUser":
                {
                    ret = GetFromDataProvider(BiomeObjectTypeID.SystemUser, qr.CreatedBySystemUserGuid, _memoryReferences);
                    break;
                }
                case "LastModifiedDateTime":
                {
                    ret = qr.LastModifiedDateTime;
                    break;
                }
                case "CreatedDateTime":
                {
                    ret = qr.CreatedDateTime;
                    break;
                }
                case "ResultGuid":
                {
                    ret = qr.InternalObjectGuid;
                    break;
                }
                case "TypeGuid":
                {
                    ret = qr.InternalObjectTypeGuid;
                    break;
                }
                case "ObjectDescriptor1":
                {
                    ret = qr.ObjectDescriptor1;
                    break;
                }
                case "ObjectDescriptor2":
                {
                    ret = qr.ObjectDescriptor2;
                    break;
                }
                case "ObjectDescriptor3":
                {
                    ret = qr.ObjectDescriptor3;
                    break;
                }
                case "ObjectDescriptor4":
                {
                    ret = qr.ObjectDescriptor4;
                    break;
                }
                case "ObjectDescriptor5":
                {
                    ret = qr.ObjectDescriptor5;
                    break;
                }
                case "ObjectDescriptor6":
                {
                    ret = qr.ObjectDescriptor6;
                    break;
                }
                case "ObjectDescriptor7":
                {
                    ret = qr.ObjectDescriptor7;
                    break;
                }
                case "ObjectDescriptor8":
                {
                    ret = qr.ObjectDescriptor8;
                    break;
                }
                case "Status":
                {
                    ret = qr.Status;
                    break;
                }
                case "Distance":
                {
                    ret = qr.Distance;
                    break;
                }
                case "SpatialObject":
                {
                    // Latitude and longitude must both be present, and altitude is added when it
                    // exists. For example, 51.5 and -0.1 with no altitude give a two-dimensional
                    // Position.
                    if (qr.Latitude != null && qr.Longitude != null)
                    {
                        if (qr.Altitude != null)
                        {
                            ret = new Position((double)qr.Latitude, (double)qr.Longitude, (double)qr.Altitude);
                        }
                        else
                        {
                            ret = new Position((double)qr.Latitude, (double)qr.Longitude);
                        }
                    }
                    else
                    {
                        ret = null;
                    }
                    break;
                }
                case "Parent":
                {
                    ret = GetDocumentFromDataProvider(qr.ParentGuid, _memoryReferences);
                    break;
                }
                case "DocumentType":
                {
                    ret = GetDocumentTypeFromDataProvider(qr.InternalObjectTypeGuid, _memoryReferences);
                    break;
                }
                case "Document":
                {
                    ret = GetDocumentFromDataProvider(qr.InternalObjectGuid, _memoryReferences);
                    break;
                }
                case "PrimaryImage":
                {
                    if (qr.ImageGuid != null)
                    {
                        ret = new BlobPointer(MIMETypes.JPG)
                        {
                            FileBlobGuid = (Guid)qr.ImageGuid
                        };
                    }
                    break;
                }
                case "SecondaryImage":
                {
                    if (qr.SecondaryImageGuid != null)
                    {
                        ret = new BlobPointer(MIMETypes.JPG)
                        {
                            FileBlobGuid = (Guid)qr.SecondaryImageGuid
                        };
                    }
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Resolves an __AS_n__ segment. "Doc" or "Document", in any case, loads the document whose
        /// Guid is the previous value, given as a Guid or as text that parses to one; anything else
        /// throws. Other names go to TypeHelper.ConvertToType with the type name. The document
        /// lookup searches the smart cache, not the current references. An unknown placeholder
        /// gives null.
        /// </summary>
        private object ProcessAs(string _target, object _prevContext)
        {
            if (m_asBIDMappings.ContainsKey(_target))
            {
                string tgt = m_asBIDMappings[_target];
                string lowerTgt = tgt.ToLower();
                if (lowerTgt == "doc" || lowerTgt == "document")
                {
                    Guid? guid = _prevContext as Guid?;
                    if (guid == null)
                    {
                        Guid newGuid;
                        if (Guid.TryParse(_prevContext.ToString(), out newGuid))
                        {
                            guid = newGuid;
                        }
                        else
                        {
                            throw new Exception(string.Format("Unable to parse guid ({0}) for cast as document ", _prevContext));
                        }
                    }
                    return GetDocumentFromDataProvider(guid, m_smartCache);
                }
                else
                {
                    return TypeHelper.ConvertToType(_prevContext, tgt, null);
                }
            }

            return null;
        }

        /// <summary>
        /// Friendly text for one answer; non-string targets get the raw value. Otherwise the
        /// nearest question and document are taken from the context stack, top first, with the Doc
        /// reference as fallback, and the question type's data type formats the answer.
        /// </summary>
        private object GetFriendlyAnswerValue(Answer answer, Stack<ContextStackObject> _contextStack, Dictionary<string, IBiomeObject> _memoryReferences, Type _expectedDataType)
        {
            if (_expectedDataType != typeof(string))
            {
                return answer.Value;
            }

            Question tempQuestion = null;
            IDocument tempDoc = null;
            foreach (ContextStackObject cso in _contextStack)
            {
                object val = cso.Value;
                if (val is Question && tempQuestion == null)
                {
                    tempQuestion = val as Question;
                }
                if (val is IDocument && tempDoc == null)
                {
                    tempDoc = val as IDocument;
                }
            }
            if (tempDoc == null && _memoryReferences.ContainsKey("Doc"))
            {
                tempDoc = _memoryReferences["Doc"] as IDocument;
            }

            AbstractDocumentType cDocType = GetDocumentTypeFromDataProvider(tempDoc.TypeGuid, _memoryReferences) as AbstractDocumentType;
            return QuestionAnswerHelper.GetAnswerString(cDocType.AllQuestionTypesCached[tempQuestion.QuestionTypeGuid].BiomeDataType, answer);
        }

        /// <summary>
        /// Friendly text for a whole question, null when it has no answers. The nearest Question on
        /// the context stack is this question, pushed by GetContextObject before this segment
        /// loaded. If the path passed an Answer that recorded RelatedDocType, that type is used;
        /// otherwise the document's own type is.
        /// </summary>
        private object GetFriendlyQuestionValue(Question _question, Stack<ContextStackObject> _contextStack, Dictionary<string, IBiomeObject> _memoryReferences, IExpression _expression)
        {
            if (_question.Answers.Count == 0)
            {
                return null;
            }

            Question tempQuestion = null;
            IDocument tempDoc = null;
            Guid? relatedDocType = null;
            foreach (ContextStackObject cso in _contextStack)
            {
                object val = cso.Value;
                if (val is Question && tempQuestion == null)
                {
                    tempQuestion = val as Question;
                }

                if (val is IDocument && tempDoc == null)
                {
                    tempDoc = val as IDocument;
                }

                if (val is Answer && relatedDocType == null)
                {
                    relatedDocType = ((Answer)val).RelatedDocType;
                }
            }
            if (tempDoc == null && _memoryReferences.ContainsKey("Doc"))
            {
                tempDoc = _memoryReferences["Doc"] as IDocument;
            }

            AbstractDocumentType cDocType = null;
            if (relatedDocType != null)
            {
                cDocType = GetDocumentTypeFromDataProvider(relatedDocType, _memoryReferences) as AbstractDocumentType;
            }
            else
            {
                cDocType = GetDocumentTypeFromDataProvider(tempDoc.TypeGuid, _memoryReferences) as AbstractDocumentType;
            }

            QuestionType cQuestionType = cDocType.AllQuestionTypesCached[tempQuestion.QuestionTypeGuid];
            // Photo, signature and photo-math questions return the first answer's raw value
            // instead of text.
            if (cQuestionType.BiomeDataType.InputMethod is SinglePhotoInputMethod || cQuestionType.BiomeDataType.InputMethod is AbstractSignatureInputMethod || cQuestionType.BiomeDataType.InputMethod is PhotoMathInputMethod)
            {
                return _question.Answers.First().Value.Value;
            }

            // Other questions are written as value text, with multiple answers joined by newlines.
            return QuestionHelper.QuestionToString(cQuestionType, _question, "\n", "", AnswerValueTypes.Value);
        }

        /// <summary>
        /// Item-family ids are reported under Asset names, and every other id uses its enum name.
        /// </summary>
        public static string GetBiomeObjectTypIDString(BiomeObjectTypeID _id)
        {
            if (_id == BiomeObjectTypeID.Item) return "Asset";
            if (_id == BiomeObjectTypeID.ItemIndex) return "AssetIndex";
            if (_id == BiomeObjectTypeID.ItemType) return "AssetType";
            if (_id == BiomeObjectTypeID.ItemTypePushPin) return "AssetTypePushPin";
            return Enum.GetName(typeof(BiomeObjectTypeID), _id);
        }

        /// <summary>
        /// Collects the questions of a document and then, recursively through the data provider,
        /// those of each ancestor, child first.
        /// </summary>
        private void GetQuestions(IDocument _document, BiomeDictionary<Question> _questions)
        {
            foreach (Question question in _document.AllQuestions.Values)
            {
                _questions.Add(question);
            }

            if (!GuidHelper.IsNullOrEmpty(_document.ParentObjectGuid))
            {
                IDocument parent = m_clientDataProvider.GetDocument((Guid)_document.ParentObjectGuid);
                GetQuestions(parent, _questions);
            }
        }

        /// <summary>
        /// Linear scan of the references for an object with the given Guid. A null or empty Guid
        /// gives null without scanning.
        /// </summary>
        private IBiomeObject GetFromMemoryReferences(Guid? _guid, Dictionary<string, IBiomeObject> _memoryReferences)
        {
            if (GuidHelper.IsNullOrEmpty(_guid))
            {
                return null;
            }
            else
            {
                if (_memoryReferences != null)
                {
                    foreach (var val in _memoryReferences)
                    {
                        if (val.Value != null && val.Value.Guid == (_guid ?? Guid.Empty))
                        {
                            return val.Value;
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Case-insensitive BON identifier scan that skips documents, so only types, list values
        /// and similar objects match.
        /// </summary>
        private IBonIdentified GetFromMemoryReferences(string _bonId, Dictionary<string, IBiomeObject> _memoryReferences)
        {
            if (String.IsNullOrEmpty(_bonId))
            {
                return null;
            }
            else
            {
                if (_memoryReferences != null)
                {
                    foreach (var val in _memoryReferences)
                    {
                        if (val.Value is IBonIdentified && !(val.Value is IDocument) && ((IBonIdentified)val.Value).BonIdentifier.ToLower() == _bonId.ToLower())
                        {
                            return (IBonIdentified)val.Value;
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Checks the references first, then the data provider. With CacheRetrievedDocs on, a
        /// fetched type is added to the references under its BON identifier unless that name is
        /// taken. That makes it a root name for later segments and findable by Guid on the next
        /// lookup.
        /// </summary>
        private IDocumentType GetDocumentTypeFromDataProvider(Guid? _guid, Dictionary<string, IBiomeObject> _memoryReferences)
        {
            if (GuidHelper.IsNullOrEmpty(_guid))
            {
                return null;
            }
            else
            {
                IBiomeObject inReferences = GetFromMemoryReferences(_guid ?? Guid.Empty, _memoryReferences);
                if (inReferences is IDocumentType)
                {
                    return inReferences as IDocumentType;
                }
                IDocumentType temp = m_clientDataProvider.GetDocumentType((Guid)_guid);
                if (temp != null && CacheRetrievedDocs)
                {
                    if (!_memoryReferences.ContainsKey(temp.BonIdentifier))
                    {
                        _memoryReferences.Add(temp.BonIdentifier, temp);
                    }
                }
                return temp;

            }
        }

        /// <summary>
        /// When several types share the BON identifier, the first in the provider's result wins.
        /// </summary>
        private IDocumentType GetDocumentTypeFromDataProvider(string _bonId, Dictionary<string, IBiomeObject> _memoryReferences)
        {
            IBonIdentified inReferences = GetFromMemoryReferences(_bonId, _memoryReferences);
            if (inReferences is IDocumentType)
            {
                return inReferences as IDocumentType;
            }
            BiomeDictionary<IDocumentType> temp = m_clientDataProvider.GetDocumentTypesByBonId(_bonId);
            if (temp != null && temp.Count > 0)
            {
                IDocumentType cDT = temp.First().Value;
                if (cDT != null && CacheRetrievedDocs)
                {
                    if (!_memoryReferences.ContainsKey(cDT.BonIdentifier))
                    {
                        _memoryReferences.Add(cDT.BonIdentifier, cDT);
                    }
                }
                return cDT;
            }
            
            return null;
        }

        private ListType GetListTypeFromDataProvider(Guid _guid, Dictionary<string, IBiomeObject> _memoryReferences)
        {
            IBiomeObject inReferences = GetFromMemoryReferences(_guid, _memoryReferences);
            if (inReferences is ListType)
            {
                return inReferences as ListType;
            }
            ListType temp = m_clientDataProvider.GetListType(_guid);
            if (temp != null)
            {
                return temp;
            }

            return null;
        }

        private ListType GetListTypeFromDataProvider(string _bonId, Dictionary<string, IBiomeObject> _memoryReferences)
        {
            IBonIdentified inReferences = GetFromMemoryReferences(_bonId, _memoryReferences);
            if (inReferences is ListType)
            {
                return inReferences as ListType;
            }
            BiomeDictionary<ListType> temp = m_clientDataProvider.GetListTypesByBonId(_bonId);
            if (temp != null && temp.Count > 0)
            {
                return temp.First().Value;
            }

            return null;
        }

        /// <summary>
        /// The special user list type maps identifiers to system users, returned as list values;
        /// other list types query values by identifier within the list type.
        /// </summary>
        private ListValue GetListValueFromDataProvider(Guid _listTypeGuid, string _bonId, Dictionary<string, IBiomeObject> _memoryReferences)
        {
            IBonIdentified inReferences = GetFromMemoryReferences(_bonId, _memoryReferences);
            if (inReferences is ListValue)
            {
                return inReferences as ListValue;
            }

            if (_listTypeGuid == GuidConstants.USER_LIST_TYPE)
            {
                BiomeDictionary<SystemUser> systemUsers = m_clientDataProvider.GetSystemUsers(_bonId);
                if (systemUsers != null && systemUsers.Count > 0)
                {
                    return ListHelper.GetSystemUserAsListValue(systemUsers.First().Value);
                }
            }
            else
            {
                BiomeDictionary<ListValue> temp = m_clientDataProvider.GetListValuesByBonId(_listTypeGuid, _bonId);
                if (temp != null && temp.Count > 0)
                {
                    return temp.First().Value;
                }
            }

            return null;
        }

        /// <summary>
        /// With CacheRetrievedDocs on, documents are added under their Guid string and are found
        /// again by the Guid scan on later lookups.
        /// </summary>
        private IDocument GetDocumentFromDataProvider(Guid? _guid, Dictionary<string, IBiomeObject> _memoryReferences)
        {
            if (GuidHelper.IsNullOrEmpty(_guid))
            {
                return null;
            }
            else
            {
                IBiomeObject inReferences = GetFromMemoryReferences(_guid, _memoryReferences);
                if (inReferences is IDocument)
                {
                    return inReferences as IDocument;
                }

                IDocument temp = m_clientDataProvider.GetDocument((Guid)_guid);
                if (CacheRetrievedDocs && temp != null)
                {
                    if (!_memoryReferences.ContainsKey(temp.Guid.ToString()))
                    {
                        _memoryReferences.Add(temp.Guid.ToString(), temp);
                    }
                }

                return temp;
            }
        }

        /// <summary>
        /// Builds a query result from the provider's data object for the Guid. A null or empty
        /// Guid, or an object the provider does not return, gives null, and nothing is cached.
        /// </summary>
        private QueryResult GetQueryResultFromDataProvider(Guid? _docGuid)
        {
            if (GuidHelper.IsNullOrEmpty(_docGuid))
            {
                return null;
            }
            else
            {
                DataObject temp = m_clientDataProvider.GetDataObjectUltraLite((Guid)_docGuid);
                if (temp != null)
                {
                    return new QueryResult(temp);
                }

                return null;
            }
        }

        /// <summary>
        /// With SmartCacheHeavyObjects on, users and parties go into the smart cache under their
        /// Guid string, not into the references.
        /// </summary>
        private SystemUser GetSystemUserFromDataProvider(Guid? _guid, Dictionary<string, IBiomeObject> _memoryReferences)
        {
            if (GuidHelper.IsNullOrEmpty(_guid))
            {
                return null;
            }
            else
            {
                IBiomeObject inReferences = GetFromMemoryReferences(_guid, _memoryReferences);
                if (inReferences is SystemUser)
                {
                    return inReferences as SystemUser;
                }

                SystemUser temp = m_clientDataProvider.GetSystemUser((Guid)_guid);
                if (SmartCacheHeavyObjects)
                {
                    if (!m_smartCache.ContainsKey(_guid.ToString()))
                    {
                        AddToSmartCache(_guid.ToString(), temp);
                    }
                }
                return temp;
            }
        }

        private Party GetPartyFromDataProvider(Guid? _guid, Dictionary<string, IBiomeObject> _memoryReferences)
        {
            if (GuidHelper.IsNullOrEmpty(_guid))
            {
                return null;
            }
            else
            {
                IBiomeObject inReferences = GetFromMemoryReferences(_guid, _memoryReferences);
                if (inReferences is Party)
                {
                    return inReferences as Party;
                }

                Party temp = m_clientDataProvider.GetParty((Guid)_guid);
                if (SmartCacheHeavyObjects)
                {
                    if (!m_smartCache.ContainsKey(_guid.ToString()))
                    {
                        AddToSmartCache(_guid.ToString(), temp);
                    }
                }
                return temp;
            }
        }

        /// <summary>
        /// Dispatches on object type. Party and SystemUser use their own loaders; Item, Inspection
        /// and Form load documents, and their type ids load document types. ListType loads a list
        /// type, and any other id gives null.
        /// </summary>
        private IBiomeObject GetFromDataProvider(BiomeObjectTypeID _typeId, Guid? _guid, Dictionary<string, IBiomeObject> _memoryReferences)
        {
            if (GuidHelper.IsNullOrEmpty(_guid))
            {
                return null;
            }

            switch (_typeId)
            {
                case BiomeObjectTypeID.Party:
                {
                    return GetPartyFromDataProvider(_guid, _memoryReferences);
                }
                case BiomeObjectTypeID.SystemUser:
                {
                    return GetSystemUserFromDataProvider(_guid, _memoryReferences);
                }
                case BiomeObjectTypeID.Item:
                case BiomeObjectTypeID.Inspection:
                case BiomeObjectTypeID.Form:
                {
                    return GetDocumentFromDataProvider(_guid, _memoryReferences);
                }
                case BiomeObjectTypeID.ItemType:
                case BiomeObjectTypeID.FormType:
                case BiomeObjectTypeID.InspectionType:
                {
                    return GetDocumentTypeFromDataProvider(_guid, _memoryReferences);
                }
                case BiomeObjectTypeID.ListType:
                {
                    return GetListTypeFromDataProvider((Guid)_guid, _memoryReferences);
                }
            }

            return null;
        }

        #endregion
        #region Backwards Compatibility

        /// <summary>
        /// This function converts the BPD BON's that had tokens like "@Item.name.ev."
        /// </summary>
        /// <returns></returns>
        public static string ConvertOldBPDExpression(string _expression, Guid _questionTypeGuid, BiomeDictionary<QuestionType> _questionTypes)
        {
            // Converts an old BPD token for one question type, passing its BON identifier and
            // whether it is a pick list to ConvertOldBONToNewSuffix. An unknown question type
            // gives null.
            if (_questionTypes.ContainsKey(_questionTypeGuid))
            {
                string bid = _questionTypes[_questionTypeGuid].BonIdentifier;
                bool isListQuestion = _questionTypes[_questionTypeGuid].BiomeDataType.InputMethod is AbstractPickListInputMethod;
                return ConvertOldBONToNewSuffix(_expression, bid, isListQuestion);
            }

            return null;
        }

        /// <summary>
        /// Grid variant; an unknown question type returns the expression unchanged rather than
        /// null.
        /// </summary>
        public static string ConvertOldBPDGridExpression(string _expression, Guid _questionTypeGuid, BiomeDictionary<QuestionType> _questionTypes)
        {
            if (_questionTypes.ContainsKey(_questionTypeGuid))
            {
                string bid = _questionTypes[_questionTypeGuid].BonIdentifier;
                bool isListQuestion = _questionTypes[_questionTypeGuid].BiomeDataType.InputMethod is AbstractPickListInputMethod;
                return ConvertSummaryGridExpression(_expression, bid, isListQuestion);
            }
            return _expression;
            
        }

        /// <summary>
        /// Rewrites a grid template whose format items {0} to {8} receive the FV, AEV, ARI and AEI
        /// templates, then AV (Answer.ListImage for list questions), Name, Description, Note and
        /// InformationalPhoto. The first string.Format inserts $[...]$ templates that still contain
        /// {0}, and the second fills it with the BON identifier. Text without "{" is returned
        /// unchanged, and an empty input gives null.
        /// </summary>
        public static string ConvertSummaryGridExpression(string _expression, string _bid, bool bIsListQuestion)
        {
            if (!string.IsNullOrEmpty(_expression))
            {
                if (!_expression.Contains("{"))
                {
                    return _expression;
                }

                string FVTemp = "$[" + CONVERT_Q_TEMPLATE + "FV]$";
                string AEVTemp = "$[" + CONVERT_Q_TEMPLATE + "AEV]$";
                string ARITemp = "$[" + CONVERT_Q_TEMPLATE + "ARI]$";
                string AEITemp = "$[" + CONVERT_Q_TEMPLATE + "AEI]$";
                string AVTemp;
                if (bIsListQuestion)
                {
                    AVTemp = "$[" + CONVERT_Q_TEMPLATE + "Answer.ListImage]$";
                }
                else
                {
                    AVTemp = "$[" + CONVERT_Q_TEMPLATE + "AV]$";
                }
                string LTTemp = "$[" + CONVERT_QT_TEMPLATE + "Name]$";
                string STTemp = "$[" + CONVERT_QT_TEMPLATE + "Description]$";
                string NTemp = "$[" + CONVERT_QT_TEMPLATE + "Note]$";
                string IPTemp = "$[" + CONVERT_QT_TEMPLATE + "InformationalPhoto]$";

                // Any brace in the input that is not one of these format items makes string.Format
                // throw.
                _expression = string.Format(_expression, FVTemp, AEVTemp, ARITemp, AEITemp, AVTemp, LTTemp, STTemp, NTemp, IPTemp);
                // Worked example: "{0}" becomes "$[@Doc.Q[{0}].FV]$". As one template spanning the
                // whole text, its markers are stripped to give "@Doc.Q[{0}].FV", and identifier
                // Height yields "@Doc.Q[Height].FV". Stripping lets Evaluate take its direct path
                // and return the value's own type rather than a string built from templates.
                if (Regex.Matches(_expression, @"\$\[(?<var>((?!\]\$).)*)\]\$").Count == 1
                    && _expression.StartsWith("$[") && _expression.EndsWith("]$"))
                {
                    _expression = _expression.Replace("$[", "").Replace("]$", "");
                }

                if (!string.IsNullOrEmpty(_expression))
                {
                    return string.Format(_expression, _bid);
                }
            }
            return null;
        }

        private static string ConvertOldBONToNewSuffix(string _expression, string _bid, bool _bIsListQuestion)
        {
            string BONString = null;

            if (_expression.EndsWith(".ev"))
            {
                BONString = CONVERT_Q_TEMPLATE + "AEV";
            }
            else if (_expression.EndsWith(".id"))
            {
                BONString = CONVERT_Q_TEMPLATE + "AEI";
            }
            else if (_expression.EndsWith(".img"))
            {
                BONString = CONVERT_Q_TEMPLATE + "AV";
            }
            else if (_expression.EndsWith(".ri"))
            {
                BONString = CONVERT_QT_TEMPLATE + "ReportName";
            }
            else if (_expression.EndsWith(".lt"))
            {
                BONString = CONVERT_QT_TEMPLATE + "Name";
            }
            else if (_expression.EndsWith(".st"))
            {
                BONString = CONVERT_QT_TEMPLATE + "Description";
            }
            else if (_expression.EndsWith(".n"))
            {
                BONString = CONVERT_QT_TEMPLATE + "Note";
            }
            else if (_expression.EndsWith(".ip"))
            {
                BONString = CONVERT_QT_TEMPLATE + "InformationalPhoto";
            }
            else if (_expression.StartsWith("@Q"))
            {
                if (_bIsListQuestion)
                {
                    BONString = CONVERT_Q_TEMPLATE + "AEV";
                }
                else
                {
                    BONString = CONVERT_Q_TEMPLATE + "AV";
                }
            }



            if (!string.IsNullOrEmpty(BONString))
            {
                BONString = string.Format(BONString, _bid);
            }

            return BONString;
        }
        #endregion
        #endregion
    }
}
