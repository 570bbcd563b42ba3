using System;
using System.Data;
using System.IO;
using NorreRex.LocalStorage.LocalStorage;
using NorreRex.Application;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.Security;
using NorreRex.Factories;

namespace NorreRex.Managers
{
    /// <summary>
    /// PersistanceQueueManager.  
    /// Accepts Archives, whether they be filled by a Linear save of by the BiomeArchive saving (singular)
    /// When at the threshold it will add this archive to the queue)
    /// Keeps track of files in queue and those that are not
    /// When needed, plugs the offending objects located in the not queued archive into the current archive
    /// 
    /// DataObjects up the archive and SendArchive such that the DataObjectManager class may understand it 
    /// and place within its syncronization queue
    ///   
    /// OrderedArchives currently means only Permission Objects;  Passed as those, but we currently send Only
    /// Those Permission Objects as DataObjects so that is fine
    /// </summary>
    public class PersistanceQueueManager
    {
        /// <summary>
        /// Created once through CreateInstance and read through Instance, which throws until that
        /// has run.
        /// </summary>
        private static PersistanceQueueManager m_instance;
        private static object syncRoot = new Object();
        /// <summary>
        /// Guards m_CurrentArchive for writes and for the swap to the on-deck archive, so a timer
        /// sync cannot switch archives in the middle of a PersistToArchive.
        /// </summary>
        private static object archiveLock = new Object();

        private string m_archivePath = "";
        private int m_MaxArchiveEntries;
        private int m_TimerInterval;

        private BiomeTimer m_timer;

        private CryptoByte m_cb = new CryptoByte();

        private IDisconnectedQueue m_agent;

        private BiomeArchive m_CurrentArchive;
        /// <summary>
        /// A second, already-created archive kept ready so that sending the current one can promote
        /// it straight away without creating files while the lock is held.
        /// </summary>
        private BiomeArchive m_OnDeckArchive;
        private ArchiveFilePointer m_CurrentArchiveFilePointer = null;
        private ArchiveFilePointer m_OnDeckArchiveFilePointer = null;

        private Guid m_cacheInstanceId;

        #region singleton support
        private PersistanceQueueManager(string _dbPassword, IDisconnectedQueue _agent, Guid _cacheInstanceId)
        {
            Initialize(_dbPassword, _cacheInstanceId);
            m_agent = _agent;
        }

        /// <summary>
        /// The key is set before any archive is opened. Leftover .data files whose names lack
        /// "Enqueued" are either deleted, when empty, or reopened as the current archive. If
        /// several non-empty files are found, the last one scanned becomes current and its pointer
        /// replaces the earlier ones.
        /// </summary>
        private void Initialize(string _dbPassword, Guid _cacheInstanceId)
        {
            SetKey(_dbPassword);
            m_cacheInstanceId = _cacheInstanceId;
            m_MaxArchiveEntries = Config.GetIntegerValue("MaxArchiveEntries", 200);
            m_TimerInterval = Config.GetIntegerValue("ArchiveTimer", 60);
            m_archivePath = FileSystem.GetArchivePath();

            if (Directory.Exists(m_archivePath))
            {
                string[] aryFiles = Directory.GetFiles(m_archivePath, "*.data");
                if (aryFiles.Length > 0)
                {
                    foreach (string file in aryFiles)
                    {
                        FileInfo fi = new FileInfo(file);
                        // Files with "Enqueued" in the name have already been handed to the queue,
                        // so they must not be reopened for writing.
                        if (!fi.Name.Contains("Enqueued"))
                        {
                            if (fi.Length <= 0)
                            {
                                CleanUpArchive(file);
                            }
                            else
                            {
                                m_CurrentArchive = GetExsistingArchive(file, ref m_CurrentArchiveFilePointer);
                            }
                        }
                    }

                    // Every path leaves both a current and an on-deck archive, so later code can
                    // dereference m_CurrentArchive without a null check.
                    if (m_CurrentArchive == null)
                    {
                        CreateNewArchives();
                    }
                    else
                    {
                        //there will always be an on deck archive
                        m_OnDeckArchive = GetNewArchive(ref m_OnDeckArchiveFilePointer);
                    }
                }
                else
                {
                    //create both archives 
                    CreateNewArchives();
                }
            }
            else
            {
                // create archive directory first                  
                CreateNewArchives();
            }
        }

        public static PersistanceQueueManager Instance
        {
            get
            {
                if (m_instance == null)
                {
                    throw new Exception("Must call CreateInstance before trying to reference static Instance.");
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Called by the DataObjectManager when it has been instantiated, otherwise we would create a circular reference
        /// </summary>
        /// <param name="_dbPassword"></param>
        public static void CreateInstance(string _dbPassword, IDisconnectedQueue _agent, Guid _cacheInstanceId)
        {
            // Double-checked creation. A second call with other arguments is ignored once an
            // instance exists.
            if (m_instance == null)
            {
                lock (syncRoot)
                {
                    if (m_instance == null)
                    {
                        m_instance = new PersistanceQueueManager(_dbPassword, _agent, _cacheInstanceId);
                    }
                }
            }
        }

        /// <summary>
        /// Put this in because there is an edge case where we are trying to create a file that is
        /// already in memory cache....the pqm is created at construction time for the DISCDOA
        /// which then attempts to create an archive.  On synchronization the DISCDOA calls the
        /// Save() that throws this exception but the Agent is not set (circular reference so there
        /// is a yin/yang scenario here) at the time...this is a centralized problem that is actually
        /// violating SRP ( we Should not have any code in the PQM that dirties DAO CLASSES)
        /// </summary>
        public IDisconnectedQueue Agent
        {
            set { m_agent = value; }
        }

        #endregion singleton support

        #region timer
        public void Start()
        {
            // m_TimerInterval is in seconds, so the default of 60 gives a 60000 ms timer.
            m_timer = new BiomeTimer(m_TimerInterval * 1000);
            m_timer.Elapsed += new BiomeTimer.ElapsedHandler(m_timer_Elapsed);
            m_timer.Start();
        }

        private void m_timer_Elapsed(object sender)
        {
            SyncNow();
        }

        /// <summary>
        /// Stop the Archive/Enqueing Timer
        /// </summary>
        public void Stop()
        {
            // Throws if Start was never called or Stop was already called, because m_timer is then
            // null.
            m_timer.Stop();
            m_timer.Dispose();
            m_timer = null;
        }
        #endregion timer

        /// <summary>
        /// Persists serializable data to the archive file.  Any DataObjectManager function
        /// that would persist an object in the Sync Queue will also persist that serialized 
        /// data to the current archive, thus guaranteeing that when objects do get into the
        /// sync queue they have state correctly transfered to the archive
        /// </summary>
        /// <param name="_qo"></param>
        public void PersistToArchive(QueuedObject _qo)
        {
            // Each entry is encrypted before it is written, and its type id is narrowed to ushort
            // for the archive. CheckTriggers runs after the lock is released, because
            // SendCurrentArchive takes the same lock itself.
            lock (archiveLock)
            {
                TraceFileHelper.Debug("==========PersistToArchive================");
                string filenameGuidPart = Guid.NewGuid().ToString();
                byte[] data = m_cb.encrypt(_qo.SerializeToBytes());
                var biomeObjectTypeID = BiomeTypeHelper.GetBiomeObjectTypeID(TypeFactory.GetType(_qo.QueuedObjectTypeName));
                m_CurrentArchive.PersistFile(data, filenameGuidPart, (ushort)biomeObjectTypeID, false);
            }

            CheckTriggers();
        }

        /// <summary>
        /// Immediately write the archive and sync it to the server
        /// </summary>
        public void SyncNow()
        {
            // An empty archive is never sent, so timer ticks with no new data do nothing.
            if (m_CurrentArchive != null && m_CurrentArchive.Count > 0)
            {
                SendCurrentArchive();
            }
        }

        /// <summary>
        /// Sets the encryption key once all archives are persisted
        /// </summary>
        /// <param name="_key">the new data layer key</param>
        public void SetKey(string _key)
        {
            m_cb.SetStaticEncryption(_key);
        }

        /// <summary>
        /// Where clients call to enqueue the BIOME archive, possibly with threshold checking, 
        /// this also makes sure that the next new archive is correctly made and the old
        /// archive is dispersed after enqueueing
        /// </summary>
        #region Enqueue & Enable Next Archive
        private void CheckTriggers()
        {
            //presently only hueristic checking on a threshold of Archive Entries 
            if (m_CurrentArchive.Count >= m_MaxArchiveEntries)
            {
                SendCurrentArchive();
            }
        }

        /// <summary>
        /// Conclude the use of the current archive; Enqueue it, switch over to new archive
        /// elevating the new on deck archive and finally create a new on deck archive
        /// </summary>
        private void SendCurrentArchive()
        {
            // The archive is disposed before renaming so its file handles are closed when the
            // parts are combined. If enqueueing fails, the same files are reopened as current, and
            // the on-deck archive stays unused until the next attempt.
            if (m_CurrentArchive.Count > 0)
            {
                lock (archiveLock)
                {
                    m_CurrentArchive.Dispose();
                    m_CurrentArchive = null;

                    if (RenameAndEnqueueArchive(m_CurrentArchiveFilePointer))
                    {
                        TraceFileHelper.Debug("Current upload archive sucessfully enqueued.");

                        //new current; create new on deck
                        m_CurrentArchive = m_OnDeckArchive;
                        // The on-deck pointer is cleared before GetNewArchive assigns it through
                        // ref, so current and on-deck never share a pointer.
                        m_CurrentArchiveFilePointer = m_OnDeckArchiveFilePointer;
                        m_OnDeckArchiveFilePointer = null;

                        m_OnDeckArchive = GetNewArchive(ref m_OnDeckArchiveFilePointer);
                    }
                    else
                    {
                        // log error which will automatically send to server.
                        TraceFileHelper.Warning("Failed to enqueue current upload archive. Will re-try later.");
                        // The entries written so far stay in this archive and are sent again on
                        // the next trigger or timer tick.
                        m_CurrentArchive = new BiomeArchive(m_CurrentArchiveFilePointer.FatFilePath, m_CurrentArchiveFilePointer.DataFilePath); //reopen the file.
                    }
                }
            }
        }

        /// <summary>
        /// Add currentachive to the queue, this is in the PQM instead of DataObjectManager as we need
        /// a file context ( local file streaming ) to do this properly.  Since we are adding the file
        /// to the SQL store we could in the future do a full blown transaction here if we wanted to
        /// </summary>
        /// <param name="_archiveFilePointer"></param>
        /// <returns></returns>
        private bool RenameAndEnqueueArchive(ArchiveFilePointer _archiveFilePointer)
        {
            // With no agent set yet, enqueueing reports failure instead of throwing, and the
            // caller keeps the archive for a later retry.
            if (m_agent == null)
            {
                return false;
            }

            IDbConnection cn = null;
            IDbTransaction dt = null;
            string newFilename = null;

            try
            {
                cn = m_agent.GetDOConnection();
                dt = m_agent.BeginDOTransaction(cn);

                newFilename = ArchiveFilePointer.ConvertFilenameToEnqueuedCombined(_archiveFilePointer.FatFilePath);

                // The queue row is written inside the transaction before the file parts are
                // combined. If combining throws, the row is rolled back and the partly written
                // combined file is deleted, so a queue row never points at a missing file.
                m_agent.PersistArchive(dt, Path.GetFileName(newFilename), m_cacheInstanceId, _archiveFilePointer.QueuePriority);

                StreamHelper.CombineArchiveParts(_archiveFilePointer.FatFilePath, newFilename, false);

                m_agent.CommitDOTransaction(dt);

                // The original parts are cleaned only after the commit, so a failed commit still
                // leaves the source data on disk.
                _archiveFilePointer.Clean();

                dt.Dispose();
                dt = null;
            }
            catch (Exception ex)
            {
                if (dt != null)
                {
                    m_agent.RollbackDOTransaction(dt);
                }

                //Could not process archive.
                FileSystem.SafeDelete(newFilename);
                TraceFileHelper.Exception(ex);
                return false;
            }
            finally
            {
                if (cn != null)
                {
                    m_agent.ReleaseDOConnection(cn);
                }
            }
            return true;
        }
        #endregion Enqueue Methods

        /// <summary>
        /// Creates both the archives we need for processing
        /// </summary>
        private void CreateNewArchives()
        {
            m_CurrentArchive = GetNewArchive(ref m_CurrentArchiveFilePointer);
            m_OnDeckArchive = GetNewArchive(ref m_OnDeckArchiveFilePointer);
        }

        private BiomeArchive GetNewArchive(ref ArchiveFilePointer _archivePointer)
        {
            if (!Directory.Exists(m_archivePath))
            {
                Directory.CreateDirectory(m_archivePath);
            }

            Guid archiveId = Guid.NewGuid();
            // The .fat and .data files share one Guid, which is what lets GetArchiveFilePaths find
            // either file from the other by swapping the extension.
            string fatFile = Path.Combine(m_archivePath, string.Format("{0}.fat", archiveId));
            string dataFile = Path.Combine(m_archivePath, string.Format("{0}.data", archiveId));
            _archivePointer = new ArchiveFilePointer(fatFile, dataFile);
            return BiomeArchive.CreateArchive(fatFile, dataFile);
        }

        /// <summary>
        /// Called when the archive contains no data.
        /// </summary>
        /// <param name="_file"></param>
        private void CleanUpArchive(string _file)
        {
            string fatFile = "";
            string dataFile = "";

            GetArchiveFilePaths(_file, ref fatFile, ref dataFile);

            if (!string.IsNullOrEmpty(dataFile) && !string.IsNullOrEmpty(fatFile))
            {
                File.Delete(dataFile);
                File.Delete(fatFile);
            }
            //there is no reason to look though the data archive because it was empty.
        }

        /// <summary>
        /// If the path holds neither ".fat" nor ".data", both outputs keep the values the caller
        /// passed in. Replace changes every occurrence of the text, not only the extension.
        /// </summary>
        private void GetArchiveFilePaths(string _file, ref string _fatFile, ref string _dataFile)
        {
            if (_file.Contains(".fat"))
            {
                _fatFile = _file;
                _dataFile = _file.Replace(".fat", ".data");
            }
            else if (_file.Contains(".data"))
            {
                _dataFile = _file;
                _fatFile = _file.Replace(".data", ".fat");
            }
        }

        private BiomeArchive GetExsistingArchive(string _file, ref ArchiveFilePointer _archivePointer)
        {
            string fatFile = "";
            string dataFile = "";

            GetArchiveFilePaths(_file, ref fatFile, ref dataFile);

            _archivePointer = new ArchiveFilePointer(fatFile, dataFile);
            return new BiomeArchive(fatFile, dataFile);
        }
    }
}
