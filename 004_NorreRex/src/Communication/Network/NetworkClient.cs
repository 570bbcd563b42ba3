/*
 * Holds one TCP connection to an endpoint and writes length-prefixed UTF-8 messages on it. Connect
 * always drops any earlier connection first, ConnectAndRetry repeats Connect with a pause between
 * tries, and Send needs a successful Connect before it.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace NorreRex.Communication
{
    /// <summary>
    /// Sends messages to a NetworkServer. Each message goes as a 4-byte length then its UTF-8 bytes.
    /// </summary>
    public class NetworkClient : IDisposable
    {
        private TcpClient m_tcpClient;

        public bool IsConnected
        {
            get { return m_tcpClient != null && m_tcpClient.Connected; }
        }

        public bool Connect(NetworkEndpoint _endPoint)
        {
            Disconnect();

            try
            {
                m_tcpClient = new TcpClient();
                m_tcpClient.Connect(_endPoint.EndPoint);
            }
            catch (SocketException)
            {
                // A failed connect clears the client, so IsConnected then reports false.
                Disconnect();
            }

            return IsConnected;
        }

        public bool ConnectAndRetry(NetworkEndpoint _endPoint, int _tries, int _delayMs)
        {
            // With _tries at 0 or below no connection is tried and false is returned.
            for (int i = 0; i < _tries; i++)
            {
                if (Connect(_endPoint))
                {
                    return true;
                }

                // The pause also follows the last failed try, just before false is returned.
                Thread.Sleep(_delayMs);
            }

            return false;
        }

        public void Send(string _text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(_text);
            NetworkStream stream = m_tcpClient.GetStream();
            // The prefix counts bytes, not characters, so text with multi-byte UTF-8 characters is
            // framed correctly.
            stream.Write(BitConverter.GetBytes(bytes.Length), 0, 4);
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }

        public void Disconnect()
        {
            if (m_tcpClient != null)
            {
                m_tcpClient.Close();
                m_tcpClient = null;
            }
        }

        public void Dispose()
        {
            Disconnect();
        }
    }
}
