/*
 * Stores media blobs as files on a plain FTP server using FtpWebRequest, with the server argument
 * naming a folder path and the key naming a file inside it. CreateRequest builds every request
 * from the host and credentials kept by the constructor, with SSL and keep-alive turned off, so
 * each operation uses its own connection. Storing first probes for the folder and creates each
 * missing level before uploading, while reads and deletes go straight to the file.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using NorreRex.Helpers;

namespace NorreRex.ServerMedia.Managers
{
    /// <summary>
    /// Media Storage system that stores media in a file system directory structure on a remote
    /// FTP server.
    /// </summary>
    public class FTPStorage : BaseMediaStorage
    {
        protected const string FTP_URI_FORMAT = "ftp://{0}";
        protected string m_HostName;
        protected string m_UserName;
        protected string m_Password;

        public FTPStorage(string _hostname, string _username, string _password)
        {
            m_HostName = _hostname;
            m_UserName = _username;
            m_Password = _password;
        }

        public override void StoreBlobData(System.IO.Stream _stream, string _server, string _key)
        {
            // FolderExists returns false on any error, not only on a missing folder, so
            // CreateFolder may run when the folder already exists; CreateFolder swallows its own
            // errors.
            if (!FolderExists(_server))
            {
                CreateFolder(_server);
            }

            string filename = string.Format("{0}/{1}", _server, _key);
            // STOR is passed as a raw method string; it is the same command as
            // WebRequestMethods.Ftp.UploadFile.
            var request = CreateRequest("STOR", true, filename);
            using (Stream requestStream = request.GetRequestStream())
            {
                _stream.CopyTo(requestStream);
                requestStream.Close();
            }

            // The upload completes only when GetResponse is called after the request stream is
            // closed, and an FTP error surfaces here as a WebException.
            using (var response = (FtpWebResponse)request.GetResponse())
            {
                response.Close();
            }
        }

        public override byte[] GetBlobData(string _server, string _key)
        {
            var request = CreateRequest(WebRequestMethods.Ftp.DownloadFile, true, string.Format("{0}/{1}", _server, _key));
            using (var response = (FtpWebResponse)request.GetResponse())
            using (var responseStream = response.GetResponseStream())
            using (var data = new MemoryStream())
            {
                responseStream.CopyTo(data);
                return data.ToArray();
            }
        }

        public override void DeleteBlob(string _server, string _key)
        {
            // GetResponse is what sends the delete; the empty using block only disposes the
            // response.
            var request = CreateRequest(WebRequestMethods.Ftp.DeleteFile, true, string.Format("{0}/{1}", _server, _key));
            using (var response = (FtpWebResponse)request.GetResponse())
            {
            }
        }

        /// <summary>
        /// Determines if a folder exists on the FTP site
        /// </summary>
        /// <param name="_folderName">Name of the folder to check</param>
        protected virtual bool FolderExists(string _folderName)
        {
            try
            {
                // Issues CWD to the folder. Any failure, whether a missing folder, a login problem
                // or a network error, is reported as false.
                var request = CreateRequest("CWD", true, _folderName);

                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Creates the given folder relative to the currently selected directory
        /// </summary>
        /// <param name="_folderName">Name of the folder to create</param>
        protected virtual void CreateFolder(string _folderName)
        {
            try
            {
                // Creates each level in turn. For example, "a/b/c" splits into a, b and c and
                // issues MKD for "a", then "a/b", then "a/b/c"; the break at i == length stops
                // before indexing past the array. An empty or slash-only name makes _names[0]
                // throw, the outer catch swallows that, and nothing is created.
                string[] _names = _folderName.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                StringBuilder cmd = new StringBuilder(_names[0]);
                for (int i = 1; i <= _names.Length; i++)
                {
                    try
                    {
                        // Each MKD error, such as a level that already exists, is ignored so that
                        // deeper levels are still tried.
                        var request = CreateRequest(WebRequestMethods.Ftp.MakeDirectory, true, cmd.ToString());

                        using (var response = (FtpWebResponse)request.GetResponse())
                        {
                        }
                    }
                    catch { }
                    if (i == _names.Length)
                        break;

                    cmd.AppendFormat("/{0}", _names[i]);
                }
            }
            catch
            {
            }
        }

        protected FtpWebRequest CreateRequest(string _method, bool _binary, string _additional)
        {
            var uri = string.Format(FTP_URI_FORMAT, m_HostName);
            if (!string.IsNullOrEmpty(_additional))
            {
                uri = string.Format("{0}/{1}", uri, _additional.StartsWith("/") ? _additional.Substring(1) : _additional);
            }

            TraceFileHelper.Info(string.Format("FTP URL: {0}", uri));

            var request = (FtpWebRequest)WebRequest.Create(new Uri(uri));
            request.Credentials = new NetworkCredential(m_UserName, m_Password);
            request.EnableSsl = false;
            request.Method = _method;
            request.UseBinary = _binary;
            request.KeepAlive = false;

            return request;
        }
    }
}
