using System;
using System.Drawing;
using System.Windows.Forms;
using NorreRex.UI.Helpers;
using System.ComponentModel;

namespace NorreRex.UI.InterfaceLayer.SlippyMap
{ /// <summary>
  /// Provides a temporary localized 1x, 2x, 3x, or 4x zoom for the given map control.
  /// Since the class is a UserControl, simply drop an instance of the
  /// class onto each form for which it should be used.  Initialize the MapFocus instance by
  /// calling SetMapControl( ) once.  After that, simply call Update( ) each time map screen changes.
  ///
  /// The user's interactions with the window are automatically handled by the class.  Each time an
  /// Update( ) call is required, an optional 'hide timer' may make the window automatically
  /// disappear. If you have a specific ctrlMap_FingerPointChanged handler, then you could present a temporary
  /// MapFocus by calling Update(_newFingerPoint).
  ///
  /// However, if you want to make the MapFocus window to be permanently visible, you can deactivate
  /// the hide timer by setting the public property UseHideTimer to false.  On the other hand, if
  /// you do not want MapFocus automatically being "switched on" while the ctrlMap's mouse button is
  /// pressed, then you can call
  /// Stop( ).  Stop( ) will turn off the MapFocus.  However, at any later point in time, you can
  /// re-activate the MapFocus with a Start( ) call.  (For example, you might want to switch off the
  /// machinery with Stop( ), so you can implement your own ctrlMap_FingerPointChange machinery).
  ///
  /// Public methods:
  ///     SetMapControl(_ctrlMap)     To be called once during initialization
  ///     Update(_FocusPoint)         Renders the zoomed map at the specified point
  ///     Start()                     Needed to turn on the automatic MapFocus window machinery
  ///     Stop()                      Turns off the MapFocus machinery
  ///
  /// Public properties:
  ///     UseHideTimer                (On by default / can be switched off)
  ///     Running                     (Is true after Start( ) until Stop( ) is called)
  ///
  /// Finger point scenarios:
  ///  (A) no MapFocus, ctrlMap only
  ///              ctrlMap.FP_Change( ) --> ctrlMap.Repaint()
  ///
  ///  (B) ctrlMap and MapFocus, hide timer: where user can temporarily pop-up the MapFocus window
  ///              MF.Start( ),  MF.Stop( ),  MF.Running
  ///              ctrlMap.MouseDown( ) --> mark map button as pressed
  ///              ctrlMap.MouseMove( ) --> MF.VISIBLE=TRUE, MF.Update(mouse position)  [only if pressed, and only if MF.Running]
  ///              ctrlMap.MouseUp( ) --> mark map button as released
  /// ON hide-timer --> STOP hide-timer & MF.VISIBLE=FALSE  [only if MF.UseHideTimer]
  ///
  ///  (C) separate FingerPoint machines where MapFocus is just window above map control
  ///              MF.Update(_FP)                  Updates the map rendering and restarts the hide timer
  ///              onCtrlMap_Up --> MF.Update(ctrlMap.FingerPoint)    The ctrlMap.FingerPoint has already been properly set
  ///              onOtherEvent --> MF.Update(_new_FP)     new required FingerPoint
  ///
  ///              Note: MF.Update() also sets the MF's render origin.  This synchronous mechanism
  ///              simplifies the repaint behavior within the 2 classes controlling the map and its fingerpoint.
  ///
  /// </summary>
  public class MapFocus : UserControl
  {   private Point              m_ptLastOrigin;     // Origin of the last rendered map region
      private SlippyMap          m_ctrlMap;          // Map control this zoom window is associated with
      //
      private bool               m_bDragging;        // Flags to help decipher how the mouse gestures are being
      private bool               m_bResizing;        // interpreted for MouseMove and MouseUp events
      private bool               m_bChoosingZoom;    // == rechecked in Click event
      /// <summary>
      /// This is the last mouse-down point in this window's client coordinates.
      /// </summary>
      private Point              m_ptLastDraggingPos;
      //
      private int                m_nZoomRatio;       // Smaller ratio = less zoomed in (e.g., 1x = no zooming, 4x big zooming)
      private int                m_nMaxSize;         // Max/min sizes of window to limit resizing
      private int                m_nMinSize;         // Works in conjunction with the MouseMove events
      /// <summary>
      /// It is used for both the bottom-right resize corner and the top-left zoom corner.
      /// </summary>
      private int                m_nCornerGrabSize;  // Size of the corner we need to grab to resize the window
      //
      private bool               m_bRunning;
      /// <summary>
      /// This is true between MouseDown and MouseUp on the map control.
      /// </summary>
      private bool               m_bMapMouseDown;
      private System.ComponentModel.IContainer components;

      // Graphics dots/text
      private SolidBrush        m_brshText;
      private Font              m_fntLarge;
      private Font              m_fntSmall;
      private Pen               m_penCrosshair;
      private Pen               m_penBorder;
      private System.Windows.Forms.Timer m_tmrVisibility;

      // Public properties
      public bool UseHideTimer { get; set; }
      public bool Running { get { return m_bRunning; } }

      // Constructor
      public MapFocus ()
      {           UseHideTimer = true;  // Default to using the hide timer
// This creates m_tmrVisibility, which Update, Stop and the mouse handlers use.
InitializeComponent();
          // Class variable initializations
          m_ptLastOrigin            = Point.Empty;
          m_ptLastDraggingPos       = Point.Empty;
          m_bDragging               = false;
          m_bMapMouseDown           = false;
          m_bResizing               = false;
          m_bChoosingZoom           = false;
          m_bRunning                = false;
          m_nZoomRatio              = 2;
          // The sizes are scaled with the display, so limits and the grab corner keep their
          // physical size.
          m_nMaxSize                = GuiUtility.ScaledInt(400);
          m_nMinSize                = GuiUtility.ScaledInt(200);
          m_nCornerGrabSize         = GuiUtility.ScaledInt(60);
          // The window stays hidden until Start or a drag on the map shows it.
          Visible                   = false;

          // Setup the destruction hooks
          Disposed                  +=new EventHandler(Disposing_proc);
          // These are released in Disposing_proc, which is hooked to Disposed above.
          m_brshText                = new SolidBrush(Color.Blue);
          m_fntLarge                = FontScaler.CreateFont(FontFamily.GenericSansSerif, 10f, FontStyle.Bold);
          m_fntSmall                = FontScaler.CreateFont(FontFamily.GenericSansSerif, 8f, FontStyle.Bold);
          m_penBorder               = new Pen(Color.Black, 2f);
          m_penCrosshair            = new Pen(Color.Red, 3f);
      }

      // Dispose hook
      private void Disposing_proc(object sender, EventArgs ev)
      {   m_brshText.Dispose();
          m_fntLarge.Dispose();
          m_fntSmall.Dispose();
          m_penCrosshair.Dispose();
          m_penBorder.Dispose();
      }

      // Initialize the MapFocus to start the local system using controls
      public void Start()
      {   m_bRunning = true;
          Visible = true;
          // SetMapControl must have been called first, because the map's finger point is read
          // here.
          Update(m_ctrlMap.FingerPoint);
          BringToFront();
      }

      // Stop the MapFocus's local system (e.g., to use the independent FingerPointScenario (C))
      public void Stop()
      {   m_bRunning = false;
          Visible = false;
          m_tmrVisibility.Enabled = false;
      }

      // Setup the map control for which to provide focus / zoom
      public void SetMapControl(SlippyMap _ctrlMap)
      {   m_ctrlMap = _ctrlMap;
          // Each call adds another set of handlers, so this is meant to be called once.
          m_ctrlMap.MouseMove += new MouseEventHandler(m_ctrlMap_MouseMove);
          m_ctrlMap.MouseDown += new MouseEventHandler(m_ctrlMap_MouseDown);
          m_ctrlMap.MouseUp   += new MouseEventHandler(m_ctrlMap_MouseUp);
      }

      // Centrally manage map mouse up/down events
      private void m_ctrlMap_MouseUp(object sender, MouseEventArgs e)
      {   m_bMapMouseDown = false;
      }
      /// <summary>
      /// The map's MouseMove fires without a button pressed too, so press state is tracked here to
      /// gate popping up the window.
      /// </summary>
      private void m_ctrlMap_MouseDown(object sender, MouseEventArgs e)
      {   m_bMapMouseDown=true;
      }
      /// <summary>
      /// The window is shown and centred on the pointer only while the map is pressed and Start has
      /// been called.
      /// </summary>
      private void m_ctrlMap_MouseMove(object sender, MouseEventArgs e)
      {   if (m_bRunning && m_bMapMouseDown)
          {   Visible = true;
              Update(new Point(e.X, e.Y));
          }
      }

      // Standard repaint events
      protected override void OnPaintBackground(PaintEventArgs e) { }
      /// <summary>
      /// Repaints reuse the last origin, so the map's finger point is not read here. The background
      /// is never erased, because Render covers every pixel.
      /// </summary>
      protected override void OnPaint(PaintEventArgs e)
      {   Render(e.Graphics, m_ptLastOrigin);
      }

      // Convenience public method for external repainting
      public void Update(Point _ptFocusPoint)
      {   Graphics g = CreateGraphics();
          // Origin is the top-left of a window-sized region centred on the focus point. For
          // example, a 300x200 window at focus (500,400) gives origin (350,300).
          m_ptLastOrigin.X = _ptFocusPoint.X - Width/2;
          m_ptLastOrigin.Y = _ptFocusPoint.Y - Height/2;

          Render(g, m_ptLastOrigin);
          g.Dispose();
          // Setting Enabled to true on a running Forms timer does not restart it, so it is
          // switched off first to restart the hide countdown from zero.
          m_tmrVisibility.Enabled = false;
          m_tmrVisibility.Enabled = true;
      }

      //----------------- GRAPHICS ROUTINES (to paint the resize window ------------
      private void Render(Graphics _gfxControl, Point _ptOrigin)
      {   using (Bitmap bmpCtrlBuf = new Bitmap(Width, Height))
          {   Graphics gfxCtrlBuf = Graphics.FromImage(bmpCtrlBuf);
              if (m_bChoosingZoom)
              {   RenderZoomChoicesToBuffer(gfxCtrlBuf, bmpCtrlBuf);
              }
              else
              {   RenderMapToBuffer(gfxCtrlBuf, bmpCtrlBuf, _ptOrigin);
              }
              // The border is drawn last so it stays on top of the map or the chooser. The 1-pixel
              // inset keeps the 2-pixel pen inside the bitmap.
              gfxCtrlBuf.DrawRectangle(m_penBorder, 1, 1, bmpCtrlBuf.Width - 2, bmpCtrlBuf.Height - 2);
              GfxUtility.BltToGfx(bmpCtrlBuf, _gfxControl, new Rectangle(0, 0, bmpCtrlBuf.Width, bmpCtrlBuf.Height));
              gfxCtrlBuf.Dispose();
          }
      }

      /// <summary>
      /// Captures a region Width/ratio by Height/ratio around the focus point and stretches it over
      /// the whole window. For example, a 300-wide window at 2x captures 150 pixels starting 75
      /// past the origin, covering 425..575 around focus x=500. Integer division drops remainders,
      /// so 301/2 also captures 150.
      /// </summary>
      private void RenderMapToBuffer(Graphics _gfxControlBuffer, Bitmap _bmpControlBuffer, Point _ptOrigin)
      {   using (Bitmap bmpMapBuf = new Bitmap(Width/m_nZoomRatio, Height/m_nZoomRatio))
          {   Graphics gfxMapBuf = Graphics.FromImage(bmpMapBuf);
              // The gray fill remains whenever the origin is (0,0), because the capture is then
              // skipped.
              gfxMapBuf.Clear(Color.LightGray);

              // 1) Determine the capture rectangle inside the map
              if (_ptOrigin!=Point.Empty)
              {   m_ctrlMap.CopyScreenToBuffer(bmpMapBuf, new Rectangle(_ptOrigin.X + (Width - bmpMapBuf.Width)/2,
                                       _ptOrigin.Y + (Height - bmpMapBuf.Height)/2, bmpMapBuf.Width, bmpMapBuf.Height));
              }

              // 2) Render the zoomed map into our control
              GfxUtility.StretchBlt(bmpMapBuf, new Rectangle(0, 0, bmpMapBuf.Width, bmpMapBuf.Height),
                                    _gfxControlBuffer, new Rectangle(0, 0, _bmpControlBuffer.Width, _bmpControlBuffer.Height), true);
              gfxMapBuf.Dispose();
          }

          // 3) Draw the crosshair first, then the boundary borders
          int du = GuiUtility.ScaledInt(40)/m_nZoomRatio;
          // Crosshair arms shrink as zoom grows. At 100% scaling and 2x, each arm is 40/2 = 20
          // pixels.
          _gfxControlBuffer.DrawLine(    m_penCrosshair,  _bmpControlBuffer.Width/2,            _bmpControlBuffer.Height/2-du,          _bmpControlBuffer.Width/2,                   _bmpControlBuffer.Height/2+du);
          _gfxControlBuffer.DrawLine(    m_penCrosshair,  _bmpControlBuffer.Width/2-du,         _bmpControlBuffer.Height/2,             _bmpControlBuffer.Width/2+du,                _bmpControlBuffer.Height/2);
          // This box marks the same bottom-right area that MouseDown hit-tests for resizing.
          _gfxControlBuffer.DrawRectangle(m_penBorder,   _bmpControlBuffer.Width-m_nCornerGrabSize, _bmpControlBuffer.Height-m_nCornerGrabSize, m_nCornerGrabSize,              m_nCornerGrabSize);
          _gfxControlBuffer.DrawString(  "R",           m_fntSmall,  m_brshText,              _bmpControlBuffer.Width-m_nCornerGrabSize+8,  _bmpControlBuffer.Height-m_nCornerGrabSize+2);
          // This box marks the top-left area that Click hit-tests to open the zoom chooser.
          _gfxControlBuffer.DrawRectangle(m_penBorder, 0, 0, m_nCornerGrabSize, m_nCornerGrabSize);
          _gfxControlBuffer.DrawString(m_nZoomRatio+"x", m_fntSmall, m_brshText, 4, 2);
      }

      private void RenderZoomChoicesToBuffer(Graphics _gfxControlBuffer, Bitmap _bmpControlBuffer)
      {   _gfxControlBuffer.Clear(Color.Yellow);
          _gfxControlBuffer.DrawLine(m_penBorder, 0,                      _bmpControlBuffer.Height/2,   _bmpControlBuffer.Width,     _bmpControlBuffer.Height/2);
          _gfxControlBuffer.DrawLine(m_penBorder, _bmpControlBuffer.Width/2, 0,                         _bmpControlBuffer.Width/2, _bmpControlBuffer.Height);
          _gfxControlBuffer.DrawString("CHOOSE ZOOM", m_fntSmall, m_brshText,  10, 6);
          _gfxControlBuffer.DrawString("1x",  m_fntLarge, m_brshText, _bmpControlBuffer.Width/4,        _bmpControlBuffer.Height/4);
          _gfxControlBuffer.DrawString("2x",  m_fntLarge, m_brshText, _bmpControlBuffer.Width/4*3,      _bmpControlBuffer.Height/4);
          _gfxControlBuffer.DrawString("3x",  m_fntLarge, m_brshText, _bmpControlBuffer.Width/4,        _bmpControlBuffer.Height/4*3);
          _gfxControlBuffer.DrawString("4x",  m_fntLarge, m_brshText, _bmpControlBuffer.Width/4*3,      _bmpControlBuffer.Height/4*3);
      }

      /// <summary>
      /// The hide timer is stopped while the user handles the window. While the chooser is open,
      /// neither flag is set, so moving the pointer does nothing.
      /// </summary>
      private void MIMapFocus_MouseDown(object sender, MouseEventArgs e)
      {   m_tmrVisibility.Enabled = false;
          BringToFront();          // In case was in the background, but seen
          if (!m_bChoosingZoom)
          {   if (e.X>=Width-m_nCornerGrabSize && e.Y>=Height-m_nCornerGrabSize)
              {   m_bResizing = true;
              }
              else                    // Otherwise in drag mode
              {   m_bDragging = true;
              }
          }
          // Recorded in every mode, because Click reads it to pick a quadrant or detect the zoom
          // corner.
          m_ptLastDraggingPos = new Point(e.X,e.Y);
      }

      private void MIMapFocus_MouseMove(object sender, MouseEventArgs e)
      {   if (m_bResizing)            // This handles all the code for changing window size dynamics (within the min/max sizes)
          {   bool bResizeActive = false;
              // MouseMove coordinates are relative to the window's left and top edges, so the
              // pointer position is the new size. Bounds are exclusive and each axis is checked
              // separately. At 100% scaling, a pointer at x=450 leaves the width unchanged while
              // the height can still change.
              if (e.X<m_nMaxSize && e.X>m_nMinSize)
              {   Width = e.X;    // Adjust the sizes of the window.
                  bResizeActive = true;
              }
              if (e.Y<m_nMaxSize && e.Y>m_nMinSize)
              {   Height = e.Y;
                  bResizeActive = true;
              }
              if (bResizeActive)
              {    Update(m_ctrlMap.FingerPoint);
                   Parent.Refresh();
              }
          }
          else if (m_bDragging)       // Otherwise if we regard it as dragging, have it move
          {   Left += e.X-m_ptLastDraggingPos.X;
              Top  += e.Y-m_ptLastDraggingPos.Y;
              Parent.Refresh();
          }
      }

      private void MIMapFocus_MouseUp(object sender, MouseEventArgs e)
      {   m_tmrVisibility.Enabled = true;
          m_bDragging = m_bResizing = false;
      }
      private void MIMapFocus_LostFocus(object sender, EventArgs e)
      {   m_tmrVisibility.Enabled = true;
          m_bDragging = m_bResizing = false;
      }

      /// <summary>
      /// Click fires after MouseUp, so the drag flags are already clear. The quadrants use the
      /// point from MouseDown. Points exactly on Width/2 or Height/2 count as right or bottom.
      /// </summary>
      private void MIMapFocus_Click(object sender, EventArgs e)
      {   if (m_bChoosingZoom)       // In this mode, things are quite simple
          {   m_bChoosingZoom = false;

              if (m_ptLastDraggingPos.X<Width/2 && m_ptLastDraggingPos.Y<Height/2)
              {   m_nZoomRatio = 1;
              }
              else if (m_ptLastDraggingPos.X>=Width/2 && m_ptLastDraggingPos.Y<Height/2)
              {   m_nZoomRatio = 2;
              }
              else if (m_ptLastDraggingPos.X<Width/2 && m_ptLastDraggingPos.Y>=Height/2)
              {   m_nZoomRatio = 3;
              }
              else
              {   m_nZoomRatio = 4;
              }
              // The window re-centres on the map's finger point, not the last origin.
              Update(m_ctrlMap.FingerPoint);
              return;
          }

          // Otherwise, normal mode simply checks if we're clicking the zoom corner icon
          if (m_ptLastDraggingPos.X<=m_nCornerGrabSize && m_ptLastDraggingPos.Y<=m_nCornerGrabSize)
          {   m_bChoosingZoom = true;
              // Refresh routes through OnPaint, which draws the choices while m_bChoosingZoom is
              // set.
              Refresh();
          }
      }

      // From true to false == end of timer
      private void m_tmrVisibility_Tick(object sender, EventArgs e)
      {   m_tmrVisibility.Enabled = false;
          if (UseHideTimer)
          {   Visible = false;
          }
      }


      // --------------------- AUTO-GENERATED FORMS-EDITOR CODE HERE -----------------------
      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
      {  if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Component Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
          this.m_tmrVisibility = new System.Windows.Forms.Timer();
          this.SuspendLayout();
          // 
          // m_tmrVisibility
          // 
          this.m_tmrVisibility.Interval = 3000;
          this.m_tmrVisibility.Tick += new System.EventHandler(this.m_tmrVisibility_Tick);
          // 
          // MapFocus
          // 
          this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
          this.Name = "MapFocus";
          this.Click += new System.EventHandler(this.MIMapFocus_Click);
          this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MIMapFocus_MouseMove);
          this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MIMapFocus_MouseDown);
          this.LostFocus += new System.EventHandler(this.MIMapFocus_LostFocus);
          this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MIMapFocus_MouseUp);
          this.ResumeLayout(false);

      }
      #endregion

  }
}
