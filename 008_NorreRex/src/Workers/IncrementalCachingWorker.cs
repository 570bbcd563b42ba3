/*
 * Applies incremental updates on top of an existing cache. Each pass downloads a GUID-named index
 * and data pair of changes newer than the last cache version, opens them as an archive and applies
 * each entry in its own database transaction. An entry is decrypted, turned into an object, and
 * then deleted or persisted. Entries that keep failing are appended to a fixed retry pair in
 * DBPath, which RetryFailures processes before each pass. Passes repeat while the server keeps
 * naming a newer version, and the last HTTP status decides whether a run ends as a credential
 * failure, a cache too old, or nothing to do.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using NorreRex.Controllers;
using NorreRex.Database;
using NorreRex.Helpers;
using NorreRex.Local.Enums;
using NorreRex.Local.Objects;
using NorreRex.LocalStorage.Managers;
using NorreRex.Objects;
using NorreRex.RestAgents;
using NorreRex.Security;
using NorreRex.Factories;
using System.Data.Common;

namespace NorreRex.Workers
{
    public class IncrementalCachingWorker : AbstractCachingWorker, IDisposable
    {
        #region Delegates

        /// <summary>
        /// Optional document-type lookup; when it is unset, InternalGetDocType gives Persist a null
        /// type.
        /// </summary>
        public GetDocTypeHandler GetDocType;

        #endregion

        #region instance variables

        /// <summary>
        /// Supplies connections and transactions and carries out the deletes and persists for each
        /// entry.
        /// </summary>
        private DataCacheManager m_DataCacheManger;

        private string m_IndexFile;
        /// <summary>
        /// These retry archive names are fixed within DBPath. Failed entries are appended to this
        /// pair, and RetryFailures processes it before new downloads.
        /// </summary>
        private const string m_retryDataFile = "retry.medata";
        private const string m_retryIndexFile = "retry.meidx";
        /// <summary>
        /// Shared by all instances; RetryFailures processes the retry pair only while this is true.
        /// </summary>
        private static bool m_bRetry = true;

        #endregion

        #region constructor
        /// <summary>
        /// _lastCacheVer must not be null, because every request reads its CacheVersion. The data
        /// layer type comes from the manager rather than from a parameter.
        /// </summary>
        public IncrementalCachingWorker(ValidationInfoWithStatus _validationInfo, DataCacheManager _dataCacheManager, LastCacheVer _lastCacheVer) : base(_validationInfo)
        {
            m_lastCacheVer = _lastCacheVer;
            m_DataCacheManger = _dataCacheManager;
            m_dataLayerType = _dataCacheManager.DataObjectDAO.GetDataLayer().DataLayerType;
        }

        #endregion

        #region methods

        /// <summary>
        /// This method downloads the index file for incremental downloads
        /// </summary>
        /// <returns></returns>
        protected bool DownloadIndex()
        {
            return DownloadData(m_IndexFile, true);
        }

        #endregion

        #region Abstract Members

        public override void DoWork()
        {
            try
            {
                // Unlike the full worker, this does not call Login; it uses the controller's
                // shared agent when none was set. An exception from RetryFailures goes straight to
                // the outer catch and ends as Failed.
                if (AppCommAgent == null)
                    AppCommAgent = MobileCoreController.GetInstance().AppCommAgent;

                //always retry first then do incremental
                RetryFailures();

                // DoWorkInternal has already published FailedToRequest before rethrowing. It is
                // published again here and then replaced by Failed below, so Failed is the final
                // state and WorkComplete is raised each time.
                try
                {
                    DoWorkInternal();
                }
                catch
                {
                    FailedToRequest();
                    throw;
                }
                
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                Failed();
            }

        }

        protected void DoWorkInternal()
        {
            int count = 0;
            // Read from configuration, with 10 as the default.
            int max = Config.GetIntegerValue("MaxIncrementalLoops", 10);

            do
            {

                try
                {
                    // A newer version from the previous pass is promoted here, so the next request
                    // asks for changes after it. For example, with last version 100, a pass that
                    // downloads 105 loops again; here 105 becomes the last version, the next
                    // request asks for versions above 105, and a 404 ends the run as
                    // CompleteNoWorkToDo.
                    if (m_workingCacheVer > this.LastCacheVer)
                    {
                        UpdateWorkingToCacheVer();
                    }


                    // Blocks while any worker has paused the shared event.
                    m_mrePause.WaitOne();

                    // New GUID names on each pass keep one pass's files apart from the next.
                    SetPath();

                    //retry first on each loop
                    RetryFailures();

                    // Only a fully downloaded index and data pair is processed and then deleted;
                    // on failure, m_lastStatusCode decides what happens next.
                    if (DownloadIndexAndData())
                    {
                        ProcessFile(m_IndexFile, m_DataFile, false);
                        DeleteFiles();
                    }
                    
                    // A 401 that remains after the re-login in DownloadIndexAndData ends the run
                    // as a credential failure.
                    if (m_lastStatusCode == HttpStatusCode.Unauthorized)
                    {
                        BadLoginCredentials = true;
                        FailedToLogin();
                        return;
                    }
                    else
                    {
                        BadLoginCredentials = false;

                        // The status description separates a cache too old for incremental updates
                        // from a plain 404 meaning nothing newer exists.
                        if (m_lastStatusCode == HttpStatusCode.NotFound && m_lastStatusString == "IncrementalTooOld")
                        {
                            FailedCacheTooOld();
                            return;
                        }
                        else if (m_lastStatusCode == HttpStatusCode.NotFound)
                        {
                            CompleteNoWorkToDo();
                            return;
                        }
                    }
                    
                }
                catch
                {
                    // Publishes the failure before rethrowing to DoWork.
                    FailedToRequest();
                    throw;
                }

                // The loop test uses an unsigned difference, which is greater than zero whenever
                // the two versions differ. Looping therefore continues until they match, the
                // worker stops, or count reaches max.
                count++;
            }
            //have a loop limit so we dont loop forever if the cache keeps changing
            while (IsRunning && (m_workingCacheVer - this.LastCacheVer > 0) && count < max);
            // A run that ends on the loop test is marked WaitingOnRequest rather than Complete;
            // WorkCompleted also promotes the last downloaded version.
            WorkCompleted(CachingState.WaitingOnRequest);
        }

        protected bool DownloadIndexAndData()
        {
            // && short-circuits, so the data file is requested only after the index download
            // succeeded.
            bool downloadSucceeded = DownloadIndex() && DownloadData();
            if (!downloadSucceeded && m_lastStatusCode == HttpStatusCode.Unauthorized)
            {
                TraceFileHelper.Info("Session expired. Attempting to log in and recheck...");
                // The agent's own Login is called here, so IsLoggedIn is not updated. Both files
                // are requested once more, and a second 401 is left for the caller.
                AppCommAgent.Login();
                downloadSucceeded = DownloadIndex() && DownloadData();
            }
            return downloadSucceeded;
        }

        private void DeleteFiles()
        {
            CachingStatus.CachingState = CachingState.DeletingFiles;
            SetStatus(this.CachingStatus);

            if (File.Exists(m_DataFile))
            {
                File.Delete(m_DataFile);
            }

            if (File.Exists(m_IndexFile))
            {
                File.Delete(m_IndexFile);
            }
        }

        /// <summary>
        /// Both names share one GUID, which keeps an index file paired with its data file.
        /// </summary>
        private void SetPath()
        {
            if (IsRunning)
            {
                var guid = System.Guid.NewGuid();
                m_DataFile = Path.Combine(ValidationInfo.DBPath, guid.ToString() + ".medata");
                m_IndexFile = Path.Combine(ValidationInfo.DBPath, guid.ToString() + ".meidx");
            }
        }

        #endregion

        protected override RequestState GetDownloadResponse(bool _bIndex, BiomeFileDownload _downloadProgress)
        {
            RequestState responseState = null;
            // Both requests ask for changes after m_lastCacheVer, which DoWorkInternal advances
            // between passes; only the choice of index or data depends on _bIndex.
            if (_bIndex)
            {
                // get index file
                TraceFileHelper.Verbose("Looking for incremental cache version > {0}.", m_lastCacheVer.CacheVersion);
                responseState = 
                    AppCommAgent.GetIncrementalFileIndexResponse(m_lastCacheVer.CacheVersion, m_dataLayerType, ValidationInfo.Credentials.DepartmentGuid, _downloadProgress);
            }
            else
            {
                // get data file
                responseState = 
                    AppCommAgent.GetIncrementalFileDataResponse(m_lastCacheVer.CacheVersion, m_dataLayerType, ValidationInfo.Credentials.DepartmentGuid, _downloadProgress);

            }
            
            return responseState;
        }

        private void RetryFailures()
        {
            // A data or index file that lacks its partner is left untouched.
            string dataFile = Path.Combine(ValidationInfo.DBPath, m_retryDataFile);
            string indexFile = Path.Combine(ValidationInfo.DBPath, m_retryIndexFile);

            // if the files don't exist then we don't have to retry
            if (File.Exists(dataFile) && File.Exists(indexFile))
            {
                TraceFileHelper.Verbose("Processing incremental retry " + dataFile);
                if (m_bRetry)
                {
                    // first move all files with new GUID name to process in case of retry process new updates
                    Guid fid = System.Guid.NewGuid();
                    string newData = Path.Combine(ValidationInfo.DBPath, fid.ToString() + ".medata");
                    string newIndex = Path.Combine(ValidationInfo.DBPath, fid.ToString() + ".meidx");
                    // After the move the fixed retry names are free again, so entries that fail
                    // again during ProcessFile start a new retry pair instead of writing into the
                    // archive being read.
                    File.Move(dataFile, newData);
                    File.Move(indexFile, newIndex);
                    TraceFileHelper.Verbose("Retry incremental " + dataFile +
                                                       " renamed to " + newData + " for processing");

                    // try to process the file
                    ProcessFile(newIndex, newData, true);
                    // The renamed pair is removed once processing returns; entries that failed
                    // again now live only in the new retry pair.
                    File.Delete(newData);
                    File.Delete(newIndex);
                }
            }
            else
            {
                TraceFileHelper.Verbose("No incremental retry file " + dataFile + " was found");
            }
        }

        private void AppendToRetryFile(byte[] _data, string _fileName)
        {
            string dataFile = Path.Combine(ValidationInfo.DBPath, m_retryDataFile);
            string indexFile = Path.Combine(ValidationInfo.DBPath, m_retryIndexFile);
            using (LocalStorage.LocalStorage.BiomeArchive retryArchive = new LocalStorage.LocalStorage.BiomeArchive(indexFile, dataFile))
            {
                // The decrypted bytes are encrypted again before they are stored. The entry keeps
                // the original header as its name, so ProcessFile can parse it on the retry pass.
                byte[] data = MediaEncryptionHelper.GenerateStaticCryptoByte().encrypt(_data);
                retryArchive.PersistFile(data, _fileName, 0, true);
            }
        }

        private void ProcessFile(string _indexFile, string _dataFile, bool _bRetrying)
        {
			LocalStorage.LocalStorage.BiomeArchive md = null;
			try
			{
				CachingStatus.CachingState = CachingState.ProcessingData;
				SetStatus(this.CachingStatus);

				// Entries are decrypted with a key set from the controller's stored database
				// password, not from this worker's ValidationInfo.
				CryptoByte cryptoByte = new CryptoByte();
				cryptoByte.SetStaticEncryption(MobileCoreController.GetInstance().ValidationInfo.Credentials.DBPassword);

				//load the files
				md = new LocalStorage.LocalStorage.BiomeArchive(_indexFile, _dataFile, true);

				long itemsToProcess = md.Count;
				CachingStatus.ProcessCount = itemsToProcess;

				//the first index is 1
				long currentIndex = 1;
				int processFileFailedCount = 0;
                // By default an entry is sent to the retry pair after 5 failures, with 1000 ms
                // between attempts.
                int processRetryCount = Config.GetIntegerValue("MaxIncrementalRetryFailed", 5);
                int processRetryWait = Config.GetIntegerValue("MaxIncrementalRetryWait", 1000);
				do
				{
					// While paused, this loop polls once a second instead of waiting on the pause
					// event.
					if (!IsPaused)
					{
                        Stopwatch stopWatch = new Stopwatch();
                        stopWatch.Start();
                        
                        IDbConnection connection = null;
                        IDbTransaction transaction = null;
                        string currentFileHeader = null;
                        AbstractObject currentObjectToModify = null;
                        byte[] byteFileCurrentFileData = null;

                        try
                        {
                            bool bPersistedPassed = false;
                            
                            // Each entry gets its own connection and transaction, so one bad entry
                            // is rolled back alone.
                            connection = m_DataCacheManger.GetDOConnection();
                            transaction = m_DataCacheManger.BeginDOTransaction(connection);

                            CachingStatus.ProcessPosition = currentIndex;
                            SetStatus(this.CachingStatus);

                            // Reading content of the file to process
                            currentFileHeader = md.GetFileName(currentIndex);

                            //check if currentFile is valid
                            string[] headerParts = currentFileHeader.Split("|".ToCharArray());
                            // Headers take the form typeId|subtypeGuid; for example "12|" followed
                            // by a GUID gives type id 12. A header without exactly two parts
                            // leaves bPersistedPassed false, so the entry is rolled back and
                            // skipped without counting as a failure. A non-numeric id or malformed
                            // GUID throws and takes the failure path.
                            if (headerParts.Length == 2)
                            {
                                var objectTypeId = (NorreRex.Objects.Constants.BiomeObjectTypeID)int.Parse(headerParts[0]);
                                Guid? subType = new Guid(headerParts[1]);
                                AbstractDocumentType docType = null;

                                // get file form localstorage
                                byte[] currentFileData = md.GetFile(currentIndex);

                                // Decrypt metadata file
                                byteFileCurrentFileData = cryptoByte.decrypt(currentFileData);

                                // Convert file to incremental object to be processed
                                currentObjectToModify = BiomeObjectFactory.GetObject(objectTypeId, byteFileCurrentFileData);

                                // find doctype for document objects
                                if (currentObjectToModify is AbstractDocument)
                                {
                                    docType = InternalGetDocType(transaction, ((AbstractDocument)currentObjectToModify).TypeGuid);
                                }

                                // A DeletedObject removes the cached row by its Guid; any other
                                // object is persisted as an incremental change.
                                if (currentObjectToModify is DeletedObject)
                                { // Delete
                                    DeletedObject deletedObject = currentObjectToModify as DeletedObject;
                                    m_DataCacheManger.Delete(transaction, deletedObject.Guid, false);
                                    bPersistedPassed = true;
                                }
                                else
                                { // Modify
                                    currentObjectToModify.IncrementalPerist = true;

                                    bPersistedPassed = m_DataCacheManger.Persist(transaction, objectTypeId, currentObjectToModify, subType, docType);

                                    if (bPersistedPassed == false)
                                    {
                                        TraceFileHelper.Info("Failed to persist to incremental object {0}. This is probably because this cache already contains the object.", currentObjectToModify.Guid);
                                    }
                                }
                            }

							// ObjectProcessed handlers run inside the open transaction before
							// commit, and ObjectCommited handlers run after it. A false result
							// rolls back, and the entry still counts as done.
							if (bPersistedPassed == true)
							{
                                ObjectProcessed(transaction, currentObjectToModify);
								m_DataCacheManger.CommitDOTransaction(transaction);
								ObjectCommited(currentObjectToModify);
							}
							else
							{
								m_DataCacheManger.RollbackDOTransaction(transaction);
							}

							stopWatch.Stop();
                            TraceFileHelper.Debug("Finished Incremental Update Transaction in {0}ms", stopWatch.ElapsedMilliseconds);
						    // The index advances only here or after giving up below; a failure
						    // with retries left repeats the same index.
						    currentIndex++;

						}
						catch (Exception ex)
						{
                            stopWatch.Stop();
							if (currentObjectToModify != null)
							{
								TraceFileHelper.Exception("Failed to process an incremental update. Guid = " + currentObjectToModify.Guid.ToString());
							}
							else
							{
								TraceFileHelper.Exception("Failed to process an incremental update.");
							}
							TraceFileHelper.Exception(ex);

							if (transaction != null)
							{
								m_DataCacheManger.RollbackDOTransaction(transaction);
							}

                            // This count is reset only when an entry is sent to the retry pair,
                            // not on success, so failures add up across entries. With the
                            // defaults, an entry that always fails is tried 5 times with 4 waits
                            // of 1000 ms, then appended and skipped.
                            processFileFailedCount++;

                            if (processFileFailedCount >= processRetryCount)
                            {
                                //
                                // we'll write the file to a retry file so we can try again
                                //
                                if (!String.IsNullOrEmpty(currentFileHeader) && byteFileCurrentFileData != null)
                                {
                                    // Only an entry whose header was read and whose data was
                                    // decrypted can be saved; a failure while appending is logged
                                    // and the entry is skipped anyway.
                                    try
                                    {
                                        TraceFileHelper.Exception("Appending to retry file.");
                                        AppendToRetryFile(byteFileCurrentFileData, currentFileHeader);
                                    }
                                    catch (Exception ex2)
                                    {
                                        TraceFileHelper.Exception("Failed to append to retry file.");
                                        TraceFileHelper.Exception(ex2);
                                    }
                                }
                                //move on 
                                currentIndex++;
                                processFileFailedCount = 0;
                            }
                            else
                            {
                                Thread.Sleep(processRetryWait);
                            }

						}
						finally
						{
							if (transaction != null)
							{
								// The transaction is disposed and the connection released whatever
								// the outcome, and the 20 ms sleep follows every entry.
								transaction.Dispose();
							}

							if (connection != null)
							{
								m_DataCacheManger.ReleaseDOConnection(connection);
							}

							//short sleep to allow other items a chance to step in
                            Thread.Sleep(20);
						}
					}
					else
					{
						Thread.Sleep(1000);
					}
				} while (IsRunning && (currentIndex <= itemsToProcess));

				//if we didn't cancel then set the index we process to the max;
				//if we cancel we actually committed or rolled back our changes
				//and have an accurate indication of where we are at.
				if (IsRunning)
				{
					CachingStatus.ProcessPosition = CachingStatus.ProcessCount;
					SetStatus(CachingStatus);
				}
			}
			finally
			{
				if (md != null)
				{
					md.Dispose();
				}
			}
        }

        private AbstractDocumentType InternalGetDocType(IDbTransaction _transaction, Guid _docTypeGuid)
        {
            if (GetDocType != null)
            {
                return GetDocType(_transaction, _docTypeGuid);
            }

            return null;
        }

        #region disposal

        /// <summary>
        /// Stops the worker and drops the manager reference; the manager itself is not disposed
        /// here.
        /// </summary>
        public void Dispose()
        {
            this.Stop();
            this.m_DataCacheManger = null;
        }

        #endregion
    }
}
