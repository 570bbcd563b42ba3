/*
 * Supplies the device position by reading Android's last known location rather than waiting on
 * callbacks. start obtains the LocationManager and, on the UI thread, registers
 * BiomeLocationListener for the GPS and network providers plus BiomeNmeaListener for raw NMEA
 * sentences. getPosition turns the newest GPS fix, or the network fix when GPS has none, into a
 * Position, tags its source, enriches it from recent NMEA strings and caches it for a few seconds.
 * The LocationManager property calls start again whenever the manager is null, so reading it after
 * stop restarts everything.
 */
using System;
using Android.Content;
using Android.Locations;
using Android.OS;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.Pages;
using Android.Support.V4.Content;
using Android.Content.PM;
using DalviTor.ControlLayer.PositionProvider;
using NorreRex.Enums;

namespace NorreRex.PositionProviders
{
    public class GPSPositionProvider : AbstractPositionProvider
    {
        LocationManager m_locationManager;
        BiomeLocationListener m_locationListener;
        BiomeNmeaListener m_nmeaListener;
        Position m_lastPosition;

        /// <summary>
        /// MinValue makes the first getPosition call always refresh.
        /// </summary>
        DateTime m_lastPositionDateTime = DateTime.MinValue;
        /// <summary>
        /// Cache lifetime in seconds, read once from the PositionCacheSeconds setting with a
        /// default of 2.
        /// </summary>
        readonly int m_positionCacheSeconds;

        public GPSPositionProvider()
        {
            m_locationListener = new BiomeLocationListener();
            m_nmeaListener = new BiomeNmeaListener();
            m_nmeaListener.LogNmeaChanges = false;

            m_positionCacheSeconds = Config.GetIntegerValue("PositionCacheSeconds", 2);
        }

        public override void start()
        {
            m_locationManager = FileSystem.ApplicationContext.GetSystemService(Context.LocationService) as LocationManager;

            // Updates are requested, and HasFix set, only when a current page exists to supply the
            // UI thread; otherwise only the manager is obtained.
            if (PageController.Instance.CurrentPage != null)
            {
                PageController.Instance.CurrentPage.RunOnUiThread(() =>
                {
                    RequestUpdates();
                });
                HasFix = true;
            }

        }

        /// <summary>
        /// RequestLocationUpdates without a Looper argument needs a thread that has one, hence the
        /// RunOnUiThread in start. The minimum interval is PositionExpiration in milliseconds
        /// (default 10000) and the minimum distance is 0, so updates are limited by time only.
        /// Failures are traced and swallowed.
        /// </summary>
        private void RequestUpdates()
        {
            try
            {
                var minUpdateTime = Config.GetIntegerValue("PositionExpiration", 10000);

                m_locationManager.RequestLocationUpdates(LocationManager.GpsProvider, minUpdateTime, 0, m_locationListener);
                m_locationManager.RequestLocationUpdates(LocationManager.NetworkProvider, minUpdateTime, 0, m_locationListener);

                m_locationManager.AddNmeaListener(m_nmeaListener);

            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception("Failed to request location updates.");
                TraceFileHelper.Exception(ex);
            }
        }

        public override void stop()
        {
            m_locationManager = null;
        }

        public override string ProviderName
        {
            get
            {
                // NoRequirement accuracy with enabledOnly set to true returns the best provider
                // that is currently enabled.
                Criteria criteria = new Criteria() { Accuracy = Accuracy.NoRequirement };
                return LocationManager.GetBestProvider(criteria, true);
            }
        }

        public LocationManager LocationManager
        {
            get
            {
                if (m_locationManager == null)
                {
                    start();
                }
                return m_locationManager;
            }
        }

        public override Position getPosition(int timeout)
        {
            lock (LocationManager)
            {
                // Example with the default of 2 seconds: after a refresh at 10:00:00, a call at
                // 10:00:01.5 returns the cached position and one at 10:00:02.5 refreshes. A null
                // cached position always forces a refresh.
                if (DateTime.Now.Subtract(m_lastPositionDateTime).TotalSeconds > m_positionCacheSeconds || m_lastPosition == null)
                {
                    m_lastPosition = null;
                    // The timestamp marks the refresh attempt, so it is set even when no location
                    // is found.
                    m_lastPositionDateTime = DateTime.Now;

                    Android.Locations.Location location = null;
                    // Without fine location permission no lookup is made and the result stays
                    // null.
                    if (ContextCompat.CheckSelfPermission(FileSystem.ApplicationContext, Android.Manifest.Permission.AccessFineLocation) == Permission.Granted)
                    {
                        location = LocationManager.GetLastKnownLocation(LocationManager.GpsProvider) ?? LocationManager.GetLastKnownLocation(LocationManager.NetworkProvider);
                    }

                    if (location != null)
                    {
                        m_lastPosition = new Position(location);
                        // Location.Time is milliseconds since the Unix epoch; a value of zero or
                        // MaxValue is treated as unusable and leaves UTCDateTime untouched.
                        if (location.Time > 0 && location.Time < long.MaxValue)
                        {
                            TraceFileHelper.Info("GPS Time: " + DateTimeHelper.FromUnixTime(location.Time).ToShortTimeString());

                            m_lastPosition.UTCDateTime = DateTimeHelper.FromUnixTime(location.Time, DateTime.UtcNow);
                        }

                        // Any provider other than the network one is recorded as a GPS device
                        // source.
                        if (location.Provider == LocationManager.NetworkProvider)
                        {
                            m_lastPosition.DataSource = PositionDataSource.CellTower;
                        }
                        else
                        {
                            m_lastPosition.DataSource = PositionDataSource.GPSDevice;
                        }

                        GPSHelper.ProcessNmeaStrings(m_lastPosition, m_nmeaListener.MostRecentNmeaStrings);
                    }
                }

                if (m_lastPosition == null)
                {
                    TraceFileHelper.Info("POSITION: null last {0}", m_lastPositionDateTime);
                }
                else
                {
                    TraceFileHelper.Info("POSITION: Lat {0} long {1} last {2}", m_lastPosition.Latitude, m_lastPosition.Longitude, m_lastPositionDateTime);
                }

                return m_lastPosition;
            }
        }
    }
}
