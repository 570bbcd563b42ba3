/*
 * Answers a query with one fixed document instead of searching: Run returns a single result
 * carrying that document's Guid, TestRun reports 0, and NextResults returns null, so no further
 * results follow.
 */
using System;
using System.Collections.Generic;
using NorreRex.Objects;

namespace NorreRex.LocalStorage.Query
{
    public class StaticDocQueryRunner : AbstractQueryRunner
    {
        #region constructor
        public StaticDocQueryRunner(Objects.Query _query, Objects.AbstractDocument _doc)
            : base(null, 1, 1)
        {
            Document = _doc;
            Query = _query;
        } 
        #endregion

        
        /// <summary>
        /// Must be non-null by the time Run is called, since Run reads its Guid.
        /// </summary>
        public AbstractDocument Document { get; set; }
        public Objects.Query Query {get; private set;}
        public override int TestRun()
        {
            return 0;
        }

        public override List<QueryResult> Run()
        {
            List<QueryResult> result = new List<QueryResult>();

            // Both identifiers are the document's Guid, so the single row points at the document
            // itself.
            var row = new QueryResult();
            row.Guid = Document.Guid;
            row.InternalObjectGuid = Document.Guid;
            result.Add(row);
            return result;
        }

        public override AbstractQueryRunner NextResults(AbstractQueryRunner _priorQuery, QueryResult _lastRow)
        {
            return null;
        }
    }
}
