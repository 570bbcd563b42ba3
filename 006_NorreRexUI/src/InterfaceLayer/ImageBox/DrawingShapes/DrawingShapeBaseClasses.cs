/*
 * Defines editable polygon shapes for an image box. Each shape keeps its outline points, knob
 * points used as drag handles, a center and selection state. A caller hit-tests a mouse position
 * with SetSelectedKnob or IsCenterSelected, then drags with Rotate, Scale or Translate, and
 * finally calls Render, which colours the outline by the current selection. shpArrow replaces the
 * generic knobs with tail and head handles, and rebuilds its wings whenever an endpoint moves.
 */
using System;
using System.Drawing;
using NorreRex.UI.Helpers;

namespace NorreRex.UI.InterfaceLayer.ImageBox.DrawingShapes
{
    /// <summary>
    /// Rotation and scaling are done about m_ptCenter, which is kept in the same coordinates as the
    /// points.
    /// </summary>
    public class shpBase
    {
        /// <summary>
        /// -1 means no knob is selected. Any index outside the knob array is treated the same way.
        /// </summary>
        protected Int32 m_nSelectedKnobIndex = -1;
        protected Point[] m_aryKnobPoints;
        protected Point[] m_aryPoints;
        protected Boolean m_bVisible;
        protected Boolean m_bCenterSelected;
        protected Point m_ptCenter;

        public Point[] Points { get { return m_aryPoints; } set { m_aryPoints = value; } }
        public Boolean Visible { get { return m_bVisible; } set { m_bVisible = value; } }
        public Point Center
        {
            get
            {
                return m_ptCenter;
            }
            set
            {
                // Setting the center moves the whole shape by the difference rather than just
                // storing the new point.
                this.Translate(value.X - m_ptCenter.X, value.Y - m_ptCenter.Y);
            }
        }

        public shpBase(Point[] _aryPoints, Point _ptCenter)
        {
            m_aryPoints = _aryPoints;
            // The knobs share the points array itself, so moving the outline also moves the knobs.
            m_aryKnobPoints = m_aryPoints;
            m_ptCenter = _ptCenter;
            m_bVisible = false;
        }

        protected shpBase()
        {
            m_bVisible = false;
        }

        /// <summary>
        /// Rotates by the angle between the selected knob and the mouse, both measured from the
        /// center. For example, a knob at angle 0 and the mouse at 0.5 rad rotate the shape by 0.5
        /// rad.
        /// </summary>
        public virtual void Rotate(Point _ptMousePos)
        {
            if (this.m_nSelectedKnobIndex >= 0 && this.m_nSelectedKnobIndex < this.m_aryKnobPoints.Length)
            {
                _ptMousePos.Offset(this.m_ptCenter.X * -1, this.m_ptCenter.Y * -1);//offset our mouse pos by the negative center

                double nRotation = GetRotation(new Point(this.m_aryKnobPoints[this.m_nSelectedKnobIndex].X - this.m_ptCenter.X, this.m_aryKnobPoints[this.m_nSelectedKnobIndex].Y - this.m_ptCenter.Y));
                double nRotation2 = GetRotation(_ptMousePos);

                this.Rotate(nRotation2 - nRotation);
            }
        }

        public virtual void Rotate(Double _nRotationRad)
        {
            if (m_aryPoints != null)
            {
                for (Int32 i = 0; i < m_aryPoints.Length; i++)
                {
                    Rotate(ref m_aryPoints[i], _nRotationRad);
                }
            }
        }

        public virtual void Translate(Int32 _nX, Int32 _nY)
        {
            if (m_aryPoints != null)
            {
                for (int i = 0; i < m_aryPoints.Length; i++)
                {
                    this.m_aryPoints[i].Offset(_nX, _nY);
                }
                this.m_ptCenter.Offset(_nX, _nY);
            }
        }

        /// <summary>
        /// Converts the point to polar form around the center, adds the angle and converts back
        /// with rounding. For example, center (10,10), point (20,10) and π/2 give (10,20), which
        /// turns clockwise on screen because y grows downward.
        /// </summary>
        protected virtual void Rotate(ref Point _pt, Double _nRotationRad)
        {
            _pt.Offset(this.m_ptCenter.X * -1, this.m_ptCenter.Y * -1);//offset the point by the negative center

            Double nRotation = GetRotation(_pt);
            Double nDistance = Distance(Point.Empty, _pt);

            _pt.X = (Int32)Math.Round(nDistance * Math.Cos(_nRotationRad + nRotation), 0);
            _pt.Y = (Int32)Math.Round(nDistance * Math.Sin(_nRotationRad + nRotation), 0);

            _pt.Offset(this.m_ptCenter.X, this.m_ptCenter.Y);

        }

        /// <summary>
        /// Scales by the ratio of the mouse distance to the knob distance from the center. For
        /// example, a knob 50 away and the mouse 75 away give a factor of 1.5. A zero distance
        /// skips scaling to avoid dividing by zero.
        /// </summary>
        public virtual void Scale(Point _ptMousePos)
        {
            if (this.m_nSelectedKnobIndex >= 0 && this.m_nSelectedKnobIndex < this.m_aryKnobPoints.Length)
            {
                Double d1 = this.Distance(this.m_ptCenter, this.m_aryKnobPoints[this.m_nSelectedKnobIndex]);
                Double d2 = this.Distance(this.m_ptCenter, _ptMousePos);

                if (d1 > 0 && d2 > 0)
                    this.Scale(d2 / d1);
            }
        }

        /// <summary>
        /// Coordinates are truncated toward zero after multiplying, relative to the center.
        /// </summary>
        protected virtual void Scale(Double _nFactor)
        {
            for (int i = 0; i < m_aryPoints.Length; i++)
            {
                this.m_aryPoints[i].Offset(this.m_ptCenter.X * -1, this.m_ptCenter.Y * -1);
                this.m_aryPoints[i].X = (Int32)(this.m_aryPoints[i].X * _nFactor);
                this.m_aryPoints[i].Y = (Int32)(this.m_aryPoints[i].Y * _nFactor);
                this.m_aryPoints[i].Offset(this.m_ptCenter.X, this.m_ptCenter.Y);
            }

        }


        public virtual void Render(Graphics _gfx, Pen _pen)
        {
            this.Render(_gfx, _pen, true);
        }

        /// <summary>
        /// Cyan marks a selected center, lime a selected knob, and otherwise the caller's pen is
        /// used. A center selection takes precedence.
        /// </summary>
        public virtual void Render(Graphics _gfx, Pen _pen, Boolean _bRenderKnobs)
        {
            if (this.m_bVisible)
            {
                if (m_bCenterSelected)
                    _gfx.DrawPolygon(new Pen(Color.Cyan, _pen.Width), m_aryPoints);
                else if (this.m_nSelectedKnobIndex >= 0 && this.m_nSelectedKnobIndex < this.m_aryKnobPoints.Length)
                    _gfx.DrawPolygon(new Pen(Color.Lime, _pen.Width), m_aryPoints);
                else
                    _gfx.DrawPolygon(_pen, m_aryPoints);

                if (_bRenderKnobs)
                    this.RenderKnobs(_gfx, _pen);
            }
        }

        protected virtual void RenderKnobs(Graphics _gfx, Pen _pen)
        {
            foreach (Point ptKnob in this.m_aryKnobPoints)
            {
                // A 9-pixel black outline with an 8-pixel lime fill, both roughly centered on the
                // knob.
                _gfx.DrawRectangle(new Pen(Color.Black, 1f), new Rectangle(ptKnob.X - 4, ptKnob.Y - 4, 9, 9));
                _gfx.FillRectangle(new SolidBrush(Color.Lime), new Rectangle(ptKnob.X - 3, ptKnob.Y - 3, 8, 8));
            }
            this.RenderSelectedElipseAndCenter(_gfx, _pen);
        }

        protected virtual void RenderSelectedElipseAndCenter(Graphics _gfx, Pen _pen)
        {
            if (m_bCenterSelected)
            {
                // An 81-pixel ring (radius 40) highlights the selected center or knob, and a small
                // cyan dot always marks the center.
                _gfx.DrawEllipse(new Pen(Color.Cyan, 3), new Rectangle(m_ptCenter.X - 40, m_ptCenter.Y - 40, 81, 81));
            }
            else if (this.m_nSelectedKnobIndex >= 0 && this.m_nSelectedKnobIndex < this.m_aryKnobPoints.Length)
            {
                _gfx.DrawEllipse(new Pen(Color.Lime, 3), new Rectangle(m_aryKnobPoints[m_nSelectedKnobIndex].X - 40, m_aryKnobPoints[m_nSelectedKnobIndex].Y - 40, 81, 81));
            }
            _gfx.FillEllipse(new SolidBrush(Color.Cyan), new Rectangle(m_ptCenter.X - 2, m_ptCenter.Y - 2, 6, 6));
        }

        protected Double GetRotation(Point _pt)
        {
            return Math.Atan2(_pt.Y, _pt.X);
        }

        protected Double Distance(Point _pt1, Point _pt2)
        {
            return Math.Sqrt(Math.Pow(_pt2.X - _pt1.X, 2) + Math.Pow(_pt2.Y - _pt1.Y, 2));
        }

        /// <summary>
        /// Hit area is a 40 x 40 box around the center. As a side effect, the result is stored as
        /// the center-selected flag used by Render.
        /// </summary>
        public Boolean IsCenterSelected(Point _ptMousePos)
        {
            Int32 nWidth = 20;
            Rectangle rectKnob = new Rectangle(this.m_ptCenter.X - nWidth, this.m_ptCenter.Y - nWidth, nWidth * 2, nWidth * 2);
            if (rectKnob.Contains(_ptMousePos))
            {
                this.m_bCenterSelected = true;
                return true;
            }
            else
            {
                this.m_bCenterSelected = false;
                return false;
            }
        }

        /// <summary>
        /// Knobs are tested in index order, so the first overlapping knob wins. A miss clears the
        /// selection.
        /// </summary>
        public Boolean SetSelectedKnob(Point _ptMousePos)
        {
            Int32 nWidth = 20;
            for (int i = 0; i < m_aryKnobPoints.Length; i++)
            {
                Rectangle rectKnob = new Rectangle(this.m_aryKnobPoints[i].X - nWidth, this.m_aryKnobPoints[i].Y - nWidth, nWidth * 2, nWidth * 2);
                if (rectKnob.Contains(_ptMousePos))
                {
                    this.m_nSelectedKnobIndex = i;
                    return true;
                }
            }
            this.m_nSelectedKnobIndex = -1;
            return false;
        }

        public void ResetSelectedKnob()
        {
            this.m_nSelectedKnobIndex = -1;
            this.m_bCenterSelected = false;
        }


    }

    /// <summary>
    /// Uses six points: 0 is the tail, 1 the head, 2 and 4 the wing tips, and 3 and 5 the head
    /// again, so the polygon draws the shaft and both wings. It has two knobs, tail and head.
    /// </summary>
    public class shpArrow : shpBase
    {
        public shpArrow(Point _ptCenter, Int32 _nLength)
        {
            this.m_ptCenter = _ptCenter;
            this.m_aryPoints = new Point[6];
            this.m_aryKnobPoints = new Point[2];

            // The endpoints lie horizontally on either side of the center, with the tail on the
            // left. Integer halving means a length of 101 puts each end 50 away.
            this.m_aryPoints[0] = new Point(_ptCenter.X - _nLength / 2, _ptCenter.Y);
            this.m_aryPoints[1] = new Point(_ptCenter.X + _nLength / 2, _ptCenter.Y);

            this.SetWingsAndKnobs();
        }

        protected shpArrow()
        { }

        /// <summary>
        /// Works around the head: it takes the tail vector, sets the wing length to a quarter of
        /// the shaft, and places the wings at ±45° from the tail direction. For example, tail
        /// (-100,0) gives wings at (-17,-17) and (-17,17) after truncation.
        /// </summary>
        private void SetWingsAndKnobs()
        {
            Point[] points = new Point[6];
            Double nLength;
            Double nAngle;
            Double nRotation = 45 * (Math.PI / 180);
            Point origCenter = this.m_aryPoints[1];
            points[0] = m_aryPoints[0];
            points[1] = new Point(0, 0); ;

            points[0].X -= m_aryPoints[1].X;
            points[0].Y -= m_aryPoints[1].Y;

            nLength = this.Distance(points[1], points[0]) / 4;
            nAngle = Math.Atan2(points[0].Y, points[0].X);

            points[2].Y = (Int32)(Math.Sin(nAngle + nRotation) * nLength);
            points[2].X = (Int32)(Math.Cos(nAngle + nRotation) * nLength);
            points[4].Y = (Int32)(Math.Sin(nAngle + (nRotation * -1)) * nLength);
            points[4].X = (Int32)(Math.Cos(nAngle + (nRotation * -1)) * nLength);

            points[3] = points[1];
            points[5] = points[1];


            this.m_aryPoints = points;
            // The overridden Translate also shifts the stale knobs and recomputes the center, so
            // the knobs have to be reassigned afterwards.
            this.Translate(origCenter.X, origCenter.Y);
            this.m_aryKnobPoints[0] = this.m_aryPoints[0];
            this.m_aryKnobPoints[1] = this.m_aryPoints[1];
        }

        /// <summary>
        /// Dragging a knob moves that endpoint directly (0 tail, 1 head), rebuilds the wings and
        /// resets the center to the midpoint.
        /// </summary>
        public override void Scale(Point _ptMousePos)
        {

            if (this.m_nSelectedKnobIndex >= 0 && this.m_nSelectedKnobIndex < this.m_aryKnobPoints.Length)
            {
                this.m_aryPoints[this.m_nSelectedKnobIndex] = _ptMousePos;
                this.SetWingsAndKnobs();
                this.m_ptCenter = new Point((m_aryPoints[0].X + m_aryPoints[1].X) / 2, (m_aryPoints[0].Y + m_aryPoints[1].Y) / 2);
            }
        }

        /// <summary>
        /// The knob array is separate here, so it is shifted explicitly. The center is the integer
        /// midpoint, so tail (0,0) and head (101,0) give (50,0).
        /// </summary>
        public override void Translate(Int32 _nX, Int32 _nY)
        {
            if (m_aryPoints != null)
            {
                for (int i = 0; i < m_aryPoints.Length; i++)
                {
                    this.m_aryPoints[i].Offset(_nX, _nY);
                }

                for (int i = 0; i < m_aryKnobPoints.Length; i++)
                {
                    this.m_aryKnobPoints[i].Offset(_nX, _nY);
                }

                this.m_ptCenter = new Point((m_aryPoints[0].X + m_aryPoints[1].X) / 2, (m_aryPoints[0].Y + m_aryPoints[1].Y) / 2);
            }
        }

        /// <summary>
        /// Rotation by mouse is disabled for arrows.
        /// </summary>
        public override void Rotate(Point _ptMousePos)
        { }
    }
}
