/*
 * Timer worker that keeps a snapshot of sync status for readers. On every timer tick it replaces
 * the caching status with one built from the MobileCoreController's ValidationInfo. On Start and
 * on every tenth tick it refreshes the outgoing, incoming and error queue counts. The fields are
 * written only by these updates and the Initialize reset, and are exposed through read-only
 * getters.
 */
using NorreRex.Application;
using NorreRex.Local.Objects;

namespace NorreRex.Controllers
{
    public class SyncStatusController : AbstractTimerWorker
    {
        private int m_nOutgoingQueueCount;
        private int m_nIncomingQueueCount;
        /// <summary>
        /// A high-water mark: it rises to the largest incoming count seen and drops to 0 only when
        /// the incoming queue empties.
        /// </summary>
        private int m_nTotalIncomingQueueCount;
        /// <summary>
        /// Set to 0 when the outgoing queue is empty; otherwise it takes the controller's total
        /// request count.
        /// </summary>
        private int m_nTotalOutgoingQueueCount;
        private int m_nOutgoingErrors;
        private CachingStatus m_csStatus;
        /// <summary>
        /// Counts timer ticks; set to 0 by Start and after each tenth tick.
        /// </summary>
        private int m_tickCount;

        public int OutgoingQueueCount
        {
            get { return m_nOutgoingQueueCount; }
        }

        public int IncomingQueueCount
        {
            get { return m_nIncomingQueueCount; }
        }

        public int TotalIncomingQueueCount
        {
            get { return m_nTotalIncomingQueueCount; }
        }

        public int TotalOutgoingQueueCount
        {
            get { return m_nTotalOutgoingQueueCount; }
        }

        public int OutgoingErrors
        {
            get { return m_nOutgoingErrors; }
        }

        public CachingStatus CachingStatus
        {
            get { return m_csStatus; }
        }

        public Local.Enums.CachingState CachingState
        {
            get
            {
                // A null status, before the first tick or after Initialize, is reported as
                // WaitingOnRequest.
                if (m_csStatus != null)
                {
                    return m_csStatus.CachingState;
                }
                return Local.Enums.CachingState.WaitingOnRequest;
            }
        }

        public SyncStatusController()
            : base()
        {
        }

        /// <summary>
        /// Clears the counts and status before base initialization. The tick counter is reset by
        /// Start, not here.
        /// </summary>
        protected override void Initialize()
        {
            m_nOutgoingQueueCount = 0;
            m_nIncomingQueueCount = 0;
            m_nTotalIncomingQueueCount = 0;
            m_nTotalOutgoingQueueCount = 0;
            m_nOutgoingErrors = 0;
            m_csStatus = null;
            base.Initialize();
        }

        protected override int Interval
        {
            // Interval value handed to the base timer worker; queue counts refresh every ten of
            // these ticks.
            get { return 1000; }
        }

        public override void Start()
        {
            m_tickCount = 0;
            // Refreshes the counts synchronously before the timer begins, so the getters have
            // values right after Start.
            UpdateQueueStatus();

            base.Start();
        }

        protected override void TimerElapsed(object _sender)
        {
            m_tickCount++;
            UpdateIncrementalStatus();
            // The caching status updates on every tick, but the more expensive queue counts update
            // only on every tenth tick.
            if (m_tickCount % 10 == 0)
            {
                m_tickCount = 0;
                UpdateQueueStatus();
            }
        }

        public void UpdateQueueStatus()
        {
            m_nOutgoingQueueCount = MobileCoreController.GetInstance().GetRequestQueueCount();
            if (m_nOutgoingQueueCount == 0)
            {
                m_nTotalOutgoingQueueCount = 0;
            }
            else
            {
                m_nTotalOutgoingQueueCount = MobileCoreController.GetInstance().GetTotalRequestQueueCount();
            }
            m_nOutgoingErrors = MobileCoreController.GetInstance().GetFailedRequestQueueCount();
            m_nIncomingQueueCount = MobileCoreController.GetInstance().GetImageQueueCount();
            if (m_nIncomingQueueCount == 0)
            {
                m_nTotalIncomingQueueCount = 0;
            }
            else
            {
                // Example: incoming 5 gives a total of 5; a later 3 leaves it at 5; a later 0
                // resets it to 0.
                if (m_nIncomingQueueCount > m_nTotalIncomingQueueCount)
                {
                    m_nTotalIncomingQueueCount = m_nIncomingQueueCount;
                }
            }
        }

        protected void UpdateIncrementalStatus()
        {
            // Builds a new CachingStatus on every tick from ValidationInfo.CachingStatus,
            // replacing the reference that CachingStatus and CachingState read.
            m_csStatus = new CachingStatus(MobileCoreController.GetInstance().ValidationInfo.CachingStatus);
        }
    }
}
