/*
 * Tracks the WiFi signal as a level from 1 to SIGNAL_LEVELS. StartListening registers for
 * RSSI-changed broadcasts and takes a reading at once, OnReceive and Update both pass an RSSI to
 * SetLevel, and StopListening or Dispose unregisters. Update reads the current connection through
 * the stored context, so it gives a real reading only between StartListening and StopListening.
 */
using System;

using Android.Content;
using Android.Net.Wifi;
using Android.Runtime;

namespace NorreRex.UI.ControlLayer.Receivers
{
    /// <summary>
    /// Follows the WiFi signal through the RSSI-changed broadcast. WiFiLevel runs from 1 (no
    /// signal) to SIGNAL_LEVELS (full).
    /// </summary>
    public class BiomeWiFiReceiver : BroadcastReceiver, INormelorReceiver
    {
        public const int SIGNAL_LEVELS = 6;

        private Context m_context;

        public int WiFiLevel { get; private set; }

        public BiomeWiFiReceiver()
        {
            WiFiLevel = 1;
        }
        public BiomeWiFiReceiver(IntPtr _ptr, JniHandleOwnership _ownership) : base(_ptr, _ownership) { }

        public override void OnReceive(Context context, Intent intent)
        {
            // A broadcast without the RSSI extra yields int.MinValue, which maps to the lowest
            // level.
            SetLevel(intent.GetIntExtra(WifiManager.ExtraNewRssi, int.MinValue));
        }

        public void StartListening(Context _context)
        {
            m_context = _context;
            m_context.RegisterReceiver(this, new IntentFilter(WifiManager.RssiChangedAction));
            Update();
        }

        public void StopListening()
        {
            if (m_context != null)
            {
                m_context.UnregisterReceiver(this);
                m_context = null;
            }
        }

        /// <summary>
        /// Reads the signal of the current connection; with no WiFi manager or connection the
        /// level drops to 1.
        /// </summary>
        public void Update()
        {
            WifiManager manager = m_context == null ? null : m_context.GetSystemService(Context.WifiService) as WifiManager;
            WifiInfo info = manager == null ? null : manager.ConnectionInfo;
            SetLevel(info == null ? int.MinValue : info.Rssi);
        }

        private void SetLevel(int _rssi)
        {
            // CalculateSignalLevel returns 0 to SIGNAL_LEVELS - 1, so adding 1 gives 1 to 6;
            // int.MinValue, used for no reading, falls in bucket 0 and so gives level 1.
            WiFiLevel = WifiManager.CalculateSignalLevel(_rssi, SIGNAL_LEVELS) + 1;
        }

        protected override void Dispose(bool _disposing)
        {
            StopListening();
            base.Dispose(_disposing);
        }
    }
}
