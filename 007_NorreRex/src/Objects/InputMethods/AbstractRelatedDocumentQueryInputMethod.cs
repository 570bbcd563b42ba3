/*
 * Abstract base for answers picked from related documents found by a query. Setting Query rebuilds
 * DependentQuestions from text found between square brackets in the query's filter-criterion
 * values. It also carries options for the empty-result and single-result cases and a no-results
 * message, all queued by name. LoadFromQueuedObject assigns Query through the setter, so the
 * dependent set is rebuilt on load as well.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using NorreRex.Enums;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public abstract class AbstractRelatedDocumentQueryInputMethod : AbstractRelatedDocumentInputMethod
    {
        public override string AnswerType { get { return "Related Document by Query"; } }
        
        private Query m_query;
        public Query Query { get { return m_query; } set 
        { 
            m_query = value;
            // A new set is created on every assignment, so a null query leaves an empty set rather
            // than names from the previous query.
            DependentQuestions = new HashSet<string>();
            if (m_query != null)
            {
                if (m_query.FilterCriteria != null && m_query.FilterCriteria.Count > 0)
                {
                    // Matches the text strictly inside one pair of square brackets containing no
                    // other bracket or line break. For example, "[Site] and [Area]" yields "Site"
                    // and "Area", while "[a[b]c]" yields only "b".
                    var re = new Regex(@"(?<=\[)[^\]\[\r\n]*(?=\])",RegexOptions.IgnoreCase);

                    foreach (var f in m_query.FilterCriteria)
                    {
                        foreach (var av in f.Values)
                        {
                            
                            var vals = Convert.ToString(av.Value);
                            // Once a null or empty value is met, break skips the rest of that
                            // criterion's values and moves on to the next criterion.
                            if (string.IsNullOrEmpty(vals))
                                break;

                            if (re.IsMatch(vals))
                            {
                                foreach (Match m in re.Matches(Convert.ToString(av.Value)))
                                {
                                    // The HashSet drops repeats, so "[x] or [x]" adds x only once.
                                    DependentQuestions.Add(m.Value);
                                }
                            }
                        }
                    }
                }
            }
        } }
        public bool SkipIfNoResults { get; set; }
        public bool AutoSelectSingleResult { get; set; }
        public bool EnsureQueryResultForDefault { get; set; }
        public string NoResultsMessage { get; set; }

        /// <summary>
        /// This is null until Query is first assigned; in this class only the Query setter fills
        /// it.
        /// </summary>
        public HashSet<String> DependentQuestions;

        public override QueuedObject GetQueuedObject()
        {
            var qo = base.GetQueuedObject();
            qo.Add("Query", this.Query);
            qo.Add("SkipIfNoResults", SkipIfNoResults);
            qo.Add("AutoSelectSingleResult", AutoSelectSingleResult);
            qo.Add("EnsureQueryResultForDefault", EnsureQueryResultForDefault);
            qo.Add("NoResultsMessage", NoResultsMessage);
            return qo;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            Query =  queuedObject.GetObject<Query>("Query");
            SkipIfNoResults = queuedObject.GetBool("SkipIfNoResults", false);
            AutoSelectSingleResult = queuedObject.GetBool("AutoSelectSingleResult", false);
            EnsureQueryResultForDefault = queuedObject.GetBool("EnsureQueryResultForDefault", false);
            NoResultsMessage = queuedObject.GetString("NoResultsMessage");
        }
    }
}
