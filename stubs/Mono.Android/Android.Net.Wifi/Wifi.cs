// Stands in for Android.Net.Wifi WifiManager and WifiInfo (Mono.Android). The host hands out no WifiManager; RSSI broadcasts can be sent through AndroidHost.SendBroadcast.
using System;

namespace Android.Net.Wifi
{
    public class WifiManager : Java.Lang.Object
    {
        public const string RssiChangedAction = "android.net.wifi.RSSI_CHANGED";
        public const string ExtraNewRssi = "newRssi";

        public virtual WifiInfo ConnectionInfo { get; protected set; }

        /// <summary>Maps an RSSI in dBm to 0..numLevels-1 linearly between -100 and -55 dBm, as Android does.</summary>
        public static int CalculateSignalLevel(int rssi, int numLevels)
        {
            const int MIN_RSSI = -100, MAX_RSSI = -55;
            if (rssi <= MIN_RSSI) return 0;
            if (rssi >= MAX_RSSI) return numLevels - 1;
            return (int)((float)(rssi - MIN_RSSI) * (numLevels - 1) / (MAX_RSSI - MIN_RSSI));
        }
    }

    public class WifiInfo : Java.Lang.Object
    {
        public WifiInfo(int rssi) { Rssi = rssi; }
        public int Rssi { get; }
    }
}
