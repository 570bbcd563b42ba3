/*
 * Runs one or more filter-and-sort queries against the cached data objects and concatenates their
 * results. Before doing anything, Run and TestRun check only the first query. It must exist, and
 * unless it allows no filter, it must have at least one filter criterion. DetermineGetType chooses
 * the aggregate-capable load whenever any query needs aggregate data.
 */
using NorreRex.LocalStorage.DAOs;
using NorreRex.LocalStorage.Managers;
using NorreRex.Objects;
using System;
using System.Collections.Generic;
using NorreRex.Factories;

namespace NorreRex.LocalStorage.Query
{
    public class FilterSortQueryRunner : AbstractQueryRunner
    {
        public FilterSortQueryRunner(DataCacheManager _dataCacheManager, NorreRex.Objects.Query _query, int _maxRows) : base(_dataCacheManager, _maxRows, _maxRows)
        {
            Queries = new List<NorreRex.Objects.Query>();
            Queries.Add(_query);
        }

        /// <summary>
        /// The list is stored as given, so later changes the caller makes to it affect what runs.
        /// </summary>
        public FilterSortQueryRunner(DataCacheManager _dataCacheManager, List<NorreRex.Objects.Query> _lQueries, int _maxRows) : base(_dataCacheManager, _maxRows, _maxRows)
        {
            Queries = _lQueries;
        }

        public List<NorreRex.Objects.Query> Queries { get; private set; }

        public NorreRex.Objects.Query FirstQuery
        {
            get 
            {
                if (Queries == null || Queries.Count == 0)
                    return null;
                return Queries[0];
            }
        }

        public override int TestRun()
        {
            // Only the first query is checked here. Later queries without filters still run.
            if (this.FirstQuery == null || (this.FirstQuery.AllowNoFilter == false && this.FirstQuery.FilterCriteria.Count == 0))
                return 0;

            List<DataObjectCount> doCount = new List<DataObjectCount>();
            foreach (var query in this.Queries)
            {
                var result = this.DataCacheManager.DataObjectDAO.GetCountQueryResultsDoc(query, MaxRowsPerSet, DetermineGetType());
                if (result != null)
                {
                    doCount.AddRange(result);
                }
            }

            // The total is the sum of every count row from every query. For example, counts of 3
            // and 4 from one query and 5 from another give 12.
            int runCount = 0;
            foreach(var dc in doCount)
            {
                runCount += dc.Count;
            }

            return runCount;
        }

        public override List<QueryResult> Run()
        {
            AdditionalResults = false;

            if (this.FirstQuery == null || (this.FirstQuery.AllowNoFilter == false && this.FirstQuery.FilterCriteria.Count == 0))
                return new List<QueryResult>();

            DataObjectGetType gettype = DetermineGetType();

            var resultSet = new List<QueryResult>();

            foreach (var query in Queries)
            {
                // MaxRowsPerSet is passed to each query separately, and the results are appended
                // without removing duplicates, so the combined list can exceed it.
                var result = this.DataCacheManager.DataObjectDAO.GetQueryResultsDoc(query, MaxRowsPerSet, gettype);
                if (result != null)
                {
                    resultSet.AddRange(result);
                }
            }

            return resultSet;
        }

        /// <summary>
        /// Returns UltraLiteAgg as soon as any query uses aggregate columns, or filters or sorts on
        /// an aggregate field. It falls back to UltraLite only when none of them does.
        /// </summary>
        private DataObjectGetType DetermineGetType()
        {
            foreach (var q in Queries)
            {
                if (q.UseAggregateColumns)
                {
                    return DataObjectGetType.UltraLiteAgg;
                }

                foreach (Filter f in q.FilterCriteria)
                {
                    if (f.FilterOn.Guid.IsAggregate())
                    {
                        return DataObjectGetType.UltraLiteAgg;
                    }
                }

                foreach (Sort s in q.SortCriteria)
                {
                    if (s.SortOn.Guid.IsAggregate())
                    {
                        return DataObjectGetType.UltraLiteAgg;
                    }
                }
            }

            return DataObjectGetType.UltraLite;
        }

        public override AbstractQueryRunner NextResults(AbstractQueryRunner _priorQuery, QueryResult _lastRow)
        {
            return null;
        }
    }
}
