using System;
using System.Drawing;

namespace NorreRex.UI.InterfaceLayer.ImageBox.DrawingShapes
{
    /// <summary> class shpLine - drawn line </summary>
    public class shpLine : shpBase
    {
        /// <summary> class constructor </summary>
        public shpLine(Point _ptCenter, Int32 _nLength)
        {
            // save points
            m_ptCenter = _ptCenter;
            // The end points lie on a horizontal line through the center. An odd length loses one
            // pixel: a length of 5 spans X-2 to X+2.
            m_aryPoints = new Point[2];
            m_aryPoints[0] = new Point(_ptCenter.X - _nLength / 2, _ptCenter.Y);
            m_aryPoints[1] = new Point(_ptCenter.X + _nLength / 2, _ptCenter.Y);

            // set knobs
            m_aryKnobPoints = m_aryPoints;
        }

        /// <summary> protected default class constructor </summary>
        protected shpLine()
        {
        }

        /// <summary> function used to rotate the line - should do nothing </summary>
        public override void Rotate(Point _ptMousePos)
        {
        }

        /// <summary> function used to scale the line </summary>
        public override void Scale(Point _ptMousePos)
        {
            // move only selected point
            if (m_nSelectedKnobIndex >= 0 && m_nSelectedKnobIndex < m_aryKnobPoints.Length)
            {
                // update point and knob position
                m_aryKnobPoints[m_nSelectedKnobIndex] = _ptMousePos;
                // Both arrays are set so the end point follows the mouse even when the two fields
                // are separate arrays. The center becomes the midpoint of the two ends.
                m_aryPoints[m_nSelectedKnobIndex] = _ptMousePos;

                // update new center
                m_ptCenter = new Point((m_aryPoints[0].X + m_aryPoints[1].X) / 2, (m_aryPoints[0].Y + m_aryPoints[1].Y) / 2);
            }
        }


    }
}
