/*
 * A black drawing surface that records finger strokes in white as a signature. Down starts a path,
 * Move adds smoothed curve pieces, and Up commits the path onto an offscreen bitmap. OnDraw paints
 * the committed bitmap first and the stroke still in progress on top of it.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace NorreRex.UI.InterfaceLayer
{
    public class BiomeSignatureCapture : View
    {
        protected Point m_LastPoint;
        protected Point m_CurrentPoint;

        private float mX, mY;
        /// <summary>
        /// Minimum movement in pixels along either axis before a move adds to the path.
        /// </summary>
        private const float TOUCH_TOLERANCE = 4;

        private Path mPath;
        private Paint mBitmapPaint;
        protected Bitmap m_Bitmap;
        protected Canvas m_Canvas;
        protected Paint m_Paint = new Paint();

        private List<Path> _graphics = new List<Path>();

        public BiomeSignatureCapture(Context _context) : base(_context)
        {
            SetBackgroundColor(Color.Black);

            m_Paint.Color = Android.Graphics.Color.White;
            m_Paint.Dither = true;
            m_Paint.SetStyle(Paint.Style.Stroke);
            m_Paint.StrokeJoin = Paint.Join.Round;
            m_Paint.StrokeCap = Paint.Cap.Round;
            m_Paint.StrokeWidth = 3;
            mPath = new Path();
            // The bitmap is drawn with the same Paint object as the strokes.
            mBitmapPaint = m_Paint;
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);

            // A new bitmap is made on every size change, so strokes committed before a resize are
            // lost.
            m_Bitmap = Bitmap.CreateBitmap(w, h, Bitmap.Config.Argb8888);
            m_Canvas = new Canvas(m_Bitmap);
        }

        void touch_start(float x, float y)
        {
            mPath.Reset();
            mPath.MoveTo(x, y);
            mX = x;
            mY = y;
        }

        /// <summary>
        /// Each step curves through the last accepted point to the midpoint of the old and new
        /// points. From (10,10), a move to (12,13) is ignored because both gaps are under 4, while
        /// a move to (15,10) curves to (12.5,10).
        /// </summary>
        void touch_move(float x, float y)
        {
            float dx = System.Math.Abs(x - mX);
            float dy = System.Math.Abs(y - mY);
            if (dx >= TOUCH_TOLERANCE || dy >= TOUCH_TOLERANCE)
            {
                mPath.QuadTo(mX, mY, (x + mX) / 2, (y + mY) / 2);
                mX = x;
                mY = y;
            }
        }

        void touch_up()
        {
            // Closes the path at the last accepted point before it is copied onto the bitmap.
            mPath.LineTo(mX, mY);
            // commit the path to our offscreen
            m_Canvas.DrawPath(mPath, m_Paint);
            // kill this so we don't double draw
            mPath.Reset();
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            float x = e.GetX();
            float y = e.GetY();

            switch (e.Action)
            {
                case MotionEventActions.Down:
                    touch_start(x, y);
                    Invalidate();
                    break;

                case MotionEventActions.Move:
                    touch_move(x, y);
                    Invalidate();
                    break;

                case MotionEventActions.Up:
                    touch_up();
                    Invalidate();
                    break;
            }

            // Returning true claims the gesture, so later Move and Up events keep coming to this
            // view.
            return true;
        }

        protected override void OnDraw(Canvas canvas)
        {
            canvas.DrawColor(Color.Black);

            canvas.DrawBitmap(m_Bitmap, 0, 0, mBitmapPaint);
            canvas.DrawPath(mPath, m_Paint);
        }
    }
}
