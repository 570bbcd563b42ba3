/*
 * Accepts one TCP client at a time on a background thread, reads length-prefixed messages until
 * that client disconnects, then waits for the next. Each message is enqueued on MessageQueue
 * before OnNewMessage fires, both on the listening thread. Start must be called once before
 * anything can arrive; Dispose stops the listener, which makes the blocked accept throw and ends
 * the thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace NorreRex.Communication
{
    /// <summary>
    /// Listens on an endpoint and queues each message a NetworkClient sends; OnNewMessage is raised
    /// on the listening thread after the message is queued, and handlers take it off the queue.
    /// </summary>
    public class NetworkServer : IDisposable
    {
        public delegate void NewMessageDelegate(NetworkMessage _msg);
        public event NewMessageDelegate OnNewMessage;

        private readonly NetworkEndpoint m_endPoint;
        private TcpListener m_listener;
        private Thread m_thread;

        /// <summary>
        /// Filled in arrival order; nothing in this class removes entries.
        /// </summary>
        public Queue<NetworkMessage> MessageQueue { get; private set; }

        public NetworkServer(NetworkEndpoint _endPoint)
        {
            m_endPoint = _endPoint;
            MessageQueue = new Queue<NetworkMessage>();
        }

        public void Start()
        {
            m_listener = new TcpListener(m_endPoint.EndPoint);
            m_listener.Start();

            m_thread = new Thread(Listen_proc);
            m_thread.IsBackground = true;
            m_thread.Start();
        }

        private void Listen_proc()
        {
            // A local copy, so Dispose setting the field to null does not reach the running loop;
            // stopping the listener ends it through an exception instead.
            TcpListener listener = m_listener;

            try
            {
                while (true)
                {
                    // Only one client is served at a time; a second connection waits until the
                    // current one closes.
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (var reader = new BinaryReader(client.GetStream()))
                    {
                        try
                        {
                            while (true)
                            {
                                // The 4-byte little-endian prefix gives the payload size, matching
                                // what NetworkClient.Send writes.
                                int length = reader.ReadInt32();
                                var msg = new NetworkMessage(reader.ReadBytes(length));

                                MessageQueue.Enqueue(msg);

                                if (OnNewMessage != null)
                                {
                                    OnNewMessage(msg);
                                }
                            }
                        }
                        catch (EndOfStreamException)
                        {
                            // The client has disconnected.
                        }
                        catch (IOException)
                        {
                        }
                    }
                }
            }
            catch (SocketException)
            {
                // The listener was stopped.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        public void Dispose()
        {
            if (m_listener != null)
            {
                m_listener.Stop();
                m_listener = null;
            }
        }
    }
}
