/*
 * Lets the user draw freehand strokes over an image edit view and later burns them into a bitmap.
 * Each touch-down starts a new Path in m_paths, each move extends it with quadratic curves, and
 * OnDraw repaints every stored path with one shared Paint. Points stay in view coordinates. Commit
 * maps them into bitmap coordinates with the inverse of the view's ImageMatrix, draws them and
 * empties the list, while Cancel empties the list without drawing.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Graphics;
using NorreRex.UI.Helpers;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Color = Android.Graphics.Color;

namespace NorreRex.UI.InterfaceLayer.ImageEditView
{
    public class imDraw : AbstractImageManipulator
    {
        //Current image part stuff.
        protected Android.Graphics.Point m_LastPoint;
        protected Android.Graphics.Point m_CurrentPoint;
        /// <summary>
        /// Attribute indicating whether field has drawing responses
        /// </summary>
        public bool HasDrawing { get { return this.m_paths.Count > 0; } }

        /// <summary>
        /// Color that the pen is drawing with.
        /// </summary>
        public Color DrawColor {
            get{return this.m_paint.Color;}
            set{this.m_paint.Color = value;}
        }

        /// <summary>
        /// The setter converts the given value with GuiUtility.ScaledFloat against the view's
        /// context, so the getter returns the converted paint width rather than the number last
        /// assigned.
        /// </summary>
        public float Stroke { 
            get{return this.m_paint.StrokeWidth;}
            set{this.m_paint.StrokeWidth = GuiUtility.ScaledFloat(value, this.m_view.Context);}
        }

        float mX, mY;
        /// <summary>
        /// The minimum movement, in view pixels on either axis, that a move event needs before it
        /// extends the current stroke.
        /// </summary>
        const float TOUCH_TOLERANCE = 4;
        Path m_currentPath;
        List<Path> m_paths;
        protected Paint m_paint = new Paint();

        protected RectF m_DrawingRect;
        protected ImageEditView m_IV;

        public imDraw(ImageEditView _view)
            : base(_view)
        {
            // m_view must be set before Stroke is assigned below, because the Stroke setter reads
            // m_view.Context.
            this.m_view = _view;
            this.m_paint.Color = _view.DrawColor;
            this.m_paint.AntiAlias = true;
            this.m_paint.Dither = true;
            this.m_paint.SetStyle(Paint.Style.Stroke);
            this.m_paint.StrokeJoin = Paint.Join.Round;
            this.m_paint.StrokeCap = Paint.Cap.Round;
            this.Stroke = _view.Stroke;
            this.m_IV = _view as ImageEditView;
            this.m_paths = new List<Path>();
        }

        /// <summary>
        /// Public access to Attribute assigning INameDescriptionObject.Name
        /// </summary>
        public override string Name
        {
            get { return "Draw"; }
        }

        public override void Commit(ref Bitmap _bmp)
        {
            using (Canvas c = new Canvas(_bmp))
            {
                // ImageMatrix maps bitmap pixels to the screen, so its inverse maps the
                // touch-space paths back onto bitmap pixels.
                Matrix m = new Matrix();
                m_IV.ImageMatrix.Invert(m);

                float[] arrMatrixValues = new float[10];
                m.GetValues(arrMatrixValues);
                
                // The stroke width is scaled by the inverse X scale so a stroke keeps its
                // on-screen thickness in bitmap pixels. With the image shown at 2x, the inverse
                // scale is 0.5 and an 8 px stroke is drawn 4 px wide.
                this.m_paint.StrokeWidth = this.m_paint.StrokeWidth * arrMatrixValues[Matrix.MscaleX];//Update for scalefactor

                foreach(Path p in this.m_paths)
                {
                    // Transform rewrites the path in place, and the list is cleared right after
                    // drawing.
                    p.Transform(m);
                    c.DrawPath(p, this.m_paint);
                }

                // After clearing, OnDraw shows nothing until the next touch-down, and HasDrawing
                // becomes false.
                this.m_paths.Clear();
            }
        }

        public override void Cancel()
        {
            this.m_paths.Clear();
        }
        private void TouchStart(float x, float y)
        {
            //Create a new Path
            this.m_currentPath = new Path();
            this.m_paths.Add(this.m_currentPath);

            m_currentPath.MoveTo(x, y);
            mX = x;
            mY = y;
        }

        
        /// <summary>
        /// Reads the image matrix values of the image editview; the point is left unchanged.
        /// </summary>
        /// <param name="_x"></param>
        /// <param name="_y"></param>
        /// <param name="_newX"></param>
        /// <param name="_newY"></param>
        private void ScalePoint(float _x, float _y, ref float _newX, ref float _newY)
        {
            float[] arrMatrixValues = new float[10];
            m_IV.ImageMatrix.GetValues(arrMatrixValues);
        }

        private void TouchMove(float x, float y)
        {
            float dx = Math.Abs(x - mX);
            float dy = Math.Abs(y - mY);
            // Small jitter is ignored. From (10,10), a move to (12,13) adds nothing, while a move
            // to (15,10) passes the 4 px test on X.
            if (dx >= TOUCH_TOLERANCE || dy >= TOUCH_TOLERANCE)
            {
                // The last accepted point becomes the control point and the midpoint becomes the
                // end, so segments join smoothly. For a move from (10,10) to (15,10), the curve
                // ends at (12.5,10).
                m_currentPath.QuadTo(mX, mY, (x + mX) / 2, (y + mY) / 2);
                mX = x;
                mY = y;
            }            
        }

        private void TouchUp()
        {
            // The curves stop at midpoints, so a final straight line finishes the stroke at the
            // last accepted point.
            m_currentPath.LineTo(mX, mY);
        }

        /// <summary>
        /// Override which can respond to touch
        /// </summary>
        /// <param name="v"></param>
        /// <param name="e"></param>
        public override bool OnTouch(View _view, MotionEvent e)
        {
            float x = e.GetX();
            float y = e.GetY();

            // ScalePoint leaves x and y unchanged, so paths are stored in view coordinates and
            // only Commit maps them to the bitmap.
            ScalePoint(x, y, ref x, ref y);

            switch (e.Action)
            {
                case MotionEventActions.Down:
                    //When we are not drawing start doing so and ready for the event                                        
                    TouchStart(x, y);
                    _view.Invalidate();
                    break;
                case MotionEventActions.Move:
                    TouchMove(x, y);
                    
                    _view.Invalidate();
                    break;
                case MotionEventActions.Up:
                    TouchUp();
                    _view.Invalidate();
                    break;
            }
            // Returning true consumes every event, including actions the switch ignores, so the
            // view keeps receiving the Move and Up events of the gesture.
            return true;
        }
        public override void OnDraw(Canvas canvas)
        {
            foreach(Path p in this.m_paths)
            {
                canvas.DrawPath(p, this.m_paint);
            }
        }

        protected override void Dispose(bool _disposing)
        {
            if (this.m_paint != null)
            {
                this.m_paint.Dispose();
                this.m_paint = null;
            }

            // Setting each field to null after disposal makes a second Dispose call skip it.
            if (this.m_currentPath != null)
            {
                this.m_currentPath.Dispose();
                this.m_currentPath = null;
            }

            base.Dispose(true);
        }
    }
}
