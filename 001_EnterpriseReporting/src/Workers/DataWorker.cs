/*
 * Pulls encrypted reporting archives and persists each object they hold, throttled across all
 * instances. TimerElapsed loops while StopWork is false: it takes a slot from the shared semaphore
 * and asks for the next archive, based on cache info built from the current checkpoints. It then
 * hands the archive to ProcessArchive, which decrypts each entry, persists it as an object and
 * deletes the two temporary files.
 */
using System;
using System.IO;
using System.Threading;
using System.Collections.Generic;

using NorreRex.Helpers;
using NorreRex.Security;
using NorreRex.Objects;
using NorreRex.Factories;
using NorreRex.LocalStorage.LocalStorage;

namespace EnterpriseReporting.Workers
{
    public class DataWorker : AbstractEnterpriseReportingWorker
    {
        /// <summary>
        /// Static, so one semaphore is shared by every DataWorker. Initial and maximum count both
        /// come from DataSemaphoreMax (default 3), so with the default at most three workers fetch
        /// and process archives at once.
        /// </summary>
        private static SemaphoreSlim m_dataSemaphore = new SemaphoreSlim(Config.GetIntegerValue("DataSemaphoreMax", 3), Config.GetIntegerValue("DataSemaphoreMax", 3));

        public DataWorker(string _workerName, int _workerIndex) : base(_workerName, _workerIndex) { }

        protected override void TimerElapsed(Object _sender)
        {
            //need to throttle so that we do not over whelm the system with archives being downloaded
            while (!StopWork)
            {
                try
                {
                    m_dataSemaphore.Wait();

                    // Checked again after Wait because StopWork may have been set while this
                    // thread was blocked.
                    if (StopWork)
                    {
                        break;
                    }

                    TraceFileHelper.Verbose("Checking for new data in {0}", m_strWorkerName);

                    //ask the reporting engine
                    Dictionary<String, String> elastic_CheckPoints = m_agent.GetElasticLibraryObjects();
                    CacheInfo cacheInfo = m_reporting.GetCacheInfo(elastic_CheckPoints);
                    ArchiveFilePointer archive = m_agent.GetReportingData(cacheInfo);

                    //no more files?
                    if (archive == null)
                    {
                        break;
                    }

                    ProcessArchive(archive);
                }
                catch
                {
                    TraceFileHelper.Exception("Failed to process archive for Enterprise {0}", m_agent.ClientName);
                    throw;
                }
                finally
                {
                    // Runs on break, on success and on a rethrown exception alike, so each Wait is
                    // matched by one Release. The 500 ms sleep spaces out successive archive
                    // requests.
                    m_dataSemaphore.Release();
                    Thread.Sleep(500);
                }
            }
        }

        protected void ProcessArchive(ArchiveFilePointer _archiveFilePointer)
        {
            TraceFileHelper.Info("Processing archive {0} for Enterprise {1}", _archiveFilePointer.FatFilePath, m_agent.ClientName);
            Exception exception;

            using (BiomeArchive archive = new BiomeArchive(_archiveFilePointer.FatFilePath, _archiveFilePointer.DataFilePath, true))
            {
                CryptoByte cryptoByte = new CryptoByte();
                cryptoByte.SetStaticEncryption(m_Key);

                // Entries are numbered from 1: with Count 3 the loop reads 1, 2 and 3, leaving
                // fileIndex at 4. The body runs once even when Count is 0, and a null entry is
                // skipped.
                Int64 fileIndex = 1;
                do
                {
                    ArchiveFile file = ArchiveHelper.GetArchiveFile(fileIndex++, cryptoByte, archive);

                    //might not be any more data to process
                    if (file != null)
                    {
                        AbstractObject obj = BiomeObjectFactory.GetObject(file.TypeID, file.Data);
                        m_reporting.Persist(obj, out exception);
                    }
                }
                while (!StopWork && fileIndex <= archive.Count);
            }

            // delete the tmp file
            File.Delete(_archiveFilePointer.FatFilePath);
            // Reached after the using block has disposed the archive, also when StopWork cut the
            // loop short. An exception during processing skips the deletion.
            File.Delete(_archiveFilePointer.DataFilePath);
        }
    }
}
