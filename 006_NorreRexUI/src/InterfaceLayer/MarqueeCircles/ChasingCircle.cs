using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NorreRex.UI.InterfaceLayer.MarqueeCircles
{
    /// <summary>
    /// A busy marker: a ring of dots in which a bright dot runs round, with a fading tail behind
    /// it. It is hidden until startAnimation and hidden again by endAnimation.
    /// </summary>
    public class ChasingCircle : UserControl
    {
        private const int DOT_COUNT = 12;
        private const int TAIL_LENGTH = 4;

        private readonly Timer m_timer = new Timer();
        private int m_leadDot;

        public ChasingCircle()
        {
            this.Hide();
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            m_timer.Interval = 80;
            m_timer.Tick += timerTick;
        }

        public void startAnimation()
        {
            m_leadDot = 0;
            this.Show();
            m_timer.Start();
        }

        public void endAnimation()
        {
            m_timer.Stop();
            this.Hide();
        }

        private void timerTick(object sender, EventArgs e)
        {
            m_leadDot = (m_leadDot + 1) % DOT_COUNT;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // The dots sit on a ring filling the smaller side of the control.
            float dotSize = Math.Min(Width, Height) / 6f;
            float radius = Math.Min(Width, Height) / 2f - dotSize / 2f - 1;
            PointF centre = new PointF(Width / 2f, Height / 2f);

            for (int i = 0; i < DOT_COUNT; i++)
            {
                // Steps behind the lead dot: 0 is the lead, up to TAIL_LENGTH fade out, the rest are dim.
                int behind = (m_leadDot - i + DOT_COUNT) % DOT_COUNT;
                int alpha = behind <= TAIL_LENGTH ? 255 - behind * 180 / TAIL_LENGTH : 50;
                double angle = 2 * Math.PI * i / DOT_COUNT - Math.PI / 2;
                float x = centre.X + (float)(radius * Math.Cos(angle)) - dotSize / 2f;
                float y = centre.Y + (float)(radius * Math.Sin(angle)) - dotSize / 2f;
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(alpha, ForeColor)))
                {
                    e.Graphics.FillEllipse(brush, x, y, dotSize, dotSize);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
