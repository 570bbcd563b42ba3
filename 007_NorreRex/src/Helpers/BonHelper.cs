/*
 * Resolves bracketed references in formula text and gathers the answer values behind them.
 * GetBonsFromExpression pulls the bracketed names out of an expression. GetValues walks an
 * expression's PropertyUsage map of question type Guid to identifier, looks up each question in a
 * collection indexed by QuestionTypeGuid, and yields identifier-to-value pairs.
 * GetTextReplacements renumbers identifiers whose embedded number no longer matches a question
 * type's SequenceNumber, editing the caller's PropertyUsage in place and returning old-to-new text
 * pairs. The remaining methods turn raw answer values into a typed object, a question, or a list
 * property string.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Linq;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Enums;

namespace NorreRex.Helpers
{
    public static class BONHelper
    {
        /// <summary>
        /// Sentinel that GetListValue returns when _property matches none of its cases, so that
        /// result differs from a null value.
        /// </summary>
        private const string NOTHING_FOUND = "__--[[NOTHING_FOUND]]--__342523456";
        
        /// <summary>
        /// Keeps only ASCII letters and digits. The first alternative drops carets, which the
        /// negated class would keep because '^' sits inside it. For example "Q_1^a b" becomes
        /// "Q1ab", and accented letters are removed too.
        /// </summary>
        public static string GetCleanIdentifierString(string _identifier)
        {
            return Regex.Replace(_identifier, @"[\^]|[^A-Z^a-z^0-9]", "");
        }
        
        /// <summary>
        /// Returns, in order of appearance and with duplicates kept, each run of text between a '['
        /// and the next ']' that holds no bracket or line break. Null or empty input gives an empty
        /// list. For "[A]+[B C]*2" the result is "A" and "B C"; "[[X]]" yields only "X"; "[]"
        /// yields one empty entry.
        /// </summary>
        public static List<string> GetBonsFromExpression(string _expression)
        {
            List<string> bonMatches = new List<string>();
            
            if (string.IsNullOrEmpty(_expression))
            {
                return bonMatches;
            }

            // The lookbehind and lookahead keep the brackets themselves out of each match value.
            Regex bonNames = new Regex(@"(?<=\[)[^\]\[\r\n]*(?=\])", RegexOptions.IgnoreCase);

            if (bonNames.IsMatch(_expression))
            {
                foreach (Match bonMatch in bonNames.Matches(_expression))
                {
                    bonMatches.Add(bonMatch.Value);
                }
            }

            return bonMatches;
        }

        /// <summary>
        /// Builds identifier-to-value pairs for an expression; a key whose question is missing or
        /// has no answers maps to null. Keys come from the PropertyUsage values, so two entries
        /// with the same identifier make Dictionary.Add throw ArgumentException. Without a
        /// PropertyUsage map an empty dictionary is returned and _document is ignored.
        /// </summary>
        public static Dictionary<string, object> GetValues(IExpression _input, BiomeDictionary<Question> _questions, IDocument _document, Type _type)
        {
            // The lookups below go through the alternative key, so the collection is pointed at
            // Question.QuestionTypeGuid the first time. The setting stays on the passed collection
            // for later calls.
            if (_questions.AlternativeGuidIndexProperty == null)
            {
                PropertyInfo alternativeKey = typeof(Question).GetProperty("QuestionTypeGuid");
                _questions.AlternativeGuidIndexProperty = alternativeKey;
            }

            if (_input.PropertyUsage != null)
            {
                var bonMap = new Dictionary<string, object>(_input.PropertyUsage.Count);

                foreach (KeyValuePair<Guid, string> qtIdentifier in _input.PropertyUsage)
                {
                    object value = null;
                    Question bonQuestion = null;
                    
                    if (_questions.ContainsAlternativeKey(qtIdentifier.Key))
                    {
                        
                        bonQuestion = _questions.GetByAlternativeKey(qtIdentifier.Key);
                    }
                    
                    // A single answer contributes its own value; several answers are summed as
                    // numbers.
                    if (bonQuestion != null && bonQuestion.Answers.Count > 0)
                    {
                        double sum = 0;
                        BiomeDictionary<Answer> answers = bonQuestion.Answers;
                        // For one answer, ExtendedValue wins unless it is null or prints as empty,
                        // in which case Value is used. The chosen object is passed through
                        // unconverted.
                        if (answers.Count == 1)
                        {
                            Answer answer = answers.GetFirstActiveValue();


                            if (answer.ExtendedValue == null || string.IsNullOrEmpty(answer.ExtendedValue.ToString()))
                            {
                                value = answer.Value;
                            }
                            else
                            {
                                value = answer.ExtendedValue;
                            }
                        }
                        else
                        {
                            // Each answer picks ExtendedValue or Value by the same rule, and its
                            // text form is parsed with Double.Parse under the current culture.
                            // Answers "2" and "3.5" give 5.5; a non-numeric answer throws
                            // FormatException.
                            foreach (Answer answer in answers.Values)
                            {
                                object answerValue;
                                if (answer.ExtendedValue == null || string.IsNullOrEmpty(answer.ExtendedValue.ToString()))
                                {
                                    answerValue = answer.Value;
                                }
                                else
                                {
                                    answerValue = answer.ExtendedValue;
                                }
                                sum += Double.Parse(answerValue.ToString());
                            }

                            value = sum;
                        }
                    }

                    // Null is stored when no question or answer was found, so every identifier is
                    // present as a key.
                    bonMap.Add(qtIdentifier.Value, value);
                }
                
                if (_document != null)
                {
                    // The document Guid is added under "@GUID"; a PropertyUsage identifier with
                    // that same text would make this Add throw.
                    bonMap.Add("@GUID", _document.Guid);  
                }

                return bonMap;
            }

            return new Dictionary<string, object>();
        }

        /// <summary>
        /// Narrows a value to a more specific type. A string is tried as int, then double, then
        /// DateTime, and the first parser that accepts it wins; otherwise the text is returned. A
        /// BlobPointer is replaced by its Name; anything else, null included, comes back unchanged.
        /// </summary>
        public static object GetMostUsefulTypeObject(object _input)
        {
            if (_input is String)
            {
                string s = _input as String;
                int i;

                if (NumericHelper.Integer_TryParse(s, out i))
                    return i;

                double d;

                if (NumericHelper.Double_TryParse(s, out d))
                    return d;

                DateTime dt;

                if (DateTimeHelper.TryParse(s, out dt))
                    return dt;

                return s;
            }
            else if (_input is BlobPointer)
            {
                return ((BlobPointer)_input).Name;
            }

            return _input;
        }
        
        /// <summary>
        /// Returns the Question whose QuestionTypeGuid equals _guid, or null, typed as object. On a
        /// collection without an alternative index, the first call sets one up through
        /// SetAlternativeKeyIndex.
        /// </summary>
        public static object GetQuestion(Guid _guid, BiomeDictionary<Question> _questions)
        {
            Question bonQuestion = null;

            if (_questions.AlternativeGuidIndexProperty == null)
            {
                _questions.SetAlternativeKeyIndex("QuestionTypeGuid", false);
            }

            if (_questions.ContainsAlternativeKey(_guid))
            {
                bonQuestion = _questions.GetByAlternativeKey(_guid);
            }

            return bonQuestion;
        }
        
        /// <summary>
        /// Entries whose identifier text contains 'D' or 'd' are treated as document-type
        /// references and looked up by Guid on _client; unknown Guids are only logged. Every other
        /// entry is checked against each found document type's question types. When the first digit
        /// run differs from that question type's SequenceNumber, _usages is re-keyed to the
        /// question type's Guid with the renumbered text, and "doc.old" to "doc.new" is recorded.
        /// Null _usages gives an empty map.
        /// </summary>
        public static Dictionary<string, string> GetTextReplacements(PropertyUsage _usages, Client _client)
        {
            Dictionary<string, string> replacements = new Dictionary<string, string>();

            if (_usages != null)
            {
                Dictionary<IDocumentType, string> multiCallChanges = new Dictionary<IDocumentType, string>();
                Dictionary<Guid, string> singleCallChanges = new Dictionary<Guid, string>();

                foreach (KeyValuePair<Guid, string> propertyUsage in _usages)
                {
                    if (propertyUsage.Value.Contains("D") || propertyUsage.Value.Contains("d"))
                    {
                        IDocumentType documentType = _client.FindDocumentType(propertyUsage.Key);

                        if (documentType != null)
                        {
                            // Two usages that resolve to the same document type make this Add
                            // throw ArgumentException.
                            multiCallChanges.Add(documentType, propertyUsage.Value);
                        }
                        else
                        {
                            TraceFileHelper.Exception("Unable to locate document type with guid {0}", propertyUsage.Key);
                        }
                    }
                    else
                    {
                        // Question references are buffered here, so the loop below can edit
                        // _usages without changing the collection it enumerates.
                        singleCallChanges.Add(propertyUsage.Key, propertyUsage.Value);
                    }
                }
                
                foreach (KeyValuePair<Guid, string> variable in singleCallChanges)
                {
                    foreach (KeyValuePair<IDocumentType, string> documentVariable in multiCallChanges)
                    {
                        //This logic is a check to see if the questiontype referenecs in the formula still match up.
                        //If they do not, a new formula needs ot be created.
                        if (documentVariable.Key.AllQuestionTypes.ContainsKey(variable.Key))
                        {
                            //Get variable value
                            QuestionType questionType = documentVariable.Key.AllQuestionTypes[variable.Key];
                            // Worked case: document reference "D1", question reference "Q3" and
                            // SequenceNumber 7 give the first digit run "3". It differs, so
                            // "D1.Q3" maps to "D1.Q7". Replace renumbers every digit run, so
                            // "Q3x4" would become "Q7x7".
                            Regex expression = new Regex("\\d+");
                            string sequenceNumber = expression.Match(variable.Value).Value;

                            if (questionType.SequenceNumber.ToString() != sequenceNumber)
                            {
                                string newExpression = expression.Replace(variable.Value, questionType.SequenceNumber.ToString());
                                // Add throws ArgumentException if the question type's Guid is
                                // already a key in _usages.
                                _usages.Remove(variable.Key);
                                _usages.Add(questionType.Guid, newExpression);
                                string original = string.Format("{0}.{1}", documentVariable.Value, variable.Value);
                                string replacement = string.Format("{0}.{1}", documentVariable.Value, newExpression);

                                replacements.Add(original, replacement);
                            }
                        }
                    }
                }
            }

            return replacements;
        }
        
        /// <summary>
        /// Reads one property of a list question's answers as a string built by
        /// QuestionAnswerHelper. "ListImage" returns the first active answer itself, and any other
        /// name returns NOTHING_FOUND. The first active answer must be a ListValue, because it is
        /// cast before the switch, even for the string cases.
        /// </summary>
        public static object GetListValue(Question _question, Stack<object> _contextStack, IClientDataProvider _dataProvider, string _property)
        {
            object value = NOTHING_FOUND;

            BiomeDictionary<Answer> answers = _question.Answers;

            ListValue firstAnswer = (ListValue) answers.GetFirstActiveValue();
            
            switch (_property)
            {
                case "ExtendedValue":
                    value = QuestionAnswerHelper.GetExtendedValuesToString(answers);
                    break;
                
                case "ReportInfo":
                    value = QuestionAnswerHelper.GetReportInformationToString(answers);
                    break;
                
                case "Identifier":
                    value = QuestionAnswerHelper.GetIdentifiersToString(answers);
                    break;
                
                case "ListImage":
                    value = firstAnswer;
                    break;
            }

            return value;
        }
    }
}
