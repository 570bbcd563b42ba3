/*
 * Stores media blobs as files on an FTPS server through the AlexPilotti FTPS client, treating the
 * server argument as a folder and the key as a file name inside it. Each public operation opens a
 * new connection through CreateClient, using the credentials and the optional certificate callback
 * kept from the constructor.
 */
using System;
using System.Net.Security;
using AlexPilotti.FTPS.Client;
using AlexPilotti.FTPS.Common;

namespace NorreRex.ServerMedia.Managers
{
    public class FTPSecureStorage : BaseMediaStorage
    {
        protected const string FTP_URI_FORMAT = "ftp://{0}";
        protected string m_HostName;
        protected string m_UserName;
        protected string m_Password;
        protected RemoteCertificateValidationCallback m_ValidationCallback;

        public FTPSecureStorage(string _hostname, string _username, string _password, RemoteCertificateValidationCallback _validationCallback = null)
        {
            m_HostName = _hostname;
            m_UserName = _username;
            m_Password = _password;
            m_ValidationCallback = _validationCallback;
        }

        /// <summary>
        /// The folder is created first, with any failure ignored. The stream is then copied from
        /// its current position into the remote file at server/key; for example, server "media" and
        /// key "a.jpg" write "media/a.jpg".
        /// </summary>
        public override void StoreBlobData(System.IO.Stream _stream, string _server, string _key)
        {
            var client = CreateClient();
            CreateFolder(client, _server);
            using (FTPStream destination = client.PutFile(string.Format("{0}/{1}", _server, _key)))
            {
                _stream.CopyTo(destination);
            }
        }

        /// <summary>
        /// Buffers the whole remote file in memory before returning it as an array.
        /// </summary>
        public override byte[] GetBlobData(string _server, string _key)
        {
            var client = CreateClient();
            using (FTPStream source = client.GetFile(string.Format("{0}/{1}", _server, _key)))
            using (var data = new System.IO.MemoryStream())
            {
                source.CopyTo(data);
                return data.ToArray();
            }
        }

        public override void DeleteBlob(string _server, string _key)
        {
            CreateClient().DeleteFile(string.Format("{0}/{1}", _server, _key));
        }

        /// <summary>
        /// Creates the given folder relative to the currently selected directory
        /// </summary>
        /// <param name="_folderName">Name of the folder to create</param>
        protected virtual void CreateFolder(FTPSClient _client, string _folderName)
        {
            // MakeDir failures, including a folder that already exists, are swallowed so storing
            // can continue. Any real problem then shows up when the file itself is written.
            try
            {
                _client.MakeDir(_folderName);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates an ftp client using the credentials provided in the constructor
        /// </summary>
        protected FTPSClient CreateClient()
        {
            var client = new FTPSClient();
            // When a certificate callback was supplied it is handed to Connect; otherwise Connect
            // is called without one.
            if (m_ValidationCallback != null)
            {
                client.Connect(m_HostName, new System.Net.NetworkCredential(m_UserName, m_Password), (ESSLSupportMode)63, m_ValidationCallback);
            }
            else
            {
                client.Connect(m_HostName, new System.Net.NetworkCredential(m_UserName, m_Password), (ESSLSupportMode)63);
            }
            return client;
        }
    }
}
