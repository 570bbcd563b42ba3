/*
 * Adapts a System.Drawing Graphics to Telerik's IGraphics so that code written against IGraphics
 * can draw text and images onto a GDI+ surface. The implemented members pass text and images
 * straight to the wrapped Graphics. The Graphics given to the constructor must stay valid for as
 * long as the wrapper is used for drawing.
 */
using System;
using System.Drawing;
using Telerik.WinControls;
using Telerik.WinControls.Layouts;
using Telerik.WinControls.Paint;
using Telerik.WinControls.Primitives;
using Orientation = System.Windows.Forms.Orientation;

namespace NorreRex.UI.Objects
{
    public class GraphicsWrapper : IGraphics
    {
        /// <summary>
        /// The wrapper keeps this reference but never disposes it, leaving its lifetime with
        /// whoever created it.
        /// </summary>
        private  Graphics GraphicsObject { get; set; }
        
        /// <summary>
        /// A null graphics is accepted here and only fails at the first drawing call that uses it.
        /// </summary>
        public GraphicsWrapper(Graphics graphics)
        {
            this.GraphicsObject = graphics;
        }


        public void ChangeOpacity(double opacity)
        {
            throw new NotImplementedException();
        }

        public void RestoreOpacity()
        {
            throw new NotImplementedException();
        }

        public void ChangeSmoothingMode(System.Drawing.Drawing2D.SmoothingMode smoothingMode)
        {
            throw new NotImplementedException();
        }

        public void RestoreSmoothingMode()
        {
            throw new NotImplementedException();
        }

        public void DrawRectangle(Rectangle rectangle, Color color)
        {
            throw new NotImplementedException();
        }

        public void DrawRectangle(Rectangle rectangle, Color color, System.Drawing.Drawing2D.PenAlignment penAlignment, float penWidth)
        {
            throw new NotImplementedException();
        }

        public void DrawRectangle(RectangleF rectangle, Color color, System.Drawing.Drawing2D.PenAlignment penAlignment, float penWidth)
        {
            throw new NotImplementedException();
        }

        public void ExcludeClip(Rectangle rectangle)
        {
            throw new NotImplementedException();
        }

        public void DrawRectangle(Rectangle rectangle, Color color, System.Drawing.Drawing2D.PenAlignment penAlignment, IBoxElement box, IBoxStyle boxStyle)
        {
            throw new NotImplementedException();
        }

        public void DrawRectangle(RectangleF rectangle, Color color, System.Drawing.Drawing2D.PenAlignment penAlignment, IBoxElement box, IBoxStyle boxStyle)
        {
            throw new NotImplementedException();
        }

        public void FillPath(Color color, System.Drawing.Drawing2D.GraphicsPath path)
        {
            throw new NotImplementedException();
        }

        public void FillPath(Color[] colorStops, float[] colorOffsets, float angle, float gradientPercentage, float gradientPercentage2, Rectangle rectangle,
                             System.Drawing.Drawing2D.GraphicsPath path)
        {
            throw new NotImplementedException();
        }

        public void DrawLinearGradientRectangle(Rectangle rectangle, Color[] gradientColors, System.Drawing.Drawing2D.PenAlignment penAlignment, float penWidth, float angle)
        {
            throw new NotImplementedException();
        }

        public void DrawLinearGradientRectangle(RectangleF rectangle, Color[] gradientColors, System.Drawing.Drawing2D.PenAlignment penAlignment, float penWidth, float angle)
        {
            throw new NotImplementedException();
        }

        public void DrawLinearGradientRectangle(Rectangle rectangle, Color[] gradientColors, System.Drawing.Drawing2D.PenAlignment penAlignment, IBoxElement box, IBoxStyle boxStyle, float angle)
        {
            throw new NotImplementedException();
        }

        public void DrawRadialGradientRectangle(Rectangle rectangle, Color color, Color[] gradientColors, System.Drawing.Drawing2D.PenAlignment penAlignment, float penWidth)
        {
            throw new NotImplementedException();
        }

        public void DrawRadialGradientRectangle(RectangleF rectangle, Color color, Color[] gradientColors, System.Drawing.Drawing2D.PenAlignment penAlignment, float penWidth)
        {
            throw new NotImplementedException();
        }

        public void DrawCustomGradientRectangle(Rectangle rectangle, System.Drawing.Drawing2D.GraphicsPath path, Color color, Color[] gradientColors, System.Drawing.Drawing2D.PenAlignment penAlignment, float penWidth)
        {
            throw new NotImplementedException();
        }

        public void DrawCustomGradientRectangle(RectangleF rectangle, System.Drawing.Drawing2D.GraphicsPath path, Color color, Color[] gradientColors, System.Drawing.Drawing2D.PenAlignment penAlignment, float penWidth)
        {
            throw new NotImplementedException();
        }

        public void DrawEllipse(Rectangle BorderRectangle, Color color)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Draws with a new SolidBrush of the given color. Placement inside the rectangle comes
        /// only from stringFormat; alignment, orientation and flipText are not passed on. For
        /// example, with stringFormat centring both ways, the text is centred in rectangle whatever
        /// alignment holds.
        /// </summary>
        public void DrawString(string drawString, Rectangle rectangle, Font font, Color color, ContentAlignment alignment, StringFormat stringFormat, Orientation orientation, bool flipText)
        {
            System.Drawing.Brush brush = new SolidBrush(color);
            GraphicsObject.DrawString(drawString, font, brush, rectangle, stringFormat);
        }

        /// <summary>
        /// Same as the Rectangle overload, but the RectangleF keeps fractional bounds, so a layout
        /// box starting at 10.5 is not rounded.
        /// </summary>
        public void DrawString(string drawString, RectangleF rectangle, Font font, Color color, ContentAlignment alignment, StringFormat stringFormat, Orientation orientation, bool flipText)
        {
            System.Drawing.Brush brush = new SolidBrush(color);
            GraphicsObject.DrawString(drawString, font, brush, rectangle, stringFormat);
        }

        public void DrawString(TextParams textParams, SizeF measuredSize)
        {
            throw new NotImplementedException();
        }

        public void DrawString(TextParams textParams)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Shadow and textRendering are not applied; the text is drawn as in the shorter overloads,
        /// using whatever text rendering hint the wrapped Graphics already has.
        /// </summary>
        public void DrawString(string drawString, RectangleF rectangle, Font font, Color color, ContentAlignment alignment, StringFormat stringFormat, ShadowSettings shadow, System.Drawing.Text.TextRenderingHint textRendering, Orientation orientation, bool flipText)
        {
            System.Drawing.Brush brush = new SolidBrush(color);
            GraphicsObject.DrawString(drawString, font, brush, rectangle, stringFormat);
        }

        /// <summary>
        /// Rectangle variant of the shadow overload, with the same behaviour.
        /// </summary>
        public void DrawString(string drawString, Rectangle rectangle, Font font, Color color, ContentAlignment alignment, StringFormat stringFormat, ShadowSettings shadow, System.Drawing.Text.TextRenderingHint textRendering, Orientation orientation, bool flipText)
        {
            System.Drawing.Brush brush = new SolidBrush(color);
            GraphicsObject.DrawString(drawString, font, brush, rectangle, stringFormat);
        }

        /// <summary>
        /// Scales the image to fill rectangle without keeping its aspect ratio; for example, a
        /// 16x16 image in a 32x16 rectangle is stretched to twice its width. Alignment and enabled
        /// are not used.
        /// </summary>
        public void DrawImage(Rectangle rectangle, Image image, ContentAlignment alignment, bool enabled)
        {
            GraphicsObject.DrawImage(image,rectangle);
        }

        /// <summary>
        /// Draws at point using the image's physical size, which depends on its resolution and not
        /// only its pixel size; enabled is not used.
        /// </summary>
        public void DrawImage(Point point, Image image, bool enabled)
        {
            GraphicsObject.DrawImage(image, point);
        }

        /// <summary>
        /// Works like the point overload of DrawImage: x and y give the upper-left corner, and the
        /// drawn size follows the image resolution.
        /// </summary>
        public void DrawBitmap(Image image, int x, int y)
        {
            GraphicsObject.DrawImage(image, x, y);
        }

        public void DrawBitmap(Image image, int x, int y, double opacity)
        {
            throw new NotImplementedException();
        }

        public void DrawBitmap(Image image, int x, int y, int width, int height)
        {
            throw new NotImplementedException();
        }

        public void DrawBitmap(Image image, int x, int y, int width, int height, double opacity)
        {
            throw new NotImplementedException();
        }

        public void DrawPath(System.Drawing.Drawing2D.GraphicsPath path, Color color, System.Drawing.Drawing2D.PenAlignment penAlignment, float penWidth)
        {
            throw new NotImplementedException();
        }

        public void DrawLinearGradientPath(System.Drawing.Drawing2D.GraphicsPath path, Rectangle bounds, Color[] gradientColors, System.Drawing.Drawing2D.PenAlignment penAlignment, float penWidth, float angle)
        {
            throw new NotImplementedException();
        }

        public void DrawLinearGradientPath(System.Drawing.Drawing2D.GraphicsPath path, RectangleF bounds, Color[] gradientColors, System.Drawing.Drawing2D.PenAlignment penAlignment, float penWidth, float angle)
        {
            throw new NotImplementedException();
        }

        public void DrawLine(Color color, int x1, int y1, int x2, int y2)
        {
            throw new NotImplementedException();
        }

        public void DrawLine(Color color, float x1, float y1, float x2, float y2)
        {
            throw new NotImplementedException();
        }

        public void DrawLine(Color color, System.Drawing.Drawing2D.DashStyle dashStyle, int x1, int y1, int x2, int y2)
        {
            throw new NotImplementedException();
        }

        public void DrawRadialGradientPath(System.Drawing.Drawing2D.GraphicsPath path, Rectangle bounds, Color color, Color[] gradientColors, System.Drawing.Drawing2D.PenAlignment penAlignment, float penWidth)
        {
            throw new NotImplementedException();
        }

        public void DrawCustomGradientPath(System.Drawing.Drawing2D.GraphicsPath path, System.Drawing.Drawing2D.GraphicsPath gradientPath, Color color, Color[] gradientColors, System.Drawing.Drawing2D.PenAlignment penAlignment, float penWidth)
        {
            throw new NotImplementedException();
        }

        public Bitmap CreateBitmapMask(Color maskColor, Bitmap bitmap)
        {
            throw new NotImplementedException();
        }

        public void FillRectangle(Rectangle BorderRectangle, Color color)
        {
            throw new NotImplementedException();
        }

        public void FillRectangle(RectangleF BorderRectangle, Color color)
        {
            throw new NotImplementedException();
        }

        public void FillTextureRectangle(Rectangle rectangle, Image texture)
        {
            throw new NotImplementedException();
        }

        public void FillTextureRectangle(Rectangle rectangle, Image texture, System.Drawing.Drawing2D.WrapMode wrapMode)
        {
            throw new NotImplementedException();
        }

        public void FillTextureRectangle(RectangleF rectangle, Image texture)
        {
            throw new NotImplementedException();
        }

        public void FillTextureRectangle(RectangleF rectangle, Image texture, System.Drawing.Drawing2D.WrapMode wrapMode)
        {
            throw new NotImplementedException();
        }

        public void FillGradientRectangle(Rectangle rectangle, Color color1, Color color2, Color color3, Color color4, GradientStyles style, float angle)
        {
            throw new NotImplementedException();
        }

        public void FillGradientRectangle(Rectangle rectangle, Color[] colorStops, float[] colorOffsets, GradientStyles style, float angle, float gradientPercentage, float gradientPercentage2)
        {
            throw new NotImplementedException();
        }

        public void FillGradientRectangle(RectangleF rectangle, Color[] colorStops, float[] colorOffsets, GradientStyles style, float angle, float gradientPercentage, float gradientPercentage2)
        {
            throw new NotImplementedException();
        }

        public void FillGradientRectangle(Rectangle rectangle, Color color1, Color color2, float angle)
        {
            throw new NotImplementedException();
        }

        public void FillGlassRectangle(Rectangle rectangle, Color color1, Color color2, Color color3, Color color4, float gradientPercentage, float gradientPercentage2)
        {
            throw new NotImplementedException();
        }

        public void FillOfficeGlassRectangle(Rectangle rectangle, Color color1, Color color2, Color color3, Color color4, float gradientPercentage, float gradientPercentage2, bool drawEllipse)
        {
            throw new NotImplementedException();
        }

        public void FillVistaRectangle(Rectangle rectangle, Color color1, Color color2, Color color3, Color color4, float gradientPercentage, float gradientPercentage2)
        {
            throw new NotImplementedException();
        }

        public void FillGellRectangle(Rectangle rectangle, Color[] colorStops, float gradientPercentage, float gradientPercentage2)
        {
            throw new NotImplementedException();
        }

        public void FillPolygon(Color color, Point[] points)
        {
            throw new NotImplementedException();
        }

        public void FillPolygon(Color color, PointF[] points)
        {
            throw new NotImplementedException();
        }

        public void FillPolygon(System.Drawing.Brush brush, PointF[] points)
        {
            throw new NotImplementedException();
        }

        public void DrawRoundRect(Rectangle rectangle, Color color, float borderWidth, int radius)
        {
            throw new NotImplementedException();
        }

        public void TranslateTransform(int offsetX, int offsetY)
        {
            throw new NotImplementedException();
        }

        public void TranslateTransform(float offsetX, float offsetY)
        {
            throw new NotImplementedException();
        }

        public void RotateTransform(float angleInDegrees)
        {
            throw new NotImplementedException();
        }

        public void ResetTransform()
        {
            throw new NotImplementedException();
        }

        public void ScaleTransform(SizeF scale)
        {
            throw new NotImplementedException();
        }

        public void PushCurrentClippingPath(System.Drawing.Drawing2D.GraphicsPath path)
        {
            throw new NotImplementedException();
        }

        public System.Drawing.Drawing2D.GraphicsPath PopCurrentClippingPath()
        {
            throw new NotImplementedException();
        }

        public bool IsNonClient
        {
            get { throw new NotImplementedException(); }
        }

        public Rectangle ClipRectangle
        {
            get { throw new NotImplementedException(); }
        }

        public object UnderlayGraphics
        {
            get { throw new NotImplementedException(); }
        }


        public double Opacity
        {
            get { throw new NotImplementedException(); }
        }
    }
}
