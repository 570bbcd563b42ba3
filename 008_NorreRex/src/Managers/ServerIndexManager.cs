/*
 * Runs a server-side indexed lookup. It builds a named query from the scan values and the lookup
 * document and question type GUIDs, and sends it through the communication agent when a connection
 * is up. The returned archive file is unpacked into query results, which are sorted by the order
 * of the scans. Null comes back when offline, when no archive is returned, or when any step
 * throws; a thrown exception is logged.
 */
namespace NorreRex.Managers
{
    using System;
    using System.Collections.Generic;
    using NorreRex.Controllers;
    using NorreRex.Helpers;
    using NorreRex.Objects;

    /// <summary>
    /// Manages server index operations and calls. Mostly Query Stuff.
    /// </summary>
    public class ServerIndexManager : AbstractDesktopManager
    {
        internal ServerIndexManager(MobileCoreController _mcc)
            : base(_mcc)
        {
        }

        public List<NorreRex.QueryResult> GetServerIndexedPropertyLookup(
            string[] _scans,
            Guid _lookupDocTypeGuid,
            Guid _lookupQuestionTypeGuid
            )
        {
            try
            {
                ServerIndexQuery siq = new ServerIndexQuery();

                siq.Name = "GetServerIndexedQueryResult";
                siq.Query = ServerIndexQueryHelper.GetSlapQuery(
                    _scans,
                    _lookupDocTypeGuid,
                    _lookupQuestionTypeGuid
                    );

                // When there is no connection, nothing is sent and control falls through to the
                // null return.
                if (MobileCoreController.Connection.isConnected)
                {
                    ArchiveFilePointer afp = MobileCoreController.AppCommAgent.GetServerIndexQueryResults(siq);
                    if (afp != null)
                    {
                        TraceFileHelper.Verbose("Processing ServerIndexQuery results {0}", afp.FatFilePath);

                        List<NorreRex.QueryResult> results = ArchiveHelper.HandleAFPResults(
                            this.DataCacheManager,
                            afp,
                            MobileCoreController.MemoryCachedObjects.DocTypeGuids, true, true, null
                            );


                        //Sort them in the order of the lookups
                        QueryResult.Comparer qrc = new QueryResult.Comparer();
                        // The comparer gets its own list copied from the scans plus the question
                        // type GUID, and uses them to order the results.
                        qrc.LookupOrder = new List<string>(_scans);
                        qrc.QuestionTypeGuid = _lookupQuestionTypeGuid;

                        results.Sort(qrc);

                        return results;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception("Failed to perform GetIndexedDocuments.");
                TraceFileHelper.Exception(ex);
            }

            // Offline, missing-archive and exception cases all end here, so callers cannot tell
            // them apart.
            return null;
        }
    }
}
