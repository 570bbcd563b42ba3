/*
 * Defines the shared shape of the local-storage query runners: the row limits, a flag for
 * additional results, the data cache they read from, and the Run, TestRun and NextResults
 * operations. Subclasses that import archived results go through HandleAFPResults, which hands
 * ProcessObject to ArchiveHelper. ProcessObject raises a static AbstractObjectProcessed event for
 * each persisted document.
 */
using NorreRex.Objects;
using NorreRex.LocalStorage.Managers;
using System.Collections.Generic;
using System;
using NorreRex.LocalStorage.DataCache;
using NorreRex.Application;
using NorreRex.Helpers;
using System.Data;
using NorreRex.Factories;
using NorreRex.Objects.EventArguments;

namespace NorreRex.LocalStorage.Query
{
    public abstract class AbstractQueryRunner
    {
        public delegate void AbstractObjectProcessedHandler(object sender, AbstractObjectProcessedEventArgs e);
        /// <summary>
        /// The event is static, so a handler subscribed here receives documents processed by every
        /// runner instance.
        /// </summary>
        public static event AbstractObjectProcessedHandler AbstractObjectProcessed;
        
        protected AbstractQueryRunner(DataCacheManager _dataCacheManager, int _maxTotalRows, int _maxRowsPerSet)
        {
            // The per-set limit may not exceed the total. For example, 100 and 50 is accepted,
            // while 50 and 100 throws.
            if(_maxTotalRows < _maxRowsPerSet)
                throw new ArgumentOutOfRangeException("_maxTotalRows", "maxTotalRows less than maxRowsPerSet");

            MaxTotalRows = _maxTotalRows;
            MaxRowsPerSet = _maxRowsPerSet;
            DataCacheManager = _dataCacheManager;
        }

        public int QueryTimeout { get; set; }
        
        public int MaxTotalRows { get; private set; }
        
        public int MaxRowsPerSet { get; private set; }

        public bool AdditionalResults { get; protected set; }

        protected DataCacheManager DataCacheManager { get; set; }

        public abstract List<QueryResult> Run();

        public abstract int TestRun();

        public abstract AbstractQueryRunner NextResults(AbstractQueryRunner _priorQuery, QueryResult _lastRow);

        protected List<QueryResult> HandleAFPResults(ArchiveFilePointer _archivePointer, Dictionary<Guid, string> _docTypeGuids, bool _deleteArchive, bool _bPersist)
        {
            return ArchiveHelper.HandleAFPResults(DataCacheManager, _archivePointer, _docTypeGuids, _deleteArchive, _bPersist, ProcessObject);
        }

        /// <summary>
        /// Reports true only when at least one handler was subscribed and has been invoked.
        /// </summary>
        private bool ProcessObject(IDbTransaction _transaction, AbstractDocument _document)
        {
            if (AbstractObjectProcessed != null)
            {
                AbstractObjectProcessed(this, new AbstractObjectProcessedEventArgs(_transaction, _document));
                return true;
            }

            return false;
        }
    }
}
