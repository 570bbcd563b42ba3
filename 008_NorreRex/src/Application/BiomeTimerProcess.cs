using System;
using System.Threading;

namespace NorreRex.Application
{
    /// <summary>
    /// Runs a process every interval on the timer's thread. A tick that comes while the previous
    /// run is still going is skipped, so runs never overlap.
    /// </summary>
    public class BiomeTimerProcess : IDisposable
    {
        public delegate void ElapsedHandler();

        public event ElapsedHandler Elapsed;

        private readonly BiomeTimer m_timer;
        private int m_nRunning;

        /// <summary>
        /// Milliseconds between runs.
        /// </summary>
        public BiomeTimerProcess(double _interval)
        {
            m_timer = new BiomeTimer(_interval);
            m_timer.Elapsed += m_timer_Elapsed;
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

        private void m_timer_Elapsed(object _sender)
        {
            if (Interlocked.Exchange(ref m_nRunning, 1) == 1) return;
            try
            {
                ElapsedHandler handler = Elapsed;
                if (handler != null) handler();
            }
            finally
            {
                m_nRunning = 0;
            }
        }
    }
}
