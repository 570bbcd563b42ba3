/*
 * Loads a list of recently viewed objects from the data cache and returns them in the same order
 * as the recently viewed list. The constructor and Reset copy the objects' Guids. Run fetches the
 * matching data objects with aggregates, then reorders them with Sort.
 */
using NorreRex.LocalStorage.DAOs;
using NorreRex.LocalStorage.Managers;
using NorreRex.Objects;
using System;
using System.Collections.Generic;
using NorreRex.LocalStorage.DataCache;

namespace NorreRex.LocalStorage.Query
{
    public class RecentQueryRunner : AbstractQueryRunner
    {
        #region Member Variables
        /// <summary>
        /// Holds the Guids in recently viewed order, and this order drives the sort.
        /// </summary>
        private List<Guid> m_RecentlyObjectGuids;
        #endregion Member Variables

        #region Constructors
        /// <summary>
        /// Both row limits equal the list's count, taken at construction, and Reset does not update
        /// them.
        /// </summary>
        public RecentQueryRunner(DataCacheManager _dataCacheManager, List<RecentlyViewedObject> _recentlyViewedObjects)
            : base(_dataCacheManager, _recentlyViewedObjects.Count, _recentlyViewedObjects.Count)
        {
            this.Reset(_recentlyViewedObjects);
        }
        #endregion Constructors

        #region Public Methods
        public void Reset(List<RecentlyViewedObject> _recentlyViewedObjects)
        {
            m_RecentlyObjectGuids = new List<Guid>();
            foreach (RecentlyViewedObject rvo in _recentlyViewedObjects)
            {
                m_RecentlyObjectGuids.Add(rvo.InternalObjectGuid);
            }
        }
        #endregion Public Methods

        #region Overridden Methods
        public override List<QueryResult> Run()
        {
            List<QueryResult> aryRet = new List<QueryResult>();
            List<DataObject> arys = this.DataCacheManager.DataObjectDAO.GetDataObjects(m_RecentlyObjectGuids, DataObjectGetType.UltraLiteAgg);
            if (arys != null)
            {
                foreach (DataObject s in arys)
                {
                    aryRet.Add(new QueryResult(s));
                }
            }
            // The DAO's return order is not relied on. Sort restores the order of the Guid list.
            return Sort(aryRet, m_RecentlyObjectGuids);
        }
        #endregion  Overridden Methods

        /// <summary>
        /// Sorts the _lResults based on the GUIDs in _lRecentGuids.
        /// </summary>
        /// <param name="_lResults">The results to sort.</param>
        /// <param name="_lRecentGuids">The GUIDs that should be referenced to sort the results.</param>
        /// <returns>Sorted list of _lResults.</returns>
        private static List<QueryResult> Sort(List<QueryResult> _lResults, List<Guid> _lRecentGuids)
        {
            // For each Guid, the first result with that InternalObjectGuid is taken. Guids with no
            // loaded object are dropped, and a Guid listed twice adds the same result twice. For
            // example, Guids [B, A, C] with loaded [A, B] give [B, A].
            List<QueryResult> lRet = new List<QueryResult>();
            foreach (Guid g in _lRecentGuids)
            {
                foreach (QueryResult t in _lResults)
                {
                    if ( g == t.InternalObjectGuid)
                    {
                        lRet.Add(t);
                        break;
                    }
                }
            }
            return lRet;
        }

        public override AbstractQueryRunner NextResults(AbstractQueryRunner _priorQuery, QueryResult _lastRow)
        {
            return null;
        }
        /// <summary>
        /// Returns -1, since a count is not computed for this runner.
        /// </summary>
        public override int TestRun()
        {
            return -1;
        }
    }
}
