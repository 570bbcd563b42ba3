// Stand-in for AlexPilotti.FTPS.Client.FTPSClient and FTPStream: connect, make a folder, upload, download and delete a file, each as an FtpWebRequest (explicit SSL unless the mode is ClearText).
namespace AlexPilotti.FTPS.Client
{
    using System;
    using System.IO;
    using System.Net;
    using System.Net.Security;

    using AlexPilotti.FTPS.Common;

    public class FTPSClient : IDisposable
    {
        string m_host;
        NetworkCredential m_credential;
        bool m_ssl;

        public void Connect(string _hostname, NetworkCredential _credential, ESSLSupportMode _sslSupportMode)
        {
            Connect(_hostname, _credential, _sslSupportMode, null);
        }

        /// <summary>
        /// Keeps the session settings and checks that the server answers with these credentials
        /// (a directory listing of the root). FtpWebRequest takes no certificate callback of its
        /// own, so a given callback is installed for the process.
        /// </summary>
        public void Connect(string _hostname, NetworkCredential _credential, ESSLSupportMode _sslSupportMode, RemoteCertificateValidationCallback _userValidateServerCertificate)
        {
            m_host = _hostname;
            m_credential = _credential;
            m_ssl = _sslSupportMode != ESSLSupportMode.ClearText;
            if (_userValidateServerCertificate != null)
                ServicePointManager.ServerCertificateValidationCallback = _userValidateServerCertificate;

            using (var response = (FtpWebResponse)CreateRequest(string.Empty, WebRequestMethods.Ftp.PrintWorkingDirectory).GetResponse())
            {
            }
        }

        public void MakeDir(string _dirName)
        {
            using (var response = (FtpWebResponse)CreateRequest(_dirName, WebRequestMethods.Ftp.MakeDirectory).GetResponse())
            {
            }
        }

        /// <summary>
        /// A stream to write the file's content to; closing it ends the upload.
        /// </summary>
        public FTPStream PutFile(string _remoteFileName)
        {
            FtpWebRequest request = CreateRequest(_remoteFileName, WebRequestMethods.Ftp.UploadFile);
            return new FTPStream(request, request.GetRequestStream());
        }

        /// <summary>
        /// A stream to read the remote file's content from.
        /// </summary>
        public FTPStream GetFile(string _remoteFileName)
        {
            var response = (FtpWebResponse)CreateRequest(_remoteFileName, WebRequestMethods.Ftp.DownloadFile).GetResponse();
            return new FTPStream(response);
        }

        public void DeleteFile(string _remoteFileName)
        {
            using (var response = (FtpWebResponse)CreateRequest(_remoteFileName, WebRequestMethods.Ftp.DeleteFile).GetResponse())
            {
            }
        }

        FtpWebRequest CreateRequest(string _path, string _method)
        {
            if (m_host == null)
                throw new InvalidOperationException("Connect must be called first.");

            var request = (FtpWebRequest)WebRequest.Create(new Uri("ftp://" + m_host + "/" + (_path ?? string.Empty).TrimStart('/')));
            request.Method = _method;
            request.Credentials = m_credential;
            request.EnableSsl = m_ssl;
            request.UseBinary = true;
            return request;
        }

        public void Close()
        {
            m_host = null;
        }

        public void Dispose()
        {
            Close();
        }
    }

    public class FTPStream : Stream
    {
        readonly FtpWebRequest m_request;
        readonly FtpWebResponse m_response;
        readonly Stream m_inner;
        bool m_closed;

        internal FTPStream(FtpWebResponse _response)
        {
            m_response = _response;
            m_inner = _response.GetResponseStream();
        }

        internal FTPStream(FtpWebRequest _request, Stream _inner)
        {
            m_request = _request;
            m_inner = _inner;
        }

        public override bool CanRead => m_response != null;
        public override bool CanSeek => false;
        public override bool CanWrite => m_response == null;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

        public override void Write(byte[] buffer, int offset, int count) { m_inner.Write(buffer, offset, count); }
        public override void Flush() { m_inner.Flush(); }
        public override int Read(byte[] buffer, int offset, int count) { return m_inner.Read(buffer, offset, count); }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }

        /// <summary>Closing the data stream finishes the transfer; the server's reply is read then.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && !m_closed)
            {
                m_closed = true;
                m_inner.Close();
                if (m_response != null)
                    m_response.Close();
                else
                    using (var response = (FtpWebResponse)m_request.GetResponse())
                    {
                    }
            }
            base.Dispose(disposing);
        }
    }
}
