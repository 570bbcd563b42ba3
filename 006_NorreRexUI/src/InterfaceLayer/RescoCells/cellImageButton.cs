/*
 * Draws an image cell's border one side at a time. When BorderWidth is above zero, each of
 * DrawTop, DrawBottom, DrawLeft and DrawRight adds a line along that edge with one shared pen.
 * Otherwise the base cell draws the border.
 */
using System;
using Resco.Controls.AdvancedList;
using System.Drawing;

namespace NorreRex.UI.InterfaceLayer.RescoCells
{
	public class cellImageButton : ImageCell
	{
		Color m_cBorderColor = Color.Black;
		float m_nBorderSize = 0f;

        public Boolean DrawTop = true;
        public Boolean DrawBottom = true;
        public Boolean DrawLeft = true;
        public Boolean DrawRight = true;
		public float BorderWidth
		{
			get { return m_nBorderSize; }
			set { m_nBorderSize = value; }
		}

		public Color BorderColor
		{
			get { return m_cBorderColor; }
			set { m_cBorderColor = value; }
		}

		protected override void DrawBorder(Graphics gr, Rectangle drawbounds)
		{
			if (m_nBorderSize > 0)
			{
				Pen pen = new Pen(m_cBorderColor, m_nBorderSize);
                // Edges use Right and Bottom, which lie one past the last pixel, so bounds at X 10
                // and width 30 put the right line at x 40.
                if (DrawTop)
                    gr.DrawLine(pen, drawbounds.Location.X,drawbounds.Location.Y, drawbounds.Right, drawbounds.Top);
                if (DrawBottom)
                    gr.DrawLine(pen, drawbounds.Left, drawbounds.Bottom, drawbounds.Right, drawbounds.Bottom);
                if (DrawLeft)
                    gr.DrawLine(pen, drawbounds.Location.X, drawbounds.Location.Y, drawbounds.Left, drawbounds.Bottom);
                if (DrawRight)
                    gr.DrawLine(pen, drawbounds.Right, drawbounds.Top, drawbounds.Right, drawbounds.Bottom);
				pen.Dispose();
			}
			else
				base.DrawBorder(gr, drawbounds);
		}
	}
}
