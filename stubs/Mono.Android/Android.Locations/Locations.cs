// Stands in for Android.Locations (LocationManager, Location, ILocationListener …) of Mono.Android: a host with no GPS;
// a launcher or test can hand in fixes with LocationManager.SetTestLocation.
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;

namespace Android.Locations
{
    public enum Availability { }
    public enum Accuracy { NoRequirement = 0, Low = 1, Medium = 2, High = 3 }

    public class Location : Java.Lang.Object
    {
        public Location(string provider) { Provider = provider; Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
        public Location(Location l) { Provider = l.Provider; Latitude = l.Latitude; Longitude = l.Longitude; Altitude = l.Altitude; Accuracy = l.Accuracy; Bearing = l.Bearing; Speed = l.Speed; Time = l.Time; }
        public string Provider { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }
        public float Accuracy { get; set; }
        public float Bearing { get; set; }
        public float Speed { get; set; }
        public long Time { get; set; }
        public Bundle Extras { get; set; }
        public float DistanceTo(Location dest) { var r = new float[1]; DistanceBetween(Latitude, Longitude, dest.Latitude, dest.Longitude, r); return r[0]; }
        /// <summary>Great-circle distance in metres.</summary>
        public static void DistanceBetween(double startLatitude, double startLongitude, double endLatitude, double endLongitude, float[] results)
        {
            double la1 = startLatitude * Math.PI / 180, la2 = endLatitude * Math.PI / 180, dla = la2 - la1, dlo = (endLongitude - startLongitude) * Math.PI / 180;
            double a = Math.Sin(dla / 2) * Math.Sin(dla / 2) + Math.Cos(la1) * Math.Cos(la2) * Math.Sin(dlo / 2) * Math.Sin(dlo / 2);
            results[0] = (float)(6371008.8 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a)));
        }
    }

    public interface ILocationListener : IJavaObject
    {
        void OnLocationChanged(Location location);
        void OnProviderDisabled(string provider);
        void OnProviderEnabled(string provider);
        void OnStatusChanged(string provider, Availability status, Bundle extras);
    }

    public class Criteria : Java.Lang.Object
    {
        public Accuracy Accuracy { get; set; }
    }

    public sealed class GpsStatus : Java.Lang.Object
    {
        public interface INmeaListener : IJavaObject { void OnNmeaReceived(long timestamp, string nmea); }
    }

    /// <summary>Providers and listeners are kept; fixes come only from SetTestLocation (there is no receiver).</summary>
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";
        public const string PassiveProvider = "passive";
        static readonly Dictionary<string, Location> last = new Dictionary<string, Location>();
        static readonly List<(string Provider, ILocationListener Listener)> listeners = new List<(string, ILocationListener)>();
        static readonly List<GpsStatus.INmeaListener> nmea = new List<GpsStatus.INmeaListener>();
        static readonly HashSet<string> enabled = new HashSet<string>();

        /// <summary>Host side: turns a provider on or off (none are on by default).</summary>
        public static void SetProviderEnabled(string provider, bool on) { lock (enabled) { if (on) enabled.Add(provider); else enabled.Remove(provider); } }
        /// <summary>Host side: a fix from a provider, delivered to its listeners on the main loop.</summary>
        public static void SetTestLocation(Location location)
        {
            lock (last) last[location.Provider] = location;
            List<ILocationListener> ls;
            lock (listeners) ls = listeners.FindAll(l => l.Provider == location.Provider).ConvertAll(l => l.Listener);
            foreach (var l in ls) Looper.MainLooper.Enqueue(() => l.OnLocationChanged(location), 0);
        }
        /// <summary>Host side: an NMEA sentence for the NMEA listeners.</summary>
        public static void SendNmea(string sentence)
        {
            List<GpsStatus.INmeaListener> ls; lock (nmea) ls = new List<GpsStatus.INmeaListener>(nmea);
            foreach (var l in ls) Looper.MainLooper.Enqueue(() => l.OnNmeaReceived(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), sentence), 0);
        }

        public IList<string> AllProviders => new List<string> { GpsProvider, NetworkProvider, PassiveProvider };
        public IList<string> GetProviders(bool enabledOnly) { lock (enabled) return enabledOnly ? new List<string>(enabled) : AllProviders; }
        public IList<string> GetProviders(Criteria criteria, bool enabledOnly) => GetProviders(enabledOnly);
        public string GetBestProvider(Criteria criteria, bool enabledOnly) { var p = GetProviders(enabledOnly); return p.Count > 0 ? p[0] : null; }
        public Location GetLastKnownLocation(string provider) { lock (last) { Location l; return last.TryGetValue(provider, out l) ? l : null; } }
        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener) { lock (listeners) listeners.Add((provider, listener)); }
        public void RequestLocationUpdates(long minTime, float minDistance, Criteria criteria, ILocationListener listener, Looper looper) => RequestLocationUpdates(GetBestProvider(criteria, true) ?? GpsProvider, minTime, minDistance, listener);
        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener, Looper looper) => RequestLocationUpdates(provider, minTime, minDistance, listener);
        public bool AddNmeaListener(GpsStatus.INmeaListener listener) { lock (nmea) nmea.Add(listener); return true; }
    }
}
