/*
 * Drives one RequestManager, either the image request queue or the persistence request queue as
 * chosen at construction, and pairs it with a disconnected agent over the same RequestQueue. A
 * caller invokes Tick repeatedly with the connection state. When connected and a check is due,
 * Tick dispatches undispatched requests; when the DLQ period passes or RetryDLQ is set, it purges
 * completed requests and resets failed ones. Start and Stop toggle Running, which gates the
 * periodic checks and all DLQ work. The count getters cache their last value and use a
 * non-blocking lock, so status readers never wait. Dispose stops the controller and releases the
 * manager and the agent.
 */
using System;
using System.Data;
using System.Threading;
using NorreRex.Controllers.Configuration;
using NorreRex.DAOs;
using NorreRex.DisconnectedAgent;
using NorreRex.Helpers;
using NorreRex.LocalStorage.DisconnectedAgent;

namespace NorreRex.Controllers
{
    internal class QueueController : IDisposable
    {
        public int PendingStateChangeCount
        {
            // Returns 0 once Dispose has cleared the request manager.
            get { return m_RequestManager?.PendingStateChangeCount ?? 0; }
        }

        /// <summary>
        /// True only while Tick is executing.
        /// </summary>
        public bool Processing { get; private set; }
        public bool Running { get; private set; }

        /// <summary>
        /// Forces a DLQ pass on the next connected Tick while Running; that Tick clears it. If
        /// Running is false, the flag stays set.
        /// </summary>
        public bool RetryDLQ { get; set; }

        public MobileCoreController MobileCoreController { get; private set; }

        private readonly object m_LockObject = new object();

        /// <summary>
        /// Measured in seconds, since Tick adds it with AddSeconds to the last check time.
        /// </summary>
        public int RequestQueueCheckPeriod { get; set; }

        /// <summary>
        /// Measured in seconds; it controls how often completed requests are purged and failed ones
        /// reset.
        /// </summary>
        public int RequestDLQCheckPeriod { get; set; }

        public int MaxRequestPerDispatchCycle
        {
            get { return m_RequestManager.MaxRequestCount; }
            set { m_RequestManager.MaxRequestCount = value; }
        }

        /// <summary>
        /// True from construction, so the first connected Tick dispatches even before Start and
        /// before any period has passed.
        /// </summary>
        public bool InitialConnection { get; set; }

        private RequestManager m_RequestManager;
        private IDisconnectedAgent m_Agent;

        private readonly bool m_IsImageQueueController;
        /// <summary>
        /// Set when the backlog exceeds one dispatch cycle, so the next connected Tick dispatches
        /// again without waiting for RequestQueueCheckPeriod.
        /// </summary>
        private bool m_MoreData;
        private DateTime m_LastRequestQueueCheck;
        /// <summary>
        /// Starts at DateTime.MinValue, so the first connected, running Tick performs a DLQ pass.
        /// </summary>
        private DateTime m_LastRequestDLQCheck;

        /// <summary>
        /// Last values read successfully, returned when TryEnter fails; both are 0 until the first
        /// successful read.
        /// </summary>
        private int m_lastUndispatchedCount;
        private int m_lastTotalRequestCount;

        /// <summary>
        /// Creates a request or image queue controller
        /// </summary>
        /// <param name="_mcc">Mobile core controller</param>
        /// <param name="_isImageController">True for the image queue controller</param>
        public QueueController(MobileCoreController _mcc, bool _isImageController)
        {
            MobileCoreController = _mcc;
            m_IsImageQueueController = _isImageController;
            InitialConnection = true;

            if (_isImageController)
            {
                // The image settings are cast to RequestQueueSettings, which throws
                // InvalidCastException if they are a different type.
                RequestDLQCheckPeriod =
                    ((RequestQueueSettings) _mcc.Settings.ImageRequestQueueSettings).DLQCheckPeriod;

                RequestQueueCheckPeriod =
                    ((RequestQueueSettings) _mcc.Settings.ImageRequestQueueSettings).RequestCheckPeriod;



                var parallelThreads = ((RequestQueueSettings) _mcc.Settings.ImageRequestQueueSettings).ParallelThreads;
                // A value of 0 or less falls back to the processor count; for example, 0 on a
                // 4-core device gives 4. The persistence branch never sets ParallelThreads.
                parallelThreads = parallelThreads > 0 ? parallelThreads : Environment.ProcessorCount;

                // Create request manager object
                m_RequestManager = new RequestManager(_mcc, true)
                {
                    ParallelThreads = parallelThreads,

                    MaxRequestCount =
                        ((RequestQueueSettings) _mcc.Settings.ImageRequestQueueSettings).MaxRequestCount,

                    IntraEventSleepPeriod =
                        ((RequestQueueSettings) _mcc.Settings.ImageRequestQueueSettings).IntraEventSleepPeriod
                };

                var imageRequest = m_RequestManager.RequestQueue;
                // The agent shares the manager's RequestQueue instead of creating its own.
                m_Agent = new BlobRequestDisconnectedAgent(imageRequest);
            }
            else
            {
                RequestDLQCheckPeriod =
                    _mcc.Settings.RequestQueueSettings.DLQCheckPeriod;

                RequestQueueCheckPeriod =
                    _mcc.Settings.RequestQueueSettings.RequestCheckPeriod;

                m_RequestManager = new RequestManager(_mcc, false)
                {
                    MaxRequestCount =
                        _mcc.Settings.RequestQueueSettings.MaxRequestCount,

                    IntraEventSleepPeriod =
                        _mcc.Settings.RequestQueueSettings.IntraEventSleepPeriod
                };

                var persistanceRequest = m_RequestManager.RequestQueue;
                m_Agent = new BiomeDisconnectedAgent(persistanceRequest);
            }
        }

        public int GetUndispatchedRequestQueueCount()
        {
            // Locks on this instance, not on m_LockObject, so this read does not wait for Tick. It
            // only falls back to the cached count when another count read holds the monitor.
            if (Monitor.TryEnter(this))
            {
                try
                {
                    m_lastUndispatchedCount = m_RequestManager.getUndispatchedRequestCount();
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }

            return m_lastUndispatchedCount;
        }

        public int GetTotalRequestQueueCount()
        {
            if (Monitor.TryEnter(this))
            {
                try
                {
                    m_lastTotalRequestCount = m_RequestManager.GetTotalRequestCount();
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }

            return m_lastTotalRequestCount;
        }

        /// <summary>
        /// Read without any lock held.
        /// </summary>
        public bool IsObjectRequestedButUndispatched(Guid _objectGuid)
        {
            return m_RequestManager.isObjectRequestedButUndispatched(_objectGuid);
        }

        public int GetFailedRequestCount()
        {
            return m_RequestManager.getFailedRequestCount();
        }

        public IDisconnectedAgent DisconnectedAgent
        {
            get { return m_Agent; }
        }

        /// <summary>
        /// Both branches make the same Dispatch call; they differ only in their trace text.
        /// </summary>
        private void InternalDispatch()
        {
            if (m_IsImageQueueController)
            {
                TraceFileHelper.Verbose("Dispatching Image Requests Beginning.");
                m_RequestManager.Dispatch();
                TraceFileHelper.Verbose("Dispatching Image Requests Complete.");
            }
            else
            {
                TraceFileHelper.Verbose("Dispatching Persistance Requests Beginning.");
                m_RequestManager.Dispatch();
                TraceFileHelper.Verbose("Dispatching Persistance Requests Complete.");
            }
        }

        public bool IsReadyForCheck()
        {
            // A check is ready in three cases: the period has elapsed and the controller is
            // Running, InitialConnection is still set, or a backlog is pending. Example: with a 30
            // s period and the last check 31 s ago, it is ready only if Running; InitialConnection
            // or m_MoreData make it ready regardless.
            return ((DateTime.Now > m_LastRequestQueueCheck.AddSeconds(RequestQueueCheckPeriod) && Running) ||
                    InitialConnection || m_MoreData);
        }

        /// <summary>
        /// A bad connection skips all work, including DLQ passes.
        /// </summary>
        public void Tick(bool _goodConnection)
        {
            try
            {
                // One lock per instance serializes Tick calls.
                Monitor.Enter(m_LockObject);
                Processing = true;
                // The same start timestamp is recorded for both checks, so dispatch time does not
                // push the next check later.
                DateTime timeAtStart = DateTime.Now;

                if (_goodConnection)
                {
                    if (IsReadyForCheck())
                    {
                        if (InitialConnection)
                        {
                            InitialConnection = false;
                        }

                        int undispatchedRequestCount = m_RequestManager.getUndispatchedRequestCount();
                        if (undispatchedRequestCount > 0)
                        {
                            // Example with MaxRequestCount 50: 120 undispatched requests set the
                            // backlog flag so the next tick dispatches again, while exactly 50
                            // clear it.
                            if (undispatchedRequestCount > m_RequestManager.MaxRequestCount)
                            {
                                m_MoreData = true;
                            }
                            else
                            {
                                m_MoreData = false;
                            }

                            InternalDispatch();
                        }
                        else
                        {
                            m_MoreData = false;

                            if (m_IsImageQueueController)
                            {
                                TraceFileHelper.Verbose("No Image Requests to dispatch.");
                            }
                            else
                            {
                                TraceFileHelper.Verbose("No Persistance Requests to dispatch.");
                            }
                        }

                        // Advanced only when a check actually ran.
                        m_LastRequestQueueCheck = timeAtStart;
                    }

                    if (timeAtStart > m_LastRequestDLQCheck.AddSeconds(RequestDLQCheckPeriod) || RetryDLQ)
                    {
                        // When not Running, neither the DLQ timestamp nor RetryDLQ changes, so the
                        // pass happens as soon as Running is set again.
                        if (Running)
                        {
                            m_LastRequestDLQCheck = timeAtStart;
                            RetryDLQ = false;

                            // Completed requests are purged before failed ones are reset.
                            PurgeCompletedRequests();

                            // Retry failed requests
                            MonitorDLQ();
                        }
                    }
                }
            }
            finally
            {
                Processing = false;
                Monitor.Exit(m_LockObject);
            }
        }

        private void PurgeCompletedRequests()
        {
            TraceFileHelper.Verbose("Purging Completed Requests - Started");
            m_RequestManager.RequestQueue.PurgeCompleteRequests();
            TraceFileHelper.Verbose("Purging Completed Requests - Completed");
        }

        public void Start(MobileCoreController _mcc)
        {
            Running = true;
            // Points the manager at the controller's AppCommAgent. After Dispose the manager is
            // null, so only Running changes.
            m_RequestManager?.UpdateWebRequestDataAgents(_mcc.AppCommAgent);
        }

        public void Stop()
        {
            Running = false;

            if (m_IsImageQueueController)
            {
                TraceFileHelper.Verbose("Image Queue Controller Stopped");
            }
            else
            {
                TraceFileHelper.Verbose("Persistance Queue Controller Stopped");
            }
        }

        public void MonitorDLQ()
        {
            TraceFileHelper.Verbose("Monitoring failed requests");

            int failedRequestCount = m_RequestManager.getFailedRequestCount();
            if (failedRequestCount > 0)
            {
                TraceFileHelper.Info(String.Format("Resetting {0} failed requests",
                    failedRequestCount));
                // Resets through ResetFailedDispatchState only when the manager reports at least
                // one failure; ResetAllFailedMessages calls ResetAllFailedDispatchState instead.
                m_RequestManager.RequestQueue.ResetFailedDispatchState();
            }
        }

        public void ResetAllFailedMessages()
        {
            m_RequestManager.RequestQueue.ResetAllFailedDispatchState();
        }

        public System.Collections.Generic.List<Request> GetAllRequests()
        {
            // Returns null once Dispose has cleared the manager.
            return m_RequestManager?.getAllRequests();
        }

        public DataSet RunUnsafeSQL(string _sql)
        {
            // Passes the SQL text straight to the request manager and returns its DataSet.
            return m_RequestManager.RunUnsafeSQL(_sql);
        }

        public void Dispose()
        {
            // Stop runs first so Running is false before the manager is released.
            Stop();
            m_RequestManager.Dispose();
            m_RequestManager = null;
            // The agent is disposed only if its type implements IDisposable; otherwise the
            // reference is kept.
            if ((m_Agent != null) && (m_Agent is IDisposable))
            {
                ((IDisposable)m_Agent).Dispose();
                m_Agent = null;
            }
        }
    }
}
