// Stand-in for Telerik's painting surface (Telerik.WinControls.Paint and friends): the IGraphics interface the tree hands to its DrawNode handlers.
using System.Drawing;
using Orientation = System.Windows.Forms.Orientation;

namespace Telerik.WinControls
{
    /// <summary>Fill styles named by IGraphics implementations.</summary>
    public enum GradientStyles
    {
        Solid,
        Linear
    }

    /// <summary>A piece of text with its layout; named only in IGraphics implementations' signatures.</summary>
    public class TextParams
    {
    }
}

namespace Telerik.WinControls.Layouts
{
    /// <summary>An element with a border box, used by the border-drawing overloads of IGraphics.</summary>
    public interface IBoxElement
    {
    }
}

namespace Telerik.WinControls.Primitives
{
    /// <summary>The border style of an IBoxElement.</summary>
    public interface IBoxStyle
    {
    }
}

namespace Telerik.WinControls.Paint
{
    /// <summary>A text shadow; named only in IGraphics implementations' signatures.</summary>
    public class ShadowSettings
    {
    }

    /// <summary>
    /// The painting surface a tree hands to its node drawers. Holds the calls the node drawers make.
    /// </summary>
    public interface IGraphics
    {
        void DrawString(string drawString, Rectangle rectangle, Font font, Color color, ContentAlignment alignment, StringFormat stringFormat, Orientation orientation, bool flipText = false);
        void DrawImage(Point point, Image image, bool enabled);
        void DrawBitmap(Image image, int x, int y);
    }

    /// <summary>IGraphics over a System.Drawing.Graphics; what the tree paints its nodes with.</summary>
    internal class SystemGraphics : IGraphics
    {
        private readonly Graphics graphics;

        public SystemGraphics(Graphics graphics)
        {
            this.graphics = graphics;
        }

        public void DrawString(string drawString, Rectangle rectangle, Font font, Color color, ContentAlignment alignment, StringFormat stringFormat, Orientation orientation, bool flipText)
        {
            if (string.IsNullOrEmpty(drawString) || font == null)
                return;
            using (var brush = new SolidBrush(color))
            using (var format = stringFormat == null ? new StringFormat() : (StringFormat)stringFormat.Clone())
            {
                if (orientation == Orientation.Vertical)
                    format.FormatFlags |= StringFormatFlags.DirectionVertical;
                graphics.DrawString(drawString, font, brush, rectangle, format);
            }
        }

        public void DrawImage(Point point, Image image, bool enabled)
        {
            if (image == null)
                return;
            if (enabled)
                graphics.DrawImage(image, new Rectangle(point, image.Size));
            else
                System.Windows.Forms.ControlPaint.DrawImageDisabled(graphics, image, point.X, point.Y, Color.Transparent);
        }

        public void DrawBitmap(Image image, int x, int y)
        {
            if (image != null)
                graphics.DrawImage(image, new Rectangle(x, y, image.Width, image.Height));
        }
    }
}
