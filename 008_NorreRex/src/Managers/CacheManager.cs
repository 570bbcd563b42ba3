/*
 * Imports a downloaded report-data archive into the local data cache, and exposes per-type object
 * counts from the cache's data-object DAO. HandleReportDataPulldown loads the archive blob through
 * the BlobManager, splits it into two part files, opens them as a BiomeArchive and decides whether
 * to go ahead. Small archives are granted automatically; larger ones raise OnUILockdownRequest and
 * wait for an answer on the shared CachingStatus. ProcessArchive then walks the entries in order,
 * decrypts each one, rebuilds the object, and persists or deletes it in batched transactions while
 * holding a lock on the caching controller. CancelArchiveProcessing sets a flag that
 * ProcessArchive checks between entries, and each successfully persisted object raises
 * AbstractObjectProcessed.
 */
namespace NorreRex.Managers
{
    using System;
    using System.Data;
    using System.IO;
    using System.Collections.Generic;

    using NorreRex.LocalStorage.DataCache;
    using NorreRex.Controllers;
    using NorreRex.Objects;
    using NorreRex.Objects.Constants;
    using NorreRex.Objects.EventArguments;
    using NorreRex.Helpers;
    using NorreRex.Factories;
    using NorreRex.Exceptions;
    using System.Threading;
    using NorreRex.LocalStorage.LocalStorage;
    using System.Diagnostics;
    using NorreRex.WebServiceAgents;
    using NorreRex.Security;
    using NorreRex.Local.Objects;
    using NorreRex.Local.Enums;
    using NorreRex.Enums;
    using NorreRex.Interfaces;

    public class CacheManager : AbstractDesktopManager
    {
        public delegate void AbstractObjectProcessedHandler(object sender, AbstractObjectProcessedEventArgs e);
        /// <summary>
        /// Static, so handlers receive events from every CacheManager instance. It is raised
        /// through ObjectProcessed while the import transaction is still open.
        /// </summary>
        public static event AbstractObjectProcessedHandler AbstractObjectProcessed;

        public delegate void UILockdownRequest(CachingStatus _statusObject);
        /// <summary>
        /// Raised from CheckUIForLockdown. The waiting loop polls UserPermission on the status
        /// object it passes here, so a handler answers by setting that property.
        /// </summary>
        public static event UILockdownRequest OnUILockdownRequest;


        /// <summary>
        /// Read by ProcessArchive after every entry. ProcessArchive resets it to false at the start
        /// of each run, so a cancel issued before processing begins has no effect.
        /// </summary>
        private bool m_bCancelArchiveProcessing = false;

        BiomeDictionary<AbstractDocumentType> m_docTypeCache;

        internal CacheManager(MobileCoreController _mcc)
            : base(_mcc)
        {
        }
        public List<DataObjectCount> GetItemTypeCount()
        {
            return DataCacheManager.DataObjectDAO.GetCountItemType();
        }

        public DataObjectCount GetSingleItemTypeCount(string _itemTypeName)
        {
            return DataCacheManager.DataObjectDAO.GetSingleItemTypeCount(_itemTypeName);
        }

        public List<DataObjectCount> GetFormCount()
        {
            return DataCacheManager.DataObjectDAO.GetCountForm();
        }
        public List<DataObjectCount> GetInspectionCount()
        {
            return DataCacheManager.DataObjectDAO.GetCountInspection();
        }

        /// <summary>
        /// Returns false when the archive cannot be loaded or processed, or when the user defers.
        /// Returns true when processing finished or the user refused. Along the way the status
        /// object receives the entry count, the caching state and the permission decision.
        /// </summary>
        public bool HandleReportDataPulldown(Guid _fileBlobGuid, CachingStatus _status)
        {
            BlobManager BlobMgr = MobileCoreController.GetInstance().BlobManager;
            string[] files = null;
            BlobPointer archiveBlob = new BlobPointer(MIMETypes.application_biome_25282208);
            archiveBlob.FileBlobGuid = _fileBlobGuid;
            // This check returns before the try block, so the finally cleanup does not run for it;
            // nothing has been loaded at that point.
            if (GuidHelper.IsNullOrEmpty(_fileBlobGuid))
            {
                TraceFileHelper.Exception("Unable to load ReportDataPulldown FAT file. FBG: " + _fileBlobGuid.ToString());
                return false;
            }
            try
            {
                if (!BlobMgr.LoadBlob(archiveBlob, ImageStoreFileType.Original, MediaReferenceType.Path))
                {
                    TraceFileHelper.Exception("Unable to load ReportDataPulldown FAT file FBG: " + _fileBlobGuid.ToString());
                    return false;
                }
                // The loaded file is split into two parts, which become the two arguments of
                // BiomeArchive; both part files are deleted in the finally block.
                files = StreamHelper.SplitArchiveParts(archiveBlob.DrawingMediaReference.FileLocation, true);
                // With the default of 1, only an archive with zero entries is granted without
                // asking. For example, a single entry gives 1 < 1, which is false, so it goes to
                // CheckUIForLockdown.
                int dataSizeLimitBeforeUserConfirmation = Config.GetIntegerValue("MinDataSizeAskUser",1);
                //Open the archive.
                using (BiomeArchive ba = new BiomeArchive(files[0], files[1]))
                {
                    _status.ProcessCount = ba.Count;
                    //If there aren't many transactions, go ahead and grant permission on our own.
                    if (ba.Count < dataSizeLimitBeforeUserConfirmation)
                    {
                        _status.UserPermission = CachingUserPermission.Granted;
                    }
                    else
                    {
                        // Blocks this thread until UserPermission changes or the wait runs out, in
                        // which case permission is granted.
                        CheckUIForLockdown(_status);
                    }
                    //If the user granted permission for us to start, do it!
                    if (_status.UserPermission == CachingUserPermission.Granted)
                    {
                        _status.CachingState = CachingState.ProcessingData;
                        ProcessArchive(ba, _status);

                    }
                    else if (_status.UserPermission == CachingUserPermission.Deferred)
                    {
                        TraceFileHelper.Info("Report pulldown deferred by user choice.");
                        return false;
                    }
                    else  //The user said no.
                    {
                        TraceFileHelper.Info("Report pulldown cancelled by user choice.");
                        return true;
                    }
                }

            }
            catch (Exception ex)
            {
                _status.CachingState = CachingState.Failed;
                TraceFileHelper.Exception("Unable to process ReportDataPulldown archive. FBG: " + _fileBlobGuid.ToString());
                TraceFileHelper.Exception(ex);
                return false;
            }
            finally
            {
                //Clean up the archives.

                archiveBlob.CleanTempFiles();

                // Runs whenever the method leaves the try block, including the returns for
                // deferral and refusal, so the split part files are removed on those paths too.
                if (files != null)
                {
                    if (File.Exists(files[0]))
                        File.Delete(files[0]);
                    if (File.Exists(files[1]))
                        File.Delete(files[1]);
                }

            }


            return true;
        }

        /// <summary>
        /// With no subscriber, permission is granted at once. Otherwise the handler is raised and
        /// UserPermission is polled every 200 ms until it leaves Unknown. With the default
        /// AutoInjectPulldownDelayMinutes of 2, the limit is 2*60*1000 = 120000 ms, which is 600
        /// polls. If the time runs out while the value is still Unknown, permission is granted.
        /// </summary>
        private void CheckUIForLockdown(CachingStatus _statusObject)
        {
            if (OnUILockdownRequest != null)
            {
                OnUILockdownRequest(_statusObject);
                
                //Okay, give the user a few seconds to make up their mind...
                int sleepDuration = 200; //every 200ms.
                int sleepDurationMS = (Config.GetIntegerValue("AutoInjectPulldownDelayMinutes", 2) * 60 * 1000);
                for (int i = 0; i * sleepDuration < sleepDurationMS; i++)
                {
                    if (_statusObject.UserPermission != CachingUserPermission.Unknown)
                    {
                        return;
                    }
                    else
                    {
                        Thread.Sleep(sleepDuration);
                    }
                }
            }

            //If nobody said no, automatically grant.
            _statusObject.UserPermission = CachingUserPermission.Granted;
        }
        public void CancelArchiveProcessing()
        {
            m_bCancelArchiveProcessing = true;
        }

        /// <summary>
        /// Entries are numbered from 1 to _ba.Count. Each persisted entry counts toward a batch of
        /// 100; when that count reaches a multiple of 100, the transaction is committed and
        /// cleared, and the next pass opens a new one. Whatever remains is committed after the
        /// loop, and the finally block marks the status Complete even when an exception escapes.
        /// </summary>
        private void ProcessArchive(BiomeArchive _ba, CachingStatus _status)
        {
            // The caching controller object serves as a Monitor lock for the whole run and is
            // released in the finally block; when it is null, no lock is taken.
            MobileCoreController mcc = MobileCoreController.GetInstance();
            //Lock the cache.
            if (mcc.BiomeCachingController != null)
                Monitor.Enter(mcc.BiomeCachingController);

            CryptoByte CBEncryption = new CryptoByte();
            // Archive rows are decrypted with a key set from the database password in the current
            // credentials.
            CBEncryption.SetStaticEncryption(mcc.ValidationInfo.Credentials.DBPassword);
            IDbConnection cn = null;
            IDbTransaction transaction = null;

            long updateCount = _ba.Count;
            long position = 1;
            _status.ProcessCount = updateCount;
            _status.ProcessPosition = position;
            _status.DataSize = _ba.DataSize;
            // DataPosition is set to the full data size up front and is not advanced per entry.
            _status.DataPosition = _ba.DataSize;

            int increment = 100;
            int updateCountMOD = 0;

            this.m_bCancelArchiveProcessing = false;

            TraceFileHelper.Info("Attempting to process ReportDataPulldown archive with {0} updates.", updateCount);

            //watch the time it takes
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            try
            {
                cn = DataCacheManager.GetDOConnection();
                transaction = DataCacheManager.BeginDOTransaction(cn);
                Stopwatch totalStopWatch = new Stopwatch();
                totalStopWatch.Start();

                do
                {
                    
                    Stopwatch stopWatchUpdate = new Stopwatch();
                    stopWatchUpdate.Start();
                    //Okay, if we don't have a transaction...
                    if (transaction == null)
                    {
                        //Start one!
                        transaction = DataCacheManager.BeginDOTransaction(cn);
                        //Reset our update timer to measure how long it take to commit an update.
                        totalStopWatch.Restart();
                    }
                    AbstractObject curObj = null;

                    byte[] decrypted = null;
                    try
                    {
                        bool persisted = false;
                        // Entry names hold a type id and a Guid separated by '|'. A name that does
                        // not split into exactly two parts is skipped without persisting. A
                        // non-numeric id or a malformed Guid throws into the catch below.
                        string[] fileID = _ba.GetFileName(position).Split('|');
                        if (fileID.Length == 2)
                        {
                            BiomeObjectTypeID objectTypeID = (BiomeObjectTypeID)int.Parse(fileID[0]);
                            Guid? objectGuid = new Guid(fileID[1]);

                            AbstractDocumentType docTypeGroup = null;

                            byte[] dataRow = _ba.GetFile(position);
                            decrypted = CBEncryption.decrypt(dataRow);

                            // The factory rebuilds the object from the decrypted bytes, using the
                            // type id taken from the entry name.
                            curObj = BiomeObjectFactory.GetObject(objectTypeID, decrypted);


                            if (curObj is AbstractDocument)
                            {
                                // Documents have their type group resolved inside the same
                                // transaction and passed to Persist; all other objects pass null.
                                docTypeGroup = GetDocType(transaction, ((AbstractDocument)curObj).TypeGuid);
                            }


                            // A DeletedObject entry removes the cached object with that Guid
                            // instead of storing anything, and it still counts as persisted for
                            // batching.
                            if (curObj is DeletedObject)
                            {
                                DeletedObject delObj = curObj as DeletedObject;
                                DataCacheManager.Delete(transaction, delObj.Guid, false);
                                persisted = true;
                            }
                            else
                            {
                                curObj.IncrementalPerist = true;
                                // A false result is logged rather than thrown. The object then
                                // neither counts toward the batch nor raises
                                // AbstractObjectProcessed.
                                persisted = DataCacheManager.Persist(transaction, objectTypeID, (IQueueSerializable)curObj, objectGuid, docTypeGroup, true);

                                if (!persisted)
                                {
                                    TraceFileHelper.Info("Failed to persist to ReportDataPulldown object {0}. This is probably because this cache already contains the object.", curObj.Guid);
                                }
                                else
                                {
                                    ObjectProcessed(transaction, curObj);
                                }
                            }
                        }
                        
                        if (persisted)
                        {
                            updateCountMOD++;
                        }
                        // Example: after the 100th persisted entry, updateCountMOD is 100, so the
                        // batch commits. The count stays at 100 until the next persisted entry, so
                        // every entry in between that is not persisted also commits the
                        // transaction opened for it.
                        if (updateCountMOD > 0 && updateCountMOD % increment == 0 && transaction != null)
                        {
                            DataCacheManager.CommitDOTransaction(transaction);
                            transaction.Dispose();
                            transaction = null;
                            Thread.Sleep(20); //take a breather
                            TraceFileHelper.Info("Finished ReportDataPulldown Update Transaction in {0}ms", totalStopWatch.ElapsedMilliseconds);
                        }

                        stopWatchUpdate.Stop();
                        TraceFileHelper.Verbose("Finished processing row for ReportDataPullDown in {0}ms", stopWatchUpdate.ElapsedMilliseconds);


                    }
                    catch (Exception ex)
                    {
                        stopWatchUpdate.Stop();
                        totalStopWatch.Stop();
                        if (curObj != null)
                        {
                            TraceFileHelper.Exception("Failed to process an ReportDataPulldown update. Guid = " + curObj.Guid.ToString());
                        }
                        else
                        {
                            TraceFileHelper.Exception("Failed to process an ReportDataPulldown update.");
                        }
                        TraceFileHelper.Exception(ex);
                        // Rolls back the current transaction, including every entry written in it
                        // since the last commit. The continue inside a do-while still runs the
                        // finally block and then re-checks the loop condition, so one bad entry
                        // does not end the run.
                        if (transaction != null)
                        {
                            DataCacheManager.RollbackDOTransaction(transaction);
                        }
                        continue;
                    }
                    finally
                    {
                        // Advanced in finally so that skipped, failed and successful entries all
                        // move the position forward.
                        position++;
                        _status.ProcessPosition = position;
                    }
                }
                while (!m_bCancelArchiveProcessing && position <= updateCount);

                // Commits the last partial batch. When the persisted count is an exact multiple of
                // 100, including zero, this step is skipped, and any open transaction is only
                // disposed in the finally block.
                if (updateCountMOD % increment != 0 && transaction != null)
                {
                    DataCacheManager.CommitDOTransaction(transaction);
                    transaction.Dispose();
                    transaction = null;
                }
            }
            finally
            {
                // Runs even after an exception or a cancellation, so the status is marked Complete
                // in every case and the caching lock is released.
                _status.CachingState = CachingState.Complete;
                _status.WorkCompleted = DateTime.Now;
                stopWatch.Stop();
                TraceFileHelper.Info("Finished processing ReportDataPulldown archive in {0} sec.", stopWatch.ElapsedMilliseconds / 1000);

                // Drops the document type that GetDocType kept for this run.
                MobileCoreController.DocTypeManager.TempCache.Clear();

                if (transaction != null)
                {
                    transaction.Dispose();
                }
                if (cn != null)
                {
                    DataCacheManager.ReleaseDOConnection(cn);
                }
                //Release the cache lock.
                if (mcc.BiomeCachingController != null)
                    Monitor.Exit(mcc.BiomeCachingController);
            }

        }

        /// <summary>
        /// Looks up the type group through DocTypeManager inside the given transaction. A null
        /// result is only logged and returned, so the document is then persisted with a null type
        /// group. A type not yet in TempCache replaces its whole contents, so TempCache keeps only
        /// the most recently added type.
        /// </summary>
        private AbstractDocumentType GetDocType(IDbTransaction _transaction, Guid _docTypeGuid)
        {
            DocTypeManager dtm = MobileCoreController.GetInstance().DocTypeManager;
            AbstractDocumentType docTypeGroup = (AbstractDocumentType)dtm.GetDocTypeGroup(_transaction, _docTypeGuid, true);
            
            //Make sure we're going to persist a valid docType to the object, otherwise this will definitely go poorly.
            if (docTypeGroup == null)
            {
                TraceFileHelper.Warning("Document type ({0}) requested by ReportDataPulldown is null", _docTypeGuid);
            }
            else
            {

                if (!dtm.TempCache.ContainsKey(_docTypeGuid))
                {
                    dtm.TempCache.Clear();
                    dtm.TempCache.Add(docTypeGroup);
                }
            }

            return docTypeGroup;
        }

        /// <summary>
        /// Raises the static event synchronously on the import thread, while the transaction is
        /// still uncommitted.
        /// </summary>
        protected void ObjectProcessed(IDbTransaction _transaction, AbstractObject _abstractObject)
        {
            AbstractObjectProcessedEventArgs eventArgs = new AbstractObjectProcessedEventArgs(_transaction, _abstractObject);
            if (AbstractObjectProcessed != null)
            {
                AbstractObjectProcessed(this, eventArgs);
            }
        }
        /// <summary>
        /// Forwards to OnObjectPersisted, inherited from the base manager.
        /// </summary>
        protected void ObjectCommited(AbstractObject _abstractObject)
        {
            OnObjectPersisted(_abstractObject);
        }
    }
}
