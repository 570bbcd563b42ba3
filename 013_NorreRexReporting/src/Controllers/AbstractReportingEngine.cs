/*
 * Persists reporting objects into a per-keyset reporting database and records each attempt in a
 * persist log, so later calls can tell what is in sync. Initialize, reached through the
 * two-argument constructor, builds the ReportManager and the log DAO that every other method
 * shares. Persist unwraps media requests and scans active objects for blob pointers. It logs and
 * size-filters the resulting media requests, then retries the manager's persist and writes a
 * success or error entry. The verification, cache-info and media-request methods only read that
 * log back.
 */
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Database.SQLServer;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.Reporting.DAOs;
using NorreRex.Reporting.Enums;
using NorreRex.Reporting.Helpers;
using NorreRex.Reporting.Managers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace NorreRex.Reporting.Controllers
{
    public abstract class AbstractReportingEngine : IDisposable
    {
        protected ReportManager m_reportManager;

        /// <summary>
        /// Built on the report manager's connection and config and shared by all logging and
        /// lookups; its ForceUpdate flag is reassigned on every GeneratePersistLog call.
        /// </summary>
        private ReportingPersistLogDAO m_logDAO;

        #region Properties
        public Guid KeysetGuid { get; private set; }

        public string DatabaseName
        {
            get
            {
                return m_reportingDBConfig.DBName;
            }
        }

        /// <summary>
        /// Largest BlobPointer.Size for which a media request is returned; read from
        /// MaxReportingMediaRequestSize, default 104857600 (100 × 1024 × 1024).
        /// </summary>
        private int MaxFileSize;
        private int DEFAULT_MAX_FILE_SIZE = 104857600;  // 100MB
        /// <summary>
        /// Number of persist attempts in Persist; zero or less means no attempt is made and the
        /// object is logged as errored.
        /// </summary>
        private int RetryCount;
        private int DEFAULT_RETRY_COUNT = 5;
        /// <summary>
        /// Milliseconds slept after each attempt that throws; the default 5000 is five seconds, so
        /// five throwing attempts sleep 25 seconds in all.
        /// </summary>
        private int RetryDelay;
        private int DEFAULT_RETRY_DELAY = 5000;         // 5sec

        #endregion Properties

        #region Private Members

        private DatabaseConfig m_reportingDBConfig;

        private bool m_bDisposed;
        #endregion

        #region Constructors

        /// <summary>
        /// Leaves config, manager and log DAO null, so DatabaseName and the persist and lookup
        /// methods fail on those null fields.
        /// </summary>
        public AbstractReportingEngine()
        {
        }

        public AbstractReportingEngine(DatabaseConfig _dbConfig, Guid _keysetGuid)
        {
            Initialize(_dbConfig, _keysetGuid);
        }

        #endregion

        /// <summary>
        /// The flag is set before cleanup, so repeated calls do nothing even if the manager's
        /// Dispose throws.
        /// </summary>
        public void Dispose()
        {
            if (!m_bDisposed) //Avoid recalling dispose code.
            {
                m_bDisposed = true;

                //Perform clean up code from Dispose();
                if (m_reportManager != null)
                {
                    m_reportManager.Dispose();
                    m_reportManager = null;
                }
                m_logDAO = null;
            }
        }

        /// <summary>
        /// Order matters: settings are read first, and the database is created if absent before the
        /// manager connects to it. Schema objects are built only when the manager does not report
        /// the keyset as loaded. The log DAO comes last because it reuses the manager's DAO cache
        /// connection and config.
        /// </summary>
        private void Initialize(DatabaseConfig _reportingDBConfig, Guid _keysetGuid)
        {
            MaxFileSize = Config.GetIntegerValue("MaxReportingMediaRequestSize", DEFAULT_MAX_FILE_SIZE);
            RetryCount = Config.GetIntegerValue("RetryCount", DEFAULT_RETRY_COUNT);
            RetryDelay = Config.GetIntegerValue("RetryDelay", DEFAULT_RETRY_DELAY);
            KeysetGuid = _keysetGuid;
            m_reportingDBConfig = _reportingDBConfig;

            VerifyDBExists();

            m_reportManager = new ReportManager(m_reportingDBConfig, KeysetGuid);

            if (!m_reportManager.IsClientLoaded(KeysetGuid))
            {
                m_reportManager.CreateNonDynamicTables();
                m_reportManager.CreateFunctions();
            }

            m_logDAO = new ReportingPersistLogDAO(m_reportManager, m_reportManager.DAOCache.ConnectionManager, m_reportManager.DAOCache.Config, "ReportingPersistLog");
        }

        /// <summary>
        /// Any DBType other than SQLite is treated as SQL Server.
        /// </summary>
        private void VerifyDBExists()
        {
            // The configured database type chooses the connection manager; SQLite creates the file.
            if (m_reportingDBConfig.DBType == (int)DataLayerTypes.SQLite)
            {
                using (NorreRex.Database.SQLite.SQLiteConnectionManager connMngr = new NorreRex.Database.SQLite.SQLiteConnectionManager())
                {
                    connMngr.CheckAndBuildDatabase(m_reportingDBConfig);
                }
                return;
            }
            using (SQLServerConnectionManager connMngr = new SQLServerConnectionManager())
            {
                connMngr.CheckAndBuildReportingDatabase(m_reportingDBConfig);
            }
        }

        /// <summary>
        /// Creates a Log entry marked as errored, with the skipped field designated as skip, for the given object.
        /// </summary>
        /// <param name="_abstractObject"> The object that failed to persist. </param>
        public void PersistError(AbstractObject _abstractObject, bool _skip)
        {
            // Any logging failure is swallowed, so error paths such as Persist's catch blocks
            // never raise a second exception.
            try
            {
                GeneratePersistLog(_abstractObject, errored: true, skip: _skip);
            }
            catch { }
        }

        /// <summary>
        /// Persists an object in reporting, retrying up to the configured number of times. Generates media requests for any
        /// blobs associated with the object that are determined not to be too large. Failures are logged.
        /// </summary>
        /// <param name="_abstractObject"></param>
        /// <returns></returns>
        public List<ReportingMediaRequest> Persist(AbstractObject _abstractObject, out Exception _ex)
        {
            // Thrown outside the try block, so this reaches the caller instead of being logged as
            // a persist error.
            if (_abstractObject is DBBlob)
            {
                throw new InvalidOperationException("Cannot Persist DBBlob directly");
            }

            try
            {
                _ex = null;
                // A media request is persisted as its wrapped DBBlob, while logging below still
                // uses the request so its assigned LogGuid is reused.
                AbstractObject obj     = (_abstractObject is ReportingMediaRequest) ? (_abstractObject as ReportingMediaRequest).DBBlob : _abstractObject;
                // Media-request log entries are written before any persist attempt, so they exist
                // even when every attempt fails; the list itself is returned only on success.
                List<ReportingMediaRequest> outReqs = PruneLargeRequests(ScanForMediaRequests(obj));

                PersistResult result;
                // A non-success result without an exception retries at once with no delay and
                // leaves _ex unchanged, so _ex can still be null after every attempt fails.
                for (int i = 0; i < RetryCount; i++)
                {
                    try
                    {
                        result = m_reportManager.Persist(obj);
                        if (result.HasFlag(PersistResult.Success))
                        {
                            // This log write sits inside the attempt's try, so if it throws, the
                            // attempt counts as failed and the object is persisted again.
                            GeneratePersistLog(_abstractObject, true);
                            return outReqs;
                        }
                    }
                    catch (Exception ex)
                    {
                        _ex = ex; // Save off the latest exception
                        TraceFileHelper.Exception(
                            "Failed to persist object {0}, reason {1}. (Client={2})", 
                            obj.Guid,
                            ex.Message,
                            KeysetGuid);
                        // The sleep also follows the last failed attempt, before the error entry
                        // is written.
                        Thread.Sleep(RetryDelay);
                    }
                }
                // Failed to persist
                PersistError(_abstractObject, false);
                return new List<ReportingMediaRequest>();
            }
            catch (Exception ex)
            {
                // Reached by failures in unwrapping, scanning or pruning; the exception comes back
                // through _ex along with an empty list.
                TraceFileHelper.Exception("Exception while performing AbstractReportingEngine.Persist(). (Client={0})", KeysetGuid);
                TraceFileHelper.Exception(ex);
                PersistError(_abstractObject, false);
                _ex = ex;
                return new List<ReportingMediaRequest>();
            }
        }

        /// <summary>
        /// Reuses the request's LogGuid so the entry matches the one PruneLargeRequests or
        /// GetMediaRequests gave it, and carries the request's retry count.
        /// </summary>
        private ReportingPersistLog CreateLogEntry(ReportingMediaRequest _request)
        {
            DBBlob b = _request.DBBlob;
            return new ReportingPersistLog
            {
                CreatedDateTime = DateTime.UtcNow,
                Guid = _request.LogGuid,
                AbstractObjectGuid = b.Guid,
                RowVersion = b.RowVersion,
                TypeID = BiomeObjectTypeID.DBBlob,
                Skipped = false,
                Processed = false,
                Retries = _request.Retries
            };
        }
        /// <summary>
        /// Delete entries get a fresh Guid, start Processed, and take their type ID from the
        /// deleted object rather than from its runtime type.
        /// </summary>
        private ReportingPersistLog CreateLogEntry(DeletedObject _deletedObject)
        {
            return new ReportingPersistLog
            {
                CreatedDateTime = DateTime.UtcNow,
                Guid = Guid.NewGuid(),
                AbstractObjectGuid = _deletedObject.Guid,
                RowVersion = _deletedObject.RowVersion,
                TypeID = _deletedObject.ObjectTypeID,
                Skipped = false,
                Processed = true,
            };
        }
        /// <summary>
        /// Type ID comes from the runtime type; the Guid is new, so each call adds a separate
        /// entry.
        /// </summary>
        private ReportingPersistLog CreateLogEntry(AbstractObject _abstractObject)
        {
            return new ReportingPersistLog
            {
                CreatedDateTime = DateTime.UtcNow,
                Guid = Guid.NewGuid(),
                AbstractObjectGuid = _abstractObject.Guid,
                RowVersion = _abstractObject.RowVersion,
                TypeID = BiomeTypeHelper.GetBiomeObjectTypeID(_abstractObject.GetType()),
                Skipped = false,
                Processed = false,
            };
        }
        /// <summary>
        /// The passed flags overwrite the ones the CreateLogEntry overloads set.
        /// </summary>
        private void GeneratePersistLog(AbstractObject _abstractObject, bool processed = false, bool errored = false, bool skip = false)
        {
            if (_abstractObject == null)
                return;

            // A deleted object gets this processed entry and then, falling through, a second entry
            // from the AbstractObject overload with the passed flags.
            if (_abstractObject is DeletedObject)
            {
                ReportingPersistLog delLog = CreateLogEntry(_abstractObject as DeletedObject);
                m_logDAO.Persist(delLog);
            }

            ReportingPersistLog log;
            if (_abstractObject is ReportingMediaRequest)
            {
                log = CreateLogEntry(_abstractObject as ReportingMediaRequest);
            }
            else
            {
                log = CreateLogEntry(_abstractObject);
            }
            log.Processed = processed;
            log.Errored = errored;
            log.Skipped = skip;

            // Set on every call because the DAO is shared; only media-request entries, whose Guid
            // was assigned earlier, get ForceUpdate.
            m_logDAO.ForceUpdate = _abstractObject is ReportingMediaRequest;
            m_logDAO.Persist(log);
        }

        /// <summary>
        /// Writes one log entry per request, skipped or not, and stores its Guid in the request so
        /// the later success or error entry reuses it. With the default limit of 104857600, a blob
        /// of size 104857600 is returned, while one of 104857601 is logged as skipped and dropped.
        /// </summary>
        private List<ReportingMediaRequest> PruneLargeRequests(List<ReportingMediaRequest> _requests)
        {
            List<ReportingMediaRequest> outReqs = new List<ReportingMediaRequest>();
            foreach (ReportingMediaRequest req in _requests)
            {
                ReportingPersistLog log = new ReportingPersistLog
                {
                    CreatedDateTime = DateTime.UtcNow,
                    Guid = Guid.NewGuid(),
                    AbstractObjectGuid = req.BlobPointer.FileBlobGuid,
                    RowVersion = req.BlobPointer.RowVersion,
                    TypeID = BiomeObjectTypeID.DBBlob,
                    Skipped = false,
                    Processed = false
                };
                req.LogGuid = log.Guid;

                if (req.BlobPointer.Size <= MaxFileSize)
                {
                    TraceFileHelper.Verbose("Generating MediaRequest for FileBlobGuid {0}, Request Guid {1}", req.BlobPointer.FileBlobGuid, log.Guid);
                    outReqs.Add(req);
                }
                else
                {
                    TraceFileHelper.Verbose("Skipping MediaRequest for FileBlobGuid {0} because size {1} is greater than MaxFileSize {2}",
                        req.BlobPointer.FileBlobGuid,
                        req.BlobPointer.Size,
                        MaxFileSize);
                    log.Skipped = true;
                }

                m_logDAO.Persist(log);
            }
            return outReqs;
        }

        /// <summary>
        /// Inactive objects yield no requests. Documents and document types get their pointers from
        /// DocumentHelper, list values from their BlobPointers values, and every other type gets
        /// none. Only active pointers become requests, each stamped with this engine's KeysetGuid.
        /// </summary>
        private List<ReportingMediaRequest> ScanForMediaRequests(AbstractObject _abstractObject)
        {
            List<ReportingMediaRequest> outReqs = new List<ReportingMediaRequest>();
            if (_abstractObject.Active)
            {
                if (_abstractObject is AbstractDocument)
                {
                    outReqs.AddRange(GenerateRequests(DocumentHelper.GetAllBlobPointers(_abstractObject as AbstractDocument)));
                }
                else if (_abstractObject is AbstractDocumentType)
                {
                    outReqs.AddRange(GenerateRequests(DocumentHelper.GetAllBlobPointers(_abstractObject as AbstractDocumentType)));
                }
                else if (_abstractObject is ListValue)
                {
                    foreach (BlobPointer ptr in (_abstractObject as ListValue).BlobPointers.Values)
                    {
                        if(ptr.Active)
                        {
                            outReqs.Add(new ReportingMediaRequest { BlobPointer = ptr, KeysetGuid = this.KeysetGuid });
                        }

                    }
                }
            }
            return outReqs;
        }

        private List<ReportingMediaRequest> GenerateRequests(List<BlobPointer> _ptrs)
        {
            List<ReportingMediaRequest> outReqs = new List<ReportingMediaRequest>();
            foreach (BlobPointer ptr in _ptrs)
            {
                if (ptr.Active)
                {
                    outReqs.Add(new ReportingMediaRequest { BlobPointer = ptr, KeysetGuid = KeysetGuid });
                }
            }
            return outReqs;
        }

        #region Verification Methods

        /// <summary>
        /// Determines if given object currently exists and has been processed in the reporting DB.
        /// If blobs are checked, only returns true if all blobs are currently in-sync in reporting DB as well.
        /// </summary>
        /// <param name="_object">The object to verify is in reporting DB</param>
        /// <param name="_bCheckBlobs">If true, also checks if associated BlobPointer guids are all in sync in the reporting DB, returns false if blobs are out of sync</param>
        /// <returns></returns>
        public bool IsObjectInReporting(AbstractObject _object, bool _bCheckBlobs, out List<Guid> _missingBlobs)
        {
            bool blobsPresent = true;
            _missingBlobs = new List<Guid>();

            // The main entry must match both Guid and RowVersion, but blob entries are looked up
            // by Guid alone, so any processed entry for a blob counts. Blobs are checked, and
            // _missingBlobs filled, only when the main entry exists and is processed.
            ReportingPersistLog log = m_logDAO.GetByObjectGuidAndRowVer(_object.Guid, _object.RowVersion);
            if (log != null && log.Processed && _bCheckBlobs)
            {
                IEnumerable<BlobPointer> ptrs = null;
                if (_object is AbstractDocument)
                {
                    ptrs = DocumentHelper.GetAllBlobPointers(_object as AbstractDocument);
                }
                else if (_object is AbstractDocumentType)
                {
                    ptrs = DocumentHelper.GetAllBlobPointers(_object as AbstractDocumentType);
                }
                else if (_object is ListValue)
                {
                    ptrs = (_object as ListValue).BlobPointers.Values;
                }

                if (ptrs != null)
                {
                    foreach (BlobPointer p in ptrs)
                    {
                        if (p.Active)
                        {
                            ReportingPersistLog blobLog = m_logDAO.GetByObjectGuid(p.FileBlobGuid);
                            if (blobLog == null || blobLog.Processed == false)
                            {
                                _missingBlobs.Add(p.FileBlobGuid);
                                blobsPresent = false;
                            }
                        }
                    }
                }
            }
            // Without _bCheckBlobs, blobsPresent stays true and the result depends on the main
            // entry alone.
            return (log != null && log.Processed && blobsPresent);
        }

        #endregion

        /// <summary>
        /// Records the highest logged row version per type. Then, for each key of _elasticObjects
        /// that parses as a Guid, records its logged row version, or 0 when no entry exists. Values
        /// are ignored, invalid keys are skipped, and a null dictionary leaves the lookup empty.
        /// </summary>
        public CacheInfo GetCacheInfo(Dictionary<string, string> _elasticObjects)
        {
            CacheInfo info = new CacheInfo();
            List<ReportingPersistLog> logs = m_logDAO.GetMaxRowVersGroupByTypeID();
            foreach (ReportingPersistLog log in logs)
            {
                info.SetLastVersion(log.TypeID, log.RowVersion);
            }
            info.LibraryObjects = new RequestFilterLibraryObject();
            if (_elasticObjects != null)
            {
                foreach (KeyValuePair<string, string> kvp in _elasticObjects)
                {
                    if (GuidHelper.IsValidGuidString(kvp.Key))
                    {
                        Guid guid = new Guid(kvp.Key);
                        ReportingPersistLog log = m_logDAO.GetByObjectGuid(guid);
                        info.LibraryObjects.RowVersionLookup.Add(guid, (ulong)(log != null ? log.RowVersion : 0));
                    }
                }
            }
            return info;
        }

        /// <summary>
        /// Returns null, not an empty list, when no unprocessed DBBlob entries exist. Each request
        /// carries a DBBlob stub of Guid, RowVersion and CreatedDateTime, plus the entry's Guid as
        /// LogGuid so logging it reuses that entry's Guid.
        /// </summary>
        public List<ReportingMediaRequest> GetMediaRequests()
        {
            List<ReportingPersistLog> logs = m_logDAO.GetUnprocessedByTypeID(BiomeObjectTypeID.DBBlob);
            if (logs == null || logs.Count == 0)
            {
                return null;
            }
            return logs.Select(x => new ReportingMediaRequest
            {
                LogGuid = x.Guid,
                DBBlob = new DBBlob { Guid = x.AbstractObjectGuid, RowVersion = x.RowVersion, CreatedDateTime = x.CreatedDateTime },
                Retries = x.Retries
            }).ToList<ReportingMediaRequest>();
        }
    }
}
