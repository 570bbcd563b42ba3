using System;
using NorreRex.Helpers;

namespace NorreRex.Application
{
    /// <summary>
    /// Runs TimerElapsed every Interval milliseconds between Start and Stop. A pass that throws is
    /// logged and the timer goes on; passes never overlap.
    /// </summary>
    public abstract class AbstractTimerWorker
    {
        private readonly object m_lock = new object();
        private BiomeTimer m_timer;

        protected AbstractTimerWorker()
        {
            Initialize();
        }

        /// <summary>
        /// Resets the worker's state; called on construction.
        /// </summary>
        protected virtual void Initialize()
        {
        }

        protected abstract int Interval { get; }

        protected abstract void TimerElapsed(object _sender);

        public bool Running
        {
            get { return m_timer != null; }
        }

        public virtual void Start()
        {
            lock (m_lock)
            {
                if (m_timer != null) return;
                m_timer = new BiomeTimer(Interval) { AutoReset = false };
                m_timer.Elapsed += OnTimerElapsed;
                m_timer.Start();
            }
        }

        public virtual void Stop()
        {
            lock (m_lock)
            {
                if (m_timer == null) return;
                m_timer.Elapsed -= OnTimerElapsed;
                m_timer.Dispose();
                m_timer = null;
            }
        }

        private void OnTimerElapsed(object _sender)
        {
            try
            {
                TimerElapsed(_sender);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
            finally
            {
                // The next pass is timed from the end of this one.
                lock (m_lock)
                {
                    if (m_timer != null && ReferenceEquals(m_timer, _sender)) m_timer.Start();
                }
            }
        }
    }
}
