using System;
using System.Drawing;

namespace NorreRex.UI.InterfaceLayer.ImageBox.DrawingShapes
{
    /// <summary> class shpCircle </summary>
    public class shpCircle : shpElipse
    {
        public Int32 Radius
        {
            // Odd widths round down, so a width of 5 gives a radius of 2.
            get { return m_rectElipse.Width / 2; }
            set { m_rectElipse = new Rectangle(m_ptCenter.X - value, m_ptCenter.Y - value, value * 2, value * 2); }
        }

        /// <summary> class constructor </summary>
        public shpCircle(Point _ptCenter, Int32 _nDiameter)
        {
            // save points
            m_ptCenter = _ptCenter;
            // An odd diameter puts the center off the middle. A diameter of 5 at (10,10) gives a
            // rectangle from 8 to 13.
            m_rectElipse = new Rectangle(_ptCenter.X - _nDiameter/2, _ptCenter.Y - _nDiameter/2, _nDiameter, _nDiameter);

            // set knobs
            SetKnobs();
        }

        /// <summary> protected default class constructor </summary>
        protected shpCircle()
        {
        }

        /// <summary> function used to scale elipse </summary>
        protected override void Scale(double _nFactor)
        {
            // resize Rectangle m_rectElipse and set elipse's new center point
            m_rectElipse.Width = (Int32)(m_rectElipse.Width * _nFactor);
            // The cast truncates, so a width of 5 scaled by 0.5 becomes 2.
            m_rectElipse.Height = (Int32)(m_rectElipse.Height * _nFactor);
            // The position is rebuilt from the center so scaling keeps the center fixed.
            m_rectElipse.X = m_ptCenter.X - m_rectElipse.Width / 2;
            m_rectElipse.Y = m_ptCenter.Y - m_rectElipse.Height / 2;

            // set new knobs
            SetKnobs();
        }
    }
}
