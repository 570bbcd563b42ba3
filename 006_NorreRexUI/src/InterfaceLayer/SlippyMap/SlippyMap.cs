/*
 * Windows Forms control that draws a pannable, zoomable tile map from an AbstractMapStore, with
 * markers, a selection box, a crosshair and zoom-preview marks drawn on top. A background thread
 * (LoadTiles_proc) shifts the TileGrid as the view's pixel offsets cross its edges, fetches queued
 * tile images from the store and asks the UI thread to re-render. Two mutexes coordinate that
 * thread with the UI: one guards the loading queue and grid rebuilds, the other guards drawing and
 * reading the grid. Each frame is composed in an off-screen bitmap and then copied to the screen,
 * while slide, marker-expand and zoom animations are queued and stepped by a 33 ms timer. Start
 * must run to lay out tiles and start the thread, and Stop must run before disposal, because the
 * Disposed handler throws otherwise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NorreRex.Enums;
using NorreRex.LocalStorage.MapStore;
using NorreRex.Objects;
using GeoHelper = NorreRex.Helpers.GeoHelper;

namespace NorreRex.UI.InterfaceLayer.SlippyMap
{
    public class SlippyMap : UserControl
    {
        #region Private Fields

        /// <summary>
        /// Column-major grid of tiles indexed [column][row]. It is built over the same queue the
        /// loader thread drains, rebuilt by LoadInitialTiles and shifted a column or row at a time
        /// by UpdateTileset.
        /// </summary>
        private TileGrid m_tgTileGrid;
        /// <summary>
        /// Tiles waiting for their images. LoadTiles_proc dequeues from it only while holding
        /// m_mutTilesLoading, and Clear and the dump flag empty it when the grid is rebuilt.
        /// </summary>
        private Queue<Tile> m_qLoadingQueue;
        private List<Marker> m_lMarkers;
        /// <summary>
        /// The current-location marker. It is positioned on every render and drawn as a full marker
        /// after the ordinary markers.
        /// </summary>
        private Marker m_mkrMe;
        /// <summary>
        /// Starts at 12 and is clamped into MaxZoomOut..MaxZoomIn by Start, and by Reset when a
        /// level is given. Zoom animations and ZoomIn(Point) change it directly.
        /// </summary>
        private int m_nCurrentZoomLevel;
        /// <summary>
        /// When true, CreateRenderBuffer wipes the buffer before each frame. Resets and zooms set
        /// it false so the previous image stays under tiles still loading; MoveMap and the end of
        /// the animation queue set it true again.
        /// </summary>
        private bool m_bClearOnRedraw;
        /// <summary>
        /// Off-screen frame, sized to the control when it is created. Reset paths dispose and null
        /// it so the next Render builds one at the current size, and zoom animations swap in their
        /// final frame.
        /// </summary>
        private Bitmap m_bmpBuffer;
        /// <summary>
        /// Runs LoadTiles_proc. It is created in Initialize and started by Start, so Start can run
        /// only once per control, because a Thread cannot be started twice.
        /// </summary>
        private Thread m_thrdLoadTiles;
        private Font m_fntMissingTile;
        private Font m_fntNonGeoArea;
        private SolidBrush m_brMissingtile;
        private StringFormat m_fmtMissingTile;
        private Pen m_pnMissing;
        private Pen m_pnConnectingLine;
        private int m_nMarkerDiameter;
        private int m_nMarkerStemLength;
        private SolidBrush m_brNonGeoAreaText;
        private Font m_fntMarkerName;
        /// <summary>
        /// Set by Stop. It ends the loader loop, makes Render and the loading label do nothing, and
        /// must be true before the Disposed handler runs.
        /// </summary>
        private bool m_bShuttingDown;
        /// <summary>
        /// Last pressed or dragged point in client pixels. Point.Empty stands for no point, which
        /// makes GetSelectedPosition return null and hides the crosshair.
        /// </summary>
        private Point m_ptFingerPoint;
        private bool m_bRenderFingerPoint;
        private bool m_bMovableMap;
        /// <summary>
        /// Handshake with the loader. The UI thread sets it before waiting on m_mutTilesLoading; a
        /// loader pass that sees it with tiles queued empties the queue, requests a render and ends
        /// early.
        /// </summary>
        private bool m_bDumpLoadingQueue;
        /// <summary>
        /// Index into m_lMarkers of the focused marker, -1 when there is none. The next/previous
        /// methods cycle it, and when ShowAllMarkers is false only this marker, or the first one,
        /// is drawn.
        /// </summary>
        private int m_nMarkerFocusIndex;
        private bool m_bShowAllPoints;
        /// <summary>
        /// Drawn after every other marker and hit-tested first on click. ExpandMarkerTick drives it
        /// through its expand and contract states.
        /// </summary>
        private Marker m_mkrTopMostMarker;
        private ZoomPreviewMode m_zpZoomPreview;
        private int m_nEndPointRadius;
        private SolidBrush m_brStartPoint;
        private SolidBrush m_brEndPoint;
        private SolidBrush m_brNonGeoArea;
        private SolidBrush m_brClear;
        private bool m_bHasNonGeoSpatial;
        private bool m_bConnectMarkers;
        /// <summary>
        /// Number of markers with a GeoPosition, recounted on each render. SetNonGeoMarkerPos
        /// subtracts it from the list size to space the remaining markers along the bottom panel.
        /// </summary>
        private int m_nGeoMarkerCount;
        private int m_nSmallMarkerRadius;
        /// <summary>
        /// The loader calls BeginInvoke only once this is true, since BeginInvoke needs a window
        /// handle. DisposingMap sets it false again.
        /// </summary>
        private bool m_bWindowHandleCreated;
        private Pen m_penSelection;
        /// <summary>
        /// Selection box in client pixels. While the user drags up or left its width and height are
        /// negative, so readers pass it through AbsRect first.
        /// </summary>
        private Rectangle m_rectSelection;
        /// <summary>
        /// Geographic corners of the box. SetSelectionRect rebuilds the pixel box from them after
        /// the view is rebuilt at a new zoom or size.
        /// </summary>
        private Position m_posSelectionStart;
        private Position m_posSelectionEnd;
        private bool m_bDraggingSelection;
        /// <summary>
        /// Quadkey names of tiles toggled in Check mode. DrawTile hatches any visible tile whose
        /// name is in this list.
        /// </summary>
        private List<string> m_lSelectedTiles;
        /// <summary>
        /// Control size captured at Start and at each reset. UpdateTileset compares it with the
        /// grid's right and bottom edges.
        /// </summary>
        private Rectangle m_rectControlSurface;
        /// <summary>
        /// Rectangles that describe zoom previews and zoom animations. The Setup*Rectangles methods
        /// set them up, and ZoomInTick and ZoomOutTick step them.
        /// </summary>
        private Rectangle m_rectAnimationSrc;
        private Rectangle m_rectAnimationDest;
        private Rectangle m_rectExpanding;
        private RectangleF m_rectInnerExpanding;
        /// <summary>
        /// Length of the corner arrows in the zoom marks; m_nArrowOffset is its projection on each
        /// axis.
        /// </summary>
        private int m_nArrowRadius;
        private int m_nArrowOffset;
        /// <summary>
        /// Pending animations. Only the head is stepped on each timer tick, and its slide, expand
        /// and zoom parts advance together until it reports Done.
        /// </summary>
        private Queue<MapAnimation> m_qMapAnimations;
        private AbstractMapStore m_msTiles;
        /// <summary>
        /// Pixel distance from the top-left of the tile grid to the top-left of the view. A tile in
        /// column c appears at screen x = c × tile width − m_nLeftOffset. UpdateTileset keeps these
        /// offsets inside the grid by adding tiles and adjusting the offset by a tile size.
        /// </summary>
        private int m_nTopOffset;
        private int m_nLeftOffset;
        /// <summary>
        /// Number of extra tile rings kept beyond what covers the screen. It is also how many
        /// columns or rows, minus one, UpdateTileset shifts at once.
        /// </summary>
        private int m_nPreBufferThickness;
        private bool m_bDragging;
        /// <summary>
        /// Pointer position at the previous move event. The drag handlers compute the step from it
        /// and then update it.
        /// </summary>
        private Point m_ptLastMousePos;
        /// <summary>
        /// Pointer position at the last press. The click handler uses it to tell a tap from a drag.
        /// </summary>
        private Point m_ptMouseDownPos;
        /// <summary>
        /// Set when a zoom animation starts, so Render does nothing while the zoom ticks paint
        /// their own frames. StopAnimating clears it.
        /// </summary>
        private bool m_bSuspendRender;
        /// <summary>
        /// Environment.TickCount of the last render. The loader reads it to keep renders during
        /// loading at least 200 ms apart.
        /// </summary>
        private int m_nLastRender;

        private IContainer components;
        private System.Windows.Forms.Label m_lblLoading;
        /// <summary>
        /// Animation clock. It ticks every 33 ms while animations are queued, and while it is
        /// enabled OnPaint does not render.
        /// </summary>
        private System.Windows.Forms.Timer m_tmrRender;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Text drawn centred on tiles whose image could not be fetched.
        /// </summary>
        public static string m_strUnavailable = "UNAVAILABLE";

        /// <summary>
        /// Caption of the bottom panel that holds markers without a geographic position.
        /// </summary>
        public static string m_strUnknownPositions = "Unknown Positions";

        public MapMode MapMode { get; set; }

        /// <summary>
        /// Held by the loader for each pass over the queue and by the UI thread while it rebuilds
        /// the grid, so the two never touch the queue at the same time. Being a Mutex, the thread
        /// that owns it may take it again, as Clear does inside Reset.
        /// </summary>
        private Mutex m_mutTilesLoading = new Mutex();

        /// <summary>
        /// Held while UpdateTileset shifts the grid and offsets, and while the UI thread draws or
        /// reads positions from the grid, so a frame never sees a half-shifted grid.
        /// </summary>
        private Mutex m_mutTilesGridChanging = new Mutex();

        /// <summary>
        /// When true, ZoomTo accepts levels outside MaxZoomOut..MaxZoomIn.
        /// </summary>
        public bool IgnoreZoomLimits { get; set; }

        public bool MovableMap
        {
            get
            {
                return m_bMovableMap;
            }

            set
            {
                m_bMovableMap = value;
            }
        }

        public bool RenderFingerPoint
        {
            get
            {
                return m_bRenderFingerPoint;
            }

            set
            {
                m_bRenderFingerPoint = value;
            }
        }

        /// <summary>
        /// Setting it renders at once, so the crosshair follows the new point.
        /// </summary>
        public Point FingerPoint
        {
            get
            {
                return m_ptFingerPoint;
            }

            set
            {
                m_ptFingerPoint = value;
                Render();
            }
        }

        /// <summary>
        /// The list is used by reference. Markers without a GeoPosition go to the bottom panel, and
        /// list order sets both the links drawn between markers and the click priority.
        /// </summary>
        public List<Marker> Markers
        {
            get
            {
                return m_lMarkers;
            }

            set
            {
                m_lMarkers = value;
            }
        }

        /// <summary>
        /// Turns on the bottom panel and the drawing of markers that lack a position.
        /// </summary>
        public bool HasNonGeoSpatial
        {
            get
            {
                return m_bHasNonGeoSpatial;
            }

            set
            {
                m_bHasNonGeoSpatial = value;
            }
        }

        /// <summary>
        /// Draws red lines between consecutive markers whose Connect flag is set.
        /// </summary>
        public bool ConnectMarkers
        {
            get
            {
                return m_bConnectMarkers;
            }

            set
            {
                m_bConnectMarkers = value;
            }
        }

        public Marker TopMostMarker
        {
            get
            {
                return m_mkrTopMostMarker;
            }

            set
            {
                m_mkrTopMostMarker = value;
            }
        }

        /// <summary>
        /// The setter disposes the image of the marker being replaced before storing the new one,
        /// so the old marker's image cannot be drawn afterwards.
        /// </summary>
        public Marker MeMarker
        {
            get
            {
                return m_mkrMe;
            }

            set
            {
                if (m_mkrMe != null && m_mkrMe.Image != null)
                {
                    m_mkrMe.Image.Dispose();
                }
                m_mkrMe = value;
            }
        }

        /// <summary>
        /// Added to each slide's distance. A slide moves the view centre to the target plus this
        /// offset, so the target ends up this many pixels up and left of the centre.
        /// </summary>
        public Size CenterOffset { get; set; }

        /// <summary>
        /// Pixels moved per timer tick along the longer axis of a slide; the shorter axis gets a
        /// proportional step.
        /// </summary>
        public int SlideSpeed { get; set; }
        /// <summary>
        /// Lowest zoom level allowed; it is the lower bound of every clamp and limit check.
        /// </summary>
        public int MaxZoomOut
        {
            get
            {
                return m_nMaxZoomOut;
            }

            set
            {
                m_nMaxZoomOut = value;
            }
        }

        public int CurrentZoom
        {
            get
            {
                return m_nCurrentZoomLevel;
            }
        }

        /// <summary>
        /// Highest zoom level allowed. ZoomIn(Point) stops only when the current level equals it.
        /// </summary>
        public int MaxZoomIn
        {
            get
            {
                return m_nMaxZoomIn;
            }

            set
            {
                m_nMaxZoomIn = value;
            }
        }

        private int m_nMaxZoomIn = 1;

        private int m_nMaxZoomOut = 1;

        public event MapMarkerClickEventHandler OnMarkerClick;
        public event ZoomLevelChangedEventHandler OnZoomLevelChanged;
        public event MarkerFocusedEventHandler OnMarkerFocus;
        /// <summary>
        /// Raised during a render with no zoom preview, passing the off-screen Graphics.
        /// Subscribers can draw their own overlays before the frame is copied to the screen.
        /// </summary>
        public event RenderEventHandler OnMapRender;
        public event BoxSelectionHandler OnBoxSelection;
        public event CheckSelectionHandler OnCheckSelection;

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Initialize creates the loader thread but does not start it. The Disposed handler throws
        /// unless Stop has run first.
        /// </summary>
        public SlippyMap()
        {
            InitializeComponent();
            Initialize();
            this.Disposed += new EventHandler(DisposingMap);
            this.Paint += MISlippyMap_OnPaint;
        }

        public bool ShowGrid { get; set; }

        /// <summary>
        /// The setter ignores the assigned value and always applies
        /// Helpers.GuiUtility.AutoScaleDimensions, so the 192 DPI value set in InitializeComponent
        /// is replaced as well.
        /// </summary>
        public SizeF AutoScaleDimensions
        {
            get
            {
                return base.AutoScaleDimensions;
            }

            set
            {
                base.AutoScaleDimensions = Helpers.GuiUtility.AutoScaleDimensions;
            }
        }

        /// <summary>
        /// When false, only the focused marker (or the first one) is drawn and click hit-testing
        /// skips the list. Setting it renders immediately.
        /// </summary>
        public bool ShowAllMarkers
        {
            get
            {
                return m_bShowAllPoints;
            }

            set
            {
                m_bShowAllPoints = value;
                Render();
            }
        }

        public Position SelectionStart
        {
            get
            {
                return m_posSelectionStart;
            }
        }

        public Position SelectionEnd
        {
            get
            {
                return m_posSelectionEnd;
            }
        }

        /// <summary>
        /// The same list instance the control edits. SetSelection(List) replaces it with the
        /// caller's list.
        /// </summary>
        public List<string> SelectedTiles
        {
            get
            {
                return m_lSelectedTiles;
            }
        }

        /// <summary>
        /// A non-null store also sets the zoom limits from its MaxZoom and MinZoom. The previous
        /// store is not disposed here, unlike in SetStore.
        /// </summary>
        public AbstractMapStore Store
        {
            get
            {
                return m_msTiles;
            }
            set
            {
                if (value != null)
                {
                    m_nMaxZoomIn = value.MaxZoom;
                    m_nMaxZoomOut = value.MinZoom;
                }
                m_msTiles = value;
            }
        }

        /// <summary>
        /// Locks on the current store, the same object the loader locks while fetching, so the old
        /// store is not disposed mid-fetch. A store must already be set, since lock on a null
        /// reference throws, and the zoom limits are left as they were.
        /// </summary>
        public void SetStore(AbstractMapStore _msStore)
        {
            lock (m_msTiles)
            {
                if (m_msTiles != null)
                {
                    m_msTiles.Dispose();
                }
                m_msTiles = _msStore;
            }
        }

        /// <summary>
        /// Initializes Map settings and variables
        /// </summary>
        public void Initialize()
        {
            // Called from the constructor. It sets every drawing resource and default and builds
            // the empty grid and queue, all before Start.
            this.MinimumSize = new Size(10, 10);
            LoadSkinComponents();
            m_lSelectedTiles = new List<string>();
            ShowGrid = false;
            MapMode = MapMode.Move;

            // Sizes go through GuiUtility scaling so the map keeps its proportions at different
            // screen densities.
            m_nSmallMarkerRadius = Helpers.GuiUtility.ScaledInt(4);

            m_nGeoMarkerCount = 0;
            m_rectSelection = Rectangle.Empty;
            m_penSelection = new Pen(Color.Red, Helpers.GuiUtility.ScaledFloat(2));
            m_brStartPoint = new SolidBrush(Color.LimeGreen);
            m_brEndPoint = new SolidBrush(Color.Red);
            m_nEndPointRadius = Helpers.GuiUtility.ScaledInt(16);
            m_bShowAllPoints = true;
            m_nMarkerFocusIndex = -1;
            CenterOffset = new Size(0, 0);
            m_bMovableMap = true;
            m_bDumpLoadingQueue = false;
            m_bRenderFingerPoint = false;
            m_bSuspendRender = false;

            m_nTopOffset = 0;
            m_nLeftOffset = 0;
            m_nPreBufferThickness = 0;
            m_bmpBuffer = null;
            m_bDragging = false;
            m_bHasNonGeoSpatial = false;
            m_bConnectMarkers = false;

            m_zpZoomPreview = ZoomPreviewMode.None;

            m_pnMissing = new Pen(Color.Black);
            m_pnConnectingLine = new Pen(Color.Red, Helpers.GuiUtility.ScaledFloat(4));
            m_brMissingtile = new SolidBrush(Color.Black);

            m_ptMouseDownPos = Point.Empty;
            m_ptLastMousePos = Point.Empty;

            m_qLoadingQueue = new Queue<Tile>();
            // The grid is given the loading queue so tiles it creates can reach the loader.
            m_tgTileGrid = new TileGrid(m_qLoadingQueue);

            // Default level; Start overwrites it with the clamped initial level.
            m_nCurrentZoomLevel = 12;
            this.SlideSpeed = Helpers.GuiUtility.ScaledInt(10);

            m_bClearOnRedraw = true;
            m_brNonGeoArea = new SolidBrush(Color.Gray);

            m_brClear = new SolidBrush(Color.LightGray);
            m_fntNonGeoArea = Helpers.FontScaler.CreateFont(FontFamily.GenericSansSerif, 7f, FontStyle.Bold);
            m_brNonGeoAreaText = new SolidBrush(Color.Yellow);

            m_fntMissingTile = Helpers.FontScaler.CreateFont(FontFamily.GenericSansSerif, 10, FontStyle.Bold);
            m_fmtMissingTile = new StringFormat();
            m_fmtMissingTile.Alignment = StringAlignment.Center;
            m_fmtMissingTile.LineAlignment = StringAlignment.Center;

            // Created here and started only in Start.
            m_thrdLoadTiles = new Thread(new ThreadStart(LoadTiles_proc));
            m_thrdLoadTiles.Name = "Map Tile Loader";
            m_thrdLoadTiles.Priority = ThreadPriority.Normal;

            m_nMarkerDiameter = Helpers.GuiUtility.ScaledInt(36);
            m_nMarkerStemLength = Helpers.GuiUtility.ScaledInt(16);
            m_fntMarkerName = Helpers.FontScaler.CreateFont(FontFamily.GenericSansSerif, 7f, FontStyle.Bold);

            m_bShuttingDown = false;
            m_lMarkers = new List<Marker>();

            m_ptFingerPoint = Point.Empty;

            m_qMapAnimations = new Queue<MapAnimation>();
            m_nArrowRadius = Helpers.GuiUtility.ScaledInt(40);
            // r·cos 45° gives the x and y offset of a diagonal arrow of length r. With a radius of
            // 40 pixels the offset is 28, so each corner arrow runs 28 pixels across and 28 down.
            m_nArrowOffset = (int)(m_nArrowRadius * Math.Cos(Math.PI / 4.0)); // sine of 45D

            IgnoreZoomLimits = false;

            // The loader checks the handle flag set here before marshalling work to the UI thread.
            HandleCreated += SlippyMap_HandleCreated;
        }

        void SlippyMap_HandleCreated(object sender, EventArgs e)
        {
            m_bWindowHandleCreated = true;
        }

        /// <summary>
        /// Left empty so the control never erases its background before painting; every render
        /// copies the whole buffer over the surface anyway.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {

        }

        /// <summary>
        /// Called whenever our control decides it needs to refresh. By drawing our control off screen
        /// we are able to do some intense work on cached bitmaps without causing flickering.
        /// </summary>
        /// <param name="ev"></param>
        private void MISlippyMap_OnPaint(object sender, PaintEventArgs ev)
        {
            // While the animation timer runs, the ticks draw the frames themselves, so a paint
            // request is ignored.
            if (!this.m_tmrRender.Enabled)
                Render(ev.Graphics);
        }

        /// <summary>
        /// Redraws tiles and geo markers for the given area into the supplied bitmap. Image markers
        /// come out as small squares, and links, the bottom panel and overlays are left out.
        /// </summary>
        public void CopyScreenToBuffer(Bitmap _bmpBuffer, Rectangle _rectClient)
        {
            using (Graphics gfxBuffer = Graphics.FromImage(_bmpBuffer))
            {
                // The grid mutex covers both tile drawing and marker placement, because both read
                // the grid and offsets that the loader may be shifting.
                m_mutTilesGridChanging.WaitOne();
                DrawTiles(gfxBuffer, _rectClient);
                SetMarkerPositions(_rectClient);
                DrawGeoMarkers(gfxBuffer, _rectClient, false);
                m_mutTilesGridChanging.ReleaseMutex();
            }
        }

        /// <summary>
        /// Copies the pixels currently on the control into the bitmap, using a device-context blit
        /// over the control's whole width and height.
        /// </summary>
        public void CopyScreenToBuffer(Bitmap _bmpBuffer)
        {
            Graphics gfxBuffer = Graphics.FromImage(_bmpBuffer);
            Graphics gfxScreen = this.CreateGraphics();

            IntPtr dcBuffer = gfxBuffer.GetHdc();
            IntPtr dcScreen = gfxScreen.GetHdc();

            //Temporarily change the bit depth so we can use a blt (its faster than using Drawing.Graphics.DrawImage).
            Helpers.GfxUtility.BltCompatibleDCs(dcScreen, dcBuffer, 0, 0, new Rectangle(0, 0, this.Width, this.Height));

            gfxScreen.ReleaseHdc(dcScreen);
            gfxBuffer.ReleaseHdc(dcBuffer);

            gfxBuffer.Dispose();
            gfxScreen.Dispose();
        }

        /// <summary>
        /// Build a map image (offscreen to reduce screen flicker) of the current state of our map and draw it onto the map surface.
        /// </summary>
        private void Render()
        {
            // Draws onto a Graphics created for the control. It is also the target of the loader's
            // BeginInvoke calls, so it runs on the UI thread.
            Graphics gfxScreen = this.CreateGraphics();

            Render(gfxScreen);

            gfxScreen.Dispose();
        }

        private void Render(Graphics _gfxScreen)
        {
            // Suspended while a zoom animation paints its own frames, and after Stop.
            if (m_bSuspendRender || m_bShuttingDown)
            {
                return;
            }

            Graphics gfxBuffer;
            Rectangle rectBuffer;
            CreateRenderBuffer(out gfxBuffer, out rectBuffer);

            // Tiles, marker positions and links are built under the grid mutex, because
            // SetMarkerPos reads the grid's first tile and the loader may shift the grid between
            // steps.
            m_mutTilesGridChanging.WaitOne();
            DrawTiles(gfxBuffer, rectBuffer);
            // Positions must be set before links and markers are drawn, since both read
            // Marker.Position.
            SetMarkerPositions(rectBuffer);
            // The order sets the layering: geo links under geo markers, then the panel covering
            // the bottom band, then links and markers for the panel on top of it.
            DrawMarkerLinks(gfxBuffer, true);
            DrawGeoMarkers(gfxBuffer, rectBuffer, true);
            if (m_bHasNonGeoSpatial)
            {
                DrawNonGeoPanel(gfxBuffer);
                DrawMarkerLinks(gfxBuffer, false);
                DrawNonGeoMarkers(gfxBuffer);
            }
            m_mutTilesGridChanging.ReleaseMutex();

            // The crosshair and selection box read only control-space fields, so they are drawn
            // after the mutex is released.
            DrawFingerPoint(gfxBuffer);
            DrawRectSelection(gfxBuffer);
            DrawBufferToScreen(gfxBuffer, _gfxScreen);

            gfxBuffer.Dispose();
            // The loader compares against this value and skips its own render requests for 200 ms.
            m_nLastRender = Environment.TickCount;
        }

        private void DrawRectSelection(Graphics _gfxBuffer)
        {
            if (m_rectSelection != Rectangle.Empty)
            {
                // AbsRect turns a box dragged up or left (negative width or height) into one with
                // a positive size before drawing.
                _gfxBuffer.DrawRectangle(m_penSelection,
                        Helpers.GuiUtility.AbsRect(m_rectSelection)
                    );
            }
        }

        /// <summary>
        /// Picks a shape per marker. Without an image, "ME" is a square on a stem, a Minimalist
        /// marker is a small outlined square and the rest are circles on a stem. With an image,
        /// full mode draws the image on a stem and otherwise a small black square. Only the
        /// no-image and full-image branches set HotSpot, which the click handler uses.
        /// </summary>
        private void DrawMarker(Graphics _gfxBuffer, Marker _mkrMarker, bool _bUseFullMarker)
        {
            using (Pen penLine = new Pen(_mkrMarker.Color, 4 * (float)_mkrMarker.Scale))
            using (SolidBrush brFill = new SolidBrush(_mkrMarker.Color))
            using (SolidBrush brText = new SolidBrush(_mkrMarker.TextColor))
            {
                // All sizes grow with Marker.Scale. At scale 1, with a 36 px head and a 16 px
                // stem, the head spans from Position.Y − 52 to Position.Y − 16, above the anchor
                // point.
                int nMarkerDiameter = (int)(m_nMarkerDiameter * _mkrMarker.Scale);
                int nMarkerStemLength = (int)(m_nMarkerStemLength * _mkrMarker.Scale);
                Font fnt = m_fntMarkerName;
                int nTextYOffset = (int)(Helpers.GuiUtility.ScaledInt(2) * _mkrMarker.Scale);
                int nTextXOffsetOneChar = (int)(Helpers.GuiUtility.ScaledInt(6) * _mkrMarker.Scale);
                int nTextXOffsetTwoChar = (int)(Helpers.GuiUtility.ScaledInt(12) * _mkrMarker.Scale);
                int nTextXOffsetThreeChar = (int)(Helpers.GuiUtility.ScaledInt(18) * _mkrMarker.Scale);

                // A larger font is made only for scales above 1, and it is disposed at the end of
                // the method.
                if (_mkrMarker.Scale > 1)
                {
                    fnt = new Font(m_fntMarkerName.Name, m_fntMarkerName.Size * (float)_mkrMarker.Scale,
                                                 m_fntMarkerName.Style);
                }

                if (_mkrMarker.Image == null)
                {
                    if (_mkrMarker.Name == "ME")
                    {
                        _gfxBuffer.DrawLine(penLine, _mkrMarker.Position.X, _mkrMarker.Position.Y,
                                            _mkrMarker.Position.X, _mkrMarker.Position.Y - nMarkerStemLength);
                        _gfxBuffer.FillRectangle(brFill, _mkrMarker.Position.X - nMarkerDiameter / 2,
                                            _mkrMarker.Position.Y - (nMarkerDiameter + nMarkerStemLength),
                                            nMarkerDiameter, nMarkerDiameter);
                        _gfxBuffer.DrawString(_mkrMarker.Name, fnt, brText, _mkrMarker.Position.X - nMarkerDiameter / 2 +
                                              nTextYOffset,
                                              _mkrMarker.Position.Y - (nMarkerDiameter + nMarkerStemLength) + nTextXOffsetOneChar);
                    }
                    else if (_mkrMarker.Minimalist)
                    {
                        Rectangle rectSelection;
                        rectSelection = new Rectangle(_mkrMarker.Position.X - (int)(m_nSmallMarkerRadius * _mkrMarker.Scale),
                                            _mkrMarker.Position.Y - (int)(m_nSmallMarkerRadius * _mkrMarker.Scale),
                                            (int)(m_nSmallMarkerRadius * _mkrMarker.Scale) * 2,
                                            (int)(m_nSmallMarkerRadius * _mkrMarker.Scale) * 2);

                        _gfxBuffer.FillRectangle(brFill, rectSelection);

                        using (Pen penLocationMarker = new Pen(Color.Black, Helpers.GuiUtility.ScaledFloat(2)))
                        {
                            _gfxBuffer.DrawRectangle(penLocationMarker, rectSelection);
                        }
                    }
                    else
                    {
                        _gfxBuffer.DrawLine(penLine, _mkrMarker.Position.X, _mkrMarker.Position.Y, _mkrMarker.Position.X,
                                            _mkrMarker.Position.Y - nMarkerStemLength);
                        _gfxBuffer.FillEllipse(brFill, _mkrMarker.Position.X - nMarkerDiameter / 2,
                                            _mkrMarker.Position.Y - (nMarkerDiameter + nMarkerStemLength),
                                            nMarkerDiameter, nMarkerDiameter);
                        // A single character is shifted further right (12 instead of 6 scaled
                        // pixels) to sit in the middle of the circle.
                        if (_mkrMarker.Name.Length == 1)
                        {
                            _gfxBuffer.DrawString(_mkrMarker.Name, fnt, brText,
                                _mkrMarker.Position.X - nMarkerDiameter / 2 +
                                nTextXOffsetTwoChar,
                                _mkrMarker.Position.Y - (nMarkerDiameter + nMarkerStemLength) +
                                nTextXOffsetOneChar);
                        }
                        else
                        {
                            _gfxBuffer.DrawString(_mkrMarker.Name, fnt, brText,
                                _mkrMarker.Position.X - nMarkerDiameter / 2 +
                                nTextXOffsetOneChar,
                                _mkrMarker.Position.Y - (nMarkerDiameter + nMarkerStemLength) +
                                nTextXOffsetOneChar);
                        }
                    }
                    // The hot spot covers the head and the stem, from the top of the head down to
                    // the anchor point.
                    _mkrMarker.HotSpot = new Rectangle(_mkrMarker.Position.X - nMarkerDiameter / 2,
                                                                    _mkrMarker.Position.Y - (nMarkerDiameter + nMarkerStemLength),
                                                                    nMarkerDiameter, nMarkerDiameter + nMarkerStemLength);
                }
                else if (_bUseFullMarker)
                {
                    _gfxBuffer.DrawLine(penLine, _mkrMarker.Position.X, _mkrMarker.Position.Y, _mkrMarker.Position.X,
                                        _mkrMarker.Position.Y - nMarkerStemLength);
                    // ImageDestRect supplies the size, and the offset puts the image's bottom
                    // centre on top of the stem. A 40 × 30 image with a 16 px stem moves by (−20,
                    // −46) from the anchor.
                    Rectangle rectMarker = _mkrMarker.ImageDestRect;
                    rectMarker.Offset(rectMarker.Width / -2, (nMarkerStemLength * -1) - rectMarker.Height);
                    _mkrMarker.HotSpot = new Rectangle(rectMarker.X,
                                                                    rectMarker.Y,
                                                                    rectMarker.Width, rectMarker.Height);
                    // Remembered so the click handler can flash the area where the marker was last
                    // drawn.
                    _mkrMarker.ImageLastDrawnRect = rectMarker;
                    _gfxBuffer.DrawImage(_mkrMarker.Image, rectMarker, _mkrMarker.ImageSrcRect, GraphicsUnit.Pixel);

                    // Optional coloured square in the image's top-right corner, 12 scaled pixels
                    // on a side.
                    if (_mkrMarker.CornerIndicator)
                    {
                        using (SolidBrush brIndicator = new SolidBrush(_mkrMarker.CornerIndicatorColor))
                        {
                            _gfxBuffer.FillRectangle(brIndicator,
                                                     rectMarker.X + rectMarker.Width - Helpers.GuiUtility.ScaledInt(12),
                                                     rectMarker.Y, Helpers.GuiUtility.ScaledInt(12), Helpers.GuiUtility.ScaledInt(12));
                        }
                    }

                    if (_mkrMarker.Name != "ME")
                    {
                        // The text position depends on name length: one character uses the 18 px
                        // offset, two use 12 and longer names 6, to keep labels roughly centred.
                        if (_mkrMarker.Name.Length == 1)
                        {
                            _gfxBuffer.DrawString(_mkrMarker.Name, fnt, brText, _mkrMarker.Position.X - rectMarker.Width / 2 +
                                                  nTextXOffsetThreeChar, _mkrMarker.Position.Y - (rectMarker.Height + nMarkerStemLength) + nTextYOffset);
                        }
                        else if (_mkrMarker.Name.Length == 2)
                        {
                            _gfxBuffer.DrawString(_mkrMarker.Name, fnt, brText, _mkrMarker.Position.X - rectMarker.Width / 2 +
                                                  nTextXOffsetTwoChar, _mkrMarker.Position.Y - (rectMarker.Height + nMarkerStemLength) + nTextYOffset);
                        }
                        else
                        {
                            _gfxBuffer.DrawString(_mkrMarker.Name, fnt, brText, _mkrMarker.Position.X - rectMarker.Width / 2 +
                                                  nTextXOffsetOneChar, _mkrMarker.Position.Y - (rectMarker.Height + nMarkerStemLength) + nTextYOffset);
                        }
                    }
                }
                else
                {
                    // Compact form: a black square centred on the anchor, with a one-pixel dot at
                    // the anchor and a coloured outline. HotSpot is not updated in this branch, so
                    // it keeps its value from the last full draw.
                    using (SolidBrush brushBlack = new SolidBrush(Color.Black))
                    using (Pen penLocationMarker = new Pen(_mkrMarker.SmallMarkerColor, 1f))
                    {
                        Rectangle rectSelection;
                        rectSelection = new Rectangle(_mkrMarker.Position.X - (int)(m_nSmallMarkerRadius * _mkrMarker.Scale),
                                            _mkrMarker.Position.Y - (int)(m_nSmallMarkerRadius * _mkrMarker.Scale),
                                            (int)(m_nSmallMarkerRadius * _mkrMarker.Scale) * 2,
                                            (int)(m_nSmallMarkerRadius * _mkrMarker.Scale) * 2);

                        _gfxBuffer.FillRectangle(brushBlack, rectSelection);
                        _gfxBuffer.DrawRectangle(penLocationMarker, _mkrMarker.Position.X, _mkrMarker.Position.Y, 1, 1);
                        _gfxBuffer.DrawRectangle(penLocationMarker, rectSelection);

                        // In the compact form the indicator is a bar 2 scaled pixels tall just
                        // above the square.
                        if (_mkrMarker.CornerIndicator)
                        {
                            using (SolidBrush brIndicator = new SolidBrush(_mkrMarker.CornerIndicatorColor))
                            {
                                _gfxBuffer.FillRectangle(brIndicator,
                                                         rectSelection.X, rectSelection.Y - Helpers.GuiUtility.ScaledInt(2),
                                                         rectSelection.Width + 1, Helpers.GuiUtility.ScaledInt(2));
                            }
                        }
                    }
                }

                // Only the enlarged font is owned by this method; the shared one is kept.
                if (fnt != m_fntMarkerName)
                {
                    fnt.Dispose();
                }
            }
        }

        private void DrawFingerPoint(Graphics _gfxBuffer)
        {
            // Needs both the flag and a point; Point.Empty means no press has happened yet.
            if (m_bRenderFingerPoint && m_ptFingerPoint != Point.Empty)
            {
                int nFingerPointerRadius = Helpers.GuiUtility.ScaledInt(60);
                bool bDispose = false;
                // With no Graphics given, the crosshair is drawn straight onto the control through
                // a temporary Graphics that is disposed below.
                if (_gfxBuffer == null)
                {
                    _gfxBuffer = this.CreateGraphics();
                    bDispose = true;
                }

                Pen penBlack = new Pen(Color.Black, 1);
                Pen penDarkBlue = new Pen(Color.DarkBlue, 2);
                Pen penBlue = new Pen(Color.Blue, 3);
                Pen penRed = new Pen(Color.Red, 3);
                // Three rings at radius 60, 64 and 70 scaled pixels, then a red cross 20 pixels
                // wide and tall.
                _gfxBuffer.DrawEllipse(penBlack,
                    m_ptFingerPoint.X - nFingerPointerRadius, m_ptFingerPoint.Y - nFingerPointerRadius,
                    nFingerPointerRadius * 2,
                    nFingerPointerRadius * 2
                    );
                nFingerPointerRadius += Helpers.GuiUtility.ScaledInt(4);
                _gfxBuffer.DrawEllipse(penDarkBlue,
                    m_ptFingerPoint.X - nFingerPointerRadius,
                    m_ptFingerPoint.Y - nFingerPointerRadius,
                    nFingerPointerRadius * 2,
                    nFingerPointerRadius * 2
                    );
                nFingerPointerRadius += Helpers.GuiUtility.ScaledInt(6);
                _gfxBuffer.DrawEllipse(penBlue,
                    m_ptFingerPoint.X - nFingerPointerRadius,
                    m_ptFingerPoint.Y - nFingerPointerRadius,
                    nFingerPointerRadius * 2,
                    nFingerPointerRadius * 2
                    );
                _gfxBuffer.DrawLine(penRed,
                    m_ptFingerPoint.X,
                    m_ptFingerPoint.Y - Helpers.GuiUtility.ScaledInt(10),
                    m_ptFingerPoint.X,
                    m_ptFingerPoint.Y + Helpers.GuiUtility.ScaledInt(10)
                    );

                _gfxBuffer.DrawLine(penRed,
                    m_ptFingerPoint.X - Helpers.GuiUtility.ScaledInt(10),
                    m_ptFingerPoint.Y,
                    m_ptFingerPoint.X + Helpers.GuiUtility.ScaledInt(10),
                    m_ptFingerPoint.Y
                    );

                if (bDispose)
                    _gfxBuffer.Dispose();

                penBlack.Dispose();
                penDarkBlue.Dispose();
                penBlue.Dispose();
                penRed.Dispose();
            }
        }

        /// <summary>
        /// Draws one grid cell. A loaded tile copies only its visible part. An unloaded tile draws
        /// nothing, so the cleared colour or the previous frame shows until the loader fills it.
        /// </summary>
        private void DrawTile(Graphics _gfxBuffer, int _nX, int _nY, Rectangle _rectTile, Rectangle _rectIntersection)
        {
            Tile tileDraw = m_tgTileGrid[_nX][_nY];
            if (tileDraw.Loaded)
            {
                // When a tile hangs off the left or top edge, the copy starts inside the image: a
                // tile at x = −100 copies from image x 100 into the intersection starting at
                // screen x 0.
                Point ptSrcOffset = new Point(0, 0);
                if (_rectTile.X < 0)
                    ptSrcOffset.X = Math.Abs(_rectTile.X);
                if (_rectTile.Y < 0)
                    ptSrcOffset.Y = Math.Abs(_rectTile.Y);
                Helpers.GfxUtility.BltToGfx(tileDraw.Image, _gfxBuffer, ptSrcOffset.X, ptSrcOffset.Y, _rectIntersection);

                // In Check mode, ticked tiles get a hatch over their visible part.
                if (MapMode == MapMode.Check && m_lSelectedTiles.Count > 0 && m_lSelectedTiles.Contains(tileDraw.Name))
                {
                    DrawSelectedTile(_gfxBuffer, _rectIntersection);
                }
            }
            // Tiles the store could not supply become a light grey box with a border and the
            // unavailable text.
            if (tileDraw.ImageUnavailable == true)
            {
                _gfxBuffer.FillRectangle(m_brClear, _rectTile);
                _gfxBuffer.DrawRectangle(m_pnMissing, _rectTile);
                if (tileDraw.ImageUnavailable == true)
                {
                    _gfxBuffer.DrawString(m_strUnavailable, m_fntMissingTile, m_brMissingtile,
                                          _rectTile, m_fmtMissingTile);
                }
            }
            else if (ShowGrid)
                _gfxBuffer.DrawRectangle(m_pnMissing, _rectTile);
        }

        private void DrawTiles(Graphics _gfxBuffer, Rectangle _rectBuffer)
        {
            // Buffer-space rectangle from the origin, used for the visibility test.
            Rectangle rectBuffer = new Rectangle(0, 0, _rectBuffer.Width, _rectBuffer.Height);

            for (int nX = 0; nX < m_tgTileGrid.Count; nX++)
            {
                // The row count is read from the first column, so every column is expected to hold
                // the same number of tiles.
                for (int nY = 0; nY < m_tgTileGrid[0].Count; nY++)
                {
                    Rectangle rectTile = GetTileScreenRectangle(nX, nY, _rectBuffer);
                    Rectangle rectIntersection = Rectangle.Intersect(rectBuffer, rectTile);
                    // Cells fully outside the buffer give an empty intersection and are skipped.
                    if (rectIntersection != Rectangle.Empty)
                        DrawTile(_gfxBuffer, nX, nY, rectTile, rectIntersection);
                }
            }
        }

        /// <summary>
        /// Draws the markers that have a position and recounts them on the way; ShowAllMarkers
        /// picks between the whole list and the focused marker. The Me marker comes after them, and
        /// the top-most marker last, with no on-screen test, so it lies over everything.
        /// </summary>
        private void DrawGeoMarkers(Graphics _gfxBuffer, Rectangle _rectClient, bool _bUseFullMarkers)
        {
            m_nGeoMarkerCount = 0;
            Rectangle rectClient = new Rectangle(0, 0, _rectClient.Width, _rectClient.Height);
            // With an empty grid nothing is drawn, since positions are measured from the grid's
            // first tile.
            if (m_tgTileGrid.Count > 0 && m_tgTileGrid[0].Count > 0)
            {
                if (m_bShowAllPoints)
                {
                    for (int k = 0; k < m_lMarkers.Count; k++)
                    {
                        Marker mkrMarker = m_lMarkers[k];
                        if (mkrMarker.GeoPosition != null)
                        {
                            m_nGeoMarkerCount++;
                            if (IsMarkerOnScreen(mkrMarker, rectClient))
                            {
                                DrawMarker(_gfxBuffer, mkrMarker, _bUseFullMarkers);
                            }
                        }
                    }
                }
                else if (m_lMarkers.Count > 0)
                {
                    // Falls back to the first marker when no valid focus index is set.
                    Marker mkrMarker = m_lMarkers.First();

                    if (m_nMarkerFocusIndex >= 0 && m_nMarkerFocusIndex < m_lMarkers.Count)
                    {
                        mkrMarker = m_lMarkers[m_nMarkerFocusIndex];
                    }

                    if (mkrMarker.GeoPosition != null && IsMarkerOnScreen(mkrMarker, _rectClient))
                    {
                        DrawMarker(_gfxBuffer, mkrMarker, _bUseFullMarkers);
                    }
                }

                if (m_mkrMe != null && IsMarkerOnScreen(m_mkrMe, _rectClient))
                {
                    DrawMarker(_gfxBuffer, m_mkrMe, true);
                }

                if (m_mkrTopMostMarker != null && m_mkrTopMostMarker.GeoPosition != null)
                    DrawMarker(_gfxBuffer, m_mkrTopMostMarker, _bUseFullMarkers);
            }
        }

        /// <summary>
        /// Walks the list in order and joins each marker with Connect set to the previous such
        /// marker; markers without the flag are skipped without breaking the chain. The geo pass
        /// draws lines between two positioned markers. The other pass draws any line that touches a
        /// panel marker, over the panel.
        /// </summary>
        private void DrawMarkerLinks(Graphics _gfxBuffer, bool _bGeoMarkers)
        {
            if (!m_bConnectMarkers)
            {
                return;
            }

            Marker mkrLastMarker = null;
            for (int k = 0; k < m_lMarkers.Count; k++)
            {
                Marker mkrMarker = (Marker)m_lMarkers[k];
                if (mkrMarker.Connect)
                {
                    if (mkrLastMarker != null)
                    {
                        if (_bGeoMarkers && mkrMarker.GeoPosition != null && mkrLastMarker.GeoPosition != null ||
                            (!_bGeoMarkers && (mkrMarker.GeoPosition == null || mkrLastMarker.GeoPosition == null)))
                        {
                            _gfxBuffer.DrawLine(m_pnConnectingLine, mkrLastMarker.Position.X, mkrLastMarker.Position.Y,
                                                mkrMarker.Position.X, mkrMarker.Position.Y);
                        }
                    }
                    mkrLastMarker = mkrMarker;
                }
            }
        }

        /// <summary>
        /// Markers without a position are drawn as full markers at the spots SetNonGeoMarkerPos
        /// gave them along the bottom panel.
        /// </summary>
        private void DrawNonGeoMarkers(Graphics _gfxBuffer)
        {
            if (m_tgTileGrid.Count > 0 && m_tgTileGrid[0].Count > 0)
            {
                if (m_bShowAllPoints)
                {
                    int nIndex = 0;
                    for (int k = 0; k < m_lMarkers.Count; k++)
                    {
                        Marker mkrMarker = m_lMarkers[k];
                        if (mkrMarker.GeoPosition == null)
                        {
                            DrawMarker(_gfxBuffer, mkrMarker, true);
                            nIndex++;
                        }
                    }
                }
                else if (m_lMarkers.Count > 0)
                {
                    Marker mkrMarker = m_lMarkers.First();
                    if (m_nMarkerFocusIndex >= 0 && m_nMarkerFocusIndex < m_lMarkers.Count)
                    {
                        mkrMarker = m_lMarkers[m_nMarkerFocusIndex];
                    }

                    if (mkrMarker.GeoPosition == null)
                    {
                        DrawMarker(_gfxBuffer, mkrMarker, true);
                    }
                }
            }
        }

        /// <summary>
        /// A band 56 scaled pixels tall, ending 20 pixels above the bottom of the control, with the
        /// caption 24 pixels down inside it. Panel markers are anchored at Height − 52, which is 24
        /// pixels into the band.
        /// </summary>
        private void DrawNonGeoPanel(Graphics _gfxBuffer)
        {
            if (!m_bHasNonGeoSpatial)
            {
                return;
            }

            Rectangle rectPanel = new Rectangle(0, (this.Height - Helpers.GuiUtility.ScaledInt(76)), this.Width, Helpers.GuiUtility.ScaledInt(56));
            using (Pen penBorder = new Pen(Color.Black, Helpers.GuiUtility.ScaledFloat(4)))
            {
                // The border is drawn before the fill, so the fill covers the inner half of the 4
                // px border.
                _gfxBuffer.DrawRectangle(penBorder, rectPanel);
            }
            _gfxBuffer.FillRectangle(m_brNonGeoArea, rectPanel);
            Rectangle rectText = new Rectangle(0, rectPanel.Y + Helpers.GuiUtility.ScaledInt(24), this.Width,
                                               Helpers.GuiUtility.ScaledInt(32));
            _gfxBuffer.DrawString(m_strUnknownPositions, m_fntNonGeoArea, m_brNonGeoAreaText, rectText, m_fmtMissingTile);
        }

        /// <summary>
        /// Apply our off screen map image to our onscreen control surface.
        /// </summary>
        /// <param name="_gfxBuffer"></param>
        /// <param name="_gfxScreen"></param>
        private void DrawBufferToScreen(Graphics _gfxBuffer, Graphics _gfxScreen)
        {
            // With no screen Graphics, as in the Render(null) call at the start of a zoom, only
            // the buffer is refreshed.
            if (_gfxScreen != null)
            {
                if (m_zpZoomPreview == ZoomPreviewMode.None)
                {
                    // Resco does not allow changing GDI objects when overriding OnPaint() thus we dump the
                    // current State of the buffer so that GDI objects can be used for rendering of zoom preview.
                    if (OnMapRender != null)
                        OnMapRender(_gfxBuffer);
                }
                else
                {
                    // Zoom marks are drawn into the buffer through its device context, so they
                    // become part of the frame copied below.
                    IntPtr dcBuffer = _gfxBuffer.GetHdc();
                    IntPtr dcScreen = _gfxScreen.GetHdc();

                    if (m_zpZoomPreview == ZoomPreviewMode.ZoomIn)
                        RenderZoomInMarks(dcBuffer);
                    else if (m_zpZoomPreview == ZoomPreviewMode.ZoomOut)
                        RenderZoomOutMarks(dcBuffer);
                    else
                        RenderCurrentZoomMarks(dcBuffer);

                    _gfxBuffer.ReleaseHdc(dcBuffer);
                    _gfxScreen.ReleaseHdc(dcScreen);
                }

                // Copies the whole buffer bitmap, not just the changed area.
                Helpers.GfxUtility.BltToGfx(m_bmpBuffer, _gfxScreen, new Rectangle(0, 0, m_bmpBuffer.Width, m_bmpBuffer.Height));
            }
        }

        /// <summary>
        /// Reuses the buffer bitmap if one exists. A control resized since the bitmap was made
        /// keeps the old size until a reset disposes it.
        /// </summary>
        private void CreateRenderBuffer(out Graphics _gfxBuffer, out Rectangle _rectBuffer)
        {
            if (m_bmpBuffer == null)
            {
                m_bmpBuffer = new Bitmap(this.Width, this.Height);
            }
            _rectBuffer = new Rectangle(0, 0, m_bmpBuffer.Width, m_bmpBuffer.Height);
            _gfxBuffer = Graphics.FromImage(m_bmpBuffer);

            // Clearing is skipped after resets and during zooms, so the old image stays behind
            // tiles that are not yet loaded.
            if (m_bClearOnRedraw)
                _gfxBuffer.Clear(m_brClear.Color);
        }

        /// <summary>
        /// Resets the MISlippyMap to default settings (centred on the your current geo positon)
        /// </summary>
        public void Reset()
        {
            // double.MaxValue as the latitude means keep the current centre.
            Reset(double.MaxValue, double.MaxValue);
        }

        /// <summary>
        /// Reset the MISlippyMap to default settings.  Optionally allow you to specify a lat long to centre the map on.
        /// </summary>
        /// <param name="_nLat">The lat to centre the map on after the reset</param>
        /// <param name="_nLong">The long to centre the map on after the reset</param>
        public void Reset(double _nLat, double _nLong)
        {
            Reset(_nLat, _nLong, true);
        }

        /// <summary>
        /// Reset the map, optional param to stop animations in if they are running.  Doing this could cause
        /// the map to be left in an unknown state.
        /// </summary>
        /// <param name="_nLat"></param>
        /// <param name="_nLong"></param>
        /// <param name="_bStopAnimation"></param>
        public void Reset(double _nLat, double _nLong, bool _bStopAnimation)
        {
            Reset(_nLat, _nLong, _bStopAnimation, null);
        }

        public void Reset(int? _nZoomLevel)
        {
            // Resets at a new zoom level while keeping the current centre.
            Reset(double.MaxValue, double.MaxValue, true, _nZoomLevel);
        }

        public void Reset(double _nLat, double _nLong, bool _bStopAnimation, int? _nZoomLevel)
        {
            // Passing false keeps queued animations, as SlideMapTick does when it resets from
            // inside an animation.
            if (_bStopAnimation)
                StopAnimating();
            // Captured here because UpdateTileset compares the grid against the size stored at the
            // last reset.
            m_rectControlSurface = new Rectangle(0, 0, this.Width, this.Height);

            // Preview isn't currently clearable by selecting another tool since the tool's selected async to render and
            // thus a last Render() call could execute after a Reset() call inside the selection.  Thus we
            // have to manually clear the preview.
            m_zpZoomPreview = ZoomPreviewMode.None;

            // A reset also drops any box or tile selection and returns to Move mode.
            this.MapMode = MapMode.Move;
            m_rectSelection = Rectangle.Empty;
            m_posSelectionStart = null;
            m_posSelectionEnd = null;
            m_lSelectedTiles.Clear();

            // The loader thread checks this so that any remaining queued tiles get thrown away when
            // getting the mutex inside LoadInitialTiles().
            m_bDumpLoadingQueue = true;
            m_mutTilesLoading.WaitOne();  // The loader thread being started sets a mutex around the tile queue, lets make sure its not working on it right now

            // As m_bDumpLoadingQueue hasn't been reset the tileloader will continue dumping the queue
            // even after releasing tilesloading mutex.
            m_bDumpLoadingQueue = false;
            m_bClearOnRedraw = false;
            HideLoading();

            if (_nZoomLevel.HasValue)
            {
                // Clamped into the store's range: with limits 3..18, a request for 20 becomes 18
                // and a request for 1 becomes 3.
                m_nCurrentZoomLevel = Math.Max(Math.Min(_nZoomLevel.Value, this.MaxZoomIn), this.MaxZoomOut);
            }

            // Only the latitude is checked for the sentinel. The centre is read from the grid now,
            // before LoadInitialTiles clears it.
            if (_nLat == double.MaxValue)
                GetCenter(ref _nLat, ref _nLong);

            // Disposing and nulling the buffer makes the Render below create one at the current
            // control size.
            if (m_bmpBuffer != null)
                m_bmpBuffer.Dispose();
            m_bmpBuffer = null;

            // The grid is rebuilt and rendered while the loading mutex is still held, so the
            // loader's next pass starts from the new grid.
            LoadInitialTiles(_nLat, _nLong);
            Render();
            m_mutTilesLoading.ReleaseMutex();
        }

        /// <summary>
        /// Like Reset, but it keeps the map mode and the selection, and maps the selection box back
        /// onto the new layout.
        /// </summary>
        public void ResetForResize()
        {
            StopAnimating();
            m_rectControlSurface = new Rectangle(0, 0, this.Width, this.Height);
            m_zpZoomPreview = ZoomPreviewMode.None;
            // The loader thread checks this so that any remaining queued tiles get thrown away when
            // getting the mutex inside LoadInitialTiles().
            m_bDumpLoadingQueue = true;
            m_mutTilesLoading.WaitOne();  // The loader thread being started sets a mutex around the tile queue, lets make sure its not working on it right now

            // As m_bDumpLoadingQueue hasn't been reset the tileloader will continue dumping the queue
            // even after releasing tilesloading mutex.
            m_bDumpLoadingQueue = false;
            m_bClearOnRedraw = false;
            HideLoading();

            double nLat = 0;
            double nLong = 0;
            this.GetCenter(ref nLat, ref nLong);
            if (m_bmpBuffer != null)
                m_bmpBuffer.Dispose();
            m_bmpBuffer = null;

            LoadInitialTiles(nLat, nLong);
            SetSelectionRect();
            Render();
            m_mutTilesLoading.ReleaseMutex();
        }

        /// <summary>
        /// Converts the marker's lat/long to world pixels at the current zoom, then subtracts the
        /// world pixel of the grid's first tile and the view offset. With a marker x of 10,500, a
        /// grid origin of 10,240 and a left offset of 100, the marker lands at screen x 160.
        /// </summary>
        private void SetMarkerPos(ref Marker _mkrMarker, Rectangle _rectClient)
        {
            long nTileXOffset = 0;
            long nTileYOffset = 0;
            long nTargetTilePixelX = 0;
            long nTargetTilePixelY = 0;

            _mkrMarker.Position = Point.Empty;

            GeoHelper.LatLongToPixelXY(_mkrMarker.GeoPosition.Latitude, _mkrMarker.GeoPosition.Longitude,
                                               this.m_nCurrentZoomLevel, out nTargetTilePixelX, out nTargetTilePixelY);
            GeoHelper.TilePixelXYToPixelXY(m_tgTileGrid[0][0].Name, 0, 0, out nTileXOffset,
                                                   out nTileYOffset);

            nTargetTilePixelX -= nTileXOffset + m_nLeftOffset + _rectClient.Left;
            nTargetTilePixelY -= nTileYOffset + m_nTopOffset + _rectClient.Top;

            _mkrMarker.Position = new Point((int)nTargetTilePixelX, (int)nTargetTilePixelY);
        }

        /// <summary>
        /// Tests only the anchor point, so a marker whose anchor is just off the edge is not drawn
        /// even if part of its head would be visible.
        /// </summary>
        private bool IsMarkerOnScreen(Marker _mkrMarker, Rectangle _rectClientSize)
        {
            return (_rectClientSize.Contains(_mkrMarker.Position));
        }

        private void SetNonGeoMarkerPos(ref Marker _mkrMarker, int _nIndex)
        {
            // Spreads panel markers evenly: with a width of 300 and two of them, slots are 300 / 3
            // = 100 apart, giving x = 100 and 200. The integer division happens before the
            // multiplication.
            int nXPos = this.Width / ((m_lMarkers.Count - m_nGeoMarkerCount) + 1) * (_nIndex + 1);
            int nYPos = this.Height - Helpers.GuiUtility.ScaledInt(52);
            _mkrMarker.Position = new Point(nXPos, nYPos);
        }

        /// <summary>
        /// Places the Me marker, recounts the positioned markers (SetNonGeoMarkerPos needs the
        /// count), then places every other marker, numbering the unpositioned ones in list order.
        /// </summary>
        private void SetMarkerPositions(Rectangle _rectClient)
        {
            if (m_mkrMe != null)
            {
                SetMarkerPos(ref m_mkrMe, _rectClient);
            }

            m_nGeoMarkerCount = 0;
            foreach (Marker mkrMarker in m_lMarkers)
            {
                if (mkrMarker.GeoPosition != null)
                {
                    m_nGeoMarkerCount++;
                }
            }

            int nNonGeoMarkerIndex;
            if (m_tgTileGrid.Count > 0 && m_tgTileGrid[0].Count > 0)
            {
                nNonGeoMarkerIndex = 0;
                for (int k = 0; k < m_lMarkers.Count; k++)
                {
                    Marker mkrMarker = m_lMarkers[k];
                    if (mkrMarker.GeoPosition != null)
                    {
                        SetMarkerPos(ref mkrMarker, _rectClient);
                    }
                    else
                    {
                        SetNonGeoMarkerPos(ref mkrMarker, nNonGeoMarkerIndex);
                        nNonGeoMarkerIndex++;
                    }
                }
            }
        }

        /// <summary>
        /// Puts up the LOADING... label on the map surface.
        /// </summary>
        private void ShowLoading()
        {
            // Reached through BeginInvoke from the loader. Refresh repaints the label at once
            // instead of waiting for the message loop.
            if (!m_bShuttingDown)
            {
                m_lblLoading.Visible = true;
                m_lblLoading.Refresh();
            }
        }

        /// <summary>
        /// Removes the LOADING... label off of the map surface.
        /// </summary>
        private void HideLoading()
        {
            if (!m_bShuttingDown)
            {
                m_lblLoading.Visible = false;
                m_lblLoading.Refresh();
            }
        }

        /// <summary>
        /// Gets a tile's target rectangle based on its column and row.
        /// </summary>
        /// <param name="_nX"></param>
        /// <param name="_nY"></param>
        /// <returns></returns>
        private Rectangle GetTileScreenRectangle(int _nX, int _nY, Rectangle _rectClient)
        {
            // Column and row times tile size, minus the view offset. Column 2 with 256 px tiles
            // and a left offset of 300 gives x = 212.
            Rectangle rectScreen = new Rectangle()
            {
                X = (_nX * Tile.Size.Width) - (m_nLeftOffset + _rectClient.Left),
                Y = (_nY * Tile.Size.Height) - (m_nTopOffset + _rectClient.Top),
                Size = Tile.Size
            };
            return rectScreen;
        }

        private void DisposingMap(object sender, EventArgs ev)
        {
            // Stop must run first, so the loader thread has exited before its resources and store
            // are disposed.
            if (!m_bShuttingDown)
            {
                throw new Exception("Must call Stop() before disposing.");
            }

            m_tmrRender.Enabled = false;

            if (m_bmpBuffer != null)
                m_bmpBuffer.Dispose();
            m_pnMissing.Dispose();
            m_pnConnectingLine.Dispose();
            m_penSelection.Dispose();
            m_brStartPoint.Dispose();
            m_brEndPoint.Dispose();
            m_brMissingtile.Dispose();
            // Clear takes the loading mutex, which is free because the loader thread has ended.
            Clear();
            m_fntMissingTile.Dispose();
            m_fntMarkerName.Dispose();
            m_brNonGeoArea.Dispose();
            m_brClear.Dispose();
            m_fntNonGeoArea.Dispose();
            m_brNonGeoAreaText.Dispose();

            if (m_mkrMe != null)
            {
                m_mkrMe.Dispose();
            }

            // Guarded by Disposed because the top-most marker can also be in the list disposed
            // below.
            if (m_mkrTopMostMarker != null)
            {
                if (!m_mkrTopMostMarker.Disposed)
                {
                    m_mkrTopMostMarker.Dispose();
                }
                m_mkrTopMostMarker = null;
            }

            DisposeMarkers();
            if (m_msTiles != null) m_msTiles.Dispose();

            m_bWindowHandleCreated = false;
        }

        /// <summary>
        /// Disposes and removes every marker in the list; the list object itself stays in use.
        /// </summary>
        public void DisposeMarkers()
        {
            foreach (Marker mkrMarker in m_lMarkers)
            {
                mkrMarker.Dispose();
            }
            m_lMarkers.Clear();
        }

        /// <summary>
        /// Loads any tiles within the load queue.
        /// </summary>
        private void LoadTiles_proc()
        {
            // Runs on the loader thread until Stop. Each pass takes the loading mutex, lets
            // UpdateTileset shift the grid to follow the view, then fetches every queued tile from
            // the store. Renders and the loading label are marshalled to the UI thread.
            bool bTilesLoadedFromQueue = false;       // These two vars are just for determining wether we need to
            bool bRenderedFromLoop = false;           // call render outside of the loop - no tiles were loaded from the queue
                                                      // this loop or we haven't rendered since we finished loading an old set of tiles
            while (!m_bShuttingDown)
            {
                m_mutTilesLoading.WaitOne();
                UpdateTileset();
                bTilesLoadedFromQueue = false;
                while (m_qLoadingQueue.Count > 0)
                {
                    if (m_bShuttingDown)
                        break;

                    bRenderedFromLoop = false;
                    // A pending dump from Reset, ResetForResize or a zoom throws away the queued
                    // tiles of the old grid, requests one render and ends the pass, so the UI
                    // thread can take the mutex.
                    if (m_bDumpLoadingQueue)
                    {
                        m_bDumpLoadingQueue = false;
                        m_qLoadingQueue.Clear();
                        if (m_bWindowHandleCreated)
                            this.BeginInvoke(new Helpers.GuiUtility.InvokeDelegate(Render));
                        break;
                    }
                    bTilesLoadedFromQueue = true;
                    if (m_bWindowHandleCreated)
                        this.BeginInvoke(new Helpers.GuiUtility.InvokeDelegate(ShowLoading));

                    Tile tileToLoad = m_qLoadingQueue.Dequeue();
                    // Tiles dropped from the grid since they were queued are disposed, so they are
                    // skipped without a fetch.
                    if (!tileToLoad.Disposed)
                    {
                        // The same lock SetStore takes before disposing the store. Any exception
                        // from the store is swallowed and leaves Image unassigned for this
                        // attempt.
                        lock (m_msTiles)
                        {
                            if (m_msTiles != null)
                            {
                                try
                                {
                                    tileToLoad.Image = ConvertToDIB(m_msTiles.GetTile(tileToLoad.Name));
                                }
                                catch { }
                            }
                        }
                        // A missing image marks the tile unavailable, so DrawTile shows the
                        // unavailable box instead of leaving a gap.
                        if (tileToLoad.Image != null)
                        {
                            tileToLoad.Loaded = true;
                        }
                        else
                        {
                            tileToLoad.Loaded = false;
                            tileToLoad.ImageUnavailable = true;
                        }
                    }
                    // Throttles render requests to one per 200 ms while a batch loads. The tick is
                    // stored here too, so back-to-back requests are not queued.
                    if (m_bWindowHandleCreated && Environment.TickCount - m_nLastRender >= 200)
                    {
                        m_nLastRender = Environment.TickCount;
                        this.BeginInvoke(new Helpers.GuiUtility.InvokeDelegate(Render));
                        bRenderedFromLoop = true;
                    }
                }
                // If tiles were loaded but the last one fell inside the 200 ms window, one final
                // render shows them; the loading label is hidden afterwards.
                if ((bTilesLoadedFromQueue) && (m_bWindowHandleCreated))
                {
                    if (!bRenderedFromLoop)
                        this.BeginInvoke(new Helpers.GuiUtility.InvokeDelegate(Render));

                    this.BeginInvoke(new Helpers.GuiUtility.InvokeDelegate(HideLoading));
                }
                // The mutex is released between passes and the thread sleeps 100 ms, which gives a
                // waiting UI-thread reset a chance to take it.
                m_mutTilesLoading.ReleaseMutex();
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Returns the bitmap it is given, unchanged.
        /// </summary>
        private Bitmap ConvertToDIB(Bitmap _bmpSource)
        {
            return _bmpSource;
        }


        /// <summary>
        /// Checks to see if we need to pull more tiles onto our TileGrid.
        /// </summary>
        private void UpdateTileset()
        {
            // Keeps the grid around the view. When the view's left edge reaches the grid's left
            // edge (offset 0 or less), a column is added to the west, one is dropped from the east
            // and the offset grows by a tile width. The east, north and south cases mirror this,
            // and each is repeated 1 + buffer rings times.
            if (m_tgTileGrid.Count == 0)
            {
                return;
            }

            m_mutTilesGridChanging.WaitOne();
            //Left Adjusted
            if (m_nLeftOffset <= 0)
            {
                // With 256 px tiles and no extra rings, an offset of −5 becomes 251 after one new
                // column. At most one horizontal and one vertical shift happen per pass, so a long
                // jump is caught up over several passes.
                for (int k = 0; k < 1 + m_nPreBufferThickness; k++)
                {
                    m_tgTileGrid.AddColumn(MapDirection.West, true);
                    m_tgTileGrid.RemoveColumn(MapDirection.East);
                    m_nLeftOffset += Tile.Size.Width;
                }
            }
            else if ((m_tgTileGrid.TotalGridWidth - (m_nLeftOffset + m_rectControlSurface.Width)) <= 0)
            {
                for (int k = 0; k < 1 + m_nPreBufferThickness; k++)
                {
                    m_tgTileGrid.AddColumn(MapDirection.East, true);
                    m_tgTileGrid.RemoveColumn(MapDirection.West);
                    m_nLeftOffset -= Tile.Size.Width;
                }
            }

            //Top Adjusted
            if (m_nTopOffset <= 0)
            {
                for (int k = 0; k < 1 + m_nPreBufferThickness; k++)
                {
                    m_tgTileGrid.AddRow(MapDirection.North, true);
                    m_tgTileGrid.RemoveRow(MapDirection.South);
                    m_nTopOffset += Tile.Size.Height;
                }
            }
            else if ((m_tgTileGrid.TotalGridHeight - (m_nTopOffset + m_rectControlSurface.Height)) <= 0)
            {
                for (int k = 0; k < 1 + m_nPreBufferThickness; k++)
                {
                    m_tgTileGrid.AddRow(MapDirection.South, true);
                    m_tgTileGrid.RemoveRow(MapDirection.North);
                    m_nTopOffset -= Tile.Size.Height;
                }
            }
            m_mutTilesGridChanging.ReleaseMutex();
        }

        /// <summary>
        /// Clears our tile grid of all tiles.
        /// </summary>
        private void Clear()
        {
            // Takes the loading mutex so the loader is not reading the queue. A thread that
            // already holds it, such as the UI thread inside Reset, takes it again without
            // blocking.
            m_mutTilesLoading.WaitOne();
            // Dispose of the existing grids tiles
            foreach (List<Tile> ldTileColumn in m_tgTileGrid)
            {
                foreach (Tile tileClear in ldTileColumn)
                {
                    tileClear.Dispose();
                }
            }
            // Clear off the grid
            m_tgTileGrid.Clear();

            // Dispose of the tiles left in the queue which haven't been disposed by LoadTiles()
            // because we are in the process of recreating the grid.
            foreach (Tile tileClear in m_qLoadingQueue)
            {
                // Queued tiles are often grid tiles already disposed in the loop above, hence the
                // Disposed check.
                if (!tileClear.Disposed)
                {
                    tileClear.Dispose();
                }
            }
            // Clear off the queue
            m_qLoadingQueue.Clear();
            m_mutTilesLoading.ReleaseMutex();
        }

        public void Start(double _nLat, double _nLong, int _nInitialZoomLevel, int _nExtraBufferRings)
        {
            // Uses the default ArchiveMapStore.
            this.Start(_nLat, _nLong, _nInitialZoomLevel, null, _nExtraBufferRings);
        }

        /// <summary>
        /// Starts the map - creates the things we need to do.  Attach all events before calling start.
        /// </summary>
        /// <param name="_nLat">The latitude to initially centre the map at.</param>
        /// <param name="_nLong">The longitude to initialy centre the map at.</param>
        /// <param name="_nInitialZoomLevel"></param>
        /// <param name="_msStore">The store to use for map mapTiles</param>
        /// <param name="_nExtraBufferRings">The amount of tiles to pull beyond the screen size.  Ie.  0 = just enough tiles
        /// to cover screen.  1 = One more tile row in each direction making it a noticeably less jittery when the map moves.</param>

        public void Start(double _nLat, double _nLong, int _nInitialZoomLevel, AbstractMapStore _msStore, int _nExtraBufferRings)
        {
            // Without a store, a new ArchiveMapStore is used, and its zoom range then clamps the
            // initial level.
            m_msTiles = _msStore;
            if (_msStore == null) m_msTiles = new ArchiveMapStore();
            MaxZoomIn = m_msTiles.MaxZoom;
            MaxZoomOut = m_msTiles.MinZoom;
            m_nPreBufferThickness = _nExtraBufferRings;
            m_rectControlSurface = new Rectangle(0, 0, this.Width, this.Height);
            m_nCurrentZoomLevel = Math.Max(Math.Min(_nInitialZoomLevel, MaxZoomIn), MaxZoomOut);
            m_bmpBuffer = new Bitmap(this.Width, this.Height);
            // Tiles are laid out before the thread starts, so its first pass finds a populated
            // grid.
            LoadInitialTiles(_nLat, _nLong);
            m_thrdLoadTiles.Start();
        }

        /// <summary>
        /// Advised to call this prior to disposing the control.  This will stop
        /// the thread looking for new tiles to load.
        /// </summary>
        public void Stop()
        {
            try
            {
                // The loader checks this flag at the top of each pass and between tiles. Its
                // priority is raised, then Join waits for it to leave.
                m_bShuttingDown = true;
                m_thrdLoadTiles.Priority = ThreadPriority.Highest;
                m_thrdLoadTiles.Join();

            }
            catch
            {

            }
        }
        /// <summary>
        /// Centre the map (ie animate the sliding)
        /// </summary>
        /// <param name="_nLat"></param>
        /// <param name="_nLong"></param>
        public void CenterOn(double _nLat, double _nLong)
        {
            CenterOn(_nLat, _nLong, true);
        }

        /// <summary>
        /// Centre the map (ie animate the sliding)
        /// </summary>
        /// <param name="_nLat"></param>
        /// <param name="_nLong"></param>
        public void CenterOn(double _nLat, double _nLong, bool _bClearAnimations)
        {
            // Queues a slide. Its distance and step sizes are worked out on its first tick,
            // against the grid as it is then.
            if (_bClearAnimations)
            {
                StopAnimating();
            }

            MapAnimation maAnimation = new MapAnimation();
            maAnimation.Slide = new MapSlideAnimation();
            maAnimation.Slide.Lat = _nLat;
            maAnimation.Slide.Long = _nLong;
            AddAnimation(maAnimation);
        }

        /// <summary>
        /// Centre the map (ie animate the sliding)
        /// </summary>
        public void CenterOn(Marker _mkrExpand)
        {
            // Clears queued animations, then slides to the marker and plays its expand effect.
            StopAnimating();
            AddCenterAnimations(_mkrExpand);
        }

        /// <summary>
        /// Centre the map (ie animate the sliding)
        /// </summary>
        /// <param name="_lMarkers"></param>
        public void CenterOn(List<Marker> _lMarkers)
        {
            // Queues a slide and an expand for each marker in turn; the timer plays them one after
            // another.
            if (_lMarkers == null || _lMarkers.Count <= 0)
            {
                return;
            }

            StopAnimating();
            foreach (Marker mkrMarker in _lMarkers)
            {
                AddCenterAnimations(mkrMarker);
            }
        }

        private void AddCenterAnimations(Marker _mkrExpand)
        {
            // A marker without a position gets only the expand effect, since there is nothing to
            // slide to.
            if (_mkrExpand != null)
            {
                MapAnimation maAnimation;
                if (_mkrExpand.GeoPosition != null)
                {
                    maAnimation = new MapAnimation();
                    maAnimation.Slide = new MapSlideAnimation();
                    maAnimation.Slide.Lat = _mkrExpand.GeoPosition.Latitude;
                    maAnimation.Slide.Long = _mkrExpand.GeoPosition.Longitude;
                    AddAnimation(maAnimation);
                }

                maAnimation = new MapAnimation();
                maAnimation.Expand = new MapMarkerExpandAnimation();
                maAnimation.Expand.Marker = _mkrExpand;
                AddAnimation(maAnimation);
            }
        }

        public void CenterOnMe()
        {
            if (m_mkrMe == null)
            {
                return;
            }

            // Asks the presentation layer for the current fix. Without one, the Me marker and the
            // view stay as they are.
            Position posMyPosition = PresentationLayer.plCore.GetGeoPosition(true);

            if (posMyPosition != null)
            {
                m_mkrMe.GeoPosition = posMyPosition;
                CenterOn(m_mkrMe);
            }
        }

        public void CenterOnNextMarker()
        {
            if (m_lMarkers.Count <= 0)
            {
                return;
            }

            // Wraps around: from −1 (no focus) the first call goes to 0, and with three markers
            // index 2 goes back to 0.
            m_nMarkerFocusIndex++;
            if (m_nMarkerFocusIndex > m_lMarkers.Count - 1)
            {
                m_nMarkerFocusIndex = 0;
            }
            this.CenterOn(m_lMarkers[m_nMarkerFocusIndex]);
        }

        public void CenterOnPreviousMarker()
        {
            if (m_lMarkers.Count <= 0)
            {
                return;
            }

            // From −1 the first call goes to the last marker.
            m_nMarkerFocusIndex--;
            if (m_nMarkerFocusIndex < 0)
            {
                m_nMarkerFocusIndex = m_lMarkers.Count - 1;
            }
            this.CenterOn(m_lMarkers[m_nMarkerFocusIndex]);
        }

        private void SetTopMostMarker(Marker _mkrNewTopMost)
        {
            // The previous top-most marker is shrunk back to minimum scale and the default state
            // before the new one starts expanding.
            if (m_mkrTopMostMarker != null)
            {
                m_mkrTopMostMarker.Scale = Marker.MIN_SCALE;
                m_mkrTopMostMarker.State = Marker.MarkerState.Default;
            }
            m_mkrTopMostMarker = _mkrNewTopMost;
            if (m_mkrTopMostMarker != null)
            {
                m_mkrTopMostMarker.State = Marker.MarkerState.Expanding;
            }
        }

        #endregion Public Methods

        public delegate void MapMarkerClickEventHandler(object sender, Marker _mkrMarker);
        public delegate void ZoomLevelChangedEventHandler(int _nNewZoomLevel);
        public delegate void MarkerFocusedEventHandler(object sender, Marker _mkrMarker);
        public delegate void RenderEventHandler(Graphics _gfxMapSurface);
        /// <summary>
        /// The box handler gets both corners (null after a discarded box), the view centre and the
        /// zoom level.
        /// </summary>
        public delegate void BoxSelectionHandler(Position _posStart, Position _posEnd, Position _posViewCenter, int _nZoomLevel);
        public delegate void CheckSelectionHandler(string _strTileName, List<string> _lAllChecks, Position _posViewCenter, int _nZoomLevel);

        #region Private Methods

        /// <summary>
        /// Rebuilds the grid around a lat/long at the current zoom. It starts from the tile holding
        /// the point and grows it with ExpandGrid until it is at least one tile wider and taller
        /// than the control, then once more per buffer ring.
        /// </summary>
        private void LoadInitialTiles(double _nLat, double _nLong)
        {
            long lTileXOffset = 0;
            long lTileYOffset = 0;

            this.Clear();
            m_tgTileGrid.Add(new List<Tile>());

            string strTileName = GeoHelper.LatLongToQuadKey(_nLat, _nLong, m_nCurrentZoomLevel);
            GeoHelper.LatLongToTilePixelXY(_nLat, _nLong, m_nCurrentZoomLevel, out lTileXOffset, out lTileYOffset);

            m_tgTileGrid[0].Add(new Tile());
            m_tgTileGrid.CreateAndAddTile(strTileName, 0, 0);

            while (((m_tgTileGrid.Count * Tile.Size.Width) < (this.Width + Tile.Size.Width))
                || ((m_tgTileGrid[0].Count * Tile.Size.Height) < (this.Height + Tile.Size.Width)))
            {
                m_tgTileGrid.ExpandGrid(true);
            }

            for (int k = 0; k < m_nPreBufferThickness; k++)
            {
                m_tgTileGrid.ExpandGrid(true);
            }

            // The offsets first centre the view on the grid, then move it by where the point lies
            // in its tile relative to the tile centre. With a 768 px wide grid, a 300 px control
            // and the point at pixel 200 of a 256 px tile: 384 − 150 + 200 − 128 = 306.
            m_nLeftOffset = m_tgTileGrid.TotalGridWidth / 2 - this.Width / 2;
            m_nTopOffset = m_tgTileGrid.TotalGridHeight / 2 - this.Height / 2;

            m_nLeftOffset += (int)lTileXOffset - (Tile.Size.Width / 2);
            m_nTopOffset += (int)lTileYOffset - (Tile.Size.Height / 2);
        }

        private void MoveMap(int _nX, int _nY)
        {
            // Clearing is turned back on, so areas uncovered by the move do not keep pixels of the
            // old frame.
            m_bClearOnRedraw = true;
            // Positive values move the view right and down, so the map content moves left and up.
            // The selection box is shifted the opposite way so it stays on the same ground.
            m_nLeftOffset += _nX;
            m_nTopOffset += _nY;
            if (m_rectSelection != Rectangle.Empty)
            {
                m_rectSelection.Offset(_nX * -1, _nY * -1);
            }
        }

        public Position GetSelectedPosition()
        {
            // Null when no point has been pressed.
            Position posResult = null;
            if (m_ptFingerPoint != Point.Empty)
            {
                posResult = new Position();
                GetPosition(m_ptFingerPoint, posResult);
            }
            return posResult;
        }

        /// <summary>
        /// Fills the caller's Position object and marks it as hand-entered.
        /// </summary>
        public void GetPosition(Point _ptClick, Position _posGeo)
        {
            Position posSelection = GetPosition(_ptClick);
            _posGeo.Latitude = posSelection.Latitude;
            _posGeo.Longitude = posSelection.Longitude;
            _posGeo.DataSource = NorreRex.Enums.PositionDataSource.HandEntered;
        }

        public Position GetPosition(Point _ptClick)
        {
            double nLat = 0;
            double nLng = 0;
            string strTileName = "";
            Point ptTileOffset = Point.Empty;
            Position posResult = new Position();

            // The grid mutex is held only while reading tile names and offsets; the conversion to
            // lat/long needs no grid.
            m_mutTilesGridChanging.WaitOne();
            GetGridTileAndPoint(_ptClick, ref strTileName, ref ptTileOffset);
            m_mutTilesGridChanging.ReleaseMutex();
            GeoHelper.TilePixelXYToLatLong(strTileName, ptTileOffset.X, ptTileOffset.Y, out nLat, out nLng);
            posResult.Latitude = nLat;
            posResult.Longitude = nLng;
            posResult.DataSource = NorreRex.Enums.PositionDataSource.HandEntered;

            return posResult;
        }



        /// <summary>
        /// Finds the tile name and the pixel within that tile under a screen point. The world x is
        /// the first grid tile's x times tile width, plus the offset, plus the screen x, taken
        /// modulo the map width so it wraps past the edge of the world. With first tile 10, 256 px
        /// tiles, offset 100 and x 50, the point is pixel 150 of tile 10.
        /// </summary>
        private void GetGridTileAndPoint(Point _ptScreenPoint, ref string _strTileName, ref Point _ptTilePoint)
        {
            int nTileX = (m_nLeftOffset + _ptScreenPoint.X) / Tile.Size.Width;
            int nTileY = (m_nTopOffset + _ptScreenPoint.Y) / Tile.Size.Height;
            int nLeftTileX = 0;
            int nTopTileY = 0;
            GeoHelper.QuadKeyToTileXY(m_tgTileGrid[0][0].Name, out nLeftTileX, out nTopTileY);
            long nMapWidth = 0;
            long nMapHeight = 0;
            GeoHelper.MapSize(m_nCurrentZoomLevel, out nMapWidth, out nMapHeight);
            int nOffset = (int)((nLeftTileX * Tile.Size.Width + m_nLeftOffset + _ptScreenPoint.X) % nMapWidth);
            int nOffset2 = (int)((nTopTileY * Tile.Size.Height + m_nTopOffset + _ptScreenPoint.Y) % nMapHeight);
            _strTileName = GeoHelper.TileXYToQuadKey(nOffset / Tile.Size.Width, nOffset2 / Tile.Size.Height, m_nCurrentZoomLevel);
            _ptTilePoint.X = (m_nLeftOffset + _ptScreenPoint.X) - nTileX * Tile.Size.Width;
            _ptTilePoint.Y = (m_nTopOffset + _ptScreenPoint.Y) - nTileY * Tile.Size.Height;
        }

        /// <summary>
        /// Searches the grid for the tile containing the lat/long and returns grid-pixel
        /// coordinates. It returns Point.Empty when that tile is not in the grid, which
        /// SetSlideAnimationPos treats as off the grid.
        /// </summary>
        private Point GetGridPoint(double _nLat, double _nLong)
        {
            string strTileName = "";
            long nTargetTilePixelX = 0;
            long nTargetTilePixelY = 0;
            strTileName = GeoHelper.LatLongToQuadKey(_nLat, _nLong, m_nCurrentZoomLevel);
            GeoHelper.LatLongToTilePixelXY(_nLat, _nLong, m_nCurrentZoomLevel, out nTargetTilePixelX, out nTargetTilePixelY);
            Point ptResult = Point.Empty;
            for (int i = 0; i < m_tgTileGrid.Count; i++)
            {
                for (int k = 0; k < m_tgTileGrid[i].Count; k++)
                {
                    if (m_tgTileGrid[i][k].Name == strTileName)
                    {
                        ptResult.X = i * Tile.Size.Width + (int)nTargetTilePixelX;
                        ptResult.Y = k * Tile.Size.Height + (int)nTargetTilePixelY;
                        return ptResult;
                    }
                }
            }
            return ptResult;
        }

        public Point GetScreenPoint(double _nLat, double _nLong)
        {
            // Subtracting the offsets turns grid pixels into client pixels.
            Point ptReturn = GetGridPoint(_nLat, _nLong);
            ptReturn.Offset(m_nLeftOffset * -1, m_nTopOffset * -1);
            return ptReturn;
        }

        private void GetCenter(ref string _strTileName, ref Point _ptCenter)
        {
            // Grid cell under the view centre, clamped into the grid, so a centre outside it names
            // the nearest edge tile. The in-tile point is the centre modulo tile size: a centre x
            // of 500 with 256 px tiles is cell 1, pixel 244.
            int nScreenMidGridX = (m_nLeftOffset + this.Width / 2) / Tile.Size.Width;
            int nScreenMidGridY = (m_nTopOffset + this.Height / 2) / Tile.Size.Height;

            nScreenMidGridX = Math.Max(Math.Min((m_tgTileGrid.Count - 1), nScreenMidGridX), 0);
            nScreenMidGridY = Math.Max(Math.Min((m_tgTileGrid[0].Count - 1), nScreenMidGridY), 0);

            if (nScreenMidGridX >= 0 && nScreenMidGridY >= 0)
                _strTileName = m_tgTileGrid[nScreenMidGridX][nScreenMidGridY].Name;
            _ptCenter.X = (m_nLeftOffset + this.Width / 2) % Tile.Size.Width;
            _ptCenter.Y = (m_nTopOffset + this.Height / 2) % Tile.Size.Height;
        }

        private Point GetCenter()
        {
            // Grid-pixel coordinates of the view centre.
            return new Point(m_nLeftOffset + this.Width / 2, m_nTopOffset + this.Height / 2);
        }

        private void GetCenter(ref double _nLat, ref double _nLong)
        {
            string strTileName = "";
            Point ptCenter = new Point();
            GetCenter(ref strTileName, ref ptCenter);
            GeoHelper.TilePixelXYToLatLong(strTileName, ptCenter.X, ptCenter.Y, out _nLat, out _nLong);
        }

        public void ZoomIn()
        {
            // Goes through ZoomTo, so it animates and respects the limits.
            ZoomTo(m_nCurrentZoomLevel + 1);
        }

        public void ZoomTo(int _nTargetZoomLevel)
        {
            ZoomTo(_nTargetZoomLevel, true);
        }

        public void ZoomTo(int _nTargetZoomLevel, bool _bClearAnimations)
        {
            // The same level, or a level outside the limits while IgnoreZoomLimits is false, is
            // ignored.
            if (_nTargetZoomLevel == m_nCurrentZoomLevel)
            {
                return;
            }

            if (!this.IgnoreZoomLimits)
            {
                if (_nTargetZoomLevel > this.MaxZoomIn ||
                    _nTargetZoomLevel < this.MaxZoomOut)
                {
                    return;
                }
            }

            if (_bClearAnimations)
            {
                StopAnimating();
            }
            MapAnimation maAnimation = new MapAnimation();
            maAnimation.Zoom = new MapZoomAnimation();
            maAnimation.Zoom.CurrentZoom = m_nCurrentZoomLevel;
            maAnimation.Zoom.NewZoom = _nTargetZoomLevel;
            // The crosshair's lat/long is stored with the animation, so the timer can put the
            // crosshair back on the same ground after the zoom.
            maAnimation.FingerPos = GetSelectedPosition();
            AddAnimation(maAnimation);
        }

        /// <summary>
        /// Zooms one level in at once, without animation, rebuilding the grid so the pressed point
        /// becomes the view centre. Its only limit check is equality with MaxZoomIn.
        /// </summary>
        public void ZoomIn(Point _ptLocation)
        {
            if (m_nCurrentZoomLevel == this.MaxZoomIn)
            {
                return;
            }

            StopAnimating();
            m_bDumpLoadingQueue = true;
            m_mutTilesLoading.WaitOne(); // The loader thread being started sets a mutex around the tile queue, lets make sure its not working on it right now

            // As m_bDumpLoadingQueue hasn't been reset the tileloader will continue dumping the queue
            // even after releasing tilesloading mutex.
            m_bDumpLoadingQueue = false;
            m_bClearOnRedraw = false;
            string strTileName = "";
            Point ptCenter = Point.Empty;
            double nLat = 0;
            double nLong = 0;

            // The location is read before the level changes, because it depends on the grid at the
            // old zoom.
            GetGridTileAndPoint(_ptLocation, ref strTileName, ref ptCenter);
            GeoHelper.TilePixelXYToLatLong(strTileName, ptCenter.X, ptCenter.Y, out nLat, out nLong);
            m_nCurrentZoomLevel++;
            LoadInitialTiles(nLat, nLong);
            SetSelectionRect();
            m_mutTilesLoading.ReleaseMutex();
            if (OnZoomLevelChanged != null)
                OnZoomLevelChanged(m_nCurrentZoomLevel);

        }

        public void ZoomOut()
        {
            ZoomTo(m_nCurrentZoomLevel - 1);
        }

        /// <summary>
        /// The chosen mode and rectangles make every later render draw zoom marks into the frame,
        /// until ClearZoomMarks, Reset or the end of a zoom sets the mode back to None.
        /// </summary>
        public void PreviewZoom(int _nLevel)
        {
            if (_nLevel == m_nCurrentZoomLevel)
            {
                m_zpZoomPreview = ZoomPreviewMode.Current;
                SetupCurrentZoomRectangles();
            }
            else if (_nLevel > m_nCurrentZoomLevel)
            {
                m_zpZoomPreview = ZoomPreviewMode.ZoomIn;
                SetupZoomInRectangles(m_nCurrentZoomLevel, _nLevel);
            }
            else
            {
                m_zpZoomPreview = ZoomPreviewMode.ZoomOut;
                SetupZoomOutRectangles(m_nCurrentZoomLevel, _nLevel);
            }
            Render();
        }

        /// <summary>
        /// Switches to Select mode, maps the box onto the screen and reports it with the current
        /// centre and zoom.
        /// </summary>
        public void SetSelection(Position _posStart, Position _posEnd)
        {
            MapMode = MapMode.Select;
            m_posSelectionStart = _posStart;
            m_posSelectionEnd = _posEnd;
            SetSelectionRect();
            Render();
            if (OnBoxSelection != null)
            {
                double nLat = 0;
                double nLong = 0;
                GetCenter(ref nLat, ref nLong);
                this.OnBoxSelection(m_posSelectionStart, m_posSelectionEnd, new Position(nLat, nLong), m_nCurrentZoomLevel);
            }
        }

        /// <summary>
        /// Switches to Check mode and takes the caller's list as the live selection. The last name
        /// in it, or an empty string for an empty list, is reported as the changed tile.
        /// </summary>
        public void SetSelection(List<string> _lTiles)
        {
            MapMode = MapMode.Check;
            m_lSelectedTiles = _lTiles;
            string strTileName = "";
            if (_lTiles.Count > 0)
            {
                strTileName = _lTiles.Last();
            }
            Render();

            if (OnCheckSelection != null)
            {
                double nLat = 0;
                double nLong = 0;
                GetCenter(ref nLat, ref nLong);
                this.OnCheckSelection(strTileName, m_lSelectedTiles, new Position(nLat, nLong), m_nCurrentZoomLevel);
            }
        }

        private void SetSelectionRect()
        {
            // Needs both corners; otherwise the pixel box is left as it is.
            if (m_posSelectionStart != null && m_posSelectionEnd != null)
            {
                Point ptStart = GetScreenPoint(m_posSelectionStart.Latitude, m_posSelectionStart.Longitude);
                Point ptEnd = GetScreenPoint(m_posSelectionEnd.Latitude, m_posSelectionEnd.Longitude);
                // AbsRect gives the box a positive size whichever corner lies further up or left.
                m_rectSelection = Helpers.GuiUtility.AbsRect(new Rectangle(ptStart.X, ptStart.Y, ptEnd.X - ptStart.X, ptEnd.Y - ptStart.Y));
            }
        }

        /// <summary>
        /// Toggles the tile under the click in the check list and reports it with the view centre
        /// and zoom.
        /// </summary>
        private void SetSelectedTile(Point _ptClick)
        {
            string strTileName = "";
            Point ptCenter = Point.Empty;
            GetGridTileAndPoint(_ptClick, ref strTileName, ref ptCenter);

            if (!String.IsNullOrEmpty(strTileName))
            {
                if (m_lSelectedTiles.Contains(strTileName))
                {
                    m_lSelectedTiles.Remove(strTileName);
                }
                else
                {
                    m_lSelectedTiles.Add(strTileName);
                }
                if (OnCheckSelection != null)
                {
                    double nLat = 0;
                    double nLong = 0;
                    GetCenter(ref nLat, ref nLong);
                    this.OnCheckSelection(strTileName, m_lSelectedTiles, new Position(nLat, nLong), m_nCurrentZoomLevel);
                }
            }
            Render();
        }

        private void LoadSkinComponents()
        {

        }

        private void MISlippyMap_MouseDown(object sender, MouseEventArgs e)
        {
            // A press stops any animation, so the map does not slide under the finger.
            StopAnimating();
            Point ptClick = new Point(e.X, e.Y);
            m_ptLastMousePos = ptClick;
            m_ptMouseDownPos = ptClick;
            m_ptFingerPoint.X = e.X;
            m_ptFingerPoint.Y = e.Y;
            m_bDragging = true;
            if (this.MapMode == MapMode.Select)
            {
                // In Select mode, a press outside the current box starts a new zero-size box there
                // and forgets the old corners; a press inside it drags the box.
                if (m_rectSelection == Rectangle.Empty || !Helpers.GuiUtility.AbsRect(m_rectSelection).Contains(ptClick))
                {
                    m_bDraggingSelection = false;
                    m_rectSelection = new Rectangle(e.X, e.Y, 0, 0);
                    m_posSelectionStart = null;
                    m_posSelectionEnd = null;
                    Render();
                }
                else
                {
                    m_bDraggingSelection = true;
                }
            }
            else
            {
                if (m_bRenderFingerPoint)
                {
                    Render();
                }
            }
        }

        private void MISlippyMap_MouseUp(object sender, MouseEventArgs e)
        {
            // In Select mode the box is normalised, and one of 2 pixels or less in either
            // direction counts as a click and is discarded. The handler is called in both cases,
            // with null corners after a discard.
            m_bDragging = false;
            m_bDraggingSelection = false;
            if (this.MapMode == MapMode.Select)
            {
                m_rectSelection = Helpers.GuiUtility.AbsRect(m_rectSelection);
                if (m_rectSelection.Width > 2 && m_rectSelection.Height > 2)
                {
                    m_posSelectionStart = GetPosition(m_rectSelection.Location);
                    m_posSelectionEnd = GetPosition(new Point(m_rectSelection.Right, m_rectSelection.Bottom));
                }
                else
                {
                    m_rectSelection = Rectangle.Empty;
                    m_posSelectionStart = null;
                    m_posSelectionEnd = null;
                    Render();
                }

                if (OnBoxSelection != null)
                {
                    double nLat = 0;
                    double nLong = 0;
                    GetCenter(ref nLat, ref nLong);
                    this.OnBoxSelection(m_posSelectionStart, m_posSelectionEnd, new Position(nLat, nLong), m_nCurrentZoomLevel);
                }
            }
        }

        private void MISlippyMap_MouseMove(object sender, MouseEventArgs e)
        {
            int nDiffX = 0;
            int nDiffY = 0;
            if (m_bDragging)
            {
                m_ptFingerPoint.X = e.X;
                m_ptFingerPoint.Y = e.Y;

                // In Select mode, dragging the box moves it by the pointer's step; otherwise the
                // box stretches to the pointer, which can make its size negative.
                if (this.MapMode == MapMode.Select)
                {
                    if (m_bDraggingSelection)
                    {
                        nDiffX = e.X - m_ptLastMousePos.X;
                        nDiffY = e.Y - m_ptLastMousePos.Y;
                        m_ptLastMousePos.X = e.X;
                        m_ptLastMousePos.Y = e.Y;
                        m_rectSelection.Offset(nDiffX, nDiffY);
                    }
                    else
                    {
                        m_rectSelection.Width = e.X - m_rectSelection.X;
                        m_rectSelection.Height = e.Y - m_rectSelection.Y;
                    }
                    Render();
                }
                else if (m_bMovableMap)
                {
                    // The step is previous minus current: dragging 10 pixels right gives
                    // MoveMap(−10), the left offset drops by 10 and the map follows the finger.
                    nDiffX = m_ptLastMousePos.X - e.X;
                    nDiffY = m_ptLastMousePos.Y - e.Y;
                    m_ptLastMousePos.X = e.X;
                    m_ptLastMousePos.Y = e.Y;
                    MoveMap(nDiffX, nDiffY);
                    Render();
                }
                else if (m_bRenderFingerPoint)
                {
                    Render();
                }
            }
        }

        private void MISlippyMap_Click(object sender, EventArgs e)
        {
            // A right click only toggles tiles in Check mode; marker hits are not tested.
            if (IsRightClick(e))
            {
                RickClickEvents(e);
                return;
            }

            if (OnMarkerClick == null)
            {
                return;
            }

            Point ptCursor = this.PointToClient(Control.MousePosition);
            int nClickPruneDistance = Helpers.GuiUtility.ScaledInt(20);

            // Counts as a tap only if the pointer ended within 20 scaled pixels of where it went
            // down, so drags do not click markers.
            if (Math.Abs(m_ptMouseDownPos.X - ptCursor.X) <= nClickPruneDistance &&
                Math.Abs(m_ptMouseDownPos.Y - ptCursor.Y) <= nClickPruneDistance)
            {
                Marker mkrClicked = null;

                // The top-most marker is tested first, unless it is the Me marker.
                if (m_mkrTopMostMarker != null && m_mkrTopMostMarker != m_mkrMe)
                {
                    Rectangle rectSelection = m_mkrTopMostMarker.HotSpot;
                    if (rectSelection.Contains(ptCursor))
                    {
                        mkrClicked = m_mkrTopMostMarker;
                    }
                }

                if (mkrClicked == null && m_bShowAllPoints)
                {
                    // Otherwise later markers are tested first, because they are drawn over
                    // earlier ones.
                    List<Marker> lReverse = new List<Marker>(m_lMarkers);
                    lReverse.Reverse();
                    foreach (Marker mkrMarker in lReverse)
                    {
                        if (mkrMarker.HotSpot.Contains(ptCursor))
                        {
                            mkrClicked = mkrMarker;
                            break;
                        }
                    }
                }

                if (mkrClicked != null)
                {
                    // Flashes where the marker was last drawn as a full image marker, then raises
                    // the click.
                    Helpers.GuiUtility.FlashScreenRect(
                        RectangleToScreen(mkrClicked.ImageLastDrawnRect));

                    OnMarkerClick(this, mkrClicked);
                }
            }
        }

        private void m_tmrRender_Tick(object sender, EventArgs e)
        {
            // Switching the timer off when nothing is queued ends the animation clock.
            if (m_qMapAnimations.Count <= 0)
            {
                m_tmrRender.Enabled = false;
                return;
            }

            MapAnimation maAnimation = m_qMapAnimations.Peek();

            // Each unfinished part of the head animation takes one step; a slide and an expand in
            // the same animation advance together.
            if (maAnimation.Expand != null && !maAnimation.Expand.Done)
            {
                ExpandMarkerTick(maAnimation.Expand);
            }

            if (maAnimation.Slide != null && !maAnimation.Slide.Done)
            {
                SlideMapTick(maAnimation.Slide);
            }

            if (maAnimation.Zoom != null && !maAnimation.Zoom.Done)
            {
                ZoomMapTick(maAnimation.Zoom);
            }

            if (maAnimation.Done)
            {
                m_qMapAnimations.Dequeue();

                // Puts the crosshair back on its stored lat/long, now at the new zoom.
                if (maAnimation.FingerPos != null)
                {
                    m_ptFingerPoint = GetScreenPoint(maAnimation.FingerPos.Latitude, maAnimation.FingerPos.Longitude);
                }
            }

            // After the last animation the timer stops, clearing is turned back on, and a full
            // render replaces the final animation frame.
            if (m_qMapAnimations.Count <= 0)
            {
                StopAnimating();
                m_bClearOnRedraw = true;
            }
            Render();
        }

        /// <summary>
        /// Works out the slide from the view centre to the target in grid pixels, plus
        /// CenterOffset, and the per-tick steps. Returns false when the target tile is not in the
        /// grid.
        /// </summary>
        private bool SetSlideAnimationPos(MapSlideAnimation _aSlide)
        {
            m_mutTilesGridChanging.WaitOne();
            Point ptDestGridPoint = GetGridPoint(_aSlide.Lat, _aSlide.Long);
            Point ptCenter = GetCenter();
            m_mutTilesGridChanging.ReleaseMutex();
            if (ptDestGridPoint != Point.Empty)
            {
                _aSlide.SlideX = ptDestGridPoint.X - ptCenter.X;
                _aSlide.SlideY = ptDestGridPoint.Y - ptCenter.Y;
                _aSlide.SlideX += this.CenterOffset.Width;
                _aSlide.SlideY += this.CenterOffset.Height;
                int nAbsX = Math.Abs(_aSlide.SlideX);
                int nAbsY = Math.Abs(_aSlide.SlideY);

                // The longer axis moves SlideSpeed per tick and the shorter one a rounded-up
                // proportion of it. For a distance of (300, −100) at speed 10, the steps are 10
                // and Ceiling(−3.33) = −3, so both axes finish close together.
                if (nAbsX > nAbsY)
                {
                    _aSlide.SlideXSpeed = this.SlideSpeed * Math.Sign(_aSlide.SlideX);
                    _aSlide.SlideYSpeed = (int)Math.Ceiling((double)(this.SlideSpeed * (nAbsY / (float)nAbsX) * Math.Sign(_aSlide.SlideY)));
                }
                else
                {
                    _aSlide.SlideXSpeed = (int)Math.Ceiling((double)(this.SlideSpeed * (nAbsX / (float)nAbsY) * Math.Sign(_aSlide.SlideX)));
                    _aSlide.SlideYSpeed = this.SlideSpeed * Math.Sign(_aSlide.SlideY);
                }

                // Steps beyond ±1,000,000 are set to zero, which stops that axis.
                if (_aSlide.SlideXSpeed > 1000000 || _aSlide.SlideXSpeed < -1000000)
                {
                    _aSlide.SlideXSpeed = 0;
                }

                if (_aSlide.SlideYSpeed > 1000000 || _aSlide.SlideYSpeed < -1000000)
                {
                    _aSlide.SlideYSpeed = 0;
                }

                return true;
            }
            return false;
        }

        private void AddAnimation(MapAnimation _maAnimation)
        {
            m_qMapAnimations.Enqueue(_maAnimation);
            // Enabling the timer starts the ticks, and it stays on until the queue empties.
            m_tmrRender.Enabled = true;
        }

        /// <summary>
        /// The first step makes the marker top-most and raises OnMarkerFocus. Each 33 ms tick then
        /// grows its scale by 0.2 up to MAX_SCALE, shrinks it by 0.2 back to FOCUSED_SCALE and
        /// marks the step done. A marker in any other state finishes at once.
        /// </summary>
        private void ExpandMarkerTick(MapMarkerExpandAnimation _aExpand)
        {
            double nScaleOffset = 0.2;
            if (!_aExpand.Started)
            {
                SetTopMostMarker(_aExpand.Marker);
                if (OnMarkerFocus != null)
                    this.OnMarkerFocus(this, m_mkrTopMostMarker);
                _aExpand.Started = true;
            }

            if (m_mkrTopMostMarker.State == Marker.MarkerState.Expanding)
            {
                m_mkrTopMostMarker.Scale += nScaleOffset;
                if (m_mkrTopMostMarker.Scale >= Marker.MAX_SCALE)
                {
                    m_mkrTopMostMarker.Scale = Marker.MAX_SCALE;
                    m_mkrTopMostMarker.State = Marker.MarkerState.Contracting;
                }
            }
            else if (m_mkrTopMostMarker.State == Marker.MarkerState.Contracting)
            {
                m_mkrTopMostMarker.Scale -= nScaleOffset;
                if (m_mkrTopMostMarker.Scale <= Marker.FOCUSED_SCALE)
                {
                    m_mkrTopMostMarker.Scale = Marker.FOCUSED_SCALE;
                    m_mkrTopMostMarker.State = Marker.MarkerState.Focused;
                    _aExpand.Done = true;
                }
            }
            else
            {
                _aExpand.Done = true;
            }
        }

        /// <summary>
        /// The first step computes the slide; if the target is not in the grid, the map is reset
        /// straight onto it without clearing queued animations. Each later step moves the view by
        /// the step sizes.
        /// </summary>
        private void SlideMapTick(MapSlideAnimation _aSlide)
        {
            if (!_aSlide.Started)
            {
                _aSlide.Started = true;
                if (!SetSlideAnimationPos(_aSlide))
                {
                    this.Reset(_aSlide.Lat, _aSlide.Long, false);
                    _aSlide.Done = true;
                }
            }

            if (!_aSlide.Done)
            {
                // An axis stops once its remaining distance is within one step: with 25 left at
                // speed 10 it goes to 15, then 5, then stops. The slide is done when both axes
                // have stopped.
                if (Math.Abs(_aSlide.SlideX) <= Math.Abs(_aSlide.SlideXSpeed))
                {
                    _aSlide.SlideXSpeed = 0;
                    _aSlide.SlideX = 0;
                }
                else
                {
                    _aSlide.SlideX -= _aSlide.SlideXSpeed;
                }

                if (Math.Abs(_aSlide.SlideY) <= Math.Abs(_aSlide.SlideYSpeed))
                {
                    _aSlide.SlideYSpeed = 0;
                    _aSlide.SlideY = 0;
                }
                else
                {
                    _aSlide.SlideY -= _aSlide.SlideYSpeed;
                }

                if (_aSlide.SlideXSpeed == 0 && _aSlide.SlideYSpeed == 0)
                {
                    _aSlide.Done = true;
                }
                // As the offsets move, the loader's UpdateTileset adds tiles at the edges the view
                // approaches.
                MoveMap(_aSlide.SlideXSpeed, _aSlide.SlideYSpeed);
            }
        }

        /// <summary>
        /// The first step renders into the buffer only, so it holds the old view without stale
        /// markers. Under the loading mutex it then rebuilds the grid at the new level around the
        /// same centre, sets up the animation rectangles and suspends normal rendering. Every step
        /// then paints one zoom frame.
        /// </summary>
        private void ZoomMapTick(MapZoomAnimation _aZoom)
        {
            if (!_aZoom.Started)
            {
                _aZoom.Started = true;

                // Trigger re-rendering if needed so that there's no old markers lingering when calculating the animation source surface.
                Render(null);

                m_bDumpLoadingQueue = true;
                m_mutTilesLoading.WaitOne(); // The loader thread being started sets a mutex around the tile queue, lets make sure its not working on it right now

                // As m_bDumpLoadingQueue hasn't been reset the tileloader will continue dumping the queue
                // even after releasing tilesloading mutex.
                m_bDumpLoadingQueue = false;
                m_bClearOnRedraw = false;
                HideLoading();

                double nLat = 0;
                double nLong = 0;
                GetCenter(ref nLat, ref nLong);
                _aZoom.Lat = nLat;
                _aZoom.Long = nLong;

                m_nCurrentZoomLevel = _aZoom.NewZoom;
                LoadInitialTiles(_aZoom.Lat, _aZoom.Long);
                SetSelectionRect();
                if (_aZoom.CurrentZoom < _aZoom.NewZoom)
                {
                    StartZoomingIn(_aZoom.CurrentZoom, _aZoom.NewZoom);
                }
                else
                {
                    StartZoomingOut(_aZoom.CurrentZoom, _aZoom.NewZoom);
                }
                m_mutTilesLoading.ReleaseMutex();
                if (OnZoomLevelChanged != null)
                    OnZoomLevelChanged(m_nCurrentZoomLevel);
            }

            if (_aZoom.CurrentZoom < _aZoom.NewZoom)
            {
                ZoomInTick(_aZoom);
            }
            else
            {
                ZoomOutTick(_aZoom);
            }

            if (_aZoom.Done)
            {
                // Preview marks are dropped once the zoom finishes.
                m_zpZoomPreview = ZoomPreviewMode.None;
            }
        }

        /// <summary>
        /// Grows the old frame outwards by 1 + 0.2 per level each tick. The inner rectangle is the
        /// part of the old frame that the new view shows. When it comes within 20 scaled pixels of
        /// full size, it snaps to full size and the step is done. For a 300 px wide control zoomed
        /// one level, the inner width goes 150, 180, 216, 259, 311, finishing on the fourth tick.
        /// </summary>
        private void ZoomInTick(MapZoomAnimation _aZoom)
        {
            bool bDone = false;

            // Set the expanding rectangle (the screenshot of the old zoom level) to its new Size and position.
            double nRatio = 1 + (0.2 * (_aZoom.NewZoom - _aZoom.CurrentZoom));
            m_rectExpanding.Width = (int)(m_rectExpanding.Width * nRatio);
            m_rectExpanding.Height = (int)(m_rectExpanding.Height * nRatio);
            m_rectExpanding.X = (this.Width - m_rectExpanding.Width) / 2;
            m_rectExpanding.Y = (this.Height - m_rectExpanding.Height) / 2;

            m_rectInnerExpanding.Width = (float)(m_rectInnerExpanding.Width * nRatio);
            m_rectInnerExpanding.Height = (float)(m_rectInnerExpanding.Height * nRatio);
            m_rectInnerExpanding.X = (this.Width - m_rectInnerExpanding.Width) / 2f;
            m_rectInnerExpanding.Y = (this.Height - m_rectInnerExpanding.Height) / 2f;

            if (m_rectInnerExpanding.Width >= (m_rectAnimationDest.Width - (Helpers.GuiUtility.ScaledInt(20))))
            {
                // The outer rectangle keeps its ratio to the inner one when the inner snaps to the
                // full control.
                nRatio = ((double)m_rectExpanding.Width / m_rectInnerExpanding.Width);
                m_rectInnerExpanding = m_rectAnimationDest;
                m_rectExpanding.Width = (int)(m_rectInnerExpanding.Width * nRatio);
                m_rectExpanding.Height = (int)(m_rectInnerExpanding.Height * nRatio);
                m_rectExpanding.X = (this.Width - (int)(m_rectInnerExpanding.Width * nRatio)) / 2;
                m_rectExpanding.Y = (this.Height - (int)(m_rectInnerExpanding.Height * nRatio)) / 2;
                bDone = true;
            }

            Bitmap bmpAnimatedFrame = new Bitmap(this.Width, this.Height);
            Graphics gfxScreen = this.CreateGraphics();
            Graphics gfxBuffer = Graphics.FromImage(m_bmpBuffer);
            Graphics gfxFrame = Graphics.FromImage(bmpAnimatedFrame);

            // Past 40,000 pixels the stretch is skipped, and the frame is filled with the buffer's
            // centre pixel colour instead.
            if (m_rectExpanding.Width >= 40000 || m_rectExpanding.Height >= 40000)
            {
                gfxFrame.Clear(m_bmpBuffer.GetPixel(m_bmpBuffer.Width / 2, m_bmpBuffer.Height / 2));
            }
            else
            {
                // Copy current buffer to our animation frame
                Helpers.GfxUtility.Blt(m_bmpBuffer, bmpAnimatedFrame, new Rectangle(0, 0, this.Width, this.Height));

                // Stretch our source rectangle over the expanded rectangle on the animated fram
                Helpers.GfxUtility.StretchBlt(m_bmpBuffer, new Rectangle(m_rectAnimationSrc.X, m_rectAnimationSrc.Y, m_rectAnimationSrc.Width, m_rectAnimationSrc.Height),
                                              gfxFrame, new Rectangle(m_rectExpanding.X, m_rectExpanding.Y, m_rectExpanding.Width, m_rectExpanding.Height),
                                              true
                                              );
            }

            // Draw the expanding animation features on the animation frame.
            IntPtr dcFrame = gfxFrame.GetHdc();
            RenderZoomInMarks(dcFrame);
            gfxFrame.ReleaseHdc(dcFrame);
            gfxFrame.Dispose();
            gfxBuffer.Dispose();

            // Draw our animation frame on our screen.
            Helpers.GfxUtility.BltToGfx(bmpAnimatedFrame, gfxScreen, 0, 0, new Rectangle(0, 0, this.Width, this.Height));
            gfxScreen.Dispose();

            // The final frame replaces the buffer, so the next render starts from it; otherwise
            // the frame is thrown away.
            if (bDone)
            {
                _aZoom.Done = true;
                m_bmpBuffer.Dispose();
                m_bmpBuffer = bmpAnimatedFrame;
            }
            else
            {
                bmpAnimatedFrame.Dispose();
            }
        }

        /// <summary>
        /// Shrinks the old frame by 10% per tick, centred over a light grey background, until it is
        /// within 20 pixels of the destination. For a 300 px control zoomed out one level, the
        /// destination is 150 wide and the width goes 270, 243, 218, 196, 176, 158, finishing on
        /// the sixth tick.
        /// </summary>
        private void ZoomOutTick(MapZoomAnimation _aZoom)
        {
            bool bDone = false;

            // Set the expanding rectangle (the screenshot of the old zoom level) to its new Size and position.
            m_rectExpanding.Width = (int)(m_rectExpanding.Width * .9);
            m_rectExpanding.Height = (int)(m_rectExpanding.Height * .9);
            m_rectExpanding.X = (this.Width - m_rectExpanding.Width) / 2;
            m_rectExpanding.Y = (this.Height - m_rectExpanding.Height) / 2;

            if (m_rectExpanding.Width <= m_rectAnimationDest.Width + 20)
            {
                m_rectExpanding = m_rectAnimationDest;
                bDone = true;
            }

            Bitmap bmpAnimatedFrame = new Bitmap(this.Width, this.Height);
            Graphics gfxScreen = this.CreateGraphics();
            Graphics gfxFrame = Graphics.FromImage(bmpAnimatedFrame);
            gfxFrame.Clear(m_brClear.Color);

            // Stretch our source rectangle over the expanded rectangle on the animated fram
            Helpers.GfxUtility.StretchBlt(m_bmpBuffer, new Rectangle(0, 0, m_bmpBuffer.Width, m_bmpBuffer.Height),
                                                   gfxFrame, new Rectangle(m_rectExpanding.X, m_rectExpanding.Y, m_rectExpanding.Width, m_rectExpanding.Height),
                                                   true
                                                   );

            // Draw the expanding animation features on the animation frame.
            IntPtr dcFrame = gfxFrame.GetHdc();
            RenderZoomOutMarks(dcFrame);
            gfxFrame.ReleaseHdc(dcFrame);
            gfxFrame.Dispose();

            // Draw our animation frame on our screen.
            Helpers.GfxUtility.BltToGfx(bmpAnimatedFrame, gfxScreen, new Rectangle(0, 0, this.Width, this.Height));
            gfxScreen.Dispose();

            if (bDone)
            {
                m_bmpBuffer.Dispose();
                m_bmpBuffer = bmpAnimatedFrame;
                _aZoom.Done = true;
            }
            else
            {
                bmpAnimatedFrame.Dispose();
            }
        }

        /// <summary>
        /// Clears the queue and stops the timer; a zoom preview stays set.
        /// </summary>
        public void StopAnimating()
        {
            m_bSuspendRender = false;
            m_tmrRender.Enabled = false;
            m_qMapAnimations.Clear();
        }

        public void ClearZoomMarks()
        {
            m_zpZoomPreview = ZoomPreviewMode.None;
            Render();
        }

        private void StartZoomingIn(int _nOriginalZoom, int _nNewZoom)
        {
            m_bSuspendRender = true;
            SetupZoomInRectangles(_nOriginalZoom, _nNewZoom);

            // Normally the Render(null) at the start of the zoom has already made the buffer;
            // without one, the current screen pixels are copied in.
            if (m_bmpBuffer == null)
            {
                m_bmpBuffer = new Bitmap(this.Width, this.Height);
                CopyScreenToBuffer(m_bmpBuffer);
            }
        }

        private void SetupCurrentZoomRectangles()
        {
            m_rectAnimationDest = new Rectangle(0, 0, this.Width, this.Height);
            m_rectAnimationSrc = new Rectangle(0, 0, this.Width, this.Height);
            m_rectExpanding = new Rectangle(0, 0, this.Width, this.Height);
            m_rectInnerExpanding = new Rectangle(0, 0, this.Width, this.Height);
        }

        /// <summary>
        /// Destination and source are the whole control. The inner rectangle is the centred part of
        /// the old view that the new view covers: for a 300 × 200 control zoomed in two levels, the
        /// scale is 4 and the inner rectangle is 75 × 50 at (112.5, 75).
        /// </summary>
        private void SetupZoomInRectangles(int _nOriginalZoom, int _nNewZoom)
        {
            double nScale = GetZoomScaleFactor(_nOriginalZoom, _nNewZoom);

            m_rectAnimationDest = new Rectangle(0, 0, this.Width, this.Height);
            m_rectAnimationSrc = new Rectangle(0, 0, this.Width, this.Height);
            m_rectExpanding = new Rectangle(0, 0, this.Width, this.Height);

            m_rectInnerExpanding = new RectangleF((float)(this.Width - this.Width / nScale) / 2f, (float)(this.Height - this.Height / nScale) / 2f, (float)(this.Width / nScale), (float)(this.Height / nScale));
        }

        private void StartZoomingOut(int _nOriginalZoom, int _nNewZoom)
        {
            m_bSuspendRender = true;
            SetupZoomOutRectangles(_nOriginalZoom, _nNewZoom);
            if (m_bmpBuffer == null)
            {
                m_bmpBuffer = new Bitmap(this.Width, this.Height);
                CopyScreenToBuffer(m_bmpBuffer);
            }

        }

        private void SetupZoomOutRectangles(int _nOriginalZoom, int _nNewZoom)
        {
            // The destination is the centred area the old view will fill at the new level. Zooming
            // out one level on a 300 × 200 control gives 150 × 100 at (75, 50).
            double nScale = GetZoomScaleFactor(_nOriginalZoom, _nNewZoom);

            m_rectExpanding = new Rectangle(0, 0, this.Width, this.Height);
            m_rectAnimationSrc = new Rectangle(0, 0, this.Width, this.Height);

            m_rectAnimationDest = new Rectangle((this.Width - (int)(this.Width * nScale)) / 2,
                                                 (this.Height - (int)(this.Height * nScale)) / 2,
                                                 (int)(this.Width * nScale),
                                                 (int)(this.Height * nScale));
        }

        private double GetZoomScaleFactor(int _nOriginalZoom, int _nNewZoom)
        {
            // Ratio of map sizes between the two levels: 12 to 13 gives 2, and 12 to 10 gives
            // 0.25.
            return Math.Pow(.5, (_nOriginalZoom - _nNewZoom));
        }

        #endregion Private Methods

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the map's own resources are released
            // by the Disposed handler.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the loading label anchored to the top right and the 33 ms animation timer, and
        /// wires up the mouse handlers. The AutoScaleDimensions assignment goes through the
        /// property that substitutes its own value.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblLoading = new System.Windows.Forms.Label();
            this.m_tmrRender = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // m_lblLoading
            // 
            m_lblLoading.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_lblLoading.BackColor = Color.White;
            this.m_lblLoading.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.m_lblLoading.ForeColor = Color.Black;
            this.m_lblLoading.Location = new Point(142, 0);
            this.m_lblLoading.Name = "m_lblLoading";
            this.m_lblLoading.Size = new Size(158, 40);
            this.m_lblLoading.Text = "LOADING...";
            this.m_lblLoading.Visible = false;
            // 
            // m_tmrRender
            // 
            this.m_tmrRender.Interval = 33;
            this.m_tmrRender.Tick += new EventHandler(this.m_tmrRender_Tick);
            // 
            // SlippyMap
            // 
            this.AutoScaleDimensions = new SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.m_lblLoading);
            this.Name = "SlippyMap";
            this.Size = new Size(300, 300);
            this.Click += new EventHandler(this.MISlippyMap_Click);
            this.MouseMove += new MouseEventHandler(this.MISlippyMap_MouseMove);
            this.MouseDown += new MouseEventHandler(this.MISlippyMap_MouseDown);
            this.MouseUp += new MouseEventHandler(this.MISlippyMap_MouseUp);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Draws the zoom-in marks onto a device context: a solid red rectangle on the inner area
        /// with arrows pointing out from each corner, and a dashed outline of the destination
        /// unless the inner area already fills the width.
        /// </summary>
        private void RenderZoomInMarks(IntPtr _hdcSurface)
        {
            Graphics gfxScreen = Graphics.FromHdc(_hdcSurface);
            // Set drawing objects
            Pen penDb = new Pen(Color.Red, (float)Helpers.GuiUtility.ScaledInt(8));
            penDb.DashStyle = DashStyle.Dash;
            Pen penArrow = new Pen(Color.Red, (float)Helpers.GuiUtility.ScaledInt(8));
            penArrow.EndCap = LineCap.ArrowAnchor;
            Pen penCurrent = new Pen(Color.Red, (float)Helpers.GuiUtility.ScaledInt(8));
            Point[] ptSquarePoints = {new Point(m_rectAnimationDest.Left, m_rectAnimationDest.Top),
                                              new Point(m_rectAnimationDest.Right, m_rectAnimationDest.Top),
                                              new Point(m_rectAnimationDest.Right, m_rectAnimationDest.Bottom),
                                              new Point(m_rectAnimationDest.Left, m_rectAnimationDest.Bottom),
                                              new Point(m_rectAnimationDest.Left, m_rectAnimationDest.Top)
                                          };
            // Draw animation
            gfxScreen.DrawRectangle(penCurrent, (int)m_rectInnerExpanding.X, (int)m_rectInnerExpanding.Y,
                                    (int)m_rectInnerExpanding.Width, (int)m_rectInnerExpanding.Height);
            gfxScreen.DrawLine(penArrow, m_rectInnerExpanding.Left, m_rectInnerExpanding.Top, m_rectInnerExpanding.Left - m_nArrowOffset,
                               m_rectInnerExpanding.Top - m_nArrowOffset);
            gfxScreen.DrawLine(penArrow, m_rectInnerExpanding.Right, m_rectInnerExpanding.Top, m_rectInnerExpanding.Right + m_nArrowOffset,
                               m_rectInnerExpanding.Top - m_nArrowOffset);

            gfxScreen.DrawLine(penArrow, m_rectInnerExpanding.Left, m_rectInnerExpanding.Bottom, m_rectInnerExpanding.Left - m_nArrowOffset,
                               m_rectInnerExpanding.Bottom + m_nArrowOffset);
            gfxScreen.DrawLine(penArrow, m_rectInnerExpanding.Right, m_rectInnerExpanding.Bottom, m_rectInnerExpanding.Right + m_nArrowOffset,
                               m_rectInnerExpanding.Bottom + m_nArrowOffset);

            if (m_rectInnerExpanding.Width != this.Width)
            {
                gfxScreen.DrawLine(penDb, ptSquarePoints[0], ptSquarePoints[1]);
                gfxScreen.DrawLine(penDb, ptSquarePoints[1], ptSquarePoints[2]);
                gfxScreen.DrawLine(penDb, ptSquarePoints[2], ptSquarePoints[3]);
                gfxScreen.DrawLine(penDb, ptSquarePoints[3], ptSquarePoints[4]);
            }

            penCurrent.Dispose();
            penDb.Dispose();
            penArrow.Dispose();
            gfxScreen.Dispose();
        }

        /// <summary>
        /// Zoom-out marks: a blue rectangle on the shrinking old frame with arrows pointing in from
        /// its corners, and a dashed outline of where it will end.
        /// </summary>
        private void RenderZoomOutMarks(IntPtr _hdcSurface)
        {
            Graphics gfxScreen = Graphics.FromHdc(_hdcSurface);
            // Set drawing objects
            Pen penBorder = new Pen(Color.Blue, (float)Helpers.GuiUtility.ScaledInt(8));
            Pen penArrow = new Pen(Color.Blue, (float)Helpers.GuiUtility.ScaledInt(8));
            penArrow.EndCap = LineCap.ArrowAnchor;
            Pen penNew = new Pen(Color.Blue, (float)Helpers.GuiUtility.ScaledInt(4));
            penNew.DashStyle = DashStyle.Dash;
            Point[] ptSquarePoints = {new Point(m_rectAnimationDest.Left, m_rectAnimationDest.Top),
                                              new Point(m_rectAnimationDest.Right, m_rectAnimationDest.Top),
                                              new Point(m_rectAnimationDest.Right, m_rectAnimationDest.Bottom),
                                              new Point(m_rectAnimationDest.Left, m_rectAnimationDest.Bottom),
                                              new Point(m_rectAnimationDest.Left, m_rectAnimationDest.Top)
                                          };

            // Draw animation
            gfxScreen.DrawRectangle(penBorder, m_rectExpanding);
            gfxScreen.DrawLine(penArrow, m_rectExpanding.Left, m_rectExpanding.Top, m_nArrowOffset + m_rectExpanding.Left,
                                m_nArrowOffset + m_rectExpanding.Top);
            gfxScreen.DrawLine(penArrow, m_rectExpanding.Right, m_rectExpanding.Top, m_rectExpanding.Right - m_nArrowOffset, m_nArrowOffset + m_rectExpanding.Top);
            gfxScreen.DrawLine(penArrow, m_rectExpanding.Left, m_rectExpanding.Bottom, m_nArrowOffset + m_rectExpanding.Left,
                              m_rectExpanding.Bottom - m_nArrowOffset);
            gfxScreen.DrawLine(penArrow, m_rectExpanding.Right, m_rectExpanding.Bottom, m_rectExpanding.Right - m_nArrowOffset,
                               m_rectExpanding.Bottom - m_nArrowOffset);

            gfxScreen.DrawLine(penNew, ptSquarePoints[0], ptSquarePoints[1]);
            gfxScreen.DrawLine(penNew, ptSquarePoints[1], ptSquarePoints[2]);
            gfxScreen.DrawLine(penNew, ptSquarePoints[2], ptSquarePoints[3]);
            gfxScreen.DrawLine(penNew, ptSquarePoints[3], ptSquarePoints[4]);

            penNew.Dispose();
            penBorder.Dispose();
            penArrow.Dispose();
            gfxScreen.Dispose();
        }

        /// <summary>
        /// Marks the current level with a thick black frame around the destination rectangle, which
        /// is the whole control.
        /// </summary>
        private void RenderCurrentZoomMarks(IntPtr _hdcSurface)
        {
            Graphics gfxScreen = Graphics.FromHdc(_hdcSurface);
            // Set drawing objects
            Pen penCurrent = new Pen(Color.Black, (float)Helpers.GuiUtility.ScaledInt(12));
            penCurrent.EndCap = LineCap.RoundAnchor;
            Point[] ptSquarePoints = {new Point(m_rectAnimationDest.Left, m_rectAnimationDest.Top),
                                              new Point(m_rectAnimationDest.Right, m_rectAnimationDest.Top),
                                              new Point(m_rectAnimationDest.Right, m_rectAnimationDest.Bottom),
                                              new Point(m_rectAnimationDest.Left, m_rectAnimationDest.Bottom),
                                              new Point(m_rectAnimationDest.Left, m_rectAnimationDest.Top)
                                          };

            gfxScreen.DrawLine(penCurrent, ptSquarePoints[0], ptSquarePoints[1]);
            gfxScreen.DrawLine(penCurrent, ptSquarePoints[1], ptSquarePoints[2]);
            gfxScreen.DrawLine(penCurrent, ptSquarePoints[2], ptSquarePoints[3]);
            gfxScreen.DrawLine(penCurrent, ptSquarePoints[3], ptSquarePoints[4]);

            penCurrent.Dispose();
            gfxScreen.Dispose();
        }

        /// <summary>
        /// Right clicks do something only in Check mode, where they toggle the tile under the
        /// pointer.
        /// </summary>
        private void RickClickEvents(EventArgs e)
        {
            MouseEventArgs mouseArgs = (MouseEventArgs)e;

            if(this.MapMode == MapMode.Check)
            {
                SetSelectedTile(mouseArgs.Location);
            }
        }

        private bool IsRightClick(EventArgs e)
        {
            MouseEventArgs mouseArgs = (MouseEventArgs)e;

            if (mouseArgs.Button == MouseButtons.Right)
            {
                return true;
            }

            return false;
        }

        // Used for check mode
        private void DrawSelectedTile(Graphics _gfxBuffer, Rectangle _rectDest)
        {
            // A 25% orange hatch with transparent gaps leaves the tile image visible beneath.
            using (HatchBrush brush = new HatchBrush(HatchStyle.Percent25, Color.Orange, Color.Transparent))
            {
                _gfxBuffer.FillRectangle(brush, _rectDest);
            }
        }

        /// <summary>
        /// None means no preview marks; each of the other three picks which marks
        /// DrawBufferToScreen adds.
        /// </summary>
        private enum ZoomPreviewMode
        {
            ZoomIn,
            ZoomOut,
            Current,
            None
        }
    }
}
