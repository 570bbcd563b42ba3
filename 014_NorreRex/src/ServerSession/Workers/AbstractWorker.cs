using NorreRex.Application;
using NorreRex.Database.Configuration;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;
using System;
using System.Threading.Tasks;

namespace NorreRex.ServerSession.Workers
{
    /// <summary>
    /// Base worker class for processing various work. 
    /// </summary>
    public abstract class AbstractWorker
    {
        /// <summary>
        /// Whether or not to stop work after the current iteration.
        /// </summary>
        protected bool m_stop = false;
        /// <summary>
        /// Main worker timer that drives the work.
        /// </summary>
        protected BiomeTimer m_timer;
        /// <summary>
        /// Name of the worker.
        /// </summary>
        protected string m_strWorkerName;
        /// <summary>
        /// Lock for the timer.
        /// </summary>
        private readonly object m_timerLock = new object();
        /// <summary>
        /// Timer interval in milliseconds.
        /// </summary>
        protected int m_timerInterval = 60000; // Default of 60000 ms or 1 minute.
        /// <summary>
        /// Whether or not timer auto-resets.
        /// </summary>
        protected bool m_bAutoReset = true;

        #region Properties

        /// <summary>
        /// Database config for server objects.
        /// </summary>
        protected DatabaseConfig DataDBConfig { get; private set; }
        /// <summary>
        /// Database config for logging.
        /// </summary>
        protected DatabaseConfig LoggingDBConfig { get; private set; }
        /// <summary>
        /// Database config for directories.
        /// </summary>
        protected DatabaseConfig DiscoveryDBConfig { get; private set; }

        #endregion

        #region Construction
        /// <summary>
        /// Not callable, so every worker must go through a constructor that sets a name and loads
        /// its database configs.
        /// </summary>
        private AbstractWorker() // Prevent default constructor.
        {
        }

        /// <summary>
        /// Main constructor for all workers.
        /// </summary>
        /// <param name="_name">Worker name.</param>
        public AbstractWorker(string _name)
        {
            this.m_strWorkerName = _name;

            #region Configuration

            // Configs are loaded once per worker instance; the "Logging" and "Discovery" configs
            // may come back null, which is why only the logging one is null-checked before
            // tracing.
            DataDBConfig = NorreRex.Configuration.ConfigurationManager.GetDatabaseConfig("Data");
            LoggingDBConfig = NorreRex.Configuration.ConfigurationManager.GetDatabaseConfig("Logging");
            DiscoveryDBConfig = NorreRex.Configuration.ConfigurationManager.GetDatabaseConfig("Discovery");

            // The elastic log host is read only so it can be traced here; an empty or missing
            // setting is simply not logged.
            string elasticLogHost = NorreRex.Helpers.Config.GetSettingValue("ElasticLogHost");

            TraceFileHelper.Verbose("Database config for worker {0}", this.ToString());
            TraceFileHelper.Verbose("Data DB Config: " + DataDBConfig);
            if (LoggingDBConfig != null)
            {
                TraceFileHelper.Verbose("Logging DB Config: " + LoggingDBConfig);
            }
            if (!string.IsNullOrEmpty(elasticLogHost))
            {
                TraceFileHelper.Verbose("Elastic Log Host: " + elasticLogHost);
            }

            #endregion

        }

        /// <summary>
        /// Control the Data database manually by constructing with the config file path of your choice.
        /// </summary>
        /// <param name="_dataDb">Configuration key where <see cref="DatabaseConfig"/> is located.</param>
        /// <param name="_name">Worker name.</param>
        protected AbstractWorker(string _dataDb, string _name)
        {
            // This constructor loads only the Data config; LoggingDBConfig and DiscoveryDBConfig
            // stay null for workers built through it.
            this.m_strWorkerName = _name;

            TraceFileHelper.Verbose("Database config for worker {0}", this.ToString());
            // With a null or empty key, DataDBConfig stays null, and any later use of it by a
            // subclass must allow for that.
            if (!string.IsNullOrEmpty(_dataDb))
            {
                this.DataDBConfig = NorreRex.Configuration.ConfigurationManager.GetDatabaseConfig(_dataDb);
                TraceFileHelper.Verbose("Data DB Config: " + DataDBConfig);
            }
        }

        #endregion

        #region Management

        /// <summary>
        /// Performs the worker's work for each timer interval.
        /// </summary>
        /// <param name="_sender"></param>
        protected abstract void TimerElapsed(object _sender);

        /// <summary>
        /// Start doing work on a timer. 
        /// </summary>
        public virtual void Start()
        {
            // Clear the stop flag before the timer exists, so a restart after Stop() is not cut
            // short by the earlier request.
            m_stop = false;
            lock (m_timerLock)
            {
                // Each Start builds a fresh timer, because Stop() disposes the old one and sets
                // the field to null.
                m_timer = new BiomeTimer(m_timerInterval)
                {
                    AutoReset = m_bAutoReset
                };
                m_timer.Elapsed += InternalTimerElapsed;
                // Run the first pass at once on a pool thread rather than waiting a whole
                // interval; it is started under the lock, but it takes the lock itself and so
                // waits until Start releases it.
                Task.Run(() => InternalTimerElapsed(m_timer));
            }
        }

        /// <summary>
        /// Stop doing work on the timer.
        /// </summary>
        public virtual void Stop()
        {
            // Set the flag first, so loops that check m_stop end early even while this call waits
            // on the lock.
            m_stop = true;
            lock (m_timerLock)
            {
                // Stop can be called twice or before Start; the null check makes the second call
                // do nothing.
                if (m_timer != null)
                {
                    // Unhook the handler before disposing, so an Elapsed event already queued
                    // cannot fire back into this worker.
                    m_timer.Elapsed -= InternalTimerElapsed;
                    m_timer.Enabled = false;
                    m_timer.Dispose();
                    m_timer = null;
                }
            }
        }

        /// <summary>
        /// Internal timer callback that performs work.
        /// </summary>
        /// <param name="_sender"></param>
        private void InternalTimerElapsed(object _sender)
        {
            // This runs both from the Start task and from timer events; the lock and the null
            // checks keep the two paths from working on a timer that Stop has already disposed.
            try
            {
                // Ensure threads have values set for logging.
                if (System.Threading.Thread.CurrentThread.IsBackground)
                {
                    // Only background threads get per-thread log defaults, and the finally block
                    // clears them again, so values do not carry over into the next use of a pooled
                    // thread.
                    NorreRex.Helpers.TraceFileHelper.DefaultLogValues = new NorreRex.Helpers.TraceFileHelper.SystemLog
                    {
                        WorkerId = m_strWorkerName
                    };
                }

                // Stop the timer and perform the work.
                this.Running = true;
                lock (m_timerLock)
                {
                    // If Stop ran first, the timer is gone; return without doing work, and the
                    // finally block will not restart anything.
                    if (m_timer == null) return;
                    // Pause the timer while the work runs, so passes never overlap even when one
                    // pass takes longer than the interval.
                    m_timer.Stop();
                    m_timer.Enabled = false;
                }
                // Called outside the lock so that Stop() is never blocked for the whole length of
                // a pass.
                TimerElapsed(_sender);
                // Worker implements timer elapsed.
            }
            catch (Exception ex)
            {
                // Failsafe trace to file even if ElasticSearch failed.
                try
                {
                    TraceFileHelper.Exception("Failed to perform work for " + ToString() + ".");
                    TraceFileHelper.Exception(ex);
                }
                catch
                {
                    // If logging itself throws, wait a second before the timer is restarted, so a
                    // logging failure does not become a fast retry loop.
                    System.Threading.Thread.Sleep(1000);
                }
            }
            finally
            {
                // Clear only what the try block set, which was only on background threads.
                if (System.Threading.Thread.CurrentThread.IsBackground)
                {
                    NorreRex.Helpers.TraceFileHelper.DefaultLogValues = null;
                }

                // Restart the timer.
                this.Running = false;
                lock (m_timerLock)
                {
                    // Restart only if Stop has not disposed the timer while the work was running;
                    // the interval therefore counts from the end of the pass, not from its start.
                    if (m_timer != null)
                    {
                        m_timer.Enabled = true;
                        m_timer.Start();
                    }
                }
            }
        }
        #endregion


        /// <summary>
        /// Whether or not the worker is currently performing work.
        /// </summary>
        public bool Running { get; protected set; }

        /// <summary>
        /// Clean-up anything before shutting down the workers.
        /// </summary>
        public virtual void CleanUp()
        {
            // Allow workers to override, however some may want to override Stop() too.
        }
    }
}
