/*
 * Draws an AdvancedList cell's border as a rectangle using the configured colour and width. A
 * width of zero or less falls back to the base cell's own border drawing.
 */
using Resco.Controls.AdvancedList;
using System.Drawing;

namespace NorreRex.UI.InterfaceLayer.RescoCells
{
    public class cellFrame : Cell
    {
        Color m_cBorderColor = Color.Black;
        float m_nBorderSize = 0f;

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
                gr.DrawRectangle(pen, drawbounds);
				pen.Dispose();
			}
			else
				base.DrawBorder(gr, drawbounds);
		}
    }
}
