/*
 * A pan and pinch-zoom tool for ImageEditView that changes only the view's ImageMatrix, never the
 * pixels. One finger translates the image by its movement between events. Two or more fingers
 * scale it about their midpoint by the ratio of successive finger distances, kept between MIN_ZOOM
 * and MAX_ZOOM. Once a pinch starts, panning stays off until an Up event with at most one pointer
 * clears m_bPinching.
 */
using System;

using Android.Graphics;
using Android.Views;

namespace NorreRex.UI.InterfaceLayer.ImageEditView
{
    public class imMove: AbstractImageManipulator
    {
        protected bool m_bPinching = false;
        /// <summary>
        /// -1 means no baseline distance has been taken yet.
        /// </summary>
        protected float m_oldPinchDistance = -1;

        protected Point m_ptPrevious;
        protected Point m_ptMid;
        protected const float MAX_ZOOM = 8f;
        protected const float MIN_ZOOM = .1f;

        public imMove(ImageEditView _view) : base(_view)
        {

        }

        public override bool OnTouch(View v, MotionEvent e)
        {
            switch (e.Action)
            {
				case MotionEventActions.Down:
                {
                    if (e.PointerCount == 1)
                    {
                        m_ptPrevious = new Point((int)e.GetX(), (int)e.GetY());
                    }
                    break;
                }

                case MotionEventActions.Up:
                {
                    if (e.PointerCount <= 2)
                    {
                        m_oldPinchDistance = -1;
                        m_ptMid = null;
                    }

                    if (e.PointerCount <= 1)
                    {
                        m_bPinching = false;                            

                        m_ptPrevious = null;
                    }
                    break;
                }

                case MotionEventActions.Move:
                {


                    // Zoom
                    if (e.PointerCount > 1)
                    {
                        // only pinch is enough distance
                        if (m_oldPinchDistance == -1)
                        {
                            // The first move with several pointers only records the baseline;
                            // scaling starts on the next move.
                            m_oldPinchDistance = ((ImageEditView)m_view).GetDistance(e);
                        }
                        else
                        {
                            m_bPinching = true;
                            float newPinchDistance = ((ImageEditView)m_view).GetDistance(e);

                            // Finger distances of 10 pixels or less are ignored.
                            if (newPinchDistance > 10)
                            {

                                // Example: baseline 100 and new distance 120 give scale 1.2. At
                                // current zoom 7 that would be 8.4, above MAX_ZOOM, so nothing is
                                // applied and the baseline stays 100.
                                float scale = newPinchDistance / m_oldPinchDistance;
                                float newZoom = ((ImageEditView)m_view).Zoom * scale;
                                if (newZoom >= MIN_ZOOM && newZoom <= MAX_ZOOM)
                                {
                                    //scale
                                    m_ptMid = ((ImageEditView)m_view).GetMidPoint(e);
                                    ((ImageEditView)m_view).ImageMatrix.PostScale(scale, scale, m_ptMid.X, m_ptMid.Y);

                                    // The baseline advances only when a scale is applied, so each
                                    // step is relative to the last applied distance.
                                    m_oldPinchDistance = newPinchDistance;
                                    m_view.Invalidate();
                                }
                            }
                       
                        }
                    }
                    else if (e.PointerCount == 1 && m_ptPrevious != null && m_bPinching == false)
                    {

                        // move
                        int dx = (int)e.GetX() - m_ptPrevious.X;
                        // Example: previous point (100,100) and current (110,95) translate the
                        // view by (10,-5).
                        int dy = (int)e.GetY() - m_ptPrevious.Y;
                        
                        ((ImageEditView)m_view).ImageMatrix.PostTranslate(dx, dy);
                        m_view.Invalidate();
                        m_ptPrevious = new Point((int)e.GetX(), (int)e.GetY());
                    }
                    break;
                }
            }
            return true;
        }

        public override void OnDraw(Canvas _canvas)
        {
        }

        public override string Name
        {
            get
            {
                return "Move";
            }
        }

        /// <summary>
        /// Pan and zoom live only in the view transform, so there is nothing to write into the
        /// bitmap and nothing to undo.
        /// </summary>
        public override void Commit(ref Bitmap _bmp)
        {
        }

        public override void Cancel()
        {
        }

        protected override void Dispose(bool _disposing)
        {
            if (m_bDisposed == false)
            {
                m_bDisposed = true;
            }
        }
    }
}
