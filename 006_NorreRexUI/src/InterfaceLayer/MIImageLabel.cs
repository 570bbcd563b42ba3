/*
 * Draws a WinForms control with a background image at GUI scale, centred horizontally and aligned
 * to the top, and can fill the space at each side by tiling the image's leftmost and rightmost
 * pixel columns. Without an image it fills the control with BackColor. Text is then drawn in a
 * scaled rectangle. Setting BackgroundImage rebuilds the two edge tiles, the Disposed handler
 * frees the image and tiles, and a resize widens the text area when edges stretch.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using NorreRex.UI.Helpers;

namespace NorreRex.UI.InterfaceLayer
{
    public class MIImageLabel : Control
    {
        public int BorderThickness { get; set; }
        public Color BorderColor { get; set; }
        public bool PaintBorder { get; set; }

        public String Text { get; set; }
        public bool PaintText { get; set; }
        public StringAlignment TextAlignment { get; set; }
        public bool StretchEdges { get; set; }

        private Image m_tileL;
        private Image m_tileR;
        private Image m_backgroundImage;
        public Image BackgroundImage
        {
            get { return m_backgroundImage; }
            set { m_backgroundImage = value;CreateStretchedImage();}
        }

        private Rectangle m_rectText;
        public Rectangle TextRectangle
        {
            get { return m_rectText; }
            // Each component is multiplied by GuiUtility.ScaleFactor and truncated, so with a
            // factor of 1.5 the value (10, 4, 100, 20) is stored as (15, 6, 150, 30). The getter
            // returns the stored, scaled rectangle.
            set { m_rectText = new Rectangle((int)(value.X * GuiUtility.ScaleFactor), (int)(value.Y * GuiUtility.ScaleFactor), (int)(value.Width * GuiUtility.ScaleFactor), (int)(value.Height * GuiUtility.ScaleFactor)); }
        }

        /// <summary>
        /// Copies column 0 and the last column of the background image into two bitmaps that are
        /// one pixel wide and ScaledInt of the image height tall. OnPaint tiles them sideways as
        /// the stretched edges.
        /// </summary>
        private void CreateStretchedImage()
        {
            if (m_backgroundImage != null)
            {
                // Both tiles are always created together, so checking the left one is enough
                // before both are disposed and replaced.
                if (m_tileL != null)
                {
                    m_tileL.Dispose();
                    m_tileR.Dispose();
                }
                m_tileL = new Bitmap(1, GuiUtility.ScaledInt(m_backgroundImage.Height));
                m_tileR = new Bitmap(1, GuiUtility.ScaledInt(m_backgroundImage.Height));
                using (Graphics gThumb = Graphics.FromImage(m_tileL))
                {
                    gThumb.DrawImage(m_backgroundImage, new Rectangle(0, 0, 1, m_tileL.Height),
                                     new Rectangle(0, 0, 1, m_backgroundImage.Height), GraphicsUnit.Pixel);
                }
                using (Graphics gThumb = Graphics.FromImage(m_tileR))
                {
                    gThumb.DrawImage(m_backgroundImage, new Rectangle(0, 0, 1, m_tileR.Height), new Rectangle(m_backgroundImage.Width - 1, 0, 1, m_backgroundImage.Height),
                                     GraphicsUnit.Pixel);
                }
            }
        }

        public MIImageLabel()
        {
            StretchEdges = true;

            Width = 100;
            Height = 100;
            TextRectangle = new Rectangle(0, 0, this.Width, this.Height);

            Text = this.Name;

            BorderThickness = 1;
            BorderColor = Color.Black;
            PaintBorder = true;

            PaintText = true;
            this.Disposed += Disposing_proc;
        }
        private void Disposing_proc(Object sender, EventArgs ev)
        {
            // The image assigned to BackgroundImage is disposed along with the control, so it must
            // not be used elsewhere afterwards.
            if (m_backgroundImage != null)
            {
                m_backgroundImage.Dispose();
                m_backgroundImage = null;
            }
            if (m_tileL != null)
            {
                m_tileL.Dispose();
                m_tileL = null;
                m_tileR.Dispose();
                m_tileR = null;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.BackgroundImage != null)
            {
                if (m_tileL != null && StretchEdges)
                {
                    // WrapMode.Tile repeats the one-pixel column across each half. The left half
                    // gets the left edge colours and the right half gets the right edge colours.
                    using (TextureBrush fillBrush = new TextureBrush(m_tileL, WrapMode.Tile))
                    {
                        e.Graphics.FillRectangle(fillBrush, 0, 0, this.Width / 2, this.Height);
                    }
                    using (TextureBrush fillBrush = new TextureBrush(m_tileR, WrapMode.Tile))
                    {
                        e.Graphics.FillRectangle(fillBrush, this.Width / 2, 0, this.Width / 2, this.Height);
                    }
                }
                Rectangle src = new Rectangle(0, 0, this.BackgroundImage.Width, this.BackgroundImage.Height);
                // Draws the image at scaled size, centred on the control. For a width of 200 and
                // an 80-pixel image that ScaledInt turns into 120, x is 100 - 60 = 40.
                Rectangle dest = new Rectangle(this.Width / 2 - GuiUtility.ScaledInt(src.Width) / 2, 0, GuiUtility.ScaledInt(src.Width), GuiUtility.ScaledInt(src.Height));
                e.Graphics.DrawImage(this.BackgroundImage, dest, src, GraphicsUnit.Pixel);

            }
            else
            {
                using (SolidBrush brush = new SolidBrush(this.BackColor))
                {
                    e.Graphics.FillRectangle(brush, 0, 0, this.Width, this.Height);
                }
            }


            if (PaintText)
            {
                using (SolidBrush brush = new SolidBrush(this.ForeColor))
                {
                    using (StringFormat format = new StringFormat())
                    {
                        format.Alignment = this.TextAlignment;
                        e.Graphics.DrawString(this.Text, this.Font, brush, this.TextRectangle, format);
                    }
                }
            }
        }

        /// <summary>
        /// Left empty so the default background is not erased, because OnPaint paints the
        /// background itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {

        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (StretchEdges)
            {
                // Only the width changes, and it takes the unscaled control width. X, Y and the
                // height of the text area stay as they were.
                m_rectText.Width = this.Width;
            }
            Invalidate();
        }
    }
}
