using System;
using System.Collections.Generic;
using System.Linq;
using NorreRex.Enums;
using NorreRex.Factories;
using NorreRex.LocalStorage.DAOs;
using NorreRex.LocalStorage.Managers;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.LocalStorage.Query;
using NorreRex.QueryFramework;

namespace NorreRex.Query
{
    /// <summary>
    /// Provides a query for objects that were last modified after/before a given date
    /// </summary>
    public class LastModifiedDateQueryRunner : AbstractQueryRunner
    {
        /// <summary>
        /// Lists objects ordered by last modified date, read from the local cache in pages.
        /// </summary>
        public LastModifiedDateQueryRunner(DataCacheManager _dataCacheManager, string _itemTypeName, DateTime _startDate, SortOrder _sortOrder, int _maxTotalRows, int _maxPerSet)
            : base(_dataCacheManager, _maxTotalRows, _maxPerSet)
        {
            this.StartDate = _startDate;
            this.SortOrder = _sortOrder;
            this.ItemTypeName = _itemTypeName;
        }


        public string ItemTypeName { get; private set; }
        /// <summary>
        /// Starting point to search from
        /// </summary>
        public DateTime StartDate { get; private set; }


        /// <summary>
        /// Enum used to determine if the items sort by ascending or descending order by last modified date
        /// </summary>
        public SortOrder SortOrder { get; private set; }

        /// <summary>
        /// Execute run for current values 
        /// </summary>
        /// <returns>list of query results</returns>
        public override List<QueryResult> Run()
        {
            Objects.Query query = new Objects.Query();
            // Guid.Empty is added as the only object type for the query.
            query.ObjectTypeGuids.Add(Guid.Empty);
            // =================================
            // Add sort criteria for last modified date
            // =================================
            Sort sortDate = new Sort()
                            {
                                SortOrder = this.SortOrder,
                                SequenceNumber = 0,
                                SortOn = StaticQuestionTypeHelper.GetInstance(GuidConstants.DOC_SP_LAST_MODIFIED_DATE_TIME)
                            };

            query.SortCriteria.Add(sortDate);
                            
            // Only MaxRowsPerSet rows come back per call; StartDate and ItemTypeName are not
            // applied to this query.
            return DataCacheManager.DataObjectDAO.GetQueryResultsDoc(query, MaxRowsPerSet, DataObjectGetType.ImageIds);     

        }

        /// <summary>
        /// get all the next set items starting at the given lastRow
        /// </summary>
        /// <param name="_lastRow"></param>
        /// <returns></returns>
        public override AbstractQueryRunner NextResults(AbstractQueryRunner _priorQuery, QueryResult _lastRow)
        {
            if (_lastRow == null) { return null; }
            // Only an exact LastModifiedDateQueryRunner can be continued; a subclass returns null.
            if (_priorQuery.GetType() != typeof(LastModifiedDateQueryRunner)) { return null; }

            LastModifiedDateQueryRunner oldQuery = (LastModifiedDateQueryRunner)_priorQuery;

            // The next page starts at the last row's timestamp and carries over the previous sort
            // order and limits.
            return new LastModifiedDateQueryRunner(this.DataCacheManager, oldQuery.ItemTypeName, _lastRow.DateTimeStamp, oldQuery.SortOrder, oldQuery.MaxTotalRows, oldQuery.MaxRowsPerSet);
        }

        public override int TestRun()
        {

            // Returns -1 because no count is available.
            return -1;
        }
    }
}
