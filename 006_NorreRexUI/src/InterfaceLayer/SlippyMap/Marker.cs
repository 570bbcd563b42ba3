/*
 * Holds the drawing and state data for one slippy-map marker, which owns a bitmap whose size sets
 * its unscaled drawing rectangle. Setting Image derives the destination rectangle, the source
 * rectangle and a small-marker colour from the bitmap. Reading ImageDestRect moves that rectangle
 * to Position and multiplies its size by Scale.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using NorreRex.Objects;
using NorreRex.UI.Helpers;

namespace NorreRex.UI.InterfaceLayer.SlippyMap
{
  public class Marker : IDisposable
  {
    #region Constants
    /// <summary>
    /// This class does not clamp Scale to these values.
    /// </summary>
    public static double MAX_SCALE = 3.0;
    public static double MIN_SCALE = 1.0;
    public static double FOCUSED_SCALE = 2.0;

    public enum MarkerState
    {
      Expanding,
      Contracting,
      Default,
      Focused
    }
    #endregion // Constants

    #region Fields
    private Bitmap               m_bmpImage = null;
    private Rectangle            m_rectImageDestRect = new Rectangle();
    #endregion // Fields

    #region Properties
    /// <summary>
    /// A null value clears the field but leaves both rectangles and SmallMarkerColor unchanged. The
    /// destination size goes through GuiUtility.ScaledInt, while the source keeps raw pixel size.
    /// The colour is sampled three pixels in from the bottom-right corner, so a bitmap smaller than
    /// 3x3 makes GetPixel throw.
    /// </summary>
    public Bitmap                Image { get { return m_bmpImage; } set { m_bmpImage = value; if (m_bmpImage != null) { ImageDestRect = new Rectangle(0, 0, GuiUtility.ScaledInt(m_bmpImage.Width), GuiUtility.ScaledInt(m_bmpImage.Height)); ImageSrcRect = new Rectangle(0, 0, m_bmpImage.Width, m_bmpImage.Height); SmallMarkerColor = m_bmpImage.GetPixel(m_bmpImage.Width - 3, m_bmpImage.Height - 3); } } }
    public Color                  SmallMarkerColor { get; set; }
    /// <summary>
    /// Each read writes Position into the stored rectangle and scales only width and height,
    /// truncating toward zero. For example, width 21 at Scale 1.25 gives 26.
    /// </summary>
    public Rectangle              ImageDestRect { get { m_rectImageDestRect.X = Position.X; m_rectImageDestRect.Y = Position.Y; return new Rectangle(m_rectImageDestRect.X, m_rectImageDestRect.Y, (int)(m_rectImageDestRect.Width * Scale), (int)(m_rectImageDestRect.Height * Scale)); } set { m_rectImageDestRect = value; } }
    public Rectangle              ImageLastDrawnRect { get; set; }
    public Rectangle              HotSpot { get; set; }
    public Rectangle              ImageSrcRect { get; private set; }
    public Object                 Tag { get; set; }
    public Dictionary<String, object> Params { get; set; }
    public String                 Name { get; set; }
    public Color                  Color { get; set; }
    public bool                   CornerIndicator { get; set; }
    public Color                  CornerIndicatorColor { get; set; }
    public Color                  TextColor { get; set; }
    public Position               GeoPosition { get; set; }
    public Point                  Position { get; set; }
    public DateTime               DateTime { get; set; }
    public double                 Scale { get; set; }
    public MarkerState            State { get; set; }
    #endregion // Properties

    public Marker()
    {
      CornerIndicator = false;
      CornerIndicatorColor = Color.HotPink;

      State = MarkerState.Default;
      Color = Color.HotPink;
      Scale = 1.0;
      Name = "";

      TextColor = Color.White;
      SmallMarkerColor = Color.Black;

      Minimalist = false;
      Params = new Dictionary<string, object>();
      Connect = true;
    }

    #region IDisposable

    public bool Disposed { get; private set; }

    public void Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Only the owned bitmap is released, and only through Dispose(). The Disposed flag turns
    /// repeat calls into no-ops.
    /// </summary>
    private void Dispose(bool _bDisposing) {
      if (!Disposed) {
        if (_bDisposing && (m_bmpImage != null)) {
          m_bmpImage.Dispose();
          m_bmpImage = null;
        }
        Disposed = true;
      }
    }
    #endregion // IDisposable

    public bool Minimalist { get; set; }
    public bool Connect { get; set; }
  }
}
