using System;
using System.Drawing;
using System.IO;
using System.Net;
using NorreRex.Helpers;
using NorreRex.Objects;

namespace NorreRex.LocalStorage.LocalStorage
{
    internal class WebStorageMedium : AbstractStorageMedium
    {
        public string Url { get; set; }
        public string QueryString { get; set; }
        public int Timeout { get; set; }

        public WebStorageMedium()
        {
            // Milliseconds for HttpWebRequest.Timeout, so three seconds per request.
            Timeout = 3000;
        }

        /// <summary>
        /// Not supported for WebStorageMedium. Throws a notimplemented exception.
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="pathInRepository"></param>
        /// <param name="lastModifiedDateTime"></param>
        /// <returns></returns>
        public override string PersistFile(Stream stream, string pathInRepository, DateTime lastModifiedDateTime)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Not supported for WebStorageMedium. Throws a notimplemented exception.
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="pathInRepository"></param>
        /// <param name="fileType"></param>
        public override void PersistFile(Stream stream, string pathInRepository, BiomeArchive.FileType fileType, DateTime lastModifiedDateTime)
        {
            throw new NotImplementedException();
        }

        public override void PersistFile(DBBlob blob)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Not supported for WebStorageMedium. Throws a notimplemented exception.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="pathInRepository"></param>
        public override void PersistFile(byte[] data, string pathInRepository, DateTime lastModifiedDateTime)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Not supported for WebStorageMedium. Throws a notimplemented exception.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="pathInRepository"></param>
        /// <param name="fileType"></param>
        public override void PersistFile(byte[] data, string pathInRepository, BiomeArchive.FileType fileType, DateTime lastModifiedDateTime)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Not supported for WebStorageMedium. Throws a notimplemented exception.
        /// </summary>
        /// <param name="pathOnSystem"></param>
        /// <param name="pathInRepository"></param>
        public override void PersistFile(string pathOnSystem, string pathInRepository, DateTime lastModifiedDateTime)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Not supported for WebStorageMedium. Throws a notimplemented exception.
        /// </summary>
        /// <param name="data"></param>
        public override void PersistData(byte[] data, string nameInRepository)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Get a byte array of the request item. This is allowed to be null if no response is returned.
        /// </summary>
        /// <param name="pathInRepository"></param>
        /// <returns></returns>
        public override byte[] GetBytes(string pathInRepository)
        {
            HttpWebResponse response = null;
            Stream stream = null;

            try
            {
                // A zero-length response comes back as null and yields an empty array, not null.
                response = (HttpWebResponse)getResponse(pathInRepository);

                if (response != null)
                {
                    stream = response.GetResponseStream();

                    if (stream != null)
                    {
                        using (MemoryStream buffer = new MemoryStream())
                        {
                            stream.CopyTo(buffer);
                            return buffer.ToArray();
                        }
                    }
                }

                // Also returned when the response has no stream; callers get an empty array rather
                // than null here.
                return new byte[0];
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }

                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
            }
        }

        /// <summary>
        /// Not supported for WebStorageMedium. Throws a notimplemented exception.
        /// </summary>
        /// <param name="pathInRepository"></param>
        /// <param name="pathOnSystem"></param>
        public override void ExtractFile(string pathInRepository, string pathOnSystem)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Not supported for WebStorageMedium. Throws a notimplemented exception.
        /// </summary>
        /// <param name="pathInRepository"></param>
        /// <returns></returns>
        public override bool IsFilePresent(string pathInRepository)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the response.
        /// </summary>
        /// <param name="pathInRepository">The path in repository.</param>
        /// <returns></returns>
        public WebResponse getResponse(string pathInRepository)
        {
            HttpWebResponse response = null;

            try
            {
                // Path.Combine joins with a backslash, so the server must accept the resulting URL
                // form.
                string webEntry = Path.Combine(Url, pathInRepository);

                if (!string.IsNullOrEmpty(QueryString))
                {
                    webEntry = webEntry + "?" + QueryString;
                }

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(webEntry);
                request.Timeout = Timeout;
                response = (HttpWebResponse)request.GetResponse();

                // A Content-Length of zero is treated as no content. An unknown length (-1) still
                // returns the response.
                if (response != null && response.ContentLength == 0)
                {
                    response.Close();
                    return null;
                }

                return response;
            }
            catch (System.Exception)
            {
                if (response != null)
                {
                    response.Close();
                }

                throw;
            }
        }

        public override void FillStream(Stream stream, string pathInRepository)
        {
            byte[] buffer = GetBytes(pathInRepository);
            // GetBytes never returns null, so no null check is needed before Write.
            stream.Write(buffer, 0, buffer.Length);
        }

        public override Bitmap GetBitmap(string pathInRepository)
        {
            HttpWebResponse response = null;
            Stream stream = null;

            try
            {
                response = (HttpWebResponse)getResponse(pathInRepository);
                if (response != null)
                {
                    stream = response.GetResponseStream();

                    if (stream != null)
                    {
                        // The bitmap is decoded before finally closes the response and stream.
                        return FoundationImageHelper.BitmapFromStream(stream);
                    }
                }

                return null;
            }
            catch (ArgumentException ae) { TraceFileHelper.Verbose(ae); }
            catch (WebException we) { TraceFileHelper.Verbose(we); }
            catch (Exception ex) { TraceFileHelper.Exception(ex); }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }

                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
            }

            return null;
        }

        public override void Sort()
        {
            throw new NotImplementedException();
        }

        public override void Dispose()
        {
            // empty on purpose
        }

        /// <summary>
        /// Gets the file date time.
        /// </summary>
        /// <param name="pathInRepository">The path in repository.</param>
        /// <returns></returns>
        public override DateTime? GetFileDateTime(string pathInRepository)
        {
            throw new NotImplementedException();
        }
    }
}
