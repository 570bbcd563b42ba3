/*
 * Copies, stretches, alpha-blends and inverts bitmaps, and captures the screen, through a mix of
 * GDI+ calls and direct gdi32/user32 calls. The native paths share one pattern: get device
 * contexts, select a GDI copy of the source bitmap into a memory DC, draw, restore the DC's
 * previous bitmap, delete what was created, then release the HDCs in reverse order. HasGdi32 lets
 * two of the Bitmap overloads fall back to Graphics.DrawImage off Windows NT. The DrawingContext
 * overloads draw through GDI+ only. The screen methods read the desktop DC and hand back managed
 * Bitmaps.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NorreRex.UI.Objects;

namespace NorreRex.UI.Helpers
{
  public static class GfxUtility
  {
    enum AlphaFormat : byte
    {
      AC_SRC_ALPHA = 0x01,
    }

    enum BlendFlags : byte
    {
      Zero = 0x0,
    }

    /// <summary>
    /// The field order and byte width mirror the native four-byte blend descriptor that is passed
    /// by value to GdiAlphaBlend, so the fields must not be reordered or widened.
    /// </summary>
    struct BlendFunction
    {
      public byte BlendOp; // source blending operation
      public byte BlendFlags; // must be zero
      public byte SourceConstantAlpha; // fixed alpha value (0 - transparent, 255 - opaque)
      public byte AlphaFormat;
    }

    private enum BlendOperation : byte
    {
      AC_SRC_OVER = 0x00
    }

    enum SourceConstantAlpha : byte
    {
      Transparent = 0,
      Opaque = 255,
    }

    /// <summary>
    /// This raster operation copies source pixels to the destination unchanged.
    /// </summary>
    const int SRCCOPY = 0x00CC0020;
    const int SM_CXSCREEN = 0;
    const int SM_CYSCREEN = 1;

    public enum Ratio
    {
      FourByThree = 0,
      FiveByThree = 1
    }

    /// <summary>
    /// These values are passed straight to SetStretchBltMode as native mode numbers.
    /// </summary>
    public enum StretchMode
    {
      STRETCH_ANDSCANS = 1,
      STRETCH_ORSCANS = 2,
      STRETCH_DELETESCANS = 3,
      STRETCH_HALFTONE = 4
    }

    [DllImport("gdi32.dll", EntryPoint = "SetStretchBltMode")]
    static extern bool SetStretchBltMode(IntPtr hdc, StretchMode iStretchMode);

    [DllImport("user32.dll", EntryPoint = "GetDC", SetLastError = true)]
    static extern IntPtr GetDC(IntPtr hwnd);
    [DllImport("user32.dll", EntryPoint = "ReleaseDC", SetLastError = true)]
    static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);
    [DllImport("gdi32.dll", EntryPoint = "BitBlt")]
    static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, uint dwROP);

    [DllImport("gdi32.dll", EntryPoint = "StretchBlt")]
    static extern bool StretchBlt(IntPtr hdcDest, int nXOriginDest, int nYOriginDest, int nWidthDest, int nHeightDest
                                  , IntPtr hdcSrc, int nXOriginSrc, int nYOriginSrc, int nWidthSrc, int nHeightSrc, uint dwRop);

    [DllImport("gdi32.dll", EntryPoint = "GdiAlphaBlend")]
    static extern int AlphaBlend(IntPtr hdcDest, int xDest, int yDest, int cxDest, int cyDest, IntPtr hdcSrc, int xSrc, int ySrc, int cxSrc, int cySrc, BlendFunction blendFunction);

    [DllImport("user32.dll", EntryPoint = "GetDesktopWindow")]
    static extern IntPtr GetDesktopWindow();

    [DllImport("gdi32.dll", EntryPoint = "CreateCompatibleBitmap")]
    static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int nWidth, int nHeight);

    [DllImport("gdi32.dll", EntryPoint = "CreateCompatibleDC")]
    static extern IntPtr CreateCompatibleDC(IntPtr hdc);

    [DllImport("gdi32.dll", EntryPoint = "SelectObject")]
    static extern IntPtr SelectObject(IntPtr hdc, IntPtr bmp);

    [DllImport("user32.dll", EntryPoint = "GetSystemMetrics")]
    static extern int GetSystemMetrics(int abc);

    [DllImport("gdi32.dll", EntryPoint = "DeleteDC")]
    static extern IntPtr DeleteDC(IntPtr hDc);

    [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
    static extern IntPtr DeleteObject(IntPtr hDc);


    /// <summary>
    /// This is computed once, when the type is first used. Only Blt(Bitmap, Bitmap, int, int,
    /// Rectangle) and StretchBlt(Bitmap, Rectangle, Graphics, Rectangle, bool) consult it; the
    /// other native methods call gdi32 regardless.
    /// </summary>
    private static readonly bool HasGdi32 = (Environment.OSVersion.Platform == PlatformID.Win32NT);

    public static Ratio GetRatio(Rectangle _rect)
    {
      // An empty rectangle returns FourByThree before any division happens.
      if (_rect.Width == 0 || _rect.Height == 0)
      {
        return Ratio.FourByThree;
      }

      double fourbythree = 4.0 / 3.0;
      double fivebythree = 5.0 / 3.0;
      // The value is height over width. For 800x600 it is 0.75, which lies 0.58 from 4/3 and 0.92
      // from 5/3, so the result is FourByThree. For 480x800 it is about 1.667, so the result is
      // FiveByThree.
      double ratio = (double)_rect.Height / (double)_rect.Width;

      if (Math.Abs(fourbythree - ratio) < Math.Abs(fivebythree - ratio))
      {
        return Ratio.FourByThree;
      }
      else
      {
        return Ratio.FiveByThree;
      }
    }

    public static unsafe void InvertBitmap(Bitmap _bmpImage)
    {
      // The bytes are locked in a 24-bit layout, three bytes per pixel, whatever the bitmap's own
      // pixel format is.
      BitmapData bmpData = _bmpImage.LockBits(new Rectangle(0, 0, _bmpImage.Width, _bmpImage.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

      for (int y = 0; y < _bmpImage.Height; y++)
      {
        // Each row starts at Scan0 plus y times Stride, because rows can be padded beyond width
        // times 3 bytes.
        byte* row = (byte*)bmpData.Scan0 + y * bmpData.Stride;

        for (int x = 0; x < _bmpImage.Width; x++)
        {
          // Each colour byte is replaced by 255 minus itself, so 200 becomes 55 and 0 becomes 255.
          row[x * 3] = (byte)(255 - row[x * 3]);
          row[x * 3 + 1] = (byte)(255 - row[x * 3 + 1]);
          row[x * 3 + 2] = (byte)(255 - row[x * 3 + 2]);
        }

      }

      // Unlocking writes the modified bytes back into the bitmap.
      _bmpImage.UnlockBits(bmpData);
    }


    public static void Blt(Bitmap _bmpSrc, Bitmap _bmpDest, Rectangle _rectDest)
    {
      Blt(_bmpSrc, _bmpDest, 0, 0, _rectDest);
    }

    public static void BltCompatibleDCs(IntPtr _hdcSrc, IntPtr _hdcDest, int _nSrcX, int _nSrcY, Rectangle _rectDest)
    {
      // The source is read from (_nSrcX, _nSrcY) at the destination rectangle's size, so no
      // scaling occurs.
      BitBlt(_hdcDest, _rectDest.X, _rectDest.Y, _rectDest.Width, _rectDest.Height, _hdcSrc, _nSrcX, _nSrcY, SRCCOPY);
    }

    public static void StretchBlt(Bitmap _bmpSrc, Rectangle _rectSrc, Bitmap _bmpDest, Rectangle _rectDest, bool _bHighQuality)
    {
      using (Graphics gfxDest = Graphics.FromImage(_bmpDest))
      {
        StretchBlt(_bmpSrc, _rectSrc, gfxDest, _rectDest, _bHighQuality);
      }
    }

    public static void StretchBltCompatibleDCs(IntPtr _hdcSrc, Rectangle _rectSrc, IntPtr _hdcDest, Rectangle _rectDest, bool _bHighQuality)
    {
      // Halftone stretching is set only when requested; otherwise the DC keeps whatever mode it
      // already had. The mode also stays set on _hdcDest after this call.
      if (_bHighQuality)
      {
        SetStretchBltMode(_hdcDest, StretchMode.STRETCH_HALFTONE);
      }
      StretchBlt(_hdcDest, _rectDest.X, _rectDest.Y, _rectDest.Width, _rectDest.Height, _hdcSrc, _rectSrc.X, _rectSrc.Y, _rectSrc.Width, _rectSrc.Height, SRCCOPY);
    }

    private static void AlphaBlend(IntPtr _hdcDest, Rectangle _rectDest, IntPtr _hdcSrc, Rectangle _rectSrc, float _nOpacity)
    {
      // Opacity outside 0..1 returns silently without drawing.
      if (_nOpacity > 1.0f || _nOpacity < 0)
      {
        return;
      }
      // The 0..1 opacity maps to a 0..255 constant alpha with truncation, so 0.5 gives 127.
      byte nOpacity = (byte)(255 * _nOpacity);

      BlendFunction blendFunction = new BlendFunction();
      blendFunction.BlendOp = (byte)BlendOperation.AC_SRC_OVER;
      blendFunction.BlendFlags = (byte)BlendFlags.Zero;
      blendFunction.SourceConstantAlpha = nOpacity;
      // With AlphaFormat 0, per-pixel alpha in the source is ignored and only the constant alpha
      // applies.
      blendFunction.AlphaFormat = 0;

      AlphaBlend(_hdcDest, _rectDest.X, _rectDest.Y, _rectDest.Width, _rectDest.Height, _hdcSrc, _rectSrc.X, _rectSrc.Y, _rectSrc.Width, _rectSrc.Height, blendFunction);
    }

    public static void BltToGfx(Bitmap _bmpImage, Graphics _gfxDest, Rectangle _rectDest)
    {
      BltToGfx(_bmpImage, _gfxDest, 0, 0, _rectDest);
    }

    public static Bitmap GetScreenImage(Rectangle _rectBounds)
    {
      IntPtr bmp = IntPtr.Zero;
      Bitmap oScreenImg = null;
      IntPtr hDesk = GetDC(GetDesktopWindow());
      IntPtr hMemDC = CreateCompatibleDC(hDesk);
      // The memory bitmap has the capture size and is compatible with the screen DC.
      bmp = CreateCompatibleBitmap(hDesk, _rectBounds.Width, _rectBounds.Height);
      if (bmp != IntPtr.Zero)
      {
        IntPtr oldhMemBmp = SelectObject(hMemDC, bmp);
        // Screen pixels at the bounds' position are copied to (0,0) of the memory bitmap.
        BitBlt(hMemDC, 0, 0, _rectBounds.Width, _rectBounds.Height, hDesk, _rectBounds.X, _rectBounds.Y, SRCCOPY);
        // The original bitmap is selected back before the memory DC is deleted, so the captured
        // bitmap is no longer selected into it.
        SelectObject(hMemDC, oldhMemBmp);
        DeleteDC(hMemDC);
        ReleaseDC(GetDesktopWindow(), hDesk);
        // FromHbitmap produces a managed GDI+ copy, which is why the GDI bitmap can be deleted
        // right after.
        oScreenImg = Image.FromHbitmap(bmp);
        DeleteObject(bmp);
        return oScreenImg;
      }

      // Returns null when the compatible bitmap could not be created, for example for a zero-sized
      // rectangle.
      return null;
    }

    public static void AlphaBltFromScreen(Bitmap _bmpDest, Rectangle _rectBounds, float _nOpacity)
    {

      IntPtr bmp = IntPtr.Zero;
      IntPtr hDesk = GetDC(GetDesktopWindow());
      IntPtr hMemDC = CreateCompatibleDC(hDesk);
      bmp = CreateCompatibleBitmap(hDesk, _rectBounds.Width, _rectBounds.Height);
      if (bmp != IntPtr.Zero)
      {
        IntPtr oldhMemBmp = SelectObject(hMemDC, bmp);
        // The screen area is blended at the given opacity into a memory bitmap with the size of
        // _rectBounds.
        AlphaBlend(hMemDC,
              new Rectangle(0, 0, _rectBounds.Width, _rectBounds.Height),
              hDesk,
              new Rectangle(_rectBounds.X, _rectBounds.Y, _rectBounds.Width, _rectBounds.Height),
              _nOpacity);
        SelectObject(hMemDC, oldhMemBmp);
        DeleteDC(hMemDC);
        ReleaseDC(GetDesktopWindow(), hDesk);

        Bitmap oScreenImg = Image.FromHbitmap(bmp);
        // The result is copied to the top-left of _bmpDest, sized to _bmpDest rather than to
        // _rectBounds.
        Blt(oScreenImg, _bmpDest, new Rectangle(0, 0, _bmpDest.Width, _bmpDest.Height));
        DeleteObject(bmp);
      }
    }

    public static void StretchBltFromScreen(Bitmap _bmpDest, Rectangle _rectDest, Rectangle _rectSrc)
    {
      IntPtr bmp = IntPtr.Zero;
      IntPtr hDesk = GetDC(GetDesktopWindow());
      IntPtr hMemDC = CreateCompatibleDC(hDesk);
      bmp = CreateCompatibleBitmap(hDesk, _rectDest.Width, _rectDest.Height);
      if (bmp != IntPtr.Zero)
      {
        IntPtr oldhMemBmp = SelectObject(hMemDC, bmp);
        // Halftone mode is set on the memory DC for a smoother reduction or enlargement of the
        // screen area.
        SetStretchBltMode(hMemDC, StretchMode.STRETCH_HALFTONE);
        // The screen area _rectSrc is stretched to _rectDest's size. The memory bitmap has
        // _rectDest's dimensions, and the drawing uses _rectDest's position within it.
        StretchBlt(hMemDC, _rectDest.X, _rectDest.Y, _rectDest.Width, _rectDest.Height, hDesk, _rectSrc.X, _rectSrc.Y, _rectSrc.Width, _rectSrc.Height,
                           SRCCOPY);
        SelectObject(hMemDC, oldhMemBmp);
        DeleteDC(hMemDC);
        ReleaseDC(GetDesktopWindow(), hDesk);

        Bitmap oScreenImg = Image.FromHbitmap(bmp);
        // The memory bitmap is copied from its origin into _bmpDest at _rectDest.
        Blt(oScreenImg, _bmpDest, _rectDest);
        DeleteObject(bmp);
      }
    }

    public static void AlphaBlend(Bitmap _bmpSrc, Rectangle _rectSrc,
                                  Bitmap _bmpDest, Rectangle _rectDest,
                                  float _nOpacity)
    {
      if (_nOpacity > 1.0f || _nOpacity < 0)
      {
        return;
      }
      Graphics gfxSrc = Graphics.FromImage(_bmpSrc);
      IntPtr hdcSrc = gfxSrc.GetHdc();

      Graphics gfxDest = Graphics.FromImage(_bmpDest);
      IntPtr hdcDest = gfxDest.GetHdc();

      IntPtr hMemDC = CreateCompatibleDC(hdcDest);
      // GetHbitmap creates a separate GDI bitmap from the source, and that bitmap is what the
      // memory DC reads from.
      IntPtr hOldBitmap = SelectObject(hMemDC, _bmpSrc.GetHbitmap());

      AlphaBlend(hdcDest, _rectDest, hMemDC, _rectSrc, _nOpacity);

      // Selecting the old bitmap back returns the GetHbitmap handle, which is then deleted.
      IntPtr oldBmp = SelectObject(hMemDC, hOldBitmap);
      DeleteObject(oldBmp);
      DeleteDC(hMemDC);

      // Each HDC is released before its Graphics is disposed, the order the Graphics API expects.
      gfxSrc.ReleaseHdc(hdcSrc);
      gfxSrc.Dispose();
      gfxDest.ReleaseHdc(hdcDest);
      gfxDest.Dispose();
    }

    public static void StretchBlt(Bitmap _bmpSrc, Rectangle _rectSrc,
                           Graphics _gfxDest, Rectangle _rectDest, bool _bHighQuality)
    {
      // Without gdi32 (Mono off Windows) GDI+ makes the same copy.
      if (!HasGdi32)
      {
        _gfxDest.DrawImage(_bmpSrc, _rectDest, _rectSrc, GraphicsUnit.Pixel);
        return;
      }
      Graphics gfxSrc = Graphics.FromImage(_bmpSrc);
      IntPtr hdcSrc = gfxSrc.GetHdc();

      // _gfxDest belongs to the caller, so only its HDC is released here and the Graphics itself
      // is not disposed.
      IntPtr hdcDest = _gfxDest.GetHdc();

      IntPtr hMemDC = CreateCompatibleDC(hdcDest);
      IntPtr hOldBitmap = SelectObject(hMemDC, _bmpSrc.GetHbitmap());

      // The memory DC holding the source copy serves as the source; hdcSrc from gfxSrc only stays
      // acquired until the cleanup.
      StretchBltCompatibleDCs(hMemDC, _rectSrc, hdcDest, _rectDest, _bHighQuality);

      IntPtr oldBmp = SelectObject(hMemDC, hOldBitmap);
      DeleteObject(oldBmp);
      DeleteDC(hMemDC);

      gfxSrc.ReleaseHdc(hdcSrc);
      gfxSrc.Dispose();
      _gfxDest.ReleaseHdc(hdcDest);
    }

    public static void Blt(Bitmap _bmpSrc, Bitmap _bmpDest, int _nSrcX, int _nSrcY, Rectangle _rectDest)
    {
      if (!HasGdi32)
      {
        using (Graphics gfx = Graphics.FromImage(_bmpDest))
          gfx.DrawImage(_bmpSrc, _rectDest, new Rectangle(_nSrcX, _nSrcY, _rectDest.Width, _rectDest.Height), GraphicsUnit.Pixel);
        return;
      }
      Graphics gfxSrc = Graphics.FromImage(_bmpSrc);
      IntPtr hdcSrc = gfxSrc.GetHdc();

      Graphics gfxDest = Graphics.FromImage(_bmpDest);
      IntPtr hdcDest = gfxDest.GetHdc();

      IntPtr hMemDC = CreateCompatibleDC(hdcDest);
      IntPtr hOldBitmap = SelectObject(hMemDC, _bmpSrc.GetHbitmap());

      // The copy goes from the memory DC at (_nSrcX, _nSrcY) into _rectDest of the destination
      // bitmap, at a 1:1 size.
      BltCompatibleDCs(hMemDC, hdcDest, _nSrcX, _nSrcY, _rectDest);

      IntPtr oldBmp = SelectObject(hMemDC, hOldBitmap);
      DeleteObject(oldBmp);
      DeleteDC(hMemDC);

      gfxSrc.ReleaseHdc(hdcSrc);
      gfxSrc.Dispose();
      gfxDest.ReleaseHdc(hdcDest);
      gfxDest.Dispose();
    }

    public static void BltToScreen(Bitmap _bmpImage, Rectangle _rectDest)
    {
      Graphics gfxSrc = Graphics.FromImage(_bmpImage);
      IntPtr hdcSrc = gfxSrc.GetHdc();
      // GetDC with a zero handle returns a DC for the whole screen, so _rectDest is in screen
      // coordinates.
      IntPtr hdcDest = GetDC(IntPtr.Zero);

      IntPtr hMemDC = CreateCompatibleDC(hdcSrc);
      IntPtr hOldBitmap = SelectObject(hMemDC, _bmpImage.GetHbitmap());

      // The image is drawn from its (0,0) without scaling, and only _rectDest's size is copied.
      BitBlt(hdcDest, _rectDest.X, _rectDest.Y, _rectDest.Width, _rectDest.Height, hMemDC, 0, 0, SRCCOPY);

      IntPtr oldBmp = SelectObject(hMemDC, hOldBitmap);
      DeleteObject(oldBmp);
      DeleteDC(hMemDC);
      ReleaseDC(IntPtr.Zero, hdcDest);

      gfxSrc.ReleaseHdc(hdcSrc);
      gfxSrc.Dispose();
    }

    public static void BltToGfx(Bitmap _bmpImage, Graphics _gfxDest, int _nX, int _nY, Rectangle _rectDest)
    {
      // Pure GDI+: the source rectangle starts at (_nX, _nY) with the destination's size, so the
      // image is cropped, not scaled.
      _gfxDest.DrawImage(_bmpImage, _rectDest, _nX, _nY, _rectDest.Width, _rectDest.Height, GraphicsUnit.Pixel);
    }

    public static void Blt(DrawingContext _dcSrc, DrawingContext _dcDest, Rectangle _rectDest)
    {
      Blt(_dcSrc, _dcDest, 0, 0, _rectDest);
    }

    public static void StretchBlt(DrawingContext _dcSrc, Rectangle _rectSrc,
                          DrawingContext _dcDest, Rectangle _rectDest, bool _bHighQuality)
    {
      // The drawing goes through the destination context's Graphics, and DrawImage scales _rectSrc
      // to _rectDest.
      _dcDest.ImageGfx.DrawImage(_dcSrc.Image, _rectDest, _rectSrc, GraphicsUnit.Pixel);
    }

    public static void Blt(DrawingContext _dcSrc, DrawingContext _dcDest, int _nSrcX, int _nSrcY, Rectangle _rectDest)
    {
      // This draws 1:1 at _rectDest's position, taking a same-sized block from (_nSrcX, _nSrcY) of
      // the source image.
      _dcDest.ImageGfx.DrawImage(_dcSrc.Image, _rectDest.X, _rectDest.Y, new Rectangle(_nSrcX, _nSrcY, _rectDest.Width, _rectDest.Height), GraphicsUnit.Pixel);
    }

  
  }  // GfxUtility
}
