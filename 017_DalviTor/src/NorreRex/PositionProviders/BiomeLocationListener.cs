/*
 * Receives Android location callbacks for GPSPositionProvider, which registers one instance for
 * both the GPS and network providers. Fixes are only reported, as a toast on the current page, a
 * verbose trace line, both or neither depending on two flags. Provider enable and disable events
 * are always traced, and status changes are ignored.
 */
using System;
using Android.Locations;
using Android.OS;
using NorreRex.Helpers;
using NorreRex.UI.Helpers;
using NorreRex.UI.ControlLayer.Pages;

namespace NorreRex.PositionProviders
{
    internal class BiomeLocationListener : Java.Lang.Object, ILocationListener
    {
        public bool LogLocationChanges { get; set; }
        public bool ToastLocationChanges { get; set; }

        #region ILocationListener implementation
        /// <summary>
        /// The two flags are independent, and the fix itself is not stored here;
        /// GPSPositionProvider reads positions from the LocationManager instead.
        /// </summary>
        public void OnLocationChanged(Android.Locations.Location location)
        {
            if (ToastLocationChanges)
            {
                ToastHelper.ShowToast(PageController.Instance.CurrentPage, string.Format("Location update Lat: {0} Long: {1} Accuracy: {2}", location.Latitude, location.Longitude, location.Accuracy));
            }

            if (LogLocationChanges)
            {
                TraceFileHelper.Verbose("Location update Lat: {0} Long: {1} Accuracy: {2}", location.Latitude, location.Longitude, location.Accuracy);
            }
        }

        public void OnProviderDisabled(string provider)
        {
            TraceFileHelper.Warning("Position Provider {0} was disabled", provider);
        }

        public void OnProviderEnabled(string provider)
        {
            TraceFileHelper.Info("Position Provider {0} was enabled", provider);
        }

        public void OnStatusChanged(string provider, Availability status, Bundle extras)
        {
            // no-op
        }

        public void OnStatusChanged(string provider, int status, Bundle extras)
        {
            // no-op
        }
        #endregion
    }
}
