/*
 * Wraps a System.Timers.Timer and re-raises its Elapsed event with only this wrapper as the
 * sender, so a handler can compare the sender with the timer it holds and ignore ticks from one it
 * has replaced. Interval, AutoReset, Enabled, Start, Stop and Dispose pass straight through to the
 * inner timer.
 */
using System;
using System.Timers;

namespace NorreRex.Application
{
    /// <summary>
    /// A System.Timers.Timer whose Elapsed handlers take only the sender (this timer).
    /// </summary>
    public class BiomeTimer : IDisposable
    {
        public delegate void ElapsedHandler(object _sender);

        public event ElapsedHandler Elapsed;

        private readonly Timer m_timer;

        public BiomeTimer()
        {
            m_timer = new Timer();
            m_timer.Elapsed += OnElapsed;
        }

        public BiomeTimer(double _interval)
        {
            m_timer = new Timer(_interval);
            m_timer.Elapsed += OnElapsed;
        }

        /// <summary>
        /// Milliseconds.
        /// </summary>
        public double Interval
        {
            get { return m_timer.Interval; }
            set { m_timer.Interval = value; }
        }

        public bool AutoReset
        {
            get { return m_timer.AutoReset; }
            set { m_timer.AutoReset = value; }
        }

        public bool Enabled
        {
            get { return m_timer.Enabled; }
            set { m_timer.Enabled = value; }
        }

        public void Start()
        {
            m_timer.Start();
        }

        public void Stop()
        {
            m_timer.Stop();
        }

        public void Dispose()
        {
            m_timer.Dispose();
        }

        private void OnElapsed(object _sender, ElapsedEventArgs _e)
        {
            // The event is copied to a local before the null check, so a handler removed on
            // another thread between the check and the call cannot leave a null delegate to
            // invoke.
            ElapsedHandler handler = Elapsed;
            // The inner timer's sender is dropped and this wrapper is passed instead, which is the
            // reference AbstractTimerWorker checks before restarting.
            if (handler != null) handler(this);
        }
    }
}
