using System;
using System.Drawing;

namespace NorreRex.UI.InterfaceLayer.ImageBox.DrawingShapes
{
    /// <summary> class shpSquare - drawn Square</summary>
    public class shpSquare : shpBase
    {
        /// <summary> class constructor </summary>
        public shpSquare(Point _ptCenter, Int32 _nWidth)
        {
            // save points
            m_ptCenter = _ptCenter;
            // The corners run top-left, top-right, bottom-right, bottom-left, and the knobs share
            // this array.
            m_aryPoints = new Point[4];
            // An odd width truncates, so a width of 5 gives a side of 4.
            m_aryPoints[0] = new Point(_ptCenter.X - _nWidth / 2, _ptCenter.Y - _nWidth / 2);
            m_aryPoints[1] = new Point(_ptCenter.X + _nWidth / 2, _ptCenter.Y - _nWidth / 2);
            m_aryPoints[2] = new Point(_ptCenter.X + _nWidth / 2, _ptCenter.Y + _nWidth / 2);
            m_aryPoints[3] = new Point(_ptCenter.X - _nWidth / 2, _ptCenter.Y + _nWidth / 2);

            // set knobs
            m_aryKnobPoints = m_aryPoints;
        }

        /// <summary> protected default class constructor </summary>
        protected shpSquare()
        {
        }

    }
}
