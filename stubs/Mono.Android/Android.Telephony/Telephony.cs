// Stands in for Android.Telephony TelephonyManager and SignalStrength (Mono.Android). The host has no radio and hands out no TelephonyManager.
using Android.Runtime;

namespace Android.Telephony
{
    public class TelephonyManager : Java.Lang.Object
    {
        public virtual SignalStrength SignalStrength { get; protected set; }
    }

    public class SignalStrength : Java.Lang.Object
    {
        public SignalStrength(int level) { Level = level; }
        /// <summary>0 (none) to 4 (great).</summary>
        public int Level { get; }
    }
}
