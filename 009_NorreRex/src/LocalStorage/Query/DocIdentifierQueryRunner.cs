/*
 * Looks up cached data objects through their document identifiers, matching on an identifier value
 * and type, either exactly or not depending on the flag. Run(bool) picks a full or a lite DAO
 * lookup and returns one result per distinct data object. Paging and test counts are not
 * supported.
 */
using NorreRex.LocalStorage.DAOs;
using NorreRex.LocalStorage.DataCache;
using NorreRex.LocalStorage.Managers;
using NorreRex.Objects;
using System;
using System.Collections.Generic;

namespace NorreRex.LocalStorage.Query
{
    public class DocIdentifierQueryRunner : AbstractQueryRunner
    {
        /// <summary>
        /// Passed straight to the DAO lookup to choose exact or non-exact matching.
        /// </summary>
        protected bool m_bExact = true;

        /// <summary>
        /// Both limits receive _maxRows, so the base range check can never fail.
        /// </summary>
        public DocIdentifierQueryRunner(DataCacheManager _dataCacheManager, string _id, string _type, int _maxRows, bool _bExact)
            : base(_dataCacheManager, _maxRows, _maxRows)
        {
            m_bExact = _bExact;
            this.Identifier = _id;
            this.ObjectType = _type;
        }

        public DocIdentifierQueryRunner(DataCacheManager _dataCacheManager, NorreRex.Objects.Query _query, string _id, string _type, int _maxRows, bool _bExact)
            : base(_dataCacheManager, _maxRows, _maxRows)
        {
            this.Query = _query;
            m_bExact = _bExact;

            this.Identifier = _id;
            this.ObjectType = _type;
        }

        public NorreRex.Objects.Query Query { get; protected set; }
        public string Identifier { get; protected set; }
        public string ObjectType { get; protected set; }

        public override int TestRun()
        {
            return 0;
        }

        public virtual List<QueryResult> Run(bool _bLite)
        {
            AdditionalResults = false;

            // A missing identifier or type yields an empty list without touching the DAO.
            if (this.Identifier == null || this.ObjectType == null)
                return new List<QueryResult>();

            DocumentIdentifierDAO didDAO = DataCacheManager.DocIDDAO;
            List<QueryResult> resultList = new List<QueryResult>();
            List<DocumentIdentifier> results;
            if (_bLite)
                results = didDAO.GetByTypeAndValueLite(this.ObjectType, this.Identifier, m_bExact);
            else
                results = didDAO.GetByTypeAndValue(this.ObjectType, this.Identifier, m_bExact);


            // Several identifiers can point at the same data object. Only the first identifier
            // seen for each object is kept, in DAO order. Contains scans the list, so the cost
            // grows with the square of the result count.
            List<Guid> resguids = new List<Guid>();
            foreach (DocumentIdentifier di in results)
            {
                if (!resguids.Contains(di.DataObjectGuid))
                {
                    resguids.Add(di.DataObjectGuid);
                    if (!_bLite)
                    {
                        resultList.Add(di.Result);
                    }
                    else
                    {
                        // Lite results carry only the object Guid, set both as the Guid and as the
                        // InternalObjectGuid.
                        QueryResult qr = new QueryResult();
                        qr.Guid = di.DataObjectGuid;
                        qr.InternalObjectGuid = di.DataObjectGuid;
                        resultList.Add(qr);
                    }
                }
            }
            return resultList;
        }

        public override List<QueryResult> Run()
        {
            return Run(false);
        }

        public override AbstractQueryRunner NextResults(AbstractQueryRunner _priorQuery, QueryResult _lastRow)
        {
            return null;
        }
    }
}
