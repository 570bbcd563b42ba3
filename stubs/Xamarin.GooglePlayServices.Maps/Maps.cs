// Stands in for Google Play Services Maps (Android.Gms.Maps, Android.Gms.Maps.Model): a map with no tiles drawn that keeps
// its camera, type and markers and raises its click events when the host calls them.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Runtime;

namespace Android.Gms.Maps.Model
{
    public sealed class LatLng : Java.Lang.Object
    {
        /// <summary>
        /// Latitude is clamped as in the library, but longitude is kept as given; the library wraps
        /// it into -180 to 180.
        /// </summary>
        public LatLng(double latitude, double longitude) { Latitude = Math.Max(-90, Math.Min(90, latitude)); Longitude = longitude; }
        public double Latitude { get; }
        public double Longitude { get; }
        public override bool Equals(object o) => o is LatLng l && l.Latitude == Latitude && l.Longitude == Longitude;
        public override int GetHashCode() => Latitude.GetHashCode() ^ Longitude.GetHashCode();
        public override string ToString() => "lat/lng: (" + Latitude + "," + Longitude + ")";
    }

    public sealed class CameraPosition : Java.Lang.Object
    {
        public CameraPosition(LatLng target, float zoom, float tilt, float bearing) { Target = target; Zoom = zoom; Tilt = tilt; Bearing = bearing; }
        public LatLng Target { get; }
        public float Zoom { get; }
        public float Tilt { get; }
        public float Bearing { get; }
    }

    public sealed class BitmapDescriptor : Java.Lang.Object
    {
        internal BitmapDescriptor(Bitmap bitmap) { Bitmap = bitmap; }
        internal Bitmap Bitmap { get; }
    }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromBitmap(Bitmap image) => new BitmapDescriptor(image);
    }

    public sealed class MarkerOptions : Java.Lang.Object
    {
        public LatLng Position { get; private set; }
        public string Title { get; private set; }
        public string Snippet { get; private set; }
        public BitmapDescriptor Icon { get; private set; }
        public MarkerOptions SetPosition(LatLng latlng) { Position = latlng; return this; }
        public MarkerOptions SetTitle(string title) { Title = title; return this; }
        public MarkerOptions SetSnippet(string snippet) { Snippet = snippet; return this; }
        public MarkerOptions SetIcon(BitmapDescriptor icon) { Icon = icon; return this; }
        public MarkerOptions InvokeIcon(BitmapDescriptor icon) => SetIcon(icon);
    }

    public sealed class Marker : Java.Lang.Object
    {
        readonly GoogleMap map;
        internal Marker(GoogleMap map, MarkerOptions o) { this.map = map; Position = o.Position; Title = o.Title; Snippet = o.Snippet; Icon = o.Icon; Visible = true; Alpha = 1; }
        public string Id { get; } = "m" + Guid.NewGuid().ToString("N");
        public LatLng Position { get; set; }
        public string Title { get; set; }
        public string Snippet { get; set; }
        public bool Visible { get; set; }
        public float Alpha { get; set; }
        public float Rotation { get; set; }
        public Java.Lang.Object Tag { get; set; }
        internal BitmapDescriptor Icon { get; private set; }
        public bool IsInfoWindowShown { get; private set; }
        public void SetIcon(BitmapDescriptor icon) => Icon = icon;
        public void ShowInfoWindow() => IsInfoWindowShown = true;
        public void Remove() => map.RemoveMarker(this);
    }
}

namespace Android.Gms.Maps
{
    using Android.Gms.Maps.Model;

    public interface IOnMapReadyCallback : IJavaObject { void OnMapReady(GoogleMap googleMap); }

    public sealed class CameraUpdate : Java.Lang.Object
    {
        internal CameraUpdate(Func<CameraPosition, CameraPosition> apply) { Apply = apply; }
        internal Func<CameraPosition, CameraPosition> Apply { get; }
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) => new CameraUpdate(c => new CameraPosition(latLng, zoom, c.Tilt, c.Bearing));
        public static CameraUpdate NewCameraPosition(CameraPosition cameraPosition) => new CameraUpdate(c => cameraPosition);
        public static CameraUpdate ZoomTo(float zoom) => new CameraUpdate(c => new CameraPosition(c.Target, zoom, c.Tilt, c.Bearing));
        public static CameraUpdate ZoomIn() => new CameraUpdate(c => new CameraPosition(c.Target, c.Zoom + 1, c.Tilt, c.Bearing));
        public static CameraUpdate ZoomOut() => new CameraUpdate(c => new CameraPosition(c.Target, c.Zoom - 1, c.Tilt, c.Bearing));
    }

    public sealed class GoogleMap : Java.Lang.Object
    {
        public const int MapTypeNone = 0, MapTypeNormal = 1, MapTypeSatellite = 2, MapTypeTerrain = 3, MapTypeHybrid = 4;
        readonly List<Marker> markers = new List<Marker>();
        internal GoogleMap() { }

        public int MapType { get; set; } = MapTypeNormal;
        public CameraPosition CameraPosition { get; private set; } = new CameraPosition(new LatLng(0, 0), 2, 0, 0);
        /// <summary>
        /// Turning this on needs no location permission here; the library throws a
        /// SecurityException without it.
        /// </summary>
        public bool MyLocationEnabled { get; set; }
        /// <summary>
        /// Fixed here; in the library the maximum depends on the map type and camera location.
        /// </summary>
        public float MaxZoomLevel => 21;
        public float MinZoomLevel => 2;
        /// <summary>The markers on the map.</summary>
        public IReadOnlyList<Marker> Markers => markers;

        public event EventHandler<MarkerClickEventArgs> MarkerClick;
        public event EventHandler<MapClickEventArgs> MapClick;
        public event EventHandler<MyLocationChangeEventArgs> MyLocationChange;
        public event EventHandler<CameraChangeEventArgs> CameraChange;

        /// <summary>
        /// Zoom is not clamped here, so ZoomIn and ZoomOut can leave 2 to 21; the library keeps it
        /// between the minimum and maximum.
        /// </summary>
        public void MoveCamera(CameraUpdate update) { CameraPosition = update.Apply(CameraPosition); CameraChange?.Invoke(this, new CameraChangeEventArgs(CameraPosition)); }
        public Marker AddMarker(MarkerOptions options) { var m = new Marker(this, options); markers.Add(m); return m; }
        internal void RemoveMarker(Marker m) => markers.Remove(m);
        public void Clear() => markers.Clear();

        /// <summary>Host side: a tap on the map at a point.</summary>
        public void PerformMapClick(LatLng point) => MapClick?.Invoke(this, new MapClickEventArgs(point));
        /// <summary>Host side: a tap on a marker (the click event, else the info window shows).</summary>
        public bool PerformMarkerClick(Marker marker)
        {
            var e = new MarkerClickEventArgs(false, marker);
            MarkerClick?.Invoke(this, e);
            // The library's default also moves the camera to the marker; this stub only opens the
            // info window.
            if (!e.Handled) marker.ShowInfoWindow();
            return e.Handled;
        }
        /// <summary>Host side: a new fix for the my-location layer (raised only while it is enabled).</summary>
        public void SetMyLocation(Android.Locations.Location location) { if (MyLocationEnabled) MyLocationChange?.Invoke(this, new MyLocationChangeEventArgs(location)); }

        public class MarkerClickEventArgs : EventArgs
        {
            public MarkerClickEventArgs(bool handled, Marker marker) { Handled = handled; Marker = marker; }
            public bool Handled { get; set; }
            public Marker Marker { get; }
        }
        public class MapClickEventArgs : EventArgs { public MapClickEventArgs(LatLng point) { Point = point; } public LatLng Point { get; } }
        public class MyLocationChangeEventArgs : EventArgs { public MyLocationChangeEventArgs(Android.Locations.Location location) { Location = location; } public Android.Locations.Location Location { get; } }
        public class CameraChangeEventArgs : EventArgs { public CameraChangeEventArgs(CameraPosition position) { Position = position; } public CameraPosition Position { get; } }
    }

    /// <summary>A fragment holding one map; GetMapAsync hands it to the callback on the main loop.</summary>
    public class MapFragment : Fragment
    {
        GoogleMap map;
        public static MapFragment NewInstance() => new MapFragment();
        /// <summary>
        /// The options are ignored here; the library applies them to the new map.
        /// </summary>
        public static MapFragment NewInstance(GoogleMapOptions options) => new MapFragment();
        public void GetMapAsync(IOnMapReadyCallback callback)
        {
            var m = map ?? (map = new GoogleMap());
            new Android.OS.Handler().Post(() => callback.OnMapReady(m));
        }
    }

    public sealed class GoogleMapOptions : Java.Lang.Object { }
}

namespace Android.Gms.Common
{
    public static class ConnectionResult
    {
        public const int Success = 0;
    }

    /// <summary>Stands in for Google Play Services Base's availability check: the stand-in map service is always there.</summary>
    public class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();
        /// <summary>
        /// Always Success here; the library checks the device and can return other codes.
        /// </summary>
        public int IsGooglePlayServicesAvailable(Android.Content.Context context) => ConnectionResult.Success;
        /// <summary>
        /// Any code but Success counts as resolvable here and reads SERVICE_MISSING below; the
        /// library tells codes apart.
        /// </summary>
        public bool IsUserResolvableError(int errorCode) => errorCode != ConnectionResult.Success;
        public string GetErrorString(int errorCode) => errorCode == ConnectionResult.Success ? "SUCCESS" : "SERVICE_MISSING";
        public Dialog GetErrorDialog(Activity activity, int errorCode, int requestCode)
        {
            var d = new Dialog(activity);
            d.SetTitle(GetErrorString(errorCode));
            return d;
        }
    }
}
