/*
 * Runs filter/sort queries against the server index instead of the local store, and falls back to
 * the inherited local run when offline or when the server path throws. Each query in Queries whose
 * server index text is non-empty is sent on its own: TestRun adds up the server counts, and Run
 * joins the returned archive results into one list. Query text can first be evaluated as a BON
 * expression by GetQueryText. A static table, shared by every instance, records hashes of recently
 * sent query text so that Run(true) can hold back repeats for a minute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorreRex.LocalStorage.Managers;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.Helpers;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Security;
using NorreRex.LocalStorage.Query;
using NorreRex.RestAgents;
using NorreRex.QueryFramework;
using NorreRex.Handlers;

namespace NorreRex.Query
{
    /// <summary>
    /// Query Runner for executing an FilterSort query against the server
    /// </summary>
    public class FilterSortServerIndexQueryRunner : FilterSortQueryRunner, IServerIndexQueryRunner 
    {
        protected AppCommAgent m_agent;

        protected BONHandler m_bon;

        private Dictionary<Guid, string> m_docTypeGuids;

        // last run times of server index queries, used to avoid rerunning a failing query too often
        private static Dictionary<string, DateTime> m_queryRetryTime;
        /// <summary>
        /// Created on first access and static, so every runner instance reads and prunes the same
        /// table.
        /// </summary>
        private static Dictionary<string, DateTime> QueryRetryTime
        {
            get
            {
                if (m_queryRetryTime == null)
                {
                    m_queryRetryTime = new Dictionary<string, DateTime>();
                }
                return m_queryRetryTime;
            }
        }

        /// <summary>
        /// Instantiate FilterSortQueryRunner
        /// </summary>
        /// <param name="_dataCacheManager">Data store containing the candidate objects</param>
        /// <param name="_agent">Server Communication Agent</param>
        /// <param name="_docTypeGuids">Document types used when handling the results</param>
        /// <param name="_query">Query to use to test candidate objects</param>
        /// <param name="_maxRows">Limit on number of rows</param>
        /// <param name="_bon">In order to perform any required pre-processing</param>
        public FilterSortServerIndexQueryRunner(DataCacheManager _dataCacheManager, AppCommAgent _agent, Dictionary<Guid, string> _docTypeGuids,  Objects.Query _query, Int32 _maxRows, BONHandler _bon)
            : base(_dataCacheManager, _query, _maxRows)
        {
            this.m_agent = _agent;
            this.m_docTypeGuids = _docTypeGuids;
            this.m_bon = _bon;
        }

        /// <summary>
        /// Instantiate FilterSortQueryRunner
        /// </summary>
        /// <param name="_dataCacheManager">Data store containing the candidate objects</param>
        /// <param name="_lQueries">List of queries to use to test candidate objects</param>
        /// <param name="_maxRows">Limit on number of rows</param>
        /// <param name="_bon">In order to perform any required pre-processing</param>
        public FilterSortServerIndexQueryRunner(DataCacheManager _dataCacheManager, AppCommAgent _agent, Dictionary<Guid, string> _docTypeGuids, List<Objects.Query> _lQueries, Int32 _maxRows, BONHandler _bon)
            : base(_dataCacheManager, _lQueries, _maxRows)
        {
            this.m_agent = _agent;
            this.m_docTypeGuids = _docTypeGuids;
            this.m_bon = _bon;
        }

        /// <summary>
        /// Test Run to get a count of matching items
        /// </summary>
        public override int TestRun()
        {
            this.AdditionalResults = false;
            // Only FirstQuery is checked: with no first query, or with a first query that has no
            // filter criteria and does not allow running unfiltered, the count is 0 and the server
            // is not called.
            if (this.FirstQuery == null || (!this.FirstQuery.AllowNoFilter && this.FirstQuery.FilterCriteria.Count == 0))
            {
                return 0;
            }

            long lResults = 0;
            // Queries that are null or have empty server index text are skipped, so a list holding
            // none of them gives 0.
            foreach (Objects.Query q in Queries.Where(q => q != null && !String.IsNullOrEmpty(q.ServerIndexQuery)))
            {

                // Abstract objects are not requested and MaxResults is 0, because
                // TestServerIndexQuery only returns a count.
                ServerIndexQuery siq = new ServerIndexQuery()
                {
                    Name = string.IsNullOrEmpty(q.Name) ? "Generic FilterSortServerIndexQueryRunner" : q.Name,
                    Query = this.GetQueryText(q.ServerIndexQuery),
                    ReturnAbstractObjects = false,
                    MaxResults = 0
                };
                TraceFileHelper.Verbose("Running ServerIndexQuery \r\n{0}", siq.Query);
                // Counts are summed as a long and cast to int on return, so three queries counting
                // 10, 25 and 0 give 35.
                lResults += m_agent.TestServerIndexQuery(siq);

            }
            return (int)lResults;
        }

        /// <summary>
        /// Execute run at the server
        /// </summary>
        /// <returns>List of query results</returns>
        public override List<QueryResult> Run()
        {
            try
            {
                // The public Run passes false, so the one-minute repeat check is not applied here.
                // Any exception from the server path is logged, and the local base.Run result is
                // returned in its place.
                return this.Run(false);
            }
            catch (Exception _e)
            {
                TraceFileHelper.Exception(_e);
                return base.Run();
            }
        }

        /// <summary>
        /// Has no exception handling of its own, so a direct caller gets any exception raised. The
        /// offline check is made before the filter check, so a disconnected client always falls
        /// back to the local run.
        /// </summary>
        public List<QueryResult> Run(bool _checkPreviousRun)
        {
            // query locally if you're not connected
            if (!MobileCoreController.GetInstance().Connection.isConnected)
            {   
                return base.Run();
            }

            this.AdditionalResults = false;
            if (this.FirstQuery == null || (!this.FirstQuery.AllowNoFilter && this.FirstQuery.FilterCriteria.Count == 0))
            {
                return new List<QueryResult>();
            }

            List<QueryResult> allResults = new List<QueryResult>();

            foreach (Objects.Query q in Queries.Where(q => q != null && !String.IsNullOrEmpty(q.ServerIndexQuery)))
            {
                // The hash is taken from the raw server index text before BON evaluation, so the
                // same template maps to the same entry whatever it evaluates to.
                string queryHash = CryptoByte.Get64KeyHash(q.ServerIndexQuery);

                // do not try to run the same exact (just invalid) query within 1 minute of "last" (handles archive corruption causing exception every 30s)
                if (_checkPreviousRun)
                {
                    bool found = false;
                    // Iterates over a copy of the keys so that entries can be removed inside the
                    // loop. Every entry 60 seconds old or older is pruned, not only this query's
                    // entry.
                    foreach (string key in QueryRetryTime.Keys.ToList())
                    {
                        if ((DateTime.Now - QueryRetryTime[key]).TotalSeconds >= 60)
                        {
                            QueryRetryTime.Remove(key);
                        }
                        else if (key == queryHash)
                        {
                            found = true;
                        }
                    }
                    if (found)
                    {
                        // Stops the whole loop, so the remaining queries are not sent either, and
                        // only results gathered so far are returned. Example: a hash recorded at
                        // 10:00:00 blocks a run at 10:00:30, but at 10:01:05 it is pruned and then
                        // recorded again.
                        break;
                    }
                    else if (!QueryRetryTime.ContainsKey(queryHash))
                    {
                        // The time is stored before the query is sent, so successful runs are held
                        // back too. An entry that already exists keeps its first time.
                        QueryRetryTime.Add(queryHash, DateTime.Now);
                    }
                }


                // The query's own BON handler, when set, is used to evaluate this query's text in
                // place of the runner's handler. MaxResults applies to each query separately, so
                // several queries together can return more than MaxTotalRows.
                ServerIndexQuery siq = new ServerIndexQuery()
                {
                    Name = string.IsNullOrEmpty(q.Name) ? "Generic FilterSortServerIndexQueryRunner" : q.Name,
                    Query = this.GetQueryText(q.ServerIndexQuery, q.QueryBonHandler),
                    ReturnAbstractObjects = true,
                    MaxResults = this.MaxTotalRows
                };

                TraceFileHelper.Verbose("Running ServerIndexQuery \r\n{0}", siq.Query);

                string strMethodName = "Get ServerIndexQuery Results";
                TraceFileHelper.DebugStartWatch(strMethodName);
                ArchiveFilePointer afp = m_agent.GetServerIndexQueryResults(siq);
                TraceFileHelper.DebugStopWatch(strMethodName);

                // A null archive pointer is logged and the query contributes nothing.
                if (afp != null)
                {
                    TraceFileHelper.Verbose("Processing ServerIndexQuery results {0}", afp.FatFilePath);

                    strMethodName = "Handle ServerIndexQuery Results";
                    TraceFileHelper.DebugStartWatch(strMethodName);
                    List<QueryResult> results = HandleAFPResults(afp, m_docTypeGuids, true, true);
                    TraceFileHelper.DebugStopWatch(strMethodName);


                    if (results != null && results.Count > 0)
                    {
                        TraceFileHelper.Verbose("ServerIndexQuery returned {0} results", results.Count);
                        allResults.AddRange(results);
                    }
                    else
                    {
                        TraceFileHelper.Warning("Archive {0} contained no results", afp.FatFilePath);
                    }
                    
                }
                else
                {
                    TraceFileHelper.Warning("GetQueryResults returned null for ServerIndexQuery \r\n{0}", siq.Query);
                }

            }
            // Never null, but it is empty when every query was skipped or returned nothing.
            return allResults;


        }

        /// <summary>
        /// When the runner has no BON handler, the text is returned unchanged, even if a handler is
        /// passed in. Otherwise the passed handler, or else the runner's own, evaluates the text as
        /// a string-typed expression, and the result is cast to string.
        /// </summary>
        protected string GetQueryText(string _query, BONHandler _bon = null)
        {
            if (this.m_bon == null)
            {
                return _query;
            }
            else
            {
                BONHandler bon = _bon ?? m_bon;
                BonExpression expresssion = new BonExpression();
                expresssion.Expression = _query;
                expresssion.ExpectedDataType = typeof(string);

                return (string)bon.Evaluate(expresssion, false);
            }
        }
    }
}
