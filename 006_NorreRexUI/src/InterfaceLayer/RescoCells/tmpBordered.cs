/*
 * Draws the base row and then outlines it with a rectangle in BorderColor, optionally starting
 * VerticalOffset pixels lower.
 */
using System;
using System.Linq;
using Resco.Controls.AdvancedList;
using System.Drawing;

namespace NorreRex.UI.InterfaceLayer.RescoCells
{
	public class tmpBordered : RowTemplate
	{
		int m_nVertOffset = 0;
		Color m_clrBorder = Color.Black;
		Single m_nBorderWidth = 1;

		public int VerticalOffset
		{
			get { return m_nVertOffset; }
			set { m_nVertOffset = value; }
		}
        public Color BorderColor
        {
            get { return m_clrBorder; }
            set { m_clrBorder = value; }
        }
        public Single BorderWidth
        {
            get { return m_nBorderWidth; }
            set { m_nBorderWidth = value; }
        }
		protected override void Draw(Graphics gr, int xOffset, int yOffset, Row row, int width, int height)
		{
			base.Draw(gr, xOffset, yOffset, row, width, height);
			// Width and height shrink by half the border width, with a minimum of 1, and the pen
			// is at least 1 pixel wide. For example, BorderWidth 3 gives off 1 and a 3-pixel pen,
			// so a row 100 wide gets a rectangle 99 wide.
			int off = Math.Max((int)(m_nBorderWidth) / 2, 1);
            int w = Math.Max((int)(m_nBorderWidth), 1);
            Rectangle curr = new Rectangle();
			curr.X = xOffset;
            curr.Y = yOffset;
			curr.Width = width - off;
			curr.Height = height - off;

            Pen pen = new Pen(m_clrBorder, w);
            // The offset moves the top edge down and shortens the height by the same amount, so
            // the bottom edge stays where it was.
            if (m_nVertOffset != 0)
            {
                curr.Height -= m_nVertOffset;
                curr.Y += m_nVertOffset;
            }
            Rectangle borderRect = new Rectangle(curr.Left, curr.Top, curr.Width,curr.Height);

			
            gr.DrawRectangle(pen, borderRect);
			pen.Dispose();
		}
	}
}
