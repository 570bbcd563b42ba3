using System;
using System.Drawing;

namespace NorreRex.UI.InterfaceLayer.ImageBox.DrawingShapes
{
    /// <summary> class shpElips - drawn elipse </summary>
    public class shpElipse : shpBase
    {
        /// <summary> 
        /// rectangle inside which the elips is drawn
        /// relationship between ptCenter, rectElipse and radius a and b of the elipse (semimajor and semiminor axes of the elipse):
        /// a = rectElipse.Width / 2
        /// b = rectElipse.Height / 2
        /// x point of rectElipse = ptCenter.x - rectElipse.Width / 2  
        /// y point of rectElipse = ptCenter.y - rectElipse.Height / 2
        /// </summary>
        protected Rectangle m_rectElipse;

        /// <summary> class constructor </summary>
        public shpElipse(Point _ptCenter, Rectangle _rectElipse)
        {
            // save points
            m_ptCenter = _ptCenter;
            // Center and rectangle are stored as given, and nothing here checks that the center
            // lies in the middle of the rectangle.
            m_rectElipse = _rectElipse;

            // set knobs
            SetKnobs();
        }

        /// <summary> protected default class constructor </summary>
        protected shpElipse()
        {
        }

        /// <summary> function used to set 4 knobs on points on the ellipses 90degrees from each other</summary>
        protected void SetKnobs()
        {
            // The knob array is made once and then refilled in place on later calls.
            if (m_aryKnobPoints == null)
            {
                // Knob order is top, right, bottom, left, and the selected knob index refers to
                // this order. For a rectangle at (10,20) sized 40x30 the knobs are (30,20),
                // (50,35), (30,50) and (10,35).
                m_aryKnobPoints = new Point[4];
            }

            // Top
            m_aryKnobPoints[0] = new Point(m_rectElipse.X + m_rectElipse.Width / 2, m_rectElipse.Y);

            // Right
            m_aryKnobPoints[1] = new Point(m_rectElipse.X + m_rectElipse.Width, m_rectElipse.Y + m_rectElipse.Height / 2);

            // Bottom
            m_aryKnobPoints[2] = new Point(m_rectElipse.X + m_rectElipse.Width / 2, m_rectElipse.Y + m_rectElipse.Height);

            // Left
            m_aryKnobPoints[3] = new Point(m_rectElipse.X, m_rectElipse.Y + m_rectElipse.Height / 2);
        }

        /// <summary> render function draws the elipse and its knobs </summary>
        public override void Render(Graphics _gfx, Pen _pen, bool _bRenderKnobs)
        {
            if (m_bVisible)
            {

                // A selected center takes priority over a selected knob when picking the outline
                // color.
                if (m_bCenterSelected)
                {
                    _gfx.DrawEllipse(new Pen(Color.Cyan, _pen.Width), m_rectElipse);
                }
                else
                {
                    // Only an index inside the knob array counts as a selected knob. Negative or
                    // larger values mean no knob is selected.
                    if (m_nSelectedKnobIndex >= 0 && m_nSelectedKnobIndex < m_aryKnobPoints.Length)
                    {
                        _gfx.DrawEllipse(new Pen(Color.Lime, _pen.Width), m_rectElipse);
                    }
                    else
                    {
                        _gfx.DrawEllipse(_pen, m_rectElipse);
                    }
                }
                if (_bRenderKnobs)
                {
                    RenderKnobs(_gfx, _pen);
                }
            }
        }

        /// <summary> function used to translate the elipse drawing object </summary>
        public override void Translate(Int32 _nX, Int32 _nY)
        {
            // translate center
            m_ptCenter.Offset(_nX, _nY);
            // translate rectangle inside which the elipse is drawn
            m_rectElipse.X += _nX;
            // Center, rectangle and knobs must all move by the same offset so they stay in step.
            m_rectElipse.Y += _nY;
            // translate knobs
            for (int i = 0; i < m_aryKnobPoints.Length; i++)
            {
                m_aryKnobPoints[i].Offset(_nX, _nY);
            }
        }

    }


}
