/*
 * Timer-driven worker that downloads encrypted media requested through the reporting engine,
 * decrypts it and stores the bytes back through the engine. Each timer pass takes a slot from a
 * semaphore shared by all instances, fetches the pending requests and processes them in turn,
 * stopping as soon as StopWork is set. ProcessRequest picks the decryption key per library from
 * the Content-Disposition header, falling back to the worker's default key, and records decryption
 * failures with a retry count so a request can be marked final after MediaRetries attempts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.Security;

namespace EnterpriseReporting.Workers
{
    public class MediaRequestWorker : AbstractEnterpriseReportingWorker
    {
        /// <summary>
        /// Static, so the limit applies across every MediaRequestWorker in the process; initial and
        /// maximum count both come from MediaSemaphoreMax, default 3.
        /// </summary>
        private static SemaphoreSlim m_mediaSemaphore = new SemaphoreSlim(Config.GetIntegerValue("MediaSemaphoreMax", 3),Config.GetIntegerValue("MediaSemaphoreMax", 3));
        /// <summary>
        /// Number of decryption failures at which a request is reported as final; defaults to 5.
        /// </summary>
        private int m_retries = Config.GetIntegerValue("MediaRetries", 5);

        public MediaRequestWorker(string _workerName, int _workerIndex)
            : base(_workerName, _workerIndex)
        {
        }

        protected override void TimerElapsed(object _sender)
        {
            if (StopWork)
                return;

            try
            {
                m_mediaSemaphore.Wait();
                // StopWork is checked again after the wait, since it may have been set while this
                // pass was blocked; returning inside try still releases the slot.
                if (StopWork)
                    return;

                var requests = m_reporting.GetMediaRequests();
                if (requests == null)
                    return;

                foreach (var request in requests)
                {
                    if (StopWork)
                        return;

                    ProcessRequest(request);
                }
            }
            finally
            {
                m_mediaSemaphore.Release();
            }
        }

        public void ProcessRequest(ReportingMediaRequest _request)
        {
            TraceFileHelper.Info("Processing media request for FileBlobGuid {0} in Enterprise {1}", 
                                 _request.DBBlob.Guid, m_agent.ClientName);

            try
            {
                var response = m_agent.GetReportingMedia(_request.DBBlob.Guid, ImageStoreFileType.Original);
                var _dbBlob = _request.DBBlob;
                var crypto = new CryptoByte();
                var libraryGuid = Guid.Empty;

                try
                {
                    var headerValue = response.Headers["Content-Disposition"];
                    // Only a header value that parses as a guid selects a library; any other value
                    // leaves libraryGuid unchanged.
                    if (GuidHelper.IsValidGuidString(headerValue))
                        libraryGuid = new Guid(headerValue);
                }
                // eat exception if we could not find header value as guid
                catch (Exception)
                {
                }

                var key = m_Key;
                // Falls back to m_Key unless the server supplied a library guid that has its own
                // password.
                if (m_libraryPasswords.ContainsKey(libraryGuid))
                    key = m_libraryPasswords[libraryGuid];

                // use the password and static iv to decrypt the stream
                crypto.SetStaticEncryption(key);

                // reset the blob data property with the media stream
                using (
                    var mediaStream = response.GetResponseStream())
                {
                    // The response stream is decrypted with the chosen key and the static IV, then
                    // copied fully into memory to become the blob's data before persisting.
                    using (var decryptedStream = MediaEncryptionHelper.Decrypt(mediaStream, key, CryptoByte.StaticIV))
                    {
                        using (var outStream = new MemoryStream())
                        {
                            StreamHelper.CopyTo(decryptedStream, outStream);
                            _dbBlob.BlobData = outStream.ToArray();
                        }
                    }
                }

                // persist the request with its blob data
                m_reporting.Persist(_request, out _);

            }
            // if we hit a decryption error, count the retry and record the error
            catch (System.Security.Cryptography.CryptographicException e)
            {
                TraceFileHelper.Warning("Failed to decrypt FileBlobGuid {0} in Enterprise {1}, {2}",
                    _request.DBBlob.Guid, m_agent.ClientName, e.Message);

                // With the default of 5 retries, the fifth decryption failure passes true to
                // PersistError; earlier failures pass false.
                _request.Retries++;
                m_reporting.PersistError(_request, _request.Retries >= m_retries);
            }
            catch (WebException e)
            {
                // A 404 is only logged as a warning and returns without recording an error on the
                // request.
                if (e.Response is HttpWebResponse e1 && e1.StatusCode == HttpStatusCode.NotFound)
                {
                    TraceFileHelper.Warning("FileBlobGuid {0} in Enterprise {1} was not found on the server",
                                     _request.DBBlob.Guid, m_agent.ClientName);
                    return;
                }

                TraceFileHelper.Exception("FileBlobGuid {0} in Enterprise {1} failed to download",
                                     _request.DBBlob.Guid, m_agent.ClientName);
                TraceFileHelper.Exception(e);
            }
            catch (Exception e)
            {
                // Any other failure is traced only; the request is neither persisted nor given a
                // retry count here.
                TraceFileHelper.Exception("FileBlobGuid {0} in Enterprise {1} failed to process",
                                     _request.DBBlob.Guid, m_agent.ClientName);
                TraceFileHelper.Exception(e);
            }
        }
    }
}
