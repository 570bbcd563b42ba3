/*
 * Gathers static UI helpers: scaling of sizes and fonts, screen flashing of list, tree and combo
 * box cells, bitmap creation with a memory-recovery retry, cell and row rectangle lookup for the
 * Resco controls, the application path, rectangle normalisation, cursor switching and
 * distance-unit labels. Scaling works in one of two modes: once UseGuiScaler receives a non-null
 * scaler, every scale getter and Scaled* method reads from it; otherwise they use the stored
 * factor and dimensions. The rectangle and flash helpers depend on Scaler for screen and client
 * conversions, so UseGuiScaler has to be called with a scaler before they run. FlashDoubleButton
 * and Flash feed into FlashScreenRect, which inverts a screen capture and blits it back and forth.
 */
using System;
using System.IO;
using System.Drawing;
using NorreRex.Enums;
using Microsoft.Win32;
using System.Threading;
using Resco.Controls.AdvancedList;
using Resco.Controls.AdvancedComboBox;
using Resco.Controls.AdvancedTree;
using Resco.Controls.SmartGrid;
using NorreRex.UI.ControlLayer;
using System.Windows.Forms;
using NorreRex.Helpers;

namespace NorreRex.UI.Helpers
{
    public static class GuiUtility
    {
        public delegate void InvokeDelegate();

        /// <summary>
        /// Fallback scale used only while no GuiScaler is installed; 1.0 leaves values unchanged.
        /// </summary>
        private static double m_nScaleFactor = 1.0;
        /// <summary>
        /// Fallback auto-scale dimensions, 96 x 96, returned while no scaler is installed.
        /// </summary>
        private static SizeF m_nScaleDimensions = new SizeF(96f, 96f);
        /// <summary>
        /// Mode switch set only by UseGuiScaler; true means every scale getter reads from Scaler.
        /// </summary>
        private static bool m_bUseGuiScaler = false;

        /// <summary>
        /// The setter always stores the fallback factor, but the getter only returns it while no
        /// scaler is installed.
        /// </summary>
        public static double ScaleFactor
        {
            get
            {
                if (m_bUseGuiScaler)
                    return Scaler.ScaleDiffFromDesign;
                else
                    return m_nScaleFactor;
            }
            set { m_nScaleFactor = value; }
        }

        /// <summary>
        /// With a scaler the font factor also includes the DPI difference, for example 1.5 * 1.25 =
        /// 1.875; without one it is the same fallback factor as ScaleFactor.
        /// </summary>
        public static double FontScaleFactor
        {
            get
            {
                if (m_bUseGuiScaler)
                    return Scaler.ScaleDiffFromDesign * Scaler.DPIScaleDiffFromDesign;
                else
                    return m_nScaleFactor;
            }
        }

        public static SizeF AutoScaleDimensions
        {
            get
            {
                if (m_bUseGuiScaler)
                    return Scaler.AutoScaleDimensions;
                else
                    return m_nScaleDimensions;
            }
            set { m_nScaleDimensions = value; }
        }

        public static GuiScaler Scaler { get; private set; }

        /// <summary>
        /// Passing null switches back to the stored fallback factor and dimensions and clears
        /// Scaler.
        /// </summary>
        public static void UseGuiScaler(GuiScaler _scaler)
        {
            if (_scaler != null)
                m_bUseGuiScaler = true;
            else
                m_bUseGuiScaler = false;

            GuiUtility.Scaler = _scaler;
        }

        /// <summary>
        /// The cast truncates toward zero, so 15 at a factor of 1.5 gives 22.5, which becomes 22.
        /// </summary>
        public static Int32 ScaledInt(Int32 _nUnscaled)
        {
            if (m_bUseGuiScaler)
                return (Int32)((_nUnscaled) * Scaler.ScaleDiffFromDesign);
            else
                return (Int32)((_nUnscaled) * m_nScaleFactor);
        }

        public static float ScaledFloat(float _nUnscaled)
        {
            if (m_bUseGuiScaler)
                return (float)(_nUnscaled * Scaler.ScaleDiffFromDesign);
            else
                return (float)(_nUnscaled * m_nScaleFactor);
        }

        public static double ScaledDouble(double _nUnscaled)
        {
            if (m_bUseGuiScaler)
                return (double)(_nUnscaled * Scaler.ScaleDiffFromDesign);
            else
                return (_nUnscaled * m_nScaleFactor);
        }

        /// <summary>
        /// The rectangle is converted through Scaler.RectangleToScreen before flashing, so Scaler
        /// must be set.
        /// </summary>
        public static void Flash(Rectangle _rectFlash)
        {
            _rectFlash = Scaler.RectangleToScreen(_rectFlash);
            FlashScreenRect(_rectFlash);
        }

        /// <summary>
        /// Flashes the tapped cell together with a neighbour of equal width. When the cell starts
        /// to the right of a scaled 200, the rectangle grows leftward; otherwise it grows
        /// rightward. For example, X=250 and W=50 become X=200 and W=100.
        /// </summary>
        public static void FlashDoubleButton(Resco.Controls.AdvancedList.CellEventArgs _evArgs)
        {
            if (_evArgs == null || _evArgs.Cell == null)
                return;

            Rectangle rect = GuiUtility.RescoControls.GetCellRect(_evArgs);
            Point pt = _evArgs.Cell.Location;
            if (pt.X > ScaledInt(200))
                rect.X -= rect.Width;
            rect.Width *= 2;
            GuiUtility.Flash(rect);
        }

        /// <summary>
        /// Same as the overload above, but the caller picks the direction: true extends the flash
        /// leftward over the neighbour, false extends it rightward.
        /// </summary>
        public static void FlashDoubleButton(Resco.Controls.AdvancedList.CellEventArgs _evArgs, Boolean _bRight)
        {
            if (_evArgs == null || _evArgs.Cell == null)
                return;

            Rectangle rect = GuiUtility.RescoControls.GetCellRect(_evArgs);
            if (_bRight)
                rect.X -= rect.Width;
            rect.Width *= 2;
            GuiUtility.Flash(rect);
        }

        /// <summary>
        /// Inverts colours in place. The locked bits are read as 3 bytes per pixel, with rows
        /// Stride bytes apart, and each byte becomes 255 minus its value, so 200 becomes 55. The
        /// bits are unlocked at the end so the bitmap can be used again.
        /// </summary>
        public unsafe static void InvertBitmap(Bitmap _bmpImage)
        {
            Bitmap myBitmap = _bmpImage;
            System.Drawing.Imaging.BitmapData BmpDat = myBitmap.LockBits(new Rectangle(0, 0, myBitmap.Width, myBitmap.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            for (int y = 0; y < myBitmap.Height; y++)
            {
                Byte* currentPixel;
                // Stride is used rather than Width * 3 because rows can be padded.
                currentPixel = (Byte*)(((Byte*)BmpDat.Scan0) + (y * BmpDat.Stride));

                for (int x = 0; x < myBitmap.Width; x++)
                {
                    *(currentPixel + (x * 3)) = (Byte)(255 - *(currentPixel + (x * 3)));
                    *(currentPixel + (x * 3) + 1) = (Byte)(255 - *(currentPixel + (x * 3) + 1));
                    *(currentPixel + (x * 3) + 2) = (Byte)(255 - *(currentPixel + (x * 3) + 2));
                }
            }
            myBitmap.UnlockBits(BmpDat);
        }

        /// <summary>
        /// The 11–13 check comes first so that, for example, 112 gives "112th" and not "112nd".
        /// Otherwise the last digit decides: 23 gives "23rd" and 41 gives "41st".
        /// </summary>
        public static String ToOrdinalString(Int32 _nInt)
        {
            int idx = _nInt % 100;
            switch (idx)
            {
                case 11:
                case 12:
                case 13:
                    return _nInt.ToString() + "th";
                default:
                    switch (_nInt % 10)
                    {
                        case 1: return _nInt.ToString() + "st";
                        case 2: return _nInt.ToString() + "nd";
                        case 3: return _nInt.ToString() + "rd";
                        default: return _nInt.ToString() + "th";
                    }
            }
        }

        /// <summary>
        /// Any exception from Double.Parse returns false and leaves _nDouble as it was. Parsing
        /// follows the current culture.
        /// </summary>
        public static Boolean Parse(String _str, ref Double _nDouble)
        {
            try
            {
                _nDouble = Double.Parse(_str);
            }
            catch { return false; }

            return true;
        }

        /// <summary>
        /// Each CreateBitmap overload retries exactly once after a failed construction. Before the
        /// retry it queries memory status, forces a garbage collection and waits for finalizers. If
        /// the second attempt fails, that exception reaches the caller.
        /// </summary>
        public static class Images
        {
            public static Bitmap CreateBitmap(Int32 _nWidth, Int32 _nHeight)
            {
                Bitmap newbmp = null;
                try
                {
                    newbmp = new Bitmap(_nWidth, _nHeight);
                }
                catch
                {
                    NativeAPI.MEMORYSTATUS stat;
                    stat = new NativeAPI.MEMORYSTATUS();
                    NativeAPI.GlobalMemoryStatus(ref stat);
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                    newbmp = new Bitmap(_nWidth, _nHeight);
                }
                return newbmp;
            }

            public static Bitmap CreateBitmap(String _strFileName)
            {
                Bitmap newbmp = null;
                try
                {
                    newbmp = new Bitmap(_strFileName);
                }
                catch
                {
                    NativeAPI.MEMORYSTATUS stat;
                    stat = new NativeAPI.MEMORYSTATUS();
                    NativeAPI.GlobalMemoryStatus(ref stat);
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                    newbmp = new Bitmap(_strFileName);
                }
                return newbmp;
            }

            public static Bitmap CreateBitmap(Stream _stream)
            {
                Bitmap newbmp = null;
                try
                {
                    newbmp = new Bitmap(_stream);
                }
                catch
                {
                    NativeAPI.MEMORYSTATUS stat;
                    stat = new NativeAPI.MEMORYSTATUS();
                    NativeAPI.GlobalMemoryStatus(ref stat);
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                    newbmp = new Bitmap(_stream);
                }
                return newbmp;
            }

            public static void DisposeBitmap(Bitmap _bmp)
            {
                _bmp.Dispose();
            }

            public static void DisposeImageList(ref ImageList _ilDispose)
            {
            }

            /// <summary>
            /// A null list is ignored. Exceptions while clearing are logged through TraceFileHelper
            /// and do not propagate.
            /// </summary>
            public static void ClearImageList(ImageList _ilDispose)
            {
                try
                {
                    if (_ilDispose == null)
                        return;

                    _ilDispose.Images.Clear();
                }
                catch (Exception ex)
                {
                    NorreRex.Helpers.TraceFileHelper.Exception(ex);
                }
            }
        }

        /// <summary>
        /// Most methods here build a rectangle in screen coordinates and then map it through
        /// Scaler.RectangleToClient, so they need a scaler installed. The SmartGrid overload is the
        /// exception: it returns the grid's parent coordinates without any scaler conversion.
        /// </summary>
        public static class RescoControls
        {
            /// <summary>
            /// Uses the list that owns the event's cell as the parent.
            /// </summary>
            public static Rectangle GetRowRect(Resco.Controls.AdvancedList.CellEventArgs ev)
            {
                return GetRowRect(ev, ev.Cell.Parent);
            }

            public static Rectangle GetRowRect(Resco.Controls.AdvancedList.CellEventArgs ev, Resco.Controls.AdvancedList.AdvancedList _alParent)
            {
                // The row starts at the event offset, spans the full list width and takes its
                // height from the row template.
                Rectangle dimensions = new Rectangle(0, ev.Offset, _alParent.Width, ev.DataRow.Template.Height);
                return GuiUtility.Scaler.RectangleToClient(_alParent.RectangleToScreen(dimensions));
            }

            public static Rectangle GetCellRect(Resco.Controls.SmartGrid.CellEventArgs ev, Resco.Controls.SmartGrid.SmartGrid _grid)
            {
                Point ptCellPos = new Point(ev.Cell.X, ev.Cell.Y);
                ptCellPos.X += _grid.Left;
                ptCellPos.Y += _grid.Top;
                Rectangle dimensions = new Rectangle(ptCellPos.X, ptCellPos.Y, ev.Cell.Width, ev.Cell.Height);
                return dimensions;
            }

            /// <summary>
            /// Width -1 on a cell means the cell spans the whole row, so the control's client width
            /// is used instead. The result is then clipped to the visible client area. For example,
            /// with client top 100, a rectangle at top 90 with height 30 becomes top 100 with
            /// height 20.
            /// </summary>
            public static Rectangle GetCellRect(Resco.Controls.AdvancedTree.CellEventArgs ev)
            {
                Rectangle tempRect = ev.Cell.Parent.ClientRectangle;
                tempRect = ev.Cell.Parent.RectangleToScreen(tempRect);

                Rectangle rectCell = ev.Cell.Parent.GetCellBounds(ev.Node, ev.CellIndex);

                Point ptCellPos = new Point(rectCell.X + tempRect.Left, rectCell.Y + tempRect.Top);
                Rectangle dimensions = (ev.Cell.Bounds.Width != -1 ? new Rectangle(ptCellPos.X, ptCellPos.Y, ev.Cell.Bounds.Width, ev.Cell.Bounds.Height) : new Rectangle(ptCellPos.X, ptCellPos.Y, tempRect.Width, ev.Cell.Bounds.Height));

                if (dimensions.Top < tempRect.Top)
                {
                    Int32 nTopOffset = tempRect.Top - dimensions.Top;
                    dimensions.Height -= nTopOffset;
                    dimensions.Y += nTopOffset;
                }

                if (dimensions.Bottom > tempRect.Bottom)
                {
                    Int32 nOffset = dimensions.Bottom - tempRect.Bottom;
                    dimensions.Height -= nOffset;
                }

                return GuiUtility.Scaler.RectangleToClient(dimensions);
            }

            /// <summary>
            /// Picks the cell position in three cases. If GetCellBounds gives a positive X and Y,
            /// that is used. If the row is scrolled partly above the top (negative offset), the
            /// cell's own X is used. Otherwise the cell is placed just past the client bottom,
            /// shifted by TopRowOffset.
            /// </summary>
            public static Rectangle GetCellRect(Resco.Controls.AdvancedList.CellEventArgs ev)
            {
                Rectangle tempRect = ev.Cell.Parent.ClientRectangle;
                tempRect = ev.Cell.Parent.RectangleToScreen(tempRect);

                Rectangle rectCell = ev.Cell.Parent.GetCellBounds(ev.RowIndex, ev.CellIndex);

                Point ptCellPos;

                if (rectCell.X > 0 && rectCell.Y > 0)
                    ptCellPos = new Point(rectCell.X + tempRect.Left, rectCell.Y + tempRect.Top);
                else if (ev.Offset < 0)
                    ptCellPos = new Point(ev.Cell.Bounds.X + tempRect.Left, rectCell.Y + tempRect.Top);
                else
                    ptCellPos = new Point(ev.Cell.Bounds.X + tempRect.Left, tempRect.Height + tempRect.Top + ev.Cell.Parent.TopRowOffset);

                Rectangle dimensions = new Rectangle();
                // The size follows the same split. Width -1 means the full client width. An empty
                // GetCellBounds result takes its height from the data row plus TopRowOffset. Any
                // other case uses the cell's own bounds.
                if (ev.Cell.Bounds.Width == -1)
                    dimensions = new Rectangle(ptCellPos.X, ptCellPos.Y, tempRect.Width, ev.Cell.Bounds.Height);
                else if (rectCell.Height <= 0 && rectCell.Width <= 0)
                    dimensions = new Rectangle(ptCellPos.X, ptCellPos.Y, ev.Cell.Bounds.Width, ev.DataRow.Height + ev.Cell.Parent.TopRowOffset);
                else
                    dimensions = new Rectangle(ptCellPos.X, ptCellPos.Y, ev.Cell.Bounds.Width, ev.Cell.Bounds.Height);

                // Clipping to the visible client area works the same way as in the tree overload
                // above.
                if (dimensions.Top < tempRect.Top)
                {
                    Int32 nTopOffset = tempRect.Top - dimensions.Top;
                    dimensions.Height -= nTopOffset;
                    dimensions.Y += nTopOffset;
                }

                if (dimensions.Bottom > tempRect.Bottom)
                {
                    Int32 nOffset = dimensions.Bottom - tempRect.Bottom;
                    dimensions.Height -= nOffset;

                }

                return GuiUtility.Scaler.RectangleToClient(dimensions);
            }

            /// <summary>
            /// The vertical position comes from the event offset plus the cell's top within its
            /// item. Width -1 and clipping are handled as in the tree overload.
            /// </summary>
            public static Rectangle GetCellRect(Resco.Controls.AdvancedComboBox.CellEventArgs ev)
            {
                Rectangle tempRect = ev.Cell.Parent.ClientRectangle;
                tempRect = ev.Cell.Parent.RectangleToScreen(tempRect);

                Point ptCellPos = new Point(ev.Cell.Bounds.Left + tempRect.Left, ev.Offset + tempRect.Top + ev.Cell.Bounds.Top);

                Rectangle dimensions = (ev.Cell.Bounds.Width != -1 ? new Rectangle(ptCellPos.X, ptCellPos.Y, ev.Cell.Bounds.Width, ev.Cell.Bounds.Height) : new Rectangle(ptCellPos.X, ptCellPos.Y, tempRect.Width, ev.Cell.Bounds.Height));

                if (dimensions.Top < tempRect.Top)
                {
                    Int32 nTopOffset = tempRect.Top - dimensions.Top;
                    dimensions.Height -= nTopOffset;
                    dimensions.Y += nTopOffset;
                }

                if (dimensions.Bottom > tempRect.Bottom)
                {
                    Int32 nOffset = dimensions.Bottom - tempRect.Bottom;
                    dimensions.Height -= nOffset;

                }

                return GuiUtility.Scaler.RectangleToClient(dimensions);
            }

            /// <summary>
            /// Finds the cell template named "AcceptCell" in the row's selected template and uses
            /// its index to get the cell bounds. The bounds are shifted by the list's Top into
            /// parent coordinates before the scaler conversion.
            /// </summary>
            public static Rectangle GetAcceptCellRect(AdvancedList _alList, Int32 _nRowIndex)
            {
                Int32 nIndex = _alList.Templates[_alList.DataRows[_nRowIndex].SelectedTemplateIndex].CellTemplates.IndexOf(_alList.Templates[_alList.DataRows[_nRowIndex].SelectedTemplateIndex].CellTemplates["AcceptCell"]);

                Rectangle rectCellPos = _alList.GetCellBounds(_nRowIndex, nIndex);
                rectCellPos.Offset(0, _alList.Top);

                return GuiUtility.Scaler.RectangleToClient(rectCellPos);
            }
        }

        /// <summary>
        /// Returns early only when both width and height are non-positive. Otherwise it alternates
        /// the inverted and original captures twice, with 50 ms pauses, blocking the calling thread
        /// for about 200 ms.
        /// </summary>
        public static void FlashScreenRect(Rectangle _rectFlash)
        {
            if (_rectFlash.Width <= 0 && _rectFlash.Height <= 0)
                return;

            Bitmap myBitmap = GfxUtility.GetScreenImage(_rectFlash);
            // The clone keeps the original pixels so the screen can be restored after the inverted
            // copy is shown.
            Bitmap myBmpOrig = (Bitmap)myBitmap.Clone();
            InvertBitmap(myBitmap);

            for (int i = 0; i < 2; i++)
            {
                // Blit failures are swallowed so that both bitmaps still get disposed below.
                try
                {
                    GfxUtility.BltToScreen(myBitmap, _rectFlash);
                    Thread.Sleep(50);
                    GfxUtility.BltToScreen(myBmpOrig, _rectFlash);
                    Thread.Sleep(50);
                }
                catch (Exception)
                {
                }
            }

            myBitmap.Dispose();
            myBmpOrig.Dispose();
        }

        /// <summary>
        /// An empty string marks the value as not yet loaded.
        /// </summary>
        private static String m_strAppPath = "";

        /// <summary>
        /// Loaded once and cached, and always ends with a backslash so file names can be appended
        /// directly.
        /// </summary>
        public static String AppPath
        {
            get
            {
                if (m_strAppPath == "")
                {
                    m_strAppPath = FileSystem.GetApplicationPath();
                    if (!m_strAppPath.EndsWith("\\"))
                        m_strAppPath += "\\";
                }

                return m_strAppPath;
            }
        }

        /// <summary>
        /// Turns a negative width or height positive and moves the origin to match. For example,
        /// X=50 and W=-20 become X=30 and W=20.
        /// </summary>
        public static Rectangle AbsRect(Rectangle _rectInput)
        {
            Rectangle rectRect = new Rectangle(_rectInput.X, _rectInput.Y, _rectInput.Width, _rectInput.Height);
            if (rectRect.Width < 0)
            {
                rectRect.Width *= -1;
                rectRect.X -= rectRect.Width;
            }

            if (rectRect.Height < 0)
            {
                rectRect.Height *= -1;
                rectRect.Y -= rectRect.Height;
            }
            return rectRect;
        }

        public static void WaitCursor()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
        }

        public static void DefaultCursor()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Both mile units map to the same label in every method. Units without a special case fall
        /// back to their enum names.
        /// </summary>
        public static class GeoFrameworks
        {
            public static String UnitToPluralString(DistanceUnits _unit)
            {
                String strUnit = _unit.ToString();

                if (_unit == DistanceUnits.StatuteMiles || _unit == DistanceUnits.NauticalMiles)
                    strUnit = "Miles";

                return strUnit;
            }

            /// <summary>
            /// Units not listed keep their full enum name.
            /// </summary>
            public static String UnitToShortString(DistanceUnits _unit)
            {
                String strUnit = _unit.ToString();

                if (_unit == DistanceUnits.StatuteMiles || _unit == DistanceUnits.NauticalMiles)
                    strUnit = "Mi";
                else if (_unit == DistanceUnits.Centimeters)
                    strUnit = "Cm";
                else if (_unit == DistanceUnits.Feet)
                    strUnit = "Ft";
                else if (_unit == DistanceUnits.Inches)
                    strUnit = "In";
                else if (_unit == DistanceUnits.Kilometers)
                    strUnit = "Km";
                else if (_unit == DistanceUnits.Meters)
                    strUnit = "Me";

                return strUnit;
            }

            /// <summary>
            /// The fallback drops the last character to make a singular, so "Kilometers" becomes
            /// "Kilometer".
            /// </summary>
            public static String UnitToString(DistanceUnits _unit)
            {
                String strUnit = _unit.ToString();

                if (_unit == DistanceUnits.StatuteMiles || _unit == DistanceUnits.NauticalMiles)
                    strUnit = "Mile";
                else if (_unit == DistanceUnits.Inches)
                    strUnit = "Inch";
                else if (_unit == DistanceUnits.Feet)
                    strUnit = "Feet";
                else
                    strUnit = strUnit.Substring(0, strUnit.Length - 1);

                return strUnit;
            }
        }
    }
}
