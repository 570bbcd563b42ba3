/*
 * Detects a press-and-hold. A mouse-down starts a 500 ms timer, and leaving the bounds, releasing
 * the button or any click stops it. If the timer fires first, the gesture check is queued on the
 * owner control's thread. The check passes only while the mouse is still down and every recorded
 * point lies inside the bounds; the bounds, point list and down flag come from GestureBase.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;
using NorreRex.UI.Helpers;

#endregion

namespace NorreRex.UI.ControlLayer.Gestures
{
    public class gestPress : GestureBase
    {
        private Control m_ctrlThreadOwner;
        /// <summary>
        /// Acts as a one-shot timer, because the Tick handler disables it. A tick means the pointer
        /// stayed down for the whole interval without being cancelled.
        /// </summary>
        private Timer m_tmrHold;

        public gestPress(Control _ctrlThreadOwner)
            : base(10000)
        {
            m_ctrlThreadOwner = _ctrlThreadOwner;
            m_tmrHold = new Timer();
            m_tmrHold.Interval = 500;
            m_tmrHold.Tick += new EventHandler(m_tmrHold_Tick);

        }

        public override void MouseDown(object sender, MouseEventArgs e)
        {
            base.MouseDown(sender, e);
            // Disabling before enabling restarts the countdown, so a second press gets the full
            // 500 ms rather than what was left of the first.
            m_tmrHold.Enabled = false;
            m_tmrHold.Enabled = true;
        }

        public override void MouseMove(object sender, MouseEventArgs e)
        {
            base.MouseMove(sender, e);
            if (!m_rectBounds.Contains(new Point(e.X, e.Y)))
            {
                m_tmrHold.Enabled = false;
            }
        }

        public override void MouseUp(object sender, MouseEventArgs e)
        {
            base.MouseUp(sender, e);
            m_tmrHold.Enabled = false;
        }

        public override void Click(object sender, System.EventArgs e)
        {
            base.Click(sender, e);
            m_tmrHold.Enabled = false;
        }

        public override void ButtonClick(object sender, Resco.Controls.AdvancedList.CellEventArgs e)
        {
            base.ButtonClick(sender, e);
            m_tmrHold.Enabled = false;
        }

        public override void CellClick(object sender, Resco.Controls.AdvancedList.CellEventArgs e)
        {
            base.CellClick(sender, e);
            m_tmrHold.Enabled = false;
        }

        private void m_tmrHold_Tick(object sender, System.EventArgs e)
        {
            // The timer is stopped first so the check runs once per press, and BeginInvoke is
            // skipped once the owner control has been disposed.
            m_tmrHold.Enabled = false;
            if (!m_ctrlThreadOwner.IsDisposed)
            {
                m_ctrlThreadOwner.BeginInvoke(new NorreRex.UI.Helpers.GuiUtility.InvokeDelegate(CheckGesture));
            }
        }

        protected override bool ValidateGesture()
        {
            if (!m_bMouseDown)
            {
                return false;
            }

            if (m_lPoints == null || m_lPoints.Count < 1)
            {
                return false;
            }

            // One point outside the bounds fails the press, for example a drag that left the area
            // and came back.
            foreach (Point P in m_lPoints)
            {
                if (!m_rectBounds.Contains(P))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
