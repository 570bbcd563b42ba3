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
    /// Runs a document-identifier search on the server and falls back to the local search in the
    /// base class when offline or when the server call throws.
    /// </summary>
    public class DocIdentifierServerIndexQueryRunner : DocIdentifierQueryRunner, IServerIndexQueryRunner
    {

        private AppCommAgent m_agent;
        private Dictionary<Guid, string> m_docTypeGuids;

        /// <summary>
        /// Instantiate DocIdentifierServerIndexQueryRunner
        /// </summary>
        /// <param name="_dataCacheManager"></param>
        /// <param name="_agent"></param>
        /// <param name="_docTypeGuids"></param>
        /// <param name="_id"></param>
        /// <param name="_type"></param>
        /// <param name="_maxRows"></param>
        /// <param name="_bExact"></param>
        public DocIdentifierServerIndexQueryRunner(DataCacheManager _dataCacheManager, AppCommAgent _agent, Dictionary<Guid, string> _docTypeGuids, string _id, string _type, Int32 _maxRows, bool _bExact)
            : base(_dataCacheManager, _id, _type, _maxRows, _bExact)
        {
            m_agent = _agent;
            m_docTypeGuids = _docTypeGuids;
            
            // Identifier and ObjectType are assigned again after the base constructor; InternalRun
            // returns an empty list if either is null.
            this.Identifier = _id;
            this.ObjectType = _type;
        }

        /// <summary>
        /// Instantiate DocIdentifierQueryRunner with other options
        /// </summary>
        /// <param name="_dataCacheManager"></param>
        /// <param name="_agent"></param>
        /// <param name="_docTypeGuids"></param>
        /// <param name="_query">Query object definition</param>
        /// <param name="_id">Search expression for bon PIN or bon URL</param>
        /// <param name="_type">Object type</param>
        /// <param name="_maxRows">Maximum rows to return in total</param>
        /// <param name="_bExact">Exact spelling should be used to match</param>
        public DocIdentifierServerIndexQueryRunner(DataCacheManager _dataCacheManager, AppCommAgent _agent, Dictionary<Guid, string> _docTypeGuids, Objects.Query _query, string _id, string _type, Int32 _maxRows, bool _bExact)
            : base(_dataCacheManager, _query, _id, _type, _maxRows, _bExact)
        {
            m_agent = _agent;
            m_docTypeGuids = _docTypeGuids;
            this.Query = _query;

            this.Identifier = _id;
            this.ObjectType = _type;
        }

        /// <summary>
        /// Test Run to get a count of matching items
        /// </summary>
        public override int TestRun()
        {
            // Always returns zero here; no count is requested from the server for identifier
            // searches.
            return 0;
        }

        /// <summary>
        /// Execute run at the server
        /// </summary>
        /// <returns>List of query results</returns>
        public override List<QueryResult> Run(bool _bLite)
        {
            try
            {
                return this.InternalRun(_bLite);
            }
            catch (Exception _e)
            {
                TraceFileHelper.Exception(_e);
                // Any exception from the server path is logged and the query is answered from the
                // local cache instead, so callers still get results.
                return base.Run(_bLite);
            }
        }

        /// <summary>
        /// Execute run at the server
        /// </summary>
        /// <returns>List of query results</returns>
        protected List<QueryResult> InternalRun(bool _bLite)
        {
            if (!MobileCoreController.GetInstance().Connection.isConnected)
            {   // query locally if not connected to server
                return base.Run(_bLite);
            }

            // Cleared before each server run; server results are taken as the complete set.
            this.AdditionalResults = false;
            if (Identifier == null || ObjectType == null)
            {
                return new List<QueryResult>();
            }

            ServerIndexQuery siq = new ServerIndexQuery();
            List<QueryResult> results = new List<QueryResult>();
            siq.ReturnAbstractObjects = !_bLite;
            if (this.Query != null && !string.IsNullOrEmpty(this.Query.Name))
            {
                siq.Name = this.Query.Name;
            }
            else
            {
                // The fixed name is used only when no query, or a query with an empty name, was
                // supplied.
                siq.Name = "Generic DocIdentifierServerIndexQueryRunner";
            }
                

            Guid? objectTypeGuid = null;
            if(this.Query != null && this.Query.ObjectTypeGuids.Count > 0)
            {
                // Only the first object type is sent to the server; other types are filtered on
                // the client below.
                objectTypeGuid = this.Query.ObjectTypeGuids[0];
            }
            siq.Query = ServerIndexQueryHelper.GetDocIdentifierQuery(this.Identifier, this.m_bExact, objectTypeGuid, MaxRowsPerSet);
            ArchiveFilePointer afp = m_agent.GetServerIndexQueryResults(siq);
            if (afp != null)
            {
                TraceFileHelper.Verbose("Processing ServerIndexQuery results {0}", afp.FatFilePath);
                results = HandleAFPResults(afp, m_docTypeGuids, true, true);
            }

            // Documents come back only when abstract objects were requested, that is when _bLite
            // is false.
            if(siq.ReturnAbstractObjects)
            {
                foreach (QueryResult qr in results)
                {
                    if (qr.InternalDocument != null )
                    {
                        // check if it meets the object type criteria (the query doesn't restrict doc identifier queries because there's no property to query)
                        if (this.Query == null || this.Query.ObjectTypeGuids == null || this.Query.ObjectTypeGuids.Contains(qr.InternalDocument.TypeGuid))
                        {
                            // Each matching document is persisted to the local cache incrementally
                            // under its parent, then detached so the result list no longer holds
                            // the full document.
                            qr.InternalDocument.IncrementalPerist = true;
                            this.DataCacheManager.Persist(null,
                                NorreRex.Objects.Constants.BiomeObjectTypeID.QueryResult, 
                                qr, 
                                qr.InternalDocument.ParentObjectGuid, 
                                null);
                            // Documents whose type is not in the query's list are left attached
                            // and are not persisted.
                            qr.InternalDocument = null;
                        }
                    }
                }
            }

            return results;
        }
    }
}
