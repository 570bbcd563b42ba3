using System.ComponentModel;
using System.Threading;

namespace NorreRex.Application
{
    /// <summary>
    /// A BackgroundWorker that can also be stopped at once: Abort ends the thread that runs
    /// DoWork, and the completion then reports the work as cancelled.
    /// </summary>
    public class AbortableBackgroundWorker : BackgroundWorker
    {
        private Thread m_workerThread;

        protected override void OnDoWork(DoWorkEventArgs _e)
        {
            m_workerThread = Thread.CurrentThread;
            try
            {
                base.OnDoWork(_e);
            }
            catch (ThreadAbortException)
            {
                _e.Cancel = true;
                Thread.ResetAbort();
            }
            finally
            {
                m_workerThread = null;
            }
        }

        public void Abort()
        {
            Thread thread = m_workerThread;
            if (thread != null)
            {
                thread.Abort();
            }
        }
    }
}
