/*
 * A FrameLayout hosts a Google MapFragment, which Initialize adds into this view by its Id. Start
 * stores the target position and requests the map asynchronously. OnMapReady then keeps the
 * GoogleMap, runs SetupMap (camera, click and location handlers, saved map type, map-type button)
 * and invokes the caller's callback. Map stays null until then, so members that use Map need that
 * callback first. Caller Marker objects are kept in Markers under a fresh Guid whose text becomes
 * the Google marker's snippet, which lets marker clicks map back to them. In SelectPoint mode a
 * single pushpin tracks m_pos, coloured by AccuracyToColor from the position's HDOP.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Graphics;
using Android.Widget;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.Helpers;
using NorreRex.UI.PresentationLayer;
using NorreRex.Helpers;
using Android.Locations;
using Android.OS;
using Android.Support.V4.App;

namespace NorreRex.UI.InterfaceLayer.SlippyMap
{
    /// <summary>
    /// Slippy map view based around the Google map fragment.
    /// </summary>
    public class SlippyMap : FrameLayout, IOnMapReadyCallback
    {
        /// <summary>
        /// Location permissions granted
        /// </summary>
        public bool HasLocationPermission { get; set; }
        /// <summary>
        /// Makes Dispose remove the selection indicator only once; UpdateSelection also becomes a
        /// no-op once it is set.
        /// </summary>
        private bool m_bDisposed = false;

        private readonly Guid m_currentMarkerId = new Guid("{0816C4BD-A54E-4959-9111-78257BAB40E5}");
        /// <summary>
        /// Keys are Guids created in AddMarker; the same Guid's string is stored as the Google
        /// marker's snippet so Map_MarkerClick can find the entry.
        /// </summary>
        Dictionary<Guid, Marker> Markers { get; set; }

        //size of the marker images at 100% scale
        int MARKER_WIDTH = 48;
        /// <summary>
        /// These are source sizes in pixels read from the marker images; the drawn sizes are these
        /// multiplied by MarkerScale.
        /// </summary>
        int MARKER_HEIGHT = 26;
        int STEM_HEIGHT = 15;
        int STEM_WIDTH = 48;

        /// <summary>
        /// Overwritten in Initialize with the device's DensityDpi.
        /// </summary>
        private float m_currentDPI = 323;
        private const float MARKER_SCALE_CONSTANT = 2;
        /// <summary>
        /// Equals 2 times DPI over 323, so a 323 dpi screen gives 2 and a 480 dpi screen gives
        /// about 2.97, which makes a generated pin 142 by 121 pixels.
        /// </summary>
        private float MarkerScale
        {
            get
            {
                return MARKER_SCALE_CONSTANT * (m_currentDPI / TARGET_DPI);
            }
        }
        private const float TARGET_DPI = 323;

        public GoogleMap Map
        {
            get
            {

                return m_map;
            }
        }
        public Marker TopMostMarker { get; set; }
        public Marker MeMarker { get; set; }
        public int ZoomLevel { get; private set; }

        /// <summary>
        /// Static, so a camera position saved by SaveMapPosition is seen by the next SetupMap in
        /// any instance; SetupMap clears it after one use.
        /// </summary>
        private static CameraPosition m_previousPosition;

        //current selected position
        private Position m_pos;
        private int m_nInitialZoomLevel;
        public delegate void MapMarkerClickEventHandler(object sender, Marker _mkrMarker);
        public event MapMarkerClickEventHandler OnMarkerClick;
        public delegate void PositionSelectDelegate(object sender);
        public event PositionSelectDelegate OnPositionSelect;
        public delegate void UserSelectedPosition();
        public event UserSelectedPosition OnUserSelectedPosition;
        public delegate void PositionChanged(Location location);
        public event PositionChanged OnPositionChanged;
        /// <summary>
        /// Invoked from OnMapReady after SetupMap has run, so the callback can rely on Map being
        /// set.
        /// </summary>
        private Action m_mapCallBack;


        /// <summary>
        /// This snippet is not a Guid, so Map_MarkerClick's TryParse fails and taps on the
        /// selection pushpin raise no OnMarkerClick.
        /// </summary>
        const string SELECTION_ID = "CUR_SELECTION";
        private MapFragment m_fragment;
        private GoogleMap m_map;
        private LatLng m_initialLatLng;

        private Android.Gms.Maps.Model.Marker m_selectionMarker;
        /// <summary>
        /// Remembers the pushpin's current colour so UpdateSelection reloads the icon only when the
        /// colour changes; it is created together with m_selectionMarker.
        /// </summary>
        private Marker m_currentMarker = null;

        private MapMode m_mode;

        public MapMode MapMode
        {
            get
            {
                return m_mode;
            }
            // Acts only when the mode actually changes. Entering SelectPoint adds the pushpin at
            // the Start position, and AddSelectionIndicator silently does nothing before Start and
            // OnMapReady. Leaving SelectPoint removes the pushpin.
            set
            {
                if (m_mode != value)
                {
                    m_mode = value;

                    if (m_mode == MapMode.SelectPoint)
                    {
                        AddSelectionIndicator();
                    }
                    else
                    {
                        RemoveSelectionIndicator();
                    }
                }
            }
        }
        /// <summary>
        /// Last GPS fix from Map_MyLocationChange; it stays null until the first location event, so
        /// CenterOnMe does nothing before then.
        /// </summary>
        private Position MyLocation { get; set; }

        private BiomeMapButton m_mapStyleBtn;

        /// <summary>
        /// setup the slippy map
        /// </summary>
        /// <param name="context">parent context</param>
        public SlippyMap(Context context)
            : base(context)
        {
            Initialize();
        }
        public SlippyMap(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Initialize();
        }
        public SlippyMap(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            Initialize();
        }


        private void Initialize()
        {
            // Gives the view an Id so the fragment transaction can use it as the container.
            // Context must be an Activity because of the casts below.
            Id = 1536486;

            Markers = new Dictionary<Guid, Marker>();

            m_fragment = MapFragment.NewInstance();

            FragmentTransaction ft = ((Activity)Context).FragmentManager.BeginTransaction();
            ft.Add(Id, m_fragment);
            ft.Commit();
            ((Activity)Context).FragmentManager.ExecutePendingTransactions();

            // Provisional zoom; SetupMap replaces it once the map is ready.
            ZoomLevel = 10;
            DisplayMetrics metrics = ((Activity)Context).Resources.DisplayMetrics;
            // The density is truncated to an int and stored for MarkerScale.
            m_currentDPI = (int)(metrics.DensityDpi);


        }

        private void StyleBtnOnClick(object sender, EventArgs eventArgs)
        {
            // Cycles Normal to Satellite to Hybrid to Terrain and back to Normal; any other type
            // is left unchanged. The resulting type is stored so SetupMap restores it next time.
            if (Map.MapType == GoogleMap.MapTypeNormal)
            {
                Map.MapType = GoogleMap.MapTypeSatellite;
            }
            else if (Map.MapType == GoogleMap.MapTypeSatellite)
            {
                Map.MapType = GoogleMap.MapTypeHybrid;
            }
            else if (Map.MapType == GoogleMap.MapTypeTerrain)
            {
                Map.MapType = GoogleMap.MapTypeNormal;
            }
            else if (Map.MapType == GoogleMap.MapTypeHybrid)
            {
                Map.MapType = GoogleMap.MapTypeTerrain;
            }
            RoamingDefaultManager.Instance.StoreMapTouchViewType(Map.MapType);
        }

        /// <summary>
        /// Must be called after construction; the map appears asynchronously and OnMapReady
        /// continues the setup.
        /// </summary>
        public void Start(Position _pos, int _nInitialZoomLevel, Action _mapReady = null)
        {
            m_pos = _pos;
            m_nInitialZoomLevel = _nInitialZoomLevel;
            m_initialLatLng = new LatLng(_pos.Latitude, _pos.Longitude);
            m_mapCallBack = _mapReady;

            m_fragment.GetMapAsync(this);
        }

        private void SetupMap()
        {
            // A default position ignores the requested zoom and uses 4.
            if (plCore.IsDefaultPosition(m_pos))
            {
                ZoomLevel = 4;
            }
            else
            {
                this.ZoomLevel = m_nInitialZoomLevel;
            }
            // A saved camera position takes priority over the initial position and zoom, and is
            // cleared after use so it applies only once.
            if (m_previousPosition == null)
            {
                Map.MoveCamera(CameraUpdateFactory.NewLatLngZoom(m_initialLatLng, ZoomLevel));
            }
            else
            {
                Map.MoveCamera(CameraUpdateFactory.NewCameraPosition(m_previousPosition));
            }
            m_previousPosition = null;

            Map.MarkerClick += Map_MarkerClick;
            Map.MapClick += Map_MapClick;
            // HasLocationPermission must be set before the map is ready; otherwise the location
            // layer and its events are never enabled for this map.
            if (HasLocationPermission)
            {
                Map.MyLocationEnabled = true;
                Map.MyLocationChange += Map_MyLocationChange;
            }

            Map.MapType = RoamingDefaultManager.Instance.GetMapTouchViewType();

            SetupButton();
        }

        private void SetupButton()
        {
            m_mapStyleBtn = new BiomeMapButton(Context);
            m_mapStyleBtn.SetIconSkinPath("Common\\Buttons\\Images\\img_MapType");

            m_mapStyleBtn.Click += StyleBtnOnClick;

            // The button sits in a bottom-gravity LinearLayout with 40 pixels of bottom padding.
            LinearLayout leftLayout = new LinearLayout(Context);
            leftLayout.SetGravity(GravityFlags.Bottom);
            leftLayout.SetPadding(0, 0, 0, 40);


            AddView(leftLayout);

            // The button is 10% of the screen width, capped at GuiUtility.ScaledInt(50). For
            // example, 1080 pixels gives 108 unless the cap is smaller.
            int buttonWidth = Convert.ToInt32(Context.Resources.DisplayMetrics.WidthPixels * .1f);

            //It exceed 50dp with bigger screen.
            var maxWidth = GuiUtility.ScaledInt(50, Context);
            if (buttonWidth > maxWidth)
            {
                buttonWidth = maxWidth;
            }

            LinearLayout.LayoutParams mapParams = new LinearLayout.LayoutParams(buttonWidth, buttonWidth);
            mapParams.TopMargin = GuiUtility.ScaledInt(10, Context);
            mapParams.LeftMargin = GuiUtility.ScaledInt(10, Context);

            leftLayout.AddView(m_mapStyleBtn, mapParams);

        }

        #region Events

        void Map_MapClick(object sender, GoogleMap.MapClickEventArgs e)
        {
            // Taps count only in SelectPoint mode with a pushpin present. m_ignoreGps stops later
            // GPS fixes from overwriting the chosen point until CenterOnMe resets it, and the
            // pushpin turns black.
            if (m_mode == MapMode.SelectPoint)
            {
                if (m_selectionMarker != null && e.Point != null)
                {
                    m_ignoreGps = true;
                    UpdateSelection(new Position(e.Point.Latitude, e.Point.Longitude), Color.Black);
                    m_selectionMarker.Visible = true;
                    if (OnUserSelectedPosition != null)
                    {
                        OnUserSelectedPosition();
                    }
                }
            }
        }

        bool m_ignoreGps = false;

        void Map_MyLocationChange(object sender, GoogleMap.MyLocationChangeEventArgs e)
        {
            if (m_ignoreGps)
                return;
            //update the internal position
            m_pos = new Position(e.Location.Latitude, e.Location.Longitude);
            // Derives HDOP from the fix's accuracy divided by 4.5, rounded to two decimals. For
            // example, 9 gives 2.0 (green) and 20 gives 4.44 (orange).
            m_pos.HorizontalDilutionOfPrecision = Math.Round(e.Location.Accuracy / 4.5, 2);


            MyLocation = m_pos;

            if (OnPositionChanged != null)
            {
                OnPositionChanged(e.Location);
            }
        }

        void Map_MarkerClick(object sender, GoogleMap.MarkerClickEventArgs e)
        {
            var marker = e.Marker;
            var id = Guid.Empty;
            // Only snippets that parse as a Guid present in Markers raise OnMarkerClick; the
            // selection pushpin and unknown markers are ignored.
            if (Guid.TryParse(marker.Snippet, out id))
            {
                if (OnMarkerClick != null && Markers.ContainsKey(id))
                {
                    OnMarkerClick(this, Markers[id]);
                }
            }
        }

        public void Stop()
        {
            //nothing needs to be done onstop
        }

        #endregion

        #region Public Methods

        public void ClearPosition()
        {
        }

        public Position GetSelectedPosition()
        {
            return m_pos;
        }

        /// <summary>
        /// Removes all map markers
        /// </summary>
        public void ClearMarkers()
        {
            // Map is touched only when markers were registered, so clearing an empty set works
            // before the map is ready.
            if (Markers.Count > 0)
            {
                Map.Clear();
            }
            Markers.Clear();
        }

        /// <summary>
        /// Center the map on the given position
        /// </summary>
        public void CenterOn(Position _pos)
        {
            CenterOn(_pos.Latitude, _pos.Longitude, AccuracyToColor(_pos.HorizontalDilutionOfPrecision));
        }

        public void CenterOn(double _nLat, double _nLong, Color _color)
        {
            LatLng latLong = new LatLng(_nLat, _nLong);
            // The camera moves at the current ZoomLevel. If the pushpin exists it is also moved to
            // the point and shown.
            Map.MoveCamera(CameraUpdateFactory.NewLatLngZoom(latLong, this.ZoomLevel));

            if (m_selectionMarker != null)
            {
                Position pos = new Position(_nLat, _nLong);
                UpdateSelection(pos, _color);
                m_selectionMarker.Visible = true;
            }
        }


        /// <summary>
        /// Some call to update the selection with the GPS color
        /// </summary>
        public void UpdateSelection(Position _pos)
        {
            UpdateSelection(_pos, AccuracyToColor(_pos.HorizontalDilutionOfPrecision));
        }

        public void UpdateSelection(Position _pos, Color _color)
        {
            // Does nothing after Dispose or while there is no pushpin. The icon is reloaded only
            // when the colour differs from m_currentMarker's stored colour.
            if (m_bDisposed)
                return;
            if (m_selectionMarker == null)
                return;

            if (m_currentMarker.Color != _color)
            {
                m_selectionMarker.SetIcon(BitmapDescriptorFactory.FromBitmap(GetPushpin(_color)));
                m_currentMarker.Color = _color;
            }
            m_pos = _pos;
            m_selectionMarker.Position = new LatLng(_pos.Latitude, _pos.Longitude);
        }

        public void AddMarker(Marker _marker)
        {
            // Every call creates a new Guid, so adding the same Marker twice produces two entries
            // and two map markers.
            Guid id = Guid.NewGuid();
            Markers.Add(id, _marker);

            MarkerOptions markerOptions = new MarkerOptions();
            markerOptions.SetPosition(new LatLng(_marker.GeoPosition.Latitude, _marker.GeoPosition.Longitude));
            markerOptions.SetTitle(_marker.Name);
            Bitmap image = GeneratePinImage(_marker);
            // A null image leaves the Google default icon.
            if (image != null)
            {
                markerOptions.InvokeIcon(BitmapDescriptorFactory.FromBitmap(image));
            }
            markerOptions.SetSnippet(id.ToString());
            Map.AddMarker(markerOptions);
        }



        #endregion

        /// <summary>
        /// Remove the selection indicator from the map
        /// </summary>
        private void RemoveSelectionIndicator()
        {
            // Failures while removing are logged through TraceFileHelper and not rethrown, so
            // Dispose and the MapMode setter continue.
            try
            {
                if (m_selectionMarker != null)
                {
                    m_selectionMarker.Remove();
                    m_selectionMarker.Dispose();
                    m_selectionMarker = null;
                }
            }
            catch (Exception e)
            {
                TraceFileHelper.Exception(e);
            }
        }

        private void AddSelectionIndicator()
        {
            // Needs both Start (for m_initialLatLng) and OnMapReady (for Map); otherwise no
            // pushpin is created.
            if (m_initialLatLng == null || Map == null)
                return;

            MarkerOptions markerOptions = new MarkerOptions();
            markerOptions.SetPosition(m_initialLatLng);
            markerOptions.SetTitle("Current Selection");
            markerOptions.SetIcon(BitmapDescriptorFactory.FromBitmap(GetPushpin(Color.Red)));
            markerOptions.SetSnippet(SELECTION_ID);

            m_selectionMarker = Map.AddMarker(markerOptions);

            m_currentMarker = new Marker();
            m_currentMarker.Color = Color.Red;
        }

        /// <summary>
        /// Converts a HDOP to a color value
        /// </summary>
        public Color AccuracyToColor(double _hdop)
        {
            // Ranges: exactly 0 gives black, up to 3 green, above 3 to 4 yellow, above 4 to 5
            // orange, and anything higher red. For example, 3.5 is yellow; negative values fall
            // into green.
            if (_hdop == 0.0)
                return Color.Black;
            else if (_hdop <= 3.0)
                return Color.Green;
            else if ((_hdop > 3.0) && (_hdop <= 4.0))
                return Color.Yellow;
            else if ((_hdop > 4) && (_hdop <= 5.0))
                return Color.Orange;
            else
                return Color.Red;
        }

        /// <summary>
        /// Create a default selection indicator image (blue circles with a red cross)
        /// </summary>
        private Bitmap GenerateSelectionImage()
        {
            Bitmap image = Bitmap.CreateBitmap(200, 200, Bitmap.Config.Argb8888);

            PointF center = new PointF(image.Width / 2f, image.Height / 2f);

            using (Paint paint = new Paint())
            using (Canvas canvas = new Canvas(image))
            {
                paint.SetStyle(Paint.Style.Stroke);
                paint.Color = Color.Blue;
                paint.StrokeWidth = 10;
                paint.Alpha = 100;


                paint.SetShadowLayer(5, 2, 2, Color.Argb(50, 0, 0, 0));

                canvas.DrawCircle(center.X, center.Y, 90, paint);
                paint.StrokeWidth = 6;
                canvas.DrawCircle(center.X, center.Y, 70, paint);


                paint.Color = Color.Red;
                paint.StrokeWidth = 2.5f;
                paint.Alpha = 255;

                paint.SetShadowLayer(2, 1, 1, Color.Black);

                canvas.DrawLine(center.X - 30, center.Y, center.X + 30, center.Y, paint);
                canvas.DrawLine(center.X, center.Y - 30, center.X, center.Y + 30, paint);

            }
            return image;
        }

        /// <summary>
        /// Change map pushpin color by HDOP
        /// </summary>
        private Bitmap GetPushpin(Color _color)
        {
            // Matches only the four colours AccuracyToColor can produce besides black; any other
            // colour, black included, loads the black image.
            if (_color == Color.Green)
            {
                return (Bitmap)SkinManager.Instance.LoadComponentValue("Common\\Mapping\\Images\\GPS_Green_Large");
            }
            if (_color == Color.Yellow)
            {
                return (Bitmap)SkinManager.Instance.LoadComponentValue("Common\\Mapping\\Images\\GPS_Yellow_Large");
            }
            if (_color == Color.Orange)
            {
                return (Bitmap)SkinManager.Instance.LoadComponentValue("Common\\Mapping\\Images\\GPS_Orange_Large");
            }
            if (_color == Color.Red)
            {
                return (Bitmap)SkinManager.Instance.LoadComponentValue("Common\\Mapping\\Images\\GPS_Red_Large");
            }
            return (Bitmap)SkinManager.Instance.LoadComponentValue("Common\\Mapping\\Images\\GPS_Black_Large");
        }

        /// <summary>
        /// Create a marker image showing the marker name
        /// </summary>
        private Bitmap GeneratePinImage(Marker _marker)
        {
            // Markers named "Last" use a fixed skin icon with no scaling or text.
            if (_marker.Name == "Last")
            {
                return (Bitmap)SkinManager.Instance.LoadComponentValue("Common\\Mapping\\Images\\img_LastIcon");
            }


            // The canvas holds the body plus the stem, both scaled. At scale 2 that is 96 by 82
            // pixels.
            Bitmap image = Bitmap.CreateBitmap((int)(MARKER_WIDTH * MarkerScale),
                                               (int)((MARKER_HEIGHT + STEM_HEIGHT) * MarkerScale),
                                               Bitmap.Config.Argb8888);

            Bitmap imgStemAndShadow = (Bitmap)SkinManager.Instance.LoadComponentValue("Common\\Mapping\\Images\\img_StemAndShadow");

            using (Canvas canvas = new Canvas(image))
            {

                if (_marker.Image != null)
                {
                    // Only the top-left 48 by 26 region of the source bitmap is read, then
                    // stretched across the scaled body area.
                    canvas.DrawBitmap(_marker.Image,
                                      new Rect(0, 0, MARKER_WIDTH, MARKER_HEIGHT),
                                      new Rect(0, 0, (int)(MARKER_WIDTH * MarkerScale), (int)(MARKER_HEIGHT * MarkerScale)),
                                      new Paint());
                }
                else
                {
                    Bitmap imgBackM = (Bitmap)SkinManager.Instance.LoadComponentValue("Common\\Mapping\\Images\\img_DefaultMarker");


                    canvas.DrawBitmap(imgBackM,
                                      new Rect(0, 0, MARKER_WIDTH, MARKER_HEIGHT),
                                      new Rect(0, 0, (int)(MARKER_WIDTH * MarkerScale), (int)(MARKER_HEIGHT * MarkerScale)),
                                      new Paint());
                }

                if (imgStemAndShadow != null)
                {
                    // The stem is drawn below the body and stretched to the bitmap's bottom edge.
                    canvas.DrawBitmap(imgStemAndShadow,
                                     new Rect(0, 0, STEM_WIDTH, STEM_HEIGHT),
                                     new Rect(0, (int)(MARKER_HEIGHT * MarkerScale), (int)(STEM_WIDTH * MarkerScale), image.Height),
                                      new Paint());
                }

                using (Paint paint = new Paint())
                {
                    paint.SetARGB(255, 255, 255, 255);
                    paint.TextAlign = Paint.Align.Center;

                    paint.TextSize = 16 * MarkerScale;

                    paint.SetTypeface(Typeface.DefaultBold);

                    // Vertically centres the text in the body. Ascent is negative, so subtracting
                    // the mean of descent and ascent moves the baseline down from the body's
                    // midline.
                    int yPos = (int)((MARKER_HEIGHT * MarkerScale / 2) - ((paint.Descent() + paint.Ascent()) / 2));

                    canvas.DrawText(_marker.Name, canvas.Width / 2f, yPos, paint);
                }
            }
            return image;
        }

        /// <summary>
        /// Updates m_pos even without a pushpin; with one, the pushpin moves and is hidden if the
        /// position is the default one.
        /// </summary>
        public void SetSelectedPosition(Position posGeoPos)
        {
            m_pos = posGeoPos;

            if (m_selectionMarker != null)
            {
                UpdateSelection(posGeoPos);
            }

            if (m_selectionMarker != null)
            {
                if (plCore.IsDefaultPosition(posGeoPos))
                {
                    m_selectionMarker.Visible = false;
                }
            }
        }

        public void CenterOnMe()
        {
            // Re-enables GPS updates that a map tap suspended, then recentres if a fix exists.
            m_ignoreGps = false;

            if (MyLocation != null)
                CenterOn(MyLocation);
        }

        protected override void Dispose(bool disposing)
        {
            // The pushpin is removed before the base view is disposed.
            if (!m_bDisposed)
            {
                m_bDisposed = true;

                RemoveSelectionIndicator();
            }

            base.Dispose(disposing);
        }

        public void SaveMapPosition()
        {
            // Map must be ready. The value is stored statically and consumed by the next SetupMap.
            m_previousPosition = Map.CameraPosition;
        }

        public void ResetMapPosition()
        {
            m_previousPosition = null;
        }

        public void OnMapReady(GoogleMap googleMap)
        {
            m_map = googleMap;

            SetupMap();

            if (m_mapCallBack != null)
            {
                m_mapCallBack();
            }
        }
    }

    /// <summary>
    /// Caller-side marker data, registered through SlippyMap.AddMarker; its Image and Name drive
    /// GeneratePinImage.
    /// </summary>
    public class Marker : IDisposable
    {
        public enum MarkerState
        {
            Expanding,
            Contracting,
            Default,
            Focused
        }

        public static double MAX_SCALE = 3;
        public static double MIN_SCALE = 1;
        public static double FOCUSED_SCALE = 2;

        public Bitmap Image
        {
            get
            {
                return m_bmpImage;
            }
            set
            {
                m_bmpImage = value;
                if (m_bmpImage != null)
                {
                    ImageSrcRect = new Rect(0, 0, m_bmpImage.Width, m_bmpImage.Height);
                    // Samples the pixel three in from the bottom-right corner, so the image must
                    // be at least 3 by 3 pixels or GetPixel fails.
                    SmallMarkerColor = m_bmpImage.GetPixel(m_bmpImage.Width - 3, m_bmpImage.Height - 3);
                }
            }
        }

        public int SmallMarkerColor { get; set; }
        public Rect ImageSrcRect { get; private set; }
        public bool IsMe;
        public object Tag { get; set; }
        public Dictionary<string, object> Params { get; set; }
        public string Name { get; set; }
        public Color Color { get; set; }
        public bool CornerIndicator { get; set; }
        public Color CornerIndicatorColor { get; set; }
        public Color TextColor { get; set; }
        public Position GeoPosition { get; set; }
        public Point Position { get; set; }
        public DateTime DateTime { get; set; }
        public double Scale { get; set; }
        public MarkerState State { get; set; }
        Bitmap m_bmpImage;
        /// <summary>
        /// Defaults: HotPink colours, white text, black small-marker colour, scale 1, empty name
        /// and parameters, and Connect set to true.
        /// </summary>
        public Marker()
        {
            Position = null;
            CornerIndicator = false;
            CornerIndicatorColor = Color.HotPink;
            State = MarkerState.Default;
            Color = Color.HotPink;
            Scale = 1;
            Name = "";
            TextColor = Color.White;
            SmallMarkerColor = (int)Color.Black;
            Params = new Dictionary<string, object>();
            Connect = true;
        }
        public bool Disposed { get; private set; }
        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// Only the image bitmap is released, and only once; later calls see Disposed and do
        /// nothing.
        /// </summary>
        private void Dispose(bool _bDisposing)
        {
            if (!Disposed)
            {
                if (_bDisposing && m_bmpImage != null)
                {
                    m_bmpImage.Dispose();
                    m_bmpImage = null;

                }
                Disposed = true;
            }
        }

        public bool Connect { get; set; }  // Default is true
    }
}
