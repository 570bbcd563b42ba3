using System;

using Android.Content;
using Android.Telephony;

namespace NorreRex.UI.ControlLayer.Receivers
{
    /// <summary>
    /// Reads the cell signal level (0 to SIGNAL_MAX) from the TelephonyManager on each Update.
    /// </summary>
    public class BiomeCellReceiver : Java.Lang.Object, INormelorReceiver
    {
        public const int SIGNAL_MAX = 4;

        private TelephonyManager m_telephony;

        public int SignalLevel { get; private set; }

        public void StartListening(Context _context)
        {
            m_telephony = _context.GetSystemService(Context.TelephonyService) as TelephonyManager;
            Update();
        }

        public void StopListening()
        {
            m_telephony = null;
        }

        /// <summary>
        /// With no TelephonyManager (no radio) or no reading the level is 0.
        /// </summary>
        public void Update()
        {
            SignalStrength strength = m_telephony == null ? null : m_telephony.SignalStrength;
            SignalLevel = strength == null ? 0 : Math.Min(strength.Level, SIGNAL_MAX);
        }

        protected override void Dispose(bool _disposing)
        {
            StopListening();
            base.Dispose(_disposing);
        }
    }
}
