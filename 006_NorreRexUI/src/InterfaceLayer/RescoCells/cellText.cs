/*
 * Draws a text cell's border as a rectangle in BorderColor at BorderWidth when that width is above
 * zero, and keeps the base border otherwise.
 */
using Resco.Controls.AdvancedList;
using System.Drawing;

namespace NorreRex.UI.InterfaceLayer.RescoCells
{
	public class cellText: TextCell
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
