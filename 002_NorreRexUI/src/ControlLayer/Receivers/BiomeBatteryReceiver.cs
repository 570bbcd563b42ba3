/*
 * Turns the battery-changed broadcast into OnBatteryUpdate events. StartListening registers with a
 * context and replays the sticky intent at once, Update re-reads that sticky intent on demand, and
 * StopListening or Dispose unregisters. The context kept by StartListening is the state that both
 * Update and StopListening depend on, so both do nothing before StartListening or after
 * StopListening.
 */
using System;

using Android.Content;
using Android.Runtime;

namespace NorreRex.UI.ControlLayer.Receivers
{
    /// <summary>
    /// Listens for the battery-changed broadcast and raises OnBatteryUpdate for each one.
    /// </summary>
    public class BiomeBatteryReceiver : BroadcastReceiver, INormelorReceiver
    {
        public delegate void BatteryStatusUpdate(BiomeBatteryReceiver _battery);

        public event BatteryStatusUpdate OnBatteryUpdate;

        private Context m_context;

        public BiomeBatteryReceiver() { }
        public BiomeBatteryReceiver(IntPtr _ptr, JniHandleOwnership _ownership) : base(_ptr, _ownership) { }

        /// <summary>
        /// The intent itself is not passed on; handlers receive only the receiver.
        /// </summary>
        public override void OnReceive(Context context, Intent intent)
        {
            if (OnBatteryUpdate != null)
            {
                OnBatteryUpdate(this);
            }
        }

        /// <summary>
        /// The battery broadcast is sticky: registering hands back the last one, which is passed
        /// on at once.
        /// </summary>
        public void StartListening(Context _context)
        {
            m_context = _context;
            Intent sticky = m_context.RegisterReceiver(this, new IntentFilter(Intent.ActionBatteryChanged));
            if (sticky != null)
            {
                OnReceive(m_context, sticky);
            }
        }

        public void StopListening()
        {
            if (m_context != null)
            {
                m_context.UnregisterReceiver(this);
                m_context = null;
            }
        }

        public void Update()
        {
            if (m_context != null)
            {
                // Registering a null receiver only returns the current sticky intent and
                // subscribes nothing, so no matching unregister is needed.
                Intent sticky = m_context.RegisterReceiver(null, new IntentFilter(Intent.ActionBatteryChanged));
                if (sticky != null)
                {
                    OnReceive(m_context, sticky);
                }
            }
        }

        /// <summary>
        /// A disposed receiver is no longer registered; the null check in StopListening makes a
        /// second call harmless.
        /// </summary>
        protected override void Dispose(bool _disposing)
        {
            StopListening();
            base.Dispose(_disposing);
        }
    }
}
