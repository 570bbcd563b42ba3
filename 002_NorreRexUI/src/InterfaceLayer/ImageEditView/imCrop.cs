/*
 * A crop tool for ImageEditView. It keeps a crop rectangle in view coordinates, greys out
 * everything outside it and shows a knob at its bottom-right corner. A touch that starts on the
 * knob resizes the rectangle, and one inside it moves the rectangle. Any other touch only resets
 * the mode, which also picks the border colour. Commit maps the rectangle back into bitmap pixels
 * through the inverse of the view's ImageMatrix and swaps in the cropped bitmap.
 */
using System;

using Android.Graphics;
using Android.Views;

using NorreRex.UI.Helpers;

namespace NorreRex.UI.InterfaceLayer.ImageEditView
{
    public class imCrop: AbstractImageManipulator
    {
        protected RectF m_cropRect;
        protected Android.Graphics.Path m_fadeOutPath;
        protected Paint m_fadeOutPaint;
        protected Paint m_knobPaint;
        protected Paint m_borderPaint;
        protected RectF m_knobRect;

        protected Point m_ptPrevious;

        protected enum Mode
        {
            Default,
            Moving,
            Resizing
        }

        protected Mode m_mode;

        public imCrop(ImageEditView _view): base(_view)
        {
            // The rect starts at (30,30)-(200,200) and the knob at 100x100, each value passed
            // through GuiUtility.ScaledFloat.
            m_cropRect = new RectF(GuiUtility.ScaledFloat(30, _view.Context), GuiUtility.ScaledFloat(30, _view.Context), GuiUtility.ScaledFloat(200, _view.Context), GuiUtility.ScaledFloat(200, _view.Context));
            m_knobRect = new RectF(0, 0, GuiUtility.ScaledFloat(100, _view.Context), GuiUtility.ScaledFloat(100, _view.Context));
            OffsetKnobRect();

            m_fadeOutPath = new Android.Graphics.Path();
            // With an inverse fill type, filling the rect paints everything outside it, which
            // shades the area beyond the crop. Alpha 150 of 255 leaves the image visible beneath.
            m_fadeOutPath.ToggleInverseFillType();
            m_fadeOutPaint = new Paint();
            m_fadeOutPaint.Color = Color.Gray;
            m_fadeOutPaint.Alpha = 150;

            m_knobPaint = new Paint();
            m_knobPaint.StrokeWidth = GuiUtility.ScaledFloat(20, _view.Context);
            m_knobPaint.Color = Color.Red;

            m_borderPaint = new Paint();
            m_borderPaint.StrokeWidth = GuiUtility.ScaledFloat(5, _view.Context);
            m_borderPaint.Color = Color.LimeGreen;
            m_borderPaint.SetStyle(Paint.Style.Stroke);

            SetMode(Mode.Default);
        }

        public override string Name
        {
            get
            {
                return "Crop";
            }
        }

        public override bool OnTouch(View v, MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down:
                {
                    m_ptPrevious = new Point((int)e.GetX(), (int)e.GetY());
                    // The knob is re-centred before the hit test and checked before the crop rect.
                    // A touch where the two overlap near the corner therefore resizes rather than
                    // moves.
                    OffsetKnobRect();
                    if (m_knobRect.Contains((int)e.GetX(), (int)e.GetY()))
                    {
                        SetMode(Mode.Resizing);
                    }
                    else if (m_cropRect.Contains((int)e.GetX(), (int)e.GetY()))
                    {
                        SetMode(Mode.Moving);
                    }
                    else
                    {
                        SetMode(Mode.Default);
                    }
                    m_view.Invalidate();
                    break;
                }
                case MotionEventActions.Up:
                {
                    m_ptPrevious = null;
                    SetMode(Mode.Default);
                    m_view.Invalidate();
                    break;
                }
                case MotionEventActions.Move:
                {
                    if (m_mode == Mode.Moving)
                    {
                        if (m_ptPrevious != null)
                        {
                            // Shifts by the finger's change since the last event. Going from
                            // (100,100) to (112,95) moves the rect 12 right and 5 up.
                            m_cropRect.Offset((int)e.GetX() - m_ptPrevious.X, (int)e.GetY() - m_ptPrevious.Y);
                        }
                    }
                    else if (m_mode == Mode.Resizing)
                    {
                        // The bottom-right corner follows the finger while the top-left stays put,
                        // and the knob is re-centred on the new corner.
                        m_cropRect.Right = e.GetX();
                        m_cropRect.Bottom = e.GetY();
                        OffsetKnobRect();
                    }
                    m_ptPrevious = new Point((int)e.GetX(), (int)e.GetY());
                    m_view.Invalidate();
                    break;
                }
            }
            // Always reports the event as handled.
            return true;
        }

        protected void SetMode(Mode _mode)
        {
            m_mode = _mode;
            switch (m_mode)
            {
                case Mode.Default:
                {
                    m_borderPaint.Color = Color.LimeGreen;
                    break;
                }
                case Mode.Moving:
                {
                    m_borderPaint.Color = Color.Cyan;
                    break;
                }
                case Mode.Resizing:
                {
                    m_borderPaint.Color = Color.Red;
                    break;
                }
            }
        }

        protected void OffsetKnobRect()
        {
            // Centres the knob on the bottom-right corner. A corner at (200,200) with a 100x100
            // knob puts it at (150,150)-(250,250).
            m_knobRect.OffsetTo(m_cropRect.Right - m_knobRect.Width() / 2, m_cropRect.Bottom - m_knobRect.Height() / 2);
        }

        public override void OnDraw(Canvas _canvas)
        {
            m_fadeOutPath.Reset();
            m_fadeOutPath.AddRect(m_cropRect, Android.Graphics.Path.Direction.Cw);
            _canvas.DrawPath(m_fadeOutPath, m_fadeOutPaint);

            _canvas.DrawRect(m_cropRect, m_borderPaint);

            // Stroke width 20 turns this point into a visible dot at the corner.
            _canvas.DrawPoint(m_cropRect.Right, m_cropRect.Bottom, m_knobPaint);
            if (m_mode == Mode.Resizing)
            {
                _canvas.DrawOval(m_knobRect, m_borderPaint);
            }
        }

        public override void Commit(ref Bitmap _bmp)
        {
            // The copy leaves the on-screen rect unchanged while r is mapped into bitmap pixels.
            // Under an ImageMatrix scale of 2 with no translation, (100,100)-(300,300) becomes
            // (50,50)-(150,150).
            Android.Graphics.RectF r = new RectF(m_cropRect);
            Android.Graphics.RectF bmpRect = new RectF(0, 0, _bmp.Width, _bmp.Height);
            Android.Graphics.Matrix inverted = new Matrix();
            ((ImageEditView)m_view).ImageMatrix.Invert(inverted);
            inverted.MapRect(r);

            // Intersect clips r to the bitmap. It returns false when the two don't overlap, and
            // then _bmp is left as it is.
            if (r.Intersect(bmpRect))
            {
                Bitmap tmpBmp = null;
                // The old bitmap is disposed once the cropped copy exists, and the caller's
                // reference is replaced through ref.
                using (_bmp)
                {
                    tmpBmp = Bitmap.CreateBitmap(_bmp, (int)r.Left, (int)r.Top, (int)r.Width(), (int)r.Height());
                }
                _bmp = tmpBmp;
            }
        }

        /// <summary>
        /// Nothing changes before Commit, so there is nothing to undo.
        /// </summary>
        public override void Cancel()
        {
        }

        protected override void Dispose(bool _disposing)
        {
            // The flag ensures the paints and path are released only once.
            if (m_bDisposed == false)
            {
                m_bDisposed = true;

                this.m_fadeOutPath.Dispose();
                this.m_fadeOutPaint.Dispose();
                this.m_knobPaint.Dispose();
                this.m_borderPaint.Dispose();
            }
        }
    }
}
