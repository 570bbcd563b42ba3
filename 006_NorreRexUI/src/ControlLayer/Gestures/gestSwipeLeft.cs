/*
 * Recognizes a leftward swipe from the recorded points. The path must move left by at least a
 * fifth of the bounds width, and each point must lie inside a box whose width is reset from the
 * previous point's X.
 */
#region Using Directives

using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using NorreRex.UI.Helpers;

#endregion

namespace NorreRex.UI.ControlLayer.Gestures
{
    public class gestSwipeLeft : GestureBase
    {
        public gestSwipeLeft()
            : base(1500)
        {
        }

        protected override bool ValidateGesture()
        {
            if (m_lPoints == null || m_lPoints.Count < 2)
            {
                return false;
            }

            Point pFront = m_lPoints.First();
            Point pTail = m_lPoints.Last();
            // With a bounds width of 300, the first X must exceed the last X by at least 60.
            if (pFront.X - pTail.X < m_rectBounds.Width / 5)
            {
                return false;
            }

            // Rectangle is a value type, so resizing this copy leaves m_rectBounds unchanged.
            Rectangle trBounds = new Rectangle(m_rectBounds.X, m_rectBounds.Y, m_rectBounds.Width, m_rectBounds.Height);
            foreach (Point P in m_lPoints)
            {
                if (!trBounds.Contains(P))
                {
                    return false;
                }
                trBounds.Width = P.X + GuiUtility.ScaledInt(8);
            }

            return true;
        }
    }
}
