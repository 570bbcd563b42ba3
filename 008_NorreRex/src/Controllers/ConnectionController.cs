/*
 * Tracks whether a server answers by asking an AppCommAgent for the server date and time, where a
 * non-null reply counts as connected. Once StartWatching is called, a timer rechecks the last used
 * URL and raises ConnectionStateChanged only when the result differs from the stored flag. Connect
 * and RefreshStatus test on demand, but only RefreshStatus raises the event. Every test runs under
 * m_LockObject, and a test given a non-null URL stores it in m_LastURL for later checks.
 */
using System;
using System.Threading;

using NorreRex.RestAgents;
using NorreRex.Controllers.EventArguments;
using NorreRex.Application;
using NorreRex.Helpers;

namespace NorreRex.Controllers
{
    public class ConnectionController : IDisposable
    {
        #region Attributes

        /// <summary>
        /// Guards the agent, the connection flag and the timer. Monitor locks are re-entrant, so
        /// TestConnection can lock again inside a caller that already holds the lock without
        /// deadlocking.
        /// </summary>
        private readonly object m_LockObject = new ();

        private AppCommAgent m_agent = new AppCommAgent();

        /// <summary>
        /// Last observed result, which CheckForChange compares against to decide whether to raise
        /// the event.
        /// </summary>
        private bool m_IsConnected;

        public delegate void ConnectionStateChangedHandler(Object _sender, ConnectionStateChangedEventArgs _e);
        public event ConnectionStateChangedHandler ConnectionStateChanged;

        /// <summary>
        /// URL reused by timer checks and by the parameterless TestConnection; it stays null until
        /// SetInitialURL or a test with a non-null URL sets it.
        /// </summary>
        private string m_LastURL;

        private BiomeTimer m_ConnectionStateWatcher;
        private bool m_IsDisposed;

        /// <summary>
        /// True while a timer check runs, so ticks that arrive meanwhile skip instead of queueing
        /// on the lock.
        /// </summary>
        private bool m_watcherBusy;

        #endregion
        #region - Methods -

        /// <summary>
        /// Only stores the URL; it takes no lock and runs no test.
        /// </summary>
        public void SetInitialURL(string _url)
        {
            m_LastURL = _url;
        }

        #endregion
        #region - Properties -

        public string ConnectionState
        {
            // Yields "True" or "False" via bool.ToString.
            get { return this.isConnected.ToString(); }
        }

        public bool SupportsStatusNotifications
        {
            get{return false;}
        }

        public bool isConnected
        {
            get { return m_IsConnected; }
        }
        #endregion

        #region - Connection State Stuff -

        #region - Methods -

        public void StartWatching()
        {
            try
            {
                Monitor.Enter(m_LockObject);

                // AutoReset true makes the timer fire repeatedly rather than once.
                m_ConnectionStateWatcher = new BiomeTimer(10000);
                m_ConnectionStateWatcher.Elapsed += ConnectionStateWatcherElapsed;
                m_ConnectionStateWatcher.AutoReset = true;
                m_ConnectionStateWatcher.Enabled = true;
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        public void StopWatching()
        {
            if (m_ConnectionStateWatcher != null)
            {
                m_ConnectionStateWatcher.Enabled = false;

                m_ConnectionStateWatcher.Elapsed -= ConnectionStateWatcherElapsed;
                m_ConnectionStateWatcher.Dispose();
                m_ConnectionStateWatcher = null;
            }
        }

        private void ConnectionStateWatcherElapsed(Object _sender)
        {
            // Previous check is STILL running, don't do this one... just return
            if (!m_watcherBusy)
            {
                // Use a monitor lock in case the timer check is still running
                // future checks may come while we are waiting on the lock
                try
                {
                    Monitor.Enter(m_LockObject);

                    // stop the timer until we are done....just in case this check takes too long
                    m_ConnectionStateWatcher.Stop();
                    m_ConnectionStateWatcher.Enabled = false;

                    m_watcherBusy = true;

                    // Uses m_LastURL; if that is null, the agent keeps whatever base URL it had
                    // before.
                    CheckForChange(m_LastURL);
                }
                finally
                {
                    // kick off the timer again
                    if (m_ConnectionStateWatcher != null)
                    {
                        m_ConnectionStateWatcher.Enabled = true;
                        m_ConnectionStateWatcher.Start();
                    }

                    // Cleared before the lock is released, so the next tick can run a check.
                    m_watcherBusy = false;

                    Monitor.Exit(m_LockObject);
                }
            }
        }

        private void CheckForChange(string _url)
        {
            bool isNowConnected = TestConnection(_url);
            if (isNowConnected)
            {
                TraceFileHelper.Verbose("Currently connected.");
            }
            else
            {
                TraceFileHelper.Verbose("Currently not connected.");
            }

            // See if the value changed since the last time checked...
            if (isNowConnected != m_IsConnected)
            {
                m_IsConnected = isNowConnected;

                if (ConnectionStateChanged != null)
                {
                    // The sender is always passed as null.
                    ConnectionStateChanged(null, new ConnectionStateChangedEventArgs(isNowConnected));
                }
            }

        }

        #endregion

        #endregion
        #region - Public Methods -



        /// <summary>
        /// Timer checks always use the non-quick test.
        /// </summary>
        private bool TestConnection(string _url)
        {
            return TestConnection(_url, false);
        }

        public bool TestConnection()
        {
            return TestConnection(m_LastURL);
        }

        /// <summary>
        /// Forcing false means the next successful timer check sees a change and raises the event.
        /// </summary>
        public void ResetConnectedState()
        {
            m_IsConnected = false;
        }

        public void RefreshStatus(string _url) { this.RefreshStatus(_url, false); }
        /// <summary>
        /// Raises the event even when the status did not change; the event is raised after the lock
        /// is released.
        /// </summary>
        public void RefreshStatus(string _url, bool _bQuick)
        {
            bool newStatus = false;
            try
            {
                Monitor.Enter(m_LockObject);

                m_IsConnected = TestConnection(_url, _bQuick);
                newStatus = m_IsConnected;
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }

            if (ConnectionStateChanged != null)
            {
                ConnectionStateChanged(null, new ConnectionStateChangedEventArgs(newStatus));
            }

        }

        public void Connect(string _target)
        {
            Connect(_target, false);
        }

        /// <summary>
        /// Updates the flag without raising the event, so a later timer check with the same result
        /// reports nothing.
        /// </summary>
        public void Connect(string _target, bool _quick)
        {
            try
            {
                Monitor.Enter(m_LockObject);

                m_IsConnected = TestConnection(_target, _quick);
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        public void Disconnect()
        {
            try
            {
                Monitor.Enter(m_LockObject);
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        /// m_IsDisposed makes repeat calls do nothing; setting the event to null drops all
        /// subscribers.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Monitor.Enter(m_LockObject);

                if (!m_IsDisposed)
                {
                    m_IsDisposed = true;

                    if (m_ConnectionStateWatcher != null)
                    {
                        m_ConnectionStateWatcher.Enabled = false;
                        m_ConnectionStateWatcher.Dispose();
                    }

                    ConnectionStateChanged = null;

                    DisposePlatformSpecific();
                }
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        #endregion
        #region - Private Methods -

        /// <summary>
        /// A null URL leaves both m_LastURL and the agent's base URL unchanged. Any exception is
        /// logged and reported as not connected.
        /// </summary>
        private bool TestConnection(string _url, bool _bQuick)
        {
            try
            {
                Monitor.Enter(m_LockObject);

                if (_url != null)
                {
                    m_LastURL = _url;
                }
                if (_url != null)
                {
                    m_agent.SetAppCommBaseUrl(_url);
                }
                // this will return a value if we are connected
                if(m_agent.GetServerDateTime(_bQuick) != null)
                {
                    return true;
                }
                return false;
                
            }
            catch (Exception _ex)
            {
                TraceFileHelper.Exception(_ex);
                return false;
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        private void DisposePlatformSpecific()
        {
        }

        #endregion
    }
}
