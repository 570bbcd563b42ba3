/*
 * Passes reference-media messages to a separate METIREFMEDIA process over the network endpoint
 * named RefMediaApp. On the sending side, static methods build a message of newline-separated
 * lines (description, second description, then one media path per line) and send it with a
 * NetworkClient. On the receiving side, an instance calls StartListening to host a NetworkServer
 * on the same endpoint. It parses each message in GetRefMedia and raises the kill, clear or
 * new-media event. A description of DIE connects once synchronously, CLEAR is sent from a
 * background thread, and any other description first starts or restores the helper app, then
 * connects with retries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using NorreRex.Communication;
using NorreRex.Helpers;

namespace NorreRex.UI.PresentationLayer
{
    public class plRefMedia : IDisposable
    {
        #region Declarations
        /// <summary>
        /// Both the client and the server resolve this same name, so the two sides meet on one
        /// endpoint.
        /// </summary>
        private const string ENDPOINT_NAME = "RefMediaApp";
        /// <summary>
        /// Compared as a substring against upper-cased process names in StartRefApp.
        /// </summary>
        private const string REF_APP_NAME = "METIREFMEDIA";
        private const string REF_APP_EXE_NAME = "METIREFMEDIA.exe";

        private bool m_bDisposed;
        private NetworkServer m_nsServer;


        /// <summary>
        /// Receives the two description lines and the media paths parsed from a message.
        /// </summary>
        public delegate void NewRefMediaDelegate(string _strDesc, string _strDesc2, List<string> _lPaths);
        public event NewRefMediaDelegate OnNewRefMedia;

        public delegate void RefMediaDelegate();
        public event RefMediaDelegate OnKillNewRefMedia;
        public event RefMediaDelegate OnClearNewRefMedia;
        #endregion

        #region Properties
        /// <summary>
        /// Hold the most recently parsed message; each new message overwrites them.
        /// </summary>
        public string Description { get; private set; }
        public string Description2 { get; private set; }
        public List<string> MediaPaths { get; private set; }
        #endregion

        #region Constructor 
        public plRefMedia()
        {
            // Created here so the Clear call in GetRefMedia always has a list to work on.
            MediaPaths = new List<string>();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Always uses the background thread, so true means only that the thread started, not that
        /// anything was delivered.
        /// </summary>
        public static bool TrySetRefMedia(string _strDesc, string _strDesc2, List<string> _lPaths)
        {
            try
            {
                return TryConnectAndSend(_strDesc, _strDesc2, _lPaths);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                return false;
            }
        }
        public static bool SetRefMedia(string _strDesc, string _strDesc2, List<string> _lPaths)
        {
            bool bSendResult;
         
            try
            {
                // DIE and CLEAR are control words the listener matches on Description; every other
                // value is treated as real media.
                switch (_strDesc)
                {
                    case "DIE": 
                        // DIE uses a single synchronous connect and never calls StartRefApp, so
                        // killing the helper cannot launch it.
                        bSendResult = ConnectAndSend(_strDesc, _strDesc2, _lPaths);
                        break;

                    case "CLEAR":
                        // CLEAR is sent from a background thread, and the call returns without
                        // waiting.
                        bSendResult = TryConnectAndSend(_strDesc, _strDesc2, _lPaths);
                        break;

                    default:
                        // Media requests start or restore the helper app before connecting.
                        bSendResult = RetryConnectAndSend(_strDesc, _strDesc2, _lPaths);
                        break;
                }
               
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                bSendResult = false;
            }

            return bSendResult;
        }
        private static bool RetryConnectAndSend(string _strDesc, string _strDesc2, List<string> _lPaths)
        {
            NetworkClient ncClient = null;

            try
            {
                StartRefApp();

                ncClient = new NetworkClient();
                NetworkEndpoint endPoint = NetworkEndpoint.GetEndPoint(ENDPOINT_NAME);

                // If no connection is made, nothing is sent, yet the method still returns true;
                // only an exception produces false.
                if (ncClient.ConnectAndRetry(endPoint, 10, 1000))
                {
                    SendContent(_strDesc, _strDesc2, _lPaths, ncClient);
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                return false;
            }
            finally
            {
                // Disconnect and Dispose run only when the client reports it is connected.
                if (ncClient != null && ncClient.IsConnected)
                {
                    ncClient.Disconnect();
                    ncClient.Dispose();
                }
            }

            return true;
        }
        private static bool ConnectAndSend(string _strDesc, string _strDesc2, List<string> _lPaths)
        {
            NetworkClient ncClient = null;

            try
            {
                ncClient = new NetworkClient();
                NetworkEndpoint endPoint = NetworkEndpoint.GetEndPoint(ENDPOINT_NAME);

                // A single connection attempt; a failed connect skips sending and still returns
                // true.
                if (ncClient.Connect(endPoint))
                {
                    SendContent(_strDesc, _strDesc2, _lPaths, ncClient);
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                return false;
            }
            finally
            {
                if (ncClient != null && ncClient.IsConnected)
                {
                    ncClient.Disconnect();
                    ncClient.Dispose();
                }
            }

            return true;
        }

        /// <summary>
        /// Carry arguments to ConnectAndSend_proc, because a parameterless Thread start method
        /// cannot take them directly.
        /// </summary>
        private static string m_strThreadedDesc = "";
        private static string m_strThreadedDesc2 = "";
        private static List<string> m_lThreadedPaths = null;

        private static bool TryConnectAndSend(string _strDesc, string _strDesc2, List<string> _lPaths)
        {
            try
            {
                m_strThreadedDesc = _strDesc;
                m_strThreadedDesc2 = _strDesc2;
                m_lThreadedPaths = _lPaths;

                // The thread runs ConnectAndSend_proc, which reads the three static fields set
                // just above.
                var t = new Thread(ConnectAndSend_proc);
                t.Priority = ThreadPriority.AboveNormal;
                t.Start();
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Exceptions are logged and not rethrown, since no caller is waiting on this thread.
        /// </summary>
        private static void ConnectAndSend_proc()
        {
            NetworkClient ncClient = null;

            try
            {
                ncClient = new NetworkClient();

                NetworkEndpoint endPoint = NetworkEndpoint.GetEndPoint(ENDPOINT_NAME);

                if (ncClient.Connect(endPoint))
                {
                    SendContent(m_strThreadedDesc, m_strThreadedDesc2, m_lThreadedPaths, ncClient);
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
            finally
            {
                if (ncClient != null && ncClient.IsConnected)
                {
                    ncClient.Disconnect();
                    ncClient.Dispose();
                }
            }
            
        }
        /// <summary>
        /// Example: "Pump", "Room 4" and paths a.jpg and b.jpg become four lines, each ended by
        /// Environment.NewLine. A null path list sends only the two description lines, which is how
        /// DIE and CLEAR travel.
        /// </summary>
        private static void SendContent(string _strDesc, string _strDesc2, List<string> _lPaths, NetworkClient _ncClient)
        {
            var sb = new StringBuilder();

            using (var writer = new StringWriter(sb))
            {
                writer.WriteLine(_strDesc);
                writer.WriteLine(_strDesc2);

                if (_lPaths != null)
                {
                    foreach (string mediaPath in _lPaths)
                    {
                        writer.WriteLine(mediaPath);
                    }
                }

                writer.Flush();
                writer.Close();
            }

            _ncClient.Send(sb.ToString());
        }

        /// <summary>
        /// Reads the first two lines as Description and Description2, then collects paths until the
        /// first empty or missing line, so an empty line in the middle cuts the list short. Returns
        /// true only when at least one description is non-empty. For example, "DIE" and "DIE" give
        /// true with no paths.
        /// </summary>
        private bool GetRefMedia(NetworkMessage _msg)
        {
            try
            {
                string buffer = _msg.GetBytesAsString();

                if (!string.IsNullOrEmpty(buffer))
                {
                    using (var reader = new StringReader(buffer))
                    {
                        Description = reader.ReadLine();
                        Description2 = reader.ReadLine();

                        // Cleared before reading, so paths from an earlier message never carry
                        // over, even when this call ends up returning false.
                        MediaPaths.Clear();

                        string mediaPath = reader.ReadLine();
                        while (!string.IsNullOrEmpty(mediaPath))
                        {
                            MediaPaths.Add(mediaPath);
                            mediaPath = reader.ReadLine();
                        }

                        if (!string.IsNullOrEmpty(Description) || !string.IsNullOrEmpty(Description2))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }

            return false;
        }

        public bool StartListening()
        {
            try
            {
                // Any existing server is disposed first, so repeated calls replace it instead of
                // adding a second one. False comes back only if that disposal or the start throws.
                if (StopListening())
                {
                    m_nsServer = new NetworkServer(NetworkEndpoint.GetEndPoint(ENDPOINT_NAME));
                    m_nsServer.OnNewMessage += m_nsServer_OnNewMessage;

                    m_nsServer.Start();

                    return true;
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }

            return false;
        }
        private void m_nsServer_OnNewMessage(NetworkMessage _msg)
        {
            // Takes one message off the server's queue before the message passed in is parsed.
            m_nsServer.MessageQueue.Dequeue();

            if (GetRefMedia(_msg))
            {
                // No event is raised unless all three events have subscribers, so a listener wired
                // only to OnNewRefMedia receives nothing.
                if (OnNewRefMedia != null && OnKillNewRefMedia != null && OnClearNewRefMedia != null)
                {
                    // Only Description is checked here; Description2 does not affect which event
                    // fires.
                    if (Description == "DIE")
                    {
                        OnKillNewRefMedia();
                    }
                    else if (Description == "CLEAR")
                    {
                        OnClearNewRefMedia();
                    }
                    else
                    {
                        OnNewRefMedia(Description, Description2, MediaPaths);
                    }
                }
            } 
        }
        public bool StopListening()
        {
            try
            {
                // With no server running this counts as already stopped and returns true.
                if (m_nsServer == null)
                {
                    return true;
                }

                // If Dispose throws, the field keeps the old reference and the method returns
                // false.
                m_nsServer.Dispose();
                m_nsServer = null;

                return true;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }

            return false;
        }
        public void Dispose()
        {
            // The flag means that only the first Dispose call stops listening.
            if (!m_bDisposed)
            {
                m_bDisposed = true;

                StopListening();
            }
        }

        public static void KillRefApp()
        {
            // Sends DIE in both description fields with no paths, through the single-connect path.
            SetRefMedia("DIE", "DIE", null);
        }
        public static void ClearRefApp()
        {
            // Sends CLEAR in both fields through the background-thread path, so it returns at
            // once.
            SetRefMedia("CLEAR", "CLEAR", null);
        }

        private static void StartRefApp()
        {
            // The helper executable is expected in the application folder.
            string exePath = Path.Combine(FileSystem.GetApplicationPath(), REF_APP_EXE_NAME);
            bool bAppIsOpen = false;
            System.Diagnostics.Process[] allProcesses = System.Diagnostics.Process.GetProcesses();
            foreach(var process in allProcesses)
            {
                // Any process whose upper-cased name contains METIREFMEDIA counts as running. The
                // first match gets its main window restored, and the search stops there.
                if (process.ProcessName.ToUpper().Contains(REF_APP_NAME))
                {
                    bAppIsOpen = true;
                    UI.Helpers.NativeAPI.ShowWindow(process.MainWindowHandle,
                        Helpers.NativeAPI.WindowShowStyle.Restore);
                    break;
                }
            }

            if (!bAppIsOpen)
            {
                // A new process is launched only when no match was found, with its working
                // directory set to the executable's own folder.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(exePath)
                {
                    WorkingDirectory = Path.GetDirectoryName(exePath)
                });
            }
        }
        #endregion
    }
}
