/*
 * Finds cached Item data objects around a center position within a maximum radius, limited to the
 * given object-type Guid strings. Run returns up to MaxTotalRows results and records whether the
 * DAO reported more. TestRun asks the DAO for a count of matches. Paging through NextResults is
 * not supported.
 */
using NorreRex.LocalStorage.DAOs;
using NorreRex.LocalStorage.Managers;
using NorreRex.Objects;
using System.Collections.Generic;
using NorreRex.LocalStorage.DataCache;

namespace NorreRex.LocalStorage.Query
{
    public class ProximityQueryRunner : AbstractQueryRunner
    {
        public ProximityQueryRunner(DataCacheManager _dataCacheManager, Position _center, Distance _maxRadius, string[] _aryObjectTypeGuids, int _maxTotalRows, int _maxRowsPerSet)
            : base(_dataCacheManager, _maxTotalRows, _maxRowsPerSet)
        {
            this.Center = _center;
            this.MaxRadius = _maxRadius;
            this.InternalObjectGuids = _aryObjectTypeGuids;
        }

        public Position Center { get; private set; }

        public Distance MaxRadius { get; private set; }

        public string[] InternalObjectGuids { get; private set; }

        public override List<QueryResult> Run()
        {
            bool bAdditional;
            // The DAO caps the rows at MaxTotalRows rather than MaxRowsPerSet and reports through
            // bAdditional whether more matches existed.
            List<QueryResult> aryResult = DataCacheManager.DataObjectDAO.GetDataObjectsInSquare<Item>(this.Center, this.MaxRadius,
                                                                                        this.InternalObjectGuids, this.MaxTotalRows, out bAdditional, DataObjectGetType.UltraLiteAgg);
            AdditionalResults = bAdditional;
            return aryResult;
        }

        public override int TestRun()
        {
            // The count query takes no row limit, so it can exceed MaxTotalRows.
            return DataCacheManager.DataObjectDAO.GetCountDataObjectsInSquare<Item>(this.Center, this.MaxRadius,
                                                                       this.InternalObjectGuids);
        }

        public override AbstractQueryRunner NextResults(AbstractQueryRunner _priorQuery, QueryResult _lastRow)
        {
            return null;
        }
    }
}
