/*
 * Builds JSON query text for the server index by filling string templates with string.Format,
 * using query clauses such as bool, nested, terms, range, wildcard and geo_distance. The public
 * methods each pick a fixed template and fill its placeholders: document identifier lookups, scan
 * ("slap") lookups, proximity, related-document and default doc-type queries. GetQuery is the
 * general path: GetFilter and GetSort turn a Query object into the "query" and "sort" sections.
 * Each criterion passes through FilterToString and FilterOperatorToString, with field names taken
 * from the mapping helpers lower down. Values are either escaped literals or $[...]$ expressions
 * placed verbatim in the text, and the class holds no mutable state. Doubled braces in the
 * templates are string.Format escapes for literal JSON braces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NorreRex.Enums;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;


namespace NorreRex.Helpers
{
    /// <summary>
    /// Constructs a query to run against the server index.
    /// </summary>
    public static class ServerIndexQueryHelper
    {
        /// <summary>
        /// Wraps an existing datetime field with an addition to date/time.
        /// </summary>
        private const string DATE_ADD = "DATEFORMAT(\"O\",DATEADD(\"hour\", {0}, {1}))";

        /// <summary>
        /// Ascending sort value in the query
        /// </summary>
        private const string ASC = "asc";

        /// <summary>
        /// Descending sort value in the query
        /// </summary>
        private const string DESC = "desc";

        /// <summary>
        /// From and Size for a query, only to be included if there are actually limits.
        /// </summary>
        private const string FROM_SIZE = "\"from\" : 0, \"size\" : {0},";

        /// <summary>
        /// Frame for a query.
        /// </summary>
        private const string QUERY_FRAME =
            @"{{
    ""from"" : 0, ""size"" : {0}, 
    {1} 
    {2}
}}";

        /// <summary>
        /// Filter section for a query.
        /// </summary>
        private const string QUERY_FILTER =
            @"
""query"": {{
    ""bool"": {{
        ""must"": [
            {0}
        ]
    }}
}}";

        /// <summary>
        /// Constructor for static query filters.
        /// </summary>
        private const string FILTER_STATIC_PROP =
            @"
{0}";


        /// <summary>
        /// Constructor for dynamic query filters.
        /// </summary>
        private const string FILTER_DYNAMIC_PROP =
        @"
{{
    ""nested"": {{
        ""path"": ""{1}"",
        ""query"": {{
            ""bool"" : {{
                ""must"" : [
                        {{""terms"": {{
                            ""{1}.question_type_guid"": [
                                ""{2}""
                            ]
                        }}
                        }}
                        {0}
                        ],
                       ""must_not"" :[
                            {3}
                        ] 
                    }}
                }}
            }}
        }}
    ";        

        /// <summary>
        /// Construtor for sort section of a query.
        /// </summary>
        private const string QUERY_SORT =
            @"
""sort"": [
    {0}
]";

        /// <summary>
        /// Constructor for static sort properties.
        /// </summary>
        private const string SORT_STATIC_PROP =
            @"
{{
    ""{0}"": ""{1}""
}}";


        /// <summary>
        /// Constructor for dynamic sort properties.
        /// </summary>
        private const string SORT_DYNAMIC_PROP =
            @"
{{
    ""{0}.valuelowerraw"": {{
        ""order"": ""{1}"",
        ""nested_path"": ""{0}"",
        ""nested_filter"" : {{
            ""term"" : {{ ""{0}.question_type_guid"" : ""{2}"" }}
        }}
    }}
}}";


        /// <summary>
        /// Constructor for dynamic sort properties of DateTime or Integer.
        /// </summary>
        private const string SORT_DYNAMIC_DATE_PROP =
            @"
{{
    ""{0}.value"": {{
        ""order"": ""{1}"",
        ""nested_path"": ""{0}"",
        ""nested_filter"" : {{
            ""term"" : {{ ""{0}.question_type_guid"" : ""{2}"" }}
        }}
    }}
}}";

        /// <summary>
        /// Constructor for date time and numeric filters
        /// </summary>
        private const string RANGE_FILTER =
            @"
{{
    ""range"" : {{
        ""{0}"" : {{
            ""{1}"" : {2}
        }}
    }}
}}";

        /// <summary>
        /// Constructor for equal filters
        /// </summary>
        private const string EQUAL_FILTER =
            @"
{{
    ""terms"": {{
        ""{0}"": [{1}]
    }}
}}";

        /// <summary>
        /// Constructor for string match filter
        /// </summary>
        private const string MATCH_FILTER =
            @"
{{
    ""match"": {{
            ""{0}"" : {1}
    }}
}}";

        /// <summary>
        /// Constructor for string wildcard filter
        /// </summary>
        private const string WILDCARD_FILTER =
            @"
{{
    ""wildcard"": {{
            ""{0}"" : {1}
    }}
}}";

        /// <summary>
        /// Constructor for any match filter
        /// </summary>
        private const string ANY_FILTER =
            @"
{{
    ""terms"": {{
        ""{0}"": [{1}]
    }}
}}";

        /// <summary>
        /// Constructor for not equal filters
        /// </summary>
        private const string NOT_EQUAL_FILTER =
            @"
{{
    ""not"": {{
        ""terms"": {{
            ""{0}"": [{1}]
        }}
    }}
}}";

        /// <summary>
        /// Greater than string
        /// </summary>
        private const string GREATER_THAN = "gt";

        /// <summary>
        /// Greater than or equal string
        /// </summary>
        private const string GREATER_THAN_OR_EQUAL = "gte";

        /// <summary>
        /// Less than string
        /// </summary>
        private const string LESS_THAN = "lt";

        /// <summary>
        /// Less than or equal string
        /// </summary>
        private const string LESS_THAN_OR_EQUAL = "lte";

        /// <summary>
        /// Get the document identifier query text by scan.
        /// </summary>
        /// <param name="_id">Scanned Document Company Identifier.</param>
        /// <param name="_bExact">Exact match or partial match flag.</param>
        /// <param name="_docTypeGuid">Document type to search.</param>
        /// <param name="_maxCount">Maximum results to return.</param>
        /// <returns>Query string</returns>
        public static string GetDocIdentifierQuery(string _id, bool _bExact, Guid? _docTypeGuid, int _maxCount)
        {
            // A null id becomes empty text. Only backslash and double quote are escaped, backslash
            // first, so that the backslashes added before quotes are not escaped again. Traced:
            // a"b\c becomes a"b\\c and then a\"b\\c, which is valid inside the quoted JSON string
            // in the templates. The overload also strips < and >.
            _id = EscapeReservedCharacters(_id ?? string.Empty, "\\ \"");

            // Exact lookups use the nested terms templates on questionsString.valueraw. Partial
            // lookups use the match_phrase templates on _all.
            if (_bExact)
            {
                if (GuidHelper.IsNullOrEmpty(_docTypeGuid) == false)
                {
                    // In the by-type templates {1} is the document type and {2} is the size, while
                    // the untyped templates take the size as {1}. The argument order here must
                    // follow that.
                    return string.Format(DOC_ID_QUERY_EXACT_BY_TYPE, _id, _docTypeGuid, _maxCount);
                }

                return string.Format(DOC_ID_QUERY_EXACT, _id, _maxCount);
            }

            if (GuidHelper.IsNullOrEmpty(_docTypeGuid) == false)
            {
                return string.Format(DOC_ID_QUERY_PARTIAL_BY_TYPE, _id, _docTypeGuid, _maxCount);
            }

            return string.Format(DOC_ID_QUERY_PARTIAL, _id, _maxCount);
        }

        /// <summary>
        /// Get a slap query to find records matching one or more scans.
        /// </summary>
        /// <param name="_scans">Scans to find.</param>
        /// <param name="_lookupDocTypeGuid">GUID of the document type to perform the lookup on.</param>
        /// <param name="_lookupQuestionTypeGuid">GUID of the question type to perform the lookup on.</param>
        /// <returns></returns>
        public static string GetSlapQuery(string[] _scans, Guid _lookupDocTypeGuid, Guid _lookupQuestionTypeGuid)
        {
            // Builds a comma-separated list of quoted, escaped scans that drops straight into the
            // terms array of SLAP_QUERY. For example, ["A1", "B2"] becomes "A1","B2". An empty
            // array leaves the array empty, and a null array throws on Length.
            StringBuilder filter = new StringBuilder();
            for (int i = 0; i < _scans.Length; i++)
            {
                filter.Append('"').Append(EscapeReservedCharacters(_scans[i], "\\ \"")).Append('"');

                // A comma is written only between items, so the list has no trailing separator.
                if (i + 1 < _scans.Length)
                {
                    filter.Append(',');
                }
            }

            // SLAP_QUERY fixes the size at 100, and this method takes no count.
            return string.Format(SLAP_QUERY, _lookupDocTypeGuid, _lookupQuestionTypeGuid, filter);
        }

        /// <summary>
        /// Get a proximity query. Currently only supports query with all available property guids.  Future
        /// iterations will need to account for fixed property types as well.
        /// </summary>
        /// <param name="_guids">List of guids to query against for the dataobjects.</param>
        /// <param name="_center">Center point around which to look for objects.</param>
        /// <param name="_radius">Search radius.</param>
        /// <param name="_maxCount">Maximum results to return.</param>
        /// <returns></returns>
        public static string GetProximityQuery(string[] _guids, Position _center, Distance _radius, int _maxCount)
        {
            // Each property guid is quoted and the results are comma-joined, for example
            // "g1","g2". When the array is empty the joined text is empty, and the template
            // without the doc_type_guid clause is chosen below.
            var guidsConcat = string.Join(",", _guids.Select(g => string.Format("\"{0}\"", g)));
            // The unit text is written directly after the numeric radius inside one quoted string,
            // so a radius of 5 kilometers becomes "5kilometers". An unlisted unit maps to null,
            // which string.Format writes as nothing.
            var unit = GetServerIndexQueryText(_radius.Units);
            // A count of zero leaves out from/size, so the server's default size applies. Any
            // other count gives a clause ending in a comma, which fits in front of "query" in the
            // template.
            string fromSize = _maxCount == 0 ? string.Empty : string.Format(FROM_SIZE, _maxCount);

            // Latitude and longitude are filled twice, as {3} and {4}: once in the geo_distance
            // filter and once in the ascending _geo_distance sort.
            return string.Format(guidsConcat.Length > 0 ? PROXIMITY_QUERY : PROXIMITY_ALL_DOCTYPES_QUERY, guidsConcat, _radius.Value, unit, _center.Latitude, _center.Longitude, fromSize);
        }

        /// <summary>
        /// Get related doc query
        /// </summary>
        /// <param name="_relatedDocGuid">Related doc guid</param>
        /// <param name="_maxCount">Maximum results to return.</param>
        /// <returns></returns>
        public static string GetRelatedFilterQuery(Guid _relatedDocGuid, int _maxCount)
        {
            // Same from/size rule as the proximity query: zero means the clause is omitted.
            string fromSize = _maxCount == 0 ? string.Empty : string.Format(FROM_SIZE, _maxCount);
            // The related guid is matched with a single term on the lineage field.
            return JsonPrettify(string.Format(RELATED_QUERY, _relatedDocGuid, fromSize));
        }

        /// <summary>
        /// Get a basic query for choose interface.
        /// </summary>
        /// <param name="_query">Query object.</param>
        /// <param name="_maxCount">Maximum results to return.</param>
        /// <returns></returns>
        public static string GetDefaultFilterSortQuery(NorreRex.Objects.Query _query, int _maxCount, Dictionary<Guid, string> _docTypeGuids)
        {
            // Zero omits the from/size clause, as in the other template queries.
            string fromSize = _maxCount == 0 ? string.Empty : string.Format(FROM_SIZE, _maxCount);

            // Each object type guid is looked up in the dictionary, and a missing key throws
            // KeyNotFoundException. Each result is turned into a $[@DT[bid].Guid]$ expression. The
            // join separator closes and reopens quotes because DEFAULT_QUERY already wraps {0} in
            // quotes: two types give "A","B". With no object types the array holds one empty
            // string.
            string types = string.Join("\",\"", _query.ObjectTypeGuids.Select(o => GetDocTypeGuidBonString(_docTypeGuids[o])));

            return JsonPrettify(string.Format(DEFAULT_QUERY, types, fromSize));
        }

        /// <summary>
        /// Get a query using the generic query object.
        /// </summary>
        /// <param name="_query">Query object.</param>
        /// <param name="_maxResults">Maximum results to return, zero for all (unlimited).</param>
        /// <returns>Query to use.</returns>
        public static string GetQuery(NorreRex.Objects.Query _query, Dictionary<Guid, string> _docTypeGuids, int _maxResults = 100)
        {
            // Only the first object type's bid is used to build question-type expressions for
            // dynamic sorts. With no object types it is null, and the expressions get an empty
            // DT[] segment.
            var docTypeBid = _query.ObjectTypeGuids.Any() ? _docTypeGuids[_query.ObjectTypeGuids[0]] : null;

            // create the filters
            string filter = GetFilter(_query, _docTypeGuids);

            // create the sorts
            string sort = GetSort( _query , docTypeBid);

            // clean up the formatting
            if ((string.IsNullOrEmpty(sort) == false) && (string.IsNullOrEmpty(filter) == false))
            {
                // Both sections are optional, and GetFilter or GetSort returns null when there is
                // nothing to add. The comma is added only when both are present, so the frame gets
                // "query": {...}, "sort": [...] as siblings.
                filter += ", ";
            }

            // build the query
            string retVal = string.Format(QUERY_FRAME, _maxResults, filter, sort);

            // clean up
            try
            {
                // JsonPrettify returns its input unchanged. If it throws, the exception is traced
                // and the unformatted text is still returned, so the caller always gets a query
                // string.
                retVal = JsonPrettify(retVal);
            }
            catch (Exception _ex)
            {
                TraceFileHelper.Exception(_ex);
            }

            // return the query
            return retVal;
        }

        /// <summary>
        /// Get the filter for the doc types.
        /// </summary>
        /// <param name="_query"></param>
        /// <param name="_docTypeBids"></param>
        /// <returns></returns>
        private static string GetDocTypeFilter(NorreRex.Objects.Query _query, Dictionary<Guid, string> _docTypeBids)
        {
            // Returns null when the query names no object types. GetFilter only calls this when at
            // least one is present.
            string filter = null;

            if (_query.ObjectTypeGuids.Count != 0)
            {
                List<String> ids = new List<string>();

                foreach (Guid guid in _query.ObjectTypeGuids)
                {
                    // Each type becomes a quoted expression such as "$[@DT[bid].Guid]$", and a
                    // guid missing from the dictionary throws KeyNotFoundException.
                    ids.Add("\"" + GetDocTypeGuidBonString(_docTypeBids[guid]) + "\"");
                }

                // Uses a terms clause, so a document matches when its doc_type_guid equals any of
                // the listed types.
                filter = string.Format(EQUAL_FILTER, "doc_type_guid", string.Join(", ", ids));
            }

            return filter;
        }

        /// <summary>
        /// Get a query sort
        /// </summary>
        /// <param name="_query">Query</param>
        /// <param name="_docTypeBid">Doc type BON</param>
        /// <returns>Sorted string</returns>
        private static string GetSort(NorreRex.Objects.Query _query, string _docTypeBid)
        {
            // Null tells GetQuery to leave out the sort section and its separating comma.
            if (_query.SortCriteria.Count == 0)
            {
                return null;
            }

            string retVal = QUERY_SORT;
            StringBuilder sortString = new StringBuilder();
            foreach (Sort sort in _query.SortCriteria)
            {
                if (sort.IsStaticQuestionType)
                {
                    // Static properties sort on top-level indexed fields. A guid with no mapping
                    // yields null, and that criterion is skipped.
                    var prop = StaticPropToIndexedName(sort.SortOn.Guid);

                    if (string.IsNullOrEmpty(prop))
                    {
                        continue;
                    }

                    sortString.Append(string.Format(SORT_STATIC_PROP, prop, GetOrder(sort.SortOrder)));
                }
                else
                {
                    // Dynamic properties are stored in nested arrays keyed by question type. The
                    // sort therefore filters the nested path to the expression
                    // $[@DT[doc].QT[question].Guid]$, so only the matching question's value is
                    // used.
                    var questionTypeGuidBon = GetQuestionTypeGuidBonString(_docTypeBid, sort.SortOn.BonIdentifier);
                    // Date/time and numeric questions sort on the nested "value" field. All other
                    // questions sort on "valuelowerraw".
                    var constructor = (sort.SortOn.BiomeDataType.InputMethod is AbstractDateTimeInputMethod || sort.SortOn.BiomeDataType.InputMethod is AbstractNumericInputMethod) ? SORT_DYNAMIC_DATE_PROP : SORT_DYNAMIC_PROP;

                    // The nested path comes from InputMethodToNestedFieldName without the value
                    // suffix, for example "questionsString". The template appends ".value" or
                    // ".valuelowerraw" to it.
                    sortString.Append(string.Format(constructor, InputMethodToNestedFieldName(sort.SortOn.BiomeDataType.InputMethod, false), GetOrder(sort.SortOrder), questionTypeGuidBon));
                }

                // The separator is written after every criterion except the last item of
                // SortCriteria, found by comparing against Last().
                if (sort != _query.SortCriteria.Last())
                {
                    sortString.Append(", ");
                }
            }

            // The joined sort entries fill the {0} slot of QUERY_SORT, giving "sort": [ ... ].
            retVal = string.Format(retVal, sortString);

            return retVal;
        }

        /// <summary>
        /// Get the filter for a query.
        /// </summary>
        /// <param name="_query"></param>
        /// <param name="_docTypeBids"></param>
        /// <returns></returns>
        private static string GetFilter(NorreRex.Objects.Query _query, Dictionary<Guid, string> _docTypeBids)
        {
            // Returns null only when nothing restricts the results: no criteria, no object types,
            // QueryType All and no parent. Any one of these produces a bool/must section.
            if (_query.FilterCriteria.Count == 0 && _query.ObjectTypeGuids.Count == 0 && _query.QueryType == QueryTypes.All && GuidHelper.IsNullOrEmpty(_query.ParentObjectGuid))
            {
                return null;
            }

            string retVal = QUERY_FILTER;
            // As in GetQuery, only the first object type's bid is passed on, for building
            // question-type expressions.
            var docTypeBid = _query.ObjectTypeGuids.Count > 0 ? _docTypeBids[_query.ObjectTypeGuids[0]] : null;

            StringBuilder filterString = new StringBuilder();

            // start with the doc types
            if (_query.ObjectTypeGuids.Count > 0)
            {
                // Doc types come first in the must array. The comma after them is added only when
                // filter criteria follow.
                filterString.Append(GetDocTypeFilter(_query, _docTypeBids));

                if (_query.FilterCriteria.Count > 0)
                {
                    filterString.Append(", ");
                }
            }

            // for each filter, add to the string
            foreach (Filter filter in _query.FilterCriteria)
            {
                // FilterToString returns null when no indexed field name can be found. Such a
                // criterion adds neither text nor a separator.
                string filterValue = FilterToString(filter, docTypeBid);

                if (string.IsNullOrEmpty(filterValue) == false)
                {
                    filterString.Append(filterValue);

                    if (filter != _query.FilterCriteria.Last())
                    {
                        filterString.Append(", ");
                    }
                }
            }

            // add in the data_object filter
            if (_query.QueryType != QueryTypes.All)
            {
                // The data_object_type and parent_guid clauses may be the first entries, so each
                // checks whether a comma is needed before it.
                if (filterString.Length > 0)
                {
                    filterString.Append(", ");
                }

                // The enum name is used as the indexed value, so QueryTypes members must match the
                // stored data_object_type strings.
                filterString.AppendFormat(EQUAL_FILTER, "data_object_type", "\"" + _query.QueryType.ToString() + "\"");
            }

            // add in the parent filter
            if (GuidHelper.IsNullOrEmpty(_query.ParentObjectGuid) == false)
            {
                if (filterString.Length > 0)
                {
                    filterString.Append(", ");
                }

                // The parent guid is matched with a terms clause on the top-level parent_guid
                // field.
                filterString.AppendFormat(EQUAL_FILTER, "parent_guid", "\"" + _query.ParentObjectGuid.ToString() + "\"");
            }

            // format the query
            retVal = string.Format(retVal, filterString);

            // return the string
            return retVal;
        }

        /// <summary>
        /// Get the order string represenation of a sort order.
        /// </summary>
        /// <param name="_order"></param>
        /// <returns></returns>
        private static string GetOrder(SortOrder _order)
        {
            // Any value other than Ascending, including unlisted enum values, sorts descending.
            if (_order == SortOrder.Ascending)
            {
                return ASC;
            }

            return DESC;
        }

        /// <summary>
        /// Convert a filter to its query counterpart string.
        /// </summary>
        /// <param name="_filter">Filter to convert to a string.</param>
        /// <param name="_docTypeBid">Doc type BID for this query.  This is used to differentitate between question types in multiple doc types</param>
        /// <returns>Query string</returns>
        private static string FilterToString(Filter _filter, string _docTypeBid)
        {
            string retVal = null;
            string fieldName = null;
            string filterString;

            // set the field name
            if (_filter.IsStaticQuestionType && (_filter.FilterOn.Guid != Guid.Empty))
            {
                fieldName = StaticPropToIndexedName(_filter.FilterOn.Guid);
            }
            else if (_filter.IsStaticQuestionType)
            {
                fieldName = ObjectDesciptorToIndexedName(_filter.FilterOn.Name);
            }
            else
            {
                fieldName = InputMethodToNestedFieldName(_filter.FilterOn.BiomeDataType.InputMethod, true);
            }

            // convert the values
            if (string.IsNullOrEmpty(fieldName) == false)
            {
                // Each non-null answer is converted by the first branch that fits, and the branch
                // order decides the result. Date/time questions come first, then named values,
                // numeric, yes/no, the "Logged in User" literal, contains-text, and finally plain
                // quoted text.
                var inputMethod = _filter.FilterOn.BiomeDataType.InputMethod;
                bool isDateTime = inputMethod is AbstractDateTimeInputMethod;
                StringBuilder value = new StringBuilder();

                foreach (Answer answer in _filter.Values)
                {
                    if (answer.Value != null)
                    {
                        if (isDateTime)
                        {
                            if (_filter.EvaluateBon)
                            {
                                // With EvaluateBon the answer is put into the text as a quoted
                                // $[...]$ expression and not escaped.
                                value.Append("\"$[").Append(answer.Value).Append("]$\"");
                            }
                            else
                            {
                                // Otherwise the date is either a named value such as Today or a
                                // concrete date, written as a quoted round-trip string.
                                value.Append(ConvertDateTimeFilterToString(answer, _filter.IsStaticQuestionType, inputMethod));
                            }
                        }
                        else if (answer.Value is NamedPropertyValues)
                        {
                            value.Append(ConvertNamedValueToString(answer, _filter.IsStaticQuestionType, inputMethod));
                        }
                        else if (_filter.FilterOn.BiomeDataType.InputMethod is AbstractNumericInputMethod)
                        {
                            if (_filter.EvaluateBon)
                            {
                                // Numbers stay unquoted so that range clauses compare them as
                                // numbers, and the expression form is also left unquoted.
                                value.Append("$[").Append(answer.Value).Append("]$");
                            }
                            else
                            {
                                value.Append(answer.Value);
                            }
                        }
                        else if (_filter.FilterOn.BiomeDataType.InputMethod is YesNoNAInputMethod || _filter.FilterOn.BiomeDataType.InputMethod is YesNoInputMethod)
                        {
                            if (_filter.EvaluateBon)
                            {
                                // Yes/no answers are converted to their answer text by
                                // QuestionAnswerHelper before quoting.
                                value.Append("\"$[").Append(QuestionAnswerHelper.GetAnswerString(_filter.FilterOn.BiomeDataType, answer)).Append("]$\"");
                            }
                            else
                            {
                                value.Append('"').Append(QuestionAnswerHelper.GetAnswerString(_filter.FilterOn.BiomeDataType, answer)).Append('"');
                            }
                        }
                        //if logged in user is selected from a filter then replace filter value with the current user's name
                        else if("Logged in User".Equals(answer.Value))
                        {
                            // This literal answer is replaced by an expression for the current
                            // user's reversed full name, and the stored value is not used.
                            value.AppendFormat("\"$[@{0}.{1}]$\"", "CurrentLoggedInUser", "FullNameReverse");
                        }
                        else if (_filter.Operator == FilterOperator.ContainsText)
                        {
                            if (_filter.EvaluateBon)
                            {
                                // For the expression form any % is removed and the expression is
                                // wrapped in asterisks. For example, abc gives "*$[abc]$*", which
                                // makes FilterOperatorToString choose the wildcard clause.
                                value.Append("\"*$[").Append(answer.Value.ToString().Replace("%", string.Empty)).Append("]$*\"");
                            }
                            else
                            {
                                // For literal text, % becomes *. For example, ab% becomes "ab*",
                                // which is then sent as a wildcard clause. Escaping uses the
                                // default reserved list, which does not list a bare asterisk.
                                value.Append('"').Append(EscapeReservedCharacters(answer.Value.ToString().Replace('%', '*'))).Append('"');
                            }
                        }
                        else
                        {
                            if (_filter.EvaluateBon)
                            {
                                value.Append("\"$[").Append(answer.Value).Append("]$\"");
                            }
                            else
                            {
                                value.Append('"').Append(EscapeReservedCharacters(answer.Value.ToString())).Append('"');
                            }
                        }

                        // Values are comma-separated so that several answers fill a single terms
                        // array, for example "A","B".
                        if (answer != _filter.Values.Last())
                        {
                            value.Append(',');
                        }
                    }
                }

                // build the filter type string
                filterString = FilterOperatorToString(_filter.Operator, fieldName, value.ToString());

                // get the real string
                if (_filter.IsStaticQuestionType)
                {
                    // Static fields are top-level in the index, so the clause is used as is, with
                    // only a leading line break.
                    retVal = string.Format(FILTER_STATIC_PROP, filterString);
                }
                else
                {
                    // Dynamic values live in a nested array, so the clause runs inside a nested
                    // query on the field's path, restricted to entries whose question_type_guid
                    // matches this question.
                    var innerFieldName = InputMethodToNestedFieldName(_filter.FilterOn.BiomeDataType.InputMethod, false);
                    var questionTypeGuidBon = GetQuestionTypeGuidBonString(_docTypeBid, _filter.FilterOn.BonIdentifier);

                    switch (_filter.Operator)
                    {
                        // For negative operators the clause goes into must_not, so the negation
                        // comes from its placement. The must array then holds only the
                        // question-type match, so a nested entry for the question must exist and
                        // must not match the value.
                        case FilterOperator.NotEquals:
                        case FilterOperator.NotIn:
                        case FilterOperator.NotContainsText:
                            retVal = string.Format(FILTER_DYNAMIC_PROP, string.Empty, innerFieldName, questionTypeGuidBon, filterString);
                            break;
                        default:
                            // For positive operators a leading comma lets the clause follow the
                            // question-type terms inside the same must array.
                            filterString = filterString.Insert(0, ",");
                            retVal = string.Format(FILTER_DYNAMIC_PROP, filterString, innerFieldName, questionTypeGuidBon, string.Empty);
                            break;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Convert a date time filter value to a string representation.  This will mimic the deprecated logic
        /// from the old query processing.
        /// </summary>
        /// <param name="_answer">Answer to convert.</param>
        /// <param name="_bStaticParam">Static param or dynamic param</param>
        /// <param name="_inputMethod">Input method for the answer, this is used to determine if extra things need to be done for time or date only fields.  This is to maintain old-style Mobile+ dates.</param>
        /// <returns></returns>
        private static string ConvertDateTimeFilterToString(Answer _answer, bool _bStaticParam, AbstractInputMethod _inputMethod)
        {
            string valueString = null;

            // Named values such as Now or Yesterday become server-side expressions. Other answers
            // are converted by DateTimeHelper into a concrete DateTime.
            if (_answer.Value is NamedPropertyValues)
            {
                valueString = ConvertNamedValueToString(_answer, _bStaticParam, _inputMethod);
            }
            else
            {
                DateTime? _value = DateTimeHelper.ConvertAnswerToQueryFilterValue(_answer, _bStaticParam, _inputMethod);

                // When the helper produces no date, null is returned, and StringBuilder.Append
                // adds no text for it.
                if (_value.HasValue)
                {
                    valueString = ConvertDateTimeToString(_value.Value);
                }
            }

            return valueString;
        }

        /// <summary>
        /// Turns a named value into a quoted $[...]$ expression built from dotted steps. The base
        /// is CurrentDateTime, its start of day (BOD) or its end of day (EOD). Time-only or
        /// date-only questions add a format step, TrimMilliseconds is always added, dynamic
        /// questions add SpecifyUTC, and OffsetDateTimeString comes last. Myself instead gives the
        /// current user's Guid. Any hours offset, whether taken from ExtendedValue or from the ±24
        /// of the tomorrow and yesterday cases, wraps the expression in DATE_ADD.
        /// </summary>
        private static string ConvertNamedValueToString(Answer _answer, bool _bStaticParam, AbstractInputMethod _inputMethod)
        {
            NamedPropertyValues values = (NamedPropertyValues)_answer.Value;
            string CURRENT_LOGGED_IN_USER_TEMPLATE = "@{0}.{1}";

            double offset = 0.0;

            // A double in ExtendedValue is read as an hour offset, and any other type leaves the
            // offset at zero.
            if (_answer.ExtendedValue is double)
            {
                offset = (double)_answer.ExtendedValue;
            }

            string now = "@CurrentDateTime";
            string today = "@CurrentDateTimeBOD";
            string todayEOD = "@CurrentDateTimeEOD";

            if (_inputMethod is TimeInputMethod)
            {
                now += ".TimeOnlyFormat";
                today += ".TimeOnlyFormat";
                todayEOD += ".TimeOnlyFormat";
            }
            else if (_inputMethod is DateInputMethod)
            {
                now += ".DateOnlyFormat";
                today += ".DateOnlyFormat";
                todayEOD += ".DateOnlyFormat";
            }

            now += ".TrimMilliseconds";
            today += ".TrimMilliseconds";
            todayEOD += ".TrimMilliseconds";

            // dynamic uses the non-static methods
            if (_bStaticParam == false)
            {
                // The step is added only for dynamic questions. Static and dynamic date fields
                // therefore get different expressions for the same named value.
                now += ".SpecifyUTC";
                today += ".SpecifyUTC";
                todayEOD += ".SpecifyUTC";
            }

            now += ".OffsetDateTimeString";
            today += ".OffsetDateTimeString";
            todayEOD += ".OffsetDateTimeString";

            string valueString = null;

            switch (values)
            {
                case NamedPropertyValues.Myself:
                    valueString = string.Format(CURRENT_LOGGED_IN_USER_TEMPLATE, "CurrentLoggedInUser", "Guid");
                    break;
                case NamedPropertyValues.Now:
                    valueString = now;
                    break;
                case NamedPropertyValues.Today:
                    valueString = today;
                    break;
                case NamedPropertyValues.TodayEndOfDay:
                    valueString = todayEOD;
                    break;
                case NamedPropertyValues.Tomorrow:
                    valueString = today;
                    // Tomorrow is today's start of day plus 24 hours. With an ExtendedValue of 2.0
                    // the offset becomes 26.
                    offset += 24.0;
                    break;
                case NamedPropertyValues.TomorrowEndOfDay:
                    valueString = todayEOD;
                    offset += 24.0;
                    break;
                case NamedPropertyValues.Yesterday:
                    valueString = today;
                    offset -= 24.0;
                    break;
                case NamedPropertyValues.YesterdayEndOfDay:
                    valueString = todayEOD;
                    offset -= 24.0;
                    break;
            }

            // Traced for a dynamic DateInputMethod question with Tomorrow and no ExtendedValue:
            // "$[DATEFORMAT("O",DATEADD("hour", 24,
            // @CurrentDateTimeBOD.DateOnlyFormat.TrimMilliseconds.SpecifyUTC.OffsetDateTimeString))]$",
            // including the surrounding quotes. A zero offset leaves out the DATEADD wrapper.
            if (offset != 0.0)
            {
                valueString = string.Format(DATE_ADD, offset, valueString);
            }

            valueString = string.Format("$[{0}]$", valueString);

            return string.Format("\"{0}\"", valueString);
        }

        private static string ConvertDateTimeToString(DateTime _dt)
        {
            // The "O" round-trip format gives ISO 8601 text with seven fractional-second digits
            // and any offset or Z. It is quoted here for use in JSON.
            return "\"" + _dt.ToString("O") + "\"";
        }

        /// <summary>
        /// Convert filter operator into query.
        /// </summary>
        /// <param name="_fieldName"></param>
        /// <param name="_operator"></param>
        /// <param name="_valueString"></param>
        /// <returns></returns>
        private static string FilterOperatorToString(FilterOperator _operator, string _fieldName, string _valueString)
        {
            string filterString = null;

            // Maps an operator to a clause shape. NotEquals and NotContainsText produce the same
            // positive clause as their counterparts, because the caller negates them by placing
            // them in must_not. Operators not listed, such as NotIn, return null.
            switch (_operator)
            {
                case FilterOperator.Equals:
                case FilterOperator.NotEquals:
                    filterString = string.Format(EQUAL_FILTER, _fieldName, _valueString);
                    break;

                case FilterOperator.ContainsText:
                case FilterOperator.NotContainsText:
                    // Wildcard is chosen only when the value text contains an asterisk, either
                    // from % replacement or from the *...* expression wrapping. Otherwise a match
                    // clause is used.
                    if (_valueString.Contains('*'))
                    {
                        filterString = string.Format(WILDCARD_FILTER, _fieldName, _valueString);
                    }
                    else
                    {
                        filterString = string.Format(MATCH_FILTER, _fieldName, _valueString);
                    }

                    break;
                case FilterOperator.GreaterThan:
                    // A range clause takes a single bound. Several answers would be written as a
                    // comma list in the bound's position.
                    filterString = string.Format(RANGE_FILTER, _fieldName, GREATER_THAN, _valueString);
                    break;
                case FilterOperator.GreaterThanOrEqual:
                    filterString = string.Format(RANGE_FILTER, _fieldName, GREATER_THAN_OR_EQUAL, _valueString);
                    break;

                case FilterOperator.IncludesAny:
                    // IncludesAny shares the terms clause with Equals, since terms matches any
                    // value in its array.
                    filterString = string.Format(EQUAL_FILTER, _fieldName, _valueString);
                    break;

                case FilterOperator.LessThan:
                    filterString = string.Format(RANGE_FILTER, _fieldName, LESS_THAN, _valueString);
                    break;
                case FilterOperator.LessThanOrEqual:
                    filterString = string.Format(RANGE_FILTER, _fieldName, LESS_THAN_OR_EQUAL, _valueString);
                    break;
            }

            return filterString;
        }

        /// <summary>
        /// Picks the nested array that holds a question's values by input method type, checked in
        /// this order. Without the value suffix it returns the nested path used for "path" and sort
        /// nesting, for example "questionsLong". With it, it returns the field the filters compare,
        /// for example "questionsLong.value". Multi pick lists and strings use "valueraw" for the
        /// field, and string questions use "value" only when _exactValue is false. Any unlisted
        /// input method is treated as a string.
        /// </summary>
        private static string InputMethodToNestedFieldName(AbstractInputMethod _inputMethod, bool _includeValue, bool _exactValue = true)
        {
            if (_inputMethod is IntegerInputMethod)
            {
                if (_includeValue == false)
                {
                    return "questionsLong";
                }

                return "questionsLong.value";
            }

            if (_inputMethod is MultiPickListInputMethod)
            {
                if (_includeValue == false)
                {
                    return "questionsStringMulti";
                }

                return "questionsStringMulti.valueraw";
            }

            if (_inputMethod is AbstractDateTimeInputMethod)
            {
                if (_includeValue == false)
                {
                    return "questionsDateTime";
                }

                return "questionsDateTime.value";
            }

            if (_inputMethod is DecimalInputMethod)
            {
                if (_includeValue == false)
                {
                    return "questionsDouble";
                }

                return "questionsDouble.value";
            }

            if (_inputMethod is AbstractPositionInputMethod)
            {
                if (_includeValue == false)
                {
                    return "questionsLocation";
                }

                return "questionsLocation.value";
            }

            if (_includeValue == false)
            {
                return "questionsString";
            }

            if (_exactValue == false)
            {
                return "questionsString.value";
            }

            return "questionsString.valueraw";
        }

        /// <summary>
        /// Maps the names ObjectDescriptor1 through ObjectDescriptor8 to their indexed field names.
        /// Any other name returns null, and FilterToString then produces no clause for that
        /// criterion.
        /// </summary>
        private static string ObjectDesciptorToIndexedName(string _objDesc)
        {
            if (_objDesc == "ObjectDescriptor1")
            {
                return "object_descriptor_1";
            }
            else if (_objDesc == "ObjectDescriptor2")
            {
                return "object_descriptor_2";
            }
            else if (_objDesc == "ObjectDescriptor3")
            {
                return "object_descriptor_3";
            }
            else if (_objDesc == "ObjectDescriptor4")
            {
                return "object_descriptor_4";
            }
            else if (_objDesc == "ObjectDescriptor5")
            {
                return "object_descriptor_5";
            }
            else if (_objDesc == "ObjectDescriptor6")
            {
                return "object_descriptor_6";
            }
            else if (_objDesc == "ObjectDescriptor7")
            {
                return "object_descriptor_7";
            }
            else if (_objDesc == "ObjectDescriptor8")
            {
                return "object_descriptor_8";
            }

            return null;
        }

        /// <summary>
        /// Maps the static property guids in GuidConstants to top-level indexed fields. A guid not
        /// listed returns null, and the caller then skips that sort entry or drops that filter.
        /// </summary>
        private static string StaticPropToIndexedName(Guid _questionTypeGuid)
        {
            if (_questionTypeGuid == GuidConstants.DOC_SP_LAST_MODIFIED_DATE_TIME)
            {
                return "last_modified_datetime";
            }
            else if (_questionTypeGuid == GuidConstants.DOC_SP_LAST_MODIFIED_BY)
            {
                return "last_modified_user_guid";
            }
            else if (_questionTypeGuid == GuidConstants.DOC_SP_CREATED_DATE_TIME)
            {
                return "created_datetime";
            }
            else if (_questionTypeGuid == GuidConstants.DOC_SP_CREATED_BY)
            {
                return "created_user_guid";
            }
            else if (_questionTypeGuid == GuidConstants.DOC_SP_STATUS)
            {
                return "status";
            }
            else if (_questionTypeGuid == GuidConstants.DOC_SP_CREATED_BY_DEVICE_ID)
            {
                return "created_device_id";
            }
            else if (_questionTypeGuid == GuidConstants.DOC_SP_LAST_MODIFIED_BY_DEVICE_ID)
            {
                return "last_modified_device_id";
            }
            else if (_questionTypeGuid == GuidConstants.PARENT_GUID)
            {
                return "parent_guid";
            }

            return null;
        }

        /// <summary>
        /// Returns the unit text written after the radius value in geo_distance. An unlisted unit
        /// returns null, and the distance is then written without a unit.
        /// </summary>
        private static string GetServerIndexQueryText(DistanceUnits _unit)
        {
            switch (_unit)
            {
                case DistanceUnits.Centimeters:
                    return "centimeters";
                case DistanceUnits.Feet:
                    return "feet";
                case DistanceUnits.Inches:
                    return "inche";
                case DistanceUnits.Kilometers:
                    return "kilometers";
                case DistanceUnits.Meters:
                    return "meters";
                case DistanceUnits.NauticalMiles:
                    return "nauticalmiles";
                case DistanceUnits.StatuteMiles:
                    return "miles";
            }

            return null;
        }

        private static string GetDocTypeGuidBonString(string _docTypeBid)
        {
            StringBuilder queryGuidString = new StringBuilder();

            queryGuidString.Append("$[");
            queryGuidString.Append("@");
            queryGuidString.Append("DT[");
            queryGuidString.Append(_docTypeBid);
            queryGuidString.Append("]");
            queryGuidString.Append(".");
            queryGuidString.Append("Guid");
            queryGuidString.Append("]$");

            return queryGuidString.ToString();
        }

        private static string GetQuestionTypeGuidBonString(string _docTypeBid, string _questionTypeBid)
        {
            StringBuilder queryGuidString = new StringBuilder();

            queryGuidString.Append("$[");
            queryGuidString.Append("@");
            queryGuidString.Append("DT[");
            queryGuidString.Append(_docTypeBid);
            queryGuidString.Append("]");
            queryGuidString.Append(".");
            queryGuidString.Append("QT[");
            queryGuidString.Append(_questionTypeBid);
            queryGuidString.Append("]");
            queryGuidString.Append(".");
            queryGuidString.Append("Guid");
            queryGuidString.Append("]$");

            return queryGuidString.ToString();
        }

        /// <summary>
        /// Applies the default reserved list, starting with a backslash so that escapes added for
        /// later tokens are not escaped again.
        /// </summary>
        private static string EscapeReservedCharacters(string _text)
        {
            return EscapeReservedCharacters(_text, @"\ + - && || ! ( ) { } [ ] ^ "" ~* ? : /");
        }

        /// <summary>
        /// Splits the reserved list on spaces and prefixes every occurrence of each token with a
        /// backslash, in list order. Because the list starts with a backslash, a"b escaped with "\\
        /// \"" becomes a\"b without the new backslash being doubled. The &lt; and &gt; characters
        /// are then removed instead of escaped. A null _text throws at the first Replace.
        /// </summary>
        private static string EscapeReservedCharacters(string _text, string _reserved)
        {
            // escape all the reserved words according to the sever.
            // taken from the defect 10269.
            string retVal = _text;

            foreach (var temp in _reserved.Split(' '))
            {
                retVal = retVal.Replace(temp, @"\" + temp);
            }

            foreach (var temp in "< >".Split(' '))
            {
                retVal = retVal.Replace(temp, string.Empty);
            }

            return retVal;
        }

        /// <summary>
        /// Returns the JSON text exactly as given, so the layout of the templates is what gets
        /// sent.
        /// </summary>
        public static string JsonPrettify(string _json)
        {
            return _json;
        }

        /// <summary>
        /// Exact identifier lookup. {0} is the escaped id, compared against
        /// questionsString.valueraw inside a nested filter, and {1} is the size.
        /// </summary>
        private const string DOC_ID_QUERY_EXACT =
            @"  {{
        ""from"" : 0, ""size"" : {1}, 
        ""query"": {{
            ""filtered"": {{
                ""filter"": {{
                    ""nested"": {{
                        ""path"": ""questionsString"",
                        ""filter"": {{
                            ""terms"": {{
                                ""questionsString.valueraw"": [""{0}""]
                            }}
                        }}
                    }}                
                }}
            }}
        }}
    }}";

        /// <summary>
        /// Exact identifier lookup restricted to one document type. {0} is the id, {1} the
        /// doc_type_guid and {2} the size.
        /// </summary>
        private const string DOC_ID_QUERY_EXACT_BY_TYPE =
            @"  {{
        ""from"" : 0, ""size"" : {2}, 
        ""query"": {{
            ""filtered"": {{
                ""filter"": {{
                    ""and"": [ 
                        ""nested"": {{
                            ""path"": ""questionsString"",
                            ""filter"": {{
                                ""terms"": {{
                                    ""questionsString.valueraw"": [""{0}""]
                                }}
                            }}
                        }},
                        ""terms"": {{ ""doc_type_guid"" : [""{1}""]}}
                    ]                
                }}
            }}
        }}
    }}";

        /// <summary>
        /// Partial identifier lookup. {0} is matched as a phrase against the _all field, and {1} is
        /// the size.
        /// </summary>
        private const string DOC_ID_QUERY_PARTIAL =
            @"  {{
        ""from"" : 0, ""size"" : {1}, 
        ""query"": {{
            ""match_phrase"": {{
                ""_all"": ""{0}""
            }}
        }}
    }}";

        /// <summary>
        /// Partial identifier lookup with a doc_type_guid terms filter next to the query. {1} is
        /// the type and {2} the size.
        /// </summary>
        private const string DOC_ID_QUERY_PARTIAL_BY_TYPE =
            @"  {{
        ""from"" : 0, ""size"" : {2}, 
        ""query"": {{
            ""match_phrase"": {{
                ""_all"": ""{0}""
            }}
        }},
        ""filter"": {{
            ""terms"": {{
                ""doc_type_guid"": [""{1}""]
            }}
        }}
    }}";

        /// <summary>
        /// Scan lookup with a fixed size of 100. {0} is the document type, {1} the question type,
        /// and {2} the pre-quoted scan list. The nested filter must match both the question type
        /// and one of the scans on the same questionsString entry.
        /// </summary>
        private const string SLAP_QUERY =
            @"
{{
    ""from"" : 0, ""size"" : 100, 
    ""query"": {{
        ""filtered"": {{
            ""query"": {{
            ""match_all"": {{}}
            }},
            ""filter"": {{
            ""and"": [
                {{
                    ""terms"": {{
                        ""doc_type_guid"": [""{0}""]
                    }}
                }},
                {{
                    ""nested"": {{
                        ""path"": ""questionsString"",
                        ""query"": {{
                        ""filtered"": {{
                            ""query"": {{
                                ""match_all"": {{}}
                            }},
                            ""filter"": {{
                                ""and"": [
                                    {{
                                    ""terms"": {{
                                        ""questionsString.question_type_guid"": [
                                            ""{1}""
                                        ]
                                    }}
                                    }},
                                    {{
                                    ""terms"": {{
                                        ""questionsString.valueraw"": [
                                            {2}
                                        ]
                                    }}
                                    }}
                                ]
                            }}
                        }}
                        }}
                    }}
                }}
            ]
            }}
        }}
    }}
}}";

        /// <summary>
        /// {1} is the optional from/size clause, which ends in its own comma. {0} sits inside
        /// quotes, so a list joined with "," becomes a list of quoted doc type expressions.
        /// </summary>
        private const string DEFAULT_QUERY =
            @"
{{
    {1}
    ""query"": {{
        ""filtered"": {{
            ""filter"": {{
                ""terms"": {{
                    ""doc_type_guid"": [""{0}""]
                }}
            }}
        }}
    }}
}}";

        /// <summary>
        /// {1} is the optional from/size clause, and {0} is the related guid matched against
        /// lineage.
        /// </summary>
        private const string RELATED_QUERY =
            @"
{{
    {1}
    ""query"": {{
        ""filtered"": {{
            ""filter"": {{
                ""term"": {{
                    ""lineage"": ""{0}""
                }}
            }}
        }}
    }}
}}";

        /// <summary>
        /// {0} is the pre-quoted doc type list, {1}{2} the radius with its unit, {3}{4} the
        /// latitude and longitude and {5} the optional from/size clause. Results are sorted nearest
        /// first, with distances in kilometers using plane calculation.
        /// </summary>
        private const string PROXIMITY_QUERY =
            @"
{{
   {5}
   ""query"": {{
      ""filtered"": {{
         ""filter"": {{
            ""and"": [
               {{
                  ""terms"": {{
                     ""doc_type_guid"": [
                        {0}
                     ]
                  }}
               }},
               {{
                  ""geo_distance"": {{
                     ""distance"": ""{1}{2}"",
                     ""location"": {{
                        ""lat"": {3},
                        ""lon"": {4}
                     }}
                  }}
               }}
            ]
         }}
      }}
   }},
    ""sort"": [
    {{
     ""_geo_distance"": {{
        ""location"": {{ 
          ""lat"":  {3},
          ""lon"": {4}
        }},
        ""order"":         ""asc"",
        ""unit"":          ""km"", 
        ""distance_type"": ""plane"" 
      }}
    }}
        ]
}}";

        /// <summary>
        /// Same as PROXIMITY_QUERY without the doc_type_guid clause. {0} is not used, so the empty
        /// guid list passed in is ignored.
        /// </summary>
        private const string PROXIMITY_ALL_DOCTYPES_QUERY =
            @"
{{
   {5}
   ""query"": {{
      ""filtered"": {{
         ""filter"": {{
            ""and"": [               
               {{
                  ""geo_distance"": {{
                     ""distance"": ""{1}{2}"",
                     ""location"": {{
                        ""lat"": {3},
                        ""lon"": {4}
                     }}
                  }}
               }}
            ]
         }}
      }}
   }},
    ""sort"": [
    {{
     ""_geo_distance"": {{
        ""location"": {{ 
          ""lat"":  {3},
          ""lon"": {4}
        }},
        ""order"":         ""asc"",
        ""unit"":          ""km"", 
        ""distance_type"": ""plane"" 
      }}
    }}
        ]
}}";
    }
}
