/*
 * Declares cache lookups, both spatial searches around a Position within a Distance and
 * Query-driven searches, each returning result lists or counts.
 */
using System;
using System.Collections.Generic;

using NorreRex.Objects;


namespace NorreRex.LocalStorage.Interfaces
{
    public interface ICacheQueryManager
    {
        #region Data Object instances

        /// <summary>
        /// T appears in no parameter, so callers must name it explicitly.
        /// </summary>
        List<QueryResult> GetDataObjectsInSquare<T>(Position position, Distance distance, string[] internalObjectGuids, int maxRows, out bool additionalResults);

        /// <summary>
        /// Item is a type parameter here, not a type, and must also be given explicitly.
        /// </summary>
        int GetCountDataObjectsInSquare<Item>(Position position, Distance distance, string[] internalObjectGuids);
        #endregion

        #region Counting query results in Dictionary

        List<DataObjectCount> GetCountQueryResultsItem(NorreRex.Objects.Query query, int maxRows);
        List<DataObjectCount> GetCountQueryResultsInspection(NorreRex.Objects.Query query, int maxRows);
        #endregion



        #region Query Results in dataobjects

        List<QueryResult> GetQueryResultsItem(NorreRex.Objects.Query query, int maxRows);
        List<QueryResult> GetQueryResultsInspection(NorreRex.Objects.Query query, int maxRows);

        #endregion

    }
}
