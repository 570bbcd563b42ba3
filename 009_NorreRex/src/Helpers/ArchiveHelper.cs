/*
 * Reads entries back out of an archive made of a fat file and a data file, and can write them into
 * the local data cache. GetArchiveFile turns one entry into an ArchiveFile by parsing its name and
 * decrypting its bytes. GetQueryResult deserializes one entry into a QueryResult. HandleAFPResults
 * walks the entries from position 1 up to the archive's Count inside one data-object transaction,
 * persists selected documents and runs a callback on each, commits only after the last entry, and
 * deletes the archive files afterwards if asked.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using NorreRex.LocalStorage.LocalStorage;
using NorreRex.Objects;
using NorreRex.Security;
using NorreRex.LocalStorage.Managers;
using NorreRex.LocalStorage.DAOs;
using NorreRex.Objects.Constants;
using NorreRex.Interfaces;


namespace NorreRex.Helpers
{
    public static class ArchiveHelper
    {
        public static ArchiveFile GetArchiveFile(long filePosition, CryptoByte _cryptoByte, BiomeArchive _archive)
        {
            ArchiveFile af = new ArchiveFile();
            af.Filename = _archive.GetFileName(filePosition);

            // The entry name must hold exactly two '|'-separated parts: an integer type id, then
            // the parent Guid. Any other count returns null, while a non-numeric id or a malformed
            // Guid throws from the parse calls.
            string[] tmp = af.Filename.Split('|');
            if (tmp.Length != 2)
                return null;
            af.TypeID = (BiomeObjectTypeID)Int32.Parse(tmp[0]);
            af.ParentGuid = new Guid(tmp[1]);

            byte[] _data = _archive.GetFile(filePosition);

            if (_data == null)
                throw new InvalidOperationException(string.Format("No data found for filename {0} inside archive", af.Filename));

            // With no CryptoByte the stored bytes are returned exactly as read.
            if (_cryptoByte != null)
            {
                af.Data = _cryptoByte.decrypt(_data);
            }
            else
                af.Data = _data;

            return af;
        }

        public static QueryResult GetQueryResult(long _filePosition, BiomeArchive _archive)
        {
            byte[] _data = _archive.GetFile(_filePosition);
            if (_data == null)
                throw new InvalidOperationException(string.Format("No data found for file position {0} inside archive", _filePosition));

            return QueuedObject.GetObject<QueryResult>(QueuedObject.DeserializeFromBytes(_data, true));
        }

        /// <summary>
        /// Every entry becomes a result. A document is persisted only when _bPersist is set, the
        /// entry carries a document, and its object-type Guid is a key of _docTypeGuids. The
        /// dictionary's string values are not read here.
        /// </summary>
        public static List<QueryResult> HandleAFPResults(DataCacheManager _dcm, ArchiveFilePointer _archivePointer, Dictionary<Guid, string> _docTypeGuids, bool _deleteArchive, bool _bPersist, Func<IDbTransaction, AbstractDocument, bool> _postPersistOperation)
        {
            List<QueryResult> resultSet = new List<QueryResult>();
            using (BiomeArchive archive = new BiomeArchive(_archivePointer.FatFilePath, _archivePointer.DataFilePath, true))
            {
                Stopwatch overAllTimeWatch = new Stopwatch();

                // Archive positions are 1-based, so the loop reads from 1 through archive.Count.
                long filePosition = 1;
                IDbTransaction dt = null;
                IDbConnection cn = null;
                try
                {
                    if (_bPersist)
                    {
                        cn = _dcm.GetDOConnection();
                        dt = _dcm.BeginDOTransaction(cn);
                    }

                    do
                    {
                        QueryResult qr = ArchiveHelper.GetQueryResult(filePosition++, archive);
                        if (_bPersist)
                        {
                            if (qr.InternalDocument != null)
                            {
                                if (qr.InternalObjectTypeGuid.HasValue)
                                {
                                    if (_docTypeGuids.ContainsKey(qr.InternalObjectTypeGuid.Value))
                                    {
                                        overAllTimeWatch.Restart();
                                        qr.IncrementalPerist = true;
                                        qr.InternalDocument.IncrementalPerist = true;
                                        string watchPersist = "Archive Helper Persist";
                                                                        
                                        TraceFileHelper.DebugStartWatch(watchPersist);

                                        // Persisting goes through the shared transaction, so
                                        // nothing is visible until the commit after the loop.
                                        bool insertedOrUpdated = _dcm.Persist(dt, BiomeObjectTypeID.QueryResult, qr, qr.InternalDocument.ParentObjectGuid, null);

                                        TraceFileHelper.DebugStopWatch(watchPersist);
                                       
                                        // When Persist reports no insert or update, the stored
                                        // copy is reloaded in the same transaction and replaces
                                        // qr, flagged as a remote result. If the reload finds
                                        // nothing, the archived result is kept.
                                        if (!insertedOrUpdated)
                                        {
                                            DataObject response = _dcm.GetDataObject(dt, qr.InternalObjectGuid, DataObjectGetType.UltraLiteAgg);
                                            if (response != null)
                                            {
                                                qr = new QueryResult(response);
                                                qr.RemoteResult = true;
                                            }
                                        }

                                        // The callback receives the document of whichever qr is
                                        // current after the reload step. Its bool result is
                                        // ignored.
                                        if (_postPersistOperation != null)
                                        {
                                            if (qr.InternalDocument != null)
                                            {
                                                string watchPost = "Archive Helper PostProcess";
                                                
                                                TraceFileHelper.DebugStartWatch(watchPost);

                                                _postPersistOperation(dt, qr.InternalDocument);

                                                TraceFileHelper.DebugStopWatch(watchPost);
                                            }
                                        }

                                        overAllTimeWatch.Stop();
                                        TraceFileHelper.Verbose("Saving Query result {0} of {1} took {2} ms", filePosition, archive.Count, overAllTimeWatch.ElapsedMilliseconds);
                                    }
                                }
                            }
                        }
                        // The document is cleared before the result is added, so callers get
                        // results without their documents.
                        qr.InternalDocument = null;
                        resultSet.Add(qr);

                    } while (filePosition <= archive.Count);

                    if (_bPersist)
                    {
                        _dcm.CommitDOTransaction(dt);
                        // Nulling dt after the commit keeps the finally block from rolling back
                        // work that has already been committed.
                        dt.Dispose();
                        dt = null;
                    }
                }
                finally
                {
                    // dt is still set here only if an exception escaped the loop, so the whole
                    // batch is rolled back.
                    if (dt != null)
                    {
                        _dcm.RollbackDOTransaction(dt);
                        dt.Dispose();
                    }
                    if (cn != null)
                    {
                        _dcm.ReleaseDOConnection(cn);
                    }
                }
            }
            
            // This runs only after the using block has closed the archive and no exception was
            // thrown, so a failed import leaves both files on disk.
            if (_deleteArchive)
            {
                File.Delete(_archivePointer.FatFilePath);
                File.Delete(_archivePointer.DataFilePath);
            }

            return resultSet;
        }
    }
}
