using System.Collections.Generic;
using System;
using NorreRex.LocalStorage.Managers;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.Helpers;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.RestAgents;
using NorreRex.QueryFramework;
using NorreRex.Security;

namespace NorreRex.LocalStorage.Query
{
    /// <summary>
    /// Runs a proximity search on the server, falling back to the local proximity search when
    /// offline or on an exception.
    /// </summary>
    public class ProximityServerIndexQueryRunner : ProximityQueryRunner, IServerIndexQueryRunner
    {
        protected AppCommAgent m_agent;
        private Dictionary<Guid, string> m_docTypeGuids;
        /// <summary>
        /// Construct a query runner for a proximity search against all types
        /// </summary>
        /// <param name="_dataCacheManager">Data store containing the objects</param>
        /// <param name="_agent">Server Communcation agent</param>
        /// <param name="_docTypeGuids">Document types used when handling the results</param>
        /// <param name="_center">Center of the Proximity Search</param>
        /// <param name="_maxRadius">Maximum search radius</param>
        /// <param name="_aryObjectTypeGuids">Object types to search for</param>
        /// <param name="_maxTotalRows">Limit on total resutls</param>
        /// <param name="_maxRowsPerSet">Max rows to query per set</param>
        public ProximityServerIndexQueryRunner(DataCacheManager _dataCacheManager, AppCommAgent _agent, Dictionary<Guid, string> _docTypeGuids, Position _center, Distance _maxRadius, String[] _aryObjectTypeGuids, 
            Int32 _maxTotalRows, Int32 _maxRowsPerSet)
            : base(_dataCacheManager, _center, _maxRadius, _aryObjectTypeGuids, _maxTotalRows, _maxRowsPerSet)
        {
            m_agent = _agent;
            m_docTypeGuids = _docTypeGuids;
        }

        /// <summary>
        /// Test Run to get a count of matching items
        /// </summary>
        public long TestRun()
        {
            this.AdditionalResults = false;
            // With no object types there is nothing to search, so the count is zero and the server
            // is not contacted.
            if (InternalObjectGuids == null || InternalObjectGuids.Length == 0)
            {
                return 0;
            }

            ServerIndexQuery siq = new ServerIndexQuery()
            {
                Name = "Generic ProximityServerIndexQueryRunner",
                Query = ServerIndexQueryHelper.GetProximityQuery(InternalObjectGuids, Center, MaxRadius, MaxTotalRows),
                ReturnAbstractObjects = true,
                MaxResults = MaxTotalRows
            };

            TraceFileHelper.Verbose("Running ServerIndexQuery \r\n{0}", siq.Query);
            return m_agent.TestServerIndexQuery(siq);
        }

        /// <summary>
        /// Execute run at the server
        /// </summary>
        /// <returns>List of query results</returns>
        public override List<QueryResult> Run()
        {
            try
            {
                return this.InternalRun();
            }
            catch (Exception _e)
            {
                TraceFileHelper.Exception(_e);
                // On any exception the local cache is searched instead, after the exception has
                // been logged.
                return base.Run();
            }
        }

        /// <summary>
        /// Execute run at the server
        /// </summary>
        /// <returns>List of query results</returns>
        protected List<QueryResult> InternalRun()
        {
            if (!MobileCoreController.GetInstance().Connection.isConnected)
            {   // query locally if not connected to server
                return base.Run();
            }

            this.AdditionalResults = false;
            // Unlike TestRun, this does not check for empty object types before building the
            // query.
            ServerIndexQuery siq = new ServerIndexQuery()
            {
                Name = "Generic ProximityServerIndexQueryRunner",
                Query = ServerIndexQueryHelper.GetProximityQuery(InternalObjectGuids, Center, MaxRadius, MaxTotalRows),
                ReturnAbstractObjects = true,
                MaxResults = MaxTotalRows
            };

            TraceFileHelper.Verbose("Running ServerIndexQuery \r\n{0}", siq.Query); 
            // Stays null if the server returns no archive, so callers must handle a null result as
            // well as an empty list.
            List<QueryResult> results = null;
            ArchiveFilePointer afp = m_agent.GetServerIndexQueryResults(siq);
            if (afp != null)
            {
                TraceFileHelper.Verbose("Processing ServerIndexQuery results {0}", afp.FatFilePath);
                results = HandleAFPResults(afp, m_docTypeGuids, true, true);
                if (results != null && results.Count > 0)
                {
                    TraceFileHelper.Verbose("ServerIndexQuery returned {0} results", results.Count); 

                    foreach (QueryResult qr in results)
                    {
                        // Distance is filled in only for results that have both latitude and
                        // longitude; others keep their existing Distance value.
                        if (qr.Latitude != null)
                        {
                            if (qr.Longitude != null)
                            {
                                double dLat = (double)qr.Latitude.Value;
                                double dLong = (double)qr.Longitude.Value;
                                Position pos = new Position(dLat, dLong);
                                // Distance is measured from the search center, which lets callers
                                // sort or filter by how close each result is.
                                qr.Distance = GPSHelper.GetDistance(this.Center, pos);
                            }
                        }
                    }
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

            return results;
        }
    }
}
