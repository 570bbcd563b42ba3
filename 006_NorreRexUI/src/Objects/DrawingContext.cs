/*
 * Pairs a bitmap with a Graphics drawing onto it, or holds only a caller's Graphics. In both cases
 * the context owns what it holds, and Dispose releases the Graphics and then the bitmap.
 */
using System;
using System.Drawing;
using NorreRex.UI.Helpers;

namespace NorreRex.UI.Objects
{
  public class DrawingContext : IDisposable
  {
    private Bitmap m_bmpImage = null;
    private Graphics m_gfxBmp = null;

    private bool m_bDisposed = false;

    #region Public Properties

    public Bitmap Image
    {
      get { return m_bmpImage; }
    }

    public Graphics ImageGfx 
    { 
      get { return m_gfxBmp; }
    }

    #endregion

    #region Public Constructors

    public DrawingContext(Bitmap _bmpSrc)
    {
      this.m_bmpImage = _bmpSrc;
      m_gfxBmp = Graphics.FromImage(m_bmpImage);
    }

    /// <summary>
    /// Image stays null with this constructor, so Dispose disposes only the Graphics passed in.
    /// </summary>
    public DrawingContext(Graphics _gfxSrc)
    {
      this.m_gfxBmp = _gfxSrc;
    }

    #endregion

    #region IDisposable Members 
    public void Dispose()
    {
      if (!m_bDisposed)
      {
        // Dispose flag has been set, we are in the process of disposing
        m_bDisposed = true;

        // Dispose Graphics
        if (m_gfxBmp != null)
        {
          m_gfxBmp.Dispose();
        }

        // Dispose Bitmap
        if (m_bmpImage != null)
        {
          UI.Helpers.GuiUtility.Images.DisposeBitmap(m_bmpImage);
          // Clearing the field keeps the Image property from returning the disposed bitmap.
          m_bmpImage = null;
        }
      }
    }
    #endregion

  }
}
